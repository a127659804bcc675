using System.IO;

namespace BrbP
{
    /// <summary>
    /// Build B's image: a bitmap (HrTj.VrTw) or a recorded drawing (orK9.drKR). Size is in
    /// pixels; AFQ3 gives the stored format, IFQN the encoded data as a stream, XFQI writes it to a stream, EFQd the
    /// resolution and OFQm the length of the stored data.
    /// </summary>
    public interface Jrb4 : System.IDisposable
    {
        xrnm.wrnp Size { get; }

        int Width { get; }

        int Height { get; }

        Quaratia.Platform.AxImageFormat AFQ3();

        Stream IFQN(Quaratia.Platform.AxImageFormat format, bool leaveOpen = false);

        /// <summary>Writes the image, encoded in format, to stream.</summary>
        void XFQI(Stream stream, Quaratia.Platform.AxImageFormat format, bool leaveOpen = false);

        double EFQd();

        long OFQm();

        string Name { get; set; }

        RrbM.drbs Source { get; set; }
    }
}
