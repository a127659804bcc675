/*
 * A font value made of a typeface, a size and an underline flag, with static helpers that scale
 * numbers between a given dpi and 96 and that list, filter, alias and check font names. Typeface
 * properties read and write the held CrKf, so every font sharing that object sees changes. The
 * installed and filtered name lists are loaded on the first jnWX call. When Dnw4 is true, that
 * load also lays out each installed font once, adding any that throw to the broken set and
 * removing them from the installed list, with a log file written before the pass and deleted after
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaratia.Platform.RichTextServices;
using BGc;
using FHt;
using fjL;
using hOX;
using NrKX;
using MathUtilities;
using TwoWayCollections;
using xrnm;

namespace orKY {
	[DebuggerDisplay("{Family} {SizeInPoints}, {Weight} - {Style} - {Underline}")]
	public partial class DrKi
	{
        private CrKf typeface;
		private double size;
		private bool underline;

		private static IEnumerable<string> commonFonts;
		private static readonly IGt<string> hiddenFonts;
		public static readonly string Hnw9;
		private static readonly TwoWayDictionary<string, string> fontAliases;
		public static readonly List<string> xnwU;
		public static readonly List<string> UnwQ;
		public static readonly List<string> knwL;
		private static readonly List<string> webFonts;
		private static IGt<string> filteredFonts;
		private static IGt<string> installedFonts;
		private static readonly IGt<string> brokenFonts;
		private static readonly string logPath;

		private static readonly bool checkFonts;

		/// <summary>A font of the family's regular typeface at the given size.</summary>
		public DrKi(string family, double size)
		{
			// The underline flag is not set here, so it starts false.
			typeface = new CrKf(family);
			this.size = size;
		}

		public CrKf Dnw7()
		{
			return typeface;
		}

		public void bnwG(CrKf value)
		{
			// Stores the reference as given, so later Family, Bold or Italic writes on this font
			// also change the caller's CrKf.
			typeface = value;
		}

		public string Family
		{
			get
			{
				return Dnw7().Family;
			}
			set
			{
				Dnw7().Family = value;
			}
		}

		public double onwq()
		{
			return size;
		}

		public void SnwY(double value)
		{
			size = value;
		}

		public double Anwc()
		{
			// Reads the stored size as pixels and returns points.
			return MathExtensions.PixelsToPoints(onwq());
		}

		public void tnwI(double value)
		{
			SnwY(MathExtensions.PixelsToPoints(value));
		}

		public int Weight
		{
			get
			{
				return Dnw7().Weight;
			}
		}

		public bool Bold
		{
			get
			{
				return Dnw7().Bold;
			}
			set
			{
				Dnw7().Bold = value;
			}
		}

		public Quaratia.Platform.AxFontStyle Style
		{
			get
			{
				return Dnw7().Style;
			}
		}

		public bool Italic
		{
			get
			{
				return Dnw7().Italic;
			}
			set
			{
				Dnw7().Italic = value;
			}
		}

		public int Stretch
		{
			get
			{
				return Dnw7().Stretch;
			}
		}

		public bool Underline
		{
			get
			{
				return underline;
			}
			set
			{
				underline = value;
			}
		}

		public double CharacterSpacing
		{
			get
			{
				return Dnw7().CharacterSpacing;
			}
		}

		/// <summary>
		/// Copies go through the constructor with Family and size alone, so underline and any
		/// typeface settings the constructor does not set are not carried over.
		/// </summary>
		public DrKi KnWZ()
		{
			return new DrKi(Family, onwq());
		}

		public DrKi UnWP()
		{
			var font = new DrKi(Family, onwq());
			font.Bold = true;
			return font;
		}

		public DrKi AnWW()
		{
			string family;

			// Only this exact, case-sensitive family name is swapped for Arial in the italic copy.
			if (Family == ("Arial Unicode MS"))
			{
				family = ("Arial");
			}
			else
			{
				family = Family;
			}

			var font = new DrKi(family, onwq());
			font.Italic = true;
			return font;
		}

		public DrKi gnWw()
		{
			var font = new DrKi(Family, onwq());
			font.Underline = true;
			return font;
		}

		public DrKi NnWM()
		{
			var font = new DrKi(Family, onwq());
			font.Underline = true;
			font.Bold = true;
			return font;
		}

		public override string ToString()
		{
			return Family + (" ") + onwq();
		}

		public static string WnWa(double value, double dpi)
		{
			// Scales from dpi to 96 and rounds to three decimals, midpoints away from zero; 12 at
			// dpi 144 gives 12*96/144 = 8, returned as "8" in current-culture format.
			double rounded = MathExtensions.Round(value * 96.0 / dpi, 3, MidpointRounding.AwayFromZero);
			return rounded.ToString();
		}

		public static double snWH(object text, double dpi)
		{
			// Reverse of WnWa: "8" at dpi 144 gives 8*144/96 = 12; a non-string argument throws on
			// the cast.
			return MathExtensions.Round(double.Parse((string)text) * dpi / 96.0, 3, MidpointRounding.AwayFromZero);
		}

		public static double DnWV(double value, double dpi)
		{
			return MathExtensions.Round(value * dpi / 96.0, 3, MidpointRounding.AwayFromZero);
		}

		public static double LnWD(double value, double dpi)
		{
			return DnWV(value, dpi);
		}

		public static double jnWp(double value, double dpi)
		{
			return MathExtensions.Round(value * 96.0 / dpi, 3, MidpointRounding.AwayFromZero);
		}

		public static bool lnWv(object fontName, object context)
		{
			var name = (string)fontName;
			var contextText = (string)context;
			// True only for a non-blank name that is not in the broken set, with a context that
			// does not contain "HTML" (case-sensitive).
			return !string.IsNullOrWhiteSpace(name) && !BrokenFonts().Contains(name) && !contextText.Contains(("HTML"));
		}

		public static IEnumerable<string> jnWX(bool filtered)
		{
			if (installedFonts == null)
				LoadInstalledFonts();
			return filtered ? filteredFonts : installedFonts;
		}

		public static bool unWB(object fontName, bool filtered)
		{
			return jnWX(filtered).D21i((string)fontName);
		}

		public static IEnumerable<string> BnWb()
		{
			// Computed once and cached, so later changes to the installed list do not reach it.
			return commonFonts ?? (commonFonts = jnWX(false).Intersect(webFonts)
                              .b2e3(xnwU)
                              .f2eV()
                              .N2eA()
                        );
		}

		public static IEnumerable<string> jnWN()
		{
			return installedFonts.V2uc(BnWb());
		}
		
		public static bool VnW0(object fontName)
		{
			// Lower-cased before every test, so hiddenFonts entries only match when stored in
			// lower case; "Noto Color Emoji" counts as hidden.
			var name = ((string)fontName).ToLower();
			if (hiddenFonts.Contains(name) || name.Contains(("emoji")) || name.Contains(("novgorod")))
			{
				return true;
			}
			return name.Contains(("-o"));
		}

		public static string xnWC(object name)
		{
            // Unknown names come back unchanged; xnW8 is the reverse lookup from value to key.
            if (fontAliases.ContainsKey((string)name))
				return fontAliases[(string)name];

			return (string)name;
		}

		public static string xnW8(object name)
		{
            if (fontAliases.ContainsValue((string)name))
				return fontAliases.GetKeyFromValue((string)name);

            return (string)name;
		}

		private static void LoadInstalledFonts()
		{
			installedFonts = new IGt<string>(B7o.O78.Information.TFAV());
			installedFonts.Sort();
			// Built before the check pass, so removals from installedFonts below do not change
			// this list.
			filteredFonts = installedFonts.b2e3(xnwU).f2eV().I2eH();
			filteredFonts.Sort();
			new wrnp(-1.0, -1.0);
			if (Dnw4())
			{
				BeginFontLog();
				// Enumerates c2ed() of the list rather than the list itself, since the loop body
				// removes entries from installedFonts.
				foreach (var localFontName in installedFonts.c2ed())
				{
					try
					{
						var font = new DrKi(localFontName, TOf.Current.bqaw());
						// Any exception from this layout call marks the font as broken.
						fjt.IYXi(localFontName, font, LineHeightOptions.Default, 10000.0, true);
					}
					catch (Exception)
					{
						BrokenFonts().Add(localFontName);
						installedFonts.Remove(localFontName);
					}
				}
				DeleteFontLog();
			}
		}

		private static IGt<string> BrokenFonts()
		{
			return brokenFonts;
		}

		public static bool Dnw4()
		{
			return checkFonts;
		}

		private static void BeginFontLog()
		{
			var now = DateTime.Now;
			// Opens with append false, so each pass starts a fresh log holding the time and this
			// information text.
			WriteFontLog(string.Concat(now.ToString(), (":\n"), B7o.O78.Information.OFA7()), false);
		}

		private static void DeleteFontLog()
		{
			try
			{
				// An IOException during delete is ignored; other exceptions propagate.
				File.Delete(logPath);
			}
			catch (IOException)
			{
			}
		}

		private static void WriteFontLog(object text, bool append = true)
		{
			try
			{
				// Only IOException is swallowed; other failures, such as access errors, reach the
				// caller.
				var writer = new StreamWriter(logPath, append);
				writer.Write((string)text);
				writer.Close();
			}
			catch (IOException)
			{
			}
		}
	}
}
