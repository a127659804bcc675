using System;
using System.Collections.Generic;
using cOam;
using Quaratia.Constants;
using Quaratia.DataModel.Properties;
using Quaratia.Platform.Controls;

namespace UO8i
{
    /// <summary>
    /// Build A's widget style: a named set of style settings that widgets and other styles
    /// inherit from. The readable twin is Quaratia.Platform.Controls.Inner.Style.
    /// </summary>
    public class zO8b : CO4U.gO41, global::Contracts.ITypefaceSource
    {
        /// <summary>
        /// The settings a full style carries: the text settings, then placement, box, image and
        /// effect settings.
        /// </summary>
        public static readonly zVPW.PVPe<PName> AOzM = new zVPW.PVPe<PName>(new PName[]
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
        });

        private zO8b baseStyle;

        /// <summary>The default style, with every setting of AOzM at its default value.</summary>
        public static readonly zO8b UOzq = new zO8b(null, lLQ0.ELQe.ULf1(419034), true);

        public zO8b(GOad owner, string name, bool isDefault = false)
            : base(owner, name, isDefault)
        {
        }

        /// <summary>A stored style being loaded: its id is the stored one.</summary>
        public zO8b(GOad owner, Guid id)
            : base(owner, null)
        {
            Id = id;
        }

        public Guid LibraryId { get; set; }

        public string LibraryName { get; set; }

        /// <summary>The name the style had in files of the older format.</summary>
        public string LegacyName { get; set; }

        // The settings of the style, typed by the value each name carries.
        public DataProperty<gAlY.qAlB> XOJm() => (DataProperty<gAlY.qAlB>)this[PName.FORE_GROUND_FILL];

        public DataProperty<gAlY.qAlB> rOJf() => (DataProperty<gAlY.qAlB>)this[PName.BORDER_FILL];

        public DataProperty<gAlY.qAlB> SOJo() => (DataProperty<gAlY.qAlB>)this[PName.FILL];

        public DataProperty<Dast.Effects.Shadow> KO2F() => (DataProperty<Dast.Effects.Shadow>)this[PName.OUTER_SHADOW];

        public DataProperty<Dast.Effects.Shadow> OO29() => (DataProperty<Dast.Effects.Shadow>)this[PName.INNER_SHADOW];

        public DataProperty<Dast.Effects.Shadow> oO2T() => (DataProperty<Dast.Effects.Shadow>)this[PName.TEXT_SHADOW];

        public DataProperty<double> iOJq() => (DataProperty<double>)this[PName.FONT_SIZE];

        public DataProperty<int> YOJy() => (DataProperty<int>)this[PName.FONT_WEIGHT];

        public DataProperty<Quaratia.Platform.AxFontStyle> kOJU() => (DataProperty<Quaratia.Platform.AxFontStyle>)this[PName.FONT_STYLE];

        public DataProperty<int> AOJA() => (DataProperty<int>)this[PName.FONT_STRETCH];

        public DataProperty<bool> hOJT() => (DataProperty<bool>)this[PName.UNDERLINE];

        public DataProperty<bool> HOJE() => (DataProperty<bool>)this[PName.STRIKETHROUGH];

        public DataProperty<Quaratia.Platform.AxStringAlignment> WOJX() => (DataProperty<Quaratia.Platform.AxStringAlignment>)this[PName.HORIZONTAL_ALIGNMENT];

        public DataProperty<Quaratia.Platform.AxStringAlignment> WOJS() => (DataProperty<Quaratia.Platform.AxStringAlignment>)this[PName.VERTICAL_ALIGNMENT];

        public DataProperty<double> TOJ2() => (DataProperty<double>)this[PName.LINE_SPACING];

        public DataProperty<double> xOJb() => (DataProperty<double>)this[PName.CHARACTER_SPACING];

        public DataProperty<DAAo.LAAh> IOJz() => (DataProperty<DAAo.LAAh>)this[PName.BULLETED_LIST];

        public DataProperty<Quaratia.Platform.Baseline> POJB() => (DataProperty<Quaratia.Platform.Baseline>)this[PName.TEXT_BASELINE];

