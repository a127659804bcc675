using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using dxd7;
using yxda;

namespace Xxsz
{
    /// <summary>
    /// Build C's helpers on styles, style chains and lists of style settings. Build A holds the
    /// same class as VOPp.oOP2.
    /// </summary>
    public static partial class fxsm
    {
        /// <summary>
        /// The shared empty style's id. The stored id is hidden in the string table, so the id is
        /// made once per run; Vmm5 matches on it alone.
        /// </summary>
        private static readonly Guid EmptyStyleId = Guid.NewGuid();

        /// <summary>
        /// One instance is shared by every caller, so any change made to it shows up everywhere
        /// Qmmf hands it out. Its name is a hidden string whose build C id is not known, so it is
        /// left unset.
        /// </summary>
        private static readonly HxxX.lxxp EmptyWidgetStyle = new HxxX.lxxp(null, EmptyStyleId);

        /// <summary>The font parts of a typeface besides its family.</summary>
        public static readonly HashSet<PName> omWK = new HashSet<PName>
        {
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH
        };

        /// <summary>The layout settings.</summary>
        public static readonly HashSet<PName> NmWQ = new HashSet<PName>
        {
            PName.PLACED,
            PName.VISIBLE,
            PName.LOCATION,
            PName.SIZE,
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.FIXED_WIDTH,
            PName.FIXED_HEIGHT
        };

        /// <summary>
        /// The placement settings: placed, visible, pinning and fixed size (build A's
        /// VOPp.oOP2.kO4x, build B's Gryj.sryw.FnYD). A layer's inherited placed style keeps only
        /// these.
        /// </summary>
        public static readonly HashSet<PName> PlacementProps = new HashSet<PName>
        {
            PName.PLACED,
            PName.VISIBLE,
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.FIXED_HEIGHT,
            PName.FIXED_WIDTH
        };

        /// <summary>
        /// The colour settings, whose editors report expanding and collapsing to the style panel
        /// (the readable twin's StyleFactory.ColorProperties). Guessed: the settings of a style
        /// that hold a fill.
        /// </summary>
        public static readonly HashSet<PName> PmWE = new HashSet<PName>
        {
            PName.FILL,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL
        };

        /// <summary>
        /// The settings a connector's implicit style passes on (the readable twin's
        /// StyleUtils.connectorImplicitStyleProps). Guessed from build A's matching set
        /// (VOPp.oOP2.wO4r): the text, line, fill, shadow and padding settings.
        /// </summary>
        public static readonly HashSet<PName> UmW1 = new HashSet<PName>
        {
            PName.FONT_NAME,
            PName.TYPEFACE,
            PName.FONT_SIZE,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.BORDER_VISIBILITY,
            PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY,
            PName.FILL,
            PName.OPACITY,
            PName.OUTER_SHADOW,
            PName.INNER_SHADOW,
            PName.TEXT_SHADOW,
            PName.HORIZONTAL_ALIGNMENT,
            PName.VERTICAL_ALIGNMENT,
            PName.PADDING_LEFT,
            PName.PADDING_TOP,
            PName.PADDING_RIGHT,
            PName.PADDING_BOTTOM,
            PName.LINE_SPACING,
            PName.CHARACTER_SPACING,
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.BASE_STYLE
        };

        /// <summary>
        /// The settings a hint (placeholder text) style can show. Guessed from build A's matching
        /// set (VOPp.oOP2.EO4g): the base style and the text settings.
        /// </summary>
        public static readonly HashSet<PName> WmWI = new HashSet<PName>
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

        /// <summary>The empty placeholder style; the cast throws for a style type it is not.</summary>
        public static T Qmmf<T>() where T : XxxR.jxx6
        {
            return (T)(object)EmptyWidgetStyle;
        }

        /// <summary>Whether the style is the empty placeholder; a non-null non-style throws.</summary>
        public static bool Vmm5(this object style)
        {
            return style != null && ((XxxR.jxx6)style).Id == EmptyStyleId;
        }

        /// <summary>Whether the style is one of its style sheet's hidden styles (build A's oOP2.tO5i); a non-null non-style throws.</summary>
        public static bool Lmm6(this object style)
        {
            return style != null && ((HxxX.lxxp)style).StyleSheet.UnregistedStyles.FirstOrDefault(s => s.Id == ((XxxR.jxx6)style).Id) != null;
        }

