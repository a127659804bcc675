/*
 * Keeps a diagram's objects for a package and hooks itself to every object, including those inside
 * nested containers, so that additions, removals, resets and style changes reach listeners through
 * weak events. The package-based constructor creates annotations and auxiliary state and attaches
 * the initial objects. The id-based constructor leaves those fields unset. Object and style
 * changes funnel into M2tT, which raises the propagate event held by BaseDiagram, while collection
 * changes also raise objects-modified. Image output mostly runs through f2zG, which measures
 * bounds under the current scale and then paints the background and the objects, or only
 * renderSubset while l2tt or r2tz has set it. Annotations live in a tree that can be moved by
 * index paths and reordered to follow owner order, and pending layer groups are turned into real
 * layers and kept sorted.
 */
namespace mRL {
    [global::System.Diagnostics.DebuggerDisplayAttribute("{GetType().Name} - {Name} - DObj Count: {DiagramObjects.Count}")]
    public partial class NRt : global::MryA.pryg, global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer, global::Sj1.yjc, global::Mret.DreD, global::NzF.Pz1 {
        /// <summary>
        /// Assigned once in the static constructor from sR1.vgqI.
        /// </summary>
        public static readonly global::xrnm.wrnp ygr4;
        /// <summary>
        /// Created with an empty i9x and the flag true; n2tm lets e2nF swap in a copy made by the
        /// given factory, and DiagramObjects always reads the current Value.
        /// </summary>
        private readonly global::OverrideValues.OverridableValue<global::q9n.i9x> diagramObjectsHolder;
        /// <summary>
        /// Starts at 1 in both constructors; ApplyCurrentTransform applies it to both axes, and
        /// w2z0 pushes it down to panel, repeater and reference diagrams.
        /// </summary>
        private double scale;
        /// <summary>
        /// Created on first subscription in Wgrc and raised once from Dispose, before the objects
        /// are detached.
        /// </summary>
        private global::EventHelpers.WeakEvent disposingHandlers;
        private bool isOpen;
        /// <summary>
        /// When set, N2zq limits drawing to what the active layer allows.
        /// </summary>
        private bool isolateActiveLayer;
        private bool isMarked;
        /// <summary>
        /// Changed only through SetFrozen, so G2tU is the public way to set it, and its scope
        /// restores the old value.
        /// </summary>
        private bool isFrozen;
        /// <summary>
        /// Created lazily in tgre; raised by RaiseObjectsModified for adds, removes and resets.
        /// </summary>
        private global::WeakEvents.WeakEvent<global::KJL.UJD<global::FRF.sR1>> objectsModifiedHandlers;
        /// <summary>
        /// RaisePropagate raises the list held by BaseDiagram, which is this diagram unless a
        /// subclass overrides BaseDiagram.
        /// </summary>
        private global::EventHelpers.WeakEvent propagateHandlers;
        /// <summary>
        /// When false, removing a container reports all of its contained diagram ids to
        /// FFVG().xnjZ.
        /// </summary>
        public bool mgrQ;
        public global::irxv.srxh kgrL;
        private global::FIZ.BIB auxiliaryState;
        /// <summary>
        /// Non-null only while l2tt or r2tz runs; f2zG checks it to draw just these objects instead
        /// of the whole collection.
        /// </summary>
        private global::System.Collections.Generic.List<global::FRF.sR1> renderSubset;
        /// <summary>
        /// Groups of objects keyed by Guid; U2z1 patches converted panels inside them, and p2zl
        /// turns each group into a layer and then sets the field to null.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<global::System.Guid, global::System.Collections.Generic.List<global::FRF.sR1>> pendingLayerGroups;
        /// <summary>
        /// Set through WFZG so the structure-updated subscription follows the instance; Dispose
        /// disposes it and sets it to null.
        /// </summary>
        private global::rR8.URa annotations;
        private global::EventHelpers.WeakEvent structureUpdatedHandlers;
        private global::EventHelpers.WeakEvent activeLayerChangedHandlers;
        /// <summary>
        /// Set only through fgrY, which accepts null or a layer that DiagramObjects.HgY8 reports as
        /// present.
        /// </summary>
        private global::Quaratia.DocumentModel.Objects.Layer activeLayer;
        /// <summary>
        /// When true, U2z9 leaves the object order untouched.
        /// </summary>
        private bool skipLayerOrderRepair;

        static NRt() {
            global::Lraj.eraw.uYtZJ6();
            // ygr4 is readonly and static, so it is fixed here before any instance exists.
            ygr4 = global::FRF.sR1.vgqI;
        }

        /// <summary>
        /// Casts TngZ() directly, so an owner of another type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        public global::E92.f9C PageFragment {get => ((global::E92.f9C)(this.TngZ()));}

        /// <summary>
        /// Style taken from the page fragment; Fill and, by default, IFbu and zFbC all come from
        /// it.
        /// </summary>
        public global::KrrO.Orr7 F2zo() {
            return this.PageFragment.bgif();
        }

        /// <summary>
        /// Same as F2zo but reaches the style through N9O.N97.hgRl(this); f2zG and x2zg pass the
        /// result when wrapping graphics for adaptive drawing.
        /// </summary>
        public global::KrrO.Orr7 e2zf() {
            return global::N9O.N97.hgRl(this).bgif();
        }

        /// <summary>
        /// Default id is Guid.Empty; subclasses may override it.
        /// </summary>
        public virtual global::System.Guid JFZt() {
            return global::System.Guid.Empty;
        }

        /// <summary>
        /// Steps run in a fixed order: the holder must exist before DiagramObjects is read, the
        /// annotations are installed through WFZG, and the objects are added with bgYX before
        /// AttachObjects subscribes to the collection, so the initial objects are attached by
        /// AttachObjects' own loop rather than by OnObjectAdded.
        /// </summary>
        public NRt(global::SzW.rz2 package, global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects) : 
                base(package) {
            global::Lraj.eraw.uYtZJ6();
            this.diagramObjectsHolder = new global::OverrideValues.OverridableValue<global::q9n.i9x>(new global::q9n.i9x(), true);
            this.scale = 1D;
            this.kgrL = global::irxv.srxh.BcjK;
            // No structure-updated handler can be subscribed yet, so the event WFZG raises reaches
            // nobody at this point.
            this.WFZG(new global::rR8.URa(package), true);
            this.SetAuxiliaryState(new global::FIZ.BIB(package));
            this.DiagramObjects.bgYX(objects);
            this.AttachObjects(this.DiagramObjects);
        }

        /// <summary>
        /// Leaves annotations, auxiliary state and collection subscriptions unset; annotation
        /// methods such as OFbe and wFb0 dereference the annotations, so WFZG or KFbh must be
        /// called before they are used.
        /// </summary>
        public NRt(global::SzW.rz2 package, global::System.Guid id) : 
                base(package, id) {
            global::Lraj.eraw.uYtZJ6();
            this.diagramObjectsHolder = new global::OverrideValues.OverridableValue<global::q9n.i9x>(new global::q9n.i9x(), true);
            this.scale = 1D;
            this.kgrL = global::irxv.srxh.BcjK;
        }

        /// <summary>
        /// Moves the RaiseStructureUpdated subscription from the old annotations to the new ones
        /// and then raises structure-updated once, also when the new value is null. Passing the
        /// instance already held returns at once without raising anything.
        /// </summary>
        public virtual void WFZG(global::rR8.URa newAnnotations, bool notify = true) {
            if (this.annotations == newAnnotations) {
                return;
            }
            if (this.annotations != null) {
                this.annotations.lg4n(new global::System.EventHandler(this.RaiseStructureUpdated));
            }
            this.annotations = newAnnotations;
            if (this.annotations != null) {
                this.annotations.Ag4Y(new global::System.EventHandler(this.RaiseStructureUpdated));
            }
            this.RaiseStructureUpdated(this, global::System.EventArgs.Empty);
        }

        public override string TypeName {
            get {
                return global::fraD.xraI.qESJ(18258);
            }
        }

        /// <summary>
        /// Explicit interface member that reads the package id from the TngZ() owner.
        /// </summary>
        global::System.Guid global::NzF.Pz1.PackageId {
            get {
                return this.TngZ().PackageId;
            }
        }

        /// <summary>
        /// Only top-level objects are sorted; an object that is both a WzD and a pzL lands in both
        /// lists, and an object that is neither is skipped. Both lists are new on every call.
        /// </summary>
        public void xFZz(out global::System.Collections.Generic.List<global::Bzt.WzD> containers, out global::System.Collections.Generic.List<global::Vzc.pzL> others) {
            containers = new global::System.Collections.Generic.List<global::Bzt.WzD>();
            others = new global::System.Collections.Generic.List<global::Vzc.pzL>();
            foreach (global::FRF.sR1 obj in this.DiagramObjects) {
                global::Bzt.WzD container = (obj as global::Bzt.WzD);
                if ((container != null)) {
                    containers.Add(container);
                }
                global::Vzc.pzL other = (obj as global::Vzc.pzL);
                if ((other != null)) {
                    others.Add(other);
                }
            }
        }

