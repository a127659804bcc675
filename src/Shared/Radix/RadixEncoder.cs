/*
 * Converts integers and Guids to and from positional strings in a chosen radix, using one of four
 * fixed digit alphabets picked by Ordering. GetDigits resolves the alphabet, in which a digit's
 * value is its array index. Encode builds digits most significant first by repeated division, and
 * Decode sums index times successive powers of the radix. Decode needs the same radix and ordering
 * that produced the text.
 */
using System;
using System.Text;

namespace Shared.Radix {
    public abstract class RadixEncoder {
        /// <summary>
        /// Encode indexes these arrays with value % radix, so the radix must not exceed the length
        /// of the chosen array.
        /// </summary>
        private static readonly char[]
        numbersUpperLowerDigits = (("Dd8A1B2C3E4F5" + "G6H7J9KMNPQR" + "STVXYZabcefghj") + "kmnpqrstvwxyz").ToCharArray(),

        numbersLowerUpperDigits = (("Dd8A1B2C3E4F5" + "G6H7J9KMNPQR" + "STVXYZabcefghj") + "kmnpqrstvwxyz" + "MPQD8fcJKNRSTVXYZ" + "1a2G7gkhwxyzA5X4Ytmn" + "3rsqbvudlz679B0EFHIL") .ToCharArray(),

        upperLowerNumbersDigits = (("Dd8A1B2C3E4F5" + "G6H7J9KMNPQR" + "STVXYZabcefghj") + "kmnpqrstvwxyz" + "gvzbu6n8dahf34i1jk57p" + "clwsxyD0ABEFHJKLMNQR" + "STVXYZmtqr9E") .ToCharArray(),

        lowerUpperNumbersDigits = (("Dd8A1B2C3E4F5" + "G6H7J9KMNPQR" + "STVXYZabcefghj") + "kmnpqrstvwxyz" + "8DjdJkNMEgmn73Z56X4GR" + "OABPCSb1YsfZ2ITluchwp"
+ "iqryoFHKLQUVW") .ToCharArray();

        public enum Ordering {
            NumbersUpperLower = 0,
            NumbersLowerUpper = 1,
            UpperLowerNumbers = 2,
            LowerUpperNumbers = 3,
        }

        /// <summary>
        /// Undefined values, such as (Ordering)7, throw.
        /// </summary>
        private static char[] GetDigits(Ordering ordering) {
            switch (ordering) {
                case Ordering . NumbersUpperLower:
                    return numbersUpperLowerDigits;
                case Ordering . NumbersLowerUpper:
                    return numbersLowerUpperDigits;
                case Ordering . UpperLowerNumbers:
                    return upperLowerNumbersDigits;
                case Ordering . LowerUpperNumbers:
                    return lowerUpperNumbersDigits;
                default:
                    throw new ArgumentOutOfRangeException(typeof(RadixEncoder).FullName);
            }
        }

        /// <summary>
        /// Casts the argument to string, then walks from the last character with a weight of 1 that
        /// is multiplied by the radix after each digit. In radix 10, characters at indices 1 and 2
        /// give 2*1 + 1*10 = 12.
        /// </summary>
        public static long Decode(object value, int radix, Ordering ordering = Ordering.NumbersUpperLower) {
            string text = (string)value;
            long result = 0;
            long weight = 1;
            char[] digits = GetDigits(ordering);
            for (int index = text.Length - 1; index >= 0; index--) {
                result = result + Array.IndexOf(digits, text [index]) * weight;
                weight = weight * radix;
            }
            return result;
        }

        public static string Encode(int value, uint radix, Ordering ordering = Ordering.NumbersUpperLower) {
            return Encode((ulong)value, radix, ordering);
        }

        /// <summary>
        /// Zero returns the alphabet's first character. Otherwise, each remainder is inserted at
        /// the front: 12 in radix 10 inserts digits[2], then digits[1].
        /// </summary>
        public static string Encode(ulong value, uint radix, Ordering ordering = Ordering.NumbersUpperLower) {
            char[] digits = GetDigits(ordering);
            if (value == 0) {
                return digits [0].ToString();
            }
            StringBuilder builder = new StringBuilder();
            while (value != 0) {
                builder.Insert(0, digits [(int)(value % radix)]);
                value = value / radix;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reads the 16 bytes from ToByteArray as two 64-bit halves in machine byte order and
        /// concatenates their encodings without a separator, so the length varies.
        /// </summary>
        public static string EncodeGuid(Guid value, uint radix) {
            byte[] bytes = value.ToByteArray();
            return Encode(BitConverter.ToUInt64(bytes, 0), radix, Ordering.NumbersUpperLower) + Encode(BitConverter.ToUInt64(bytes, 8), radix, Ordering.NumbersUpperLower);
        }

        /// <summary>
        /// Substring throws when the lowercased text is shorter than six characters.
        /// </summary>
        public static string EncodeGuidShort(Guid value, uint radix) {
            string text = EncodeGuid(value, radix).ToLower();
            return text.Substring(text.Length - 6);
        }
    }
}
