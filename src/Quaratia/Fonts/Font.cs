/*
 * Holds one run of text together with its typeface and decoration settings: family, size, weight,
 * style, stretch, underline, colour, baseline, strikethrough and character spacing. Three
 * constructors fill these values in different ways: from text attributes, by copying another run
 * under new text, or from a rich-text character style plus a colour. Family, Weight and Color can
 * only be changed inside the assembly, CharacterSpacing can be changed by anyone, and the rest
 * stay fixed once built. Equality compares the text and the typographic fields, counting underline
 * and colour only on request, and the hash mixes a subset of those fields.
 */
using System;
using Quaratia;
using Quaratia.Expressions;
using Quaratia.Models.Repository;
using Quaratia.Models.Shared;
using Quaratia.Globalization;
using Quaratia.Implementation;
using Quaratia.Components;
using Quaratia.Platform;
using AxColor = global::XrKJ.WrKo;


namespace Quaratia.Fonts
{
    public partial class Font : IInline, IFont
    {
        private readonly string _text;

        public string Text
        {
            get
            {
                return _text;
            }
        }

        private string _family;
        public string Family
        {
            get
            {
                return _family;
            }
            internal set
            {
                _family = value;
            }
        }

        private readonly double _size;
        public double Size
        {
            get
            {
                return _size;
            }
        }

        private int _weight;
        public int Weight
        {
            get
            {
                return _weight;
            }
            internal set
            {
                _weight = value;
            }
        }


        private readonly AxFontStyle _style;
        public AxFontStyle Style
        {
            get
            {
                return _style;
            }
        }

        private readonly int _stretch;
        public int Stretch
        {
            get
            {
                return _stretch;
            }
        }

        private readonly bool _underline;
        public bool Underline
        {
            get
            {
                return _underline;
            }
        }

        private AxColor _color;
        public AxColor Color
        {
            get
            {
                return _color;
            }
            internal set
            {
                _color = value;
            }
        }

        /// <summary>
        /// Write-only: replaces Color with MakeOpacity applied to whatever Color currently holds,
        /// so a later assignment to Color overwrites the result.
        /// </summary>
        internal double Opacity
        {
            set
            {
                Color = Color.MakeOpacity(value);
            }
        }

        private readonly Baseline _textBaseline;
        public Baseline TextBaseline
        {
            get
            {
                return _textBaseline;
            }
        }

        private readonly bool _strikethrough;
        public bool Strikethrough
        {
            get
            {
                return _strikethrough;
            }
        }

        private double _characterSpacing;
        public double CharacterSpacing
        {
            get
            {
                return _characterSpacing;
            }
            set
            {
                _characterSpacing = value;
            }
        }

        /// <summary>
        /// Character count of Text taken once at construction; with the rich-text constructor it
        /// counts the text after line-feed replacement.
        /// </summary>
        private readonly int _length;
        public int Length
        {
            get
            {
                return _length;
            }
        }

        /// <summary>
        /// Built from family, weight, style and stretch only; size, decoration and colour are not
        /// carried, and the last argument is always 0.
        /// </summary>
        public FontDescriptor ToFontDescriptor()
        {
            return new FontDescriptor(Family, Weight, Style, Stretch, 0d);
        }

        public Font(TextAttributes attributes)
        {
            HoldConstructors.Hold();
            _text = attributes.Text;
            _length = _text.Length;
            var descriptor = attributes.Typeface.ToTypeface();
            Family = descriptor.Family;
            _size = attributes.Size;
            Weight = descriptor.Weight;
            _style = descriptor.Style;
            _stretch = descriptor.Stretch;
            _underline = attributes.Underline;
            Color = attributes.Color;
            _textBaseline = attributes.TextBaseline;
            _strikethrough = attributes.Strikethrough;
            // The value passes through float, so it is rounded to single precision: 0.1 is stored
            // as about 0.10000000149, and that rounded value takes part in the exact spacing
            // comparison in Equals.
            CharacterSpacing = (float)attributes.CharacterSpacing;
        }

        /// <summary>
        /// Copies every typographic field from an existing run but uses newText, so Length is
        /// recomputed and a null newText fails on Text.Length.
        /// </summary>
        public Font(Font copyAttributesFrom, string newText)
        {
            HoldConstructors.Hold();
            _text = newText;
            _length = Text.Length;
            Family = copyAttributesFrom.Family;
            _size = copyAttributesFrom.Size;
            Weight = copyAttributesFrom.Weight;
            _style = copyAttributesFrom.Style;
            _stretch = copyAttributesFrom.Stretch;
            _underline = copyAttributesFrom.Underline;
            _textBaseline = copyAttributesFrom.TextBaseline;
            _strikethrough = copyAttributesFrom.Strikethrough;
            CharacterSpacing = copyAttributesFrom.CharacterSpacing;
            Color = copyAttributesFrom.Color;
        }

        /// <summary>
        /// Line feeds are replaced before the text is stored, and TextBaseline and Strikethrough
        /// are not assigned, so they keep their default values.
        /// </summary>
        internal Font(string text, RichTextCharacterStyle characterStyle, AxColor color)
        {
            HoldConstructors.Hold();
            _text = text.ReplaceLineFeeds();
            _length = Text.Length;
            Family = characterStyle.Family;
            _size = characterStyle.Size;
            Weight = characterStyle.Weight;
            _style = characterStyle.Style;
            _stretch = characterStyle.Stretch;
            _underline = characterStyle.Underline;
            Color = color;
            CharacterSpacing = characterStyle.CharacterSpacing;
        }

        public static bool operator ==(Font a, Font b)
        {
            // The casts to object make these null checks reference comparisons rather than calls
            // back into this operator; two nulls are equal, and otherwise Equals(object) decides,
            // which ignores underline and colour.
            return a == (object)null ? b == (object)null : a.Equals(b);
        }
        public static bool operator !=(Font a, Font b)
        {
            return !(a == b);
        }

        /// <summary>
        /// A non-Font argument becomes null through the as-cast and compares unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            return Equals(other as Font, false);
        }

        /// <summary>
        /// Size is matched within a tolerance of 0.00001 while CharacterSpacing must be exactly
        /// equal; Underline and Color count only when compareColor is true.
        /// </summary>
        public bool Equals(Font other, bool compareColor)
        {
            return other != null
                && Text == other.Text
                && Family == other.Family
                && Size.Equals(other.Size, 0.00001)
                && Weight == other.Weight
                && Style == other.Style
                && Stretch == other.Stretch
                && (!compareColor || (Underline == other.Underline && Color == other.Color))
                && TextBaseline == other.TextBaseline
                && Strikethrough == other.Strikethrough
                && CharacterSpacing == other.CharacterSpacing;
        }

        /// <summary>
        /// Mixes Text, Family, Size, Weight, Style and Stretch using the multiplier 397; unchecked
        /// lets the products wrap on overflow instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Text.GetHashCode();
                hashCode = (hashCode * 397) ^ Family.GetHashCode();
                hashCode = (hashCode * 397) ^ Size.GetHashCode();
                hashCode = (hashCode * 397) ^ Weight.GetHashCode();
                hashCode = (hashCode * 397) ^ Style.GetHashCode();
                hashCode = (hashCode * 397) ^ Stretch.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            return string.Format("{{Font:  {0} {2}px '{1}' {3} {4}}}", GetType().Name, Text.ToDisplayString(), Family, Size, Weight, Style, Stretch, Underline.ToDisplayString(), Color.ToRgba());
        }

        /// <summary>
        /// Satisfies IInline by returning this run's Clone as an ITextElement.
        /// </summary>
        ITextElement IInline.Clone() => Clone();
    }

}
