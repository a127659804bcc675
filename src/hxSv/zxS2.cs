/*
 * Stores a 32-bit value as low word uJsL and high word zJsz; gJsp packs it and QJsX splits it.
 */
namespace hxSv
{
    public struct zxS2
    {
        public uint rJsj;
        public ushort uJsL;
       
        public ushort zJsz;
        public uint gJsp() => (uint)(zJsz << 16 | uJsL);
        public void QJsX(uint cJhjret)
        {   
            uJsL = (ushort)cJhjret;
            zJsz = (ushort)(cJhjret >> 16);
        }
    }
}
