/*
 * Converts values in both directions between System.Drawing, WinForms and printing types on one
 * side and the Quaratia geometry, colour and print-setup types on the other. Conversions to
 * integer types drop fractions. The printing helpers take object and cast it, so a wrong type
 * fails at runtime rather than at compile time. Colours travel as a packed ARGB value one way and
 * as separate A, R, G and B components the other way.
 */
using System.Drawing;
using Quaratia.Constants;
using Quaratia.Platform;

namespace mxjo
{
    public static class VxjY
    {
        /// <summary>
        /// The (int) casts truncate toward zero, so X 3.9 and Y -2.7 give Point(3, -2).
        /// </summary>
        public static Point DBsw(this global::Geometry.Vector2D a) => new Point((int)a.X, (int)a.Y);
        public static Size bBst(this global::Quaratia.SizeD a) => new Size((int)a.Width, (int)a.Height);
        /// <summary>
        /// Each of the four fields is truncated separately, so Width 10.8 becomes 10 and the
        /// rectangle can shrink by almost one unit.
        /// </summary>
        public static Rectangle yBsh(this gxqi.Qxqy a) => new Rectangle((int)a.X, (int)a.Y, (int)a.Width, (int)a.Height);

        /// <summary>
        /// The argument is typed as object and cast, so anything other than PrintSetup.Margins throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public static System.Drawing.Printing.Margins bBsM(this object a) => new System.Drawing.Printing.Margins
        {
            Left = ((Quaratia.DocumentModel.Printing.PrintSetup.Margins)a).Left,
            Right = ((Quaratia.DocumentModel.Printing.PrintSetup.Margins)a).Right,
            Bottom = ((Quaratia.DocumentModel.Printing.PrintSetup.Margins)a).Bottom,
            Top = ((Quaratia.DocumentModel.Printing.PrintSetup.Margins)a).Top,
        };

        /// <summary>
        /// This uses the same cast pattern as bBsM: RawKind comes from GetKind and SourceName from
        /// GetName.
        /// </summary>
        public static System.Drawing.Printing.PaperSource tBsy(this object a) => new System.Drawing.Printing.PaperSource
        {
            RawKind = ((Quaratia.DocumentModel.Printing.PrintSetup.PaperSource)a).GetKind(),
            SourceName = ((Quaratia.DocumentModel.Printing.PrintSetup.PaperSource)a).GetName(),
        };

        /// <summary>
        /// Only a SolidBrush is converted. Any other brush, or null, gives null, because the is
        /// test fails for both.
        /// </summary>
        public static yxAb.GxAR LBsT(this object a)
        {
            return a is SolidBrush ? new bxAi.MxAy(((SolidBrush)a).Color.JBsm()) : null;
        }

        /// <summary>
        /// Color.FromArgb(int) reads the value as packed 0xAARRGGBB.
        /// </summary>
        public static Color ABs0(this nxAg.NxAU a) => Color.FromArgb(a.rm7e());
        /// <summary>
        /// PBsv and nBss create a new Pen or SolidBrush on each call, and the caller must dispose
        /// it.
        /// </summary>
        public static Pen PBsv(this nxAg.NxAU a) => new Pen(ABs0(a));
        public static SolidBrush nBss(this nxAg.NxAU a) => new SolidBrush(ABs0(a));
        /// <summary>
        /// The components are passed in the order A, R, G, B.
        /// </summary>
        public static nxAg.NxAU JBsm(this Color a) => nxAg.NxAU.zm78(a.A, a.R, a.G, a.B);
        public static global::Geometry.Vector2D HBsW(this Point a) => new global::Geometry.Vector2D(a.X, a.Y);
        public static gxqi.Qxqy yBsB(this Rectangle a) => new gxqi.Qxqy(a.X, a.Y, a.Width, a.Height);
        public static global::Quaratia.SizeD SBsJ(this Size a) => new global::Quaratia.SizeD(a.Width, a.Height);

        /// <summary>
        /// Any value outside the three named members, such as an integer cast to the enum, falls
        /// through to the exception.
        /// </summary>
        public static Quaratia.Platform.AxStringAlignment bBsu(this System.Windows.Forms.HorizontalAlignment a)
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

            throw new System.ArgumentOutOfRangeException(wxDc.FxDB.bJku(559072));
        }

        /// <summary>
        /// This is the reverse of bBsM, and a non-Margins argument fails at the cast in the same
        /// way.
        /// </summary>
        public static Quaratia.DocumentModel.Printing.PrintSetup.Margins MBsq(this object a) => new Quaratia.DocumentModel.Printing.PrintSetup.Margins
        {
            Left = ((System.Drawing.Printing.Margins)a).Left,
            Right = ((System.Drawing.Printing.Margins)a).Right,
            Bottom = ((System.Drawing.Printing.Margins)a).Bottom,
            Top = ((System.Drawing.Printing.Margins)a).Top,
        };

        /// <summary>
        /// A wrong argument type throws at the first cast, after the new PaperSource has already
        /// been created, and that object is then discarded.
        /// </summary>
        public static Quaratia.DocumentModel.Printing.PrintSetup.PaperSource aBs4(this object a)
        {
            var source = new Quaratia.DocumentModel.Printing.PrintSetup.PaperSource();
            source.SetKind(((System.Drawing.Printing.PaperSource)a).RawKind);
            source.SetName(((System.Drawing.Printing.PaperSource)a).SourceName);
            return source;
        }
    }
}
