/*
 * Turns raw bitmap data into System.Drawing bitmaps and reads or writes fixed-size unsigned
 * integers in byte arrays. aBbZ parses a buffer that begins with a 40-byte BITMAPINFOHEADER,
 * checks its fields and locates the pixel rows. It then hands those rows to LBbl, which copies
 * them row by row into a locked Bitmap and can apply a palette. nBbb reads the header fields as
 * little-endian values, and LBbC is its writing counterpart. Failures in aBbZ return null instead
 * of throwing.
 */
namespace RxZQ
{
    public abstract class BxZA
    {
        /// <summary>
        /// BMP compression codes accepted by aBbZ: plain rows, and rows with explicit colour masks.
        /// </summary>
        private const int BI_RGB = 0;
        private const int BI_BITFIELDS = 3;

        /// <summary>
        /// data must be a byte array of at least (height - 1) * |sourceStride| plus one row of
        /// pixel bytes, or Marshal.Copy throws; colors, when given, must be a Color array.
        /// </summary>
        public static System.Drawing.Bitmap LBbl(object data, int width, int height, int sourceStride, System.Drawing.Imaging.PixelFormat format, object colors, System.Nullable<System.Drawing.Color> fillColor) {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, format);
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);
            // Bytes of real pixel data per row, rounded up to whole bytes: 24 bpp at width 5 gives
            // (120 + 7) / 8 = 15.
            int pixelDataWidth = (System.Drawing.Bitmap.GetPixelFormatSize(format) * width + 7) / 8;
            // A negative source stride marks bottom-up rows; they are copied in order and the
            // image is flipped afterwards.
            bool upsideDown = sourceStride < 0;
            sourceStride = System.Math.Abs(sourceStride);
            int stride = bmpData.Stride;
            long scan0 = bmpData.Scan0.ToInt64();
            // Only pixelDataWidth bytes per row are copied, so padding in either stride is never
            // read or written.
            for (int i = 0; i < height; ++i)
                System.Runtime.InteropServices.Marshal.Copy((byte[])data, i * sourceStride, new System.IntPtr(scan0 + i * stride), pixelDataWidth);
            bmp.UnlockBits(bmpData);
            if (upsideDown)
                bmp.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
            if ((format & System.Drawing.Imaging.PixelFormat.Indexed) != 0 && colors != null) {
                // The Palette getter returns a copy, so the copy is edited and then assigned back.
                System.Drawing.Imaging.ColorPalette palette = bmp.Palette;
                for (int i = 0; i < palette.Entries.Length; ++i) {
                    // Entries beyond the supplied colours take fillColor, or keep their defaults
                    // when it is null.
                    if (i < ((System.Array)colors).Length)
                        palette.Entries[i] = ((System.Drawing.Color[])colors)[i];
                    else if (fillColor != null)
                        palette.Entries[i] = fillColor.Value;
                    else
                        break;
                }
                bmp.Palette = palette;
            }
            return bmp;
        }

        public static System.Drawing.Bitmap aBbZ(object data) {
            // Fewer than four bytes cannot hold biSize.
            if (data == null || ((System.Array)data).Length < 4)
                return null;
            try {
              int infoHeaderHeaderSize = (int)nBbb(data, 0, 4, true);
              if (infoHeaderHeaderSize != 40) // BITMAPINFOHEADER.biSize
                return null;
              // Data shorter than 40 bytes makes this copy throw, and the catch turns that into
              // null.
              byte[] header = new byte[40];
              System.Array.Copy((System.Array)data, (System.Array)header, 40);
              int offset = infoHeaderHeaderSize;
              int infoHeaderBitmapWidth = (int)nBbb(header, 4, 4, true); // biWidth
              int infoHeaderBitmapHeight = (int)nBbb(header, 8, 4, true); // biHeight
              short infoHeaderBitmapPlanes = (short)nBbb(header, 12, 2, true); // biPlanes
              short infoHeaderBitmapBitCount = (short)nBbb(header, 14, 2, true); // biBitCount
              int infoHeaderBitmapCompression = (int)nBbb(header, 16, 4, true); // biCompression
              System.Drawing.Imaging.PixelFormat pixelFormat;
              // Only one plane, no or bitfield compression, and 16, 24 or 32 bits per pixel pass;
              // palette-based depths return null.
              switch (infoHeaderBitmapPlanes) {
                default: return null;
                case 1: break;
              }
              switch (infoHeaderBitmapCompression) {
                default: return null;
                case BI_RGB: case BI_BITFIELDS: break;
              }
              switch (infoHeaderBitmapBitCount) {
                case 16: pixelFormat = System.Drawing.Imaging.PixelFormat.Format16bppRgb555; break;
                case 24: pixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb; break;
                case 32: pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppRgb; break;
                default: return null;
              }
              if (infoHeaderBitmapCompression == BI_BITFIELDS)
                offset += 12; // Skips the color masks
              if (((System.Array)data).Length < offset)
                return null;
              byte[] bitmapData = new byte[((System.Array)data).Length - offset];
              System.Array.Copy((System.Array)data, offset, (System.Array)bitmapData, 0, bitmapData.Length);
              // Rows are padded to four bytes: 24 bpp at width 5 gives 15 bytes, rounded up to 16.
              int stride = ((infoHeaderBitmapBitCount * infoHeaderBitmapWidth + 7) / 8 + 3) / 4 * 4;
              if (infoHeaderBitmapCompression == BI_BITFIELDS) {
                uint rMask = nBbb(data, infoHeaderHeaderSize, 4, true); // color masks
                uint gMask = nBbb(data, infoHeaderHeaderSize + 4, 4, true);
                uint bMask = nBbb(data, infoHeaderHeaderSize + 4 + 4, 4, true);
                // Bitfields pass only at 32 bpp with the standard red, green and blue masks; any
                // other combination returns null.
                if (infoHeaderBitmapBitCount == 32 && rMask == 0x00FF0000 && gMask == 0x0000FF00 && bMask == 0x000000FF) {
                  // The fourth byte of each pixel is scanned; any non-zero value switches to
                  // premultiplied ARGB, while an all-zero channel keeps the opaque format, so the
                  // image does not become fully transparent.
                  for (int i = 3; i < bitmapData.Length; i += 4)
                    if (bitmapData[i] != 0) {
                      pixelFormat = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
                      break;
                    }
                } else
                  return null;
              }
              // The stride is passed as positive, so LBbl does not flip; the flip below turns the
              // bottom-up rows top-down. A negative biHeight makes the Bitmap constructor throw,
              // which returns null.
              System.Drawing.Bitmap result = LBbl(bitmapData, infoHeaderBitmapWidth, infoHeaderBitmapHeight, stride, pixelFormat, null, null);
              result.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
              return result;
            } catch {
              // Any exception, including the range checks in nBbb, yields null.
              return null;
            }
        }

        /// <summary>
        /// Writes the low count bytes of value: 0x12345678 with count 4 in little-endian order
        /// gives 78 56 34 12 from offset onward, and big-endian reverses them.
        /// </summary>
        public static void LBbC(object buffer, int offset, int count, bool littleEndian, uint value) {
            // Throws before writing anything if the span runs past the end of the buffer.
            if (((System.Array)buffer).Length < offset + count)
                throw new System.ArgumentOutOfRangeException(wxDc.FxDB.bJku(564114), wxDc.FxDB.bJku(564138) + count + wxDc.FxDB.bJku(564212) + offset + wxDc.FxDB.bJku(1512));
            for (int i = 0; i < count; i++) {
                ((byte[])buffer)[offset + (littleEndian ? i : count - 1 - i)] = (byte)(value >> 8 * i & 255u);
            }
        }

        /// <summary>
        /// Reads count bytes as an unsigned value; the little-endian bytes 28 00 00 00 give 40, the
        /// value aBbZ expects for biSize.
        /// </summary>
        public static uint nBbb(object buffer, int offset, int count, bool littleEndian) {
            if (((System.Array)buffer).Length < offset + count) {
                throw new System.ArgumentOutOfRangeException(wxDc.FxDB.bJku(564114), wxDc.FxDB.bJku(564260) + count + wxDc.FxDB.bJku(564212) + offset + wxDc.FxDB.bJku(1512));
            }
            uint result = 0u;
            int last = count - 1;
            for (int i = 0; i < count; i++) {
                // Byte i of the value comes from offset + i in little-endian order, or from offset
                // + last - i in big-endian order.
                result += ((uint)((byte[])buffer)[offset + (littleEndian ? i : last - i)] << 8 * i);
            }
            return result;
        }
    }
}
