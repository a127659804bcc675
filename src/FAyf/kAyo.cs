/*
 * Holds the shared appearance settings of a style-backed element in the keyed store inherited from
 * mAra. These cover size, page alignment, fill, image and favicon, sketch factor, color style,
 * font, border, corners and outer shadow. Each accessor looks up its PName key and casts the entry
 * to WAUM of the setting's type, then returns that wrapper. The few properties read the wrapper's
 * Value and write through VArz under the same key. CAyv combines the border width and border fill
 * wrappers into one check.
 */
namespace FAyf
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.Drawing;
    using cAUL;
    using gAlY;
    using iAr7;
    using Dast.Effects;
    using Size2D = global::Geometry.Size2D;
    using OOzw;
    using Alignment;
    using SOWk;

    public abstract class kAyo<TStyle> : mAra<TStyle>
        where TStyle : gOzE
    {
        /// <summary>
        /// Both constructors only pass the styles on to the base, and this params form also accepts
        /// none at all.
        /// </summary>
        protected kAyo(params TStyle[] styles)
            : base(styles)
        {
        }

        protected kAyo(System.Collections.Generic.IEnumerable<TStyle> styles)
            : base(styles)
        {
        }

        /// <summary>
        /// Each accessor assumes the entry under its key is a WAUM of exactly that type argument,
        /// or the explicit cast fails.
        /// </summary>
        public WAUM<Guid> SAyn()
        {
            return (WAUM<Guid>)this[PName.BASE_STYLE];
        }

        public WAUM<Size2D> iAy0()
        {
            return (WAUM<Size2D>)this[PName.SIZE];
        }

        public Size2D Size
        {
            get => this.iAy0().Value;
            set => this.VArz(PName.SIZE, (object)value);
        }

        public WAUM<LayoutAlignment> AAyS()
        {
            return (WAUM<LayoutAlignment>)this[PName.PAGE_ALIGNMENT];
        }

        public WAUM<qAlB> sAyK()
        {
            return (WAUM<qAlB>)this[PName.FILL];
        }

        public WAUM<CacheableImageSource> rAya()
        {
            return (WAUM<CacheableImageSource>)this[PName.IMAGE];
        }

        public WAUM<AlignmentPair> wAy7()
        {
            return (WAUM<AlignmentPair>)this[PName.IMAGE_ALIGNMENT];
        }

        public WAUM<ImageRepeat> EAyC()
        {
            return (WAUM<ImageRepeat>)this[PName.IMAGE_REPEAT];
        }

        public WAUM<CacheableImageSource> YAy6()
        {
            return (WAUM<CacheableImageSource>)this[PName.FAVICON];
        }

        public WAUM<double> VAy5()
        {
            return (WAUM<double>)this[PName.SKETCH_FACTOR];
        }

        public WAUM<ColorStyle> KAy8()
        {
            return (WAUM<ColorStyle>)this[PName.COLOR_STYLE];
        }

        public WAUM<string> jAy2()
        {
            return (WAUM<string>)this[PName.FONT_NAME];
        }

        public WAUM<double> OAyz()
        {
            return (WAUM<double>)this[PName.BORDER_WIDTH];
        }

        public WAUM<qAlB> OA1r()
        {
            return (WAUM<qAlB>)this[PName.BORDER_FILL];
        }

        public WAUM<double> FA1N()
        {
            return (WAUM<double>)this[PName.CORNER_RADIUS];
        }

        public WAUM<Position> nA1V()
        {
            return (WAUM<Position>)this[PName.BORDER_VISIBILITY];
        }

        public WAUM<Position> rA1y()
        {
            return (WAUM<Position>)this[PName.CORNER_VISIBILITY];
        }

        public WAUM<Dast.Effects.Shadow> CA1U()
        {
            return (WAUM<Dast.Effects.Shadow>)this[PName.OUTER_SHADOW];
        }

        public CacheableImageSource Image => this.rAya().Value;

        public AlignmentPair ImageAlignment
        {
            get => this.wAy7().Value;
            set => this.VArz(PName.IMAGE_ALIGNMENT, (object)value);
        }

        /// <summary>
        /// Returns true when the border cannot show, either because its width is zero or less or
        /// because its fill is transparent. For a width of 0.0 the result is true without reading
        /// the fill, since || short-circuits. For a width of 2.0 the result depends only on
        /// IsTransparent.
        /// </summary>
        public bool CAyv()
        {
            return this.OAyz().Value <= 0.0 || this.OA1r().Value.IsTransparent;
        }
    }
}
