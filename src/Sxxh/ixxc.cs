using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using yxda;

namespace Sxxh
{
    /// <summary>
    /// The style stack of one element (build C; build A's gAg0.QAge): each setting is the entry
    /// looked up by its PName, and the typed accessors cast that entry to the value type its name
    /// carries, so a cast fails at run time when an entry of another type is stored there.
    /// </summary>
    public class ixxc : nxxY.StyleStack<HxxX.lxxp>, txxe.IMaster
    {
        public ixxc(params HxxX.lxxp[] styles) : base(styles)
        {
        }

        public ixxc(IEnumerable<HxxX.lxxp> styles) : base(styles)
        {
        }

        /// <summary>An empty stack of this type, so code that copies stacks keeps the type.</summary>
        public override nxxY.StyleStack<HxxX.lxxp> Create() => new ixxc();

        /// <summary>The entry's value as an object (null while it is mixed).</summary>
        public object ValueAsObject(PName name) => this[name].xCyo();

        /// <summary>
        /// True when a style of the stack sets its base style, as one determinate value, to the
        /// given style id (build A's gAg0.QAge.gAgK); false for an empty stack.
        /// </summary>
        public bool Rmxo(System.Guid styleId) => Wgh.zgc.WTqi<HxxX.lxxp>(this, s => Jxxn.nxxf.Fm3h(s.qmBp()) && s.qmBp().Value == styleId);

        public Cxdq<Guid> tmx8() => (Cxdq<Guid>)this[PName.BASE_STYLE];

        /// <summary>The interaction styles entry (build A's gAg0.QAge.lAcN).</summary>
        public QxdS.ExdM GetStyleData() => (QxdS.ExdM)this[PName.IX_STYLES];

        public Cxdq<string> WmxH() => (Cxdq<string>)this[PName.FONT_NAME];

        public Cxdq<int> pmat() => (Cxdq<int>)this[PName.FONT_WEIGHT];

        public Cxdq<AxFontStyle> jmaM() => (Cxdq<AxFontStyle>)this[PName.FONT_STYLE];

        public Cxdq<int> MmaT() => (Cxdq<int>)this[PName.FONT_STRETCH];

        /// <summary>True when one of the settings that shape the typeface is set: name, weight, style, stretch, bold or italic.</summary>
        public bool MustGenerateTypeface
        {
            get
            {
                return Jxxn.nxxf.Fm3h(this[PName.FONT_NAME]) || Jxxn.nxxf.Fm3h(this[PName.FONT_WEIGHT]) || Jxxn.nxxf.Fm3h(this[PName.FONT_STYLE])
                    || Jxxn.nxxf.Fm3h(this[PName.FONT_STRETCH]) || Jxxn.nxxf.Fm3h(this[PName.BOLD]) || Jxxn.nxxf.Fm3h(this[PName.ITALIC]);
            }
        }

        public xxAk.dxAN Typeface => new xxAk.dxAN(WmxH(), pmat(), jmaM(), MmaT());

