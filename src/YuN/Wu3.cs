/*
 * Hosts an annotation panel that keeps an editor (WtCp), a view selector and the qtCX control in
 * step with the client's current target, page, document and selection. The constructor subscribes
 * to client, document and team events; each handler updates cached state and mostly ends in
 * ResetView, which reloads WtCp with the current target's annotation and refreshes qtCX.
 * OnDocumentChanged moves field-set handlers from the previously cached annotation settings to the
 * client's current ones and rebuilds the view list. Changes reported by WtCp, and diagram changes,
 * reach external subscribers through changedHandlers. The nested jeE builds a text-formatting
 * toolbar and hides some of its controls as the available width shrinks.
 */
using System;
using System.Collections.Generic;

namespace YuN {
	public class Wu3 : VnM.jni {
		/// <summary>
		/// Set only through ktCC; read through ctCZ and GetCurrentAnnotation, so it decides which
		/// annotation ResetView loads.
		/// </summary>
		private yFn.SFf currentTarget;

		/// <summary>
		/// Set by wtC8 and cleared by OtCV; OnCurrentPageChanged reads it to take OnViewChanged off
		/// the previous view before it moves to the new one.
		/// </summary>
		private nxH2.NameManager currentView;

		private readonly hdw.Xdn client;

		private qoX.Dop currentProject;

		/// <summary>
		/// Settings whose field sets OnDocumentChanged last attached handlers to; it stays null
		/// until the first document change, so the first call skips the detach block.
		/// </summary>
		private wxsG.ixs8 annotationSettings;

		private VnM.jni editorPanel;

		private Qf6.QfZ viewSelector;

		private VnM.jni viewSelectorPanel;

		public yq7.sqQ WtCp;

		public GqT.sqG qtCX;

		/// <summary>
		/// Cached so OnPageFieldListReplaced can remove OnPageFieldsChanged from the old list after
		/// the field set replaces it.
		/// </summary>
		private AxHn.NamespaceManager pageFieldList;

		private AxHn.NamespaceManager objectFieldList;

		/// <summary>
		/// Filled through UtCf and btC5 and raised by OnChanged with this panel as sender.
		/// </summary>
		private readonly rVz.qVm changedHandlers;

		private hdw.Xdn Client
		{
			get
			{
				return client;
			}
		}

		/// <summary>
		/// Handlers attached here touch WtCp, qtCX and viewSelector, which exist only once
		/// InitializeLayout has run at the end of this constructor.
		/// </summary>
		public Wu3(hdw.Xdn a, string b) : base(true, 0d, true, null)
		{
			VxDz.txDm.oWct5B();
			changedHandlers = new rVz.qVm();
			client = a;
			Client.DCA6().SyncOuterObject.Info.uW9Q(new System.EventHandler(OnTargetChanged));
			Client.PCAU().X09V(new System.EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged));
			Client.nCvm(new System.EventHandler(OnCurrentPageChanged));
			Client.dCAI(new System.EventHandler<L2v.n22>(OnClientRefresh));
			Client.YCvy(new System.EventHandler(OnBeforeDocumentSwitch));
			Client.yCvh(new System.EventHandler(OnAfterDocumentSwitch));
			Client.gCvO(new System.EventHandler(OnEditorSelectionChanged));
			// A team package action only re-evaluates whether the panel is active, using the same
			// NCQo test as the document-switch and selection handlers.
			Client.PCAU().Team.GvBJ(new System.EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(delegate (object sender, Quaratia.Team.TeamPackageActionsEventArgs e) {
				SetActive(Client.NCQo());
			}));
			// Records the project and clears currentView before any layout exists.
			OtCV(Client.PCAU());
			Height = 500.0;
			Width = 300.0;
			zsCZ(0.0);
			InitializeLayout();
		}

		protected override void OnResize(Uvp.DvW a) {
			// qtCX is null until InitializeLayout assigns it, so a resize during construction
			// skips this block; otherwise qtCX is kept as wide as the panel.
			if (qtCX != null)
			{
				qtCX.Width = Width;
				qtCX.X96(false);
			}
			base.OnResize(a);
		}

