using System.IO;

namespace rrAx
{
    /// <summary>
    /// One chunk of a chunked image stream as it is written: a 4-byte big-endian length, the
    /// 4-byte type, the data (Cckb, length bytes of it), then the CRC-32 of type and data, the
    /// framing that StreamReading.ChunkedInputStream reads back.
    /// </summary>
    internal class yrAb
    {
        private readonly int length;
        private readonly byte[] type;

        /// <summary>The chunk's data; only its first length bytes are written.</summary>
        public byte[] Cckb;

        /// <summary>
        /// With allocate set the data array is made here; otherwise the caller sets Cckb.
        /// </summary>
        public yrAb(int length, byte[] type, bool allocate)
        {
            this.length = length;
            this.type = type;
            if (allocate)
            {
                Cckb = new byte[length];
            }
        }

        public void eckM(Stream stream)
        {
            WriteInt(stream, length);
            stream.Write(type, 0, 4);
            if (length > 0)
            {
                stream.Write(Cckb, 0, length);
            }
            Drgt.irgD crc = new Drgt.irgD();
            crc.Update(type, 0, 4);
            if (length > 0)
            {
                crc.Update(Cckb, 0, length);
            }
            WriteInt(stream, (int)crc.dcdB());
        }

        private static void WriteInt(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }
}
