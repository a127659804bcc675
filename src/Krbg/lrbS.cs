using System.IO;
using Quaratia.Platform.RichTextServices;

namespace Krbg
{
    /// <summary>
    /// The image services that build B's services hand out (B7o.O78.oqyr()): new images with their
    /// graphics, images loaded from a stream or a file, and the part of an image asset inside some
    /// bounds. erTf.NrTd is the Windows one; build A's twin is UAky.SAkI.
    /// </summary>
    public interface lrbS
    {
        /// <summary>A new image of the given size and the graphics that draws on it.</summary>
        BrbP.Jrb4 dFWL(xrnm.wrnp size, LineHeightOptions lineHeight, out lrbk.FrbA context, bool option1 = false, bool option2 = true);

        /// <summary>An image read from the stream.</summary>
        BrbP.Jrb4 FFW1(Stream stream, bool option1 = false, bool option2 = true);

        /// <summary>A graphics that draws on the image.</summary>
        lrbk.FrbA TFWc(BrbP.Jrb4 image, LineHeightOptions lineHeight, irxv.srxh mode = default, bool option1 = false, bool option2 = true);

        /// <summary>A graphics that draws on no image, for measuring.</summary>
        lrbk.FrbA nFWp(LineHeightOptions lineHeight);

        void AFQU();

        /// <summary>A thumbnail of the image file at the given size.</summary>
        BrbP.Jrb4 JFW9(string path, xrnm.wrnp size);

        /// <summary>The part of the image asset inside the bounds, as a new image.</summary>
        BrbP.Jrb4 qFWu(Yl3.ImageAsset geometry, DrxM.prxs bounds);
    }
}