        /// <summary>
        /// The getter reads the name from TngZ(); the setter always throws
        /// InvalidOperationException, so the name cannot be changed through the diagram.
        /// </summary>
        public virtual string Name {
            get {
                return this.TngZ().Name;
            }
            set {
                throw new global::System.InvalidOperationException(global::fraD.xraI.qESJ(292684));
            }
        }

        /// <summary>
        /// True by default; Y2zj checks it before widening the image to the page or adaptive-view
        /// width.
        /// </summary>
        public virtual bool MFbl() {
            return true;
        }

        public virtual bool IsSubPackage {
            get {
                return false;
            }
        }

        /// <summary>
        /// First lets the holder apply the overrides, with a factory that copies the current
        /// objects into a new i9x. Then, only when K2n7 is true, each object in the collection now
        /// returned by DiagramObjects gets the same overrides.
        /// </summary>
        public void n2tm(global::Interactions.OverrideOptions overrides) {
            this.diagramObjectsHolder.e2nF(overrides, (global::q9n.i9x objs) => new global::q9n.i9x(((global::System.Collections.Generic.IEnumerable<global::FRF.sR1>)(objs))));
            if ((overrides.K2n7 == false)) {
                return;
            }
            foreach (global::FRF.sR1 obj in this.DiagramObjects) {
                obj.UpdateOverrides(overrides);
            }
        }

        /// <summary>
        /// The weak event list is created on first use; the second argument to Add is always true
        /// for every subscription method of this type.
        /// </summary>
        public void Wgrc(global::System.EventHandler handler) {
            if ((this.disposingHandlers == null)) {
                this.disposingHandlers = new global::EventHelpers.WeakEvent();
            }
            this.disposingHandlers.Add(handler, true);
        }

        /// <summary>
        /// Does nothing when nobody has subscribed yet.
        /// </summary>
        public void KgrI(global::System.EventHandler handler) {
            global::EventHelpers.WeakEvent handlers = this.disposingHandlers;
            if ((handlers != null)) {
                handlers.Remove(handler);
            }
        }

        public bool j2zZ() {
            return this.isOpen;
        }

        public void d2zP(bool value) {
            this.isOpen = value;
        }

        /// <summary>
        /// Read by N2zq to decide whether drawing is limited to the active layer; Dispose resets it
        /// to false.
        /// </summary>
        public bool j2zw() {
            return this.isolateActiveLayer;
        }

        public void n2zM(bool value) {
            this.isolateActiveLayer = value;
        }

        /// <summary>
        /// Dispose resets this flag to false together with the open and isolate flags.
        /// </summary>
        public bool B2zH() {
            return this.isMarked;
        }

        public void A2zV(bool value) {
            this.isMarked = value;
        }

        public bool t2zp() {
            return this.isFrozen;
        }

        private void SetFrozen(bool value) {
            this.isFrozen = value;
        }

        /// <summary>
        /// Freezes this diagram and the diagram of every panel state of each DynamicPanel that
        /// Flattened yields, recording each previous value first. The returned scope puts this
        /// diagram's value back first and then each panel diagram's value in the order they were
        /// collected.
        /// </summary>
        public global::System.IDisposable G2tU() {
            global::System.Collections.Generic.List<global::System.ValueTuple<global::mRL.NRt, bool>> oldVals = new global::System.Collections.Generic.List<global::System.ValueTuple<global::mRL.NRt, bool>>();
            foreach (global::FRF.sR1 obj in global::CRj.LogicExtensions.Flattened(this.DiagramObjects, false, true, true, true, false, true, null)) {
                global::Quaratia.DocumentModel.Objects.DynamicPanel panel = (obj as global::Quaratia.DocumentModel.Objects.DynamicPanel);
                if ((panel != null)) {
                    foreach (global::Quaratia.Diagram.Interface.PanelState state in panel.PanelStates) {
                        global::mRL.NRt stateDiagram = state.Diagram;
                        oldVals.Add(new global::System.ValueTuple<global::mRL.NRt, bool>(stateDiagram, stateDiagram.t2zp()));
                        stateDiagram.SetFrozen(true);
                    }
                }
            }
            // Read before freezing so that the scope restores the caller's state and not true.
            bool oldVal = this.t2zp();
            this.SetFrozen(true);
            return new global::Disposal.DisposableAction(new global::gHU.FHJ(() => {
                this.SetFrozen(oldVal);
                foreach (global::System.ValueTuple<global::mRL.NRt, bool> entry in oldVals) {
                    entry.Item1.SetFrozen(entry.Item2);
                }
            }), null);
        }

