/*
 * Wraps an image that is backed by one of three things: a WIC decoder over loaded encoded bytes,
 * an in-memory WIC bitmap, or a Direct2D bitmap tied to a device context. Loading reads byte size,
 * density, pixel size and bit depth from frame 0 of the decoder. Cropped and rotated Direct2D
 * bitmaps are built from one WIC source picked by GetWicBitmapOrFrame, which returns a scaled-down
 * PBGRA copy of the decoded frame or the WIC bitmap at scale 1. WriteTo picks the first backing
 * that applies, in a fixed order. A static replica table keyed by image and device context is
 * pruned when the image is disposed.
 */
using System;
using System.IO;
using SharpDX.Direct2D1;
using SharpDX.WIC;
using pA5n = global::Geometry.Rect;
using Size2D = global::Geometry.Size2D;
using RAki;
using EAkj;
using ttR;
using cqAG;
using Quaratia.Platform.Tools;
using tV0a;
using B12G;
using SqTR;
using lIcW;
using lLQ0;
using xV55;
using YVS5;
using rVaK;
using VUyP;
using qqFq;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using WIC = SharpDX.WIC;
using Bitmap = SharpDX.Direct2D1.Bitmap;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;

namespace Quaratia.Platform.Win32.Direct2d
{
    public partial class AxImage : AxGraphic, IDisposable, IAssetProvider
    {
        private Size2D _Size;
        private int bpp;
        private Stream memStream;
        private BitmapDecoder d2dDecoder;
        private DeviceContext d2dContext;
        private DeviceContext gdiplusCompatibleContext;
        /// <summary>
        /// Static table shared by all instances, keyed by an (image, device context) pair;
        /// MainResourceDisposed and ClearReplicas remove its entries.
        /// </summary>
        private static readonly RV5R<RenderData, Bitmap> replicas;
        private Bitmap d2dBitmap;
        private WIC.Bitmap wicBitmap;
        private long sizeInBytes;
        public static double MaxAssetDimension;
        private double density;
        private static readonly Random random;
        private long _zoomSize;
        private OAkb source;
        private string name;

        public DeviceContext Context
        {
            get { return d2dContext; }
            private set { d2dContext = value; }
        }

        public DeviceContext GdiPlusCompatibleContext
        {
            get { return gdiplusCompatibleContext; }
            private set { gdiplusCompatibleContext = value; }
        }

        private Bitmap Image
        {
            get { return d2dBitmap; }
            set { d2dBitmap = value; }
        }

        private WIC.Bitmap WicBitmap
        {
            get { return wicBitmap; }
            set { wicBitmap = value; }
        }

        public static void ClearReplicas()
        {
            replicas.CV4g();
        }

        public long DataSize
        {
            get { return sizeInBytes; }
            private set { sizeInBytes = value; }
        }

        /// <summary>
        /// Scaling factor between actual pixel image dimensions and how much they are scaled on the image.
        /// </summary>
        public double Scale
        {
            // Caps the longest side at MaxAssetDimension. For example, with MaxAssetDimension
            // 4096, an 8192-pixel-wide image gives 0.5, and a 2000-pixel one gives 2.048, which is
            // capped to 1.0.
            get { return Math.Min(MaxAssetDimension / _Size.LongestSide, 1.0); }
        }

        public object NativeObject
        {
            get
            {
                return d2dDecoder;
            }
        }

        /// <summary>
        /// Pixel density of the bitmap. For 1024x1024 at 96 pixels per inch, density is 96.
        /// </summary>
        public double Density
        {
            get { return density; }
            private set { density = value; }
        }

        public Size2D DisplaySize
        {
            get { return qUy6.pU1U(this); }
        }

        public double DensityScale
        {
            // Never goes below 1. For example, 192 dpi gives 2.0, and 72 dpi gives max(1, 0.75) =
            // 1.
            get { return Math.Max(1d, Density / 96d); }
        }

        public AxImage(Size2D size, DeviceContext ctx = null)
        {
            density = 96;
            _zoomSize = 32;

            _Size = size;
            if (ctx == null || CrossPlatformConfig.Information.Version < new AxVersion(6, 2, 0, 0))
            {
                WicBitmap = new WIC.Bitmap(AxWin.SharedWicFactory.GetFactory(), (int) size.Width, (int) size.Height,
                    WIC.PixelFormat.Format32bppPBGRA, BitmapCreateCacheOption.CacheOnLoad);
                return;
            }
            Context = ctx;
        }

