using Quaratia.Constants;

namespace KNC
{
    /// <summary>
    /// Build C's packing of a setting's stored key (build A's nI9b.oI9j.cI9B): the name's number,
    /// the sign bit when the value is determinate and bit 30 when it is overridden.
    /// </summary>
    public static class iNT
    {
        public static int iTDD(PName name, bool determinate, bool overridden)
        {
            int key = (int)name;
            if (determinate) key |= int.MinValue;
            if (overridden) key |= 1 << 30;
            return key;
        }
    }
}
