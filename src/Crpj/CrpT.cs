/*
 * Downloads an HTTP response body asynchronously into a byte buffer and reports progress and
 * status as the bytes arrive. WLuP starts the request, and OnResponse records the length and opens
 * the stream. Each OnRead completion then adds to the byte count and starts the next read, until a
 * read returns zero bytes and tLuJ is raised.
 */
namespace Crpj {
    using hr2a;
    using lLQ0;
    using srJp;
    using System;
    using System.IO;
    using System.Net;

    public class CrpT : VrJ2 {
        private const int BufferSize = 16384;

        private readonly HttpWebRequest request;

        private Stream responseStream;

        private readonly byte[] buffer;

        private long contentLength;

        private int bytesRead;

        private void OnResponse(IAsyncResult a) {
            var response = this.request.EndGetResponse(a);
            this.contentLength = response.ContentLength;
            this.responseStream = response.GetResponseStream();
            // Reading starts at offset bytesRead, so each chunk lands after the bytes already
            // read.
            this.responseStream.BeginRead(this.buffer, this.bytesRead, BufferSize, OnRead, null);
            this.mr2k(10);
            this.vr27(ELQe.ULf1(77296));
        }

        private void OnRead(IAsyncResult a) {
            var read = this.responseStream.EndRead(a);
            if (read == 0) {
                this.tLuJ(EventArgs.Empty);
                return;
            }
            this.bytesRead += read;
            this.responseStream.BeginRead(this.buffer, this.bytesRead, BufferSize, OnRead, null);
            // Progress maps the body onto the range 10 to 100. For example, 4096 of 8192 bytes
            // gives 10 + 90 * 0.5 = 55.
            this.mr2k(10d + 90d * this.bytesRead / this.contentLength);
            this.vr27(string.Format(ELQe.ULf1(77318), this.bytesRead, this.contentLength));
        }

        protected override void WLuP() => this.request.BeginGetResponse(OnResponse, null);
    }
}