        public AxImage(WIC.Bitmap wicBitmap)
        {
            density = 96;
            _zoomSize = 32;
            WicBitmap = wicBitmap;
            _Size = WinMath.SizeFromD2D(WicBitmap.Size);
            // The adopted bitmap's pixel format is not inspected, so 32 bits per pixel is assumed.
            bpp = 32;
        }

        private void LoadWicImage(Stream stream)
        {
            // The returned scope is disposed when loading finishes, so it brackets the whole
            // decode.
            using (LqTC.sqTP(DxEvent.LoadWicImage, null))
            {
                // Reading Length requires a stream that reports its length, which in practice
                // means a seekable stream.
                DataSize = stream.Length;
                d2dDecoder = new BitmapDecoder(AxWin.SharedWicFactory.GetFactory(), stream, DecodeOptions.CacheOnLoad);

                using (var frame = d2dDecoder.GetFrame(0))
                {
                    frame.GetResolution(out double dpiX, out double dpiY);
                    // Falls back to 96 dpi whenever qUy6.zU1y rejects the horizontal resolution
                    // the file reports; the vertical resolution is ignored.
                    Density = qUy6.zU1y(dpiX) ? dpiX : 96d;
                    _Size = WinMath.SizeFromD2D(frame.Size);
                    bpp = WIC.PixelFormat.GetBitsPerPixel(frame.PixelFormat);
                }
            }
        }

        private Size2D WicDecoderSize()
        {
            using (var frame = this.d2dDecoder.GetFrame(0))
            {
                return WinMath.SizeFromD2D(frame.Size);
            }
        }

        private Size2D DetermineScaledDownSize(Size2D maxSize, Size2D originalImageSize, out double scale)
        {
            Size2D effectiveMaxSize;
            // When maxSize fits MaxAssetDimension, the bound is first shrunk by MaxAssetDimension
            // / (longest side × DensityScale). For example, a 4000×2000 original at 96 dpi with a
            // 2000 limit gives a factor of 0.5, so the bound becomes 2000×1000.
            if (maxSize.Fits(MaxAssetDimension))
                effectiveMaxSize = (maxSize * (MaxAssetDimension / (originalImageSize.LongestSide * DensityScale))).Ceiling();
            else
                effectiveMaxSize = maxSize;

            // The smaller of the two axis ratios wins, and the result is clamped to 1, so an image
            // is never enlarged. Continuing the example, 2000/4000 and 1000/2000 both give a scale
            // of 0.5.
            var drawScale = Math.Min(Math.Min(effectiveMaxSize.Width / originalImageSize.Width, effectiveMaxSize.Height / originalImageSize.Height), 1d);
            scale = drawScale;
            // Rounding up keeps odd sizes from losing a pixel. For example, 333×101 at scale 0.5
            // becomes 167×51.
            return new Size2D(Math.Ceiling(originalImageSize.Width * scale), Math.Ceiling(originalImageSize.Height * scale));
        }

        private BitmapSource WicCreateScaledDownBitmapSource(out double scale, Size2D? maxSize = null)
        {
            using (var firstFrame = d2dDecoder.GetFrame(0))
            {
                var originalImageSize = WinMath.SizeFromD2D(firstFrame.Size);
                // With no bound given, the original size is the bound, so only the
                // MaxAssetDimension and density rule can shrink the image.
                var effectiveMaxSize = maxSize ?? originalImageSize;
                var scaledDownSize = DetermineScaledDownSize(effectiveMaxSize, originalImageSize, out scale);

                using (var scaler = new BitmapScaler(AxWin.SharedWicFactory.GetFactory()))
                {
                    scaler.Initialize(firstFrame, (int)scaledDownSize.Width, (int)scaledDownSize.Height, WIC.BitmapInterpolationMode.Linear);

                    // Format it as PBGRA
                    var wicBitmap = new FormatConverter(AxWin.SharedWicFactory.GetFactory());
                        // The converter is handed back to the caller, which must dispose it. The
                        // scaler and frame are disposed when this method returns, although the
                        // converter was built on top of them.
                        wicBitmap.Initialize(
                            scaler ?? (BitmapSource) firstFrame,
                            WIC.PixelFormat.Format32bppPBGRA, BitmapDitherType.None, null,
                            0, BitmapPaletteType.Custom);
                        return wicBitmap;
                }
            }
        }

