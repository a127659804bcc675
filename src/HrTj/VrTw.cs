/*
 * Wraps one raster image and turns it into Direct2D bitmaps, clipped or rotated copies, and
 * encoded streams. An instance gets its pixels in one of three ways: a blank WIC bitmap or a
 * stored device context (size constructor), a WIC decoder over a retained copy of a stream (stream
 * constructor), or a WIC bitmap passed in. Decoded images pass through CreateScaledSource, which
 * limits the size via FitToMaxSize and never scales up, while sIRo opens drawing onto either the
 * WIC bitmap or a new target bitmap. Bitmaps built by rIRx are kept in a static cache shared by
 * all instances; Dispose removes this instance from it and AIR4 clears it. WriteTo chooses its
 * encoding path from whichever of these sources the instance holds.
 */
using System;
using System.IO;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.Win32.Direct2d;


namespace HrTj
{
    /// <summary>
    /// Instances serve as keys of the static bitmapCache, so Dispose has to run to drop their
    /// cached Direct2D bitmaps; NativeObject exposes the decoder, which is null unless the stream
    /// constructor was used.
    /// </summary>
    public class VrTw : BrbP.Jrb4, IDisposable, ttR.INativeWrapper
    {
        /// <summary>
        /// Image size in pixels, taken from the constructor argument, the given WIC bitmap or
        /// decoder frame 0; Width, Height, oIRv, WriteTo and sIRo read it.
        /// </summary>
        private xrnm.wrnp pixelSize;
        /// <summary>
        /// Bits per pixel of frame 0, or 32 for a wrapped WIC bitmap; the size constructor leaves
        /// it at 0.
        /// </summary>
        private int bitsPerPixel;
        /// <summary>
        /// Retained copy of the stream given to the stream constructor; the decoder reads from it,
        /// and WriteTo can copy it out unchanged.
        /// </summary>
        private Stream sourceStream;
        /// <summary>
        /// Set only by LoadFromStream; when it is null, the methods fall back to wicBitmap.
        /// </summary>
        private SharpDX.WIC.BitmapDecoder decoder;
        /// <summary>
        /// Stored by the size constructor only when it does not make a WIC bitmap; sIRo and WriteTo
        /// test it to choose between the WIC path and the device path.
        /// </summary>
        private SharpDX.Direct2D1.DeviceContext deviceContext;
        /// <summary>
        /// Drawing context of the compatible render target made by sIRo.
        /// </summary>
        private SharpDX.Direct2D1.DeviceContext bitmapContext;
        private static readonly m36.s3J<VrTw, CacheEntry> bitmapCache;
        /// <summary>
        /// Bitmap of the render target made by sIRo; once set, rIRx returns it directly and the
        /// last path of WriteTo encodes it.
        /// </summary>
        private SharpDX.Direct2D1.Bitmap targetBitmap;
        /// <summary>
        /// Pixel store for blank images and for bitmaps passed in; rIRx and WriteTo use it in
        /// preference to the decoder.
        /// </summary>
        private SharpDX.WIC.Bitmap wicBitmap;
        /// <summary>
        /// Length of the source stream at decode time, returned by OFQm.
        /// </summary>
        private long streamLength;

        /// <summary>
        /// 图片的分辨率, 默认值为96
        /// </summary>
        private double resolution;

        /// <summary>
        /// Seeded in the static constructor with the millisecond part of the current time, a value
        /// from 0 to 999.
        /// </summary>
        private static readonly Random random;
        /// <summary>
        /// Set to 32 by every constructor and returned by nFQY.
        /// </summary>
        private long contentSize;
        private RrbM.drbs source;
        private string name;

        public SharpDX.Direct2D1.DeviceContext jIRK() => deviceContext;

        private void SetDeviceContext(SharpDX.Direct2D1.DeviceContext a)
        {
            deviceContext = a;
        }

        public SharpDX.Direct2D1.DeviceContext jIRZ() => bitmapContext;

        private void SetBitmapContext(SharpDX.Direct2D1.DeviceContext a)
        {
            bitmapContext = a;
        }

        private SharpDX.Direct2D1.Bitmap GetTargetBitmap() => targetBitmap;

        private void SetTargetBitmap(SharpDX.Direct2D1.Bitmap a)
        {
            targetBitmap = a;
        }

