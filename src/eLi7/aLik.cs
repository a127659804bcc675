using System;
using System.Runtime.InteropServices;

namespace eLi7
{
    /// <summary>
    /// A window class as GetClassInfoEx fills it, laid out as Win32's WNDCLASSEX (build A; build C:
    /// yxKK.ExKS). The window procedure and the class name come as pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct aLik
    {
        public uint jLiD;
        public Quaratia.Win32Wrapper.User32.WindowClassStyles NLiJ;
        public IntPtr lLiR;
        public int OLi6;
        public int fLi8;
        public IntPtr RLi5;
        public IntPtr LLiC;
        public IntPtr TLi4;
        public IntPtr sLiz;
        public IntPtr MenuName;
        public IntPtr KLip;
        public IntPtr JLiP;
    }
}
