/*
 * Wraps an AxFont with a point size and an underline flag, and provides static helpers for the
 * installed font list, alias lookup and scaled size conversion. Family, bold, italic and the other
 * style reads go through the wrapped Font, while size and underline are stored on this object.
 * Clone and the Make* methods build new instances from family and size alone, then set one or two
 * flags. The static font lists load lazily on the first GetValdeRodFonts call. In test mode that
 * load also measures text in each installed font and moves any font that throws into
 * FallbackFonts, which GoogleFontMatch checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.RP10SharedU.Model.MockDocumentModel;
using FontStyle = Quaratia.Platform.AxFontStyle;
using AxFont = global::orKY.DrKi;
using AxSize = global::Geometry.Size2D;

namespace FontModel
{
    [DebuggerDisplay("{Family} {SizeInPoints}, {Weight} - {Style} - {Underline}")]
    public class FontFamily
    {
        /// <summary>
        /// Backing store for Font; Family, Bold, Italic, Weight, Style, Stretch and
        /// CharacterSpacing all read or write through this object, so replacing it changes all of
        /// them at once.
        /// </summary>
        private AxFont _font;

        public AxFont Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public string Family
        {
            get { return Font.Family; }
            set { Font.Family = value; }
        }

        private double _sizeInPoints;

        public double SizeInPoints
        {
            get { return _sizeInPoints; }
            set
            {
                // Assigning the current value returns early without storing; since the field
                // starts at 0, a size of 0 leaves it at 0 either way.
                if (value == _sizeInPoints)
                    return;
                _sizeInPoints = value;
            }
        }

        public double SizeInPixels
        {
            // Both directions pass through to SizeInPoints, applying RoundDouble on the way in and
            // on the way out.
            get { return SizeInPoints.RoundDouble(); }
            set { SizeInPoints = value.RoundDouble(); }
        }

        public int Weight
        {
            get { return Font.Weight; }
        }

        public bool Bold
        {
            get { return Font.Bold; }
            set
            {
                Font.Bold = value;
            }
        }

        public FontStyle Style
        {
            get { return Font.Style; }
        }

        public bool Italic
        {
            get { return Font.Italic; }
            set
            {
                Font.Italic = value;
            }
        }

        public int Stretch
        {
            get { return Font.Stretch; }
        }

        private bool _underline;

        /// <summary>
        /// Unlike Bold and Italic, underline is kept on this wrapper rather than on Font, so it is
        /// not carried by any AxFont shared with another instance.
        /// </summary>
        public bool Underline
        {
            get { return _underline; }
            set
            {
                if (Equals(_underline, value))
                    return;
                _underline = value;
            }
        }

        public double CharacterSpacing
        {
            get { return Font.CharacterSpacing; }
        }

        private static IEnumerable<string> _axGoogleFonts;

        private static readonly Indexable<string> GenericFamilies;

        public static readonly string DefaultFamily;

        private static readonly BiDictionary<string, string> AliasesToFonts;

        public static readonly List<string> BuiltInFonts;

        public static readonly List<string> StandardFonts;

        public static readonly List<string> WebFonts;

        private static readonly List<string> GoogleFonts;

        private static Indexable<string> _fontsExtended;

        private static Indexable<string> _fonts;

        private static readonly string logPath;

        private static readonly bool _forceTest;

        public FontFamily(string family, double sizeInPoints)
        {
            // Font must be created before any other property is touched, because Family, Bold and
            // the style getters dereference it.
            Font = new AxFont(family);
            SizeInPoints = sizeInPoints;
        }

        public FontFamily Clone()
        {
            // Only family and size are passed on; the new instance's Underline starts false, and
            // its bold and italic come from the fresh AxFont.
            return new FontFamily(Family, SizeInPoints);
        }

        /// <summary>
        /// Returns a copy of this font, bolded.
        /// </summary>
        public FontFamily MakeBold()
        {
            var o = new FontFamily(Family, SizeInPoints);
            o.Bold = true;
            return o;
        }

        /// <summary>
        /// Returns a copy of this font, italicized.
        /// </summary>
        public FontFamily MakeItalic()
        {
            // The swap is an exact, case-sensitive comparison, so "helvetica" keeps its name while
            // "Helvetica" becomes "Arial" before italic is set.
            var o = new FontFamily( Family == "Helvetica" ? "Arial" : Family, SizeInPoints );
            o.Italic = true;
            return o;
        }

        public FontFamily MakeUnderline()
        {
            var o = new FontFamily(Family, SizeInPoints);
            o.Underline = true;
            return o;
        }

        public FontFamily MakeUnderlineAndBold()
        {
            var o = new FontFamily(Family, SizeInPoints);
            o.Underline = true;
            o.Bold = true;
            return o;
        }

        public override string ToString()
        {
            // The size is formatted with the current culture, so a comma may appear as the decimal
            // separator.
            return Family + " " + SizeInPoints.ToString();
        }

        public static string FontPointSizeToString(double points, double scale)
        {
            // Multiplies by 96, divides by scale, and rounds to three decimals with halves away
            // from zero; for example, 12 points at scale 72 gives 12 * 96 / 72 = "16".
            return Math.Round(points * 96 / scale, 3, MidpointRounding.AwayFromZero).ToString();
        }

        public static double ScaledFontSizeStringToPt(object size, double scale)
        {
            // The inverse of FontPointSizeToString: "16" at scale 72 gives 16 * 72 / 96 = 12; a
            // non-string size throws InvalidCastException, and an unparsable string throws
            // FormatException.
            return Math.Round(double.Parse((string)size) * scale / 96, 3, MidpointRounding.AwayFromZero);
        }

        public static double FromPxToPt(double pixels, double p)
        {
            return Math.Round(pixels * p / 96, 3, MidpointRounding.AwayFromZero);
        }

        public static double FromPixelsToPoints(double pixels, double p)
        {
            return FromPxToPt(pixels, p);
        }

        /// <summary>
        /// Produces the same number as FontPointSizeToString, but returns a double instead of a
        /// string.
        /// </summary>
        public static double FromScaledPtToPt(double pixels, double scale)
        {
            return Math.Round(pixels * 96 / scale, 3, MidpointRounding.AwayFromZero);
        }

        public static bool GoogleFontMatch(object a, object b)
        {
            string familyName = (string)a;

            if (string.IsNullOrWhiteSpace(familyName))
                return false;

            // FallbackFonts is filled only by the test-mode probe in LoadFonts, so outside test
            // mode this check never matches.
            if (FallbackFonts.Contains(familyName))
                return false;

            var ccFamily = (string)b;

            // For "Roboto" with b = "Google Fonts API", the result is false; with b = "local", it
            // is true.
            return !ccFamily.Contains("Google Fonts");
        }

        public static IEnumerable<string> GetValdeRodFonts(bool extended)
        {
            // Lazy load keyed on _fonts alone; _fontsExtended is built in the same call, so both
            // are set once this returns.
            if (_fonts == null)
                LoadFonts();
            return extended ? _fontsExtended : _fonts;
        }

        public static bool IsValdeRodFont(object family, bool exttended)
        {
            return GetValdeRodFonts(exttended).Contains((string)family);
        }

        public static IEnumerable<string> GetAxGoogleFonts()
        {
            IEnumerable<string> result = _axGoogleFonts;
            if (result == null)
            {
                // The first computed list is cached in _axGoogleFonts; later changes to _fonts,
                // such as test-mode removals, do not alter it.
                result = GetValdeRodFonts(false).Intersect(GoogleFonts).Except(BuiltInFonts).OrderBy(name => name).ToList();
                _axGoogleFonts = result;
            }
            return result;
        }

        public static IEnumerable<string> GetNonAxGoogleFonts()
        {
            // Assumes the font lists are already loaded; unlike GetValdeRodFonts this does not
            // call LoadFonts, so _fonts may still be null here.
            return _fonts.Except(GetAxGoogleFonts());
        }

        public static bool IsFallbackFont(object family)
        {
            // Lowercasing first makes every check case-insensitive; the substring tests mean a
            // name like "My Serif Font" or "Sans-Serif" counts as a fallback even if it is not in
            // GenericFamilies.
            var familyName = ((string)family).ToLower();
            if (GenericFamilies.Contains(familyName))
                return true;
            if (familyName.Contains("serif"))
                return true;
            if (familyName.Contains("monospace"))
                return true;
            return familyName.Contains("cursive");
        }

        public static string ResolveAlias(object family)
        {
            // A name with no alias entry is returned unchanged, so callers can pass any family
            // through this method.
            if (!AliasesToFonts.ContainsKey((string)family))
                return (string)family;
            return AliasesToFonts[(string)family];
        }

        public static string ToAlias(object family)
        {
            // This is the reverse lookup on the same BiDictionary; an unknown font is likewise
            // returned as given.
            if (!AliasesToFonts.ContainsValue((string)family))
                return (string)family;
            return AliasesToFonts.GetKeyFromValue((string)family);
        }

        private static void LoadFonts()
        {
            _fonts = new Indexable<string>(Application.Information.InstalledFonts);
            _fonts.Sort();

            // The extended list is taken before the test-mode probe below, so fonts removed from
            // _fonts there remain in _fontsExtended.
            _fontsExtended = new Indexable<string>(_fonts.Except(BuiltInFonts).Order());
            _fontsExtended.Sort();

            new AxSize(-1d, -1d);

            if (!IsTest)
                return;

            // The header is written with append false, which overwrites any log left by an earlier
            // run.
            WriteLogHeader();

            // Iterating over a ToList snapshot allows _fonts.Remove inside the loop without
            // invalidating the enumerator.
            foreach (var family in _fonts.ToList())
            {
                try
                {
                    var font = new FontFamily(family, FontSettings.Current.DefaultFontSize);
                    // The return value is ignored; this call serves only to see whether measuring
                    // text in this family throws.
                    AxTextSizeCalculation.GetTextSize(family, font, LineHeightOptions.Default, 10000d, true);
                }
                catch (Exception)
                {
                    FallbackFonts.Add(family);
                    _fonts.Remove(family);
                }
            }

            // The log file is deleted once the probe finishes.
            DeleteFiles();
        }

        private static Indexable<string> FallbackFonts { get; } = new Indexable<string>();

        public static bool IsTest => _forceTest;

        private static void WriteLogHeader()
        {
            FileWrite(DateTime.Now.ToString() + " " + Application.Information.PlatformName, false);
        }

        private static void DeleteFiles()
        {
            // File.Delete does not throw when the file is absent; only IOException is caught here,
            // so other exceptions such as UnauthorizedAccessException still propagate.
            try { System.IO.File.Delete(logPath); }
            catch (System.IO.IOException) { }
        }

        private static void FileWrite(object msg, bool append = true)
        {
            try
            {
                {
                    // With append false, the StreamWriter truncates the file; with true, it adds
                    // to the end, creating the file if it does not exist.
                    var sw = new System.IO.StreamWriter(logPath, append);
                    sw.Write((string)msg);
                    sw.Close();
                }
            }
            catch (System.IO.IOException) { }
        }
    }
}