        public DataProperty<Quaratia.Platform.LetterCasing> tOJ3() => (DataProperty<Quaratia.Platform.LetterCasing>)this[PName.LETTER_CASE];

        public DataProperty<Alignment.AlignmentPair> eO2V() => (DataProperty<Alignment.AlignmentPair>)this[PName.IMAGE_ALIGNMENT];

        public DataProperty<double> dOJ0() => (DataProperty<double>)this[PName.CORNER_RADIUS];

        public DataProperty<Guid> cO8X() => (DataProperty<Guid>)this[PName.BASE_STYLE];

        public DataProperty<SOWk.CacheableImageSource> IO2r() => (DataProperty<SOWk.CacheableImageSource>)this[PName.IMAGE];

        public DataProperty<global::Geometry.Size2D> dO86() => (DataProperty<global::Geometry.Size2D>)this[PName.SIZE];

        public BoolProperty qOJF() => (BoolProperty)this[PName.BOLD];

        public BoolProperty SOJ9() => (BoolProperty)this[PName.ITALIC];

        public StylesProperty OO2A() => (StylesProperty)this[PName.IX_STYLES];

        public DataProperty<double> nO2q() => (DataProperty<double>)this[PName.ROTATION];

        /// <summary>The style sheet of the style's document.</summary>
        public vAUD.LAU7 StyleSheet => rFrX().StyleSheet;

        /// <summary>
        /// The id of the base style: the one set here, else the default style's.
        /// </summary>
        public Guid COzV()
        {
            if (XA19.eA1s.eA1T(cO8X()))
            {
                return cO8X().Value;
            }
            return UOzq.COzV();
        }

        public void LOzI(Guid baseStyleId)
        {
            dO4j(PName.BASE_STYLE, baseStyleId);
        }

        public void LOp6(DOZ1.SOZy styles)
        {
            dO4j(PName.IX_STYLES, styles);
        }

        /// <summary>
        /// The style set as base; only kept while the stored base id is still that style's.
        /// </summary>
        public override CO4U.gO41? BaseStyle
        {
            get { return eOz1(); }
            set
            {
                base.BaseStyle = value;
                baseStyle = value as zO8b;
            }
        }

        public zO8b eOz1()
        {
            DataProperty<Guid> id = cO8X();
            if (baseStyle == null || id == null || id.Value != baseStyle.Id)
            {
                return null;
            }
            return baseStyle;
        }

        /// <summary>The styles of the style's interaction states; none when it has no such setting.</summary>
        public IEnumerable<zO8b> gOpR()
        {
            StylesProperty styles = OO2A();
            if (styles == null || styles.Value == null)
            {
                return new zO8b[0];
            }
            return styles.Value;
        }

        public DataProperty<string> tO8u()
        {
            return (DataProperty<string>)this[PName.FONT_NAME];
        }

        /// <summary>The value the style sets for the name (set here and of one value); null otherwise.</summary>
        public object ValueAsObject(PName name)
        {
            return XA19.eA1s.xA1i(this[name]);
        }

        /// <summary>A typeface is built only when one of the font settings is set here.</summary>
        public bool MustGenerateTypeface
        {
            get
            {
                return XA19.eA1s.eA1T(this[PName.FONT_NAME]) || XA19.eA1s.eA1T(this[PName.FONT_WEIGHT]) || XA19.eA1s.eA1T(this[PName.FONT_STYLE])
                    || XA19.eA1s.eA1T(this[PName.FONT_STRETCH]) || XA19.eA1s.eA1T(this[PName.BOLD]) || XA19.eA1s.eA1T(this[PName.ITALIC]);
            }
        }

