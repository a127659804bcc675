/*
 * Converts between integers and digit strings in any radix using one of four digit tables chosen
 * by Ordering, encodes a Guid as two concatenated 64-bit halves, and decodes hexadecimal text into
 * bytes. Encoding and decoding read the same table through GetDigits, so a string round-trips only
 * when both sides use the same ordering and radix.
 */
using System;
using System.Text;

namespace Utilities.Radix
{
	public abstract class RadixConverter
	{
		private static readonly char[] NumbersUpperLowerDigits;
		private static readonly char[] NumbersLowerUpperDigits;
		private static readonly char[] UpperLowerNumbersDigits;
		private static readonly char[] LowerUpperNumbersDigits;

		private static char[] GetDigits(Ordering ordering)
		{
			switch (ordering)
			{
				case Ordering.NumbersUpperLower:
					return NumbersUpperLowerDigits;
				case Ordering.NumbersLowerUpper:
					return NumbersLowerUpperDigits;
				case Ordering.UpperLowerNumbers:
					return UpperLowerNumbersDigits;
				case Ordering.LowerUpperNumbers:
					return LowerUpperNumbersDigits;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Walks from the last character back, adding each character's table index times a weight
		/// that grows by radix each step; in radix 16, characters at indexes 1 and 10 give 10 + 1 *
		/// 16 = 26. The argument must be a string or the cast throws.
		/// </summary>
		public static long Decode(object text, int radix, Ordering ordering = Ordering.NumbersUpperLower)
		{
			long result = 0L;
			long weight = 1L;
			char[] digits = GetDigits(ordering);
			string value = (string)text;
			for (int i = value.Length - 1; i >= 0; i--)
			{
				result = result + Array.IndexOf<char>(digits, value[i]) * weight;
				weight = weight * radix;
			}
			return result;
		}

		public static string Encode(int value, uint radix, Ordering ordering = Ordering.NumbersUpperLower)
		{
			// Widening to ulong means a negative int is encoded as its 64-bit two's complement.
			return EncodeUnsigned((ulong)value, radix, ordering);
		}

		public static string EncodeUnsigned(ulong value, uint radix, Ordering ordering = Ordering.NumbersUpperLower)
		{
			char[] digits = GetDigits(ordering);
			if (value == 0ul)
			{
				return digits[0].ToString();
			}
			StringBuilder builder = new StringBuilder();
			// Digits come out least significant first and each is inserted at the front: 26 in
			// radix 16 gives index 10, then 1, so the result reads digit 1 then digit 10.
			while (value != 0ul)
			{
				builder.Insert(0, digits[(int)(value % radix)]);
				value = value / radix;
			}
			return builder.ToString();
		}

		public static string EncodeGuid(Guid guid, uint radix)
		{
			byte[] bytes = guid.ToByteArray();
			// Each half is encoded without padding, so the length varies with the Guid's bytes.
			return EncodeUnsigned(BitConverter.ToUInt64(bytes, 0), radix, Ordering.NumbersUpperLower) + EncodeUnsigned(BitConverter.ToUInt64(bytes, 8), radix, Ordering.NumbersUpperLower);
		}

		public static string GuidSuffix(Guid guid, uint radix)
		{
			string encoded = EncodeGuid(guid, radix).ToLower();
			// Substring throws when the encoded text has fewer than six characters.
			return encoded.Substring(encoded.Length - 6);
		}

		public enum Ordering
		{
			NumbersUpperLower = 0,
			NumbersLowerUpper = 1,
			UpperLowerNumbers = 2,
			LowerUpperNumbers = 3,
		}
	}
}
namespace Utilities.Hex
{
	public abstract class HexDecoder
	{
		public static byte[] FromHex(object text)
		{
			string hex = (string)text;
			// Integer division drops an odd trailing character.
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
			{
				int offset = i << 1;
				bytes[i] = ToByte(hex[offset], hex[offset + 1]);
			}
			return bytes;
		}

		private static byte ToByte(char high, char low)
		{
			return (byte)(HexDigitValue(high) << 4 | HexDigitValue(low));
		}

		/// <summary>
		/// Accepts 0-9, A-F and a-f by offset from their first character; for "4F", 4 and 15
		/// combine as 4 &lt;&lt; 4 | 15 = 79. Anything else throws ArgumentException.
		/// </summary>
		private static int HexDigitValue(char c)
		{
			short code = (short)c;
			int digit = code - 48;
			if (digit >= 0 && digit <= 9)
			{
				return digit;
			}
			int upper = code - 65;
			if (upper >= 0 && upper <= 5)
			{
				return 10 + upper;
			}
			int lower = code - 97;
			if (lower >= 0 && lower <= 5)
			{
				return 10 + lower;
			}
			throw new ArgumentException();
		}
	}
}
