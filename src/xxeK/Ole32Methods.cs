using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper.Core;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace xxeK
{
    /// <summary>
    /// OLE entry points; OleInitialize must run on an STA thread before any drag-and-drop call.
    /// </summary>
    public static class Ole32Methods
    {
        /// <summary>
        /// With deleteOnRelease true, releasing the stream also frees the HGLOBAL; passing zero
        /// allocates a new one.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "CreateStreamOnHGlobal")]
        public static extern HResult CreateStreamOnHGlobal(IntPtr hGlobal, bool deleteOnRelease, out IStream ppstm);

        /// <summary>
        /// <para>Registers the specified window as a target that can accept OLE drops</para>
        /// <para>and enables OLE drag-and-drop operations on a given window. Returns S_OK on success</para>
        /// </summary>
        [DllImport("Ole32", EntryPoint = "RegisterDragDrop")]
        public static extern HResult RegisterDragDrop(IntPtr hwnd, wxey.dxeb ptarget);

        /// <summary>
        /// Undoes RegisterDragDrop; call it before the window is destroyed so the drop target is
        /// released.
        /// </summary>
        [DllImport("Ole32", EntryPoint = "RevokeDragDrop")]
        public static extern HResult RevokeDragDrop(IntPtr hwnd);

        /// <summary>
        /// <para>Initializes the COM library on the current apartment and identifies the</para>
        /// <para>concurrency model as single-thread apartment (STA). Applications</para>
        /// <para>must initialize the COM library before they can call COM library</para>
        /// <para>functions other than CoGetMalloc and memory allocation functions.</para>
        /// </summary>
        /// <param name="pvReserved">Reserved. Must be nullptr.</param>
        /// <returns>This function returns S_OK if the COM library is initialized successfully on the apartment</returns>
        [DllImport("Ole32", EntryPoint = "OleInitialize")]
        public static extern HResult OleInitialize(IntPtr pvReserved);

    }
}
