using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Platform;
using Shared.Numerics;
using xxAk;

namespace pxAF
{
	/// <summary>
	/// A font: typeface, size and underline. Build C's twin of the readable FontModel.FontFamily
	/// (build A: FontServices.FontSpec, build B: orKY.DrKi), under the names build C's callers use.
	/// </summary>
	[DebuggerDisplay("{Family} {gm5r()}, {Weight} - {Style} - {Underline}")]
	public class gxAJ
	{
		private dxAN typeface;
		private double size;

		public static readonly string Rme4;

		// The family lists are filled through the string table in the other builds; their entries
		// for this build are not known, so they start empty.
		private static readonly List<string> GenericFamilies = new List<string>();
		private static readonly Dictionary<string, string> AliasesToFonts = new Dictionary<string, string>();
		public static readonly List<string> BuiltInFonts = new List<string>();
		private static readonly List<string> GoogleFonts = new List<string>();
		private static IEnumerable<string> axGoogleFonts;
		private static List<string> fonts;
		private static List<string> fontsExtended;
		private static readonly bool forceTest;

		static gxAJ()
		{
			// As build A: the default family is the translation of "North", known by that alias.
			Rme4 = hVv.VV2.DT1g("North");
			AliasesToFonts.Add("North", Rme4);
		}

		public gxAJ(string family, double size)
		{
			typeface = new dxAN(family);
			this.size = size;
		}

		public dxAN Om5e() => typeface;

		public double nm5U() => size;

		public void Lm5Y(double value) => size = value;

		public double gm5r() => size.PixelsToPoints();

		public string Family
		{
			get { return typeface.Family; }
			set { typeface.Family = value; }
		}

		public int Weight => typeface.Weight;

		public bool Bold
		{
			get { return typeface.Bold; }
			set { typeface.Bold = value; }
		}

		public AxFontStyle Style => typeface.Style;

		public bool Italic
		{
			get { return typeface.Italic; }
			set { typeface.Italic = value; }
		}

		public int Stretch => typeface.Stretch;

		public bool Underline { get; set; }

		public double CharacterSpacing => typeface.CharacterSpacing;

		// Each variant starts from family and size alone; styles set on this font are not carried over.
		public gxAJ Hm51() => new gxAJ(Family, size);

		public gxAJ Pm5K() => new gxAJ(Family, size) { Bold = true };

		// Italic copy; as build R's MakeItalic, Helvetica is swapped for Arial.
		public gxAJ gm5Q() => new gxAJ(Family == "Helvetica" ? "Arial" : Family, size) { Italic = true };

		public gxAJ vm5G() => new gxAJ(Family, size) { Underline = true };

		public gxAJ rm5E() => new gxAJ(Family, size) { Underline = true, Bold = true };

		public override string ToString() => Family + " " + size;

		/// <summary>Scales to 96 dpi, rounded to 3 places: 12 at 72 gives "16".</summary>
		public static string Rm5I(double value, double dpi) => Math.Round(value * 96.0 / dpi, 3, MidpointRounding.AwayFromZero).ToString();

		/// <summary>The inverse of Rm5I; throws if the value is not a string holding a number.</summary>
		public static double Bm5l(object value, double dpi) => Math.Round(double.Parse((string)value) * dpi / 96.0, 3, MidpointRounding.AwayFromZero);

		public static double bm5Z(double value, double dpi) => Math.Round(value * dpi / 96.0, 3, MidpointRounding.AwayFromZero);

		public static double am5C(double value, double dpi) => bm5Z(value, dpi);

		public static double qm5b(double value, double dpi) => Math.Round(value * 96.0 / dpi, 3, MidpointRounding.AwayFromZero);

		public static IEnumerable<string> cm57(bool extended)
		{
			// Loaded on first use; both lists are filled together.
			if (fonts == null)
				LoadFonts();
			return extended ? fontsExtended : fonts;
		}

		public static bool om5o(object family, bool extended) => cm57(extended).Contains((string)family);

		public static IEnumerable<string> km58()
		{
			// Installed fonts that are Google fonts and not built in; cached after the first call.
			return axGoogleFonts ?? (axGoogleFonts = cm57(false).Intersect(GoogleFonts).Except(BuiltInFonts).OrderBy(name => name).ToList());
		}

		/// <summary>Relies on the font lists being loaded already.</summary>
		public static IEnumerable<string> im5d() => fonts.Except(km58());

		public static bool mmes() => forceTest;

		public static bool fm59(object family)
		{
			// Lower-cased first, so generic family names match whatever their case.
			string name = ((string)family).ToLower();
			return GenericFamilies.Contains(name) || name.Contains("serif") || name.Contains("monospace") || name.Contains("cursive");
		}

		public static string Em5H(object family)
		{
			string name = (string)family;
			return AliasesToFonts.ContainsKey(name) ? AliasesToFonts[name] : name;
		}

		public static string Jm5F(object family)
		{
			// The reverse lookup: a font that is no alias target comes back unchanged.
			string name = (string)family;
			foreach (KeyValuePair<string, string> alias in AliasesToFonts)
				if (alias.Value == name)
					return alias.Key;
			return name;
		}

		private static void LoadFonts()
		{
			fonts = new List<string>(AppRuntime.AppHost.Options.NCnc());
			fonts.Sort();
			// The extended list is the installed fonts less the built-in ones.
			fontsExtended = fonts.Except(BuiltInFonts).ToList();
			fontsExtended.Sort();
		}
	}
}
