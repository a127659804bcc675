using System;

namespace lVuO
{
    /// <summary>
    /// Build A's name for the number-to-text converter in a chosen radix and digit order
    /// (Shared.Radix.RadixEncoder, whose digit tables and Ordering it uses).
    /// </summary>
    public abstract class SVuU : Shared.Radix.RadixEncoder
    {
        /// <summary>A Guid as text in radix (see RadixEncoder.EncodeGuid).</summary>
        public static string cVuF(Guid guid, uint radix)
        {
            return EncodeGuid(guid, radix);
        }

        /// <summary>The last 6 characters, lower case, of cVuF (see RadixEncoder.EncodeGuidShort).</summary>
        public static string iVus(Guid guid, uint radix)
        {
            return EncodeGuidShort(guid, radix);
        }

        /// <summary>A number as text in radix with the given digit order.</summary>
        public static string OVuq(int value, uint radix, Ordering ordering = Ordering.NumbersUpperLower)
        {
            return Encode(value, radix, ordering);
        }
    }
}
