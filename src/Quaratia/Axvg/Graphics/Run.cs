/*
 * Describes one inline stretch of text together with its own colors, font and spacing settings.
 * Every property is a plain stored value with no validation, and no setter affects another
 * property. A fresh Run has null strings, false flags, zero numbers and the default value of each
 * other type.
 */
namespace Quaratia.Axvg.Graphics
{
    public class Run : Inline
    {
        /// <summary>
        /// Null until assigned, and the setter neither trims nor checks it.
        /// </summary>
        private string _text;
        private Color _textColor;
        private Color _highlight;
        /// <summary>
        /// Size, BaselineOffset and CharacterSpacing accept any double, including negative, zero or
        /// NaN values, because the setters store the value exactly as given.
        /// </summary>
        private double _size;
        /// <summary>
        /// Family and Typeface are stored as separate strings; the class never fills one from the
        /// other.
        /// </summary>
        private string _family;
        private string _typeface;
        /// <summary>
        /// Underline and Strikethrough are separate flags, so both can be true at once.
        /// </summary>
        private bool _underline;
        private bool _strikethrough;
        /// <summary>
        /// An int rather than a flag, so values other than zero and one are stored unchanged.
        /// </summary>
        private int _superscript;
        private double _baselineOffset;
        private double _characterSpacing;
        private TextTransform _transform;
        private FontWeight _weight;
        private FontStyle _style;
        private FontStretch _stretch;

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
            }
        }

        public Color Highlight
        {
            get
            {
                return _highlight;
            }
            set
            {
                _highlight = value;
            }
        }

        public double Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }

        public string Family
        {
            get
            {
                return _family;
            }
            set
            {
                _family = value;
            }
        }

        public string Typeface
        {
            get
            {
                return _typeface;
            }
            set
            {
                _typeface = value;
            }
        }

        public bool Underline
        {
            get
            {
                return _underline;
            }
            set
            {
                _underline = value;
            }
        }

        public bool Strikethrough
        {
            get
            {
                return _strikethrough;
            }
            set
            {
                _strikethrough = value;
            }
        }

        public int Superscript
        {
            get
            {
                return _superscript;
            }
            set
            {
                _superscript = value;
            }
        }

        public double BaselineOffset
        {
            get
            {
                return _baselineOffset;
            }
            set
            {
                _baselineOffset = value;
            }
        }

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
        /// Setting this leaves Text unchanged; the class applies no transform itself.
        /// </summary>
        public TextTransform Transform
        {
            get
            {
                return _transform;
            }
            set
            {
                _transform = value;
            }
        }

        /// <summary>
        /// Weight, Style and Stretch are independent of each other and of Family and Typeface, so
        /// changing one never resets the rest.
        /// </summary>
        public FontWeight Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
            }
        }

        public FontStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
            }
        }

        public FontStretch Stretch
        {
            get
            {
                return _stretch;
            }
            set
            {
                _stretch = value;
            }
        }
    }
}
