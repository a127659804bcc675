/*
 * Keeps an ordered stack of zO8b style layers and reads and writes named style properties through
 * the inherited indexer and SetValue, each keyed by a PName. Each typed accessor method casts the
 * indexer's result, and the matching CLR property reads its Value or writes through SetValue under
 * the same key. Font, Typeface and TypefaceForRender combine several font properties into one
 * object. DAgZ and hAgS add and remove layers at the front of the stack and keep HeadIndex equal
 * to the number of layers added there. mAgX, TAgu and gAgK compute yes/no answers from resolved
 * values.
 */
using System;
using System.Collections.Generic;
using fAUl;
using eVaz;
using Dast.Effects;
using Quaratia.Constants;
using Quaratia.Platform;
using LinkStyles;
using gAlY;
using Utilities.Numerics;
using Alignment;
using DAAo;
using dAPE = global::Quaratia.Geometry.Vector2D;
using Size2D = global::Geometry.Size2D;
using Quaratia.Styling;
using SOWk;
using XA19;
using dLvA;
using UO8i;
using FontServices;
using Quaratia.DataModel.Properties;
using eAhI;
using yAZN;
using DOZ1;

namespace gAg0
{
    /// <summary>
    /// Each accessor method below is an explicit cast of this[name], so a property stored under
    /// that name with a different type throws InvalidCastException.
    /// </summary>
    public class QAge : StyleStack<zO8b>, global::Contracts.ITypefaceSource
    {
        /// <summary>
        /// Both constructors pass the layers to the base stack before calling DLvO.MTTr(), so that
        /// call runs after the layers are in place.
        /// </summary>
        public QAge(params zO8b[] styles) : base(styles)
        {
            DLvO.MTTr();
        }

        public QAge(IEnumerable<zO8b> a) : base(a)
        {
            DLvO.MTTr();
        }

        /// <summary>
        /// Returns an empty stack of this same type, through the params constructor with no
        /// arguments.
        /// </summary>
        public override StyleStack<zO8b> Create() => new QAge();

        public object ValueAsObject(PName a) => this[a].QFgN();

        public DataProperty<Guid> aAgl() => (DataProperty<Guid>)this[PName.BASE_STYLE];

        public FontSpec Font
        {
            get
            {
                // Only the name and size go into the constructor. Weight, style, stretch, bold and
                // italic arrive through the TypefaceForRender object applied on the next line.
                FontSpec FontSpec = new FontSpec(QAg7().Value, hANF().Value);
                FontSpec.RAQU(TypefaceForRender);
                // Underline is on only when the underline property is overridden and its value is
                // true. An inherited true that is not overridden gives false.
                FontSpec.Underline = nANb().Overridden && nANb().Value;
                return FontSpec;
            }
        }

        public DataProperty<string> QAg7() => (DataProperty<string>)this[PName.FONT_NAME];

        public string FontName
        {
            get => QAg7().Value;
            set
            {
                SetValue(PName.FONT_NAME, value);
            }
        }

        public bool MustGenerateTypeface
        {
            get
            {
                // True when any of the six typeface inputs (name, weight, style, stretch, bold,
                // italic) reports lA1H(). Underline and size are not part of this check.
                return QAg7().lA1H()
                    || JANU().lA1H()
                    || IANA().lA1H()
                    || jANq().lA1H()
                    || aAN9().lA1H()
                    || hANT().lA1H();
            }
        }

        /// <summary>
        /// Builds a new tAhV on every read from the name, weight, style and stretch properties.
        /// Bold and italic are left out and are added only in TypefaceForRender.
        /// </summary>
        public tAhV Typeface => new tAhV(QAg7(), JANU(), IANA(), jANq());

        public tAhV TypefaceForRender
        {
            get
            {
                tAhV typeface = Typeface;
                // Bold and italic are applied together, then mAhE is called, and only when at
                // least one of them reports YA1b(). Otherwise the plain Typeface object is
                // returned unchanged.
                if (aAN9().YA1b() || hANT().YA1b())
                {
                    typeface.AAhO(aAN9());
                    typeface.DAhM(hANT());
                    typeface.mAhE();
                }

                return typeface;
            }
        }

