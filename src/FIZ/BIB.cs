using System;
using System.Collections.Generic;
using System.Linq;

namespace FIZ
{
    /// <summary>
    /// A document's or page's set of ruler guides, kept sorted by value (build C's twin is
    /// BYW.RulerGuideSpecification). Guides added one at a time through hgya (the page-size
    /// guides) are tracked, so DgyP tells them apart and Ngyw takes them out again.
    /// </summary>
    public class BIB : MryA.pryg
    {
        private readonly List<RulerGuides.RulerGuide> rulerGuides = new List<RulerGuides.RulerGuide>();

        private readonly List<RulerGuides.RulerGuide> justAddedGuides = new List<RulerGuides.RulerGuide>();

        private readonly WeakEvents.WeakEvent<RulerGuides.RulerGuidesEventArgs> rulerGuidesAddedHandlers = new WeakEvents.WeakEvent<RulerGuides.RulerGuidesEventArgs>();

        private readonly WeakEvents.WeakEvent<RulerGuides.RulerGuidesEventArgs> rulerGuidesRemovedHandlers = new WeakEvents.WeakEvent<RulerGuides.RulerGuidesEventArgs>();

        public BIB(SzW.rz2 owner) : base(owner)
        {
        }

        public BIB(SzW.rz2 owner, Guid id) : base(owner, id)
        {
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(301076);
            }
        }

        public IEnumerable<RulerGuides.RulerGuide> vgyC()
        {
            return rulerGuides;
        }

        /// <summary>
        /// Binary search for the first index whose value is greater than the guide's, so guides
        /// with equal values keep insertion order.
        /// </summary>
        private void AddGuideSorted(RulerGuides.RulerGuide guide)
        {
            int lo = 0;
            int hi = rulerGuides.Count;
            while (lo != hi)
            {
                int mid = (lo + hi) / 2;
                if (guide.Value < rulerGuides[mid].Value)
                    hi = mid;
                else
                    lo = mid + 1;
            }
            rulerGuides.Insert(lo, guide);
            guide.SetGuideSet(this);
        }

        public void Bgyt(EventHandler<RulerGuides.RulerGuidesEventArgs> handler)
        {
            rulerGuidesAddedHandlers.Add(handler, true);
        }

        public void sgyz(EventHandler<RulerGuides.RulerGuidesEventArgs> handler)
        {
            rulerGuidesAddedHandlers.Remove(handler);
        }

        public void QgJj(EventHandler<RulerGuides.RulerGuidesEventArgs> handler)
        {
            rulerGuidesRemovedHandlers.Add(handler, true);
        }

        public void dgJ7(EventHandler<RulerGuides.RulerGuidesEventArgs> handler)
        {
            rulerGuidesRemovedHandlers.Remove(handler);
        }

        public bool DgyP(RulerGuides.RulerGuide guide)
        {
            return justAddedGuides.Contains(guide);
        }

        /// <summary>
        /// Adds one guide and tracks it, so DgyP reports it and Ngyw removes it.
        /// </summary>
        public void hgya(RulerGuides.RulerGuide guide)
        {
            justAddedGuides.Add(guide);
            sgyH(new[] { guide });
        }

        /// <summary>
        /// Guides removed earlier are skipped by List.Remove, but the removed notification still
        /// lists every tracked guide.
        /// </summary>
        public void Ngyw()
        {
            LgyV(justAddedGuides);
            justAddedGuides.Clear();
        }

        /// <summary>
        /// Each new guide keeps its info's id and takes the info's global flag.
        /// </summary>
        public IEnumerable<RulerGuides.RulerGuide> YgyM(IEnumerable<RulerGuides.RulerGuideInfo> infos)
        {
            List<RulerGuides.RulerGuide> created = infos.Select(info => new RulerGuides.RulerGuide(FFVG(), info, info.IsGlobal())).ToList();
            sgyH(created);
            return created;
        }

        /// <summary>
        /// Every guide is inserted before the single added notification fires, so handlers see the
        /// list already sorted and complete.
        /// </summary>
        public void sgyH(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            guides = guides.ToList();
            foreach (RulerGuides.RulerGuide guide in guides)
            {
                AddGuideSorted(guide);
            }
            rulerGuidesAddedHandlers.Raise(this, new RulerGuides.RulerGuidesEventArgs(guides));
        }

        /// <summary>
        /// A copy is taken, since Ngyw passes the tracked list itself. Guides that are not present
        /// are ignored, but they still appear in the removed notification.
        /// </summary>
        public void LgyV(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            guides = guides.ToList();
            foreach (RulerGuides.RulerGuide guide in guides)
            {
                rulerGuides.Remove(guide);
            }
            rulerGuidesRemovedHandlers.Raise(this, new RulerGuides.RulerGuidesEventArgs(guides));
        }

        public void QgyD(RulerGuides.RulerGuide guide)
        {
            LgyV(new[] { guide });
        }

        public bool wgyv(Guid id)
        {
            return rulerGuides.Any(guide => guide.RulerGuideId == id);
        }

        public RulerGuides.RulerGuide JgyX(Guid id)
        {
            return rulerGuides.FirstOrDefault(guide => guide.RulerGuideId == id);
        }

        /// <summary>
        /// Drops duplicate guides after loading, keeping the first one of each, before the base
        /// completion runs.
        /// </summary>
        protected override void OnLoadComplete()
        {
            List<RulerGuides.RulerGuide> uniqueGuides = new List<RulerGuides.RulerGuide>();
            foreach (RulerGuides.RulerGuide guide in rulerGuides.ToList())
            {
                if (uniqueGuides.Any(g => guide.Matches(g)))
                    rulerGuides.Remove(guide);
                else
                    uniqueGuides.Add(guide);
            }
            base.OnLoadComplete();
        }
    }
}