        /// <summary>The typeface made of the style's font name, weight, style and stretch settings.</summary>
        public eAhI.tAhV Typeface
        {
            get { return new eAhI.tAhV((DataProperty<string>)this[PName.FONT_NAME], (DataProperty<int>)this[PName.FONT_WEIGHT], (DataProperty<Quaratia.Platform.AxFontStyle>)this[PName.FONT_STYLE], (DataProperty<int>)this[PName.FONT_STRETCH]); }
            // The four font settings are written in one batch, each with the typeface's own
            // overridden and mixed flags.
            set
            {
                using (HO4G())
                {
                    SetFontPart(PName.FONT_NAME, value.Family, value.wAoi, value.XAoB, false);
                    SetFontPart(PName.FONT_WEIGHT, value.Weight, value.pAhn(), value.mAhW(), true);
                    SetFontPart(PName.FONT_STYLE, value.Style, value.EAot, value.zAod, true);
                    SetFontPart(PName.FONT_STRETCH, value.Stretch, value.OAoh, value.zAoo, true);
                }
            }
        }

        /// <summary>A setting the style does not hold yet is added first.</summary>
        private void SetFontPart(PName name, object value, bool overridden, bool indeterminate, bool notifyIfUnchanged)
        {
            if (this[name] == null)
            {
                dO4j(name, value, indeterminate);
            }
            this[name].eA1Z(value, overridden, indeterminate, notifyIfUnchanged);
        }

        /// <summary>
        /// Bold and italic are folded into the typeface only when one of them is set; otherwise
        /// the plain typeface is returned.
        /// </summary>
        public eAhI.tAhV TypefaceForRender
        {
            get
            {
                eAhI.tAhV typeface = Typeface;
                BoolProperty bold = (BoolProperty)this[PName.BOLD];
                BoolProperty italic = (BoolProperty)this[PName.ITALIC];
                if (XA19.eA1s.YA1b(bold) || XA19.eA1s.YA1b(italic))
                {
                    typeface.AAhO(bold);
                    typeface.DAhM(italic);
                    typeface.mAhE();
                }
                return typeface;
            }
        }

        /// <summary>
        /// The style's own value when the setting is set here and not mixed, otherwise the
        /// default style's value.
        /// </summary>
        private T ValueOf<T>(PName name)
        {
            DataProperty<T> prop = this[name] as DataProperty<T>;
            if (prop != null && prop.Overridden && !prop.Indeterminate)
            {
                return prop.Value;
            }
            return this == UOzq ? default(T) : UOzq.ValueOf<T>(name);
        }

        public global::Quaratia.Geometry.Vector2D Location
        {
            get { return ValueOf<global::Quaratia.Geometry.Vector2D>(PName.LOCATION); }
            set { dO4j(PName.LOCATION, value); }
        }

        public global::Geometry.Size2D Size
        {
            get { return ValueOf<global::Geometry.Size2D>(PName.SIZE); }
            set { dO4j(PName.SIZE, value); }
        }

        public BoolOverride Placed
        {
            get { return ValueOf<BoolOverride>(PName.PLACED); }
            set { dO4j(PName.PLACED, value); }
        }

        public string FontName
        {
            get { return ValueOf<string>(PName.FONT_NAME); }
            set { dO4j(PName.FONT_NAME, value); }
        }

        public int FontWeight
        {
            get { return ValueOf<int>(PName.FONT_WEIGHT); }
            set { dO4j(PName.FONT_WEIGHT, value); }
        }

        public Quaratia.Platform.AxFontStyle FontStyle
        {
            get { return ValueOf<Quaratia.Platform.AxFontStyle>(PName.FONT_STYLE); }
            set { dO4j(PName.FONT_STYLE, value); }
        }

        public int FontStretch
        {
            get { return ValueOf<int>(PName.FONT_STRETCH); }
            set { dO4j(PName.FONT_STRETCH, value); }
        }

        public double FontSize
        {
            get { return ValueOf<double>(PName.FONT_SIZE); }
            set { dO4j(PName.FONT_SIZE, value); }
        }

        public BoolOverride Bold
        {
            get { return ValueOf<BoolOverride>(PName.BOLD); }
            set { dO4j(PName.BOLD, value); }
        }

        public BoolOverride Italic
        {
            get { return ValueOf<BoolOverride>(PName.ITALIC); }
            set { dO4j(PName.ITALIC, value); }
        }

