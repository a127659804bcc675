/*
 * Wraps one image and turns it into Direct2D bitmaps and encoded streams. It can be backed by a
 * WIC decoder over a privately copied stream, by an in-memory WIC bitmap, or by a Direct2D device
 * context that is drawn into later. gBai and vBak build a Direct2D bitmap for a given context and
 * keep it in a static cache shared by all instances, so a later call with the same context and a
 * size that fits reuses it. Decoded frames are scaled down so that no side goes past the 4096
 * limit enforced by LimitSize. Save and its public wrappers copy the original bytes when they can,
 * and otherwise encode from whichever backing is present. gBaQ starts drawing, and the bitmap it
 * creates then takes priority in gBai and in the device-context path of Save.
 */
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using SharpDX.WIC;
using System;
using System.IO;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.Win32.Direct2d;
using Bitmap = SharpDX.Direct2D1.Bitmap;

namespace txLz
{
	/// <summary>
	/// Each constructor sets up one backing: the stream constructor a decoder, the bitmap
	/// constructor a WIC bitmap, and the size constructor either a WIC bitmap or a device context.
	/// Many members branch on which of the decoder, WIC bitmap or device context is non-null.
	/// </summary>
	public class OxLm : ox7b.IImage, IDisposable, ttR.INativeWrapper
	{
		/// <summary>
		/// Pixel size of the frame or WIC bitmap, or the size given to the size constructor; Width
		/// and Height truncate it to int.
		/// </summary>
		private global::Quaratia.SizeD imageSize;

		private int bitsPerPixel;

		/// <summary>
		/// Private copy of the caller's stream, closed in Dispose; Save copies it byte for byte
		/// when the requested format matches.
		/// </summary>
		private Stream sourceStream;

		/// <summary>
		/// Non-null only for stream-constructed instances, and only until Dispose.
		/// </summary>
		private BitmapDecoder decoder;

		private DeviceContext deviceContext;

		private DeviceContext bitmapContext;

		/// <summary>
		/// Keyed by instance; each entry pairs a Direct2D bitmap with the context it was created
		/// for, so one image can hold bitmaps for several contexts or sizes. Dispose removes an
		/// instance's entries and eBaq clears every entry.
		/// </summary>
		private static readonly KlI.Ulg<OxLm, OxLm.CachedBitmap> bitmapCache = new KlI.Ulg<OxLm, OxLm.CachedBitmap>();

		/// <summary>
		/// Set only by gBaQ on the device-context path; once set, gBai returns it for any context
		/// or size.
		/// </summary>
		private Bitmap renderBitmap;

		private SharpDX.WIC.Bitmap wicBitmap;

		private long fileSize;

		private double dpi;

		private static readonly Random random;

		private long cost;

		private ix7i.yx7y source;

		private string name;

		public DeviceContext YBaG()
		{
			return this.deviceContext;
		}

		private void SetDeviceContext(DeviceContext value)
		{
			this.deviceContext = value;
		}

		public DeviceContext yBal()
		{
			return this.bitmapContext;
		}

		private void SetBitmapContext(DeviceContext value)
		{
			this.bitmapContext = value;
		}

		private Bitmap GetRenderBitmap()
		{
			return this.renderBitmap;
		}

		private void SetRenderBitmap(Bitmap value)
		{
			this.renderBitmap = value;
		}

		private SharpDX.WIC.Bitmap GetWicBitmap()
		{
			return this.wicBitmap;
		}

		private void SetWicBitmap(SharpDX.WIC.Bitmap value)
		{
			this.wicBitmap = value;
		}

		public static void eBaq()
		{
			OxLm.bitmapCache.Clear();
		}

		public long GetDataLength()
		{
			return this.fileSize;
		}

		public int GetBitsPerPixel()
		{
			return this.bitsPerPixel;
		}

		private void SetFileSize(long value)
		{
			this.fileSize = value;
		}

