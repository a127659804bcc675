using System.Runtime.InteropServices;

namespace SxeM
{
    /// <summary>
    /// The OLE drop source (IDropSource) that DoDragDrop takes; OLE asks it while a drag started
    /// by this process runs. OLE calls it through the COM vtable, so the method order after
    /// IUnknown must stay as it is. Each method returns its HRESULT itself.
    /// </summary>
    [ComImport]
    [Guid("00000121-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface txei
    {
        /// <summary>Whether the drag goes on, drops or is cancelled (QueryContinueDrag).</summary>
        [PreserveSig]
        uint eCHL(int escapePressed, [In] [MarshalAs(UnmanagedType.U4)] int keyState);

        /// <summary>The feedback for the current effect (GiveFeedback).</summary>
        [PreserveSig]
        uint zCHK([In] [MarshalAs(UnmanagedType.U4)] int effect);
    }
}
