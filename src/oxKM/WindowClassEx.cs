using System;
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;

namespace oxKM
{
    /// <summary>
    /// Mirrors WNDCLASSEX with Unicode strings; field order and types must match the native layout
    /// exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WindowClassEx
    {
        /// <summary>
        /// <para>Struct size in bytes.</para>
        /// </summary>
        public uint Size;
        public WindowClassStyles Style;
        /// <summary>
        /// The delegate is marshalled as a raw function pointer, so it must stay referenced for as
        /// long as the class is registered, or the collector may free it while native code still
        /// calls it.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public Prototyping.Native.WindowProc WindowProc;
        /// <summary>
        /// <para>The number of extra bytes to allocate following the window-class structure.</para>
        /// <para>The system initializes the bytes to zero.</para>
        /// </summary>
        public int ClassExtraBytes;
        /// <summary>
        /// The number of extra bytes to allocate following the window instance.
        /// </summary>
        public int WindowExtraBytes;
        /// <summary>
        /// <para>A handle to the module that contains the window procedure for the class.</para>
        /// </summary>
        public nint Instance;
        /// <summary>
        /// Zero leaves the class without a default icon or cursor.
        /// </summary>
        public nint Icon;
        public nint Cursor;
        /// <summary>
        /// <para>A handle to the class background brush.</para>
        /// </summary>
        public nint Background;
        /// <summary>
        /// Both strings are marshalled as LPWStr to match the Unicode CharSet; a null MenuName
        /// means no class menu.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string MenuName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string ClassName;
        /// <summary>
        /// <para>A handle to a small icon that is associated with the window class.</para>
        /// </summary>
        /// <remarks>
        /// <para>If hIconSm is NULL, the system searches the icon resource specified by the hIcon member for an icon of the appropriate size</para>
        /// <para>to use as the small icon.</para>
        /// </remarks>
        public nint SmallIcon;
    }
}
