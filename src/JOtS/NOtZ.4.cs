/*
 * Sends an HTTP request and decompresses its gzip response body into a MemoryStream stored in
 * destStream, which is left null when the response has no body stream.
 */
using System;
using System.Net;
using System.IO;
using System.IO.Compression;
namespace JOtS
{	public 	partial class NOtZ
	{
		private sealed partial class bit
		{
			internal void mbz(System.Net.HttpWebRequest request)
			{
				using (System.Net.WebResponse response= request.GetResponse())
				{
					using (Stream responseStream= response.GetResponseStream())
					{
						if (responseStream == null)
						{
							destStream = null;
						}
						else
						using (GZipStream gzipReader= new GZipStream(responseStream, CompressionMode.Decompress))
						{
							destStream = new MemoryStream();
							gzipReader.CopyTo(destStream);
							// Rewind, since CopyTo leaves the position at the end of the copied
							// data.
							destStream.Position = 0;
						}
					}
				}
			}
		}
	}
}
