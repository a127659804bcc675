using System.IO;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace rxLN
{
    /// <summary>
    /// The Windows image services (build C's port of build A's SqLT.tqLH): Direct2D bitmaps
    /// (txLz.OxLm) and the graphics that draw on them (mxL9.QxLE).
    /// </summary>
    public class XxL3 : bx7T.vx7G
    {
        public XxL3()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>A copy of the image drawn at the given size, rounded up; null for an empty size.</summary>
        public ox7b.IImage qCxm(ox7b.IImage image, global::Quaratia.SizeD size, bool flag = true)
        {
            size = size.Ceiling();
            if (size.Width <= 0.0 || size.Height <= 0.0)
            {
                return null;
            }
            Ix7j.jx7C graphics;
            ox7b.IImage target = iCx8(size, LineHeightOptions.Default, out graphics, false, true);
            try
            {
                ((mxL9.QxLE)graphics).hBO7(image, size);
            }
            finally
            {
                graphics.Dispose();
            }
            return target;
        }

        /// <summary>
        /// The part of the image inside the bounds, drawn onto a new image of the bounds' size
        /// rounded up (build A's uFNP); null for an empty size.
        /// </summary>
        public ox7b.IImage Crop(BmV.ImageAsset image, gxqi.Qxqy bounds)
        {
            global::Quaratia.SizeD size = bounds.Size.Ceiling();
            if (size.Width <= 0.0 || size.Height <= 0.0)
            {
                return null;
            }
            Ix7j.jx7C graphics;
            ox7b.IImage target = iCx8(size, LineHeightOptions.Default, out graphics, false, true);
            try
            {
                ((mxL9.QxLE)graphics).jBOo(image.GetImage(), bounds);
            }
            finally
            {
                graphics.Dispose();
            }
            return target;
        }

        /// <summary>
        /// The part of the image inside the bounds, drawn onto a new image of the bounds' size
        /// rounded up; null for an empty size.
        /// </summary>
        public ox7b.IImage Crop(ox7b.IImage image, gxqi.Qxqy bounds)
        {
            global::Quaratia.SizeD size = bounds.Size.Ceiling();
            if (size.Width <= 0.0 || size.Height <= 0.0)
            {
                return null;
            }
            Ix7j.jx7C graphics;
            ox7b.IImage target = iCx8(size, LineHeightOptions.Default, out graphics, false, true);
            try
            {
                graphics.yCxI(image, new gxqi.Qxqy(0.0, 0.0, bounds.Width, bounds.Height), bounds, null);
            }
            finally
            {
                graphics.Dispose();
            }
            return target;
        }

        /// <summary>
        /// The image turned by the angle in degrees about its centre, drawn onto a new image the
        /// size of the turned image's bounding box, rounded up (for 90 degrees a 200 x 100 image
        /// gives 100 x 200); null for an empty image.
        /// </summary>
        public ox7b.IImage Rotate(BmV.ImageAsset image, double degrees)
        {
            ox7b.IImage source = image.GetImage();
            if (source == null)
            {
                return null;
            }
            double width = source.Size.Width;
            double height = source.Size.Height;
            double radians = degrees * System.Math.PI / 180.0;
            double cos = System.Math.Abs(System.Math.Cos(radians));
            double sin = System.Math.Abs(System.Math.Sin(radians));
            // Rounded to 10 places first, so a quarter turn's cosine (6e-17) does not add a pixel.
            global::Quaratia.SizeD size = new global::Quaratia.SizeD(
                System.Math.Round(width * cos + height * sin, 10),
                System.Math.Round(width * sin + height * cos, 10)).Ceiling();
            if (size.Width <= 0.0 || size.Height <= 0.0)
            {
                return null;
            }
            Ix7j.jx7C graphics;
            ox7b.IImage target = iCx8(size, LineHeightOptions.Default, out graphics, false, true);
            try
            {
                graphics.BCxN(size.Width / 2.0, size.Height / 2.0);
                graphics.MCyz(degrees);
                graphics.yCxI(source, new gxqi.Qxqy(-width / 2.0, -height / 2.0, width, height));
            }
            finally
            {
                graphics.Dispose();
            }
            return target;
        }

        /// <summary>
        /// The image drawn at the given size, rounded up, on a target that keeps the image's own
        /// size, the drawing scaled by the image-to-size ratio (build A's YqLj; Fxjf re-encodes
        /// it); null for an empty size.
        /// </summary>
        public ox7b.IImage EB4K(ox7b.IImage image, global::Quaratia.SizeD size)
        {
            size = size.Ceiling();
            if (size.Width <= 0.0 || size.Height <= 0.0)
            {
                return null;
            }
            Ix7j.jx7C graphics;
            ox7b.IImage target = iCx8(image.Size, LineHeightOptions.Default, out graphics, false, true);
            try
            {
                graphics.LCxJ(image.Width / size.Width, image.Height / size.Height);
                ((mxL9.QxLE)graphics).hBO7(image, size);
            }
            finally
            {
                graphics.Dispose();
            }
            return target;
        }

        public ox7b.IImage iCx8(global::Quaratia.SizeD size, LineHeightOptions options, out Ix7j.jx7C graphics, bool flagA = false, bool flagB = true)
        {
            txLz.OxLm bitmap = new txLz.OxLm(size, null);
            graphics = bitmap.gBaQ(options);
            return bitmap;
        }

        public ox7b.IImage rCxk(Stream stream, bool flagA = false, bool flagB = true)
        {
            return new txLz.OxLm(stream, flagA);
        }

        /// <summary>
        /// A graphics for measuring: the SVG drawing surface, which needs no bitmap.
        /// </summary>
        public Ix7j.jx7C QChJ(LineHeightOptions options)
        {
            return new Nxuv.vxu2(options);
        }

        public void ICxs()
        {
        }

        /// <summary>
        /// An SVG file is rendered to PNG at the size; any other image file is read and drawn at
        /// the size, truncated to whole pixels (the tree has no shell thumbnailer for build C).
        /// </summary>
        public ox7b.IImage PCx3(string path, global::Quaratia.SizeD size)
        {
            if (Path.GetExtension(path).ToLower() == ".svg")
            {
                MemoryStream buffer = new MemoryStream();
                using (FileStream file = File.OpenRead(path))
                {
                    file.CopyTo(buffer);
                }
                buffer.Seek(0L, SeekOrigin.Begin);
                Stream converted = AppRuntime.AppHost.Services.PrepareStreamForImage(buffer, AxImageFormat.Svg, size, AxImageFormat.Png);
                return AppRuntime.AppHost.DebugConsole.rCxk(converted, false, true);
            }
            using (FileStream file = File.OpenRead(path))
            using (ox7b.IImage image = rCxk(file, false, true))
            {
                return qCxm(image, new global::Quaratia.SizeD((int)size.Width, (int)size.Height));
            }
        }
    }
}
