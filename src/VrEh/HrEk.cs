/*
 * Wraps a rich-text editor so the host framework can treat it as a control: most properties and
 * methods pass straight through to the wrapped editor, and editor events are relayed to the
 * current control environment or to two weak event lists. Assigning Editor moves every event
 * subscription from the old editor to the new one, and assigning the environment does the same for
 * its change notification and pushes the host's value into the editor. A six-entry command table
 * backs a context menu that is built on the first request and re-enabled on every later one.
 * Dispose tears down the editor and the menu handlers and blocks later subscriptions through eFS7.
 */
using System;
using System.Collections.Generic;

namespace VrEh {
	public class HrEk : v2g.k2S, R2e.t2r, IDisposable, MrkP.Urk4, urkE.KrkT {

		private UrEq.WrEu editor;
		private static readonly string[] menuItemTexts;
		private static readonly string[] menuItemKeys;
		private static readonly BrbP.Jrb4[] menuItemIcons;
		/// <summary>
		/// Command entries keyed by the same lookup strings used in menuItemKeys; filled once in
		/// the constructor and read when the context menu is shown or disposed.
		/// </summary>
		public readonly Dictionary<string, DrkD.irkI> FIFY;
		private Vrk8.mrka menu;
		private Quaratia.Platform.Controls.Capabilities capabilities;
		private k2w.T2W environment;
		private irxv.srxh position;
		private xrnm.wrnp placement;
		private bool isActive;
		private brkM.Lrks controller;
		private readonly EventHelpers.WeakEvent clickHandlers;
		private readonly EventHelpers.WeakEvent interactionHandlers;
		private bool disposed;

#region Editor

		public UrEq.WrEu Editor {
			get => editor;
			set {
				// The old editor is unhooked first so that swapping editors never leaves handlers
				// on both; setting null only unhooks.
				if(Editor != null) {
					Editor.IIdD(new EventHandler<f5c.f5L>(OnEditorContextMenuRequested));
					Editor.BIdT(new EventHandler(OnEditorMouseDown));
					Editor.hIdo(new EventHandler<c7p.z7M>(OnEditorHyperlinkClicked));
					Editor.cIda(new EventHandler(OnEditorDoubleClick));
					Editor.oIdW(new EventHandler(OnEditorMouseUp));
					Editor.IId8(new EventHandler<f5i.F5X>(OnEditorSelectionChanged));
					Editor.uIkr(new EventHandler(OnEditorGotFocus));
					Editor.TIkg(new EventHandler<f5i.F5X>(OnEditorTextChanged));
					Editor.OIkG(new EventHandler(OnEditorLostFocus));
					Editor.sIdX(new EventHandler<P7V.y7K>(OnEditorHyperlinkHover));
					Editor.HIdN(new EventHandler<P7V.y7K>(OnEditorHyperlinkLeave));
				}
				editor = value;
				if(Editor != null) {
					Editor.XIdV(new EventHandler<f5c.f5L>(OnEditorContextMenuRequested));
					Editor.bIdf(new EventHandler(OnEditorMouseDown));
					Editor.zIdh(new EventHandler<c7p.z7M>(OnEditorHyperlinkClicked));
					Editor.YIdM(new EventHandler(OnEditorDoubleClick));
					Editor.qIdP(new EventHandler(OnEditorMouseUp));
					Editor.aIdC(new EventHandler<f5i.F5X>(OnEditorSelectionChanged));
					Editor.pIdz(new EventHandler(OnEditorGotFocus));
					Editor.GIk2(new EventHandler<f5i.F5X>(OnEditorTextChanged));
					Editor.gIk7(new EventHandler(OnEditorLostFocus));
					Editor.HIdv(new EventHandler<P7V.y7K>(OnEditorHyperlinkHover));
					Editor.kIdb(new EventHandler<P7V.y7K>(OnEditorHyperlinkLeave));
				}
			}
		}

#endregion

		private void OnEditorHyperlinkHover(object a, P7V.y7K b) {
			WFSY().hYug(b);
		}
		private void OnEditorHyperlinkLeave(object a, P7V.y7K b) {
			WFSY().oYun(b);
		}

#region Context menu

		private Vrk8.mrka Menu {
			get => menu;
			set => menu = value;
		}

#endregion

#region Protected properties

