/*
 * Wraps a Windows Forms data object to move images in and out of it, turning raw pixel blocks,
 * Bitmaps or streams into images through AppHost.DebugConsole.rCxk, and storing images under both
 * a decoded System.Drawing form and the caller's format.
 */
using AppRuntime;
using NxZH;
using ox7b;
using wxDc;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Quaratia.Platform.WF
{
	public class WinFormsImageData : yxZd
	{
		private IDataObject dataObject;
		public override object NativeObject => dataObject;
		public WinFormsImageData(IDataObject data) : base(new WinFormsDataObject(data))
		{
			dataObject = data;
		}
		protected override object aCd5()
		{
			MemoryStream source = (MemoryStream)dataObject.GetData(FxDB.bJku(561326));
			int headerSize = 36;
			byte[] header = new byte[headerSize];
			source.Read(header, 0, headerSize);
			// The first eight header bytes hold width and height as little-endian 32-bit integers;
			// a stream shorter than 36 bytes leaves zeros, which the check below rejects.
			int width = header[0] + (header[1] << 8) + (header[2] << 16) + (header[3] << 24);
			int height = header[4] + (header[5] << 8) + (header[6] << 16) + (header[7] << 24);
			// The product is taken in long so it cannot overflow; e.g. width 100, height 50 needs
			// 20000 bytes after the header.
			if (width <= 0 || height <= 0 || (long)width * 4L * height > source.Length - source.Position)
			{
				return null;
			}
			int stride = width * 4;
			byte[] row = new byte[stride];
			MemoryStream pixels = new MemoryStream();
			// Runs height times, copying rows in the order read: with height 3 and stride 8,
			// remaining goes 16, 8, 0.
			for (int remaining = (height - 1) * stride; remaining >= 0; remaining -= stride)
			{
				source.Read(row, 0, stride);
				pixels.Write(row, 0, stride);
			}
			return AppHost.DebugConsole.rCxk(pixels, false, true);
		}
		protected override void GCdF(string format, IImage image)
		{
			AxImageFormat axImageFormat = image.GetFormat();
			if (axImageFormat != AxImageFormat.Jpg)
			{
				axImageFormat = AxImageFormat.Png;
			}
			Stream stream = image.GetStream(axImageFormat, false);
			try
			{
				stream.Seek(0L, SeekOrigin.Begin);
				Image data = Image.FromStream(stream);
				dataObject.SetData(FxDB.bJku(18688), data);
			}
			finally
			{
				if (stream != null)
				{
					((IDisposable)stream).Dispose();
				}
			}
			dataObject.SetData(format, true, image);
		}
		protected override object UCdc(object data, bool convert)
		{
			// A Bitmap is re-encoded as PNG first, a MemoryStream is passed on as is, and anything
			// else gives null.
			Bitmap bitmap = data as Bitmap;
			if (bitmap == null)
			{
				MemoryStream memoryStream = data as MemoryStream;
				if (memoryStream != null)
				{
					return AppHost.DebugConsole.rCxk(memoryStream, false, true);
				}
				return null;
			}
			using (MemoryStream pngStream = new MemoryStream())
			{
				bitmap.Save(pngStream, ImageFormat.Png);
				return AppHost.DebugConsole.rCxk(pngStream, false, true);
			}
		}
	}
}
