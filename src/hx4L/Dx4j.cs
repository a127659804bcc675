/*
 * Wraps an editor object and exposes its text, formatting, selection and state, mostly by
 * forwarding each call to it. Setting Editor moves eleven event subscriptions from the old editor
 * to the new one. Editor events are then relayed to the toolbar handler, or re-raised as this
 * object's own selection-changed and state-changed events. A context menu is built from a command
 * table on the first request, and its items are re-enabled on every request. The handler set
 * through nC1B supplies the host, whose wBah result is pushed into the editor whenever the handler
 * changes or raises TextChanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Win32.Direct2d.Text;

namespace hx4L
{
	public class Dx4j : JOT.cOG, VOA.JOH, IDisposable, vxTb.INamespaceContainer, DxT6.rxTZ
	{
		/// <summary>
		/// Backing field for Editor; other code reads it through the property, so it is null after
		/// Dispose.
		/// </summary>
		private Bx4l.ex4r editor;

		/// <summary>
		/// Menu item titles, matched by position with contextMenuIds and contextMenuIcons; filled
		/// in the static constructor.
		/// </summary>
		private static readonly string[] contextMenuTitles;

		private static readonly string[] contextMenuIds;

		private static readonly ox7b.IImage[] contextMenuIcons;

		/// <summary>
		/// Command table keyed by id, with each entry's own id equal to its key; click handlers are
		/// attached only when the menu is first built.
		/// </summary>
		public readonly Dictionary<string, jxTc.fxTB> BBgj;

		private yxTX.GxTp menu;

		private Quaratia.Platform.Controls.Capabilities capabilities;

		private GOm.vOw toolbarHandler;

		/// <summary>
		/// Setting this through kC1g, or placement through bC1v, calls NBgZ so the handler can
		/// react.
		/// </summary>
		private global::Geometry.Vector2D position;

		private global::Quaratia.SizeD placement;

		/// <summary>
		/// Stored and returned only; nothing else in this class reads it.
		/// </summary>
		private bool optionEnabled;

		private kxTi.KxTy controller;

		/// <summary>
		/// Raised when the editor's selection changes, before stateChanged is raised.
		/// </summary>
		private readonly rVz.qVm selectionChanged;

		/// <summary>
		/// Raised on selection, content and format changes of the editor.
		/// </summary>
		private readonly rVz.qVm stateChanged;

		/// <summary>
		/// Set at the end of Dispose; XC1S checks it because Editor is null by then.
		/// </summary>
		private bool disposed;

		public Bx4l.ex4r Editor
		{
			get
			{
				return editor;
			}
			// Unsubscribes every handler from the old editor before assigning, then subscribes to
			// the new one, so reassigning the same editor never doubles a handler and null leaves
			// none attached.
			set
			{
				if (Editor != null)
				{
					Editor.NBGd(OnContextMenuRequested);
					Editor.WBGI(OnEditorSelectionChanged);
					Editor.GBGQ(OnEditorRequest);
					Editor.MBG7(OnEditorContentChanged);
					Editor.EBGC(OnEditorFormatChanged);
					Editor.hBGc(OnCommandEvent);
					Editor.uBGn(OnStateNotify);
					Editor.lBGX(OnSecondaryCommandEvent);
					Editor.xBG6(OnSecondaryNotify);
					Editor.fBGF(OnPrimaryInput);
					Editor.jBGf(OnSecondaryInput);
				}
				editor = value;
				if (Editor == null)
				{
					return;
				}
				Editor.OBG8(OnContextMenuRequested);
				Editor.yBGE(OnEditorSelectionChanged);
				Editor.GBGK(OnEditorRequest);
				Editor.lBGD(OnEditorContentChanged);
				Editor.BBGZ(OnEditorFormatChanged);
				Editor.xBGe(OnCommandEvent);
				Editor.uBGS(OnStateNotify);
				Editor.UBGp(OnSecondaryCommandEvent);
				Editor.jBGY(OnSecondaryNotify);
				Editor.vBGH(OnPrimaryInput);
				Editor.rBG2(OnSecondaryInput);
			}
		}

		/// <summary>
		/// Forwards the event arguments straight to the handler's KsO3.
		/// </summary>
		private void OnPrimaryInput(object a, Cvq.gv7 b)
		{
			BC1X().KsO3(b);
		}

		private void OnSecondaryInput(object a, Cvq.gv7 b)
		{
			BC1X().wsOQ(b);
		}

		private yxTX.GxTp Menu
		{
			get
			{
				return menu;
			}
			set
			{
				menu = value;
			}
		}

		/// <summary>
		/// Host of the current handler, or null when there is no handler; a null host stays null
		/// through the cast.
		/// </summary>
		private cxLw.cxLn Host
		{
			get
			{
				GOm.vOw handler = BC1X();
				tn0.Vnt host = (handler != null) ? handler.Host : null;
				return (cxLw.cxLn)(object)host;
			}
		}

		/// <summary>
		/// Builds the command table and both event sources first; Editor is assigned last so its
		/// setter attaches the subscriptions.
		/// </summary>
		public Dx4j(Bx4l.ex4r e)
		{
			Dictionary<string, jxTc.fxTB> dictionary = new Dictionary<string, jxTc.fxTB>();
			dictionary.Add(wxDc.FxDB.bJku(563140), new jxTc.fxTB(wxDc.FxDB.bJku(563140), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			dictionary.Add(wxDc.FxDB.bJku(563166), new jxTc.fxTB(wxDc.FxDB.bJku(563166), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			dictionary.Add(wxDc.FxDB.bJku(563194), new jxTc.fxTB(wxDc.FxDB.bJku(563194), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			dictionary.Add(wxDc.FxDB.bJku(563224), new jxTc.fxTB(wxDc.FxDB.bJku(563224), new uxTo.NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.V), null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			dictionary.Add(wxDc.FxDB.bJku(563264), new jxTc.fxTB(wxDc.FxDB.bJku(563264), new uxTo.NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.A), null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			dictionary.Add(wxDc.FxDB.bJku(563302), new jxTc.fxTB(wxDc.FxDB.bJku(563302), new uxTo.NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlShiftAlt, AxKeys.H), null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null));
			BBgj = dictionary;
			selectionChanged = new rVz.qVm();
			stateChanged = new rVz.qVm();
			Editor = e;
		}

		private void OnInsertLinkClick(object a, EventArgs b)
		{
			// Sets a flag on the controller rather than acting on the editor directly.
			Controller.InsertLink.Info.Value = true;
		}

		private void OnSelectAllClick(object a, EventArgs b)
		{
			Editor.SelectAll();
		}

		private void OnPasteTextOnlyClick(object a, EventArgs b)
		{
			Editor.Paste(raw: true);
		}

		private void OnPasteClick(object a, EventArgs b)
		{
			Editor.Paste();
		}

		private void OnCopyClick(object a, EventArgs b)
		{
			Editor.Copy();
		}

		private void OnCutClick(object a, EventArgs b)
		{
			Editor.Cut();
		}

		[SpecialName]
		public bool NC15()
		{
			return Editor.sBKU();
		}

		[SpecialName]
		public void AC1F(bool A_0)
		{
			Editor.TBKY(A_0);
		}

		public Y2a.I2u AttributedString
		{
			get
			{
				return Editor.AttributedString;
			}
			set
			{
				Editor.AttributedString = value;
			}
		}

		public string Text
		{
			get
			{
				return Editor.Text;
			}
			set
			{
				Editor.Text = value;
			}
		}

		public pxAF.gxAJ Font
		{
			set
			{
				Editor.Font = value;
			}
		}

		[SpecialName]
		public long tC1a()
		{
			// Reads OTbM from the mB1g(true) result; wC1Y reads gTby from the same call.
			return Editor.mB1g(true).OTbM;
		}

		[SpecialName]
		public long wC1Y()
		{
			return Editor.mB1g(true).gTby;
		}

		[SpecialName]
		public Y2a.I2u SC1i()
		{
			return Editor.wBQ1();
		}

		[SpecialName]
		public void XC1e(Y2a.I2u A_0)
		{
			Editor.wBQK(A_0);
		}

		[SpecialName]
		public string iC1n()
		{
			return Editor.oBQG();
		}

		[SpecialName]
		public void nC1t(string A_0)
		{
			Editor.yBQE(A_0);
		}

		[SpecialName]
		public gxqi.Qxqy KC1l()
		{
			return Editor.TB17();
		}

		/// <summary>
		/// While ReadOnly is true the getter reports None whatever was stored, so link commands
		/// stay off; the setter always passes the value to the editor and keeps a local copy.
		/// </summary>
		public Quaratia.Platform.Controls.Capabilities Capabilities
		{
			get
			{
				if (ReadOnly)
				{
					return Quaratia.Platform.Controls.Capabilities.None;
				}
				return capabilities;
			}
			set
			{
				Editor.Capabilities = value;
				if (capabilities != value)
				{
					capabilities = value;
				}
			}
		}

		[SpecialName]
		public bool EC5g()
		{
			return Editor.EC5g();
		}

		[SpecialName]
		public void VC5r(bool A_0)
		{
			Editor.VC5r(A_0);
		}

		[SpecialName]
		public bool tC11()
		{
			return AppRuntime.AppHost.NotImplemented<bool>(false, 0);
		}

		[SpecialName]
		public void iC1G(bool A_0)
		{
			AppRuntime.AppHost.NotImplemented(0);
		}

		public bool AcceptsReturn
		{
			get
			{
				return Editor.nBGq();
			}
			set
			{
				Editor.pBG4(value);
			}
		}

		[SpecialName]
		object JOT.cOG.KCcA()
		{
			return LBgN();
		}

		[SpecialName]
		void JOT.cOG.oC1h(object A_0)
		{
			mBgS((gzw.qzn)A_0);
		}

		[SpecialName]
		public gzw.qzn LBgN()
		{
			return Editor.oBKB();
		}

		[SpecialName]
		public void mBgS(gzw.qzn A_0)
		{
			Editor.mBKJ(A_0);
		}

		[SpecialName]
		public nxAg.NxAU IC1H()
		{
			return Editor.wBQj();
		}

		[SpecialName]
		public void wC1b(nxAg.NxAU A_0)
		{
			Editor.XBQL(A_0);
		}

		[SpecialName]
		public bool JC1O()
		{
			return Editor.gBGw();
		}

		[SpecialName]
		public void cC13(bool A_0)
		{
			Editor.uBGt(A_0);
		}

		public bool ReadOnly
		{
			get
			{
				return Editor.bBKN();
			}
			set
			{
				Editor.cBKS(value);
			}
		}

		[SpecialName]
		public double OC1m()
		{
			return Editor.sBKF();
		}

		[SpecialName]
		public void eC18(double A_0)
		{
			Editor.EBKV(A_0);
		}

		public bool IsEmpty
		{
			get
			{
				return Editor.IsEmpty;
			}
		}

		[SpecialName]
		public DxT6.rxTZ GetNamespace()
		{
			// The object serves as its own namespace.
			return this;
		}

		[SpecialName]
		public object bC1w()
		{
			return Editor;
		}

		[SpecialName]
		public GOm.vOw BC1X()
		{
			return toolbarHandler;
		}

		[SpecialName]
		public void nC1B(GOm.vOw A_0)
		{
			// Moves the TextChanged subscription to the new handler, then pushes the host's wBah
			// result, or null, into the editor; with no editor the push is skipped.
			if (toolbarHandler != null)
			{
				toolbarHandler.TextChanged -= OnHandlerHostChanged;
			}
			toolbarHandler = A_0;
			if (toolbarHandler != null)
			{
				toolbarHandler.TextChanged += OnHandlerHostChanged;
			}
			if (Editor == null)
			{
				return;
			}
			Bx4l.ex4r currentEditor = Editor;
			cxLw.cxLn host = Host;
			currentEditor.rBKv((host != null) ? host.wBah() : null);
		}

		private void OnHandlerHostChanged(object a, EventArgs b)
		{
			Bx4l.ex4r currentEditor = Editor;
			cxLw.cxLn host = Host;
			currentEditor.rBKv((host != null) ? host.wBah() : null);
		}

		[SpecialName]
		public nxAg.NxAU GC1T()
		{
			return Editor.BackgroundColor;
		}

		[SpecialName]
		public void OC1q(nxAg.NxAU A_0)
		{
			Editor.BackgroundColor = A_0;
		}

		[SpecialName]
		public global::Geometry.Vector2D XC1W()
		{
			return position;
		}

		[SpecialName]
		public void kC1g(global::Geometry.Vector2D A_0)
		{
			position = A_0;
			NBgZ();
		}

		[SpecialName]
		public virtual global::Quaratia.SizeD xC1r()
		{
			return placement;
		}

		[SpecialName]
		public virtual void bC1v(global::Quaratia.SizeD A_0)
		{
			placement = A_0;
			NBgZ();
		}

		/// <summary>
		/// Calls the handler's JsOG when a handler is set; used after position or placement change.
		/// </summary>
		public void NBgZ()
		{
			GOm.vOw handler = BC1X();
			if (handler != null)
			{
				handler.JsOG();
			}
		}

		[SpecialName]
		public bool KC1A()
		{
			return optionEnabled;
		}

		[SpecialName]
		public void AC1Q(bool A_0)
		{
			optionEnabled = A_0;
		}

		public kxTi.KxTy Controller
		{
			get
			{
				return controller;
			}
			set
			{
				controller = value;
			}
		}

		[SpecialName]
		public HxxX.lxxp cCQD()
		{
			return Editor.GetSelectionStyle();
		}

		[SpecialName]
		public bool jCQ6()
		{
			// True only when the editor is writable, the Links capability is set and YBgY allows
			// it.
			if (!ReadOnly && Quaratia.Platform.Controls.CapabilitiesHelper.Links(Capabilities))
			{
				return YBgY();
			}
			return false;
		}

		[SpecialName]
		public bool YBgY()
		{
			if (Editor.vBQo())
			{
				return false;
			}
			if (Editor.mB1a().Count > 1)
			{
				return false;
			}
			lx4J.Ax4k selection = Editor.jBQd();
			return selection.Hyperlink == null;
		}

		private void OnCommandEvent(object A_0, h2J.VariableEventArgs A_1)
		{
			BC1X().dsOk(A_1);
		}

		private void OnStateNotify(object A_0, EventArgs A_1)
		{
			BC1X().lsOi(A_1);
		}

		private void OnSecondaryCommandEvent(object A_0, h2J.VariableEventArgs A_1)
		{
			BC1X().VsOP(A_1);
		}

		private void OnSecondaryNotify(object A_0, EventArgs A_1)
		{
			BC1X().rsOg(A_1);
		}

		private void OnEditorFormatChanged(object A_0, EventArgs A_1)
		{
			RaiseStateChanged();
		}

		private void OnContextMenuRequested(object A_0, S29.PointEventArgs A_1)
		{
			// Click handlers are attached and the menu is built only once; Dispose detaches the
			// same handlers only if the menu exists.
			if (Menu == null)
			{
				BBgj[wxDc.FxDB.bJku(563140)].Info.uW9Q(OnCutClick);
				BBgj[wxDc.FxDB.bJku(563166)].Info.uW9Q(OnCopyClick);
				BBgj[wxDc.FxDB.bJku(563194)].Info.uW9Q(OnPasteClick);
				BBgj[wxDc.FxDB.bJku(563224)].Info.uW9Q(OnPasteTextOnlyClick);
				BBgj[wxDc.FxDB.bJku(563264)].Info.uW9Q(OnSelectAllClick);
				BBgj[wxDc.FxDB.bJku(563302)].Info.uW9Q(OnInsertLinkClick);
				Menu = yxTX.GxTp.HW7r(wxDc.FxDB.bJku(563342), contextMenuTitles, BBgj, contextMenuIds, contextMenuIcons);
			}
			// The LBQD result is treated as an empty selection: with it true, Cut and Copy are
			// disabled.
			bool selectionEmpty = Editor.LBQD();
			bool readOnly = Editor.bBKN();
			// Example: a read-only editor with text selected leaves only Copy and Select All
			// enabled; Select All is never toggled here.
			BBgj[wxDc.FxDB.bJku(563140)].eWdI(!readOnly && !selectionEmpty);
			BBgj[wxDc.FxDB.bJku(563166)].eWdI(!selectionEmpty);
			BBgj[wxDc.FxDB.bJku(563194)].eWdI(!readOnly);
			BBgj[wxDc.FxDB.bJku(563224)].eWdI(!readOnly);
			BBgj[wxDc.FxDB.bJku(563302)].eWdI(jCQ6());
			// The link item is hidden unless Capabilities includes Links, which is never the case
			// while read-only.
			BBgj[wxDc.FxDB.bJku(563302)].Visible = Quaratia.Platform.Controls.CapabilitiesHelper.Links(Capabilities);
			// The click point is mapped through WB3C and shown with a zero size.
			Host.FsVc().ShowContextMenu(Menu, (gxqi.Qxqy)new ValueTuple<global::Geometry.Vector2D, global::Quaratia.SizeD>(Editor.WB3C(A_1.Point), global::Quaratia.SizeD.Zero));
		}

		private void OnEditorSelectionChanged(object A_0, EventArgs A_1)
		{
			selectionChanged.Raise(this, A_1);
			RaiseStateChanged();
		}

		private void OnEditorContentChanged(object A_0, EventArgs A_1)
		{
			RaiseStateChanged();
		}

		private void RaiseStateChanged()
		{
			// Raises the event first, then calls qsFF on the handler's host, only when both the
			// handler and its host exist.
			stateChanged.Raise(this, EventArgs.Empty);
			GOm.vOw handler = BC1X();
			if (handler == null)
			{
				return;
			}
			tn0.Vnt host = handler.Host;
			if (host != null)
			{
				host.qsFF();
			}
		}

		private void OnEditorRequest(object A_0, UvM.vvi A_1)
		{
			// Editor requests are dropped when no handler is set.
			GOm.vOw handler = BC1X();
			if (handler != null)
			{
				handler.asOK(A_1);
			}
		}

		[SpecialName]
		public void YC14(EventHandler A_0)
		{
			selectionChanged.Add(A_0, true);
		}

		[SpecialName]
		public void JC1s(EventHandler A_0)
		{
			selectionChanged.Remove(A_0);
		}

		[SpecialName]
		public void XCQ4(EventHandler A_0)
		{
			stateChanged.Add(A_0, true);
		}

		[SpecialName]
		public void YCQs(EventHandler A_0)
		{
			stateChanged.Remove(A_0);
		}

		[SpecialName]
		public void MC1U(EventHandler<h2J.VariableEventArgs> A_0)
		{
			Editor.yBGk(A_0);
		}

		[SpecialName]
		public void XC1S(EventHandler<h2J.VariableEventArgs> A_0)
		{
			if (!disposed)
			{
				Editor.yBG3(A_0);
			}
		}

		/// <summary>
		/// Replaces the text through nC1t when A_1 is given, then takes props from a stylesheet
		/// entry, adds the Hyperlink flag, sets A_0 as the target and applies them to the selection
		/// through JB1e.
		/// </summary>
		public void TC1d(object A_0, string A_1 = null)
		{
			if (A_1 != null)
			{
				nC1t(A_1);
			}
			lx4J.Ax4k props = Ix4V.dx4P.iBIl(LBgN().uCEn().StyleSheet.mm1i(wxDc.FxDB.bJku(17900), false));
			props.Props = props.Props | DxTextProps.Hyperlink;
			props.Format.Hyperlink = A_0;
			Editor.JB1e(props, null);
		}

		public void gC1k()
		{
			Editor.SB3f();
		}

		public double NC1z()
		{
			return Editor.UBKA();
		}

		public void FC1c()
		{
			Editor.Paste(raw: true);
		}

		public void sC1E()
		{
		}

		public void Select(long start, long length = 0L)
		{
			// In the default unchecked context, start and length above int.MaxValue are truncated
			// by the int casts.
			Editor.Select((int)start, (int)length, true);
		}

		public void SelectAll()
		{
			Editor.SelectAll();
		}

		/// <summary>
		/// Passes the first three flags to the editor; the second goes to pBG4, the same call as
		/// the AcceptsReturn setter.
		/// </summary>
		public void kC1x(bool A_0, bool A_1 = true, bool A_2 = false, bool A_3 = true)
		{
			Editor.vBGJ(A_0);
			Editor.pBG4(A_1);
			Editor.gBGx(A_2);
		}

		public void iC10(QvZ.Sv4 A_0)
		{
			// Passes the location together with the HvP5 result.
			Editor.AB10(A_0.Location, A_0.HvP5());
		}

		public void Focus()
		{
			Bx4l.ex4r currentEditor = Editor;
			if (currentEditor != null)
			{
				currentEditor.SB1c();
			}
		}

		public void Dispose()
		{
			// Disposes the editor, then sets Editor to null, which runs the setter's unsubscribe
			// branch.
			Bx4l.ex4r currentEditor = Editor;
			if (currentEditor != null)
			{
				currentEditor.Dispose();
			}
			Editor = null;
			if (Menu != null)
			{
				BBgj[wxDc.FxDB.bJku(563140)].Info.yW9G(OnCutClick);
				BBgj[wxDc.FxDB.bJku(563166)].Info.yW9G(OnCopyClick);
				BBgj[wxDc.FxDB.bJku(563194)].Info.yW9G(OnPasteClick);
				BBgj[wxDc.FxDB.bJku(563224)].Info.yW9G(OnPasteTextOnlyClick);
				BBgj[wxDc.FxDB.bJku(563264)].Info.yW9G(OnSelectAllClick);
				BBgj[wxDc.FxDB.bJku(563302)].Info.yW9G(OnInsertLinkClick);
			}
			disposed = true;
		}

		public void uCQU(HxxX.lxxp A_0)
		{
			Editor.hB15(A_0, false);
		}

		/// <summary>
		/// Titles are passed through DT1g, except the sixth, which is taken as it is; only the
		/// first three entries get icons.
		/// </summary>
		static Dx4j()
		{
			contextMenuTitles = new string[7]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(19934)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(19946)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(19960)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(563390)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(100478)),
				wxDc.FxDB.bJku(19750),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(558234))
			};
			contextMenuIds = new string[7] { wxDc.FxDB.bJku(563140), wxDc.FxDB.bJku(563166), wxDc.FxDB.bJku(563194), wxDc.FxDB.bJku(563224), wxDc.FxDB.bJku(563264), "", wxDc.FxDB.bJku(563302) };
			contextMenuIcons = new ox7b.IImage[8]
			{
				uvO.Hv0.cut_16,
				uvO.Hv0.copy_16,
				uvO.Hv0.paste_16,
				null,
				null,
				null,
				null,
				null
			};
		}
	}
}
