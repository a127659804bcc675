namespace Drgt
{
    /// <summary>
    /// Running CRC-32 (polynomial 0xEDB88320, the one PNG chunks use).
    /// </summary>
    public class irgD
    {
        private static readonly uint[] table = CreateTable();

        private uint crc;

        private static uint[] CreateTable()
        {
            var result = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                result[n] = c;
            }
            return result;
        }

        /// <summary>The checksum of everything passed to Update since the last Reset.</summary>
        public long dcdB()
        {
            return crc;
        }

        public void Reset()
        {
            crc = 0;
        }

        public void Update(byte[] buffer, int offset, int count)
        {
            uint c = crc ^ 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++)
            {
                c = table[(c ^ buffer[i]) & 0xFF] ^ (c >> 8);
            }
            crc = c ^ 0xFFFFFFFFu;
        }
    }
}