        public static Vxs9.Exsh<T> imme<T>(this IEnumerable<Vxs9.Exsh<T>> items, Guid id) where T : XxxR.jxx6
        {
            return items.FirstOrDefault(item => item.Style.Id == id);
        }

        /// <summary>
        /// One style the given styles combine to, for editing several at once (build A's
        /// oOP2.NO5m): the first style seeds the settings, and a setting stays overridden only
        /// where every later style overrides it; with no styles the new, reset style is returned.
        /// </summary>
        public static T gmWt<T>(this IEnumerable<T> styles, object name) where T : XxxR.jxx6
        {
            List<T> list = styles.ToList();
            T result = XxxR.jxx6.hmW7<T>(name);
            result.omBQ = true;
            result.uCMR();
            foreach (PropertyValue prop in result.Props)
            {
                prop.Overridden = false;
            }
            if (list.Count == 0)
            {
                return result;
            }
            result.smWr(list[0].Props, true, false);
            foreach (T style in list.Skip(1))
            {
                foreach (PropertyValue prop in result.Props)
                {
                    prop.ResetOverride(style[prop.Name]);
                }
            }
            return result;
        }

        public static bool ummn(this object style)
        {
            return style == null;
        }

        /// <summary>Null counts as empty, so immU is true only for a non-null style that has content.</summary>
        public static bool SmmS(this object style)
        {
            return style == null || ((XxxR.jxx6)style).IsEmpty();
        }

        public static bool immU(this object style)
        {
            return !SmmS(style);
        }

        public static IEnumerable<PName> hmmp(this IEnumerable<PropertyValue> props)
        {
            return props.Select(prop => prop.Name);
        }

        /// <summary>A null name list means no filter at all: every setting passes, rather than none.</summary>
        public static IEnumerable<PropertyValue> immX(this IEnumerable<PropertyValue> props, IEnumerable<PName> propNames)
        {
            if (propNames == null)
            {
                return props;
            }
            return props.Where(prop => propNames.Contains(prop.Name));
        }

        /// <summary>A null list likewise removes nothing.</summary>
        public static IEnumerable<PropertyValue> TmmA(this IEnumerable<PropertyValue> props, IEnumerable<PName> propNames)
        {
            if (propNames == null)
            {
                return props;
            }
            return props.Where(prop => !propNames.Contains(prop.Name));
        }

        public static IEnumerable<PropertyValue> Pmmz(this IEnumerable<PropertyValue> props)
        {
            return props.Where(prop => prop.Overridden);
        }

        public static IEnumerable<PropertyValue> kmWw(this IEnumerable<PropertyValue> props, Capabilities capabilities)
        {
            return props.Where(prop => Quaratia.Platform.Controls.CapabilitiesHelper.SupportsProperty(capabilities, prop.Name, null));
        }

        /// <summary>
        /// Each typed lookup casts the first match. The result is null when the name is absent, and
        /// the cast throws if the setting has another value type.
        /// </summary>
        public static Cxdq<Guid> omWs(this IEnumerable<PropertyValue> props)
        {
            return (Cxdq<Guid>)props.FirstOrDefault(prop => prop.Name == PName.BASE_STYLE);
        }

        public static Cxdq<string> amWm(this IEnumerable<PropertyValue> props)
        {
            return (Cxdq<string>)props.FirstOrDefault(prop => prop.Name == PName.FONT_NAME);
        }

        /// <summary>The chain's layout settings.</summary>
        public static IEnumerable<PropertyValue> GmWT(this nxxY.StyleStack<HxxX.lxxp> chain)
        {
            return chain.SelectProps(NmWQ);
        }

        /// <summary>The chain's settings of every name a full style carries.</summary>
        public static IEnumerable<PropertyValue> CmW0(this nxxY.StyleStack<HxxX.lxxp> chain)
        {
            return chain.SelectProps(HxxX.lxxp.gm4Q);
        }

