using System;
using System.Collections.Generic;
using System.Linq;

namespace wxsG
{
    /// <summary>
    /// The document's adaptive view sets and current view (build A keeps
    /// them the same way in uODH.DOD9).
    /// </summary>
    public abstract partial class ixs8
    {
        /// <summary>The baseline view, used when no adaptive view set is active.</summary>
        public static readonly Jm8.Pma DmvG = new Jm8.Pma((gzw.qzn)null, (gmu.Cmq)null) { Default = true };

        private List<gmu.Cmq> adaptiveViewSets = new List<gmu.Cmq>();

        private gmu.Cmq adaptiveViewSet;

        private bool editAllAdaptive;

        private Jm8.Pma forcedAdaptiveView;

        private Jm8.Pma currentAdaptiveView;

        /// <summary>
        /// The forced view when one is set, otherwise the view the document is shown in (null for
        /// the default view). A forced default view reads as null.
        /// </summary>
        public Jm8.Pma CurrentAdaptiveView => forcedAdaptiveView == null ? currentAdaptiveView : forcedAdaptiveView.Default ? null : forcedAdaptiveView;

        /// <summary>Assigning null stores an empty list, so this is never null.</summary>
        public IEnumerable<gmu.Cmq> AdaptiveViewSets
        {
            get => adaptiveViewSets;
            set => adaptiveViewSets = value == null ? new List<gmu.Cmq>() : value.ToList();
        }

        /// <summary>The view set of the current layout, or null.</summary>
        public gmu.Cmq bm09() => adaptiveViewSet;

        /// <summary>
        /// This document's view matching a view of another document: looked up in the current set
        /// by id, else by name; null with no current set, when the view's set is not equivalent to
        /// it (gmu.Cmq.uspU), or with no match.
        /// </summary>
        public Jm8.Pma Am0y(Jm8.Pma view) => gmu.Cmq.uspU(view.ParentAdaptiveViewSet, adaptiveViewSet) ? adaptiveViewSet.FspS(view.Id, view.Name) : null;

        public void PmTX(gmu.Cmq set)
        {
            if (adaptiveViewSet == set)
                return;
            // The old set's views no longer reach this document; -1 counts stand for no set.
            int oldCount = -1;
            if (adaptiveViewSet != null)
            {
                adaptiveViewSet.NsX0(OnAdaptiveViewSetViewsChanged);
                oldCount = adaptiveViewSet.Count();
            }
            adaptiveViewSet = set;
            int newCount = -1;
            if (set != null)
            {
                set.vsXT(OnAdaptiveViewSetViewsChanged);
                newCount = set.Count();
            }
            adaptiveViewSetChangedHandlers.Raise(this, new u2I.d25<int>(oldCount, newCount));
            // A forced view belongs to the previous set.
            sm0X(null);
        }

        /// <summary>Adds a new view set to the document's sets.</summary>
        public void Bm0B(gmu.Cmq set)
        {
            adaptiveViewSets.Add(set);
        }

        /// <summary>
        /// Moves the set at index by offset places; a move past either end is ignored (build A's
        /// DOD9.PODW, used by the adaptive views list AjZ.cj4).
        /// </summary>
        public void MoveAdaptiveViewSet(int index, int offset)
        {
            gmu.Cmq set = adaptiveViewSets[index];
            int target = index + offset;
            if (offset == 0 || target < 0 || target >= adaptiveViewSets.Count)
                return;
            adaptiveViewSets.Remove(set);
            adaptiveViewSets.Insert(target, set);
        }

        /// <summary>Removes the set at index (build A's DOD9.UODX).</summary>
        public void RemoveAdaptiveViewSetAt(int index)
        {
            adaptiveViewSets.RemoveAt(index);
        }

        /// <summary>
        /// Drops a current set that is no longer listed, then looks the current view up again by
        /// id in the current set; when it is missing the view becomes null (build A's DOD9.nODZ).
        /// </summary>
        public void ValidateAdaptiveViewSet()
        {
            if (adaptiveViewSet != null && !adaptiveViewSets.Contains(adaptiveViewSet))
                PmTX(null);

            if (adaptiveViewSet == null)
            {
                vm0T(null, null, true);
                return;
            }

            if (CurrentAdaptiveView != null)
                vm0T(adaptiveViewSet.FspS(CurrentAdaptiveView.Id, null), null, true);
        }

        /// <summary>
        /// The default view of the current set, or the baseline view when there is none.
        /// </summary>
        public Jm8.Pma DefaultAdaptiveView => adaptiveViewSet != null ? adaptiveViewSet.DefaultAdaptiveView : DmvG;

        /// <summary>
        /// Whether edits apply to every adaptive view: an override from ImTj wins; otherwise
        /// always so with no set or a set without views, since there is only one layout then.
        /// </summary>
        public bool EditAllAdaptive
        {
            get
            {
                if (editAllAdaptiveOverride.HasValue)
                    return editAllAdaptiveOverride.Value;
                if (editAllAdaptive || adaptiveViewSet == null)
                    return true;
                return !adaptiveViewSet.AdaptiveViews.Any();
            }
            set => editAllAdaptive = value;
        }

        public gmu.Cmq KmTz(Guid setId) => adaptiveViewSets.FirstOrDefault(set => set.Id == setId);

        /// <summary>
        /// The view of the set by id, else by name; null when the set is not found.
        /// </summary>
        public Jm8.Pma qm0h(Guid setId, Guid viewId, string viewName = null) => KmTz(setId)?.FspS(viewId, viewName);

        /// <summary>The view of the set that a view stored by older files names (build A's DOD9.XODm).</summary>
        public Jm8.Pma Hm0M(Guid setId, am7.lmQ legacyView) => qm0h(setId, legacyView.Id, legacyView.Name);

        /// <summary>
        /// Switches the current view when it differs or when always is set; the transaction runs
        /// either way.
        /// </summary>
        public void vm0T(Jm8.Pma view, Lg5.Ogg transaction = null, bool always = false)
        {
            if (currentAdaptiveView != view || always)
                currentAdaptiveView = view;
            transaction?.Invoke();
        }

        /// <summary>
        /// Switches to the view of the current set with that id (null, the default view, when
        /// there is no set).
        /// </summary>
        public void om00(Guid viewId, Lg5.Ogg transaction = null) => vm0T(adaptiveViewSet?.FspS(viewId), transaction);

        /// <summary>The view forced on the document, or null.</summary>
        public Jm8.Pma Im0p() => forcedAdaptiveView;

        public void sm0X(Jm8.Pma view)
        {
            forcedAdaptiveView = view;
        }
    }
}