        /// <summary>
        /// Clears the open, isolate and marked flags and raises disposing while the objects are
        /// still attached, so handlers see a complete diagram. Only then are the handlers detached,
        /// the collection and annotations disposed, and the base class disposed last.
        /// </summary>
        public override void Dispose() {
            this.d2zP(false);
            this.n2zM(false);
            this.A2zV(false);
            global::EventHelpers.WeakEvent handlers = this.disposingHandlers;
            if ((handlers != null)) {
                handlers.Raise(this, global::System.EventArgs.Empty);
            }
            this.DetachObjects(this.DiagramObjects);
            this.DiagramObjects.Dispose();
            if ((this.annotations != null)) {
                this.annotations.Dispose();
                this.annotations = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Handlers receive the same UJD arguments the collection raised, or index -1 with a null
        /// value after a reset.
        /// </summary>
        public void tgre(global::System.EventHandler<global::KJL.UJD<global::FRF.sR1>> handler) {
            if ((this.objectsModifiedHandlers == null)) {
                this.objectsModifiedHandlers = new global::WeakEvents.WeakEvent<global::KJL.UJD<global::FRF.sR1>>();
            }
            this.objectsModifiedHandlers.Add(handler, true);
        }

        /// <summary>
        /// Returns quietly when no handler list exists yet.
        /// </summary>
        public void sgr1(global::System.EventHandler<global::KJL.UJD<global::FRF.sR1>> handler) {
            global::WeakEvents.WeakEvent<global::KJL.UJD<global::FRF.sR1>> handlers = this.objectsModifiedHandlers;
            if ((handlers == null)) {
                return;
            }
            handlers.Remove(handler);
        }

        /// <summary>
        /// Reads the field once so that a null list just skips raising.
        /// </summary>
        private void RaiseObjectsModified(global::KJL.UJD<global::FRF.sR1> args) {
            global::WeakEvents.WeakEvent<global::KJL.UJD<global::FRF.sR1>> handlers = this.objectsModifiedHandlers;
            if ((handlers == null)) {
                return;
            }
            handlers.Raise(this, args);
        }

        public void dgrl(global::System.EventHandler handler) {
            if ((this.propagateHandlers == null)) {
                this.propagateHandlers = new global::EventHelpers.WeakEvent();
            }
            this.propagateHandlers.Add(handler, true);
        }

        public void ygrR(global::System.EventHandler handler) {
            global::EventHelpers.WeakEvent handlers = this.propagateHandlers;
            if ((handlers == null)) {
                return;
            }
            handlers.Remove(handler);
        }

        /// <summary>
        /// The sender passes through unchanged, so base-diagram listeners see the diagram or object
        /// that started the change. Nothing is raised when BaseDiagram is null or has no
        /// subscribers.
        /// </summary>
        private void RaisePropagate(object sender, global::System.EventArgs args) {
            global::mRL.NRt baseDiagram = this.BaseDiagram;
            if ((baseDiagram == null)) {
                return;
            }
            global::EventHelpers.WeakEvent handlers = baseDiagram.propagateHandlers;
            if ((handlers != null)) {
                handlers.Raise(sender, args);
            }
        }

        /// <summary>
        /// Claims the object only when it has no parent, so an object that already belongs
        /// elsewhere keeps its parent. Containers are attached recursively, so changes deep inside
        /// them also reach this diagram. Style handlers are added only when OFi7() exists, and the
        /// BFix subscription lets a style that appears later be hooked in OnObjectStyleAvailable.
        /// </summary>
        private void AttachObject(global::FRF.sR1 obj) {
            if ((obj.GetParent() == null)) {
                obj.AgOh(this);
            }
            global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = (obj as global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer);
            if ((container != null)) {
                this.AttachObjects(container.DiagramObjects);
            }
            if ((obj.OFi7() != null)) {
                obj.OFi7().OgJC(new global::System.EventHandler<global::NIu.HI6>(this.OnStyleChanged));
                obj.OFi7().VgJz(new global::System.EventHandler<global::NIu.HI6>(this.OnStyleOverridesChanged));
            }
            obj.BFix(new global::System.EventHandler(this.OnObjectStyleAvailable));
        }

        /// <summary>
        /// Style changes and style-override changes both collapse into the same propagate path
        /// through M2tT.
        /// </summary>
        private void OnStyleChanged(object sender, global::NIu.HI6 args) {
            this.M2tT();
        }

        private void OnStyleOverridesChanged(object sender, global::NIu.HI6 args) {
            this.M2tT();
        }

        /// <summary>
        /// Casts the sender to sR1, so raising this event from another type throws. The new style
        /// is subscribed to and the change is propagated at once.
        /// </summary>
        private void OnObjectStyleAvailable(object sender, global::System.EventArgs args) {
            global::FRF.sR1 obj = ((global::FRF.sR1)(sender));
            if ((obj.OFi7() != null)) {
                obj.OFi7().OgJC(new global::System.EventHandler<global::NIu.HI6>(this.OnStyleChanged));
                obj.OFi7().VgJz(new global::System.EventHandler<global::NIu.HI6>(this.OnStyleOverridesChanged));
            }
            this.M2tT();
        }

        /// <summary>
        /// Skipped while Fngw() returns a value or while TngZ().XngK() is true; otherwise the base
        /// diagram's propagate handlers receive this diagram as sender.
        /// </summary>
        public void M2tT() {
            if ((this.Fngw() != null)) {
                return;
            }
            if (this.TngZ().XngK()) {
                return;
            }
            this.RaisePropagate(this, global::System.EventArgs.Empty);
        }

        /// <summary>
        /// Subscribes before walking the existing items, so any item added later goes through
        /// OnObjectAdded.
        /// </summary>
        private void AttachObjects(global::q9n.i9x objects) {
            objects.wgnW(new global::System.EventHandler<global::KJL.UJD<global::FRF.sR1>>(this.OnObjectAdded));
            objects.Qgna(new global::System.EventHandler<global::KJL.UJD<global::FRF.sR1>>(this.OnObjectRemoved));
            objects.YgnT(new global::System.EventHandler(this.OnObjectsReset));
            foreach (global::FRF.sR1 obj in objects) {
                this.AttachObject(obj);
            }
        }

        /// <summary>
        /// The index -1 and null value tell objects-modified listeners that the whole list changed,
        /// not one item.
        /// </summary>
        private void OnObjectsReset(object sender, global::System.EventArgs args) {
            this.M2tT();
            this.RaiseObjectsModified(new global::KJL.UJD<global::FRF.sR1>(-1, null));
        }

        /// <summary>
        /// Grants temporary cache permission to the new object before attaching it. Propagation is
        /// skipped while VgnL() is true, but objects-modified is raised either way.
        /// </summary>
        private void OnObjectAdded(object sender, global::KJL.UJD<global::FRF.sR1> args) {
            global::Quaratia.DocumentModel.Objects.RepeaterFunctions.WithTemporaryCachePermission(args.Value, true);
            this.AttachObject(args.Value);
            if ((this.DiagramObjects.VgnL() == false)) {
                this.M2tT();
            }
            this.RaiseObjectsModified(args);
        }

        /// <summary>
        /// Mirrors AttachObject: the parent is cleared only when it is this diagram, nested
        /// containers are detached recursively, and the same style and style-available handlers are
        /// removed.
        /// </summary>
        private void DetachObject(global::FRF.sR1 obj) {
            if (((obj.GetParent() as global::mRL.NRt) == this)) {
                obj.AgOh(null);
            }
            global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = (obj as global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer);
            if ((container != null)) {
                this.DetachObjects(container.DiagramObjects);
            }
            if ((obj.OFi7() != null)) {
                obj.OFi7().ogJ8(new global::System.EventHandler<global::NIu.HI6>(this.OnStyleChanged));
                obj.OFi7().bg4r(new global::System.EventHandler<global::NIu.HI6>(this.OnStyleOverridesChanged));
            }
            obj.XFiV(new global::System.EventHandler(this.OnObjectStyleAvailable));
        }

        /// <summary>
        /// Unsubscribes the collection's add, remove and reset events first, then detaches every
        /// item, in the reverse of AttachObjects' order.
        /// </summary>
        private void DetachObjects(global::q9n.i9x objects) {
            objects.Lgnw(new global::System.EventHandler<global::KJL.UJD<global::FRF.sR1>>(this.OnObjectAdded));
            objects.DgnH(new global::System.EventHandler<global::KJL.UJD<global::FRF.sR1>>(this.OnObjectRemoved));
            objects.BgnZ(new global::System.EventHandler(this.OnObjectsReset));
            foreach (global::FRF.sR1 obj in objects) {
                this.DetachObject(obj);
            }
        }

        /// <summary>
        /// Detaches the removed object and propagates unless VgnL() is true. Then, when mgrQ is
        /// false and the object is a WzD, reports the diagram ids it contains to FFVG().xnjZ before
        /// objects-modified is raised.
        /// </summary>
        private void OnObjectRemoved(object sender, global::KJL.UJD<global::FRF.sR1> args) {
            global::FRF.sR1 obj = args.Value;
            this.DetachObject(obj);
            if ((this.DiagramObjects.VgnL() == false)) {
                this.M2tT();
            }
            if ((this.mgrQ == false)) {
                global::Bzt.WzD container = (obj as global::Bzt.WzD);
                if ((container != null)) {
                    this.FFVG().xnjZ(container.AllContainedDiagramIds);
                }
            }
            this.RaiseObjectsModified(args);
        }

        /// <summary>
        /// Gathers AllContainedDiagramIds from every top-level WzD object and combines them with a
        /// one-element array holding this diagram's own vngU() id.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<global::System.Guid> i2zB() {
            return global::FHt.jHD.J2e5<global::System.Guid>(global::FHt.jHD.D2EN<global::Bzt.WzD, global::System.Guid>(global::FHt.jHD.S2Eh<global::Bzt.WzD>(this.DiagramObjects), (global::Bzt.WzD obj) => obj.AllContainedDiagramIds, false), new global::System.Guid[] { this.vngU() });
        }

        /// <summary>
        /// Takes the object out of its layer first, so the collection's remove event fires after
        /// layer membership is already gone.
        /// </summary>
        public void Remove(global::FRF.sR1 obj) {
            if ((obj.GetLayer() != null)) {
                obj.GetLayer().Remove(obj);
            }
            this.DiagramObjects.Remove(obj);
        }

        /// <summary>
        /// The scope from info.jYXt(this) is disposed even when an object's Update throws.
        /// </summary>
        public void Update(global::lj5.pjF info) {
            using (info.jYXt(this)) {
                foreach (global::FRF.sR1 obj in this.DiagramObjects) {
                    obj.Update(info);
                }
            }
        }

        /// <summary>
        /// Uses the non-short-circuit | so that every object still gets UpdateForCache after one
        /// has reported a change; the result is true if any call returned true, and false for an
        /// empty diagram.
        /// </summary>
        public bool I2tH(global::frrG.Grrq cache) {
            bool changed = false;
            foreach (global::FRF.sR1 obj in this.DiagramObjects) {
                changed = (changed | obj.UpdateForCache(cache));
            }
            return changed;
        }

        /// <summary>
        /// Walks the flattened, included objects rather than only the top level, so nested objects
        /// also receive the context.
        /// </summary>
        public void X2tV(global::HrrX.Brrf context) {
            foreach (global::FRF.sR1 obj in global::CRj.LogicExtensions.Included(global::CRj.LogicExtensions.Flattened(this.DiagramObjects, true, true, true, true, false, false, null))) {
                obj.Xgj8(context);
            }
        }

        /// <summary>
        /// The page fragment's LgRM runs before any object's Ogjt.
        /// </summary>
        public void j2tD() {
            this.PageFragment.LgRM();
            foreach (global::FRF.sR1 obj in global::CRj.LogicExtensions.Included(global::CRj.LogicExtensions.Flattened(this.DiagramObjects, true, true, true, true, false, false, null))) {
                obj.Ogjt();
            }
        }

        /// <summary>
        /// Asks each top-level object whether the view affects it from its parent and combines the
        /// answers through jHD.b2eI.
        /// </summary>
        public bool G2tp(global::dln.ulx view) {
            return global::FHt.jHD.b2eI<global::FRF.sR1>(this.DiagramObjects, (global::FRF.sR1 obj) => obj.IsViewAffectedFromParent(view));
        }

        /// <summary>
        /// Meant for a using block: for example, using W2tv(2) sets scale 2 on this and nested
        /// diagrams and puts the earlier value back when disposed.
        /// </summary>
        public global::mRL.NRt.p12 W2tv(double newScale) {
            return new global::mRL.NRt.p12(this, newScale);
        }

        public double j2zN() {
            return this.scale;
        }

        /// <summary>
        /// Sets the local scale and then pushes it to panel diagrams, to the base diagrams of
        /// repeaters whose IsInnerRepeater is false, and to the diagrams of references whose
        /// BadMaster is false. A repeater without BaseDiagram or a reference without a page or page
        /// diagram throws Exception, and by then the local scale and any earlier nested diagrams
        /// already hold the new value.
        /// </summary>
        public void w2z0(double value) {
            this.scale = value;
            foreach (global::EIy.G9z panelDiagram in global::FHt.jHD.D2EN<global::Quaratia.DocumentModel.Objects.DynamicPanel, global::EIy.G9z>(this.t2tN<global::Quaratia.DocumentModel.Objects.DynamicPanel>(false, false, false), (global::Quaratia.DocumentModel.Objects.DynamicPanel panel) => panel.PanelDiagrams, false)) {
                panelDiagram.w2z0(value);
            }
            foreach (global::Quaratia.DocumentModel.Objects.Repeater repeater in global::FHt.jHD.G2Em<global::Quaratia.DocumentModel.Objects.Repeater>(this.t2tN<global::Quaratia.DocumentModel.Objects.Repeater>(false, false, false), (global::Quaratia.DocumentModel.Objects.Repeater candidate) => !candidate.IsInnerRepeater)) {
                if ((repeater.BaseDiagram == null)) {
                    throw new global::System.Exception(global::fraD.xraI.qESJ(292802));
                }
                repeater.BaseDiagram.w2z0(value);
            }
            foreach (global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference in global::FHt.jHD.G2Em<global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(this.t2tN<global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(false, false, false), (global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo) => !rdo.BadMaster)) {
                if ((reference.ReferredPage == null)) {
                    throw new global::System.Exception(global::fraD.xraI.qESJ(292852));
                }
                if ((reference.ReferredPage.Diagram == null)) {
                    throw new global::System.Exception(global::fraD.xraI.qESJ(292882) + reference.ReferredPage.wg3F);
                }
                reference.ReferredPage.Diagram.w2z0(value);
            }
        }

        /// <summary>
        /// Reads the holder on every access, so after n2tm has swapped the collection, callers see
        /// the new one.
        /// </summary>
        public global::q9n.i9x DiagramObjects {
            get {
                return this.diagramObjectsHolder.Value;
            }
        }

        /// <summary>
        /// Exposes the same collection through the Mret.DreD interface as a sequence of ereL.
        /// </summary>
        global::System.Collections.Generic.IEnumerable<global::Nrec.ereL> global::Mret.DreD.DiagramObjects {
            get {
                return this.DiagramObjects;
            }
        }

        /// <summary>
        /// Placed objects are the basis for Bounds, the bounds helpers and hit testing in N2zq.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<global::FRF.sR1> i2z8() {
            return global::CRj.LogicExtensions.Placed(this.DiagramObjects);
        }

