/*
 * ImageAsset wraps an image's byte stream, its extension and a content hash, and turns them into
 * drawable images. Raster assets are decoded by GetImage: silhouettes are shared through three
 * static caches keyed by hash and chosen by pixel count, while any other raster is decoded afresh
 * on each call. SVG assets go through GetSvgImage, which builds one nested SvgImage per hash,
 * keeps it in one of two caches by byte length and renders PNG images per requested size. Format
 * and size are filled in lazily, and equality rests only on the hash.
 */
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using UxuM = global::Quaratia.SizeD;
using gxqi;
using hVv;
using Ix7j;
using IVT;
using KVB;
using Nlc;
using nxAg;
using ox7b;
using PxAo;
using Rln;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using UVR;
using Wgh;
using wxDc;

namespace BmV
{
	public struct ImageAsset
	{
		/// <summary>
		/// Parses one SVG asset once, keeps a stream ready for rendering and caches the images
		/// rendered from it, keyed by their rounded target size.
		/// </summary>
		public class SvgImage
		{
			/// <summary>
			/// The stream handed to the renderer: the one produced by PrepareForRendering, or the
			/// asset's own stream as a fallback.
			/// </summary>
			internal readonly Stream SvgStream;

			/// <summary>
			/// Set by PrepareForRendering; GetSvgWarning reads it.
			/// </summary>
			public bool HasWarnings;

			private readonly string hash;

			private readonly SvgImport.SvgImage document;

			private readonly bl0<UxuM, IImage> renderedImages;

			/// <summary>
			/// Upper bound on any requested render size, set once in the static constructor.
			/// </summary>
			private static readonly UxuM maxRenderSize;

			private string Hash => hash;

			static SvgImage()
			{
				VxDz.txDm.oWct5B();
				maxRenderSize = new UxuM(2000.0, 2000.0);
			}

			public SvgImport.SvgImage GetDocument()
			{
				return document;
			}

			public SvgImage(ImageAsset a)
			{
				VxDz.txDm.oWct5B();
				renderedImages = new bl0<UxuM, IImage>(5, null, false);
				hash = a.GetHash();
				// Load must run first because it supplies the XmlReader that PrepareForRendering
				// consumes below.
				document = SvgImport.SvgImage.Load(a.GetStream(), out XmlReader reader);
				Qxqy? bounds = GetDocument().ViewBox;
				UxuM originalSize;
				// With a view box the size is left Undefined; without one the document's own size
				// is passed to PrepareForRendering.
				if (bounds.HasValue)
				{
					originalSize = UxuM.Undefined;
				}
				else
				{
					originalSize = GetDocument().GetSize();
				}
				// If PrepareForRendering returns no stream, the asset's own stream is used, so SvgStream is never
				// null when the asset had one.
				Stream stream = SvgImport.SvgImage.PrepareForRendering(reader, originalSize, out HasWarnings);
				if (stream == null)
				{
					stream = a.GetStream();
				}
				SvgStream = stream;
			}

