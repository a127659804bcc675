/*
 * Holds the formatting of one run of text: its string, font family, size, weight, style, stretch,
 * underline, strikethrough, baseline, color and character spacing. Its three constructors build it
 * from a TextProperties (resolving the typeface first), from another TextProps with new text, or
 * from text, a FontProps and a color. After construction only Family, Weight and Color can change
 * internally, and CharacterSpacing publicly. Equality compares formatting through equx with
 * decoration ignored, and layout runs are made by buildLayoutRun.
 */
using Quaratia.Platform;
using System;
using System.Diagnostics;
using Quaratia.Utility;
using Jbuj;
using Lraj;
using pPlv;
using ZV6B;
using _3EG;
using ocrS;
using QuaratiaRP;
using DMDb;
using JGFr;
using nDig;
using Newtonsoft.Json.Linq;
using JcYy;
using rclk;
using sUPh;
using Newtonsoft.Json;
using nGCh;
using t8kK;
using T6lO;
using CPsc;
using Quaratia.Utilities;
using YZ4f;
using C1Cj;
using aTSE;
using Newtonsoft.Json.Serialization;
using uCFr;
using acZx;
using QFF;
using ElI;
using YlbX;
using Jxbg;
using OGOm;
using pPlv.Core;

namespace RElementStyle
{
    /// <summary>
    /// Text props hold all the formatting for a text span
    /// </summary>
    public partial class TextProps : ITextRun, IInline
    {
        private readonly string _text;
        private string _family;
        private readonly double _size;
        private int _weight;
        private readonly AxFontStyle _style;
        private readonly int _stretch;
        private readonly bool _underline;
        private readonly Baseline _baseline;
        private readonly bool _strikethrough;
        private WColor _color;
        private double _characterSpacing;
        /// <summary>
        /// Set from Text.Length in each constructor; since _text is readonly, the two stay in step
        /// for the object's lifetime.
        /// </summary>
        private readonly int _length;

        public string Text
        {
            get { return _text; }
        }

        public string Family
        {
            get { return _family; }
            internal set { if (_family != value) { _family = value; } }
        }

        public double Size
        {
            get { return _size; }
        }

        public int Weight
        {
            get { return _weight; }
            internal set { if (_weight != value) { _weight = value; } }
        }

        public AxFontStyle Style
        {
            get { return _style; }
        }

        public int Stretch
        {
            get { return _stretch; }
        }

        public bool Underline
        {
            get { return _underline; }
        }

        public Baseline TextBaseline
        {
            get { return _baseline; }
        }

        public bool Strikethrough
        {
            get { return _strikethrough; }
        }


        public WColor Color
        {
            get { return _color; }
            internal set
            {
                if (_color != value)
                {
                    _color = value;
                }
            }
        }

        /// <summary>
        /// Replaces Color with the current color's setAlpha result through the internal setter; no
        /// range check on alpha is made here.
        /// </summary>
        internal void setColorAlpha(double alpha)
        {
            {
                Color = (Color.setAlpha(alpha));
            }        
        }

        public double CharacterSpacing
        {
            get { return _characterSpacing; }
            set
            {
                if (_characterSpacing != value)
                {
                    _characterSpacing = value;
                }
            }
        }

        public int Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Builds a new Typeface on each call from family, weight, style and stretch with 0 as the
        /// last argument; size, decorations and color are not part of it.
        /// </summary>
        public Typeface Typeface()
        {
            return new Typeface(Family, Weight, Style, Stretch, 0d);
        }

        public TextProps(TextProperties textProps)
        {
            // The assert runs only in debug builds; in other builds a null Text throws when its
            // Length is read below.
            Debug.Assert(textProps.Text != null);

            _text = textProps.Text;
            _length = Text.Length;

            // Family, weight, style and stretch come from the typeface returned by
            // AxFontFallback1, not directly from textProps.Typeface.
            Typeface typeface = textProps.Typeface.AxFontFallback1();

            Family = typeface.Family;

            _size = textProps.Size;

            Weight = typeface.Weight;
            _style = typeface.Style;
            _stretch = typeface.Stretch;
                    
            _underline = textProps.Underline;
            _color = textProps.Color;
            _baseline = textProps.TextBaseline;
            _strikethrough = textProps.Strikethrough;
            // The cast narrows the value to single precision before it is stored as a double, so
            // 0.1 is kept as 0.10000000149011612.
            _characterSpacing = (float)textProps.CharacterSpacing;
        }

