using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using dxd7;
using yxda;

namespace HxxX
{
    /// <summary>
    /// Build C's widget style: a named set of style settings that widgets and other styles
    /// inherit from. Build A holds the same class as UO8i.zO8b; the readable twin is
    /// Quaratia.Platform.Controls.Inner.Style.
    /// </summary>
    public class lxxp : XxxR.jxx6, txxe.IMaster
    {
        /// <summary>
        /// The settings a full style carries: the text settings, then placement, box, image and
        /// effect settings.
        /// </summary>
        public static readonly List<PName> gm4Q = new List<PName>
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
        /// The default style, with every setting of gm4Q that has a default at its default value.
        /// Its name is a hidden string whose build C id is not known, so it is left unset.
        /// </summary>
        public static readonly lxxp om4G = new lxxp(null, null, true);

        /// <summary>A style with no settings, shared by every caller (what CombineStyles gives for no objects).</summary>
        public static readonly lxxp Empty = new lxxp(null, null);

        public lxxp(gzw.qzn owner, string name, bool isDefault = false)
            : base(owner, name, isDefault)
        {
        }

        /// <summary>A stored style being loaded: its id is the stored one.</summary>
        public lxxp(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            Id = id;
        }

        /// <summary>The identity of the base style, cached by NCyu while it still resolves.</summary>
        private sxsw.zxsn baseStyleInfo;

        public Guid LibraryId { get; set; }

        public string LibraryName { get; set; }

        /// <summary>The name the style had in files of the older format.</summary>
        public string LegacyName { get; set; }

        public override XxxR.jxx6 DefaultStyle
        {
            get { return om4G; }
        }

        /// <summary>
        /// Only a default style gets its settings here, each at its default value; settings whose
        /// default values come with types build C does not list are left out.
        /// </summary>
        public override void uCMR()
        {
            if (!omBQ)
            {
                return;
            }
            foreach (PName name in gm4Q)
            {
                if (hmB3.ContainsKey(name))
                {
                    CmW5(PropertyValue.Create(name, oCyN(name), wxDc.FxDB.bJku(407902) + Name));
                }
            }
        }

        /// <summary>
        /// The name is cast to string, so another non-null type throws. Each setting is attached
        /// (created when missing) before the capabilities are set.
        /// </summary>
        public static lxxp Create(IEnumerable<PropertyValue> props, object name, gzw.qzn owner = null, Capabilities capabilities = Capabilities.All)
        {
            lxxp style = new lxxp(owner, (string)name);
            if (props != null)
            {
                foreach (PropertyValue prop in props)
                {
                    if (prop != null)
                    {
                        style.OmWp(prop, false, owner);
                    }
                }
            }
            style.Capabilities = capabilities;
            return style;
        }

        /// <summary>
        /// A copy with this style's settings, owner and capabilities; a null name keeps this
        /// style's name.
        /// </summary>
        public lxxp qmBH(string name)
        {
            return Create(Props, name ?? Name, Vmsi(), Capabilities);
        }

        /// <summary>
        /// A null first style matches only a null second one; otherwise both must be styles that
        /// are variants of each other (IsVariantOf, which matches equal ids before names), with as
        /// many settings and every setting matching its counterpart (the readable
        /// Style.AreEquivalent).
        /// </summary>
        public static bool ImB9(object a, object b)
        {
            if (a == null)
            {
                return b == null;
            }
            lxxp style = (lxxp)a;
            lxxp other = b as lxxp;
            if (other == null || !style.IsVariantOf(new sxsw.zxsn(other)) || Count(style.Props) != Count(other.Props))
            {
                return false;
            }
            foreach (PropertyValue prop in style.Props)
            {
                if (!prop.Matches(other[prop.Name]))
                {
                    return false;
                }
            }
            return true;
        }

        private static int Count(IEnumerable<PropertyValue> props)
        {
            int count = 0;
            foreach (PropertyValue prop in props)
            {
                count++;
            }
            return count;
        }

        /// <summary>The settings this style overrides.</summary>
        public IEnumerable<PropertyValue> SmBq()
        {
            List<PropertyValue> result = new List<PropertyValue>();
            foreach (PropertyValue prop in Props)
            {
                if (prop.Overridden)
                {
                    result.Add(prop);
                }
            }
            return result;
        }

        /// <summary>Sets the overridden flag of every setting at once.</summary>
        public bool Overrides
        {
            set
            {
                foreach (PropertyValue prop in Props)
                {
                    prop.Overridden = value;
                }
            }
        }

        /// <summary>
        /// Only settings already present here take the value of the source's setting of the same
        /// name; their own override and mixed flags stay. Settings outside the capabilities are skipped.
        /// </summary>
        public void smWX(lxxp a)
        {
            foreach (PropertyValue prop in Props)
            {
                PropertyValue source = a[prop.Name];
                if (source != null && source.IsSupported(Capabilities))
                {
                    prop.CopyFrom(source, false, false, Vmsi());
                }
            }
        }

