using System.Linq;

namespace Xxsz
{
    /// <summary>
    /// The checks of fxsm that need the page style sheet (exsH.dxsd), kept apart while that type
    /// is missing.
    /// </summary>
    public static partial class fxsm
    {
        /// <summary>
        /// Whether the style is one of its style sheet's hidden styles, for a widget style or a
        /// page style (build A's oOP2.wO5b); any other object, null included, gives false.
        /// </summary>
        public static bool lmmY(object style)
        {
            if (style is HxxX.lxxp)
            {
                return Lmm6(style);
            }
            return style is Rxx1.cxx5 && Pmmr(style);
        }

        /// <summary>Whether the page style is one of its page style sheet's hidden styles (build A's oOP2.PO5B); a non-null non-page style throws.</summary>
        public static bool Pmmr(object style)
        {
            return style != null && ((Rxx1.cxx5)style).uCEn().PageStyleSheet.UnregistedStyles.FirstOrDefault(s => s.Id == ((XxxR.jxx6)style).Id) != null;
        }
    }
}