		/// <summary>
		/// Ratio that fits the largest side into 4096, never above 1; a 8192 by 2048 image gives
		/// 0.5, and a 3000 by 3000 image gives 1.
		/// </summary>
		public double hBaH()
		{
			return Math.Min(4096.0 / this.imageSize.Largest, 1.0);
		}

		public object NativeObject
		{
			get
			{
				return this.decoder;
			}
		}

		public double GetScaleFactor()
		{
			return this.dpi;
		}

		private void SetDpi(double value)
		{
			this.dpi = value;
		}

		public global::Quaratia.SizeD TBa2()
		{
			return lvt.gvv.cvCA(this);
		}

		/// <summary>
		/// Resolution relative to 96 DPI, floored at 1; 144 DPI gives 1.5 and 72 DPI gives 1.
		/// </summary>
		public double nBa5()
		{
			return Math.Max(1.0, this.GetScaleFactor() / 96.0);
		}

		public OxLm(global::Quaratia.SizeD size, DeviceContext deviceContext = null)
		{
			this.dpi = 96.0;
			this.cost = 32L;
			this.imageSize = size;
			if (deviceContext == null || fXY.SXF.op_LessThan(AppRuntime.AppHost.Options.cCnU(), new fXY.SXF(6, 2, 0, 0)))
			{
				// Premultiplied 32bpp BGRA, which matches the premultiplied B8G8R8A8 format that
				// gBaQ requests for its WIC render target.
				this.SetWicBitmap(new SharpDX.WIC.Bitmap(OxLM.RxLi.aBuh().Factory, (int)size.Width, (int)size.Height, SharpDX.WIC.PixelFormat.Format32bppPBGRA, BitmapCreateCacheOption.CacheOnLoad));
				return;
			}
			this.SetDeviceContext(deviceContext);
		}

		public OxLm(Stream stream, bool leaveOpen = false)
		{
			this.dpi = 96.0;
			this.cost = 32L;
			// The incoming stream is copied into a host-provided stream, which the instance then
			// owns and decodes from.
			this.sourceStream = AppRuntime.AppHost.Services.WClT();
			KVB.pVo.dT37(stream, this.sourceStream);
			this.Load(this.sourceStream);
		}

		public OxLm(SharpDX.WIC.Bitmap bitmap)
		{
			this.dpi = 96.0;
			this.cost = 32L;
			this.SetWicBitmap(bitmap);
			this.imageSize = txLv.FxL2.PBRQ(this.GetWicBitmap().Size);
			this.bitsPerPixel = 32;
		}

		private void Load(Stream stream)
		{
			// The decode runs inside the scope returned for the LoadWicImage event.
			using (Yx4Q.Mx4A.hBiI(DxEvent.LoadWicImage, null))
			{
				this.SetFileSize(stream.Length);
				this.decoder = new BitmapDecoder(OxLM.RxLi.aBuh().Factory, stream, DecodeOptions.CacheOnLoad);
				using (BitmapFrameDecode frame = this.decoder.GetFrame(0))
				{
					frame.GetResolution(out double dpiX, out double dpiY);
					double resolution;
					// Only the horizontal resolution is checked; if MvCp rejects it, 96 DPI is
					// used.
					if (lvt.gvv.MvCp(dpiX))
					{
						resolution = dpiX;
					}
					else
					{
						resolution = 96.0;
					}
					this.SetDpi(resolution);
					this.imageSize = txLv.FxL2.PBRQ(frame.Size);
					// The frame's native bit depth, whereas the other constructors report 32.
					this.bitsPerPixel = SharpDX.WIC.PixelFormat.GetBitsPerPixel(frame.PixelFormat);
				}
			}
		}

		private global::Quaratia.SizeD GetFrameSize()
		{
			using (BitmapFrameDecode frame = this.decoder.GetFrame(0))
			{
				return txLv.FxL2.PBRQ(frame.Size);
			}
		}

