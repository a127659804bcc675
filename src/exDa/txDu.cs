using System.Runtime.InteropServices;

namespace exDa
{
    /// <summary>
    /// The frame margins of DwmExtendFrameIntoClientArea (MARGINS): left, right, top and bottom
    /// widths in pixels; -1 on every side extends the frame over the whole client area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct txDu
    {
        public int vJaz;

        public int HJaA;

        public int jJaj;

        public int HJaL;

        public txDu(int left, int right, int top, int bottom)
        {
            vJaz = left;
            HJaA = right;
            jJaj = top;
            HJaL = bottom;
        }
    }
}
