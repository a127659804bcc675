using System.IO;
using System.IO.Compression;
using System.Net;

namespace AwX
{
    public partial class Lwp
    {
        // The download callback of wsSD (Lwp.Stubs.fs.cs).
        private sealed class biz
        {
            public MemoryStream destStream;

            // Copies the gzip-compressed response, decompressed, into destStream and rewinds it, so
            // wsSD's caller reads from the start; a response without a body leaves destStream null
            // (as build A's NOtZ.bit.mbz and the readable Lwp.DecompressionContext do).
            internal void mtt(HttpWebRequest request)
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream == null)
                    {
                        destStream = null;
                        return;
                    }
                    using (GZipStream gzip = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        gzip.CopyTo(destStream);
                    }
                }
                destStream.Position = 0;
            }
        }
    }
}
