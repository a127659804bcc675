using System.IO;
using Quaratia.Platform.RichTextServices;

namespace UAky
{
    /// <summary>
    /// The image services that the services hand out (B12G.C123.D1px()): new images with their
    /// graphics, images loaded from a stream, scaled and cropped copies. Build C's twin is
    /// bx7T.vx7G; build A's Windows version is SqLT.tqLH.
    /// </summary>
    public interface SAkI
    {
        /// <summary>A copy of the image drawn at the given size; null for an empty size.</summary>
        EAkj.xAkT HFN7(EAkj.xAkT image, global::Geometry.Size2D size, bool flag = true);

        /// <summary>A new image of the given size and the graphics that draws on it.</summary>
        EAkj.xAkT QFND(global::Geometry.Size2D size, LineHeightOptions options, out xAkU.PAk1 graphics, bool flagA = false, bool flagB = true);

        /// <summary>An image read from the stream.</summary>
        EAkj.xAkT zFNC(Stream stream, bool flagA = false, bool flagB = true);

        /// <summary>A graphics that draws on the image.</summary>
        xAkU.PAk1 OFNR(EAkj.xAkT image, LineHeightOptions options, global::Quaratia.Geometry.Vector2D adorner = default, bool flagA = false, bool flagB = true);

        /// <summary>A graphics that draws on no image, for measuring.</summary>
        xAkU.PAk1 wFN6(LineHeightOptions options);

        void AFN3();

        /// <summary>The part of the image source inside the bounds, as a new image.</summary>
        EAkj.xAkT uFNP(SOWk.CacheableImageSource shape, global::Geometry.Rect bounds);
    }
}
