/*
 * Abstract style container over jrri<UrrF> that exposes entries of the base indexer as typed
 * GreV<T> views. Each accessor looks up one PName key and casts the entry, so an entry of another
 * type fails at that cast. Size and ImageAlignment read .Value and write through znll under the
 * same key, and pnSW works out from the border entries whether a border would show nothing.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

using Orkk;
using Trex;
using Trru;
using GrVi;
using xrnm;
using Yl3;
using VrxX;
using errH;
using errR;

namespace Crr5
{
  public abstract class Err1<UrrF>:jrri<UrrF> where UrrF:zrrU
  {
    protected Err1(params UrrF[] styles) : base(styles) { }
    protected Err1(IEnumerable<UrrF> a) : base(a)
    {
    }

    public GreV<Guid> rnSw()=>(GreV<Guid>)this[PName.BASE_STYLE];
        public GreV<wrnp> CnSa()=>(GreV<wrnp>)this[PName.SIZE];

    /// <summary>
    /// The getter reads through CnSa and the setter writes through znll, and both use the
    /// PName.SIZE key.
    /// </summary>
    public wrnp Size{get=>CnSa().Value;set{znll(PName.SIZE,value);}}

    public GreV<LayoutAlignment> dnSp()=>(GreV<LayoutAlignment>)this[PName.PAGE_ALIGNMENT];
        public GreV<drVX> JnSX()=>(GreV<drVX>)this[PName.FILL];
        public GreV<ImageAsset> qnSb()=>(GreV<ImageAsset>)this[PName.IMAGE];

    /// <summary>
    /// This one is read-only; unlike Size, it has no setter that goes through znll.
    /// </summary>
    public ImageAsset Image{get=>qnSb().Value;}

    public GreV<AlignmentPair> VnS0()=>(GreV<AlignmentPair>)this[PName.IMAGE_ALIGNMENT];

    public AlignmentPair ImageAlignment{get=>VnS0().Value;set{znll(PName.IMAGE_ALIGNMENT,value);}}

        public GreV<ImageRepeat> CnS8()=>(GreV<ImageRepeat>)this[PName.IMAGE_REPEAT];
        public GreV<ImageAsset> dnSz()=>(GreV<ImageAsset>)this[PName.FAVICON];
        public GreV<double> En5j()=>(GreV<double>)this[PName.SKETCH_FACTOR];
        public GreV<ColorStyle> cn5G()=>(GreV<ColorStyle>)this[PName.COLOR_STYLE];
        public GreV<String> Pn52()=>(GreV<String>)this[PName.FONT_NAME];
        public GreV<double> Xn5q()=>(GreV<double>)this[PName.BORDER_WIDTH];
        public GreV<drVX> Hn5n()=>(GreV<drVX>)this[PName.BORDER_FILL];
        public GreV<double> bn5I()=>(GreV<double>)this[PName.CORNER_RADIUS];
        public GreV<Position> kn5e()=>(GreV<Position>)this[PName.BORDER_VISIBILITY];
        public GreV<Position> Gn5u()=>(GreV<Position>)this[PName.CORNER_VISIBILITY];
        public GreV<brxf> Pn5R()=>(GreV<brxf>)this[PName.OUTER_SHADOW];

    /// <summary>
    /// Returns true when the border width is zero or less, or when the border fill is transparent.
    /// For example, width 0 gives true without reading the fill, width 2 with a transparent fill
    /// gives true, and width 2 with any other fill gives false.
    /// </summary>
    public bool pnSW()
    {
      if(Xn5q().Value<=0d) {return true;}

      return Hn5n().Value.IsTransparent;
    }
  }
}
