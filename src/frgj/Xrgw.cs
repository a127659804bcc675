namespace frgj
{
    /// <summary>
    /// Chunk type codes of chunked image streams.
    /// </summary>
    public static partial class Xrgw
    {
        /// <summary>The type of an image data chunk: the ASCII bytes of IDAT.</summary>
        public static readonly byte[] FckK = { 73, 68, 65, 84 };
    }
}
