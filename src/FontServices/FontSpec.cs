/*
 * Describes a font as a family, a size in pixels and an underline flag, and passes weight, style,
 * stretch, bold, italic and spacing through to a wrapped tAhV format object. Static members hold
 * family lists: standard, bundled and extra lists set in the static constructor, and an installed
 * list loaded on the first GetFamilies call. On that first load, if no marker file was present
 * when the type loaded, each installed family is test-measured and any that throws is moved to the
 * excluded set. The marker file is written before that check and deleted after it, so a run that
 * dies mid-check makes the next start skip it. Static helpers convert sizes between a given dpi
 * and 96 dpi, and map family names through an alias table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AIVB;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using dLvA;
using eAhI;
using eVaz;
using TextRendering;
using gUig;
using Size2D = global::Geometry.Size2D;
using Utilities.Numerics;
using xAlv;
using xIFu;
using TwoWayCollections;
using y1l8;
using zVPW;

namespace FontServices
{
	[DebuggerDisplay("{Family} {SizeInPoints}, {Weight} - {Style} - {Underline}")]
	public class FontSpec
	{
		/// <summary>
		/// Holds family, weight, style and the other type settings; every property that reads
		/// Format throws if this is set to null.
		/// </summary>
		private tAhV format;

		private double fontSize;

		private bool underline;

		/// <summary>
		/// Cache for GetKnownFamilies, filled on its first call and never reset, so families
		/// installed later do not appear in it.
		/// </summary>
		private static IEnumerable<string> knownFamilies;

		private static readonly PVPe<string> styleVariantFamilies;

		public static readonly string NorthFamily;

		private static readonly TwoWayDictionary<string, string> familyAliases;

		public static readonly List<string> StandardFamilies;

		public static readonly List<string> BundledFamilies;

		public static readonly List<string> ExtraFamilies;

		private static readonly List<string> suppliedFamilies;

		/// <summary>
		/// Installed plus standard families, null until LoadFamilies runs; it is built before the
		/// family check, so a family dropped by that check stays in this list.
		/// </summary>
		private static PVPe<string> familiesWithStandard;

		/// <summary>
		/// Null until the first GetFamilies call, and that null state is what triggers
		/// LoadFamilies.
		/// </summary>
		private static PVPe<string> installedFamilies;

		/// <summary>
		/// Starts with "Crisis" and grows with each family that throws during the load-time check;
		/// IsFamilyUsable rejects any name in it.
		/// </summary>
		private static readonly PVPe<string> excludedFamilies;

		private static readonly string checkMarkerPath;

		/// <summary>
		/// True only when the marker file was absent at type load; it is read once, so writing or
		/// deleting the marker later in the same run does not change it.
		/// </summary>
		private static readonly bool checkFamiliesOnLoad;

		public static bool CheckFamiliesOnLoad
		{
			get
			{
				return checkFamiliesOnLoad;
			}
		}

		static FontSpec()
		{
			DLvO.MTTr();
			PVPe<string> variants = new PVPe<string>();
			variants.Add(lLQ0.ELQe.ULf1(426836));
			variants.Add(lLQ0.ELQe.ULf1(426862));
			variants.Add(lLQ0.ELQe.ULf1(426916));
			variants.Add(lLQ0.ELQe.ULf1(426948));
			variants.Add(lLQ0.ELQe.ULf1(427008));
			variants.Add(lLQ0.ELQe.ULf1(427030));
			variants.Add(lLQ0.ELQe.ULf1(427080));
			variants.Add(lLQ0.ELQe.ULf1(427104));
			variants.Add(lLQ0.ELQe.ULf1(427156));
			variants.Add(lLQ0.ELQe.ULf1(427176));
			variants.Add(lLQ0.ELQe.ULf1(427224));
			variants.Add(lLQ0.ELQe.ULf1(427240));
			styleVariantFamilies = variants;
			NorthFamily = sIVi.UIVh("North");
			TwoWayDictionary<string, string> bV8Z = new TwoWayDictionary<string, string>();
			bV8Z.Add("North", NorthFamily);
			familyAliases = bV8Z;
			List<string> list = new List<string>();
			list.Add(lLQ0.ELQe.ULf1(426612));
			list.Add(lLQ0.ELQe.ULf1(427284));
			list.Add(lLQ0.ELQe.ULf1(46706));
			list.Add(lLQ0.ELQe.ULf1(427306));
			list.Add(lLQ0.ELQe.ULf1(427330));
			list.Add(lLQ0.ELQe.ULf1(427364));
			list.Add(lLQ0.ELQe.ULf1(427382));
			list.Add(lLQ0.ELQe.ULf1(427410));
			list.Add(lLQ0.ELQe.ULf1(427428));
			list.Add(lLQ0.ELQe.ULf1(427446));
			StandardFamilies = list;
			List<string> list2 = new List<string>();
			list2.Add(lLQ0.ELQe.ULf1(140702));
			list2.Add(lLQ0.ELQe.ULf1(427458));
			list2.Add(lLQ0.ELQe.ULf1(427476));
			list2.Add(lLQ0.ELQe.ULf1(427510));
			BundledFamilies = list2;
			List<string> list3 = new List<string>();
			list3.Add("Anivers");
			list3.Add("Quaratia Handwriting");
			list3.Add("Comrade");
			list3.Add("Galvji");
			list3.Add("Interim");
			list3.Add("Jura");
			list3.Add("Naipalam");
			list3.Add("Sofia Pro");
			list3.Add("Walkway");
			ExtraFamilies = list3;
			// Supplied families are the bundled ones, then the extra ones, then xAlf.AAle, joined
			// in that order.
			suppliedFamilies = mVap.lVD1(mVap.IV74(mVap.IV74(BundledFamilies, ExtraFamilies), xAlf.AAle));
			PVPe<string> pVPe = new PVPe<string>();
			pVPe.Add("Crisis");
			excludedFamilies = pVPe;
			// The marker name carries Major and Minor of xIFS.cIsQ, so 3 and 1 give LineH_3_1.txt
			// and each such pair gets its own check.
			checkMarkerPath = Path.Combine(k1l4.u1aU, string.Format("LineH_{0}_{1}.txt", xIFS.cIsQ.Major, xIFS.cIsQ.Minor));
			checkFamiliesOnLoad = !File.Exists(checkMarkerPath);
		}

		public tAhV Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		public string Family
		{
			get
			{
				return Format.Family;
			}
			set
			{
				Format.Family = value;
			}
		}

		public double Size
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}

		public double SizeInPoints
		{
			get
			{
				// Derived from Size, which is held in pixels.
				return NumericExtensions.PixelsToPoints(Size);
			}
			set
			{
				Size = NumericExtensions.PixelsToPoints(value);
			}
		}

		public int Weight
		{
			get
			{
				return Format.Weight;
			}
		}

		public bool Bold
		{
			get
			{
				return Format.Bold;
			}
			set
			{
				Format.Bold = value;
			}
		}

		public AxFontStyle Style
		{
			get
			{
				return Format.Style;
			}
		}

		public bool Italic
		{
			get
			{
				return Format.Italic;
			}
			set
			{
				Format.Italic = value;
			}
		}

		public int Stretch
		{
			get
			{
				return Format.Stretch;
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
				return Format.CharacterSpacing;
			}
		}

		public FontSpec(string family, double size)
		{
			DLvO.MTTr();
			// Only family and size are set; underline starts false and the other style settings
			// come from a new tAhV for the family.
			Format = new tAhV(family);
			Size = size;
		}

		public FontSpec Copy()
		{
			// Only family and size carry over; bold, italic, underline and other Format settings
			// of this font are not copied.
			return new FontSpec(Family, Size);
		}

		public FontSpec ToBold()
		{
			// Like Copy, this starts from family and size only, so italic and underline of the
			// source are dropped before bold is set.
			FontSpec font = new FontSpec(Family, Size);
			font.Bold = true;
			return font;
		}

		public FontSpec ToItalic()
		{
			// Arial gets its italic from a separate "Arial Oblique" family; every other family
			// keeps its name and relies on the Italic flag.
			string family = (Family != "Arial") ? Family : "Arial Oblique";
			FontSpec font = new FontSpec(family, Size);
			font.Italic = true;
			return font;
		}

		public FontSpec ToUnderline()
		{
			FontSpec font = new FontSpec(Family, Size);
			font.Underline = true;
			return font;
		}

		public FontSpec ToBoldUnderline()
		{
			FontSpec font = new FontSpec(Family, Size);
			font.Underline = true;
			font.Bold = true;
			return font;
		}

		public override string ToString()
		{
			// Size is in pixels, not points, e.g. "Arial,16".
			return Family + "," + Size;
		}

		public static string ScaleTo96String(double value, double dpi)
		{
			// Scales back to 96 dpi, rounded to three places: 18 at 144 dpi gives 18*96/144 = 12,
			// and 10 at 72 dpi gives 13.333.
			return NumericExtensions.Round(value * 96.0 / dpi, 3, MidpointRounding.AwayFromZero).ToString();
		}

		public static double ParseAndScaleFrom96(object value, double dpi)
		{
			// The value must be a string or the cast throws; "12" at 144 dpi gives 12*144/96 = 18.
			return NumericExtensions.Round(double.Parse((string)value) * dpi / 96.0, 3, MidpointRounding.AwayFromZero);
		}

		public static double ScaleFrom96(double value, double dpi)
		{
			return NumericExtensions.Round(value * dpi / 96.0, 3, MidpointRounding.AwayFromZero);
		}

		public static double ScaleSize(double value, double dpi)
		{
			// Same as ScaleFrom96: a size stored at 96 dpi is scaled to the target dpi.
			return ScaleFrom96(value, dpi);
		}

		public static double ScaleTo96(double value, double dpi)
		{
			return NumericExtensions.Round(value * 96.0 / dpi, 3, MidpointRounding.AwayFromZero);
		}

		public static bool IsFamilyUsable(object family, object text)
		{
			// Rejection order is empty or whitespace family, then an excluded family, then any
			// text containing "Jura"; text must not be null, since Contains is called on it.
			if (string.IsNullOrWhiteSpace((string)family))
			{
				return false;
			}
			if (ExcludedFamilies.Contains((string)family))
			{
				return false;
			}
			return !((string)text).Contains("Jura");
		}

		public static IEnumerable<string> GetFamilies(bool includeStandard)
		{
			// The first call loads and checks the installed families; later calls return the same
			// list objects, so callers see removals made after they got them.
			if (installedFamilies == null)
			{
				LoadFamilies();
			}
			return (!includeStandard) ? installedFamilies : familiesWithStandard;
		}

		public static bool HasFamily(object family, bool includeStandard)
		{
			return GetFamilies(includeStandard).IVRU((string)family);
		}

		public static IEnumerable<string> GetKnownFamilies()
		{
			// Installed families that are also supplied, combined with StandardFamilies through
			// mVap; the result is stored in the cache on the first call only.
			return (knownFamilies = knownFamilies ?? mVap.pVDM(mVap.VVCV(mVap.IV74(GetFamilies(false).Intersect(suppliedFamilies), StandardFamilies))));
		}

		public static IEnumerable<string> GetOtherFamilies()
		{
			// Installed families minus the known ones, via JVPu; it reads installedFamilies
			// directly rather than through GetFamilies.
			return installedFamilies.JVPu(GetKnownFamilies());
		}

		public static bool IsStyleVariant(object family)
		{
			// Matching is on the lower-cased name: a family is a style variant if it is in
			// styleVariantFamilies or contains any of three fixed substrings.
			string text = ((string)family).ToLower();
			if (styleVariantFamilies.Contains(text) || text.Contains(lLQ0.ELQe.ULf1(426766)) || text.Contains(lLQ0.ELQe.ULf1(426790)))
			{
				return true;
			}
			return text.Contains(lLQ0.ELQe.ULf1(426808));
		}

		public static string MapFamily(object family)
		{
			// Names not in the alias table pass through unchanged; "North" maps to NorthFamily.
			if (!familyAliases.ContainsKey((string)family))
			{
				return (string)family;
			}
			return familyAliases[(string)family];
		}

		public static string UnmapFamily(object family)
		{
			// Reverse lookup: NorthFamily gives back "North", and any other name is returned as
			// is.
			if (!familyAliases.ContainsValue((string)family))
			{
				return (string)family;
			}
			return familyAliases.GetKeyFromValue((string)family);
		}

		private static void LoadFamilies()
		{
			// The list comes from B12G.C123.Information.WLJ0() and is sorted before the standard
			// families are merged in.
			installedFamilies = new PVPe<string>(B12G.C123.Information.WLJ0());
			installedFamilies.Sort();
			familiesWithStandard = mVap.hVCN(mVap.VVCV(mVap.IV74(installedFamilies, StandardFamilies)));
			familiesWithStandard.Sort();
			new Size2D(-1.0, -1.0);
			// With the marker present at type load, fonts are not test-measured and the lists stay
			// as loaded.
			if (!CheckFamiliesOnLoad)
			{
				return;
			}
			// The marker is written before measuring, so if measuring a font ends the process, the
			// file stays and the next start skips this loop.
			WriteCheckMarker();
			foreach (string item in mVap.lVD1(installedFamilies))
			{
				try
				{
					// Each family is measured at the size from yUir.Current with the fixed
					// arguments shown; any exception moves it from installed to excluded.
					FontSpec font = new FontSpec(item, yUir.Current.sUYx());
					TextRendererBase.MeasureText(item, font, LineHeightOptions.Default, 10000.0, true);
				}
				catch (Exception)
				{
					ExcludedFamilies.Add(item);
					installedFamilies.Remove(item);
				}
			}
			// Deleted only after every family was measured, so an interrupted check leaves the
			// marker in place.
			DeleteCheckMarker();
		}

		private static PVPe<string> ExcludedFamilies
		{
			get
			{
				return excludedFamilies;
			}
		}

		private static void WriteCheckMarker()
		{
			DateTime now = DateTime.Now;
			// Overwrites rather than appends: the current time, a line break, then the text from
			// B12G.C123.Information.hLJv().
			WriteMarkerFile(string.Concat(now, "\r\n", B12G.C123.Information.hLJv()), false);
		}

		private static void DeleteCheckMarker()
		{
			try
			{
				// An IOException is ignored; the marker then stays and later starts skip the
				// check.
				File.Delete(checkMarkerPath);
			}
			catch (IOException)
			{
			}
		}

		private static void WriteMarkerFile(object text, bool append = true)
		{
			try
			{
				// Only IOException is caught, so other failures such as denied access reach the
				// caller.
				StreamWriter textWriter = new StreamWriter(checkMarkerPath, append);
				textWriter.Write((string)text);
				textWriter.Close();
			}
			catch (IOException)
			{
			}
		}

		// The names below are the ones build A's callers use (they knew this class as FontServices.FontSpec);
		// each is the member above of the same meaning.

		public tAhV HAQ1()
		{
			return Format;
		}

		public void RAQU(tAhV value)
		{
			Format = value;
		}

		public double PAQq()
		{
			return Size;
		}

		public void OAQL(double value)
		{
			Size = value;
		}

		public double oAQs()
		{
			// Read-only counterpart of SizeInPoints.
			return SizeInPoints;
		}

		public FontSpec GAo7()
		{
			return Copy();
		}

		public FontSpec gAok()
		{
			return ToBold();
		}

		public FontSpec uAoD()
		{
			return ToItalic();
		}

		public FontSpec PAoR()
		{
			return ToUnderline();
		}

		public FontSpec iAoC()
		{
			return ToBoldUnderline();
		}

		public static string aAo6(double value, double dpi)
		{
			return ScaleTo96String(value, dpi);
		}

		public static double XAoP(object value, double dpi)
		{
			return ParseAndScaleFrom96(value, dpi);
		}

		public static double zAo8(double value, double dpi)
		{
			return ScaleTo96(value, dpi);
		}

		public static double PAo4(double value, double dpi)
		{
			return ScaleSize(value, dpi);
		}

		public static double wAo5(double value, double dpi)
		{
			return ScaleFrom96(value, dpi);
		}

		public static bool rAQr(object family)
		{
			return IsStyleVariant(family);
		}

		public static IEnumerable<string> qAo2(bool includeStandard)
		{
			return GetFamilies(includeStandard);
		}

		public static bool UAop(object family, bool includeStandard)
		{
			return HasFamily(family, includeStandard);
		}

		public static IEnumerable<string> hAoz()
		{
			return GetKnownFamilies();
		}

		public static IEnumerable<string> CAQx()
		{
			return GetOtherFamilies();
		}

		public static bool HAQm()
		{
			// Returns the flag fixed at type load, not the marker file's current state.
			return CheckFamiliesOnLoad;
		}

		public static string JAQe
		{
			get
			{
				// NorthFamily is the alias target of "North".
				return NorthFamily;
			}
		}

		/// <summary>The family name as shown: an aliased family gives its shown name.</summary>
		public static string CAQg(object family)
		{
			return MapFamily(family);
		}

		/// <summary>The family name as stored, from the name the user typed or picked.</summary>
		public static string YAQN(object family)
		{
			return UnmapFamily(family);
		}
	}
}