        /// <summary>Bold and italic are folded into the typeface only when one of them is set.</summary>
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
                }
                return typeface;
            }
        }

        public global::Geometry.Vector2D Location => ((Cxdq<global::Geometry.Vector2D>)this[PName.LOCATION]).Value;

        public global::Quaratia.SizeD Size => ((Cxdq<global::Quaratia.SizeD>)this[PName.SIZE]).Value;

        public double Rotation => ((Cxdq<double>)this[PName.ROTATION]).Value;

        public double PaddingLeft => ((Cxdq<double>)this[PName.PADDING_LEFT]).Value;

        public double PaddingTop => ((Cxdq<double>)this[PName.PADDING_TOP]).Value;

        public double PaddingRight => ((Cxdq<double>)this[PName.PADDING_RIGHT]).Value;

        public double PaddingBottom => ((Cxdq<double>)this[PName.PADDING_BOTTOM]).Value;

        public void Ami3(Position a) => SetProp(PName.PIN_HORIZONTAL, a);

        public void VmiQ(Position a) => SetProp(PName.PIN_VERTICAL, a);

        public void FmiC(bool a) => SetProp(PName.FIXED_HEIGHT, a);

        public void umiI(bool a) => SetProp(PName.FIXED_WIDTH, a);

        public BoolOverride Placed
        {
            get => ((Cxdq<BoolOverride>)this[PName.PLACED]).Value;
            set => SetProp(PName.PLACED, value);
        }

        public int FontWeight
        {
            get => pmat().Value;
            set => SetProp(PName.FONT_WEIGHT, value);
        }

        public AxFontStyle FontStyle
        {
            get => jmaM().Value;
            set => SetProp(PName.FONT_STYLE, value);
        }

        public int FontStretch
        {
            get => MmaT().Value;
            set => SetProp(PName.FONT_STRETCH, value);
        }

        public GxQJ.NxQk ForeGroundFill
        {
            get => ((Cxdq<GxQJ.NxQk>)this[PName.FORE_GROUND_FILL]).Value;
            set => SetProp(PName.FORE_GROUND_FILL, value);
        }

        public GxQJ.NxQk Fill
        {
            get => ((Cxdq<GxQJ.NxQk>)this[PName.FILL]).Value;
            set => SetProp(PName.FILL, value);
        }

        public GxQJ.NxQk BorderFill => ((Cxdq<GxQJ.NxQk>)this[PName.BORDER_FILL]).Value;

        public double Opacity => ((Cxdq<double>)this[PName.OPACITY]).Value;

        public double CornerRadius => ((Cxdq<double>)this[PName.CORNER_RADIUS]).Value;

        public AxStringAlignment VerticalAlignment
        {
            get => ((Cxdq<AxStringAlignment>)this[PName.VERTICAL_ALIGNMENT]).Value;
            set => SetProp(PName.VERTICAL_ALIGNMENT, value);
        }

        public AxStringAlignment HorizontalAlignment => ((Cxdq<AxStringAlignment>)this[PName.HORIZONTAL_ALIGNMENT]).Value;

        public double BorderWidth => ((Cxdq<double>)this[PName.BORDER_WIDTH]).Value;

        public bool Underline => ((Cxdq<bool>)this[PName.UNDERLINE]).Value;

        public bool Strikethrough => ((Cxdq<bool>)this[PName.STRIKETHROUGH]).Value;

        public LineStyle LinePattern
        {
            get => ((Cxdq<LineStyle>)this[PName.LINE_PATTERN]).Value;
            set => SetProp(PName.LINE_PATTERN, value);
        }

        public VxT4.pxTL LineEnds
        {
            get => ((Cxdq<VxT4.pxTL>)this[PName.LINE_ENDS]).Value;
            set => SetProp(PName.LINE_ENDS, value);
        }

        public BmV.ImageAsset Image
        {
            get => ((Cxdq<BmV.ImageAsset>)this[PName.IMAGE]).Value;
            set => SetProp(PName.IMAGE, value);
        }

        public BmV.ImageAsset BackImage
        {
            get => ((Cxdq<BmV.ImageAsset>)this[PName.BACK_IMAGE]).Value;
            set => SetProp(PName.BACK_IMAGE, value);
        }

        public LetterCasing LetterCase => ((Cxdq<LetterCasing>)this[PName.LETTER_CASE]).Value;

        public double ButtonSize => ((Cxdq<double>)this[PName.BUTTON_SIZE]).Value;

        /// <summary>Sets the id of the master's adaptive view that the instance shows.</summary>
        public void dmgw(Guid a) => SetProp(PName.MASTER_VIEW, a);

        public kxTj.XxTC ImageAlignment => ((Cxdq<kxTj.XxTC>)this[PName.IMAGE_ALIGNMENT]).Value;

        public ImageRepeat ImageRepeat => ((Cxdq<ImageRepeat>)this[PName.IMAGE_REPEAT]).Value;

        public Uxqk.uxqN InnerShadow
        {
            get => ((Cxdq<Uxqk.uxqN>)this[PName.INNER_SHADOW]).Value;
        }

        public Position BorderVisibility
        {
            get => ((Cxdq<Position>)this[PName.BORDER_VISIBILITY]).Value;
        }

        public Position CornerVisibility
        {
            get => ((Cxdq<Position>)this[PName.CORNER_VISIBILITY]).Value;
        }

        /// <summary>
        /// True when the border would not show: near-zero opacity (unless the flag skips that
        /// test), a width of zero or less, no line pattern, or a transparent border fill.
        /// </summary>
        public bool gmx7(bool a = false)
        {
            if (global::Shared.Numerics.NumberExtensions.IsZero(Opacity, 0.00001) && !a)
                return true;
            if (BorderWidth <= 0)
                return true;
            if (LinePattern == LineStyle.None)
                return true;
            return BorderFill.IsTransparent;
        }
    }
}
