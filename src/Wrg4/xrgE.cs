using System.IO;

namespace Wrg4
{
    /// <summary>
    /// Reading helpers for chunked image streams.
    /// </summary>
    public static class xrgE
    {
        /// <summary>Reads a 4-byte big-endian integer; a stream that ends first throws.</summary>
        public static int Acy4(Stream stream)
        {
            var bytes = new byte[4];
            icy9(stream, bytes, 0, 4);
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        /// <summary>Fills count bytes of buffer from offset on; a stream that ends first throws.</summary>
        public static void icy9(Stream stream, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int read = stream.Read(buffer, offset, count);
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                offset += read;
                count -= read;
            }
        }
    }
}
