/*
 * Keeps a diagram's collection of objects, an item tree whose items point at objects by OwnerId, a
 * zoom scale and the current layer, and turns the objects into images and annotation overlays.
 * Adding an object hooks it, its nested containers' collections and its style map, so every later
 * add, remove, clear or style change raises ObjectsChanged and, unless suppressed, ContentChanged
 * on BaseDiagram's subscribers. Item additions, removals and edits all raise ItemTreeChanged.
 * Rendering stores objectsToRender for the duration of one call and reads currentScale, and p0ts
 * pushes a new scale down into panel, repeater and referenced-page diagrams. After loading, b0wE
 * turns pendingLayerGroups into Layer objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace pJE
{
    [DebuggerDisplay("{GetType().Name} - {Name} - DObj Count: {DiagramObjects.Count}")]
    public partial class tJh : pxsC.gxsT, Quaratia.DocumentModel.Objects.IDiagramObjectContainer, mw2.ITextRenderResult, dxdh.jxdc, Azv.Yz2
    {
        public static readonly global::Quaratia.SizeD f0t8;
        /// <summary>
        /// Holds the live object collection; DiagramObjects reads its Value on every access, so
        /// after kTz5 swaps in an override every caller sees the new collection.
        /// </summary>
        private readonly global::Overrides.OverridableValue<nF8.qFa> lazyDiagramObjects;
        /// <summary>
        /// Zoom factor for rendering, 1 after either constructor; ApplyCurrentTransform scales
        /// canvases by it on both axes, and p0ts copies a new value into nested diagrams.
        /// </summary>
        private double currentScale;
        /// <summary>
        /// Created on the first B0tk; Dispose raises it once before the objects are detached.
        /// </summary>
        private rVz.qVm disposedHandlers;
        /// <summary>
        /// Read by t0wr and written by F0wp, nIRH and SetEditing; Dispose resets it to false.
        /// </summary>
        private bool markedFlag;
        /// <summary>
        /// When true, t0wi filters against the current layer (see there); X0wj sets it and Dispose
        /// clears it.
        /// </summary>
        private bool layerFilterEnabled;
        private bool secondaryFlag;
        /// <summary>
        /// Written only through SetScopedFlag, which gTze uses to set it for a scope and restore it
        /// afterwards.
        /// </summary>
        private bool scopedFlag;
        /// <summary>
        /// Subscribers get the changed object and its index; a clear is reported with index -1 and
        /// a null value.
        /// </summary>
        private global::Events.WeakEvent<global::Events.IndexedValueEventArgs<YJv.oJ2>> objectsChangedHandlers;
        /// <summary>
        /// Only the list on BaseDiagram is ever raised, so in a subclass whose BaseDiagram is
        /// another diagram, changes reach that diagram's subscribers instead of its own.
        /// </summary>
        private rVz.qVm contentChangedHandlers;

        /// <summary>
        /// When true, removing a repeater does not pass its contained diagram ids to qCEh().LmMi.
        /// </summary>
        public bool v0tc;
        public global::Geometry.Vector2D S0tN;

        /// <summary>
        /// Set only by the owner-taking constructor; the Guid constructor leaves it null, so e0tu
        /// returns null for such a diagram.
        /// </summary>
        private BYW.RulerGuideSpecification forms;

        /// <summary>
        /// Non-null only while J0wB or N0wJ runs; E0wO then draws exactly these objects instead of
        /// DiagramObjects.
        /// </summary>
        private List<YJv.oJ2> objectsToRender;
        /// <summary>
        /// Groups of objects keyed by Guid that b0wE turns into layers and then drops; H0wQ swaps a
        /// replaced panel for its new shape inside these lists so a later b0wE uses the shape.
        /// </summary>
        private Dictionary<Guid, List<YJv.oJ2>> pendingLayerGroups;

        /// <summary>
        /// Tree of items, each naming its owning object by OwnerId; RCFx swaps it and moves the
        /// change subscription along, and Dispose disposes it.
        /// </summary>
        private VJX.JJp itemTree;
        private rVz.qVm itemTreeChangedHandlers;
        private rVz.qVm currentLayerChangedHandlers;
        /// <summary>
        /// Either null or a Layer that was in DiagramObjects when G0tg set it.
        /// </summary>
        private Quaratia.DocumentModel.Objects.Layer currentLayer;
        /// <summary>
        /// While true, C0wf leaves the object order as it is.
        /// </summary>
        private bool skipOrderRepair;

        /// <summary>
        /// Casts whatever Vmsi() returns, so a diagram whose Vmsi() is not a yFn.SFf throws
        /// InvalidCastException here and in every member that reads PageFragment.
        /// </summary>
        public yFn.SFf PageFragment => (yFn.SFf)Vmsi();

        public IxxO.hxx0 y0wn()
        {
            return PageFragment.f0aU();
        }

        /// <summary>
        /// Takes its content from RFO.SF0.X0xG(this) rather than from PageFragment; E0wO and F0wa
        /// use it as the page style for the styled canvas.
        /// </summary>
        public IxxO.hxx0 i0wY()
        {
            return RFO.SF0.X0xG(this).f0aU();
        }

        /// <summary>
        /// Always Guid.Empty here; subclasses may override it.
        /// </summary>
        public virtual Guid RCFy() { return Guid.Empty; }

        /// <summary>A new, empty diagram of owner with a fresh id.</summary>
        public tJh(gzw.qzn owner)
            : this(owner, new YJv.oJ2[0])
        {
        }

        /// <summary>
        /// Order matters: the collection must exist before RCFx and f0WM touch it. The initial
        /// objects are added before AttachCollection subscribes, so OnObjectAdded does not fire for
        /// them, and AttachCollection then attaches each one directly. RCFx raises ItemTreeChanged
        /// here, but no handlers exist yet, so nothing is notified.
        /// </summary>
        public tJh(gzw.qzn owner, IEnumerable<YJv.oJ2> objects)
            : base(owner)
        {
            lazyDiagramObjects = new global::Overrides.OverridableValue<nF8.qFa>(new nF8.qFa(), true);
            currentScale = 1d;
            S0tN = global::Geometry.Vector2D.Zero;
            RCFx(new VJX.JJp(owner), true);
            SetForms(new BYW.RulerGuideSpecification(owner));
            DiagramObjects.f0WM(objects);
            AttachCollection(DiagramObjects);
        }

        /// <summary>
        /// Sets only the collection, scale and offset: it creates no item tree or forms and does
        /// not attach the collection, so objects added later raise no events and xCcf needs RCFx
        /// first.
        /// </summary>
        public tJh(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            lazyDiagramObjects = new global::Overrides.OverridableValue<nF8.qFa>(new nF8.qFa(), true);
            currentScale = 1d;
            S0tN = global::Geometry.Vector2D.Zero;
        }

        /// <summary>
        /// Does nothing when the same tree is passed again. Otherwise it unsubscribes from the old
        /// tree, subscribes to the new one and raises ItemTreeChanged once, also when the new tree
        /// is null.
        /// </summary>
        public virtual void RCFx(VJX.JJp tree, bool notify = true)
        {
            if (itemTree == tree)
            {
                return;
            }
            if (itemTree != null)
            {
                itemTree.N0KE(RaiseItemTreeChanged);
            }
            itemTree = tree;
            if (itemTree != null)
            {
                itemTree.J0KG(RaiseItemTreeChanged);
            }
            RaiseItemTreeChanged(this, EventArgs.Empty);
        }

        public override string TypeName
        {
            get
            {
                // A fixed type name string; subclasses that don't override TypeName report this
                // same value.
                return "Quaratia.DocumentModel.Objects.Diagram";
            }
        }

        Guid Azv.Yz2.PackageId => Vmsi().PackageId;

        /// <summary>
        /// The two type tests are independent, so an object that is both a Tzh.kzc and an az9.tzE
        /// lands in both lists; only direct members of DiagramObjects are checked, and an empty
        /// diagram yields two empty lists.
        /// </summary>
        public void vCFd(out List<Tzh.kzc> repeaters, out List<az9.tzE> others)
        {
            repeaters = new List<Tzh.kzc>();
            others = new List<az9.tzE>();

            foreach (YJv.oJ2 obj in DiagramObjects)
            {
                Tzh.kzc repeater = obj as Tzh.kzc;
                if (repeater != null)
                    repeaters.Add(repeater);
                az9.tzE other = obj as az9.tzE;
                if (other != null)
                {
                    others.Add(other);
                }
            }
        }

        /// <summary>
        /// The name always comes from Vmsi(); assigning it always throws InvalidOperationException.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return Vmsi().Name;
            }
            set
            {
                throw new InvalidOperationException("SetPageName_Error");
            }
        }

        public virtual bool lCFb()
        {
            return true;
        }

        public virtual bool IsSubPackage
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// fTWE applies the override request, building any replacement collection from the supplied
        /// objects. Because DiagramObjects is read after that call, propagation reaches the objects
        /// in the now-current collection, not the ones held before.
        /// </summary>
        public void kTz5(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest context)
        {
            lazyDiagramObjects.fTWE(context, objects => new nF8.qFa((IEnumerable<YJv.oJ2>)objects));
            if (context.Propagate)
            {
                foreach (YJv.oJ2 obj in DiagramObjects)
                {
                    obj.UpdateOverrides(context);
                }
            }
        }

        /// <summary>
        /// Registered with the same Add(handler, true) call as every other event list in this
        /// class.
        /// </summary>
        public void B0tk(System.EventHandler handler)
        {
            if (disposedHandlers == null)
            {
                disposedHandlers = new rVz.qVm();
            }
            disposedHandlers.Add(handler, true);
        }

        /// <summary>
        /// Removing from a list that was never created is a no-op.
        /// </summary>
        public void V0t3(System.EventHandler handler)
        {
            rVz.qVm handlers = disposedHandlers;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        public bool t0wr()
        {
            return markedFlag;
        }

        public void F0wp(bool value)
        {
            markedFlag = value;
        }

        /// <summary>
        /// Build A's name for F0wp (xID2.nIRH): marks the diagram as the one the editor shows, as
        /// the editor does for the open panel state and repeater diagrams.
        /// </summary>
        public void nIRH(bool shown)
        {
            F0wp(shown);
        }

        /// <summary>The readable callers' name for F0wp (off when the editor leaves the container).</summary>
        public void SetEditing(bool editing)
        {
            F0wp(editing);
        }

        public bool A0wA()
        {
            return layerFilterEnabled;
        }

        public void X0wj(bool value)
        {
            layerFilterEnabled = value;
        }

        public bool o0wz()
        {
            return secondaryFlag;
        }

        public void m0tw(bool value)
        {
            secondaryFlag = value;
        }

        public bool E0th()
        {
            return scopedFlag;
        }

        private void SetScopedFlag(bool value)
        {
            scopedFlag = value;
        }

        /// <summary>
        /// Sets the scoped flag on this diagram and on every state diagram of every DynamicPanel
        /// that FlattenObjects yields, recording each earlier value first. Disposing the result
        /// restores this diagram and then each recorded diagram in the order they were found.
        /// Example: one panel with two states gives two recorded entries, and after disposal all
        /// three flags are back to their old values. Nested scopes restore correctly only if they
        /// are disposed in reverse order of creation.
        /// </summary>
        public IDisposable gTze()
        {
            var previousValues = new List<(tJh, bool)>();
            foreach (YJv.oJ2 obj in LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, false, true, true, true, false, true, null))
            {
                Quaratia.DocumentModel.Objects.DynamicPanel panel = obj as Quaratia.DocumentModel.Objects.DynamicPanel;
                if (panel == null)
                {
                    continue;
                }
                foreach (global::Quaratia.Diagram.Interface.PanelState state in panel.PanelStates)
                {
                    tJh diagram = state.Diagram;
                    previousValues.Add((diagram, diagram.E0th()));
                    diagram.SetScopedFlag(true);
                }
            }
            bool previousValue = E0th();
            SetScopedFlag(true);
            return new Disposables.DisposableAction(new Lg5.Ogg(() =>
            {
                SetScopedFlag(previousValue);
                foreach (var (diagram, value) in previousValues)
                {
                    diagram.SetScopedFlag(value);
                }
            }), null);
        }

        /// <summary>
        /// Flags are cleared first; disposed subscribers run while objects are still attached and
        /// the tree still exists. Detaching then unhooks every object and nested collection before
        /// the collection and tree are disposed, and base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            F0wp(false);
            X0wj(false);
            m0tw(false);
            rVz.qVm handlers = disposedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, EventArgs.Empty);
            }
            DetachCollection(DiagramObjects);
            DiagramObjects.Dispose();
            if (itemTree != null)
            {
                itemTree.Dispose();
                itemTree = null;
            }
            base.Dispose();
        }

        public void b0tK(System.EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>> handler)
        {
            if (objectsChangedHandlers == null)
            {
                objectsChangedHandlers = new global::Events.WeakEvent<global::Events.IndexedValueEventArgs<YJv.oJ2>>();
            }
            objectsChangedHandlers.Add(handler, true);
        }

        public void j0tQ(System.EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>> handler)
        {
            global::Events.WeakEvent<global::Events.IndexedValueEventArgs<YJv.oJ2>> handlers = objectsChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        /// <summary>
        /// Does nothing when no handler was ever added.
        /// </summary>
        private void RaiseObjectsChanged(global::Events.IndexedValueEventArgs<YJv.oJ2> change)
        {
            global::Events.WeakEvent<global::Events.IndexedValueEventArgs<YJv.oJ2>> handlers = objectsChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, change);
        }

        public void o0tE(System.EventHandler handler)
        {
            if (contentChangedHandlers == null)
            {
                contentChangedHandlers = new rVz.qVm();
            }
            contentChangedHandlers.Add(handler, true);
        }

        public void x0tI(System.EventHandler handler)
        {
            rVz.qVm handlers = contentChangedHandlers;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Looks up the handler list on BaseDiagram, not on this instance, and passes the original
        /// sender through unchanged.
        /// </summary>
        private void RaiseContentChanged(object sender, EventArgs args)
        {
            tJh baseDiagram = this.BaseDiagram;
            if (baseDiagram == null)
            {
                return;
            }
            rVz.qVm handlers = baseDiagram.contentChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(sender, args);
            }
        }

        /// <summary>
        /// Takes ownership only of objects that have none, so an object owned elsewhere keeps its
        /// owner. Nested container collections are attached recursively, so their adds and removes
        /// also reach this diagram. The style-map hooks are set only when jCaS() is non-null, and
        /// IxMapChanged lets a map assigned later be hooked too.
        /// </summary>
        private void AttachObject(YJv.oJ2 obj)
        {
            if (obj.R0Tc() == null)
            {
                obj.p0TN(this);
            }
            Quaratia.DocumentModel.Objects.DiagramObjectContainer container = obj as Quaratia.DocumentModel.Objects.DiagramObjectContainer;
            if (container != null)
            {
                AttachCollection(container.DiagramObjects);
            }
            if (obj.jCaS() != null)
            {
                obj.jCaS().E0KO(OnObjectStyleChanged);
                obj.jCaS().u0Ka(OnObjectStateChanged);
            }
            obj.IxMapChanged += OnObjectStyleHostChanged;
        }

        private void OnObjectStyleChanged(object sender, OYr.SiteTreeMapEventArgs args)
        {
            jTz6();
        }

        private void OnObjectStateChanged(object sender, OYr.SiteTreeMapEventArgs args)
        {
            jTz6();
        }

        /// <summary>
        /// Hooks the object's map as it is now, then signals a content change.
        /// </summary>
        private void OnObjectStyleHostChanged(object sender, EventArgs args)
        {
            YJv.oJ2 obj = (YJv.oJ2)sender;
            if (obj.jCaS() != null)
            {
                obj.jCaS().E0KO(OnObjectStyleChanged);
                obj.jCaS().u0Ka(OnObjectStateChanged);
            }
            jTz6();
        }

        /// <summary>
        /// Stays silent while Lmsk() returns non-null or Vmsi().YmsR() is true; otherwise
        /// ContentChanged goes to BaseDiagram's subscribers.
        /// </summary>
        public void jTz6()
        {
            if (Lmsk() != null)
            {
                return;
            }
            if (!Vmsi().YmsR())
            {
                RaiseContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subscribes before attaching the existing members, and DetachCollection mirrors both
        /// steps.
        /// </summary>
        private void AttachCollection(nF8.qFa objects)
        {
            objects.w0Wp(OnObjectAdded);
            objects.m0Wj(OnObjectRemoved);
            objects.U0WY(OnObjectsCleared);
            foreach (YJv.oJ2 obj in objects)
            {
                AttachObject(obj);
            }
        }

        private void OnObjectsCleared(object sender, EventArgs args)
        {
            jTz6();
            // Index -1 with a null value is how a clear reaches ObjectsChanged subscribers.
            RaiseObjectsChanged(new global::Events.IndexedValueEventArgs<YJv.oJ2>(-1, null));
        }

        /// <summary>
        /// The object gets temporary cache permission before it is attached. While the collection's
        /// X0Wc() is true no content change is raised, but ObjectsChanged still fires for each
        /// addition.
        /// </summary>
        private void OnObjectAdded(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> change)
        {
            Quaratia.DocumentModel.Objects.RepeaterFunctions.WithTemporaryCachePermission(change.Value, true);
            AttachObject(change.Value);
            if (!DiagramObjects.X0Wc())
            {
                jTz6();
            }
            RaiseObjectsChanged(change);
        }

        /// <summary>
        /// Clears the owner only when this diagram is the owner, so objects owned elsewhere keep
        /// theirs; the rest undoes AttachObject.
        /// </summary>
        private void DetachObject(YJv.oJ2 obj)
        {
            if ((obj.R0Tc() as tJh) == this)
            {
                obj.p0TN(null);
            }
            Quaratia.DocumentModel.Objects.DiagramObjectContainer container = obj as Quaratia.DocumentModel.Objects.DiagramObjectContainer;
            if (container != null)
            {
                DetachCollection(container.DiagramObjects);
            }
            if (obj.jCaS() != null)
            {
                obj.jCaS().f0KR(OnObjectStyleChanged);
                obj.jCaS().r0Ki(OnObjectStateChanged);
            }
            obj.IxMapChanged -= OnObjectStyleHostChanged;
        }

        private void DetachCollection(nF8.qFa objects)
        {
            objects.Y0WX(OnObjectAdded);
            objects.a0WL(OnObjectRemoved);
            objects.F0W6(OnObjectsCleared);
            foreach (YJv.oJ2 obj in objects)
            {
                DetachObject(obj);
            }
        }

        /// <summary>
        /// The object is detached before any notification. Unless v0tc is set, a removed repeater's
        /// contained diagram ids go to qCEh().LmMi; ObjectsChanged fires last.
        /// </summary>
        private void OnObjectRemoved(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> change)
        {
            YJv.oJ2 removed = change.Value;
            DetachObject(removed);
            if (!DiagramObjects.X0Wc())
            {
                jTz6();
            }
            if (!v0tc)
            {
                Tzh.kzc repeater = removed as Tzh.kzc;
                if (repeater != null)
                {
                    qCEh().LmMi(repeater.AllContainedDiagramIds);
                }
            }
            RaiseObjectsChanged(change);
        }

        /// <summary>
        /// Combines the AllContainedDiagramIds of each direct repeater with this diagram's own id
        /// from EmsJ(), so the result is never empty.
        /// </summary>
        public IEnumerable<Guid> N0tT()
        {
            return Wgh.zgc.vTql<Guid>(Wgh.zgc.ATqM<Tzh.kzc, Guid>(Wgh.zgc.ATu5<Tzh.kzc>(DiagramObjects), repeater => repeater.AllContainedDiagramIds, false), new Guid[] { EmsJ() });
        }

        /// <summary>
        /// Objects inside a layer are removed through that layer, and other objects come straight
        /// out of DiagramObjects.
        /// </summary>
        public void Remove(YJv.oJ2 obj)
        {
            if (obj.X0TH() == null)
            {
                DiagramObjects.Remove(obj);
                return;
            }
            obj.X0TH().Remove((Quaratia.DocumentModel.Objects.DiagramObject)obj);
        }

        public void Update(Qwt.awv info)
        {
            // The scope from info.wsr8(this) stays open while every direct object updates.
            using (info.wsr8(this))
            using (IEnumerator<YJv.oJ2> enumerator = DiagramObjects.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Update(info);
                }
        }

        /// <summary>
        /// Uses the non-short-circuit |, so UpdateForCache runs on every object even after one has
        /// returned true; the result is true if any call returned true.
        /// </summary>
        public bool ATzz(axxP.Gxxl cacheInfo)
        {
            bool newShouldCache = false;
            using (IEnumerator<YJv.oJ2> enumerator = DiagramObjects.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJv.oJ2 obj = enumerator.Current;
                    newShouldCache = (newShouldCache | obj.UpdateForCache(cacheInfo));
                }
            return newShouldCache;
        }

        /// <summary>
        /// Visits only the visible objects among the flattened tree, using the same flatten flags
        /// as f0wt.
        /// </summary>
        public void E0ww(Oxxk.dxxN visitor)
        {
            using (IEnumerator<YJv.oJ2> enumerator = LJz.DiagramObjectExtensions.Visible(LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, true, true, true, true, false, false, null)).GetEnumerator())
                while (enumerator.MoveNext())
                {
                    enumerator.Current.I0Mm(visitor);
                }
        }

        /// <summary>
        /// The page fragment's s0xA runs before each visible flattened object gets c0MW.
        /// </summary>
        public void f0wt()
        {
            PageFragment.s0xA();
            using (IEnumerator<YJv.oJ2> enumerator = LJz.DiagramObjectExtensions.Visible(LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, true, true, true, true, false, false, null)).GetEnumerator())
                while (enumerator.MoveNext())
                {
                    enumerator.Current.c0MW();
                }
        }

        public bool h0wh(Jm8.Pma view)
        {
            return Wgh.zgc.WTqi<YJv.oJ2>(DiagramObjects, obj => obj.IsViewAffectedFromParent(view));
        }

        /// <summary>
        /// The returned scope applies zoom at once through p0ts and restores the earlier scale when
        /// disposed.
        /// </summary>
        public tJh.DEn z0wM(double zoom)
        {
            return new tJh.DEn(this, zoom);
        }

        public double X0tv()
        {
            return currentScale;
        }

        /// <summary>
        /// Sets this scale, then copies it to every DynamicPanel's PanelDiagrams, to the
        /// BaseDiagram of each repeater that is not an inner repeater, and to the Diagram of each
        /// referenced page whose reference is not a BadMaster. Each of those calls cascades further
        /// in turn. Example: p0ts(2) on a page holding one panel with three diagrams leaves four
        /// diagrams at scale 2.
        /// </summary>
        public void p0ts(double value)
        {
            currentScale = value;
            using (IEnumerator<yYd.cYx> panelDiagrams = Wgh.zgc.ATqM<Quaratia.DocumentModel.Objects.DynamicPanel, yYd.cYx>(this.T0wv<Quaratia.DocumentModel.Objects.DynamicPanel>(false, false, false), panel => panel.PanelDiagrams, false).GetEnumerator())
                while (panelDiagrams.MoveNext())
                {
                    panelDiagrams.Current.p0ts(value);
                }

            using (IEnumerator<Quaratia.DocumentModel.Objects.Repeater> repeaters = Wgh.zgc.bTuF<Quaratia.DocumentModel.Objects.Repeater>(this.T0wv<Quaratia.DocumentModel.Objects.Repeater>(false, false, false), repeater => !repeater.IsInnerRepeater).GetEnumerator())
            {
                while (repeaters.MoveNext())
                {
                    Quaratia.DocumentModel.Objects.Repeater current = repeaters.Current;
                    if (current.BaseDiagram == null)
                    {
                        // Diagrams handled before the throw keep the new scale, so the exception
                        // can leave scales mixed.
                        throw new Exception("Nullcur.BaseDiagramexp");
                    }
                    current.BaseDiagram.p0ts(value);
                }
            }
            using (IEnumerator<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = Wgh.zgc.bTuF<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(this.T0wv<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(false, false, false), reference => !reference.BadMaster).GetEnumerator())
            {
                while (references.MoveNext())
                {
                    Quaratia.DocumentModel.Objects.ReferenceDiagramObject current2 = references.Current;
                    if (current2.ReferredPage == null)
                    {
                        throw new Exception("NullVexp");
                    }
                    if (current2.ReferredPage.Diagram == null)
                    {
                        throw new Exception("ReferredPage.Diagramisnull" + current2.ReferredPage.A0iZ);
                    }
                    current2.ReferredPage.Diagram.p0ts(value);
                }
            }
        }

        /// <summary>
        /// No caching here; each access reads the overridable value.
        /// </summary>
        public nF8.qFa DiagramObjects => lazyDiagramObjects.Value;

        /// <summary>
        /// Placed objects are the source for Bounds, b0wT, S0w0 and t0wi.
        /// </summary>
        public IEnumerable<YJv.oJ2> p0tW()
        {
            return LJz.DiagramObjectExtensions.Placed(DiagramObjects);
        }

        public IEnumerable<YJv.oJ2> L0wy()
        {
            return LJz.DiagramObjectExtensions.TopLevelObjects(DiagramObjects, null, false);
        }

        public gxqi.Qxqy Bounds => LJz.DiagramObjectExtensions.SizingBounds(p0tW());

        public gxqi.Qxqy b0wT(bool includeAnnotations)
        {
            return LJz.DiagramObjectExtensions.BoundingRect(p0tW(), true, true, includeAnnotations, false, true);
        }

        public gxqi.Qxqy S0w0(bool includeHidden = false)
        {
            return LJz.DiagramObjectExtensions.PlainBoundingRect(p0tW(), includeHidden);
        }

        /// <summary>
        /// Passes the three flags to FlattenObjects and keeps only objects of type T.
        /// </summary>
        public IEnumerable<T> T0wv<T>(bool first, bool second, bool third) where T : YJv.oJ2
        {
            return Wgh.zgc.ATu5<T>(LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, false, first, second, third, false, false, null));
        }

        public virtual global::Geometry.Vector2D xCFm()
        {
            return global::Geometry.Vector2D.Zero;
        }

        public BYW.RulerGuideSpecification e0tu()
        {
            return forms;
        }

        private void SetForms(BYW.RulerGuideSpecification value)
        {
            forms = value;
        }

        /// <summary>
        /// Does nothing when data.lvRR() is true. Otherwise, when PTqx holds for the objects, it
        /// stores a real image if OvxN holds for the platform or pWy1 of their sizing bounds is
        /// below 1E+06, and otherwise a 1×1 image whose canvas is disposed at once. Example: pWy1
        /// giving 2E+06 on a platform where OvxN is false stores the 1×1 image. AvRx(true) is
        /// called on every path that gets past the first check.
        /// </summary>
        public void G0ws(I2Z.b24 data, bool withPageStyle, IEnumerable<YJv.oJ2> objects)
        {
            if (data.lvRR())
            {
                return;
            }
            objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            if (Wgh.zgc.PTqx<YJv.oJ2>(objects))
            {
                if (G2e.a2K.OvxN(AppRuntime.AppHost.Options.wCns()) || LJz.DiagramObjectExtensions.SizingBounds(objects).pWy1() < 1E+06)
                {
                    using (ox7b.IImage image = J0wB(withPageStyle, objects, null))
                    {
                        data.gvR4("DiagramImageCanvasTag", image);
                    }
                }
                else
                {
                    data.gvR4("DiagramImageCanvasTag", AppRuntime.AppHost.DebugConsole.iCx8(new global::Quaratia.SizeD(1d, 1d), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out Ix7j.jx7C canvas, false, true));
                    canvas.Dispose();
                }
            }
            data.AvRx(true);
        }

        /// <summary>
        /// Always returns a new b24(false); neither argument is read.
        /// </summary>
        public I2Z.b24 v0wm(bool withPageStyle, IEnumerable<YJv.oJ2> objects)
        {
            return new I2Z.b24(false);
        }

        /// <summary>
        /// Scales both axes by the same currentScale, so X0tv() = 1.5 enlarges by 1.5 horizontally
        /// and vertically.
        /// </summary>
        public void ApplyCurrentTransform(Ix7j.jx7C canvas)
        {
            canvas.LCxJ(X0tv(), X0tv());
        }

        /// <summary>
        /// The DisposableAction sets objectsToRender back to null after E0wO returns or throws.
        /// With no area given, the sizing bounds of exactly the given objects are used.
        /// </summary>
        public ox7b.IImage J0wB(bool withPageStyle, IEnumerable<YJv.oJ2> objects, gxqi.Qxqy? area = null)
        {
            using (new Disposables.DisposableAction(new Lg5.Ogg(ClearObjectsToRender), null))
            {
                objectsToRender = Wgh.zgc.ITqD<YJv.oJ2>(objects);
                return E0wO(false, false, withPageStyle, false, area.HasValue ? area.GetValueOrDefault() : LJz.DiagramObjectExtensions.SizingBounds(objectsToRender));
            }
        }

        /// <summary>
        /// Same pattern as J0wB, but the caller picks the area and every drawing flag.
        /// </summary>
        public ox7b.IImage N0wJ(bool includeOrigin, bool paintBackground, bool withPageStyle, bool drawAnnotations, gxqi.Qxqy area, IEnumerable<YJv.oJ2> objects)
        {
            using (new Disposables.DisposableAction(new Lg5.Ogg(ResetObjectsToRender), null))
            {
                objectsToRender = Wgh.zgc.ITqD<YJv.oJ2>(objects);
                return E0wO(includeOrigin, paintBackground, withPageStyle, drawAnnotations, area);
            }
        }

        /// <summary>
        /// Renders all objects over Bounds, with no background and no annotations.
        /// </summary>
        public ox7b.IImage V0wu(bool withPageStyle = false, bool includeOrigin = false)
        {
            return E0wO(includeOrigin, false, withPageStyle, false, Bounds);
        }

        /// <summary>
        /// The area is anchored at the origin and sized from QChL of the bounds, with negative
        /// sizes clamped to zero. When lCFb() holds and the container is a dFt.oFv, the width is
        /// replaced by the container's width, or by the adaptive view's width when W0is() holds. A
        /// width of zero or less keeps the measured one.
        /// </summary>
        public ox7b.IImage i0wq(bool paintBackground, bool withPageStyle, bool drawAnnotations, bool suppressAnnotations = false)
        {
            gxqi.Qxqy bounds = b0wT(drawAnnotations);
            global::Quaratia.SizeD size = bounds.QChL().ToSize();
            size = size.Max(global::Quaratia.SizeD.Zero);
            gxqi.Qxqy area = size.ToRect();
            if (lCFb() && RFO.SF0.X0xG(this) is dFt.oFv)
            {
                double width = RFO.SF0.X0xG(this).Size.Width;
                if (RFO.SF0.X0xG(this).W0is())
                {
                    Jm8.Pma view = RFO.SF0.X0xG(this).CurrentAdaptiveView;
                    if (view == null)
                    {
                        // Falls back to uCEn().Im0p() when the container has no current adaptive
                        // view.
                        view = uCEn().Im0p() != null ? uCEn().Im0p() : null;
                    }
                    if (view != null)
                    {
                        width = view.Width;
                    }
                }
                if (width > 0d)
                {
                    area.Width = width;
                }
            }
            // Annotations are drawn only when asked for and not suppressed, and includeOrigin is
            // always true here.
            return this.E0wO(true, paintBackground, withPageStyle, drawAnnotations && !suppressAnnotations, area);
        }

        /// <summary>
        /// On a PC this returns V0wu and ignores zoom. Elsewhere the canvas is Bounds times zoom,
        /// at least 1×1, and the bounds' corner is moved to the origin. Example: bounds 200×100 at
        /// (50,20) with zoom 0.5 give a 100×50 image with (50,20) drawn at (0,0). Only direct
        /// objects are drawn, with no background.
        /// </summary>
        public ox7b.IImage z0w4(double zoom)
        {
            if (AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.PC)
            {
                return V0wu(false, false);
            }
            using (AppRuntime.AppHost.Services.pClX(Quaratia.GarbageCollection.GCLevel.Normal))
            {
                global::Quaratia.SizeD size = Bounds.Size * zoom;
                size = size.Max(global::Quaratia.SizeD.One);
                ox7b.IImage result = AppRuntime.AppHost.DebugConsole.iCx8(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out Ix7j.jx7C canvas, false, true);
                canvas.LCxJ(zoom, zoom);
                canvas.BCxN(-Bounds.Location);
                global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(canvas, false, false, null);
                using (IEnumerator<YJv.oJ2> enumerator = DiagramObjects.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        enumerator.Current.S0M2(context, false);
                    }
                }
                canvas.Dispose();
                return result;
            }
        }

        /// <summary>
        /// An empty area falls back to Bounds. The area goes through Cmr0 on a measuring canvas
        /// scaled by currentScale, and border-box models add 1 to the size. includeOrigin sizes the
        /// image to reach from the origin to the far corner; otherwise the rect's own size is used.
        /// Sizes are rounded up and kept at least 1×1, so 100.2×0.4 becomes 101×1.
        /// </summary>
        public ox7b.IImage E0wO(bool includeOrigin, bool paintBackground, bool withPageStyle, bool drawAnnotations, gxqi.Qxqy area)
        {
            using (AppRuntime.AppHost.Services.pClX(Quaratia.GarbageCollection.GCLevel.Normal))
            {
                if (area.aWyE())
                {
                    area = Bounds;
                }
                using (Ix7j.jx7C measure = AppRuntime.AppHost.DebugConsole.QChJ(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser))
                {
                    ApplyCurrentTransform(measure);
                    gxqi.Qxqy rect = exQj.dxQC.Cmr0(area, measure);
                    if (G2e.a2K.wvRH(uCEn().BoxModel))
                    {
                        rect.Size = rect.Size + 1d;
                    }
                    global::Quaratia.SizeD size = (includeOrigin ? rect.QChL().ToSize() : rect.Size);
                    size = size.Ceiling().Max(global::Quaratia.SizeD.One);
                    Ix7j.jx7C target = Jx78.rx7a.xmjJ(AppRuntime.AppHost.DebugConsole, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, size, true);
                    Ix7j.jx7C canvas = target;
                    if (withPageStyle)
                    {
                        canvas = ixuW.hxuD.LWuE(target, i0wY(), true);
                    }
                    // The background is painted before the scale is applied, so it covers the
                    // whole image in pixel units.
                    Q0wR(canvas, size.ToRect(), paintBackground);
                    ApplyCurrentTransform(canvas);
                    if (!includeOrigin)
                    {
                        // Without includeOrigin the area's corner becomes the image origin; with
                        // it, diagram coordinates are drawn as they are.
                        canvas.BCxN(-area.Location);
                    }
                    if (objectsToRender != null)
                    {
                        this.RenderObjects(objectsToRender, new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(canvas, false, false, null));
                    }
                    else
                    {
                        this.T0wg(DiagramObjects, new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(canvas, false, false, null), drawAnnotations);
                    }
                    // The image comes from target, not from the page-style wrapper canvas.
                    return Jx78.rx7a.Xmju(AppRuntime.AppHost.DebugConsole, target);
                }
            }
        }

        public virtual GxQJ.NxQk Fill => y0wn().omkZ().Value;

        public virtual GxQJ.NxQk BCFz()
        {
            return Fill;
        }

        public virtual IxxO.hxx0 aCcJ() => y0wn();

        public virtual IxxO.hxx0 HCcN() => aCcJ();

        /// <summary>
        /// A panel diagram (OYs.oFz) takes its content from h0gM() instead of from itself.
        /// </summary>
        public IxxO.hxx0 F0tO()
        {
            OYs.oFz panelDiagram = this as OYs.oFz;
            return (panelDiagram == null ? this.HCcN() : panelDiagram.h0gM().HCcN());
        }

        /// <summary>
        /// Walks up through nested panel diagrams, adding each LocationInDiagram, until it meets
        /// one whose content has a non-empty image or the chain ends. Example: a panel diagram at
        /// (10,5) inside another at (100,40) with no image, whose parent is not an oFz, gives
        /// (110,45). If the first diagram has an image, the result is zero.
        /// </summary>
        public global::Geometry.Vector2D j0tx()
        {
            global::Geometry.Vector2D result = global::Geometry.Vector2D.Zero;
            OYs.oFz panelDiagram = this as OYs.oFz;
            while (panelDiagram != null)
            {
                if (panelDiagram.aCcJ() != null && !panelDiagram.aCcJ().Image.IsEmpty())
                {
                    break;
                }
                result = result + panelDiagram.PCYZ().LocationInDiagram;
                panelDiagram = panelDiagram.h0gM() as OYs.oFz;
            }
            return result;
        }

        /// <summary>
        /// Without a fill, the area is painted with the default brush. A fill that is not fully
        /// opaque gets that brush underneath first on platforms where IsWindows is true, then the fill
        /// colour on top, and then the background image.
        /// </summary>
        public void Q0wR(Ix7j.jx7C canvas, gxqi.Qxqy area, bool paintFill)
        {
            rxAc.PathData box = rxAc.PathData.FromRectangle(area, 0.0, Quaratia.Platform.BoxModel.BorderBox);
            if (!paintFill)
            {
                canvas.gCy3(nxAg.NxAU.gmHA().Pm7S(), box);
                return;
            }
            // BCFz is virtual, so subclasses decide the fill used here.
            GxQJ.NxQk fill = BCFz();
            if (AppRuntime.AppHost.IsWindows && fill.Color.A != byte.MaxValue)
            {
                canvas.gCy3(nxAg.NxAU.gmHA().Pm7S(), box);
            }
            if (!fill.IsTransparent)
            {
                canvas.gCy3(new bxAi.MxAy(fill.Color), box);
            }
            // The background image is drawn whether or not the fill was transparent.
            i0wx(canvas, area);
        }

        /// <summary>
        /// Draws nothing without content or without an image.
        /// </summary>
        public void i0wx(Ix7j.jx7C canvas, gxqi.Qxqy area)
        {
            IxxO.hxx0 content = HCcN();
            if (content == null)
            {
                return;
            }
            BmV.ImageAsset image = content.Image;
            if (image.IsEmpty())
            {
                return;
            }
            // The offset from j0tx draws the image where the ancestor that owns it would place it,
            // so a nested panel shows the matching part of its parent's background.
            global::Geometry.Vector2D offset = j0tx();
            using (exQj.dxQC.km68(canvas, -offset, double.NaN, double.NaN))
            {
                gxqi.Qxqy target = area + offset;
                // The clip reaches one unit past the target rect.
                using (exQj.dxQC.wm69(canvas, target + global::Quaratia.SizeD.One, default(Quaratia.Platform.Drawing.CombineMode), default(global::Geometry.Vector2D)))
                {
                    image = content.Image;
                    XxQT.oxQG options = default(XxQT.oxQG);
                    options.zm6D = content.umk7().Value;
                    options.sm6o = content.Cmk8().Value;
                    exQj.dxQC.rmro(canvas, image.GetImage(), area, target, options);
                }
            }
        }

        /// <summary>
        /// The two axes are scaled separately to fit b0wT(false) into size. Example: a 100×50
        /// thumbnail of 400×100 bounds uses 0.25 across and 0.5 down. The fill is painted under the
        /// page-style canvas, and CCye gets only the horizontal factor. The returned image belongs
        /// to the caller, and its canvas is disposed here.
        /// </summary>
        public ox7b.IImage F0wa(global::Quaratia.SizeD size, bool option = true)
        {
            Ix7j.jx7C canvas;

            ox7b.IImage result = AppRuntime.AppHost.DebugConsole.iCx8(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out canvas, false, option);

            gxqi.Qxqy bounds = b0wT(false);
            double scaleX = size.Width / bounds.Width;

            canvas.LCxJ(scaleX, size.Height / bounds.Height);
            canvas.BCxN(-bounds.Location);
            Q0wR(canvas, bounds, true);

            Ix7j.jx7C styled = ixuW.hxuD.LWuE(canvas, i0wY(), true);
            global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(styled, false, false, null);
            context.w0qw(true);
            styled.CCye(scaleX);
            t0wi(context, false);
            canvas.Dispose();
            return result;
        }

        /// <summary>
        /// With the layer filter on and no current layer, nothing is drawn unless T0uz or w0uY
        /// holds for the context. Only placed objects inside the canvas clip rect dCyR are kept.
        /// </summary>
        public void t0wi(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, bool drawAnnotations = false)
        {
            if (A0wA() && o0ti() == null && !context.T0uz() && !context.w0uY())
            {
                return;
            }
            Jr9.brh<YJv.oJ2> objects = Wgh.zgc.jTqX<YJv.oJ2>(LJz.DiagramObjectExtensions.FilterInRectClipToObject(p0tW(), context.z0uW().dCyR(), context));
            // With the filter on and a current layer set, and T0uz false, the objects that
            // intersect the current layer's nested objects are removed from the set before
            // drawing.
            if (A0wA() && o0ti() != null && !context.T0uz())
            {
                List<YJv.oJ2> layerObjects = Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.IntersectObjects(objects, Wgh.zgc.jTqX<YJv.oJ2>(o0ti().GetNestedObjects(true))));
                objects.ExceptWith(layerObjects);
            }
            T0wg(objects, context, drawAnnotations);
        }

        public void T0wg(IEnumerable<YJv.oJ2> objects, global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, bool drawAnnotations)
        {
            // Materialised because the objects are enumerated twice, once to draw and once for
            // annotations.
            objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            using (IEnumerator<YJv.oJ2> enumerator = objects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.S0M2(context, false);
                }
            }
            if (drawAnnotations)
            {
                S0w1(objects, context.z0uW(), true, true);
            }
        }

        /// <summary>
        /// Objects whose M0TD() is another diagram are shifted by OffsetToEditorDiagram, so nested
        /// objects appear where the editor's diagram shows them.
        /// </summary>
        private void RenderObjects(IEnumerable<YJv.oJ2> objects, global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context)
        {
            objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            Ix7j.jx7C canvas = context.U0uJ();
            using (IEnumerator<YJv.oJ2> enumerator = objects.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJv.oJ2 obj = enumerator.Current;
                    if (obj.M0TD() != this)
                    {
                        using (exQj.dxQC.km68(canvas, obj.OffsetToEditorDiagram(null), double.NaN, double.NaN))
                        {
                            obj.S0M2(context, false);
                        }
                    }
                    else
                    {
                        obj.S0M2(context, false);
                    }
                }
        }

        /// <summary>
        /// Returns at once when a3j.f3C.kTEF is set. Notes come from c0h5 and are drawn only when
        /// annotations are allowed and the object is visible or visibleOnly is false. A zoom within
        /// 1E-05 of 1 is treated as 1, so 1.000001 leaves rects unscaled. Each note gets a marker
        /// rect with a 50-alpha outline and its label.
        /// </summary>
        public void D0wk(YJv.oJ2 obj, Ix7j.jx7C canvas, bool visibleOnly, bool recursive, bool includeAll = false, double zoom = 1d)
        {
            if (a3j.f3C.kTEF)
            {
                return;
            }
            if (!(visibleOnly && !obj.m0yf()) && Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
            {
                List<ValueTypes.ValuePair<string, gxqi.Qxqy>> notes = new List<ValueTypes.ValuePair<string, gxqi.Qxqy>>();
                obj.c0h5(notes, includeAll);
                bool scaled = !global::Shared.Numerics.NumberExtensions.IsOne(zoom, 1E-05);

                using (List<ValueTypes.ValuePair<string, gxqi.Qxqy>>.Enumerator enumerator = notes.GetEnumerator())
                    while (enumerator.MoveNext())
                    {
                        ValueTypes.ValuePair<string, gxqi.Qxqy> note = enumerator.Current;
                        gxqi.Qxqy rect = (scaled ? note.Second.Scale(zoom) : note.Second);
                        gxqi.Qxqy marker = exQj.dxQC.wmrv(rect, canvas);

                        exQj.dxQC.XmrZ(canvas, marker, new bxAi.MxAy(norratra.HtN.avcn().NvIz()), nxAg.NxAU.AmF8().WithAlpha(50), 1);
                        using (exQj.dxQC.fm6d(canvas, default(global::Geometry.Vector2D)))
                        {
                            this.h0w3(canvas, note.First, marker);
                        }
                    }
            }
            // Recursion happens only into containers that passed the same visibility test; S0w1
            // always passes a zoom of 1 and includeAll false to the children.
            if (!recursive || (visibleOnly && !obj.m0yf()) || !(obj is Quaratia.DocumentModel.Objects.DiagramObjectContainer container))
            {
                return;
            }
            this.S0w1(container.DiagramObjects, canvas, visibleOnly, true);
        }

        public void S0w1(IEnumerable<YJv.oJ2> objects, Ix7j.jx7C canvas, bool visibleOnly, bool recursive)
        {
            using (IEnumerator<YJv.oJ2> enumerator = objects.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJv.oJ2 obj = enumerator.Current;
                    D0wk(obj, canvas, visibleOnly, recursive, false, 1.0);
                }
        }

        /// <summary>
        /// Resolves the item in BaseDiagram's tree, not in this diagram's own.
        /// </summary>
        public string j0wK(YJW.mJD item)
        {
            return BaseDiagram.itemTree.RTXz(item);
        }

        /// <summary>
        /// Writes a note's number centred in its marker (no build holds the body; the text colour is
        /// Footnotes.FootnoteMarkerPainter's, the format that of build C's other centred labels,
        /// the font the theme's default).
        /// </summary>
        public void h0w3(Ix7j.jx7C canvas, string label, gxqi.Qxqy marker)
        {
            bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            // The Near alignments given to the constructor are replaced, so labels end up centred
            // on both axes.
            format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            canvas.fCxL(label, norratra.HtN.Current.xvNC(), new bxAi.MxAy(nxAg.NxAU.AmF8()), marker, format);
        }

        /// <summary>
        /// Runs o0iz on each flattened repeater's BaseDiagram and on each state diagram of each
        /// DynamicPanel. The repeater test comes first, so an object that passes both tests is
        /// handled only as a repeater.
        /// </summary>
        protected virtual void YCcu()
        {
            using (IEnumerator<YJv.oJ2> enumerator = LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, false, true, false, true, false, false, null).GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJv.oJ2 current = enumerator.Current;
                    Quaratia.DocumentModel.Objects.Repeater repeater = current as Quaratia.DocumentModel.Objects.Repeater;
                    if (repeater != null)
                    {
                        repeater.BaseDiagram.o0iz();
                    }
                    else
                    {
                        Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = current as Quaratia.DocumentModel.Objects.DynamicPanel;
                        if (dynamicPanel != null)
                        {
                            using (IEnumerator<global::Quaratia.Diagram.Interface.PanelState> states = dynamicPanel.PanelStates.GetEnumerator())
                                while (states.MoveNext())
                                {
                                    states.Current.StateDiagram.o0iz();
                                }
                        }
                    }
                }
        }

        /// <summary>
        /// Hands the relationships that nested diagrams (repeater bases and panel states) hold back
        /// to their base diagrams, as YCcu does with their change logs.
        /// </summary>
        protected virtual void NCcZ()
        {
            foreach (YJv.oJ2 current in LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, false, true, false, true, false, false, null))
            {
                if (current is Quaratia.DocumentModel.Objects.Repeater repeater)
                {
                    repeater.BaseDiagram.G0gw();
                }
                else if (current is Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel)
                {
                    foreach (global::Quaratia.Diagram.Interface.PanelState state in dynamicPanel.PanelStates)
                    {
                        state.StateDiagram.G0gw();
                    }
                }
            }
        }

        /// <summary>
        /// The index is read before the panel is removed, so the new shape takes its place. Items
        /// owned by the panel are found by its id, which they still carry, and are moved to the
        /// shape's id, and any pending layer group holding the panel gets the shape instead.
        /// </summary>
        internal void H0wQ(Quaratia.DocumentModel.Objects.LegacyRichTextPanel panel)
        {
            int index = panel.U0TJ();
            this.DiagramObjects.Remove(panel);
            Quaratia.DocumentModel.Objects.VectorShape vectorShape = Quaratia.DocumentModel.Objects.VectorShape.CreateFromLegacyRichTextPanel(panel);
            this.DiagramObjects.Insert(index, vectorShape);
            foreach (YJW.mJD current in this.t0wo(panel))
            {
                current.OwnerId = vectorShape.EmsJ();
            }
            if (this.pendingLayerGroups != null)
            {
                using (Dictionary<Guid, List<YJv.oJ2>>.Enumerator enumerator = this.pendingLayerGroups.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<Guid, List<YJv.oJ2>> current2 = enumerator.Current;
                        Wgh.zgc.Replace<YJv.oJ2>(current2.Value, panel, vectorShape);
                    }
                }
            }
        }

        /// <summary>
        /// The button leaves its layer before it leaves the collection; the new shape is inserted
        /// at the button's index and then added to the same layer. That layer is re-sorted to match
        /// collection order, because Add(…, -1) puts the shape last.
        /// </summary>
        internal void s0wG(Quaratia.DocumentModel.Objects.Button button)
        {
            int index = button.U0TJ();
            Quaratia.DocumentModel.Objects.Layer layer = button.X0TH();
            if (layer != null)
            {
                layer.Remove(button);
            }
            this.DiagramObjects.Remove(button);
            Quaratia.DocumentModel.Objects.VectorShape vectorShape = Quaratia.DocumentModel.Objects.VectorShape.CreateFromLegacyHTMLButton(button);
            this.DiagramObjects.Insert(index, vectorShape);
            if (layer != null)
            {
                layer.Add(vectorShape, -1);
                layer.SortMembers(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.DiagramObject>(this.DiagramObjects));
            }
        }

        internal void b0wE()
        {
            Dictionary<Guid, List<YJv.oJ2>> groups = this.pendingLayerGroups;
            if (groups == null)
            {
                return;
            }
            // Groups are taken smallest first, since the comparison subtracts counts; groups of 3
            // and 1 are handled as 1 then 3.
            using (IEnumerator<List<YJv.oJ2>> enumerator = Wgh.zgc.iT4p<Guid, List<YJv.oJ2>>(Wgh.zgc.iTq8<KeyValuePair<Guid, List<YJv.oJ2>>>(groups, (x, y) => x.Value.Count - y.Value.Count)).GetEnumerator())
                while (enumerator.MoveNext())
                {
                    List<YJv.oJ2> group = enumerator.Current;
                    Quaratia.DocumentModel.Objects.Layer layer = new Quaratia.DocumentModel.Objects.Layer(this.Vmsi());
                    using (List<YJv.oJ2>.Enumerator members = group.GetEnumerator())
                    {
                        while (members.MoveNext())
                        {
                            // Each member is passed through Y0MT with the new layer, and
                            // duplicates are added only once.
                            Quaratia.DocumentModel.Objects.DiagramObject member = (Quaratia.DocumentModel.Objects.DiagramObject)members.Current.Y0MT(layer, false);
                            if (!layer.Contains(member))
                                layer.Add(member, -1);
                        }
                    }
                    // When VTqO holds for the Layer entries among the layer's members, the new
                    // layer is emptied and dropped instead of being inserted.
                    if (Wgh.zgc.VTqO<Quaratia.DocumentModel.Objects.Layer>(layer.DiagramObjects))
                    {
                        layer.Remove(Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.DiagramObject>(layer.DiagramObjects));
                        continue;
                    }
                    // The layer goes in at the first member's index, so every group needs at least
                    // one member.
                    DiagramObjects.Insert(group[0].U0TJ(), layer);
                }
            // Layer members are sorted, order is repaired if needed, and the groups are cleared so
            // the conversion runs only once.
            X0w2();
            C0wf();
            pendingLayerGroups = null;
        }

        /// <summary>
        /// The readable callers' name for b0wE, the once-per-load step that turns the layer groups
        /// read with the diagram into layers (WidgetBase.PrepareDiagrams runs it on the page, each
        /// repeater's and each panel state's diagram after loading). A guess by role: no build's
        /// caller of b0wE is in the tree.
        /// </summary>
        public void Prepare()
        {
            b0wE();
        }

        /// <summary>The name DocumentObjectBase's twin of PrepareDiagrams uses for Prepare.</summary>
        public void ResetHandles()
        {
            b0wE();
        }

        /// <summary>
        /// Subclasses can supply a different tree; F0w9 and G0wD read it through this method.
        /// </summary>
        public virtual VJX.JJp FCcI() => itemTree;

        public virtual void rCc9(VJX.JJp tree)
        {
            RCFx(tree, true);
        }

        public virtual IEnumerable<YJW.mJD> xCcf()
        {
            return itemTree.LTAy();
        }

        public virtual tJh BaseDiagram => this;

        public void q0wI(YJW.mJD item)
        {
            MCcK((IEnumerable<YJW.mJD>)new YJW.mJD[] { item });
        }

        /// <summary>
        /// Each item's change event is hooked before the item enters the tree, so edits to it raise
        /// ItemTreeChanged.
        /// </summary>
        public virtual void MCcK(IEnumerable<YJW.mJD> items)
        {
            using (IEnumerator<YJW.mJD> enumerator = items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    YJW.mJD current = enumerator.Current;
                    current.fTX8(OnItemChanged);
                    itemTree.Add(current);
                }
            }
        }

        public virtual void MCcK(NJe.DJK duplicates)
        {
            // Adds under the node for duplicates.Root when that id is non-empty and found in the
            // tree; otherwise adds under the tree root.
            this.AddItems(duplicates, duplicates.yTXw(), (duplicates.Root != Guid.Empty) ? (itemTree.UTXA(duplicates.Root) ?? itemTree.Tree) : itemTree.Tree);
        }

        private void AddItems(NJe.DJK duplicates, IEnumerable<YJW.mJD> items, iFk.TreeMapNode parent)
        {
            using (IEnumerator<YJW.mJD> enumerator = items.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJW.mJD item = enumerator.Current;
                    // Each item is appended after the parent's existing children, and its own
                    // children from mTpn are then added beneath the new node, which keeps the
                    // source order and nesting.
                    AddItems(duplicates, duplicates.mTpn(item), itemTree.A01L(null, parent, parent.GetChildrenCount(), item));
                }
        }

        public void W0wZ(YJW.mJD item)
        {
            kCco(new YJW.mJD[] { item });
        }

        /// <summary>
        /// Unhooks each item's change event before removing the item from the tree.
        /// </summary>
        public virtual void kCco(IEnumerable<YJW.mJD> items)
        {
            using (IEnumerator<YJW.mJD> enumerator = items.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJW.mJD item = enumerator.Current;
                    item.yTXd(OnItemChanged);
                    itemTree.Remove(item);
                }
        }

        private void OnItemChanged(object sender, EventArgs args)
        {
            RaiseItemTreeChanged(sender, args);
        }

        public void o0tZ(System.EventHandler handler)
        {
            if (itemTreeChangedHandlers == null)
            {
                itemTreeChangedHandlers = new rVz.qVm();
            }
            itemTreeChangedHandlers.Add(handler, true);
        }

        public void s0tC(System.EventHandler handler)
        {
            rVz.qVm handlers = itemTreeChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        private void RaiseItemTreeChanged(object sender, EventArgs args)
        {
            rVz.qVm handlers = itemTreeChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(sender, args);
        }

        /// <summary>
        /// Turns an old-to-new object mapping into a NJe.DJK through TTpY and runs it through the
        /// current tree's jTXn, with an optional target.
        /// </summary>
        public NJe.DJK G0wD(IDictionary<YJv.oJ2, YJv.oJ2> mapping, gzw.qzn target = null)
        {
            return FCcI().jTXn(NJe.DJK.TTpY(mapping), target);
        }

        /// <summary>
        /// Always 1 here; subclasses may override it.
        /// </summary>
        public virtual int vCcj(YJv.oJ2 obj)
        {
            return 1;
        }

        public YJv.oJ2 U0w7(YJW.mJD item)
        {
            // Finds the object named by the item's OwnerId, using true as the first lookup flag.
            return DiagramObjects.B0WC(item.OwnerId, true, false, false);
        }

        public List<YJW.mJD> t0wo(YJv.oJ2 obj)
        {
            return j0w8(new YJv.oJ2[] { obj });
        }

        /// <summary>
        /// The ids are gathered once, then every item in xCcf() whose OwnerId matches one of them
        /// is kept.
        /// </summary>
        public List<YJW.mJD> j0w8(IEnumerable<YJv.oJ2> objects)
        {
            List<Guid> objectIds = Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<YJv.oJ2, Guid>(objects, obj => obj.EmsJ()));
            return Wgh.zgc.ITqD<YJW.mJD>(Wgh.zgc.bTuF<YJW.mJD>(xCcf(), item => objectIds.Contains(item.OwnerId)));
        }

        /// <summary>
        /// sourcePath lists child indices from the root down: [2,0] means the first child of the
        /// root's third child.
        /// </summary>
        public virtual void WCcp(List<int> sourcePath, List<int> targetPath)
        {
            iFk.TreeMapNode node = itemTree.Tree;
            using (List<int>.Enumerator enumerator = sourcePath.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    node = node.Children[enumerator.Current];
                }
            MoveItem(node, targetPath);
        }

        /// <summary>
        /// The node is detached before targetPath is walked, so the indices refer to the tree after
        /// removal. All entries but the last pick the parent, and the last is the insert position:
        /// [1,3] puts the node at index 3 under the root's second child.
        /// </summary>
        private void MoveItem(iFk.TreeMapNode node, List<int> targetPath)
        {
            itemTree.a0Kw(node);
            iFk.TreeMapNode parent = itemTree.Tree;
            for (int i = 0; i < targetPath.Count - 1; i++)
            {
                parent = parent.Children[targetPath[i]];
            }
            parent.AddChildAtIndex(node, Wgh.zgc.Last<int>((IList<int>)targetPath));
        }

        /// <summary>
        /// Works on a copy, so the live tree is never reordered; changed tells the caller whether
        /// the copy differs.
        /// </summary>
        internal VJX.JJp F0w9(out bool changed)
        {
            VJX.JJp copy = (VJX.JJp)FCcI().Copy();
            changed = false;
            RepairItemOrder(copy, copy.Tree, ref changed);
            return copy;
        }

        /// <summary>
        /// Children are repaired first. At each level, items with no owner (wTXQ false or owner not
        /// found) go first, followed by owned items grouped by owner in the order w0W3 gives the
        /// owners. Example: children A (owner X), B (no owner), C (owner Y), with Y ordered before
        /// X, become B, C, A.
        /// </summary>
        private void RepairItemOrder(wYP.wYl tree, iFk.TreeMapNode node, ref bool changed)
        {
            List<iFk.TreeMapNode> children = node.Children;
            if (Wgh.zgc.prs(children))
            {
                return;
            }
            foreach (iFk.TreeMapNode child in children)
            {
                this.RepairItemOrder(tree, child, ref changed);
            }
            global::Common.Collections.MultiValueDictionary<YJv.oJ2, iFk.TreeMapNode> owned = new global::Common.Collections.MultiValueDictionary<YJv.oJ2, iFk.TreeMapNode>();
            List<iFk.TreeMapNode> unowned = new List<iFk.TreeMapNode>();
            foreach (iFk.TreeMapNode child in children)
            {
                YJW.mJD item = (YJW.mJD)tree.J01S(child);
                if (!item.wTXQ())
                {
                    unowned.Add(child);
                    continue;
                }
                YJv.oJ2 owner = DiagramObjects.J0Wb(item.OwnerId, true, true, false, true, false, null);
                if (owner != null)
                {
                    owned.Add(owner, child);
                }
                else
                {
                    unowned.Add(child);
                }
            }
            int position = 0;
            MoveItems(unowned, tree, node, ref position);
            using (List<YJv.oJ2>.Enumerator owners = DiagramObjects.w0W3(owned.Keys).GetEnumerator())
            {
                while (owners.MoveNext())
                {
                    MoveItems(owned[owners.Current], tree, node, ref position);
                }
            }
            // Once any level has set changed, later levels leave it true.
            if (!changed)
            {
                changed = !Wgh.zgc.lTqC<iFk.TreeMapNode>(children, node.Children);
            }
        }

        /// <summary>
        /// position is shared by reference, so consecutive calls fill slots one after another.
        /// </summary>
        private static void MoveItems(IEnumerable<iFk.TreeMapNode> nodes, object tree, object parent, ref int position)
        {
            using (IEnumerator<iFk.TreeMapNode> enumerator = nodes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    iFk.TreeMapNode current = enumerator.Current;
                    ((wYP.wYl)tree).W0Kh(current, (iFk.TreeMapNode)parent, position);
                    position++;
                }
            }
        }

        public void r0tD(System.EventHandler handler)
        {
            if (currentLayerChangedHandlers == null)
            {
                currentLayerChangedHandlers = new rVz.qVm();
            }
            currentLayerChangedHandlers.Add(handler, true);
        }

        public void i0t7(System.EventHandler handler)
        {
            rVz.qVm handlers = currentLayerChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        /// <summary>
        /// Also raised by G0tg whenever the current layer really changes.
        /// </summary>
        public void V0wV()
        {
            rVz.qVm handlers = currentLayerChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, EventArgs.Empty);
        }

        public Quaratia.DocumentModel.Objects.Layer o0ti()
        {
            return currentLayer;
        }

        /// <summary>
        /// A non-null layer that is not in DiagramObjects is ignored silently; null clears the
        /// current layer, and the event fires only when the value differs.
        /// </summary>
        public void G0tg(Quaratia.DocumentModel.Objects.Layer layer)
        {
            if (layer != null && !DiagramObjects.j0Wm(layer))
            {
                return;
            }
            if (o0ti() != layer)
            {
                currentLayer = layer;
                V0wV();
            }
        }

        /// <summary>
        /// Each top-level layer's members are sorted to match their order in DiagramObjects.
        /// </summary>
        public void X0w2()
        {
            using (IEnumerator<Quaratia.DocumentModel.Objects.Layer> layers = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Layer>(DiagramObjects).GetEnumerator())
            {
                while (layers.MoveNext())
                {
                    layers.Current.SortMembers(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.DiagramObject>(DiagramObjects));
                }
            }
        }

        /// <summary>
        /// Runs only when LmsG() is below iNq.lN7.aTbe and skipOrderRepair is false. Top-level
        /// objects are flattened through their layers; any missing from the collection are
        /// appended, and then the collection is reordered to match.
        /// </summary>
        internal void C0wf()
        {
            if (!(LmsG() < iNq.lN7.aTbe) || skipOrderRepair)
            {
                return;
            }
            List<YJv.oJ2> ordered = Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.FlattenLayers(LJz.DiagramObjectExtensions.TopLevelObjects(DiagramObjects, null, false), true));
            DiagramObjects.f0WM(LJz.DiagramObjectExtensions.ExceptSet<YJv.oJ2>(ordered, DiagramObjects));
            DiagramObjects.e0WZ(ordered);
        }

        /// <summary>
        /// An object in a layer contributes that layer's nested objects once, and only if none of
        /// them is locked; the layer is recorded either way so it isn't checked again. Unlayered
        /// unlocked objects form their own group. Example: A and B in an unlocked layer, C free, D
        /// free but locked give [[A,B],[C]].
        /// </summary>
        public IEnumerable<List<YJv.oJ2>> M0w5(IEnumerable<YJv.oJ2> objects)
        {
            List<List<YJv.oJ2>> list = new List<List<YJv.oJ2>>();
            List<Quaratia.DocumentModel.Objects.Layer> list2 = new List<Quaratia.DocumentModel.Objects.Layer>();
            using (IEnumerator<YJv.oJ2> enumerator = objects.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    YJv.oJ2 obj = enumerator.Current;
                    Quaratia.DocumentModel.Objects.Layer objectLayer = obj.W0T2();
                    if (objectLayer != null)
                    {
                        if (!list2.Contains(objectLayer))
                        {
                            List<YJv.oJ2> list3 = Wgh.zgc.ITqD<YJv.oJ2>(objectLayer.GetNestedObjects(false));
                            if (LJz.DiagramObjectExtensions.NoneLocked(list3, true))
                            {
                                list.Add(list3);
                            }
                            list2.Add(objectLayer);
                        }
                    }
                    else if (!obj.IsLocked)
                    {
                        list.Add(Wgh.zgc.WTqS<YJv.oJ2>(obj));
                    }
                }
            return list;
        }

        /// <summary>
        /// Always null here; subclasses may override it.
        /// </summary>
        public virtual IEnumerable<ValueTypes.ValuePair<Guid, string>> Columns
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Exposes the same collection to dxdh.jxdc callers.
        /// </summary>
        IEnumerable<Gxd9.MxdE> dxdh.jxdc.DiagramObjects => this.DiagramObjects;

        /// <summary>
        /// The cleanup step J0wB runs once it has rendered.
        /// </summary>
        private void ClearObjectsToRender()
        {
            objectsToRender = null;
        }

        /// <summary>
        /// The cleanup step N0wJ runs once it has rendered.
        /// </summary>
        private void ResetObjectsToRender()
        {
            objectsToRender = null;
        }

        /// <summary>
        /// The same lookup as U0w7 but with false as the first flag.
        /// </summary>
        private YJv.oJ2 FindItemOwner(YJW.mJD item)
        {
            return DiagramObjects.B0WC(item.OwnerId, false, false, false);
        }

        /// <summary>
        /// Records the scale at creation, applies the new zoom at once through p0ts, so nested
        /// diagrams change as well, and restores the recorded scale on Dispose. Overlapping scopes
        /// restore correctly only when they are disposed in reverse order.
        /// </summary>
        public class DEn : IDisposable
        {
            private readonly tJh diagram;
            private readonly double previousScale;

            public DEn(tJh owner, double zoom)
            {
                diagram = owner;
                previousScale = diagram.X0tv();
                diagram.p0ts(zoom);
            }

            public void Dispose()
            {
                diagram.p0ts(previousScale);
            }
        }
    }
}
