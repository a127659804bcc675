/*
 * Backs a document object that owns a Diagram, a layered style set, per-adaptive-view styles, an
 * interaction map and an annotation; subclasses are told apart with type tests for Page, Master
 * and PanelState. The style set for a view is built by GetOverridesForAdaptiveView: view styles
 * from the current view down its base chain, then MyStyle, then the page sheet default. Update and
 * RefreshAdaptiveView rebuild it when the view changes, and ApplyOverride and TrapOverrides layer
 * temporary override styles on top. IsLoading stays true from construction until near the end of
 * OnLoadComplete, which runs version migrations, remaps adaptive styles and attaches diagram
 * handlers. Dispose tears things down in numbered stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Utils;

namespace Quaratia.DocumentModel.Objects
{
public abstract class DocumentObjectBase : ProjectObject, IUpdatable, IHasAnnotation, IIxHost, IIxTarget, IDocumentObject
{
    /// <summary>
    /// Returned unchanged by KnownEventTypes, so every instance exposes the same array.
    /// </summary>
    private static readonly IxEventType[] KNOWN_EVENT_TYPES;

    /// <summary>
    /// Created on the first subscription only; null means nobody has subscribed, and raising then
    /// does nothing.
    /// </summary>
    private EventHandlerCollection _invalidated;

    /// <summary>
    /// Zero until Dispose runs, then stepped through 1000, 2000, 3000 and 4000; IsDisposing tests
    /// for any stage above zero and IsDisposed for 4000 or more.
    /// </summary>
    private int _disposeStage;

    /// <summary>
    /// Set by the constructor and cleared near the end of OnLoadComplete; while it is true, diagram
    /// object additions and removals do not invalidate the dependency tracker.
    /// </summary>
    private bool _isLoading;

    /// <summary>
    /// Replaced with time- and tick-based text in Dispose and ResetUniqueId.
    /// </summary>
    public string UniqueId = StringResources.Get(302488);

    private Diagram _diagram;

    /// <summary>
    /// Holds the active StyleSet; its Overridden state changes how the CurrentStyleSet setter,
    /// Update and SetSize behave. Set to null in Dispose stage 3000.
    /// </summary>
    protected LazySlim<StyleSet> _myStyle = new LazySlim<StyleSet>(null, true);

    private EventHandlerCollection<ValueEventArgs<PName>> _styleOverrideChanged;

    /// <summary>
    /// The object's own style layer, which sits just before the sheet default in DefaultStyleSet.
    /// </summary>
    private Style _ownStyle;

    /// <summary>
    /// One style per adaptive view id. AdaptiveStyle creates entries on demand, MoveAdaptiveStyle
    /// rekeys them, and OnLoadComplete drops null entries.
    /// </summary>
    internal readonly Dictionary<Guid, Style> AdaptiveStyleMap = new Dictionary<Guid, Style>();

    /// <summary>
    /// The view id the style set was last built for; Update compares the requested view against it
    /// to decide whether a rebuild is needed.
    /// </summary>
    private Guid _currentViewId = AdaptiveView.DefaultViewId;

    private StyleCache _styleCache;

    private AdaptiveViewSet _adaptiveViewSet;

    /// <summary>
    /// Read through the root container: when the root is a Page, AdaptiveViewSet looks up the set
    /// by the root's value of this field.
    /// </summary>
    internal Guid StoredAdaptiveViewSetId = Guid.Empty;

    /// <summary>
    /// Created eagerly, unlike the other handler collections, so the event accessors and raisers
    /// need no null check.
    /// </summary>
    private readonly EventHandlerCollection<ValueChangedEventArgs<int>> _adaptiveViewSetChanged = new EventHandlerCollection<ValueChangedEventArgs<int>>();

    private EventHandlerCollection _resized;

    /// <summary>
    /// Views captured before a page switches view sets; RemapAdaptiveStyles matches each one
    /// against the new set to move styles to their new view ids.
    /// </summary>
    private List<AdaptiveViewSnapshot> _adaptiveViewSnapshots = new List<AdaptiveViewSnapshot>();

    public bool? MergedWithMasterDefault;

    /// <summary>
    /// Gates both RecordIdReallocation and the ApplyIdReallocations step of OnLoadComplete; when
    /// false, neither does anything.
    /// </summary>
    private bool _recordIdReallocations;

    /// <summary>
    /// Maps an object's persistent id to the persistent id of its outermost non-contained top
    /// parent; created on the first recorded entry.
    /// </summary>
    private Dictionary<Guid, Guid> IdReallocations;

    /// <summary>
    /// Id lookups forwarded here by contained document objects during their own load; this object's
    /// ApplyIdReallocations rewrites them and then clears the list.
    /// </summary>
    private List<IdLookup> _pendingIdLookups;

    /// <summary>
    /// Run once at the start of OnLoadComplete and then cleared, so it never runs twice.
    /// </summary>
    public LoadTask PendingLoadTask;

    private readonly OrderedSet<Fill> _recentFills = new OrderedSet<Fill>();

    private Annotation _annotation;

    private EventHandlerCollection _ixEventsChanged;

    private IxEventsMap _ixMap;

    /// <summary>
    /// Event types taken from IxMap; Unsubscribe removes a type here and from the map together.
    /// </summary>
    private readonly OrderedSet<IxEventType> _subscribedEventTypes = new OrderedSet<IxEventType>();

    private ObjectMetadata _metadata;

    public event EventHandler Invalidated
    {
        // Creates the collection on first use, so an object that nobody subscribes to never
        // allocates it.
        add
        {
            if (_invalidated == null)
            {
                _invalidated = new EventHandlerCollection();
            }

            _invalidated.Add(value, true);
        }
        remove
        {
            // Reads the field once, so the null check and the Remove call use the same reference.
            EventHandlerCollection handlers = _invalidated;
            if (handlers != null)
            {
                handlers.Remove(value);
            }
        }
    }

    private void OnInvalidated(EventArgs e)
    {
        EventHandlerCollection handlers = _invalidated;
        if (handlers != null)
        {
            handlers.Raise(this, e);
        }
    }

    /// <summary>
    /// True as soon as Dispose has begun, or when the base object is already disposed.
    /// </summary>
    private bool IsDisposing
    {
        get
        {
            if (IsBaseDisposed())
            {
                return true;
            }

            return _disposeStage > 0;
        }
    }

    /// <summary>
    /// True only after Dispose has passed its last stage (4000) or when the base reports disposal;
    /// CurrentStyleSet throws once this holds.
    /// </summary>
    private bool IsDisposed
    {
        get
        {
            if (IsBaseDisposed())
            {
                return true;
            }

            return _disposeStage >= 4000;
        }
    }

    public bool IsLoading
    {
        get
        {
            return _isLoading;
        }
        set
        {
            _isLoading = value;
        }
    }

    /// <summary>
    /// Virtual, so a subclass can supply a different Diagram built for this object.
    /// </summary>
    protected virtual Diagram CreateDiagram()
    {
        return new Diagram((ProjectObject)this);
    }

    /// <summary>
    /// Loading starts as true so that diagram changes made while the object is being read do not
    /// reach the dependency tracker before OnLoadComplete.
    /// </summary>
    protected DocumentObjectBase(Guid id, Guid packageId)
        : base(id, packageId)
    {
        IsLoading = true;
    }

    /// <summary>
    /// Works in fixed stages: diagram (1000), annotation (2000), style fields (3000), then base
    /// disposal at 4000. Handlers are detached before the diagram is disposed, so its item events
    /// no longer call back into this object.
    /// </summary>
    public override void Dispose()
    {
        _disposeStage = 1000;
        if (Diagram != null)
        {
            DetachDiagramObjectHandlers();
            Diagram.Dispose();
            UniqueId = DateTime.Now.ToString() + StringResources.Get(222150) + Environment.TickCount.ToString();
            // With Diagram null, DisposeContents and CollectRecentFills return early on any later
            // call.
            Diagram = null;
        }

        _disposeStage = 2000;
        if (Annotation != null)
        {
            Annotation.Dispose();
        }

        _disposeStage = 3000;
        _myStyle = null;
        _ownStyle = null;
        _disposeStage = 4000;
        base.Dispose();
    }

    /// <summary>
    /// Disposes what the diagram's objects own: each repeater, each panel state of every dynamic
    /// panel, and the master behind each reference object. The diagram itself stays. Returns at
    /// once when there is no diagram.
    /// </summary>
    public void DisposeContents()
    {
        if (Diagram == null)
        {
            return;
        }

        IEnumerable<DiagramObject> all = DiagramObjectQuery.Flatten(Diagram.DiagramObjects, true, true, true, true, false, false, null);
        // The list is built in full before the loop, so disposing items cannot disturb a lazily
        // evaluated sequence while it is being enumerated.
        List<DiagramObject> owners = CollectionUtils.ToList(CollectionUtils.Where(all, obj => obj is ReferenceDiagramObject || obj is DynamicPanel || obj is Repeater));
        foreach (DiagramObject obj in owners)
        {
            Repeater repeater = obj as Repeater;
            DynamicPanel dynamicPanel = obj as DynamicPanel;
            // Each object goes through one branch only; the repeater test comes first, then
            // dynamic panel, then reference object.
            if (repeater != null)
            {
                repeater.Dispose();
            }
            else if (dynamicPanel != null)
            {
                foreach (PanelState panelState in dynamicPanel.PanelStates)
                {
                    panelState.Dispose();
                }
            }
            else
            {
                ReferenceDiagramObject referenceDiagramObject = obj as ReferenceDiagramObject;
                if (referenceDiagramObject != null)
                {
                    referenceDiagramObject.DisposeMaster();
                }
            }
        }
    }

    /// <summary>
    /// Invalidates the document's dependency tracker for this container's key; OnLoadComplete calls
    /// it for projects saved before ProjectVersions.ReferenceRefresh.
    /// </summary>
    private void RefreshDocumentReferences()
    {
        if (GetDocument() == null)
        {
            return;
        }

        DependencyTracker tracker = GetDocument().FindDependencyTracker(GetContainerKey());
        if (tracker != null)
        {
            tracker.Invalidate(Diagram, false);
        }
    }

    /// <summary>
    /// Renders the diagram at a size reduced by SizeUtil.FitWithin from its bounds and returns it
    /// as a JPEG stream. The rendering context is disposed before return; the stream belongs to the
    /// caller. Diagram must not be null.
    /// </summary>
    public Stream ExportThumbnail()
    {
        Stream result;
        DoubleRect bounds = Diagram.GetBounds(false);
        using (RenderingContext renderingContext = GetDocumentRendering(SizeUtil.FitWithin(bounds.Size, 256d, 16d), true))
        {
            result = renderingContext.Export(AxImageFormat.Jpg, false);
        }
        return result;
    }

    /// <summary>
    /// When the diagram has objects, renders it under a repeater caching guard, and wholeDiagram is
    /// ignored. Otherwise it creates a blank context and paints it white one unit larger than
    /// maxSize in each direction; for example, 200×100 gives a 201×101 background. The caller owns
    /// the returned context.
    /// </summary>
    public RenderingContext GetDocumentRendering(DoubleSize maxSize, bool wholeDiagram = true)
    {
        if (Diagram != null && !DiagramObjects.IsEmpty())
        {
            using (RepeaterFunctions.GuardShouldCache(Diagram))
            {
                return Diagram.Render(maxSize, true);
            }
        }

        TextMeasurer textMeasurer;
        RenderingContext result = RenderingService.Get().CreateContext(maxSize, LineHeightOptions.Browser, out textMeasurer, false, wholeDiagram);
        DoubleSize backgroundSize = maxSize + 1d;
        textMeasurer.FillBackground(AxColor.White().ToBrush(), backgroundSize.Round());
        // Only the measurer is disposed here; the context is returned to the caller still open.
        textMeasurer.Dispose();
        return result;
    }

    /// <summary>
    /// Called only from OnLoadComplete, after migrations, so changes made during load never reach
    /// these handlers.
    /// </summary>
    private void AttachDiagramObjectHandlers()
    {
        Diagram.DiagramObjects.AddItemAddedHandler(new EventHandler<ItemIndexEventArgs<DiagramObject>>(OnDiagramObjectAdded));
        Diagram.DiagramObjects.AddItemRemovedHandler(new EventHandler<ItemIndexEventArgs<DiagramObject>>(OnDiagramObjectRemoved));
    }

    /// <summary>
    /// New delegate instances still remove the ones added earlier, because delegates compare equal
    /// when target and method match.
    /// </summary>
    private void DetachDiagramObjectHandlers()
    {
        Diagram.DiagramObjects.RemoveItemAddedHandler(new EventHandler<ItemIndexEventArgs<DiagramObject>>(OnDiagramObjectAdded));
        Diagram.DiagramObjects.RemoveItemRemovedHandler(new EventHandler<ItemIndexEventArgs<DiagramObject>>(OnDiagramObjectRemoved));
    }

    /// <summary>
    /// Ignored while loading; the load path handles reference refresh separately.
    /// </summary>
    private void OnDiagramObjectAdded(object sender, ItemIndexEventArgs<DiagramObject> e)
    {
        if (!IsLoading)
        {
            OnDiagramObjectsChanged(e.Value);
        }
    }

    private void OnDiagramObjectRemoved(object sender, ItemIndexEventArgs<DiagramObject> e)
    {
        if (!IsLoading)
        {
            OnDiagramObjectsChanged(e.Value);
        }
    }

    /// <summary>
    /// Only reference objects affect the dependency tracker, so other additions and removals are
    /// not passed on.
    /// </summary>
    private void OnDiagramObjectsChanged(DiagramObject obj)
    {
        if (obj is IReferenceObject)
        {
            GetDependencyTracker().Invalidate(Diagram, false);
        }
    }

    public Diagram Diagram
    {
        get
        {
            return _diagram;
        }
        private set
        {
            _diagram = value;
        }
    }

    IDiagram IDocumentObject.Diagram
    {
        get
        {
            return Diagram;
        }
    }

    public DiagramObjectList DiagramObjects
    {
        get
        {
            return Diagram.DiagramObjects;
        }
    }

    /// <summary>
    /// Builds the id from the time, the tick count and the current stack trace. It also sets
    /// Diagram to null, after which DisposeContents and CollectRecentFills return early.
    /// </summary>
    public void ResetUniqueId()
    {
        UniqueId = string.Concat(new string[]
        {
            DateTime.Now.ToString(),
            StringResources.Get(222150),
            Environment.TickCount.ToString(),
            Environment.NewLine,
            Environment.StackTrace
        });
        Diagram = null;
    }

    /// <summary>
    /// Built fresh on every access from MyStyle and then DefaultStyle; it is the tail of every set
    /// that GetOverridesForAdaptiveView returns.
    /// </summary>
    private StyleSet DefaultStyleSet
    {
        get
        {
            return new StyleSet(new Style[] { MyStyle, DefaultStyle });
        }
    }

    public StyleSet CurrentStyleSet
    {
        get
        {
            if (IsDisposed)
            {
                throw new Exception(StringResources.Get(302566));
            }

            // The StyleSet installed by the setter, or the null the lazy holder starts with until
            // something assigns it.
            return _myStyle.Value;
        }
        // When overridden, only a head created from the new value is stored, as a single-layer
        // set, and the override-changed handler is not moved. Otherwise the handler is removed
        // from the old set and added to the new one, so only the active set reports override
        // changes here.
        set
        {
            if (_myStyle.Overridden)
            {
                LazySlim<StyleSet> myStyle = _myStyle;
                StyleSet headOnly = new StyleSet(new Style[] { value.CreateHead(StringResources.Get(302642)) });
                headOnly.Initialize(false);
                myStyle.Value = headOnly;
                return;
            }

            if (_myStyle.Value != null)
            {
                _myStyle.Value.RemoveOverrideChangedHandler(new EventHandler<ValueEventArgs<PName>>(OnStyleOverrideChanged));
            }

            _myStyle.Value = value;
            // Overridden is checked again after the assignment, and no handler is attached to a
            // null set.
            if (_myStyle.Value != null && !_myStyle.Overridden)
            {
                _myStyle.Value.AddOverrideChangedHandler(new EventHandler<ValueEventArgs<PName>>(OnStyleOverrideChanged));
            }
        }
    }

    /// <summary>
    /// Forwards events from the active style set to the public overload, which invalidates and
    /// re-raises them.
    /// </summary>
    private void OnStyleOverrideChanged(object sender, ValueEventArgs<PName> e)
    {
        OnStyleOverrideChanged(e);
    }

    /// <summary>
    /// Created on the first subscription only; removing a handler when none exist does nothing.
    /// </summary>
    public event EventHandler<ValueEventArgs<PName>> StyleOverrideChanged
    {
        add
        {
            if (_styleOverrideChanged == null)
            {
                _styleOverrideChanged = new EventHandlerCollection<ValueEventArgs<PName>>();
            }

            _styleOverrideChanged.Add(value, true);
        }
        remove
        {
            EventHandlerCollection<ValueEventArgs<PName>> handlers = _styleOverrideChanged;
            if (handlers == null)
            {
                return;
            }

            handlers.Remove(value);
        }
    }

    /// <summary>
    /// Invalidates the current style set before raising, so handlers that read styles see fresh
    /// values. A null argument becomes an empty ValueEventArgs, so handlers never receive null.
    /// </summary>
    public void OnStyleOverrideChanged(ValueEventArgs<PName> whichProp = null)
    {
        CurrentStyleSet.Invalidate();
        EventHandlerCollection<ValueEventArgs<PName>> handlers = _styleOverrideChanged;
        if (handlers == null)
        {
            return;
        }

        DocumentObjectBase target = this;
        ValueEventArgs<PName> args = whichProp;
        if (whichProp == null)
        {
            args = new ValueEventArgs<PName>();
        }

        handlers.Raise(target, args);
    }

    /// <summary>
    /// Every branch resolves the style set for CurrentAdaptiveView through
    /// GetOverridesForAdaptiveView; the owner check only decides whether the view is read directly.
    /// </summary>
    private void UpdateStyleSet()
    {
        if (DocumentObjectFunctions.GetOwner(this) == null)
        {
            CurrentStyleSet = CurrentViewStyleSet;
            return;
        }

        AdaptiveView view = CurrentAdaptiveView;
        StyleSet styleSet;
        if (view != null)
        {
            styleSet = GetOverridesForAdaptiveView(view);
        }
        else
        {
            styleSet = CurrentViewStyleSet;
        }

        CurrentStyleSet = styleSet;
    }

    internal Style MyStyle
    {
        get
        {
            return _ownStyle;
        }
        // Setting the own style rebuilds the current style set straight away, so the new layer
        // takes effect without a separate Update.
        set
        {
            _ownStyle = value;
            UpdateStyleSet();
        }
    }

    /// <summary>
    /// Needs GetDocument to be non-null; DefaultStyle, MergeStyleProperties and the image alignment
    /// migration all reach the sheet through here.
    /// </summary>
    private StyleSheet StyleSheet
    {
        get
        {
            return GetDocument().PageStyleSheet;
        }
    }

    protected virtual Style DefaultStyle
    {
        get
        {
            return StyleSheet.DefaultStyle;
        }
    }

    /// <summary>
    /// Records the effective base style id, resets the base style of MyStyle and of every adaptive
    /// style already in the map, and then compares. When the id has changed, for example from A to
    /// B, it raises StyleOverrideChanged and returns true; otherwise it returns false.
    /// </summary>
    public bool RefreshBaseStyles()
    {
        Guid baseStyleId = CurrentStyleSet.BaseStyleProperty().Value;
        MyStyle.ResetBaseStyle(null);
        if (HasAdaptiveViewSet)
        {
            // Filtering on AdaptiveStyleDefined first means the indexer in GetAdaptiveStyle never
            // misses, and no empty styles are created as AdaptiveStyle would create them.
            IEnumerable<Style> adaptiveStyles = CollectionUtils.Select(CollectionUtils.Where(DocumentObjectFunctions.AdaptiveViewIds(this), AdaptiveStyleDefined), GetAdaptiveStyle);
            foreach (Style style in adaptiveStyles)
            {
                style.ResetBaseStyle(null);
            }
        }

        if (CurrentStyleSet.BaseStyleProperty().Value != baseStyleId)
        {
            OnStyleOverrideChanged(null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the cache of MyStyle and of each adaptive style already defined, using the same
    /// filter so that no map entries are created.
    /// </summary>
    public void ClearStyleCaches()
    {
        MyStyle.ClearCache();
        if (!HasAdaptiveViewSet)
        {
            return;
        }

        IEnumerable<Style> adaptiveStyles = CollectionUtils.Select(CollectionUtils.Where(DocumentObjectFunctions.AdaptiveViewIds(this), AdaptiveStyleDefined), GetAdaptiveStyle);
        foreach (Style style in adaptiveStyles)
        {
            style.ClearCache();
        }
    }

    public Style OverrideBaseStyle
    {
        get
        {
            // Takes the first layer whose override flag is set and returns that layer's base
            // style.
            return (Style)CollectionUtils.First(CurrentStyleSet, style => OverridableValues.Overridden(style.OverrideFlag())).BaseStyle;
        }
    }

    public bool EditAllAdaptive
    {
        get
        {
            return GetDocument().EditAllAdaptive;
        }
    }

    /// <summary>
    /// Null when the root has no adaptive view set; otherwise the view in that set whose id matches
    /// _currentViewId.
    /// </summary>
    public AdaptiveView CurrentAdaptiveView
    {
        get
        {
            if (!HasAdaptiveViewSet)
            {
                return null;
            }

            return DocumentObjectFunctions.FindAdaptiveView(this, _currentViewId);
        }
    }

    public IEnumerable<KeyValuePair<Guid, Style>> AdaptiveStylesByView
    {
        get
        {
            return CollectionUtils.Select(DocumentObjectFunctions.AdaptiveViews(this), view => new KeyValuePair<Guid, Style>(view.Id, AdaptiveStyle(view.Id)));
        }
    }

    /// <summary>
    /// Uses the document's current view rather than this object's, and goes through the base class
    /// Update, not the Update(UpdateInfo) declared below.
    /// </summary>
    public void RefreshAdaptiveView(bool recurseIntoPanels = true, bool bubbleToContainingFeatures = false, bool bubbleUpOnly = false, bool suppressUpdate = true)
    {
        AdaptiveView adaptiveView;
        if (!HasAdaptiveViewSet)
        {
            adaptiveView = null;
        }
        else
        {
            adaptiveView = GetDocument().CurrentAdaptiveView;
        }

        base.Update(UpdateInfo.Normal(adaptiveView, recurseIntoPanels, bubbleToContainingFeatures, bubbleUpOnly, suppressUpdate));
    }

    /// <summary>
    /// Uses info.View when given, else the current view. On a forced refresh or a view change it
    /// stores the new id and rebuilds. An overridden set keeps its layer, and its head takes the
    /// view's non-overridable values. It then raises the change or only invalidates. With no
    /// change, RefreshStyles just rebuilds. For example, stored view A and requested view B cause a
    /// rebuild and a diagram update even when RecurseIntoPanels is false.
    /// </summary>
    public void Update(UpdateInfo info)
    {
        AdaptiveView view = info.View ?? CurrentAdaptiveView;
        Guid viewId = AdaptiveViewUtil.IdOf(view);
        bool viewChanged = viewId != _currentViewId;
        if (info.ForceRefresh | viewChanged)
        {
            _currentViewId = viewId;
            if (_myStyle.Overridden)
            {
                CurrentStyleSet.Head.CopyFrom(CurrentViewStyleSet.Without(Style.OverridableProperties), true, true);
            }
            else
            {
                UpdateStyleSet();
            }

            if (info.RefreshStyles)
            {
                OnStyleOverrideChanged(null);
            }
            else
            {
                CurrentStyleSet.Invalidate();
            }
        }
        else if (info.RefreshStyles)
        {
            UpdateStyleSet();
        }

        // A view change always goes down into the diagram, so child objects switch views along
        // with this object.
        if (info.RecurseIntoPanels | viewChanged)
        {
            Diagram.Update(info);
        }
    }

    /// <summary>
    /// A non-null overrider appends a fresh blank style based on it to the current view's set; null
    /// restores the plain view set. Both paths install the set and raise StyleOverrideChanged.
    /// </summary>
    public void ApplyStyleOverride(StyleBase overrider)
    {
        StyleSet styleSet;
        if (overrider != null)
        {
            StyleSet current = CurrentViewStyleSet;
            Style item = new Style(GetOwnerObject(), StringResources.Get(293806), false);
            item.BaseStyle = overrider;
            styleSet = StyleExtensions.Append(current, item, false);
        }
        else
        {
            styleSet = CurrentViewStyleSet;
        }

        CurrentStyleSet = styleSet;
        OnStyleOverrideChanged(null);
    }

    /// <summary>
    /// With a scope given, only the diagram cache is refreshed. Otherwise the three refreshes are
    /// joined with the non-short-circuit |, so all of them run. The key list is captured before the
    /// rebuild, and the result is true when any refresh reported a change or the keys differ
    /// afterwards. Caches are reset only when the result is true.
    /// </summary>
    public bool UpdateStyleCache(bool resetCheapoFlags = true, StyleCacheScope fromChanged = null)
    {
        if (fromChanged != null)
        {
            return Diagram.RefreshStyleCache(fromChanged);
        }

        bool changed = RefreshBaseStyles() | StyleCache.Refresh(GetDocument().StyleSheet, true) | Diagram.RefreshStyleCache(StyleCache);
        if (resetCheapoFlags)
        {
            // Clears a static set shared by every reference object, not only those in this
            // diagram.
            ReferenceDiagramObject.ALREADY_SEEN_TO_UPDATE.Clear();
        }

        List<Guid> before = CollectionUtils.ToList(StyleCache.Props.Keys);
        RebuildStyleCache();
        bool result = changed | !CollectionUtils.SequenceEqual(before, StyleCache.Props.Keys, false);
        if (result)
        {
            ResetCaches(true);
        }

        return result;
    }

    private void RebuildStyleCache()
    {
        // Fills the cache from every diagram object against the document sheet's default style.
        DocumentObjectFunctions.UpdateStyleCache(StyleCache, DiagramObjects, GetDocument().StyleSheet.DefaultStyle, false);
    }

    public StyleCache StyleCache
    {
        get
        {
            return _styleCache;
        }
        private set
        {
            _styleCache = value;
        }
    }

    /// <summary>
    /// Needs StyleCache to be assigned; it checks whether the object's current style is already in
    /// the cache.
    /// </summary>
    public bool CacheUpToDate(DiagramObject obj)
    {
        return StyleCache.IsCached(obj.GetStyle());
    }

    /// <summary>
    /// A null view skips this object's own styles and goes straight to the diagram; otherwise a
    /// non-empty style stored for that view is enough to return true.
    /// </summary>
    public bool HasAdaptiveContent(AdaptiveView view)
    {
        if (view != null && !StyleExtensions.IsNullOrEmpty(CollectionUtils.GetValueOrDefault(AdaptiveStyleMap, view.Id, null)))
        {
            return true;
        }

        return Diagram.HasAdaptiveContent(view);
    }

    /// <summary>
    /// Applies an Override delta under one key now and returns a disposable that applies Disable
    /// under the same key, so it is meant for a using block. With no rootKey a new key is taken
    /// from OverrideKeys.NextKey, and both deltas share it.
    /// </summary>
    public IDisposable TrapOverrides(int? rootKey = null)
    {
        int key = rootKey.HasValue ? rootKey.GetValueOrDefault() : OverrideKeys.NextKey();
        ApplyOverride(new OverrideDelta(OverridableAction.Override, key, true, true));
        return new DisposableAction(() =>
        {
            ApplyOverride(new OverrideDelta(OverridableAction.Disable, key, true, true));
        }, null);
    }

    /// <summary>
    /// Does nothing once the base object is disposed. The factory passed in appends a fresh style
    /// layer for a new override. On Reset, that key's override head takes the current view's
    /// non-overridable values. This object's style changes before the delta goes down to the
    /// diagram.
    /// </summary>
    public void ApplyOverride(OverrideDelta change)
    {
        if (IsBaseDisposed())
        {
            return;
        }

        _myStyle.ApplyOverride(change, style => StyleExtensions.Append(style, new Style(GetOwnerObject(), StringResources.Get(294804), false), true));
        if (change.Reset)
        {
            _myStyle.ForOverride(change.Key, style =>
            {
                style.Head.CopyFrom(CurrentViewStyleSet.Without(Style.OverridableProperties), true, true);
            });
        }

        Diagram.ApplyOverride(change);
    }

    /// <summary>
    /// Returns null when the requested view is already current or both views are base views; a
    /// using block accepts null. Otherwise it switches the document-wide editing view, using the
    /// default view when null is passed, refreshes, and returns a disposable that restores the
    /// previous editing view and refreshes again.
    /// </summary>
    public IDisposable DesignModeAdaptiveStyling(AdaptiveView whichView = null)
    {
        if (whichView == CurrentAdaptiveView)
        {
            return null;
        }

        if (AdaptiveViewUtil.IsBase(whichView) && AdaptiveViewUtil.IsBase(CurrentAdaptiveView))
        {
            return null;
        }

        ProjectDocument doc = GetDocument();
        AdaptiveView oldView = doc.GetEditingView();
        doc.SetEditingView(whichView ?? doc.DefaultAdaptiveView);
        RefreshAdaptiveView(true, false, false, true);
        return new DisposableAction(() =>
        {
            doc.SetEditingView(oldView);
            RefreshAdaptiveView(true, false, false, true);
        }, null);
    }

    private StyleSet CurrentViewStyleSet
    {
        get
        {
            return GetOverridesForAdaptiveView(CurrentAdaptiveView);
        }
    }

    /// <summary>
    /// Orders layers from the most specific view down. For view C based on B based on the default
    /// view, the result is [style C, style B, MyStyle, DefaultStyle]; a null view gives only the
    /// last two.
    /// </summary>
    internal StyleSet GetOverridesForAdaptiveView(AdaptiveView view)
    {
        return new StyleSet(CollectionUtils.Concat(AdaptiveStyles(view), DefaultStyleSet));
    }

    /// <summary>
    /// Lazy iterator that walks base views until it reaches the default view. Each view it visits
    /// gets a map entry through AdaptiveStyle, so enumerating it can add to AdaptiveStyleMap.
    /// </summary>
    internal IEnumerable<Style> AdaptiveStyles(AdaptiveView view)
    {
        while (view != null)
        {
            if (view.Default)
            {
                yield break;
            }

            yield return AdaptiveStyle(view.Id);
            view = view.GetBaseView();
        }
    }

    public bool AdaptiveStyleDefined(Guid id)
    {
        return AdaptiveStyleMap.ContainsKey(id);
    }

    /// <summary>
    /// Throws KeyNotFoundException when the id is absent; use AdaptiveStyleDefined first, or
    /// AdaptiveStyle, which creates the entry.
    /// </summary>
    public Style GetAdaptiveStyle(Guid id)
    {
        return AdaptiveStyleMap[id];
    }

    /// <summary>
    /// Creates and stores an empty style the first time an id is asked for, so it never returns a
    /// missing entry.
    /// </summary>
    public Style AdaptiveStyle(Guid id)
    {
        if (!AdaptiveStyleMap.ContainsKey(id))
        {
            AdaptiveStyleMap[id] = new Style(GetOwnerObject(), StringResources.Get(302684), false);
        }

        return AdaptiveStyleMap[id];
    }

    /// <summary>
    /// When the base style property is overridden, it is moved to the front of the caller's list,
    /// which is changed in place. With doMerge, the names to force are collected from the base
    /// style, or from the whole sheet when that style is missing. In edit-all mode those overrides
    /// are cleared from every view style, and the values go to the defaults with a change event;
    /// otherwise they go to the current set without one.
    /// </summary>
    public void MergeStyleProperties(List<StyleProperty> props, bool doMerge = false)
    {
        StyleProperty<Guid> baseStyleProp = StyleExtensions.GetBaseStyleProperty(props);
        IEnumerable<PName> forceChangePropsForMerge = null;
        if (OverridableValues.Overridden(baseStyleProp))
        {
            if (doMerge)
            {
                Style baseStyle = StyleSheet.GetStyle(baseStyleProp.Value, true);
                IEnumerable<PName> names;
                if (baseStyle == null)
                {
                    names = StyleSheet.AllPropertyNames;
                }
                else
                {
                    names = StyleExtensions.PropertyNames(StyleExtensions.AllProperties(baseStyle.Props));
                }

                forceChangePropsForMerge = names;
            }

            // Removing and then inserting at index 0 moves the property to the front without
            // duplicating it.
            props.Remove((StyleProperty)baseStyleProp);
            props.Insert(0, (StyleProperty)baseStyleProp);
        }

        if (EditAllAdaptive)
        {
            ClearAdaptiveOverrides(CollectionUtils.Select(StyleExtensions.Overridden(props), prop => prop.Name));
            DefaultStyleSet.SetProperties(props, forceChangePropsForMerge, null);
            OnStyleOverrideChanged(null);
            return;
        }

        CurrentStyleSet.SetProperties(props, forceChangePropsForMerge, null);
    }

    public Guid AdaptiveViewSetId
    {
        get
        {
            return DocumentObjectFunctions.AdaptiveViewSetId(this);
        }
    }

    /// <summary>
    /// Decided by the root container, not by this object: a Page root is looked up in the document
    /// by its stored id, a Master root returns its own field, and anything else has no set. Nested
    /// objects therefore share their root's views.
    /// </summary>
    public AdaptiveViewSet AdaptiveViewSet
    {
        get
        {
            Page page = GetRootContainer() as Page;
            if (page != null)
            {
                return GetDocument().FindAdaptiveViewSet(page.StoredAdaptiveViewSetId);
            }

            Master master = GetRootContainer() as Master;
            if (master != null)
            {
                return master._adaptiveViewSet;
            }

            return null;
        }
    }

    public bool HasAdaptiveViewSet
    {
        get
        {
            return AdaptiveViewSet != null;
        }
    }

    public event EventHandler<ValueChangedEventArgs<int>> AdaptiveViewSetChanged
    {
        add
        {
            _adaptiveViewSetChanged.Add(value, true);
        }
        remove
        {
            _adaptiveViewSetChanged.Remove(value);
        }
    }

    /// <summary>
    /// Takes effect only on a Master. Counts are -1 for no set, so null to three views raises (-1,
    /// 3). The event is raised before the field is assigned, so handlers still see the old set.
    /// </summary>
    public void SetAdaptiveViewSet(AdaptiveViewSet set)
    {
        if (!(this is Master))
        {
            return;
        }

        AdaptiveViewSet oldSet = _adaptiveViewSet;
        int oldCount = oldSet != null ? oldSet.Count() : -1;
        int newCount = set != null ? set.Count() : -1;
        _adaptiveViewSetChanged.Raise(this, new ValueChangedEventArgs<int>(oldCount, newCount));
        _adaptiveViewSet = set;
    }

    /// <summary>
    /// Takes effect only on a Page. The old set's views are captured before the id changes. Styles
    /// are remapped only when the new set differs, and the event is raised after the change, unlike
    /// in SetAdaptiveViewSet.
    /// </summary>
    public void SetAdaptiveViewSetId(Guid newId)
    {
        if (!(this is Page))
        {
            return;
        }

        int oldCount = -1;
        int newCount = -1;
        AdaptiveViewSnapshotTree snapshot = new AdaptiveViewSnapshotTree();
        AdaptiveViewSet oldSet = null;
        if (HasAdaptiveViewSet)
        {
            oldSet = GetDocument().FindAdaptiveViewSet(AdaptiveViewSetId);
            oldCount = oldSet != null ? oldSet.Count() : -1;
            snapshot = AdaptiveViewSnapshot.Capture(oldSet.AdaptiveViews);
        }

        StoredAdaptiveViewSetId = newId;
        if (HasAdaptiveViewSet)
        {
            AdaptiveViewSet newSet = GetDocument().FindAdaptiveViewSet(AdaptiveViewSetId);
            newCount = newSet != null ? newSet.Count() : -1;
            if (AdaptiveViewSet.IsDifferent(oldSet, newSet))
            {
                _adaptiveViewSnapshots = CollectionUtils.ToList(AdaptiveViewSnapshot.Flatten(snapshot));
                RemapAdaptiveStyles();
            }
        }

        _adaptiveViewSetChanged.Raise(this, new ValueChangedEventArgs<int>(oldCount, newCount));
    }

    public event EventHandler Resized
    {
        add
        {
            if (_resized == null)
            {
                _resized = new EventHandlerCollection();
            }

            _resized.Add(value, true);
        }
        remove
        {
            EventHandlerCollection handlers = _resized;
            if (handlers != null)
            {
                handlers.Remove(value);
            }
        }
    }

    /// <summary>
    /// Raises Resized from a local copy of the collection; nothing happens while nobody has
    /// subscribed.
    /// </summary>
    protected virtual void OnResized(EventArgs e)
    {
        EventHandlerCollection handlers = _resized;
        if (handlers != null)
        {
            handlers.Raise(this, e);
        }
    }

    public DoubleSize Size
    {
        get
        {
            return CurrentStyleSet.Size;
        }
    }

    /// <summary>
    /// Does nothing when the size is unchanged. Resized is raised only when the style set is not
    /// overridden, so sizes set during an override raise no event.
    /// </summary>
    public void SetSize(DoubleSize value)
    {
        if (CurrentStyleSet.Size != value)
        {
            CurrentStyleSet.Size = value;
            if (!_myStyle.Overridden)
            {
                OnResized(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The current adaptive view's size takes precedence; the style size is used only when there is
    /// no current view.
    /// </summary>
    public DoubleSize EffectiveSize
    {
        get
        {
            AdaptiveView adaptiveView = CurrentAdaptiveView;
            if (adaptiveView != null)
            {
                return adaptiveView.Size;
            }

            return Size;
        }
    }

    private void ClearAdaptiveOverrides(IEnumerable<PName> whichProps)
    {
        // The names are collected once, so a lazy sequence is not enumerated again for each style.
        List<PName> props = CollectionUtils.ToList(whichProps);
        foreach (Style style in AdaptiveStyleMap.Values)
        {
            style.RemoveProperties(props);
        }
    }

    private void ClearAdaptiveOverrideFlags()
    {
        // Only the Overrides flag is cleared; the styles and their properties stay in the map.
        foreach (Style style in AdaptiveStyleMap.Values)
        {
            style.Overrides = false;
        }
    }

    /// <summary>
    /// For each stored snapshot, finds the matching view in the current set and moves the style
    /// when the id differs. Returns true if any move happened. The snapshot list is kept, so
    /// calling again repeats the matching.
    /// </summary>
    public bool RemapAdaptiveStyles()
    {
        bool result = false;
        AdaptiveViewSet adaptiveViewSet = DocumentObjectFunctions.AdaptiveViewSet(this);
        if (adaptiveViewSet == null)
        {
            return result;
        }

        foreach (AdaptiveViewSnapshot snapshot in _adaptiveViewSnapshots)
        {
            AdaptiveView view = adaptiveViewSet.FindMatchingView(snapshot);
            if (view != null && snapshot.ViewId != view.Id)
            {
                result = true;
                MoveAdaptiveStyle(snapshot.ViewId, view.Id);
            }
        }

        return result;
    }

    /// <summary>
    /// If the target is missing or empty, it simply takes the source style. Otherwise the source
    /// replaces it and the target's old properties are written back on top, so target values win on
    /// conflicts: from {Fill red, Size 10} into {Fill blue} gives {Fill blue, Size 10}. Diagram
    /// objects are told to move even when this object had no style under fromId.
    /// </summary>
    public void MoveAdaptiveStyle(Guid fromId, Guid toId)
    {
        if (AdaptiveStyleMap.ContainsKey(fromId) && fromId != toId)
        {
            if (!AdaptiveStyleMap.ContainsKey(toId) || AdaptiveStyleMap[toId].IsEmpty())
            {
                AdaptiveStyleMap[toId] = AdaptiveStyle(fromId);
            }
            else
            {
                List<StyleProperty> existing = CollectionUtils.ToList(AdaptiveStyleMap[toId].Properties());
                AdaptiveStyleMap[toId] = AdaptiveStyle(fromId);
                foreach (StyleProperty prop in existing)
                {
                    AdaptiveStyleMap[toId][prop.Name] = prop;
                }
            }

            AdaptiveStyleMap.Remove(fromId);
        }

        foreach (DiagramObject obj in DiagramObjects)
        {
            obj.MoveAdaptiveStyle(fromId, toId);
        }
    }

    /// <summary>
    /// Merges the view's chain of styles into the default layers and clears every adaptive style's
    /// override flag, then does the same for each diagram object.
    /// </summary>
    public void CopyViewToAll(AdaptiveView view)
    {
        DefaultStyleSet.SetProperties(StyleExtensions.MergedProperties(AdaptiveStyles(view)), null, null);
        ClearAdaptiveOverrideFlags();
        foreach (DiagramObject obj in DiagramObjects)
        {
            obj.CopyViewToAll(view, false);
        }
    }

    /// <summary>
    /// Lazy: base descendants first, then every panel state of every dynamic panel in the diagram.
    /// </summary>
    public override IEnumerable<ProjectObject> GetDescendantObjects(bool includeSelf = false)
    {
        foreach (ProjectObject obj in base.GetDescendantObjects(includeSelf))
        {
            yield return obj;
        }

        IEnumerable<PanelState> panelStates = CollectionUtils.SelectMany(Diagram.GetAllWidgets<DynamicPanel>(true, false, true), panel => panel.PanelStates, false);
        foreach (PanelState panelState in panelStates)
        {
            yield return panelState;
        }
    }

    /// <summary>
    /// Adds, recursively, the objects of each referenced master and the master itself, since
    /// includeSelf is passed as true.
    /// </summary>
    public IEnumerable<ProjectObject> GetObjectsIncludingMasters(bool includeSelf)
    {
        foreach (ProjectObject obj in GetDescendantObjects(includeSelf))
        {
            yield return obj;
        }

        IEnumerable<ProjectObject> masterObjects = CollectionUtils.SelectMany(Diagram.GetAllWidgets<ReferenceDiagramObject>(true, true, true), rdo => rdo.ReferredMaster.GetObjectsIncludingMasters(true), false);
        foreach (ProjectObject obj in masterObjects)
        {
            yield return obj;
        }
    }

    /// <summary>
    /// Rebuilds the cache first so that it is current. Where a text object's font family is
    /// indeterminate, every run's family is added instead; the ordered set keeps one copy of each
    /// name.
    /// </summary>
    private StyleCacheData SaveStyleCache()
    {
        RebuildStyleCache();
        OrderedSet<string> fontFamilies = new OrderedSet<string>();
        IEnumerable<DiagramObject> textObjects = CollectionUtils.Cast<DiagramObject>(CollectionUtils.OfType<IHasText>(DiagramObjectQuery.Flatten(DiagramObjects, true, false, false, true, false, false, null)));
        foreach (DiagramObject obj in textObjects)
        {
            StyleProperty<string> fontFamily = obj.GetStyle().FontFamily();
            if (fontFamily.Indeterminate)
            {
                fontFamilies.Add(CollectionUtils.Select(obj.AttributedString.Runs(), run => run.Family));
            }
            else
            {
                fontFamilies.Add(fontFamily.Value);
            }
        }

        return StyleCache.Save(fontFamilies, GetPackage());
    }

    /// <summary>
    /// Climbs TopParent until it reaches an object that is not contained, and maps obj's id to that
    /// object's id; recording the same obj again overwrites its entry.
    /// </summary>
    public void RecordIdReallocation(DiagramObject obj)
    {
        if (!_recordIdReallocations)
        {
            return;
        }

        if (IdReallocations == null)
        {
            IdReallocations = new Dictionary<Guid, Guid>();
        }

        DiagramObject source = obj.TopParent;
        while (source.IsContained)
        {
            source = source.TopParent;
        }

        IdReallocations[obj.GetPersistentId()] = source.GetPersistentId();
    }

    /// <summary>
    /// The order matters: the pending task and id reallocations come first, then cleanup for older
    /// saved versions, connector and handle setup, image alignment migration, view remapping,
    /// normalisation, handler attachment and the style cache. IsLoading is cleared only after
    /// base.OnLoadComplete. Merging with the master defaults and the repeater action conversion run
    /// after that.
    /// </summary>
    protected override void OnLoadComplete()
    {
        if (PendingLoadTask != null)
        {
            PendingLoadTask.Run();
            PendingLoadTask = null;
        }

        if (_recordIdReallocations)
        {
            ApplyIdReallocations();
        }

        if (GetSavedVersion() < ProjectVersions.NullAdaptiveStyleCleanup)
        {
            // The keys are copied first because removing entries while enumerating a Dictionary
            // throws.
            foreach (Guid id in CollectionUtils.ToList(AdaptiveStyleMap.Keys))
            {
                if (AdaptiveStyleMap[id] == null)
                {
                    AdaptiveStyleMap.Remove(id);
                }
            }

            ResetLegacyInteractionMaps();
        }

        // Materialised so that exactly the connectors that were batch-initialised have their flag
        // cleared.
        List<Connector> connectors = CollectionUtils.ToList(CollectionUtils.Where(Diagram.GetAllWidgets<Connector>(true, false, true), connector => connector.MustInitializeSegments));
        Connector.BatchInitializeSegments(connectors, false);
        foreach (Connector connector in connectors)
        {
            connector.MustInitializeSegments = false;
        }

        ResetDiagramHandles();
        Diagram.FinishLoading();
        if (GetSavedVersion() < ProjectVersions.ImageAlignmentMigration)
        {
            ConvertLegacyButtons();
            StyleSheet.MigrateImageAlignment(MyStyle, CurrentStyleSet.ImageAlignment);
        }

        bool remapped = RemapAdaptiveStyles();
        // Finds, by reference, which view's style is the current head; the default view id is used
        // if none is.
        Style head = CurrentStyleSet.Head;
        Guid headViewId = AdaptiveView.DefaultViewId;
        foreach (KeyValuePair<Guid, Style> pair in AdaptiveStyleMap)
        {
            if (pair.Value == head)
            {
                headViewId = pair.Key;
                break;
            }
        }

        // When nothing was remapped and the document is on that same view, the id is adopted so
        // the next Update does not see a view change.
        if (!remapped && AdaptiveViewUtil.IdOf(GetDocument().CurrentAdaptiveView) == headViewId)
        {
            _currentViewId = headViewId;
        }

        MyStyle.Normalize();
        foreach (Guid id in CollectionUtils.ToList(AdaptiveStyleMap.Keys))
        {
            Style style = AdaptiveStyleMap[id];
            if (style == null)
            {
                AdaptiveStyleMap.Remove(id);
            }
            else
            {
                style.Normalize();
            }
        }

        AttachDiagramObjectHandlers();
        Diagram.SetStyleCache(StyleCache);
        RebuildStyleCache();
        base.OnLoadComplete();
        if (GetSavedVersion() < ProjectVersions.ReferenceRefresh)
        {
            RefreshDocumentReferences();
        }

        if (GetSavedVersion() < ProjectVersions.CacheReset())
        {
            ResetCaches(true);
        }

        IsLoading = false;
        // For objects merged with master defaults: a Page adopts the document's first view set,
        // and a Master gets its own copy of that set with new ids and then remaps its styles.
        // Older projects then migrate image alignment for each view style, including panel state
        // styles, and reference objects are aligned to their master's views.
        if (MergedWithMasterDefault.HasValue && MergedWithMasterDefault.Value)
        {
            if (this is Page)
            {
                StoredAdaptiveViewSetId = CollectionUtils.First(GetDocument().AdaptiveViewSets).Id;
            }
            else if (this is Master)
            {
                Dictionary<Guid, Guid> idMap;
                _adaptiveViewSet = CopyAdaptiveViewSet(CollectionUtils.First(GetDocument().AdaptiveViewSets), this, out idMap);
                RemapAdaptiveStyles();
            }

            if (GetSavedVersion() < ProjectVersions.ImageAlignmentMigration && AdaptiveViewSet != null)
            {
                foreach (AdaptiveView view in AdaptiveViewSet)
                {
                    Style style = CollectionUtils.GetValueOrDefault(AdaptiveStyleMap, view.Id, null);
                    if (StyleExtensions.HasProperties(style))
                    {
                        StyleSheet.MigrateImageAlignment(style, GetOverridesForAdaptiveView(view).ImageAlignment);
                    }
                }

                foreach (DynamicPanel dynamicPanel in Diagram.GetAllWidgets<DynamicPanel>(true, false, true))
                {
                    foreach (PanelState panelState in dynamicPanel.PanelStates)
                    {
                        foreach (AdaptiveView view in AdaptiveViewSet)
                        {
                            Style style = CollectionUtils.GetValueOrDefault(panelState.AdaptiveStyleMap, view.Id, null);
                            if (StyleExtensions.HasProperties(style))
                            {
                                StyleSheet.MigrateImageAlignment(style, panelState.GetOverridesForAdaptiveView(view).ImageAlignment);
                            }
                        }
                    }
                }
            }

            foreach (ReferenceDiagramObject rdo in Diagram.GetAllWidgets<ReferenceDiagramObject>(true, false, true))
            {
                Master referredMaster = rdo.ReferredMaster;
                if (referredMaster == null || !referredMaster.HasAdaptiveViewSet)
                {
                    continue;
                }

                Dictionary<AdaptiveView, DoubleVector> viewToOriginalLocation = null;
                bool masterInBackground = referredMaster.GetPlacement().IsInBackground();
                // Only when background states differ are the original locations captured per view,
                // before ApplyMasterView starts moving the object.
                if ((masterInBackground && !rdo.IsBackground) || (!masterInBackground && rdo.IsBackground))
                {
                    viewToOriginalLocation = new Dictionary<AdaptiveView, DoubleVector>();
                    DocumentObjectFunctions.ForEachAdaptiveView(this, view =>
                    {
                        viewToOriginalLocation[view] = rdo.GetLocation(view);
                    }, true);
                }

                // Read before the loop because ApplyMasterView may set IsBackground to false
                // partway through.
                bool wasRdoBackground = rdo.IsBackground;
                DocumentObjectFunctions.ForEachAdaptiveView(this, view =>
                {
                    ApplyMasterView(rdo, wasRdoBackground, referredMaster, view, viewToOriginalLocation);
                }, true);
            }
        }

        if (GetSavedVersion() < ProjectVersions.RepeaterActionConversion)
        {
            ConvertLegacyRepeaterActions();
        }
    }

    /// <summary>
    /// Lazy: every widget that has interactions, plus this object, flattened into their actions.
    /// </summary>
    private IEnumerable<IxAction> AllInteractionActions
    {
        get
        {
            IEnumerable<DiagramObject> withInteractions = CollectionUtils.Where(Diagram.GetAllWidgets<DiagramObject>(true, true, true), obj => obj.HasInteractions());
            IEnumerable<IIxHost> hosts = CollectionUtils.Append(CollectionUtils.Select(withInteractions, obj => (IIxHost)obj), new IIxHost[] { this });
            return CollectionUtils.SelectMany(hosts, host => host.IxMap.AllActions(), false);
        }
    }

    /// <summary>
    /// Two passes: add-filter and add-sort actions fill the registry first, and the remove actions
    /// read it in the second pass, so a remove can match an add anywhere in the diagram. Panel
    /// states are skipped.
    /// </summary>
    private void ConvertLegacyRepeaterActions()
    {
        if (this is PanelState)
        {
            return;
        }

        MultiKeyDictionary<Guid, Guid, string> registry = new MultiKeyDictionary<Guid, Guid, string>();
        foreach (IxAction action in AllInteractionActions)
        {
            IxAddFilterToRepeaterAction addFilter = action as IxAddFilterToRepeaterAction;
            if (addFilter != null)
            {
                addFilter.ConvertLegacy(registry);
                continue;
            }

            IxAddSortToRepeaterAction addSort = action as IxAddSortToRepeaterAction;
            if (addSort != null)
            {
                addSort.ConvertLegacy(registry);
            }
        }

        foreach (IxAction action in AllInteractionActions)
        {
            IxRemoveFilterFromRepeaterAction removeFilter = action as IxRemoveFilterFromRepeaterAction;
            if (removeFilter != null)
            {
                removeFilter.ConvertLegacy(registry);
                continue;
            }

            IxRemoveSortFromRepeaterAction removeSort = action as IxRemoveSortFromRepeaterAction;
            if (removeSort != null)
            {
                removeSort.ConvertLegacy(registry);
            }
        }
    }

    /// <summary>
    /// Copies the set with a new set id and a new id for each view, recording old to new. A second
    /// pass rewrites base view ids, since a base view may come later in the list, and ids that are
    /// not in the map fall back to DefaultViewId. For example, a view based on old X becomes based
    /// on new X, and one based on the default stays on the default.
    /// </summary>
    public static AdaptiveViewSet CopyAdaptiveViewSet(object fromObj, object toObj, out Dictionary<Guid, Guid> idReallocations)
    {
        AdaptiveViewSet adaptiveViewSet = (AdaptiveViewSet)((ModelObject)fromObj).Copy((ProjectObject)toObj);
        adaptiveViewSet.Id = Guid.NewGuid();
        idReallocations = new Dictionary<Guid, Guid>();
        foreach (AdaptiveView adaptiveView in adaptiveViewSet.AdaptiveViews)
        {
            Guid guid = Guid.NewGuid();
            idReallocations[adaptiveView.Id] = guid;
            adaptiveView.Id = guid;
        }

        foreach (AdaptiveView adaptiveView in adaptiveViewSet.AdaptiveViews)
        {
            Guid baseViewId;
            if (!idReallocations.TryGetValue(adaptiveView.BaseViewId, out baseViewId))
            {
                baseViewId = AdaptiveView.DefaultViewId;
            }

            adaptiveView.BaseViewId = baseViewId;
        }

        return adaptiveViewSet;
    }

    /// <summary>
    /// Matches the layer view in the master by id or name and returns when there is no match.
    /// Non-default views record the master view id. When the background states differ and the
    /// master has a non-zero offset for the layout, the offset is negated for a foreground object.
    /// A background object is moved to the foreground and locked, and the caller always fills the
    /// location map in this case.
    /// </summary>
    private void ApplyMasterView(ReferenceDiagramObject rdo, bool wasRdoBackground, Master referredMaster, AdaptiveView layerView, Dictionary<AdaptiveView, DoubleVector> viewToOriginalLocation)
    {
        AdaptiveView masterView = referredMaster.AdaptiveViewSet.FindView(layerView.Id, layerView.Name);
        if (masterView == null)
        {
            return;
        }

        if (!layerView.Default)
        {
            rdo.SetProperty(PName.MASTER_VIEW, (object)masterView.Id, layerView);
        }

        if ((referredMaster.GetPlacement().IsInBackground() && !wasRdoBackground) || (!referredMaster.GetPlacement().IsInBackground() & wasRdoBackground))
        {
            DoubleVector offset;
            if (referredMaster.ViewOffsets.TryGetValue(layerView.LayoutKey(), out offset) && !offset.IsZero())
            {
                if (!wasRdoBackground)
                {
                    offset = -offset;
                }

                if (wasRdoBackground)
                {
                    rdo.IsBackground = false;
                    rdo.IsLocked = true;
                }

                rdo.SetLocation(viewToOriginalLocation[layerView] + offset, layerView);
            }
        }
    }

    /// <summary>
    /// Records every object and its descendants, then merges this map with those of referenced
    /// masters, panel states and screenshot diagrams. A contained object forwards its registry
    /// lookups to its owner's pending list. Lookups whose target id is in the merged map are
    /// pointed at the new id, and the pending list is cleared at the end.
    /// </summary>
    private void ApplyIdReallocations()
    {
        foreach (DiagramObject obj in DiagramObjectQuery.WithDescendants(DiagramObjectQuery.Flatten(DiagramObjects, true, true, true, true, false, false, null)))
        {
            RecordIdReallocation(obj);
        }

        Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();
        CollectionUtils.AddRange(dictionary, IdReallocations);
        foreach (DiagramObject obj in DiagramObjectQuery.Flatten(DiagramObjects, false, true, true, true, false, false, null))
        {
            ReferenceDiagramObject referenceDiagramObject = obj as ReferenceDiagramObject;
            if (referenceDiagramObject != null)
            {
                CollectionUtils.AddRange(dictionary, DocumentObjectFunctions.GetOwner(referenceDiagramObject.Diagram).IdReallocations);
                continue;
            }

            DynamicPanel dynamicPanel = obj as DynamicPanel;
            if (dynamicPanel != null)
            {
                foreach (PanelState panelState in dynamicPanel.PanelStates)
                {
                    CollectionUtils.AddRange(dictionary, panelState.IdReallocations);
                }
                continue;
            }

            Screenshot screenshot = obj as Screenshot;
            if (screenshot != null)
            {
                Diagram diagram = screenshot.Diagram;
                Dictionary<Guid, Guid> screenshotReallocations = diagram != null ? DocumentObjectFunctions.GetOwner(diagram).IdReallocations : null;
                CollectionUtils.AddRange(dictionary, screenshotReallocations);
            }
        }

        IEnumerable<RegistryEntry> entries = GetPackage().GetRegistry().Entries();
        List<IdLookup> idLookups = CollectionUtils.ToList(CollectionUtils.OfType<IdLookup>(CollectionUtils.Select(entries, entry => entry.GetTarget())));
        DocumentObjectBase owner = DocumentObjectFunctions.GetOwner(this);
        if (owner != this)
        {
            if (owner._pendingIdLookups == null)
            {
                owner._pendingIdLookups = new List<IdLookup>();
            }

            owner._pendingIdLookups.AddRange(idLookups);
        }

        foreach (IdLookup lookup in CollectionUtils.Concat(idLookups, _pendingIdLookups))
        {
            if (dictionary.ContainsKey(lookup.GetTargetId()))
            {
                lookup.SetTargetId(dictionary[lookup.GetTargetId()]);
            }

            ResetCaches(true);
        }

        List<IdLookup> pending = _pendingIdLookups;
        if (pending == null)
        {
            return;
        }

        pending.Clear();
    }

    /// <summary>
    /// Does nothing for projects saved at or after InteractionMapCleanup. Tables, tree nodes and
    /// menus are expanded into their cells, descendants and items, so every inner element and
    /// inline link has its legacy map reset.
    /// </summary>
    private void ResetLegacyInteractionMaps()
    {
        if (GetSavedVersion() >= ProjectVersions.InteractionMapCleanup)
        {
            return;
        }

        foreach (DiagramObject obj in Diagram.GetAllWidgets<DiagramObject>(true, false, true))
        {
            List<DiagramObject> list = CollectionUtils.ListOf(obj);
            Table table = obj as Table;
            if (table != null)
            {
                list.AddRange(table.AllTableCells);
            }
            else
            {
                TreeNodeObject treeNodeObject = obj as TreeNodeObject;
                if (treeNodeObject != null)
                {
                    list.AddRange(treeNodeObject.Descendants);
                }
                else
                {
                    MenuObject menuObject = obj as MenuObject;
                    if (menuObject != null)
                    {
                        list.AddRange(menuObject.ItemsRecursive);
                    }
                }
            }

            foreach (DiagramObject item in list)
            {
                foreach (InlineLink inlineLink in item.InlineLinks)
                {
                    inlineLink.IxMap.ResetLegacy();
                }

                item.IxMap.ResetLegacy();
            }
        }

        // Copied to a list first because migrating a panel may change the set of widgets being
        // enumerated.
        foreach (LegacyRichTextPanel panel in CollectionUtils.ToList(Diagram.GetAllWidgets<LegacyRichTextPanel>(true, false, false)))
        {
            panel.Behavior().MigrateLegacy(panel);
        }

        IxMap.ResetLegacy();
    }

    /// <summary>
    /// Panel states are skipped; the list is copied because migrating a button may change the
    /// diagram's widgets.
    /// </summary>
    private void ConvertLegacyButtons()
    {
        if (this is PanelState)
        {
            return;
        }

        foreach (Button button in CollectionUtils.ToList(Diagram.GetAllWidgets<Button>(true, false, true)))
        {
            button.Behavior().MigrateLegacy(button);
        }
    }

    /// <summary>
    /// Resets handles on the main diagram, on each repeater's base diagram, and on every panel
    /// diagram of each dynamic panel.
    /// </summary>
    private void ResetDiagramHandles()
    {
        Diagram.ResetHandles();
        foreach (DiagramObject obj in DiagramObjectQuery.Flatten(DiagramObjects, false, true, false, true, false, false, null))
        {
            Repeater repeater = obj as Repeater;
            if (repeater != null)
            {
                repeater.BaseDiagram.ResetHandles();
            }

            DynamicPanel dynamicPanel = obj as DynamicPanel;
            if (dynamicPanel != null)
            {
                foreach (PanelDiagram panelDiagram in dynamicPanel.PanelDiagrams)
                {
                    panelDiagram.ResetHandles();
                }
            }
        }
    }

    /// <summary>
    /// Passes this object's fill and every flattened item's fills, shadow colours and set
    /// style-override fills to AddRecentFill. The loop ends once 18 new fills are counted or after
    /// the 1001st item, because visited is compared before it is incremented.
    /// </summary>
    public void CollectRecentFills()
    {
        if (Diagram == null)
        {
            return;
        }

        _recentFills.Clear();
        int visited = 0;
        AddRecentFill(CurrentStyleSet.FillProperty().Value);
        foreach (DiagramObject item in DiagramObjectQuery.Flatten(DiagramObjects, false, true, true, true, false, false, null))
        {
            AddRecentFill(item.ForeGroundFill);
            // Border fills are considered only for items where IsStateVisible is false.
            if (!item.IsStateVisible())
            {
                AddRecentFill(item.BorderFill);
            }

            AddRecentFill(item.Fill);
            if (item.OuterShadow.On)
            {
                AddRecentFill(item.OuterShadow.Color.ToFill());
            }

            if (item.InnerShadow.On)
            {
                AddRecentFill(item.InnerShadow.Color.ToFill());
            }

            if (item.TextShadow.On)
            {
                AddRecentFill(item.TextShadow.Color.ToFill());
            }

            foreach (StyleOverride style in CollectionUtils.Where(item.GetStyle().Overrides(), s => StyleExtensions.HasProperties(s)))
            {
                if (OverridableValues.IsSet(style.ForeGroundFillValue()))
                {
                    AddRecentFill(style.ForeGroundFill);
                }

                if (OverridableValues.IsSet(style.BorderFillValue()))
                {
                    AddRecentFill(style.BorderFill);
                }

                if (OverridableValues.IsSet(style.FillValue()))
                {
                    AddRecentFill(style.Fill);
                }

                if (OverridableValues.IsSet(style.OuterShadowValue()) && style.OuterShadow.On)
                {
                    AddRecentFill(style.OuterShadow.Color.ToFill());
                }

                if (OverridableValues.IsSet(style.InnerShadowValue()) && style.InnerShadow.On)
                {
                    AddRecentFill(style.InnerShadow.Color.ToFill());
                }

                if (OverridableValues.IsSet(style.TextShadowValue()) && style.TextShadow.On)
                {
                    AddRecentFill(style.TextShadow.Color.ToFill());
                }
            }

            DynamicPanel dynamicPanel = item as DynamicPanel;
            if (dynamicPanel != null)
            {
                foreach (PanelState panelState in dynamicPanel.PanelStates)
                {
                    AddRecentFill(panelState.CurrentStyleSet.FillProperty().Value);
                }
            }

            Repeater repeater = item as Repeater;
            if (repeater != null)
            {
                AddRecentFill(repeater.RepeaterChain.Fill());
                if (repeater.HasAltColor)
                {
                    AddRecentFill(repeater.RepeaterChain.AltFill());
                }
            }

            if (_recentFills.Count >= 18)
            {
                break;
            }

            if (visited++ >= 1000)
            {
                break;
            }
        }

        _recentFills.Clear();
    }

    /// <summary>
    /// Skips null and transparent fills, and counts a fill locally only when it is new to the
    /// shared Fill.RecentFills, so the limit of 18 counts distinct fills not seen before.
    /// </summary>
    private void AddRecentFill(Fill fill)
    {
        if (fill == null)
        {
            return;
        }

        if (fill.IsTransparent())
        {
            return;
        }

        if (!Fill.RecentFills.Add(fill))
        {
            return;
        }

        _recentFills.Add(fill);
    }

    /// <summary>
    /// True only when the tree has at least one non-empty child; an empty map or a tree of empty
    /// nodes gives false.
    /// </summary>
    public bool HasInteractions()
    {
        if (IxMap == null || IxMap.Tree.ChildCount() <= 0)
        {
            return false;
        }

        return CollectionUtils.Any(IxMap.Tree.Children, node => !node.IsEmpty());
    }

    public bool HasOnLoadEvent()
    {
        if (IxMap != null)
        {
            return !CollectionUtils.IsEmpty(IxMap.EventsOfType(IxEventType.OnLoad));
        }

        return false;
    }

    public virtual bool CanAnnotate
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// True when an annotation exists and at least one field in its template is not empty.
    /// </summary>
    public bool HasAnnotationValues
    {
        get
        {
            if (Annotation == null)
            {
                return false;
            }

            return CollectionUtils.Any(Annotation.Template().Fields(), field => !Annotation.IsFieldEmpty(field.PropertyNameId));
        }
    }

    /// <summary>
    /// Always null; this class provides no default annotation.
    /// </summary>
    public Annotation GetDefaultAnnotation()
    {
        return null;
    }

    public Annotation Annotation
    {
        get
        {
            return _annotation;
        }
        // Every non-null annotation has its source set when it is assigned.
        set
        {
            _annotation = value;
            if (_annotation != null)
            {
                _annotation.SetSource(StringResources.Get(35520));
            }
        }
    }

    /// <summary>
    /// Annotation must be set; there is no null check here.
    /// </summary>
    public object GetAnnotationValue(string name)
    {
        return Annotation.GetValue(name);
    }

    public event EventHandler IxEventsChanged
    {
        add
        {
            if (_ixEventsChanged == null)
            {
                _ixEventsChanged = new EventHandlerCollection();
            }

            _ixEventsChanged.Add(value, true);
        }
        remove
        {
            EventHandlerCollection handlers = _ixEventsChanged;
            if (handlers != null)
            {
                handlers.Remove(value);
            }
        }
    }

    /// <summary>
    /// Attaches the new map to this host, adds its event types to the subscribed set, and raises
    /// IxEventsChanged. The value must not be null, because Attach is called on it, and types from
    /// an earlier map stay subscribed.
    /// </summary>
    public IxEventsMap IxMap
    {
        get
        {
            return _ixMap;
        }
        set
        {
            _ixMap = value;
            _ixMap.Attach(this);
            _subscribedEventTypes.Add(CollectionUtils.Select(IxMap.Events(), ixEvent => ixEvent.EventType));
            EventHandlerCollection handlers = _ixEventsChanged;
            if (handlers != null)
            {
                handlers.Raise(this, EventArgs.Empty);
            }
        }
    }

    public IEnumerable<IxEventType> KnownEventTypes
    {
        get
        {
            return KNOWN_EVENT_TYPES;
        }
    }

    /// <summary>
    /// Iterates over a copy because Unsubscribe removes each type from the set.
    /// </summary>
    public void UnsubscribeAll()
    {
        foreach (IxEventType eventType in CollectionUtils.ToList(_subscribedEventTypes))
        {
            Unsubscribe(eventType);
        }
    }

    /// <summary>
    /// The map is changed only when the type was subscribed, so unknown types leave it alone.
    /// </summary>
    public void Unsubscribe(IxEventType eventType)
    {
        if (_subscribedEventTypes.Remove(eventType))
        {
            IxEventsMap map = IxMap;
            if (map != null)
            {
                map.RemoveEventType(eventType);
            }
        }
    }

    /// <summary>
    /// Adds the types of events added to the map since it was assigned; types are never removed
    /// here.
    /// </summary>
    public void UpdateIxMap()
    {
        _subscribedEventTypes.Add(CollectionUtils.Select(IxMap.Events(), ixEvent => ixEvent.EventType));
    }

    public override ObjectMetadata GetMetadata()
    {
        return _metadata;
    }

    /// <summary>
    /// Both interface views return the same owner object.
    /// </summary>
    ProjectObject IIxHost.GetIxOwner()
    {
        return GetOwnerObject();
    }

    ProjectObject IIxTarget.GetIxOwner()
    {
        return GetOwnerObject();
    }

    Guid IDocumentObject.PackageId
    {
        get
        {
            return PackageId;
        }
    }
}
}
