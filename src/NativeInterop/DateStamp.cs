/*
 * Groups year, month, day and build as unsigned integers with a gLh9.lLhs file time.
 */
namespace NativeInterop {
    public struct DateStamp
    {
        public uint Year;
        public uint Month;
        public uint Day;
        public uint Build;
        public gLh9.lLhs FileTime;
    }
}
