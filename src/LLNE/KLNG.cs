using System.Runtime.InteropServices;

namespace LLNE
{
    /// <summary>
    /// The Win32 SIZE record (GetTextExtentPoint32).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KLNG
    {
        public int Cx;
        public int Cy;
    }
}
