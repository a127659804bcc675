using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sxe0
{
    /// <summary>
    /// GDI colour and region helpers.
    /// </summary>
    public static class sxet
    {
        [DllImport("gdi32", EntryPoint = "GetRegionData")]
        private static extern int GetRegionData(IntPtr region, uint size, IntPtr data);

        /// <summary>
        /// A COLORREF in 0x00BBGGRR order, so (100, 0, 100) gives 0x00640064.
        /// </summary>
        public static uint jJxq(uint red, uint green, uint blue)
        {
            return (red & 0xFF) | ((green & 0xFF) << 8) | ((blue & 0xFF) << 16);
        }

        /// <summary>
        /// The rectangles that make up a region; an empty or invalid region gives none.
        /// </summary>
        public static List<NxDD.OxDe> lJx4(IntPtr region)
        {
            List<NxDD.OxDe> rects = new List<NxDD.OxDe>();
            // A first call with no buffer only asks for the byte count.
            int size = GetRegionData(region, 0, IntPtr.Zero);
            if (size <= 0)
            {
                return rects;
            }
            IntPtr data = Marshal.AllocHGlobal(size);
            try
            {
                if (GetRegionData(region, (uint)size, data) == 0)
                {
                    return rects;
                }
                // The header (RGNDATAHEADER) gives its own size and the rectangle count; the
                // rectangles follow it.
                Prototyping.Native.NativeRectRecord header = Marshal.PtrToStructure<Prototyping.Native.NativeRectRecord>(data);
                int rectSize = Marshal.SizeOf<NxDD.OxDe>();
                for (int index = 0; index < header.Third; index++)
                {
                    rects.Add(Marshal.PtrToStructure<NxDD.OxDe>(data + (int)header.First + index * rectSize));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
            return rects;
        }
    }
}
