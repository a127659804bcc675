using System.IO;

namespace frgf
{
    /// <summary>
    /// An output stream that collects what is written and hands it on in pieces of a fixed size:
    /// each time the collected bytes reach that size, FlushBuffer receives one full piece. Flush
    /// (and so Close) hands on what is left, a last piece that may be shorter.
    /// StreamWriting.ChunkedOutputStream turns each piece into one data chunk.
    /// </summary>
    internal abstract class wrgd : MemoryStream
    {
        private readonly int size;

        protected wrgd(int size)
        {
            this.size = size;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            base.Write(buffer, offset, count);
            FlushFullPieces(false);
        }

        public override void Flush()
        {
            base.Flush();
            FlushFullPieces(true);
        }

        /// <summary>
        /// Hands on pieces of the piece size while that many bytes are held; when forced, also the
        /// rest. The bytes not yet handed on move to the start of the buffer.
        /// </summary>
        private void FlushFullPieces(bool forced)
        {
            int count = (int)Position;
            byte[] buffer = GetBuffer();
            while (forced || count >= size)
            {
                int length = count < size ? count : size;
                if (length == 0)
                {
                    return;
                }
                FlushBuffer(buffer, length);
                int remaining = count - length;
                if (remaining > 0)
                {
                    System.Array.Copy(buffer, length, buffer, 0, remaining);
                }
                count = remaining;
                Position = count;
            }
        }

        /// <summary>Receives one piece: the first length bytes of buffer.</summary>
        protected abstract void FlushBuffer(byte[] buffer, int length);
    }
}
