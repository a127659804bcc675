using System.Runtime.InteropServices;

namespace wxey
{
    /// <summary>
    /// The OLE drop target (IDropTarget) that RegisterDragDrop takes. OLE calls it through the COM
    /// vtable, so the method order after IUnknown must stay as it is. Each method returns its
    /// HRESULT itself; the effect is passed in and read back.
    /// </summary>
    [ComImport]
    [Guid("00000122-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface dxeb
    {
        /// <summary>Drag enter.</summary>
        [PreserveSig]
        uint uCdO([In] [MarshalAs(UnmanagedType.Interface)] System.Runtime.InteropServices.ComTypes.IDataObject dataObject, [In] [MarshalAs(UnmanagedType.U4)] int keyState, [In] cxDy.rxDb point, [In] [Out] ref int effect);

        /// <summary>Drag over.</summary>
        [PreserveSig]
        uint eCd3([In] [MarshalAs(UnmanagedType.U4)] int keyState, [In] cxDy.rxDb point, [In] [Out] ref int effect);

        /// <summary>Drag leave.</summary>
        [PreserveSig]
        uint BCdm();

        [PreserveSig]
        uint Drop([In] [MarshalAs(UnmanagedType.Interface)] object dataObject, [In] [MarshalAs(UnmanagedType.U4)] int keyState, [In] cxDy.rxDb point, [In] [Out] ref int effect);
    }
}
