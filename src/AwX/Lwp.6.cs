using System.IO;
using System.Net;

namespace AwX
{
    public partial class Lwp
    {
        // The download callback of wsSD (Lwp.Stubs.fs.cs).
        private sealed class biz
        {
            public MemoryStream destStream;

            // Copies the response into destStream and rewinds it, so wsSD's caller reads from
            // the start.
            internal void mtt(HttpWebRequest request)
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    stream.CopyTo(destStream);
                }
                destStream.Position = 0;
            }
        }
    }
}
