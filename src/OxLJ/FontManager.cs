/*
 * Finds DirectWrite fonts by family name across the system font collection and any packaged font
 * collections, all through one shared factory. The constructor builds the empty stores and then
 * calls Initialize, which registers FontLoader, fetches the system collection and records its
 * family names in _systemFamilyNames. Each packaged collection is keyed by a dictionary that maps
 * a family name to that family's index in the collection. GetFontFamilies yields the system family
 * first and then every packaged match, and FindFont scores the first matching font of each by
 * CountMatches and keeps the best.
 */
using SharpDX.DirectWrite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace OxLJ
{
	public partial class FontManager
	{
		/// <summary>
		/// Lookups scan every entry, so enumeration order decides which collection answers for a
		/// family name found in more than one key.
		/// </summary>
		private readonly Dictionary<Dictionary<string, int>, FontCollection> _packagedFontCollections;

		public int NextCollectionKey;

		public Dictionary<int, string[]> CollectionFiles;

		/// <summary>
		/// GetFontFamilies checks this set before asking the system collection for a family.
		/// </summary>
		private readonly HashSet<string> _systemFamilyNames;

		public Factory1 Factory { get; }

		public Dx4K.FontLoader FontLoader { get; private set; }

		public FontCollection SystemFontCollection { get; private set; }

		public FontManager()
		{
			VxDz.txDm.oWct5B();
			Factory = new Factory1(FactoryType.Shared);
			_packagedFontCollections = new Dictionary<Dictionary<string, int>, FontCollection>();
			NextCollectionKey = 1;
			CollectionFiles = new Dictionary<int, string[]>();
			_systemFamilyNames = new HashSet<string>();
			// Runs last because it needs Factory and _systemFamilyNames already created.
			Initialize();
		}

		/// <summary>
		/// A second call registers a new FontLoader and replaces SystemFontCollection, while names
		/// already in _systemFamilyNames stay.
		/// </summary>
		public void Initialize()
		{
			FontLoader = new Dx4K.FontLoader();
			Factory.RegisterFontCollectionLoader(FontLoader);
			// Passing false asks DirectWrite not to check for font files changed since the
			// collection was cached.
			SystemFontCollection = Factory.GetSystemFontCollection(false);
			Wgh.zgc.IT4E(GetFamilyNames(false), AddSystemFamilyName);
		}

		/// <summary>
		/// Each name is the current UI culture's name, falling back to the first localized string,
		/// and families with no names are skipped. Dictionary.Add throws if two families resolve to
		/// the same name.
		/// </summary>
		private static void BuildFamilyIndex(FontCollection collection, Dictionary<string, int> familyIndex)
		{
			string name = CultureInfo.CurrentUICulture.Name;
			for (int i = 0; i < collection.FontFamilyCount; i++)
			{
				using (FontFamily fontFamily = collection.GetFontFamily(i))
				{
					LocalizedStrings familyNames = fontFamily.FamilyNames;
					if (familyNames.Count == 0)
					{
						continue;
					}
					if (!familyNames.FindLocaleName(name, out int index))
					{
						index = 0;
					}
					string familyName = familyNames.GetString(index);
					familyIndex.Add(familyName, i);
				}
			}
		}

		public FontCollection GetFontCollection(string familyName)
		{
			// In DirectWrite, weight 400 and stretch 5 are the Normal values.
			return GetFontCollection(familyName, 400, 5, Quaratia.Platform.AxFontStyle.Normal);
		}

		/// <summary>
		/// A packaged collection wins only if its first matching font equals the request in weight,
		/// stretch and style, or the name equals the fixed string. Example: asking for weight 700
		/// in a family that only has 400 scores 2, so the loop moves on and may end at
		/// SystemFontCollection.
		/// </summary>
		public FontCollection GetFontCollection(string familyName, int weight, int stretch, Quaratia.Platform.AxFontStyle style)
		{
			weight = xxAk.dxAN.Imft(weight);
			foreach (KeyValuePair<Dictionary<string, int>, FontCollection> entry in _packagedFontCollections)
			{
				if (!entry.Key.TryGetValue(familyName, out int index))
				{
					continue;
				}
				FontWeight fontWeight = (FontWeight)weight;
				FontStretch fontStretch = (FontStretch)stretch;
				FontStyle fontStyle = txLv.FxL2.RBx4(style);
				using (FontFamily fontFamily = entry.Value.GetFontFamily(index))
				using (Font font = fontFamily.GetFirstMatchingFont(fontWeight, fontStretch, fontStyle))
				{
					if (familyName == wxDc.FxDB.bJku(207916) || CountMatches(font, fontWeight, fontStretch, fontStyle) == 3)
					{
						return entry.Value;
					}
				}
			}
			return SystemFontCollection;
		}

		/// <summary>
		/// Returns a score from 0 to 3.
		/// </summary>
		private static int CountMatches(Font font, FontWeight weight, FontStretch stretch, FontStyle style)
		{
			int matches = 0;
			if (font.Weight == weight)
			{
				matches++;
			}
			if (font.Stretch == stretch)
			{
				matches++;
			}
			if (font.Style == style)
			{
				matches++;
			}
			return matches;
		}

		/// <summary>
		/// Lazy, and packaged names come before system names, so one name can be yielded twice.
		/// </summary>
		public IEnumerable<string> GetFamilyNames(bool includePackagedFonts = false)
		{
			if (includePackagedFonts)
			{
				foreach (Dictionary<string, int> familyIndex in Wgh.zgc.gT4r<Dictionary<string, int>, FontCollection>(_packagedFontCollections))
				{
					foreach (string familyName in Wgh.zgc.gT4r<string, int>(familyIndex))
					{
						yield return familyName;
					}
				}
			}
			string cultureName = CultureInfo.CurrentUICulture.Name;
			int familyCount = SystemFontCollection.FontFamilyCount;
			for (int i = 0; i < familyCount; i++)
			{
				using (FontFamily fontFamily = SystemFontCollection.GetFontFamily(i))
				{
					if (fontFamily.FamilyNames.Count == 0)
					{
						continue;
					}
					LocalizedStrings familyNames = fontFamily.FamilyNames;
					if (!familyNames.FindLocaleName(cultureName, out int index))
					{
						index = 0;
					}
					yield return familyNames.GetString(index);
				}
			}
		}

		/// <summary>
		/// The caller owns and disposes every family yielded, as FindFont does.
		/// </summary>
		public IEnumerable<FontFamily> GetFontFamilies(string name)
		{
			if (_systemFamilyNames.Contains(name))
			{
				yield return FindFamily(SystemFontCollection, name);
			}
			foreach (KeyValuePair<Dictionary<string, int>, FontCollection> entry in _packagedFontCollections)
			{
				if (entry.Key.TryGetValue(name, out int index))
				{
					yield return entry.Value.GetFontFamily(index);
				}
			}
		}

		private static FontFamily FindFamily(FontCollection collection, string familyName)
		{
			// An unknown name falls back to family 0.
			if (!collection.FindFamilyName(familyName, out int index))
			{
				return collection.GetFontFamily(0);
			}
			return collection.GetFontFamily(index);
		}

		public void LoadFontsFromDirectory(string directory)
		{
			List<string> fontFiles = new List<string>();
			// GetFiles reads only the directory's top level, not subdirectories.
			FileInfo[] files = new DirectoryInfo(directory).GetFiles();
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo fileInfo = files[i];
				if (fileInfo.Extension == wxDc.FxDB.bJku(72248) || fileInfo.Extension == wxDc.FxDB.bJku(562210))
				{
					fontFiles.Add(fileInfo.FullName);
				}
			}
			mB4l(fontFiles.ToArray());
		}

		public Font FindFont(string familyName, Quaratia.Platform.AxFontStyle style, int weight, int stretch, string faceName = null)
		{
			// Only weights from 1 to 999 are accepted; everything else throws before any lookup.
			if (weight < 1 || weight > 999)
			{
				throw new Exception(string.Format(wxDc.FxDB.bJku(562222), weight));
			}
			weight = xxAk.dxAN.Imft(weight);
			FontWeight fontWeight = (FontWeight)weight;
			FontStretch fontStretch = (FontStretch)stretch;
			FontStyle fontStyle = txLv.FxL2.RBx4(style);
			Font bestFont = null;
			int bestMatches = 0;
			foreach (FontFamily item in GetFontFamilies(familyName))
			{
				using (FontFamily fontFamily = item)
				{
					if (fontFamily == null)
					{
						continue;
					}
					// With a face name, the first font whose face name matches returns at once,
					// and the rejected candidates are disposed.
					if (faceName != null)
					{
						using (FontList fontList = fontFamily.GetMatchingFonts(fontWeight, fontStretch, fontStyle))
						{
							for (int i = 0; i < fontList.FontCount; i++)
							{
								Font candidate = fontList.GetFont(i);
								if (txLv.FxL2.Name(candidate.FaceNames) == faceName)
								{
									bestFont?.Dispose();
									return candidate;
								}
								candidate.Dispose();
							}
						}
					}
					Font firstMatchingFont = fontFamily.GetFirstMatchingFont(fontWeight, fontStretch, fontStyle);
					int matches = CountMatches(firstMatchingFont, fontWeight, fontStretch, fontStyle);
					// Using <= keeps the earlier family on a tie and means a score of 0 never
					// replaces the initial null. Example: family A scores 2, then B scores 3, so
					// A's font is disposed and B's returns at once.
					if (matches <= bestMatches)
					{
						firstMatchingFont.Dispose();
						continue;
					}
					bestFont?.Dispose();
					bestFont = firstMatchingFont;
					bestMatches = matches;
					if (bestMatches == 3)
					{
						return bestFont;
					}
				}
			}
			// Null when no family was found or no font matched any attribute.
			return bestFont;
		}

		private void AddSystemFamilyName(string familyName)
		{
			_systemFamilyNames.Add(familyName);
		}
	}
}
