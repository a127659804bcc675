/*
 * Holds a width, horizontal and vertical gaps and arrange flags after a Size field, laid out
 * sequentially in declared order.
 */
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;

namespace nxKl
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MinimizedMetrics
    {
        public uint Size;
        public int Width;
        public int HorizontalGap;
        public int VerticalGap;
        public ArrangeFlags Arrange;
    }
}
