/*
 * Wraps one MLYA payload in a sequentially laid-out struct for native marshaling.
 */
using System.Runtime.InteropServices;

using hLYM;

namespace NativeInterop {
    [StructLayout(LayoutKind.Sequential)] internal struct ClipboardData { public MLYA Payload; }
}