        public global::System.Collections.Generic.IEnumerable<global::FRF.sR1> u2tX() {
            return global::CRj.LogicExtensions.InLayer(this.DiagramObjects, null, false);
        }

        /// <summary>
        /// Combined sizing rectangle of the placed objects; f2zG falls back to it when it is given
        /// an empty rectangle.
        /// </summary>
        public global::DrxM.prxs Bounds {
            get {
                return global::CRj.LogicExtensions.CombinedSizingRect(this.i2z8());
            }
        }

        /// <summary>
        /// Visual bounds of placed objects, with the hidden ones counted only when asked.
        /// </summary>
        public global::DrxM.prxs H2tB(bool includeHidden) {
            return global::CRj.LogicExtensions.VisualBounds(this.i2z8(), true, true, includeHidden, false, true);
        }

        public global::DrxM.prxs f2tb(bool includeHidden = false) {
            return global::CRj.LogicExtensions.PlainBounds(this.i2z8(), includeHidden);
        }

        /// <summary>
        /// Flattens the collection with the chosen masters, panels and repeaters switches and keeps
        /// only objects of type hRc.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<hRc> t2tN<hRc>(bool includeMasters, bool includePanels, bool includeRepeaters) where hRc : global::FRF.sR1 {
            return global::FHt.jHD.S2Eh<hRc>(global::CRj.LogicExtensions.Flattened(this.DiagramObjects, false, includeMasters, includePanels, includeRepeaters, false, false, null));
        }

        public virtual global::irxv.srxh LFbL() {
            return global::irxv.srxh.BcjK;
        }

        public global::FIZ.BIB Xgrr() {
            return this.auxiliaryState;
        }

        private void SetAuxiliaryState(global::FIZ.BIB value) {
            this.auxiliaryState = value;
        }

        /// <summary>
        /// Returns at once when data.qqu8() is true; otherwise the objects are copied into a list
        /// so they can be enumerated twice. When jHD.F2en reports objects and YqR6 is false for the
        /// current OS, a combined sizing rect whose gc7Z is not below 1,000,000 (a value of
        /// 2,000,000, for example) gets a 1×1 image stored instead of a full render. The rendered
        /// image is disposed once mqu0 has taken it, and Rqut(true) runs on every path that gets
        /// past the first check.
        /// </summary>
        public void t2t0(global::b5T.p5v data, bool adaptive, global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects) {
            if (data.qqu8()) {
                return;
            }
            objects = global::FHt.jHD.c2ed<global::FRF.sR1>(objects);
            if (global::FHt.jHD.F2en<global::FRF.sR1>(objects)) {
                bool renderImage = true;
                if ((global::l50.i5Q.YqR6(global::B7o.O78.Information.MFAA()) == false)) {
                    global::DrxM.prxs bounds = global::CRj.LogicExtensions.CombinedSizingRect(objects);
                    // Written as a negated less-than, so a NaN from gc7Z also selects the 1×1
                    // image.
                    if (!(bounds.gc7Z() < 1000000D)) {
                        renderImage = false;
                    }
                }
                if (renderImage) {
                    global::BrbP.Jrb4 image = this.l2tt(adaptive, objects, default(global::System.Nullable<global::DrxM.prxs>));
                    try {
                        data.mqu0(global::fraD.xraI.qESJ(66266), image);
                    }
                    finally {
                        if ((image != null)) {
                            image.Dispose();
                        }
                    }
                }
                else {
                    global::lrbk.FrbA graphics;
                    data.mqu0(global::fraD.xraI.qESJ(66266), global::B7o.O78.oqyr().dFWL(new global::xrnm.wrnp(1D, 1D), global::Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out graphics, false, true));
                }
            }
            data.Rqut(true);
        }

        /// <summary>
        /// Ignores both arguments and always returns a new p5v built with false.
        /// </summary>
        public global::b5T.p5v w2tC(bool adaptive, global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects) {
            return new global::b5T.p5v(false);
        }

        /// <summary>
        /// Scales both axes by the same diagram scale; f2zG applies it to the measuring graphics
        /// and later to the target graphics.
        /// </summary>
        public void ApplyCurrentTransform(global::lrbk.FrbA graphics) {
            graphics.NFQp(this.j2zN(), this.j2zN());
        }

        /// <summary>
        /// Sets renderSubset for the duration of the call; the DisposableAction clears it on exit,
        /// also after an exception. Without bounds, the combined sizing rect of the subset is used,
        /// and drawing keeps no origin, fills no background and draws no annotations.
        /// </summary>
        public global::BrbP.Jrb4 l2tt(bool adaptive, global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects, global::System.Nullable<global::DrxM.prxs> bounds = default(global::System.Nullable<global::DrxM.prxs>)) {
            using (new global::Disposal.DisposableAction(new global::gHU.FHJ(this.ClearRenderSubset), null)) {
                this.renderSubset = global::FHt.jHD.c2ed<global::FRF.sR1>(objects);
                return this.f2zG(false, false, adaptive, false, (bounds.HasValue ? bounds.GetValueOrDefault() : global::CRj.LogicExtensions.CombinedSizingRect(this.renderSubset)));
            }
        }

        /// <summary>
        /// Like l2tt, but the caller picks the origin, background, annotation options and exact
        /// bounds.
        /// </summary>
        public global::BrbP.Jrb4 r2tz(bool keepOrigin, bool fillBackground, bool adaptive, bool drawAnnotations, global::DrxM.prxs bounds, global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects) {
            using (new global::Disposal.DisposableAction(new global::gHU.FHJ(this.ResetRenderSubset), null)) {
                this.renderSubset = global::FHt.jHD.c2ed<global::FRF.sR1>(objects);
                return this.f2zG(keepOrigin, fillBackground, adaptive, drawAnnotations, bounds);
            }
        }

        /// <summary>
        /// Renders the whole diagram at Bounds with no background and no annotations.
        /// </summary>
        public global::BrbP.Jrb4 t2zr(bool adaptive = false, bool keepOrigin = false) {
            return this.f2zG(keepOrigin, false, adaptive, false, this.Bounds);
        }

        /// <summary>
        /// Builds the area from the size that qcjG gives for the YFWe point of the visual bounds,
        /// enlarged with EcIn(ncIT). When MFbl is true and the page is an f9F, a positive page
        /// width, or the current or fallback adaptive-view width, replaces the area width.
        /// Annotations are drawn only when includeHidden is true and hideAnnotations is false, and
        /// keepOrigin is true so f2zG applies no translation.
        /// </summary>
        public global::BrbP.Jrb4 Y2zj(bool fillBackground, bool adaptive, bool includeHidden, bool hideAnnotations = false) {
            global::DrxM.prxs bounds = this.H2tB(includeHidden);
            global::irxv.srxh corner = bounds.YFWe();
            global::xrnm.wrnp size = corner.qcjG();
            size = size.EcIn(global::xrnm.wrnp.ncIT);
            global::DrxM.prxs area = size.CcIg();
            if (this.MFbl() && (global::N9O.N97.hgRl(this) is global::K95.f9F)) {
                double width = global::N9O.N97.hgRl(this).Size.Width;
                if (global::N9O.N97.hgRl(this).egiC()) {
                    global::dln.ulx view = global::N9O.N97.hgRl(this).CurrentAdaptiveView;
                    if ((view == null)) {
                        if ((this.pFVH().an2l() != null)) {
                            view = this.pFVH().an2l();
                        }
                    }
                    if ((view != null)) {
                        width = view.Width;
                    }
                }
                if ((width > 0D)) {
                    area.Width = width;
                }
            }
            return this.f2zG(true, fillBackground, adaptive, (includeHidden ? !hideAnnotations : false), area);
        }

