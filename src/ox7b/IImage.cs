using System.IO;
using Quaratia.Platform;

namespace ox7b
{
    /// <summary>
    /// Image wrapper that exposes its native object and must be disposed.
    /// </summary>
    public interface IImage : System.IDisposable, ttR.INativeWrapper
    {
        bool GetIsAnimated();
        AxImageFormat GetFormat();
        long GetDataLength();
        /// <summary>
        /// The bit depth of the decoded pixels, so callers can spot 32- and 64-bit images.
        /// </summary>
        int GetBitsPerPixel();
        global::Quaratia.SizeD Size { get;  }
        int Width { get;  }
        int Height { get;  }
        double GetScaleFactor();
        long GetRevision();

        /// <summary>
        /// With preserveSize set, the image keeps its size when encoded; the default is false.
        /// </summary>
        Stream GetStream(AxImageFormat format, bool preserveSize = false);
        void Save(Stream stream, AxImageFormat format, bool preserveSize = false);
        ix7i.yx7y Source { get; set; }
        string Name { get; set; }
        nxAg.NxAU Render(global::Geometry.Vector2D location);
    }
}