        internal global::Geometry.Rect BuildZoomKey(global::Geometry.Rect orig)
        {
            // Zoom keys are only scaled when the asset is larger than MaxAssetDimension, which
            // keeps them in the same coordinates as the scaled-down source.
            if (Scale >= 1.0)
                return orig;

            return orig * Scale;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);

            // Drops cached replicas for this image first, while the rest of its state is still
            // intact. The Direct2D bitmap and the contexts are not released here.
            MainResourceDisposed(this);

            if (memStream != null)
            {
                memStream.Close();
                memStream.Dispose();
            }
            memStream = null;

            if (WicBitmap != null)
                WicBitmap.Dispose();
            WicBitmap = null;

            if (d2dDecoder != null)
                d2dDecoder.Dispose();
            d2dDecoder = null;
        }

        private static void MainResourceDisposed(object o)
        {
            var image = (AxImage) o;
            replicas.Remove(d => d.Image == image);
        }

        private static void GdiPlusCtxDisposed(object o)
        {
            var ctx = (DeviceContext) o;
            // Removes every replica built for the given context, whichever image it belongs to.
            replicas.Remove(d => d.Rt == ctx);
        }

        public Bitmap GetBitmapPart(DeviceContext context, global::Geometry.Rect region)
        {
            using (var wicClip = new BitmapClipper(AxWin.SharedWicFactory.GetFactory()))
            using (var toRender = GetWicBitmapOrFrame(out var bitmap, out var scale))
            {
                // The region is given in original image pixels and is converted into the
                // coordinates of the possibly scaled-down source. For example, (10,10,100,50) at
                // scale 0.5 becomes (5,5,50,25).
                var r3 = region*scale;
                // Clips only the right and bottom edges so the box stays inside the source. A
                // region that starts outside the source is not corrected.
                if (r3.Right > bitmap.Size.Width)
                    r3.Width = bitmap.Size.Width - r3.X;
                if (r3.Bottom > bitmap.Size.Height)
                    r3.Height = bitmap.Size.Height - r3.Y;
                r3.GetUvRange(out var x1, out var y1, out var x2, out var y2);
                // Flooring the start and ceiling the end widens the box to whole pixels, so a
                // partly covered pixel is included rather than cut off.
                var rawBox = new SharpDX.Mathematics.Interop.RawBox((int) Math.Floor(x1), (int) Math.Floor(y1),
                    (int) Math.Ceiling(x2), (int) Math.Ceiling(y2));

                wicClip.Initialize(bitmap, rawBox);

                using var wicToD2D = new FormatConverter(AxWin.SharedWicFactory.GetFactory());
                wicToD2D.Initialize(wicClip, WIC.PixelFormat.Format32bppPBGRA, BitmapDitherType.None, null, 0, 
                    BitmapPaletteType.Custom);

                var image = Bitmap.FromWicBitmap(context, wicToD2D);
                return image;
            }
        }

        public Bitmap GetRotatedBitmap(DeviceContext context, double angle)
        {
            // Only quarter turns are accepted, because the WIC flip-rotator supports nothing else.
            if (angle % 90 != 0)
                throw new ArgumentOutOfRangeException(ELQe.ULf1(80072), ELQe.ULf1(551402));

            // The quarter-turn count maps straight onto the WIC rotation values. For example, 90
            // gives 1 (Rotate90) and 270 gives 3 (Rotate270).
            var r = (int)(angle / 90);
            using var toRender = GetWicBitmapOrFrame(out var bitmap, out var scale);
            using var rotator = new BitmapFlipRotator(AxWin.SharedWicFactory.GetFactory());
            rotator.Initialize(bitmap, (BitmapTransformOptions)r);

            using var wicToD2D = new FormatConverter(AxWin.SharedWicFactory.GetFactory());
            wicToD2D.Initialize(rotator, WIC.PixelFormat.Format32bppPBGRA, BitmapDitherType.None, null, 0, BitmapPaletteType.Custom);

            var image = Bitmap.FromWicBitmap(context, wicToD2D);
            return image;
        }

