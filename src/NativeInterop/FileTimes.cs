/*
 * Groups creation, last-access and last-write times, each stored as a gLh9.lLhs value.
 */
namespace NativeInterop {
    public struct FileTimes
    {
        public gLh9.lLhs CreationTime;
        public gLh9.lLhs LastAccessTime;
        public gLh9.lLhs LastWriteTime;
    }
}