		/// <summary>
		/// When either side of size exceeds 4096, the result is size times 4096 / (largest pixel
		/// side × nBa5), rounded up. For example, a 6000 by 3000 image at 96 DPI gives a factor of
		/// about 0.683 and a result of 4096 by 2048, while at 192 DPI the factor halves and the
		/// result is 2048 by 1024. Smaller sizes are returned unchanged.
		/// </summary>
		private global::Quaratia.SizeD LimitSize(global::Quaratia.SizeD size, global::Quaratia.SizeD pixelSize)
		{
			if (size.AnyAbove(4096.0))
			{
				double factor = 4096.0 / (pixelSize.Largest * this.nBa5());
				global::Quaratia.SizeD scaled = size * factor;
				return scaled.Ceiling();
			}
			return size;
		}

		private BitmapSource CreateScaledSource(out double scale, global::Quaratia.SizeD? shrinkTo = null)
		{
			using (BitmapFrameDecode frame = this.decoder.GetFrame(0))
			{
				global::Quaratia.SizeD frameSize = txLv.FxL2.PBRQ(frame.Size);
				global::Quaratia.SizeD targetSize;
				if (shrinkTo.HasValue)
				{
					targetSize = shrinkTo.GetValueOrDefault();
				}
				else
				{
					targetSize = frameSize;
				}
				targetSize = this.LimitSize(targetSize, frameSize);
				// Taking the smaller ratio keeps the aspect ratio, and the clamp means the image
				// is never enlarged. A 2000 by 1000 frame with shrinkTo 500 by 500 gives ratios of
				// 0.25 and 0.5, so scale is 0.25 and the output is 500 by 250.
				scale = Math.Min(targetSize.Width / frameSize.Width, targetSize.Height / frameSize.Height);
				scale = Math.Min(scale, 1.0);
				using (BitmapScaler scaler = new BitmapScaler(OxLM.RxLi.aBuh().Factory))
				{
					scaler.Initialize(frame, (int)Math.Ceiling(frameSize.Width * scale), (int)Math.Ceiling(frameSize.Height * scale), SharpDX.WIC.BitmapInterpolationMode.Linear);
					FormatConverter converter = new FormatConverter(OxLM.RxLi.aBuh().Factory);
					converter.Initialize(scaler, SharpDX.WIC.PixelFormat.Format32bppPBGRA, BitmapDitherType.None, null, 0.0, BitmapPaletteType.Custom);
					// The caller owns the returned converter and must dispose it.
					return converter;
				}
			}
		}

		/// <summary>
		/// Multiplies rect by hBaH only when the image's largest side exceeds 4096; otherwise rect
		/// is returned as is.
		/// </summary>
		internal gxqi.Qxqy TBaa(gxqi.Qxqy rect)
		{
			if (this.hBaH() >= 1.0)
			{
				return rect;
			}
			return rect * this.hBaH();
		}

		/// <summary>
		/// Cached bitmaps are dropped from the shared cache first. Each field is nulled after
		/// disposal, so a second call finds nothing left to dispose.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			OxLm.bitmapCache.Remove(this);
			if (this.sourceStream != null)
			{
				this.sourceStream.Close();
				this.sourceStream.Dispose();
				this.sourceStream = null;
			}
			if (this.GetWicBitmap() != null)
			{
				this.GetWicBitmap().Dispose();
			}
			this.SetWicBitmap(null);
			if (this.decoder != null)
			{
				this.decoder.Dispose();
			}
			this.decoder = null;
		}

