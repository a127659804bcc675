using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using GrVi;
using NrKX;
using qreK;
using Trex;
using vreM;

namespace Err8
{
    /// <summary>
    /// Build B's widget style: a named set of style settings that widgets and other styles
    /// inherit from. Build C holds the same class as HxxX.lxxp, build A as UO8i.zO8b; the
    /// readable twin is Quaratia.Platform.Controls.Inner.Style.
    /// </summary>
    public class rrra : Vrr4.GroupElement, qrr0.BrrQ
    {
        /// <summary>
        /// The settings a full style carries: the text settings, then placement, box, image and
        /// effect settings.
        /// </summary>
        public static readonly BGc.IGt<PName> VneV = new BGc.IGt<PName>
        {
            PName.FONT_NAME, PName.FONT_SIZE, PName.FONT_WEIGHT, PName.FONT_STYLE, PName.FONT_STRETCH,
            PName.UNDERLINE, PName.FORE_GROUND_FILL, PName.HORIZONTAL_ALIGNMENT, PName.LINE_SPACING,
            PName.BULLETED_LIST, PName.CHARACTER_SPACING, PName.TEXT_BASELINE, PName.LETTER_CASE,
            PName.STRIKETHROUGH, PName.LOCATION, PName.SIZE, PName.BUTTON_SIZE, PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL, PName.FIXED_HEIGHT, PName.FIXED_WIDTH, PName.VISIBLE, PName.PLACED,
            PName.BASE_STYLE, PName.BOLD, PName.ITALIC, PName.FILL, PName.BORDER_FILL,
            PName.BORDER_WIDTH, PName.LINE_PATTERN, PName.LINE_ENDS, PName.OPACITY,
            PName.CORNER_RADIUS, PName.BORDER_VISIBILITY, PName.CORNER_VISIBILITY,
            PName.VERTICAL_ALIGNMENT, PName.PADDING_LEFT, PName.PADDING_TOP, PName.PADDING_RIGHT,
            PName.PADDING_BOTTOM, PName.IX_STYLES, PName.IMAGE, PName.BACK_IMAGE,
            PName.IMAGE_ALIGNMENT, PName.IMAGE_REPEAT, PName.IMAGE_FILTER, PName.ROTATION,
            PName.TEXT_ROTATION, PName.OUTER_SHADOW, PName.INNER_SHADOW, PName.TEXT_SHADOW,
            PName.MASTER_VIEW
        };

        /// <summary>
        /// The default style, with every setting of VneV at its default value. Its name is a
        /// hidden string whose build B id is not known, so it is left unset.
        /// </summary>
        public static readonly rrra HneD = new rrra(null, null, true);

        private rrra baseStyle;

        public rrra(SzW.rz2 a, string b, bool c = false)
            : base(a, b, c)
        {
        }

        /// <summary>A stored style being loaded: its id is the stored one.</summary>
        public rrra(SzW.rz2 a, Guid b)
            : base(a, b)
        {
        }

        /// <summary>The name the style had in files of the older format.</summary>
        public string LegacyName { get; set; }

        /// <summary>The id the loader matches this type by (see u99.I9R).</summary>
        public override string TypeName
        {
            get { return fraD.xraI.qESJ(299592); }
        }

        public override Vrr4.GroupElement DefaultStyle
        {
            get { return HneD; }
        }

        /// <summary>Only a default style gets its settings here, each at its default value.</summary>
        public override void InitializeDefaults()
        {
            if (!IsLocalDefaultStyle)
            {
                return;
            }
            AddDefaultProps(VneV, true);
            ClearProp(PName.IMAGE);
            ClearProp(PName.BACK_IMAGE);
            ClearProp(PName.IX_STYLES);
        }

        /// <summary>
        /// The name is cast to string, so another non-null type throws. The settings are attached
        /// before the capabilities are set.
        /// </summary>
        public static rrra Create(IEnumerable<PropertyValue> props, object name, SzW.rz2 owner = null, Capabilities capabilities = Capabilities.All)
        {
            rrra style = new rrra(owner, (string)name);
            if (props != null)
            {
                foreach (PropertyValue prop in props)
                {
                    if (prop != null)
                    {
                        style.SetFromProp(prop, false, owner);
                    }
                }
            }
            style.Capabilities = capabilities;
            return style;
        }