        /// <summary>
        /// Returns the bitmap formatted for the given DeviceContext.
        /// </summary>
        /// <param name="context">Target of your draw commands.</param>
        /// <param name="newSize">Desired size of the image.</param>
        /// <returns>Resource suitable for calling DrawImage on.</returns>
        public Bitmap FastReplica(DeviceContext context, Size2D newSize, out bool success)
        {
            // All the work happens in CreateResourceInternal, which also sets success.
            var ret = CreateResourceInternal(context, out success, newSize);
            return ret;
        }

        private IDisposable GetWicBitmapOrFrame(out BitmapSource bitmap, out double scale)
        {
            // The decoder is preferred whenever it exists. Its frame is rebuilt as a scaled-down
            // PBGRA source each time, and the returned wrapper disposes that converter.
            if (d2dDecoder != null)
            {
                var f1 = WicCreateScaledDownBitmapSource(out scale);
                bitmap = f1;
                    return new dVSP(new dVau(f1.Dispose), null);
            }

            bitmap = WicBitmap;
            // The in-memory WIC bitmap is used at its full size, and nothing needs disposing, so
            // null is returned.
            scale = 1;
            return null;
        }

        /// <summary>
        /// Width of the bitmap in pixels.
        /// </summary>
        public int Width
        {
            get { return (int)_Size.Width; }
        }

        /// <summary>
        /// Height of the bitmap in pixels.
        /// </summary>
        public int Height
        {
            get { return (int)_Size.Height; }
        }

        /// <summary>
        /// Size of the bitmap in pixels.
        /// </summary>
        public Size2D Size
        {
            get { return _Size; }
        }

        public bool SupportsScaling
        {
            get { return true; }
        }

        public AxImageFormat Format
        {
            get
            {
                if (d2dDecoder != null)
                {
                    Guid guid = d2dDecoder.ContainerFormat;

                    if (guid == ContainerFormatGuids.Jpeg)
                        return AxImageFormat.Jpg;
                    else if (guid == ContainerFormatGuids.Png)
                        return AxImageFormat.Png;
                    else if (guid == ContainerFormatGuids.Gif)
                        return AxImageFormat.Gif;
                    else if (guid == ContainerFormatGuids.Tiff)
                        return AxImageFormat.Tiff;
                    else if (guid == ContainerFormatGuids.Bmp)
                        return AxImageFormat.MemoryBmp;
                    else
                        return AxImageFormat.Unsupported;
                }
                // Images without a decoder (created in memory or adopted from a WIC bitmap) always
                // report MemoryBmp.
                return AxImageFormat.MemoryBmp;
            }
        }

        public long ZoomSize
        {
            get { return _zoomSize; }
            private set { _zoomSize = value; }
        }

        public void Save(Stream stream, AxImageFormat format, bool flag = false)
        {
            // The flag parameter is ignored, and no quality is passed, so the encoder uses its
            // default settings.
            WriteTo(stream, format, null);
        }

        public Stream ToStream(AxImageFormat format, bool flag = false)
        {
            Stream stream = CrossPlatformConfig.O127().fLpT();
            WriteTo(stream, format, null);
            // Rewinds so the caller reads the encoded data from its first byte.
            stream.Seek(0L, SeekOrigin.Begin);
            return stream;
        }

        public Stream ToJpegStream(float quality)
        {
            Stream stream = CrossPlatformConfig.O127().fLpT();
            // Quality is set only on this path; WriteTo sets ImageQuality only when a value is
            // supplied.
            WriteTo(stream, AxImageFormat.Jpg, quality);
            stream.Seek(0L, SeekOrigin.Begin);
            return stream;
        }