		/// <summary>
		/// Lookup order is the drawn render bitmap, then a cached bitmap, then a newly built one.
		/// isCached is false only when uvCj holds; the new bitmap is then left out of the cache and
		/// belongs to the caller.
		/// </summary>
		public Bitmap gBai(DeviceContext ctx, out bool isCached, global::Quaratia.SizeD? shrinkTo = null)
		{
			isCached = true;
			if (this.GetRenderBitmap() != null)
			{
				return this.GetRenderBitmap();
			}
			global::Quaratia.SizeD? scaledDownSize;
			// Without a decoder, the requested size is used without the 4096 limit.
			if (shrinkTo.HasValue && this.decoder != null)
			{
				global::Quaratia.SizeD imageSizePixels = this.GetFrameSize();
				scaledDownSize = new global::Quaratia.SizeD?(this.LimitSize(shrinkTo.Value, imageSizePixels));
			}
			else
			{
				scaledDownSize = shrinkTo;
			}
			OxLm.CachedBitmap cached = OxLm.bitmapCache.lTOS(this, new Predicate<OxLm.CachedBitmap>(x =>
			{
				global::Quaratia.SizeD cachedSize = txLv.FxL2.IBRK(x.Bitmap.Size);
				if (x.GetContext() != ctx)
				{
					return false;
				}
				if (!scaledDownSize.HasValue)
				{
					return true;
				}
				// A cached bitmap matches if it belongs to the same context and is at least as
				// large as the request. With 800 by 600 cached, a request for 400 by 300 hits and
				// a request for 1000 by 500 misses. With no size requested, any bitmap for the
				// context matches.
				return scaledDownSize.Value.Width <= cachedSize.Width && scaledDownSize.Value.Height <= cachedSize.Height;
			}));
			if (cached == null)
			{
				Bitmap bitmap;
				if (this.GetWicBitmap() != null)
				{
					bitmap = Bitmap.FromWicBitmap(ctx, this.GetWicBitmap());
				}
				else
				{
					// CreateScaledSource applies LimitSize itself, so the raw shrinkTo is passed
					// here.
					using (BitmapSource bitmapSource = this.CreateScaledSource(out _, shrinkTo))
					{
						bitmap = Bitmap.FromWicBitmap(ctx, bitmapSource);
					}
				}
				if (lvt.gvv.uvCj)
				{
					isCached = false;
				}
				else
				{
					OxLm.CachedBitmap entry = new OxLm.CachedBitmap();
					entry.Bitmap = bitmap;
					entry.SetContext(ctx);
					OxLm.bitmapCache.cTOe(this, entry);
				}
				return bitmap;
			}
			return cached.Bitmap;
		}

		/// <summary>
		/// Crops rect, given in full-image coordinates, from the decoded or WIC source and returns
		/// the crop as a new Direct2D bitmap for ctx.
		/// </summary>
		public Bitmap bBag(DeviceContext ctx, gxqi.Qxqy rect)
		{
			using (BitmapClipper clipper = new BitmapClipper(OxLM.RxLi.aBuh().Factory))
			{
				BitmapSource bitmapSource;
				double scale;
				using (this.OpenSource(out bitmapSource, out scale))
				{
					gxqi.Qxqy region = rect * scale;
					// Only the right and bottom edges are clamped. With a source 100 wide, a
					// region at X 90 with width 20 is cut to width 10.
					if (region.Right > bitmapSource.Size.Width)
					{
						region.Width = bitmapSource.Size.Width - region.X;
					}
					if (region.Bottom > bitmapSource.Size.Height)
					{
						region.Height = bitmapSource.Size.Height - region.Y;
					}
					region.tWM8(out double x, out double y, out double width, out double height);
					// The origin is floored and the size is rounded up, so partially covered
					// pixels are kept.
					RawBox sourceRectangle = new RawBox((int)Math.Floor(x), (int)Math.Floor(y), (int)Math.Ceiling(width), (int)Math.Ceiling(height));
					clipper.Initialize(bitmapSource, sourceRectangle);
					using (FormatConverter formatConverter = new FormatConverter(OxLM.RxLi.aBuh().Factory))
					{
						formatConverter.Initialize(clipper, SharpDX.WIC.PixelFormat.Format32bppPBGRA, BitmapDitherType.None, null, 0.0, BitmapPaletteType.Custom);
						return Bitmap.FromWicBitmap(ctx, formatConverter);
					}
				}
			}
		}

