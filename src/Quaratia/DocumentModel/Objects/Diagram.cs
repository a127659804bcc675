/*
 * Holds the top-level objects of a page and links them to the rest of the document. It subscribes
 * to its object collection and to each object's style. Additions, removals, resets and style edits
 * then surface as DiagramObjectsChanged and ContentChanged events; ContentChanged is raised on
 * BaseDiagram and held back while a transaction is open or the page is loading. Rendering goes
 * through RenderImage, which sizes a bitmap from zoomed device bounds, draws the background fill
 * and image, and then renders either the temporary renderSubset set by RenderObjectsImage or all
 * top-level objects. Annotations live in an AnnotationCollection whose Changed event is forwarded
 * as AnnotationsChanged; they can be added as trees, moved by index paths or sorted by owner
 * z-order. Zoom propagates to nested panel, repeater and master diagrams, Freeze to panel-state
 * diagrams, and the legacy conversion methods replace old widgets and build layers from
 * pendingLayerGroups during upgrade.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    using RectD = global::gxqi.Qxqy;
    using SizeD = global::Quaratia.SizeD;
    /// <summary>
    /// Represents a diagram, which contains the collection of objects at the top level of a page.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} - {Name} - DObj Count: {DiagramObjects.Count}")]
    public partial class Diagram : CompiledObject, IDiagramObjectContainer, IVersioned, IWidgetContainer, IHaveWidgets
    {
        public static readonly SizeD DefaultSize = DiagramObject.DefaultSize;

        /// <summary>
        /// Top-level object collection behind a copy-on-write wrapper; PrepareForCopy calls
        /// EnsureUnique on it, and DiagramObjects always reads the wrapper's current Value.
        /// </summary>
        private readonly CopyOnWrite<DiagramObjectCollection> diagramObjects;
        /// <summary>
        /// Backing value for Zoom, starting at 1 in both constructors; assigning the field directly
        /// skips the propagation to nested diagrams that the property setter performs.
        /// </summary>
        private double zoom;
        /// <summary>
        /// Handler lists for this and the other custom events are created lazily on the first
        /// subscription, so they stay null for diagrams nobody listens to.
        /// </summary>
        private EventHandlers disposedHandlers;
        private EventHandlers<ItemEventArgs<DiagramObject>> diagramObjectsChangedHandlers;
        private EventHandlers contentChangedHandlers;
        /// <summary>
        /// When false, OnItemRemoved removes from the project every diagram contained in a removed
        /// object; set it to true to leave those diagrams in place.
        /// </summary>
        public bool KeepContainedDiagrams;
        public PointD Origin;
        /// <summary>
        /// Non-null only while a RenderObjectsImage call is running; RenderImage then draws this
        /// list instead of DiagramObjects, and a disposable action sets it back to null on exit,
        /// also when rendering throws.
        /// </summary>
        private List<DiagramObject> renderSubset;
        /// <summary>
        /// Lists of objects keyed by id that ApplyPendingLayerGroups turns into Layer objects;
        /// ConvertLegacyRichText swaps converted objects inside these lists so they keep pointing
        /// at live members, and the map is set to null once applied.
        /// </summary>
        private Dictionary<Guid, List<DiagramObject>> pendingLayerGroups;
        private AnnotationCollection annotations;
        private EventHandlers annotationsChangedHandlers;
        private EventHandlers activeLayerChangedHandlers;
        /// <summary>
        /// Only assigned through the ActiveLayer setter, which accepts null or a layer found among
        /// the top-level objects.
        /// </summary>
        private Layer activeLayer;
        /// <summary>
        /// Checked by UpgradeLegacyLayers, which returns early when it is true.
        /// </summary>
        private bool layersUpgraded;

        /// <summary>
        /// Creates a diagram for the page and places the given objects into it.
        /// </summary>
        /// <param name="page">The page that owns this diagram.</param>
        /// <param name="objects">The objects to place into the diagram.</param>
        public Diagram(Page page, IEnumerable<DiagramObject> objects)
            : base(page)
        {
            diagramObjects = new CopyOnWrite<DiagramObjectCollection>(new DiagramObjectCollection(), true);
            zoom = 1d;
            Origin = PointD.Zero;
            // Annotations are attached before any object is added; SetAnnotations raises
            // AnnotationsChanged here, which reaches no one because no handler can be subscribed
            // yet.
            SetAnnotations(new AnnotationCollection(page), true);
            Settings = new DiagramSettings(page);
            // Objects are added before the collection is hooked, so OnItemAdded does not run for
            // them and RepeaterFunctions.Register is not called for these initial objects;
            // HookCollection then hooks each one directly and sets OwnerDiagram where it is unset.
            DiagramObjects.AddRange(objects);
            HookCollection(DiagramObjects);
        }

        /// <summary>
        /// Creates an empty diagram for the page.
        /// </summary>
        /// <param name="page">The page that owns this diagram.</param>
        /// <param name="id">The id to be given to this diagram.</param>
        public Diagram(Page page, Guid id)
            : base(page, id)
        {
            // This overload only creates the collection and sets zoom and origin; it does not
            // assign annotations or Settings and does not hook the collection.
            diagramObjects = new CopyOnWrite<DiagramObjectCollection>(new DiagramObjectCollection(), true);
            zoom = 1d;
            Origin = PointD.Zero;
        }

        /// <summary>
        /// A direct cast, so a Page that is not a PageFragment throws InvalidCastException here and
        /// in every member built on it, such as BoxStyle and Fill.
        /// </summary>
        public PageFragment PageFragment => (PageFragment)Page;

        public BoxStyle BoxStyle => PageFragment.BoxStyle;

        /// <summary>
        /// Looks the owner up through DiagramOwners on every read rather than caching it.
        /// </summary>
        public BoxStyle OwnerBoxStyle => DiagramOwners.GetOwner(this).BoxStyle;

        public virtual Guid ContainerId => Guid.Empty;

        /// <summary>
        /// Returns this diagram when it lies on the object's diagram path, otherwise the first of
        /// AllDiagrams that does, or null. In the base class AllDiagrams holds only this diagram,
        /// so an object whose path does not contain this diagram gets null.
        /// </summary>
        public Diagram FindDiagramFor(DiagramObject obj)
        {
            List<Diagram> path = obj.GetDiagramPath().ToList();

            if (path == null)
            {
                return null;
            }

            if (path.Contains(this))
            {
                return this;
            }

            return AllDiagrams.FirstOrDefault(path.Contains);
        }

        /// <summary>
        /// Only this diagram in the base class; overriding types can list more, which
        /// FindDiagramFor then searches.
        /// </summary>
        public virtual IEnumerable<Diagram> AllDiagrams => new[] { this };

        /// <summary>
        /// Moves the Changed subscription from the old collection to the new one and then raises
        /// AnnotationsChanged once, also when the new value is null; passing the collection already
        /// held returns without raising anything.
        /// </summary>
        public virtual void SetAnnotations(AnnotationCollection value, bool notify = true)
        {
            if (annotations == value)
            {
                return;
            }

            if (annotations != null)
            {
                annotations.Changed -= OnAnnotationsChanged;
            }

            annotations = value;

            if (annotations != null)
            {
                annotations.Changed += OnAnnotationsChanged;
            }

            OnAnnotationsChanged(this, EventArgs.Empty);
        }

        public override string TypeName => UILM.CompiledObject_BaseDiagram;

        Guid IHaveWidgets.PackageId => Page.PackageId;

        /// <summary>
        /// Scans only the top-level objects; an object implementing both interfaces goes into both
        /// lists, and both lists are new on each call and empty for a diagram without objects.
        /// </summary>
        public void GetDiagramContainers(out List<IContainsDiagrams> containers, out List<IStatefulWidget> statefulWidgets)
        {
            containers       = new List<IContainsDiagrams>();
            statefulWidgets  = new List<IStatefulWidget>();

            foreach (DiagramObject obj in DiagramObjects)
            {
                if (obj is IContainsDiagrams container)
                {
                    containers.Add(container);
                }

                if (obj is IStatefulWidget stateful)
                {
                    statefulWidgets.Add(stateful);
                }
            }
        }

        /// <summary>
        /// Reads the page's name; the setter always throws InvalidOperationException, so renaming
        /// goes through the page.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return Page.Name;
            }

            set
            {
                throw new InvalidOperationException(UILM.Thrown_Exception_Page_Name_Cannot_Be_Set);
            }
        }

        public virtual bool AllowsAdaptiveWidth => true;

        public virtual bool IsSubPackage => false;

        /// <summary>
        /// Makes the object collection unique for this copy context, building a new
        /// DiagramObjectCollection from the current objects when a copy is needed. A shallow copy
        /// stops there, while a deep copy also calls PrepareForCopy on each top-level object.
        /// </summary>
        public void PrepareForCopy(CopyContext context)
        {
            diagramObjects.EnsureUnique(context, objects => new DiagramObjectCollection(objects));

            if (!context.IsDeep)
            {
                return;
            }

            foreach (DiagramObject obj in DiagramObjects)
            {
                obj.PrepareForCopy(context);
            }
        }

        public event EventHandler Disposed
        {
            add
            {
                if (disposedHandlers == null)
                {
                    disposedHandlers = new EventHandlers();
                }

                disposedHandlers.Add(value, true);
            }

            remove
            {
                // Removing a handler before any was added is a no-op because the list may still be
                // null.
                disposedHandlers?.Remove(value);
            }
        }

        public bool IsEditing { get; set; }

        public bool IsolateActiveLayer { get; set; }

        public bool IsShownInEditor { get; set; }

        public bool IsFrozen { get; private set; }

        /// <summary>
        /// Freezes this diagram and the diagrams of all nested panel states until the returned object is disposed.
        /// </summary>
        public IDisposable Freeze()
        {
            // Records each panel-state diagram together with its previous IsFrozen value before
            // forcing it to true, so disposing the returned object puts back the exact prior
            // values, including diagrams that were already frozen.
            var oldValues = new List<(Diagram Diagram, bool Value)>();

            foreach (DiagramObject obj in DiagramObjects.GetAll(false, true, true, true, false, true, null))
            {
                if (obj is DynamicPanel panel)
                {
                    foreach (PanelState state in panel.PanelStates)
                    {
                        Diagram diagram = state.Diagram;
                        oldValues.Add((diagram, diagram.IsFrozen));
                        diagram.IsFrozen = true;
                    }
                }
            }

            // This diagram's own flag is captured after the nested ones; the returned action
            // restores it first and then the nested diagrams in the order they were recorded.
            bool oldValue = IsFrozen;
            IsFrozen = true;

            return new DisposableAction(() =>
            {
                IsFrozen = oldValue;
                foreach ((Diagram diagram, bool value) in oldValues)
                {
                    diagram.IsFrozen = value;
                }
            }, null);
        }

        /// <summary>
        /// Clears the editing flags and then raises Disposed while objects and annotations are
        /// still intact. It then unhooks every object, recursing into containers, before disposing
        /// the collection, and finally disposes the annotations and the base object.
        /// </summary>
        public override void Dispose()
        {
            IsEditing        = false;
            IsolateActiveLayer = false;
            IsShownInEditor  = false;

            disposedHandlers?.Raise(this, EventArgs.Empty);

            UnhookCollection(DiagramObjects);
            DiagramObjects.Dispose();

            if (annotations != null)
            {
                annotations.Dispose();
                annotations = null;
            }

            base.Dispose();
        }

        public event EventHandler<ItemEventArgs<DiagramObject>> DiagramObjectsChanged
        {
            add
            {
                if (diagramObjectsChangedHandlers == null)
                {
                    diagramObjectsChangedHandlers = new EventHandlers<ItemEventArgs<DiagramObject>>();
                }

                diagramObjectsChangedHandlers.Add(value, true);
            }

            remove
            {
                diagramObjectsChangedHandlers?.Remove(value);
            }
        }

        private void OnDiagramObjectsChanged(ItemEventArgs<DiagramObject> args)
        {
            diagramObjectsChangedHandlers?.Raise(this, args);
        }

        public event EventHandler ContentChanged
        {
            add
            {
                if (contentChangedHandlers == null)
                {
                    contentChangedHandlers = new EventHandlers();
                }

                contentChangedHandlers.Add(value, true);
            }

            remove
            {
                contentChangedHandlers?.Remove(value);
            }
        }

        /// <summary>
        /// Raises the handlers of BaseDiagram rather than this diagram's own, passing the sender
        /// through unchanged; in the base class BaseDiagram is this diagram, and a null BaseDiagram
        /// silently drops the event.
        /// </summary>
        private void RaiseContentChanged(object sender, EventArgs e)
        {
            Diagram diagram = BaseDiagram;

            if (diagram == null)
            {
                return;
            }

            diagram.contentChangedHandlers?.Raise(sender, e);
        }

        /// <summary>
        /// Claims the object only when it has no owner yet, so an object already owned elsewhere
        /// keeps that owner. Containers are hooked recursively so nested collections feed the same
        /// handlers, and StyleReplaced is watched so a new style can be subscribed to.
        /// </summary>
        private void HookObject(DiagramObject obj)
        {
            if (obj.OwnerDiagram == null)
            {
                obj.OwnerDiagram = this;
            }

            if (obj is IDiagramObjectContainer container)
            {
                HookCollection(container.DiagramObjects);
            }

            if (obj.Style != null)
            {
                obj.Style.Changed       += OnStyleChanged;
                obj.Style.ParentChanged += OnStyleParentChanged;
            }

            obj.StyleReplaced += OnStyleReplaced;
        }

        private void OnStyleChanged(object sender, StyleChangedEventArgs e)
        {
            NotifyContentChanged();
        }

        private void OnStyleParentChanged(object sender, StyleChangedEventArgs e)
        {
            NotifyContentChanged();
        }

        /// <summary>
        /// Attaches to the object's new style so later edits to it still raise ContentChanged, then
        /// reports the replacement itself as a content change.
        /// </summary>
        private void OnStyleReplaced(object sender, EventArgs e)
        {
            var obj = (DiagramObject)sender;

            if (obj.Style != null)
            {
                obj.Style.Changed       += OnStyleChanged;
                obj.Style.ParentChanged += OnStyleParentChanged;
            }

            NotifyContentChanged();
        }

        /// <summary>
        /// Returns without raising anything while a transaction is open or the page is loading;
        /// nothing is queued here, so this method does not report those changes later.
        /// </summary>
        public void NotifyContentChanged()
        {
            if (CurrentTransaction != null)
            {
                return;
            }

            if (Page.IsLoading)
            {
                return;
            }

            RaiseContentChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes to the collection first and then hooks the items already in it; items added
        /// afterwards are hooked through OnItemAdded.
        /// </summary>
        private void HookCollection(DiagramObjectCollection collection)
        {
            collection.ItemAdded   += OnItemAdded;
            collection.ItemRemoved += OnItemRemoved;
            collection.Reset       += OnCollectionReset;

            foreach (DiagramObject obj in collection)
            {
                HookObject(obj);
            }
        }

        /// <summary>
        /// A reset has no single item, so DiagramObjectsChanged receives index -1 and a null value,
        /// which listeners must accept. Unlike add and remove, the content notification here is
        /// raised regardless of IsSuspended.
        /// </summary>
        private void OnCollectionReset(object sender, EventArgs e)
        {
            NotifyContentChanged();
            OnDiagramObjectsChanged(new ItemEventArgs<DiagramObject>(-1, null));
        }

        /// <summary>
        /// Registers the object with RepeaterFunctions and hooks it before any notification.
        /// ContentChanged is skipped while the collection is suspended, but DiagramObjectsChanged
        /// is raised for every added item.
        /// </summary>
        private void OnItemAdded(object sender, ItemEventArgs<DiagramObject> args)
        {
            RepeaterFunctions.Register(args.Value, true);
            HookObject(args.Value);

            if (!DiagramObjects.IsSuspended())
            {
                NotifyContentChanged();
            }

            OnDiagramObjectsChanged(args);
        }

        /// <summary>
        /// Clears OwnerDiagram only when this diagram is the owner, matching HookObject, which only
        /// sets it when it is unset; an object owned by another diagram keeps its owner.
        /// </summary>
        private void UnhookObject(DiagramObject obj)
        {
            if (obj.OwnerDiagram as Diagram == this)
            {
                obj.OwnerDiagram = null;
            }

            if (obj is IDiagramObjectContainer container)
            {
                UnhookCollection(container.DiagramObjects);
            }

            if (obj.Style != null)
            {
                obj.Style.Changed       -= OnStyleChanged;
                obj.Style.ParentChanged -= OnStyleParentChanged;
            }

            obj.StyleReplaced -= OnStyleReplaced;
        }

        private void UnhookCollection(DiagramObjectCollection collection)
        {
            collection.ItemAdded   -= OnItemAdded;
            collection.ItemRemoved -= OnItemRemoved;
            collection.Reset       -= OnCollectionReset;

            foreach (DiagramObject obj in collection)
            {
                UnhookObject(obj);
            }
        }

        /// <summary>
        /// Unhooks the object before notifying. ContentChanged respects suspension as in
        /// OnItemAdded, and DiagramObjectsChanged is raised after any contained diagrams have been
        /// removed from the project.
        /// </summary>
        private void OnItemRemoved(object sender, ItemEventArgs<DiagramObject> args)
        {
            DiagramObject obj = args.Value;

            UnhookObject(obj);

            if (!DiagramObjects.IsSuspended())
            {
                NotifyContentChanged();
            }

            if (!KeepContainedDiagrams && obj is IContainsDiagrams container)
            {
                Project.RemoveDiagrams(container.AllContainedDiagramIds);
            }

            OnDiagramObjectsChanged(args);
        }

        /// <summary>
        /// Evaluated lazily on each enumeration. It yields the ids reported by every top-level
        /// container, through their AllContainedDiagramIds, followed by this diagram's own Id as
        /// the last element.
        /// </summary>
        public IEnumerable<Guid> ContainedDiagramIds
        {
            get
            {
                return DiagramObjects.OfType<IContainsDiagrams>()
                                     .SelectMany(obj => obj.AllContainedDiagramIds)
                                     .Concat(new[] { Id });
            }
        }

        /// <summary>
        /// Detaches the object from its layer before removing it from the collection, so the layer
        /// does not keep a member that has left the diagram; the collection removal then raises
        /// ItemRemoved.
        /// </summary>
        public void Remove(DiagramObject obj)
        {
            if (obj.ParentLayer != null)
            {
                obj.ParentLayer.Remove(obj);
            }

            DiagramObjects.Remove(obj);
        }

        /// <summary>
        /// All top-level updates run inside a single BeginUpdate scope on this diagram.
        /// </summary>
        public void Update(UpdateInfo info)
        {
            using (info.BeginUpdate(this))
            {
                foreach (DiagramObject obj in DiagramObjects)
                {
                    obj.Update(info);
                }
            }
        }

        /// <summary>
        /// Uses the non-short-circuit | so every object receives the change even after one has
        /// reported a change. For example, results false, true, false visit all three objects and
        /// return true; an empty diagram returns false.
        /// </summary>
        public bool ApplyStyleChange(StyleChange change)
        {
            bool changed = false;

            foreach (DiagramObject obj in DiagramObjects)
            {
                changed = changed | obj.ApplyStyleChange(change);
            }

            return changed;
        }

        /// <summary>
        /// Unique drops repeats from the GetAll result, so an object reached more than once is
        /// visited once.
        /// </summary>
        public void Accept(WidgetVisitor visitor)
        {
            foreach (DiagramObject obj in DiagramObjects.GetAll(true, true, true, true, false, false, null).Unique())
            {
                obj.Accept(visitor);
            }
        }

        /// <summary>
        /// Invalidates the page fragment first and then every object from the same deduplicated
        /// GetAll query that Accept uses.
        /// </summary>
        public void ResetRendering()
        {
            PageFragment.InvalidateRendering();

            foreach (DiagramObject obj in DiagramObjects.GetAll(true, true, true, true, false, false, null).Unique())
            {
                obj.InvalidateRendering();
            }
        }

        /// <summary>
        /// Checks only the top-level objects and is false for an empty diagram.
        /// </summary>
        public bool HasOverridesFor(AdaptiveView view)
        {
            return DiagramObjects.Any(obj => obj.HasOverridesFor(view));
        }

        /// <summary>
        /// The returned scope sets Zoom immediately and restores the previous value when disposed,
        /// so it belongs in a using block.
        /// </summary>
        public ZoomScope ZoomTo(double value)
        {
            return new ZoomScope(this, value);
        }

        /// <summary>
        /// The zoom level of the diagram. Setting it also sets the zoom of nested panel, repeater and master diagrams.
        /// </summary>
        public double Zoom
        {
            get
            {
                return zoom;
            }

            // The field is stored first, then pushed into panel diagrams, into the base diagrams
            // of repeaters that are not inner repeaters, and into the referred page diagrams of
            // masters not marked BadMaster. A missing repeater base diagram, referred page or page
            // diagram throws, after this diagram and possibly some nested ones already took the
            // new value.
            set
            {
                zoom = value;

                foreach (PanelDiagram diagram in GetAllWidgets<DynamicPanel>(false, false, false).SelectMany(panel => panel.PanelDiagrams))
                {
                    diagram.Zoom = value;
                }

                foreach (Repeater repeater in GetAllWidgets<Repeater>(false, false, false).Where(repeater => !repeater.IsInnerRepeater))
                {
                    if (repeater.BaseDiagram == null)
                    {
                        throw new Exception(StringResources.Get(300884));
                    }

                    repeater.BaseDiagram.Zoom = value;
                }

                foreach (ReferenceDiagramObject rdo in GetAllWidgets<ReferenceDiagramObject>(false, false, false).Where(rdo => !rdo.BadMaster))
                {
                    if (rdo.ReferredPage == null)
                    {
                        throw new Exception(StringResources.Get(300934));
                    }

                    if (rdo.ReferredPage.Diagram == null)
                    {
                        throw new Exception(StringResources.Get(300964) + rdo.ReferredPage.Title);
                    }

                    rdo.ReferredPage.Diagram.Zoom = value;
                }
            }
        }

        ///<summary>
        /// The top level objects in the diagram.
        ///</summary>
        public DiagramObjectCollection DiagramObjects => diagramObjects.Value;

        /// <summary>
        /// PlacedObjects filters the top-level collection only, while the visible, unlocked and
        /// locked views below filter the flattened tree.
        /// </summary>
        public IEnumerable<DiagramObject> PlacedObjects => DiagramObjects.Placed();

        public IEnumerable<DiagramObject> VisibleObjects => GetFlattenedObjects().WhereVisible();

        public IEnumerable<DiagramObject> UnlockedObjects => GetFlattenedObjects().WhereUnlocked();

        public IEnumerable<DiagramObject> LockedObjects => GetFlattenedObjects().WhereLocked();

        public IEnumerable<DiagramObject> GetFlattenedObjects()
        {
            return DiagramObjects.Flatten(null, false);
        }

        /// <summary>
        /// Bounds of the placed top-level objects; RenderImage falls back to it when given empty
        /// bounds.
        /// </summary>
        public RectD Bounds => PlacedObjects.GetBounds();

        public RectD GetRenderBounds(bool includeAnnotations)
        {
            return PlacedObjects.GetBounds(true, true, includeAnnotations, false, true);
        }

        public RectD GetVisualBounds(bool includeHidden = false)
        {
            return PlacedObjects.GetVisualBounds(includeHidden);
        }

        /// <summary>
        /// Passes false as the first GetAll flag and the caller's three flags in the next three
        /// positions, then keeps only objects of type T.
        /// </summary>
        public IEnumerable<T> GetAllWidgets<T>(bool includePanelStates, bool includeRepeaters, bool includeMasters) where T : DiagramObject
        {
            return DiagramObjects.GetAll(false, includePanelStates, includeRepeaters, includeMasters, false, false, null).OfType<T>();
        }

        public virtual PointD ContentOffset => PointD.Zero;

        public DiagramSettings Settings { get; private set; }

        /// <summary>
        /// Does nothing when the bundle is already complete. Otherwise the objects are rendered
        /// into one image under a fixed resource key, unless the platform lacks large-image support
        /// and their bounds area reaches 1e6. For example, 2000 by 600 gives 1.2e6 and stores a 1
        /// by 1 image instead. The bundle is marked complete in every path, including when objects
        /// is empty.
        /// </summary>
        public void RenderInto(ImageBundle bundle, bool applyOwnerBoxStyle, IEnumerable<DiagramObject> objects)
        {
            if (bundle.IsComplete())
            {
                return;
            }

            // Materialized once so Any and GetBounds do not enumerate the source twice.
            objects = objects.ToList();

            if (objects.Any())
            {
                if (PlatformCompatibility.SupportsLargeImages(App.Information.OS) || objects.GetBounds().Area() < 1e+06)
                {
                    using (RenderedImage image = RenderObjectsImage(applyOwnerBoxStyle, objects))
                    {
                        bundle.Put(StringResources.Get(65678), image);
                    }
                }
                else
                {
                    bundle.Put(StringResources.Get(65678),
                               App.Graphics.CreateImage(new SizeD(1d, 1d), LineHeightOptions.Browser, out Canvas canvas, false, true));
                    // The 1 by 1 image needs no drawing, so its canvas is disposed immediately.
                    canvas.Dispose();
                }
            }

            bundle.SetComplete(true);
        }

        public ImageBundle CreateImageBundle(bool applyOwnerBoxStyle, IEnumerable<DiagramObject> objects)
        {
            return new ImageBundle(false);
        }

        public void ApplyZoom(Canvas canvas)
        {
            canvas.Scale(Zoom, Zoom);
        }

        /// <summary>
        /// Sets renderSubset for the duration of the call so RenderImage draws only these objects;
        /// the disposable action clears it on exit, also when RenderImage throws. Bounds default to
        /// the subset's own bounds, and the image is drawn translated to their location, with white
        /// background and no annotations.
        /// </summary>
        public RenderedImage RenderObjectsImage(bool applyOwnerBoxStyle, IEnumerable<DiagramObject> objects, RectD? bounds = null)
        {
            using (new DisposableAction(ClearRenderSubset, null))
            {
                renderSubset = objects.ToList();

                return RenderImage(false, false, applyOwnerBoxStyle, false, bounds ?? renderSubset.GetBounds());
            }
        }

        /// <summary>
        /// Same subset handling as the other overload, with every rendering flag and the bounds
        /// supplied by the caller.
        /// </summary>
        public RenderedImage RenderObjectsImage(bool fromOrigin, bool drawFill, bool applyOwnerBoxStyle, bool drawAnnotations, RectD bounds, IEnumerable<DiagramObject> objects)
        {
            using (new DisposableAction(ResetRenderSubset, null))
            {
                renderSubset = objects.ToList();

                return RenderImage(fromOrigin, drawFill, applyOwnerBoxStyle, drawAnnotations, bounds);
            }
        }

        public RenderedImage RenderToImage(bool applyOwnerBoxStyle = false, bool fromOrigin = false)
        {
            return RenderImage(fromOrigin, false, applyOwnerBoxStyle, false, Bounds);
        }

        /// <summary>
        /// Turns the point returned by QChL of the render bounds into a size, clamps negative
        /// components to zero and renders from the origin. Annotation areas count toward the bounds
        /// when requested, but markers are drawn only when hideAnnotationMarkers is false.
        /// </summary>
        public RenderedImage RenderPageImage(bool drawFill, bool applyOwnerBoxStyle, bool includeAnnotations, bool hideAnnotationMarkers = false)
        {
            RectD renderBounds = GetRenderBounds(includeAnnotations);
            PointD bottomRight = renderBounds.QChL();
            SizeD size         = bottomRight.ToSize();
            size               = size.Max(SizeD.Zero);
            RectD bounds       = size.ToRect();

            // For a fixed-size owner the owner's width replaces the computed width. With adaptive
            // views, the owner's current view or else the document's selected view supplies it; a
            // width of zero or less keeps the computed one.
            if (AllowsAdaptiveWidth && DiagramOwners.GetOwner(this) is IFixedSizeOwner)
            {
                double width = DiagramOwners.GetOwner(this).Size.Width;

                if (DiagramOwners.GetOwner(this).HasAdaptiveViews)
                {
                    AdaptiveView view = DiagramOwners.GetOwner(this).CurrentAdaptiveView ?? Document.SelectedAdaptiveView;

                    if (view != null)
                    {
                        width = view.Width;
                    }
                }

                if (width > 0d)
                {
                    bounds.Width = width;
                }
            }

            return RenderImage(true, drawFill, applyOwnerBoxStyle, includeAnnotations && !hideAnnotationMarkers, bounds);
        }

        /// <summary>
        /// On PC the scale is ignored and the full unscaled image is returned. Elsewhere the image
        /// is the Bounds size times scale, at least 1 by 1, and the canvas is scaled and shifted so
        /// the top-left of Bounds lands at the image origin; for example, bounds of 400 by 300 at
        /// scale 0.5 give a 200 by 150 image. Only top-level objects are drawn, with no background.
        /// </summary>
        public RenderedImage RenderScaledImage(double scale)
        {
            if (App.Information.OS == Quaratia.Platform.OS.PC)
            {
                return RenderToImage(false, false);
            }

            using (App.Memory.SuspendCollection(Quaratia.GarbageCollection.GCLevel.Normal))
            {
                SizeD size = Bounds.Size * scale;
                size       = size.Max(SizeD.One);

                RenderedImage image = App.Graphics.CreateImage(size, LineHeightOptions.Browser, out Canvas canvas, false, true);
                canvas.Scale(scale, scale);
                canvas.Translate(-Bounds.Location);

                var context = new RenderContext(canvas, false, false, null);

                foreach (DiagramObject obj in DiagramObjects)
                {
                    obj.Render(context, false);
                }

                // The canvas returned through the out parameter is disposed before the image is
                // handed back; the image remains the caller's to dispose.
                canvas.Dispose();

                return image;
            }
        }

        /// <summary>
        /// Empty bounds fall back to the full diagram Bounds. A measuring canvas with the zoom
        /// applied converts the bounds to device units, so the bitmap size follows the zoom.
        /// </summary>
        public RenderedImage RenderImage(bool fromOrigin, bool drawFill, bool applyOwnerBoxStyle, bool drawAnnotations, RectD bounds)
        {
            using (App.Memory.SuspendCollection(Quaratia.GarbageCollection.GCLevel.Normal))
            {
                if (bounds.IsEmpty())
                {
                    bounds = Bounds;
                }

                using (Canvas measureCanvas = App.Graphics.CreateMeasuringCanvas(LineHeightOptions.Browser))
                {
                    ApplyZoom(measureCanvas);

                    RectD deviceBounds = CanvasExtensions.ToDeviceBounds(bounds, measureCanvas);

                    // Under the border-box model each device dimension grows by one unit.
                    if (PlatformCompatibility.IsBorderBox(Document.BoxModel))
                    {
                        deviceBounds.Size = deviceBounds.Size + 1d;
                    }

                    // The size is rounded up and kept at least 1 by 1; for example, 10.2 by 0
                    // becomes 11 by 1. With fromOrigin it spans from 0,0 to the point returned by
                    // QChL instead of just the bounds' size.
                    SizeD size = fromOrigin ? deviceBounds.QChL().ToSize() : deviceBounds.Size;
                    size       = size.Ceiling().Max(SizeD.One);

                    // The bitmap canvas is the one converted to the image at the end; the optional
                    // box-style wrapper draws through it.
                    Canvas bitmapCanvas = BitmapCanvas.Create(App.Graphics, LineHeightOptions.Browser, size, true);
                    Canvas canvas       = bitmapCanvas;

                    if (applyOwnerBoxStyle)
                    {
                        canvas = BoxStyleCanvas.Wrap(bitmapCanvas, OwnerBoxStyle, true);
                    }

                    // The background is painted over the whole bitmap in device pixels before zoom
                    // and translation are applied, so it covers the image regardless of the
                    // bounds.
                    DrawBackground(canvas, size.ToRect(), drawFill);
                    ApplyZoom(canvas);

                    // Without fromOrigin the content is shifted so the bounds' location becomes
                    // the image's top-left; with it, content keeps diagram coordinates.
                    if (!fromOrigin)
                    {
                        canvas.Translate(-bounds.Location);
                    }

                    // The subset path ignores drawAnnotations and renders through RenderSubset.
                    if (renderSubset != null)
                    {
                        RenderSubset(renderSubset, new RenderContext(canvas, false, false, null));
                    }
                    else
                    {
                        Render(DiagramObjects, new RenderContext(canvas, false, false, null), drawAnnotations);
                    }

                    return BitmapCanvas.ToImage(App.Graphics, bitmapCanvas);
                }
            }
        }

        public virtual Fill Fill => BoxStyle.Background.Value;

        public virtual Fill EffectiveFill => Fill;

        public virtual BoxStyle EffectiveBoxStyle => BoxStyle;

        public virtual BoxStyle BackgroundBoxStyle => EffectiveBoxStyle;

        /// <summary>
        /// A nested diagram takes its parent's background box style; any other diagram uses its
        /// own.
        /// </summary>
        public BoxStyle InheritedBoxStyle
        {
            get
            {
                var nested = this as INestedDiagram;

                if (nested != null)
                {
                    return nested.ParentDiagram.BackgroundBoxStyle;
                }

                return BackgroundBoxStyle;
            }
        }

        /// <summary>
        /// The offset from the nearest diagram that defines its own background image.
        /// </summary>
        public PointD BackgroundOffset
        {
            // Walks up through the nested diagrams, adding each owner widget's location, and stops
            // at the first one whose effective box style has an image, without adding that one's
            // location. For example, A sits at 10,20 inside B, and only B has an image, so A gets
            // 10,20; a diagram that is not nested gets zero.
            get
            {
                PointD offset = PointD.Zero;

                for (var nested = this as INestedDiagram; nested != null; nested = nested.ParentDiagram as INestedDiagram)
                {
                    if (nested.EffectiveBoxStyle != null && !nested.EffectiveBoxStyle.Image.IsEmpty())
                    {
                        return offset;
                    }

                    offset = offset + nested.OwnerWidget.LocationInDiagram;
                }

                return offset;
            }
        }

        /// <summary>
        /// Without drawFill it paints plain white and skips the image. With it, platforms needing
        /// an opaque background first get white under a fill that is not fully opaque, so partial
        /// alpha blends over white. A fill that is not transparent is then painted, and the
        /// background image goes on top.
        /// </summary>
        public void DrawBackground(Canvas canvas, RectD bounds, bool drawFill)
        {
            RectangleShape shape = RectangleShape.Create(bounds, 0d, Quaratia.Platform.BoxModel.BorderBox);

            if (!drawFill)
            {
                canvas.Fill(Rgba.White.ToPaint(), shape);
                return;
            }

            Fill fill = EffectiveFill;

            if (App.RequiresOpaqueBackground && fill.Color.A != 255)
            {
                canvas.Fill(Rgba.White.ToPaint(), shape);
            }

            if (!fill.IsTransparent)
            {
                canvas.Fill(new SolidPaint(fill.Color), shape);
            }

            DrawBackgroundImage(canvas, bounds);
        }

        /// <summary>
        /// Shifts the canvas back by the offset and the target forward by it, so an image belonging
        /// to an ancestor diagram lines up with where this diagram sits inside that ancestor; the
        /// clip is the target grown by one unit.
        /// </summary>
        public void DrawBackgroundImage(Canvas canvas, RectD bounds)
        {
            BoxStyle boxStyle = BackgroundBoxStyle;

            if (boxStyle == null)
            {
                return;
            }

            ImageSource image = boxStyle.Image;

            if (image.IsEmpty())
            {
                return;
            }

            PointD offset = BackgroundOffset;

            using (CanvasExtensions.PushTranslation(canvas, -offset, double.NaN, double.NaN))
            {
                RectD target = bounds + offset;

                using (CanvasExtensions.PushClip(canvas, target + SizeD.One, CombineMode.Replace, default(PointD)))
                {
                    CanvasExtensions.DrawImage(canvas,
                                               boxStyle.Image.GetImage(),
                                               bounds,
                                               target,
                                               new ImageDrawOptions
                                               {
                                                   Repeat    = boxStyle.ImageRepeat.Value,
                                                   Alignment = boxStyle.ImageAlignment.Value
                                               });
                }
            }
        }

        /// <summary>
        /// Scales x and y separately so the render bounds fill the requested size, which may
        /// stretch the content; line scale follows the x factor only. For example, bounds of 800 by
        /// 600 into 200 by 100 give 0.25 across and about 0.167 down, and zero-width bounds give an
        /// infinite or NaN scale.
        /// </summary>
        public RenderedImage RenderThumbnail(SizeD size, bool transparent = true)
        {
            RenderedImage image = App.Graphics.CreateImage(size, LineHeightOptions.Browser, out Canvas canvas, false, transparent);
            RectD bounds        = GetRenderBounds(false);
            double scale        = size.Width / bounds.Width;

            canvas.Scale(scale, size.Height / bounds.Height);
            canvas.Translate(-bounds.Location);
            DrawBackground(canvas, bounds, true);

            Canvas wrapped = BoxStyleCanvas.Wrap(canvas, OwnerBoxStyle, true);
            var context    = new RenderContext(wrapped, false, false, null);
            context.IsThumbnail = true;
            wrapped.SetLineScale(scale);

            RenderVisible(context, false);
            canvas.Dispose();

            return image;
        }

        /// <summary>
        /// With IsolateActiveLayer set and no active layer, nothing is drawn unless the context
        /// shows all or is an export. With an active layer, objects outside that layer's nested
        /// objects are dropped unless ShowAll is set, even for exports. Only placed top-level
        /// objects that intersect the clip bounds are considered.
        /// </summary>
        public void RenderVisible(RenderContext context, bool drawAnnotations = false)
        {
            if (IsolateActiveLayer && ActiveLayer == null && !context.ShowAll && !context.IsExport)
            {
                return;
            }

            OrderedSet<DiagramObject> objects = PlacedObjects.Intersecting(context.Canvas.ClipBounds, context).ToOrderedSet();

            if (IsolateActiveLayer && ActiveLayer != null && !context.ShowAll)
            {
                List<DiagramObject> outside = objects.NotIn(ActiveLayer.GetNestedObjects(true).ToOrderedSet()).ToList();
                objects.Remove(outside);
            }

            Render(objects, context, drawAnnotations);
        }

        /// <summary>
        /// Materialized so objects and annotations iterate the same list; annotations are drawn
        /// after all objects so they stay on top.
        /// </summary>
        public void Render(IEnumerable<DiagramObject> objects, RenderContext context, bool drawAnnotations)
        {
            objects = objects.ToList();

            foreach (DiagramObject obj in objects)
            {
                obj.Render(context, false);
            }

            if (drawAnnotations)
            {
                DrawAllAnnotations(objects, context.Canvas, true, true);
            }
        }

        /// <summary>
        /// Draws on the root canvas. Objects owned by another diagram are translated by their
        /// offset in the root so they appear where they sit on the page; the continue runs after
        /// the translation has been popped by the using block.
        /// </summary>
        private void RenderSubset(IEnumerable<DiagramObject> objects, RenderContext context)
        {
            objects = objects.ToList();
            Canvas canvas = context.RootCanvas;

            foreach (DiagramObject obj in objects)
            {
                if (obj.OwningDiagram != this)
                {
                    using (CanvasExtensions.PushTranslation(canvas, obj.GetOffsetInRoot(null), double.NaN, double.NaN))
                    {
                        obj.Render(context, false);
                        continue;
                    }
                }

                obj.Render(context, false);
            }
        }

        /// <summary>
        /// Returns at once when annotations are hidden by the render options. The object's own
        /// markers need it visible (when visibleOnly) and annotations allowed by the active
        /// configuration. Rectangles are scaled only when scale differs from 1 by more than 1e-05,
        /// then mapped to device units. Recursion into containers happens even when the
        /// configuration disallows annotations, stops at hidden objects under visibleOnly, and
        /// always uses scale 1 without includeChildren.
        /// </summary>
        public void DrawAnnotations(DiagramObject obj, Canvas canvas, bool visibleOnly, bool recursive, bool includeChildren = false, double scale = 1d)
        {
            if (RenderOptions.HideAnnotations)
            {
                return;
            }

            if ((!visibleOnly || obj.IsVisible) && Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
            {
                var annotationBounds = new List<Pair<string, RectD>>();
                obj.CollectAnnotationBounds(annotationBounds, includeChildren);

                bool scaled = !NumberUtilities.IsNearlyOne(scale, 1e-05);

                foreach (Pair<string, RectD> annotation in annotationBounds)
                {
                    RectD rect = CanvasExtensions.ToDevice(scaled ? annotation.Second.Scale(scale) : annotation.Second, canvas);

                    CanvasExtensions.DrawRectangle(canvas, rect, new SolidPaint(Theme.Current.AnnotationColor), Rgba.Black.WithAlpha(50), 1);

                    // The marker is drawn inside a pushed canvas state so its changes do not leak
                    // into later annotations.
                    using (CanvasExtensions.PushState(canvas, default(PointD)))
                    {
                        DrawAnnotationMarker(canvas, annotation.First, rect);
                    }
                }
            }

            if (!recursive)
            {
                return;
            }

            if (visibleOnly && !obj.IsVisible)
            {
                return;
            }

            if (obj is IDiagramObjectContainer container)
            {
                DrawAllAnnotations(container.DiagramObjects, canvas, visibleOnly, true);
            }
        }

        public void DrawAllAnnotations(IEnumerable<DiagramObject> objects, Canvas canvas, bool visibleOnly, bool recursive)
        {
            foreach (DiagramObject obj in objects)
            {
                DrawAnnotations(obj, canvas, visibleOnly, recursive, false, 1d);
            }
        }

        /// <summary>
        /// Labels come from BaseDiagram's collection, not from this diagram's own field.
        /// </summary>
        public string GetAnnotationLabel(Annotation annotation)
        {
            return BaseDiagram.annotations.GetLabel(annotation);
        }

        /// <summary>
        /// Repeaters refresh their base diagram and are not examined as panels; dynamic panels
        /// refresh the content of every state.
        /// </summary>
        protected virtual void RefreshNestedDiagrams()
        {
            foreach (DiagramObject obj in DiagramObjects.GetAll(false, true, false, true, false, false, null))
            {
                if (obj is Repeater repeater)
                {
                    repeater.BaseDiagram.Refresh();
                    continue;
                }

                if (obj is DynamicPanel panel)
                {
                    foreach (PanelState state in panel.PanelStates)
                    {
                        state.Content.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a legacy rich-text panel with an equivalent vector shape at the same index,
        /// read before removal so the position in the collection is kept. Annotations owned by the
        /// panel are repointed to the shape's id; GetAnnotations matches by owner id over all
        /// annotations, so it still finds them after the removal. Pending layer groups then swap
        /// the reference.
        /// </summary>
        internal void ConvertLegacyRichText(LegacyRichTextPanel legacyRichText)
        {
            int index = legacyRichText.GetIndex();

            DiagramObjects.Remove(legacyRichText);
            VectorShape vs = VectorShape.CreateFromLegacyRichTextPanel(legacyRichText);
            DiagramObjects.Insert(index, vs);

            foreach (Annotation annotation in GetAnnotations(legacyRichText))
            {
                annotation.OwnerId = vs.Id;
            }

            if (pendingLayerGroups == null)
            {
                return;
            }

            foreach (KeyValuePair<Guid, List<DiagramObject>> pair in pendingLayerGroups)
            {
                pair.Value.Replace(legacyRichText, vs);
            }
        }

        /// <summary>
        /// Same index-preserving replacement for a legacy button. The button's layer membership is
        /// removed first and given to the new shape, and the layer's members are re-sorted against
        /// DiagramObjects so their order follows the diagram again.
        /// </summary>
        internal void ConvertLegacyButton(Button button)
        {
            int index   = button.GetIndex();
            Layer layer = button.ParentLayer;

            if (layer != null)
            {
                layer.Remove(button);
            }

            DiagramObjects.Remove(button);
            VectorShape vs = VectorShape.CreateFromLegacyHTMLButton(button);
            DiagramObjects.Insert(index, vs);

            if (layer != null)
            {
                layer.Add(vs, -1);
                layer.SortMembers(DiagramObjects);
            }
        }

        /// <summary>
        /// Builds one Layer per pending group, processing groups in ascending member count, so a
        /// group of 2 comes before a group of 5. Each member's grouping target is added once, and
        /// the layer is inserted at the index of the group's first member. Afterwards the members
        /// are sorted, legacy layers upgraded and the map cleared, so a second call returns
        /// immediately.
        /// </summary>
        internal void ApplyPendingLayerGroups()
        {
            if (pendingLayerGroups == null)
            {
                return;
            }

            foreach (List<DiagramObject> group in pendingLayerGroups.Sorted((x, y) => x.Value.Count - y.Value.Count).Values())
            {
                var layer = new Layer(Page);

                foreach (DiagramObject member in group)
                {
                    DiagramObject target = member.GetGroupingTarget(layer, false);

                    if (layer.Contains(target))
                    {
                        continue;
                    }

                    layer.Add(target, -1);
                }

                // When every collected target is itself a layer, the new layer is emptied and not
                // inserted.
                if (layer.DiagramObjects.ConsistsOf<Layer>())
                {
                    layer.Remove(layer.DiagramObjects.ToList());
                    continue;
                }

                DiagramObjects.Insert(group[0].GetIndex(), layer);
            }

            SortLayerMembers();
            UpgradeLegacyLayers();
            pendingLayerGroups = null;
        }

        public virtual AnnotationCollection Annotations
        {
            get
            {
                return annotations;
            }

            set
            {
                SetAnnotations(value, true);
            }
        }

        public virtual IEnumerable<Annotation> AllAnnotations => annotations.GetAll();

        public virtual Diagram BaseDiagram => this;

        public void AddAnnotation(Annotation annotation)
        {
            AddAnnotations(new[] { annotation });
        }

        /// <summary>
        /// Subscribes to each annotation's Changed before adding it, so edits to a single
        /// annotation also raise AnnotationsChanged.
        /// </summary>
        public virtual void AddAnnotations(IEnumerable<Annotation> items)
        {
            foreach (Annotation annotation in items)
            {
                annotation.Changed += OnAnnotationChanged;
                annotations.Add(annotation);
            }
        }

        /// <summary>
        /// Places the set's trees under the node with the set's Root id, or under the tree root
        /// when Root is empty or no such node exists. Unlike the list overload, these annotations
        /// are not subscribed to individually.
        /// </summary>
        public virtual void AddAnnotations(AnnotationSet set)
        {
            AnnotationNode parent;

            if (set.Root != Guid.Empty)
            {
                parent = annotations.FindNode(set.Root) ?? annotations.Tree;
            }
            else
            {
                parent = annotations.Tree;
            }

            AddAnnotationNodes(set, set.GetRootAnnotations(), parent);
        }

        /// <summary>
        /// Depth-first: each annotation is appended at the end of its parent (index ChildCount),
        /// and its children are inserted under the node just created, so the set's order is kept.
        /// </summary>
        private void AddAnnotationNodes(AnnotationSet set, IEnumerable<Annotation> items, AnnotationNode parent)
        {
            foreach (Annotation annotation in items)
            {
                AddAnnotationNodes(set, set.GetChildren(annotation), annotations.InsertNode(null, parent, parent.ChildCount, annotation));
            }
        }

        public void RemoveAnnotation(Annotation annotation)
        {
            RemoveAnnotations(new[] { annotation });
        }

        public virtual void RemoveAnnotations(IEnumerable<Annotation> items)
        {
            foreach (Annotation annotation in items)
            {
                annotation.Changed -= OnAnnotationChanged;
                annotations.Remove(annotation);
            }
        }

        private void OnAnnotationChanged(object sender, EventArgs e)
        {
            OnAnnotationsChanged(sender, e);
        }

        public event EventHandler AnnotationsChanged
        {
            add
            {
                if (annotationsChangedHandlers == null)
                {
                    annotationsChangedHandlers = new EventHandlers();
                }

                annotationsChangedHandlers.Add(value, true);
            }

            remove
            {
                annotationsChangedHandlers?.Remove(value);
            }
        }

        private void OnAnnotationsChanged(object sender, EventArgs e)
        {
            annotationsChangedHandlers?.Raise(sender, e);
        }

        public AnnotationSet CopyAnnotations(IDictionary<DiagramObject, DiagramObject> objectMap, Page targetPage = null)
        {
            return Annotations.Extract(AnnotationSet.FromObjectMap(objectMap), targetPage);
        }

        /// <summary>
        /// Always 1 in the base class; overriding types can return other levels.
        /// </summary>
        public virtual int GetAnnotationLevel(DiagramObject obj)
        {
            return 1;
        }

        public DiagramObject FindAnnotationOwner(Annotation annotation)
        {
            // Passes true as the first FindById flag, where FindTopLevelAnnotationOwner passes
            // false.
            return DiagramObjects.FindById(annotation.OwnerId, true, false, false);
        }

        public List<Annotation> GetAnnotations(DiagramObject obj)
        {
            return GetAnnotations(new[] { obj });
        }

        public List<Annotation> GetAnnotations(IEnumerable<DiagramObject> objects)
        {
            List<Guid> objIds = objects.Select(obj => obj.Id).ToList();

            return AllAnnotations.Where(annotation => objIds.Contains(annotation.OwnerId)).ToList();
        }

        /// <summary>
        /// fromPath lists child indices from the tree root; for example, [2, 0] is the first child
        /// of the root's third child, and an empty path selects the root itself.
        /// </summary>
        public virtual void MoveAnnotation(List<int> fromPath, List<int> toPath)
        {
            AnnotationNode node = annotations.Tree;

            foreach (int index in fromPath)
            {
                node = node.Children[index];
            }

            MoveAnnotationNode(node, toPath);
        }

        /// <summary>
        /// The node is removed before toPath is resolved, so toPath indices refer to the tree
        /// without the moved node. All entries but the last pick the parent, and the last is the
        /// insert position; for example, [1, 3] inserts at position 3 of the root's second child.
        /// An empty toPath makes Last throw.
        /// </summary>
        private void MoveAnnotationNode(AnnotationNode node, List<int> toPath)
        {
            annotations.RemoveNode(node);

            AnnotationNode parent = annotations.Tree;

            for (int i = 0; i < toPath.Count - 1; i = i + 1)
            {
                parent = parent.Children[toPath[i]];
            }

            parent.Insert(node, toPath.Last());
        }

        /// <summary>
        /// Sorts a copy, so the live collection is left untouched; changed reports what the sorting
        /// found.
        /// </summary>
        internal AnnotationCollection GetSortedAnnotations(out bool changed)
        {
            var copy = (AnnotationCollection)Annotations.Copy();
            changed  = false;
            SortAnnotationNodes(copy, copy.Tree, ref changed);
            return copy;
        }

        /// <summary>
        /// Post-order: deeper levels are sorted before their parent. At each level, annotations
        /// without an owner, or whose owner cannot be found, come first in their existing order.
        /// Then come the groups of each found owner, ordered by the owners' z-order, with each
        /// group keeping its internal order.
        /// </summary>
        private void SortAnnotationNodes(TreeModel tree, AnnotationNode node, ref bool changed)
        {
            List<AnnotationNode> children = node.Children;

            if (children == null)
            {
                return;
            }

            foreach (AnnotationNode child in children)
            {
                SortAnnotationNodes(tree, child, ref changed);
            }

            var byOwner  = new MultiMap<DiagramObject, AnnotationNode>();
            var unplaced = new List<AnnotationNode>();

            foreach (AnnotationNode child in children)
            {
                var annotation = (Annotation)tree.GetItem(child);

                if (!annotation.HasOwner())
                {
                    unplaced.Add(child);
                    continue;
                }

                DiagramObject owner = DiagramObjects.Find(annotation.OwnerId, true, true, false, true, false, null);

                if (owner != null)
                {
                    byOwner.Add(owner, child);
                }
                else
                {
                    unplaced.Add(child);
                }
            }

            int index = 0;
            MoveNodes(unplaced, tree, node, ref index);

            foreach (DiagramObject owner in DiagramObjects.SortByZOrder(byOwner.Keys))
            {
                MoveNodes(byOwner[owner], tree, node, ref index);
            }

            if (!changed)
            {
                changed = !children.SequenceEqual(node.Children);
            }
        }

        /// <summary>
        /// The shared index advances after every move, so successive calls place their nodes
        /// directly after one another.
        /// </summary>
        private static void MoveNodes(IEnumerable<AnnotationNode> nodes, TreeModel tree, AnnotationNode parent, ref int index)
        {
            foreach (AnnotationNode node in nodes)
            {
                tree.MoveNode(node, parent, index);
                index = index + 1;
            }
        }

        public event EventHandler ActiveLayerChanged
        {
            add
            {
                if (activeLayerChangedHandlers == null)
                {
                    activeLayerChangedHandlers = new EventHandlers();
                }

                activeLayerChangedHandlers.Add(value, true);
            }

            remove
            {
                activeLayerChangedHandlers?.Remove(value);
            }
        }

        public void OnActiveLayerChanged()
        {
            activeLayerChangedHandlers?.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// The layer that is being edited. Only a layer contained in this diagram, or null, can be set.
        /// </summary>
        public Layer ActiveLayer
        {
            get
            {
                return activeLayer;
            }

            // A value that is not among the top-level objects is ignored, leaving the current
            // layer in place. Null clears the layer, and the event fires only when the value
            // actually changes.
            set
            {
                if (value != null && !DiagramObjects.Contains(value))
                {
                    return;
                }

                if (ActiveLayer != value)
                {
                    activeLayer = value;
                    OnActiveLayerChanged();
                }
            }
        }

        /// <summary>
        /// Only top-level layers are sorted, each against the order of DiagramObjects.
        /// </summary>
        public void SortLayerMembers()
        {
            foreach (Layer layer in DiagramObjects.OfType<Layer>())
            {
                layer.SortMembers(DiagramObjects);
            }
        }

        /// <summary>
        /// Runs only for documents whose FileVersion is below LayerUpgrade and while layersUpgraded
        /// is false. It takes the top-level results of flattening, adds the regrouped objects and
        /// then removes the originals.
        /// </summary>
        internal void UpgradeLegacyLayers()
        {
            if (!(FileVersion < DocumentVersions.LayerUpgrade))
            {
                return;
            }

            if (layersUpgraded)
            {
                return;
            }

            List<DiagramObject> objects = DiagramObjects.Flatten(null, false).TopLevel(true).ToList();
            DiagramObjects.AddRange(objects.Regroup(DiagramObjects));
            DiagramObjects.RemoveRange(objects);
        }

        /// <summary>
        /// Locked objects are left out. A layer becomes one group of its nested objects and any
        /// other object a group of one; for example, a layer with three members and one shape give
        /// groups of 3 and 1.
        /// </summary>
        public IEnumerable<List<DiagramObject>> GetSelectionGroups(IEnumerable<DiagramObject> objects)
        {
            var groups = new List<List<DiagramObject>>();

            foreach (DiagramObject obj in objects.Where(o => !o.Locked(true, true)))
            {
                if (obj is Layer layer)
                {
                    groups.Add(layer.GetNestedObjects(false).ToList());
                }
                else
                {
                    groups.Add(new List<DiagramObject> { obj });
                }
            }

            return groups;
        }

        /// <summary>
        /// Null in the base class; overriding types can supply columns.
        /// </summary>
        public virtual IEnumerable<Pair<Guid, string>> Columns => null;

        IEnumerable<IWidget> IWidgetContainer.DiagramObjects => DiagramObjects;

        /// <summary>
        /// Run by the disposable action in the three-argument RenderObjectsImage.
        /// </summary>
        private void ClearRenderSubset()
        {
            renderSubset = null;
        }

        /// <summary>
        /// Run by the disposable action in the six-argument RenderObjectsImage.
        /// </summary>
        private void ResetRenderSubset()
        {
            renderSubset = null;
        }

        private DiagramObject FindTopLevelAnnotationOwner(Annotation annotation)
        {
            return DiagramObjects.FindById(annotation.OwnerId, false, false, false);
        }

        /// <summary>
        /// Sets the zoom of a diagram and restores the previous zoom when disposed.
        /// </summary>
        public class ZoomScope : IDisposable
        {
            private readonly Diagram diagram;
            /// <summary>
            /// Captured before the new zoom is applied. Dispose restores it through the Zoom
            /// setter, so nested diagrams get the old value back too; disposing twice just sets it
            /// again.
            /// </summary>
            private readonly double oldZoom;

            public ZoomScope(Diagram diagram, double zoom)
            {
                this.diagram = diagram;
                oldZoom      = this.diagram.Zoom;
                this.diagram.Zoom = zoom;
            }

            public void Dispose()
            {
                diagram.Zoom = oldZoom;
            }
        }
    }
}
