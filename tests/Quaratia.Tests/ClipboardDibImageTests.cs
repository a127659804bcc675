using System;
using System.Drawing;
using System.Drawing.Imaging;
using RxZQ;
using Xunit;

namespace Quaratia.Tests
{
    // Paste image: a device-independent bitmap (info header, bottom-up rows padded to 4 bytes) becomes a bitmap the right way up; 32-bit bitfield data with alpha becomes premultiplied ARGB, other headers are refused.
    public class ClipboardDibImageTests
    {
        private static byte[] Dib(int width, int height, short bitCount, int compression, byte[] masks, byte[] pixels)
        {
            var data = new byte[40 + masks.Length + pixels.Length];
            BitConverter.GetBytes(40).CopyTo(data, 0);
            BitConverter.GetBytes(width).CopyTo(data, 4);
            BitConverter.GetBytes(height).CopyTo(data, 8);
            BitConverter.GetBytes((short)1).CopyTo(data, 12);
            BitConverter.GetBytes(bitCount).CopyTo(data, 14);
            BitConverter.GetBytes(compression).CopyTo(data, 16);
            masks.CopyTo(data, 40);
            pixels.CopyTo(data, 40 + masks.Length);
            return data;
        }

        [Fact]
        public void RowsAreTurnedTheRightWayUpAndAlphaIsDetected()
        {
            // 2 x 2 at 24 bits: rows of 6 bytes padded to 8, blue-green-red, bottom row first.
            byte[] rows =
            {
                0, 0, 255, 0, 255, 0, 0, 0,
                255, 0, 0, 255, 255, 255, 0, 0
            };
            using (Bitmap image = BxZA.aBbZ(Dib(2, 2, 24, 0, new byte[0], rows)))
            {
                Assert.Equal(new Size(2, 2), image.Size);
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), image.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), image.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), image.GetPixel(0, 1).ToArgb());
                Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), image.GetPixel(1, 1).ToArgb());
            }

            byte[] masks = new byte[12];
            BitConverter.GetBytes(0x00FF0000).CopyTo(masks, 0);
            BitConverter.GetBytes(0x0000FF00).CopyTo(masks, 4);
            BitConverter.GetBytes(0x000000FF).CopyTo(masks, 8);
            using (Bitmap withAlpha = BxZA.aBbZ(Dib(1, 1, 32, 3, masks, new byte[] { 10, 20, 30, 128 })))
            using (Bitmap opaque = BxZA.aBbZ(Dib(1, 1, 32, 3, masks, new byte[] { 10, 20, 30, 0 })))
            {
                Assert.Equal(PixelFormat.Format32bppPArgb, withAlpha.PixelFormat);
                Assert.Equal(PixelFormat.Format32bppRgb, opaque.PixelFormat);
            }

            byte[] otherHeader = Dib(1, 1, 24, 0, new byte[0], new byte[4]);
            BitConverter.GetBytes(108).CopyTo(otherHeader, 0);
            Assert.Null(BxZA.aBbZ(otherHeader));
            Assert.Null(BxZA.aBbZ(Dib(1, 1, 8, 0, new byte[0], new byte[4])));
            Assert.Null(BxZA.aBbZ(new byte[] { 40, 0 }));
        }
    }
}
