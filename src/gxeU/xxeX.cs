using System;
using System.Runtime.InteropServices;
using Kernel32 = Quaratia.Win32Wrapper.Kernel32;

namespace gxeU
{
    /// <summary>
    /// The kernel32.dll calls the platform services lock files and folders with (build C):
    /// opening a handle with chosen access and sharing, closing it, and reading and writing a
    /// path's attributes.
    /// </summary>
    public static class xxeX
    {
        /// <summary>
        /// CreateFile: a handle to the file or folder (a folder needs the backup-semantics flag);
        /// 0 or -1 when it could not be opened.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr BJOV(string fileName, Kernel32.FileAccess access, Kernel32.FileShareMode shareMode, IntPtr securityAttributes, Kernel32.FileCreationDisposition creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        /// <summary>CloseHandle: releases a handle BJOV opened.</summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool NJO4(IntPtr handle);

        /// <summary>GetFileAttributes: the attributes of the file or folder.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern Kernel32.FileAttributes OJO9(string fileName);

        /// <summary>SetFileAttributes: replaces the attributes of the file or folder.</summary>
        [DllImport("kernel32.dll", EntryPoint = "SetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool SJOH(string fileName, Kernel32.FileAttributes attributes);
    }
}