        /// <summary>
        /// A null first style matches only a null second one; otherwise both must be styles with
        /// the same name and every setting matching its counterpart.
        /// </summary>
        public static bool Dncr(object a, object b)
        {
            if (a == null)
            {
                return b == null;
            }
            rrra style = (rrra)a;
            rrra other = b as rrra;
            if (other == null || style.Name != other.Name || !style.HasSameOverridesAs(other))
            {
                return false;
            }
            foreach (PropertyValue prop in style.Props)
            {
                PropertyValue counterpart = other[prop.Name];
                if (counterpart == null || !prop.HasSameValue(counterpart))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The out values receive what the settings hold; the result is true only when at least
        /// one of them is set (overridden).
        /// </summary>
        public static bool OncO(object a, object b, out bool c, out bool d)
        {
            bool isSet = false;
            c = false;
            d = false;
            ReadDecoration(a, ref isSet, ref c);
            ReadDecoration(b, ref isSet, ref d);
            return isSet;
        }

        private static void ReadDecoration(object prop, ref bool isSet, ref bool value)
        {
            GreV<bool> entry = prop as GreV<bool>;
            if (entry == null)
            {
                return;
            }
            value = entry.Value;
            if (entry.Overridden)
            {
                isSet = true;
            }
        }

        /// <summary>
        /// Picks the default style out of a style chain: the styles of a style sheet are the
        /// local default ones (the element's own style is not).
        /// </summary>
        public static bool F8tN(rrra a)
        {
            return a != null && a.CnnV;
        }

        public void Onnl(PropertyValue a, bool b = true, SzW.rz2 c = null)
        {
            SetFromProp(a, b, c);
        }

        /// <summary>Takes the settings of a, with their override flags, for the names held here.</summary>
        public bool HnnR(rrra a)
        {
            return SetFrom(a);
        }

        /// <summary>Takes the chain's resolved values of the settings this style holds.</summary>
        public bool Inni<T>(errR.jrri<T> a) where T : Vrr4.GroupElement
        {
            return SetFromChain(a);
        }

        public void KnnG(IEnumerable<PName> a)
        {
            Clear(a);
        }

        // Removing handlers of the setting-changed and setting-object-changed events (GroupElement adds them).
        public void TnnT(EventHandler<u7n.R7b<PName>> a)
        {
            PropChanged -= a;
        }

        public void GnnW(EventHandler<C5a.j5B<PropertyValue>> a)
        {
            PropObjectChanged -= a;
        }

        /// <summary>Stores the id of the style this one inherits from.</summary>
        public void MneP(Guid a)
        {
            GetSetPropValue(PName.BASE_STYLE, a);
        }

        public Guid NneZ()
        {
            return nncl().Value;
        }

        public void dneA(nlR.StateStyleCollection a)
        {
            GetSetPropValue(PName.IX_STYLES, a);
        }

        /// <summary>
        /// The style set as base; only kept while the stored base id is still that style's.
        /// </summary>
        public override Vrr4.GroupElement BaseStyle
        {
            get { return znew(); }
            set
            {
                base.BaseStyle = value;
                baseStyle = value as rrra;
            }
        }

        public rrra znew()
        {
            GreV<Guid> id = nncl();
            if (baseStyle == null || id == null || id.Value != baseStyle.Id)
            {
                return null;
            }
            return baseStyle;
        }

        /// <summary>The styles of the style's interaction states; none when it has no such setting.</summary>
        public IEnumerable<rrra> Jnek()
        {
            hrem.zrep styles = XnIH();
            if (styles == null || styles.Value == null)
            {
                return new rrra[0];
            }
            return styles.Value;
        }

        // The settings of the style, typed by the value each name carries.
        public GreV<string> znc3() => (GreV<string>)this[PName.FONT_NAME];

        public GreV<int> kncW() => (GreV<int>)this[PName.FONT_WEIGHT];

        public GreV<AxFontStyle> NncM() => (GreV<AxFontStyle>)this[PName.FONT_STYLE];

        public GreV<int> hncH() => (GreV<int>)this[PName.FONT_STRETCH];

        public GreV<double> gncD() => (GreV<double>)this[PName.FONT_SIZE];

        public GreV<drVX> tnIg() => (GreV<drVX>)this[PName.FORE_GROUND_FILL];

        // The text settings a text style reads and fills (A: UO8i.zO8b hOJT, xOJb, HOJE, WOJX,
        // IOJz, TOJ2, POJB).
        public GreV<bool> YncN() => (GreV<bool>)this[PName.UNDERLINE];

        public GreV<double> oncC() => (GreV<double>)this[PName.CHARACTER_SPACING];

        public GreV<bool> WnI7() => (GreV<bool>)this[PName.STRIKETHROUGH];

        public GreV<AxStringAlignment> rnIl() => (GreV<AxStringAlignment>)this[PName.HORIZONTAL_ALIGNMENT];

        public GreV<zalrevo.TextIndent> RnIL() => (GreV<zalrevo.TextIndent>)this[PName.BULLETED_LIST];

        public GreV<double> NnIU() => (GreV<double>)this[PName.LINE_SPACING];

        public GreV<Baseline> Hnct() => (GreV<Baseline>)this[PName.TEXT_BASELINE];

        public GreV<drVX> tnIY() => (GreV<drVX>)this[PName.FILL];

        public GreV<drVX> RnIc() => (GreV<drVX>)this[PName.BORDER_FILL];

        public GreV<irxv.srxh> ancd() => (GreV<irxv.srxh>)this[PName.LOCATION];

        public GreV<xrnm.wrnp> FncA() => (GreV<xrnm.wrnp>)this[PName.SIZE];

        public Ores kncZ() => (Ores)this[PName.PLACED];

        public GreV<Guid> nncl() => (GreV<Guid>)this[PName.BASE_STYLE];

        public GreV<Yl3.ImageAsset> vnIo() => (GreV<Yl3.ImageAsset>)this[PName.IMAGE];

        public hrem.zrep XnIH() => (hrem.zrep)this[PName.IX_STYLES];

        /// <summary>The value the style sets for the name (set here and of one value); null otherwise.</summary>
        public object ValueAsObject(PName name)
        {
            return vrr2.wrrC.zn5d(this[name]);
        }

        /// <summary>A typeface is built only when one of the font settings is set here.</summary>
        public bool MustGenerateTypeface
        {
            get
            {
                return vrr2.wrrC.Jn55(znc3()) || vrr2.wrrC.Jn55(kncW()) || vrr2.wrrC.Jn55(NncM())
                    || vrr2.wrrC.Jn55(hncH()) || vrr2.wrrC.Jn55(this[PName.BOLD]) || vrr2.wrrC.Jn55(this[PName.ITALIC]);
            }
        }

        /// <summary>The typeface made of the style's font name, weight, style and stretch settings.</summary>
        public CrKf Typeface
        {
            get { return new CrKf(znc3(), kncW(), NncM(), hncH()); }
            // The four font settings are written in one batch, each with the typeface's own
            // overridden and indeterminate flags.
            set
            {
                using (SuspendPropChanged())
                {
                    SetFontPart(PName.FONT_NAME, value.Family, value.familyOverridden, value.familyIndeterminate);
                    SetFontPart(PName.FONT_WEIGHT, value.GetWeight(), value.IsWeightOverridden(), value.IsWeightIndeterminate());
                    SetFontPart(PName.FONT_STYLE, value.styleValue, value.styleOverridden, value.styleIndeterminate);
                    SetFontPart(PName.FONT_STRETCH, value.stretchValue, value.stretchOverridden, value.stretchIndeterminate);
                }
            }
        }

        /// <summary>A setting the style does not hold yet is added first.</summary>
        private void SetFontPart(PName name, object value, bool overridden, bool indeterminate)
        {
            if (this[name] == null)
            {
                GetSetPropValue(name, value, indeterminate);
            }
            this[name].SetValue(value, overridden, indeterminate, false);
        }

        /// <summary>
        /// Bold and italic are folded into the typeface only when one of them is set; otherwise
        /// the plain typeface is returned.
        /// </summary>
        public CrKf TypefaceForRender
        {
            get
            {
                CrKf typeface = Typeface;
                Ores bold = this[PName.BOLD] as Ores;
                Ores italic = this[PName.ITALIC] as Ores;
                if (vrr2.wrrC.en54(bold) || vrr2.wrrC.en54(italic))
                {
                    typeface.ApplyBoldOverride(bold);
                    typeface.ApplyItalicOverride(italic);
                    typeface.GetClosestInstalled();
                }
                return typeface;
            }
        }

        /// <summary>
        /// The style's own value when the setting is set here (overridden and determinate),
        /// otherwise the default style's value.
        /// </summary>
        private T ValueOf<T>(PName name)
        {
            GreV<T> prop = this[name] as GreV<T>;
            if (prop != null && (vrr2.wrrC.Jn55(prop) || this == HneD))
            {
                return prop.Value;
            }
            return this == HneD || HneD == null ? default(T) : HneD.ValueOf<T>(name);
        }

        public irxv.srxh Location
        {
            get { return ValueOf<irxv.srxh>(PName.LOCATION); }
            set { GetSetPropValue(PName.LOCATION, value); }
        }

        public xrnm.wrnp Size
        {
            get { return ValueOf<xrnm.wrnp>(PName.SIZE); }
            set { GetSetPropValue(PName.SIZE, value); }
        }

        public BoolOverride Placed
        {
            get { return ValueOf<BoolOverride>(PName.PLACED); }
            set { GetSetPropValue(PName.PLACED, value); }
        }

        public string FontName
        {
            get { return ValueOf<string>(PName.FONT_NAME); }
            set { GetSetPropValue(PName.FONT_NAME, value); }
        }

        public int FontWeight
        {
            get { return ValueOf<int>(PName.FONT_WEIGHT); }
            set { GetSetPropValue(PName.FONT_WEIGHT, value); }
        }

        public AxFontStyle FontStyle
        {
            get { return ValueOf<AxFontStyle>(PName.FONT_STYLE); }
            set { GetSetPropValue(PName.FONT_STYLE, value); }
        }

        public int FontStretch
        {
            get { return ValueOf<int>(PName.FONT_STRETCH); }
            set { GetSetPropValue(PName.FONT_STRETCH, value); }
        }

        public double FontSize
        {
            get { return ValueOf<double>(PName.FONT_SIZE); }
            set { GetSetPropValue(PName.FONT_SIZE, value); }
        }

        public BoolOverride Bold
        {
            get { return ValueOf<BoolOverride>(PName.BOLD); }
            set { GetSetPropValue(PName.BOLD, value); }
        }

        public BoolOverride Italic
        {
            get { return ValueOf<BoolOverride>(PName.ITALIC); }
            set { GetSetPropValue(PName.ITALIC, value); }
        }

        public bool Underline
        {
            get { return ValueOf<bool>(PName.UNDERLINE); }
            set { GetSetPropValue(PName.UNDERLINE, value); }
        }

        public bool Strikethrough
        {
            get { return ValueOf<bool>(PName.STRIKETHROUGH); }
            set { GetSetPropValue(PName.STRIKETHROUGH, value); }
        }

        public drVX ForeGroundFill
        {
            get { return ValueOf<drVX>(PName.FORE_GROUND_FILL); }
            set { GetSetPropValue(PName.FORE_GROUND_FILL, value); }
        }

        public drVX Fill
        {
            get { return ValueOf<drVX>(PName.FILL); }
            set { GetSetPropValue(PName.FILL, value); }
        }

        public drVX BorderFill
        {
            get { return ValueOf<drVX>(PName.BORDER_FILL); }
            set { GetSetPropValue(PName.BORDER_FILL, value); }
        }

        public Yl3.ImageAsset Image
        {
            get { return ValueOf<Yl3.ImageAsset>(PName.IMAGE); }
            set { GetSetPropValue(PName.IMAGE, value); }
        }
    }
}
