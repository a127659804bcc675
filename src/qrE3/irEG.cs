using Quaratia.Platform.Win32.Direct2d.Text;

namespace qrE3
{
	/// <summary>
	/// Build B's tests on a DxTextProps mask (build A's are rqd1.DxTextPropsExtensions, with the
	/// same bits). Each test checks one raw bit, so other bits present in props do not change the
	/// result. Only the tests B's callers use are here; B's conversions (BIAZ, XIAT, IIAP, eIAW,
	/// GetFont) are not.
	/// </summary>
	public static class irEG
	{
		public static bool None(this DxTextProps props)
		{
			// True when no bit in All is set, even if bits outside All are present.
			return (props & DxTextProps.All) == 0;
		}

		public static bool HasFontFamilyName(this DxTextProps props)
		{
			return ((int)props & 1) > 0;
		}

		public static bool FontSize(this DxTextProps props)
		{
			return ((int)props & 4) > 0;
		}

		public static bool FontWeight(this DxTextProps props)
		{
			return ((int)props & 8) > 0;
		}

		public static bool FontStretch(this DxTextProps props)
		{
			return ((int)props & 16) > 0;
		}

		public static bool FontStyle(this DxTextProps props)
		{
			return ((int)props & 32) > 0;
		}

		public static bool Color(this DxTextProps props)
		{
			return ((int)props & 64) > 0;
		}

		public static bool Hyperlink(this DxTextProps props)
		{
			return ((int)props & 128) > 0;
		}

		public static bool Underline(this DxTextProps props)
		{
			return ((int)props & 256) > 0;
		}

		public static bool Strikethrough(this DxTextProps props)
		{
			return ((int)props & 512) > 0;
		}

		public static bool CharacterSpacing(this DxTextProps props)
		{
			return ((int)props & 1024) > 0;
		}

		public static bool TextBaseline(this DxTextProps props)
		{
			return ((int)props & 2048) > 0;
		}

		public static bool LineSpacing(this DxTextProps props)
		{
			return ((int)props & 4096) > 0;
		}

		public static bool HorizontalAlignment(this DxTextProps props)
		{
			// The bit values do not follow declaration order: HorizontalAlignment is 8192 and
			// ListInfo 16384.
			return ((int)props & 8192) > 0;
		}

		public static bool ListInfo(this DxTextProps props)
		{
			return ((int)props & 16384) > 0;
		}

		// Build B's callers (TextLayoutExEx) know these tests by these names.

		/// <summary>HasFontFamilyName.</summary>
		public static bool gIAJ(DxTextProps props)
		{
			return HasFontFamilyName(props);
		}

		/// <summary>Underline.</summary>
		public static bool vIA4(DxTextProps props)
		{
			return Underline(props);
		}

		/// <summary>Strikethrough.</summary>
		public static bool YIAd(DxTextProps props)
		{
			return Strikethrough(props);
		}
	}
}
