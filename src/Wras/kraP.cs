using System.Runtime.InteropServices;

namespace Wras
{
    /// <summary>The Win32 POINT of build B, in whole pixels.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct kraP
    {
        public int UEiw;

        public int yEiM;

        public kraP(int x, int y)
        {
            UEiw = x;
            yEiM = y;
        }
    }
}
