using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;

namespace Gryj
{
    /// <summary>
    /// Build B's helpers on styles and their property values: the colour-filter checks that
    /// decide how saturated a style draws, and filters over property lists by name, override and
    /// indeterminate state. Build A holds the same helpers in VOPp.oOP2.
    /// </summary>
    public static partial class sryw
    {
        /// <summary>
        /// The id both shared empty styles carry (build A: a stored id hidden in its string table;
        /// here one made per run). DnYg matches on it alone.
        /// </summary>
        private static readonly System.Guid EmptyStyleId = System.Guid.NewGuid();

        /// <summary>One instance shared by every caller of TnY2.</summary>
        private static readonly Vrr4.GroupElement EmptyWidgetStyle = new Err8.rrra(null, EmptyStyleId) { Id = EmptyStyleId };

        private static readonly Vrr4.GroupElement EmptyFilterStyle = new errH.zrrU(null, EmptyStyleId) { Id = EmptyStyleId };

        /// <summary>
        /// The empty placeholder style: the filter one for errH.zrrU, the widget one for any other
        /// type, where the cast throws unless it is Err8.rrra.
        /// </summary>
        public static T TnY2<T>() where T : Vrr4.GroupElement
        {
            if (typeof(T) != typeof(errH.zrrU))
            {
                return (T)(object)EmptyWidgetStyle;
            }
            return (T)(object)EmptyFilterStyle;
        }

        /// <summary>True for either empty placeholder; a non-null non-style throws on the cast.</summary>
        public static bool DnYg(object style)
        {
            return style != null && ((Vrr4.GroupElement)style).Id == EmptyStyleId;
        }

        /// <summary>
        /// The placement settings: placed, visible, pinning and fixed size. A layer's inherited
        /// style keeps only these.
        /// </summary>
        public static readonly BGc.IGt<PName> FnYD = new BGc.IGt<PName>
        {
            PName.PLACED,
            PName.VISIBLE,
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.FIXED_HEIGHT,
            PName.FIXED_WIDTH
        };

        /// <summary>
        /// The settings left out when a style's settings are handed on with the image alignment
        /// split in two (see Vrr4.GroupElement.ExpandImageAlignment).
        /// </summary>
        public static readonly BGc.IGt<PName> bnYB = new BGc.IGt<PName>
        {
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.IMAGE_FILTER,
            PName.BUTTON_SIZE,
            PName.CHARACTER_SPACING,
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.IMAGE_ALIGNMENT,
            PName.MASTER_VIEW,
            PName.FIXED_HEIGHT,
            PName.FIXED_WIDTH
        };

        /// <summary>
        /// The colour settings, whose editors report expanding and collapsing to the interaction
        /// style panel (the readable twin's StyleFactory.ColorProperties). Guessed, as in build C's
        /// Xxsz.fxsm.PmWE: the settings that hold a fill.
        /// </summary>
        public static readonly BGc.IGt<PName> SnYp = new BGc.IGt<PName>
        {
            PName.FILL,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL
        };

        /// <summary>
        /// The settings the hint (placeholder text) state shows: the base style and the text
        /// settings (build A's VOPp.oOP2.EO4g, build C's Xxsz.fxsm.WmWI).
        /// </summary>
        public static readonly BGc.IGt<PName> TnYv = new BGc.IGt<PName>
        {
            PName.BASE_STYLE,
            PName.TYPEFACE,
            PName.BOLD,
            PName.ITALIC,
            PName.FONT_NAME,
            PName.FONT_SIZE,
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH,
            PName.UNDERLINE,
            PName.FORE_GROUND_FILL,
            PName.HORIZONTAL_ALIGNMENT,
            PName.LINE_SPACING,
            PName.CHARACTER_SPACING,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH
        };

        /// <summary>
        /// True when the style overrides its colour style with a value other than the first
        /// (plain colour); null gives false. A style that is not a background style throws on the
        /// cast.
        /// </summary>
        public static bool unYK(object style)
        {
            return style != null && HasFilterOverride(style);
        }

        private static bool HasFilterOverride(object style)
        {
            // An override only counts when it is marked overridden and its value is also
            // nonzero.
            Crr5.Err1<errH.zrrU> s = (Crr5.Err1<errH.zrrU>)style;
            return vrr2.wrrC.Overridden(s.cn5G()) && (int)s.cn5G().Value != 0;
        }

        /// <summary>
        /// The saturation the style draws with: a full 1.0, or 0.0 when it overrides its colour
        /// style (unYK). No values in between are produced.
        /// </summary>
        public static double ColorSaturation(object style)
        {
            if (!unYK(style))
            {
                return 1.0;
            }

            return 0.0;
        }

        /// <summary>True for a style that has content: the opposite of anYc.</summary>
        public static bool jnYE(object style)
        {
            return !anYc(style);
        }

        /// <summary>
        /// True when the page style is one of its style sheet's removed styles (build A:
        /// oOP2.PO5B); a non-null style of another type throws on the cast.
        /// </summary>
        public static bool QnYu(object style)
        {
            return style != null && ((errH.zrrU)style).StyleSheet.RnJu(((Vrr4.GroupElement)style).Id) != null;
        }

