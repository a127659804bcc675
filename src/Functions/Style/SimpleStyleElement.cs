/*
 * Style element holding a name, a text, a disabled flag and a flag exposed as FontFace, and
 * producing a display form of its text. The text is escaped through the string extensions with "/"
 * passed to them. It is then returned directly or, when FontFace is set, passed into the localized
 * EDIT_QUOTED_TEXT resource.
 */
using System;
using Quaratia.Globalization;
using Quaratia.Jsg;
using Quaratia.Platform;
using Quaratia.Parsing.Ast;
using Forward;
using Newtonsoft.Json.Linq;
using PropertyEditor;
using StringUtils = global::MelsaVan.StringExtensions;

namespace Functions.Style
{
    public class SimpleStyleElement : ProtoStyleElement
    {
        private bool disabled;
        private string _name;

        private bool isItalic;
        private string _text;

        public SimpleStyleElement(BaseStyle baseStyle, string name) : base(baseStyle)
        {
            _text = "";
            Name = name;
        }

        /// <summary>
        /// The id-based constructor leaves Name null until it is assigned, and only Text starts as
        /// an empty string.
        /// </summary>
        public SimpleStyleElement(BaseStyle baseStyle, Guid id) : base(baseStyle, id)
        {
            _text = "";
        }

        public bool Disabled
        {
            get { return disabled; }
            set { disabled = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool FontFace
        {
            get { return isItalic; }
            set { isItalic = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string? getTextWithQuotes()
        {
            // FontFace reads the isItalic field, so when that field is true the escaped text goes
            // through the localized format instead of being returned bare.
            if (FontFace)
            {
                return LanguageManager.Localize("EDIT_QUOTED_TEXT", StringUtils.AddEscapes(Text, "/"));
            }

            return StringUtils.AddEscapes(Text, "/");
        }

        public override string TypeName
        {
            get { return "SimpleStyleElement"; }
        }
    }
}
