using Quaratia.Constants;
using dxd7;

namespace PxxW
{
    /// <summary>
    /// A text style (build C; build A's iO8F.FilledTextStyle): a widget style that text runs and
    /// paragraphs take their formatting from.
    /// </summary>
    public class gxxD : HxxX.lxxp, txxe.IMaster
    {
        public gxxD(string name, bool isDefault = false)
            : base(null, name, isDefault)
        {
        }

        /// <summary>
        /// True when any setting that shapes the typeface is specified: name, weight, style,
        /// stretch, bold or italic. Size is not part of the typeface.
        /// </summary>
        public bool MustGenerateTypeface
        {
            get
            {
                return IsSpecified(PName.FONT_NAME) || IsSpecified(PName.FONT_WEIGHT) || IsSpecified(PName.FONT_STYLE)
                    || IsSpecified(PName.FONT_STRETCH) || IsSpecified(PName.BOLD) || IsSpecified(PName.ITALIC);
            }
        }

        /// <summary>The setting's value, or null when the style does not hold it.</summary>
        public object ValueAsObject(PName name)
        {
            PropertyValue prop = this[name];
            return prop == null ? null : prop.xCyo();
        }

        /// <summary>
        /// Set explicitly, or not mixed (a value shared by every selected style); a setting the
        /// style does not hold is not specified.
        /// </summary>
        private bool IsSpecified(PName name)
        {
            PropertyValue prop = this[name];
            return prop != null && (prop.Overridden || !prop.Indeterminate);
        }
    }
}