        private SharpDX.WIC.Bitmap GetWicBitmap() => wicBitmap;

        private void SetWicBitmap(SharpDX.WIC.Bitmap a)
        {
            wicBitmap = a;
        }

        public static void AIR4()
        {
            bitmapCache.Clear();
        }

        public long OFQm() => streamLength;

        private void SetStreamLength(long a)
        {
            streamLength = a;
        }

        /// <summary>
        /// Factor that brings pixelSize.mcIh() down to 4096, capped at 1: if mcIh() returns 8192
        /// the result is 0.5, and for 2048 it is 1.
        /// </summary>
        public double oIRv() => Math.Min(4096d / pixelSize.mcIh(), 1);

        public object NativeObject => decoder;

        public double EFQd() => resolution;

        private void SetResolution(double a)
        {
            resolution = a;
        }

        public xrnm.wrnp PIRb() => U75.t7F.Dq9f(this);

        /// <summary>
        /// 图像解码时的实际分辨率, 实际图片的大小应该与此成正比,否则无法实现"所见即所得" .
        /// </summary>
        public double NIR0()
        {
            // Ratio of the decode resolution to 96 dpi, never below 1: 144 dpi gives 1.5, while 72
            // dpi or the 96 default gives 1.
            var rt = Math.Max(1, EFQd() / 96);
            return rt;
        }

        #region constructor
        /// <summary>
        /// 创建一个empty位图
        /// </summary>
        public VrTw(xrnm.wrnp bmpSize, SharpDX.Direct2D1.DeviceContext ctx = null)
        {
            pixelSize = bmpSize;
            resolution = 96;
            contentSize = 32;

            // A WIC bitmap in 32bpp premultiplied BGRA is made when no context is given or when
            // B7o.O78.Information.UFAR() is below 6.2; otherwise only the context is kept, and no
            // pixels exist until sIRo creates a target bitmap.
            if (ctx == null || B7o.O78.Information.UFAR() < new Platform.Versioning.VersionNumber(6, 2, 0, 0))
            {
                SetWicBitmap(new SharpDX.WIC.Bitmap(urTp.SrTM.lIIe().DISt(),
                    (int)bmpSize.Width, (int)bmpSize.Height,
                    SharpDX.WIC.PixelFormat.Format32bppPBGRA, SharpDX.WIC.BitmapCreateCacheOption.CacheOnLoad));
            }
            else
            {
                SetDeviceContext(ctx);
            }
        }

        /// <summary>
        /// 从指定的数据流创建图标
        /// </summary>
        /// <param name="svgReadOnlyStream"></param>
        public VrTw(Stream svgReadOnlyStream, bool doCopy = false)
        {
            resolution = 96;
            contentSize = 32;

            // The input is passed to HfI.sf9.a2yk together with a new stream from
            // B7o.O78.jq5V().uF7r(). That retained stream, not the caller's, is then decoded, and
            // Dispose closes it.
            sourceStream = B7o.O78.jq5V().uF7r();
            HfI.sf9.a2yk(svgReadOnlyStream, sourceStream);
            LoadFromStream(sourceStream);
        }

        public VrTw(SharpDX.WIC.Bitmap bitmapSrc)
        {
            resolution = 96;
            contentSize = 32;
            SetWicBitmap(bitmapSrc);
            // A bitmap passed in leaves the decoder null, so AFQ3 reports MemoryBmp and WriteTo
            // encodes this bitmap.
            pixelSize = DirectXInterop.PlatformExtensions.ToAxSize(GetWicBitmap().Size);
            bitsPerPixel = 32;
        }

