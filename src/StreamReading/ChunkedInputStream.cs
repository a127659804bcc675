/*
 * Presents the payloads of a chain of chunks in an inner stream as one readable byte stream. Each
 * header holds the stored checksum of the previous chunk, then a 4-byte length and a 4-byte type.
 * ReadChunkHeader consumes a header, checks that checksum and records the chunk. Read never
 * returns bytes past the current chunk and pulls in the next header when one is used up. Data ends
 * at the first header whose type differs from frgj.Xrgw.FckK.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace StreamReading
{
    internal class ChunkedInputStream : Stream
    {
        /// <summary>
        /// Offset is where this chunk's length field sits, counted in bytes consumed; Length is its
        /// payload size.
        /// </summary>
        public class Chunk
        {
            public readonly int Length;
            public readonly long Offset;
            public Chunk(int length, long offset)
            {
                Lraj.eraw.uYtZJ6();
                Length = length;
                Offset = offset;
            }
        }
        private readonly Stream inner;
        private readonly Drgt.irgD crc;
        private bool verifyChecksum;
        private bool endOfData;
        /// <summary>
        /// Each data header is appended here in stream order, including zero-length ones.
        /// </summary>
        public IList<Chunk> Chunks;
        private readonly byte[] chunkType;
        private int chunkLength;
        private long bytesRead;
        /// <summary>
        /// Payload bytes left in the current chunk; Read never asks the inner stream for more than
        /// this.
        /// </summary>
        private int remaining;
        private long position;
        /// <summary>
        /// Only stores a value; consumption is tracked in bytesRead instead.
        /// </summary>
        public override long Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        public override long Length
        {
            get
            {
                return 0;
            }
        }
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }
        public override bool CanRead
        {
            get
            {
                return true;
            }
        }
        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
        }
        public override void SetLength(long value)
        {
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            return -1;
        }
        public override void Flush()
        {
        }
        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// Checks the finished chunk, then reads the next header. Zero-length data chunks are
        /// recorded and skipped by looping, so on return either remaining is positive or endOfData
        /// is set.
        /// </summary>
        private void ReadChunkHeader()
        {
            while (true)
            {
                int storedCrc = Wrg4.xrgE.Acy4(inner);
                bytesRead = bytesRead + 4L;
                if (verifyChecksum)
                {
                    int computedCrc = (int)crc.dcdB();
                    // The comparison is skipped while chunkLength is 0, as after an empty chunk;
                    // crc is reset either way.
                    if (chunkLength > 0 && storedCrc != computedCrc)
                    {
                        throw new HrgQ.trgm(fraD.xraI.qESJ(540240) + bytesRead.ToString());
                    }
                    crc.Reset();
                }
                chunkLength = Wrg4.xrgE.Acy4(inner);
                if (chunkLength < 0)
                {
                    throw new Yrgo.grg8(fraD.xraI.qESJ(540300) + chunkLength.ToString());
                }
                remaining = chunkLength;
                Wrg4.xrgE.icy9(inner, chunkType, 0, 4);
                bytesRead = bytesRead + 8L;
                // That closing header is not added to Chunks, and its type is not fed to crc.
                endOfData = !urgh.wrgk.Nc5M(chunkType, frgj.Xrgw.FckK);
                if (!endOfData)
                {
                    Chunks.Add(new Chunk(chunkLength, bytesRead - 8L));
                    if (verifyChecksum)
                    {
                        crc.Update(chunkType, 0, 4);
                    }
                }
                // Example: a data chunk of length 0 loops at once to the next header, whose
                // checksum is then not compared.
                if (chunkLength != 0 || endOfData)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Consumes the rest of the payload, still feeding it to crc so that the next header's
        /// check sees the whole chunk.
        /// </summary>
        public void SkipChunk()
        {
            if (endOfData)
            {
                return;
            }
            byte[] buffer = new byte[remaining];
            Wrg4.xrgE.icy9(inner, buffer, 0, remaining);
            if (verifyChecksum)
            {
                crc.Update(buffer, 0, remaining);
            }
            ReadChunkHeader();
        }
        /// <summary>
        /// Returns -1, not 0, once endOfData is set. A request is cut to remaining: count 100 with
        /// 30 left reads at most 30.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (endOfData)
            {
                return -1;
            }
            if (remaining == 0)
            {
                throw new Exception(fraD.xraI.qESJ(540350));
            }
            int read = inner.Read(buffer, offset, count < remaining ? count : remaining);
            if (read == -1)
            {
                read = -2;
            }
            if (read > 0)
            {
                if (verifyChecksum)
                {
                    crc.Update(buffer, offset, read);
                }
                bytesRead = bytesRead + read;
                remaining = remaining - read;
            }
            if (read < 0)
            {
                return read;
            }
            if (remaining == 0)
            {
                ReadChunkHeader();
            }
            return read;
        }
        public int Read(byte[] buffer)
        {
            return Read(buffer, 0, buffer.Length);
        }
        /// <summary>
        /// Any Read result of 0 or less, including the -1 end marker, becomes -1.
        /// </summary>
        public override int ReadByte()
        {
            byte[] buffer = new byte[1];
            if (Read(buffer, 0, 1) <= 0)
            {
                return -1;
            }
            return buffer[0];
        }
        public int GetChunkLength()
        {
            return chunkLength;
        }
        /// <summary>
        /// Returns the field's own array, which the next header read overwrites.
        /// </summary>
        public byte[] GetChunkType()
        {
            return chunkType;
        }
        public long GetBytesRead()
        {
            return bytesRead;
        }
        public bool IsEndOfData()
        {
            return endOfData;
        }
        /// <summary>
        /// Stored checksums are still read from the stream, only no longer compared.
        /// </summary>
        internal void DisableChecksum()
        {
            verifyChecksum = false;
        }
    }
}
