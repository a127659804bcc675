using System.Runtime.InteropServices;

namespace sLhV
{
    /// <summary>
    /// A point in 16-bit coordinates, laid out as Win32's POINTS (the gesture location of
    /// gLYl.OLYK): ILh1 is x, WLhU is y.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct hLhc
    {
        public short ILh1;
        public short WLhU;
    }
}
