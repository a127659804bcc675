/*
 * Converts clipboard image data between a WinForms IDataObject and the program's image objects.
 * bFH7 reads a raw pixel block that starts with a width and height header and copies its rows out.
 * kFHx accepts either a Bitmap or a stream. Both bFH7 and kFHx hand their bytes to
 * B7o.O78.oqyr().FFW1. yFHS goes the other way and puts a System.Drawing.Image plus the original
 * image data on the data object.
 */
namespace prTU
{
    public partial class brTJ : Er4r.Kr4y
    {
        private System.Windows.Forms.IDataObject dataObject;
        public override object NativeObject
        {
            get
            {
                return dataObject;
            }
        }
        /// <summary>
        /// 获取图片。
        /// </summary>
        /// <returns></returns>
        protected override object bFH7()
        {
            System.IO.MemoryStream memoryStream =
                   (System.IO.MemoryStream)dataObject.GetData(fraD.xraI.qESJ(561248));
            // A fixed 36-byte header is read. Only its first eight bytes are used, as width then
            // height in little-endian 32-bit ints, and the rest is skipped.
            int rowLines = 36;
            byte[] buffer = new byte[rowLines];
            memoryStream.Read(buffer, 0, rowLines);
            var byte_1 = buffer[0];
            var byte_2 = buffer[1];
            var byte_3 = buffer[2];
            var byte_4 = buffer[3];
            var byte_5 = buffer[4];
            var byte_6 = buffer[5];
            var byte_7 = buffer[6];
            var byte_8 = buffer[7];
            // A value whose top byte is 0x80 or higher comes out negative here and is rejected by
            // the check below.
            int width = byte_1 + (byte_2 << 8) + (byte_3 << 16) + (byte_4 << 24);
            int num3 = byte_5 + (byte_6 << 8) + (byte_7 << 16) + (byte_8 << 24);
            long remaining = memoryStream.Length - memoryStream.Position;
            // The product is taken in long so that large dimensions cannot overflow; for example,
            // width 2 and height 3 need 24 bytes after the header.
            if (width <= 0 || num3 <= 0 || (long)width * 4L * num3 > remaining)
            {
                return null;
            }
            int rowBytes = width * 4;
            byte[] rowData = new byte[rowBytes];//这玩意是每行多少个字节。R,G,B,A每4个字节算一个像素
            System.IO.MemoryStream retMemory = new System.IO.MemoryStream();
            // The loop counts down from the last row's offset in steps of rowBytes, so it runs
            // num3 times. For rowBytes 8 and num3 3, count goes 16, 8, 0, and then -8 ends the
            // loop. Rows are written in the same order they are read.
            int count = (num3 - 1) * rowBytes;
            while (true)
            {
                if (count >= 0)
                {
                    memoryStream.Read(rowData, 0, rowBytes);
                    retMemory.Write(rowData, 0, rowBytes);//返回当前这一行的像素值
                }
                else break;
                count = count - rowBytes;
            }
            return B7o.O78.oqyr().FFW1(retMemory, false, true);
        }
        protected override void yFHS(string format, BrbP.Jrb4 imageData)
        {
            // JPEG data stays JPEG; every other format is requested as PNG.
            System.IO.Stream stream = imageData.IFQN(imageData.AFQ3() == Quaratia.Platform.AxImageFormat.Jpg ? Quaratia.Platform.AxImageFormat.Jpg : Quaratia.Platform.AxImageFormat.Png, false);
            try
            {
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
                dataObject.SetData(fraD.xraI.qESJ(18688), image);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
            // After the Image entry, the original image data is also stored under the caller's
            // format, with autoConvert set to true.
            dataObject.SetData(format, true, imageData);
        }
        protected override object kFHx(object data, bool option)
        {
            System.Drawing.Bitmap bitmap = data as System.Drawing.Bitmap;
            if (bitmap != null)
            {
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    // A Bitmap is first re-encoded as PNG. A MemoryStream is passed on as it is,
                    // and any other type yields null.
                    bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    return B7o.O78.oqyr().FFW1(memoryStream, false, true);
                }
            }

            System.IO.MemoryStream memoryStream2 = data as System.IO.MemoryStream;
            if (memoryStream2 != null)
            {
                return B7o.O78.oqyr().FFW1(memoryStream2, false, true);
            }

            return null;
        }
    }
}
