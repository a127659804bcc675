/*
 * Sequential-layout record of a file's attribute flags, three native timestamps and a 64-bit size
 * split into two 32-bit halves.
 */
using static Quaratia.Win32Wrapper.Kernel32;
using System.Runtime.InteropServices;

namespace FileAttributeInfo;

[StructLayout(LayoutKind.Sequential)]
public struct FileAttributeData
{
    public FileAttributes Attributes;
    public FileTiming.NativeFileTime CreationTime;
    public FileTiming.NativeFileTime LastAccessTime;
    public FileTiming.NativeFileTime LastWriteTime;
    public uint FileSizeHigh;
    public uint FileSizeLow;

    /// <summary>
    /// High 1 and low 5 give 4294967301.
    /// </summary>
    public ulong FileSize => (ulong) FileSizeHigh << 32 | FileSizeLow;
}
