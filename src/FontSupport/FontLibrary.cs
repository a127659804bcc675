/*
 * Keeps DirectWrite font collections so a font can be found by family name, first in the system
 * collection and then in collections built from bundled font files. The constructor calls Prepare,
 * which registers the font loader and loads the system collection and its family names.
 * LoadBundledFonts then turns each folder of font files into one collection, with its family names
 * indexed. The lookups search those collections for a family name. GetFontCollection picks a
 * collection, GetFontFamiliesFromName yields the families that carry the name, and GetConcreteFont
 * ranks their fonts by how many of weight, stretch and style match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpDX.DirectWrite;

namespace FontSupport
{
    public partial class FontLibrary
    {
        private readonly Factory1 _factory;
        /// <summary>
        /// Set in Prepare and passed to every bundled collection, so it must be registered with the
        /// factory before jqLE runs.
        /// </summary>
        private BqBo.HqBh _fontLoader;
        private SharpDX.DirectWrite.FontCollection _fontCollection;
        /// <summary>
        /// Each key maps a family name to its index in the collection beside it. Keys are compared
        /// by reference, so lookups must iterate all entries rather than index the dictionary.
        /// </summary>
        private readonly Dictionary<Dictionary<string, int>, SharpDX.DirectWrite.FontCollection> _bundledFontCollections;
        /// <summary>
        /// Next collection key to hand out. It starts at 1 and is raised once per bundled
        /// collection.
        /// </summary>
        public int Version;
        /// <summary>
        /// Maps each collection key to the font file paths registered under it.
        /// </summary>
        public Dictionary<int, string[]> FontLookupCache;

        private readonly HashSet<string> _systemFontNames;

        public Factory1 Factory() { return _factory; }

        public BqBo.HqBh FontLoader() { return _fontLoader; }

        private void SetFontLoader(BqBo.HqBh value) { _fontLoader = value; }

        public SharpDX.DirectWrite.FontCollection Collection() { return _fontCollection; }

        private void SetCollection(SharpDX.DirectWrite.FontCollection value) { _fontCollection = value; }

        public FontLibrary()
        {
            _factory = new Factory1();
            _bundledFontCollections = new Dictionary<Dictionary<string, int>, SharpDX.DirectWrite.FontCollection>();
            Version = 1;
            FontLookupCache = new Dictionary<int, string[]>();

            _systemFontNames = new HashSet<string>();

            // Runs after the fields are set, because Prepare fills _systemFontNames.
            Prepare();
        }

        public void Prepare()
        {
            SetFontLoader(new BqBo.HqBh());

            // The loader must be registered before any collection that uses it is created in jqLE.
            Factory().RegisterFontCollectionLoader(FontLoader());

            SetCollection(Factory().GetSystemFontCollection(false));

            // Runs after SetCollection, because GetSystemFontNames reads the system collection
            // through Collection().
            eVaz.mVap.OVRL<string>(GetSystemFontNames(false), AddSystemFontName);
        }

        private static void PopulateFontNameLookup(SharpDX.DirectWrite.FontCollection fontCollection, Dictionary<string, int> fontNames)
        {
            // Names are read in the current UI language, so the index keys match the names
            // GetSystemFontNames returns.
            var locale = System.Globalization.CultureInfo.CurrentUICulture.Name;

            for (var i = 0; i < fontCollection.FontFamilyCount; ++i)
            {
                using (var family = fontCollection.GetFontFamily(i))
                {
                    var familyNames = family.FamilyNames;
                    if (familyNames.Count == 0)
                        continue;

                    // Falls back to index 0 when the family has no name for this locale.
                    if (!familyNames.FindLocaleName(locale, out var index))
                        index = 0; // default to first name;

                    var name = familyNames.GetString(index);

                    // Dictionary.Add throws on a duplicate key, so a package with two families of
                    // the same displayed name fails here.
                    fontNames.Add(name, i);
                }
            }
        }

        public SharpDX.DirectWrite.FontCollection GetFontCollection(string name)
        {
            return GetFontCollection(name, (int)FontWeight.Normal, (int)FontStretch.Medium, Quaratia.Platform.AxFontStyle.Normal);
        }

        public SharpDX.DirectWrite.FontCollection GetFontCollection(string name, int weight, int stretch, Quaratia.Platform.AxFontStyle style)
        {
            // The weight is passed through RAhi before it is cast to FontWeight below.
            weight = eAhI.tAhV.RAhi(weight);

            foreach (var kvp in _bundledFontCollections)
            {
                if (kvp.Key.TryGetValue(name, out var index))
                {
                    var fontWeight = (FontWeight)weight;
                    var fontStretch = (FontStretch)stretch;
                    var fontStyle = global::Quaratia.Platform.Tools.WindowsHelper.Font(style);

                    using (var family = kvp.Value.GetFontFamily(index))
                    using (var font = family.GetFirstMatchingFont(fontWeight, fontStretch, fontStyle))
                    {
                        // For every name but one, a bundled collection is used only if its first
                        // matching font has a score of 3. Otherwise the loop goes on to the next
                        // package.
                        if (name != lLQ0.ELQe.ULf1(212758))
                            if (MatchScore(font, fontWeight, fontStretch, fontStyle) != 3)
                                continue;
                    }

                    return kvp.Value;
                }
            }

            // No bundled collection qualified, so the system collection is used.
            return Collection();
        }

        /// <summary>
        /// Counts how many of stretch, style and weight equal the request, from 0 to 3. For
        /// example, a bold font asked for as bold, medium and normal style, but which is italic,
        /// scores 2.
        /// </summary>
        private static int MatchScore(SharpDX.DirectWrite.Font font, FontWeight weight, FontStretch stretch, SharpDX.DirectWrite.FontStyle style)
        {
            var match = 0;
            if (font.Stretch == stretch)
                ++match;
            if (font.Style == style)
                ++match;
            if (font.Weight == weight)
                ++match;
            return match;
        }

        /// <summary>
        /// An iterator, so nothing runs until it is enumerated, and Collection() is read at that
        /// time.
        /// </summary>
        public IEnumerable<string> GetSystemFontNames(bool includePackagedFonts = false)
        {
            if (includePackagedFonts)
            {
                foreach (var package in eVaz.mVap.AV6Q(_bundledFontCollections))
                {
                    foreach (var family in eVaz.mVap.AV6Q(package))
                    {
                        yield return family;
                    }
                }
            }

            // Same locale rule as PopulateFontNameLookup, so names from both sources agree.
            var locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            var count = Collection().FontFamilyCount;

            for (var i = 0; i < count; ++i)
            {
                using (var family = Collection().GetFontFamily(i))
                {
                    var familyNames = family.FamilyNames;
                    if (familyNames.Count == 0)
                        continue;

                    if (!familyNames.FindLocaleName(locale, out var index))
                        index = 0; // default to first name;

                    var name = familyNames.GetString(index);

                    yield return name;
                }
            }
        }

        /// <summary>
        /// Yields the system family first, then one family per bundled collection holding the name.
        /// The caller owns each family and must dispose it.
        /// </summary>
        public IEnumerable<FontFamily> GetFontFamiliesFromName(string name)
        {
            if (_systemFontNames.Contains(name))
                yield return GetFontFamily(Collection(), name);

            foreach (var kvp in _bundledFontCollections)
            {
                if (kvp.Key.TryGetValue(name, out var index))
                {
                    yield return kvp.Value.GetFontFamily(index);
                }
            }
        }

        private static FontFamily GetFontFamily(object fontCollection, object name)
        {
            // If the name is not found, the collection's first family is returned instead of null.
            if (!((SharpDX.DirectWrite.FontCollection)fontCollection).FindFamilyName((string)name, out var index))
                return ((SharpDX.DirectWrite.FontCollection)fontCollection).GetFontFamily(0);

            var fontFamily = ((SharpDX.DirectWrite.FontCollection)fontCollection).GetFontFamily(index);

            return fontFamily;
        }

        public void LoadBundledFonts(string path)
        {
            var fileNames = new List<string>();

            // Only the top folder is listed, not subfolders.
            var files = new DirectoryInfo(path).GetFiles();

            for (var i = 0; i < files.Length; ++i)
            {
                var file = files[i];

                // The extension is compared with == and is therefore case-sensitive. Files with
                // any other extension are skipped.
                if (file.Extension == lLQ0.ELQe.ULf1(71164))
                    fileNames.Add(file.FullName);
                else if (file.Extension == lLQ0.ELQe.ULf1(550602))
                    fileNames.Add(file.FullName);
            }

            // One collection is built even when no file matched.
            jqLE(fileNames.ToArray());
        }

        /// <summary>
        /// Makes one bundled collection of the font files: they are registered under a new key,
        /// which the font loader reads back as the collection key, and the collection's families
        /// are indexed by name for the lookups.
        /// </summary>
        private unsafe void jqLE(string[] files)
        {
            // The postfix increment hands out the old value, so the first package gets key 1 and
            // Version becomes 2.
            int key = Version++;
            FontLookupCache[key] = files;
            // The key's four bytes are passed by pointer as the collection key.
            var collection = new SharpDX.DirectWrite.FontCollection(Factory(), FontLoader(), new SharpDX.DataPointer(&key, sizeof(int)));
            var familyIndex = new Dictionary<string, int>();
            PopulateFontNameLookup(collection, familyIndex);
            // A fresh dictionary is the key, so this Add never collides.
            _bundledFontCollections.Add(familyIndex, collection);
        }

        public Font GetConcreteFont(string name, Quaratia.Platform.AxFontStyle style, int weight, int stretch, string faceName = null)
        {
            // Weights outside 1 to 999 throw before any lookup.
            if (weight < 1 || weight > 999)
                throw new Exception(string.Format(lLQ0.ELQe.ULf1(550614), weight));

            weight = eAhI.tAhV.RAhi(weight);

            var stretchEnum = (FontStretch)stretch;
            var styleEnum = global::Quaratia.Platform.Tools.WindowsHelper.Font(style);
            var selectedFontFamilies = GetFontFamiliesFromName(name);
            Font selectedFont = null;
            // Starts at 0, so a font that scores 0 is disposed and never chosen. If every
            // candidate scores 0, or no family is found, the result is null.
            var fontRank = 0;
            using (var enumerator = selectedFontFamilies.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    // Each family is disposed after use. A Font taken from it is returned to the
                    // caller, who owns and must dispose it.
                    using (var fontFamily = enumerator.Current)
                    {
                        if (fontFamily == null)
                            continue;

                        // When a face name is given, the first font whose face name equals it
                        // exactly wins at once. Any font chosen earlier is disposed first.
                        if (faceName != null)
                        {
                            using (var fonts = fontFamily.GetMatchingFonts((FontWeight)weight, stretchEnum, styleEnum))
                            {
                                for (var j = 0; j < fonts.FontCount; ++j)
                                {
                                    var font = fonts.GetFont(j);

                                    if (global::Quaratia.Platform.Tools.WindowsHelper.Name(font.FaceNames) == faceName)
                                    {
                                        if (selectedFont != null)
                                            selectedFont.Dispose();

                                        return font;
                                    }
                                    // Fonts that do not match are disposed one at a time; the list
                                    // is disposed by its using block.
                                    font.Dispose();
                                }
                            }
                        }
                        // Without a face match, only the family's first matching font is ranked.
                        var f = fontFamily.GetFirstMatchingFont((FontWeight)weight, stretchEnum, styleEnum);
                        var newFontRank = MatchScore(f, (FontWeight)weight, stretchEnum, styleEnum);
                        // A tie keeps the earlier font. For example, a system font scoring 2 and
                        // then a bundled font scoring 2 keeps the system one. A bundled font
                        // scoring 3 would replace it and return at once.
                        if (newFontRank > fontRank)
                        {
                            if (selectedFont != null)
                                selectedFont.Dispose();

                            selectedFont = f;
                            fontRank = newFontRank;
                            if (fontRank == 3)
                                return selectedFont;
                        }
                        else
                        {
                            f.Dispose();
                        }
                    }
                }

            return selectedFont;
        }

        private void AddSystemFontName(string v)
        {
            _systemFontNames.Add(v);
        }

        // Build A's callers reach this class through cqAG.NqA3.tqAn() under the obfuscated names
        // below; each forwards to the member above that it names.
        public Dictionary<int, string[]> rqLC { get { return FontLookupCache; } }

        public Factory1 DqLe() { return Factory(); }

        public SharpDX.DirectWrite.FontCollection bqLt(string name) { return GetFontCollection(name); }

        public SharpDX.DirectWrite.FontCollection KqLd(string name, int weight, int stretch, Quaratia.Platform.AxFontStyle style) { return GetFontCollection(name, weight, stretch, style); }

        public IEnumerable<FontFamily> kqLo(string name) { return GetFontFamiliesFromName(name); }

        public void XqLf(string path) { LoadBundledFonts(path); }

        public Font JqLv(string name, Quaratia.Platform.AxFontStyle style, int weight, int stretch, string faceName = null) { return GetConcreteFont(name, style, weight, stretch, faceName); }
    }

}
