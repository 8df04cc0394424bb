using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace drawFigure
{
    /// <summary>
    /// The layers of the Chizma tab: adds, selects, deletes and draws the figures, and turns them
    /// into the sketch string and back.
    /// </summary>
    class DrawFigure
    {
        /// <summary>
        /// Joins the figures' strings. GetAllString never writes it, and a one-line TextBox can
        /// not hold it.
        /// </summary>
        private const String separator = "\n";
        private const String textMarker = "$~string~";
        private List<FigureLayer> layers = new List<FigureLayer>();
        private FigureLayer selectedLayer;
        private Pen selectedPen = new Pen(Color.Blue) { DashStyle = DashStyle.Dash };

        /// <summary>
        /// Every draw call is handed the Graphics that it paints on.
        /// </summary>
        public DrawFigure(Graphics grph)
        {
        }

        public FigureLayer GetSelectedLayer
        {
            get { return selectedLayer; }
        }

        public void AddFigure(FigureLayer.FigureTypes type, Point location, Point locationEnd, Int32 width, Int32 height)
        {
            AddFigure(new FigureLayer(width, height, location, locationEnd, type, false));
        }

        public void AddFigure(FigureLayer layer)
        {
            layers.Add(layer);
            selectedLayer = layer;
        }

        /// <summary>
        /// The entry is added last, as the layer was, and selected, so each list index is the
        /// index of its layer.
        /// </summary>
        public void AddToLBX(ListBox lbx, FigureLayer.FigureTypes type)
        {
            lbx.Items.Add(type.ToString());
            lbx.SelectedIndex = lbx.Items.Count - 1;
        }

        /// <summary>
        /// An index outside the layers, such as the -1 of a removed entry, keeps the selection.
        /// </summary>
        public void SelectLayer(Int32 index)
        {
            if (index >= 0 && index < layers.Count)
            {
                selectedLayer = layers[index];
            }
        }

        public void DeleteLayer()
        {
            layers.Remove(selectedLayer);
            selectedLayer = null;
        }

        public void DrawTemporarily(Graphics grph, FigureLayer.FigureTypes type, Point location, Point locationEnd, Int32 width, Int32 height)
        {
            FigureLayer temp = new FigureLayer(width, height, location, locationEnd, type, true);
            grph.DrawPath(Pens.Gray, temp.GrPath);
        }

        /// <summary>
        /// Each path is rebuilt first, since the size and location setters leave it as it was. The
        /// selected figure gets a dashed box.
        /// </summary>
        public void DrawFigurePath(Graphics grph)
        {
            foreach (FigureLayer layer in layers)
            {
                layer.DrawingFigure();
                if (layer.FigureType == FigureLayer.FigureTypes.Text)
                {
                    grph.FillPath(Brushes.Black, layer.GrPath);
                }
                grph.DrawPath(Pens.Black, layer.GrPath);
                if (layer == selectedLayer)
                {
                    grph.DrawRectangle(selectedPen, layer.Border);
                }
            }
        }

        /// <summary>
        /// FigTxt is copied only on a size or location change, so each layer's text is set here.
        /// </summary>
        public String GenerateStringAllFigures()
        {
            List<String> all = new List<String>();
            foreach (FigureLayer layer in layers)
            {
                layer.GetFigureString.FigTxt = layer.text;
                all.Add(layer.GetFigureString.GetAllString());
            }
            return String.Join(separator, all.ToArray());
        }

        /// <summary>
        /// Reads "type$locX#Y$endlocX#Y$widthheightW#H", with "$~string~" and the text after it
        /// for a Text figure, for each figure of the string.
        /// </summary>
        public void GenerateLayers(String allString, ListBox lbx)
        {
            foreach (String figureStr in allString.Split(new String[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                String str = figureStr;
                String txt = "";
                Int32 index = str.IndexOf(textMarker);
                if (index >= 0)
                {
                    txt = str.Substring(index + textMarker.Length);
                    str = str.Substring(0, index);
                }
                String[] fields = str.Split('$');
                FigureLayer.FigureTypes type = (FigureLayer.FigureTypes)Enum.Parse(typeof(FigureLayer.FigureTypes), fields[0]);
                Point location = GetPoint(fields[1], "loc");
                Point locationEnd = GetPoint(fields[2], "endloc");
                Point size = GetPoint(fields[3], "widthheight");
                FigureLayer layer = new FigureLayer(size.X, size.Y, location, locationEnd, type, false);
                layer.text = txt;
                AddFigure(layer);
                AddToLBX(lbx, type);
            }
        }

        /// <summary>
        /// Example: "loc10#20" with the prefix "loc" gives Point(10, 20).
        /// </summary>
        private Point GetPoint(String field, String prefix)
        {
            String[] xy = field.Substring(prefix.Length).Split('#');
            return new Point(Int32.Parse(xy[0]), Int32.Parse(xy[1]));
        }
    }
}
