/*
 * Imports four Ole32 functions for memory-backed streams, OLE initialisation and drag-and-drop
 * registration on a window handle. Each returns an HResult value to check instead of throwing.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using Quaratia.Win32Wrapper.Core;

namespace NativeInterop
{
    public static class Ole32NativeMethods
    {
        [DllImport("Ole32", EntryPoint = "CreateStreamOnHGlobal")] public static extern HResult CreateStreamOnHGlobal([In] nint hGlobal, [In] bool deleteOnRelease, [Out] out IStream stream);
        /// <summary>
        /// OleInitialize must have succeeded on the calling thread before RegisterDragDrop will
        /// work. RevokeDragDrop removes the registration for that window handle.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "RegisterDragDrop")] public static extern HResult RegisterDragDrop([In] nint hwnd, [In] [MarshalAs(UnmanagedType.Interface)] Quaratia.Abstractions.IOleDropTarget dropTarget);
        [DllImport("Ole32", EntryPoint = "RevokeDragDrop")] public static extern HResult RevokeDragDrop([In] nint hwnd);
        /// <summary>
        /// The reserved argument is passed as zero.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "OleInitialize")] public static extern HResult OleInitialize([In] nint reserved);
    }
}
