using System;
using System.Collections.Generic;

namespace yFn
{
    /// <summary>The style cache of a page, master or panel state, and a page's view set id.</summary>
    public abstract partial class SFf
    {
        /// <summary>The saved settings of the styles the diagram uses, by style id.</summary>
        public Oxxk.dxxN StyleCache { get; private set; } = new Oxxk.dxxN();

        /// <summary>
        /// Brings the style cache up to the document's style sheet and the objects up to the
        /// cache; with fromChanged only the objects are updated for that filter. A change in the
        /// set of cached style ids also counts as a change, which marks the package changed.
        /// </summary>
        public bool G0xz(bool resetSeenReferences = true, axx3.dxxV fromChanged = null)
        {
            if (fromChanged != null)
            {
                return Diagram.ATzz(fromChanged);
            }
            // Build A's twin (gyUo.yyU6) first repairs the page styles' base style links (zyU7);
            // C's page styles keep their base style's name (cxx5.NCyu) but have no such repair
            // yet, so none runs here. The non-short-circuit | runs both refreshes.
            bool changed = StyleCache.pmRb(uCEn().StyleSheet, true) | Diagram.ATzz(StyleCache);
            if (resetSeenReferences)
            {
                Quaratia.DocumentModel.Objects.ReferenceDiagramObject.MyPq.Clear();
            }
            List<Guid> before = new List<Guid>(StyleCache.Props.Keys);
            RFO.SF0.h0x7(StyleCache, DiagramObjects, uCEn().StyleSheet.DefaultStyle, false);
            bool result = changed | !Wgh.zgc.LTqb<Guid>(before, StyleCache.Props.Keys, false);
            if (result)
            {
                tCaO(true);
            }
            return result;
        }

        /// <summary>
        /// Points a page at the document's view set with the id (other objects keep their own
        /// set). When the new set is the same set as the old one (same id, or the same views by id
        /// or name: the readable WidgetBase.SetAdaptiveViewSetId's IsSameSet), the per-view styles
        /// move to the new views matched by id or name. Handlers get the old and new view counts,
        /// -1 meaning no set.
        /// </summary>
        public void SetAdaptiveViewSetId(Guid id)
        {
            if (!(this is dFt.oFv))
            {
                return;
            }
            int oldCount = -1;
            int newCount = -1;
            List<am7.lmQ> oldViews = new List<am7.lmQ>();
            gmu.Cmq oldSet = null;
            if (W0is())
            {
                oldSet = AdaptiveViewSet;
                oldCount = oldSet.Count();
                foreach (Jm8.Pma view in oldSet.AdaptiveViews)
                {
                    oldViews.Add(new am7.lmQ(view.Id, view.Name, view.Size));
                }
            }
            StoredAdaptiveViewSetId = id;
            if (W0is())
            {
                gmu.Cmq newSet = AdaptiveViewSet;
                newCount = newSet.Count();
                if (gmu.Cmq.uspU(oldSet, newSet))
                {
                    foreach (am7.lmQ oldView in oldViews)
                    {
                        // A view with no match keeps its style under the old id.
                        Jm8.Pma view = newSet.pspn(oldView);
                        if (view != null && view.Id != oldView.Id)
                        {
                            V0aO(oldView.Id, view.Id);
                        }
                    }
                }
            }
            viewSetChangedHandlers.Raise(this, new u2I.d25<int>(oldCount, newCount));
        }
    }
}
