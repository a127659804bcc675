// Stand-in for K4os.Compression.LZ4.Legacy (the lz4net-compatible LZ4 stream), which no package
// registry here serves; written from its callers in this project (the store headers and exports of
// GVD/dVe.2.cs, UfB/If0.cs, WIxj/HIxT.cs, RP/PlatformSpecific/Windows/StructuredContainer.cs).
// The work is done by the lz4net package (LZ4.LZ4Stream), whose chunked format this is.
using System.IO;
using LZ4Net = global::LZ4;

namespace K4os.Compression.LZ4.Legacy
{
    /// <summary>
    /// An LZ4 stream in lz4net's chunked format. Flush writes the pending chunk to the inner stream.
    /// </summary>
    public class LZ4Stream : LZ4Net.LZ4Stream
    {
        internal LZ4Stream(Stream innerStream, LZ4Net.LZ4StreamMode mode, LZ4Net.LZ4StreamFlags flags, int blockSize)
            : base(innerStream, mode, flags, blockSize) { }
    }

    public static class LZ4Legacy
    {
        /// <summary>
        /// Wraps the stream for writing: data written is compressed in chunks of blockSize bytes.
        /// </summary>
        public static LZ4Stream Encode(Stream stream, bool leaveOpen = false, int blockSize = 1048576, bool highCompression = false) =>
            new LZ4Stream(stream, LZ4Net.LZ4StreamMode.Compress,
                (leaveOpen ? LZ4Net.LZ4StreamFlags.IsolateInnerStream : 0) | (highCompression ? LZ4Net.LZ4StreamFlags.HighCompression : 0),
                blockSize);

        /// <summary>
        /// Wraps the stream for reading; nothing is read from it until the first Read.
        /// </summary>
        public static LZ4Stream Decode(Stream stream, bool leaveOpen = false) =>
            new LZ4Stream(stream, LZ4Net.LZ4StreamMode.Decompress,
                leaveOpen ? LZ4Net.LZ4StreamFlags.IsolateInnerStream : 0, 1048576);
    }
}
