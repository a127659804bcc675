/*
 * Hosts the annotation editor side panel, which stacks a field panel (SjmQ) for the selected
 * object's annotation, a strip for choosing a named view, and a searchable annotation list (LjmL).
 * The constructor subscribes to client events for selection, document, view, style, diagram and
 * editor-mode changes. Each handler updates the shared state (_annotated, _view, _fieldSetMap),
 * and several of them lead to ResetView, which rebinds SjmQ to the current diagram and annotation
 * and then refreshes LjmL. Whenever the document changes, field-set handlers are detached from the
 * old map before they are attached to the new one. Outside code registers change listeners through
 * mjmJ and hjm4, and drives text selection and replacement through the accessor methods.
 */
using System;
using System.Collections.Generic;

namespace Dni
{
    /// <summary>Views RichTextAnnotationEditor</summary>
    public partial class wnX : cwp.AwM
    {
        #region VIEW DECLARATIONS
        /// <summary>
        /// Object whose annotation SjmQ edits; null when the selection holds nothing usable.
        /// </summary>
        private    E92.f9C                                 _annotated;
        private    hrN1.hrNc                               _view;
        private readonly iej.eew                           _client;
        private gD8.eDa                             _documentModel;
        /// <summary>
        /// Field-set map the handlers are currently attached to. It stays null until the first
        /// OnDocumentChanged, which uses it to know what to detach.
        /// </summary>
        private mryS.bryn                           _fieldSetMap;
        private    cwp.AwM                                 _editorPanel;
        private    wWE.mWT                                 _viewSelector;
        private    cwp.AwM                                 _viewStrip;

        public     Exb.AnnotationFieldPanel                                 SjmQ;
        public     hxk.bxA                                 LjmL;
        /// <summary>
        /// Collections from which OnPageFieldsChanged and OnWidgetFieldsChanged are detached when
        /// their field set is replaced.
        /// </summary>
        private    OldDocumentDatas.DocumentDataList                               _pageFieldsSubscription,      _widgetFieldsSubscription;
        /// <summary>
        /// Listeners registered through mjmJ, raised by RaiseChanged.
        /// </summary>
        private readonly EventHelpers.WeakEvent                           _changedHandlers;

        public     E92.f9C                                 jjmI()                          { return _annotated; }

        public void tjmE(E92.f9C annotated)
        {
            // Only a different object triggers any work. OYUP runs first, the panel is enabled
            // only for a non-null object that CanAnnotate, and ResetView(true) clears the target
            // first so that the new annotation is always bound again.
            if (_annotated != annotated) { OYUP(); _annotated = annotated; VYLW(_annotated != null && _annotated.CanAnnotate); ResetView(true); }
        }

        private AnnotationModel.Annotation GetAnnotation()
        {
            // Returns null when no object is set, and callers treat null as having no annotation.
            if (jjmI() == null) return null; return jjmI().Annotation;
        }

        public hrN1.hrNc cjml()
        {
            return _view;
        }

        /// <summary>
        /// Setting the same view does nothing; a new view rebinds without forcing a target reset.
        /// </summary>
        public void yjmR(hrN1.hrNc view) { if (_view != view) { _view = view; ResetView(false); } }

        private mryS.bryn GetFieldSetMap()
        {
            return _documentModel.agK7();
        }

        public gD8.eDa mjmS()
        {
            return _documentModel;
        }

        /// <summary>
        /// Clears _view but does not call ResetView; GetFieldSetMap reads the new model's field
        /// sets later.
        /// </summary>
        public void yjm5(gD8.eDa model) { _view = null; _documentModel = model; }

        private iej.eew Client { get { return _client; } }

        #endregion

        #region VIEW LIFE-CYCLE
        public wnX(iej.eew client, string title)
        : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null)
        {
            // _changedHandlers and _client are assigned before any subscription, because the
            // handlers read Client and raise through _changedHandlers.
            _changedHandlers = new EventHelpers.WeakEvent();
            _client = client;
            Client.KF3R().SyncOuterObject.Info.ncof(OnSelectionChanged);
            Client.MF3x().DocumentChanged += OnDocumentChanged;
            Client.FF3p(OnCurrentViewChanged);
            Client.kF3O(OnStyleChanged);
            Client.SFKz(OnDiagramClosing);
            Client.xF3l(OnDiagramOpened);
            Client.pF31(OnEditorModeChanged);
            Client.MF3x().Team.qqnB(OnTeamChanged);
            // Uses the same document object whose DocumentChanged event was just subscribed.
            yjm5(Client.MF3x());
            Height = 500.0;
            Width = 300.0;

            NYxC(0d);
            // BuildLayout runs last and creates SjmQ, the view selector and LjmL, which the
            // handlers above use.
            BuildLayout();
        }

