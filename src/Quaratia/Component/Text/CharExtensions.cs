/*
 * Character tests for text handling: whether a char lies in a right-to-left script range, counts
 * as a word separator, or has its case flipped.
 */
namespace Quaratia.Component.Text {
	using System;

	public static class CharExtensions {
		public static bool IsRightToLeft(this char @this) {
			const int HEBREW_FIRST = 1424, HEBREW_LAST = 1535,
				ARABIC_FIRST = 1536, ARABIC_LAST = 1791,
				SYRIAC_FIRST = 1872, SYRIAC_LAST = 1919,
				A_FORMS_FIRST = 64285, A_FORMS_LAST = 64335,
				U65_FIRST = 64336, U65_LAST = 65023,
				U65_2_FIRST = 65136, U65_2_LAST = 65279;

			// Ranges ascend, so each level checks the upper bound and otherwise moves on to the
			// next range; for example 1800 passes Arabic's start, fails its end, then fails
			// Syriac's start, giving false.
			return @this >= HEBREW_FIRST && (@this <=HEBREW_LAST
				|| @this >= ARABIC_FIRST && (@this <= ARABIC_LAST
						|| @this >= SYRIAC_FIRST && (@this <= SYRIAC_LAST
							|| @this >= A_FORMS_FIRST && (@this <= A_FORMS_LAST
								|| @this >= U65_FIRST && (@this <= U65_LAST
									|| @this>=U65_2_FIRST && @this<=U65_2_LAST)))));
		}

		public static bool IsSeparator(this char @this) {
			return char.IsWhiteSpace(@this) ||
				char.IsPunctuation(@this);
		}

		/// <summary>
		/// Characters without case come back unchanged from both branches.
		/// </summary>
		public static char ToggleCase(this char @this) => char.IsUpper(@this) ? char.ToLower(@this) : char.ToUpper(@this);
	}
}
