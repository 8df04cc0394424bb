/*
 * Turns a parsed Amal tree into glyph outlines and lines in a single GraphicsPath. The constructor
 * first measures the tree, storing asos and argument on each node. It then draws from the given
 * point, starting at a size of 64. Fraction drawing reads those stored widths, so the order
 * matters. Both passes walk namedText and recurse into the child named after each '$'. They switch
 * from the part before ',' to the part after it, and each part has its own size factor and
 * vertical offset for its operation type. Both passes take horizontal advance from XSiljish, so
 * they agree on widths.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Formula
{
    class Chizma
    {
        private int kattalik;
        /// <summary>
        /// Alternate fill leaves the inner holes of glyphs empty when the path is filled.
        /// </summary>
        public GraphicsPath grPath = new GraphicsPath(FillMode.Alternate);
        public Chizma(Amal amalBerilgan, int kat, Point pnt)
        {
            kattalik = kat;

            int katta = 0;
            // Must run before Chizish, which reads asos and argument when drawing fractions.
            AsosVaArgumentlarni_Hisoblash(amalBerilgan, 64f, out katta);
            Chizish(amalBerilgan, 64f, ref pnt);
        }
        /// <summary>
        /// Sums advance widths. Children before ',' count toward asos and children after it toward
        /// argument, and qiymat returns the total, or for a fraction its gap and wider part.
        /// </summary>
        private void AsosVaArgumentlarni_Hisoblash(Amal amal, float koef, out int qiymat)
        {
            bool vergul = false;
            string text = amal.namedText;
            qiymat = 0;
            // Bracket widths count toward the returned total but not toward asos or argument.
            if (amal.turi == AmalTuri.amal_Emas && amal.qavs)
            {
                qiymat += XSiljish('(', koef);
            }
            float Koef;

            int j = 0;
            int l = 0;
            int asoss = 0;
            int argumentt = 0;

            if (string.IsNullOrEmpty(text)) return;
            for(; text.Length != j; j++)
            {
                Koef = koef;
                if (!vergul)
                {
                    // Each part is measured at the same size it will later be drawn at.
                    Koef = AsosKoef(amal.turi, Koef);
                }
                else
                {
                    Koef = ArgumentKoef(amal.turi, Koef);
                }

                if (text[j] == '$')
                {
                    // Names are single characters, so the character after '$' picks out the child.
                    j++;
                    foreach (Amal a in amal.lstAmal)
                    {
                        if (a.AmalNomi == text[j].ToString())
                        {
                            int katta = 0;
                            AsosVaArgumentlarni_Hisoblash(a, Koef,out katta);
                            qiymat += katta;
                            asoss += !vergul ? katta : 0;
                            argumentt += vergul ? katta : 0;
                        }
                    }
                }
                else if (text[j] == ',')
                {
                    l = (int)Koef;
                    vergul = true;
                }
                else
                {
                    int katta = XSiljish(text[j], Koef);
                    asoss += !vergul ? katta : 0;
                    argumentt += vergul ? katta : 0; //argumentlardagini ham saqlab qolamiz
                    qiymat += katta;
                }
            }
            if (amal.turi == AmalTuri.amal_Emas && amal.qavs)
            {
                qiymat += XSiljish(')', koef);
            }
            amal.asos = asoss;
            amal.argument = argumentt;
            // Example: with koef 64, a fraction's parts use 32. For "a,b" each letter is (int)(32
            // - 32/3) = 21 wide, so asos = argument = 21 and the result is 16 + 21 = 37.
            if (amal.turi == AmalTuri.bulish)
            {
                qiymat = (int)koef / 4 + Math.Max(asoss, argumentt);
            }
        }
        /// <summary>
        /// Draws a node starting at nowPoint and leaves nowPoint.X at the node's right end, so the
        /// caller continues after it. pnts holds the start, the point at ',' and the end, which are
        /// used for the closing lines.
        /// </summary>
        private void Chizish(Amal amal, float koef, ref Point nowPoint)
        {
            Point[] pnts = new Point[3];
            bool vergul = false;
            string text = amal.namedText;
            Point pnt;
            float Koef = koef;
            int j = 0;
            int l = 0;


            #region Амалнинг бошиндаги қушимча ёзилар (log)
            // For logarithms this draws the "log" prefix and advances past it. Other types draw
            // nothing here.
            FiguraBoshidagiYozuv(koef, ref nowPoint, amal.turi);
            #endregion

            if (amal.turi == AmalTuri.bulish)
            {
               // The same gap the measurement pass added for fractions.
               nowPoint.X += (int)koef / 4;
            }

            pnts[0] = new Point(nowPoint.X, nowPoint.Y);
            #region Амалнинг бошида қавсининг ёзилиши
            if (amal.turi == AmalTuri.amal_Emas && amal.qavs)
            {
                FiguraQavsBerish(koef, true, nowPoint);
                nowPoint.X += XSiljish('(', koef);
            }
            else if (amal.turi == AmalTuri.bulish)
            {
                // Centres a narrower numerator over the denominator.
                if (amal.argument > amal.asos) nowPoint.X += (amal.argument - amal.asos) / 2; 
            }

            #endregion
            if (string.IsNullOrEmpty(text)) return;
            for (; text.Length != j; j++)
            {
                Koef = koef;
                pnt = nowPoint;
                if (!vergul)
                {
                    // Y offsets use the parent's koef. Koef is the scaled size passed down to the
                    // glyphs and children.
                    pnt.Y += (int)AsosY(amal.turi, koef);
                    Koef = AsosKoef(amal.turi, Koef);
                }
                else
                {
                    pnt.Y += (int)ArgumentY(amal.turi, koef);
                    Koef = ArgumentKoef(amal.turi, Koef);
                }

                if (text[j] == '$')
                {
                    j++;
                    foreach (Amal a in amal.lstAmal)
                    {
                        if(a.AmalNomi == text[j].ToString())
                        {
                            // The child moves pnt by ref. Only its X is carried back, since pnt
                            // also holds this part's Y offset.
                            Chizish(a, Koef, ref pnt);
                            nowPoint.X = pnt.X;
                        }
                    }
                }
                    else if (text[j] == ',')
                    {
                        pnts[1] = new Point(nowPoint.X, nowPoint.Y);
                        if (amal.turi == AmalTuri.bulish)
                        {
                           // Moves back to where the denominator starts. Example: asos 40 and
                           // argument 20 give 40 + (-20)/2 = 30, so the denominator starts 10
                           // right of the numerator and sits centred. With a wider denominator, X
                           // returns to the fraction's start.
                           nowPoint.X -= (amal.asos + (amal.argument - amal.asos) / 2);
                        }
                        // Draws the root sign at the comma at the first part's size. Other types
                        // draw nothing here.
                        AmalFigurasiniChizish((int)Koef, amal.turi, pnt);
                        l = (int)Koef;
                        vergul = true;
                    }
                    else
                    {
                    FiguraBerish(text[j], amal.turi, Koef, vergul, pnt);

                    int siljish = XSiljish(text[j], Koef);
                    nowPoint.X += siljish;
                }
            }


            // When the numerator is wider, the end is pushed to its right edge so the bar spans
            // both parts.
            pnts[2] = new Point(nowPoint.X + (amal.asos > amal.argument ? (amal.asos - amal.argument )/2 : 0), nowPoint.Y);

            AmalDavomiyFigurasi(l, amal.turi, pnts);
            if (amal.turi == AmalTuri.bulish && amal.asos > amal.argument)
            {
                // Leaves nowPoint past the wider numerator.
                nowPoint.X += (amal.asos - amal.argument) / 2;
            }
            if (amal.turi == AmalTuri.amal_Emas && amal.qavs)
            {
                FiguraQavsBerish(koef, false, nowPoint);
                nowPoint.X += XSiljish(')', koef);
            }
        }

        #region AmalChizishga xizmat qilsa kerak
        /// <summary>
        /// Places the glyph koef/4.75 + koef/23 units above the point, which is 16 at koef 64.
        /// FiguraQavsBerish and FiguraBoshidagiYozuv use the same shift, so all text lines up.
        /// </summary>
        private void FiguraBerish(char ch, AmalTuri turi, float koef, bool vergul, Point currentPnt)
        {
                string ch1 = ch.ToString();

                using (FontFamily family = new FontFamily("Arial"))
                using (StringFormat format = new StringFormat())
                    grPath.AddString(ch1, family, (int)FontStyle.Regular, koef,
                        new Point(currentPnt.X, currentPnt.Y - (int)((koef / 4.75) + (koef / 23))), format);
        }
        private void FiguraQavsBerish(float koef, bool boshEnd, Point currentPnt)
        {
            string ch1 = "(";
            if(!boshEnd) ch1 = ")";
            using (FontFamily family = new FontFamily("Arial"))
            using (StringFormat format = new StringFormat())
                grPath.AddString(ch1, family, (int)FontStyle.Regular, koef,
                    new Point(currentPnt.X, currentPnt.Y - (int)((koef / 4.75) + (koef / 23))), format);
        }
        /// <summary>
        /// Advances currentPnt by ref so the operation body starts after the prefix.
        /// </summary>
        private void FiguraBoshidagiYozuv(float koef, ref Point currentPnt, AmalTuri turi)
        {
            string stt = "";
            switch (turi)
            {
                case AmalTuri.logarifm: stt = "log"; break;
                default: break;
            }

            for (int i = 0; i != stt.Length; i++)
            {
                using (FontFamily family = new FontFamily("Arial"))
                using (StringFormat format = new StringFormat())
                    grPath.AddString(stt[i].ToString(), family, (int)FontStyle.Regular, koef,
                         new Point(currentPnt.X, currentPnt.Y - (int)((koef / 4.75) + (koef / 23))), format);
                currentPnt.X += XSiljish(stt[i], koef);
            }
        }
        #endregion


        /// <summary>
        /// Advance width as a fraction of koef, chosen by letter group. At koef 64, 'a' gives 42,
        /// 'i' gives 24 and 'f' gives 32. Any character outside the lists, such as 'm' or a
        /// capital, gets the full 64.
        /// </summary>
        private int XSiljish(char ch, float koef)
        {
            int siljish = (int)koef;
            string harflarini = "abcdeghknopquvxyz234567890+=<>";
            string harflarini1 = "ijlt1-()";
            string harflarini2 = "frs*";
            if (harflarini.Contains(ch.ToString()))
            {
                siljish = (int)(koef - (koef / 3));
            }
            else if (harflarini1.Contains(ch.ToString()))
            {
                siljish = (int)(koef - (koef * 5 / 8));
            }
            else if (harflarini2.Contains(ch.ToString()))
            {
                siljish = (int)(koef - (koef / 2));
            }

            return siljish;
        }
        /// <summary>
        /// Size of the part before ','. It is halved for roots, logarithms and fractions and
        /// unchanged for powers and plain groups.
        /// </summary>
        private float AsosKoef(AmalTuri amalTuri, float koef)
        {
            switch (amalTuri)
            {
                case AmalTuri.daraja:
                    break;
                case AmalTuri.ildiz:
                    koef /=  2;
                    break;
                case AmalTuri.logarifm:
                    koef /=  2;
                    break;
                case AmalTuri.bulish:
                    koef /=2;
                    break;
                default: break;
            }
            return koef;
        }
        /// <summary>
        /// Size of the part after ','. Powers and fractions halve it, and roots and logarithms take
        /// three quarters.
        /// </summary>
        private float ArgumentKoef(AmalTuri amalTuri, float koef)
        {
            switch (amalTuri)
            {
                case AmalTuri.daraja:
                    koef /= 2;
                    break;
                case AmalTuri.ildiz:
                    koef = (koef / 4) * 3;
                    break;
                    case AmalTuri.logarifm:
                    koef = (koef / 4) * 3;
                    break;
                case AmalTuri.bulish:
                    koef /=2;
                    break;
                default: break;
            }
            return koef;
        }
        /// <summary>
        /// Vertical shift of the part before ','. Only logarithms shift it, by koef/2 in +Y, which
        /// points downward in GDI+ coordinates.
        /// </summary>
        private float AsosY(AmalTuri amalTuri, float koef)
        {
            switch (amalTuri)
            {
                case AmalTuri.daraja:
                    koef = 0;
                    break;
                case AmalTuri.ildiz:
                    koef = 0;
                    break;
                case AmalTuri.logarifm:
                    koef /=  2;
                    break;
                case AmalTuri.amal_Emas:
                    koef = 0;
                    break;
                case AmalTuri.bulish:
                    koef = 0;
                    break;
                default: break;
            }
            return koef;
        }
        /// <summary>
        /// Roots shift the part after ',' by koef/4 and fractions by koef/2. The other types keep
        /// it level.
        /// </summary>
        private float ArgumentY(AmalTuri amalTuri, float koef)
        {
            switch (amalTuri)
            {
                case AmalTuri.daraja:
                    koef = 0;
                    break;
                case AmalTuri.ildiz:
                    koef /=  4;
                    break;
                case AmalTuri.logarifm:
                    koef = 0;
                    break;
                case AmalTuri.amal_Emas:
                    koef = 0;
                    break;
                case AmalTuri.bulish:
                    koef /= 2;
                    break;
                default: break;
            }
            return koef;
        }
        /// <summary>
        /// Draws the two segments of the root sign using n = koef minus the glyph shift, which is
        /// 48 at koef 64. Closing after each segment keeps it a separate figure, so the next
        /// AddLine or AddString does not join it.
        /// </summary>
        private void AmalFigurasiniChizish(int koef, AmalTuri tur, Point pnt)
        {
            int n = koef - (int)((koef / 4.75) + (koef / 23));
            switch(tur)
            {
                case AmalTuri.logarifm:
                    break;
                case AmalTuri.ildiz:
                    grPath.AddLine(new Point(pnt.X - (koef / 2), pnt.Y + n), new Point(pnt.X, pnt.Y + (n+n)));
                    grPath.CloseAllFigures();
                    grPath.AddLine(new Point(pnt.X, pnt.Y + (n+n)), new Point(pnt.X + (n / 2), pnt.Y));
                    grPath.CloseAllFigures();
                    break;
                case AmalTuri.bulish:
                    break;
                default: break;
            }
               
        }
        /// <summary>
        /// Draws the line after the body. For roots it runs from just right of the sign at pnts[1]
        /// to the end. For fractions it runs from the start to the end, koef/2 + (int)(koef/2.5)
        /// below the drawing Y. Here koef is the first part's size saved at ','; at 32 that offset
        /// is 16 + 12 = 28.
        /// </summary>
        private void AmalDavomiyFigurasi(int koef, AmalTuri tur, Point[] pnts)
        {
            int n = koef - (int)((koef / 4.75) + (koef / 23));
            switch (tur)
            {
                case AmalTuri.ildiz:
                    grPath.AddLine(new Point(pnts[1].X + (n / 2), pnts[1].Y), new Point(pnts[2].X, pnts[2].Y));
                    grPath.CloseAllFigures();
                    break;
                case AmalTuri.bulish:
                    grPath.AddLine(new Point(pnts[0].X, pnts[0].Y + (koef / 2) + (int)(koef / 2.5f)), new Point(pnts[2].X, pnts[2].Y + (koef / 2) + (int)(koef / 2.5f)));
                    grPath.CloseAllFigures();
                    break;
                default: break;
            }
        }
    }
}