			/// <summary>
			/// The requested size is capped by maxRenderSize and then normalised into a cache key.
			/// An undefined document size always uses Zero as the key. A document with alignment
			/// uses its native size fitted top-left into the request and rounded to whole units, so
			/// nearby requests share one render.
			/// </summary>
			internal IImage GetImage(UxuM a, bool allowImageZoomToNative = false)
			{
				UxuM resizedSize = a.Min(maxRenderSize);
				if (!GetDocument().IsSizeDefined)
				{
					resizedSize = UxuM.Zero;
				}
				else if (GetDocument().HasAlignment)
				{
					UxuM nativeSize = GetDocument().GetSize();
					Qxqy fitted = nativeSize.FitTo(resizedSize, Position.TopLeft);
					resizedSize = fitted.Size.Round(0, MidpointRounding.AwayFromZero);
				}
				// The indexer yields null for a size that has not been rendered yet, which is
				// treated as a miss.
				IImage resizedImage = renderedImages[resizedSize];
				if (resizedImage != null)
				{
					return resizedImage;
				}
				// On a miss with zoom allowed, one of the existing renders, selected by pixel
				// area, is returned instead of rendering a new size.
				if (allowImageZoomToNative && renderedImages.Count > 0)
				{
					return zgc.qT4K<IImage, double>(renderedImages.cTRa(), cachedImage => cachedImage.Size.Area);
				}
				// The SVG is converted to a PNG stream and decoded, and the image is stored under
				// its key. The PNG stream is closed only after decoding.
				Stream pngStream = AppRuntime.AppHost.Services.PrepareStreamForImage(SvgStream, AxImageFormat.Svg, resizedSize, AxImageFormat.Png);
				resizedImage = AppRuntime.AppHost.DebugConsole.rCxk(pngStream, true, true);
				renderedImages[resizedSize] = resizedImage;
				pngStream.Close();
				return resizedImage;
			}

			public void ReleaseImages()
			{
				// Disposes each rendered image.
				foreach (IImage v in renderedImages.cTRa())
				{
					v.Dispose();
				}
			}
		}

		public static readonly ImageAsset Empty;

		public static readonly ImageAsset Placeholder;

		private Boolean isResized;

		// The five caches are created as build B's twin Yl3.ImageAsset creates them (unbounded, no
		// removal handler); nothing else assigned them.
		private static readonly bl0<String, IImage> smallImageCache = new bl0<String, IImage>();

		private static readonly bl0<String, IImage> mediumImageCache = new bl0<String, IImage>();

		private static readonly bl0<String, IImage> largeImageCache = new bl0<String, IImage>();

		private readonly Stream backingStream;

		private String extension;

		private Nullable<AxImageFormat> imageFormat;

		private readonly String hash;

		private readonly Int32 hashCode;

		private Double resolution;

		public readonly Boolean IsSilhouette;

		private Nullable<UxuM> cachedSize;

		private static readonly bl0<String, SvgImage> smallSvgCache = new bl0<String, SvgImage>();

		private static readonly bl0<String, SvgImage> largeSvgCache = new bl0<String, SvgImage>();

		public UxuM GetSize()
		{
			return Size;
		}

		/// <summary>
		/// Every key other than the single fixed one maps to Empty.
		/// </summary>
		public static ImageAsset FromKey(String a)
		{
			if (a == FxDB.bJku(405480))
			{
				return Placeholder;
			}
			return Empty;
		}

		private static void DisposeCachedImage(Object obj, glY<String, IImage> kvp)
		{
			kvp.Value.Dispose();
		}

		private static void ReleaseSvgImage(Object obj, glY<String, SvgImage> kvp)
		{
			kvp.Value.ReleaseImages();
		}

		/// <summary>
		/// Empties all five static caches, raster and SVG alike, then calls the host's
		/// DebugConsole.ICxs.
		/// </summary>
		public static void ClearCaches()
		{
			smallImageCache.Clear();
			mediumImageCache.Clear();
			largeImageCache.Clear();
			smallSvgCache.Clear();
			largeSvgCache.Clear();
			AppRuntime.AppHost.DebugConsole.ICxs();
		}

