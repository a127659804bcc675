/*
 * A panel that shows editing chunks for one target object's annotations, plus a drop-down for
 * choosing the annotation view. The constructor subscribes to the client's sync info, document,
 * active-view and notification events, and each document change moves the field-set subscriptions
 * to the new document. prEo sets a target: it blurs the current chunks, moves the diagram
 * subscription and rebuilds the chunks, and later diagram changes rebuild them again. View choices
 * flow both ways: picking a name asks the client to activate that view, and the client's
 * active-view event updates the drop-down and resets every chunk's view.
 */
namespace qrEU {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using hOM0;
    using qsM;
    using eI6b;
    using SIDp;
    using B148;
    using HrFi;
    using tA9I;
    using krQA;
    using I14L;
    using mIKp;
    using dIDy;
    using FAsQ;
    using V15o;
    using RA9f;
    using XOFN;
    using lLQ0;
    using dLvA;
    using AIVB;
    using Quaratia.Platform;
    using Quaratia.Platform.Configuration;
    using uODH;
    using BAW8;
    using pIyO;
    using aAHd;
    using Quaratia.DocumentModel.Saving;
    
    public class lrE1 : wOMe {
        private readonly Quaratia.Components.ComboBox viewSelector;
        
        private readonly MsA client;
        
        /// <summary>
        /// The object whose annotations are shown; null when there is none.
        /// </summary>
        private FI6j target;
        
        /// <summary>
        /// Held so that OnDiagramChanged can be detached when the target changes.
        /// </summary>
        private xID2 diagram;
        
        /// <summary>
        /// Listeners added through IrE0; OnChanged raises them with this panel as the sender.
        /// </summary>
        private readonly SimpleWeakEvent changeHandlers;
        
        /// <summary>
        /// The view last given to the chunks; prEn compares against it so an unchanged view causes
        /// no reset.
        /// </summary>
        private jA9V activeView;
        
        /// <summary>
        /// The view collection captured at the last document change, so OnViewSetChanged can detach
        /// OnViewsChanged from it.
        /// </summary>
        private tA9Q viewCollection;
        
        /// <summary>
        /// The document whose field set holds this panel's handlers; null until the first document
        /// change, when there is nothing to detach.
        /// </summary>
        private DOD9 lastDocument;
        
        public lrE1(MsA a) : 
                base(true, 0, true, (System.Collections.Generic.IEnumerable<YOFg>)null) {
            DLvO.MTTr();
            this.changeHandlers = new SimpleWeakEvent();
            this.client = a;
            this.Client.qLnu().SyncOuterObject.Info.OnFire += this.OnSyncInfoChanged;
            this.Client.QLna().EyoY(this.OnDocumentChanged);
            this.Client.tLn1(this.OnActiveViewChanged);
            this.Client.fLns(this.OnClientNotified);
            // Stays null until the client's first active-view event calls prEn.
            this.activeView = null;
            Quaratia.Components.ComboBox c = new Quaratia.Components.ComboBox();
            c.IsEditable = false;
            c.OpenOnClick = true;
            c.Width = 157;
            c.DOr8(ControlSize.RegularDoubleTall);
            c.AutoSizeDropDownWidth = true;
            this.viewSelector = c;
            this.viewSelector.nON7(this.OnViewSelectionChanged);
            this.IOM4(10);
            this.KO99(new BoundingBox(10));
        }
        
        private MsA Client {
            get {
                return this.client;
            }
        }
        
        private System.Collections.Generic.IEnumerable<irFb> Chunks {
            get {
                // Filters the children returned by mOsB down to irFb, so any child of another type
                // is skipped.
                return Enumerable.OfType<irFb>(this.mOsB());
            }
        }
        
        private void OnSyncInfoChanged(object a, System.EventArgs b) {
            // Editing is allowed exactly when the client's DLeb is true.
            this.ReadOnly = !this.Client.DLeb();
        }
        
        private void OnClientNotified(object a, g14q b) {
            this.ActivatePendingChunk();
        }
        
        private void ActivatePendingChunk() {
            // Only the first chunk whose HrsQ is true is activated on each notification.
            irFb d = Enumerable.FirstOrDefault<irFb>(this.Chunks, (irFb chunk) => chunk.HrsQ());
            if ((d != null)) {
                d.irFX();
            }
        }
        
        public FI6j frEh() {
            return this.target;
        }
        
