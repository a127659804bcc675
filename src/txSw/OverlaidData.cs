/*
 * Overlays three payload structs on the same bytes, much like a C union.
 */
using System.Runtime.InteropServices;
using hxSv;
using mxSf;

namespace txSw
{
    /// <summary>
    /// Explicit layout lets every field start at byte zero.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct OverlaidData
    {
        [FieldOffset(0)]
        public NativeInterop.MouseInput First;
        [FieldOffset(0)]
        public uxSO Second;
        [FieldOffset(0)]
        public zxS2 Third;
    }
}