		public Bitmap eBaP(DeviceContext ctx, double rotateDegree)
		{
			if (rotateDegree % 90.0 != 0.0)
			{
				throw new ArgumentOutOfRangeException("rotateDegree", "Invalid rotation angle.");
			}
			// Dividing by 90 maps 0, 90, 180 and 270 to the WIC values Rotate0, Rotate90,
			// Rotate180 and Rotate270, which are 0 to 3.
			BitmapTransformOptions options = (BitmapTransformOptions)(int)(rotateDegree / 90.0);
			BitmapSource bitmapSource;
			double scale;
			using (this.OpenSource(out bitmapSource, out scale))
			{
				using (BitmapFlipRotator bitmapFlipRotator = new BitmapFlipRotator(OxLM.RxLi.aBuh().Factory))
				{
					bitmapFlipRotator.Initialize(bitmapSource, options);
					using (FormatConverter formatConverter = new FormatConverter(OxLM.RxLi.aBuh().Factory))
					{
						formatConverter.Initialize(bitmapFlipRotator, SharpDX.WIC.PixelFormat.Format32bppPBGRA, BitmapDitherType.None, null, 0.0, BitmapPaletteType.Custom);
						return Bitmap.FromWicBitmap(ctx, formatConverter);
					}
				}
			}
		}

		/// <summary>
		/// gBai with a required target size.
		/// </summary>
		public Bitmap vBak(DeviceContext ctx, global::Quaratia.SizeD shrinkTo, out bool isCached)
		{
			return this.gBai(ctx, out isCached, new global::Quaratia.SizeD?(shrinkTo));
		}

		private IDisposable OpenSource(out BitmapSource frame, out double scale)
		{
			// With a decoder, the frame is scaled only as far as LimitSize requires, and the
			// returned handle disposes that temporary source.
			if (this.decoder != null)
			{
				BitmapSource scaledFrame = this.CreateScaledSource(out scale, null);
				frame = scaledFrame;
				return new Disposables.DisposableAction(new Lg5.Ogg(() => scaledFrame.Dispose()), null);
			}
			frame = this.GetWicBitmap();
			scale = 1.0;
			// A null return is allowed in a using statement, so the instance's own WIC bitmap is
			// not disposed by the caller.
			return null;
		}

		public int Height
		{
			get
			{
				return (int)this.imageSize.Height;
			}
		}

		public int Width
		{
			get
			{
				return (int)this.imageSize.Width;
			}
		}

		public global::Quaratia.SizeD Size
		{
			get
			{
				return this.imageSize;
			}
		}

		public bool GetIsAnimated()
		{
			return true;
		}

		public AxImageFormat GetFormat()
		{
			// A missing decoder means the pixels live only in memory; BMP containers are reported
			// the same way.
			if (this.decoder == null)
			{
				return AxImageFormat.MemoryBmp;
			}
			if (this.decoder.ContainerFormat == ContainerFormatGuids.Png)
			{
				return AxImageFormat.Png;
			}
			if (this.decoder.ContainerFormat == ContainerFormatGuids.Gif)
			{
				return AxImageFormat.Gif;
			}
			if (this.decoder.ContainerFormat == ContainerFormatGuids.Tiff)
			{
				return AxImageFormat.Tiff;
			}
			if (this.decoder.ContainerFormat == ContainerFormatGuids.Jpeg)
			{
				return AxImageFormat.Jpg;
			}
			if (this.decoder.ContainerFormat == ContainerFormatGuids.Bmp)
			{
				return AxImageFormat.MemoryBmp;
			}
			return AxImageFormat.Unsupported;
		}

		public long GetRevision()
		{
			return this.cost;
		}

		private void SetCost(long value)
		{
			this.cost = value;
		}