        // The settings of the style, typed by the value each name carries.
        public Cxdq<string> imBj() => (Cxdq<string>)this[PName.FONT_NAME];

        public Cxdq<int> nmJP() => (Cxdq<int>)this[PName.FONT_WEIGHT];

        public Cxdq<AxFontStyle> SmJ3() => (Cxdq<AxFontStyle>)this[PName.FONT_STYLE];

        public Cxdq<int> jmJK() => (Cxdq<int>)this[PName.FONT_STRETCH];

        public Cxdq<GxQJ.NxQk> lmJ5() => (Cxdq<GxQJ.NxQk>)this[PName.FORE_GROUND_FILL];

        public Cxdq<double> MmJG() => (Cxdq<double>)this[PName.FONT_SIZE];

        public Cxdq<global::Geometry.Vector2D> LmJy() => (Cxdq<global::Geometry.Vector2D>)this[PName.LOCATION];

        public Cxdq<global::Quaratia.SizeD> rmJ0() => (Cxdq<global::Quaratia.SizeD>)this[PName.SIZE];

        public Cxdq<BoolOverride> WmJi() => (Cxdq<BoolOverride>)this[PName.PLACED];

        public Cxdq<GxQJ.NxQk> gmJc() => (Cxdq<GxQJ.NxQk>)this[PName.FILL];

        public Cxdq<GxQJ.NxQk> hmJS() => (Cxdq<GxQJ.NxQk>)this[PName.BORDER_FILL];

        public Cxdq<Guid> qmBp() => (Cxdq<Guid>)this[PName.BASE_STYLE];

        public QxdS.ExdM FmuK() => (QxdS.ExdM)this[PName.IX_STYLES];

        public Cxdq<double> amuG() => (Cxdq<double>)this[PName.ROTATION];

        public Cxdq<BmV.ImageAsset> ImageProperty() => (Cxdq<BmV.ImageAsset>)this[PName.IMAGE];

        /// <summary>Drops every setting the style does not override.</summary>
        public void emW2()
        {
            foreach (PropertyValue prop in new List<PropertyValue>(Props))
            {
                if (!prop.Overridden)
                {
                    props.Remove(prop.Name);
                }
            }
        }

        public nxde.UxdK StyleSheet
        {
            get { return uCEn().StyleSheet; }
        }

        /// <summary>None when no base is set or it is the default style's id; otherwise looked up by id in the style sheet.</summary>
        public override XxxR.jxx6 BaseStyle
        {
            get
            {
                Cxdq<Guid> baseStyleProp = qmBp();
                if (!Jxxn.nxxf.Fm3h(baseStyleProp) || baseStyleProp.Value == nxde.UxdK.nm1D)
                {
                    return null;
                }
                return StyleSheet.GetStyle(baseStyleProp.Value, true);
            }
        }

        /// <summary>
        /// Equal ids always match; otherwise a style whose library id and library name both differ
        /// from the identity's fails, and the rest match by name.
        /// </summary>
        public bool IsVariantOf(sxsw.zxsn info)
        {
            if (Id == info.Id)
            {
                return true;
            }
            if (LibraryId != info.LibraryId && LibraryName != info.LibraryName)
            {
                return false;
            }
            return Name == info.Name;
        }

        /// <summary>Caches the base style's identity while it can still be resolved, for mCyL.</summary>
        public void NCyu()
        {
            lxxp baseStyle = (lxxp)BaseStyle;
            if (baseStyle != null)
            {
                baseStyleInfo = new sxsw.zxsn(baseStyle);
            }
        }

        /// <summary>
        /// Repairs the base style link after the styles changed: a base that still resolves is
        /// kept; otherwise it is searched by the identity NCyu cached, and the link goes to the
        /// default style when there is none or nothing is found.
        /// </summary>
        public void mCyL(Oxxk.dxxN state)
        {
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.StyleName(Capabilities))
            {
                return;
            }
            Cxdq<Guid> baseStyleProp = qmBp();
            if (baseStyleProp == null || StyleSheet.GetStyle(baseStyleProp.Value, true) != null)
            {
                return;
            }
            lxxp match = baseStyleInfo != null ? StyleSheet.FindStyle(baseStyleInfo, state) : null;
            baseStyleProp.Value = match != null ? match.Id : nxde.UxdK.nm1D;
        }

        public void tm4g(Guid baseStyleId)
        {
            JmWf(PName.BASE_STYLE, baseStyleId);
        }

        public void Vm40(wmY.fmF styles)
        {
            JmWf(PName.IX_STYLES, styles);
        }