		/// <summary>
		/// Adds three children in order: editorPanel (WtCp over a 1-pixel separator),
		/// viewSelectorPanel (selector over a separator) and qtCX.
		/// </summary>
		private void InitializeLayout() {
			WtCp = new yq7.sqQ(Client, wxDc.FxDB.bJku(35520), Client.ICAd()?.BaseDiagram);
			// Any change WtCp reports is re-raised through OnChanged, so subscribers of this panel
			// hear about edits in the editor.
			WtCp.gtJx(new System.EventHandler(delegate (object a, System.EventArgs b) {
				OnChanged(System.EventArgs.Empty);
			}));
			editorPanel = new VnM.jni(true, 0.0, true, null);
			editorPanel.Margin = new global::Quaratia.RectD(0.0, 1.0, 0.0, 0.0);
			GnV.JnP editorSeparator = new GnV.JnP();
			editorSeparator.Margin = new global::Quaratia.RectD(0.0, 27.0, 0.0, 0.0);
			MinimumHeight = 1.0;
			editorSeparator.Height = 1.0;
			editorSeparator.tCsB(wxDc.FxDB.bJku(32224));
			editorPanel.AddControls(new GnV.JnP[2]
			{
				WtCp,
				editorSeparator
			});
			AddControl(editorPanel, true);
			viewSelector = new Qf6.QfZ();
			viewSelector.zskA(false);
			viewSelector.ys3i(true);
			viewSelector.Cs1s(true);
			viewSelector.Margin = new global::Quaratia.RectD(14.0, 12.0);
			// Choosing an entry in the selector is handled by OnViewSelected.
			viewSelector.Bs1I(new System.EventHandler<tvx.evs>(OnViewSelected));
			viewSelectorPanel = new VnM.jni(true, 0.0, true, null);
			viewSelectorPanel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
			GnV.JnP selectorSeparator = new GnV.JnP();
			selectorSeparator.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
			MinimumHeight = 1.0;
			selectorSeparator.Height = 1.0;
			selectorSeparator.tCsB(wxDc.FxDB.bJku(32224));
			viewSelectorPanel.AddControls(new GnV.JnP[2]
			{
				viewSelector,
				selectorSeparator
			});
			AddControl(viewSelectorPanel, true);
			qtCX = new GqT.sqG();
			qtCX.Client = Client;
			qtCX.Ws7G(true);
			qtCX.dHj(0.0);
			// Activating a node forwards its CommandEditBase value to Client.nCA0().OCQ5 with
			// false.
			qtCX.Et7q(new System.EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>>(OnNodeActivated));
			AddControl(qtCX, true);
		}

		private void OnNodeActivated(object a, S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> b) {
			Client.nCA0().OCQ5(b.Value, false);
		}

		private void MarkHandled(object a, QvZ.Sv4 b) {
			b.evkM(true);
		}

		private void OnCurrentPageChanged(object a, System.EventArgs b) {
			// With annotations disabled by configuration, page changes leave the view and selector
			// untouched.
			if (!Quaratia.Platform.Configuration.Configurations.AllowAnnotations)
			{
				return;
			}
			// OnViewChanged moves from the previously cached view to the page's view, so only one
			// view notifies this panel at a time.
			nxH2.NameManager pageView = itCo();
			if (pageView != null)
			{
				pageView.fml0(new System.EventHandler(OnViewChanged));
			}
			pageView = Client.fCAY();
			// wtC8 calls ResetView only when the view actually differs from the cached one.
			wtC8(pageView);
			if (pageView != null)
			{
				viewSelector.SskE(pageView.Name);
				pageView.mmlT(new System.EventHandler(OnViewChanged));
			}
			else
			{
				// With no view on the page, the selector shows the same default entry that
				// RefreshViewList puts first.
				viewSelector.SskE(hVv.VV2.DT1g(wxDc.FxDB.bJku(55942)));
			}
		}

