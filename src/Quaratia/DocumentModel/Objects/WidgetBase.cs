/*
 * Provides the shared model behind a diagram-hosting document object: it owns a DiagramModel, a
 * StyleChain that varies by adaptive view, an interaction map, an annotation model and a style
 * cache. Construction leaves the object in loading mode. OnLoadComplete then runs format upgrades,
 * id remapping, adaptive-view remapping and style completion, subscribes to diagram changes and
 * clears IsLoading. Styles are rebuilt through RebuildStyles and Update whenever the current
 * adaptive view or the stylesheet changes. Temporary style overrides go through ApplyOverride and
 * TrapOverrides. Dispose tears things down in numbered stages recorded in _disposeStage, which the
 * IsDisposing and IsDisposed checks read.
 */
using Quaratia.Platform;
using Quaratia.Platform.AxImageEngine;
using Quaratia.Platform.RichTextServices;
using Quaratia.Constants;
using Quaratia.Utils;
using Quaratia.DocumentModel.Interaction;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using AxColor = global::XrKJ.WrKo;
using static Quaratia.Utils.Extensions;
using PointD = global::Quaratia.Geometry.Vector2D;
using AxGraphics = global::lrbk.FrbA;
using PanelState = global::Quaratia.Diagram.Interface.PanelState;
using ModelObject = global::eI6b.FI6j;
using AdaptiveView = global::dln.ulx;
using DiagramObjectCollection = global::nF8.qFa;


namespace Quaratia.DocumentModel.Objects
{

    /// <summary>
    /// Base for pages, masters and panel states: the same load, style and interaction logic serves
    /// every subclass. Type checks such as "this is Page" or "this is Master" choose the
    /// subclass-specific branches.
    /// </summary>
    public abstract class WidgetBase : DocumentObject, ISupportsAdaptiveStyles, IEditFreezeComponent, IHasIx, IOwnedObject, IDiagramHolder {
        
        /// <summary>
        /// Event types returned by SupportedEvents. Every instance shares this one static array.
        /// </summary>
        private static readonly IxEventType[] WidgetEvents = new IxEventType[]
        {
            IxEventType.OnLoad,
            IxEventType.OnResize,
            IxEventType.OnScroll,
            IxEventType.OnScrollUp,
            IxEventType.OnScrollDown,
            IxEventType.OnClick,
            IxEventType.OnDoubleClick,
            IxEventType.OnContextMenu,
            IxEventType.OnMouseMove,
            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,
            IxEventType.OnAdaptiveViewChange
        };
        /// <summary>
        /// Created on the first subscription. Until then, raising and unsubscribing do nothing.
        /// </summary>
        private EventList _modified;
        /// <summary>
        /// Zero until Dispose runs, then set to 1000, 2000, 3000 and 4000 as each teardown step
        /// finishes. IsDisposing is true from 1000 on and IsDisposed from 4000 on.
        /// </summary>
        private int _disposeStage;
        private bool _isLoading;
        /// <summary>
        /// Diagnostic text. Dispose and Unload overwrite it with a timestamp and tick count, and
        /// Unload also adds a stack trace.
        /// </summary>
        public string DisposeInfo = StringTable.Get(302138);
        private DiagramModel _diagram;
        /// <summary>
        /// Holds the live style chain. While an override is active it holds a separate chain made
        /// by CreateOverrideStyles, and the Styles setter and SetSize act differently.
        /// </summary>
        protected Overridable<StyleChain> _styles = new Overridable<StyleChain>(null, true);
        private EventList<ChangedPropertiesEventArgs<PName>> _styleChanged;
        private AxStyle _myStyle;
        /// <summary>
        /// Per-adaptive-view styles keyed by view id. AdaptiveStyle creates entries on demand.
        /// After loading, entries may be null until OnLoadComplete removes them.
        /// </summary>
        internal readonly Dictionary<Guid, AxStyle> _gUIDtoBaseStyleUnfiltered = new Dictionary<Guid, AxStyle>();
        /// <summary>
        /// Id of the adaptive view the current Styles chain was built for. Update compares the
        /// incoming view id against it to decide whether the chain must be rebuilt.
        /// </summary>
        private Guid _currentAdaptiveViewGuid = AdaptiveView.JYNA;
        private StyleCache _styleCache;
        private AdaptiveViewSet _adaptiveViewSet;
        /// <summary>
        /// Used by pages to look up their view set in the document. Masters keep their own set in
        /// _adaptiveViewSet instead.
        /// </summary>
        internal Guid _adaptiveViewSetId = Guid.Empty;
        private readonly EventList<ValueChangedEventArgs<int>> _adaptiveViewSetChanged = new EventList<ValueChangedEventArgs<int>>();
        private EventList _resized;
        /// <summary>
        /// Keys built from a view snapshot. RemapAdaptiveViews uses them to move styles stored
        /// under old view ids onto the matching views of the current set.
        /// </summary>
        private List<AdaptiveViewKey> _adaptiveViewKeys = new List<AdaptiveViewKey>();
        /// <summary>
        /// When true at the end of loading, OnLoadComplete attaches the document's first adaptive
        /// view set to this page or master.
        /// </summary>
        public bool? UseDefaultAdaptiveViewSet;
        /// <summary>
        /// Enables RecordIdRemap and ApplyIdRemaps. While false, no remap data is collected.
        /// </summary>
        private bool _trackIdRemaps;
        /// <summary>
        /// Maps an object id to the id of its outermost containing object. It is created lazily by
        /// RecordIdRemap.
        /// </summary>
        private Dictionary<Guid, Guid> _idRemap;
        /// <summary>
        /// References handed up by nested widgets, so the root widget rewrites them with its merged
        /// remap table.
        /// </summary>
        private List<IdReference> _pendingReferences;
        public DeferredLoad PendingLoad;
        /// <summary>
        /// Scratch set used only during CollectUsedColors.
        /// </summary>
        private readonly TrackedSet<AxFill> _usedFills = new TrackedSet<AxFill>();
        private AnnotationModel _annotation;
        private EventList _ixMapChanged;
        private IxMap _ixMap;
        /// <summary>
        /// Event types known to be in IxMap. RemoveIxEvent only touches the map for types listed
        /// here.
        /// </summary>
        private readonly TrackedSet<IxEventType> _currentIxMapEventTypes = new TrackedSet<IxEventType>();
        private ViewportsModel _viewports;

        /// <summary>
        /// Starts in loading mode, so diagram add and remove notifications are ignored until
        /// OnLoadComplete clears the flag.
        /// </summary>
        protected WidgetBase(Guid id, Guid typeId) : base(id, typeId)
        {
            IsLoading = true;
        }

        public event EventHandler Modified
        {
            add
            {
                if (_modified == null)
                    _modified = new EventList();
                _modified.Add(value, true);
            }
            remove
            {
                // Reads the field once, so the null check and the Remove call act on the same
                // list.
                EventList modified = _modified;
                if (modified == null)
                    return;
                modified.Remove(value);
            }
        }

        /// <summary>
        /// Raising is a no-op when nobody has subscribed.
        /// </summary>
        private void OnModified(EventArgs e)
        {
            EventList modified = _modified;
            if (modified == null)
                return;
            modified.Raise(this, e);
        }

        /// <summary>
        /// True as soon as Dispose has started (stage 1000), not only after it finishes.
        /// </summary>
        private bool IsDisposing
        {
            get { return IsObjectDisposed() || _disposeStage > 0; }
        }

        /// <summary>
        /// True only once Dispose has passed the final stage (4000) or the base object reports
        /// itself disposed.
        /// </summary>
        private bool IsDisposed
        {
            get { return IsObjectDisposed() || _disposeStage >= 4000; }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; }
        }

        protected virtual DiagramModel CreateDiagram()
        {
            return new DiagramModel(this);
        }