        /// <summary>The styles of the style's interaction states; none when it has no such setting.</summary>
        public IEnumerable<lxxp> nm4T()
        {
            QxdS.ExdM styles = FmuK();
            if (styles == null || styles.Value == null)
            {
                return new lxxp[0];
            }
            return styles.Value;
        }

        /// <summary>The box the style's location and size make.</summary>
        public gxqi.Qxqy zmJh()
        {
            return new gxqi.Qxqy(Location, Size);
        }

        /// <summary>The value the style sets for the name (set here and of one value); null otherwise.</summary>
        public object ValueAsObject(PName name)
        {
            return Jxxn.nxxf.Fm3h(this[name]) ? this[name].LCyV() : null;
        }

        /// <summary>A typeface is built only when one of the font settings is set here.</summary>
        public bool MustGenerateTypeface
        {
            get
            {
                return Jxxn.nxxf.Fm3h(this[PName.FONT_NAME]) || Jxxn.nxxf.Fm3h(this[PName.FONT_WEIGHT]) || Jxxn.nxxf.Fm3h(this[PName.FONT_STYLE])
                    || Jxxn.nxxf.Fm3h(this[PName.FONT_STRETCH]) || Jxxn.nxxf.Fm3h(this[PName.BOLD]) || Jxxn.nxxf.Fm3h(this[PName.ITALIC]);
            }
        }

        /// <summary>The typeface made of the style's font name, weight, style and stretch settings.</summary>
        public xxAk.dxAN Typeface
        {
            get { return new xxAk.dxAN(imBj(), nmJP(), SmJ3(), jmJK()); }
            // The four font settings are written in one batch, each with the typeface's own
            // overridden and mixed flags.
            set
            {
                using (EmWn())
                {
                    SetFontPart(PName.FONT_NAME, value.Family, value.Pm5t, value.zm5h, false);
                    SetFontPart(PName.FONT_WEIGHT, value.Weight, value.emfO(), value.rmfa(), true);
                    SetFontPart(PName.FONT_STYLE, value.Style, value.fm5s, value.qm5m, true);
                    SetFontPart(PName.FONT_STRETCH, value.Stretch, value.Em5B, value.Sm5J, true);
                }
            }
        }

        /// <summary>A setting the style does not hold yet is added first.</summary>
        private void SetFontPart(PName name, object value, bool overridden, bool indeterminate, bool notifyIfUnchanged)
        {
            if (this[name] == null)
            {
                JmWf(name, value, indeterminate);
            }
            this[name].SetValue(value, overridden, indeterminate, notifyIfUnchanged);
        }

