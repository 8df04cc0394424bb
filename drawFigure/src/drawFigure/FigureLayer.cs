/*
 * Models one drawable figure: it holds the figure's start point, end point, size and type, derives
 * a centre point and bounding box, and builds a GraphicsPath for the type. Both constructors store
 * the fields, then call SetCenterAndBorder, which also copies the geometry, type name and text
 * into the attached FigureString. They then call DrawingFigure, which rebuilds the path from the
 * same values. Geometry setters refresh only the derived values and the string, so the path must
 * be rebuilt afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace drawFigure
{
    class FigureLayer
    {
        public enum FigureTypes
        {
            Ellipse,
            Rectangle,
            Line,
            Sinusoid,
            Cosinusoid,
            XStraight,
            YStraight,
            Text,
            NotTemplate,
        }
        private Int32 width = 0;
        private Int32 height = 0;
        /// <summary>
        /// The end point is read by Line figures and by the bounding box. The first constructor
        /// leaves it at (0,0).
        /// </summary>
        private Point pntEndLocation;
        private Point pntCenter;
        private Point pntLocation;
        private Rectangle borderRectangle;
        private FigureTypes figureType;
        /// <summary>
        /// The path object is kept and cleared by each DrawingFigure call; the GrPath setter
        /// replaces it.
        /// </summary>
        private GraphicsPath grPath;
        private FigureString figureString;
        private string NameFigure;
        public bool tempFigure = false;
        /// <summary>
        /// The constructors see this as "", so a Text figure's path and FigTxt stay empty until
        /// text is set and DrawingFigure and a geometry setter run again.
        /// </summary>
        public String text="";
        public FigureLayer(Int32 wth, Int32 hgt, Point pntLoc, FigureTypes figType, Boolean temp)
        {
            grPath = new GraphicsPath();
            width = wth;
            height = hgt;
            pntLocation = pntLoc;
            figureType = figType;
            tempFigure = temp;
            // FigureString has to exist before SetCenterAndBorder runs, because that method writes
            // into it.
            figureString = new FigureString();
              SetCenterAndBorder();
            DrawingFigure();
        }
        public FigureLayer(Int32 wth, Int32 hgt, Point pntLoc, Point pntEndLoc, FigureTypes figType, Boolean temp)
        {
            grPath = new GraphicsPath();
            width = wth;
            height = hgt;
            pntEndLocation = pntEndLoc;
            pntLocation = pntLoc;
            figureType = figType;
            tempFigure = temp;
            figureString = new FigureString();
            SetCenterAndBorder();
            DrawingFigure();
        }
        #region Get and Set

        /// <summary>
        /// The Width, Height, Location and LocationEnd setters refresh the centre, box and string but do not
        /// rebuild the path; call DrawingFigure for that.
        /// </summary>
        public Int32 Width
        {
            get { return width; }
            set { width = value;  SetCenterAndBorder(); }
        }
        public Int32 Height
        {
            get { return height; }
            set { height = value;  SetCenterAndBorder(); }
        }
        /// <summary>
        /// The setter changes only the stored centre. The next SetCenterAndBorder call overwrites
        /// it, and the border and path do not follow it.
        /// </summary>
        public Point Center
        {
            get { return pntCenter; }
            set { pntCenter = value; }
        }
        public Point Location
        {
            get { return pntLocation; }
            set { pntLocation = value;    SetCenterAndBorder();  }
        }
        public Point LocationEnd
        {
            get { return pntEndLocation; }
            set {  pntEndLocation = value; SetCenterAndBorder(); }
        }
        public Rectangle Border
        {
            get { return borderRectangle; }
        }
        public FigureTypes FigureType
        {
            get { return figureType; }
            set { figureType = value; }
        }
        public GraphicsPath GrPath
        {
            get { return grPath; }
            set { grPath = value; }
        }
        public FigureString GetFigureString
        {
            get { return figureString; }
        }

        #endregion


        /// <summary>
        /// Computes the centre with integer halves: width 101 and height 60 at location (10,10)
        /// give centre (60,40). The box takes its top-left corner from SetBorderLocation but its
        /// size from width and height, not from the distance between the two points.
        /// </summary>
        private void SetCenterAndBorder()
        {
            Int32 wth = width / 2;
            Int32 hgt = height / 2;
            pntCenter.X = pntLocation.X + wth;
            pntCenter.Y = pntLocation.Y + hgt;
            borderRectangle = new Rectangle(SetBorderLocation(), new Size(width, height));
            figureString.FigureType = figureType.ToString();
            figureString.SetLocationStr(pntLocation);
            figureString.SetLocationEndStr(pntEndLocation);
            figureString.SetWithHeightStr(width, height);
            // FigFxt is copied only for Text figures, so any other type keeps whatever FigTxt was
            // set before.
            if (FigureType == FigureTypes.Text)
            {
                figureString.FigTxt = text;
            }
        }

        /// <summary>
        /// Takes the smaller X and smaller Y of the start and end points. With the first
        /// constructor the end point is (0,0), so a figure at (50,30) gets its box corner at (0,0).
        /// </summary>
        private Point SetBorderLocation()
        {
            Int32 X = pntLocation.X > pntEndLocation.X ? pntEndLocation.X : pntLocation.X;
            Int32 y = pntLocation.Y > pntEndLocation.Y ? pntEndLocation.Y : pntLocation.Y;
            return new Point(X, y);            
        }
        public void DrawingFigure()
        {
            // Clearing first stops repeated calls from adding the same figure to the path again.
            grPath.Reset();
            switch (figureType)
            {
                case FigureTypes.Ellipse:
                    grPath.AddEllipse(new Rectangle(pntLocation, new Size(width, height)));
                    figureString.SetAllPoints(figureType, new Point[] { pntLocation });
                    break;
                case FigureTypes.Rectangle:
                    grPath.AddRectangle(new Rectangle(pntLocation, new Size(width, height)));
                    figureString.SetAllPoints(figureType, new Point[] { pntLocation });
                    break;
                case FigureTypes.XStraight:
                    // Horizontal arrow along the centre line with its head at the right end. For
                    // example, location (0,0) and size 100x60 give the shaft (0,30)-(100,30), w=80
                    // and h=10, and head strokes from (80,20) and (80,40) to (100,30).
                    grPath.AddLine(new Point(pntLocation.X, pntCenter.Y), new Point(pntLocation.X + width, pntCenter.Y));
                    Int32 w = width - width / 5;
                    Int32 h = height / 6;
                    grPath.AddLine(new Point(pntLocation.X + w, pntCenter.Y - h), new Point(pntLocation.X + width, pntCenter.Y));
                    grPath.AddLine(new Point(pntLocation.X + w, pntCenter.Y + h), new Point(pntLocation.X + width, pntCenter.Y));
                    figureString.SetAllPoints(figureType, new Point[]
                        { new Point(pntLocation.X, pntCenter.Y), new Point(pntLocation.X + width, pntCenter.Y),
                        new Point(pntLocation.X + w, pntCenter.Y - h), new Point(pntLocation.X + width, pntCenter.Y),
                        new Point(pntLocation.X + w, pntCenter.Y + h), new Point(pntLocation.X + width, pntCenter.Y)});
                    break;
                case FigureTypes.YStraight:
                    // Vertical arrow from the bottom edge up to the top with its head at the top.
                    // Size 60x100 at (0,0) gives the shaft (30,100)-(30,0), w1=10 and h1=20, and
                    // head strokes from (20,20) and (40,20) to (30,0).
                    grPath.AddLine(new Point(pntCenter.X, pntLocation.Y + height), new Point(pntCenter.X, pntLocation.Y));
                    Int32 w1 = width / 6;
                    Int32 h1 = height / 5;
                    grPath.AddLine(new Point(pntCenter.X - w1, pntLocation.Y + h1), new Point(pntCenter.X, pntLocation.Y));
                    grPath.AddLine(new Point(pntCenter.X + w1, pntLocation.Y + h1), new Point(pntCenter.X, pntLocation.Y));
                    figureString.SetAllPoints(figureType, new Point[]
                        { new Point(pntCenter.X, pntLocation.Y + height), new Point(pntCenter.X, pntLocation.Y),
                        new Point(pntCenter.X-w1, pntLocation.Y + h1), new Point(pntCenter.X, pntLocation.Y),
                        new Point(pntCenter.X + w1, pntLocation.Y + h1), new Point(pntCenter.X, pntLocation.Y)});
                    break;
                case FigureTypes.Sinusoid:
                    // AddBeziers needs 3n+1 points; 13 points give four cubic segments, each
                    // spanning a quarter of the width. Each segment starts on the centre line,
                    // pulls both control points to ±height/2 and ends back on the centre line. z
                    // starts at -1, so the first hump points upward on screen.
                    Point[] points = new Point[13];
                    Int32 z = 1;
                    Int32 tempW = 0;
                    // Example: size 80x40 at (0,0) gives (0,20), then (0,0),(20,0),(20,20), then
                    // (20,40),(40,40),(40,20), and so on to (80,20).
                    points[0] = new Point(pntLocation.X + tempW, pntCenter.Y);
                    for (Int32 i = 0; i < 12; i += 3)
                    {
                        z *= -1;
                        Int32 newY = ((height / 2) * z);
                        points[i + 1] = new Point(pntLocation.X + tempW, pntCenter.Y + newY);
                        tempW += width / 4;
                        points[i + 2] = new Point(pntLocation.X + tempW, pntCenter.Y + newY);
                        points[i + 3] = new Point(pntLocation.X + tempW, pntCenter.Y);
                    }
                    figureString.SetAllPoints(figureType, points);
                    grPath.AddBeziers(points);
                    break;
                case FigureTypes.Cosinusoid:
                     // A single lead-in Bezier from (width/8, centre-3*height/8) down to (width/4,
                     // centre) is added first. Then 10 points make three segments from width/4
                     // onward, and z turns to +1 on the first pass, so the first hump after the
                     // lead-in points downward.
                     points = new Point[10];
                    Point[] pntFirst = new Point[4];
                    z = -1;
                    Int32 temHW = width / 4;
                    pntFirst[0] =new Point(pntLocation.X +width/8,pntCenter.Y - (height / 8)*3);
                    pntFirst[1] = new Point(pntLocation.X + width / 4, pntCenter.Y - (height / 8) * 3);
                    pntFirst[2] = new Point(pntLocation.X + width / 4, pntCenter.Y - (height / 4) );
                    pntFirst[3] = new Point(pntLocation.X + width / 4, pntCenter.Y );
                    grPath.AddBezier(pntFirst[0], pntFirst[1], pntFirst[2], pntFirst[3]);
                    points[0]=
                    new Point(pntLocation.X + temHW, pntCenter.Y );
                    for (Int32 i = 0; i < 9; i += 3)
                    {
                        z *= -1;
                        Int32 newY = ((height / 2) * z);
                        points[i + 1] = new Point(pntLocation.X + temHW, pntCenter.Y + newY);
                        temHW += width / 4;
                        points[i + 2] = new Point(pntLocation.X + temHW, pntCenter.Y + newY);
                        points[i + 3] = new Point(pntLocation.X + temHW, pntCenter.Y);
                    }
                    figureString.SetAllPoints(figureType, points);
                    grPath.AddBeziers(points);
                    
                    break;
                case FigureTypes.Line:
                    // Line is the only type that draws to the end point. No points are passed to
                    // FigureString, so its stored points keep their earlier value.
                    grPath.AddLine(new Point(pntLocation.X, pntLocation.Y), new Point(pntEndLocation.X, pntEndLocation.Y));
                    break;
                case FigureTypes.NotTemplate:
                    break;
                case FigureTypes.Text:
                    // AddString takes the style as an int and the size as an em size of 12.
                    // FontFamily and StringFormat are disposed as soon as the text is added.
                    using (FontFamily family = new FontFamily("Arial"))
                    using (StringFormat format = new StringFormat())
                        grPath.AddString(text, family, (int)FontStyle.Regular, 12, pntLocation, format);
                    break;
            }
        }
        /// <summary>
        /// The copy has the same size and type but sits at (0,0), is not marked temporary, and
        /// carries neither the text nor the end point.
        /// </summary>
        public FigureLayer CopyFigure()
        {
            FigureLayer temp = new FigureLayer(Width, Height, new Point(0, 0), this.FigureType, false);
            return temp;
        }
    }
}
