/*
 * Sequential mirror of a native system-information record: processor architecture, page size,
 * address bounds, processor mask, count, type, granularity, level and revision.
 */
using System;
using System.Runtime.InteropServices;

namespace HardwareInfo;

[StructLayout(LayoutKind.Sequential)]
public struct SystemInfo
{
    public ushort ProcessorArchitecture;
    private ushort reserved;
    public uint PageSize;
    public IntPtr MinimumApplicationAddress;
    public IntPtr MaximumApplicationAddress;
    public IntPtr ActiveProcessorMask;
    public uint NumberOfProcessors;
    public uint ProcessorType;
    public uint AllocationGranularity;
    public ushort ProcessorLevel;
    public ushort ProcessorRevision;

    /// <summary>
    /// Shifts the architecture left 8 and ORs in reserved, so 9 and 0 give 2304.
    /// </summary>
    public uint OemId => (uint) ProcessorArchitecture << 8 | reserved;
}