        public bool Underline
        {
            get { return ValueOf<bool>(PName.UNDERLINE); }
            set { dO4j(PName.UNDERLINE, value); }
        }

        public bool Strikethrough
        {
            get { return ValueOf<bool>(PName.STRIKETHROUGH); }
            set { dO4j(PName.STRIKETHROUGH, value); }
        }

        public gAlY.qAlB ForeGroundFill
        {
            get { return ValueOf<gAlY.qAlB>(PName.FORE_GROUND_FILL); }
            set { dO4j(PName.FORE_GROUND_FILL, value); }
        }

        public gAlY.qAlB Fill
        {
            get { return ValueOf<gAlY.qAlB>(PName.FILL); }
            set { dO4j(PName.FILL, value); }
        }

        public gAlY.qAlB BorderFill
        {
            get { return ValueOf<gAlY.qAlB>(PName.BORDER_FILL); }
            set { dO4j(PName.BORDER_FILL, value); }
        }

        public double CornerRadius
        {
            get { return ValueOf<double>(PName.CORNER_RADIUS); }
            set { dO4j(PName.CORNER_RADIUS, value); }
        }

        public Quaratia.Platform.AxStringAlignment HorizontalAlignment
        {
            get { return ValueOf<Quaratia.Platform.AxStringAlignment>(PName.HORIZONTAL_ALIGNMENT); }
            set { dO4j(PName.HORIZONTAL_ALIGNMENT, value); }
        }

        public Quaratia.Platform.AxStringAlignment VerticalAlignment
        {
            get { return ValueOf<Quaratia.Platform.AxStringAlignment>(PName.VERTICAL_ALIGNMENT); }
            set { dO4j(PName.VERTICAL_ALIGNMENT, value); }
        }

        public double PaddingLeft
        {
            get { return ValueOf<double>(PName.PADDING_LEFT); }
            set { dO4j(PName.PADDING_LEFT, value); }
        }

        public double PaddingTop
        {
            get { return ValueOf<double>(PName.PADDING_TOP); }
            set { dO4j(PName.PADDING_TOP, value); }
        }

        public double PaddingRight
        {
            get { return ValueOf<double>(PName.PADDING_RIGHT); }
            set { dO4j(PName.PADDING_RIGHT, value); }
        }

        public double PaddingBottom
        {
            get { return ValueOf<double>(PName.PADDING_BOTTOM); }
            set { dO4j(PName.PADDING_BOTTOM, value); }
        }

        public double BorderWidth
        {
            get { return ValueOf<double>(PName.BORDER_WIDTH); }
            set { dO4j(PName.BORDER_WIDTH, value); }
        }

        public SOWk.CacheableImageSource Image
        {
            get { return ValueOf<SOWk.CacheableImageSource>(PName.IMAGE); }
            set { dO4j(PName.IMAGE, value); }
        }

        public Dast.Effects.Shadow OuterShadow
        {
            get { return ValueOf<Dast.Effects.Shadow>(PName.OUTER_SHADOW); }
            set { dO4j(PName.OUTER_SHADOW, value); }
        }

        public Dast.Effects.Shadow InnerShadow
        {
            get { return ValueOf<Dast.Effects.Shadow>(PName.INNER_SHADOW); }
            set { dO4j(PName.INNER_SHADOW, value); }
        }

        public Dast.Effects.Shadow TextShadow
        {
            get { return ValueOf<Dast.Effects.Shadow>(PName.TEXT_SHADOW); }
            set { dO4j(PName.TEXT_SHADOW, value); }
        }

        public double LineSpacing
        {
            get { return ValueOf<double>(PName.LINE_SPACING); }
            set { dO4j(PName.LINE_SPACING, value); }
        }

        public double CharacterSpacing
        {
            get { return ValueOf<double>(PName.CHARACTER_SPACING); }
            set { dO4j(PName.CHARACTER_SPACING, value); }
        }

        public Quaratia.Platform.Baseline TextBaseline
        {
            get { return ValueOf<Quaratia.Platform.Baseline>(PName.TEXT_BASELINE); }
            set { dO4j(PName.TEXT_BASELINE, value); }
        }

