/*
 * Holds the text forms of one figure's fields and joins them into a single record. FigureLayer
 * sets the type name, location, end point and size strings each time its geometry changes.
 * GetAllString joins these with "$" and appends the text for Text figures. Each coordinate pair is
 * written as X#Y behind a tag such as "loc" or "endloc".
 */
using System;
using System.Drawing;

namespace drawFigure
{
    class FigureString
    {
        private String figureType;
        private String figLocation;
        private String figEndLocation;
        private String figWH;
        /// <summary>
        /// SetAllPoints fills this field and ClearPoints resets it; GetAllString does not include
        /// it.
        /// </summary>
        private String AllPoints;
        private String txt;

        public String FigureType
        {
            get { return figureType; }
            set { figureType = value; }
        }
        public String FigureLocation
        {
            get { return figLocation; }
        }
        public String FigEndLocation
        {
            get { return figEndLocation; }
        }
        public String FigWH
        {
            get { return figWH; }
        }
        public String FigTxt
        {
            get { return txt; }
            set { txt = value; }
        }

        public void SetLocationStr(Point pnt)
        {
            // Point (10,20) becomes "loc10#20"; negative values keep their sign, as in "loc-5#3".
            figLocation = "loc" + pnt.X + "#" + pnt.Y;
        }

        public void SetLocationEndStr(Point pnt)
        {
            figEndLocation = "endloc" + pnt.X + "#" + pnt.Y;
        }

        public void SetWithHeightStr(int w, int h)
        {
            figWH = "widthheight" + w + "#" + h;
        }


        public void ClearPoints()
        {
            AllPoints = null;
        }

        /// <summary>
        /// Only Ellipse, Rectangle, XStraight and YStraight set the points string; for any other
        /// type the earlier value stays.
        /// </summary>
        public void SetAllPoints(FigureLayer.FigureTypes type, Point[] pnts)
        {
            switch (type)
            {
                case FigureLayer.FigureTypes.Ellipse:
                    AllPoints = GetPointsEllipse(pnts);
                    break;
                case FigureLayer.FigureTypes.Rectangle:
                    AllPoints = GetPointsRectangle(pnts);
                    break;
                case FigureLayer.FigureTypes.XStraight:
                    AllPoints = GetPointsXStraight(pnts);
                    break;
                case FigureLayer.FigureTypes.YStraight:
                    AllPoints = GetPointsYStraight(pnts);
                    break;
                case FigureLayer.FigureTypes.Sinusoid:
                    break;
                case FigureLayer.FigureTypes.Cosinusoid:
                    break;
                case FigureLayer.FigureTypes.Line:
                    break;
                case FigureLayer.FigureTypes.NotTemplate:
                    break;
            }
        }
        /// <summary>
        /// Only the first point is used, formatted as "points" followed by X#Y.
        /// </summary>
        private String GetPointsRectangle(Point[] pnts)
        {
            String all;
            all = "points" + pnts[0].X + "#" + pnts[0].Y;
            return all;
        }
        private String GetPointsEllipse(Point[] pnts)
        {
            String all;
            all = "points" + pnts[0].X + "#" + pnts[0].Y;
            return all;
        }
        private String GetPointsCosinus(Point[] pnts)
        {
            String all = "points";
            bool do1 = true;
            foreach (Point ps in pnts)
            {
                if (!do1)
                {
                    all += "^" + ps.X + "#" + ps.Y;
                    do1 = false;
                }
                else
                {
                    all = ps.X + "#" + ps.Y;
                }
            }
            return all;
        }

        private String GetPointsSinus(Point[] pnts)
        {
            String all = "points";
            bool do1 = true;
            foreach (Point ps in pnts)
            {
                if (!do1)
                {
                    all += "^" + ps.X + "#" + ps.Y;
                    do1 = false;
                }
                else
                {
                    all = ps.X + "#" + ps.Y;
                }
            }
            return all;
        }

        /// <summary>
        /// Joins six points as X#Y separated by "^". The array must have at least six elements, or
        /// indexing throws.
        /// </summary>
        private String GetPointsXStraight(Point[] pnts)
        {
            String all = "points";
            all = pnts[0].X + "#" + pnts[0].Y;
            all += "^" + pnts[1].X + "#" + pnts[1].Y;
            all += "^" + pnts[2].X + "#" + pnts[2].Y;
            all += "^" + pnts[3].X + "#" + pnts[3].Y;
            all += "^" + pnts[4].X + "#" + pnts[4].Y;
            all += "^" + pnts[5].X + "#" + pnts[5].Y;
            return all;
        }

        private String GetPointsYStraight(Point[] pnts)
        {
            String all = "points";
            all = pnts[0].X + "#" + pnts[0].Y;
            all += "^" + pnts[1].X + "#" + pnts[1].Y;
            all += "^" + pnts[2].X + "#" + pnts[2].Y;
            all += "^" + pnts[3].X + "#" + pnts[3].Y;
            all += "^" + pnts[4].X + "#" + pnts[4].Y;
            all += "^" + pnts[5].X + "#" + pnts[5].Y;
            return all;
        }

        /// <summary>
        /// Example: a Rectangle at (10,20) with end (0,0) and size 30x40 gives
        /// "Rectangle$loc10#20$endloc0#0$widthheight30#40".
        /// </summary>
        public String GetAllString()
        {
            String all = "";
            // "Text" matches the name FigureLayer stores through FigureTypes.Text.ToString(); only
            // then is "$~string~" and the text appended.
            if (figureType == "Text")
            {
                all = figureType + "$" + figLocation + "$" + figEndLocation + "$" + figWH + "$~string~" + txt;
                return all;
            }
            else
            {
                all = figureType + "$" + figLocation + "$" + figEndLocation + "$" + figWH;
                return all;
            }
        }
    }
}
