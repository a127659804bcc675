/*
 * Builds three shared text styles once from the theme's list box font and size, and maps each
 * TreeTextRunStyle value to one of them through an extension method. The styles differ only in
 * bold, near horizontal alignment and, for FontCase, a foreground fill from the current theme's
 * node text color.
 */
using SharpDX;
using Quaratia.Platform;
using Quaratia.Constants;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Client.WindowlessControls
{
    public static class TreeTextColumnRenderer
    {
        public static readonly TextRunStyle FontSpec;
        public static readonly TextRunStyle FontCase;
        public static readonly TextRunStyle FontAction;

        /// <summary>
        /// The static constructor runs once before first use, so the FontCase fill is built a
        /// single time from whatever Theme.Current gives at that moment.
        /// </summary>
        static TreeTextColumnRenderer()
        {
            FontSpec = new TextRunStyle("Default Text", false)
            {
                FontName = DefaultControlTextStyle.Theme.SystemListBoxFont,
                FontSize = DefaultControlTextStyle.Theme.SystemListBoxTextSize,
                HorizontalAlignment = AxStringAlignment.Near,
                Bold = BoolOverride.TRUE
            };

            FontCase = new TextRunStyle("Default Text", false)
            {
                FontName = DefaultControlTextStyle.Theme.SystemListBoxFont,
                FontSize = DefaultControlTextStyle.Theme.SystemListBoxTextSize,
                Bold = BoolOverride.TRUE,
                ForeGroundFill = new AxSolidFill(Theme.Current.NodeTextColor),
            };

            FontAction = new TextRunStyle("Default Text", false)
            {
                FontName = DefaultControlTextStyle.Theme.SystemListBoxFont,
                FontSize = DefaultControlTextStyle.Theme.SystemListBoxTextSize,
                HorizontalAlignment = AxStringAlignment.Near
            };
        }

        /// <summary>
        /// Action yields FontSpec (bold, near), Case yields FontCase (bold, colored), and every
        /// other value falls back to FontAction (near). These are shared instances, so a caller
        /// that changes a returned style changes it for all callers.
        /// </summary>
        public static TextRunStyle GetDefaultStyle(this TreeTextRunStyle spec)
        {
            if (spec == TreeTextRunStyle.Action)
                return FontSpec;
            if (spec == TreeTextRunStyle.Case)
                return FontCase;
            return FontAction;
        }
    }
}
