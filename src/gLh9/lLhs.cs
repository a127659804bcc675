using System.Runtime.InteropServices;

namespace gLh9
{
    /// <summary>
    /// Mirrors the Win32 RECT: four edges, not a position and a size (see QuaratiaRP.Geometry.IntRect).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct lLhs
    {
        public int iLhW;
        public int wLhX;
        public int aLhZ;
        public int NLhS;

        public lLhs(int left, int top, int right, int bottom)
        {
            iLhW = left;
            wLhX = top;
            aLhZ = right;
            NLhS = bottom;
        }

        /// <summary>
        /// Setting Width keeps the left edge and moves the right one.
        /// </summary>
        public int Width
        {
            get { return aLhZ - iLhW; }
            set { aLhZ = iLhW + value; }
        }

        /// <summary>
        /// Setting Height keeps the top edge and moves the bottom one.
        /// </summary>
        public int Height
        {
            get { return NLhS - wLhX; }
            set { NLhS = wLhX + value; }
        }

        public static void Subtract(ref lLhs lvalue, ref lLhs rvalue)
        {
            lvalue.iLhW = lvalue.iLhW - rvalue.iLhW;
            lvalue.wLhX = lvalue.wLhX - rvalue.wLhX;
            lvalue.aLhZ = lvalue.aLhZ - rvalue.aLhZ;
            lvalue.NLhS = lvalue.NLhS - rvalue.NLhS;
        }
    }
}