        /// <summary>
        /// Tears down in a fixed order: diagram first, then the annotation, then the style
        /// references, then the base object. Each step updates _disposeStage, so IsDisposing and
        /// IsDisposed reflect how far teardown has got.
        /// </summary>
        public override void Dispose()
        {
            _disposeStage = 1000;
            if (Diagram != null)
            {
                // Handlers are detached before the diagram is disposed, so its collection no
                // longer calls back into this widget.
                UnsubscribeDiagramEvents();
                Diagram.Dispose();
                DisposeInfo = DateTime.Now.ToString() + StringTable.Get(221794) + Environment.TickCount.ToString();
                Diagram = null;
            }
            _disposeStage = 2000;
            if (Annotation != null)
                Annotation.Dispose();
            _disposeStage = 3000;
            // Dropping the style references here means the Styles getter must not be used after
            // this point; it throws once stage 4000 is reached.
            _styles = null;
            _myStyle = null;
            _disposeStage = 4000;
            base.Dispose();
        }

        /// <summary>
        /// Releases the secondary diagrams held by repeaters, dynamic panels and master references,
        /// but keeps the main diagram alive.
        /// </summary>
        public void DisposeRepeaterDiagrams()
        {
            if (Diagram == null)
                return;
            // The flattened objects are copied to a list first, so disposing them cannot disturb
            // the enumeration.
            List<DiagramObject> objects = DiagramObjectUtils.Flatten(Diagram.DiagramObjects, true, true, true, true, false, false, null)
                .Where(obj => obj is ReferenceDiagramObject || obj is DynamicPanel || obj is Repeater)
                .ToList();
            foreach (DiagramObject obj in objects)
            {
                // The type checks run in a fixed order, and each match ends with continue, so an
                // object is handled by the first branch it matches.
                Repeater repeater = obj as Repeater;
                if (repeater != null)
                {
                    repeater.Dispose();
                    continue;
                }
                DynamicPanel panel = obj as DynamicPanel;
                if (panel != null)
                {
                    foreach (PanelState state in panel.PanelStates)
                        state.Dispose();
                    continue;
                }
                ReferenceDiagramObject reference = obj as ReferenceDiagramObject;
                if (reference != null)
                    reference.DisposeMaster();
            }
        }

        #region Thumbnails

        /// <summary>
        /// Does nothing when the widget is not attached to a document or the document has no
        /// thumbnail for this id.
        /// </summary>
        private void InvalidateThumbnail()
        {
            if (GetDocument() == null)
                return;
            ThumbnailEntry thumbnail = GetDocument().FindThumbnail(GetId());
            if (thumbnail != null)
                thumbnail.MarkDirty(Diagram, false);
        }

        #endregion

        #region Screenshot Generation

        /// <summary>
        /// Renders the diagram at a size that GeometryHelper.Aspect derives from the diagram bounds
        /// with the values 256 and 16, then encodes it as JPEG. The bitmap is disposed in the
        /// finally block after Save has produced the stream.
        /// </summary>
        public Stream GenerateScreenshotStream()
        {
            RectD bounds = Diagram.GetBounds(false);
            AxBitmap ts = GenerateScreenshot(GeometryHelper.Aspect(bounds.Size, 256.0, 16.0), true);
            try
            {
                return ts.Save(AxImageFormat.Jpg, false);
            }
            finally
            {
                if (ts != null)
                    ts.Dispose();
            }
        }

        /// <summary>
        /// With a diagram that has objects, the thumbnail renderer does the work under a temporary
        /// repeater cache permission, which is released when the using block exits. Otherwise a
        /// blank bitmap of targetSize is filled with the default colour.
        /// </summary>
        public AxBitmap GenerateScreenshot(SizeD targetSize, bool hatchRepeaters = true)
        {
            if (Diagram != null && !DiagramObjects.IsEmpty())
            {
                using (RepeaterFunctions.WithTemporaryCachePermission(Diagram))
                {
                    return Diagram.RenderThumbnail(targetSize, true);
                }
            }
            AxGraphics graphics;
            AxBitmap bitmap = ImageEngine.GetInstance().CreateBitmap(targetSize, LineHeightOptions.Browser, out graphics, false, hatchRepeaters);
            AxColor background = AxColor.GetDefault();
            // The fill rectangle is built from targetSize plus one rather than targetSize itself.
            graphics.FFQD(background.mnQn(), (targetSize + 1d).ToRect());
            // The graphics context is disposed before returning; the caller owns only the bitmap.
            graphics.Dispose();
            return bitmap;
        }

        #endregion

        #region Diagram

        /// <summary>
        /// Called from OnLoadComplete once loading steps are done. UnsubscribeDiagramEvents is its
        /// counterpart in Dispose.
        /// </summary>
        private void SubscribeDiagramEvents()
        {
            Diagram.DiagramObjects.ItemAdded += OnDiagramObjectAdded;
            Diagram.DiagramObjects.ItemRemoved += OnDiagramObjectRemoved;
        }

        private void UnsubscribeDiagramEvents()
        {
            Diagram.DiagramObjects.ItemAdded -= OnDiagramObjectAdded;
            Diagram.DiagramObjects.ItemRemoved -= OnDiagramObjectRemoved;
        }

        /// <summary>
        /// Changes made while loading are ignored, so bulk population during load does not dirty
        /// the thumbnail.
        /// </summary>
        private void OnDiagramObjectAdded(object sender, CollectionEventArgs<DiagramObject> e)
        {
            if (!IsLoading)
                MarkNeedsScreenshotDirty(e.Value);
        }

        private void OnDiagramObjectRemoved(object sender, CollectionEventArgs<DiagramObject> e)
        {
            if (!IsLoading)
                MarkNeedsScreenshotDirty(e.Value);
        }

        /// <summary>
        /// Only text-bearing objects mark the thumbnail dirty; adding or removing other shapes
        /// leaves it as is.
        /// </summary>
        private void MarkNeedsScreenshotDirty(DiagramObject changedObj)
        {
            if (changedObj is ITextObject)
                GetThumbnail().MarkDirty(Diagram, false);
        }

        public DiagramModel Diagram
        {
            get { return _diagram; }
            // Only Dispose and Unload change it, both to null. After either, members that reach
            // Diagram.DiagramObjects will throw.
            private set { _diagram = value; }
        }

        IDiagram IDiagramHolder.Diagram {
            get { return Diagram; }
        }

        /// <summary>
        /// Goes straight through Diagram, so it needs a non-null diagram.
        /// </summary>
        public DiagramObjectCollection DiagramObjects {
            get { return Diagram.DiagramObjects; }
        }

        /// <summary>
        /// Records when and from where the diagram was dropped, then releases the reference. Unlike
        /// Dispose, it neither disposes the diagram nor detaches the collection handlers.
        /// </summary>
        public void Unload()
        {
            DisposeInfo = string.Concat(new string[]
            {
                DateTime.Now.ToString(),
                StringTable.Get(221794),
                Environment.TickCount.ToString(),
                Environment.NewLine,
                Environment.StackTrace
            });
            Diagram = null;
        }

        #endregion

        #region Style

        /// <summary>
        /// A new chain on every access: the widget's own style followed by the stylesheet default.
        /// GetStyles appends it after the adaptive-view styles.
        /// </summary>
        private StyleChain BaseStyles
        {
            get { return new StyleChain(new AxStyle[] { MyStyle, DefaultStyle }); }
        }

        public StyleChain Styles
        {
            get
            {
                // Prevents use of the style chain after teardown has finished.
                if (IsDisposed)
                    throw new Exception(StringTable.Get(302216));
                return _styles.Value;
            }
            set
            {
                // While overridden, the live chain is not replaced. Only the style fetched from
                // the incoming chain becomes a one-element chain, with notifications switched off,
                // so override edits do not raise StyleChanged.
                if (_styles.Overridden)
                {
                    StyleChain overridden = new StyleChain(new AxStyle[] { value.Get(StringTable.Get(302292)) });
                    overridden.SetNotify(false);
                    _styles.Value = overridden;
                    return;
                }
                // The old chain is unhooked before replacement, so a discarded chain cannot keep
                // raising StyleChanged through this widget.
                if (_styles.Value != null && !_styles.Overridden)
                    _styles.Value.PropertiesChanged -= OnStylesChanged;
                _styles.Value = value;
                // Only non-overridden chains are hooked to OnStylesChanged.
                if (_styles.Value != null && !_styles.Overridden)
                    _styles.Value.PropertiesChanged += OnStylesChanged;
            }
        }

        private void OnStylesChanged(object sender, ChangedPropertiesEventArgs<PName> e)
        {
            RaiseStyleChanged(e);
        }

