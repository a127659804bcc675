/*
 * Wraps a Stream: each FlushBuffer call puts the buffer and its length into a rrAx.yrAb, then
 * passes the wrapped stream to its eckM.
 */
using System.IO;

namespace StreamWriting
{
    internal partial class ChunkedOutputStream : frgf.wrgd
    {
        private readonly Stream output;
        /// <summary>
        /// Chains with a base size of 32768.
        /// </summary>
        public ChunkedOutputStream(Stream stream) : this(stream, 32768)
        {
            Lraj.eraw.uYtZJ6();
        }
        public ChunkedOutputStream(Stream stream, int size) : base(size)
        {
            Lraj.eraw.uYtZJ6();
            output = stream;
        }
        protected override void FlushBuffer(byte[] buffer, int length)
        {
            rrAx.yrAb chunk = new rrAx.yrAb(length, frgj.Xrgw.FckK, false);
            chunk.Cckb = buffer;
            chunk.eckM(output);
        }
        /// <summary>
        /// Close only flushes; output is not closed here.
        /// </summary>
        public override void Close()
        {
            ((Stream)this).Flush();
        }
    }
}