        /// <summary>
        /// The style sheet lookup picked by the style's type (build A: oOP2.wO5b); any other
        /// object, null included, gives false.
        /// </summary>
        public static bool FnYe(object style)
        {
            if (style is Err8.rrra widgetStyle)
            {
                return widgetStyle.pFVH().StyleSheet.RnJu(widgetStyle.Id) != null;
            }
            if (style is errH.zrrU pageStyle)
            {
                return QnYu(pageStyle);
            }
            return false;
        }

        /// <summary>True when there is no style.</summary>
        public static bool pnYI(object style)
        {
            return style == null;
        }

        /// <summary>
        /// True for a missing style or one that overrides none of its properties; a style that is not a
        /// Vrr4.GroupElement throws on the cast.
        /// </summary>
        public static bool anYc(object style)
        {
            return style == null || ((Vrr4.GroupElement)style).IsEmpty();
        }

        /// <summary>The names of the property values.</summary>
        public static IEnumerable<PName> ynYl(IEnumerable<qreK.PropertyValue> props)
        {
            return props.Select(prop => prop.Name);
        }

        /// <summary>
        /// The property values whose names are listed. A null name list means no filter at all:
        /// every value passes, rather than none.
        /// </summary>
        public static IEnumerable<qreK.PropertyValue> lnYR(IEnumerable<qreK.PropertyValue> props, IEnumerable<PName> names)
        {
            if (names == null)
            {
                return props;
            }

            return props.Where(prop => names.Contains(prop.Name));
        }

        /// <summary>
        /// The property values whose names are not listed; a null name list leaves every value in.
        /// </summary>
        public static IEnumerable<qreK.PropertyValue> qnYi(IEnumerable<qreK.PropertyValue> props, IEnumerable<PName> names)
        {
            if (names == null)
            {
                return props;
            }

            return props.Where(prop => !names.Contains(prop.Name));
        }

        /// <summary>The property values that are not overridden.</summary>
        public static IEnumerable<qreK.PropertyValue> WnY3(IEnumerable<qreK.PropertyValue> props)
        {
            return props.Where(prop => !prop.Overridden);
        }

        /// <summary>The property values that are overridden.</summary>
        public static IEnumerable<qreK.PropertyValue> Overridden(IEnumerable<qreK.PropertyValue> props)
        {
            return props.Where(prop => prop.Overridden);
        }

        /// <summary>The property values that are overridden and not indeterminate.</summary>
        public static IEnumerable<qreK.PropertyValue> TnYS(IEnumerable<qreK.PropertyValue> props)
        {
            return props.Where(prop => prop.Overridden && !prop.Indeterminate);
        }

        /// <summary>The property values that are indeterminate.</summary>
        public static IEnumerable<qreK.PropertyValue> Indeterminate(IEnumerable<qreK.PropertyValue> props)
        {
            return props.Where(prop => prop.Indeterminate);
        }

        /// <summary>
        /// Takes the sketch effects off every page style of the stack (build A's oOP2.WO5R, build
        /// C's Xxsz.fxsm.amWx): the sketch factor and border width are zeroed and the colour style
        /// forced to Grayscale whenever either showed an effect. A null argument does nothing; any
        /// other argument must be a list of page styles.
        /// </summary>
        public static void knYf(object styles)
        {
            if (styles == null)
            {
                return;
            }
            bool isGrayscale;
            // Each style is reset on its own: the flag restarts as false, so grayscale found on one
            // style never carries into the next.
            foreach (errH.zrrU item in (List<errH.zrrU>)styles)
            {
                isGrayscale = false;
                if (item.dn12() != null && item.dn12().Value != 0.0)
                {
                    isGrayscale = true;
                    item.dn12().Value = 0.0;
                }
                if (item.jn1I() != null && item.jn1I().Value != 0.0)
                {
                    isGrayscale = true;
                    item.jn1I().Value = 0.0;
                }
                // The colour style counts as grayscale when it already is Grayscale or when the
                // values above were just zeroed; it is only written when it differs.
                if (item.yn1q() != null)
                {
                    isGrayscale = item.yn1q().Value == Quaratia.Platform.Drawing.ColorStyle.Grayscale | isGrayscale;
                    if (item.yn1q().Value != Quaratia.Platform.Drawing.ColorStyle.Grayscale && isGrayscale)
                    {
                        item.yn1q().Value = Quaratia.Platform.Drawing.ColorStyle.Grayscale;
                    }
                }
                // Runs after the colour style step, so the written value follows the final
                // grayscale state of this style (the two names the properties editor hEV.TEK
                // writes for its grayscale and colour buttons).
                if (item.bn1n() != null)
                {
                    item.bn1n().Value = isGrayscale ? fraD.xraI.qESJ(207560) : fraD.xraI.qESJ(207532);
                }
            }
        }

        /// <summary>
        /// A new chain of the same kind with the style ahead of all existing entries (build A's
        /// oOP2.MO5I, build C's Xxsz.fxsm.Smmc). With c the chain does not inherit from base (the
        /// new style is its head); otherwise the same style stays the head, one slot further on.
        /// </summary>
        public static TChain cnYY<TChain, T>(TChain chain, T style, bool c = true) where TChain : errR.jrri<T> where T : Vrr4.GroupElement
        {
            TChain result = (TChain)chain.Create();
            if (style != null)
            {
                result.Add(style);
            }
            result.AddRange(chain);
            if (c)
            {
                result.lnlZ(false);
            }
            else if (style != null)
            {
                result.CnlU(chain.jnlm() + 1);
            }
            return result;
        }
    }
}
