using System.Runtime.InteropServices;
using pxyB;
using zxyY;

namespace wxeh
{
    /// <summary>
    /// Sequential-layout struct that places two integer coordinates before a primary and a
    /// secondary value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PositionedData
    {
        public int X;
        public int Y;
        public Ixyo Primary;
        public VxyF Secondary;
    }
}