        public event EventHandler<ChangedPropertiesEventArgs<PName>> StyleChanged
        {
            add
            {
                if (_styleChanged == null)
                    _styleChanged = new EventList<ChangedPropertiesEventArgs<PName>>();
                _styleChanged.Add(value, true);
            }
            remove
            {
                EventList<ChangedPropertiesEventArgs<PName>> styleChanged = _styleChanged;
                if (styleChanged == null)
                    return;
                styleChanged.Remove(value);
            }
        }

        /// <summary>
        /// Invalidates the chain first, so handlers that read Styles see freshly resolved values. A
        /// null argument is replaced with empty event args.
        /// </summary>
        public void RaiseStyleChanged(ChangedPropertiesEventArgs<PName> e = null)
        {
            Styles.Invalidate();
            EventList<ChangedPropertiesEventArgs<PName>> styleChanged = _styleChanged;
            if (styleChanged == null)
                return;
            styleChanged.Raise(this, e ?? new ChangedPropertiesEventArgs<PName>());
        }

        /// <summary>
        /// A widget with no root, or with no current adaptive view, falls back to CurrentStyles.
        /// Both paths end in GetStyles for the current view.
        /// </summary>
        private void RebuildStyles()
        {
            if (WidgetBaseExtensions.GetRoot(this) == null)
            {
                Styles = CurrentStyles;
                return;
            }
            AdaptiveView view = CurrentAdaptiveView;
            Styles = view != null ? GetStyles(view) : CurrentStyles;
        }

        /// <summary>
        /// Setting the own style rebuilds the chain, because BaseStyles captures MyStyle at build
        /// time.
        /// </summary>
        internal AxStyle MyStyle {
            get { return _myStyle; }
            set {
                _myStyle = value;
                RebuildStyles();
            }
        }
        
        private Stylesheet StyleSheet {
            get { return GetDocument().PageStyleSheet; }
        }
        
        /// <summary>
        /// Reads the document's page stylesheet, so it needs the widget to be attached to a
        /// document.
        /// </summary>
        protected virtual AxStyle DefaultStyle {
            get { return StyleSheet.DefaultStyle; }
        }

        /// <summary>
        /// Returns whether refreshing the own style and every adaptive style changed the chain's
        /// version. StyleChanged is raised only in that case.
        /// </summary>
        public bool UpdateStylesFromStyleSheet()
        {
            Guid version = Styles.GetVersion().Value;
            MyStyle.Refresh(null);
            if (UsesAdaptiveStyles)
            {
                // Visits only views that already have a style. HasAdaptiveStyle filters first, so
                // GetAdaptiveStyle never misses.
                foreach (AxStyle style in WidgetBaseExtensions.AdaptiveViewIds(this).Where(HasAdaptiveStyle).Select(GetAdaptiveStyle))
                    style.Refresh(null);
            }
            if (Styles.GetVersion().Value == version)
                return false;
            RaiseStyleChanged(null);
            return true;
        }

        /// <summary>
        /// Font texture caches are cleared on the own style and, when adaptive views are in use, on
        /// each existing per-view style.
        /// </summary>
        public void ClearStyleBasedCaches()
        {
            MyStyle.ClearFontTextureCaches();
            if (!UsesAdaptiveStyles)
                return;
            foreach (AxStyle style in WidgetBaseExtensions.AdaptiveViewIds(this).Where(HasAdaptiveStyle).Select(GetAdaptiveStyle))
                style.ClearFontTextureCaches();
        }

        /// <summary>
        /// The base style of the first chain entry whose base-style property is overridden. First
        /// throws when no entry sets one.
        /// </summary>
        public AxStyle EffectiveBaseStyle
        {
            get
            {
                return (AxStyle)Styles.First(style => StylePropertyExtensions.Overridden(style.GetBaseStyleProperty())).BaseStyle;
            }
        }

        public bool EditAllAdaptive
        {
            get { return GetDocument().EditAllAdaptive; }
        }

        /// <summary>
        /// Null when the container has no adaptive view set. Otherwise the view is looked up by the
        /// id the current chain was built for.
        /// </summary>
        public AdaptiveView CurrentAdaptiveView
        {
            get
            {
                if (!UsesAdaptiveStyles)
                    return null;
                return WidgetBaseExtensions.FindAdaptiveView(this, _currentAdaptiveViewGuid);
            }
        }

        /// <summary>
        /// Calling AdaptiveStyle creates an empty style for any view that lacks one, so enumerating
        /// this adds entries to _gUIDtoBaseStyleUnfiltered.
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, AxStyle>> AdaptiveStylesByView
        {
            get { return WidgetBaseExtensions.AdaptiveViews(this).Select(ToAdaptiveStylePair); }
        }

        /// <summary>
        /// Passes the document's current view, or null without adaptive views, to the base class
        /// Update rather than to the overload below.
        /// </summary>
        public void UpdateAdaptiveView(bool recursive = true, bool forceUpdate = false, bool stylesChanged = false, bool notify = true)
        {
            AdaptiveView view = UsesAdaptiveStyles ? GetDocument().CurrentAdaptiveView : null;
            base.Update(UpdateInfo.Normal(view, recursive, forceUpdate, stylesChanged, notify));
        }

        /// <summary>
        /// Rebuilds styles when forced or when the view id differs from the one last used. Example:
        /// with the chain built for view A and info.View being B, the chain is rebuilt, the id
        /// becomes B and the diagram is updated even when Recursive is false. With A again and no
        /// flags set, nothing happens.
        /// </summary>
        public void Update(UpdateInfo info)
        {
            AdaptiveView view = info.View ?? CurrentAdaptiveView;
            Guid viewId = AdaptiveViewExtensions.GetId(view);
            bool viewChanged = viewId != _currentAdaptiveViewGuid;
            if (info.Force | viewChanged)
            {
                _currentAdaptiveViewGuid = viewId;
                // Under an override, the resolved current-view properties are copied into the
                // override head instead of replacing the chain, so the override layer survives the
                // view switch.
                if (_styles.Overridden)
                    Styles.Head.Apply(CurrentStyles.Resolve(AxStyle.AllProperties), true, true);
                else
                    RebuildStyles();
                // A full StyleChanged is raised only when styles changed. A plain view switch just
                // invalidates cached values.
                if (info.StylesChanged)
                    RaiseStyleChanged(null);
                else
                    Styles.Invalidate();
            }
            else if (info.StylesChanged)
            {
                RebuildStyles();
            }
            if (info.Recursive | viewChanged)
                Diagram.Update(info);
        }

        /// <summary>
        /// A null reference returns the widget to its plain current-view chain. Otherwise an extra
        /// style whose only role is to carry the base-style reference goes on top of that chain.
        /// Either way StyleChanged is raised.
        /// </summary>
        public void ApplyBaseStyle(StyleReference baseStyle)
        {
            StyleChain styles;
            if (baseStyle == null)
            {
                styles = CurrentStyles;
            }
            else
            {
                StyleChain current = CurrentStyles;
                AxStyle style = new AxStyle(GetOwner(), StringTable.Get(293456), false);
                style.BaseStyle = baseStyle;
                styles = StyleExtensions.WithStyle(current, style, false);
            }
            Styles = styles;
            RaiseStyleChanged(null);
        }

        /// <summary>
        /// With an explicit cache, only the diagram is updated against it. Otherwise the stylesheet
        /// refresh, the cache update and the diagram update all run, because | does not
        /// short-circuit. Any change, or a change in the set of cached keys, marks the widget
        /// dirty.
        /// </summary>
        public bool UpdateStyleCache(bool clearSeenObjects = true, StyleCacheBase cache = null)
        {
            if (cache != null)
                return Diagram.UpdateStyles(cache);
            bool changed = UpdateStylesFromStyleSheet() | StyleCache.Update(GetDocument().StyleSheet, true) | Diagram.UpdateStyles(StyleCache);
            if (clearSeenObjects)
                ReferenceDiagramObject.ALREADY_SEEN_TO_UPDATE.Clear();
            // A snapshot of the keys before UpdateStyleCacheEntries, so styles the widget starts
            // or stops using count as a change.
            List<Guid> keys = StyleCache.Props.Keys.ToList();
            UpdateStyleCacheEntries();
            bool result = changed | !keys.HasSameItems(StyleCache.Props.Keys, false);
            if (result)
                SetDirty(true);
            return result;
        }

