/*
 * Lets the user either draw figures on a canvas or build a formula from a tree of nested
 * operations, and hands the result back to the caller as text. On the drawing tab, a figure button
 * arms placement; mouse down, move and up update the drag coordinates, and the Paint handler first
 * draws a preview and then, on the repaint after release, commits the figure to the DrawFigure
 * object and lists it in listBox1. A selected layer can be resized from its right or bottom edge
 * or dragged to a new place through ChangeSizeObject and Depose. On the formula tab, edits to tbxY
 * and tbxX are written into the selected tree node, the whole tree is flattened into tbxFormula,
 * and pbFormulaMain renders that text. Qabul stores the text from the active tab in generatedText
 * and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using S1TestModul;

namespace drawFigure
{
    public partial class FormFormula : Form
    {
        #region Fileds
        /// <summary>
        /// Graphics made from pbMain in the constructor and given to DrawFigure; painting itself
        /// uses the PaintEventArgs graphics.
        /// </summary>
        Graphics graphicsMain;
        /// <summary>
        /// Drag start, set on mouse down; xLocEnd and yLocEnd follow the mouse on every move.
        /// </summary>
        int xLoc;
        int yLoc;
        int xLocEnd;
        int yLocEnd;
        Graphics graphNew;
        DrawFigure figure;
        /// <summary>
        /// Created when mouse down lands inside the selected layer's border; holds the offsets that
        /// keep the layer under the cursor while it is moved.
        /// </summary>
        Depose depose;
        /// <summary>
        /// Recreated on each mouse down while a layer is selected; its isChanging and changingPos
        /// drive resizing in MouseMove.
        /// </summary>
        ChangeSizeObject sizeobject;
        /// <summary>
        /// Position and size of the temporary text box, recorded on mouse up and used as the bounds
        /// of a committed Text figure.
        /// </summary>
        Point tbxLocation;
        int tbxW;
        int tbxH;
        TextBox tbx;

        TreeNode addedNode;

        /// <summary>
        /// Result read by the caller after the form closes with OK.
        /// </summary>
        public string generatedText = "";

        FigureLayer.FigureTypes currentType = FigureLayer.FigureTypes.NotTemplate;

        /// <summary>
        /// True while no placement is armed; figure buttons set it false and the Paint handler sets
        /// it back to true after committing, so each button press adds exactly one figure.
        /// </summary>
        bool pasteFigure = true;
        /// <summary>
        /// When true, SetPoint orders the corners as top-left and bottom-right instead of keeping
        /// the raw drag direction.
        /// </summary>
        bool isNotStandart = false;
        /// <summary>
        /// Set false by the Text button so the next mouse up places a text box instead of ending
        /// the placement.
        /// </summary>
        bool tbxAdded = true;
        /// <summary>
        /// Text taken from the temporary text box; it is assigned to every layer committed
        /// afterwards.
        /// </summary>
        string text = "";
        /// <summary>
        /// False while a new figure is being dragged, which makes Paint draw a preview instead of
        /// committing.
        /// </summary>
        bool isFigureAdded = true;
        /// <summary>
        /// Numbers new tree nodes; it is never reset, so node names stay unique for the life of the
        /// form.
        /// </summary>
        int counterExpr = 0;
        /// <summary>
        /// Accumulator filled by InitAllTextFromNodes; it must be cleared before each rebuild or
        /// old text would be repeated.
        /// </summary>
        string allText = "";

        /// <summary>
        /// Tells the caller which tab produced generatedText.
        /// </summary>
        public bool IsChizma = true;
        #endregion

        public FormFormula()
        {
            InitializeComponent();
            graphicsMain = pbMain.CreateGraphics();
            figure = new DrawFigure(graphicsMain);
            graphNew = pbMain.CreateGraphics();
        }

        /// <summary>
        /// When isCh is true, the text is parsed into layers and list entries; otherwise it goes
        /// into the formula box and the formula tab is shown, and the text change repaints the
        /// formula preview.
        /// </summary>
        public FormFormula(string textF, bool isCh)
        {
            InitializeComponent();
            graphicsMain = pbMain.CreateGraphics();
            figure = new DrawFigure(graphicsMain);
            graphNew = pbMain.CreateGraphics();

            if (isCh)
            {
                figure.GenerateLayers(textF, listBox1);
            }
            else
            {
                tbxFormula.Text = textF;
                tabControl1.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Picks the cursor by hit-testing a 5-pixel band along the box's right and bottom edges,
        /// using the smaller of the two corner coordinates so the drag direction does not matter.
        /// With min1=10 and width=100, x from 105 to 110 is in the right-edge band. The corner is
        /// tested first because a corner point also passes both edge tests; only the interior uses
        /// strict comparisons.
        /// </summary>
        public void SetIsCursor(int xPos, int yPos, int xPosEnd, int yPosEnd, int xPosMouse, int yPosMouse, int width, int height)
        {
            int min1 = (xPos > xPosEnd) ? xPosEnd : xPos;
            int min2 = (yPos > yPosEnd) ? yPosEnd : yPos;
            if (min1 + width - 5 <= xPosMouse && min1 + width >= xPosMouse && min2 + height - 5 <= yPosMouse && min2 + height >= yPosMouse)
            {
                pbMain.Cursor = Cursors.SizeNWSE;
            }
            else if (min1 + width - 5 <= xPosMouse && min1 + width >= xPosMouse && min2 <= yPosMouse && min2 + height >= yPosMouse)
            {
                pbMain.Cursor = Cursors.SizeWE;
            }
            else if (min2 + height - 5 <= yPosMouse && min2 + height >= yPosMouse && min1 <= xPosMouse && min1 + width >= xPosMouse)
            {
                pbMain.Cursor = Cursors.SizeNS;
            }
            else if (min1 < xPosMouse && min1 + width > xPosMouse && min2 < yPosMouse && min2 + height > yPosMouse)
            {
                pbMain.Cursor = Cursors.SizeAll;
            }
            else
            {
                pbMain.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// For box-like figures the drag is turned into top-left and bottom-right, so a drag from
        /// (50,80) to (20,30) gives (20,30) and (50,80). Line and Text keep the raw start and end,
        /// so a line keeps its direction.
        /// </summary>
        Point[] SetPoint()
        {
            Point[] points = new Point[2];
            if (isNotStandart)
            {
                int xBegin;
                int yBegin;
                int xEnd;
                int yEnd;
                if (xLoc > xLocEnd)
                {
                    xBegin = xLocEnd;
                    xEnd = xLoc;
                }
                else
                {
                    xBegin = xLoc;
                    xEnd = xLocEnd;
                }
                if (yLoc > yLocEnd)
                {
                    yBegin = yLocEnd;
                    yEnd = yLoc;
                }
                else
                {
                    yBegin = yLoc;
                    yEnd = yLocEnd;
                }
                points[0] = new Point(xBegin, yBegin);
                points[1] = new Point(xEnd, yEnd);
            }
            else
            {
                points[0] = new Point(xLoc, yLoc);
                points[1] = new Point(xLocEnd, yLocEnd);
            }

            return points;
        }

        private void pbMain_Click(object sender, EventArgs e)
        {
            pbMain.Invalidate();
        }

        /// <summary>
        /// Start and end both take the click point, so the shape has zero size until the mouse
        /// moves. The resize test runs first and returns early, so a click on an edge band resizes
        /// instead of also starting a move.
        /// </summary>
        private void pbMain_MouseDown(object sender, MouseEventArgs e)
        {
            xLoc = xLocEnd = e.X;
            yLoc = yLocEnd = e.Y;
            if (!pasteFigure)
            {
                isFigureAdded = false;
            }

            if (figure.GetSelectedLayer != null)
            {
                Rectangle border = figure.GetSelectedLayer.Border;
                sizeobject = new ChangeSizeObject();
                if (sizeobject.SetIsChanged(border.X, border.Y, e.X, e.Y, border.Width, border.Height))
                {
                    return;
                }
                if (border.X <= e.X && border.X + border.Width >= e.X && border.Y <= e.Y && border.Y + border.Height >= e.Y)
                {
                    depose = new Depose();
                    depose.IsDeposed = true;
                    depose.SetKoefDepose(figure.GetSelectedLayer.Location.X, figure.GetSelectedLayer.Location.Y,
                        figure.GetSelectedLayer.LocationEnd.X, figure.GetSelectedLayer.LocationEnd.Y, e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Handles three states: preview during a drag, a single commit once the drag has ended
        /// while placement is still armed, and the plain redraw of all layers.
        /// </summary>
        private void pbMain_Paint(object sender, PaintEventArgs e)
        {
            if (!isFigureAdded)
            {
                figure.DrawTemporarily(e.Graphics, currentType,
                    SetPoint()[0], SetPoint()[1], Math.Abs(xLoc - xLocEnd), Math.Abs(yLoc - yLocEnd));

                figure.DrawFigurePath(e.Graphics);
            }

            else if (!pasteFigure && isFigureAdded)
            {
                // A Text figure takes its bounds from the text box rather than from the drag
                // rectangle.
                if (currentType == FigureLayer.FigureTypes.Text)
                {
                    figure.AddFigure(currentType,
                        tbxLocation, new Point(tbxLocation.X + tbxW, tbxLocation.Y + tbxH), tbxW, tbxH);
                }
                else
                {
                    figure.AddFigure(currentType, SetPoint()[0], SetPoint()[1],
                        Math.Abs(xLoc - xLocEnd), Math.Abs(yLoc - yLocEnd));
                }

                figure.GetSelectedLayer.text = text;
                figure.DrawFigurePath(e.Graphics);
                AddToLBX();
                // Disarms placement so later repaints only redraw and do not add the same figure
                // again.
                pasteFigure = true;
            }
            else if (pasteFigure)
            {
                figure.DrawFigurePath(e.Graphics);
            }
        }

        private void AddToLBX()
        {
            figure.AddToLBX(listBox1, currentType);
        }

        /// <summary>
        /// The list index goes straight to SelectLayer; the delete and copy handlers change the
        /// list and the layers together, keeping both in the same order.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            figure.SelectLayer(listBox1.SelectedIndex);
            pbMain.Invalidate();           
        }

        private void pbMain_MouseUp(object sender, MouseEventArgs e)
        {
            // The first release after the Text button places a text box where the mouse was
            // released; tbxAdded then sends the next release to the else branch.
            if (currentType == FigureLayer.FigureTypes.Text && !tbxAdded)
            {
                tbx = new TextBox();
                tbx.Location = new Point(e.X, e.Y);
                pbMain.Controls.Add(tbx);
                tbxLocation = tbx.Location;
                tbxW = tbx.Width;
                tbxH = tbx.Height;
                tbxAdded = true;
            }
            else
            {
                // Ends the drag; if a text box exists, its text is saved and the invalidate makes
                // Paint commit the Text figure before the box is removed.
                isFigureAdded = true;
                if (tbx != null && pbMain.Contains(tbx))
                {
                    text = tbx.Text;
                    pbMain.Invalidate();
                    pbMain.Controls.Remove(tbx);
                    tbx = null;
                }
                if (sizeobject != null)
                    sizeobject.isChanging = false;
                if (depose != null)
                    depose.IsDeposed = false;
            }
        }

        /// <summary>
        /// Drag end is updated on every move; during placement only the preview is repainted.
        /// </summary>
        private void pbMain_MouseMove(object sender, MouseEventArgs e)
        {
            xLocEnd = e.X;
            yLocEnd = e.Y;
            if (!isFigureAdded)
                pbMain.Invalidate();
            else
            {
                if (figure != null && figure.GetSelectedLayer != null)
                {
                    SetIsCursor(figure.GetSelectedLayer.Location.X, figure.GetSelectedLayer.Location.Y, figure.GetSelectedLayer.LocationEnd.X,
                    figure.GetSelectedLayer.LocationEnd.Y, e.X, e.Y, figure.GetSelectedLayer.Width, figure.GetSelectedLayer.Height);
                }
                if (sizeobject != null)
                {
                    // changingPos 1 changes only the width, 2 only the height and 3 both, measured
                    // from the layer's Location; with Location.X=40 and the mouse at x=130 the
                    // width becomes 90.
                    if (sizeobject.isChanging && sizeobject.changingPos == 1)
                    {
                        figure.GetSelectedLayer.Width = Math.Abs(e.X - figure.GetSelectedLayer.Location.X);
                        pbMain.Invalidate();
                    }
                    else if (sizeobject.isChanging && sizeobject.changingPos == 2)
                    {
                        figure.GetSelectedLayer.Height = Math.Abs(e.Y - figure.GetSelectedLayer.Location.Y);
                        pbMain.Invalidate();
                    }
                    else if (sizeobject.isChanging && sizeobject.changingPos == 3)
                    {
                        figure.GetSelectedLayer.Width = Math.Abs(e.X - figure.GetSelectedLayer.Location.X);
                        figure.GetSelectedLayer.Height = Math.Abs(e.Y - figure.GetSelectedLayer.Location.Y);
                        pbMain.Invalidate();
                    }
                }

                // Both corners are shifted by the offsets saved on mouse down, so the layer keeps
                // its size and stays in the same place under the cursor.
                if (depose != null && depose.IsDeposed)
                {
                    pbMain.Invalidate();
                    figure.GetSelectedLayer.Location = new Point(e.X - depose.xKoefDep, e.Y - depose.yKoefDep);
                    figure.GetSelectedLayer.LocationEnd = new Point(e.X - depose.xKoefDepE, e.Y - depose.yKoefDepE);
                }
            }
        }

        private void tstripDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens when no list item is selected.
            if (listBox1.SelectedIndex >= 0)
            {
                listBox1.Items.RemoveAt(listBox1.SelectedIndex);
                figure.DeleteLayer();
                pbMain.Invalidate();
            }
        }

        /// <summary>
        /// The copy is added as a new layer and list entry with its own figure type, not with
        /// currentType.
        /// </summary>
        private void tstripCopy_Click(object sender, EventArgs e)
        {
            if (figure.GetSelectedLayer == null) return;
            FigureLayer copy = figure.GetSelectedLayer.CopyFigure();
            figure.AddFigure(copy);
            pbMain.Invalidate();
            figure.AddToLBX(listBox1, copy.FigureType);
        }
        private void btnFigures_Click(object sender, EventArgs e)
        {
            // Maps the sender's Name to a figure type; buttons with other names change nothing but
            // still arm placement.
            switch ((sender as Button).Name)
            {
                case "btnEllipse":
                    currentType = FigureLayer.FigureTypes.Ellipse;
                    isNotStandart = true;
                    break;
                case "btnRectangle":
                    currentType = FigureLayer.FigureTypes.Rectangle;
                    isNotStandart = true;
                    break;
                case "btnXStraight":
                    currentType = FigureLayer.FigureTypes.XStraight;
                    isNotStandart = true;
                    break;
                case "btnYStraight":
                    currentType = FigureLayer.FigureTypes.YStraight;
                    isNotStandart = true;
                    break;
                case "btnSin":
                    currentType = FigureLayer.FigureTypes.Sinusoid;
                    isNotStandart = true;
                    break;
                case "btnCos":
                    currentType = FigureLayer.FigureTypes.Cosinusoid;
                    isNotStandart = true;
                    break;
                case "btnLine":
                    currentType = FigureLayer.FigureTypes.Line;
                    isNotStandart = false;
                    break;
                case "btnText":
                    currentType = FigureLayer.FigureTypes.Text;
                    tbxAdded = false;
                    isNotStandart = false;
                    break;
            }
            pasteFigure = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string text = figure.GenerateStringAllFigures();
            tbxFormula.Text = text;
        }

        /// <summary>
        /// Replaces the figure object with one built by parsing the formula box text.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            figure = new DrawFigure(graphicsMain);
            figure.GenerateLayers(tbxFormula.Text, listBox1);
            pbMain.Invalidate();
        }

        #region Formula
        /// <summary>
        /// Adds a child under the selected node, with image and selected image taken from the
        /// combobox index and that index plus 5. A "{n}" placeholder is appended to the Y or X box;
        /// that text change then writes the placeholder into the parent node's text. With
        /// counterExpr=2 and the Y button, the child is named "Node2" and tbxY gains "{2}".
        /// </summary>
        private void tSBtnFormulaQushish_Click(object sender, EventArgs e)
        {
            Button tsBtn = sender as Button;
            if (treeViewFormula.SelectedNode != null)
            {
                TreeNode node = new TreeNode("", tStcbxTur.SelectedIndex, tStcbxTur.SelectedIndex + 5);
                node.Name = "Node" + counterExpr;
                addedNode = node;
                treeViewFormula.SelectedNode.Nodes.Add(node);
                if (tsBtn.Name == "btnYQushish")
                {
                    tbxY.Text += "{" + node.Name.Replace("Node", "") + "}";
                }
                else if (tsBtn.Name == "btnXQushish")
                {
                    tbxX.Text += "{" + node.Name.Replace("Node", "") + "}";
                }
                counterExpr++;
            }
            treeViewFormula.ExpandAll();
        }

        private void treeViewFormula_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetTextToNode(e.Node);
        }

        /// <summary>
        /// Child nodes store text as "n:Y=...;X=...", so "3:Y=a+b;X=2" fills tbxY with "a+b" and
        /// tbxX with "2". The root node holds plain text, which goes only to tbxY.
        /// </summary>
        private void SetTextToNode(TreeNode node)
        {
            if (!string.IsNullOrEmpty(node.Text))
            {
                if (treeViewFormula.SelectedNode.Parent != null)
                {
                    string[] array = node.Text.Split(';');
                    tbxY.Text = array[0].Replace(node.Name.Replace("Node", "") + ":Y=", "");
                    tbxX.Text = array[1].Replace("X=", "");
                }
                else
                {
                    tbxY.Text = node.Text;
                }
            }
            else
            {
                tbxY.Text = "";
                tbxX.Text = "";
            }
        }

        /// <summary>
        /// Writes both boxes back into the selected node in the same format that SetTextToNode
        /// reads, then flattens the whole tree from the root into tbxFormula.
        /// </summary>
        private void tbxXY_TextChanged(object sender, EventArgs e)
        {
            if (treeViewFormula.SelectedNode != null && treeViewFormula.SelectedNode.Parent != null)
            {
                treeViewFormula.SelectedNode.Text = treeViewFormula.SelectedNode.Name.Replace("Node", "") + ":Y=" + tbxY.Text + ";X=" + tbxX.Text;
            }
            else
            {
                if(treeViewFormula.SelectedNode!=null)
                treeViewFormula.SelectedNode.Text = tbxY.Text;
            }
            allText = "";
            InitAllTextFromNodes(treeViewFormula.Nodes[0]);
            tbxFormula.Text = allText;
        }

        /// <summary>
        /// The static Amal.ch is reset to 'A' before each build so every repaint starts from the
        /// same state; the path is squeezed horizontally by 0.6, filled and outlined, and the pen
        /// and path are disposed afterwards.
        /// </summary>
        private void pbFormulaMain_Paint(object sender, PaintEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbxFormula.Text))
            {
                Formula.Amal.ch = 'A';
                Formula.Amal amal = new Formula.Amal(tbxFormula.Text, -1, Formula.AmalTuri.amal_Emas, "", false);
                Formula.Chizma chizma1 = new Formula.Chizma(amal, 50, new Point(0, 30));
                Pen p = new Pen(Brushes.Indigo, 1.5f);
                e.Graphics.ScaleTransform(0.6f, 1);
                e.Graphics.FillPath(Brushes.DarkGray, chizma1.grPath);
                e.Graphics.DrawPath(p, chizma1.grPath);
                p.Dispose();
                chizma1.grPath.Dispose();
            }
        }

        private void InitAllTextFromNodes(TreeNode node)
        {
            // The node's ImageIndex is read as an operation type. For node "Node1" with ImageIndex
            // 3 and text "1:Y=x;X=2", s becomes "dar((x),(2))"; without a ';' part the second
            // argument stays empty, giving "dar((x),())". Nodes with an empty prefix or empty text
            // are copied as they are.
            string ss = GetTypeString((ExpressionTypes)node.ImageIndex);
            string s = "";
            if (ss != "" && node.Text != "")
            {
                s += ss;
                string[] array = node.Text.Split(';');
                s += "((" + array[0].Replace(node.Name.Replace("Node", "") + ":Y=", "") + "),(";
                s += array.Length == 2 ? array[1].Replace("X=", "") + "))" : "))";
            }
            else
            {
                s = node.Text;
            }
            // Expands "{n}" placeholders depth-first: each "{n}" is replaced by the text of the
            // child whose Name is "Node"+n, which is itself expanded recursively. A "{" with no
            // closing "}" is kept as plain text.
            for (int i = 0; i != s.Length; )
            {
                if (s[i] == '{' && s.IndexOf('}', i) > i)
                {
                    string number = "";
                    while (s[i] != '}')
                    {
                        i++;
                        if (s[i] != '}')
                            number += s[i];
                    }
                    // Children are matched by the number in their Name; a placeholder with no
                    // matching child adds nothing to allText.
                    foreach (TreeNode tNode in node.Nodes)
                    {
                        if (tNode.Name.Replace("Node", "") == number)
                        {
                            InitAllTextFromNodes(tNode);
                            break;
                        }
                    }
                    i++;
                }
                else
                {
                    allText += s[i];
                    i++;
                }
            }
        }

        /// <summary>
        /// Gives the short prefix of each operation; Standart and any value outside the switch give
        /// an empty string.
        /// </summary>
        private string GetTypeString(ExpressionTypes type)
        {
            string s = "";
            switch (type)
            {
                case ExpressionTypes.Standart:
                    s = "";
                    break;
                case ExpressionTypes.Bulish:
                    s = "bul";
                    break;
                case ExpressionTypes.Daraja:
                    s = "dar";
                    break;
                case ExpressionTypes.Ildiz:
                    s = "ild";
                    break;
                case ExpressionTypes.Logarifm:
                    s = "log";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Ildiz to Daraja take 0 to 3, the order of the combobox items and of the first four
        /// images, so a node's ImageIndex cast to this type gives its operation.
        /// </summary>
        enum ExpressionTypes
        {
            Standart = 5, Ildiz = 0, Logarifm, Bulish, Daraja
        }

        /// <summary>
        /// Every change to the formula text repaints its preview.
        /// </summary>
        private void tbxFormula_TextChanged(object sender, EventArgs e)
        {
            pbFormulaMain.Invalidate();
        }
        #endregion

        /// <summary>
        /// Text comes from whichever tab is open; if it is empty, the form stays open and
        /// generatedText is left unchanged.
        /// </summary>
        private void btnQabul_Click(object sender, EventArgs e)
        {
            string s = "";
            if (tabControl1.SelectedTab.Name == "tpChizma")
            {
                s = figure.GenerateStringAllFigures();
                IsChizma = true;
            }
            else if (tabControl1.SelectedTab.Name == "tpFormula")
            {
                s = tbxFormula.Text;
                IsChizma = false;
            }
            if (s != "")
            {
                generatedText = s;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Closes with Cancel and leaves generatedText as it was.
        /// </summary>
        private void btnInkor_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
