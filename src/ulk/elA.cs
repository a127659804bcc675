/*
 * Holds a stream for the dryh.Vryk base and rewinds it to position zero when it is stored.
 */
using System.IO;

namespace ulk;

public class elA : dryh.Vryk
{
    private Stream data;

    public elA(Stream stream)
    {
        Lraj.eraw.uYtZJ6();
        Data = stream;
    }

    public Stream Data
    {
        get
        {
            return data;
        }
        private set
        {
            data = value;
            // Non-seekable streams throw here.
            data.Seek(0L, SeekOrigin.Begin);
        }
    }
}
