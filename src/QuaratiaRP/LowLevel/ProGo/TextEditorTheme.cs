/*
 * Gives the text editor's static font and highlight color, with the font built from a translated
 * family name at size 8.
 */
using UiFont = global::pxAF.gxAJ;
using UiColor = global::nxAg.NxAU;

namespace QuaratiaRP.LowLevel.ProGo
{
	public abstract class TextEditorTheme
	{
		/// <summary>
		/// Created once when the class is initialized, so Font returns this same instance on every
		/// call.
		/// </summary>
		private static readonly UiFont font = new UiFont(FontFamily, FontSize);

		public static string FontFamily
		{
			get
			{
				return global::Quaratia.Localization.Localizer.Translate(EncodedStrings.Get(441164));
			}
		}

		public static float FontSize
		{
			get
			{
				return 8f;
			}
		}

		public static UiFont Font
		{
			get
			{
				return font;
			}
		}

		public static UiColor HighlightColor
		{
			get
			{
				return UiColor.Um7F(49, 106, 197);
			}
		}
	}
}