        /// <summary>
        /// Passes the underline and strikethrough properties to zO8b.wO8t and returns its result
        /// along with its two out flags.
        /// </summary>
        public bool hAgW(out bool a, out bool b) => zO8b.wO8t(this[PName.UNDERLINE], this[PName.STRIKETHROUGH], out a, out b);

        public DataProperty<dAPE> RAg6() => (DataProperty<dAPE>)this[PName.LOCATION];

        public DataProperty<Size2D> eAg5() => (DataProperty<Size2D>)this[PName.SIZE];

        public DataProperty<double> fAg8() => (DataProperty<double>)this[PName.BUTTON_SIZE];

        public DataProperty<Position> IAg2() => (DataProperty<Position>)this[PName.PIN_HORIZONTAL];

        public DataProperty<Position> QAgz() => (DataProperty<Position>)this[PName.PIN_VERTICAL];

        public DataProperty<bool> AANr() => (DataProperty<bool>)this[PName.FIXED_HEIGHT];

        public DataProperty<bool> DANN() => (DataProperty<bool>)this[PName.FIXED_WIDTH];

        public DataProperty<bool> WANV() => (DataProperty<bool>)this[PName.VISIBLE];

        public BoolProperty PANy() => (BoolProperty)this[PName.PLACED];

        public DataProperty<int> JANU() => (DataProperty<int>)this[PName.FONT_WEIGHT];

        public DataProperty<AxFontStyle> IANA() => (DataProperty<AxFontStyle>)this[PName.FONT_STYLE];

        public DataProperty<int> jANq() => (DataProperty<int>)this[PName.FONT_STRETCH];

        public DataProperty<double> hANF() => (DataProperty<double>)this[PName.FONT_SIZE];

        public BoolProperty aAN9() => (BoolProperty)this[PName.BOLD];

        public BoolProperty hANT() => (BoolProperty)this[PName.ITALIC];

        public DataProperty<bool> nANb() => (DataProperty<bool>)this[PName.UNDERLINE];

        public DataProperty<qAlB> LANB() => (DataProperty<qAlB>)this[PName.FORE_GROUND_FILL];

        public DataProperty<qAlB> HAN3() => (DataProperty<qAlB>)this[PName.FILL];

        public DataProperty<qAlB> SANE() => (DataProperty<qAlB>)this[PName.BORDER_FILL];

        public DataProperty<double> KANt() => (DataProperty<double>)this[PName.OPACITY];

        public DataProperty<double> oANm() => (DataProperty<double>)this[PName.CORNER_RADIUS];

        public DataProperty<AxStringAlignment> SANo() => (DataProperty<AxStringAlignment>)this[PName.HORIZONTAL_ALIGNMENT];

        public DataProperty<AxStringAlignment> UANf() => (DataProperty<AxStringAlignment>)this[PName.VERTICAL_ALIGNMENT];

        public DataProperty<double> rANn() => (DataProperty<double>)this[PName.PADDING_LEFT];

        public DataProperty<double> EAN0() => (DataProperty<double>)this[PName.PADDING_TOP];

        public DataProperty<double> iANX() => (DataProperty<double>)this[PName.PADDING_RIGHT];

        public DataProperty<double> QANS() => (DataProperty<double>)this[PName.PADDING_BOTTOM];

        public DataProperty<double> OANK() => (DataProperty<double>)this[PName.BORDER_WIDTH];

        public DataProperty<LineStyle> qANa() => (DataProperty<LineStyle>)this[PName.LINE_PATTERN];

        public DataProperty<ArrowPair> kAN7() => (DataProperty<ArrowPair>)this[PName.LINE_ENDS];

        public DataProperty<double> uANC() => (DataProperty<double>)this[PName.LINE_SPACING];

        public DataProperty<LAAh> YAN6() => (DataProperty<LAAh>)this[PName.BULLETED_LIST];

        public DataProperty<CacheableImageSource> fAN5() => (DataProperty<CacheableImageSource>)this[PName.IMAGE];

        public DataProperty<CacheableImageSource> iAN8() => (DataProperty<CacheableImageSource>)this[PName.BACK_IMAGE];

        public DataProperty<AlignmentPair> HAN2() => (DataProperty<AlignmentPair>)this[PName.IMAGE_ALIGNMENT];

        public DataProperty<ImageRepeat> GANz() => (DataProperty<ImageRepeat>)this[PName.IMAGE_REPEAT];