        /// <summary>
        /// Copies every formatting field from props and swaps in the new text; text is not
        /// asserted, so null text throws at Text.Length.
        /// </summary>
        public TextProps(TextProps props, string text)
        {
            Debug.Assert(props != null);

            _text = text;
            _length = Text.Length;
            Family = props.Family;
            _size = props.Size;
            Weight = props.Weight;
            _style = props.Style;
            _stretch = props.Stretch;
            _underline = props.Underline;
            Color = props.Color;
            _baseline = props.TextBaseline;
            _strikethrough = props.Strikethrough;
            _characterSpacing = props.CharacterSpacing;
        }

        internal TextProps(string text, FontProps fp, WColor color)
        {
            Debug.Assert(fp != null);
            Debug.Assert(text != null);

            // Invalid characters are removed before storing, so Length counts the cleaned text,
            // not the argument.
            this._text = Validation.RemoveInvalidCharacters(text);
            this._length = Text.Length;

            this.Family = fp.Family;
            this._size = fp.size();
            this.Weight = fp.Weight;
            this._style = fp.Style;
            this._stretch = fp.Stretch;
            this._characterSpacing = fp.CharacterSpacing;
            this._underline = fp.Underline;
            this._color = color;
            // _baseline is never assigned in this constructor, so it keeps the default value of
            // Baseline.
            this._strikethrough = false;
        }

        LayoutRun ITextRun.CreateLayoutRun()
        {
            return buildLayoutRun();
        }

        /// <summary>
        /// Both null gives true and only left null gives false; otherwise the comparison goes to
        /// Equals, so color and underline are ignored.
        /// </summary>
        public static bool operator ==(TextProps left, TextProps right)
        {
            if (ReferenceEquals(left, null))
            {
                return ReferenceEquals(right, null);
            }
            return left.Equals(right);
        }

        public static bool operator !=(TextProps left, TextProps right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Passing false means two props that differ only in underline or color are equal.
            return this.equx(obj as TextProps, false);
        }

        #region Overrides of Equals in TextProps

        /// <summary>
        /// Compares the formatting of two text spans
        /// </summary>
        /// <param name="other">The text props to compare with</param>
        /// <param name="compareDecoration">Whether underline and color are compared as well</param>
        /// <returns></returns>
        public bool equx(TextProps other, bool compareDecoration)
        {
            if (other == null)
                return false;
            if (Text != other.Text || Family != other.Family)
                return false;
            // Size is compared with AreClose and a tolerance of 1e-05 rather than exact equality.
            if (!Size.AreClose(other.Size, 1e-05))
                return false;
            if (Weight != other.Weight || Style != other.Style || Stretch != other.Stretch)
                return false;
            if (compareDecoration && (Underline != other.Underline || !(Color == other.Color)))
                return false;
            if (TextBaseline != other.TextBaseline || Strikethrough != other.Strikethrough)
                return false;
            // Character spacing, unlike size, is compared exactly.
            return CharacterSpacing == other.CharacterSpacing;
        }

        public override int GetHashCode()
        {
            // Only text, family, size, weight, style and stretch feed the hash, each step
            // multiplying by 397 and XOR-ing the next field's hash.
            return (((((Text.GetHashCode() * 397) ^ Family.GetHashCode()) * 397 ^ Size.GetHashCode()) * 397 ^ Weight.GetHashCode()) * 397 ^ Style.GetHashCode()) * 397 ^ Stretch.GetHashCode();
        }

        public override string ToString()
        {
            // Baseline, strikethrough and character spacing are left out of this text.
            return String.Format("{0}({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8})", GetType().Name, Text.AxDQuote(), Family, Size, Weight, Style, Stretch, Underline.AxJBoolString(), Color.ToHexString());
        }
        #endregion
    }
}
