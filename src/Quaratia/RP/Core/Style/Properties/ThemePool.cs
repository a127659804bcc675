using Quaratia.RP.Core;

namespace Quaratia.RP.Core.Style.Properties
{
    /// <summary>
    /// The application's light and dark themes; the active one follows the user's colour mode.
    /// </summary>
    public class ThemePool
    {
        public ThemePool(Theme lightTheme, Theme darkTheme)
        {
            LightTheme = lightTheme;
            DarkTheme = darkTheme;
            Current = this;
        }

        /// <summary>The pool made last; the themes are made once at start-up.</summary>
        public static ThemePool Current { get; private set; }

        public Theme LightTheme { get; }

        public Theme DarkTheme { get; }

        /// <summary>
        /// Dark or light by the colour mode the application controller reports, read again on
        /// each call so a mode change shows at once.
        /// </summary>
        public static Theme ActiveTheme => global::hOX.TOf.Current.zqaQ() ? Current.DarkTheme : Current.LightTheme;
    }
}