		/// <summary>
		/// Returns null for assets without a stream and for SVG or placeholder assets, which are
		/// drawn through GetImageForSize instead. A non-silhouette raster is decoded afresh on
		/// every call and never cached, so the caller owns the result.
		/// </summary>
		public IImage GetImage()
		{
			if (GetStream() == null)
			{
				return null;
			}
			if (IsSvgOrPlaceholder())
			{
				return null;
			}
			FxAY vectorImage = LoadVectorImage() as FxAY;
			if (vectorImage != null)
			{
				return vectorImage;
			}
			if (!IsSilhouette)
			{
				return AppRuntime.AppHost.DebugConsole.rCxk(GetStream(), false, true);
			}
			// A silhouette may already sit in any of the three caches, so all three are searched
			// by hash.
			IImage result = smallImageCache[GetHash()] ?? mediumImageCache[GetHash()] ?? largeImageCache[GetHash()];
			if (result == null)
			{
				try
				{
					result = AppRuntime.AppHost.DebugConsole.rCxk(GetStream(), false, true);
				}
				catch (Exception ex)
				{
					EV6.RTi4(ex);
					result = AppRuntime.AppHost.DebugConsole.iCx8(UxuM.One, LineHeightOptions.Browser, out jx7C graphics, false, true);
					graphics.Clear(NxAU.Lmoe());
					graphics.Dispose();
				}
				// Pixel count picks the cache. For example, 300x300 is 90000, at most 102400, so
				// the small cache. 1000x800 is 800000, so the medium cache. Anything above 2097152
				// goes to the large cache.
				Int32 pixelCount = result.Width * result.Height;
				if (pixelCount > 2097152)
				{
					largeImageCache[GetHash()] = result;
				}
				else if (pixelCount <= 102400)
				{
					smallImageCache[GetHash()] = result;
				}
				else
				{
					mediumImageCache[GetHash()] = result;
				}
			}
			// Only the silhouette path reaches these lazy assignments. Because ImageAsset is a
			// struct, they change only the instance this was called on.
			if (!imageFormat.HasValue)
			{
				imageFormat = result.GetFormat();
			}
			if (!cachedSize.HasValue)
			{
				cachedSize = result.Size;
			}
			return result;
		}

		/// <summary>
		/// Applies only to one fixed extension. Silhouettes of that kind always go into the small
		/// cache, whatever their size.
		/// </summary>
		private IImage LoadVectorImage()
		{
			if (GetExtension() != FxDB.bJku(2618))
			{
				return null;
			}
			if (!IsSilhouette)
			{
				return FxAY.Load(GetStream());
			}
			IImage cached = smallImageCache[GetHash()];
			if (cached != null)
			{
				return cached;
			}
			FxAY value = FxAY.Load(GetStream());
			smallImageCache[GetHash()] = value;
			return value;
		}

		/// <summary>
		/// Removes the silhouette's entry from the first cache, checked small to large, that holds
		/// its hash. SVG caches are untouched.
		/// </summary>
		public void RemoveFromCache()
		{
			if (!IsSilhouette)
			{
				return;
			}
			if (smallImageCache[GetHash()] != null)
			{
				smallImageCache.Remove(GetHash());
			}
			else if (mediumImageCache[GetHash()] != null)
			{
				mediumImageCache.Remove(GetHash());
			}
			else if (largeImageCache[GetHash()] != null)
			{
				largeImageCache.Remove(GetHash());
			}
		}

		public void SaveToFile(String str, AxImageFormat format)
		{
			using FileStream fileStream = new FileStream(str, FileMode.Create);
			WriteTo(fileStream, format, writeAlpha: true);
			fileStream.Flush();
			fileStream.Close();
		}

		public Stream ToStream(AxImageFormat format)
		{
			Stream stream = AppRuntime.AppHost.Services.WClT();
			WriteTo(stream, format, writeAlpha: false);
			return stream;
		}

		private void WriteTo(Stream stream, AxImageFormat format, Boolean writeAlpha)
		{
			if (GetStream() == null)
			{
				return;
			}
			// When the requested format matches the stored format, or SVG is requested, the stored
			// stream is passed on unconverted. The target is then rewound so ToStream's caller
			// reads from the start. Otherwise the image is decoded and saved in the new format,
			// and GetFormat itself may decode first.
			if (GetFormat() == format || format == AxImageFormat.Svg)
			{
				pVo.dT37(GetStream(), stream);
				stream.Seek(0L, SeekOrigin.Begin);
			}
			else
			{
				GetImage().Save(stream, format, writeAlpha);
			}
		}

