namespace pxHW
{
    /// <summary>
    /// Build C's base of the streams an archive hands out for its files (the page streams of
    /// PagedStorage.PagedArchive, which pass every read and write on to it). Build B's twin is
    /// RrNZ.TrNB, which checks the bytes against a second stream; nothing in build C gives it one,
    /// so a read reports every byte as read and a write is ignored, as TrNB does without one.
    /// </summary>
    public abstract class oxHD : System.IO.Stream
    {
        public override int Read(byte[] buffer, int offset, int count)
        {
            return count;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
        }
    }
}