        private void UpdateStyleCacheEntries()
        {
            WidgetBaseExtensions.CollectStyles(StyleCache, DiagramObjects, GetDocument().StyleSheet.DefaultStyle, false);
        }

        public StyleCache StyleCache
        {
            get { return _styleCache; }
            private set { _styleCache = value; }
        }

        public bool IsStyleCached(DiagramObject obj)
        {
            return StyleCache.Contains(obj.GetStyle());
        }

        /// <summary>
        /// A null view skips the widget's own check. An existing but empty style for the view does
        /// not count, and the diagram decides instead.
        /// </summary>
        public bool HasAdaptiveStyleFor(AdaptiveView view)
        {
            if (view != null && !StyleExtensions.IsNullOrEmpty((_gUIDtoBaseStyleUnfiltered.TryGetValue(view.Id, out var found534) ? found534 : null)))
                return true;
            return Diagram.HasAdaptiveStyleFor(view);
        }

        /// <summary>
        /// Turns on an override under a new or given key for this widget and its diagram. Disposing
        /// the returned object disables the same key, so the caller should dispose it to leave
        /// override mode.
        /// </summary>
        public IDisposable TrapOverrides(int? rootKey = default)
        {
            int key = rootKey ?? OverrideKeys.Next();
            ApplyOverride(new OverrideRequest(OverridableAction.Override, key, true, true));
            return new DisposableAction(() => ApplyOverride(new OverrideRequest(OverridableAction.Disable, key, true, true)), null);
        }

        /// <summary>
        /// Ignored after disposal. On a reset, the head of the override chain is refilled from the
        /// current-view styles before the diagram receives the same request.
        /// </summary>
        public void ApplyOverride(OverrideRequest request)
        {
            if (IsObjectDisposed())
                return;
            _styles.Apply(request, CreateOverrideStyles);
            if (request.Reset)
                _styles.Reset(request.Key, ApplyCurrentStylesToHead);
            Diagram.ApplyOverride(request);
        }

        /// <summary>
        /// Returns null, with nothing changed, when the view is already current or when both views
        /// are default. Otherwise it switches the document-wide active view, updates recursively,
        /// and returns a disposable that restores the previous view and updates again.
        /// </summary>
        public IDisposable PushAdaptiveView(AdaptiveView view = null)
        {
            if (view == CurrentAdaptiveView)
                return null;
            if (AdaptiveViewExtensions.IsDefault(view) && AdaptiveViewExtensions.IsDefault(CurrentAdaptiveView))
                return null;
            AxDocument doc = GetDocument();
            AdaptiveView oldView = doc.GetActiveAdaptiveView();
            // A null view means the document's default view.
            doc.SetActiveAdaptiveView(view ?? doc.DefaultAdaptiveView);
            UpdateAdaptiveView(true, false, false, true);
            return new DisposableAction(() =>
            {
                doc.SetActiveAdaptiveView(oldView);
                UpdateAdaptiveView(true, false, false, true);
            }, null);
        }

        private StyleChain CurrentStyles
        {
            get { return GetStyles(CurrentAdaptiveView); }
        }

        /// <summary>
        /// Puts the view-specific styles ahead of BaseStyles. Example: if StylesForView yields the
        /// styles of views X then Y, the chain is X, Y, MyStyle, DefaultStyle.
        /// </summary>
        internal StyleChain GetStyles(AdaptiveView view)
        {
            return new StyleChain(StylesForView(view).Chain(BaseStyles));
        }

        /// <summary>
        /// Starts at the given view and steps to view.gYNn() until it reaches null or a default
        /// view; the default view contributes no style. AdaptiveStyle creates empty styles for
        /// views that have none.
        /// </summary>
        internal IEnumerable<AxStyle> StylesForView(AdaptiveView adaptiveView)
        {
            for (AdaptiveView view = adaptiveView; view != null && !view.Default; view = view.gYNn())
                yield return AdaptiveStyle(view.Id);
        }