        void OnTeamChanged(object sender, dDZ.YDB e)
        {
            VYLW(Client.hFYJ());
        }

        protected override void OnResize(e7a.X7Z e)
        {
            // Keeps the list as wide as the panel and calls kfT(false) on it before the base
            // resize runs.
            if (LjmL != null)
            {
                LjmL.Width = this.Width;
                LjmL.kfT(false);
            }
            base.OnResize(e);
        }

        void BuildLayout()
        {
            // Children stack in this order: the field panel with its divider, the view strip, then
            // the annotation list. Edits in SjmQ are forwarded to this panel's change listeners.
            SjmQ = new Exb.AnnotationFieldPanel(this.Client, fraD.xraI.qESJ(35156), this.Client.SFY9()?.BaseDiagram);
            SjmQ.FieldsChanged += OnEditorContentChanged;

            this._editorPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            this._editorPanel.PYL2(new NrVy.prKz(0d, 1d, 0d, 0d));
            var editorDivider = new Qw3.kwG();
            editorDivider.PYL2(new NrVy.prKz(0d, 27d, 0d, 0d));
            uYL4(1d);
            editorDivider.Height = 1d;
            editorDivider.xFEv(fraD.xraI.qESJ(31950));
            this._editorPanel.LYU6(new Qw3.kwG[]{
                this.SjmQ,
                editorDivider
            });
            this.lYUx(this._editorPanel, true);

            this._viewSelector = new wWE.mWT();
            _viewSelector.iY5f(false);
            _viewSelector.tYy7(true);
            _viewSelector.OYyv(true);
            _viewSelector.PYL2(new NrVy.prKz(14d, 12d));
            // A choice in this box goes to OnViewSelected, which sets the client's current view.
            _viewSelector.WYJE(OnViewSelected);

            this._viewStrip = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            this._viewStrip.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));
            var stripDivider = new Qw3.kwG();
            stripDivider.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));
            uYL4(1d);
            stripDivider.Height = 1d;
            stripDivider.xFEv(fraD.xraI.qESJ(31950));
            this._viewStrip.LYU6(new Qw3.kwG[]{
                this._viewSelector,
                stripDivider
            });
            this.lYUx(this._viewStrip, true);

            this.LjmL = new hxk.bxA();
            this.LjmL.Client = this.Client;
            this.LjmL.iYUB(true);
            this.LjmL.BTM(0d);
            // Activating a search result passes the matched edit to the client through oFY5, with
            // false.
            this.LjmL.zjQb(OnSearchResultActivated);
            this.lYUx(this.LjmL, true);
        }

        void OnEditorContentChanged(object sender, EventArgs e) { RaiseChanged(EventArgs.Empty); }
        void OnSearchResultActivated(object sender, C5a.j5B<CL3.EditBase> e) { Client.jF3w().oFY5(e.Value, false); }

        void OnEditRequested(object sender, K7T.C7v e)
        {
            e.fqSw(true);
        }

        void OnCurrentViewChanged(object sender, EventArgs e)
        {
            // Does nothing when annotations are turned off in configuration.
            if (!Quaratia.Platform.Configuration.Configurations.AllowAnnotations) return;

            hrN1.hrNc previous = cjml();
            // Detaches from the outgoing view before switching, so that edits to it no longer
            // trigger ResetView.
            if (previous != null) previous.ln6k(OnViewModified);

            hrN1.hrNc current = Client.UF3X();
            yjmR(current);

            // With no current view, the selector shows the list's first entry, which
            // OnViewSelected treats as clearing the view.
            if (current != null) { _viewSelector.hY5I(current.Name); current.hn6d(OnViewModified); }
            else { _viewSelector.hY5I(DfF.nf1.i2JE(fraD.xraI.qESJ(55578))); }
        }

        void OnDocumentChanged(object sender, C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            if (!Quaratia.Platform.Configuration.Configurations.AllowAnnotations) return;
            // When already attached to an earlier map, every handler is detached from it and from
            // the current view first; otherwise the old sets would keep calling into this panel.
            if (_fieldSetMap != null)
            {
                var cptafm = GetFieldSetMap().PageFragmentAnnotationFieldSet;
                cptafm.Wn6O(OnPageFieldSetReplaced);
                cptafm.Dn6r().wnsg(OnPageFieldsChanged);
                var widafm = _fieldSetMap.DiagramObjectAnnotationFieldSet;
                widafm.Wn6O(OnWidgetFieldSetReplaced);
                widafm.Dn6r().wnsg(OnWidgetFieldsChanged);
                widafm.Un6q(OnViewsChanged);

                var cur = this.cjml();
                if (cur != null)
                    cur.ln6k(OnViewModified);
            }

            // Attaches to the client's current map, keeps the page-field collection for later
            // detaching, rebuilds the view list and resets the selector to its first entry.
            var collabMgr = Client.bF35();
            var pfafm = collabMgr.PageFragmentAnnotationFieldSet;
            _pageFieldsSubscription = pfafm.Dn6r();
            pfafm.mn6G(OnPageFieldSetReplaced);
            pfafm.Dn6r().wns2(OnPageFieldsChanged);
            var wdafm = collabMgr.DiagramObjectAnnotationFieldSet;
            _widgetFieldsSubscription = pfafm.Dn6r();
            wdafm.nn6g(OnViewsChanged);
            RefreshViewList();
            _viewSelector.hY5I(DfF.nf1.i2JE(fraD.xraI.qESJ(55578)));
            // Stored last, so that the next document change detaches from this map.
            _fieldSetMap = collabMgr;
        }

        void OnViewModified(object sender, EventArgs e)
        {
            // Ignores changes to any view other than the client's current one.
            if (Client.UF3X() == (hrN1.hrNc)sender)
                ResetView();
        }

        void OnWidgetFieldSetReplaced(object sender, EventArgs e)
        {
            // Detaches from the stored collection, rebinds, then attaches to the replacement set's
            // collection.
            _widgetFieldsSubscription.wnsg(OnWidgetFieldsChanged);
            ResetView();
            _fieldSetMap.DiagramObjectAnnotationFieldSet.Dn6r().wns2(OnWidgetFieldsChanged);
        }

        void OnWidgetFieldsChanged(object sender, EventArgs e)
        {
            ResetView();
        }

        void OnPageFieldSetReplaced(object sender, EventArgs e)
        {
            _pageFieldsSubscription.wnsg(OnPageFieldsChanged);
            ResetView();
            _fieldSetMap.PageFragmentAnnotationFieldSet.Dn6r().wns2(OnPageFieldsChanged);
        }

        void OnPageFieldsChanged(object sender, EventArgs e)
        {
            ResetView();
        }

        void OnViewsChanged(object sender, EventArgs e)
        {
            // After the list is rebuilt, the current view is looked up again by name in the
            // updated set and its result is passed to vF3y as returned, null included.
            // OnViewSelected, by contrast, skips a null lookup.
            RefreshViewList();

            var cur = Client.UF3X();
            if (cur != null)
                Client.vF3y(Client.bF35().DiagramObjectAnnotationFieldSet.ynAv(cur.Name));
        }

        private void RefreshViewList()
        {
            // The first entry is the fixed no-view text, followed by each view name in set order.
            var l = new List<string> { DfF.nf1.i2JE(fraD.xraI.qESJ(55578)) };
            l.AddRange(FHt.jHD.Select<hrN1.hrNc, string>(Client.bF35().DiagramObjectAnnotationFieldSet.BnA0(), view => view.Name));

            _viewSelector.bYyf(l);
            // The strip shows only when at least one view exists. Two views give three entries and
            // a visible strip; no views give one entry and a hidden strip.
            _viewStrip.Visible = l.Count > 1;
        }

        void OnViewSelected(object sender, B5z.g5l e)
        {
            var s = _viewSelector.XY5c();
            // Choosing the entry matched here only resets the selector text to the first entry and
            // leaves the client's view unchanged.
            if (s == DfF.nf1.i2JE(fraD.xraI.qESJ(55542)))
            {
                _viewSelector.hY5I(DfF.nf1.i2JE(fraD.xraI.qESJ(55578)));
                return;
            }

            if (s == DfF.nf1.i2JE(fraD.xraI.qESJ(55578)))
            {
                Client.vF3y(null);
                return;
            }

            var ann = Client.bF35().DiagramObjectAnnotationFieldSet.ynAv(s);
            if (ann != null) Client.vF3y(ann);
        }

        public void Ij9B()
        {
            // Returns early while LjmL.njeL() is null.
            if (LjmL.njeL() == null) return;

            // The editor panel is always visible unless hEC is set, and then the selection test
            // decides.
            _editorPanel.Visible = Gei.deX.hEC ? !FHt.jHD.F2en<FRF.sR1>(Client.Editor.Selection) : true;

            var realContent = FHt.jHD.j2EX<vxn.oxx>(LjmL.YTh());
            // Nodes that pass TjUB have Indent set to 0 while the search and wjQY run, and it is
            // restored to LjmL.rjL2 afterwards.
            var visible = FHt.jHD.c2ed(FHt.jHD.G2Em(realContent, x => x.TjUB()));

            foreach (var annNode in visible)
            {
                annNode.Indent = 0;
            }

            // Passes empty search text with IsNodeShown as the filter, so visibility comes from
            // the selection rules alone.
            LjmL.Search(IsNodeShown, "", false);
            LjmL.wjQY();

            foreach (var annNode in visible)
            {
                annNode.Indent = LjmL.rjL2;
            }

            LjmL.kfT(false);
        }

        public void qj9b()
        {
            LjmL.dFdO();
        }

        private bool IsNodeShown(jVJ.OVo node)
        {
            // With hEC off, every node is shown. With it on, more than one selected object hides
            // every node, and a single object that fails the CanAnnotate check also hides every
            // node. Otherwise nodes passing TjUB, and all nodes under an empty selection, are
            // shown; the rest are shown only when a selected object's vngU() equals the node's
            // OwnerId. For example, with one annotatable object selected, a node that fails TjUB
            // is shown only if its OwnerId matches that object.
            var objectsInView = Client.Editor.Selection;

            if (Gei.deX.hEC)
            {
                if (objectsInView.Count > 1) return false;
                if (objectsInView.Count == 1
                    && !FHt.jHD.F2en(FHt.jHD.c2ed(FHt.jHD.G2Em<FRF.sR1>(objectsInView, x => x.CanAnnotate)))) return false;
            }

            var annNode = (vxn.oxx)node;
            if (!Gei.deX.hEC) return true;
            if (annNode.TjUB()) return true;
            if (objectsInView.IsEmpty()) return true;

            return FHt.jHD.b2eI<FRF.sR1>(objectsInView, obj => obj.vngU() == annNode.Annotation.OwnerId);
        }

        void OnSelectionChanged(object sender, EventArgs e)
        {
            // Read-only state is updated before the page-notes check, so it follows the client
            // even when page notes are off.
            ReadOnly = !Client.hFYJ();
            if (!Quaratia.Platform.Configuration.Configurations.AllowPageNotes) return;

            // A selected fragment is mapped to its annotated object through hgRl. Anything else is
            // used directly if it is an f9C, and becomes null otherwise.
            var fragment = Client.sFYo() as E9l.U9j;
            var divObj = fragment != null ? N9O.N97.hgRl(fragment) : Client.sFYo() as E92.f9C;
            tjmE(divObj);
        }

        void OnStyleChanged(object sender, t5F.d51 e)
        {
            // Ends any edit in the field panel before LjmL.Lje6 runs.
            SjmQ.EndEditing();
            LjmL.Lje6();
        }

        void OnDiagramClosing(object sender, EventArgs e)
        {
            var diagram = Client.SFY9();
            // Detaches OnDiagramChanged from the closing diagram; OnDiagramOpened attaches it to
            // the next diagram.
            if (diagram != null) diagram.BaseDiagram.dgrF(OnDiagramChanged);
        }
        void OnDiagramOpened(object sender, EventArgs e)
        {
            VYLW(Client.hFYJ());
            Client.SFY9()?.BaseDiagram.Bgr3(OnDiagramChanged);
        }

        void OnEditorModeChanged(object sender, EventArgs e)
        {
            VYLW(Client.hFYJ());
            LjmL.Lje6();
            Ij9B();
            LjmL.Xjes(Client.Editor.TG8Z());
        }

        #endregion


        #region RTEManager

        public void mjmJ(EventHandler handler) =>
            _changedHandlers.Add(handler, true);

        public void hjm4(EventHandler handler) =>
            _changedHandlers.Remove(handler);

        private void RaiseChanged(EventArgs e) { _changedHandlers.Raise(this, e); }

        void OnDiagramChanged(object sender, EventArgs e)
        {
            RaiseChanged(EventArgs.Empty);
            // Listeners hear about every diagram change, but the view is rebuilt only while
            // LjmL.ajef() is false.
            if (LjmL.ajef()) return;
            ResetView();
        }
        #endregion

        #region VIEW ACCESSORS
        /// <summary>
        /// The caller must pass an annotation that has a node in LjmL with an editor for propName,
        /// because the editor is focused and used directly.
        /// </summary>
        public void Select(Guid annId, DocumentDataNames.PropertyNameData propName, int start, int length)
        {
            Mnk.SnA element = FindNodeEditor(annId, propName);

            element.Focus();
            element.Select(start, length);
        }

        public void Replace(AnnotationModel.Annotation ann, DocumentDataNames.PropertyNameData propName, int start, int length, string text)
        {
            Mnk.SnA element = FindNodeEditor(ann.vngU(), propName);

            element.Focus();
            element.Replace(start, length, text);
        }

        private Mnk.SnA FindNodeEditor(Guid annId, DocumentDataNames.PropertyNameData propName)
        {
            // Returns null when annId has no annotation node. Otherwise ufb is called on the node
            // before its editor for propName is fetched.
            var elt = LjmL.oje9(annId) as vxn.oxx;
            if (elt != null)
            {
                LjmL.ufb(elt);
                return elt.jjEp(propName);
            }
            else
            {
                return null;
            }
        }

        private Mnk.SnA FindFieldEditor(DocumentDataNames.PropertyNameData field)
        {
            Exb.AnnotationFieldPanel editor = this.SjmQ;
            // Returns null when the field panel has not been built.
            if (editor == null) return null;
            return editor.FindField(field);
        }

        /// <summary>
        /// Has the same rule as Select: the field must exist in SjmQ.
        /// </summary>
        public void CjmO(DocumentDataNames.PropertyNameData field, int start, int length) { Mnk.SnA element = FindFieldEditor(field); element.Focus(); element.Select(start, length); }
        public void Ijm2(DocumentDataNames.PropertyNameData field, int start, int length, string text) { Mnk.SnA element = FindFieldEditor(field); element.Focus(); element.Replace(start, length, text); }
        #endregion

        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            // Assigning the current value does nothing; a real change rebuilds the view.
            set { if (base.ReadOnly == value) return; base.ReadOnly = value; ResetView(); }
        }

        internal void gjmg()
        {
            // Focus goes to the field panel's first field when the panel is shown. Otherwise it
            // goes to the first visible item in LjmL.IPd, and nowhere when no item is visible.
            if (SjmQ.Visible)
            {
                SjmQ.FocusFirstField();
                return;
            }

            var item = (Qxg.WxS)FHt.jHD.i2e2(LjmL.IPd, x => x.Visible);
            if (item != null) item.Sjeq();
        }

        public bool Fjmn()
        {
            // True only when the editor panel is visible, an annotation exists and that annotation
            // is not empty.
            if (_editorPanel.Visible && GetAnnotation() != null) return !GetAnnotation().IsEmpty; return false;
        }

        public void ResetView(
            bool forcePageReset = false)
        {
            var od = Client.SFY9()?.BaseDiagram;
            // SjmQ is frozen while Diagram and Target change, so both are set before it reacts,
            // and forcePageReset first sets Target to null so that even the same annotation is
            // assigned anew. All of this runs inside the LjmL.sfo() scope, and the list refresh
            // and dFIp follow once that scope is disposed. dFIp receives null when no diagram is
            // open.
            using (LjmL.sfo())
            {
                SjmQ.Frozen = true;

                if (forcePageReset)
                {
                    SjmQ.Target = null;
                }

                SjmQ.Diagram = od;
                SjmQ.Target = GetAnnotation();
                SjmQ.Frozen = false;

                SjmQ.ResetView((hrN1.hrNc)null);
            }
            LjmL.Lje6();
            LjmL.dFIp(od?.wFbF());
        }
    }

    partial class wnX
    {
        public void cjmq()
        {
        }
    }
}
