using System;
using System.Runtime.InteropServices;

namespace Quaratia.Win32Wrapper
{
    /// <summary>
    /// The program's wrapper over gdi32.dll: the constants its GDI calls take and return, and the
    /// region calls used directly.
    /// </summary>
    public static class Gdi32
    {
        /// <summary>
        /// Raster operations of BitBlt / StretchBlt.
        /// </summary>
        public enum BitBltFlags : uint
        {
        }

        /// <summary>
        /// Colour table kind of GetDIBits (DIB_*).
        /// </summary>
        public enum BitmapInfoColorFormat : uint
        {
        }

        /// <summary>
        /// Colour table kind of CreateDIBSection and the like (DIB_*).
        /// </summary>
        public enum DibBmiColorUsageFlag : uint
        {
        }

        /// <summary>
        /// Which region of a device context GetRandomRgn returns.
        /// </summary>
        public enum DcRegionType
        {
        }

        /// <summary>
        /// How two regions combine (RGN_*).
        /// </summary>
        public enum RegionModeFlags
        {
        }

        /// <summary>
        /// The kind of region a clip or region call leaves (NULLREGION, SIMPLEREGION, ...).
        /// </summary>
        public enum RegionType
        {
        }

        /// <summary>
        /// A rectangular region; free it with DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