        private void LoadFromStream(Stream stream)
        {
            // The decode runs inside the scope returned by irEN.MrEe.AIiT for
            // DxEvent.LoadWicImage, and that scope is disposed whether loading ends normally or
            // throws.
            using (irEN.MrEe.AIiT(DxEvent.LoadWicImage, null))
            {
                SetStreamLength(stream.Length);
                // The decoder is kept in a field and later methods call GetFrame(0) on it again,
                // so sourceStream stays open until Dispose.
                decoder = new SharpDX.WIC.BitmapDecoder(urTp.SrTM.lIIe().DISt(), stream, SharpDX.WIC.DecodeOptions.CacheOnLoad);
                using (var frame0 = decoder.GetFrame(0))
                {
                    // Only the horizontal dpi is read; the vertical value is discarded, and
                    // resolution stands for both axes.
                    frame0.GetResolution(out var horzDpi, out _);

                    //由于一部分图片的source的dpi是0, 因此我们使用默认值
                    SetResolution(U75.t7F.Mq9o(horzDpi) ? horzDpi : 96);

                    pixelSize = DirectXInterop.PlatformExtensions.ToAxSize(frame0.Size);
                    bitsPerPixel = SharpDX.WIC.PixelFormat.GetBitsPerPixel(frame0.PixelFormat);
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads the size of frame 0 again; it needs a decoder, and rIRx checks for one before
        /// calling it.
        /// </summary>
        private xrnm.wrnp GetFrameSize()
        {
            using (var frame = decoder.GetFrame(0))
            {
                return DirectXInterop.PlatformExtensions.ToAxSize(frame.Size);
            }
        }

        /// <summary>
        /// 等比缩放大小
        /// </summary>
        private xrnm.wrnp FitToMaxSize(xrnm.wrnp dstSize, xrnm.wrnp orgSize)
        {
            // The size is scaled only when dstSize.CcIl(4096) holds, by 4096 over the original's
            // mcIh() times NIR0. For example, an original with mcIh() of 8192 at 96 dpi gives
            // alpha 0.5, which turns 8000 by 6000 into 4000 by 3000 before HcIe() is applied.
            if (dstSize.CcIl(4096))
            {
                var alpha = 4096 / (orgSize.mcIh() * NIR0());
                var result = dstSize * alpha;
                return result.HcIe();
            }
            return dstSize;
        }

        /// <summary>
        /// Builds a WIC source from frame 0, scaled to size (the frame size when null) and
        /// converted to 32bpp premultiplied BGRA; ratio reports the scale used, and the caller
        /// disposes the returned converter.
        /// </summary>
        private SharpDX.WIC.BitmapSource CreateScaledSource(out double ratio, xrnm.wrnp? size = null)
        {
            using (var frmBeforcangeSize = decoder.GetFrame(0))
            {
                var frameSize = DirectXInterop.PlatformExtensions.ToAxSize(frmBeforcangeSize.Size);
                size = size ?? frameSize;
                size = FitToMaxSize(size.Value, frameSize);
                // Taking the smaller axis ratio keeps the aspect ratio, and the cap at 1 means the
                // image is only ever shrunk: a 2000 by 1000 frame with size 1000 by 800 gives 0.5
                // and 0.8, so 0.5, and the scaler targets 1000 by 500.
                ratio = Math.Min(size.Value.Width / frameSize.Width,
                    size.Value.Height / frameSize.Height);
                ratio = Math.Min(ratio, 1);

                var scalerForBmp = new SharpDX.WIC.BitmapScaler(urTp.SrTM.lIIe().DISt());
                using (scalerForBmp)
                {
                    // Target dimensions round up, so a product such as 333.3 becomes 334.
                    scalerForBmp.Initialize(frmBeforcangeSize, (int) Math.Ceiling(frameSize.Width * ratio),(int) Math.Ceiling(frameSize.Height * ratio), SharpDX.WIC.BitmapInterpolationMode.Linear);

                    var formatConv = new SharpDX.WIC.FormatConverter(urTp.SrTM.lIIe().DISt());
                    formatConv.Initialize(scalerForBmp ?? (SharpDX.WIC.BitmapSource) frmBeforcangeSize,
                        SharpDX.WIC.PixelFormat.Format32bppPBGRA, SharpDX.WIC.BitmapDitherType.None, null, 0.0,
                        SharpDX.WIC.BitmapPaletteType.Custom);
                    return formatConv;
                }
            }
        }

        /// <summary>
        /// Multiplies the rectangle by oIRv when that factor is below 1, e.g. by 0.5 when mcIh() is
        /// 8192; at a factor of 1 the rectangle is returned as is.
        /// </summary>
        internal DrxM.prxs pIRs(DrxM.prxs deviceSousrceRect)
        {
            if (oIRv() < 1) return deviceSousrceRect * oIRv();
            return deviceSousrceRect;
        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);

            // Removal from bitmapCache comes first, before the stream and WIC objects the cached
            // bitmaps were built from are released.
            VrTw.bitmapCache.Remove(this);

            if (this.sourceStream != null)
            {
                this.sourceStream.Close();
                this.sourceStream.Dispose();
                this.sourceStream = null;
            }

            // The WIC bitmap, decoder and stream fields are nulled after release, so a second
            // Dispose skips them.
            GetWicBitmap()?.Dispose();
            SetWicBitmap(null);

            if (decoder != null)
            {
                decoder.Dispose();
            }
            decoder = null;
        }

        /// <summary>
        /// Returns a Direct2D bitmap for ctx, reusing a target bitmap from sIRo or a cached one
        /// when possible; a null requestedSize asks for the full image as limited by FitToMaxSize.
        /// </summary>
        public SharpDX.Direct2D1.Bitmap rIRx(SharpDX.Direct2D1.DeviceContext ctx, out bool cacheAble, xrnm.wrnp? requestedSize = null)
        {
            cacheAble = true;
            // A render target bitmap made by sIRo is returned whatever ctx or size is asked for.
            if (GetTargetBitmap() != null)
                return GetTargetBitmap();

            var me = this;
            xrnm.wrnp? scaledDownSize;
            // With a decoder, the requested size is limited by FitToMaxSize in the same way
            // CreateScaledSource will limit it, so the cache lookup works with the size that would
            // actually be built.
            if (requestedSize.HasValue && decoder != null)
            {//应用干预
                var frameSize = GetFrameSize();
                scaledDownSize = FitToMaxSize(requestedSize.Value, frameSize);
            }
            else
            {
                scaledDownSize = requestedSize;
            }
            // A cached entry matches only for the same device context, and then either when no
            // size is asked or when its bitmap is at least as large on both axes: with a cached
            // 800 by 600 bitmap, a request for 400 by 300 reuses it, while 1000 by 600 misses.
            var existingBitmap = VrTw.bitmapCache.s2uT(me, (x) =>
            {
                if (x.Context != ctx)
                    return false;

                if (!scaledDownSize.HasValue)
                    return true;
                var size = scaledDownSize.Value;
                var myBaseSize = DirectXInterop.PlatformExtensions.ToAxSize(x.Bitmap.Size);
                if (size.Width <= myBaseSize.Width && size.Height <= myBaseSize.Height)
                {
                    return true;
                }
                return false;
            });

            if (existingBitmap == null)
            {//如果没有直接的对应缓存, 则新创建一个
                SharpDX.Direct2D1.Bitmap rest;
                // A held WIC bitmap is uploaded whole, ignoring requestedSize; otherwise frame 0
                // is scaled first, and that intermediate source is disposed after the upload.
                if (GetWicBitmap() != null)
                {
                    rest = SharpDX.Direct2D1.Bitmap.FromWicBitmap(ctx, GetWicBitmap());
                }
                else
                {
                    var scaledSource = CreateScaledSource(out var ratio, requestedSize);
                    using (scaledSource)
                        rest = SharpDX.Direct2D1.Bitmap.FromWicBitmap(ctx, scaledSource);
                }

                // When U75.t7F.tq9T is true, the new bitmap is not stored in bitmapCache and
                // cacheAble is reported as false.
                if (!U75.t7F.tq9T)
                {
                    VrTw.bitmapCache.u2uo(this, new VrTw.CacheEntry()
                    {
                        Bitmap = rest,
                        Context = ctx,
                    });
                }
                else
                {
                    cacheAble = false;
                }

                return rest;
            }
            return existingBitmap.Bitmap;
        }

        /// <summary>
        /// 获取Cliped到指定维度后的BItmap.
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="sub">Cliped的子矩形维度</param>
        /// <returns></returns>
        public SharpDX.Direct2D1.Bitmap zIR9(SharpDX.Direct2D1.DeviceContext ctx, DrxM.prxs sub)
        {
            // Clips a sub-rectangle, given in unscaled image units, out of the source and uploads
            // it to ctx as 32bpp premultiplied BGRA.
            using (var cliper = new SharpDX.WIC.BitmapClipper(urTp.SrTM.lIIe().DISt()))
            {
                using (var frame = OpenSource(out var source, out var scale))
                {
                    // The rectangle is scaled by the ratio OpenSource used, then its right and
                    // bottom edges are clamped to the source: with ratio 0.5, x 100 and width 3000
                    // become 50 and 1500, and on a 1000 wide source the width shrinks to 950.
                    var f = sub * scale;

                    //临时避免 Component delegate convert failed的问题.  (此处计算导致溢出了, 原因尚未明确)
                    if (f.Right > source.Size.Width)//溢出那么用自身Width代替
                        f.Width = source.Size.Width - f.X;

                    if (f.Bottom > source.Size.Height)
                        f.Height = source.Size.Height - f.Y;

                    // The origin rounds down and the width and height round up, e.g. x 10.5 with
                    // width 5.2 becomes 10 and 6.
                    f.ecjb(out var x, out var y, out var width, out var height);
                    cliper.Initialize(source,
                        new SharpDX.Mathematics.Interop.RawBox((int) Math.Floor(x), (int) Math.Floor(y),(int) Math.Ceiling(width),(int) Math.Ceiling(height)));

                    using (var converter = new SharpDX.WIC.FormatConverter(urTp.SrTM.lIIe().DISt()))
                    {
                        converter.Initialize(cliper,
                            SharpDX.WIC.PixelFormat.Format32bppPBGRA,SharpDX.WIC.BitmapDitherType.None,null,0.0,SharpDX.WIC.BitmapPaletteType.Custom);
                        return SharpDX.Direct2D1.Bitmap.FromWicBitmap(ctx, converter);
                    }
                }
            }
        }

        /// <summary>
        /// 获取翻转
        /// </summary>
        public SharpDX.Direct2D1.Bitmap vIRm(SharpDX.Direct2D1.DeviceContext ctx, double degree)
        {
            // Only multiples of 90 are accepted; degree divided by 90 becomes the WIC transform
            // value, so 90, 180 and 270 give 1, 2 and 3, the rotation members of that enum.
            if (degree % 90 != 0)
                throw new ArgumentOutOfRangeException("degree", "必须以90度为增量.");

            var adjustedDegree = (SharpDX.WIC.BitmapTransformOptions) (int) (degree / 90);

            // The rotation works on the size-limited scaled source when there is a decoder, or on
            // the WIC bitmap itself; the scale ratio is not needed here.
            using (var cimage = OpenSource(out var source, out _))
            {
                using (var lf = new SharpDX.WIC.BitmapFlipRotator(urTp.SrTM.lIIe().DISt()))
                {
                    lf.Initialize(source, adjustedDegree);
                    using (var converter = new SharpDX.WIC.FormatConverter(urTp.SrTM.lIIe().DISt()))
                    {
                        converter.Initialize(lf,
                            SharpDX.WIC.PixelFormat.Format32bppPBGRA,SharpDX.WIC.BitmapDitherType.None,null,0.0,SharpDX.WIC.BitmapPaletteType.Custom);
                        return SharpDX.Direct2D1.Bitmap.FromWicBitmap(ctx, converter);
                    }
                }
            }
        }

        /// <summary>
        /// Same as rIRx with destSize, except that the cacheAble flag is discarded.
        /// </summary>
        public SharpDX.Direct2D1.Bitmap eIRU(SharpDX.Direct2D1.DeviceContext ctx, xrnm.wrnp destSize)
        {
            var result = rIRx(ctx, out var cacheAble, destSize);
            return result;
        }

        /// <summary>
        /// Gives clipping and rotation a source. With a decoder, it returns a new scaled source
        /// plus a handle that disposes it. Without one, it returns the WIC bitmap at ratio 1 and a
        /// null handle, since the instance keeps owning that bitmap; a using block accepts the null
        /// handle.
        /// </summary>
        private IDisposable OpenSource(out SharpDX.WIC.BitmapSource frame, out double ratio)
        {
            if (decoder != null)
            {
                var newFrame = CreateScaledSource(out ratio, null);
                frame = newFrame;
                return new Disposal.DisposableAction(() => newFrame.Dispose(), null);
            }

            frame = GetWicBitmap();
            ratio = 1;

            return null;
        }

        public int Height => (int) pixelSize.Height;
        public int Width => (int) pixelSize.Width;
        public xrnm.wrnp Size => pixelSize;

        public bool HFQK()
        {
            return true;
        }

        /// <summary>
        /// Maps the decoder's container format to AxImageFormat; Bmp containers and images without
        /// a decoder both report MemoryBmp, and any other container is Unsupported.
        /// </summary>
        public AxImageFormat AFQ3()
        {
            if (decoder == null)
                return AxImageFormat.MemoryBmp;

            var format = decoder.ContainerFormat;
            if (format == SharpDX.WIC.ContainerFormatGuids.Jpeg)
                return AxImageFormat.Jpg;
            if (format == SharpDX.WIC.ContainerFormatGuids.Png)
                return AxImageFormat.Png;
            if (format == SharpDX.WIC.ContainerFormatGuids.Gif)
                return AxImageFormat.Gif;
            if (format == SharpDX.WIC.ContainerFormatGuids.Tiff)
                return AxImageFormat.Tiff;
            if (format == SharpDX.WIC.ContainerFormatGuids.Bmp)
                return AxImageFormat.MemoryBmp;
            return AxImageFormat.Unsupported;
        }

        public long nFQY() => contentSize;

        public void XFQI(Stream stream, AxImageFormat fmt, bool leaveOpen = false)
        {
            WriteTo(stream, fmt);
        }

        /// <summary>
        /// The stream is rewound after writing so the caller reads from the start.
        /// </summary>
        public Stream IFQN(AxImageFormat fmt, bool leaveOpen = false)
        {
            var stream = B7o.O78.jq5V().uF7r();
            WriteTo(stream, fmt);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary> 将自己转换为 JPG, 然后以指定的压缩质量保存到stream中. </summary>
        /// <param name="jpgImageQuality"> JPEG格式的图像质量 0-1 </param>
        public Stream zIRL(float jpgImageQuality)
        {
            // Works like IFQN with Jpg, but passes the quality on to the frame encoder.
            var stream = B7o.O78.jq5V().uF7r();
            WriteTo(stream, AxImageFormat.Jpg, jpgImageQuality);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary> 写入时的来源类 </summary>
        public RrbM.drbs Source
        {
            get { return source; }
            set { source = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 将图片保存到指定的stream中, 如果自身保存有原始数据且格式相同或目标为svg,则直接拷贝数据。
        /// </summary>
        /// <param name="stream">待写入的stream</param>
        /// <param name="fmt">指定的目标格式</param>
        private void WriteTo(Stream stream, AxImageFormat fmt, float? jpgImageQuality = null)
        {
            // Paths are tried in order: copy the retained source bytes, encode the WIC bitmap,
            // re-encode the decoded source, and last encode the render target bitmap through the
            // device. The copy comes first so that an image keeps its original bytes when the
            // format matches or Svg is asked for.
            if (sourceStream != null && (AFQ3() == fmt || fmt == AxImageFormat.Svg))
            {
                HfI.sf9.a2yk(this.sourceStream, stream);
                return;
            }

            if (GetWicBitmap() != null)
            {
                using (var encoder = new SharpDX.WIC.BitmapEncoder(urTp.SrTM.lIIe().DISt(), DirectXInterop.PlatformExtensions.ToContainerFormat(fmt, true), stream))
                {
                    using (var frameEncode = new SharpDX.WIC.BitmapFrameEncode(encoder))
                    {
                        if (jpgImageQuality.HasValue)
                        {
                            frameEncode.Options.ImageQuality = jpgImageQuality.Value;
                        }

                        frameEncode.Initialize();
                        frameEncode.WriteSource(GetWicBitmap());
                        frameEncode.Commit();
                        encoder.Commit();
                    }
                }
                return;
            }

            // Without a device context, a decoded image is re-encoded from CreateScaledSource, so
            // it is written at the size FitToMaxSize allows rather than always at pixelSize.
            if (jIRK() == null && sourceStream != null)
            {
                using (var bmp = CreateScaledSource(out var _, null))
                {
                    using (var encoder = new SharpDX.WIC.BitmapEncoder(urTp.SrTM.lIIe().DISt(), DirectXInterop.PlatformExtensions.ToContainerFormat(fmt, true), stream))
                    {
                        using (var frameEncode = new SharpDX.WIC.BitmapFrameEncode(encoder))
                        {
                            if (jpgImageQuality.HasValue)
                            {
                                frameEncode.Options.ImageQuality = jpgImageQuality.Value;
                            }

                            frameEncode.Initialize();
                            frameEncode.WriteSource(bmp);
                            frameEncode.Commit();
                            encoder.Commit();
                        }
                    }
                }

                return;
            }

            // The last case uses the device context: the factory is queried for ImagingFactory2,
            // whose ImageEncoder writes GetTargetBitmap(), set by sIRo, at 96 dpi and pixelSize.
            using (var factory = ((SharpDX.ComObject) urTp.SrTM.lIIe().DISt()).QueryInterface<SharpDX.WIC.ImagingFactory2>())
            {
                using (var device = jIRK().Device)
                {
                    using (var encoder = new SharpDX.WIC.BitmapEncoder(factory, DirectXInterop.PlatformExtensions.ToContainerFormat(fmt, true)))
                    {
                        encoder.Initialize(stream);
                        using (var frameEncode = new SharpDX.WIC.BitmapFrameEncode(encoder))
                        {
                            if (jpgImageQuality.HasValue)
                            {
                                frameEncode.Options.ImageQuality = jpgImageQuality.Value;
                            }

                            frameEncode.Initialize();
                            using (var imageEncode = new SharpDX.WIC.ImageEncoder(factory, device))
                            {
                                var p = new SharpDX.WIC.ImageParameters(DirectXInterop.PlatformExtensions.DefaultPixelFormat, 96f, 96f, 0f, 0f,
                                    (int)pixelSize.Width, (int)pixelSize.Height);
                                imageEncode.WriteFrame(GetTargetBitmap(), frameEncode, ref p);
                            }
                            frameEncode.Commit();
                            encoder.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建临时性的上下文Provider
        /// </summary>
        public FrTc.prTL sIRo(LineHeightOptions lineHeightOptions)
        {
            // Opens drawing on this image. Without a device context, it uses a WicRenderTarget
            // over the WIC bitmap; with one, it uses a compatible render target of pixelSize whose
            // bitmap becomes the target bitmap. BeginDraw is called in both cases before the
            // drawing object is returned.
            if (jIRK() == null)
            {
                var prop = new SharpDX.Direct2D1.RenderTargetProperties
                {
                    Type = SharpDX.Direct2D1.RenderTargetType.Default,
                    PixelFormat =
                        new SharpDX.Direct2D1.PixelFormat(
                            SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied),
                };
                using (var target = new SharpDX.Direct2D1.WicRenderTarget(urTp.SrTM.tIIO().vIIS(), GetWicBitmap(), prop))
                {
                    // The DeviceContext queried from the target is a separate COM reference, so it
                    // stays usable after the using block disposes the render target.
                    var m = target.QueryInterface<SharpDX.Direct2D1.DeviceContext>();
                    m.BeginDraw();
                    return new FrTc.prTL(m, lineHeightOptions, null, null, true, false);
                }
            }

            using (var bitmapRenderTarget = new SharpDX.Direct2D1.BitmapRenderTarget(jIRK(),
                SharpDX.Direct2D1.CompatibleRenderTargetOptions.None, DirectXInterop.PlatformExtensions.ToSize2F(pixelSize)))
            {
                // Storing the target bitmap switches rIRx and WriteTo over to it for all later
                // calls.
                SetTargetBitmap(bitmapRenderTarget.Bitmap);
                SetBitmapContext(bitmapRenderTarget.QueryInterface<SharpDX.Direct2D1.DeviceContext>());
                jIRZ().BeginDraw();
                return new FrTc.prTL(jIRZ(), lineHeightOptions, null,
                    DirectXInterop.PlatformExtensions.ToAxSize(GetTargetBitmap().Size).CcIg(), true, false);
            }
        }

        static VrTw()
        {
            Lraj.eraw.uYtZJ6();
            bitmapCache = new m36.s3J<VrTw, CacheEntry>(50, null, true);
            var now = DateTime.Now;
            random = new System.Random(now.Millisecond);
        }

        /// <summary>
        /// Cache value pairing a Direct2D bitmap with the device context it was created on; rIRx
        /// compares Context by reference.
        /// </summary>
        private class CacheEntry : IDisposable
        {
            private SharpDX.Direct2D1.Bitmap bitmap;
            private SharpDX.Direct2D1.DeviceContext context;

            public SharpDX.Direct2D1.Bitmap Bitmap
            {
                get { return bitmap; }
                set { bitmap = value; }
            }

            public SharpDX.Direct2D1.DeviceContext Context
            {
                get { return context; }
                set { context = value; }
            }

            /// <summary>
            /// Releases only the bitmap; the context is not disposed here.
            /// </summary>
            public void Dispose()
            {
                Bitmap?.Dispose();
            }
        }
    }
}
