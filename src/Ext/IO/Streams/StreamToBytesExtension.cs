/*
 * Converts streams into byte arrays or MemoryStreams, copies one stream into another from position
 * zero, wraps streams in SharpZipLib GZip streams, and checks the first two bytes against
 * gzipBytes. Each method takes object and casts it to Stream, so a non-Stream argument throws
 * InvalidCastException.
 */
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.GZip;

namespace Ext.IO.Streams
{
    public static class StreamToBytesExtension
    {
        private static readonly byte[] gzipBytes = { 0x1F, 0x8B };

        /// <summary>
        /// Picks the cheapest path: a ChecksumOutputStream returns its own GetBytes, and a
        /// MemoryStream returns ToArray. Any other stream is copied from its current position into
        /// a new ChecksumOutputStream first.
        /// </summary>
        public static byte[] ToBytes(this object srcStream)
        {
            var chk = srcStream as ChecksumOutputStream;
            if (chk != null) return chk.GetBytes();
            var ms = srcStream as MemoryStream;
            if (ms != null) return ms.ToArray();

            var m = new ChecksumOutputStream();
            ((Stream)srcStream).CopyTo(m);
            return m.GetBytes();
        }

        public static void CopyTo(object srcS, object tgtS)
        {
            var src = (Stream)srcS;
            var target = (Stream)tgtS;
            // Rewinding first copies the whole source whatever was read before; a non-seekable
            // source makes Seek throw.
            src.Seek(0, SeekOrigin.Begin);

            src.CopyTo(target);

            if (target.CanSeek)
            {
                // Rewinds the target so a caller can read back what was just written.
                target.Seek(0, SeekOrigin.Begin);
            }
        }

        public static void CopyFrom(object tgtS, object srcS)
        {
            var target = (Stream)tgtS;
            var src = (Stream)srcS;
            src.Seek(0, SeekOrigin.Begin);
            target.Seek(0, SeekOrigin.Begin);

            src.CopyTo(target);
        }

        public static Stream ToGZipOutputStream(this object srcStream)
        {
            return new GZipOutputStream((Stream)srcStream);
        }

        public static Stream ToGZipInputStream(this object srcStream)
        {
            return new GZipInputStream((Stream)srcStream);
        }

        public static MemoryStream ToMemoryStream(this object srcStream)
        {
            var m = new MemoryStream();
            ((Stream)srcStream).CopyTo(m);
            m.Seek(0, SeekOrigin.Begin);
            return m;
        }

        public static bool IsGZipped(this object srcStream)
        {
            var src = (Stream)srcStream;
            // Reads the header from position zero and seeks back afterwards, so the stream ends at
            // position zero.
            src.Seek(0, SeekOrigin.Begin);
            var header = new byte[2];
            src.Read(header, 0, 2);
            src.Seek(0, SeekOrigin.Begin);
            return header.SequenceEqual(gzipBytes);
        }

        private static unsafe bool BytesEqual(byte* first, byte* second, long length)
        {
            byte* x = first;
            byte* y = second;

            // Compares whole 8-byte blocks, then the 4, 2 and 1 bits of length cover the tail. For
            // a length of 15 that is one long, one int, one short and one byte.
            for (long i = 0; i < length / 8; i++)
            {
                if (*(long*)x != *(long*)y) return false;
                x += 8;
                y += 8;
            }

            if ((length & 4) != 0)
            {
                if (*(int*)x != *(int*)y) return false;
                x += 4;
                y += 4;
            }

            if ((length & 2) != 0)
            {
                if (*(short*)x != *(short*)y) return false;
                x += 2;
                y += 2;
            }

            if ((length & 1) != 0)
            {
                return *x == *y;
            }

            return true;
        }
    }
}