        public DataProperty<mAZg> VAcr() => (DataProperty<mAZg>)this[PName.IMAGE_FILTER];

        public tAUK lAcN() => (tAUK)this[PName.IX_STYLES];

        public DataProperty<double> rAcV() => (DataProperty<double>)this[PName.ROTATION];

        public DataProperty<Dast.Effects.Shadow> vAcy() => (DataProperty<Dast.Effects.Shadow>)this[PName.OUTER_SHADOW];

        public DataProperty<Dast.Effects.Shadow> WAcU() => (DataProperty<Dast.Effects.Shadow>)this[PName.INNER_SHADOW];

        public DataProperty<Dast.Effects.Shadow> mAcA() => (DataProperty<Dast.Effects.Shadow>)this[PName.TEXT_SHADOW];

        public DataProperty<Position> iAcq() => (DataProperty<Position>)this[PName.BORDER_VISIBILITY];

        public DataProperty<Position> mAcF() => (DataProperty<Position>)this[PName.CORNER_VISIBILITY];

        public DataProperty<double> sAc9() => (DataProperty<double>)this[PName.CHARACTER_SPACING];

        public DataProperty<Baseline> lAcT() => (DataProperty<Baseline>)this[PName.TEXT_BASELINE];

        public DataProperty<LetterCasing> eAcb() => (DataProperty<LetterCasing>)this[PName.LETTER_CASE];

        public DataProperty<bool> xAcB() => (DataProperty<bool>)this[PName.STRIKETHROUGH];

        public DataProperty<Guid> qAc3() => (DataProperty<Guid>)this[PName.MASTER_VIEW];

        /// <summary>
        /// Each property getter from here on returns the accessor's Value. Each setter goes through
        /// SetValue with the same PName, so a write is seen by the next read of that name.
        /// </summary>
        public dAPE Location
        {
            get => RAg6().Value;
            set
            {
                SetValue(PName.LOCATION, value);
            }
        }

        public Size2D Size
        {
            get => eAg5().Value;
            set
            {
                SetValue(PName.SIZE, value);
            }
        }

        /// <summary>
        /// Method pairs such as FAcm/YAch and VAcQ/AAcf are getters and setters for a single PName,
        /// written as methods instead of a property.
        /// </summary>
        public Position FAcm() => IAg2().Value;

        public void YAch(Position a)
        {
            SetValue(PName.PIN_HORIZONTAL, a);
        }

        public Position VAcQ() => QAgz().Value;

        public void AAcf(Position a)
        {
            SetValue(PName.PIN_VERTICAL, a);
        }

        public bool oAcn() => AANr().Value;

        public void lAce(bool a)
        {
            SetValue(PName.FIXED_HEIGHT, a);
        }

        public bool DAcW() => DANN().Value;

        public void LAcX(bool a)
        {
            SetValue(PName.FIXED_WIDTH, a);
        }

        /// <summary>
        /// True when the height or width is fixed, or when either pin is not 0. Example: height and
        /// width not fixed, horizontal pin 0 and vertical pin 0 gives false; the same with vertical
        /// pin nonzero gives true.
        /// </summary>
        public bool mAgX()
        {
            if (!oAcn())
            {
                if (!DAcW())
                {
                    // This point is reached only when neither size is fixed, so the answer then
                    // depends only on the two pins.
                    if (FAcm() == 0)
                    {
                        return VAcQ() != 0;
                    }
                }
            }

            return true;
        }

        public bool Visible
        {
            get => WANV().Value;
            set
            {
                SetValue(PName.VISIBLE, value);
            }
        }

        /// <summary>
        /// Placed, Bold and Italic are read through BoolProperty casts, not
        /// DataProperty&lt;bool&gt;, and their values are BoolOverride.
        /// </summary>
        public BoolOverride Placed
        {
            get => PANy().Value;
            set
            {
                SetValue(PName.PLACED, value);
            }
        }

        public int FontWeight
        {
            get => JANU().Value;
            set
            {
                SetValue(PName.FONT_WEIGHT, value);
            }
        }

        public AxFontStyle FontStyle
        {
            get => IANA().Value;
            set
            {
                SetValue(PName.FONT_STYLE, value);
            }
        }

