/*
 * Holds a design document's package map and its adaptive view state, together with style sheets,
 * global variables, annotation field sets and debug logs. Packages live in a dictionary keyed by
 * package id, which PackageUpdated, AddPackage and FinishDeserialization fill, and references
 * between them can be walked to find a chain from one package to another. Adaptive view sets sit
 * in an ordered list, and one of them is the current set. A disposable scope can temporarily
 * replace the current set, and a forced view can stand in for the stored current view. Changes to
 * the current set, its views, the current view and the edit-all flag are announced through
 * EventHandlerList events. Upgrade moves legacy single-set view data into a new set.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Widgets.Model.WysiwygText.Annotations;
using AdaptiveView = global::dln.ulx;

namespace Quaratia.Widgets.Model
{
    /// <summary>
    /// Store the diagram document model and its element class
    /// </summary>
    public abstract class AbstractDomain : AbstractDocument
    {
        #region Member Fields

        /// <summary>
        ///   Baseline adaptive view, used when no adaptive view set is active
        /// </summary>
        public static readonly AdaptiveView BaselineAdaptiveView = AdaptiveView.CreateBaseline();

        public DocumentContext Context;

        /// <summary>
        ///     Log for debugging
        /// </summary>
        public static string ConsoleLog = "";

        /// <summary>
        /// Object Packages
        /// </summary>
        private readonly Dictionary<Guid, OMapPackage> DiagramObjectIdToPackageInformation = new Dictionary<Guid, OMapPackage>();

        /// <summary>
        ///  event of <see cref="PackageRemoved" />
        /// </summary>
        private readonly EventHandlerList<PackageEventArgs> _PackageRemoved = new EventHandlerList<PackageEventArgs>();

        /// <summary>
        /// Left at the enum's default value until assigned; the DocumentType getter reports that
        /// default as Standard.
        /// </summary>
        private DesignDocumentType _documentType;

        /// <summary>
        /// Ordered list of adaptive view sets; its first entry is what IsFirstAdaptiveViewSet
        /// compares against, new sets are appended at the end, and the AdaptiveViewSets setter
        /// replaces the whole list.
        /// </summary>
        private List<AdaptiveViewSet> _AdaptiveViewSets = new List<AdaptiveViewSet>();

        /// <summary>
        /// storage of <see cref="AdaptiveViewSet" />
        /// </summary>
        private AdaptiveViewSet _AdaptiveViewSet;

        /// <summary>
        ///  storage of <see cref="AdaptiveViewsChanged" />
        /// </summary>
        public readonly EventHandlerList<ValueChangedEventArgs<int>> AdaptiveViewsChangedHandlers = new EventHandlerList<ValueChangedEventArgs<int>>();

        /// <summary>
        /// When true, the AdaptiveViewSet getter returns AdaptiveViewSetWhenOverriden instead of
        /// _AdaptiveViewSet; OverrideAdaptiveViewSet sets it and its disposable restores it.
        /// </summary>
        private bool _AdaptiveViewOverriden;

        /// <summary>
        /// Null means no override is active; a value here beats _EditAllAdaptive in the
        /// EditAllAdaptive getter and is scoped by OverrideEditAllAdaptive.
        /// </summary>
        private bool? _EditAllAdaptiveOverride = null;
        private readonly EventHandlerList _EditAllAdaptiveChanged = new EventHandlerList();
        /// <summary>
        /// Stored flag; changing it through the setter raises EditAllAdaptiveChanged, while the
        /// override above never does.
        /// </summary>
        private bool _EditAllAdaptive = false;

        /// <summary>
        /// Raised both when the current set is replaced (with old and new view counts) and when the
        /// current set reports its own views changing.
        /// </summary>
        private readonly EventHandlerList<ValueChangedEventArgs<int>> _AdaptiveViewSetChanged = new EventHandlerList<ValueChangedEventArgs<int>>();
        private readonly EventHandlerList<EventArgs> _CurrentAdaptiveViewChanged = new EventHandlerList<EventArgs>();

        /// <summary>
        /// storage of <see cref="CurrentAdaptiveView" />
        /// </summary>
        private AdaptiveView _CurrentAdaptiveView;

        /// <summary>
        ///  storage of <see cref="StyleSheet" />
        /// </summary>
        private StyleSheet _StyleSheet;

        /// <summary>
        ///  storage of <see cref="PageStyleSheet" />
        /// </summary>
        private PageStyle _PageStyleSheet;
        private GlobalVariableSet _GlobalVariableSet;

        private AFieldSet _DiagramObjectAnnotationFieldSet;

        private AFieldSet _PageFragmentAnnotationFieldSet;

        private string _DebugLog = "";

        /// <summary>
        /// Packages read during deserialization; FinishDeserialization copies them into the package
        /// dictionary and then drops this list.
        /// </summary>
        private List<OMapPackage> _SerializedPackages;
        /// <summary>
        /// Adaptive view data in the older single-set layout, which Upgrade moves into a newly
        /// added adaptive view set.
        /// </summary>
        private AdaptiveView _LegacyDefaultAdaptiveView;
        private List<AdaptiveView> _LegacyAdaptiveViews;

        #endregion

        /// <summary>
        /// Passes both ids to the base document and starts with an empty debug log.
        /// </summary>
        protected AbstractDomain(Guid id, Guid parentId) : base(id, parentId)
        {
            DebugLog = "";
        }

        #region Packages

        public event EventHandler<PackageEventArgs> PackageRemoved
        {
            add { _PackageRemoved.Add(value, true); }
            remove { _PackageRemoved.Remove(value); }
        }

        private void OnPackageRemoved(PackageEventArgs args)
        {
            _PackageRemoved.Raise(this, args);
        }

        /// <summary>
        /// Searches a chain of package references leading from <paramref name="startId"/> back to <paramref name="targetId"/>.
        /// </summary>
        public bool TryFindReferencePath(Guid targetId, Guid startId, bool searchReferenced, out List<Guid> path)
        {
            // The path is seeded with the target, so a found path starts and ends with the target
            // id: for target A and start B where B references A, the result is [A, B, A], and when
            // start equals target it is [A, A].
            path = new List<Guid> { targetId };
            var visited = new List<Guid>();
            // visited is shared across the whole recursive walk and never unwound, so each package
            // is expanded at most once and reference cycles cannot loop forever.
            bool found = FindReferencePath(targetId, startId, visited, path);
            // Without searchReferenced, a failed search returns a path holding only the target id,
            // because FindReferencePath removes every id it added.
            if (!searchReferenced || found)
                return found;

            // Fallback search: for each package that startId references, look for a chain leading
            // from it back to startId, recursing with the same fallback; the path ends up null if
            // no attempt succeeds.
            path = null;
            var package = GetPackage(startId);
            if (package != null)
            {
                foreach (var referencedId in package.GetReferencedPackageIds(true, true))
                {
                    found = TryFindReferencePath(startId, referencedId, true, out path);
                    if (found)
                        break;
                }
            }
            return found;
        }

        /// <summary>
        /// Depth-first search that appends currentId on the way down and removes it again when no
        /// reference from it reaches targetId, so on success path holds the full chain and on
        /// failure it is back to its state at entry.
        /// </summary>
        private bool FindReferencePath(Guid targetId, Guid currentId, List<Guid> visited, List<Guid> path)
        {
            if (currentId == targetId)
            {
                path.Add(currentId);
                return true;
            }

            path.Add(currentId);
            visited.Add(currentId);
            var package = GetPackage(currentId);
            if (package != null)
            {
                foreach (var referencedId in package.GetReferencedPackageIds(true, true))
                {
                    if (!visited.Contains(referencedId) && FindReferencePath(targetId, referencedId, visited, path))
                        return true;
                }
            }
            path.RemoveAt(path.Count - 1);
            return false;
        }

        /// <summary>
        /// Builds fresh package information and stores it under packageId, replacing any earlier
        /// entry and the data it held; a page object is built only when type matches one particular
        /// string table entry.
        /// </summary>
        public OMapPackage PackageUpdated(Guid packageId, string type, string pageName)
        {
            OMapPackage packageData;
            if (type == StringTable.Get(2338))
                packageData = new OMapPage(this);
            else
                packageData = new OMapPackage(this);

            packageData.PackageId = packageId;
            packageData.Type = type;
            packageData.PageName = pageName;
            DiagramObjectIdToPackageInformation[packageId] = packageData;
            return packageData;
        }

        /// <summary>
        /// Returns null instead of throwing when no package has this id.
        /// </summary>
        public OMapPackage GetPackage(Guid packageId)
        {
            return EnumerableExtensions.GetValueOrFallback(DiagramObjectIdToPackageInformation, packageId, null);
        }

        public bool HasPackageWithId(Guid packageId)
        {
            return GetPackage(packageId) != null;
        }

        /// <summary>
        /// Returns the dictionary's live value collection, so adding or removing packages while a
        /// caller enumerates it makes the enumeration throw.
        /// </summary>
        public IEnumerable<OMapPackage> GetPackages()
        {
            return DiagramObjectIdToPackageInformation.Values;
        }

        /// <summary>
        /// The id must exist: the dictionary indexer throws KeyNotFoundException otherwise, before
        /// anything is removed or any event is raised. Subscribers receive the package after it has
        /// left the dictionary.
        /// </summary>
        public void RemovePackage(Guid packageId)
        {
            var package = DiagramObjectIdToPackageInformation[packageId];
            DiagramObjectIdToPackageInformation.Remove(packageId);
            OnPackageRemoved(new PackageEventArgs(package));
        }

        /// <summary>
        /// Adds or silently replaces the entry under the package's own id; unlike RemovePackage it
        /// raises no event.
        /// </summary>
        public void AddPackage(OMapPackage package)
        {
            DiagramObjectIdToPackageInformation[package.PackageId] = package;
        }

        #endregion

        #region DocumentType

        /// <summary>
        /// Whether the document is a widget library or not
        /// </summary>
        /// <returns><see langword="true"/> if the document is a widget library otherwise, <see langword="false"/>.</returns>
        public bool IsWidgetLibraryDocument => DocumentType == DesignDocumentType.WidgetLibrary;

        public DesignDocumentType DocumentType
        {
            // A value left at the enum default reads as Standard, so IsWidgetLibraryDocument is
            // false until a non-default type is stored.
            get => _documentType == default ? DesignDocumentType.Standard : _documentType;
            private set => _documentType = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the design document's name.
        /// </summary>
        public override string Name { get; set; }

        /// <summary>
        /// Gets/Sets the design document's saved edition.
        /// </summary>
        public RpEdition SavedEdition { get; set; }

        /// <summary>
        ///     Gets the number of pt/px per orn.
        /// </summary>
        public double PointsPerOrn => 72.0;

        public double OrnScreenY { get; protected set; }

        public BoxModel BoxModel => BoxModel.BorderBox;

        public DesignObject RootObject { get; set; }

        public DiagramUnits MeasurementUnits => DiagramUnits.Pixels;

        /// <summary>
		///  storage of <see cref="StyleSheet" />
		/// </summary>
        public StyleSheet StyleSheet
        {
            get { return _StyleSheet; }
            set { _StyleSheet = value; }
        }

        /// <summary>
		///  storage of <see cref="PageStyleSheet" />
		/// </summary>
        public PageStyle PageStyleSheet
        {
            get { return _PageStyleSheet; }
            set { _PageStyleSheet = value; }
        }

        /// <summary>
        ///   storage of <see cref="GlobalVariableSet" />
        /// </summary>
        public GlobalVariableSet GlobalVariableSet
        {
            get { return _GlobalVariableSet; }
            set { _GlobalVariableSet = value; }
        }

        public AFieldSet DiagramObjectAnnotationFieldSet
        {
            get => _DiagramObjectAnnotationFieldSet;
            set => _DiagramObjectAnnotationFieldSet = value;
        }

        public AFieldSet PageFragmentAnnotationFieldSet
        {
            get => _PageFragmentAnnotationFieldSet;
            set => _PageFragmentAnnotationFieldSet = value;
        }

        /// <summary>
        /// This should be true for one document at a time
        /// </summary>
        public bool Focused { get; set; }

        /// <summary>
        /// A domain is its own domain, so code holding it as an AbstractDocument reaches the same
        /// object through this property.
        /// </summary>
        public override AbstractDomain Domain => this;

        public string DebugLog
        {
            get { return _DebugLog; }
            set { _DebugLog = value; }
        }

        /// <summary>
        /// Both StyleSheet and PageStyleSheet must be assigned before calling, since each has its
        /// cache cleared unconditionally.
        /// </summary>
        public void RefreshStyleSheets()
        {
            StyleSheet.ClearCache();
            PageStyleSheet.ClearCache();
        }

        #endregion

        #region Adaptive Views

        /// <summary>
        ///   Gets a collection of AdaptiveViewSet
        /// </summary>
        public IEnumerable<AdaptiveViewSet> AdaptiveViewSets
        {
            get { return _AdaptiveViewSets; }
            // Stored through ToListOrEmpty; replacing the list does not touch the current set,
            // which ValidateAdaptiveViewSet rechecks against it.
            set { _AdaptiveViewSets = EnumerableExtensions.ToListOrEmpty(value); }
        }

        /// <summary>
        ///     Gets the adaptive view set which determines settings for the current layout/view of this diagram
        /// </summary>
        public AdaptiveViewSet AdaptiveViewSet
        {
            // While an override scope is active this returns the overriding set, even if it is
            // null, and the setter below still changes only the underlying set.
            get { return _AdaptiveViewOverriden ? AdaptiveViewSetWhenOverriden : _AdaptiveViewSet; }
            set
            {
                if (_AdaptiveViewSet != value)
                {
                    // The handler moves from the old set to the new one, so only the current set's
                    // view changes are forwarded.
                    if (_AdaptiveViewSet != null)
                        _AdaptiveViewSet.ViewsChanged -= OnAdaptiveViewSetViewsChanged;

                    var oldSet = _AdaptiveViewSet;
                    // A missing set is reported as a count of -1: switching from no set to one
                    // whose Count() is three raises (-1, 3).
                    int oldCount = -1;
                    if (oldSet != null)
                        oldCount = oldSet.Count();

                    _AdaptiveViewSet = value;
                    int newCount = -1;
                    if (_AdaptiveViewSet != null)
                    {
                        _AdaptiveViewSet.ViewsChanged += OnAdaptiveViewSetViewsChanged;
                        newCount = _AdaptiveViewSet.Count();
                    }

                    _AdaptiveViewSetChanged.Raise(this, new ValueChangedEventArgs<int>(oldCount, newCount));
                    // Replacing the set also clears any forced view, after subscribers have been
                    // notified; an OverrideAdaptiveView scope disposed later still restores its
                    // saved view.
                    ForcedAdaptiveView = null;
                }
            }
        }

        public event EventHandler<ValueChangedEventArgs<int>> AdaptiveViewsChanged
        {
            add { AdaptiveViewsChangedHandlers.Add(value, true); }
            remove { AdaptiveViewsChangedHandlers.Remove(value); }
        }

        /// <summary>
        /// Forwards the set's arguments unchanged to both AdaptiveViewsChanged and
        /// AdaptiveViewSetChanged subscribers.
        /// </summary>
        private void OnAdaptiveViewSetViewsChanged(object sender, ValueChangedEventArgs<int> indexAndCount)
        {
            AdaptiveViewsChangedHandlers.Raise(this, indexAndCount);
            _AdaptiveViewSetChanged.Raise(this, indexAndCount);
        }

        public void UpdateAdaptiveViewSet(AdaptiveViewSet set)
        {
            AdaptiveViewSet = set;
        }

        /// <summary>
        ///  Adaptive view set used while the adaptive view set is overriden.
        /// </summary>
        public AdaptiveViewSet AdaptiveViewSetWhenOverriden { get; set; }

        /// <summary>
        /// Each call saves the previous override set and flag, and its disposable restores them, so
        /// nested scopes unwind correctly when disposed in reverse order. No change event is raised
        /// on entering or leaving the scope.
        /// </summary>
        public IDisposable OverrideAdaptiveViewSet(AdaptiveViewSet overridingViewSet)
        {
            var oldViewSet = AdaptiveViewSetWhenOverriden;
            bool wasOverriden = _AdaptiveViewOverriden;
            AdaptiveViewSetWhenOverriden = overridingViewSet;
            _AdaptiveViewOverriden = true;
            return new Disposable(() =>
            {
                AdaptiveViewSetWhenOverriden = oldViewSet;
                _AdaptiveViewOverriden = wasOverriden;
            }, null);
        }

        /// <summary>
        ///   Default adaptive view of the current adaptive view set, or the baseline view when there is none
        /// </summary>
        public AdaptiveView DefaultAdaptiveView
        {
            get
            {
                // Reads the effective set, so inside an override scope this is the overriding
                // set's default view.
                if (AdaptiveViewSet != null)
                    return AdaptiveViewSet.DefaultAdaptiveView;
                return BaselineAdaptiveView;
            }
        }

        /// <summary>
        /// Same save-and-restore scoping as OverrideAdaptiveViewSet; EditAllAdaptiveChanged is not
        /// raised for the override or its restore.
        /// </summary>
        public IDisposable OverrideEditAllAdaptive(bool value)
        {
            var oldValue = _EditAllAdaptiveOverride;
            _EditAllAdaptiveOverride = value;
            return new Disposable(() => _EditAllAdaptiveOverride = oldValue, null);
        }

        public event EventHandler EditAllAdaptiveChanged
        {
            add { _EditAllAdaptiveChanged.Add(value, true); }
            remove { _EditAllAdaptiveChanged.Remove(value); }
        }

        private void OnEditAllAdaptiveChanged(EventArgs args)
        {
            _EditAllAdaptiveChanged.Raise(this, args);
        }

        /// <summary>
        /// Indicates whether edits apply to all adaptive views of the design page
        /// </summary>
        public bool EditAllAdaptive
        {
            get
            {
                // Precedence: an active override, then the stored flag, then true when there is no
                // current set or the current set has no views. For example, a set with zero views
                // and a false flag still reads true.
                if (_EditAllAdaptiveOverride.HasValue)
                    return _EditAllAdaptiveOverride.GetValueOrDefault();
                if (_EditAllAdaptive)
                    return true;
                if (AdaptiveViewSet == null)
                    return true;
                return !EnumerableExtensions.HasAny(AdaptiveViewsOfCurrentSet);
            }
            set
            {
                // Notifies only on a real change of the stored flag; an active override can make
                // the getter's result differ from the value just set.
                if (value != _EditAllAdaptive)
                {
                    _EditAllAdaptive = value;
                    OnEditAllAdaptiveChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler<ValueChangedEventArgs<int>> AdaptiveViewSetChanged
        {
            add { _AdaptiveViewSetChanged.Add(value, true); }
            remove { _AdaptiveViewSetChanged.Remove(value); }
        }

        public AdaptiveViewSet GetAdaptiveViewSet(Guid setId)
        {
            // Linear search in list order; returns null for an unknown id.
            return EnumerableExtensions.FirstOrNull(_AdaptiveViewSets, set => set.Id == setId);
        }

        private AdaptiveViewSet FirstAdaptiveViewSet => EnumerableExtensions.FirstOrNull(_AdaptiveViewSets);

        public bool IsFirstAdaptiveViewSet(Guid id, string type)
        {
            // Only the two string-table types are eligible; any other type answers false before
            // the list is consulted, and an empty list also answers false.
            if (type != StringTable.Get(12554) && type != StringTable.Get(2338))
                return false;

            var first = FirstAdaptiveViewSet;
            if (first == null)
                return false;
            return first.Id == id;
        }

        /// <summary>
        /// Lazy iterator: the current set is read when enumeration starts, not when the property is
        /// fetched, and a missing set yields nothing.
        /// </summary>
        private IEnumerable<AdaptiveView> AdaptiveViewsOfCurrentSet
        {
            get
            {
                if (AdaptiveViewSet != null)
                {
                    foreach (var view in AdaptiveViewSet.AdaptiveViews)
                        yield return view;
                }
            }
        }

        /// <summary>
        /// Yields every view of every listed set in list order; a set supplied only through
        /// OverrideAdaptiveViewSet is not included unless it is also listed. The list must not
        /// change during enumeration.
        /// </summary>
        public IEnumerable<AdaptiveView> AllAdaptiveViews()
        {
            foreach (var set in _AdaptiveViewSets)
            {
                foreach (var view in set.AdaptiveViews)
                    yield return view;
            }
        }

        public IEnumerable<AdaptiveView> InheritedAdaptiveViews
        {
            get
            {
                if (AdaptiveViewSet != null)
                {
                    // Asks the effective current set for the views inherited by
                    // CurrentAdaptiveView, which may be a forced view or null.
                    foreach (var view in AdaptiveViewSet.GetInheritedViews(CurrentAdaptiveView))
                        yield return view;
                }
            }
        }

        /// <summary>
        /// Null when no listed set has setId; otherwise the lookup by view id and optional name is
        /// left to that set.
        /// </summary>
        public AdaptiveView FindAdaptiveView(Guid setId, Guid viewId, string viewName = null)
        {
            var set = GetAdaptiveViewSet(setId);
            if (set != null)
                return set.FindAdaptiveView(viewId, viewName);
            return null;
        }

        public AdaptiveView FindAdaptiveView(Guid setId, AdaptiveViewReference reference)
        {
            return FindAdaptiveView(setId, reference.ViewId, reference.ViewName);
        }

        /// <summary>
        /// Returns null unless the view's parent set is equivalent to the current set; only then is
        /// the view looked up in the current set by its id and name.
        /// </summary>
        public AdaptiveView MapToCurrentAdaptiveViewSet(AdaptiveView view)
        {
            if (!AdaptiveViewSet.AreEquivalent(view.ParentAdaptiveViewSet, AdaptiveViewSet))
                return null;
            return AdaptiveViewSet.FindAdaptiveView(view.Id, view.Name);
        }

        public event EventHandler<EventArgs> CurrentAdaptiveViewChanged
        {
            add { _CurrentAdaptiveViewChanged.Add(value, true); }
            remove { _CurrentAdaptiveViewChanged.Remove(value); }
        }

        /// <summary>
        ///   The forced adaptive view when one is set, otherwise the current adaptive view
        /// </summary>
        public AdaptiveView CurrentAdaptiveView
        {
            get
            {
                // A forced view wins over the stored one, and a forced view flagged Default reads
                // as null, so callers see null both when no view is stored and when a default view
                // is forced.
                if (ForcedAdaptiveView == null)
                    return _CurrentAdaptiveView;
                return ForcedAdaptiveView.Default ? null : ForcedAdaptiveView;
            }
        }

        /// <summary>
        /// Only the stored view changes, so while a forced view is set CurrentAdaptiveView keeps
        /// returning it. A transaction callback runs in place of raising
        /// CurrentAdaptiveViewChanged, and it also runs when the view is unchanged;
        /// alwaysRaiseEvent makes an unchanged view count as a change.
        /// </summary>
        public void SetAdaptiveView(AdaptiveView adaptiveView, SimpleAction transaction = null, bool alwaysRaiseEvent = false)
        {
            if (_CurrentAdaptiveView != adaptiveView || alwaysRaiseEvent)
            {
                _CurrentAdaptiveView = adaptiveView;
                if (transaction != null)
                {
                    transaction.Invoke();
                }
                else
                {
                    _CurrentAdaptiveViewChanged.Raise(this, EventArgs.Empty);
                }
            }
            else if (transaction != null)
            {
                transaction.Invoke();
            }
        }

        public void SetAdaptiveViewById(Guid id, SimpleAction transaction = null)
        {
            SetAdaptiveView(GetAdaptiveViewById(id), transaction, false);
        }

        /// <summary>
        /// Get the adaptive view of the current adaptive view set by id.
        /// It will return the default adaptive view if no such view exists
        /// </summary>
        /// <param name="id">guid</param>
        /// <returns>AdaptiveView</returns>
        private AdaptiveView GetAdaptiveViewById(Guid id)
        {
            // An unknown id, or no current set, falls back to the current set's default view or to
            // the baseline view.
            return AdaptiveViewExtensions.FindById(AdaptiveViewsOfCurrentSet, id, true) ?? DefaultAdaptiveView;
        }

        public AdaptiveView ForcedAdaptiveView { get; set; }

        /// <summary>
        /// Calling without a view forces DefaultAdaptiveView as it is at call time; disposing
        /// restores the forced view that was there before, even if the set was replaced in between.
        /// </summary>
        public IDisposable OverrideAdaptiveView(AdaptiveView forcedView = null)
        {
            var oldAdaptiveView = ForcedAdaptiveView;
            ForcedAdaptiveView = forcedView ?? DefaultAdaptiveView;
            return new Disposable(() => ForcedAdaptiveView = oldAdaptiveView, null);
        }

        /// <summary>
        /// A set created here is given this domain; in either case it is appended last, does not
        /// become the current set, and no event is raised.
        /// </summary>
        public AdaptiveViewSet AddAdaptiveViewSet(AdaptiveViewSet set = null)
        {
            if (set == null)
                set = new AdaptiveViewSet(this);
            _AdaptiveViewSets.Add(set);
            return set;
        }

        /// <summary>
        /// Moves the set at index by offset, doing nothing when the target position falls outside
        /// the list or offset is zero: in a list of four, (2, -1) moves the third set to position
        /// 1, while (3, 1) leaves the list unchanged. index itself must be valid or the indexer
        /// throws.
        /// </summary>
        public void MoveAdaptiveViewSet(int index, int offset)
        {
            var set = _AdaptiveViewSets[index];
            if (offset < 0)
            {
                if (index + offset >= 0)
                {
                    _AdaptiveViewSets.Remove(set);
                    _AdaptiveViewSets.Insert(index + offset, set);
                }
            }
            else if (offset > 0)
            {
                if (index + offset < _AdaptiveViewSets.Count)
                {
                    _AdaptiveViewSets.Remove(set);
                    _AdaptiveViewSets.Insert(index + offset, set);
                }
            }
        }

        /// <summary>
        /// Does not touch the current set; call ValidateAdaptiveViewSet afterwards if the removed
        /// set may be the current one.
        /// </summary>
        public void RemoveAdaptiveViewSetAt(int index)
        {
            _AdaptiveViewSets.RemoveAt(index);
        }

        public void ValidateAdaptiveViewSet()
        {
            // First drops a current set that is no longer listed, which through the setter raises
            // AdaptiveViewSetChanged and clears the forced view.
            if (AdaptiveViewSet != null && !EnumerableExtensions.ContainsItem(AdaptiveViewSets, AdaptiveViewSet))
                AdaptiveViewSet = null;

            if (AdaptiveViewSet == null)
            {
                // With no set, the current view is reset to null and CurrentAdaptiveViewChanged is
                // raised even if it was already null.
                SetAdaptiveView(null, null, true);
                return;
            }

            // Otherwise the current view is looked up again by id in the current set, becoming
            // null if that set no longer has it, and the change event is always raised.
            if (CurrentAdaptiveView != null)
            {
                var id = CurrentAdaptiveView.Id;
                SetAdaptiveView(AdaptiveViewSet.FindAdaptiveView(id, null), null, true);
            }
        }

        #endregion

        public override void Upgrade()
        {
            // Legacy data becomes a new set appended to the list, each of its views is
            // initialized, and the base upgrade runs afterwards.
            if (_LegacyDefaultAdaptiveView != null)
            {
                var set = AddAdaptiveViewSet(null);
                set.DefaultAdaptiveView = _LegacyDefaultAdaptiveView;
                set.AdaptiveViews = _LegacyAdaptiveViews;
                foreach (var view in set.AdaptiveViews)
                    view.Initialize();
            }
            base.Upgrade();
        }

        protected override void FinishDeserialization()
        {
            // Entries with the same package id overwrite earlier ones; the serialized list must be
            // populated before this runs, and it is released once copied.
            foreach (var package in _SerializedPackages)
                DiagramObjectIdToPackageInformation[package.PackageId] = package;
            _SerializedPackages = null;
            base.FinishDeserialization();
        }

        /// <summary>
        /// Appends formatted text to the debug console log.
        /// </summary>
        public static void Console_log(object error, params object[] args)
        {
            // Appends to a static log shared by every domain. error must be a string or null for
            // the cast, and its placeholders must fit args, or string.Format throws.
            ConsoleLog += string.Format((string)error + StringTable.Get(2700), args);
        }
    }
}
