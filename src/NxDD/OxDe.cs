using System.Runtime.InteropServices;

namespace NxDD
{
    /// <summary>
    /// The Win32 RECT: edges, not sizes, so edges at 10 and 30 give a width of 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct OxDe
    {
        public int VJgy;

        public int sJgT;

        public int nJg0;

        public int BJgv;

        public OxDe(int left, int top, int right, int bottom)
        {
            VJgy = left;
            sJgT = top;
            nJg0 = right;
            BJgv = bottom;
        }

        public int Width => nJg0 - VJgy;

        public int Height => BJgv - sJgT;

        public QxD5.Size2 Size => new QxD5.Size2(Width, Height);

        /// <summary>
        /// Subtracts each edge of <paramref name="rvalue"/> from the same edge of <paramref name="lvalue"/>.
        /// </summary>
        public static void Subtract(ref OxDe lvalue, ref OxDe rvalue)
        {
            lvalue.VJgy -= rvalue.VJgy;
            lvalue.sJgT -= rvalue.sJgT;
            lvalue.nJg0 -= rvalue.nJg0;
            lvalue.BJgv -= rvalue.BJgv;
        }
    }
}
