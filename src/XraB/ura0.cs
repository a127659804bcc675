using System.Runtime.InteropServices;

namespace XraB
{
    /// <summary>
    /// The Win32 RECT of build B: edges, not sizes, so edges at 10 and 30 give a width of 20.
    /// Build C's twin is NxDD.OxDe.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ura0
    {
        public int LE3u;

        public int UE3l;

        public int iE3R;

        public int wE3i;

        public ura0(int left, int top, int right, int bottom)
        {
            LE3u = left;
            UE3l = top;
            iE3R = right;
            wE3i = bottom;
        }

        /// <summary>Setting the width moves the right edge; the left edge stays.</summary>
        public int Width
        {
            get => iE3R - LE3u;
            set => iE3R = LE3u + value;
        }

        /// <summary>Setting the height moves the bottom edge; the top edge stays.</summary>
        public int Height
        {
            get => wE3i - UE3l;
            set => wE3i = UE3l + value;
        }
    }
}
