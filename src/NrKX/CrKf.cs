/*
 * Describes a font by four aspects (family, weight, style and stretch), and each aspect carries a
 * value, an overridden flag and an indeterminate flag. Static dictionaries keyed by these font
 * values cache several things: installed faces per family, resolved and closest matches,
 * registered applied names, and quoted family lists. RegisterName and RegisterNames fill the name
 * and family-list caches. ResolveInstalled, GetClosestInstalled and GetRegisteredMatch read the
 * installed and registered fonts to pick a concrete face. Equality and hashing use only the four
 * aspect values, so any two instances with equal aspects share every cache entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.Platform;
using BGc;
using FHt;
using fraD;
using hUM;
using kHp;
using l50;
using Quaratia.Model.Style;
using MathUtilities;
using orKY;
using qreK;
using rHg;
using Trex;
using vreM;
using vrr2;

namespace NrKX
{
	public class CrKf : ICloneable
	{
		public static readonly string DefaultFamily;
		public string familyValue = DefaultFamily;
		public bool familyOverridden = true;
		public bool familyIndeterminate;
		/// <summary>
		/// Set by GetInstalledFonts on the cached faces it returns, and from then on the weight
		/// setters throw. Copy does not carry this flag over, so a copy of an installed face can be
		/// changed.
		/// </summary>
		private bool isInstalled;
		private int weightValue = 400;
		private bool weightOverridden = true;
		private bool weightIndeterminate;
		public AxFontStyle styleValue;
		public bool styleOverridden = true;
		public bool styleIndeterminate;
		public int stretchValue = 5;
		public bool stretchOverridden = true;
		public bool stretchIndeterminate;
		public string FaceName;
		public string FullName;
		public string FilePath;
		private string tag = "";
		private bool isMarked;
		private double characterSpacingValue;
		/// <summary>
		/// Every static dictionary keyed by CrKf hashes on family, weight, style and stretch only,
		/// so lookups match by value and not by instance.
		/// </summary>
		private static readonly Dictionary<CrKf, CrKf> ResolvedFonts;
		public static readonly Dictionary<CrKf, string> AppliedFontNames;
		private static readonly Dictionary<CrKf, string> FamilyLists;
		private static readonly Dictionary<string, IGt<CrKf>> FontsByFamily;
		private static readonly Dictionary<string, List<CrKf>> InstalledFontsByFamily;
		private static readonly Dictionary<CrKf, CrKf> MatchedFonts;

		/// <summary>
		/// True only when the family is overridden and also determinate. HasWeightOverride,
		/// HasStyleOverride and HasStretchOverride apply the same rule to their own aspects.
		/// </summary>
		[SpecialName]
		public bool HasFamilyOverride()
		{
			if (familyOverridden)
			{
				return !familyIndeterminate;
			}
			return false;
		}

		[SpecialName]
		public int GetWeight()
		{
			return weightValue;
		}

		/// <summary>
		/// Throws on installed faces, and so do the Weight, Bold, Overridden and Indeterminate
		/// setters, because they all route through this method and the other weight flag setters.
		/// </summary>
		[SpecialName]
		public void SetWeight(int a)
		{
			if (isInstalled)
			{
				throw new Exception();
			}
			weightValue = a;
		}

		[SpecialName]
		public bool IsWeightOverridden()
		{
			return weightOverridden;
		}

		[SpecialName]
		public void SetWeightOverridden(bool a)
		{
			if (isInstalled)
			{
				throw new Exception();
			}
			weightOverridden = a;
		}

		[SpecialName]
		public bool IsWeightIndeterminate()
		{
			return weightIndeterminate;
		}

		[SpecialName]
		public void SetWeightIndeterminate(bool a)
		{
			if (isInstalled)
			{
				throw new Exception();
			}
			weightIndeterminate = a;
		}

		[SpecialName]
		public bool HasWeightOverride()
		{
			if (IsWeightOverridden())
			{
				return !IsWeightIndeterminate();
			}
			return false;
		}

		[SpecialName]
		public bool HasStyleOverride()
		{
			if (styleOverridden)
			{
				return !styleIndeterminate;
			}
			return false;
		}

		[SpecialName]
		public bool HasStretchOverride()
		{
			if (stretchOverridden)
			{
				return !stretchIndeterminate;
			}
			return false;
		}

		/// <summary>
		/// True when any one of the four aspects is indeterminate. The setter writes stretch and
		/// style before the weight call, so on an installed face those two fields are already
		/// changed when the weight call throws.
		/// </summary>
		public bool Indeterminate
		{
			get
			{
				if (familyIndeterminate)
				{
					return true;
				}
				if (IsWeightIndeterminate())
				{
					return true;
				}
				if (styleIndeterminate)
				{
					return true;
				}
				return stretchIndeterminate;
			}
			set
			{
				stretchIndeterminate = value;
				styleIndeterminate = value;
				SetWeightIndeterminate(value);
				familyIndeterminate = value;
			}
		}

		/// <summary>
		/// The family counts only when includeFamily is set; for example, an instance whose only
		/// override is its family returns false by default.
		/// </summary>
		public bool HasAnyOverride(bool includeFamily = false)
		{
			if (HasWeightOverride() || HasStyleOverride() || HasStretchOverride())
			{
				return true;
			}
			if (!includeFamily)
			{
				return false;
			}
			return HasFamilyOverride();
		}

		public bool Overridden
		{
			set
			{
				stretchOverridden = value;
				styleOverridden = value;
				SetWeightOverridden(value);
				familyOverridden = value;
			}
		}

		/// <summary>
		/// Does nothing for a null source. Otherwise each overridden flag becomes the negation of
		/// wrrC.Sn5A applied to the source's entry and this instance's current value.
		/// </summary>
		public void SetOverriddenFrom(ObjectStyle source)
		{
			if (source == null)
			{
				return;
			}
			familyOverridden = !wrrC.Sn5A<string>(source.FontNameEntry(), Family);
			SetWeightOverridden(!wrrC.Sn5A<int>(source.FontWeightEntry(), Weight));
			styleOverridden = !wrrC.Sn5A<AxFontStyle>(source.FontStyleEntry(), Style);
			stretchOverridden = !wrrC.Sn5A<int>(source.FontStretchEntry(), Stretch);
		}

		[SpecialName]
		public string GetTag()
		{
			return tag;
		}

		[SpecialName]
		public void SetTag(string a)
		{
			tag = a;
		}

		[SpecialName]
		public bool IsMarked()
		{
			return isMarked;
		}

		[SpecialName]
		public void SetMarked(bool a)
		{
			isMarked = a;
		}

		/// <summary>
		/// Assigning the Family, Weight, Style or Stretch property marks that aspect as overridden
		/// and determinate. Constructors that copy flags afterwards therefore overwrite these
		/// defaults.
		/// </summary>
		public string Family
		{
			get
			{
				return familyValue;
			}
			set
			{
				familyValue = value;
				familyOverridden = true;
				familyIndeterminate = false;
			}
		}

		public int Weight
		{
			get
			{
				return GetWeight();
			}
			set
			{
				SetWeight(value);
				SetWeightOverridden(true);
				SetWeightIndeterminate(false);
			}
		}

		/// <summary>
		/// BoolOverride.TRUE gives 700 and FALSE gives 400. Any other value, or null, falls back to
		/// the stored weight when weight is an active override, and otherwise to -1, which
		/// IsUnsetWeight detects.
		/// </summary>
		public int GetOverrideWeight(BoolOverride? overrideBold)
		{
			if (overrideBold.HasValue)
			{
				switch (overrideBold.GetValueOrDefault())
				{
				case BoolOverride.TRUE:
					return 700;
				case BoolOverride.FALSE:
					return 400;
				}
			}
			return HasWeightOverride() ? GetWeight() : (-1);
		}

		/// <summary>
		/// Runs only when wrrC.en54 accepts the override, and it goes through Bold, so the weight
		/// becomes 700 or 400 and is marked as overridden.
		/// </summary>
		public void ApplyBoldOverride(Ores boldOverride)
		{
			if (wrrC.en54(boldOverride))
			{
				Bold = boldOverride.Mnyl();
			}
		}

		public AxFontStyle Style
		{
			get
			{
				return styleValue;
			}
			set
			{
				styleValue = value;
				styleOverridden = true;
				styleIndeterminate = false;
			}
		}

		/// <summary>
		/// Follows the same pattern as GetOverrideWeight, but returns AxFontStyle.None in place of
		/// -1 when no style override is active.
		/// </summary>
		public AxFontStyle GetOverrideStyle(BoolOverride? overrideItalic)
		{
			if (overrideItalic.HasValue)
			{
				switch (overrideItalic.GetValueOrDefault())
				{
				case BoolOverride.TRUE:
					return AxFontStyle.Italic;
				case BoolOverride.FALSE:
					return AxFontStyle.Normal;
				}
			}
			return HasStyleOverride() ? styleValue : AxFontStyle.None;
		}

		public void ApplyItalicOverride(Ores italicOverride)
		{
			if (wrrC.en54(italicOverride))
			{
				Italic = italicOverride.Mnyl();
			}
		}

		public int Stretch
		{
			get
			{
				return stretchValue;
			}
			set
			{
				stretchValue = value;
				stretchOverridden = true;
				stretchIndeterminate = false;
			}
		}

		public double CharacterSpacing
		{
			get
			{
				return characterSpacingValue;
			}
			set
			{
				characterSpacingValue = value;
			}
		}

		public CrKf(string family)
		{
			Lraj.eraw.uYtZJ6();
			Family = family;
		}

		public CrKf(string family, int weight, AxFontStyle style, int stretch, double characterSpacing = 0.0)
		{
			Lraj.eraw.uYtZJ6();
			Family = family;
			Weight = weight;
			Style = style;
			Stretch = stretch;
			CharacterSpacing = characterSpacing;
		}

		/// <summary>
		/// A null argument makes that aspect indeterminate but leaves its overridden flag at the
		/// field default of true. The stretch branch returns early, and CharacterSpacing stays 0 in
		/// both cases.
		/// </summary>
		public CrKf(string familyName, int? weight, AxFontStyle? fontStyle, int? stretch)
		{
			Lraj.eraw.uYtZJ6();
			if (familyName != null)
			{
				Family = familyName;
				familyIndeterminate = false;
			}
			else
			{
				familyIndeterminate = true;
			}
			if (weight.HasValue)
			{
				Weight = weight.Value;
				SetWeightIndeterminate(false);
			}
			else
			{
				SetWeightIndeterminate(true);
			}
			if (fontStyle.HasValue)
			{
				Style = fontStyle.Value;
				styleIndeterminate = false;
			}
			else
			{
				styleIndeterminate = true;
			}
			if (!stretch.HasValue)
			{
				stretchIndeterminate = true;
				return;
			}
			Stretch = stretch.Value;
			stretchIndeterminate = false;
		}

		/// <summary>
		/// A null GreV clears the aspect's overridden flag and keeps the field default value.
		/// Otherwise the value goes through the property setter first, and then the GreV flags
		/// replace the flags that the setter wrote.
		/// </summary>
		public CrKf(GreV<string> overrideFamily, GreV<int> overrideWeight, GreV<AxFontStyle> overrideStyle, GreV<int> overrideStretch)
		{
			Lraj.eraw.uYtZJ6();
			if (!(overrideFamily != null))
			{
				familyOverridden = false;
			}
			else
			{
				Family = overrideFamily.Value;
				familyOverridden = overrideFamily.Overridden;
				familyIndeterminate = overrideFamily.Indeterminate;
			}
			if (!(overrideWeight != null))
			{
				SetWeightOverridden(false);
			}
			else
			{
				Weight = overrideWeight.Value;
				SetWeightOverridden(overrideWeight.Overridden);
				SetWeightIndeterminate(overrideWeight.Indeterminate);
			}
			if (!(overrideStyle != null))
			{
				styleOverridden = false;
			}
			else
			{
				Style = overrideStyle.Value;
				styleOverridden = overrideStyle.Overridden;
				styleIndeterminate = overrideStyle.Indeterminate;
			}
			if ((overrideStretch != null))
			{
				Stretch = overrideStretch.Value;
				stretchOverridden = overrideStretch.Overridden;
				stretchIndeterminate = overrideStretch.Indeterminate;
			}
			else
			{
				stretchOverridden = false;
			}
		}

		/// <summary>
		/// Checks the installed faces of the family with jHD.b2eI twice, once with a bold predicate
		/// and once with a non-bold predicate, and returns true only if both checks pass.
		/// </summary>
		[SpecialName]
		public bool HasBoldAndRegular()
		{
			List<CrKf> list = GetFamilyFonts();
			if (!jHD.b2eI<CrKf>(list, new VHP<CrKf, bool>(fontProps => fontProps.Bold)))
			{
				return false;
			}
			return jHD.b2eI<CrKf>(list, new VHP<CrKf, bool>(fontProps => !fontProps.Bold));
		}

		/// <summary>
		/// Only a weight of exactly 700 reads as bold, so 600 or 800 read as not bold. Setting the
		/// property writes 700 or 400.
		/// </summary>
		public bool Bold
		{
			get
			{
				return IsBoldWeight(Weight);
			}
			set
			{
				Weight = WeightFromBold(value);
			}
		}

		public static int WeightFromBold(bool value)
		{
			if (value)
			{
				return 700;
			}
			return 400;
		}

		public static bool IsBoldWeight(int weight)
		{
			return weight == 700;
		}

		public static bool IsUnsetWeight(int overrideWeight)
		{
			return overrideWeight == -1;
		}

		[SpecialName]
		public bool HasItalicAndNormal()
		{
			List<CrKf> source = GetFamilyFonts();
			if (!jHD.b2eI<CrKf>(source, new VHP<CrKf, bool>(fontProps => fontProps.Italic)))
			{
				return false;
			}
			return jHD.b2eI<CrKf>(source, new VHP<CrKf, bool>(fontProps => !fontProps.Italic));
		}

		public bool Italic
		{
			get
			{
				return i5Q.pqlB(Style);
			}
			set
			{
				Style = StyleFromItalic(value);
			}
		}

		public static AxFontStyle StyleFromItalic(bool value)
		{
			if (value)
			{
				return AxFontStyle.Italic;
			}
			return AxFontStyle.Normal;
		}

		/// <summary>
		/// Results are cached in ResolvedFonts, including the case where the result is this
		/// instance. When DrKi.unWB accepts the family, the closest installed face is used.
		/// Otherwise the method collects the family names from DrKi.jnWX that overlap Family as
		/// substrings, then searches their installed faces for one whose registered applied name
		/// equals this instance's. It keeps this instance if that search finds nothing.
		/// </summary>
		public CrKf ResolveInstalled()
		{
			if (ResolvedFonts.ContainsKey(this))
			{
				return ResolvedFonts[this];
			}
			CrKf result = this;
			if (DrKi.unWB(Family, true))
			{
				result = GetClosestInstalled();
			}
			else
			{
				string fullName = GetAppliedName();
				IEnumerable<string> candidates = jHD.G2Em<string>(DrKi.jnWX(true), new VHP<string, bool>(MatchesFamily));
				if (!aUs.D2qK(fullName) && !jHD.IsEmpty(candidates))
				{
					CrKf match = jHD.i2e2<CrKf>(jHD.D2EN<string, CrKf>(candidates, new VHP<string, IEnumerable<CrKf>>(GetInstalledFonts), false), new wHn<CrKf>(typeface => typeface.GetAppliedName() == fullName));
					if (op_Inequality(match, null))
					{
						result = match;
					}
				}
			}
			ResolvedFonts[this] = result;
			return result;
		}

		/// <summary>
		/// When the applied-name slot for this font value already holds a different name, the
		/// weight is shifted by one at a time, up to ten times, until a free slot or the same name
		/// turns up. For example, weight 400 tries 401 through 410, and a weight of 990 or more
		/// steps down instead. This changes the weight of the instance itself.
		/// </summary>
		public void RegisterName(string name, string suitableBold = "")
		{
			if (aUs.Y2qf(name))
			{
				string existing = GetAppliedName();
				if (existing == null)
				{
					AppliedFontNames[this] = name;
				}
				else if (existing != name)
				{
					int step = (Weight >= 990) ? (-1) : 1;
					for (int attempt = 0; attempt < 10; attempt++)
					{
						Weight = Weight + step;
						existing = GetAppliedName();
						if (existing == null)
						{
							AppliedFontNames[this] = name;
							break;
						}
						if (existing == name)
						{
							break;
						}
					}
				}
			}
			// An explicit suitableBold string is stored as the family list exactly as given.
			// Otherwise a family list is built from name.
			if (aUs.D2qK(suitableBold))
			{
				BuildFamilyList(name);
			}
			else
			{
				FamilyLists[this] = suitableBold;
			}
			// Whether the applied name was registered or not, this instance is added to
			// FontsByFamily under its current Family, and GetRegisteredMatch later searches that
			// collection.
			if (FontsByFamily.ContainsKey(Family))
			{
				FontsByFamily[Family].Add(this);
			}
			else
			{
				FontsByFamily[Family] = jHD.Y2eP<CrKf>(this);
			}
		}

		/// <summary>
		/// Collects candidate names in order: the given name, then a shortened base name when the
		/// name ends with a certain suffix, then the applied name of a plain CrKf built from Family
		/// with the same stretch, and then Family itself. B7o.O78.Information.BFAy receives the
		/// list. The kept entries are then joined and wrapped in the same marker at both ends, and
		/// the result is cached in FamilyLists.
		/// </summary>
		private void BuildFamilyList(string family)
		{
			if (aUs.D2qK(family))
			{
				family = B7o.O78.Information.cFAH(this);
			}
			List<string> names = new List<string>();
			names.Add(family);
			if (!aUs.D2qK(family) && family.EndsWith(xraI.qESJ(264366)))
			{
				int index = family.IndexOf(xraI.qESJ(439980));
				// Requiring index > 0 ensures the base name is never empty; a marker at position 0
				// adds no base name.
				if (index > 0)
				{
					string baseName = family.Substring(0, index);
					if (baseName != Family)
					{
						names.Add(baseName);
					}
				}
			}
			if (family != Family)
			{
				// This plain instance has the default weight of 400 and the default style, so its
				// applied name is looked up for that variant rather than for this instance's
				// weight.
				CrKf crKf = new CrKf(Family);
				crKf.Stretch = Stretch;
				names.Add(crKf.GetAppliedName());
				names.Add(Family);
			}
			B7o.O78.Information.BFAy(names, this);
			FamilyLists[this] = xraI.qESJ(92696) + string.Join(xraI.qESJ(440000), jHD.f2eV<string>(jHD.G2Em<string>(names, new VHP<string, bool>(font => aUs.Y2qf(font))))) + xraI.qESJ(92696);
		}

		public static void RegisterNames(Dictionary<CrKf, string> fontAliases, Dictionary<CrKf, string> appliedFontNames)
		{
			foreach (KeyValuePair<CrKf, string> current in fontAliases)
			{
				// Passes null as suitableBold when appliedFontNames has no entry for the key.
				current.Key.RegisterName(current.Value, jHD.G21f<CrKf, string>(appliedFontNames, current.Key, null));
			}
		}

		[SpecialName]
		public string GetAppliedName()
		{
			return jHD.G21f<CrKf, string>(AppliedFontNames, this, null);
		}

		/// <summary>
		/// Returns this instance when nothing is registered for its family. Otherwise the
		/// registered list goes to FindClosest in the mode that can return this instance unchanged.
		/// </summary>
		public CrKf GetRegisteredMatch()
		{
			if (FontsByFamily.ContainsKey(Family))
			{
				return FindClosest(FontsByFamily[Family], true);
			}
			return this;
		}

		/// <summary>
		/// Rounds to a multiple of 50; the rounding rule belongs to MathExtensions.TruncateToMultiple.
		/// </summary>
		public static int RoundWeight(int weight)
		{
			return MathExtensions.TruncateToMultiple(weight, 50);
		}

		/// <summary>
		/// Returns this instance when rounding changes nothing. Otherwise it returns a copy whose
		/// weight is clamped to the range 100 to 900, so a rounded value of 950 becomes 900. A
		/// weight of 250 in one specific family becomes 100 instead.
		/// </summary>
		public CrKf WithRoundedWeight()
		{
			int num = RoundWeight(Weight);
			if (num == Weight)
			{
				return this;
			}
			CrKf crKf = Copy();
			crKf.Weight = ((Weight == 250 && Family == xraI.qESJ(440012)) ? 100 : MathExtensions.Clamp(num, 100, 900));
			return crKf;
		}

		/// <summary>
		/// The argument is cast to string. Names containing the marker are split on commas, and
		/// each part is trimmed of spaces, tabs and single quotes, formatted, and combined by
		/// jHD.V2e0, after which trailing commas and spaces are removed.
		/// </summary>
		public static string FormatFontName(object fontName)
		{
			if (((string)fontName).Contains(xraI.qESJ(3172)))
			{
				return jHD.V2e0<string>(((string)fontName).Split(new[] { ',' }, StringSplitOptions.None), new VHP<string, string>(family => aUs.p2YG(xraI.qESJ(558786), new object[] { family.Trim(' ', '\t', '\'') }))).TrimEnd(',', ' ');
			}
			return aUs.p2YG(xraI.qESJ(317346), new object[] { ((string)fontName).Trim(' ', '\t', '\'') });
		}

		/// <summary>
		/// Builds the list lazily on first use from the applied name.
		/// </summary>
		public string GetFamilyList()
		{
			if (!FamilyLists.ContainsKey(this))
			{
				BuildFamilyList(GetAppliedName());
			}
			return FamilyLists[this];
		}

		/// <summary>
		/// Each family name is queried only once. Later calls return the same cached list, so
		/// callers share it, and every face in it is marked as installed.
		/// </summary>
		public static List<CrKf> GetInstalledFonts(object familyObject)
		{
			string fontFamilyName = (string)familyObject;
			if (InstalledFontsByFamily.ContainsKey(fontFamilyName))
			{
				return InstalledFontsByFamily[fontFamilyName];
			}
			List<CrKf> result = jHD.c2ed<CrKf>(B7o.O78.Information.wFAQ(fontFamilyName));
			foreach (CrKf item in result)
			{
				item.isInstalled = true;
			}
			InstalledFontsByFamily[fontFamilyName] = result;
			return result;
		}

		[SpecialName]
		public List<CrKf> GetFamilyFonts()
		{
			return GetInstalledFonts(Family);
		}

		/// <summary>
		/// An indeterminate font returns itself without caching. When jHD.pqo holds for the
		/// installed list, the result is a copy made fully overridden and determinate. Otherwise
		/// the best-scoring installed face is chosen, and MatchedFonts caches that result under
		/// this font value.
		/// </summary>
		public CrKf GetClosestInstalled()
		{
			if (Indeterminate)
			{
				return this;
			}
			CrKf cached = jHD.G21f<CrKf, CrKf>(MatchedFonts, this, null);
			if (!op_Equality(cached, null))
			{
				return cached;
			}
			List<CrKf> list = GetInstalledFonts(Family);
			CrKf result;
			if (jHD.pqo(list))
			{
				result = Copy();
				result.Overridden = true;
				result.Indeterminate = false;
			}
			else
			{
				result = FindClosest(list, false);
			}
			MatchedFonts[this] = result;
			return result;
		}

		/// <summary>
		/// With useSuitableBold set, this instance is returned unchanged when it has no override,
		/// family included, or when jHD.D21i accepts the collection and this instance. Otherwise
		/// the face with the highest zFAX score wins. The strict comparison keeps the first face
		/// among equal scores, and an empty collection gives null.
		/// </summary>
		private CrKf FindClosest(IEnumerable<CrKf> family, bool useSuitableBold = false)
		{
			if (useSuitableBold)
			{
				if (!HasAnyOverride(true))
				{
					return this;
				}
				if (jHD.D21i<CrKf>(family, this))
				{
					return this;
				}
			}
			CrKf result = null;
			int best = int.MinValue;
			foreach (CrKf item in family)
			{
				int score = B7o.O78.Information.zFAX(this, item);
				if (score > best)
				{
					best = score;
					result = item;
				}
			}
			return result;
		}

		/// <summary>
		/// A non-null first argument is cast to CrKf and compared through EqualsFont, so a null
		/// second argument gives false. Two nulls compare as equal.
		/// </summary>
		[SpecialName]
		public static bool op_Equality(object a, object b)
		{
			if (a != null)
			{
				return ((CrKf)a).EqualsFont((CrKf)b);
			}
			return b == null;
		}

		[SpecialName]
		public static bool op_Inequality(object a, object b)
		{
			return !op_Equality(a, b);
		}

		public override bool Equals(object a)
		{
			return EqualsFont(a as CrKf);
		}

		/// <summary>
		/// Ignores CharacterSpacing, the tag, the mark and all overridden and indeterminate flags.
		/// </summary>
		public bool EqualsFont(CrKf that)
		{
			if ((object)that == null)
			{
				return false;
			}
			if (Family != that.Family)
			{
				return false;
			}
			if (Weight != that.Weight)
			{
				return false;
			}
			if (Style != that.Style)
			{
				return false;
			}
			return Stretch == that.Stretch;
		}

		/// <summary>
		/// Combines the same four aspects that EqualsFont compares, using 397 as the multiplier, so
		/// equal fonts produce equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return ((Family.GetHashCode() * 397 ^ Weight) * 397 ^ Style.GetHashCode()) * 397 ^ Stretch.GetHashCode();
		}

		[SpecialName]
		public string GetDescription()
		{
			if (Indeterminate)
			{
				return xraI.qESJ(440018);
			}
			return B7o.O78.Information.DFAW(this);
		}

		public override string ToString()
		{
			return string.Format(xraI.qESJ(440028), Family, GetAppliedName(), Weight, Style, Stretch);
		}

		object ICloneable.Clone()
		{
			return Copy();
		}

		/// <summary>
		/// The constructor marks every aspect as overridden and determinate, so the source's flags
		/// are copied afterwards to restore them. The mark and the installed flag are not carried
		/// over.
		/// </summary>
		public CrKf Copy()
		{
			CrKf crKf = new CrKf(Family, Weight, Style, Stretch, CharacterSpacing);
			crKf.SetTag(GetTag());
			crKf.familyOverridden = familyOverridden;
			crKf.familyIndeterminate = familyIndeterminate;
			crKf.SetWeightOverridden(IsWeightOverridden());
			crKf.SetWeightIndeterminate(IsWeightIndeterminate());
			crKf.styleOverridden = styleOverridden;
			crKf.styleIndeterminate = styleIndeterminate;
			crKf.stretchOverridden = stretchOverridden;
			crKf.stretchIndeterminate = stretchIndeterminate;
			return crKf;
		}

		/// <summary>
		/// Matches when either name contains the other, so for example "Sans" and "Sans Light"
		/// match in both directions.
		/// </summary>
		private bool MatchesFamily(string fullName)
		{
			if (fullName.Contains(Family))
			{
				return true;
			}
			return Family.Contains(fullName);
		}
	}
}
