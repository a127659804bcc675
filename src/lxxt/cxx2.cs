using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using yxda;

namespace lxxt
{
    /// <summary>
    /// The style stack of page styles (build C; build A's FAyf.kAyo): each accessor is the stack's
    /// entry for one page setting, cast to the value type of that setting.
    /// </summary>
    public abstract class cxx2<TStyle> : nxxY.StyleStack<TStyle> where TStyle : Rxx1.cxx5
    {
        protected cxx2(params TStyle[] styles) : base(styles)
        {
        }

        protected cxx2(IEnumerable<TStyle> styles) : base(styles)
        {
        }

        public Cxdq<LayoutAlignment> qmkI() => (Cxdq<LayoutAlignment>)this[PName.PAGE_ALIGNMENT];

        public Cxdq<GxQJ.NxQk> omkZ() => (Cxdq<GxQJ.NxQk>)this[PName.FILL];

        public Cxdq<BmV.ImageAsset> Rmkb() => (Cxdq<BmV.ImageAsset>)this[PName.IMAGE];

        public Cxdq<kxTj.XxTC> umk7() => (Cxdq<kxTj.XxTC>)this[PName.IMAGE_ALIGNMENT];

        public Cxdq<ImageRepeat> Cmk8() => (Cxdq<ImageRepeat>)this[PName.IMAGE_REPEAT];

        public Cxdq<string> umk5() => (Cxdq<string>)this[PName.FONT_NAME];

        public Cxdq<double> dmkc() => (Cxdq<double>)this[PName.BORDER_WIDTH];

        public Cxdq<GxQJ.NxQk> emkS() => (Cxdq<GxQJ.NxQk>)this[PName.BORDER_FILL];

        public Cxdq<double> jmkU() => (Cxdq<double>)this[PName.CORNER_RADIUS];

        public Cxdq<Position> Vmk6() => (Cxdq<Position>)this[PName.BORDER_VISIBILITY];

        public Cxdq<Position> smkp() => (Cxdq<Position>)this[PName.CORNER_VISIBILITY];

        /// <summary>The outer shadow entry; its value is handed on untyped to the shadow writers.</summary>
        public dxd7.PropertyValue tmkA() => this[PName.OUTER_SHADOW];

        public BmV.ImageAsset Image => Rmkb().Value;
    }
}