		private void OnDocumentChanged(object a, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> b) {
			if (!Quaratia.Platform.Configuration.Configurations.AllowAnnotations)
			{
				return;
			}
			// Handlers on the previously cached settings are removed before attaching to the
			// client's current settings, so a repeated document change does not stack duplicate
			// handlers.
			if (annotationSettings != null)
			{
				wxHE.VxHh pageFragmentAnnotationFieldSet = GetProjectAnnotationSettings().PageFragmentAnnotationFieldSet;
				pageFragmentAnnotationFieldSet.UmIf(new System.EventHandler(OnPageFieldListReplaced));
				pageFragmentAnnotationFieldSet.jmIH().Jmle(new System.EventHandler(OnPageFieldsChanged));
				wxHE.VxHh diagramObjectAnnotationFieldSet = annotationSettings.DiagramObjectAnnotationFieldSet;
				diagramObjectAnnotationFieldSet.UmIf(new System.EventHandler(OnObjectFieldListReplaced));
				diagramObjectAnnotationFieldSet.jmIH().Jmle(new System.EventHandler(OnObjectFieldsChanged));
				diagramObjectAnnotationFieldSet.YmIc(new System.EventHandler(OnViewsChanged));
				nxH2.NameManager pageView2 = itCo();
				if (pageView2 != null)
				{
					pageView2.fml0(new System.EventHandler(OnViewChanged));
				}
			}
			// Attaches page field-set handlers, caches both field lists and subscribes
			// OnViewsChanged on the object field set of the client's current settings.
			wxsG.ixs8 rCA = Client.rCA5();
			wxHE.VxHh pageFragmentAnnotationFieldSet2 = rCA.PageFragmentAnnotationFieldSet;
			pageFieldList = pageFragmentAnnotationFieldSet2.jmIH();
			pageFragmentAnnotationFieldSet2.LmI2(new System.EventHandler(OnPageFieldListReplaced));
			pageFragmentAnnotationFieldSet2.jmIH().cml5(new System.EventHandler(OnPageFieldsChanged));
			wxHE.VxHh diagramObjectAnnotationFieldSet2 = rCA.DiagramObjectAnnotationFieldSet;
			objectFieldList = pageFragmentAnnotationFieldSet2.jmIH();
			diagramObjectAnnotationFieldSet2.fmIe(new System.EventHandler(OnViewsChanged));
			// Rebuilds the selector and resets it to the default entry; the settings are cached
			// last so the next call detaches from them.
			RefreshViewList();
			viewSelector.SskE(hVv.VV2.DT1g(wxDc.FxDB.bJku(55942)));
			annotationSettings = rCA;
		}

		private void OnViewChanged(object a, System.EventArgs b) {
			// Events from any view other than the one the client reports as current are ignored.
			if (Client.fCAY() == (nxH2.NameManager)a)
			{
				ResetView(false);
			}
		}

		private void OnObjectFieldListReplaced(object a, System.EventArgs b) {
			// The handler moves from the cached list to the list the settings now return, then the
			// view is reloaded.
			objectFieldList.Jmle(new System.EventHandler(OnObjectFieldsChanged));
			ResetView(false);
			annotationSettings.DiagramObjectAnnotationFieldSet.jmIH().cml5(new System.EventHandler(OnObjectFieldsChanged));
		}

		private void OnObjectFieldsChanged(object a, System.EventArgs b) {
			ResetView(false);
		}

		private void OnPageFieldListReplaced(object a, System.EventArgs b) {
			// Same pattern as OnObjectFieldListReplaced, applied to the page field list.
			pageFieldList.Jmle(new System.EventHandler(OnPageFieldsChanged));
			ResetView(false);
			annotationSettings.PageFragmentAnnotationFieldSet.jmIH().cml5(new System.EventHandler(OnPageFieldsChanged));
		}

		private void OnPageFieldsChanged(object a, System.EventArgs b) {
			ResetView(false);
		}

		private void OnViewsChanged(object a, System.EventArgs b) {
			// After rebuilding the list, the current view is looked up again by name in the object
			// field set and passed to Client.dCAi.
			RefreshViewList();
			nxH2.NameManager pageView = Client.fCAY();
			if (pageView != null)
			{
				Client.dCAi(Client.rCA5().DiagramObjectAnnotationFieldSet.VmIl(pageView.Name));
			}
		}

