using System;
using System.Runtime.InteropServices;
using System.Text;
using Kernel32 = Quaratia.Win32Wrapper.Kernel32;

namespace tLGm
{
    /// <summary>
    /// Build A's imports from kernel32 (Windows version, system information, path names, and the
    /// file handle and attribute calls that lock files and folders).
    /// </summary>
    public static class gLGd
    {
        /// <summary>GetVersion: the major version in the low byte and the minor version in the
        /// high byte of the low word; the build number in the high word.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVersion")]
        public static extern uint mLEU();

        /// <summary>GetNativeSystemInfo: the system information as a 64-bit process would see it.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetNativeSystemInfo")]
        public static extern void ULEA(out WLEd.PLEt info);

        [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint TLEB(string path, StringBuilder buffer, uint size);

        [DllImport("kernel32.dll", EntryPoint = "GetLongPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint bLEY(string path, StringBuilder buffer, uint size);

        /// <summary>
        /// CreateFile: a handle to the file or folder (a folder needs the backup-semantics flag);
        /// 0 or -1 when it could not be opened.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr JLEb(string fileName, Kernel32.FileAccess access, Kernel32.FileShareMode shareMode, IntPtr securityAttributes, Kernel32.FileCreationDisposition creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        /// <summary>CloseHandle: releases a handle JLEb opened.</summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool oLG5(IntPtr handle);

        /// <summary>GetFileAttributes: the attributes of the file or folder.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern Kernel32.FileAttributes eLEH(string fileName);

        /// <summary>SetFileAttributes: replaces the attributes of the file or folder.</summary>
        [DllImport("kernel32.dll", EntryPoint = "SetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool KLET(string fileName, Kernel32.FileAttributes attributes);
    }
}