        /// <summary>
        /// Does nothing when the target is unchanged. Chunks are blurred while they still belong to
        /// the old target, then the diagram is set, or cleared for a null target, the chunks are
        /// rebuilt, and nO94 receives CanAnnotate, which is false when there is no target.
        /// </summary>
        public void prEo(FI6j a) {
            if ((this.frEh() != a)) {
                foreach (irFb chunk in this.Chunks) {
                    chunk.Blur();
                }
                this.target = a;
                this.Diagram = ((this.target == null) ? null : this.target.OI4z());
                this.RebuildChunks();
                this.nO94(((this.frEh() == null) ? false : this.frEh().CanAnnotate));
            }
        }
        
        private xID2 Diagram {
            set {
                // The equality guard stops OnDiagramChanged from being attached twice to the same
                // diagram.
                if ((this.diagram != value)) {
                    if ((this.diagram != null)) {
                        this.diagram.zIR8(this.OnDiagramChanged);
                    }
                    this.diagram = value;
                    if ((this.diagram != null)) {
                        this.diagram.UIR4(this.OnDiagramChanged);
                    }
                }
            }
        }
        
        private void OnDiagramChanged(object a, System.EventArgs b) {
            this.RebuildChunks();
        }
        
        public QIK2 xrEL() {
            // Needs a non-null target set through prEo.
            return this.target.cL6j();
        }
        
        private void RebuildChunks() {
            // jLpp and vOFS with the drop-down both run inside the scope that VOFf(true) returns,
            // which is disposed when both have finished.
            using (this.VOFf(true)) {
                this.jLpp();
                this.vOFS(this.viewSelector, true);
            }
        }
        
        private void ResetChunkViews() {
            foreach (irFb chunk in this.Chunks) {
                // Each chunk gets the current active view, which may be null.
                chunk.ResetView(this.IrEv());
            }
        }
        
        public void trE9() {
            // Acts only when nLad is true and at least one child exists; the first child is cast
            // to irFb.
            if ((this.nLad() && Enumerable.Any<YOFg>(this.mOsB()))) {
                ((HrFi.irFb)(Enumerable.First<YOFg>(this.mOsB()))).CrFa();
            }
        }
        
        public void IrE0(System.EventHandler a) {
            this.changeHandlers.Add(a, true);
        }
        
        public void brEW(System.EventHandler a) {
            this.changeHandlers.Remove(a);
        }
        
        private void OnChanged(System.EventArgs a) {
            this.changeHandlers.Raise(this, a);
        }
        
        private void OnChangedRelay(object a, System.EventArgs b) {
            this.OnChanged(b);
        }
        
        private UrQO FindEditor(System.Guid a, DAHt b) {
            // Matches a chunk by the Guid from srsH().bORZ(); returns null when no chunk matches,
            // and otherwise the chunk's editor for the property.
            irFb e = Enumerable.FirstOrDefault<irFb>(this.Chunks, (irFb chunk) => (chunk.srsH().bORZ() == a));
            if ((e == null)) {
                return null;
            }
            return e.qrFl(b);
        }
        
        public void Select(System.Guid annId, DAHt propName, int start, int length) {
            // Expects an editor for this id and property; FindEditor returns null when no chunk
            // matches.
            UrQO b = this.FindEditor(annId, propName);
            b.Focus();
            b.Select(start, length);
        }
        
        public void Replace(QIK2 ann, DAHt propName, int start, int length, string text) {
            UrQO b = this.FindEditor(ann.bORZ(), propName);
            b.Focus();
            b.Replace(start, length, text);
        }
        
        public jA9V IrEv() {
            return this.activeView;
        }
        
        public void prEn(jA9V a) {
            if ((this.activeView != a)) {
                this.activeView = a;
                this.ResetChunkViews();
            }
        }
        
        private void OnViewSelectionChanged(object a, r144 b) {
            string c = this.viewSelector.gOra();
            // The entry keyed 54924 switches the drop-down to the 54960 entry. The 54960 entry,
            // which FillViewSelector always puts first, clears the client's view with null. Any
            // other text is looked up by name in the current document, and a name not found there
            // is ignored.
            if ((c == sIVi.UIVh(ELQe.ULf1(54924)))) {
                this.viewSelector.sOrk(sIVi.UIVh(ELQe.ULf1(54960)));
                return;
            }
            if ((c == sIVi.UIVh(ELQe.ULf1(54960)))) {
                this.Client.WLnP(null);
                return;
            }
            jA9V d = this.Client.hLn7().DiagramObjectAnnotationFieldSet.EAsu(c);
            if ((d != null)) {
                this.Client.WLnP(d);
            }
        }
        
