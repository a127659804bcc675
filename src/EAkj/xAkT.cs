using System.IO;
using Quaratia.Platform;

namespace EAkj
{
    /// <summary>
    /// Image of build A: a bitmap, vector or recorded drawing that painters draw (xAkU.PAk1.bFg8)
    /// and that can be saved in a format. SAQD.sAQ7 implements it; build C's readable twin is
    /// ox7b.IImage.
    /// </summary>
    public interface xAkT : System.IDisposable
    {
        /// <summary>
        /// True for an animated image.
        /// </summary>
        bool UFNI();

        /// <summary>
        /// Format the image data is held in.
        /// </summary>
        AxImageFormat RFNy();

        /// <summary>
        /// Length of the image data in bytes.
        /// </summary>
        long aFN1();

        global::Geometry.Size2D Size { get; }

        int Width { get; }

        int Height { get; }

        /// <summary>
        /// Scale factor (resolution) of the image.
        /// </summary>
        double lFNA();

        /// <summary>
        /// Revision of the image data, changing whenever the data does.
        /// </summary>
        long bFNM();

        /// <summary>
        /// The image data in the format, keeping the original size when preserveSize is set.
        /// </summary>
        Stream bFNq(AxImageFormat format, bool preserveSize = false);

        /// <summary>
        /// Writes the image to the stream in the format.
        /// </summary>
        void IFNL(Stream stream, AxImageFormat format, bool preserveSize = false);

        RAki.OAkb Source { get; set; }

        string Name { get; set; }

        /// <summary>
        /// Colour of the image at the location.
        /// </summary>
        KABK.fABu gFN9(global::Quaratia.Geometry.Vector2D location);
    }
}