        public OAkb Source
        {
            get { return source; }
            set { source = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private void WriteTo(Stream stream, AxImageFormat format, float? quality = null)
        {
            if (memStream != null)
            {
                // When the original bytes are available and the requested format matches them, or
                // Svg is requested, those bytes are copied unchanged with no re-encode.
                if (Format == format || format == AxImageFormat.Svg)
                {
                    StreamExtensions.CopyAllTo(memStream, stream);
                    return;
                }
            }

            if (WicBitmap != null)
            {
                // The second choice encodes the WIC bitmap directly. The frame must be committed
                // before the encoder, and that order is kept in every branch.
                using (var encoder = new BitmapEncoder(AxWin.SharedWicFactory.GetFactory(), WinMath.Wicize(format, true), stream))
                using (var frameEncode = new BitmapFrameEncode(encoder))
                {
                    if (quality.HasValue)
                        frameEncode.Options.ImageQuality = quality.Value;
                    frameEncode.Initialize();
                    frameEncode.WriteSource(WicBitmap);
                    frameEncode.Commit();
                    encoder.Commit();
                    return;
                }
            }

            // With no device context, the decoded frame is re-encoded through the same scaled-down
            // path used for rendering, so the output may be smaller than the original.
            if (Context == null && memStream != null)
            {
                using (var bitmapSource = WicCreateScaledDownBitmapSource(out var filterScale))
                using (var encoder = new BitmapEncoder(AxWin.SharedWicFactory.GetFactory(), WinMath.Wicize(format, true), stream))
                using (var frameEncode = new BitmapFrameEncode(encoder))
                {
                    if (quality.HasValue)
                        frameEncode.Options.ImageQuality = quality.Value;
                    frameEncode.Initialize();
                    frameEncode.WriteSource(bitmapSource);
                    frameEncode.Commit();
                    encoder.Commit();
                    return;
                }
            }

            // The last path needs a Direct2D device. It writes Image through the Direct2D image
            // encoder at 96 dpi and _Size, so Context and Image must both be set by this point.
            using (var wicFactory = AxWin.SharedWicFactory.GetFactory().QueryInterface<ImagingFactory2>())
            using (var d2dDevice = Context.Device)
            using (var encoder = new BitmapEncoder(wicFactory, WinMath.Wicize(format, true)))
            {
                encoder.Initialize(stream);

                using (var frameEncode = new BitmapFrameEncode(encoder))
                {
                    if (quality.HasValue)
                        frameEncode.Options.ImageQuality = quality.Value;
                    frameEncode.Initialize();

                    using (var imageEncoder = new ImageEncoder(wicFactory, d2dDevice))
                    {
                        ImageParameters p = new ImageParameters(
                            WinMath.DpiUnaware,
                            96.0f,
                            96.0f,
                            0.0f,
                            0.0f,
                            (int)_Size.Width,
                            (int)_Size.Height
                        );

                        imageEncoder.WriteFrame(Image, frameEncode, ref p);
                    }
                    frameEncode.Commit();
                    encoder.Commit();
                }
            }
        }

        public UmlPortGraph.RenderedText GetRenderedTextImage(LineHeightOptions computeLineHeight)
        {
            // Without a context, a WIC render target drawing into WicBitmap is used, so text is
            // drawn straight into that bitmap.
            if (Context == null)
            { // Got WIC renderer?
                var properties = new RenderTargetProperties();
                properties.Type = RenderTargetType.Default;
                properties.PixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied);

                using var wicRenderTarget = new WicRenderTarget(AxWin.D2DFactory, WicBitmap, properties);
                var refCtx = wicRenderTarget.QueryInterface<DeviceContext>();
                // BeginDraw is called before returning, so the RenderedText receives a context
                // that is already drawing.
                refCtx.BeginDraw();
                return new UmlPortGraph.RenderedText(refCtx, computeLineHeight, null, null, true, false);
            }

            // The render target's size is Size rounded down, and its bitmap becomes Image, which
            // WriteTo later encodes.
            using var renderTarget = new BitmapRenderTarget(Context, CompatibleRenderTargetOptions.None, Size.Floor());
            Image = renderTarget.Bitmap;
            
            {
                GdiPlusCompatibleContext = renderTarget.QueryInterface<DeviceContext>();
                GdiPlusCompatibleContext.BeginDraw();
                // The bounds given are the target bitmap's full rectangle at the origin; the WIC
                // branch passes null for these bounds instead.
                return new UmlPortGraph.RenderedText(GdiPlusCompatibleContext, computeLineHeight, null, Image.Size.SizeToSize().RectPlusXY(), true, false);
            }
        }

        /// <summary>
        /// Replica key pairing an image with a device context. Equality compares both by reference,
        /// and the hash XORs the two hashes, so both must be non-null before the key is hashed.
        /// </summary>
        private class RenderData
        {
            private AxImage image;
            private DeviceContext rt;

            public AxImage Image
            {
                get { return image; }
                set { image = value; }
            }

            public DeviceContext Rt
            {
                get { return rt; }
                set { rt = value; }
            }

            public override int GetHashCode()
            {
                return Image.GetHashCode() ^ Rt.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (!(obj is RenderData other))
                    return false;

                return other.Image == Image && other.Rt == Rt;
            }
        }
    }
}
