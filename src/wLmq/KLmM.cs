using System.Runtime.InteropServices;

namespace wLmq
{
    /// <summary>
    /// Build A's frame margins of DwmExtendFrameIntoClientArea (MARGINS): left, right, top and
    /// bottom widths in pixels; -1 on every side extends the frame over the whole client area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KLmM
    {
        public int Left;

        public int Right;

        public int Top;

        public int Bottom;

        public KLmM(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
    }
}
