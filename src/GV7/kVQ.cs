namespace GV7
{
    /// <summary>
    /// Build C's in-memory stream: bytes written to it can be read back once it is rewound.
    /// </summary>
    public class kVQ : System.IO.MemoryStream
    {
    }
}