		public readonly Stream GetStream()
		{
			return backingStream;
		}

		public String GetExtension()
		{
			return extension;
		}

		/// <summary>
		/// An empty value is kept as it is. A value already starting with the prefix string is
		/// kept. Any other value gets the prefix prepended, so setting the same extension twice
		/// never doubles it.
		/// </summary>
		public void SetExtension(String value)
		{
			extension = (global::MelsaVan.StringExtensions.IsEmpty(value) ? value : (value.StartsWith(FxDB.bJku(1512)) ? value : (FxDB.bJku(1512) + value)));
		}

		/// <summary>
		/// A MemoryBmp format and an empty extension both fall back to the same fixed extension.
		/// </summary>
		public String GetEffectiveExtension()
		{
			if (GetFormat() == AxImageFormat.MemoryBmp)
			{
				return FxDB.bJku(2594);
			}
			if (!global::MelsaVan.StringExtensions.IsEmpty(GetExtension()))
			{
				return GetExtension();
			}
			return FxDB.bJku(2594);
		}

		/// <summary>
		/// Filled on first use. When GetImage yields null, as for SVG, placeholder or stream-less
		/// assets, the format falls back to Bmp.
		/// </summary>
		public AxImageFormat GetFormat()
		{
			if (!imageFormat.HasValue)
			{
				imageFormat = GetImage()?.GetFormat() ?? AxImageFormat.Bmp;
			}
			return imageFormat.Value;
		}

		public AxImageFormat GetExportFormat()
		{
			AxImageFormat format = GetFormat();
			// Formats matching any of the three G2e.a2K checks are exported as PNG; every other
			// format is kept.
			if (G2e.a2K.Vvx1(format) || G2e.a2K.Unknown(format) || G2e.a2K.Uvxa(format))
			{
				return AxImageFormat.Png;
			}
			return format;
		}

		public readonly String GetHash()
		{
			return hash;
		}

		public readonly Double GetResolution()
		{
			return resolution;
		}

		public void SetResolution(Double value)
		{
			resolution = value;
		}

		/// <summary>
		/// An asset read from a stream as it is (not resized); a null hash is computed from the stream.
		/// </summary>
		public ImageAsset(Stream rawStream, String extension, String hash, Boolean isSilhouette)
			: this(rawStream, extension, hash, isSilhouette, false)
		{
		}

		private ImageAsset(Stream rawStream, String extension, String hash, Boolean isSilhouette, Boolean isResized)
		{
			VxDz.txDm.oWct5B();
			// Assigning default first gives every field a value before the individual assignments,
			// as a struct constructor requires.
			this = default(ImageAsset);
			IsSilhouette = isSilhouette;
			backingStream = rawStream;
			SetExtension(extension);
			// A null hash is computed from the stream. The hash code is derived once here, so
			// Equals and GetHashCode both follow the hash.
			this.hash = hash ?? ComputeHash(GetStream());
			hashCode = GetHash().GetHashCode();
			SetResolution(72.0);
			this.isResized = isResized;
		}

		/// <summary>
		/// Only Stretch yields a new asset, marked as resized. For a silhouette SVG the stream is
		/// rewritten to keep its aspect ratio and rehashed, so it gets its own SVG cache entry.
		/// </summary>
		public ImageAsset CreateForRepeat(ImageRepeat repeat, Boolean silhouette = false)
		{
			if (repeat != ImageRepeat.Stretch)
			{
				return this;
			}
			Stream stream = GetStream();
			String value = GetHash();
			if (silhouette && IsSvg())
			{
				stream = SvgImport.SvgImage.EnsureAspectRatio(GetStream());
				value = ComputeHash(stream);
			}
			return new ImageAsset(stream, GetExtension(), value, IsSilhouette, isResized: true);
		}