        /// <summary>
        /// On PC this delegates to t2zr and the zoom is not used. Elsewhere the image size is the
        /// bounds size times the zoom, enlarged with EcIn(qcIZ): bounds of 200×100 at zoom 0.5 give
        /// 100×50. The graphics are scaled, moved by minus the bounds location, and each top-level
        /// object is drawn with no background or annotations.
        /// </summary>
        public global::BrbP.Jrb4 H2z7(double zoom) {
            if ((global::B7o.O78.Information.MFAA() == global::Quaratia.Platform.OS.PC)) {
                return this.t2zr(false, false);
            }
            using (global::Disposal.DisposableAction gcScope = global::B7o.O78.jq5V().uF7Y(global::Quaratia.GarbageCollection.GCLevel.Normal)) {
                global::DrxM.prxs bounds = this.Bounds;
                global::xrnm.wrnp size = bounds.Size * zoom;
                size = size.EcIn(global::xrnm.wrnp.qcIZ);
                global::lrbk.FrbA graphics;
                global::BrbP.Jrb4 image = global::B7o.O78.oqyr().dFWL(size, global::Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out graphics, false, true);
                graphics.NFQp(zoom, zoom);
                bounds = this.Bounds;
                graphics.jFQu(-bounds.Location);
                global::p9P.e94 context = new global::p9P.e94(graphics, false, false, null);
                foreach (global::FRF.sR1 obj in this.DiagramObjects) {
                    obj.Lg79(context, false);
                }
                graphics.Dispose();
                return image;
            }
        }

