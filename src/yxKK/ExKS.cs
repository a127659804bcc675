using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace yxKK
{
    /// <summary>
    /// A window class as GetClassInfoEx fills it, laid out as Win32's WNDCLASSEX (build C). The
    /// window procedure and the class name come as pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ExKS
    {
        public uint jJuO;
        public User32.WindowClassStyles QJu3;
        public IntPtr nJux;
        public int JJua;
        public int qJuk;
        public IntPtr VJug;
        public IntPtr TJuR;
        public IntPtr EJuP;
        public IntPtr aJuQ;
        public IntPtr MenuName;
        public IntPtr AJuK;
        public IntPtr BJui;
    }
}
