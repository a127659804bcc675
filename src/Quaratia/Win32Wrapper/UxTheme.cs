using System;

namespace Quaratia.Win32Wrapper
{
    /// <summary>
    /// The program's wrapper over uxtheme.dll: the constants of its theme calls.
    /// </summary>
    public static class UxTheme
    {
        /// <summary>
        /// Attribute kinds of SetWindowThemeAttribute (WTA_*).
        /// </summary>
        public enum WindowThemeAttributeType
        {
        }

        /// <summary>
        /// OpenThemeDataEx options (OTD_*).
        /// </summary>
        [Flags]
        public enum OpenThemeDataFlags : uint
        {
        }
    }
}
