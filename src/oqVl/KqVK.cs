using System.Drawing;

namespace oqVl
{
    /// <summary>
    /// Conversions between build A's geometry, colour and print-setting types and their
    /// System.Drawing and Windows Forms counterparts. Coordinates are truncated toward zero on the
    /// way to integer types, so 2.7 becomes 2 and -2.7 becomes -2. Build C's twin is mxjo.VxjY.
    /// </summary>
    public static class KqVK
    {
        public static Point GqVa(this global::Quaratia.Geometry.Vector2D a)
        {
            return new Point((int)a.X, (int)a.Y);
        }

        public static Size cqVk(this global::Geometry.Size2D a)
        {
            return new Size((int)a.Width, (int)a.Height);
        }

        public static Rectangle TqV7(this global::Geometry.Rect a)
        {
            return new Rectangle((int)a.X, (int)a.Y, (int)a.Width, (int)a.Height);
        }

        public static global::Quaratia.Geometry.Vector2D tqV8(this Point a)
        {
            return new global::Quaratia.Geometry.Vector2D(a.X, a.Y);
        }

        public static global::Geometry.Rect qqVJ(this Rectangle a)
        {
            return new global::Geometry.Rect(a.X, a.Y, a.Width, a.Height);
        }

        public static global::Geometry.Size2D cqV2(this Size a)
        {
            return new global::Geometry.Size2D(a.Width, a.Height);
        }

        /// <summary>
        /// The ARGB value keeps alpha, so transparency survives the conversion.
        /// </summary>
        public static Color RqV5(this KABK.fABu a)
        {
            return Color.FromArgb(a.TAB8());
        }

        /// <summary>
        /// The caller owns the returned pen and disposes it, since it holds a GDI+ handle.
        /// </summary>
        public static Pen UqVP(this KABK.fABu a)
        {
            return new Pen(RqV5(a));
        }

        /// <summary>
        /// Left maps to Near and Right to Far without regard to right-to-left layout.
        /// </summary>
        public static Quaratia.Platform.AxStringAlignment tqVp(this System.Windows.Forms.HorizontalAlignment a)
        {
            switch (a)
            {
                case System.Windows.Forms.HorizontalAlignment.Left:
                    return Quaratia.Platform.AxStringAlignment.Near;
                case System.Windows.Forms.HorizontalAlignment.Right:
                    return Quaratia.Platform.AxStringAlignment.Far;
                case System.Windows.Forms.HorizontalAlignment.Center:
                    return Quaratia.Platform.AxStringAlignment.Center;
            }
            // Reached only for a value outside the three defined members, such as an unchecked
            // cast of an integer.
            throw new System.ArgumentOutOfRangeException(nameof(a));
        }

        /// <summary>
        /// The argument must be the document's margin settings; any other type throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public static System.Drawing.Printing.Margins NqVD(this object a)
        {
            DocumentPrinting.PrintSetup.MarginSettings margins = (DocumentPrinting.PrintSetup.MarginSettings)a;
            return new System.Drawing.Printing.Margins
            {
                Left = margins.Left,
                Right = margins.Right,
                Bottom = margins.Bottom,
                Top = margins.Top,
            };
        }

        /// <summary>
        /// Mirrors NqVD in the other direction; a non-Margins argument throws InvalidCastException.
        /// </summary>
        public static DocumentPrinting.PrintSetup.MarginSettings PqVz(this object a)
        {
            System.Drawing.Printing.Margins margins = (System.Drawing.Printing.Margins)a;
            return new DocumentPrinting.PrintSetup.MarginSettings
            {
                Left = margins.Left,
                Right = margins.Right,
                Bottom = margins.Bottom,
                Top = margins.Top,
            };
        }

        /// <summary>
        /// The argument must be the document's paper source settings, or the cast throws.
        /// </summary>
        public static System.Drawing.Printing.PaperSource jqVC(this object a)
        {
            DocumentPrinting.PrintSetup.PaperSourceSettings source = (DocumentPrinting.PrintSetup.PaperSourceSettings)a;
            return new System.Drawing.Printing.PaperSource
            {
                RawKind = source.Kind,
                SourceName = source.Name,
            };
        }

        /// <summary>
        /// Kind is copied before Name; both come from the same PaperSource, so the round trip
        /// through jqVC keeps both values.
        /// </summary>
        public static DocumentPrinting.PrintSetup.PaperSourceSettings dqIx(this object a)
        {
            System.Drawing.Printing.PaperSource source = (System.Drawing.Printing.PaperSource)a;
            DocumentPrinting.PrintSetup.PaperSourceSettings result = new DocumentPrinting.PrintSetup.PaperSourceSettings();
            result.Kind = source.RawKind;
            result.Name = source.SourceName;
            return result;
        }
    }
}