		/// <summary>
		/// Null when no environment is set; otherwise the environment's host, cast through object
		/// to the host type used here.
		/// </summary>
		private arTW.YrT2 Host {
			get {
				k2w.T2W controlEnvironment;

				controlEnvironment = WFSY();
				if(controlEnvironment == null) {
					return null;
				}
				else {
					return (arTW.YrT2)(object)controlEnvironment.Host;
				}
			}
		}

#endregion

#region Constructor

		public HrEk(UrEq.WrEu editor) {
			// The table is filled before Editor is assigned, because the context-menu handler
			// hooked by the setter indexes these entries.
			FIFY = new Dictionary<string, DrkD.irkI>();
			FIFY.Add(fraD.xraI.qESJ(563062), new DrkD.irkI(fraD.xraI.qESJ(563062), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			FIFY.Add(fraD.xraI.qESJ(563088), new DrkD.irkI(fraD.xraI.qESJ(563088), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			FIFY.Add(fraD.xraI.qESJ(563116), new DrkD.irkI(fraD.xraI.qESJ(563116), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			FIFY.Add(fraD.xraI.qESJ(563146), new DrkD.irkI(fraD.xraI.qESJ(563146), new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.ControlShift, Quaratia.Constants.AxKeys.V), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			FIFY.Add(fraD.xraI.qESJ(563186), new DrkD.irkI(fraD.xraI.qESJ(563186), new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			FIFY.Add(fraD.xraI.qESJ(563224), new DrkD.irkI(fraD.xraI.qESJ(563224), new urk9.EditCommand(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.ControlShiftAlt, Quaratia.Constants.AxKeys.H), null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			// Both weak event lists exist before Editor is assigned, since editor events can raise
			// them right away.
			clickHandlers = new EventHelpers.WeakEvent();
			interactionHandlers = new EventHelpers.WeakEvent();
			this.Editor = editor;
		}
#endregion

#region Event handlers

		private void OnInsertLinkClicked(object a, EventArgs b) {
			Controller.InsertLink.Info.Value = true;
		}
		private void OnSelectAllClicked(object a, EventArgs b) {
			Editor.SelectAll();
		}
		private void OnPasteTextClicked(object a, EventArgs b) {
			Editor.Paste(true);
		}
		private void OnPasteClicked(object a, EventArgs b) {
			Editor.Paste();
		}
		private void OnCopyClicked(object a, EventArgs b) {
			Editor.Copy();
		}
		private void OnCutClicked(object a, EventArgs b) {
			Editor.Cut();
		}

#endregion

		public bool KFSS() {
			return Editor.VI4j();
		}
		public void uFSx(bool isPaintable) {
			Editor.oI47(isPaintable);
		}

		public P5x.t5b AttributedString {
			get => Editor.AttributedString;
			set => Editor.AttributedString = value;
		}
		public string Text {
			get => Editor.Text;
			set => Editor.Text = value;
		}
		public orKY.DrKi Font {
			set => Editor.Font = value;
		}

		/// <summary>
		/// Both this and jFSQ call AIy9(true) and return different fields of the same result.
		/// </summary>
		public long IFS5() {
			return Editor.AIy9(true).B29v;
		}
		public long jFSQ() {
			return Editor.AIy9(true).l29X;
		}

		public P5x.t5b HFSW() {
			return Editor.GetSelectedAttributedString();
		}
		public void AFSH(P5x.t5b value) {
			Editor.SetSelectedAttributedString(value);
		}

		public string dFSX() {
			return Editor.GetSelectedText();
		}
		public void HFSy(string value) {
			Editor.SetSelectedText(value);
		}

		public DrxM.prxs VFSa() {
			return Editor.bIya();
		}

		public Quaratia.Platform.Controls.Capabilities Capabilities {
			get {
				// A read-only editor always reports no capabilities, whatever was stored; the
				// stored value comes back once ReadOnly is cleared.
				if(ReadOnly == true) {
					return Quaratia.Platform.Controls.Capabilities.None;
				}
				return capabilities;
			}
			set {
				// The value always reaches the editor, even when it matches the cached one; only
				// the cache is updated when it differs.
				Editor.Capabilities = value;
				if(capabilities != value) {
					capabilities = value;
				}
			}
		}

		public bool zF6I() {
			return Editor.zF6I();
		}
		public void qF6w(bool value) {
			Editor.qF6w(value);
		}

		public bool wFSf() {
			return B7o.O78.NotImplemented<bool>(false, 0);
		}
		public void wFS4(bool value) {
			B7o.O78.NotImplemented(0);
		}

		public bool AcceptsReturn {
			get => Editor.UId4();
			set => Editor.WIdd(value);
		}
		object v2g.k2S.FFb8() => mI3t();
		void v2g.k2S.hFSq(object value) {
			qI3z((SzW.rz2)value);
		}

		public SzW.rz2 mI3t() {
			return Editor.RIJ5();
		}
		public void qI3z(SzW.rz2 value) {
			Editor.vIJy(value);
		}

		public XrKJ.WrKo PFxo() {
			return Editor.rIdY();
		}
		public void pFxl(XrKJ.WrKo value) {
			Editor.CIdn(value);
		}

		public bool KFx9() {
			return Editor.BIdI();
		}
		public void MFxD(bool value) {
			Editor.PIdE(value);
		}

		public bool ReadOnly {
			get => Editor.GIJt();
			set => Editor.SIJz(value);
		}

		public double AFxL() {
			return Editor.kIJX();
		}
		public void dFx1(double value) {
			Editor.EIJB(value);
		}

		public bool IsEmpty {
			get => Editor.IsEmpty;
		}
		public urkE.KrkT dFH9() => this;
		public object OFS3() => Editor;

		public k2w.T2W WFSY() {
			return environment;
		}
		/// <summary>
		/// The change subscription moves from the old environment to the new one, then the editor
		/// gets the host's FIRe() value, or null when there is no host.
		/// </summary>
		public void sFSv(k2w.T2W value) {
			if(environment != null) {
				environment.GYhs(new EventHandler(OnEnvironmentChanged));
			}
			environment = value;
			if(environment != null) {
				environment.VYh6(new EventHandler(OnEnvironmentChanged));
			}
			if(Editor != null) {
				Editor.uIJi(Host == null ? null : Host.FIRe());
			}
		}
		/// <summary>
		/// Keeps the editor in step when the environment changes after it was assigned.
		/// </summary>
		private void OnEnvironmentChanged(object sender, EventArgs e) {
			Editor.uIJi(Host == null ? null : Host.FIRe());
		}

		public XrKJ.WrKo IFSr() {
			return Editor.BackgroundColor;
		}
		public void BFSd(XrKJ.WrKo value) {
			Editor.BackgroundColor = value;
		}
		public irxv.srxh OFSN() {
			return position;
		}
		/// <summary>
		/// Storing a new position or placement asks the environment to refresh through nI3P;
		/// without an environment the value is only stored.
		/// </summary>
		public void XFSI(irxv.srxh value) {
			position = value;
			nI3P();
		}
		public virtual xrnm.wrnp kFSw() {
			return placement;
		}
		public virtual void mFSE(xrnm.wrnp value) {
			placement = value;
			nI3P();
		}

		public void nI3P() {
			k2w.T2W controlEnvironment;

			controlEnvironment = WFSY();
			if(controlEnvironment == null) {
				return;
			}
			controlEnvironment.GYuc();
		}

		public bool uFSj() {
			return isActive;
		}
		public void pFS8(bool value) {
			isActive = value;
		}

		public brkM.Lrks Controller {
			get => controller;
			set => controller = value;
		}

		public Err8.rrra HFYA() {
			return Editor.GetSelectionStyle();
		}

		/// <summary>
		/// Links may be inserted only into an editable editor whose capabilities include links, and
		/// only when IIF7 also agrees.
		/// </summary>
		public bool gFYR() {
			if(ReadOnly == true || Jrkg.lrkS.Links(Capabilities) == false) {
				return false;
			}
			return IIF7();
		}

		/// <summary>
		/// Needs a real selection, not just a caret, in a single range, and the current format must
		/// carry no hyperlink yet; for example two selected ranges give false.
		/// </summary>
		public bool IIF7() {
			DrEi.MaskedFormat format;

			if(Editor.IsCaretSelection() == true) {
				return false;
			}
			if(Editor.GetSelectedRanges().Count > 1) {
				return false;
			}
			format = Editor.UI4D();
			return format.Hyperlink == null;
		}

#region Event raising
		private void OnEditorSelectionChanged(object a, f5i.F5X b) {
			WFSY().FYu2(b);
		}
		private void OnEditorGotFocus(object a, EventArgs b) {
			WFSY().VYu7(b);
		}
		private void OnEditorTextChanged(object a, f5i.F5X b) {
			WFSY().wYuO(b);
		}
		private void OnEditorLostFocus(object a, EventArgs b) {
			WFSY().eYuG(b);
		}
		private void OnEditorMouseUp(object a, EventArgs b) {
			RaiseInteraction();
		}
		/// <summary>
		/// The first request builds the menu and attaches the click handlers, so they are attached
		/// once per instance; every request then recomputes the enabled states.
		/// </summary>
		private void OnEditorContextMenuRequested(object a, f5c.f5L b) {
			bool isSelectionEmpty, isReadOnly;

			if(Menu == null) {
				FIFY[fraD.xraI.qESJ(563062)].Info.ncof(new EventHandler(OnCutClicked));
				FIFY[fraD.xraI.qESJ(563088)].Info.ncof(new EventHandler(OnCopyClicked));
				FIFY[fraD.xraI.qESJ(563116)].Info.ncof(new EventHandler(OnPasteClicked));
				FIFY[fraD.xraI.qESJ(563146)].Info.ncof(new EventHandler(OnPasteTextClicked));
				FIFY[fraD.xraI.qESJ(563186)].Info.ncof(new EventHandler(OnSelectAllClicked));
				FIFY[fraD.xraI.qESJ(563224)].Info.ncof(new EventHandler(OnInsertLinkClicked));
				Menu = Vrk8.mrka.jcQg(fraD.xraI.qESJ(563264), menuItemTexts, FIFY, menuItemKeys, menuItemIcons);
			}
			// Cut needs a selection and a writable editor, copy needs only a selection, and both
			// paste entries need only a writable editor; the select-all entry is never toggled
			// here.
			isSelectionEmpty = Editor.IsSelectionEmpty();
			isReadOnly = Editor.GIJt();
			FIFY[fraD.xraI.qESJ(563062)].fchP(!isSelectionEmpty && !isReadOnly);
			FIFY[fraD.xraI.qESJ(563088)].fchP(!isSelectionEmpty);
			FIFY[fraD.xraI.qESJ(563116)].fchP(!isReadOnly);
			FIFY[fraD.xraI.qESJ(563146)].fchP(!isReadOnly);
			FIFY[fraD.xraI.qESJ(563224)].fchP(gFYR());
			// The insert-link entry is hidden entirely when links are not in the capabilities, and
			// otherwise enabled only when gFYR allows it.
			FIFY[fraD.xraI.qESJ(563224)].Visible = Jrkg.lrkS.Links(Capabilities);
			// The event point is converted by the editor's RI5W before the host shows the menu
			// there.
			Host.PYZE().ShowContextMenu(Menu, (DrxM.prxs)(Editor.RI5W(b.Point), xrnm.wrnp.ncIT));
		}
		/// <summary>
		/// Only mouse down raises the click list; mouse down, mouse up and double click all raise
		/// the interaction list.
		/// </summary>
		private void OnEditorMouseDown(object a, EventArgs b) {
			clickHandlers.Raise(this, b);
			RaiseInteraction();
		}
		private void OnEditorDoubleClick(object a, EventArgs b) {
			RaiseInteraction();
		}
		/// <summary>
		/// Interaction listeners run first; the host is notified afterwards, and only when both an
		/// environment and its host exist.
		/// </summary>
		private void RaiseInteraction() {
			k2w.T2W controlEnvironment;
			iw7.tw5 host;

			interactionHandlers.Raise(this, EventArgs.Empty);
			if((controlEnvironment = WFSY()) != null && (host = controlEnvironment.Host) != null) {
				host.UYTg();
			}
		}
		private void OnEditorHyperlinkClicked(object a, c7p.z7M b) {
			k2w.T2W controlEnvironment;

			if((controlEnvironment = WFSY()) != null) {
				controlEnvironment.bYuY(b);
			}
		}

		public void DFSU(EventHandler a) => clickHandlers.Add(a, true);
		public void tFSA(EventHandler a) => clickHandlers.Remove(a);
		public void FFY7(EventHandler a) => interactionHandlers.Add(a, true);
		public void yFYS(EventHandler a) => interactionHandlers.Remove(a);
		public void LFSR(EventHandler<f5i.F5X> a) => Editor.IIdU(a);

		/// <summary>
		/// After Dispose the editor reference is null, so this call is skipped once disposed is
		/// set.
		/// </summary>
		public void eFS7(EventHandler<f5i.F5X> a) {
			if(disposed != true) {
				Editor.sIdQ(a);
			}
		}
#endregion

#region Public instance methods

		/// <summary>
		/// If b is given, it first replaces the selected text, so the link then covers the new
		/// text.
		/// </summary>
		public void UFSz(object a, string b = null) {
			DrEi.MaskedFormat fFY8 = default;

			if(b != null) {
				HFSy(b);
			}
			// The format starts from a style sheet entry; the Hyperlink flag is OR-ed into its
			// existing props so other props stay set, and a becomes the link target before the
			// editor applies it.
			fFY8 = qrE3.irEG.BIAZ(mI3t().pFVH().StyleSheet.enyT(fraD.xraI.qESJ(17900), false));
			fFY8.sI6o(fFY8.xI6h() | Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.Hyperlink);
			fFY8.Format.Hyperlink = a;
			Editor.IIyC(fFY8, null);
		}

		public void bFxc() {
			Editor.YI5N();
		}

		public double nFxp() => Editor.WI4q();

		public void CFSV() {
			Editor.Paste(true);
		}

		public void SFS2() {

		}

		public void Select(long start, long length = 0) {
			// Both values are cast to int, so in the default unchecked context values above
			// int.MaxValue wrap instead of throwing.
			Editor.Select((int)start, (int)length, true);
		}

		public void SelectAll() {
			Editor.SelectAll();
		}

		public void gFSG(bool a, bool b = true, bool c = false, bool d = true) {
			Editor.wIdy(a);
			Editor.WIdd(b);
			Editor.sId6(c);
		}

		public void zFSm(K7T.C7v a) {
			Editor.eIyR(a.Location, a.CqSd());
		}

		public void Focus() {
			if(Editor != null) {
				Editor.oIy8();
			}
		}

		public void OFYx(Err8.rrra a) {
			Editor.tIy0(a, false);
		}

#endregion

#region IDisposable Members
		/// <summary>
		/// The editor is disposed before Editor is set to null; the setter then unhooks every
		/// editor event from that instance.
		/// </summary>
		public void Dispose() {
			UrEq.WrEu current = Editor;

			if(current != null) {
				current.Dispose();
			}
			Editor = null;
			// Menu handlers are attached only when the menu is first built, so they are detached
			// only if a menu exists.
			if(Menu != null) {
				FIFY[fraD.xraI.qESJ(563062)].Info.qcoT(new EventHandler(OnCutClicked));
				FIFY[fraD.xraI.qESJ(563088)].Info.qcoT(new EventHandler(OnCopyClicked));
				FIFY[fraD.xraI.qESJ(563116)].Info.qcoT(new EventHandler(OnPasteClicked));
				FIFY[fraD.xraI.qESJ(563146)].Info.qcoT(new EventHandler(OnPasteTextClicked));
				FIFY[fraD.xraI.qESJ(563186)].Info.qcoT(new EventHandler(OnSelectAllClicked));
				FIFY[fraD.xraI.qESJ(563224)].Info.qcoT(new EventHandler(OnInsertLinkClicked));
			}
			disposed = true;
		}
#endregion

#region Static internal methods

		/// <summary>
		/// The three static arrays are parallel by index and are handed together to the menu
		/// factory on first use; the keys reuse the lookup strings of the command table built in
		/// the instance constructor.
		/// </summary>
		static HrEk() {
			menuItemTexts = new string[] {
				DfF.nf1.i2JE(fraD.xraI.qESJ(19934)), 
				DfF.nf1.i2JE(fraD.xraI.qESJ(19946)), 
				DfF.nf1.i2JE(fraD.xraI.qESJ(19960)), 
				DfF.nf1.i2JE(fraD.xraI.qESJ(563312)), 
				DfF.nf1.i2JE(fraD.xraI.qESJ(100128)), 
				fraD.xraI.qESJ(19750), 
				DfF.nf1.i2JE(fraD.xraI.qESJ(558156))
			};
			menuItemKeys = new string[] {
				fraD.xraI.qESJ(563062),
				fraD.xraI.qESJ(563088),
				fraD.xraI.qESJ(563116),
				fraD.xraI.qESJ(563146),
				fraD.xraI.qESJ(563186),
				"",
				fraD.xraI.qESJ(563224)
			};
			menuItemIcons = new BrbP.Jrb4[] {
				t7O.c77.cut_16,
				t7O.c77.copy_16,
				t7O.c77.paste_16,
				null,
				null,
				null,
				null,
				null
			};
		}
#endregion
	}
}
