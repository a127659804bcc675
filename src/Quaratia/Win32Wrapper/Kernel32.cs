using System;

namespace Quaratia.Win32Wrapper
{
    /// <summary>
    /// The program's wrapper over kernel32.dll: the CreateFile and file-attribute constants.
    /// </summary>
    public static class Kernel32
    {
        /// <summary>
        /// Generic access rights of CreateFile (GENERIC_*).
        /// </summary>
        [Flags]
        public enum FileAccess : uint
        {
            GENERIC_ALL = 0x10000000,
            GENERIC_WRITE = 0x40000000,
            GENERIC_READ = 0x80000000
        }

        /// <summary>
        /// Sharing modes of CreateFile (FILE_SHARE_*); NONE locks the file for the caller.
        /// </summary>
        [Flags]
        public enum FileShareMode : uint
        {
            FILE_SHARE_NONE = 0x00000000,
            FILE_SHARE_READ = 0x00000001,
            FILE_SHARE_DELETE = 0x00000004
        }

        /// <summary>
        /// What CreateFile does when the file exists or not.
        /// </summary>
        public enum FileCreationDisposition : uint
        {
            OPEN_EXISTING = 3
        }

        /// <summary>
        /// File attributes (FILE_ATTRIBUTE_*), as GetFileAttributes returns them.
        /// </summary>
        [Flags]
        public enum FileAttributes : uint
        {
            FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000
        }
    }
}
