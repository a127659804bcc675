/*
 * Defines the structs that carry one native input event: a payload holding pointer or key data,
 * plus a pointer to its node.
 */
using System.Runtime.InteropServices;

namespace Quaratia.Platform.Interop
{
    internal struct NativeEventEntry
    {
        public NativeEventData Data;
    }

    public struct NativeEventData
    {
        public NativeEventPayload Payload;
        public unsafe NativeEventNode* Node;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct NativeEventPayload
    {
        /// <summary>
        /// Both fields start at offset 0 and overlap, so writing one overwrites the other. Read
        /// only the field that matches the event.
        /// </summary>
        [FieldOffset(0)]
        public PointerEventInfo Pointer;
        [FieldOffset(0)]
        public KeyEventInfo Key;
    }
}
