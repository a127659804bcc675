/*
 * Wraps an encoded image stream with its content type and a content hash, and serves decoded or
 * rendered images from static LRU caches keyed by that hash. Raster images are decoded once and
 * filed into a small, medium or large cache by pixel count. Vector content is parsed into a nested
 * VectorCache, which keeps a few rasterized renders keyed by size. Equality and the hash code
 * depend only on the hash, so sources built from identical bytes share cache entries. Format and
 * size are filled in lazily into the struct's own fields, so they stay only on the variable the
 * method was called on, not on copies.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Quaratia.Platform;
using AIVB;
using B12G;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using Logging;
using EAkj;
using eVaz;
using EVXj;
using Caching;
using KABK;
using lIcW;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using pV4t;
using pA5n = global::Geometry.Rect;
using QMyS;
using SAQD;
using xAkU;

namespace SOWk
{
    public struct CacheableImageSource
    {
        public static readonly CacheableImageSource Empty;
        public static readonly CacheableImageSource Missing;
        private bool stretched;
        /// <summary>
        /// The three raster caches are split by decoded pixel count (see GetImage), and each is
        /// looked up with GetHash() as key.
        /// </summary>
        private static readonly LruCache<string, xAkT> smallImages;
        private static readonly LruCache<string, xAkT> mediumImages;
        private static readonly LruCache<string, xAkT> largeImages;
        private readonly Stream sourceStream;
        private string contentType;
        private AxImageFormat? format;
        private readonly string hash;
        /// <summary>
        /// Derived once from the hash string at construction and returned unchanged by GetHashCode,
        /// so it stays consistent with Equals.
        /// </summary>
        private readonly int hashcode;
        private double dpi;
        /// <summary>
        /// When false, GetImage and LoadCustomImage decode a fresh image on every call and bypass
        /// all raster caches, and ClearCache does nothing.
        /// </summary>
        public readonly bool Transpilable;
        /// <summary>
        /// Set by the sized constructor or on first decode; Size reads it only for non-vector
        /// content.
        /// </summary>
        private Size2D? cachedSize;
        private static readonly LruCache<string, VectorCache> smallVectorCaches;
        private static readonly LruCache<string, VectorCache> largeVectorCaches;

        /// <summary>
        /// The file is never read: a name equal to one specific string gives Missing and any other
        /// name gives Empty.
        /// </summary>
        public static CacheableImageSource FromPath(string fileName)
        {
            return fileName == ELQe.ULf1(416506) ? Missing : Empty;
        }

        /// <summary>
        /// Disposes the decoded image of a removed cache entry so its native resources are
        /// released.
        /// </summary>
        private static void OnImageRemoved(object sender, KV4G<string, xAkT> entry)
        {
            entry.Value.Dispose();
        }

        /// <summary>
        /// Disposes every rendered image held by a removed vector cache.
        /// </summary>
        private static void OnVectorCacheRemoved(object sender, KV4G<string, VectorCache> entry)
        {
            entry.Value.DisposeImages();
        }

        /// <summary>
        /// Empties all five static caches, then asks the platform layer to clear its own state as
        /// well.
        /// </summary>
        public static void ClearAllCaches()
        {
            smallImages.Clear();
            mediumImages.Clear();
            largeImages.Clear();
            smallVectorCaches.Clear();
            largeVectorCaches.Clear();
            C123.D1px().AFN3();
        }

        public xAkT GetImage()
        {
            // Empty sources have no stream, so there is nothing to decode.
            if (SourceStream == null)
            {
                return null;
            }

            // Missing and vector sources decode to null here; vector content is rasterized through
            // VectorCache instead (GetRenderedImage, GetImageForSize).
            if (IsMissingOrVector())
            {
                return null;
            }

            // Content of the single special content type handled by LoadCustomImage is returned
            // before the ordinary raster path.
            var customImage = LoadCustomImage() as sAQ7;
            if (customImage != null)
            {
                return customImage;
            }

            if (!Transpilable)
            {
                return C123.D1px().zFNC(SourceStream, false, true);
            }

            // All three caches are searched because which one holds the image depends on its pixel
            // count, which is unknown until decoded.
            var image = smallImages[GetHash()] ?? mediumImages[GetHash()] ?? largeImages[GetHash()];
            if (image == null)
            {
                try
                {
                    image = C123.D1px().zFNC(SourceStream, false, true);
                }
                catch (Exception ex)
                {
                    // A decode failure is logged, then a 1×1 image cleared to a fixed colour is
                    // built, so callers get a non-null image and it is cached under this hash like
                    // a real one.
                    global::Logging.Logger.cVzH(ex);
                    PAk1 graphics;
                    image = C123.D1px().QFND(Size2D.One, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out graphics, false, true);
                    graphics.Clear(fABu.QAY8());
                    graphics.Dispose();
                }

                // Example: 1920×1080 = 2,073,600 pixels is not above 2,097,152, so it goes to
                // mediumImages; 200×200 = 40,000 is not above 102,400, so it goes to smallImages.
                var pixelCount = image.Width * image.Height;
                if (pixelCount > 2097152)
                {
                    largeImages[GetHash()] = image;
                }
                else if (pixelCount > 102400)
                {
                    mediumImages[GetHash()] = image;
                }
                else
                {
                    smallImages[GetHash()] = image;
                }
            }

            // Format and size supplied by the sized constructor are kept; only unknown values are
            // taken from the decoded image.
            if (!format.HasValue)
            {
                format = image.RFNy();
            }

            if (!cachedSize.HasValue)
            {
                cachedSize = image.Size;
            }

            return image;
        }

        public void ClearCache()
        {
            if (!Transpilable)
            {
                return;
            }

            // The caches are checked in the order small, medium, large, and only the first one
            // holding the hash has it removed.
            if (smallImages[GetHash()] != null)
            {
                smallImages.Remove(GetHash());
            }
            else if (mediumImages[GetHash()] != null)
            {
                mediumImages.Remove(GetHash());
            }
            else if (largeImages[GetHash()] != null)
            {
                largeImages.Remove(GetHash());
            }
        }

        /// <summary>
        /// Images of one particular content type are always stored in smallImages, whatever their
        /// size, and share its key space with raster images.
        /// </summary>
        private xAkT LoadCustomImage()
        {
            if (!(GetContentType() == ELQe.ULf1(2618)))
            {
                return null;
            }

            if (!Transpilable)
            {
                return sAQ7.Load(SourceStream);
            }

            var cached = smallImages[GetHash()];
            if (cached == null)
            {
                cached = sAQ7.Load(SourceStream);
                smallImages[GetHash()] = cached;
            }
            return cached;
        }

        public Stream ConvertToFormat(AxImageFormat format)
        {
            // The target stream comes from the platform layer and is passed with close set to
            // false, so the caller can still read it.
            var outStream = C123.O127().fLpT();
            ConvertToFormat(outStream, format, false);
            return outStream;
        }

        public void ConvertToFormat(string outPath, AxImageFormat format)
        {
            // FileMode.Create overwrites an existing file, and close is passed as true because the
            // file stream is closed here anyway.
            using (var outStream = new FileStream(outPath, FileMode.Create))
            {
                ConvertToFormat(outStream, format, true);
                outStream.Flush();
                outStream.Close();
            }
        }

        private void ConvertToFormat(Stream stream, AxImageFormat format, bool close)
        {
            if (SourceStream == null)
            {
                return;
            }

            // When the source already has the target format, or SVG is requested, the bytes are
            // copied unchanged with no re-encode, then the target is rewound so it can be read
            // from the start.
            if (GetRawFormat() == format || format == AxImageFormat.Svg)
            {
                StreamExtensions.CopyAllTo(SourceStream, stream);
                stream.Seek(0, SeekOrigin.Begin);
            }
            else
            {
                // Every other target decodes the image and re-encodes it into the stream.
                GetImage().IFNL(stream, format, close);
            }
        }

        public Stream SourceStream => sourceStream;

        /// <summary>
        /// The stream the image was made from (null for Empty); callers rewind and read it.
        /// </summary>
        public Stream SOXM()
        {
            return sourceStream;
        }

        public string GetContentType()
        {
            return contentType;
        }

        public void SetContentType(string value)
        {
            // A fixed prefix is added unless the value already starts with it, so repeated calls
            // never prefix twice; null or whitespace values are stored as given.
            contentType = !string.IsNullOrWhiteSpace(value) &&
                   (!value.StartsWith(ELQe.ULf1(1512)))
                ? ELQe.ULf1(1512) + value
                : value;
        }

        /// <summary>
        /// A MemoryBmp format or an empty content type falls back to one fixed MIME string;
        /// otherwise the stored content type is used.
        /// </summary>
        public string MimeType =>
            GetRawFormat() == AxImageFormat.MemoryBmp || StringExtensions.IsNullOrEmpty(GetContentType())
                ? ELQe.ULf1(2594)
                : GetContentType();

        public AxImageFormat GetRawFormat()
        {
            if (!format.HasValue)
            {
                var img = GetImage();
                // Without a decodable image, Unknown is assumed so callers always get a value.
                format = img == null ? AxImageFormat.Unknown : img.RFNy();
            }

            return format.Value;
        }

        public AxImageFormat GetFormat()
        {
            var rawFormat = GetRawFormat();
            // Raw formats matched by any of the three enum checks, Unknown among them, are
            // reported as Png; all others are returned as they are.
            return l1RN.t1Rp(rawFormat) || l1RN.Unknown(rawFormat) || l1RN.V1RP(rawFormat)
                ? AxImageFormat.Png
                : rawFormat;
        }

        public string GetHash()
        {
            return hash;
        }

        public double GetDpi()
        {
            return dpi;
        }

        public void SetDpi(double value)
        {
            dpi = value;
        }

        /// <summary>
        /// A source read from a stream as it is (not stretched); a null hash is computed from the stream.
        /// </summary>
        public CacheableImageSource(Stream stream, string contentType, string hash, bool transpilable)
            : this(stream, contentType, hash, transpilable, false)
        {
        }

        /// <summary>
        /// As above, with the image format and size already known from the encoded image, so they
        /// need not be read from the stream on first use.
        /// </summary>
        public CacheableImageSource(Stream stream, string contentType, AxImageFormat format, Size2D size, string hash, bool transpilable)
            : this(stream, contentType, hash, transpilable, false)
        {
            this.format = format;
            this.cachedSize = size;
        }

        private CacheableImageSource(Stream stream, string contentType, string hash, bool transpilable, bool stretched)
        {
            // Assigning default first sets every field of the struct before the individual
            // assignments below.
            this = default(CacheableImageSource);
            this.Transpilable = transpilable;
            this.sourceStream = stream;
            SetContentType(contentType);
            // A missing hash is computed by reading the whole stream; the content type is set
            // first, and hashcode is derived after this line from the final hash.
            this.hash = hash ?? ComputeHash(SourceStream);
            hashcode = GetHash().GetHashCode();
            SetDpi(72d);
            this.stretched = stretched;
        }

        /// <summary>
        /// Only Stretch changes anything. The copy is marked stretched, which makes GetVectorCache
        /// set the document's alignment to Position.None. With normalizeVector on vector content,
        /// the transformed stream is rehashed so it gets its own cache entries.
        /// </summary>
        public CacheableImageSource BestEffortResample(ImageRepeat repeatType, bool normalizeVector = false)
        {
            if (repeatType != ImageRepeat.Stretch)
            {
                return this;
            }

            Stream outStream = SourceStream;
            string outHash = GetHash();
            if (normalizeVector && IsVector())
            {
                outStream = hMyZ.rMyl(SourceStream);
                outHash = ComputeHash(outStream);
            }

            return new CacheableImageSource(outStream, GetContentType(), outHash, Transpilable, true);
        }

        public static string ComputeHash(Stream stream)
        {
            if (stream != null)
            {
                // MD5 over all stream bytes gives a 16-byte digest, which Base64 turns into a
                // 24-character key; a null stream yields an empty string.
                var hashAlgorithm = new MD5CryptoServiceProvider();
                var bytehash = hashAlgorithm.ComputeHash(StreamExtensions.ToByteArray(stream));

                var hash = Convert.ToBase64String(bytehash);
                return hash;
            }
            return "";
        }

        public Tuple<string, string> GetConversionWarning()
        {
            // A warning pair is returned only when the platform flag is set, the content is vector
            // and parsing reported a warning; both strings go through the localization call.
            if (C123.j1p9() && IsVector() && GetVectorCache().HasWarning)
            {
                return new Tuple<string, string>(sIVi.UIVh(ELQe.ULf1(416532)), sIVi.UIVh(ELQe.ULf1(416626)));
            }
            return null;
        }

        public Size2D GetSize()
        {
            return Size;
        }

        public Size2D Size
        {
            get
            {
                // Vector sizes always come from the parsed document, so cachedSize is used for
                // raster content only.
                if (GetVectorDocument() != null)
                {
                    return GetVectorDocument().cMyu();
                }

                if (!cachedSize.HasValue)
                {
                    cachedSize = GetImage().Size;
                }

                return cachedSize.Value;
            }
        }

        public double Width => Size.Width;

        public double Height => Size.Height;

        public bool PreservesAspectRatio()
        {
            var document = GetVectorDocument();
            // Non-vector sources have no document, so they never preserve aspect ratio and always
            // align top-left.
            return document != null && document.AMyz();
        }

        public Position GetAlignment()
        {
            var document = GetVectorDocument();
            return document != null ? document.AM1c() : Position.TopLeft;
        }

        private hMyZ GetVectorDocument()
        {
            var cache = GetVectorCache();
            return cache != null ? cache.GetDocument() : null;
        }

        public long GetByteSize()
        {
            // Raster sources report the decoded image's byte size, while vector sources report the
            // length of the encoded stream.
            if (!IsVector())
            {
                return GetImage().bFNM();
            }
            return SourceStream.Length;
        }

        public long Length => SourceStream.Length;

        public bool IsEmpty() => SourceStream == null;

        public bool HasNoStream() => SourceStream == null;

        public bool HasValue() => SourceStream != null;

        public bool IsMissingOrVector()
        {
            return IsMissing() || FileHelpers.FileUtils.MatchesRegex8(GetContentType());
        }

        public bool IsMissing()
        {
            // Compared through ==, that is by hash only.
            return this == Missing;
        }

        public bool IsSpecialType()
        {
            return FileHelpers.FileUtils.MatchesRegex9(GetContentType());
        }

        public bool IsVector()
        {
            return FileHelpers.FileUtils.MatchesRegex8(GetContentType());
        }

        public static bool operator ==(CacheableImageSource left, CacheableImageSource right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CacheableImageSource left, CacheableImageSource right)
        {
            return !(left == right);
        }

        public bool Equals(CacheableImageSource other)
        {
            // Content type, dpi and the stretched flag are ignored, so a stretched copy without
            // normalization equals its original.
            return GetHash() == other.GetHash();
        }

        public override bool Equals(object obj)
        {
            return obj is CacheableImageSource && Equals((CacheableImageSource) obj);
        }

        public override int GetHashCode()
        {
            return hashcode;
        }

        public xAkT GetRenderedImage()
        {
            var cache = GetVectorCache();
            if (cache != null)
            {
                return cache.GetImage(cache.GetDocument().cMyu(), false);
            }
            return GetImage();
        }

        /// <summary>
        /// The requested size only matters for vector content; raster sources always return the
        /// full decoded image.
        /// </summary>
        public xAkT GetImageForSize(Size2D size, bool reuseAny = false)
        {
            var cache = GetVectorCache();
            if (cache != null)
            {
                return cache.GetImage(size, reuseAny);
            }
            return GetImage();
        }

        public void Draw(PAk1 graphics, pA5n bounds, double opacity = 1d, bool reuseAny = false)
        {
            if (!HasValue())
            {
                return;
            }

            var image = GetImageForSize(bounds.Size, reuseAny);
            if (PreservesAspectRatio())
            {
                var imageSize = Size;
                // The target bounds are replaced by the image size fitted into them with the
                // document's alignment, then moved back to the original location.
                bounds = imageSize.SourceAspectMovement(bounds.Size, GetAlignment()) + bounds.Location;
            }

            // At full opacity the drawing overload without an opacity argument is used.
            if (opacity != 1d)
            {
                graphics.bFg8(image, bounds, opacity);
            }
            else
            {
                graphics.bFg8(image, bounds);
            }
        }

        private VectorCache GetVectorCache()
        {
            if (!IsVector())
            {
                return null;
            }

            // The cache is keyed by content hash, so all sources with the same bytes share one
            // parsed document and its renders.
            var cache = smallVectorCaches[GetHash()] ?? largeVectorCaches[GetHash()];
            if (cache == null)
            {
                cache = new VectorCache(this);
                // Encoded streams of at most 20,000 bytes go to smallVectorCaches; for example a
                // 15,000-byte file is small and a 25,000-byte file is large.
                if (SourceStream.Length <= 20000)
                {
                    smallVectorCaches[GetHash()] = cache;
                }
                else
                {
                    largeVectorCaches[GetHash()] = cache;
                }
            }

            if (stretched)
            {
                cache.GetDocument().jM1V(Position.None);
            }

            return cache;
        }

        public Stream GetVectorStream()
        {
            var cache = GetVectorCache();
            if (cache == null)
            {
                return null;
            }

            // The stream produced when the document was parsed, or the original source stream when
            // parsing produced none.
            return cache.renderStream;
        }

        /// <summary>
        /// Holds one parsed vector document and up to five rasterized renders of it, keyed by
        /// render size.
        /// </summary>
        public class VectorCache
        {
            internal readonly Stream renderStream;
            public bool HasWarning;
            private readonly string hash;
            private readonly hMyZ document;
            private readonly LruCache<Size2D, xAkT> renderedImages;
            // if this size is smaller than the size of the endpoint you are
            // using this in, this might start to look pixelated
            private static readonly Size2D MaxRenderSize = new Size2D(2000d, 2000d);

            public VectorCache(CacheableImageSource source)
            {
                // Capacity 5: renders at more than five different sizes push the least recently
                // used one out.
                renderedImages = new LruCache<Size2D, xAkT>(5, null, true);
                hash = source.GetHash();
                XmlReader reader;
                document = hMyZ.UMya(source.SourceStream, out reader);
                var viewBox = GetDocument().SMyJ();
                // With a viewBox no explicit size is passed on and Size2D.Unset is used; without
                // one the document's own size is used.
                var size = viewBox.HasValue ? Size2D.Unset : GetDocument().cMyu();
                // HasWarning is set by this parse step; a null result falls back to the original
                // source stream.
                var stream = hMyZ.vMyK(reader, size, out HasWarning) ?? source.SourceStream;

                renderStream = stream;
            }

            private string Hash => hash;

            public hMyZ GetDocument()
            {
                return document;
            }

            internal xAkT GetImage(Size2D size, bool reuseAny = false)
            {
                // The requested size is first limited by MaxRenderSize.
                var renderSize = size.Min(MaxRenderSize);
                // Documents failing this check are always rendered under the single key
                // Size2D.Zero, whatever size is asked for.
                if (!GetDocument().qM1r())
                {
                    renderSize = Size2D.Zero;
                }
                else if (GetDocument().AMyz())
                {
                    var documentSize = GetDocument().cMyu();
                    // For aspect-preserving documents the document size is fitted into the limited
                    // size at top-left, then rounded to whole units away from zero, so nearby
                    // requests share one cache key.
                    var fitted = documentSize.SourceAspectMovement(renderSize, Position.TopLeft);
                    documentSize = fitted.Size;
                    renderSize = documentSize.Round(0, MidpointRounding.AwayFromZero);
                }

                var cachedImage = renderedImages[renderSize];
                if (cachedImage != null)
                {
                    return cachedImage;
                }

                // With reuseAny, the rendered image with the largest area is returned, so no
                // new render happens.
                if (reuseAny && renderedImages.Count > 0)
                {
                    return mVap.mVRV<xAkT, double>(renderedImages.Values, image => image.Size.Area);
                }

                // Renders the stored stream from SVG to PNG at the chosen size, decodes it, caches
                // it under that size, then closes the PNG stream.
                var pngStream = C123.O127().eL2h(renderStream, AxImageFormat.Svg, renderSize, AxImageFormat.Png);
                cachedImage = C123.D1px().zFNC(pngStream, true, true);
                renderedImages[renderSize] = cachedImage;
                pngStream.Close();
                return cachedImage;
            }

            /// <summary>
            /// Disposes each cached render but leaves the entries in the LRU cache.
            /// </summary>
            public void DisposeImages()
            {
                foreach (var cachedImage in renderedImages.Values)
                {
                    cachedImage.Dispose();
                }
            }
        }
    }
}