		public static String ComputeHash(Stream stream)
		{
			if (stream != null)
			{
				// MD5 yields 16 bytes, which Base64 encodes as 24 characters.
				MD5 mD = new MD5CryptoServiceProvider();
				byte[] inArray = mD.ComputeHash(pVo.oT3o(stream));
				return Convert.ToBase64String(inArray);
			}
			return "";
		}

		public Tuple<String, String> GetSvgWarning()
		{
			// A warning is returned only on Mac, for an SVG whose preparation reported warnings.
			if (AppRuntime.AppHost.IsMac && IsSvg() && GetSvgImage().HasWarnings)
			{
				return new Tuple<String, String>(VV2.DT1g(FxDB.bJku(405506)), VV2.DT1g(FxDB.bJku(405600)));
			}
			return null;
		}

		public UxuM Size
		{
			get
			{
				// SVG assets report the parsed document's size. Raster assets decode once and keep
				// the size in cachedSize.
				if (GetSvgDocument() != null)
				{
					return GetSvgDocument().GetSize();
				}
				if (!cachedSize.HasValue)
				{
					cachedSize = GetImage().Size;
				}
				return cachedSize.Value;
			}
		}

		public Double Width => Size.Width;

		public Double Height => Size.Height;

		public Boolean KeepsAspectRatio()
		{
			SvgImport.SvgImage document = GetSvgDocument();
			if (document != null)
			{
				return document.HasAlignment;
			}
			return false;
		}

		public Position GetAlignment()
		{
			SvgImport.SvgImage document = GetSvgDocument();
			if (document != null)
			{
				return document.Alignment;
			}
			return Position.TopLeft;
		}

		private SvgImport.SvgImage GetSvgDocument()
		{
			return GetSvgImage()?.GetDocument();
		}

		/// <summary>
		/// SVG assets count their source stream's length; rasters count their decoded data length.
		/// </summary>
		public Int64 GetMemorySize()
		{
			if (IsSvg())
			{
				return GetStream().Length;
			}
			return GetImage().GetDataLength();
		}

		public Int64 Length => GetStream().Length;

		/// <summary>
		/// IsEmpty, IsMissing and HasStream all test only whether a stream is present.
		/// </summary>
		public Boolean IsEmpty()
		{
			return GetStream() == null;
		}

		public Boolean IsMissing()
		{
			return GetStream() == null;
		}

		public Boolean HasStream()
		{
			return GetStream() != null;
		}

		public Boolean IsSvgOrPlaceholder()
		{
			if (!IsPlaceholder())
			{
				return HVG.yTxF(GetExtension());
			}
			return true;
		}

		/// <summary>
		/// Compares by hash, like every equality in this type.
		/// </summary>
		public Boolean IsPlaceholder()
		{
			return this == Placeholder;
		}

		public Boolean HasRecognizedExtension()
		{
			return HVG.rTx8(GetExtension());
		}

		public Boolean IsSvg()
		{
			return HVG.yTxF(GetExtension());
		}

		/// <summary>
		/// Two assets with the same bytes and no given hash compute the same hash and compare
		/// equal, whatever their streams or extensions.
		/// </summary>
		public static Boolean operator ==(ImageAsset a, ImageAsset b)
		{
			return a.HasSameHash(b);
		}

		public static Boolean operator !=(ImageAsset a, ImageAsset b)
		{
			return !(a == b);
		}

		public Boolean HasSameHash(ImageAsset a)
		{
			return GetHash() == a.GetHash();
		}

		public override Boolean Equals(Object obj)
		{
			if (obj is ImageAsset other)
			{
				return HasSameHash(other);
			}
			return false;
		}

		public override Int32 GetHashCode()
		{
			return hashCode;
		}

		public IImage GetNativeImage()
		{
			SvgImage svgImage = GetSvgImage();
			if (svgImage != null)
			{
				return svgImage.GetImage(svgImage.GetDocument().GetSize());
			}
			return GetImage();
		}

