using System;
using System.IO;
using System.Linq;
using System.Text;
using Quaratia.Platform;

namespace U75
{
    /// <summary>
    /// Extensions and Helper Methods
    /// </summary>
    public static class t7F
    {
        public static bool tq9T;

        // known Windows DPI values
        private static readonly double[]
        knownDpis;

        /// <summary>
        /// Re-encode image as png and load it again
        /// </summary>
        /// <param name="image">The image to re-encode.</param>
        public static BrbP.Jrb4 Hq9J(
        this object image)
        {
            return image.uq9d(AxImageFormat.Png);
        }

        /// <summary>
        /// Re-encode image as bmp and load it again
        /// </summary>
        /// <param name="image">The image to re-encode.</param>
        public static BrbP.Jrb4 vq94(
        this object image)
        {
            return image.uq9d(AxImageFormat.Bmp);
        }

        /// <summary>
        /// Re-encode image in the specified format and load it again
        /// </summary>
        /// <param name="image">The image to re-encode.</param>
        /// <param name="format">The format to encode with.</param>
        public static BrbP.Jrb4 uq9d(
        this object image,
        AxImageFormat format)
        {
            Stream stream = ((BrbP.Jrb4)image).IFQN(format, false);
            try
            {
                // The encoded stream is only needed while loading; the finally block disposes it
                // even when loading throws.
                return B7o.O78.oqyr().FFW1(stream, false, true);
            }
            finally
            {
                if (stream != null)
                {
                    ((IDisposable)stream).Dispose();
                }
            }
        }

        /// <summary>
        /// Wrap the image as png output
        /// </summary>
        /// <param name="image">The image to wrap.</param>
        public static Yl3.ImageAsset Aq9k(this object image)
        {
            return new Yl3.ImageAsset(((BrbP.Jrb4)image).IFQN(AxImageFormat.Png, false), fraD.xraI.qESJ(2594), (string)null, true);
        }

        /// <summary>
        /// Write the image to a file in the specified format
        /// </summary>
        /// <param name="image">The image to write.</param>
        /// <param name="path">The file path.</param>
        /// <param name="format">The format to write.</param>
        public static void gq9A(this object image, object path, AxImageFormat format)
        {
            // FileMode.Create overwrites any existing file at the path.
            var fileStream = new FileStream((string)path, FileMode.Create);
            ((BrbP.Jrb4)image).XFQI(fileStream, format, false);
            ((Stream)fileStream).Flush();
            ((Stream)fileStream).Close();
        }

        /// <summary>
        /// Wrap the image as output in its own format, falling back to png
        /// </summary>
        /// <param name="image">The image to wrap.</param>
        /// <param name="name">The file type filter.</param>
        /// <param name="dpi">The dpi, or -1 to use the image's own.</param>
        /// <param name="outputToEvents">Passed on to the output.</param>
        public static Yl3.ImageAsset fq96(
        this object image,
        string name = "",
        double dpi = -1,
        bool outputToEvents = true)
        {
            // A null image yields the shared empty output instead of throwing.
            if (image == null) return Yl3.ImageAsset.Default;

            AxImageFormat format = ((BrbP.Jrb4)image).AFQ3();

            Stream stream;
            // In-memory bitmaps are always written as png, and both the filter name and the format
            // switch to png along with them.
            if (((BrbP.Jrb4)image).AFQ3() == AxImageFormat.MemoryBmp)
            {
                stream = ((BrbP.Jrb4)image).IFQN(AxImageFormat.Png, false);
                name = fraD.xraI.qESJ(2594);
                format = AxImageFormat.Png;
            }
            else
            {
                try
                {
                    stream = ((BrbP.Jrb4)image).IFQN(((BrbP.Jrb4)image).AFQ3(), false);
                    // Only this format replaces the caller's filter name; other native formats
                    // keep the name that was passed in.
                    if (((BrbP.Jrb4)image).AFQ3() == AxImageFormat.AxGfx) name = fraD.xraI.qESJ(2618);
                }
                catch (Exception)
                {
                    // If encoding in the image's own format throws, the image is re-encoded as png
                    // and the name and format switch with it.
                    stream = ((BrbP.Jrb4)image).IFQN(AxImageFormat.Png, false);
                    name = fraD.xraI.qESJ(2594);
                    format = AxImageFormat.Png;
                }
            }

            var pathInfo = new Yl3.ImageAsset(stream, name, format,
                ((BrbP.Jrb4)image).Size, (string)null, outputToEvents);

            // -1 means "use the image's own dpi"; any other value, including 0, overrides it.
            pathInfo.SetScale((dpi != -1) ? dpi : ((BrbP.Jrb4)image).EFQd());
            return pathInfo;
        }

