/*
 * Supplies shared visual constants for UI sections: an 8-point label font in the family
 * FontFamilies resolves for an empty name, and a fixed RGB highlight color.
 */
using Quaratia.Fonts;

using Color = Quaratia.Drawing.Color;

namespace Trex.Client.Controls
{
	public abstract class UISection
	{
		#region Private fields

		/// <summary>
		/// Built once when the type initializes, so later calls to LabelFontFamily do not change
		/// this instance.
		/// </summary>
		private static readonly FontDescription _labelFont = new FontDescription(LabelFontFamily, LabelFontSize);

		#endregion

		#region Public properties

		public static string LabelFontFamily
		{
			get { return FontFamilies.Resolve(""); }
		}

		public static float LabelFontSize
		{
			get { return 8f; }
		}

		public static FontDescription LabelFont
		{
			get { return _labelFont; }
		}

		public static Color HighlightColor
		{
			get { return Color.FromRgb(49, 106, 197); }
		}

		#endregion
	}
}