		/// <summary>
		/// Only SVG assets use the requested size; rasters return the decoded image as it is.
		/// </summary>
		public IImage GetImageForSize(UxuM a, Boolean allowImageZoomToNative = false)
		{
			SvgImage svgImage = GetSvgImage();
			if (svgImage != null)
			{
				return svgImage.GetImage(a, allowImageZoomToNative);
			}
			return GetImage();
		}

		public void Draw(jx7C a, Qxqy b, Double c = 1.0, Boolean d = false)
		{
			if (!HasStream())
			{
				return;
			}
			IImage image = GetImageForSize(b.Size, d);
			// For an SVG with alignment, the target rectangle is replaced by the asset's size
			// fitted into it by GetAlignment, then shifted to the target's location.
			if (KeepsAspectRatio())
			{
				UxuM size = Size;
				b = size.FitTo(b.Size, GetAlignment()) + b.Location;
			}
			// When c is exactly 1.0 the two-argument overload of yCxI is used; otherwise c is
			// passed on as well.
			if (c == 1.0)
			{
				a.yCxI(image, b);
			}
			else
			{
				a.yCxI(image, b, c);
			}
		}

		private SvgImage GetSvgImage()
		{
			if (!IsSvg())
			{
				return null;
			}
			// An SvgImage is built once per hash. For example, a 15000-byte stream goes to the
			// small cache and a 25000-byte one to the large cache; exactly 20000 stays small.
			SvgImage svgImage = smallSvgCache[GetHash()] ?? largeSvgCache[GetHash()];
			if (svgImage == null)
			{
				svgImage = new SvgImage(this);
				if (GetStream().Length > 20000L)
				{
					largeSvgCache[GetHash()] = svgImage;
				}
				else
				{
					smallSvgCache[GetHash()] = svgImage;
				}
			}
			// The document is shared through the caches with every asset of the same hash, so
			// setting Alignment to None here is seen by all of them.
			if (isResized)
			{
				svgImage.GetDocument().Alignment = Position.None;
			}
			return svgImage;
		}

		public Stream GetSvgStream()
		{
			return GetSvgImage()?.SvgStream;
		}

		/// <summary>
		/// Decodes a raster image whose size is not known yet, so that its lazily filled format and
		/// size are at hand before the caller asks for properties that depend on the pixels. The
		/// reason names the caller; SVG, placeholder and stream-less assets have nothing to load.
		/// </summary>
		public void EnsureLoaded(String reason)
		{
			if (cachedSize.HasValue || !HasStream() || IsSvgOrPlaceholder())
			{
				return;
			}
			IImage image = GetImage();
			// Only silhouettes are kept in the shared caches; a decoded copy of any other image is
			// released once its format and size are stored.
			if (image != null && !IsSilhouette)
			{
				image.Dispose();
			}
		}

		/// <summary>
		/// True when the decoded raster carries an alpha channel: 32 or 64 bits per pixel in a
		/// format that can hold one. JPEG, BMP and the metafile formats never do; SVG and
		/// placeholder assets have no raster and answer false.
		/// </summary>
		public Boolean HasRealAlpha()
		{
			if (!HasStream() || IsSvgOrPlaceholder())
			{
				return false;
			}
			AxImageFormat format = GetFormat();
			if (format == AxImageFormat.Jpg || format == AxImageFormat.Bmp || format == AxImageFormat.MemoryBmp || format == AxImageFormat.Emf || format == AxImageFormat.Wmf)
			{
				return false;
			}
			IImage image = GetImage();
			if (image == null)
			{
				return false;
			}
			try
			{
				Int32 bitsPerPixel = image.GetBitsPerPixel();
				return bitsPerPixel == 32 || bitsPerPixel == 64;
			}
			finally
			{
				// Silhouette images are the cached instances returned by GetImage, so they are
				// left alive.
				if (!IsSilhouette)
				{
					image.Dispose();
				}
			}
		}
	}
}
