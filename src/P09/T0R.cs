/*
 * Base class for tools that act on a diagram model held in LOSG, passed in through the constructor
 * and swappable with iFvk. Most members forward to that model; the rest handle hit-testing, clicks
 * and switching between tools. Hit-testing finds the top object at a point and then walks down
 * into nested containers to the deepest selectable object. Results of tOFd are cached per point. A
 * tool can remember the tool that came before it, and POF4 switches back to that tool.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;

namespace P09
{
    public abstract class T0R
    {
        internal sQP.HQ4 LOSG;

        internal irxv.srxh POSO;

        private T0R previousTool;

        internal bool lOSg;

        /// <summary>
        /// Object checked against the current point on a click; if it is there and Control is held,
        /// AF8g selects it.
        /// </summary>
        internal FRF.sR1 jOSq;

        /// <summary>
        /// Cache for tOFd, keyed by exact point, holding up to 1000 entries; misses are stored as
        /// null too.
        /// </summary>
        internal readonly Caching.Lru.LruCache<irxv.srxh, FRF.sR1> uOSY;

        [SpecialName]
        public virtual bool NF8D()
        {
            return false;
        }

        protected T0R(sQP.HQ4 model)
        {
            Lraj.eraw.uYtZJ6();
            // The cache is built before the model is assigned, so it exists on every instance.
            uOSY = new Caching.Lru.LruCache<irxv.srxh, FRF.sR1>(1000, null, false);
            LOSG = model;
        }

        internal mRL.NRt Diagram
        {
            get
            {
                return LOSG.Diagram;
            }
        }

        internal IEnumerable<FRF.sR1> DiagramObjects
        {
            get
            {
                return LOSG.DiagramObjects;
            }
        }

        [SpecialName]
        private BGc.IGt<FRF.sR1> AllObjects()
        {
            return LOSG.PGNe();
        }

        [SpecialName]
        internal Layer mOFL()
        {
            return LOSG.nGt7();
        }

        [SpecialName]
        internal IEditContainer LOFo()
        {
            return LOSG.EGtg();
        }

        internal p9K.U9N Selection
        {
            get
            {
                return LOSG.Selection;
            }
        }

        internal IEnumerable<FRF.sR1> AOFJ()
        {
            return LOSG.rGDT(true);
        }

        [SpecialName]
        internal N01.N0c dOFT()
        {
            return LOSG.hGCx();
        }

        [SpecialName]
        internal IEnumerable<E0G.Q0q> COFP()
        {
            return LOSG.TGzz;
        }

        [SpecialName]
        internal PQD.GQI GOFw()
        {
            return LOSG.CGbp();
        }

        [SpecialName]
        internal VBe.pBr TOFa()
        {
            return LOSG.WGbh();
        }

        [SpecialName]
        internal irxv.srxh FOFV()
        {
            return LOSG.EG8k();
        }

        [SpecialName]
        internal irxv.srxh COFp()
        {
            return LOSG.dOjK;
        }

        [SpecialName]
        internal irxv.srxh NOFX()
        {
            return LOSG.eGtk();
        }

        [SpecialName]
        internal irxv.srxh qOFb()
        {
            return LOSG.pGtI();
        }

        [SpecialName]
        internal DrxM.prxs eOF0()
        {
            // Rectangle spanned by the points FOFV and NOFX.
            return FOFV().LcjO(NOFX());
        }

        [SpecialName]
        internal bool LOF8()
        {
            return LOSG.MG8J();
        }

        [SpecialName]
        internal bool qOFz()
        {
            return LOSG.uG8u();
        }

        [SpecialName]
        public virtual srkn.frkx NFj4()
        {
            return srkn.frkx.ac9G();
        }

        [SpecialName]
        public virtual bool dFjw()
        {
            return false;
        }

        [SpecialName]
        public virtual bool hFjE()
        {
            return false;
        }

        [SpecialName]
        public virtual bool pFjj()
        {
            return false;
        }

        [SpecialName]
        public virtual bool yFj8()
        {
            return false;
        }

        [SpecialName]
        public T0R NOSj()
        {
            // If no previous tool was recorded, falls back to the aOSy tool from dOFT.
            return previousTool ?? dOFT().aOSy;
        }

        public virtual void NF81(T0R tool)
        {
            // If the tool matches any of these five checks, it is not recorded, so the previous
            // value of previousTool stays in place.
            if (q0Y.U0i.vOF3(tool) || q0Y.U0i.EditConnectorPoints(tool) || q0Y.U0i.KOFR(tool) || q0Y.U0i.Shape(tool) || q0Y.U0i.KOFS(tool))
            {
                return;
            }
            previousTool = tool;
        }

        public void POF4()
        {
            // Switches the model to the tool from NOSj, so POF4 can be called safely even when
            // NF81 never ran.
            LOSG.jGpq(NOSj(), false, false);
        }

        public virtual bool AF8g(Quaratia.Platform.AxMouseButtons buttons, bool skip = false, bool extra = false, bool forwarded = false)
        {
            if (skip)
            {
                return false;
            }
            if (!qOFz())
            {
                return false;
            }
            // Resets POSO on every click that gets past the two early exits.
            POSO = irxv.srxh.BcjK;
            if (jOSq != null && jOSq.IsAtPoint(FOFV(), false) && Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()))
            {
                LOSG.PGv3(jOSq, false, false);
            }
            else
            {
                Layer layer;
                // When the selection is a layer, hit-test the layer's nested objects, with
                // containers expanded, and select what lies under the point.
                if (FHt.jHD.o2eY<Layer>(Selection, out layer))
                {
                    FRF.sR1 shape = LOFk(CRj.LogicExtensions.ExpandContainers(layer.GetNestedObjects(false)), FOFV());
                    if (shape != null)
                    {
                        LOSG.PGv3(shape, false, false);
                        return true;
                    }
                }
            }
            // Otherwise the click only counts when exactly one object is selected and that object
            // lies under the current point; UGXl then gives the result.
            if (Selection.Count != 1)
            {
                return false;
            }
            if (!Selection[0].IsAtPoint(FOFV(), false))
            {
                return false;
            }
            return LOSG.UGXl(false, false);
        }

        internal FRF.sR1 tOFd(irxv.srxh point)
        {
            // The cache is checked first, so a point that missed before returns null without
            // running the hit-test again.
            if (uOSY.ContainsKey(point))
            {
                return uOSY[point];
            }
            FRF.sR1 shape = LOFk(AllObjects(), point);
            uOSY[point] = shape;
            return shape;
        }

        internal FRF.sR1 LOFk(IEnumerable<FRF.sR1> objects, irxv.srxh point)
        {
            // Top-level hit within the current edit container, then refined by ResolveNested.
            FRF.sR1 shape = CRj.LogicExtensions.AtPoint(objects, point, LOFo());
            return ResolveNested(point, shape, shape);
        }

        private IEnumerable<FRF.sR1> ObjectsWithinPanel(DynamicPanel panel)
        {
            // Only the part of the panel that overlaps LOSG.oGCf() counts; objects must pass rgGm
            // and intersect that region.
            DrxM.prxs region = panel.lgOE().Intersection(LOSG.oGCf());
            return FHt.jHD.G2Em<FRF.sR1>(panel.DiagramObjects, new kHp.VHP<FRF.sR1, bool>(obj => obj.rgGm() && obj.JgjL(region)));
        }

        internal FRF.sR1 GOF6(irxv.srxh point, FRF.sR1 current, bool intoPanel = false)
        {
            // Looking into a panel: a hit inside it makes the panel's current diagram active
            // through jGXQ before nested resolution.
            if (intoPanel && current is DynamicPanel panel)
            {
                FRF.sR1 inner = CRj.LogicExtensions.AtPoint(ObjectsWithinPanel(panel), point, null);
                if (inner != null)
                {
                    LOSG.jGXQ(panel.CurrentPanelDiagram, null);
                }
                return ResolveNested(point, inner, inner);
            }
            // Without panel entry, the candidate is chosen relative to current.
            FRF.sR1 shape = CRj.LogicExtensions.CandidateAtPoint(AllObjects(), point, current);
            return ResolveNested(point, shape, shape);
        }

        private static FRF.sR1 ResolveNested(irxv.srxh point, object candidate, object fallback)
        {
            // Walks down through containers while objects are found under the point. fallback
            // keeps the deepest selectable object seen so far. Example: group G holds
            // non-selectable P, which holds selectable S. The steps go (G,G), then (P,G), then
            // (S,S), and the result is S. If nothing under the point is found inside P, the result
            // is G.
            IDiagramObjectContainer container = candidate as IDiagramObjectContainer;
            if (container == null)
            {
                return (FRF.sR1)fallback;
            }
            FRF.sR1 inner = CRj.LogicExtensions.IncludedAtPoint(container.DiagramObjects, point, null);
            if (inner == null)
            {
                return (FRF.sR1)fallback;
            }
            return ResolveNested(point, inner, inner.CanBeSelected ? inner : fallback);
        }

        public virtual bool jF8M()
        {
            return false;
        }

        public virtual void fF8F(lrbk.FrbA graphics)
        {
        }

        protected static void AOFx(object canvas, DrxM.prxs bounds)
        {
            // Maps bounds into canvas space first; canvas must be an lrbk.FrbA, because the cast
            // below throws otherwise.
            DrxM.prxs area = lrVk.hrVA.VnXy(bounds, canvas);
            using (lrVk.hrVA.vnvb(canvas, default(irxv.srxh), double.NaN, double.NaN))
            {
                lrbk.FrbA graphics = (lrbk.FrbA)canvas;
                graphics.MFQ1();
                // Faded fill at alpha 30 with a selection-coloured border of width 1.
                XrKJ.WrKo fill = hOX.TOf.Uqam().ComponentFadedColor.WithAlpha(30);
                graphics.FFQD(fill.mnQn(), area);
                graphics.rF5z(hOX.TOf.Uqam().SelectionBorderColor.cnQc(1d), area);
            }
        }

        public virtual bool eFjT(sQP.HQ4 model, K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual bool BF8e(sQP.HQ4 model, K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual bool LFjJ(sQP.HQ4 model, K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual bool KFjn(sQP.HQ4 model, K7T.C7v args, lrbk.FrbA graphics)
        {
            return false;
        }

        public virtual bool PF8C(sQP.HQ4 model)
        {
            return false;
        }

        public virtual bool sF8h(sQP.HQ4 model)
        {
            return false;
        }

        public virtual void hF8u(sQP.HQ4 model, lrbk.FrbA graphics)
        {
        }

        public virtual void pFjZ(sQP.HQ4 model, T0R nextTool)
        {
        }

        public virtual void iFvk(sQP.HQ4 model)
        {
            // Rebinds the tool to another model; the cache keeps entries from the earlier model.
            LOSG = model;
        }

        public virtual bool YFj6(sQP.HQ4 model, Quaratia.Constants.AxKeys keys)
        {
            return false;
        }
    }
}