        public int FontStretch
        {
            get => jANq().Value;
            set
            {
                SetValue(PName.FONT_STRETCH, value);
            }
        }

        public double FontSize
        {
            get => hANF().Value;
            set
            {
                SetValue(PName.FONT_SIZE, value);
            }
        }

        public BoolOverride Bold
        {
            get => aAN9().Value;
            set
            {
                SetValue(PName.BOLD, value);
            }
        }

        public BoolOverride Italic
        {
            get => hANT().Value;
            set
            {
                SetValue(PName.ITALIC, value);
            }
        }

        /// <summary>
        /// Underline returns the resolved value even when it is not overridden. The Font getter
        /// applies a stricter rule.
        /// </summary>
        public bool Underline
        {
            get => nANb().Value;
            set
            {
                SetValue(PName.UNDERLINE, value);
            }
        }

        public double CharacterSpacing
        {
            get => sAc9().Value;
            set
            {
                SetValue(PName.CHARACTER_SPACING, value);
            }
        }

        public Baseline TextBaseline
        {
            get => lAcT().Value;
            set
            {
                SetValue(PName.TEXT_BASELINE, value);
            }
        }

        public LetterCasing LetterCase
        {
            get => eAcb().Value;
            set
            {
                SetValue(PName.LETTER_CASE, value);
            }
        }

        public bool Strikethrough
        {
            get => xAcB().Value;
            set
            {
                SetValue(PName.STRIKETHROUGH, value);
            }
        }

        public Guid iAVy() => qAc3().Value;

        public void yAV1(Guid a)
        {
            SetValue(PName.MASTER_VIEW, a);
        }

        public qAlB ForeGroundFill
        {
            get => LANB().Value;
            set
            {
                SetValue(PName.FORE_GROUND_FILL, value);
            }
        }

        public qAlB Fill
        {
            get => HAN3().Value;
            set
            {
                SetValue(PName.FILL, value);
            }
        }

        public qAlB BorderFill
        {
            get => SANE().Value;
            set
            {
                SetValue(PName.BORDER_FILL, value);
            }
        }

        public double Opacity
        {
            get => KANt().Value;
            set
            {
                SetValue(PName.OPACITY, value);
            }
        }

        public double CornerRadius
        {
            get => oANm().Value;
            set
            {
                SetValue(PName.CORNER_RADIUS, value);
            }
        }

        public AxStringAlignment HorizontalAlignment
        {
            get => SANo().Value;
            set
            {
                SetValue(PName.HORIZONTAL_ALIGNMENT, value);
            }
        }

        public AxStringAlignment VerticalAlignment
        {
            get => UANf().Value;
            set
            {
                SetValue(PName.VERTICAL_ALIGNMENT, value);
            }
        }

        public double PaddingLeft
        {
            get => rANn().Value;
            set
            {
                SetValue(PName.PADDING_LEFT, value);
            }
        }

        public double PaddingTop
        {
            get => EAN0().Value;
            set
            {
                SetValue(PName.PADDING_TOP, value);
            }
        }

        public double PaddingRight
        {
            get => iANX().Value;
            set
            {
                SetValue(PName.PADDING_RIGHT, value);
            }
        }

        public double PaddingBottom
        {
            get => QANS().Value;
            set
            {
                SetValue(PName.PADDING_BOTTOM, value);
            }
        }

        public double BorderWidth
        {
            get => OANK().Value;
            set
            {
                SetValue(PName.BORDER_WIDTH, value);
            }
        }

        public LineStyle LinePattern
        {
            get => qANa().Value;
            set
            {
                SetValue(PName.LINE_PATTERN, value);
            }
        }

        public ArrowPair LineEnds
        {
            get => kAN7().Value;
            set
            {
                SetValue(PName.LINE_ENDS, value);
            }
        }

        public double LineSpacing
        {
            get => uANC().Value;
            set
            {
                SetValue(PName.LINE_SPACING, value);
            }
        }

        public LAAh ListInfo
        {
            get => YAN6().Value;
            set
            {
                SetValue(PName.BULLETED_LIST, value);
            }
        }

        public CacheableImageSource Image
        {
            get => fAN5().Value;
            set
            {
                SetValue(PName.IMAGE, value);
            }
        }

