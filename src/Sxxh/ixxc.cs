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
    public class ixxc : nxxY.StyleStack<HxxX.lxxp>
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

        public Cxdq<string> WmxH() => (Cxdq<string>)this[PName.FONT_NAME];

        public Cxdq<int> pmat() => (Cxdq<int>)this[PName.FONT_WEIGHT];

        public Cxdq<AxFontStyle> jmaM() => (Cxdq<AxFontStyle>)this[PName.FONT_STYLE];

        public Cxdq<int> MmaT() => (Cxdq<int>)this[PName.FONT_STRETCH];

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
    }
}