        /// <summary>
        /// Wrap the image as output in the specified format
        /// </summary>
        /// <param name="image">The image to wrap.</param>
        /// <param name="format">The format to encode with.</param>
        public static Yl3.ImageAsset Aq9s(
        this object image,
        AxImageFormat format)
        {
            switch (image)
            {
                case null:
                    return Yl3.ImageAsset.Default;
                default:

                    var stream = default(Stream);

                    // Formats not listed below keep an empty filter name.
                    var name = "";
                    switch (format)
                    {
                        case AxImageFormat.Jpg:
                            name = fraD.xraI.qESJ(72222);
                            break;
                        case AxImageFormat.Png:
                        case AxImageFormat.MemoryBmp:
                            name = fraD.xraI.qESJ(2594);
                            break;
                        case AxImageFormat.AxGfx:
                            name = fraD.xraI.qESJ(2618);
                            break;
                    }

                    try
                    {
                        stream = ((BrbP.Jrb4)image).IFQN(format, false);
                    }
                    catch (Exception)
                    {
                        // On an encoding failure the stream and name fall back to png.
                        stream = ((BrbP.Jrb4)image).IFQN(AxImageFormat.Png, false);
                        name = fraD.xraI.qESJ(2594);
                    }

                    var result = new Yl3.ImageAsset(stream, name, format,
                        ((BrbP.Jrb4)image).Size, (string)null, true);

                    result.SetScale(((BrbP.Jrb4)image).EFQd());
                    return result;
            }
        }

        /// <summary>
        /// Load an image from a stream and wrap it as output
        /// </summary>
        /// <param name="stream">The stream holding the image.</param>
        /// <param name="outputToEvents">Passed on to the output.</param>
        public static Yl3.ImageAsset Xq9x(
        this object stream, bool outputToEvents = true)
        {
            // The loaded image is wrapped with its own format and dpi and an empty filter name.
            return ((object)B7o.O78.oqyr().FFW1((Stream)stream, false, true)).fq96("", -1, outputToEvents);
        }

        public static Stream Cq99(object stream)
        {
            ((Stream)stream).Seek(0, SeekOrigin.Begin);
            // Chunks whose type matches any of these three strings are left out of the copy; all
            // others keep their order.
            var chunk = FilterChunks(stream, fraD.xraI.qESJ(369552), fraD.xraI.qESJ(369564), fraD.xraI.qESJ(369576));
            chunk.Seek(0, SeekOrigin.Begin);
            return chunk;
        }

