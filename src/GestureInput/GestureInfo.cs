/*
 * Mirrors a native gesture record: size, flags, identifier, target window, location, instance and
 * sequence counters, a 64-bit argument and the extra-argument size.
 */
using System;
using static Quaratia.Win32Wrapper.User32;
using System.Runtime.InteropServices;

namespace GestureInput;

public struct GestureInfo
{
    public int Size;
    public GestureFlags Flags;
    public GestureId Id;
    public IntPtr TargetWindow;
    [MarshalAs(UnmanagedType.Struct)] public Erap.TraM Location;
    public int InstanceId;
    public int SequenceId;
    public long Arguments;
    public int ExtraArgsSize;

    /// <summary>
    /// Interleaves label strings from fraD.xraI.qESJ with each field's text; Arguments is first
    /// formatted with two more strings from the same source.
    /// </summary>
    public override string ToString() =>
        string.Concat(new[] {
            fraD.xraI.qESJ(568474), Flags.ToString(),
            fraD.xraI.qESJ(568494), Id.ToString(),
            fraD.xraI.qESJ(568510), Location.eEiV.ToString(),
            fraD.xraI.qESJ(568520), Location.cEiD.ToString(),
            fraD.xraI.qESJ(568530), InstanceId.ToString(),
            fraD.xraI.qESJ(568562), SequenceId.ToString(),
            fraD.xraI.qESJ(568594), string.Format(fraD.xraI.qESJ(568616), Arguments.ToString(fraD.xraI.qESJ(568630))),
            fraD.xraI.qESJ(568640), ExtraArgsSize.ToString(),
        });
}
