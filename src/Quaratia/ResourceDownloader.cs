/*
 * Downloads a web response in the background and reports progress and status while reading it.
 * DoWork starts BeginGetResponse; OnResponse opens the stream and starts the first read, and each
 * OnRead starts the next read until one returns zero bytes, which finishes the task. Only the
 * count of bytes read is tracked.
 */
namespace Quaratia
{
	using System;
	using System.IO;
	using System.Net;

	public class ResourceDownloader : BackgroundTask
	{
		private readonly HttpWebRequest _request;

		private Stream _stream;

		private readonly byte[] buffer;

		private long _total;

		private int _downloaded;

		public ResourceDownloader(HttpWebRequest request)
		{
			this.buffer = new byte[16384];
			this._request = request;
		}

		private void OnResponse(IAsyncResult result)
		{
			WebResponse webResponse = this._request.EndGetResponse(result);
			this._total = webResponse.ContentLength;
			this._stream = webResponse.GetResponseStream();
			this._stream.BeginRead(this.buffer, this._downloaded, 16384, new AsyncCallback(this.OnRead), null);
			// 10 percent marks that the response has arrived, before any body bytes are counted.
			this.ReportProgress(10.0);
			this.ReportStatus(StringResources.Get(78212));
		}

		private void OnRead(IAsyncResult result)
		{
			int read = this._stream.EndRead(result);
			if (read != 0)
			{
				this._downloaded += read;
				this._stream.BeginRead(this.buffer, 0, 16384, new AsyncCallback(this.OnRead), null);
				// Progress scales from 10 to 100; for example, 8192 of 16384 bytes gives 10 + 90 *
				// 0.5 = 55.
				this.ReportProgress(10.0 + 90.0 * this._downloaded / this._total);
				this.ReportStatus(string.Format(StringResources.Get(78234), this._downloaded, this._total));
				return;
			}
			// A read of zero bytes marks the end of the stream.
			this.OnFinished(EventArgs.Empty);
		}

		protected override void DoWork()
		{
			this._request.BeginGetResponse(new AsyncCallback(this.OnResponse), null);
		}
	}
}
