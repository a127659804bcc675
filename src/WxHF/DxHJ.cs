using System;
using System.Collections.Generic;

namespace WxHF
{
    /// <summary>
    /// Build C's stored linear gradient of older documents (a PxHP.XxHl): an angle and stops kept
    /// sorted by position, which DalvoBex.LxHj.cmGR turns into a linear paint. The readable twin
    /// is LinearGradients/LinearGradientFill.cs on GradientFills/GradientFill.cs, left out of the
    /// build because their names are taken by the rendering fills.
    /// </summary>
    public class DxHJ : PxHP.XxHl
    {
        private float angle;

        /// <summary>Sorted by position; equal positions are kept side by side.</summary>
        private readonly Wintellect.PowerCollections.OrderedBag<mxHk.MxHN> stops;

        /// <summary>
        /// Stops read from the store wait here until loading completes (or xmEr runs), because
        /// the stop objects are read after this one.
        /// </summary>
        private readonly List<mxHk.MxHN> loadedStops;

        public DxHJ(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            VxDz.txDm.oWct5B();
            stops = new Wintellect.PowerCollections.OrderedBag<mxHk.MxHN>(CompareByPosition);
            loadedStops = new List<mxHk.MxHN>();
        }

        private static int CompareByPosition(mxHk.MxHN x, mxHk.MxHN y)
        {
            return x.AmIt().CompareTo(y.AmIt());
        }

        public override string TypeName => wxDc.FxDB.bJku(300994);

        /// <summary>The gradient's angle.</summary>
        public float UmIm()
        {
            return angle;
        }

        /// <summary>The stops in position order.</summary>
        public IEnumerable<mxHk.MxHN> OmEp()
        {
            return stops;
        }

        /// <summary>
        /// Moves the stops read from the store into the sorted stops and empties the list, so a
        /// second call adds nothing.
        /// </summary>
        public void xmEr()
        {
            foreach (mxHk.MxHN stop in loadedStops)
            {
                stops.Add(stop);
            }
            loadedStops.Clear();
        }

        /// <summary>
        /// Reads the angle, then the stop references; the stops join the sorted ones once loading
        /// completes.
        /// </summary>
        public override void LoadObjectData()
        {
            angle = (float)Lmsk().Vszu(wxDc.FxDB.bJku(414110));
            yz5.Azg storedStops = (yz5.Azg)Lmsk().Vszu(wxDc.FxDB.bJku(285790));
            loadedStops.Clear();
            foreach (hzT.FzG reference in storedStops)
            {
                loadedStops.Add((mxHk.MxHN)reference.vCE1());
            }
        }

        protected override void OnLoadComplete()
        {
            xmEr();
            base.OnLoadComplete();
        }
    }
}
