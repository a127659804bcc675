/*
 * Exposes uxtheme.dll visual-style functions to managed code through P/Invoke. They open and close
 * theme handles, apply themes to windows, and draw or measure themed backgrounds and colors.
 * ExactSpelling stops the marshaller from searching for names with an A or W suffix. Entries that
 * take strings use CharSet.Unicode, so text goes out as UTF-16. A handle from OpenThemeData or
 * OpenThemeDataEx is released with CloseThemeData.
 */
using System.Runtime.InteropServices;

namespace Quaratia.Platform.Interop
{
    public static class UxThemeNative
    {
        /// <summary>
        /// DllImport keeps the native signature by default, so failures come back as an HResult
        /// value rather than as an exception, and callers must check it.
        /// </summary>
        [DllImport("uxtheme", EntryPoint = "SetWindowThemeAttribute", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult SetWindowThemeAttribute(nint hwnd, Quaratia.Win32Wrapper.UxTheme.WindowThemeAttributeType attributeType, nint attributes, uint size);

        [DllImport("uxtheme", EntryPoint = "OpenThemeData", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern nint OpenThemeData(nint hwnd, [In] string classList);

        [DllImport("uxtheme", EntryPoint = "OpenThemeDataEx", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern nint OpenThemeDataEx(nint hwnd, [In] string classList, Quaratia.Win32Wrapper.UxTheme.OpenThemeDataFlags flags);

        [DllImport("uxtheme", EntryPoint = "CloseThemeData", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult CloseThemeData(nint hTheme);

        [DllImport("uxtheme", EntryPoint = "IsAppThemed", ExactSpelling = true)]
        public static extern bool IsAppThemed();

        [DllImport("uxtheme", EntryPoint = "SetWindowTheme", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern Quaratia.Win32Wrapper.Core.HResult SetWindowTheme(nint hwnd, [In] string subAppName, [In] string subIdList);

        [DllImport("uxtheme", EntryPoint = "DrawThemeParentBackground", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult DrawThemeParentBackground(nint hwnd, nint hdc, [In] ref RECT rect);

        [DllImport("uxtheme", EntryPoint = "IsThemeBackgroundPartiallyTransparent", ExactSpelling = true)]
        public static extern bool IsThemeBackgroundPartiallyTransparent(nint hTheme, int partId, int stateId);

        [DllImport("uxtheme", EntryPoint = "DrawThemeBackground", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult DrawThemeBackground(nint hTheme, nint hdc, int partId, int stateId, [In] ref RECT rect, [In] ref RECT clipRect);

        /// <summary>
        /// Uses the same entry point as the overload above, but the clip rectangle is a raw nint. A
        /// caller can pass zero for no clipping instead of building a RECT.
        /// </summary>
        [DllImport("uxtheme", EntryPoint = "DrawThemeBackground", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult DrawThemeBackground(nint hTheme, nint hdc, int partId, int stateId, [In] ref RECT rect, nint clipRect);

        [DllImport("uxtheme", EntryPoint = "DrawThemeBackgroundEx", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult DrawThemeBackgroundEx(nint hTheme, nint hdc, int partId, int stateId, [In] ref RECT rect, [In] ref DTBGOPTS options);

        [DllImport("uxtheme", EntryPoint = "GetThemeBackgroundContentRect", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult GetThemeBackgroundContentRect(nint hTheme, nint hdc, int partId, int stateId, [In] ref RECT boundingRect, out RECT contentRect);

        /// <summary>
        /// The color comes back as a uint in COLORREF form, with red in the low byte, not as an
        /// AxColor.
        /// </summary>
        [DllImport("uxtheme", EntryPoint = "GetThemeColor", ExactSpelling = true)]
        public static extern Quaratia.Win32Wrapper.Core.HResult GetThemeColor(nint hTheme, int partId, int stateId, int propId, out uint color);
    }
}
