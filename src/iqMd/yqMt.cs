/*
 * Adapts a Windows Forms IDataObject to the dqQW base class. DFVm reads a raw pixel block stored
 * under one data format and turns it into an image through zFNC. WFVh stores an image twice: once
 * as a System.Drawing picture and once as the object itself. gFVo turns a Bitmap or a MemoryStream
 * into an image and returns null for anything else.
 */
using System.IO;
using Quaratia.Platform;

namespace iqMd
{
	public class yqMt : LqQX.dqQW
	{
		private System.Windows.Forms.IDataObject DataObject { get;  set; }

		public yqMt(System.Windows.Forms.IDataObject data) : base(new QqMY.jqMB(data))
		{
			DataObject = data;
		}

		public override object NativeObject
		{
			get
			{
				return DataObject;
			}
		}

		protected override object DFVm()
		{
			MemoryStream input = (MemoryStream) DataObject.GetData(lLQ0.ELQe.ULf1(549718));
			var header = new byte[36];
			input.Read(header, 0, (int) (header.Length));
			// Only the first 8 of the 36 header bytes are used: they hold the width and the height
			// as little-endian 32-bit integers, and the other 28 bytes are skipped.
			var width = header[0] + (header[1] << 8) + (header[2] << 16) + (header[3] << 24);
			int height = header[4] + (header[5] << 8) + (header[6] << 16) + (header[7] << 24);
			// The long cast keeps width*4*height from overflowing int before it is compared with
			// the bytes left in the stream.
			if (width <= 0 || height <= 0 || (long) width * 4 * height > input.Length - input.Position)
			{
				return null;
			}
			int rowSize = width * 4;
			byte[] row = new byte[rowSize];
			// offset only counts the rows. For width 2 and height 3 it starts at 16 and takes the
			// values 16, 8 and 0, so three 8-byte rows are copied in input order.
			int offset = (height - 1) * rowSize;
			var output = new MemoryStream();
			while (offset >= 0)
			{
				input.Read(row, 0, rowSize);
				output.Write(row, 0, rowSize);
				offset -= rowSize;
			}
			return B12G.C123.D1px().zFNC(output, false, true);
		}

		protected override void WFVh(string format, EAkj.xAkT image)
		{
			var imageFormat = image.RFNy();
			// Any format other than Jpg is encoded as Png.
			if (imageFormat != AxImageFormat.Jpg)
			{
				imageFormat = AxImageFormat.Png;
			}

			using (var stream = image.bFNq(imageFormat, false))
			{
				stream.Seek(0, SeekOrigin.Begin);
				var picture = System.Drawing.Image.FromStream(stream);
				DataObject.SetData(lLQ0.ELQe.ULf1(17742), picture);
			}

			DataObject.SetData(format, true, image);
		}

		protected override object gFVo(object source, bool option)
		{
			var bitmap = source as System.Drawing.Bitmap;
			if (bitmap != null)
			{
				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				try
				{
					bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
					return B12G.C123.D1px().zFNC(stream, false, true);
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}
			}

			var memoryStream = source as MemoryStream;
			if (memoryStream != null)
			{
				return B12G.C123.D1px().zFNC(memoryStream, false, true);
			}
			else
			{
				return null;
			}
		}

	}
}
