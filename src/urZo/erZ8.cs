using System;
using System.Runtime.InteropServices;
using System.Text;
using Kernel32 = Quaratia.Win32Wrapper.Kernel32;

namespace urZo
{
    /// <summary>
    /// Build B's imports from kernel32 (Windows version, system information, path names, and the
    /// file handle and attribute calls that lock files and folders).
    /// </summary>
    public static class erZ8
    {
        /// <summary>GetVersion: the major version in the low byte and the minor version in the
        /// high byte of the low word; the build number in the high word.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVersion")]
        public static extern uint ME1Z();

        /// <summary>GetNativeSystemInfo: the system information as a 64-bit process would see it.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetNativeSystemInfo")]
        public static extern void tE1W(out HardwareInfo.SystemInfo info);

        [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint nE1N(string path, StringBuilder buffer, uint size);

        [DllImport("kernel32.dll", EntryPoint = "GetLongPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint LE10(string path, StringBuilder buffer, uint size);

        /// <summary>
        /// CreateFile: a handle to the file or folder (a folder needs the backup-semantics flag);
        /// 0 or -1 when it could not be opened.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr xE1B(string fileName, Kernel32.FileAccess access, Kernel32.FileShareMode shareMode, IntPtr securityAttributes, Kernel32.FileCreationDisposition creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        /// <summary>CloseHandle: releases a handle xE1B opened.</summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool jE1d(IntPtr handle);

        /// <summary>GetFileAttributes: the attributes of the file or folder.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern Kernel32.FileAttributes XE1p(string fileName);

        /// <summary>SetFileAttributes: replaces the attributes of the file or folder.</summary>
        [DllImport("kernel32.dll", EntryPoint = "SetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool fE1v(string fileName, Kernel32.FileAttributes attributes);
    }
}
