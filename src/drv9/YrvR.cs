/*
 * Static extension methods convert between System.Drawing and WinForms types and the program's own
 * point, size, rectangle, color, brush, margin, paper-source and alignment types. Each conversion
 * builds a new value field by field, and most come in pairs so a value can go one way and back.
 * The margin and paper-source helpers take object and cast inside, so they compile for any
 * argument but fail at run time on the wrong type.
 */
using static XDE.oDT;
using XrKJ;

namespace drv9
{
    public static class YrvR
    {
        public static System.Drawing.Point GetPoint(this irxv.srxh a)
        {
            // Where the coordinates are floating-point, the int casts truncate toward zero, so 2.9
            // becomes 2 and -2.9 becomes -2.
            return new System.Drawing.Point((int) a.X, (int) a.Y);
        }

        public static System.Drawing.Size GetSize(this xrnm.wrnp a)
        {
            return new System.Drawing.Size((int) a.Width, (int) a.Height);
        }

        public static System.Drawing.Rectangle GetRectangle(this DrxM.prxs a)
        {
            return new System.Drawing.Rectangle((int) a.X, (int) a.Y, (int) a.Width, (int) a.Height);
        }

        /// <summary>
        /// The argument must be a wFK; its four edges are copied one to one into a new Margins.
        /// </summary>
        public static System.Drawing.Printing.Margins GetDrawingMargin(this object a)
        {
            var margins = new System.Drawing.Printing.Margins();
            margins.Left = ((wFK) a).Left;
            margins.Right = ((wFK) a).Right;
            margins.Bottom = ((wFK) a).Bottom;
            margins.Top = ((wFK) a).Top;
            return margins;
        }

        public static System.Drawing.Printing.PaperSource GetDrawingPageSource(this object a)
        {
            var paperSource = new System.Drawing.Printing.PaperSource();
            // HPos is carried in RawKind and VPos in SourceName; ToAxPageSource reverses the same
            // pairing, so a round trip keeps both values.
            paperSource.RawKind = ((MFb) a).HPos;
            paperSource.SourceName = ((MFb) a).VPos;
            return paperSource;
        }

        /// <summary>
        /// Only a SolidBrush is converted, using its colour through ToAxColor; any other brush, or
        /// null, gives back null.
        /// </summary>
        public static PrKP.xrK4 ToAxBrush(this object a)
        {
            PrKP.xrK4 brush = null;
            if ((a is System.Drawing.SolidBrush))
            {
                var solidBrush = (System.Drawing.SolidBrush) a;
                brush = new FrKM.ErKs(solidBrush.Color.ToAxColor());
            }

            return brush;
        }

        public static System.Drawing.Color GetDrawingColor(this WrKo a)
        {
            // FromArgb reads the int from VnQg as a packed 32-bit ARGB value, with alpha in the
            // top byte.
            return System.Drawing.Color.FromArgb(a.VnQg());
        }

        /// <summary>
        /// The Pen here and the SolidBrush below are new GDI+ objects that implement IDisposable,
        /// so the caller owns and must dispose them.
        /// </summary>
        public static System.Drawing.Pen GetDrawingPen(this WrKo a)
        {
            return new System.Drawing.Pen(a.GetDrawingColor());
        }

        public static System.Drawing.SolidBrush GetDrawingBrush(this WrKo a)
        {
            return new System.Drawing.SolidBrush(a.GetDrawingColor());
        }

        public static WrKo ToAxColor(this System.Drawing.Color a)
        {
            // Channels are passed separately in A, R, G, B order, so alpha is kept.
            return WrKo.snU8(a.A, a.R, a.G, a.B);
        }

        public static irxv.srxh ToAxPoint(this System.Drawing.Point a)
        {
            return new irxv.srxh(a.X, a.Y);
        }

        public static DrxM.prxs ToAxRectangle(this System.Drawing.Rectangle a)
        {
            return new DrxM.prxs(a.X, a.Y, a.Width, a.Height);
        }

        public static xrnm.wrnp ToAxSize(this System.Drawing.Size a)
        {
            return new xrnm.wrnp(a.Width, a.Height);
        }

        public static Quaratia.Platform.AxStringAlignment ToAxStringAlignment(this System.Windows.Forms.HorizontalAlignment a)
        {
            switch (a)
            {
                case System.Windows.Forms.HorizontalAlignment.Left:
                    return Quaratia.Platform.AxStringAlignment.Near;
                case System.Windows.Forms.HorizontalAlignment.Right:
                    return Quaratia.Platform.AxStringAlignment.Far;
                case System.Windows.Forms.HorizontalAlignment.Center:
                    return Quaratia.Platform.AxStringAlignment.Center;
                // Any value other than Left, Right or Center, such as an arbitrary integer cast to
                // the enum, raises ArgumentOutOfRangeException.
                default:
                    throw new System.ArgumentOutOfRangeException(fraD.xraI.qESJ(558994));
            }
        }

        /// <summary>
        /// Reverse of GetDrawingMargin: the argument must be a Margins, whose four edges go into a
        /// new wFK.
        /// </summary>
        public static wFK ToAxMargin(this object a)
        {
            var margin =
                new wFK();
            margin.Left =
                ((System.Drawing.Printing.Margins) a).Left;
            margin.Right =
                ((System.Drawing.Printing.Margins) a).Right;
            margin.Bottom =
                ((System.Drawing.Printing.Margins) a).Bottom;
            margin.Top =
                ((System.Drawing.Printing.Margins) a).Top;
            return margin;
        }

        public static MFb ToAxPageSource(this object a)
        {
            var pageSource =
                new MFb();
            pageSource.HPos = ((System.Drawing.Printing.PaperSource
                ) a).RawKind;
            pageSource.VPos =
                ((System.Drawing.Printing.PaperSource) a).SourceName;
            return pageSource;
        }
    }
}