        private void OnActiveViewChanged(object a, System.EventArgs b) {
            // Nothing happens while annotations are disabled in configuration.
            if (!Configurations.AllowAnnotations) {
                return;
            }
            // Detaches from the outgoing view first, so only changes to the current view trigger
            // OnViewChanged.
            jA9V c = this.IrEv();
            if ((c != null)) {
                c.GA9b(this.OnViewChanged);
            }
            c = this.Client.MLn6();
            this.prEn(c);
            if ((c != null)) {
                this.viewSelector.sOrk(c.Name);
                c.QA9j(this.OnViewChanged);
            }
            else {
                this.viewSelector.sOrk(sIVi.UIVh(ELQe.ULf1(54960)));
            }
        }

        private void OnDocumentChanged(object a, N15m<DocumentChangeAction> b) {
            if (!Configurations.AllowAnnotations) {
                return;
            }

            // Removes all handlers from the previous document before subscribing to the new one.
            if (this.lastDocument != null) {
                FAso previousFieldSet = this.lastDocument.DiagramObjectAnnotationFieldSet;
                previousFieldSet.YAsJ(this.OnViewSetChanged);
                previousFieldSet.kAsP().AAHI(this.OnViewsChanged);
                previousFieldSet.tAsz(this.OnViewListChanged);
                jA9V previousView = this.IrEv();
                if (previousView != null) {
                    previousView.GA9b(this.OnViewChanged);
                }
            }

            // When the active view is already null, prEn(null) would return without resetting, so
            // the chunks are reset directly; otherwise prEn(null) clears the view and resets them.
            if (this.IrEv() == null) {
                this.ResetChunkViews();
            } else {
                this.prEn(null);
            }

            DesignDocument document = this.Client.hLn7();
            FAso fieldSet = document.DiagramObjectAnnotationFieldSet;
            // Kept so that OnViewSetChanged can later detach OnViewsChanged from this collection.
            this.viewCollection = fieldSet.kAsP();
            fieldSet.mAs8(this.OnViewSetChanged);
            fieldSet.kAsP().HAHV(this.OnViewsChanged);
            fieldSet.vAsp(this.OnViewListChanged);

            this.FillViewSelector();
            this.viewSelector.sOrk(sIVi.UIVh(ELQe.ULf1(54960)));
            this.lastDocument = document;
        }
        
        private void OnViewChanged(object a, System.EventArgs b) {
            // Resets only when the sender is the client's current view; other views are ignored.
            if ((this.Client.MLn6() == ((jA9V)(a)))) {
                this.ResetChunkViews();
            }
        }

        private void OnViewSetChanged(object a, System.EventArgs b) {
            // Moves OnViewsChanged from the stored collection to the collection now returned by
            // lastDocument's field set, resetting the chunks between the two steps.
            this.viewCollection.AAHI(this.OnViewsChanged);
            this.ResetChunkViews();
            this.lastDocument.DiagramObjectAnnotationFieldSet.kAsP().HAHV(this.OnViewsChanged);
        }

        private void OnViewsChanged(object a, System.EventArgs b) {
            this.ResetChunkViews();
        }
        
        private void OnViewListChanged(object a, System.EventArgs b) {
            this.FillViewSelector();
            // After the names are refilled, the current view is looked up again by name; if that
            // name is gone, WLnP receives whatever EAsu returns for it.
            jA9V c = this.Client.MLn6();
            if ((c != null)) {
                jA9V d = this.Client.hLn7().DiagramObjectAnnotationFieldSet.EAsu(c.Name);
                this.Client.WLnP(d);
            }
        }
        
        private void FillViewSelector() {
            System.Collections.Generic.List<string> a = new System.Collections.Generic.List<string>();
            a.Add(sIVi.UIVh(ELQe.ULf1(54960)));
            a.AddRange(Enumerable.Select<jA9V, string>(this.Client.hLn7().DiagramObjectAnnotationFieldSet.lAs7(), (jA9V view) => view.Name));
            this.viewSelector.PONF(a);
            // The list always holds the fixed first entry, so the drop-down is shown only when at
            // least one view exists; for example, two views give three items and it is visible.
            this.viewSelector.Visible = ((a.Count > 1));
        }
    }
}