        public CacheableImageSource BackImage
        {
            get => iAN8().Value;
            set
            {
                SetValue(PName.BACK_IMAGE, value);
            }
        }

        public AlignmentPair ImageAlignment
        {
            get => HAN2().Value;
            set
            {
                SetValue(PName.IMAGE_ALIGNMENT, value);
            }
        }

        public ImageRepeat ImageRepeat
        {
            get => GANz().Value;
            set
            {
                SetValue(PName.IMAGE_REPEAT, value);
            }
        }

        public mAZg ImageFilter
        {
            get => VAcr().Value;
            set
            {
                SetValue(PName.IMAGE_FILTER, value);
            }
        }

        /// <summary>
        /// Reads and writes IX_STYLES through the tAUK cast, whose Value is a SOZy.
        /// </summary>
        public SOZy OAVR() => lAcN().Value;

        public void vAV6(SOZy a)
        {
            SetValue(PName.IX_STYLES, a);
        }

        public double Rotation
        {
            get => rAcV().Value;
            set
            {
                SetValue(PName.ROTATION, value);
            }
        }

        public Dast.Effects.Shadow OuterShadow
        {
            get => vAcy().Value;
            set
            {
                SetValue(PName.OUTER_SHADOW, value);
            }
        }

        public Dast.Effects.Shadow InnerShadow
        {
            get => WAcU().Value;
            set
            {
                SetValue(PName.INNER_SHADOW, value);
            }
        }

        public Dast.Effects.Shadow TextShadow
        {
            get => mAcA().Value;
            set
            {
                SetValue(PName.TEXT_SHADOW, value);
            }
        }

        public Position BorderVisibility
        {
            get => iAcq().Value;
            set
            {
                SetValue(PName.BORDER_VISIBILITY, value);
            }
        }

        public Position CornerVisibility
        {
            get => mAcF().Value;
            set
            {
                SetValue(PName.CORNER_VISIBILITY, value);
            }
        }

        public double ButtonSize
        {
            get => fAg8().Value;
            set
            {
                SetValue(PName.BUTTON_SIZE, value);
            }
        }

        /// <summary>
        /// Places every layer of a in front of the existing ones and adds a.Count to HeadIndex.
        /// Example: HeadIndex 2 and a with 3 layers gives HeadIndex 5, and hAgS later removes those
        /// 5 front layers.
        /// </summary>
        public void DAgZ(StyleStack<zO8b> a)
        {
            // The insert comes before the HeadIndex update, so the count always covers exactly the
            // layers now at the front.
            InsertRange(0, a);
            HeadIndex = HeadIndex + a.Count;
            // Called after changing the layers, so any state that depends on the old layer order
            // is dropped.
            ClearResolved();
        }

        /// <summary>
        /// Undoes every leading insertion at once: the first HeadIndex entries are dropped and the
        /// count is reset to 0.
        /// </summary>
        public void hAgS()
        {
            // Uses the current HeadIndex as the count, so everything added by earlier DAgZ calls
            // is removed, including layers from several calls.
            RemoveRange(0, HeadIndex);
            HeadIndex = 0;
            ClearResolved();
        }

        /// <summary>
        /// True when the border would not show: opacity near zero, width at or below zero, no line
        /// pattern, or a transparent border fill. The checks run in that order and the first match
        /// returns.
        /// </summary>
        public bool TAgu(bool a = false)
        {
            // Opacity counts as zero within 0.00001. Passing a as true skips this check. Example:
            // Opacity 0.000005 with a false returns true; with a true, the border width check
            // decides instead.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(Opacity, 0.00001) && !a)
            {
                return true;
            }

            // A negative width is treated the same as zero.
            if (BorderWidth <= 0)
            {
                return true;
            }

            if (LinePattern == LineStyle.None)
            {
                return true;
            }

            // This point is reached only when the border has opacity, width and a pattern, so the
            // fill's transparency alone decides the result.
            return BorderFill.IsTransparent;
        }

        /// <summary>
        /// Gives AV7e a predicate that matches a layer whose cO8X().eA1T() is true and whose COzV()
        /// equals a. The result is whatever AV7e returns for that predicate over this stack.
        /// </summary>
        public bool gAgK(Guid a)
        {
            return this.AV7e(s => s.cO8X().eA1T() && s.COzV() == a);
        }
    }
}