		private void RefreshViewList() {
			// The default entry always comes first, followed by one name per view from the object
			// field set.
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			list.Add(hVv.VV2.DT1g(wxDc.FxDB.bJku(55942)));
			List<string> list2 = list;
			list2.AddRange(Wgh.zgc.Select<nxH2.NameManager, string>(Client.rCA5().DiagramObjectAnnotationFieldSet.ImI7(), (view) => view.Name));
			viewSelector.Ms3A(list2);
			// The selector panel shows only when at least one view exists: with no views the list
			// holds 1 entry and is hidden; with 2 views it holds 3 and is shown.
			viewSelectorPanel.Visible = (list2.Count > 1);
		}

		private void OnViewSelected(object a, tvx.evs b) {
			// Three cases: one particular fixed entry sends the selector back to the default
			// entry; the default entry clears the client's view with null; any other text is
			// looked up by name and applied only if a view is found.
			string text = viewSelector.bskG();
			if (text == hVv.VV2.DT1g(wxDc.FxDB.bJku(55906)))
			{
				viewSelector.SskE(hVv.VV2.DT1g(wxDc.FxDB.bJku(55942)));
			}
			else if (text == hVv.VV2.DT1g(wxDc.FxDB.bJku(55942)))
			{
				Client.dCAi(null);
			}
			else
			{
				nxH2.NameManager view = Client.rCA5().DiagramObjectAnnotationFieldSet.VmIl(text);
				if (view != null)
				{
					Client.dCAi(view);
				}
			}
		}

		public void gtCu() {
			// Nothing is filtered while qtCX.GtuX() returns null.
			if (qtCX.GtuX() == null)
			{
				return;
			}
			// When pdN.Yd3.YJA is false the editor panel is always visible; otherwise visibility
			// depends on a PTqx test over the effective selection.
			editorPanel.Visible = (!pdN.Yd3.YJA || !Wgh.zgc.PTqx<YJv.oJ2>(Client.Editor.GetEffectiveSelection()));
			IEnumerable<wqu.Eqq> source = Wgh.zgc.dTqw<wqu.Eqq>(qtCX.zHS());
			// Nodes for which KtDu() holds get indent 0 during the search and EtDE; the same
			// stored list then restores their indent to qtCX.zt7K.
			List<wqu.Eqq> list = Wgh.zgc.ITqD<wqu.Eqq>(Wgh.zgc.bTuF<wqu.Eqq>(source, (node) => node.KtDu()));
			foreach (wqu.Eqq node in list)
			{
				node.Indent = 0;
			}
			qtCX.Search(IsNodeVisible, "", false);
			qtCX.EtDE();
			foreach (wqu.Eqq node in list)
			{
				node.Indent = qtCX.zt7K;
			}
			qtCX.X96(false);
		}

		public void StCq()
		{
			qtCX.QCRL();
		}