        public DAAo.LAAh ListInfo
        {
            get { return ValueOf<DAAo.LAAh>(PName.BULLETED_LIST); }
            set { dO4j(PName.BULLETED_LIST, value); }
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(307674); }
        }

        public override CO4U.gO41 DefaultStyle
        {
            get { return UOzq; }
        }

        /// <summary>Only the default style gets its settings here, each at its default value.</summary>
        public override void FL0X()
        {
            if (!JO8c)
            {
                return;
            }
            foreach (PName name in AOzM)
            {
                OO4b(tA1v.lA1f.Create(name, BFr8(name), lLQ0.ELQe.ULf1(418722) + Name));
            }
            cO4B(PName.IMAGE);
            cO4B(PName.BACK_IMAGE);
            cO4B(PName.IX_STYLES);
        }

        /// <summary>
        /// The name is cast to string, so another non-null type throws. The settings are attached
        /// before the capabilities are set.
        /// </summary>
        public static zO8b Create(IEnumerable<tA1v.lA1f> props, object name, GOad owner = null, Capabilities capabilities = Capabilities.All)
        {
            zO8b style = new zO8b(owner, (string)name);
            if (props != null)
            {
                style.hO4m(props, false, true);
            }
            style.Capabilities = capabilities;
            return style;
        }

        /// <summary>
        /// Compares against the identity of the other style (see cO8Y).
        /// </summary>
        public bool JO8B(zO8b other, Guid? masterView)
        {
            return cO8Y(new HOPP.BOP6(other, masterView));
        }

        /// <summary>
        /// Equal ids always match. Otherwise a style that is not a library override fails only
        /// when both its library id and its library name differ from the other's; in every other
        /// case the two match when their names are equal.
        /// </summary>
        public bool cO8Y(HOPP.BOP6 styleInfo)
        {
            if (Id == styleInfo.Id)
            {
                return true;
            }
            if (!LFrJ() && LibraryId != styleInfo.LibraryId && LibraryName != styleInfo.LibraryName)
            {
                return false;
            }
            return Name == styleInfo.Name;
        }

        /// <summary>
        /// Takes over the settings of the style (the default style when null) that the
        /// capabilities allow; a setting the style lacks is removed here. Settings the
        /// capabilities exclude are left alone.
        /// </summary>
        public void pO8Q(zO8b style, Capabilities filter)
        {
            if (style == null)
            {
                style = UOzq;
            }
            // A copy of the list, since removing a setting changes Props.
            foreach (tA1v.lA1f prop in new List<tA1v.lA1f>(Props).FindAll(prop => prop.jFgO(filter)))
            {
                tA1v.lA1f value = style[prop.Name];
                if (value == null)
                {
                    TO4i(prop.Name);
                }
                else
                {
                    prop.OA1S(value, false, false, null);
                }
            }
        }

        /// <summary>
        /// A null first style matches only a null second one; otherwise both must be styles with
        /// the same name and equal settings.
        /// </summary>
        public static bool PO83(object a, object b)
        {
            if (a == null)
            {
                return b == null;
            }
            return ((zO8b)a).DL7z((zO8b)b);
        }

        /// <summary>
        /// The out values receive what the settings hold; the result is true only when at least
        /// one of them is set here.
        /// </summary>
        public static bool wO8t(object underlineProp, object strikethroughProp, out bool underline, out bool strikethrough)
        {
            bool isSet = false;
            underline = false;
            strikethrough = false;
            ReadDecoration(underlineProp, ref isSet, ref underline);
            ReadDecoration(strikethroughProp, ref isSet, ref strikethrough);
            return isSet;
        }

        private static void ReadDecoration(object prop, ref bool isSet, ref bool value)
        {
            if (prop == null)
            {
                return;
            }
            object propValue = ((tA1v.lA1f)prop).dFgV();
            if (propValue == null)
            {
                return;
            }
            value = (bool)propValue;
            if (((tA1v.lA1f)prop).Overridden)
            {
                isSet = true;
            }
        }
    }
}