        /// <summary>
        /// A new chain of the same kind with the style ahead of all existing entries. With c the
        /// chain does not inherit from base (the new style is its head); otherwise the same style
        /// stays the head, one slot further on.
        /// </summary>
        public static TChain Smmc<TChain, T>(this TChain chain, T style, bool c = false) where TChain : nxxY.StyleStack<T> where T : XxxR.jxx6
        {
            TChain result = (TChain)chain.Create();
            if (style != null)
            {
                result.Add(style);
            }
            result.AddRange(chain);
            if (c)
            {
                result.SetInheritFromBase(false);
            }
            else if (style != null)
            {
                result.SetHeadIndex(chain.GetHeadIndex() + 1);
            }
            return result;
        }

        /// <summary>
        /// Whether the page style overrides its colour style with anything but Normal (build A's
        /// oOP2.TO5C); no style gives false.
        /// </summary>
        public static bool QmWR(object style)
        {
            if (style == null)
            {
                return false;
            }
            Cxdq<Quaratia.Platform.Drawing.ColorStyle> colorStyle = (Cxdq<Quaratia.Platform.Drawing.ColorStyle>)((lxxt.cxx2<Rxx1.cxx5>)style)[PName.COLOR_STYLE];
            return Jxxn.nxxf.Overridden(colorStyle) && (int)colorStyle.Value != 0;
        }

        /// <summary>
        /// Takes the sketch effects off every page style of the stack (build A's oOP2.WO5R): the
        /// sketch factor and border width are zeroed and the colour style forced to Grayscale
        /// whenever either showed an effect. A null argument does nothing; any other argument must
        /// be a list of page styles.
        /// </summary>
        public static void amWx(object styles)
        {
            if (styles == null)
            {
                return;
            }
            bool isGrayscale;
            // Each style is reset on its own: the flag restarts as false, so grayscale found on one
            // style never carries into the next.
            foreach (Rxx1.cxx5 item in (List<Rxx1.cxx5>)styles)
            {
                isGrayscale = false;
                Cxdq<double> sketchFactor = (Cxdq<double>)item[PName.SKETCH_FACTOR];
                if (sketchFactor != null && sketchFactor.Value != 0.0)
                {
                    isGrayscale = true;
                    sketchFactor.Value = 0.0;
                }
                Cxdq<double> borderWidth = (Cxdq<double>)item[PName.BORDER_WIDTH];
                if (borderWidth != null && borderWidth.Value != 0.0)
                {
                    isGrayscale = true;
                    borderWidth.Value = 0.0;
                }
                // The colour style counts as grayscale when it already is Grayscale or when the
                // values above were just zeroed; it is only written when it differs.
                Cxdq<Quaratia.Platform.Drawing.ColorStyle> colorStyle = (Cxdq<Quaratia.Platform.Drawing.ColorStyle>)item[PName.COLOR_STYLE];
                if (colorStyle != null)
                {
                    isGrayscale = colorStyle.Value == Quaratia.Platform.Drawing.ColorStyle.Grayscale | isGrayscale;
                    if (colorStyle.Value != Quaratia.Platform.Drawing.ColorStyle.Grayscale && isGrayscale)
                    {
                        colorStyle.Value = Quaratia.Platform.Drawing.ColorStyle.Grayscale;
                    }
                }
                // Runs after the colour style step, so the written value follows the final
                // grayscale state of this style (the same two names the properties editor writes
                // for its grayscale and colour buttons).
                Cxdq<string> fontName = (Cxdq<string>)item[PName.FONT_NAME];
                if (fontName != null)
                {
                    fontName.Value = isGrayscale ? wxDc.FxDB.bJku(207916) : wxDc.FxDB.bJku(207888);
                }
            }
        }

        /// <summary>
        /// The saturation a page style draws with (build A's oOP2.ColorSaturation): a full 1.0, or
        /// 0.0 when the style overrides its colour style with anything but Normal. No values in
        /// between are produced; no style gives 1.0.
        /// </summary>
        public static double ColorSaturation(object style)
        {
            if (style == null)
            {
                return 1.0;
            }
            Cxdq<Quaratia.Platform.Drawing.ColorStyle> colorStyle = (Cxdq<Quaratia.Platform.Drawing.ColorStyle>)((lxxt.cxx2<Rxx1.cxx5>)style)[PName.COLOR_STYLE];
            return Jxxn.nxxf.Overridden(colorStyle) && (int)colorStyle.Value != 0 ? 0.0 : 1.0;
        }
    }
}
