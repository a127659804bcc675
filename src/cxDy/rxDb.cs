using System.Runtime.InteropServices;

namespace cxDy
{
    /// <summary>A point in whole pixels, laid out as Win32's POINT (build C).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct rxDb
    {
        public int SJib;
        public int XJiD;

        public rxDb(int x, int y)
        {
            SJib = x;
            XJiD = y;
        }
    }
}
