using System.Runtime.InteropServices;

namespace dLmz
{
    /// <summary>
    /// Build A's Win32 POINT: x (dLhg) then y (eLhN), in the native field order, as the GDI and
    /// cursor calls fill it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct oLmp
    {
        public int dLhg;

        public int eLhN;

        public oLmp(int x, int y)
        {
            dLhg = x;
            eLhN = y;
        }
    }
}
