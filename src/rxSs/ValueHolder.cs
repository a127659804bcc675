/*
 * Internal struct wrapping a single DxKJ.oxKk value with sequential layout.
 */
using System.Runtime.InteropServices;

namespace rxSs
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct ValueHolder
    {
        public DxKJ.oxKk Value;
    }
}
