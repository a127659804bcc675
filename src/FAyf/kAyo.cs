/*
 * Gives typed access to a style stack whose entries are looked up by PName key. Each accessor
 * method indexes the base StyleStack and casts the stored entry to the DataProperty<T> for that
 * key. The named properties read Value through those accessors and write back by key through
 * SetValue.
 */
namespace FAyf
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.Drawing;
    using Quaratia.DataModel.Properties;
    using gAlY;
    using Quaratia.Styling;
    using Dast.Effects;
    using Size2D = global::Geometry.Size2D;
    using OOzw;
    using Alignment;
    using SOWk;

    /// <summary>
    /// Abstract and generic over a style type bound by gOzE; it declares no fields, so everything
    /// it reads comes from the base stack.
    /// </summary>
    public abstract class kAyo<TStyle> : StyleStack<TStyle>
        where TStyle : gOzE
    {
        /// <summary>
        /// Both constructors pass the styles straight to the base; the params form can also be
        /// called with no arguments, which passes an empty array.
        /// </summary>
        protected kAyo(params TStyle[] styles)
            : base(styles)
        {
        }

        protected kAyo(System.Collections.Generic.IEnumerable<TStyle> styles)
            : base(styles)
        {
        }

        public DataProperty<Guid> SAyn()
        {
            // The explicit cast throws if the entry under BASE_STYLE is not a DataProperty<Guid>;
            // each accessor below follows this pattern with its own key and type.
            return (DataProperty<Guid>)this[PName.BASE_STYLE];
        }

        public DataProperty<Size2D> iAy0()
        {
            return (DataProperty<Size2D>)this[PName.SIZE];
        }

        /// <summary>
        /// Every get goes back through iAy0 and the indexer, so nothing is cached; the set boxes
        /// the value to object before SetValue.
        /// </summary>
        public Size2D Size
        {
            get => this.iAy0().Value;
            set => this.SetValue(PName.SIZE, (object)value);
        }

        public DataProperty<LayoutAlignment> AAyS()
        {
            return (DataProperty<LayoutAlignment>)this[PName.PAGE_ALIGNMENT];
        }

        public DataProperty<qAlB> sAyK()
        {
            return (DataProperty<qAlB>)this[PName.FILL];
        }

        public DataProperty<CacheableImageSource> rAya()
        {
            return (DataProperty<CacheableImageSource>)this[PName.IMAGE];
        }

        public DataProperty<AlignmentPair> wAy7()
        {
            return (DataProperty<AlignmentPair>)this[PName.IMAGE_ALIGNMENT];
        }

        public DataProperty<ImageRepeat> EAyC()
        {
            return (DataProperty<ImageRepeat>)this[PName.IMAGE_REPEAT];
        }

        public DataProperty<CacheableImageSource> YAy6()
        {
            return (DataProperty<CacheableImageSource>)this[PName.FAVICON];
        }

        public DataProperty<double> VAy5()
        {
            return (DataProperty<double>)this[PName.SKETCH_FACTOR];
        }

        public DataProperty<ColorStyle> KAy8()
        {
            return (DataProperty<ColorStyle>)this[PName.COLOR_STYLE];
        }

        public DataProperty<string> jAy2()
        {
            return (DataProperty<string>)this[PName.FONT_NAME];
        }

        public DataProperty<double> OAyz()
        {
            return (DataProperty<double>)this[PName.BORDER_WIDTH];
        }

        public DataProperty<qAlB> OA1r()
        {
            return (DataProperty<qAlB>)this[PName.BORDER_FILL];
        }

        public DataProperty<double> FA1N()
        {
            return (DataProperty<double>)this[PName.CORNER_RADIUS];
        }

        public DataProperty<Position> nA1V()
        {
            return (DataProperty<Position>)this[PName.BORDER_VISIBILITY];
        }

        public DataProperty<Position> rA1y()
        {
            return (DataProperty<Position>)this[PName.CORNER_VISIBILITY];
        }

        public DataProperty<Dast.Effects.Shadow> CA1U()
        {
            return (DataProperty<Dast.Effects.Shadow>)this[PName.OUTER_SHADOW];
        }

        /// <summary>
        /// Image has no setter here, unlike ImageAlignment just below.
        /// </summary>
        public CacheableImageSource Image => this.rAya().Value;

        public AlignmentPair ImageAlignment
        {
            get => this.wAy7().Value;
            set => this.SetValue(PName.IMAGE_ALIGNMENT, (object)value);
        }

        /// <summary>
        /// True when the border width is zero or negative, or the border fill is transparent. The
        /// || short-circuits: with width 0 the fill is never read; with width 1.5 the result is the
        /// fill's IsTransparent; a NaN width fails the &lt;= test and also falls through to the
        /// fill.
        /// </summary>
        public bool CAyv()
        {
            return this.OAyz().Value <= 0.0 || this.OA1r().Value.IsTransparent;
        }
    }
}
