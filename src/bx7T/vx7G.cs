using System.IO;
using Quaratia.Platform.RichTextServices;

namespace bx7T
{
    /// <summary>
    /// The image services that the platform services hand out (PtI.Ft1.sCt6(),
    /// AppRuntime.AppHost.DebugConsole): new images with the graphics that draw on them, images
    /// read from a stream or a file, scaled copies and a graphics for measuring. Build A's twin is
    /// UAky.SAkI.
    /// </summary>
    public interface vx7G
    {
        /// <summary>A new image of the given size and the graphics that draws on it.</summary>
        ox7b.IImage iCx8(global::Quaratia.SizeD size, LineHeightOptions options, out Ix7j.jx7C graphics, bool flagA = false, bool flagB = true);

        /// <summary>An image read from the stream.</summary>
        ox7b.IImage rCxk(Stream stream, bool flagA = false, bool flagB = true);

        /// <summary>An image read from the file, as a thumbnail of the given size.</summary>
        ox7b.IImage PCx3(string path, global::Quaratia.SizeD size);

        /// <summary>A copy of the image fitted into the given size.</summary>
        ox7b.IImage qCxm(ox7b.IImage image, global::Quaratia.SizeD size, bool flag = true);

        /// <summary>The part of the image inside the bounds (in pixels), as a new image.</summary>
        ox7b.IImage Crop(BmV.ImageAsset image, gxqi.Qxqy bounds);

        /// <summary>The part of the image inside the bounds (in pixels), as a new image.</summary>
        ox7b.IImage Crop(ox7b.IImage image, gxqi.Qxqy bounds);

        /// <summary>
        /// The image turned by the angle in degrees about its centre, on a new image just large
        /// enough to hold it (a quarter turn swaps width and height).
        /// </summary>
        ox7b.IImage Rotate(BmV.ImageAsset image, double degrees);

        /// <summary>A graphics that draws on no image, for measuring.</summary>
        Ix7j.jx7C QChJ(LineHeightOptions options);

        /// <summary>Releases the cached images the services hold.</summary>
        void ICxs();
    }
}
