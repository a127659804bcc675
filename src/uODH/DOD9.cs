using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace uODH
{
    /// <summary>
    /// Build A's document model: the root package that every package of a project points to
    /// through rFrX(). It keeps the package infos of its packages, the style sheets, the global
    /// variables, the note field sets and the adaptive view sets, and the view the document is
    /// shown in. The readable twin is Quaratia.Widgets.Model.AbstractDomain; dIDy.DesignDocument is
    /// the concrete document.
    /// </summary>
    public abstract class DOD9 : cOam.GOad
    {
        /// <summary>
        /// The baseline view, used when no adaptive view set is active.
        /// </summary>
        public static readonly COnD.eOn7 cOC4 = new COnD.eOn7((cOam.GOad)null, (iOnT.AdaptiveViewSet)null) { Default = true };

        private readonly Dictionary<Guid, uOlo.mOlh> packageInfos = new Dictionary<Guid, uOlo.mOlh>();

        private readonly DesignDocumentType documentType;

        private List<iOnT.AdaptiveViewSet> adaptiveViewSets = new List<iOnT.AdaptiveViewSet>();

        private iOnT.AdaptiveViewSet adaptiveViewSet;

        private bool adaptiveViewSetOverridden;

        private iOnT.AdaptiveViewSet adaptiveViewSetWhenOverridden;

        private bool editAllAdaptive;

        private bool? editAllAdaptiveOverride;

        private COnD.eOn7 currentAdaptiveView;

        private COnD.eOn7 forcedAdaptiveView;

        /// <summary>A stored document being loaded; its parts are attached as they load.</summary>
        protected DOD9(Guid id, Guid packageId) : base(id, packageId)
        {
            aOaf(this);
        }

        /// <summary>
        /// A new document of the given type and name, with empty style sheets, variables and note
        /// field sets.
        /// </summary>
        protected DOD9(DesignDocumentType type, string name) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            aOaf(this);
            documentType = type;
            Name = name;
            StyleSheet = new vAUD.LAU7(this);
            PageStyleSheet = new UO7f.QO7Q(this);
            GlobalVariableSet = new QOW3.iOWY(this);
            DiagramObjectAnnotationFieldSet = new FAsQ.FAso(this);
            PageFragmentAnnotationFieldSet = new FAsQ.FAso(this);
        }

        public override uODH.DOD9 rFrX() => this;

        #region Packages

        /// <summary>
        /// Searches a chain of package references leading from startId back to targetId. A found
        /// path reads the target first, then the chain from the start back to the target.
        /// </summary>
        public bool zODj(Guid targetId, Guid startId, bool searchReferenced, out List<Guid> path)
        {
            path = new List<Guid> { targetId };
            // The visited list is shared by the whole search, so each package is expanded at most
            // once even when references form cycles.
            bool found = FindReferencePath(targetId, startId, new List<Guid>(), path);
            if (!searchReferenced || found)
                return found;

            path = null;
            uOlo.mOlh package = gODS(startId);
            if (package != null)
            {
                foreach (Guid referencedId in package.hOlv(true, true))
                {
                    // Searching on through referenced packages widens the search level by level.
                    found = zODj(startId, referencedId, true, out path);
                    if (found)
                        break;
                }
            }
            return found;
        }

        private bool FindReferencePath(Guid targetId, Guid currentId, List<Guid> visited, List<Guid> path)
        {
            if (currentId == targetId)
            {
                path.Add(currentId);
                return true;
            }

            // The id is pushed before its references are explored and popped on failure, so the
            // path only holds the chain that led to a match.
            path.Add(currentId);
            visited.Add(currentId);
            uOlo.mOlh package = gODS(currentId);
            if (package != null)
            {
                foreach (Guid referencedId in package.hOlv(true, true))
                {
                    if (!visited.Contains(referencedId) && FindReferencePath(targetId, referencedId, visited, path))
                        return true;
                }
            }
            path.RemoveAt(path.Count - 1);
            return false;
        }

        /// <summary>
        /// Stores a new info for the package, replacing any info held for the same id; a master's
        /// info (type ULf1(2338)) is a kOSb.MasterBlobLink, as in C's ixs8.4 Am0W and the readable
        /// AbstractDomain.PackageUpdated.
        /// </summary>
        public uOlo.mOlh pODe(Guid packageId, string type, string pageName)
        {
            uOlo.mOlh info = type == lLQ0.ELQe.ULf1(2338) ? new kOSb.MasterBlobLink(this) : new uOlo.mOlh(this);
            info.PackageId = packageId;
            info.GOl4(type);
            info.QOl2(pageName);
            packageInfos[packageId] = info;
            return info;
        }

        /// <summary>Null when the document has no package with that id.</summary>
        public uOlo.mOlh gODS(Guid packageId) => packageInfos.TryGetValue(packageId, out uOlo.mOlh info) ? info : null;

        public bool MODu(Guid packageId) => gODS(packageId) != null;

        public IEnumerable<uOlo.mOlh> zODK() => packageInfos.Values;

        /// <summary>An unknown id throws.</summary>
        public void WODl(Guid packageId)
        {
            uOlo.mOlh info = packageInfos[packageId];
            packageInfos.Remove(info.PackageId);
        }

        /// <summary>Replaces any info held for the same package id.</summary>
        public void yODa(uOlo.mOlh info)
        {
            packageInfos[info.PackageId] = info;
        }

        #endregion

        #region Document type and parts

        /// <summary>Whether the document is a widget library.</summary>
        public bool CODD() => IODR() == DesignDocumentType.WidgetLibrary;

        public DesignDocumentType IODR() => documentType;

        public override string Name { get; set; }

        public Quaratia.Platform.BoxModel BoxModel => Quaratia.Platform.BoxModel.BorderBox;

        public Quaratia.Platform.DiagramUnits MeasurementUnits => Quaratia.Platform.DiagramUnits.Pixels;

        public vAUD.LAU7 StyleSheet { get; set; }

        public UO7f.QO7Q PageStyleSheet { get; set; }

        public QOW3.iOWY GlobalVariableSet { get; set; }

        public FAsQ.FAso DiagramObjectAnnotationFieldSet { get; set; }

        public FAsQ.FAso PageFragmentAnnotationFieldSet { get; set; }

        /// <summary>Clears the style lookup caches of both sheets; both must be set.</summary>
        public void cODn()
        {
            StyleSheet.KAOP();
            PageStyleSheet.KAOP();
        }

        #endregion

        #region Adaptive views

        /// <summary>Assigning null stores an empty list, so this is never null.</summary>
        public IEnumerable<iOnT.AdaptiveViewSet> AdaptiveViewSets
        {
            get => adaptiveViewSets;
            set => adaptiveViewSets = value == null ? new List<iOnT.AdaptiveViewSet>() : value.ToList();
        }

        /// <summary>
        /// The view set of the current layout; while overridden, the overriding set, even null.
        /// </summary>
        private iOnT.AdaptiveViewSet AdaptiveViewSet
        {
            get => adaptiveViewSetOverridden ? adaptiveViewSetWhenOverridden : adaptiveViewSet;
            set
            {
                if (adaptiveViewSet == value)
                    return;
                adaptiveViewSet = value;
                // A forced view belongs to the previous set.
                fOCB(null);
            }
        }

        /// <summary>The view set of the current layout (the overriding set while overridden), or null.</summary>
        public iOnT.AdaptiveViewSet JOCI() => AdaptiveViewSet;

        public void AODB(iOnT.AdaptiveViewSet set)
        {
            AdaptiveViewSet = set;
        }

        /// <summary>
        /// Uses the given set until the returned scope is disposed, which restores the previous
        /// override, so nested overrides unwind in reverse order.
        /// </summary>
        public IDisposable DODY(iOnT.AdaptiveViewSet overridingViewSet)
        {
            iOnT.AdaptiveViewSet oldViewSet = adaptiveViewSetWhenOverridden;
            bool wasOverridden = adaptiveViewSetOverridden;
            adaptiveViewSetWhenOverridden = overridingViewSet;
            adaptiveViewSetOverridden = true;
            return new YVS5.dVSP(() =>
            {
                adaptiveViewSetWhenOverridden = oldViewSet;
                adaptiveViewSetOverridden = wasOverridden;
            });
        }

        /// <summary>
        /// The default view of the current set, or the baseline view when there is none.
        /// </summary>
        public COnD.eOn7 DefaultAdaptiveView => AdaptiveViewSet != null ? AdaptiveViewSet.DefaultAdaptiveView : cOC4;

        /// <summary>
        /// Sets EditAllAdaptive to value until the returned scope is disposed, which restores the
        /// previous override.
        /// </summary>
        public IDisposable GOD3(bool value)
        {
            bool? oldValue = editAllAdaptiveOverride;
            editAllAdaptiveOverride = value;
            return new YVS5.dVSP(() => editAllAdaptiveOverride = oldValue);
        }

        /// <summary>
        /// Whether edits apply to every adaptive view: an override from GOD3 wins; otherwise
        /// always so with no set or a set without views, since there is only one layout then.
        /// </summary>
        public bool EditAllAdaptive
        {
            get
            {
                if (editAllAdaptiveOverride.HasValue)
                    return editAllAdaptiveOverride.Value;
                if (editAllAdaptive || AdaptiveViewSet == null)
                    return true;
                return !AdaptiveViewSet.AdaptiveViews.Any();
            }
            set => editAllAdaptive = value;
        }

        /// <summary>The views of every set, set by set.</summary>
        public IEnumerable<COnD.eOn7> rODt() => adaptiveViewSets.SelectMany(set => set.AdaptiveViews);

        public iOnT.AdaptiveViewSet FODE(Guid setId) => adaptiveViewSets.FirstOrDefault(set => set.Id == setId);

        /// <summary>
        /// The view of the set by id, else by name; null when the set is not found.
        /// </summary>
        public COnD.eOn7 sODd(Guid setId, Guid viewId, string viewName = null) => FODE(setId)?.FindView(viewId, viewName);

        public COnD.eOn7 XODm(Guid setId, lOnM.AOnA reference) => sODd(setId, reference.ROnF, reference.DOns);

        /// <summary>
        /// The view of the current set that matches a view of an equivalent set, or null when the
        /// sets differ; a current set must exist.
        /// </summary>
        public COnD.eOn7 tODh(COnD.eOn7 view)
        {
            if (!iOnT.AdaptiveViewSet.AreEquivalent(view.ParentAdaptiveViewSet, AdaptiveViewSet))
                return null;
            return AdaptiveViewSet.FindView(view.Id, view.Name);
        }

        /// <summary>
        /// The forced view when one is set, otherwise the current view. A forced default view
        /// reads as null, the value used for the default view elsewhere.
        /// </summary>
        public COnD.eOn7 CurrentAdaptiveView
        {
            get
            {
                if (dOCi() == null)
                    return currentAdaptiveView;
                return dOCi().Default ? null : dOCi();
            }
        }

        /// <summary>
        /// Switches the current view when it differs or when always is set; the transaction runs
        /// either way.
        /// </summary>
        public void RODo(COnD.eOn7 view, rVaK.dVau transaction = null, bool always = false)
        {
            if (currentAdaptiveView != view || always)
                currentAdaptiveView = view;
            transaction?.Invoke();
        }

        public COnD.eOn7 dOCi() => forcedAdaptiveView;

        public void fOCB(COnD.eOn7 view)
        {
            forcedAdaptiveView = view;
        }

        /// <summary>
        /// Moves the set at index by offset places; a move past either end is ignored.
        /// </summary>
        public void PODW(int index, int offset)
        {
            iOnT.AdaptiveViewSet set = adaptiveViewSets[index];
            int target = index + offset;
            if (offset == 0 || target < 0 || target >= adaptiveViewSets.Count)
                return;
            adaptiveViewSets.Remove(set);
            adaptiveViewSets.Insert(target, set);
        }

        public void UODX(int index)
        {
            adaptiveViewSets.RemoveAt(index);
        }

        /// <summary>Adds a new view set to the document's sets.</summary>
        public void EOD0(iOnT.AdaptiveViewSet set)
        {
            adaptiveViewSets.Add(set);
        }

        /// <summary>
        /// Drops a current set that is no longer listed, then looks the current view up again by
        /// id in the current set; when it is missing the view becomes null.
        /// </summary>
        public void nODZ()
        {
            if (AdaptiveViewSet != null && !adaptiveViewSets.Contains(AdaptiveViewSet))
                AdaptiveViewSet = null;

            if (AdaptiveViewSet == null)
            {
                RODo(null, null, true);
                return;
            }

            if (CurrentAdaptiveView != null)
                RODo(AdaptiveViewSet.FindView(CurrentAdaptiveView.Id, null), null, true);
        }

        #endregion
    }
}