		public void Save(Stream stream, AxImageFormat format, bool leaveOpen = false)
		{
			this.Save(stream, format, null);
		}

		public Stream GetStream(AxImageFormat format, bool leaveOpen = false)
		{
			Stream stream = AppRuntime.AppHost.Services.WClT();
			this.Save(stream, format, null);
			// The stream is rewound so the reader starts at the first encoded byte.
			stream.Seek(0L, SeekOrigin.Begin);
			return stream;
		}

		/// <summary>
		/// The colour of the pixel at the location, read from the decoded frame (in the scaled copy
		/// when the image is wider than 4096) or from the WIC bitmap, in premultiplied BGRA.
		/// </summary>
		public nxAg.NxAU Render(global::Geometry.Vector2D location)
		{
			using (this.OpenSource(out BitmapSource frame, out double scale))
			{
				int[] pixel = new int[1];
				frame.CopyPixels(new RawBox((int)(location.X * scale), (int)(location.Y * scale), 1, 1), pixel);
				return nxAg.NxAU.Um7f(pixel[0]);
			}
		}

		/// <summary>
		/// Encodes as JPEG; WIC expects ImageQuality in the range 0.0 to 1.0.
		/// </summary>
		public Stream WBa1(float quality)
		{
			Stream stream = AppRuntime.AppHost.Services.WClT();
			this.Save(stream, AxImageFormat.Jpg, new float?(quality));
			stream.Seek(0L, SeekOrigin.Begin);
			return stream;
		}