        /// <summary>
        /// Bold and italic are folded into the typeface only when one of them is set; otherwise
        /// the plain typeface is returned.
        /// </summary>
        public xxAk.dxAN TypefaceForRender
        {
            get
            {
                xxAk.dxAN typeface = Typeface;
                Bxdi.pxdy bold = this[PName.BOLD] as Bxdi.pxdy;
                Bxdi.pxdy italic = this[PName.ITALIC] as Bxdi.pxdy;
                if (Jxxn.nxxf.Xm3y(bold) || Jxxn.nxxf.Xm3y(italic))
                {
                    typeface.vm2n(bold);
                    typeface.bm2Y(italic);
                    typeface.bmf0();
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
            Cxdq<T> prop = this[name] as Cxdq<T>;
            if (prop != null && (Jxxn.nxxf.Fm3h(prop) || this == om4G))
            {
                return prop.Value;
            }
            return this == om4G || om4G == null ? default(T) : om4G.ValueOf<T>(name);
        }

        public global::Geometry.Vector2D Location
        {
            get { return ValueOf<global::Geometry.Vector2D>(PName.LOCATION); }
            set { JmWf(PName.LOCATION, value); }
        }

        public global::Quaratia.SizeD Size
        {
            get { return ValueOf<global::Quaratia.SizeD>(PName.SIZE); }
            set { JmWf(PName.SIZE, value); }
        }

        public BoolOverride Placed
        {
            get { return ValueOf<BoolOverride>(PName.PLACED); }
            set { JmWf(PName.PLACED, value); }
        }

        public string FontName
        {
            get { return ValueOf<string>(PName.FONT_NAME); }
            set { JmWf(PName.FONT_NAME, value); }
        }

        public int FontWeight
        {
            get { return ValueOf<int>(PName.FONT_WEIGHT); }
            set { JmWf(PName.FONT_WEIGHT, value); }
        }

        public AxFontStyle FontStyle
        {
            get { return ValueOf<AxFontStyle>(PName.FONT_STYLE); }
            set { JmWf(PName.FONT_STYLE, value); }
        }

        public int FontStretch
        {
            get { return ValueOf<int>(PName.FONT_STRETCH); }
            set { JmWf(PName.FONT_STRETCH, value); }
        }

        public double FontSize
        {
            get { return ValueOf<double>(PName.FONT_SIZE); }
            set { JmWf(PName.FONT_SIZE, value); }
        }

        public double LineSpacing
        {
            get { return ValueOf<double>(PName.LINE_SPACING); }
            set { JmWf(PName.LINE_SPACING, value); }
        }

        public AxStringAlignment HorizontalAlignment
        {
            get { return ValueOf<AxStringAlignment>(PName.HORIZONTAL_ALIGNMENT); }
            set { JmWf(PName.HORIZONTAL_ALIGNMENT, value); }
        }

        public BoolOverride Bold
        {
            get { return ValueOf<BoolOverride>(PName.BOLD); }
            set { JmWf(PName.BOLD, value); }
        }

        public BoolOverride Italic
        {
            get { return ValueOf<BoolOverride>(PName.ITALIC); }
            set { JmWf(PName.ITALIC, value); }
        }

        public bool Underline
        {
            get { return ValueOf<bool>(PName.UNDERLINE); }
            set { JmWf(PName.UNDERLINE, value); }
        }

        public bool Strikethrough
        {
            get { return ValueOf<bool>(PName.STRIKETHROUGH); }
            set { JmWf(PName.STRIKETHROUGH, value); }
        }

        public GxQJ.NxQk ForeGroundFill
        {
            get { return ValueOf<GxQJ.NxQk>(PName.FORE_GROUND_FILL); }
            set { JmWf(PName.FORE_GROUND_FILL, value); }
        }

        public GxQJ.NxQk Fill
        {
            get { return ValueOf<GxQJ.NxQk>(PName.FILL); }
            set { JmWf(PName.FILL, value); }
        }

        public GxQJ.NxQk BorderFill
        {
            get { return ValueOf<GxQJ.NxQk>(PName.BORDER_FILL); }
            set { JmWf(PName.BORDER_FILL, value); }
        }

        public double Rotation
        {
            get { return ValueOf<double>(PName.ROTATION); }
            set { JmWf(PName.ROTATION, value); }
        }

        public double PaddingLeft
        {
            get { return ValueOf<double>(PName.PADDING_LEFT); }
            set { JmWf(PName.PADDING_LEFT, value); }
        }

        public double PaddingTop
        {
            get { return ValueOf<double>(PName.PADDING_TOP); }
            set { JmWf(PName.PADDING_TOP, value); }
        }

        public double PaddingRight
        {
            get { return ValueOf<double>(PName.PADDING_RIGHT); }
            set { JmWf(PName.PADDING_RIGHT, value); }
        }

        public double PaddingBottom
        {
            get { return ValueOf<double>(PName.PADDING_BOTTOM); }
            set { JmWf(PName.PADDING_BOTTOM, value); }
        }

        public Uxqk.uxqN OuterShadow
        {
            get { return ValueOf<Uxqk.uxqN>(PName.OUTER_SHADOW); }
            set { JmWf(PName.OUTER_SHADOW, value); }
        }

        public Uxqk.uxqN InnerShadow
        {
            get { return ValueOf<Uxqk.uxqN>(PName.INNER_SHADOW); }
            set { JmWf(PName.INNER_SHADOW, value); }
        }

        public BmV.ImageAsset Image
        {
            get { return ValueOf<BmV.ImageAsset>(PName.IMAGE); }
            set { JmWf(PName.IMAGE, value); }
        }

        /// <summary>
        /// The background image setting of older files, which loading moves to Image
        /// (VectorShape's after-load upgrade).
        /// </summary>
        public BmV.ImageAsset BackImage
        {
            get { return ValueOf<BmV.ImageAsset>(PName.BACK_IMAGE); }
            set { JmWf(PName.BACK_IMAGE, value); }
        }

        /// <summary>The sides whose border is drawn.</summary>
        public Position BorderVisibility
        {
            get { return ValueOf<Position>(PName.BORDER_VISIBILITY); }
            set { JmWf(PName.BORDER_VISIBILITY, value); }
        }

        // The resize constraints: the pins and the fixed size settings the constraints editor
        // reads and writes.
        public Position amu5() => ValueOf<Position>(PName.PIN_HORIZONTAL);

        public void omue(Position a) => JmWf(PName.PIN_HORIZONTAL, a);

        public Position RmuN() => ValueOf<Position>(PName.PIN_VERTICAL);

        public void imuS(Position a) => JmWf(PName.PIN_VERTICAL, a);

        public bool Amur() => ValueOf<bool>(PName.FIXED_WIDTH);

        public void Lmup(bool a) => JmWf(PName.FIXED_WIDTH, a);

        public bool bmuU() => ValueOf<bool>(PName.FIXED_HEIGHT);

        public void TmuY(bool a) => JmWf(PName.FIXED_HEIGHT, a);

        // The stored type name is a hidden string whose build C id is not known;
        // the class name stands in until it is found.
        public override string TypeName => nameof(lxxp);
    }
}
