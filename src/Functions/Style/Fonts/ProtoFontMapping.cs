/*
 * Describes how a font name maps to a family and, optionally, to a specific typeface given by
 * weight, style and stretch. Mappings that use a typeface need an exact match, while the others
 * act as plain fallbacks for their font. Two name builders format the current settings, and a
 * static lookup picks the best mapping for a text style.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.System.Io;
using Quaratia.Parsing.Ast;
using Forward;
using Newtonsoft.Json.Linq;
using PropertyEditor;
using Quaratia.Globalization;
using Quaratia.Jsg;

namespace Functions.Style.Fonts
{
    public class ProtoFontMapping : ProtoStyleElement
    {
        private string _font;
        private string _fontFamily;

        private bool _useTypeface;

        private string _typefaceName;
        private int _typefaceWeight;
        private AxFontStyle _typefaceStyle;
        private int _typefaceStretch;

        private string _fontWeight;
        private string _fontStyle;

        /// <summary>
        /// Sets Font to the given name and every other string field to empty; the Guid constructor
        /// assigns none of them, so its strings start null.
        /// </summary>
        public ProtoFontMapping(BaseStyle baseStyle, string name) : base(baseStyle)
        {
            Font = name;
            FontFamily = "";
            TypefaceName = "";
            FontStyle = "";
            FontWeight = "";
        }

        public ProtoFontMapping(BaseStyle baseStyle, Guid id) : base(baseStyle, id)
        {
        }

        public override string TypeName
        {
            get { return "FontMapping"; }
        }

        public string Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public string FontFamily
        {
            get { return _fontFamily; }
            set { _fontFamily = value; }
        }

        public bool UseTypeface
        {
            get { return _useTypeface; }
            set { _useTypeface = value; }
        }

        public string TypefaceName
        {
            get { return _typefaceName; }
            set { _typefaceName = value; }
        }

        public int TypefaceWeight
        {
            get { return _typefaceWeight; }
            set { _typefaceWeight = value; }
        }

        public AxFontStyle TypefaceStyle
        {
            get { return _typefaceStyle; }
            set { _typefaceStyle = value; }
        }

        public int TypefaceStretch
        {
            get { return _typefaceStretch; }
            set { _typefaceStretch = value; }
        }

        public string FontWeight
        {
            get { return _fontWeight; }
            set { _fontWeight = value; }
        }

        public string FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; }
        }

        public string FontName
        {
            // Example: Font "Arial" with UseTypeface set and TypefaceName "Bold" gives
            // "Arial/Bold"; with UseTypeface clear, TypefaceName is ignored and the result is
            // "Arial".
            get { return Font + (UseTypeface ? "/" + TypefaceName : ""); }
        }

        public string getFontNameWithModifier()
        {
            // Font itself is left out; any part that is null or empty is skipped rather than added
            // as a blank.
            var fontNameModifiers = new List<string>();

            if (!string.IsNullOrEmpty(FontFamily))
                fontNameModifiers.Add(FontFamily);
            if (UseTypeface)
            {
                if (!string.IsNullOrEmpty(FontWeight))
                    fontNameModifiers.Add(FontWeight);
                if (!string.IsNullOrEmpty(FontStyle))
                    fontNameModifiers.Add(FontStyle);
            }

            string fontName = "";
            // The literal text SEPARATOR goes between parts only, so family "Serif", weight "Bold"
            // and an empty style give "SerifSEPARATORBold", and no parts give "".
            for (int i = 0; i < fontNameModifiers.Count; i++)
            {
                if (i != 0)
                    fontName += "SEPARATOR";

                fontName += fontNameModifiers[i];
            }

            return fontName;
        }

        // Search for match by Font and Typeface properties only
        public static ProtoFontMapping? GetMatchingFontMapping(object styles, object textStyle, int typefaceWeight = -1, AxFontStyle typefaceStyle = AxFontStyle.None)
        {
            var style = (TextStyle)textStyle;
            if (styles == null) { return null; }

            // -1 and AxFontStyle.None mean "not given" and fall back to the text style's own
            // values; stretch has no override and always comes from the text style.
            if (typefaceWeight == -1)
            {
                typefaceWeight = style.Weight;
            }
            if (typefaceStyle == AxFontStyle.None)
            {
                typefaceStyle = style.Style;
            }

            ProtoFontMapping? fallbackMapping = null;
            // Only mappings whose Font equals the text style's Family are checked, in the order
            // GetFontMappings yields them.
            foreach (ProtoFontMapping currMapping in ((StyleDocument)styles).GetFontMappings().Where(mapping => mapping.Font == style.Family))
            {
                // A typeface mapping wins at once only when weight, stretch and style all match;
                // one that differs in any of them is skipped and never becomes the fallback.
                if (currMapping.UseTypeface && currMapping.TypefaceWeight == typefaceWeight && currMapping.TypefaceStretch == style.Stretch && currMapping.TypefaceStyle == typefaceStyle)
                {
                    return currMapping;
                }

                if (!currMapping.UseTypeface && fallbackMapping == null)
                {
                    fallbackMapping = currMapping;
                }
            }

            // The first non-typeface mapping found, or null when the family has neither an exact
            // match nor such a mapping.
            return fallbackMapping;
        }
    }
}
