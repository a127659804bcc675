/*
 * Declares a COM interface, bound by its GUID, that takes two type names and two COM IStream
 * objects and returns an IUnknown result.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Quaratia.Platform.Interop
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("d2959bf7-b31b-4a3d-9600-712eb1335ba4")]
    public interface IStreamConverter
    {
        /// <summary>
        /// Both strings are marshalled as null-terminated UTF-16 and the result as a raw IUnknown,
        /// so callers must cast it to the interface they expect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object Convert([MarshalAs(UnmanagedType.LPWStr)] string sourceType, [MarshalAs(UnmanagedType.LPWStr)] string targetType, IStream source, IStream target);
    }
}
