/*
 * Drives FormFormula through its controls and checks the results in three places: the list box
 * entries, the sketch string read from the dialog's private DrawFigure, and the dialog's
 * DialogResult, generatedText and IsChizma. Helpers find controls by name anywhere in the form,
 * raise the canvas's protected mouse handlers by reflection, and render the Formula tab's preview
 * or build a Chizma path directly. Each test opens its own dialog through Open, which closes the
 * previous one. The last tests round-trip a test file through the TestModul123 and
 * TestModuloriginal savers, using the row helpers of S1TestModulTests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using drawFigure;
using Xunit;

namespace Tests
{
    // The dialog shown under Xvfb and driven as a user drives it: buttons, text, and the canvas's
    // mouse events followed by the repaint that commits a figure.
    public class FormFormulaTests : IDisposable
    {
        FormFormula form;

        void Open(FormFormula formula)
        {
            // Closes a dialog left open by an earlier Open in the same test, so only one form is
            // live at a time.
            Dispose();
            form = formula;
            form.Show();
            // Lets the form handle the messages that Show queued before the test touches its
            // controls.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test; a form that is already closed is skipped.
            if (form != null && !form.IsDisposed)
                form.Close();
        }

        T Find<T>(string name) where T : class
        {
            // Nested controls are searched too; a missing name throws at [0], and a control of
            // another type gives null.
            return form.Controls.Find(name, true)[0] as T;
        }

        void Click(string name)
        {
            Find<Button>(name).PerformClick();
        }

        void ClickTool(string name)
        {
            // Tool strip items are not in Controls, so they are reached by name through the
            // strip's Items.
            Find<ToolStrip>("toolStrip1").Items[name].PerformClick();
        }

        PictureBox Canvas { get { return Find<PictureBox>("pbMain"); } }

        string[] Listed { get { return Find<ListBox>("listBox1").Items.Cast<string>().ToArray(); } }

        void Mouse(string method, int x, int y)
        {
            // OnMouseDown, OnMouseMove and OnMouseUp are protected on Control, so they are called
            // by reflection on the canvas with a left-button event at (x, y).
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Canvas, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        void Drag(int x0, int y0, int x1, int y1)
        {
            Mouse("OnMouseDown", x0, y0);
            Mouse("OnMouseMove", x1, y1);
            Mouse("OnMouseUp", x1, y1);
            // Refresh repaints synchronously, so the assertions after Drag see the painted state.
            Canvas.Refresh();
        }

        void Draw(string button, int x0, int y0, int x1, int y1)
        {
            Click(button);
            Drag(x0, y0, x1, y1);
        }

        void Select(int index)
        {
            // Later drags act on the figure at this list index, as the move test relies on.
            Find<ListBox>("listBox1").SelectedIndex = index;
        }

        // What Qabul returns on the Chizma tab, read without closing the dialog.
        string[] Sketch()
        {
            // The name must match the private field; after a rename GetField returns null and this
            // line throws.
            DrawFigure figure = (DrawFigure)typeof(FormFormula).GetField("figure", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // '\n' is DrawFigure's separator, so each element is one figure's string.
            return figure.GenerateStringAllFigures().Split('\n');
        }

        void ShowFormulaTab(string formula)
        {
            // Index 1 is the Formula tab, as the reopen test checks.
            Find<TabControl>("tabControl1").SelectedIndex = 1;
            Find<TextBox>("tbxFormula").Text = formula;
        }

        [Fact]
        public void EachButtonDrawsItsFigureByADrag()
        {
            Open(new FormFormula());
            // Each drag runs up and left from (60, 50) to (10, 20), so the stored corners show how
            // a reversed drag is kept.
            foreach (string button in new[] { "btnEllipse", "btnRectangle", "btnLine", "btnSin", "btnCos", "btnXStraight", "btnYStraight" })
                Draw(button, 60, 50, 10, 20);

            Assert.Equal(new[] { "Ellipse", "Rectangle", "Line", "Sinusoid", "Cosinusoid", "XStraight", "YStraight" }, Listed);
            // A box figure is stored from its top-left corner: loc 10#20, endloc 60#50, size 60 -
            // 10 = 50 by 50 - 20 = 30.
            Assert.Equal("Ellipse$loc10#20$endloc60#50$widthheight50#30", Sketch()[0]);
            // A Line keeps the drag's own start and end, while its size is the same 50 by 30.
            Assert.Equal("Line$loc60#50$endloc10#20$widthheight50#30", Sketch()[2]);
        }

        [Fact]
        public void TextFigureTakesWhatIsTypedInItsBox()
        {
            Open(new FormFormula());
            // A drag that does not move places a TextBox on the canvas at (20, 30).
            Draw("btnText", 20, 30, 20, 30);
            TextBox box = (TextBox)Canvas.Controls[0];
            // '$' is also the field separator; the stored string must keep it whole after the
            // marker.
            box.Text = "|x| $ 2";
            Size size = box.Size;
            // A click elsewhere ends editing: the box is removed and its text becomes a Text
            // figure whose end corner is its start plus the box's size.
            Drag(200, 200, 200, 200);

            Assert.Empty(Canvas.Controls);
            Assert.Equal(new[] { "Text" }, Listed);
            Assert.Equal("Text$loc20#30$endloc" + (20 + size.Width) + "#" + (30 + size.Height) + "$widthheight" + size.Width + "#" + size.Height + "$~string~|x| $ 2", Sketch()[0]);
        }

        [Fact]
        public void SelectedFigureMovesAndResizesByItsEdges()
        {
            Open(new FormFormula());
            Draw("btnRectangle", 10, 10, 60, 40);
            Draw("btnEllipse", 100, 100, 150, 150);
            // Selects the rectangle, so the following drags act on it and not on the ellipse.
            Select(0);

            // A drag inside the figure moves it by (20, 30): loc 10#10 becomes 30#40 and endloc
            // 60#40 becomes 80#70.
            Drag(30, 20, 50, 50);
            Assert.Equal("Rectangle$loc30#40$endloc80#70$widthheight50#30", Sketch()[0]);
            // Grabbing at x 79, by the right edge at 30 + 50 = 80, resizes; the new width matches
            // 99 - 30 = 69, the pointer minus the left edge.
            Drag(79, 50, 99, 50);
            Assert.EndsWith("widthheight69#30", Sketch()[0]);
            // Likewise at the bottom edge 40 + 30 = 70: the height becomes 90 - 40 = 50.
            Drag(50, 69, 50, 90);
            Assert.EndsWith("widthheight69#50", Sketch()[0]);
            // At the corner (99, 90) both change, to 110 - 30 = 80 and 100 - 40 = 60, while loc
            // and endloc keep their moved values.
            Drag(98, 89, 110, 100);
            Assert.Equal("Rectangle$loc30#40$endloc80#70$widthheight80#60", Sketch()[0]);
            // The unselected ellipse is untouched by all four drags.
            Assert.Equal("Ellipse$loc100#100$endloc150#150$widthheight50#50", Sketch()[1]);
        }

        [Fact]
        public void DeleteAndCopyTakeTheSelectedFigure()
        {
            Open(new FormFormula());
            // With no figure, copy adds nothing.
            Click("btnCopy");
            Assert.Empty(Listed);
            Draw("btnEllipse", 10, 10, 60, 40);
            Draw("btnRectangle", 100, 100, 150, 150);
            Select(0);
            ClickTool("tstripCopy");
            Assert.Equal(new[] { "Ellipse", "Rectangle", "Ellipse" }, Listed);
            // The copy is appended at 0#0 with the original's 50 by 30 size.
            Assert.Equal("Ellipse$loc0#0$endloc0#0$widthheight50#30", Sketch()[2]);

            Select(0);
            // Delete removes the selected first entry, and the rest shift up.
            Click("btnDelete");
            Assert.Equal(new[] { "Rectangle", "Ellipse" }, Listed);
            Assert.StartsWith("Rectangle$loc100#100", Sketch()[0]);

            Select(0);
            Click("btnCopy");
            Assert.Equal(new[] { "Rectangle", "Ellipse", "Rectangle" }, Listed);
            // The copy is selected after btnCopy, so the tool strip delete removes it and not the
            // rectangle at index 0.
            ClickTool("tstripDelete");
            Assert.Equal(new[] { "Rectangle", "Ellipse" }, Listed);
            Assert.Equal(2, Sketch().Length);
        }

        [Fact]
        public void TypedFormulaIsDrawn()
        {
            Open(new FormFormula());
            ShowFormulaTab("x+bul((a+b),(c))+dar((x),(2))+ild((2),(y))");
            PictureBox preview = Find<PictureBox>("pbFormulaMain");
            Bitmap bitmap = new Bitmap(preview.Width, preview.Height);
            // Renders the preview control into a bitmap of its own size.
            preview.DrawToBitmap(bitmap, new Rectangle(Point.Empty, preview.Size));

            int inked = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                        inked = x;
            // After the loops inked holds the rightmost column with a pixel darker than 0.5
            // brightness, or 0 if none; the range checks that the formula was drawn across part of
            // the box.
            Assert.InRange(inked, 150, 300);

            // Both bars match, so a narrower denominator does not shorten the bar drawn under the
            // numerator aaaa.
            Assert.Equal(Bars(Drawn("bul(aaaa,aaaa)")), Bars(Drawn("bul(aaaa,bb)")));
            GraphicsPath nested = Drawn("bul((bul((aaaa),(bbbb))),(cc))");
            // The outer bar starts at 16, and its denominator stays under it.
            Assert.Equal(16, Bars(nested)[2]);
            Assert.Equal(16, nested.GetBounds().Left);
        }

        static GraphicsPath Drawn(string formula)
        {
            // Amal.ch is static and names the parts; resetting it makes each call build the same
            // names.
            Formula.Amal.ch = 'A';
            // Only the path is kept, so the bars and bounds are read straight from the
            // GraphicsPath without a form.
            return new Formula.Chizma(new Formula.Amal(formula, -1, Formula.AmalTuri.amal_Emas, "", false), 50, new Point(0, 30)).grPath;
        }

        // Where each fraction bar starts and ends: the bars are the only level two-point figures.
        static float[] Bars(GraphicsPath path)
        {
            GraphicsPathIterator figures = new GraphicsPathIterator(path);
            List<float> bars = new List<float>();
            int start, end;
            bool closed;
            // NextSubpath returns the point count of the next subpath and 0 past the last one,
            // which ends the loop.
            while (figures.NextSubpath(out start, out end, out closed) > 0)
                if (end == start + 1 && path.PathPoints[start].Y == path.PathPoints[end].Y)
                    bars.AddRange(new[] { path.PathPoints[start].X, path.PathPoints[end].X });
            return bars.ToArray();
        }

        [Fact]
        public void TreeBuildsTheFormulaFromItsParts()
        {
            Open(new FormFormula());
            ShowFormulaTab("");
            ToolStripComboBox kind = (ToolStripComboBox)Find<ToolStrip>("toolStripFormula").Items["tStcbxTur"];
            TreeView tree = Find<TreeView>("treeViewFormula");
            // Index 2 of the kind box gives bul, as the formula asserted below shows.
            kind.SelectedIndex = 2;
            tree.SelectedNode = tree.Nodes[0];
            // Adds a child under the root; selecting it makes tbxY and tbxX edit its two parts,
            // here the numerator and the denominator.
            Click("btnYQushish");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Find<TextBox>("tbxY").Text = "a";
            Find<TextBox>("tbxX").Text = "b";
            Assert.Equal("bul((a),(b))", Find<TextBox>("tbxFormula").Text);
            Find<TextBox>("tbxY").Text = "a{";
            // The brace is copied as typed, neither escaped nor rejected; the next line sets the
            // numerator back to a.
            Assert.Equal("bul((a{),(b))", Find<TextBox>("tbxFormula").Text);
            Find<TextBox>("tbxY").Text = "a";

            kind.SelectedIndex = 0;
            // With kind 0 the new child is ild, and its text is put right after the denominator's
            // b, giving bild.
            Click("btnXQushish");
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Find<TextBox>("tbxY").Text = "2";
            Find<TextBox>("tbxX").Text = "y";
            Assert.Equal("bul((a),(bild((2),(y))))", Find<TextBox>("tbxFormula").Text);
        }

        [Fact]
        public void QabulReturnsSketchOrFormulaOnlyWhenThereIsOne()
        {
            Open(new FormFormula());
            // With nothing drawn, Qabul leaves the dialog open.
            Click("btnQabul");
            Assert.True(form.Visible);
            Draw("btnRectangle", 10, 10, 60, 40);
            Click("btnQabul");
            // With a figure, Qabul sets OK, hides the dialog and returns the sketch string with
            // IsChizma true.
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("Rectangle$loc10#10$endloc60#40$widthheight50#30", form.generatedText);
            Assert.True(form.IsChizma);
            Assert.False(form.Visible);

            Open(new FormFormula());
            ShowFormulaTab("");
            // An empty formula also keeps the dialog open.
            Click("btnQabul");
            Assert.True(form.Visible);
            Find<TextBox>("tbxFormula").Text = "dar((x),(2))";
            Click("btnQabul");
            Assert.Equal("dar((x),(2))", form.generatedText);
            Assert.False(form.IsChizma);
        }

        [Fact]
        public void InkorCancels()
        {
            Open(new FormFormula());
            Draw("btnRectangle", 10, 10, 60, 40);
            Click("btnInkor");
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            Assert.False(form.Visible);
            // Inkor leaves generatedText empty even though a figure was drawn.
            Assert.Equal("", form.generatedText);
        }

        [Fact]
        public void SavedSketchAndFormulaReopen()
        {
            // Negative coordinates and a text holding '$' must come back unchanged, the text kept
            // whole because everything after "$~string~" is taken before the split on '$'.
            string saved = "Line$loc-5#20$endloc60#-3$widthheight65#23\nText$loc5#5$endloc105#31$widthheight100#26$~string~a$b";
            Open(new FormFormula(saved, true));
            Assert.Equal(new[] { "Line", "Text" }, Listed);
            Click("btnQabul");
            // Qabul returns the joined figure strings exactly as they were loaded.
            Assert.Equal(saved, form.generatedText);

            // With false the string is opened as a formula: the Formula tab is shown with the text
            // in its box.
            Open(new FormFormula("dar((x),(2))", false));
            Assert.Equal(1, Find<TabControl>("tabControl1").SelectedIndex);
            Assert.Equal("dar((x),(2))", Find<TextBox>("tbxFormula").Text);
        }

        [Fact]
        public void AmalSplitsKeywordsAndBracketsIntoNamedParts()
        {
            Formula.Amal.ch = 'A';
            // Each keyword call or bracket becomes a part named '$' plus the next letter after
            // Amal.ch; the log call takes B, its two arguments C and D, then (a-b) takes E.
            Formula.Amal amal = new Formula.Amal("log((2),(x))*(a-b)", -1, Formula.AmalTuri.amal_Emas, "", false);
            Assert.Equal("$B*$E", amal.namedText);
            Assert.Equal(Formula.AmalTuri.logarifm, amal.lstAmal[0].turi);
            Assert.Equal("$C,$D", amal.lstAmal[0].namedText);
            // A bracket part is marked qavs and keeps its inner text without the brackets.
            Assert.True(amal.lstAmal[1].qavs);
            Assert.Equal("a-b", amal.lstAmal[1].namedText);
            Formula.Amal.ch = 'A';
            // Text with no keyword or bracket is kept as it is.
            Assert.Equal("x+1", new Formula.Amal("x+1", -1, Formula.AmalTuri.amal_Emas, "", false).namedText);
        }

        [Fact]
        public void TestModul123SavesKeyBlockAtHeadAndLoads()
        {
            byte[] questionF = new byte[] { 9, 8, 7 };
            string path = S1TestModulTests.NewPath();
            new TestModul123.SaveOrReadTest(S1TestModulTests.NewTesting(questionF), path, true);
            // The main file is exactly 256 bytes longer than the x.tstS file beside it.
            Assert.Equal(256 + new FileInfo(path.Replace("tst", "tstS")).Length, new FileInfo(path).Length);

            S1TestModul.ClassTesting loaded = new S1TestModul.ClassTesting();
            new TestModul123.SaveOrReadTest(loaded, path, false);
            S1TestModulTests.AssertSameRow(loaded, questionF);
        }

        [Fact]
        public void TestModuloriginalSavesWithSideFilesAndLoads()
        {
            byte[] questionF = new byte[] { 9, 8, 7 };
            string path = S1TestModulTests.NewPath();
            new TestModuloriginal.SaveOrReadTest(S1TestModulTests.NewTesting(questionF), path, true);
            // This saver leaves an "s" side file next to the .tst path.
            Assert.True(File.Exists(Path.ChangeExtension(path, "s")));

            S1TestModul.ClassTesting loaded = new S1TestModul.ClassTesting();
            new TestModuloriginal.SaveOrReadTest(loaded, path, false);
            S1TestModulTests.AssertSameRow(loaded, questionF);
        }
    }
}