		public ix7i.yx7y Source
		{
			get
			{
				return this.source;
			}
			set
			{
				this.source = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		private void Save(Stream stream, AxImageFormat format, float? quality = null)
		{
			// The first branch that applies is used. Original bytes are copied verbatim when the
			// decoded container matches the format or when Svg is requested. Otherwise encoding
			// comes from the WIC bitmap, or from a re-decoded and possibly size-limited frame, or
			// from the render bitmap drawn on the device context.
			if (this.sourceStream != null && (this.GetFormat() == format || format == AxImageFormat.Svg))
			{
				KVB.pVo.dT37(this.sourceStream, stream);
				return;
			}
			if (this.GetWicBitmap() != null)
			{
				// kBx1 maps the format to the encoder's container format.
				using (BitmapEncoder bitmapEncoder = new BitmapEncoder(OxLM.RxLi.aBuh().Factory, txLv.FxL2.kBx1(format, true), stream))
				{
					using (BitmapFrameEncode bitmapFrameEncode = new BitmapFrameEncode(bitmapEncoder))
					{
						if (quality != null)
						{
							bitmapFrameEncode.Options.ImageQuality = quality.Value;
						}
						bitmapFrameEncode.Initialize();
						bitmapFrameEncode.WriteSource(this.GetWicBitmap());
						bitmapFrameEncode.Commit();
						bitmapEncoder.Commit();
					}
				}
				return;
			}
			if (this.YBaG() == null && this.sourceStream != null)
			{
				using (BitmapSource bitmapSource = this.CreateScaledSource(out _, null))
				{
					using (BitmapEncoder bitmapEncoder = new BitmapEncoder(OxLM.RxLi.aBuh().Factory, txLv.FxL2.kBx1(format, true), stream))
					{
						using (BitmapFrameEncode bitmapFrameEncode = new BitmapFrameEncode(bitmapEncoder))
						{
							if (quality != null)
							{
								bitmapFrameEncode.Options.ImageQuality = quality.Value;
							}
							bitmapFrameEncode.Initialize();
							bitmapFrameEncode.WriteSource(bitmapSource);
							bitmapFrameEncode.Commit();
							bitmapEncoder.Commit();
						}
					}
				}
				return;
			}
			// WIC's ImageEncoder, which writes a Direct2D bitmap, needs the ImagingFactory2
			// interface and the Direct2D device.
			using (ImagingFactory2 imagingFactory = OxLM.RxLi.aBuh().Factory.QueryInterface<ImagingFactory2>())
			{
				using (SharpDX.Direct2D1.Device device = this.YBaG().Device)
				{
					using (BitmapEncoder bitmapEncoder = new BitmapEncoder(imagingFactory, txLv.FxL2.kBx1(format, true)))
					{
						// This encoder constructor takes no stream, so the stream is bound here
						// before any frame is created.
						bitmapEncoder.Initialize(stream);
						using (BitmapFrameEncode bitmapFrameEncode = new BitmapFrameEncode(bitmapEncoder))
						{
							if (quality != null)
							{
								bitmapFrameEncode.Options.ImageQuality = quality.Value;
							}
							bitmapFrameEncode.Initialize();
							using (SharpDX.WIC.ImageEncoder imageEncoder = new SharpDX.WIC.ImageEncoder(imagingFactory, device))
							{
								// The frame is written at 96 DPI and at imageSize, whatever the
								// resolution of the context.
								SharpDX.WIC.ImageParameters parameters = new SharpDX.WIC.ImageParameters(txLv.FxL2.GBxr, 96f, 96f, 0f, 0f, (int)this.imageSize.Width, (int)this.imageSize.Height);
								imageEncoder.WriteFrame(this.GetRenderBitmap(), bitmapFrameEncode, parameters);
							}
							bitmapFrameEncode.Commit();
							bitmapEncoder.Commit();
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts drawing and returns the drawing object built on the context that BeginDraw was
		/// called on.
		/// </summary>
		public mxL9.QxLE gBaQ(LineHeightOptions options)
		{
			if (this.YBaG() != null)
			{
				using (BitmapRenderTarget bitmapRenderTarget = new BitmapRenderTarget(this.YBaG(), CompatibleRenderTargetOptions.None, txLv.FxL2.aBRG(this.imageSize)))
				{
					// Keeping this bitmap makes later gBai calls and the device-context Save path
					// use the drawn result.
					this.SetRenderBitmap(bitmapRenderTarget.Bitmap);
					this.SetBitmapContext(bitmapRenderTarget.QueryInterface<DeviceContext>());
					this.yBal().BeginDraw();
					global::Quaratia.SizeD bitmapSize = txLv.FxL2.IBRK(this.GetRenderBitmap().Size);
					// The drawing area passed on is the bitmap's full size.
					return new mxL9.QxLE(this.yBal(), options, null, new gxqi.Qxqy?(bitmapSize.ToRect()), true, false);
				}
			}
			RenderTargetProperties renderTargetProperties = default(RenderTargetProperties);
			renderTargetProperties.Type = RenderTargetType.Default;
			renderTargetProperties.PixelFormat = new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied);
			// Drawing on this path writes straight into the WIC bitmap's pixels, with no separate
			// render bitmap.
			using (WicRenderTarget wicRenderTarget = new WicRenderTarget(OxLM.RxLi.TBJr().GetFactory(), this.GetWicBitmap(), renderTargetProperties))
			{
				DeviceContext context = wicRenderTarget.QueryInterface<DeviceContext>();
				context.BeginDraw();
				return new mxL9.QxLE(context, options, null, null, true, false);
			}
		}

		/// <summary>
		/// Direct2D bitmaps are device-dependent resources, so each one is stored with the context
		/// it was created for and reused only for that context.
		/// </summary>
		private class CachedBitmap : IDisposable
		{
			private Bitmap bitmap;

			private DeviceContext context;

			public Bitmap Bitmap
			{
				get
				{
					return this.bitmap;
				}
				set
				{
					this.bitmap = value;
				}
			}

			public DeviceContext GetContext()
			{
				return this.context;
			}

			public void SetContext(DeviceContext value)
			{
				this.context = value;
			}

			public void Dispose()
			{
				if (this.Bitmap != null)
				{
					this.Bitmap.Dispose();
				}
			}
		}
	}
}
