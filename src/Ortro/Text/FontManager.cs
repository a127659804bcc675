/*
 * Resolves DirectWrite fonts by family name, searching packaged font collections first in some
 * paths and the system collection in others, on top of one shared factory. Packaged collections
 * are stored with a map from family name to family index. System family names are kept in a set
 * that decides whether the system collection is queried. GetFont takes the families from
 * GetFontFamilies and scores each one's first matching font on weight, stretch and style. It
 * returns early on a face-name hit or a full match. InitializeFonts must run before any lookup,
 * because it sets the loader and the system collection.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Quaratia.Platform;
using IrEQ;
using DirectXInterop;
using NrKX;
using SharpDX.DirectWrite;
using Font = SharpDX.DirectWrite.Font;
using FontFamily = SharpDX.DirectWrite.FontFamily;
using FontStyle = SharpDX.DirectWrite.FontStyle;

namespace Ortro.Text {
  public partial class FontManager {
    readonly Factory1 factory;
    NrEm fontLoader = null!;
    FontCollection systemFontCollection = null!;
    /// <summary>
    /// Each key maps family names to indexes in its collection. Dictionary keys compare by
    /// reference, so lookups scan every entry instead of indexing by name.
    /// </summary>
    readonly Dictionary<Dictionary<string, int>, FontCollection> packagedFontCollections;
    public int NextCollectionId;
    public Dictionary<int, string[]> CollectionFontNames;
    /// <summary>
    /// GetFontFamilies asks the system collection for a name only if that name is in this set.
    /// </summary>
    readonly HashSet<string> systemFontNames;
    public Factory1 Factory {
      get { return factory; }
    }

    public NrEm FontLoader {
      get { return fontLoader; }
      private set { fontLoader = value; }
    }

    public FontCollection SystemFontCollection {
      get { return systemFontCollection; }
      private set { systemFontCollection = value; }
    }
    public FontManager() {
      factory = new Factory1(FactoryType.Shared);
      packagedFontCollections = new Dictionary<Dictionary<string, int>, FontCollection>();
      NextCollectionId = 1;
      CollectionFontNames = new Dictionary<int, string[]>();
      systemFontNames = new HashSet<string>();
      InitializeFonts();
    }
    /// <summary>
    /// Order matters: GetFontFamilyNames is a lazy iterator that reads SystemFontCollection, so the
    /// collection has to be assigned before the names are handed to y21F.
    /// </summary>
    public void InitializeFonts() {
      FontLoader = new NrEm();
      Factory.RegisterFontCollectionLoader(FontLoader);
      SystemFontCollection = Factory.GetSystemFontCollection(false);
      FHt.jHD.y21F(
        GetFontFamilyNames(),
        AddSystemFontName);
    }
    /// <summary>
    /// Builds a name-to-index map. Each family takes the name for the current UI culture, or its
    /// first name when that locale is absent. Families with no names are skipped, and a repeated
    /// name makes Add throw.
    /// </summary>
    static void IndexFontFamilies(object collection, Dictionary<string, int> index) {
      string culture = CultureInfo.CurrentUICulture.Name;
      for (int i = 0; i < ((FontCollection)collection).FontFamilyCount; i++) {
        using var family = ((FontCollection)collection).GetFontFamily(i);
        var strings = family.FamilyNames;
        if (!(strings.Count > 0)) {
          continue;
        }
        if (!(strings.FindLocaleName(culture, out int localeIndex))) { localeIndex = 0; }
        var name = strings.GetString(localeIndex);
        index.Add(name, i);
      }
    }
    public FontCollection GetFontCollection(string familyName) {
      // Weight 400 and stretch 5 are DirectWrite's Normal values.
      return GetFontCollection(familyName, 400, 5, AxFontStyle.Normal);
    }
    /// <summary>
    /// Gets the font collection containing the font.
    /// </summary>
    public FontCollection GetFontCollection(string familyName, int weightValue, int stretchValue, AxFontStyle style) {
      weightValue = CrKf.znPi(weightValue);
      FontWeight weight = (FontWeight)weightValue;
      FontStretch stretch = (FontStretch)stretchValue;
      FontStyle fontStyle = PlatformExtensions.ToFontStyle(style);
      // Returns the first packaged collection that has the family and whose first matching font
      // matches all three attributes. An empty family name skips the score check. If nothing
      // qualifies, the system collection is returned.
      foreach (var keyValuePair in packagedFontCollections) {
        if (!keyValuePair.Key.TryGetValue(familyName, out int i)) {
          continue;
        }
        using var fontFamily = keyValuePair.Value.GetFontFamily(i);
        using var fontMatch = fontFamily.GetFirstMatchingFont(weight, stretch, fontStyle);
        if (familyName != "" && MatchScore(fontMatch, weight, stretch, fontStyle) != 3) {
          continue;
        }
        return keyValuePair.Value;
      }
      return SystemFontCollection;
    }
    /// <summary>
    /// Counts matching attributes from 0 to 3. For example, a request for weight 700 against a
    /// normal-weight font with matching stretch and style scores 2.
    /// </summary>
    static int MatchScore(object font, FontWeight weight, FontStretch stretch, FontStyle style) {
      int i = 0;
      if (((Font)font).Weight == weight) { i++; }
      if (((Font)font).Stretch == stretch) { i++; }
      if (((Font)font).Style == style) { i++; }
      return i;
    }
    /// <summary>
    /// Packaged names are yielded as stored keys, before the localized system names. Because the
    /// iterator is lazy, it reflects the collections as they are when enumerated.
    /// </summary>
    public IEnumerable<string> GetFontFamilyNames(bool includePackagedFonts = false) {
      if (includePackagedFonts) {
        foreach (var dictionary in packagedFontCollections.Keys) {
          foreach (var name in dictionary.Keys) yield return name;
        }
      }

      string culture = CultureInfo.CurrentUICulture.Name;
      int c = SystemFontCollection.FontFamilyCount;
      for (int i = 0; i < c; i++) {
        using var b = SystemFontCollection.GetFontFamily(i);
        var strings = b.FamilyNames;
        if (!(strings.Count > 0)) {
          continue;
        }

        if (!strings.FindLocaleName(culture, out int index))
        {
          index = 0;
        }
        var name = strings.GetString(index);
        yield return name;
      }
    }

    /// <summary>
    /// Yields the system family first, then one family per packaged collection holding the name.
    /// The caller disposes each yielded family.
    /// </summary>
    public IEnumerable<FontFamily> GetFontFamilies(string name) {
      if (systemFontNames.Contains(name)) {
        yield return FindFontFamily(SystemFontCollection, name);
      }

      foreach (var dictionary in packagedFontCollections.Keys) {
        if (!dictionary.TryGetValue(name, out int i)) {
          continue;
        }
        yield return packagedFontCollections[dictionary].GetFontFamily(i);
      }
    }
    /// <summary>
    /// Falls back to family 0 when the name is not found.
    /// </summary>
    static FontFamily FindFontFamily(object collection, object familyName) {
      int index;
      if (!((FontCollection)collection).FindFamilyName((string)familyName, out index)) {
        return ((FontCollection)collection).GetFontFamily(0);
      }
      return ((FontCollection)collection).GetFontFamily(index);
    }

    /// <summary>
    /// Takes only top-level files whose extension is exactly ".ttf" or ".otf", compared
    /// case-sensitively.
    /// </summary>
    public void LoadFontsFromDirectory(string path) {
      var files = new DirectoryInfo(path).GetFiles();
      var list = new List<string>();
      for (int i = 0; i < files.Length; i++) {
        var b = files[i];
        if (b.Extension == ".ttf" || b.Extension == ".otf") {
          list.Add(b.FullName);
        }
      }
      PIeZ(list.ToArray());
    }
    /// <summary>
    /// Weight must be within 1..999, otherwise it throws. If no family yields a font, fontMatch
    /// stays null and null is returned.
    /// </summary>
    public Font GetFont(string familyName, AxFontStyle style, int weightValue, int stretchValue, string? faceName = null) {
      if (weightValue < 1 || weightValue > 999) {
        throw new Exception(string.Format("Invalid FontWeight: {0}", weightValue));
      }

      weightValue = CrKf.znPi(weightValue);
      var fontWeight = (FontWeight)weightValue;
      var fontStretch = (FontStretch)stretchValue;
      FontStyle fontStyle = PlatformExtensions.ToFontStyle(style);
      Font? fontMatch = null;
      int num = 0;
      foreach (var fontFamily in GetFontFamilies(familyName)) {
        using var family = fontFamily;
        if (fontFamily == null) {
          continue;
        }

        // Returns the first font whose face name equals faceName and disposes every font it passes
        // over. When no face matches, the family still competes on score below.
        if (faceName != null) {
          FontList matchingFonts = fontFamily.GetMatchingFonts(fontWeight, fontStretch, fontStyle);
          try {
            for(int i = 0; i < matchingFonts.FontCount; ++i) {
              Font font = matchingFonts.GetFont(i);
              if (PlatformExtensions.Name(font.FaceNames) == faceName){
                fontMatch?.Dispose();
                return font;
              }
              font.Dispose();
            }
          } finally {
            matchingFonts?.Dispose();
          }
        }

        var font2 = fontFamily.GetFirstMatchingFont(fontWeight, fontStretch, fontStyle);
        int score = MatchScore(font2, fontWeight, fontStretch, fontStyle);
        // A strict comparison keeps the earliest family on a tie, and a font scoring 0 is never
        // kept. A score of 3 ends the search at once.
        if (score > num) {
          fontMatch?.Dispose();
          fontMatch = font2;
          num = score;
          if (num == 3) {
            return fontMatch;
          }
          continue;
        }
        font2.Dispose();
      }

      return fontMatch!;
    }
    private void AddSystemFontName(string name) {
      systemFontNames.Add(name);
    }
  }
}
