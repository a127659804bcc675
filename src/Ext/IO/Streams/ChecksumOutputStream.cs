using System.IO;

namespace Ext.IO.Streams
{
    /// <summary>
    /// In-memory output stream; GetBytes returns everything written so far, whatever its
    /// Position.
    /// </summary>
    public class ChecksumOutputStream : MemoryStream
    {
        public byte[] GetBytes()
        {
            return ToArray();
        }
    }
}