        /// <summary>
        /// Copies a chunked image stream, leaving out the target chunks
        /// </summary>
        private static Stream FilterChunks(
        object stream,
        params string[] targetChunks)
        {
            var source = (Stream)stream;
            var buffer = new byte[4];

            // get to the beginning
            source.Seek(0, SeekOrigin.Begin);

            Stream result = B7o.O78.jq5V().uF7r();

            // copy the signature
            CopyBytes(source, result, 0, 8);
            // The first 8 bytes are the stream signature and are copied unchanged before any chunk
            // is parsed.
            int totalBytesRead = 8;
            long streamLength = source.Length - totalBytesRead;

            // Each chunk is a 4-byte big-endian data length, a 4-byte type, the data and a 4-byte
            // CRC, so the whole chunk takes 12 + length bytes; with length 13 that is 25 bytes.
            // Reading stops once the running count of copied chunk bytes reaches the source length
            // minus the 8 signature bytes.
            while (totalBytesRead < streamLength)
            {
                source.Read(buffer, 0, 4);
                var sizeAsBytes = new byte[4];
                sizeAsBytes[0] = buffer[0];
                sizeAsBytes[1] = buffer[1];
                sizeAsBytes[2] = buffer[2];
                sizeAsBytes[3] = buffer[3];
                if (BitConverter.IsLittleEndian)
                {
                    // The length is stored big-endian, so on little-endian hosts it is reversed
                    // before conversion; without this a length of 13 would read as 218103808.
                    Array.Reverse(sizeAsBytes);
                }
                int lengthInt = BitConverter.ToInt32(sizeAsBytes, 0);
                int chunkSize = 12 + lengthInt;

                source.Read(buffer, 0, 4);
                string chunkType = Encoding.ASCII.GetString(buffer);

                // Once the chunk with this type is reached, its header and everything after it are
                // copied verbatim, so no chunk from this point on is ever filtered.
                if (chunkType.Equals(fraD.xraI.qESJ(369588)))
                {
                    // Restores the big-endian byte order so the length written to the output
                    // matches the source.
                    if (BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(sizeAsBytes);
                    }
                    result.Write(sizeAsBytes, 0, 4);
                    result.Write(buffer, 0, 4);
                    CopyBytes(source, result, 0, (int)(source.Length - source.Position));
                    break;
                }

                if (targetChunks.Contains(chunkType))
                {
                    // Length and type are already consumed, so skipping length + 4 passes over the
                    // data and the CRC and leaves the reader on the next chunk header.
                    source.Seek(lengthInt + 4, SeekOrigin.Current);
                    continue;
                }

                // The length goes back to big-endian before it is written, as at 245.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(sizeAsBytes);
                }
                result.Write(sizeAsBytes, 0, 4);
                result.Write(buffer, 0, 4);
                // Copies the data plus the 4 CRC bytes; the 8 header bytes were written just
                // above.
                CopyBytes(source, result, 0, lengthInt + 4);
                totalBytesRead = totalBytesRead + chunkSize;
            }

            result.Flush();
            return result;
        }

        private static void CopyBytes(object source, object target, int offset, int count)
        {
            var buffer = new byte[16 * 1024];
            int copied = 0;
            while (copied < count)
            {
                // Copies in blocks of at most 16 KiB; a zero-byte read ends the loop, so a
                // truncated source yields a shorter copy instead of spinning forever.
                int read = ((Stream)source).Read(buffer, offset, Math.Min(16 * 1024, count - copied));
                if (read == 0)
                {
                    break;
                }
                ((Stream)target).Write(buffer, 0, read);
                copied = copied + read;
            }
        }

        public static bool vq9Q(this object a, object b, DrxM.prxs c, double d = 1, XrKJ.WrKo? e = default)
        {
            orK9.drKR f = b as orK9.drKR;
            if (null == f)
            {
                // Returns false without drawing when b is not an orK9.drKR.
                return false;
            }
            // The scope returned by vnvb is disposed right after drawing, even if lnMY throws.
            using (lrVk.hrVA.vnvb(a, c.Location, d, double.NaN))
            {
                f.lnMY((lrbk.FrbA)a, new xrnm.wrnp?(c.Size));
            }
            return true;
        }

        public static Disposal.DisposableAction Gq9L()
        {
            // The setter writes straight into tq9T, and the current tq9T is passed in as the
            // starting value.
            return Disposal.DisposableAction.Set(new sHu.JHH<bool>(val => tq9T = val), tq9T);
        }

        /// <summary>
        /// Checks whether the image's dpi matches one of <see cref="knownDpis"/>
        /// </summary>
        /// <param name="image">The image to check.</param>
        public static bool pq9h(this object image)
        {
            return ((BrbP.Jrb4)image).EFQd().Mq9o();
        }

        // check whether win dpi matches
        public static bool Mq9o(this double dpi)
        {
            // A dpi counts as known when it lies within 0.1 of a listed value, so 143.95 matches
            // 144.
            return knownDpis.Any(winDpi => global::MathUtilities.MathExtensions.IsClose(dpi, winDpi, 0.1));
        }

