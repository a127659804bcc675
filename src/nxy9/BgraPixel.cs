using System.Runtime.InteropServices;

namespace nxy9
{
    /// <summary>
    /// Pack = 1 keeps the struct at exactly 4 bytes in B, G, R, A order so it maps straight onto
    /// 32-bit BGRA pixel buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BgraPixel
    {
        /// <summary>
        /// <para>The blue component of the pixel.</para>
        /// </summary>
        public byte Blue;
        /// <summary>
        /// <para>The green component of the pixel.</para>
        /// </summary>
        public byte Green;
        /// <summary>
        /// <para>The red component of the pixel.</para>
        /// </summary>
        public byte Red;
        /// <summary>
        /// <para>The alpha component of the pixel.</para>
        /// </summary>
        public byte Alpha;
    }
}
