using System.Collections.Generic;
using System.Linq;

namespace mryS
{
    /// <summary>
    /// The parts of build B's document (build A's uODH.DOD9): the style sheet, the note field
    /// sets, and the adaptive view sets with the view the document is shown in.
    /// </summary>
    public abstract partial class bryn
    {
        /// <summary>The baseline view, used when no adaptive view set is active.</summary>
        public static readonly dln.ulx An2D = new dln.ulx((SzW.rz2)null, (olb.ElV)null) { Default = true };

        private List<olb.ElV> adaptiveViewSets = new List<olb.ElV>();

        private olb.ElV adaptiveViewSet;

        private bool editAllAdaptive;

        private dln.ulx currentAdaptiveView;

        private dln.ulx forcedAdaptiveView;

        partial void CreateParts()
        {
            StyleSheet = new Xre0.zreQ(this);
            DiagramObjectAnnotationFieldSet = new hrNL.erNt(this);
            PageFragmentAnnotationFieldSet = new hrNL.erNt(this);
        }

        public Xre0.zreQ StyleSheet { get; set; }

        public hrNL.erNt DiagramObjectAnnotationFieldSet { get; set; }

        public hrNL.erNt PageFragmentAnnotationFieldSet { get; set; }

        /// <summary>Assigning null stores an empty list, so this is never null.</summary>
        public IEnumerable<olb.ElV> AdaptiveViewSets
        {
            get { return adaptiveViewSets; }
            set { adaptiveViewSets = value == null ? new List<olb.ElV>() : value.ToList(); }
        }

        /// <summary>
        /// The first view of the current set that is its default; the baseline view when there is
        /// no set.
        /// </summary>
        public dln.ulx DefaultAdaptiveView
        {
            get { return adaptiveViewSet != null ? adaptiveViewSet.AdaptiveViews.FirstOrDefault(view => view.Default) ?? An2D : An2D; }
        }

        /// <summary>
        /// Whether edits apply to every adaptive view: always so with no set or a set without
        /// views, since there is only one layout then.
        /// </summary>
        public bool EditAllAdaptive
        {
            get { return editAllAdaptive || adaptiveViewSet == null || !adaptiveViewSet.AdaptiveViews.Any(); }
            set { editAllAdaptive = value; }
        }

        /// <summary>
        /// The forced view when one is set, otherwise the view the document is shown in (null for
        /// the default view). A forced default view reads as null.
        /// </summary>
        public dln.ulx CurrentAdaptiveView
        {
            get { return forcedAdaptiveView == null ? currentAdaptiveView : forcedAdaptiveView.Default ? null : forcedAdaptiveView; }
        }

        // The members below are build C's wxsG.ixs8 adaptive view members (ixs8.cs, ixs8.3.cs)
        // under the names build B's callers use.
        private readonly WeakEvents.WeakEvent<V56.i5U<int>> adaptiveViewsChangedHandlers = new WeakEvents.WeakEvent<V56.i5U<int>>();

        private readonly WeakEvents.WeakEvent<V56.i5U<int>> adaptiveViewSetChangedHandlers = new WeakEvents.WeakEvent<V56.i5U<int>>();

        /// <summary>Adds a handler for a change of the views of the current view set.</summary>
        public void Bn2W(System.EventHandler<V56.i5U<int>> handler) => adaptiveViewsChangedHandlers.Add(handler, true);

        /// <summary>Removes a handler that Bn2W added.</summary>
        public void Tn2w(System.EventHandler<V56.i5U<int>> handler) => adaptiveViewsChangedHandlers.Remove(handler);

        /// <summary>
        /// Adds a handler for a change of the current view set; it gets the old and new view
        /// counts, -1 meaning no set.
        /// </summary>
        public void sn2o(System.EventHandler<V56.i5U<int>> handler) => adaptiveViewSetChangedHandlers.Add(handler, true);

        /// <summary>Removes a handler that sn2o added.</summary>
        public void rn2K(System.EventHandler<V56.i5U<int>> handler) => adaptiveViewSetChangedHandlers.Remove(handler);

        /// <summary>Makes the set the current view set (null for none) and tells the set handlers.</summary>
        public void ynOR(olb.ElV set)
        {
            if (adaptiveViewSet == set)
                return;
            // The old set's views no longer reach this document; -1 counts stand for no set.
            int oldCount = -1;
            if (adaptiveViewSet != null)
            {
                adaptiveViewSet.DYbA(OnAdaptiveViewSetViewsChanged);
                oldCount = adaptiveViewSet.Count();
            }
            adaptiveViewSet = set;
            int newCount = -1;
            if (set != null)
            {
                set.wYbk(OnAdaptiveViewSetViewsChanged);
                newCount = set.Count();
            }
            adaptiveViewSetChangedHandlers.Raise(this, new V56.i5U<int>(oldCount, newCount));
        }

        /// <summary>
        /// Views changing inside the current set are told both as a views change and as a set
        /// change.
        /// </summary>
        private void OnAdaptiveViewSetViewsChanged(object sender, V56.i5U<int> e)
        {
            adaptiveViewsChangedHandlers.Raise(this, e);
            adaptiveViewSetChangedHandlers.Raise(this, e);
        }

        /// <summary>Adds a new view set to the document's sets.</summary>
        public void knOm(olb.ElV set)
        {
            adaptiveViewSets.Add(set);
        }

        /// <summary>
        /// This document's view matching a view of another document: looked up in the current set
        /// by id, else by name; null with no current set, when the view's set is not equivalent to
        /// it (olb.ElV.LYbE), or with no match.
        /// </summary>
        public dln.ulx anOd(dln.ulx view) => olb.ElV.LYbE(view.ParentAdaptiveViewSet, adaptiveViewSet) ? adaptiveViewSet.YYbc(view.Id, view.Name) : null;

        /// <summary>The view of the set by id, else by name; null when the set is not found.</summary>
        public dln.ulx xnOJ(System.Guid setId, System.Guid viewId, string viewName = null) => adaptiveViewSets.FirstOrDefault(set => set.Id == setId)?.YYbc(viewId, viewName);

        /// <summary>
        /// Switches the current view when it differs or when always is set; the transaction runs
        /// either way.
        /// </summary>
        public void vnOk(dln.ulx view, gHU.FHJ transaction = null, bool always = false)
        {
            if (currentAdaptiveView != view || always)
                currentAdaptiveView = view;
            transaction?.Invoke();
        }

        /// <summary>The view forced on the document, or null.</summary>
        public dln.ulx an2l() => forcedAdaptiveView;

        public void nn2R(dln.ulx view)
        {
            forcedAdaptiveView = view;
        }

        /// <summary>
        /// Switches to the view of the current set with that id (null, the default view, when
        /// there is no set).
        /// </summary>
        public void LnOA(System.Guid viewId, gHU.FHJ transaction = null) => vnOk(adaptiveViewSet?.YYbc(viewId), transaction);
    }
}
