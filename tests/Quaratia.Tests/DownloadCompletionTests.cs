using System.Net;
using System.Net.Sockets;
using System.Threading;
using Quaratia;
using Xunit;

namespace Quaratia.Tests
{
    // A resource download (ResourceDownloader) raises Finished once, when the body has been read to its end,
    // as build A's first-commit twin Crpj.CrpT does; not after each chunk.
    public class DownloadCompletionTests
    {
        [Fact]
        public void FinishedIsRaisedOnceAfterTheWholeBody()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://localhost:" + port + "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            byte[] body = new byte[50000];
            var server = new Thread(() =>
            {
                var context = listener.GetContext();
                context.Response.ContentLength64 = body.Length;
                // Sent in parts, so the download reads it in several chunks.
                for (int i = 0; i < body.Length; i += 5000)
                {
                    context.Response.OutputStream.Write(body, i, 5000);
                    context.Response.OutputStream.Flush();
                    Thread.Sleep(20);
                }
                context.Response.Close();
            });
            server.Start();
            try
            {
                var download = new ResourceDownloader((HttpWebRequest)WebRequest.Create(prefix + "page"));
                int finished = 0;
                var done = new ManualResetEvent(false);
                download.Finished += (sender, e) => { Interlocked.Increment(ref finished); done.Set(); };

                download.Start();

                Assert.True(done.WaitOne(10000));
                server.Join(5000);
                Thread.Sleep(500);
                Assert.Equal(1, finished);
                Assert.Equal(100d, download.Progress);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