        public bool HasAdaptiveStyle(Guid id)
        {
            return _gUIDtoBaseStyleUnfiltered.ContainsKey(id);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id. Callers check HasAdaptiveStyle first.
        /// </summary>
        public AxStyle GetAdaptiveStyle(Guid id)
        {
            return _gUIDtoBaseStyleUnfiltered[id];
        }

        #endregion

        #region Resources

        /// <summary>
        /// Creates an empty style the first time a view id is asked for, so callers always get a
        /// usable style.
        /// </summary>
        public AxStyle AdaptiveStyle(Guid id)
        {
            if (!_gUIDtoBaseStyleUnfiltered.ContainsKey(id))
              _gUIDtoBaseStyleUnfiltered[id] = new AxStyle(GetOwner(), StringTable.Get(302334), false);
            
            return _gUIDtoBaseStyleUnfiltered[id];
        }
        
        /// <summary>
        /// Writes properties either to every view or to the current one. With EditAllAdaptive, the
        /// names are first removed from every per-view style and the values go into BaseStyles, so
        /// all views inherit them. Otherwise they go into the current chain only.
        /// </summary>
        public void ApplyProperties(List<StyleProperty> props, bool useStyleDefaults = false)
        {
            StyleProperty<Guid> baseStyle = StyleExtensions.FindBaseStyleProperty(props);
            IEnumerable<PName> source = null;
            // When a base-style property is present, it is moved to the front of the caller's
            // list, so the base style is applied before the properties that refine it. The list
            // itself is modified.
            if (StylePropertyExtensions.Overridden(baseStyle))
            {
                if (useStyleDefaults)
                {
                    // With style defaults requested, the property names of the referenced
                    // stylesheet style are passed on. If that style is not found, the empty name
                    // list is used.
                    AxStyle fromStyleSheet = StyleSheet.FindStyle(baseStyle.Value, true);
                    source = fromStyleSheet != null
                        ? StyleExtensions.ToNameList(StyleExtensions.GetNames(fromStyleSheet.Props))
                        : Stylesheet.EmptyPropertyNames;
                }
                props.Remove((StyleProperty)baseStyle);
                props.Insert(0, (StyleProperty)baseStyle);
            }
            if (EditAllAdaptive)
            {
                ClearAdaptiveProperties(StyleExtensions.Overridden(props).Select(prop => prop.Name));
                BaseStyles.SetProperties(props, source, null);
                RaiseStyleChanged(null);
                // Returns early after raising StyleChanged itself. The per-view path relies on the
                // chain's own notification.
                return;
            }
            Styles.SetProperties(props, source, null);
        }

        #endregion

        #region Adaptive Views

        public Guid AdaptiveViewSetId
        {
            get
            {
                return WidgetBaseExtensions.AdaptiveViewSetId(this);
            }
        }

        /// <summary>
        /// A page looks its set up in the document by id; a master holds its own set; any other
        /// container yields null, which turns adaptive styles off.
        /// </summary>
        public AdaptiveViewSet AdaptiveViewSet
        {
            get
            {
                Page page = GetContainer() as Page;
                if (page != null)
                    return GetDocument().GetAdaptiveViewSet(page._adaptiveViewSetId);
                Master master = GetContainer() as Master;
                if (master != null)
                    return master._adaptiveViewSet;
                return null;
            }
        }

        public bool UsesAdaptiveStyles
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
        /// Has an effect only on a Master. The event carries old and new view counts, with -1
        /// meaning no set, and fires before the field changes, so handlers still see the old set.
        /// </summary>
        public void SetAdaptiveViewSet(AdaptiveViewSet viewSet)
        {
            if (!(this is Master))
                return;
            AdaptiveViewSet oldSet = _adaptiveViewSet;
            int oldCount = oldSet != null ? oldSet.Count() : -1;
            int newCount = viewSet != null ? viewSet.Count() : -1;
            _adaptiveViewSetChanged.Raise(this, new ValueChangedEventArgs<int>(oldCount, newCount));
            _adaptiveViewSet = viewSet;
        }

        /// <summary>
        /// Has an effect only on a Page. It snapshots the old set's views before switching ids. If
        /// IsSameSet matches old and new, it rebuilds the view keys from that snapshot and moves
        /// per-view styles onto the matching views. Counts use -1 for no set, and the event fires
        /// after the switch.
        /// </summary>
        public void SetAdaptiveViewSetId(Guid id)
        {
            if (!(this is Page))
                return;
            int oldCount = -1;
            int newCount = -1;
            AdaptiveViewSnapshot snapshot = new AdaptiveViewSnapshot();
            AdaptiveViewSet oldSet = null;
            if (UsesAdaptiveStyles)
            {
                oldSet = GetDocument().GetAdaptiveViewSet(AdaptiveViewSetId);
                oldCount = oldSet != null ? oldSet.Count() : -1;
                snapshot = AdaptiveViewKey.CreateSnapshot(oldSet.AdaptiveViews);
            }
            _adaptiveViewSetId = id;
            if (UsesAdaptiveStyles)
            {
                AdaptiveViewSet newSet = GetDocument().GetAdaptiveViewSet(AdaptiveViewSetId);
                newCount = newSet != null ? newSet.Count() : -1;
                if (AdaptiveViewSet.IsSameSet(oldSet, newSet))
                {
                    _adaptiveViewKeys = AdaptiveViewKey.FromSnapshot(snapshot).ToList();
                    RemapAdaptiveViews();
                }
            }
            _adaptiveViewSetChanged.Raise(this, new ValueChangedEventArgs<int>(oldCount, newCount));
        }

        #endregion

        #region Resize

        public event EventHandler Resized
        {
            add
            {
                if (_resized == null)
                    _resized = new EventList();
                _resized.Add(value, true);
            }
            remove
            {
                EventList resized = _resized;
                if (resized == null)
                    return;
                resized.Remove(value);
            }
        }

        /// <summary>
        /// Protected virtual, so subclasses can react to size changes. Raising is a no-op without
        /// subscribers.
        /// </summary>
        protected virtual void OnResized(EventArgs e)
        {
            EventList resized = _resized;
            if (resized == null)
                return;
            resized.Raise(this, e);
        }

        public SizeD Size {
            get {
              return Styles.Size;
            }
        }

        /// <summary>
        /// A no-op when the size is unchanged. Resized is raised only outside override mode, so
        /// temporary sizes under an override do not notify listeners.
        /// </summary>
        public void SetSize(SizeD size)
        {
            if (Styles.Size != size)
            {
                Styles.Size = size;
                if (!_styles.Overridden)
                    OnResized(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The current view's own size when a view is active; otherwise the style-defined Size.
        /// </summary>
        public SizeD EditableSize
        {
            get
            {
                var currentAdaptiveView = CurrentAdaptiveView;
                return ReferenceEquals(currentAdaptiveView, null) ? 
                  Size : 
                  currentAdaptiveView.Size;
            }
        }
        #endregion

        #region Adaptive Styles

        private void ClearAdaptiveProperties(IEnumerable<PName> names)
        {
            // The names are materialised once, because they are applied to every per-view style.
            List<PName> list = names.ToList();
            foreach (AxStyle style in _gUIDtoBaseStyleUnfiltered.Values)
                style.RemoveProperties(list);
        }

        private void ClearAdaptiveStyleOverrides()
        {
            foreach (AxStyle style in _gUIDtoBaseStyleUnfiltered.Values)
                style.Overrides = false;
        }

        /// <summary>
        /// For each stored key, finds the matching view in the current set and moves its style when
        /// the id differs. Keys without a matching view are left untouched. Returns whether
        /// anything moved.
        /// </summary>
        public bool RemapAdaptiveViews()
        {
            bool remapped = false;
            AdaptiveViewSet viewSet = WidgetBaseExtensions.AdaptiveViewSet(this);
            if (viewSet != null)
            {
                foreach (AdaptiveViewKey key in _adaptiveViewKeys)
                {
                    AdaptiveView view = viewSet.FindView(key);
                    if (view != null && key.ViewId != view.Id)
                    {
                        remapped = true;
                        MoveAdaptiveStyle(key.ViewId, view.Id);
                    }
                }
            }
            return remapped;
        }

        /// <summary>
        /// Moves a per-view style to a new view id, merging with any existing target. Example:
        /// source sets colour red; target sets colour blue and width 10. The source style object
        /// ends up under toId with colour blue and width 10, because target properties are
        /// re-applied on top. The source entry is then removed. Diagram objects are told to move
        /// their styles either way.
        /// </summary>
        public void MoveAdaptiveStyle(Guid fromId, Guid toId)
        {
            if (_gUIDtoBaseStyleUnfiltered.ContainsKey(fromId) && fromId != toId)
            {
                if (_gUIDtoBaseStyleUnfiltered.ContainsKey(toId) && !_gUIDtoBaseStyleUnfiltered[toId].IsEmpty())
                {
                    List<StyleProperty> existing = _gUIDtoBaseStyleUnfiltered[toId].GetProperties().ToList();
                    _gUIDtoBaseStyleUnfiltered[toId] = AdaptiveStyle(fromId);
                    foreach (StyleProperty prop in existing)
                        _gUIDtoBaseStyleUnfiltered[toId][prop.Name] = prop;
                }
                else
                {
                    _gUIDtoBaseStyleUnfiltered[toId] = AdaptiveStyle(fromId);
                }
                _gUIDtoBaseStyleUnfiltered.Remove(fromId);
            }
            foreach (DiagramObject obj in DiagramObjects)
                obj.MoveAdaptiveStyle(fromId, toId);
        }

        /// <summary>
        /// Flattens the given view's whole style chain into BaseStyles so every view inherits it,
        /// clears per-view override flags, then has each top-level diagram object do the same.
        /// </summary>
        public void CopyViewToAll(AdaptiveView view)
        {
            BaseStyles.SetProperties(StyleExtensions.CollectProperties(StylesForView(view)), null, null);
            ClearAdaptiveStyleOverrides();
            foreach (DiagramObject obj in DiagramObjects)
                obj.CopyViewToAll(view, false);
        }

        #endregion

        #region Descendants

        /// <summary>
        /// Adds the states of dynamic panels after the base descendants, since panel states hold
        /// their own diagrams.
        /// </summary>
        public override IEnumerable<DocumentObject> GetDescendants(bool includeSelf = false)
        {
            foreach (DocumentObject obj in base.GetDescendants(includeSelf))
                yield return obj;
            foreach (PanelState state in Diagram.GetObjects<DynamicPanel>(true, false, true).CollectMany(panel => panel.PanelStates, false))
                yield return state;
        }

        /// <summary>
        /// Also walks into each referenced master and its masters recursively, after this widget's
        /// own descendants.
        /// </summary>
        public IEnumerable<DocumentObject> GetDescendantsWithMasters(bool includeSelf)
        {
            foreach (DocumentObject obj in GetDescendants(includeSelf))
                yield return obj;
            foreach (DocumentObject obj in Diagram.GetObjects<ReferenceDiagramObject>(true, true, true).CollectMany(rdo => rdo.ReferredMaster.GetDescendantsWithMasters(true), false))
                yield return obj;
        }

        #endregion

        #region Index Generation

        /// <summary>
        /// Refreshes cache entries, then gathers font families from every text object. When an
        /// object's family is indeterminate, each text run's family is taken instead. The set is
        /// saved with the style cache into the package.
        /// </summary>
        private FontUsageResult SaveFontUsage()
        {
            UpdateStyleCacheEntries();
            var fonts = new TrackedSet<string>();
            foreach (DiagramObject obj in DiagramObjectUtils.Flatten(DiagramObjects, true, false, false, true, false, false, null).OfType<IHasText>().Cast<DiagramObject>())
            {
                StyleProperty<string> fontFamily = obj.GetStyle().WmxH();
                if (fontFamily.Indeterminate)
                    fonts.Add(obj.AttributedString.GetRuns().Select(run => run.Family));
                else
                    fonts.Add(fontFamily.Value);
            }
            return StyleCache.Save(fonts, GetPackage());
        }

        #endregion

        #region Loading

        /// <summary>
        /// Does nothing unless tracking is on. It climbs from obj.TopParent while the object is
        /// contained and maps obj.EmsJ() to the outermost object's EmsJ().
        /// </summary>
        public void RecordIdRemap(DiagramObject obj)
        {
            if (!_trackIdRemaps)
                return;
            if (_idRemap == null)
                _idRemap = new Dictionary<Guid, Guid>();
            DiagramObject container = obj.TopParent;
            while (container.IsContained)
                container = container.TopParent;
            _idRemap[obj.EmsJ()] = container.EmsJ();
        }

        /// <summary>
        /// Finishes loading in a fixed order: deferred data, id remaps, version upgrades, connector
        /// set-up, diagram preparation and completion, adaptive-view remapping, style completion,
        /// event subscription and cache set-up. IsLoading is cleared only after these, and the
        /// default view-set steps run after that.
        /// </summary>
        protected override void OnLoadComplete()
        {
            // Deferred content is completed first, so the later steps see the full diagram.
            if (PendingLoad != null)
            {
                PendingLoad.Complete();
                PendingLoad = null;
            }
            if (_trackIdRemaps)
                ApplyIdRemaps();
            // Older files can store null per-view styles; they are removed before any step reads
            // the dictionary.
            if (GetFileVersion() < FileVersions.NullStyleCleanup)
            {
                foreach (Guid id in _gUIDtoBaseStyleUnfiltered.Keys.ToList())
                {
                    if (_gUIDtoBaseStyleUnfiltered[id] == null)
                        _gUIDtoBaseStyleUnfiltered.Remove(id);
                }
                UpgradeLegacyInteractions();
            }
            // Flagged connectors are initialised in one batch, then their flags are cleared so the
            // work is not repeated.
            List<Connector> connectors = Diagram.GetObjects<Connector>(true, false, true).Where(con => con.MustInitializeSegments).ToList();
            Connector.BatchInitializeSegments(connectors, false);
            foreach (Connector connector in connectors)
                connector.MustInitializeSegments = false;
            // Diagrams are prepared before the main diagram completes loading.
            PrepareDiagrams();
            Diagram.CompleteLoad();
            if (GetFileVersion() < FileVersions.ImageAlignmentFix)
            {
                UpgradeLegacyButtons();
                Stylesheet.FixImageAlignment(MyStyle, Styles.ImageAlignment);
            }
            bool remapped = RemapAdaptiveViews();
            // Finds which view's style object is the head of the loaded chain. If no remap
            // happened and that view is the document's current one, it is adopted as current, so
            // the next Update does not treat it as a view change.
            AxStyle head = Styles.Head;
            Guid headViewId = AdaptiveView.JYNA;
            foreach (KeyValuePair<Guid, AxStyle> pair in _gUIDtoBaseStyleUnfiltered)
            {
                if (pair.Value == head)
                {
                    headViewId = pair.Key;
                    break;
                }
            }
            if (!remapped && AdaptiveViewExtensions.GetId(GetDocument().CurrentAdaptiveView) == headViewId)
                _currentAdaptiveViewGuid = headViewId;
            MyStyle.CompleteLoad();
            // Null entries are removed again here; the earlier pass runs only for older files.
            foreach (Guid id in _gUIDtoBaseStyleUnfiltered.Keys.ToList())
            {
                AxStyle style = _gUIDtoBaseStyleUnfiltered[id];
                if (style == null)
                    _gUIDtoBaseStyleUnfiltered.Remove(id);
                else
                    style.CompleteLoad();
            }
            // Subscription waits until now, so loading steps do not trigger thumbnail
            // invalidation.
            SubscribeDiagramEvents();
            Diagram.SetStyleCache(StyleCache);
            UpdateStyleCacheEntries();
            base.OnLoadComplete();
            if (GetFileVersion() < FileVersions.ThumbnailRefresh)
                InvalidateThumbnail();
            // Files older than the current format are marked dirty, so saving writes them in the
            // current format.
            if (GetFileVersion() < FileVersions.GetCurrent())
                SetDirty(true);
            IsLoading = false;
            if (UseDefaultAdaptiveViewSet.HasValue && UseDefaultAdaptiveViewSet.Value)
            {
                if (this is Page)
                {
                    // First throws when the document has no view sets. A master gets a copy with
                    // fresh ids, so its views are independent of the document set, followed by a
                    // remap.
                    _adaptiveViewSetId = GetDocument().AdaptiveViewSets.First().Id;
                }
                else if (this is Master)
                {
                    _adaptiveViewSet = CopyAdaptiveViewSet(GetDocument().AdaptiveViewSets.First(), this, out _);
                    RemapAdaptiveViews();
                }
                // For older files, image alignment is corrected in each per-view style that has
                // properties, both on this widget and on every panel state of its dynamic panels.
                if (GetFileVersion() < FileVersions.ImageAlignmentFix && AdaptiveViewSet != null)
                {
                    foreach (AdaptiveView view in AdaptiveViewSet)
                    {
                        AxStyle style = (_gUIDtoBaseStyleUnfiltered.TryGetValue(view.Id, out var found1046) ? found1046 : null);
                        if (StyleExtensions.HasProperties(style))
                            Stylesheet.FixImageAlignment(style, GetStyles(view).ImageAlignment);
                    }
                    foreach (DynamicPanel panel in Diagram.GetObjects<DynamicPanel>(true, false, true))
                    {
                        foreach (PanelState state in panel.PanelStates)
                        {
                            foreach (AdaptiveView view in AdaptiveViewSet)
                            {
                                AxStyle style = state._gUIDtoBaseStyleUnfiltered.GetValueOrDefault(view.Id, null);
                                if (StyleExtensions.HasProperties(style))
                                    Stylesheet.FixImageAlignment(style, state.GetStyles(view).ImageAlignment);
                            }
                        }
                    }
                }
                foreach (ReferenceDiagramObject rdo in Diagram.GetObjects<ReferenceDiagramObject>(true, false, true))
                {
                    Master referredMaster = rdo.ReferredMaster;
                    if (referredMaster == null || !referredMaster.UsesAdaptiveStyles)
                        continue;
                    Dictionary<AdaptiveView, PointD> viewToOriginalLocation = null;
                    // When the master's background behaviour differs from the reference's flag,
                    // per-view locations are recorded before conversion, since ConvertMasterView
                    // may move the reference.
                    if ((referredMaster.GetBehavior().IsBackground() && !rdo.IsBackground) || (!referredMaster.GetBehavior().IsBackground() && rdo.IsBackground))
                    {
                        viewToOriginalLocation = new Dictionary<AdaptiveView, PointD>();
                        WidgetBaseExtensions.ForEachAdaptiveView(this, view => viewToOriginalLocation[view] = rdo.GetLocation(view), true);
                    }
                    // The flag is captured once because ConvertMasterView can change it while
                    // views are still being processed.
                    bool wasRdoBackground = rdo.IsBackground;
                    WidgetBaseExtensions.ForEachAdaptiveView(this, view => ConvertMasterView(rdo, wasRdoBackground, referredMaster, view, viewToOriginalLocation), true);
                }
            }
            if (GetFileVersion() < FileVersions.RepeaterActionUpgrade)
                ConvertLegacyRepeaterActions();
        }

        /// <summary>
        /// Built lazily, so each enumeration walks the diagram again. It includes every object with
        /// interactions, plus this widget's own map.
        /// </summary>
        private IEnumerable<IxAction> AllActions
        {
            get
            {
                return Diagram.GetObjects<DiagramObject>(true, true, true)
                    .Where(obj => obj.HasIx())
                    .Select(obj => (IHasIx)obj)
                    .Concat(new IHasIx[] { this })
                    .CollectMany(hasIx => hasIx.IxMap.GetActions(), false);
            }
        }

        /// <summary>
        /// Skips panel states. Two passes are needed: add-filter and add-sort actions fill the
        /// registry first, then remove actions convert against it, so a remove can find the add it
        /// pairs with.
        /// </summary>
        private void ConvertLegacyRepeaterActions()
        {
            if (this is PanelState)
                return;
            var registry = new Registry<Guid, Guid, string>();
            AllActions.ForEach(action =>
            {
                IxAddFilterToRepeaterAction addFilter = action as IxAddFilterToRepeaterAction;
                if (addFilter != null)
                {
                    addFilter.ConvertLegacy(registry);
                    return;
                }
                IxAddSortToRepeaterAction addSort = action as IxAddSortToRepeaterAction;
                if (addSort != null)
                    addSort.ConvertLegacy(registry);
            });
            AllActions.ForEach(action =>
            {
                IxRemoveFilterFromRepeaterAction removeFilter = action as IxRemoveFilterFromRepeaterAction;
                if (removeFilter != null)
                {
                    removeFilter.ConvertLegacy(registry);
                    return;
                }
                IxRemoveSortFromRepeaterAction removeSort = action as IxRemoveSortFromRepeaterAction;
                if (removeSort != null)
                    removeSort.ConvertLegacy(registry);
            });
        }

        /// <summary>
        /// Copies the set under a new id and gives each view a new id, recorded in idMap. Base-view
        /// links are then rewritten through the map. Example: views a and b, with b based on a,
        /// become a' and b', with b' based on a'. A base id outside the copy becomes
        /// AdaptiveView.JYNA.
        /// </summary>
        public static AdaptiveViewSet CopyAdaptiveViewSet(object source, object owner, out Dictionary<Guid, Guid> idMap)
        {
            AdaptiveViewSet copy = (AdaptiveViewSet)((ModelObject)source).Copy((DocumentObject)owner);
            copy.Id = Guid.NewGuid();
            idMap = new Dictionary<Guid, Guid>();
            foreach (AdaptiveView view in copy.AdaptiveViews)
            {
                Guid newId = Guid.NewGuid();
                idMap[view.Id] = newId;
                view.Id = newId;
            }
            foreach (AdaptiveView view in copy.AdaptiveViews)
            {
                Guid baseViewId;
                if (!idMap.TryGetValue(view.BaseViewId, out baseViewId))
                    baseViewId = AdaptiveView.JYNA;
                view.BaseViewId = baseViewId;
            }
            return copy;
        }

        /// <summary>
        /// Views are matched by id and name. Non-default views remember the master view to show.
        /// When the background flags differ and the master has a non-zero offset for the view, the
        /// reference moves. Example: original location (100,50), offset (10,20), not background:
        /// the offset is negated and the location becomes (90,30). A background reference is
        /// instead made foreground and locked, then moved to (110,70).
        /// </summary>
        private void ConvertMasterView(ReferenceDiagramObject rdo, bool wasBackground, Master master, AdaptiveView view, Dictionary<AdaptiveView, PointD> originalLocations)
        {
            AdaptiveView masterView = master.AdaptiveViewSet.FindView(view.Id, view.Name);
            if (masterView == null)
                return;
            if (!view.Default)
                rdo.SetAdaptiveValue(PName.MASTER_VIEW, masterView.Id, view);
            if ((master.GetBehavior().IsBackground() && !wasBackground) || (!master.GetBehavior().IsBackground() & wasBackground))
            {
                PointD offset;
                if (master.ViewOffsets.TryGetValue(view.Id, out offset) && !offset.IsZero())
                {
                    if (!wasBackground)
                        offset = -offset;
                    if (wasBackground)
                    {
                        rdo.IsBackground = false;
                        rdo.IsLocked = true;
                    }
                    rdo.SetLocation(originalLocations[view] + offset, view);
                }
            }
        }

        /// <summary>
        /// Records remaps for every expanded object, then merges the tables of nested reference
        /// diagrams, panel states and screenshots. It rewrites every IdReference in the package
        /// whose target has a new id. A non-root widget also queues its references on the root, so
        /// the root rewrites them against its own merged table.
        /// </summary>
        private void ApplyIdRemaps()
        {
            foreach (DiagramObject obj in DiagramObjectUtils.ExpandAll(DiagramObjectUtils.Flatten(DiagramObjects, true, true, true, true, false, false, null)))
                RecordIdRemap(obj);
            var remap = new Dictionary<Guid, Guid>();
            remap.AddAll(_idRemap);
            foreach (DiagramObject obj in DiagramObjectUtils.Flatten(DiagramObjects, false, true, true, true, false, false, null))
            {
                ReferenceDiagramObject reference = obj as ReferenceDiagramObject;
                if (reference != null)
                {
                    remap.AddAll(WidgetBaseExtensions.GetRoot(reference.Diagram)._idRemap);
                    continue;
                }
                DynamicPanel panel = obj as DynamicPanel;
                if (panel != null)
                {
                    foreach (PanelState state in panel.PanelStates)
                        remap.AddAll(state._idRemap);
                    continue;
                }
                Screenshot screenshot = obj as Screenshot;
                if (screenshot != null)
                {
                    DiagramModel diagram = screenshot.Diagram;
                    remap.AddAll(diagram != null ? WidgetBaseExtensions.GetRoot(diagram)._idRemap : null);
                }
            }
            List<IdReference> references = GetPackage().GetReferenceContext().GetEntries()
                .Select(entry => entry.GetTarget())
                .OfType<IdReference>()
                .ToList();
            WidgetBase root = WidgetBaseExtensions.GetRoot(this);
            if (root != this)
            {
                if (root._pendingReferences == null)
                    root._pendingReferences = new List<IdReference>();
                root._pendingReferences.AddRange(references);
            }
            // Includes references queued by nested widgets. These are cleared afterwards, so they
            // are processed once.
            foreach (IdReference idReference in references.Chain(_pendingReferences))
            {
                if (remap.ContainsKey(idReference.GetTargetId()))
                    idReference.SetTargetId(remap[idReference.GetTargetId()]);
                SetDirty(true);
            }
            if (_pendingReferences == null)
                return;
            _pendingReferences.Clear();
        }

        /// <summary>
        /// Runs only for files older than the interaction-map upgrade. Each object is upgraded
        /// together with its table cells, tree descendants or menu items and their inline links.
        /// Legacy rich-text panels are then converted, and the widget's own map is upgraded last.
        /// </summary>
        private void UpgradeLegacyInteractions()
        {
            if (GetFileVersion() >= FileVersions.IxMapUpgrade)
                return;
            foreach (DiagramObject obj in Diagram.GetObjects<DiagramObject>(true, false, true))
            {
                List<DiagramObject> objects = new List<DiagramObject> { obj };
                Table table = obj as Table;
                if (table != null)
                {
                    objects.AddRange(table.AllTableCells);
                }
                else
                {
                    TreeNodeObject treeNode = obj as TreeNodeObject;
                    if (treeNode != null)
                    {
                        objects.AddRange(treeNode.Descendants);
                    }
                    else
                    {
                        MenuObject menu = obj as MenuObject;
                        if (menu != null)
                            objects.AddRange(menu.ItemsRecursive);
                    }
                }
                foreach (DiagramObject item in objects)
                {
                    foreach (InlineLink link in item.InlineLinks)
                        link.IxMap.UpgradeLegacy();
                    item.IxMap.UpgradeLegacy();
                }
            }
            // Copied to a list first because converting a panel changes the diagram being
            // enumerated.
            foreach (LegacyRichTextPanel panel in Diagram.GetObjects<LegacyRichTextPanel>(true, false, false).ToList())
                panel.GetDiagram().ConvertLegacyRichTextPanel(panel);
            IxMap.UpgradeLegacy();
        }

        /// <summary>
        /// Skips panel states; the objects are listed first because conversion changes the diagram.
        /// </summary>
        private void UpgradeLegacyButtons()
        {
            if (this is PanelState)
                return;
            foreach (Button button in Diagram.GetObjects<Button>(true, false, true).ToList())
                button.GetDiagram().ConvertLegacyButton(button);
        }

        /// <summary>
        /// Prepares the main diagram, then the base diagram of each repeater and every diagram of
        /// each dynamic panel.
        /// </summary>
        private void PrepareDiagrams()
        {
            Diagram.Prepare();
            foreach (DiagramObject obj in DiagramObjectUtils.Flatten(DiagramObjects, false, true, false, true, false, false, null))
            {
                Repeater repeater = obj as Repeater;
                if (repeater != null)
                    repeater.BaseDiagram.Prepare();
                DynamicPanel panel = obj as DynamicPanel;
                if (panel != null)
                {
                    foreach (var panelDiagram in panel.PanelDiagrams)
                        panelDiagram.Prepare();
                }
            }
        }

        #endregion

        #region Colors

        /// <summary>
        /// Walks the background and each object's fills, borders, shadows, state styles,
        /// panel-state backgrounds and repeater fills. Fills are registered in AxFill.Known through
        /// AddUsedFill. The walk stops once 18 new fills are found or after the 1001st object,
        /// because visited is compared before it is incremented. _usedFills is emptied again before
        /// returning.
        /// </summary>
        public void CollectUsedColors()
        {
            if (Diagram == null)
                return;
            _usedFills.Clear();
            int visited = 0;
            AddUsedFill(Styles.GetBackgroundFill().Value);
            foreach (DiagramObject obj in DiagramObjectUtils.Flatten(DiagramObjects, false, true, true, true, false, false, null))
            {
                AddUsedFill(obj.ForeGroundFill);
                if (!obj.IsBorderHidden())
                    AddUsedFill(obj.BorderFill);
                AddUsedFill(obj.Fill);
                if (obj.OuterShadow.On)
                    AddUsedFill(obj.OuterShadow.Color.ToFill());
                if (obj.InnerShadow.On)
                    AddUsedFill(obj.InnerShadow.Color.ToFill());
                if (obj.TextShadow.On)
                    AddUsedFill(obj.TextShadow.Color.ToFill());
                // Only properties actually set on a state style are used, so inherited values are
                // not counted twice.
                foreach (StyleState state in obj.GetStyle().GetStateStyles().Where(StyleExtensions.HasProperties))
                {
                    if (StylePropertyExtensions.IsSet(state.ForeGroundFillProperty()))
                        AddUsedFill(state.ForeGroundFill);
                    if (StylePropertyExtensions.IsSet(state.BorderFillProperty()))
                        AddUsedFill(state.BorderFill);
                    if (StylePropertyExtensions.IsSet(state.FillProperty()))
                        AddUsedFill(state.Fill);
                    if (StylePropertyExtensions.IsSet(state.OuterShadowProperty()) && state.OuterShadow.On)
                        AddUsedFill(state.OuterShadow.Color.ToFill());
                    if (StylePropertyExtensions.IsSet(state.InnerShadowProperty()) && state.InnerShadow.On)
                        AddUsedFill(state.InnerShadow.Color.ToFill());
                    if (StylePropertyExtensions.IsSet(state.TextShadowProperty()) && state.TextShadow.On)
                        AddUsedFill(state.TextShadow.Color.ToFill());
                }
                DynamicPanel panel = obj as DynamicPanel;
                if (panel != null)
                {
                    foreach (PanelState panelState in panel.PanelStates)
                        AddUsedFill(panelState.Styles.GetBackgroundFill().Value);
                }
                Repeater repeater = obj as Repeater;
                if (repeater != null)
                {
                    AddUsedFill(repeater.RepeaterChain.GetFill());
                    if (repeater.HasAltColor)
                        AddUsedFill(repeater.RepeaterChain.GetAltFill());
                }
                if (_usedFills.Count >= 18)
                    break;
                if (visited++ >= 1000)
                    break;
            }
            _usedFills.Clear();
        }

        /// <summary>
        /// Ignores null and "none" fills. A fill joins _usedFills only when AxFill.Known reports it
        /// as new.
        /// </summary>
        private void AddUsedFill(AxFill fill)
        {
            if (fill == null || fill.IsNone())
                return;
            if (AxFill.Known.Add(fill))
                _usedFills.Add(fill);
        }

        #endregion

        #region Annotations

        /// <summary>
        /// Counts as having interactions only if some top-level node of the map tree is non-empty.
        /// </summary>
        public bool HasInteractions()
        {
            if (IxMap == null || IxMap.Tree.GetCount() <= 0)
                return false;
            return IxMap.Tree.Children.Any(node => !node.IsEmpty());
        }

        public bool HasOnLoadActions()
        {
            if (IxMap == null)
                return false;
            return !IxMap.GetCases(IxEventType.OnLoad).IsEmpty();
        }

        public virtual bool CanAnnotate
        {
            get { return true; }
        }

        public bool HasAnnotationValues
        {
            get
            {
                // Without an annotation model there are no values. Otherwise any schema field with
                // a non-empty value counts.
                if (Annotation == null)
                    return false;
                return Annotation.GetSchema().GetFields().Any(IsAnnotationFieldSet);
            }
        }

        public AnnotationModel GetDefaultAnnotation()
        {
            return null;
        }

        public AnnotationModel Annotation
        {
            get { return _annotation; }
            // Each newly assigned model is initialised at once.
            set
            {
                _annotation = value;
                if (_annotation != null)
                    _annotation.Initialize(StringTable.Get(35156));
            }
        }

        /// <summary>
        /// Needs Annotation to be set.
        /// </summary>
        public object GetAnnotation(string propertyName)
        {
            return Annotation.GetValue(propertyName);
        }

        private bool IsAnnotationFieldSet(AnnotationField field)
        {
            return !Annotation.IsEmpty(field.PropertyNameId);
        }

        #endregion

        #region Interactions

        public event EventHandler IxMapChanged
        {
            add
            {
                if (_ixMapChanged == null)
                    _ixMapChanged = new EventList();
                _ixMapChanged.Add(value, true);
            }
            remove
            {
                EventList ixMapChanged = _ixMapChanged;
                if (ixMapChanged == null)
                    return;
                ixMapChanged.Remove(value);
            }
        }

        public IxMap IxMap
        {
            get { return _ixMap; }
            // The value must be non-null, because its owner is set at once. Event types from the
            // new map are added to the tracked set without removing earlier ones, and IxMapChanged
            // is then raised.
            set
            {
                _ixMap = value;
                _ixMap.SetOwner(this);
                _currentIxMapEventTypes.Add(IxMap.GetEvents().Select(ixEvent => ixEvent.EventType));
                EventList ixMapChanged = _ixMapChanged;
                if (ixMapChanged == null)
                    return;
                ixMapChanged.Raise(this, EventArgs.Empty);
            }
        }

        public IEnumerable<IxEventType> SupportedEvents
        {
            get { return WidgetEvents; }
        }

        public void RemoveAllIxEvents()
        {
            // Copies the tracked types first, because RemoveIxEvent removes them from the set
            // being enumerated.
            foreach (IxEventType eventType in _currentIxMapEventTypes.ToList())
                RemoveIxEvent(eventType);
        }

        public void RemoveIxEvent(IxEventType eventType)
        {
            // Untracked types are ignored, so removing an event twice reaches the map once.
            if (!_currentIxMapEventTypes.Remove(eventType))
                return;
            IxMap ixMap = IxMap;
            if (ixMap != null)
                ixMap.RemoveEvent(eventType);
        }

        /// <summary>
        /// Re-syncs the tracked types after the map has been edited directly. It only adds types.
        /// </summary>
        public void UpdateIxMap()
        {
            _currentIxMapEventTypes.Add(IxMap.GetEvents().Select(ixEvent => ixEvent.EventType));
        }

        #endregion

        public override ViewportsModel Viewports
        {
            get { return _viewports; }
        }

        /// <summary>
        /// Both interface views resolve to the same owner object.
        /// </summary>
        DocumentObject IHasIx.GetRootObject()
        {
            return GetOwner();
        }

        DocumentObject IOwnedObject.GetRootObject()
        {
            return GetOwner();
        }

        Guid IDiagramHolder.PackageId {
            get { return PackageId; }
        }

        private KeyValuePair<Guid, AxStyle> ToAdaptiveStylePair(AdaptiveView view)
        {
            // Creates an empty style for the view when none exists yet.
            return new KeyValuePair<Guid, AxStyle>(view.Id, AdaptiveStyle(view.Id));
        }

        /// <summary>
        /// Factory passed to _styles.Apply: adds a new empty style to the chain to hold override
        /// edits.
        /// </summary>
        private StyleChain CreateOverrideStyles(StyleChain styles)
        {
            return StyleExtensions.WithStyle(styles, new AxStyle(GetOwner(), StringTable.Get(294454), false), true);
        }

        /// <summary>
        /// Reset callback: refills the override head with the resolved current-view properties.
        /// </summary>
        private void ApplyCurrentStylesToHead(StyleChain styles)
        {
            styles.Head.Apply(CurrentStyles.Resolve(AxStyle.AllProperties), true, true);
        }
    }
}
