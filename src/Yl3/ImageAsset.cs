/*
 * Wraps an image held in a stream and gives it a key, which is either supplied or the MD5 hash of
 * the content, and all equality and caching go by that key. Raster images are decoded on demand
 * into static LRU caches, split into three tiers by pixel count. Vector assets are wrapped in a
 * VectorImage, held in two tiers split by stream length, and each VectorImage keeps its own LRU of
 * bitmap renders per size. The image format and size are cached lazily in fields of the struct, so
 * they stay only in the copy that called the method that filled them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace Yl3
{
    using AxImageFormat = Quaratia.Platform.AxImageFormat;
    using FrbA = lrbk.FrbA;
    using ImageRepeat = Quaratia.Platform.ImageRepeat;
    using IO = System.IO;
    using Jrb4 = BrbP.Jrb4;
    using O78 = B7o.O78;
    using Position = Quaratia.Platform.Position;
    using xraI = fraD.xraI;

    public struct ImageAsset
    {
        public static readonly ImageAsset Default;
        public static readonly ImageAsset Missing;

        /// <summary>
        /// Keys are GetKey() values; an image sits in at most one of the three raster tiers, chosen
        /// by pixel count in GetImage.
        /// </summary>
        private static readonly Caching.Lru.LruCache<string, Jrb4> smallImages = new Caching.Lru.LruCache<string, Jrb4>();
        private static readonly Caching.Lru.LruCache<string, Jrb4> mediumImages = new Caching.Lru.LruCache<string, Jrb4>();
        private static readonly Caching.Lru.LruCache<string, Jrb4> largeImages = new Caching.Lru.LruCache<string, Jrb4>();
        /// <summary>
        /// Vector tiers are split by source stream length in bytes, not by rendered size; see
        /// GetVector.
        /// </summary>
        private static readonly Caching.Lru.LruCache<string, VectorImage> smallVectors = new Caching.Lru.LruCache<string, VectorImage>();
        private static readonly Caching.Lru.LruCache<string, VectorImage> largeVectors = new Caching.Lru.LruCache<string, VectorImage>();

        private readonly IO::Stream source;
        private string extension;
        private bool clearPosition;
        private AxImageFormat? format;
        //cache
        private readonly string key;
        private readonly int hashCode;

        private double scale;

        public readonly bool UseCache;

        private xrnm.wrnp? size;

        public static ImageAsset FromName(string name)
        {
            if (name == xraI.qESJ(405402))
            {
                return Missing;
            }
            return Default;
        }

        /// <summary>
        /// Disposes the bitmap of a raster cache entry when it is evicted.
        /// </summary>
        private static void OnImageRemoved(object sender, Caching.Events.EvictedEventArgs<string, Jrb4> e)
        {
            e.Value.Dispose();
        }
        /// <summary>
        /// An evicted vector entry releases only its rendered bitmaps; the parsed SVG and
        /// RenderSource are not disposed here.
        /// </summary>
        private static void OnVectorRemoved(object sender, Caching.Events.EvictedEventArgs<string, VectorImage> e)
        {
            e.Value.DisposeRenders();
        }
        /// <summary>
        /// Clear static image cache, the image will be reloaded when they are accessed again.
        /// </summary>
        public static void ClearCache()
        {
            // Only the static caches are emptied; format and size already stored in existing
            // ImageAsset values are kept.
            smallImages.Clear();
            mediumImages.Clear();
            largeImages.Clear();
            smallVectors.Clear();
            largeVectors.Clear();
            O78.oqyr().AFQU();
        }

        public Jrb4 GetImage()
        {
            // Vector and Missing assets yield null here; vectors get their bitmaps through
            // GetImageForSize or GetNaturalImage instead.
            if (GetSource() == null || IsVectorOrMissing())
            {
                return null;
            }
            // The special format is tried first; if the entry cached under this key is not an
            // orK9.drKR, the cast gives null and the normal tier lookup follows.
            orK9.drKR special = LoadSpecialFormat() as orK9.drKR;
            if (special != null)
            {
                return special;
            }
            if (!UseCache)
            {
                // Without caching, every call decodes the stream again and hands out a new image.
                return O78.oqyr().FFW1(GetSource(), false, true);
            }
            Jrb4 image = smallImages[GetKey()] ?? mediumImages[GetKey()] ?? largeImages[GetKey()];
            if (image == null)
            {
                try
                {
                    image = O78.oqyr().FFW1(GetSource(), false, true);
                }
                catch (Exception exception)
                {
                    Rf4.Logger.LogException(exception);
                    // A failed decode is logged and replaced by a cleared image of the fixed size
                    // xrnm.wrnp.qcIZ, and that placeholder is cached like a real image.
                    image = O78.oqyr().dFWL(xrnm.wrnp.qcIZ, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out FrbA graphics, false, true);
                    graphics.Clear(XrKJ.WrKo.znLg());
                    graphics.Dispose();
                }
                // Tier choice by pixel count: 1920x1080 = 2,073,600 is not above 2,097,152, so it
                // goes to the medium tier; 2048x1080 = 2,211,840 goes to the large tier; 320x320 =
                // 102,400 is not above 102,400, so it goes to the small tier.
                int pixelCount = image.Width * image.Height;
                if (pixelCount > 2097152L)
                {
                    largeImages[GetKey()] = image;
                }
                else if (pixelCount > 102400L)
                {
                    mediumImages[GetKey()] = image;
                }
                else
                {
                    smallImages[GetKey()] = image;
                }
            }
            // Format and size are filled from the decoded image only when a constructor did not
            // set them already.
            if (!format.HasValue)
            {
                format = image.AFQ3();
            }
            if (!size.HasValue)
            {
                size = image.Size;
            }
            return image;
        }

        public void RemoveFromCache()
        {
            if (!UseCache)
            {
                return;
            }
            // Only the first tier holding the key is cleared, which is enough because GetImage
            // stores a key in just one tier; vector caches are not touched.
            if (smallImages[GetKey()] != null)
            {
                smallImages.Remove(GetKey());
            }
            else if (mediumImages[GetKey()] != null)
            {
                mediumImages.Remove(GetKey());
            }
            else if (largeImages[GetKey()] != null)
            {
                largeImages.Remove(GetKey());
            }
        }

        private Jrb4 LoadSpecialFormat()
        {
            // Applies only to one fixed extension string; other extensions return null so GetImage
            // goes on to the normal decode.
            if (!(GetExtension() == xraI.qESJ(2618)))
            {
                return null;
            }
            if (!UseCache)
            {
                return orK9.drKR.Load(GetSource());
            }
            Jrb4 cached = smallImages[GetKey()];
            if (cached != null)
            {
                return cached;
            }
            orK9.drKR loaded = orK9.drKR.Load(GetSource());
            // Special-format images always go to the small tier, whatever their pixel count.
            smallImages[GetKey()] = loaded;
            return loaded;
        }

        public void Save(string path, AxImageFormat targetFormat)
        {
            // FileMode.Create overwrites any existing file at the path.
            var file = new IO.FileStream(path, IO.FileMode.Create);
            WriteTo(file, targetFormat, true);
            file.Flush();
            file.Close();
        }
        /// <summary>
        /// return the stream of the image. targetFormat indicates the expected image format, if the image is not in the specified image format, it will be converted to the specified AxImageFormat format.
        /// </summary>
        public IO::Stream ToStream(AxImageFormat targetFormat)
        {
            // The stream comes from O78.jq5V().uF7r(); on the copy path WriteTo rewinds it so a
            // caller can read from position 0.
            IO::Stream stream = O78.jq5V().uF7r();
            WriteTo(stream, targetFormat, false);
            return stream;
        }
        private void WriteTo(IO::Stream target, AxImageFormat targetFormat, bool toFile)
        {
            // With no source the target is left untouched, so ToStream returns an empty stream.
            if (GetSource() == null)
            {
                return;
            }
            // Re-encoding happens only when the formats differ and the target is not Svg; an Svg
            // target always gets the raw source bytes copied, whatever the source format.
            if (GetFormat() != targetFormat && targetFormat != AxImageFormat.Svg)
            {
                GetImage().XFQI(target, targetFormat, toFile);
                return;
            }
            HfI.sf9.a2yk(GetSource(), target);
            // Rewinds only on the copy path; after re-encoding, the stream position is left
            // wherever XFQI leaves it.
            target.Seek(0, IO.SeekOrigin.Begin);
        }
        public readonly IO::Stream GetSource()
        {
            return this.source;
        }
        /// <summary>
        /// The extension of file.
        /// </summary>
        public string GetExtension()
        {
            return this.extension;
        }
        public void SetExtension(string value)
        {
            string result;
            // Values accepted by hUM.aUs.D2qK are stored unchanged; any other value gets a fixed
            // prefix unless it already starts with it, so "x" and the prefixed "x" store the same
            // extension.
            if (hUM.aUs.D2qK(value))
            {
                result = value;
            }
            else if (!value.StartsWith(xraI.qESJ(1512)))
            {
                result = xraI.qESJ(1512) + value;
            }
            else
            {
                result = value;
            }
            this.extension = result;
        }
        public string GetSaveExtension()
        {
            // MemoryBmp images, and extensions accepted by hUM.aUs.D2qK, get one fixed fallback
            // extension instead.
            if (GetFormat() == AxImageFormat.MemoryBmp || hUM.aUs.D2qK(GetExtension()))
            {
                return xraI.qESJ(2594);
            }
            return GetExtension();
        }
        public AxImageFormat GetFormat()
        {
            // Decodes the image on first use; vector, missing or sourceless assets give Unknown,
            // since GetImage returns null for them.
            if (!format.HasValue)
            {
                Jrb4 image = GetImage();
                format = image != null ? image.AFQ3() : AxImageFormat.Unknown;
            }
            return format.Value;
        }
        public AxImageFormat GetOutputFormat()
        {
            AxImageFormat current = GetFormat();
            // Any format that matches one of the three l50.i5Q checks is written as Png; every
            // other format is kept.
            if (l50.i5Q.BqR2(current) || l50.i5Q.Unknown(current) || l50.i5Q.Bqlz(current))
            {
                return AxImageFormat.Png;
            }
            return current;
        }
        /// <summary>
        /// Key of the image, used as dictionary key in the image caches.
        /// </summary>
        public readonly string GetKey()
        {
            return this.key;
        }
        public readonly double GetScale()
        {
            return this.scale;
        }
        public void SetScale(double value)
        {
            scale = value;
        }
        /// <summary>
        /// An asset read from a stream as it is; a null key is computed from the stream's content.
        /// </summary>
        public ImageAsset(IO::Stream stream, string fileExtension, string imageKey, bool useCache)
            : this(stream, fileExtension, imageKey, useCache, false)
        {
        }

        /// <summary>
        /// As above, with the image format and size already known from the encoded image, so they
        /// need not be read from the stream on first use.
        /// </summary>
        public ImageAsset(IO::Stream stream, string fileExtension, AxImageFormat format, xrnm.wrnp size, string imageKey, bool useCache)
            : this(stream, fileExtension, imageKey, useCache, false)
        {
            this.format = format;
            this.size = size;
        }

        private ImageAsset(IO::Stream stream, string fileExtension, string imageKey, bool useCache, bool resetPosition)
        {
            // Zeroes every field first, so format and size start as null and clearPosition as
            // false until they are set below.
            this = default(ImageAsset);
            this.UseCache = useCache;
            this.source = stream;
            this.SetExtension(fileExtension);
            string local = imageKey;
            // With no key given, the key is the content hash, so two streams with the same bytes
            // share cache entries and compare equal.
            if (imageKey == null)
            {
                local = ComputeHash(this.GetSource());
            }
            this.key = local;
            // The hash code is taken once from the key, which keeps GetHashCode in step with the
            // key-only equality.
            this.hashCode = this.GetKey().GetHashCode();
            this.SetScale(72d);
            this.clearPosition = resetPosition;
        }

        public ImageAsset WithRepeat(ImageRepeat repeat, bool rewriteVector = false)
        {
            // Only Stretch produces a new asset; any other repeat returns an unchanged copy of
            // this one.
            if (repeat != ImageRepeat.Stretch)
            {
                return this;
            }
            IO::Stream stream = GetSource();
            string imageKey = GetKey();
            // The rewritten vector stream gets its own content hash as key, so it is cached apart
            // from the original; otherwise the new asset keeps the original key and shares its
            // cache entries.
            if (rewriteVector && IsVector())
            {
                stream = brnc.HrnL.nc1d(GetSource());
                imageKey = ComputeHash(stream);
            }
            // Passing true sets clearPosition, which makes GetVector set the SVG position to
            // Position.None on every access.
            return new ImageAsset(stream, GetExtension(), imageKey, UseCache, true);
        }

        public static string ComputeHash(IO::Stream stream)
        {
            if (stream != null)
            {
                // An MD5 digest is 16 bytes, which Base64 encodes as a 24-character string ending
                // in "==".
                return Convert.ToBase64String(new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(HfI.sf9.W2yA(stream)));
            }
            return "";
        }

        public Tuple<string, string> GetVectorNotice()
        {
            // Calling GetVector here parses and caches the VectorImage as a side effect; the pair
            // is returned only when O78.HqyR() holds and the SVG reported unsupported content.
            if (O78.HqyR() && IsVector() && GetVector().HasUnsupportedContent)
            {
                return new Tuple<string, string>(DfF.nf1.i2JE(xraI.qESJ(405428)), DfF.nf1.i2JE(xraI.qESJ(405522)));
            }
            return null;
        }
        /// <summary>
        /// return image dimension
        /// </summary>
        public xrnm.wrnp GetSize()
        {
            return this.Size;
        }

        public xrnm.wrnp Size
        {
            get
            {
                // Vectors report the SVG's own size from Rc1J and ignore the stored size field;
                // raster assets need a source, since GetImage returns null without one.
                if (GetSvg() != null)
                {
                    return GetSvg().Rc1J();
                }
                if (!size.HasValue)
                {
                    size = GetImage().Size;
                }
                return size.Value;
            }
        }

        public double Width
        {
            get
            {
                xrnm.wrnp current = Size;
                return current.Width;
            }
        }

        public double Height
        {
            get
            {
                xrnm.wrnp current = Size;
                return current.Height;
            }
        }

        public bool KeepsAspectRatio()
        {
            brnc.HrnL svg = GetSvg();
            if (svg != null)
            {
                // Raster assets never keep their aspect ratio here; only an SVG can ask for it.
                return svg.rc1T();
            }
            return false;
        }

        public Position GetPosition()
        {
            brnc.HrnL svg = GetSvg();
            if (svg != null)
            {
                return svg.cc1M();
            }
            return Position.TopLeft;
        }

        private brnc.HrnL GetSvg()
        {
            VectorImage vector = GetVector();
            if (vector != null)
            {
                return vector.GetSvg();
            }
            return null;
        }

        public long GetDataSize()
        {
            if (!IsVector())
            {
                // Raster size comes from the decoded image through OFQm, while vector size is the
                // raw byte length of the source.
                return GetImage().OFQm();
            }
            return GetSource().Length;
        }

        public long Length
        {
            get
            {
                return GetSource().Length;
            }
        }

        public bool IsEmpty()
        {
            return GetSource() == null;
        }

        public bool HasNoSource()
        {
            return GetSource() == null;
        }

        public bool HasSource()
        {
            return GetSource() != null;
        }

        public bool IsVectorOrMissing()
        {
            if (IsMissing())
            {
                return true;
            }
            return Gfg.FileHelper.p2Rm(GetExtension());
        }

        public bool IsMissing()
        {
            // Missing compares by key like any other asset, so any asset with the same key as
            // Missing counts as missing.
            return this == Missing;
        }

        public bool IsRasterFormat()
        {
            return Gfg.FileHelper.W2R6(GetExtension());
        }

        public bool IsVector()
        {
            return Gfg.FileHelper.p2Rm(GetExtension());
        }

        public static bool operator ==(ImageAsset left, ImageAsset right)
        {
            return left.IsSameAs(right);
        }

        public static bool operator !=(ImageAsset left, ImageAsset right)
        {
            return !(left == right);
        }

        public bool IsSameAs(ImageAsset other)
        {
            // Only the key is compared; stream, extension, scale and format play no part in
            // equality.
            return GetKey() == other.GetKey();
        }

        public override bool Equals(object obj)
        {
            if (obj is ImageAsset)
            {
                return IsSameAs((ImageAsset)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return hashCode;
        }

        public Jrb4 GetNaturalImage()
        {
            VectorImage vector = GetVector();
            if (vector == null)
            {
                return GetImage();
            }
            // Renders at the SVG's natural size, which Render still limits by the 2000 by 2000
            // bound.
            return vector.Render(vector.GetSvg().Rc1J(), false);
        }

        public Jrb4 GetImageForSize(xrnm.wrnp targetSize, bool allowAnyRender = false)
        {
            VectorImage vector = GetVector();
            if (vector != null)
            {
                return vector.Render(targetSize, allowAnyRender);
            }
            // Raster images ignore the requested size and are returned at their decoded size.
            return GetImage();
        }

        public void Draw(FrbA graphics, DrxM.prxs bounds, double opacity = 1d, bool allowAnyRender = false)
        {
            if (!HasSource())
            {
                return;
            }
            // The image is rendered for the full bounds before they are shrunk for aspect ratio,
            // so a vector render can be larger than the area it is drawn into.
            Jrb4 image = GetImageForSize(bounds.Size, allowAnyRender);
            if (KeepsAspectRatio())
            {
                xrnm.wrnp imageSize = Size;
                // dcIS places the natural size inside bounds.Size at GetPosition(); the result is
                // relative, so it is shifted by bounds.Location.
                bounds = imageSize.dcIS(bounds.Size, GetPosition()) + bounds.Location;
            }
            if (opacity != 1d)
            {
                graphics.YFQM(image, bounds, opacity);
            }
            else
            {
                graphics.YFQM(image, bounds);
            }
        }

        private VectorImage GetVector()
        {
            if (!IsVector())
            {
                return null;
            }
            // A VectorImage is created once per key; a stream longer than 20,000 bytes goes to the
            // large tier, and one of exactly 20,000 bytes goes to the small tier.
            VectorImage vector = smallVectors[GetKey()] ?? largeVectors[GetKey()];
            if (vector == null)
            {
                vector = new VectorImage(this);
                if (GetSource().Length > 20000L)
                {
                    largeVectors[GetKey()] = vector;
                }
                else
                {
                    smallVectors[GetKey()] = vector;
                }
            }
            if (clearPosition)
            {
                // Runs on each access because the cached VectorImage may be shared with assets of
                // the same key that did not clear the position.
                vector.GetSvg().xc1a(Position.None);
            }
            return vector;
        }

        public IO::Stream GetVectorStream()
        {
            VectorImage vector = GetVector();
            if (vector != null)
            {
                return vector.RenderSource;
            }
            return null;
        }

        /// <summary>
        /// Parses the SVG once and turns it into PNG bitmaps on request, keeping the recent renders
        /// in an LRU keyed by their final pixel size.
        /// </summary>
        public class VectorImage
        {
            internal readonly IO::Stream RenderSource;
            public bool HasUnsupportedContent;
            private readonly string hash;
            private readonly brnc.HrnL svg;
            private readonly Caching.Lru.LruCache<xrnm.wrnp, Jrb4> renders;
            private static readonly xrnm.wrnp MaxRenderSize = new xrnm.wrnp(2000d, 2000d);

            public VectorImage(ImageAsset image)
            {
                renders = new Caching.Lru.LruCache<xrnm.wrnp, Jrb4>(5, null, false);
                hash = image.GetKey();
                svg = brnc.HrnL.cc1k(image.GetSource(), out System.Xml.XmlReader reader);
                xrnm.wrnp viewSize;
                // When bc1o has a value, the fixed size xrnm.wrnp.qcIW is used as the view size;
                // otherwise the SVG's natural size Rc1J is used.
                if (GetSvg().bc1o().HasValue)
                {
                    viewSize = xrnm.wrnp.qcIW;
                }
                else
                {
                    viewSize = GetSvg().Rc1J();
                }
                IO::Stream stream = brnc.HrnL.Oc14(reader, viewSize, out HasUnsupportedContent);
                // When Oc14 gives no rewritten stream, rendering falls back to the original source
                // stream.
                RenderSource = stream ?? image.GetSource();
            }

            private string Hash
            {
                get
                {
                    return hash;
                }
            }

            public brnc.HrnL GetSvg()
            {
                return svg;
            }

            internal Jrb4 Render(xrnm.wrnp requestedSize, bool allowAnyRender = false)
            {
                // The requested size is first combined with the 2000 by 2000 bound through zcIc.
                xrnm.wrnp targetSize = requestedSize.zcIc(MaxRenderSize);
                if (!GetSvg().pc1P())
                {
                    // SVGs for which pc1P is false always render at the fixed size xrnm.wrnp.ncIT,
                    // whatever size is requested.
                    targetSize = xrnm.wrnp.ncIT;
                }
                else if (GetSvg().rc1T())
                {
                    xrnm.wrnp naturalSize = GetSvg().Rc1J();
                    DrxM.prxs fitted = naturalSize.dcIS(targetSize, Position.TopLeft);
                    naturalSize = fitted.Size;
                    // Rounding to whole units with AwayFromZero (100.5 becomes 101) lets nearly
                    // equal requests share one cache key.
                    targetSize = naturalSize.IcIE(0, MidpointRounding.AwayFromZero);
                }
                Jrb4 cached = renders[targetSize];
                if (cached != null)
                {
                    return cached;
                }
                if (allowAnyRender && renders.Count > 0)
                {
                    // With allowAnyRender, an existing render is chosen by FHt.jHD.d21R on the
                    // LcI6 value of its size, so a render at another size may be returned instead
                    // of a new one.
                    return FHt.jHD.d21R<Jrb4, double>(renders.Values, rendered => rendered.Size.LcI6());
                }
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                IO::Stream png = O78.jq5V().jFRs(RenderSource, AxImageFormat.Svg, targetSize, AxImageFormat.Png);
                // The decoded bitmap is cached before the PNG stream it was read from is closed.
                Jrb4 image = O78.oqyr().FFW1(png, true, true);
                renders[targetSize] = image;
                png.Close();
                stopwatch.Stop();
                return image;
            }

            public void DisposeRenders()
            {
                // The renders are disposed but stay in the cache, so this suits only VectorImages
                // that are being dropped, as on eviction.
                foreach (Jrb4 rendered in renders.Values)
                {
                    rendered.Dispose();
                }
            }
        }
    }
}
