/*
 * Converts between integers and strings in a given radix, where each digit's value is its index in
 * a character table chosen by the Ordering value. Decode walks the string from its last character,
 * adding each index times a weight that grows by the radix per step. Encode repeatedly takes the
 * remainder and prepends the matching character. EncodeGuid encodes a Guid's two 8-byte halves
 * separately and joins them, and EncodeGuidShort keeps the lower-cased last six characters.
 */
using System;
using System.Text;

namespace NumberFormatting {

    /// <summary>
    /// 按指定进制与字符顺序转换数字。
    /// </summary>
    public abstract class RadixConverter {

        private static readonly char[] NumbersUpperLowerDigits = "".ToCharArray();
        private static readonly char[] NumbersLowerUpperDigits = "".ToCharArray();
        private static readonly char[] UpperLowerNumbersDigits = "".ToCharArray();
        private static readonly char[] LowerUpperNumbersDigits = "".ToCharArray();

        /// <summary>
        /// Maps each Ordering member to its table; any other value, such as an integer cast outside
        /// 0 to 3, throws ArgumentOutOfRangeException.
        /// </summary>
        private static char[] GetDigits(Ordering ordering) {
            switch (ordering) {
                case Ordering.NumbersUpperLower:
                    return NumbersUpperLowerDigits;
                case Ordering.NumbersLowerUpper:
                    return NumbersLowerUpperDigits;
                case Ordering.UpperLowerNumbers:
                    return UpperLowerNumbersDigits;
                case Ordering.LowerUpperNumbers:
                    return LowerUpperNumbersDigits;
                default:
                    throw new ArgumentOutOfRangeException("");
            }
        }

        /// <summary>
        /// 将指定进制的字符串转换为数字。
        /// </summary>
        public static long Decode(object value, int radix, Ordering ordering = Ordering.NumbersUpperLower) {
            long result = 0L;
            long weight = 1L;
            char[] digits = GetDigits(ordering);
            // From the right, the last character gets weight 1, the next weight radix, and so on;
            // in radix 16, characters at indices 1 then 15 decode to 1 × 16 + 15 = 31.
            for (int i = ((string)value).Length - 1; i >= 0; i--) {
                result += Array.IndexOf(digits, ((string)value)[i]) * weight;
                weight *= radix;
            }
            return result;
        }

        /// <summary>
        /// 将数字转换为指定进制的字符串。
        /// </summary>
        public static string Encode(int value, uint radix, Ordering ordering = Ordering.NumbersUpperLower) {
            return Encode((ulong)value, radix, ordering);
        }

        /// <summary>
        /// 将数字转换为指定进制的字符串。
        /// </summary>
        public static string Encode(ulong value, uint radix, Ordering ordering = Ordering.NumbersUpperLower) {
            char[] digits = GetDigits(ordering);
            // Zero needs its own case because the loop below would not run and would return an
            // empty string; the table's first character stands for zero.
            if (value == 0UL) {
                return digits[0].ToString();
            }
            StringBuilder builder = new StringBuilder();
            while (value != 0UL) {
                // Each remainder is the lowest remaining digit, so it goes to the front; 31 in
                // radix 16 gives 15 then 1, producing the characters at indices 1 and 15 in that
                // order.
                builder.Insert(0, digits[(int)(value % radix)]);
                value /= radix;
            }
            return builder.ToString();
        }

        /// <summary>
        /// 将Guid转换为指定进制的字符串。
        /// </summary>
        public static string EncodeGuid(Guid guid, uint radix) {
            byte[] bytes = guid.ToByteArray();
            // Bytes 0 to 7 and 8 to 15 are read as two ulongs in the machine's byte order, each
            // encoded on its own with the default table, and the two texts are joined without
            // padding.
            return Encode(BitConverter.ToUInt64(bytes, 0), radix, Ordering.NumbersUpperLower) + Encode(BitConverter.ToUInt64(bytes, 8), radix, Ordering.NumbersUpperLower);
        }

        /// <summary>
        /// 取Guid转换结果的小写末6位。
        /// </summary>
        public static string EncodeGuidShort(Guid guid, uint radix) {
            // Lower-casing is done on the whole text before the last six characters are cut off.
            string text = EncodeGuid(guid, radix).ToLower();
            return text.Substring(text.Length - 6);
        }

        public enum Ordering : int {
            NumbersUpperLower = 0,
            NumbersLowerUpper = 1,
            UpperLowerNumbers = 2,
            LowerUpperNumbers = 3,
        }
    }
}