		private bool IsNodeVisible(tQX.ElementBase a)
		{
			hF7.SameContainerObjectList selection = Client.Editor.GetEffectiveSelection();
			if (pdN.Yd3.YJA)
			{
				if (selection.Count > 1)
				{
					return false;
				}
				if (selection.Count == 1 && !Wgh.zgc.PTqx<YJv.oJ2>(Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.bTuF<YJv.oJ2>(selection, (obj) => obj.CanAnnotate))))
				{
					return false;
				}
			}
			// Callers must pass only wqu.Eqq elements; any other ElementBase makes this cast throw
			// InvalidCastException.
			wqu.Eqq annNode = (wqu.Eqq)a;
			if (!pdN.Yd3.YJA)
			{
				return true;
			}
			if (annNode.KtDu())
			{
				return true;
			}
			if (selection.IsEmpty())
			{
				return true;
			}
			return Wgh.zgc.WTqi<YJv.oJ2>(selection, (obj) => obj.EmsJ() == annNode.Annotation.OwnerId);
		}

		private void OnTargetChanged(object a, System.EventArgs b)
		{
			// ReadOnly follows NCQo before the page-notes check, so it is updated even when page
			// notes are disabled.
			ReadOnly = !Client.NCQo();
			if (!Quaratia.Platform.Configuration.Configurations.AllowPageNotes)
			{
				return;
			}
			// A page of type oFz is resolved to its target through RFO.SF0.X0xG; otherwise cCAx is
			// used directly if it is an SFf, or null if it is not.
			OYs.oFz page = Client.cCAx() as OYs.oFz;
			yFn.SFf target;
			if (page != null)
			{
				target = RFO.SF0.X0xG(page);
			}
			else
			{
				target = Client.cCAx() as yFn.SFf;
			}
			ktCC(target);
		}

		private void OnClientRefresh(object a, L2v.n22 b)
		{
			WtCp.RtWz();
			qtCX.ItuS();
		}

		private void OnBeforeDocumentSwitch(object a, System.EventArgs b)
		{
			pJE.tJh document = Client.ICAd();
			if (document != null)
			{
				document.BaseDiagram.s0tC(new System.EventHandler(OnDiagramChanged));
			}
		}

		private void OnAfterDocumentSwitch(object a, System.EventArgs b)
		{
			SetActive(Client.NCQo());
			pJE.tJh document = Client.ICAd();
			if (document != null)
			{
				document.BaseDiagram.o0tZ(new System.EventHandler(OnDiagramChanged));
			}
		}

		private void OnEditorSelectionChanged(object a, System.EventArgs b)
		{
			SetActive(Client.NCQo());
			qtCX.ItuS();
			gtCu();
			qtCX.otun(Client.Editor.GetSingleSelectedWidget());
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void UtCf(System.EventHandler a)
		{
			changedHandlers.Add(a, true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void btC5(System.EventHandler a)
		{
			changedHandlers.Remove(a);
		}

		private void OnChanged(System.EventArgs a)
		{
			changedHandlers.Raise(this, a);
		}

		private void OnDiagramChanged(object a, System.EventArgs b)
		{
			OnChanged(System.EventArgs.Empty);
			if (!qtCX.ytuz())
			{
				ResetView(false);
			}
		}

		public void Select(System.Guid annId, global::DocumentNames.DocumentNameProperty propName, int start, int length)
		{
			luT.duG obj = FindAnnotationField(annId, propName);
			obj.Focus();
			obj.Select(start, length);
		}

		public void Replace(YJW.mJD ann, global::DocumentNames.DocumentNameProperty propName, int start, int length, string text)
		{
			luT.duG obj = FindAnnotationField(ann.EmsJ(), propName);
			obj.Focus();
			obj.Replace(start, length, text);
		}

		private luT.duG FindAnnotationField(System.Guid a, global::DocumentNames.DocumentNameProperty b)
		{
			// TH0 is called on the found node before its field is read; when dtuY finds no Eqq,
			// the result is null.
			if (qtCX.dtuY(a) is wqu.Eqq eqq)
			{
				qtCX.TH0(eqq);
				return eqq.ttuW(b);
			}
			return null;
		}

		private luT.duG FindEditorField(global::DocumentNames.DocumentNameProperty a)
		{
			yq7.sqQ wtCp = this.WtCp;
			if (wtCp != null)
			{
				return wtCp.ctBy(a);
			}
			return null;
		}

		public void AtC1(global::DocumentNames.DocumentNameProperty a, int b, int c)
		{
			luT.duG obj = FindEditorField(a);
			obj.Focus();
			obj.Select(b, c);
		}

		public void XtCK(global::DocumentNames.DocumentNameProperty a, int b, int c, string d)
		{
			luT.duG obj = FindEditorField(a);
			obj.Focus();
			obj.Replace(b, c, d);
		}

		public override bool ReadOnly {
			get {
				return base.ReadOnly;
			}
			set {
				// The view reloads only on a real change, so setting the same value twice does not
				// reset it.
				if (base.ReadOnly != value)
				{
					base.ReadOnly = value;
					ResetView(false);
				}
			}
		}

		internal void jtCQ()
		{
			if (WtCp.Visible)
			{
				WtCp.LtBT();
				return;
			}
			Kq8.Gqa field = (Kq8.Gqa)Wgh.zgc.dTqq<nQS.jQM>(qtCX.cVd, (x) => x.Visible);
			if (field != null)
			{
				field.EtuG();
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool mtCI()
		{
			if (!editorPanel.Visible)
			{
				return false;
			}
			if (GetCurrentAnnotation() != null)
			{
				return !GetCurrentAnnotation().IsEmpty;
			}
			return false;
		}

		public void ResetView(bool forcePageReset = false)
		{
			var diagram = Client.ICAd()?.BaseDiagram;
			using (qtCX.G9n())
			{
				WtCp.stBX(true);
				if (forcePageReset)
				{
					WtCp.otBd(null);
				}
				WtCp.Diagram = diagram;
				WtCp.otBd(GetCurrentAnnotation());
				WtCp.stBX(false);
				WtCp.ResetView();
			}
			qtCX.ItuS();
			qtCX.QCDk(diagram?.FCcI());
		}

		[System.Runtime.CompilerServices.SpecialName]
		public yFn.SFf ctCZ()
		{
			return currentTarget;
		}

		/// <summary>
		/// A change of target clears focus with Blur, enables the panel only when the new target is
		/// non-null and CanAnnotate, then forces a page reset.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void ktCC(yFn.SFf a)
		{
			if (currentTarget != a)
			{
				Blur();
				currentTarget = a;
				this.SetActive(currentTarget != null && currentTarget.CanAnnotate);
				ResetView(true);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private YJW.mJD GetCurrentAnnotation()
		{
			// Null when there is no current target.
			return ctCZ()?.Annotation;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public nxH2.NameManager itCo()
		{
			return currentView;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void wtC8(nxH2.NameManager a)
		{
			if (currentView != a)
			{
				currentView = a;
				ResetView(false);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private wxsG.ixs8 GetProjectAnnotationSettings()
		{
			return ctCF().Q09P();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public qoX.Dop ctCF()
		{
			return currentProject;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void OtCV(qoX.Dop a)
		{
			currentProject = a;
			currentView = null;
		}

		public void RtCG()
		{
		}

		public class jeE : Jqt.Jqv
		{
			/// <summary>
			/// Zero padding shared by the bold, italic, underline and bullets buttons.
			/// </summary>
			private static readonly global::Geometry.Vector2D NoPadding;

			private Qf6.QfZ typefaceBox;

			private Eff.wfO bulletsButton;

			private Qf6.QfZ fontNameBox;

			static jeE()
			{
				VxDz.txDm.oWct5B();
				NoPadding = new global::Geometry.Vector2D(0.0, 0.0);
			}

			public jeE(hdw.Xdn client, kxTi.KxTy controller, Quaratia.Platform.Controls.Capabilities? capabilities)
				: base(client, controller, capabilities)
			{
			}

			protected override void cCDC()
			{
				Vertical = true;
				zsCZ(0.0);
				AddControl(BuildToolbar(), true);
			}

			protected override bool qCDV() => false;
			protected override bool HCD7() => false;

			[System.Runtime.CompilerServices.SpecialName]
			private static Quaratia.Platform.ControlSize GetControlSize()
			{
				return Quaratia.Platform.ControlSize.Regular;
			}

			[System.Runtime.CompilerServices.SpecialName]
			private static Quaratia.Platform.ControlContext GetControlContext()
			{
				return Quaratia.Platform.ControlContext.AnnEditor;
			}

			private GnV.JnP BuildToolbar()
			{
				fontNameBox = PropertyPanels.PropertiesEditor.CreateFontSizeCombo(97.0, GetControlSize(), GetControlContext(), false, true);
				fontNameBox.SetStyleName(wxDc.FxDB.bJku(203346));
				at3q = new global::TwoWayCollections.TwoWayDictionary<string, string>();
				at3q.Add(YJW.mJD.dTXf, hVv.VV2.DT1g(wxDc.FxDB.bJku(51570)));
				kt3w[fontNameBox] = Quaratia.Constants.PName.FONT_NAME;
				typefaceBox = PropertyPanels.PropertiesEditor.CreateTypefaceCombo(90.0, GetControlSize(), GetControlContext());
				typefaceBox.SetStyleName(wxDc.FxDB.bJku(203346));
				typefaceBox.Margin = new global::Quaratia.RectD(1.0, 0.0, 0.0, 0.0);
				kt3w[typefaceBox] = Quaratia.Constants.PName.TYPEFACE;
				VnM.jni styleButtons = new VnM.jni(false, 0.0, true, null);
				styleButtons.Margin = new global::Quaratia.RectD(1.0, 0.0, 0.0, 0.0);
				styleButtons.AddControls(new GnV.JnP[3]
				{
					StPd(Quaratia.Constants.PName.BOLD, AdaptIconToTheme(uvO.Hv0.bold), true, false, NoPadding, hVv.VV2.IT1i(wxDc.FxDB.bJku(36776), AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.B)))),
					StPd(Quaratia.Constants.PName.ITALIC, AdaptIconToTheme(uvO.Hv0.italic), true, false, NoPadding, hVv.VV2.IT1i(wxDc.FxDB.bJku(36800), AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.I)))),
					StPd(Quaratia.Constants.PName.UNDERLINE, AdaptIconToTheme(uvO.Hv0.underline), true, false, NoPadding, hVv.VV2.IT1i(wxDc.FxDB.bJku(36828), AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.U))))
				});
				Eff.wfO colorButton = htP4(AdaptIconToTheme(uvO.Hv0.text_color), norratra.HtN.avcn().PrimaryTextColor, Quaratia.Constants.PName.FORE_GROUND_FILL, GetControlSize(), GetControlContext(), hVv.VV2.DT1g(wxDc.FxDB.bJku(36862)));
				colorButton.Image = (uvO.Hv0.text_color);
				bulletsButton = StPd(Quaratia.Constants.PName.BULLETED_LIST, AdaptIconToTheme(uvO.Hv0.bullets), true, false, NoPadding, hVv.VV2.DT1g(wxDc.FxDB.bJku(36886)));
				bulletsButton.WsGT(GetControlSize());
				bulletsButton.msQ7(GetControlContext());
				VnM.jni jni = new VnM.jni(false, 0.0, true, null);
				jni.Margin = new global::Quaratia.RectD(2.0, 2.0, 0.0, 2.0);
				jni.AddControls(new GnV.JnP[5]
				{
					fontNameBox,
					typefaceBox,
					styleButtons,
					colorButton,
					bulletsButton
				});
				global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
				layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
				layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30.0, double.MinValue) });
				layout.eshP(17.0);
				layout.AddControl(jni, true);
				return layout;
			}

			private ox7b.IImage AdaptIconToTheme(ox7b.IImage a)
			{
				PxAo.FxAY dest = (PxAo.FxAY)a;
				dest.tmej(delegate (yxAb.GxAR cur)
				{
					if (norratra.HtN.Current.OvcY())
					{
						return new bxAi.MxAy((cur.Color).imoM(nxAg.NxAU.Black, 0.2));
					}
					return cur;
				});
				dest.dmcw(delegate (global::Strokes.StrokePen p)
				{
					if (norratra.HtN.Current.OvcY())
					{
						return new global::Strokes.StrokePen((p.Color).imoM(nxAg.NxAU.Black, 0.2));
					}
					return p;
				});
				return dest;
			}

			public void Dy9K(double a)
			{
				if (a < 245.0)
				{
					bulletsButton.Visible = false;
					typefaceBox.Visible = false;
				}
				else if (a < 345.0)
				{
					bulletsButton.Visible = true;
					typefaceBox.Visible = false;
				}
				else
				{
					bulletsButton.Visible = true;
					typefaceBox.Visible = true;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void ty9l(string a)
			{
				// Both combos receive the same string through is1a.
				typefaceBox.is1a(a);
				fontNameBox.is1a(a);
			}

			public override void OnPaint(rvy.pvb a)
			{
				// The base content is painted first, so the JCyH call over ClientRectangle with
				// color lm7n(1.0) is drawn on top of it.
				Ix7j.jx7C jx7C = a.uvkq();
				base.OnPaint(a);
				nxAg.NxAU pixel = norratra.HtN.avcn().ECib();
				jx7C.JCyH(pixel.lm7n(1.0), ClientRectangle);
			}
		}
	}
}
