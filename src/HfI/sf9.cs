using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace HfI
{
    /// <summary>
    /// Build B's stream helpers: whole-stream copies, reading a stream into bytes, and the gzip
    /// wrappers the project store writes and reads its parts through. The readable twin is
    /// lIcW.StreamExtensions.
    /// </summary>
    public static class sf9
    {
        /// <summary>
        /// Requires a seekable source, which is rewound before copying. The target is rewound only
        /// when it supports seeking, so it can be read from the start.
        /// </summary>
        public static void a2yk(object source, object target)
        {
            ((Stream)source).Seek(0L, SeekOrigin.Begin);
            ((Stream)source).CopyTo((Stream)target);
            if (((Stream)target).CanSeek)
            {
                ((Stream)target).Seek(0L, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// A memory stream returns its contents; any other stream is copied from its current
        /// position.
        /// </summary>
        public static byte[] W2yA(object stream)
        {
            MemoryStream memory = stream as MemoryStream;
            if (memory != null)
            {
                return memory.ToArray();
            }
            using (MemoryStream buffer = new MemoryStream())
            {
                ((Stream)stream).CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Copies from the source's current position; the result is rewound so it reads from its
        /// start.
        /// </summary>
        public static MemoryStream d2y9(object stream)
        {
            MemoryStream memoryStream = new MemoryStream();
            ((Stream)stream).CopyTo(memoryStream);
            memoryStream.Seek(0L, SeekOrigin.Begin);
            return memoryStream;
        }

        /// <summary>Compresses what is written into the stream (gzip).</summary>
        public static Stream b2ys(object stream)
        {
            return new GZipOutputStream((Stream)stream);
        }

        /// <summary>Decompresses what is read from the stream (gzip).</summary>
        public static Stream F2yx(object stream)
        {
            return new GZipInputStream((Stream)stream);
        }
    }
}