        /// <summary>
        /// Image size scaled down by its dpi
        /// </summary>
        /// <param name="image">The image.</param>
        public static xrnm.wrnp Cq9K(
        this object image)
        {
            // On this branch only a dpi near 144 scales, halving the size; every other dpi leaves
            // the size unchanged.
            if (B7o.O78.HqyR())
            {
                if (global::MathUtilities.MathExtensions.IsClose(((BrbP.Jrb4)image).EFQd(), 144, 0.1))
                {
                    return ((BrbP.Jrb4)image).Size / 2d;
                }
                return ((BrbP.Jrb4)image).Size;
            }
            // The factor is dpi / 96 rounded to two places and never below 1. At 120 dpi the
            // factor is 1.25, so 1000x800 becomes 800x640; an unlisted dpi such as 72 is not
            // scaled at all.
            if (pq9h(image))
            {
                return ((BrbP.Jrb4)image).Size / Math.Max(1d,
                    global::MathUtilities.MathExtensions.Round(((BrbP.Jrb4)image).EFQd() / 96, 2, MidpointRounding.AwayFromZero));
            }
            return ((BrbP.Jrb4)image).Size;
        }

        /// <summary>
        /// Image size scaled up by its dpi for importing
        /// </summary>
        /// <param name="image">The image.</param>
        public static xrnm.wrnp Dq9f(
        this object image)
        {
            // This mirrors Cq9K: a dpi near 144 doubles the size, and every other dpi leaves it
            // unchanged.
            if (B7o.O78.HqyR())
            {
                if (global::MathUtilities.MathExtensions.IsClose(((BrbP.Jrb4)image).EFQd(), 144, 0.1))
                {
                    return ((BrbP.Jrb4)image).Size * 2d;
                }
                return ((BrbP.Jrb4)image).Size;
            }
            // Same factor as Cq9K but multiplied: at 120 dpi, 1000x800 becomes 1250x1000, the
            // inverse of Cq9K.
            if (pq9h(image))
            {
                return ((BrbP.Jrb4)image).Size * Math.Max(1d,
                    global::MathUtilities.MathExtensions.Round(((BrbP.Jrb4)image).EFQd() / 96, 2, MidpointRounding.AwayFromZero));
            }
            return ((BrbP.Jrb4)image).Size;
        }

        static t7F()
        {
            // Each value is 96 times a scale step: 120 is 125%, 144 is 150% and 336 is 350%.
            knownDpis = new double[] {
                96,
                120,
                144,
                168,
                192,
                216,
                240,
                288,
                336
            };
        }
    }
}

namespace T7w {
    /// <summary>
    /// EventArgs carrying an optional value
    /// </summary>
    public class F7W : EventArgs {
        readonly int? value;
        public int? NqT2()
        {
            return value;
        }

        /// <summary>
        /// Null, the default, means the event carries no value.
        /// </summary>
        public F7W(int? value = default)
        {
            this.value = value;
        }
    }
}

namespace DOa {
    /// <summary>
    /// Context menu provider that forwards to an inner provider.
    /// </summary>
    public class zOZ : n2u.w26 {
        public zOZ(nWe.TWr menu, n2u.w26 inner)
        {
            this.menu = menu;
            this.inner = inner;
        }

        private readonly nWe.TWr menu;

        private readonly n2u.w26 inner;

        public void ShowContextMenu(urkG.hrkq source, DrxM.prxs location)
        {
            // A null inner provider makes this a no-op.
            var provider = inner;
            if (provider != null)
            {
                provider.ShowContextMenu(source, location);
            }
        }

        /// <summary>
        /// Checks keydown and if it's escape or enter then close the context menu
        /// </summary>
        public void ProcessCommandKey(P7V.y7K keyEvent)
        {
            // Each key only closes the menu when its own menu check passes, so Escape and Enter
            // can be enabled independently.
            if ((menu.oYR2() && keyEvent.sqFb() == Quaratia.Constants.AxKeys.Escape)
                || (menu.uYR7() && keyEvent.sqFb() == Quaratia.Constants.AxKeys.Enter))
            {
                menu.Visible = false;
                // The key event is flagged through CqFz only when the menu was closed.
                keyEvent.CqFz(true);
            }
        }

        public DrxM.prxs EditorRect
        {
            get {
                // Always returns the same fixed rectangle.
                return DrxM.prxs.Pc7C;
            }
        }
    }
}