        /// <summary>
        /// Empty bounds (jc7M) fall back to Bounds. A measuring graphics with the diagram scale
        /// transforms the bounds, and the image size is the transformed size, or with keepOrigin
        /// the qcjG size of its YFWe point, passed through HcIe and EcIn(qcIZ). The background is
        /// painted before scaling, then scale and, unless keepOrigin, the translation are applied,
        /// and either renderSubset or all objects are drawn.
        /// </summary>
        public global::BrbP.Jrb4 f2zG(bool keepOrigin, bool fillBackground, bool adaptive, bool drawAnnotations, global::DrxM.prxs bounds) {
            using (global::Disposal.DisposableAction gcScope = global::B7o.O78.jq5V().uF7Y(global::Quaratia.GarbageCollection.GCLevel.Normal)) {
                if (bounds.jc7M()) {
                    bounds = this.Bounds;
                }
                global::lrbk.FrbA measure = global::B7o.O78.oqyr().nFWp(global::Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
                try {
                    this.ApplyCurrentTransform(measure);
                    global::DrxM.prxs transformed = global::lrVk.hrVA.VnXy(bounds, measure);
                    // When zqlS accepts the BoxModel of pFVH(), 1 is added to the transformed
                    // size.
                    if (global::l50.i5Q.zqlS(this.pFVH().BoxModel)) {
                        transformed.Size = (transformed.Size + 1D);
                    }
                    global::xrnm.wrnp size;
                    if ((keepOrigin == false)) {
                        size = transformed.Size;
                    }
                    else {
                        size = transformed.YFWe().qcjG();
                    }
                    size = size.HcIe().EcIn(global::xrnm.wrnp.qcIZ);
                    global::lrbk.FrbA target = global::yrbn.Trbx.nn06(global::B7o.O78.oqyr(), global::Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, size, true);
                    global::lrbk.FrbA graphics = target;
                    if (adaptive) {
                        // Adaptive drawing wraps the target with the style from e2zf; the image is
                        // still produced from the unwrapped target.
                        graphics = global::qrnZ.BrnB.YcIM(target, this.e2zf(), true);
                    }
                    // Painted before ApplyCurrentTransform, so the background rectangle is in
                    // image pixels, not scaled diagram units.
                    this.M2zO(graphics, size.CcIg(), fillBackground);
                    this.ApplyCurrentTransform(graphics);
                    if ((keepOrigin == false)) {
                        // The translation follows the scale, so the bounds location is moved in
                        // diagram units.
                        graphics.jFQu(-bounds.Location);
                    }
                    if ((this.renderSubset != null)) {
                        this.RenderSubset(this.renderSubset, new global::p9P.e94(graphics, false, false, null));
                    }
                    else {
                        this.a2zY(this.DiagramObjects, new global::p9P.e94(graphics, false, false, null), drawAnnotations);
                    }
                    return global::yrbn.Trbx.Fn0s(global::B7o.O78.oqyr(), target);
                }
                finally {
                    if ((measure != null)) {
                        measure.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Taken from the JnSX value of the page fragment style; xFbp returns it by default.
        /// </summary>
        public virtual global::GrVi.drVX Fill {
            get {
                return this.F2zo().JnSX().Value;
            }
        }

        /// <summary>
        /// The chain xFbp, IFbu and zFbC is virtual at each step, so a subclass can replace the
        /// fill or style at any level, and M2zO and D2z2 see the override.
        /// </summary>
        public virtual global::GrVi.drVX xFbp() {
            return this.Fill;
        }

        public virtual global::KrrO.Orr7 IFbu() {
            return this.F2zo();
        }

        public virtual global::KrrO.Orr7 zFbC() {
            return this.IFbu();
        }

        /// <summary>
        /// A U9j diagram asks the diagram returned by its vg3X() for the style instead of using its
        /// own.
        /// </summary>
        public global::KrrO.Orr7 dgrG() {
            global::E9l.U9j nested = (this as global::E9l.U9j);
            if ((nested == null)) {
                return this.zFbC();
            }
            return nested.vg3X().zFbC();
        }

        /// <summary>
        /// Walks up the U9j chain, adding each level's LocationInDiagram, and stops at the first
        /// level whose IFbu style has a non-empty image, without adding that level's offset. For
        /// example, this at (10,0) without an image and a parent at (5,5) with one gives (10,0).
        /// The walk also ends when vg3X() is not a U9j.
        /// </summary>
        public global::irxv.srxh Fgr2() {
            global::irxv.srxh offset = global::irxv.srxh.BcjK;
            global::E9l.U9j current = (this as global::E9l.U9j);
            while ((current != null)) {
                if ((current.IFbu() != null)) {
                    global::Yl3.ImageAsset image = current.IFbu().Image;
                    if ((image.IsEmpty() == false)) {
                        break;
                    }
                }
                offset = (offset + current.EFsg().LocationInDiagram);
                current = (current.vg3X() as global::E9l.U9j);
            }
            return offset;
        }

        /// <summary>
        /// Without a background, the region is painted with the WnfR().mnQn() brush and nothing
        /// else. With a background, on platforms where yqy3() is true a fill whose alpha is not 255
        /// is preceded by that same paint, the fill colour is painted unless the fill is
        /// transparent, and the style image is drawn on top by D2z2.
        /// </summary>
        public void M2zO(global::lrbk.FrbA graphics, global::DrxM.prxs bounds, bool fillBackground) {
            global::ShapeGeometry.ShapePath region = global::ShapeGeometry.ShapePath.PlainRectangle(bounds, 0D, global::Quaratia.Platform.BoxModel.BorderBox);
            if ((fillBackground == false)) {
                graphics.kFQ9(global::XrKJ.WrKo.WnfR().mnQn(), region);
                return;
            }
            global::GrVi.drVX fill = this.xFbp();
            if (global::B7o.O78.yqy3()) {
                global::XrKJ.WrKo color = fill.Color;
                if ((color.A != 255)) {
                    graphics.kFQ9(global::XrKJ.WrKo.WnfR().mnQn(), region);
                }
            }
            if ((fill.IsTransparent == false)) {
                graphics.kFQ9(new global::FrKM.ErKs(fill.Color), region);
            }
            this.D2z2(graphics, bounds);
        }

        /// <summary>
        /// Does nothing without a style or with an empty image. The graphics are shifted by minus
        /// the Fgr2 offset and the bounds by plus it, so the image lines up with the diagram that
        /// carries it; the clip is the shifted bounds enlarged by qcIZ.
        /// </summary>
        public void D2z2(global::lrbk.FrbA graphics, global::DrxM.prxs bounds) {
            global::KrrO.Orr7 style = this.zFbC();
            if ((style == null)) {
                return;
            }
            global::Yl3.ImageAsset image = style.Image;
            if ((image.IsEmpty() == false)) {
                global::irxv.srxh offset = this.Fgr2();
                using (global::lrVk.hrVA.vnvb(graphics, -offset, double.NaN, double.NaN)) {
                    global::DrxM.prxs imageBounds = (bounds + offset);
                    using (global::lrVk.hrVA.lnv0(graphics, (imageBounds + global::xrnm.wrnp.qcIZ), global::Quaratia.Platform.Drawing.CombineMode.Replace, default(global::irxv.srxh))) {
                        global::xrVg.YrVS options = default(global::xrVg.YrVS);
                        options.Ynvv = style.VnS0().Value;
                        options.AnvB = style.CnS8().Value;
                        global::lrVk.hrVA.YnXB(graphics, style.Image.GetImage(), bounds, imageBounds, options);
                    }
                }
            }
        }

        /// <summary>
        /// The axes are scaled apart: a 100×50 target for bounds of 400×100 gives factors 0.25 and
        /// 0.5, and only the width factor is passed to qF5W. The background is always filled,
        /// annotations are not drawn, and the caller receives the image after the graphics is
        /// disposed.
        /// </summary>
        public global::BrbP.Jrb4 x2zg(global::xrnm.wrnp size, bool transparent = true) {
            global::lrbk.FrbA graphics;
            global::BrbP.Jrb4 image = global::B7o.O78.oqyr().dFWL(size, global::Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out graphics, false, transparent);
            global::DrxM.prxs bounds = this.H2tB(false);
            double factor = (size.Width / bounds.Width);
            graphics.NFQp(factor, size.Height / bounds.Height);
            graphics.jFQu(-bounds.Location);
            this.M2zO(graphics, bounds, true);
            global::lrbk.FrbA adaptiveGraphics = global::qrnZ.BrnB.YcIM(graphics, this.e2zf(), true);
            global::p9P.e94 context = new global::p9P.e94(adaptiveGraphics, false, false, null);
            context.IgED(true);
            adaptiveGraphics.qF5W(factor);
            this.N2zq(context, false);
            graphics.Dispose();
            return image;
        }

        /// <summary>
        /// When the active layer is isolated but none is set, and neither sgEV nor hgET is true,
        /// nothing is drawn. Otherwise the placed objects hit by the context's area are taken, and
        /// while a layer is active and sgEV is false, the objects Among picks against that layer's
        /// nested objects are removed from them before drawing.
        /// </summary>
        public void N2zq(global::p9P.e94 context, bool drawAnnotations = false) {
            if (this.j2zw() && (this.Vgrq() == null) && (context.sgEV() == false) && (context.hgET() == false)) {
                return;
            }
            global::BGc.IGt<global::FRF.sR1> objects = global::FHt.jHD.I2eH<global::FRF.sR1>(global::CRj.LogicExtensions.WhereHit(this.i2z8(), context.UgIt().gF5Z(), context));
            if (this.j2zw() && (this.Vgrq() != null) && (context.sgEV() == false)) {
                global::System.Collections.Generic.List<global::FRF.sR1> outsideLayer = global::FHt.jHD.c2ed<global::FRF.sR1>(global::CRj.LogicExtensions.Among(objects, global::FHt.jHD.I2eH<global::FRF.sR1>(this.Vgrq().GetNestedObjects(true))));
                objects.Remove(outsideLayer);
            }
            this.a2zY(objects, context, drawAnnotations);
        }

        /// <summary>
        /// The objects are copied to a list first, so the sequence is not enumerated again when
        /// annotations are drawn. Annotation markers go only to selected objects and are collected
        /// recursively.
        /// </summary>
        public void a2zY(global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects, global::p9P.e94 context, bool drawAnnotations) {
            objects = global::FHt.jHD.c2ed<global::FRF.sR1>(objects);
            foreach (global::FRF.sR1 obj in objects) {
                obj.Lg79(context, false);
            }
            if ((drawAnnotations == true)) {
                this.d2zE(objects, context.UgIt(), true, true);
            }
        }

        /// <summary>
        /// An object that belongs to another design is drawn under a translation by its offset to
        /// the editor diagram; the using ends before continue moves on, so each offset is undone
        /// before the next object.
        /// </summary>
        private void RenderSubset(global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects, global::p9P.e94 context) {
            objects = global::FHt.jHD.c2ed<global::FRF.sR1>(objects);
            global::lrbk.FrbA graphics = context.JgEr();
            foreach (global::FRF.sR1 obj in objects) {
                if ((obj.GetContainingDesign() != this)) {
                    using (global::lrVk.hrVA.vnvb(graphics, obj.OffsetToEditorDiagram(null), double.NaN, double.NaN)) {
                        obj.Lg79(context, false);
                        continue;
                    }
                }
                obj.Lg79(context, false);
            }
        }

        /// <summary>
        /// Returns at once when DebugSettings.c2As is set. Markers are drawn when the object is
        /// selected or selectedOnly is false, and only if the active configuration allows
        /// annotations. Marker rectangles are scaled only when the zoom differs from 1 by more than
        /// 1e-5, the label is drawn under a reset transform, and containers are recursed into with
        /// includeHidden false and zoom 1.
        /// </summary>
        public void b2zc(global::FRF.sR1 obj, global::lrbk.FrbA graphics, bool selectedOnly, bool recurse, bool includeHidden = false, double zoom = 1D) {
            if (global::OXk.DebugSettings.c2As) {
                return;
            }
            if (((selectedOnly == false) || obj.rgGm()) && global::Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations) {
                global::System.Collections.Generic.List<ValueTypes.ValuePair<string, global::DrxM.prxs>> markers = new global::System.Collections.Generic.List<ValueTypes.ValuePair<string, global::DrxM.prxs>>();
                obj.bgjU(markers, includeHidden);
                bool scaled = (global::MathUtilities.MathExtensions.IsOne(zoom, 1E-05D) == false);
                foreach (ValueTypes.ValuePair<string, global::DrxM.prxs> marker in markers) {
                    global::DrxM.prxs markerBounds = (scaled ? marker.Second.Scale(zoom) : marker.Second);
                    global::DrxM.prxs target = global::lrVk.hrVA.bnXJ(markerBounds, graphics);
                    global::lrVk.hrVA.jnXV(graphics, target, new global::FrKM.ErKs(global::hOX.TOf.Uqam().Mq6P()), global::XrKJ.WrKo.Hnf8().WithAlpha(50), 1);
                    using (global::lrVk.hrVA.vnvN(graphics, default(global::irxv.srxh))) {
                        this.w2zI(graphics, marker.First, target);
                    }
                }
            }
            if ((recurse == false)) {
                return;
            }
            // With selectedOnly, the children of an object that is not selected are skipped, even
            // if the children themselves are selected.
            if (selectedOnly && (obj.rgGm() == false)) {
                return;
            }
            global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = (obj as global::Quaratia.DocumentModel.Objects.IDiagramObjectContainer);
            if ((container != null)) {
                this.d2zE(container.DiagramObjects, graphics, selectedOnly, true);
            }
        }

        /// <summary>
        /// Uses the defaults of b2zc, so markers gathered here never include hidden objects and are
        /// never zoomed.
        /// </summary>
        public void d2zE(global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects, global::lrbk.FrbA graphics, bool selectedOnly, bool recurse) {
            foreach (global::FRF.sR1 obj in objects) {
                this.b2zc(obj, graphics, selectedOnly, recurse, false, 1D);
            }
        }

        /// <summary>
        /// Looks the annotation up in the base diagram's annotations rather than this diagram's.
        /// </summary>
        public string b2ze(global::AnnotationModel.Annotation annotation) {
            return this.BaseDiagram.annotations.e2NH(annotation);
        }

        /// <summary>
        /// Calls Og3V on each repeater's base diagram and on vgFh() of every panel state, over the
        /// flattened objects.
        /// </summary>
        protected virtual void OFbM() {
            foreach (global::FRF.sR1 obj in global::CRj.LogicExtensions.Flattened(this.DiagramObjects, false, true, false, true, false, false, null)) {
                global::Quaratia.DocumentModel.Objects.Repeater repeater = (obj as global::Quaratia.DocumentModel.Objects.Repeater);
                if ((repeater != null)) {
                    repeater.BaseDiagram.Og3V();
                    continue;
                }
                global::Quaratia.DocumentModel.Objects.DynamicPanel panel = (obj as global::Quaratia.DocumentModel.Objects.DynamicPanel);
                if ((panel == null)) {
                    continue;
                }
                foreach (global::Quaratia.Diagram.Interface.PanelState state in panel.PanelStates) {
                    state.vgFh().Og3V();
                }
            }
        }

        /// <summary>
        /// Swaps a legacy rich text panel for a VectorShape at the same index. Annotations owned by
        /// the panel are re-pointed to the shape's id; v2zJ filters by owner id, so removing the
        /// panel first does not hide them. Pending layer groups that held the panel now hold the
        /// shape.
        /// </summary>
        internal void U2z1(global::Quaratia.DocumentModel.Objects.LegacyRichTextPanel panel) {
            int index = panel.wgOr();
            this.DiagramObjects.Remove(panel);
            global::Quaratia.DocumentModel.Objects.VectorShape shape = global::Quaratia.DocumentModel.Objects.VectorShape.CreateFromLegacyRichTextPanel(panel);
            this.DiagramObjects.Insert(index, shape);
            foreach (global::AnnotationModel.Annotation annotation in this.v2zJ(panel)) {
                annotation.OwnerId = shape.vngU();
            }
            if ((this.pendingLayerGroups == null)) {
                return;
            }
            foreach (global::System.Collections.Generic.KeyValuePair<global::System.Guid, global::System.Collections.Generic.List<global::FRF.sR1>> group in this.pendingLayerGroups) {
                global::FHt.jHD.Replace<global::FRF.sR1>(group.Value, panel, shape);
            }
        }

        /// <summary>
        /// Swaps a legacy button for a VectorShape at the same index. When the button was in a
        /// layer, the shape joins that layer, and SortMembers restores member order from the
        /// collection.
        /// </summary>
        internal void t2zu(global::Quaratia.DocumentModel.Objects.Button button) {
            int index = button.wgOr();
            global::Quaratia.DocumentModel.Objects.Layer layer = button.GetLayer();
            if ((layer != null)) {
                layer.Remove(button);
            }
            this.DiagramObjects.Remove(button);
            global::Quaratia.DocumentModel.Objects.VectorShape shape = global::Quaratia.DocumentModel.Objects.VectorShape.CreateFromLegacyHTMLButton(button);
            this.DiagramObjects.Insert(index, shape);
            if ((layer != null)) {
                layer.Add(shape, -1);
                layer.SortMembers(this.DiagramObjects);
            }
        }

        /// <summary>
        /// Each pending group, in the order given by a comparer on group size, becomes a new Layer
        /// holding each object's jgjb result once. When c2eq reports a Layer among the new layer's
        /// objects, those members are removed and the layer is dropped; otherwise it is inserted at
        /// the index of the group's first object. Afterwards layers are re-sorted, U2z9 may repair
        /// order, and the pending groups are cleared.
        /// </summary>
        internal void p2zl() {
            if ((this.pendingLayerGroups == null)) {
                return;
            }
            foreach (global::System.Collections.Generic.List<global::FRF.sR1> group in global::FHt.jHD.R21a<global::System.Guid, global::System.Collections.Generic.List<global::FRF.sR1>>(global::FHt.jHD.Y2e6<global::System.Collections.Generic.KeyValuePair<global::System.Guid, global::System.Collections.Generic.List<global::FRF.sR1>>>(this.pendingLayerGroups, (global::System.Collections.Generic.KeyValuePair<global::System.Guid, global::System.Collections.Generic.List<global::FRF.sR1>> x, global::System.Collections.Generic.KeyValuePair<global::System.Guid, global::System.Collections.Generic.List<global::FRF.sR1>> y) => x.Value.Count - y.Value.Count))) {
                global::Quaratia.DocumentModel.Objects.Layer layer = new global::Quaratia.DocumentModel.Objects.Layer(this.TngZ());
                foreach (global::FRF.sR1 obj in group) {
                    global::FRF.sR1 member = obj.jgjb(layer, false);
                    if ((layer.Contains(member) == false)) {
                        layer.Add(member, -1);
                    }
                }
                if (global::FHt.jHD.c2eq<global::Quaratia.DocumentModel.Objects.Layer>(layer.DiagramObjects)) {
                    layer.Remove(global::FHt.jHD.c2ed<global::FRF.sR1>(layer.DiagramObjects));
                }
                else {
                    this.DiagramObjects.Insert(group[0].wgOr(), layer);
                }
            }
            this.V2zx();
            this.U2z9();
            this.pendingLayerGroups = null;
        }

        public virtual global::rR8.URa wFbF() {
            return this.annotations;
        }

        public virtual void KFbh(global::rR8.URa value) {
            this.WFZG(value, true);
        }

        /// <summary>
        /// Dereferences the annotations field, so calling it on a diagram built with the id
        /// constructor before WFZG throws NullReferenceException.
        /// </summary>
        public virtual global::System.Collections.Generic.IEnumerable<global::AnnotationModel.Annotation> OFbe() {
            return this.annotations.R2NX();
        }

        /// <summary>
        /// Returns this by default; RaisePropagate and b2ze both go through it.
        /// </summary>
        public virtual global::mRL.NRt BaseDiagram {
            get {
                return this;
            }
        }

        public void B2zR(global::AnnotationModel.Annotation annotation) {
            this.wFb0(new global::AnnotationModel.Annotation[] { annotation });
        }

        /// <summary>
        /// Subscribes before adding, so a later owner change on each annotation raises
        /// structure-updated on this diagram.
        /// </summary>
        public virtual void wFb0(global::System.Collections.Generic.IEnumerable<global::AnnotationModel.Annotation> newAnnotations) {
            foreach (global::AnnotationModel.Annotation annotation in newAnnotations) {
                annotation.AddOwnerChangedHandler(new global::System.EventHandler(this.OnAnnotationChanged));
                this.annotations.Add(annotation);
            }
        }

        /// <summary>
        /// Places the clip's top annotations under the node found for clip.Root, or under the tree
        /// root when Root is Guid.Empty or not found.
        /// </summary>
        public virtual void wFb0(global::CR0.cRQ clip) {
            this.AddAnnotationNodes(clip, clip.t2bV(), (clip.Root != global::System.Guid.Empty ? (this.annotations.M2Nw(clip.Root) ?? this.annotations.Tree) : this.annotations.Tree));
        }

        /// <summary>
        /// Depth first: each annotation becomes a node under parent at the index from
        /// parent.tguf(), and its children from clip.R2bo go under that new node.
        /// </summary>
        private void AddAnnotationNodes(global::CR0.cRQ clip, global::System.Collections.Generic.IEnumerable<global::AnnotationModel.Annotation> items, global::s9X.g9f parent) {
            foreach (global::AnnotationModel.Annotation annotation in items) {
                this.AddAnnotationNodes(clip, clip.R2bo(annotation), this.annotations.SgJf(null, parent, parent.tguf(), annotation));
            }
        }

        public void Q2z3(global::AnnotationModel.Annotation annotation) {
            this.BFbP(new global::AnnotationModel.Annotation[] { annotation });
        }

        /// <summary>
        /// Unsubscribes the owner-changed handler before removing each annotation, mirroring wFb0.
        /// </summary>
        public virtual void BFbP(global::System.Collections.Generic.IEnumerable<global::AnnotationModel.Annotation> oldAnnotations) {
            foreach (global::AnnotationModel.Annotation annotation in oldAnnotations) {
                annotation.RemoveOwnerChangedHandler(new global::System.EventHandler(this.OnAnnotationChanged));
                this.annotations.Remove(annotation);
            }
        }

        private void OnAnnotationChanged(object sender, global::System.EventArgs args) {
            this.RaiseStructureUpdated(sender, args);
        }

        /// <summary>
        /// Subscribers hear about annotation swaps from WFZG, changes from the annotations object
        /// and owner changes.
        /// </summary>
        public void Bgr3(global::System.EventHandler handler) {
            if ((this.structureUpdatedHandlers == null)) {
                this.structureUpdatedHandlers = new global::EventHelpers.WeakEvent();
            }
            this.structureUpdatedHandlers.Add(handler, true);
        }

        public void dgrF(global::System.EventHandler handler) {
            global::EventHelpers.WeakEvent handlers = this.structureUpdatedHandlers;
            if ((handlers == null)) {
                return;
            }
            handlers.Remove(handler);
        }

        private void RaiseStructureUpdated(object sender, global::System.EventArgs args) {
            global::EventHelpers.WeakEvent handlers = this.structureUpdatedHandlers;
            if ((handlers != null)) {
                handlers.Raise(sender, args);
            }
        }

        /// <summary>
        /// Turns the object map into a clip with cRQ.r2bf and lets the annotations build the result
        /// for the optional target package.
        /// </summary>
        public global::CR0.cRQ f2z5(global::System.Collections.Generic.IDictionary<global::FRF.sR1, global::FRF.sR1> map, global::SzW.rz2 package = null) {
            return this.wFbF().Q2No(global::CR0.cRQ.r2bf(map), package);
        }

        /// <summary>
        /// Default weight is 1 for every object; subclasses may override it.
        /// </summary>
        public virtual int yFbT(global::FRF.sR1 obj) {
            return 1;
        }

        /// <summary>
        /// Searches the collection with the second flag true; FindAnnotationOwner runs the same
        /// search with it false.
        /// </summary>
        public global::FRF.sR1 S2zy(global::AnnotationModel.Annotation annotation) {
            return this.DiagramObjects.pgnS(annotation.OwnerId, true, false, false);
        }

        public global::System.Collections.Generic.List<global::AnnotationModel.Annotation> v2zJ(global::FRF.sR1 obj) {
            return this.H2z4(new global::FRF.sR1[] { obj });
        }

        /// <summary>
        /// Matches each annotation's OwnerId against the ids of the given objects, so the result
        /// follows OFbe's order, not the order of the objects. An empty input gives an empty list.
        /// </summary>
        public global::System.Collections.Generic.List<global::AnnotationModel.Annotation> H2z4(global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects) {
            global::System.Collections.Generic.List<global::System.Guid> objIds = global::FHt.jHD.c2ed<global::System.Guid>(global::FHt.jHD.Select<global::FRF.sR1, global::System.Guid>(objects, (global::FRF.sR1 obj) => obj.vngU()));
            return global::FHt.jHD.c2ed<global::AnnotationModel.Annotation>(global::FHt.jHD.G2Em<global::AnnotationModel.Annotation>(this.OFbe(), (global::AnnotationModel.Annotation ann) => objIds.Contains(ann.OwnerId)));
        }

        /// <summary>
        /// Each source index picks a child from the root down: [2, 0] is the first child of the
        /// root's third child.
        /// </summary>
        public virtual void lFbn(global::System.Collections.Generic.List<int> sourcePath, global::System.Collections.Generic.List<int> targetPath) {
            global::s9X.g9f node = this.annotations.Tree;
            foreach (int index in sourcePath) {
                node = node.Children[index];
            }
            this.MoveAnnotationNode(node, targetPath);
        }

        /// <summary>
        /// The node is detached with SgJZ before the target path is walked, so targetPath indexes
        /// refer to the tree without it. All but the last index choose the parent, and the last is
        /// the position: [1, 3] puts the node at index 3 under the root's second child.
        /// </summary>
        private void MoveAnnotationNode(global::s9X.g9f node, global::System.Collections.Generic.List<int> targetPath) {
            this.annotations.SgJZ(node);
            global::s9X.g9f parent = this.annotations.Tree;
            for (int level = 0; level < (targetPath.Count - 1); level = (level + 1)) {
                parent = parent.Children[targetPath[level]];
            }
            parent.mgu4(node, global::FHt.jHD.Last<int>(targetPath));
        }

        /// <summary>
        /// Reorders a copy of the annotations, so the held tree stays unchanged; changed tells
        /// whether any node's child order differs from before.
        /// </summary>
        internal global::rR8.URa C2zk(out bool changed) {
            global::rR8.URa copy = ((global::rR8.URa)(this.wFbF().Copy()));
            changed = false;
            this.ReorderAnnotationNodes(copy, copy.Tree, ref changed);
            return copy;
        }

        /// <summary>
        /// Children are reordered before their parent. Nodes whose owner is missing or not found
        /// come first, in their current order, and then each owner's nodes in the order MgnE gives
        /// for the owners; changed is set once some node's new order differs from the saved list.
        /// </summary>
        private void ReorderAnnotationNodes(global::fIG.OIq tree, global::s9X.g9f node, ref bool changed) {
            global::System.Collections.Generic.List<global::s9X.g9f> children = node.Children;
            if (global::FHt.jHD.pqo(children)) {
                return;
            }
            foreach (global::s9X.g9f child in children) {
                this.ReorderAnnotationNodes(tree, child, ref changed);
            }
            global::t3s.q3E<global::FRF.sR1, global::s9X.g9f> byOwner = new global::t3s.q3E<global::FRF.sR1, global::s9X.g9f>();
            global::System.Collections.Generic.List<global::s9X.g9f> unowned = new global::System.Collections.Generic.List<global::s9X.g9f>();
            foreach (global::s9X.g9f child in children) {
                global::AnnotationModel.Annotation annotation = ((global::AnnotationModel.Annotation)(tree.agJs(child)));
                if (annotation.HasOwner()) {
                    global::FRF.sR1 owner = this.DiagramObjects.rgn5(annotation.OwnerId, true, true, false, true, false, null);
                    if ((owner != null)) {
                        byOwner.Add(owner, child);
                        continue;
                    }
                }
                unowned.Add(child);
            }
            int position = 0;
            InsertAnnotationNodes(unowned, tree, node, ref position);
            foreach (global::FRF.sR1 owner in this.DiagramObjects.MgnE(byOwner.v2um())) {
                InsertAnnotationNodes(byOwner[owner], tree, node, ref position);
            }
            if ((changed == false)) {
                changed = !global::FHt.jHD.a2eJ<global::s9X.g9f>(children, node.Children);
            }
        }

        /// <summary>
        /// The position is shared by reference across calls, so each batch continues after the last
        /// one: two unowned nodes take 0 and 1, and an owner's three nodes then take 2, 3 and 4.
        /// </summary>
        private static void InsertAnnotationNodes(global::System.Collections.Generic.IEnumerable<global::s9X.g9f> nodes, object tree, object parent, ref int position) {
            foreach (global::s9X.g9f node in nodes) {
                ((global::fIG.OIq)(tree)).fgJW(node, (global::s9X.g9f)(parent), position);
                position = (position + 1);
            }
        }

        public void kgr5(global::System.EventHandler handler) {
            if ((this.activeLayerChangedHandlers == null)) {
                this.activeLayerChangedHandlers = new global::EventHelpers.WeakEvent();
            }
            this.activeLayerChangedHandlers.Add(handler, true);
        }

        public void fgry(global::System.EventHandler handler) {
            global::EventHelpers.WeakEvent handlers = this.activeLayerChangedHandlers;
            if ((handlers != null)) {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Raised by fgrY after the active layer changes.
        /// </summary>
        public void P2zs() {
            global::EventHelpers.WeakEvent handlers = this.activeLayerChangedHandlers;
            if ((handlers != null)) {
                handlers.Raise(this, global::System.EventArgs.Empty);
            }
        }

        public global::Quaratia.DocumentModel.Objects.Layer Vgrq() {
            return this.activeLayer;
        }

        /// <summary>
        /// A non-null layer that HgY8 does not find in the collection is ignored; setting the
        /// current value again raises no event, and null clears the active layer.
        /// </summary>
        public void fgrY(global::Quaratia.DocumentModel.Objects.Layer layer) {
            if ((layer != null) && (this.DiagramObjects.HgY8(layer) == false)) {
                return;
            }
            if ((this.Vgrq() == layer)) {
                return;
            }
            this.activeLayer = layer;
            this.P2zs();
        }

        /// <summary>
        /// Re-sorts the members of each top-level layer by the current collection order.
        /// </summary>
        public void V2zx() {
            foreach (global::Quaratia.DocumentModel.Objects.Layer layer in global::FHt.jHD.S2Eh<global::Quaratia.DocumentModel.Objects.Layer>(this.DiagramObjects)) {
                layer.SortMembers(this.DiagramObjects);
            }
        }

        /// <summary>
        /// Runs only when yngD() is below HiK.D2mU and repair is not switched off. The in-layer
        /// objects are expanded, any that are missing from the collection are added, and EgnF then
        /// reorders the collection with that list.
        /// </summary>
        internal void U2z9() {
            if (!(this.yngD() < global::xiV.HiK.D2mU)) {
                return;
            }
            if (this.skipLayerOrderRepair) {
                return;
            }
            global::System.Collections.Generic.List<global::FRF.sR1> layered = global::FHt.jHD.c2ed<global::FRF.sR1>(global::CRj.LogicExtensions.ExpandLayers(global::CRj.LogicExtensions.InLayer(this.DiagramObjects, null, false), true));
            this.DiagramObjects.bgYX(global::CRj.LogicExtensions.WhereNotIn<global::FRF.sR1>(layered, this.DiagramObjects));
            this.DiagramObjects.EgnF(layered);
        }

        /// <summary>
        /// A layered object brings its whole layer as one group, and each layer is handled once;
        /// the group is dropped when any member is locked. Unlayered unlocked objects form
        /// one-object groups: a and b in layer L plus an unlocked c give [L's members] and [c].
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.List<global::FRF.sR1>> k2zm(global::System.Collections.Generic.IEnumerable<global::FRF.sR1> objects) {
            global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::FRF.sR1>> groups = new global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::FRF.sR1>>();
            global::System.Collections.Generic.List<global::Quaratia.DocumentModel.Objects.Layer> seenLayers = new global::System.Collections.Generic.List<global::Quaratia.DocumentModel.Objects.Layer>();
            foreach (global::FRF.sR1 obj in objects) {
                global::Quaratia.DocumentModel.Objects.Layer layer = obj.GetReferencedLayer();
                if ((layer != null)) {
                    if ((seenLayers.Contains(layer) == false)) {
                        global::System.Collections.Generic.List<global::FRF.sR1> members = global::FHt.jHD.c2ed<global::FRF.sR1>(layer.GetNestedObjects(false));
                        if (global::CRj.LogicExtensions.NoneLocked(members, true)) {
                            groups.Add(members);
                        }
                        seenLayers.Add(layer);
                    }
                }
                else if ((obj.IsLocked == false)) {
                    groups.Add(global::FHt.jHD.B2eT<global::FRF.sR1>(obj));
                }
            }
            return groups;
        }

        /// <summary>
        /// Null by default; subclasses may return column pairs.
        /// </summary>
        public virtual global::System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<global::System.Guid, string>> Columns {
            get {
                return null;
            }
        }

        /// <summary>
        /// Called when the l2tt scope ends, so later renders draw the whole diagram again.
        /// </summary>
        private void ClearRenderSubset() {
            this.renderSubset = null;
        }

        /// <summary>
        /// Called when the r2tz scope ends, with the same effect on renderSubset.
        /// </summary>
        private void ResetRenderSubset() {
            this.renderSubset = null;
        }

        private global::FRF.sR1 FindAnnotationOwner(global::AnnotationModel.Annotation annotation) {
            return this.DiagramObjects.pgnS(annotation.OwnerId, false, false, false);
        }

        /// <summary>
        /// Scope that holds a temporary diagram scale: the constructor records the current scale
        /// and applies the new one at once, and Dispose applies the recorded value again through
        /// w2z0, so nested diagrams are restored too.
        /// </summary>
        public class p12 : global::System.IDisposable {
            private readonly global::mRL.NRt diagram;
            private readonly double previousScale;

            public p12(global::mRL.NRt diagram, double newScale) {
                global::Lraj.eraw.uYtZJ6();
                this.diagram = diagram;
                this.previousScale = this.diagram.j2zN();
                this.diagram.w2z0(newScale);
            }

            public void Dispose() {
                this.diagram.w2z0(this.previousScale);
            }
        }
    }
}
