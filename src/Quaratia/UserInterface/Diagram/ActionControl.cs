/*
 * Shows one interaction action as a diagram row, with a nested header view that draws its title,
 * guide lines and an optional button that opens a picker or adds an info. Assigning Action stores
 * a snapshot from XCaG, subscribes to ActionChanged and, for a link action that targets a page, to
 * that page's change event; assigning null, which Dispose does, undoes the first two.
 * ActionChanged runs RefreshEditPanel, which posts an edit carrying the snapshot from before the
 * change, then syncs each child info control's Guid and height. The static IsRefreshing flag is
 * shared by every instance and stops refreshes from re-entering.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.UserInterface.Diagram {
	public class ActionControl : gT3.VTP<uTC.ETT> {
		#region Fields

		/// <summary>
		/// Holds the action's state as of the last posted edit. RefreshEditPanel hands it to the
		/// edit before taking a fresh one.
		/// </summary>
		private IxAction _editedActionCopy;

		/// <summary>
		/// Kept only so DetachTargetPage can remove the handler added in AttachTargetPage.
		/// </summary>
		private vzf.wzO _targetPage;

		/// <summary>
		/// Static, so a refresh in one control also blocks RefreshEditPanel and height re-measuring
		/// in every other ActionControl.
		/// </summary>
		private static bool _isRefreshing;

		private IxAction _action;

		/// <summary>
		/// Reused by CreateView unless it is null or Ls7z reports true.
		/// </summary>
		private ActionControl.ActionHeader _header;

		#endregion

		#region Constructor

		public override int Indent {
			get {
				return 2;
			}
		}

		public static bool IsRefreshing {
			get {
				return _isRefreshing;
			}
			set {
				_isRefreshing = value;
			}
		}

		/// <summary>
		/// Action is assigned last, so its setter subscribes and sets the text only after the
		/// controller and the row state are in place.
		/// </summary>
		public ActionControl(IxAction action, fQd.wQx host) {
			VxDz.txDm.oWct5B();
			SetController(host);
			SetDepth(0);
			SetDropTarget(false);
			SetLocked(true);
			Action = action;
		}
		#endregion
		#region Properties

		public IxAction Action {
			get {
				return _action;
			}
			private set {
				// Detaches from the old action first, so its events stop reaching this control
				// before the field changes.
				if (Action != null) {
					_editedActionCopy = null;
					Action.ActionChanged -= new System.EventHandler(Action_ActionChanged);
					DetachTargetPage();
				}
				_action = value;
				if (_action != null) {
					// The snapshot is taken before subscribing, so the first edit compares against
					// the state at assignment.
					_editedActionCopy = (IxAction)_action.XCaG();
					SetText();
					_action.ActionChanged += new System.EventHandler(Action_ActionChanged);
					AttachTargetPage();
				}
			}
		}

		private pJE.tJh HostDiagram {
			get {
				return phWW().Mh0j();
			}
		}

		/// <summary>
		/// Uses the host's diagram if there is one. Otherwise a sub-package is looked up by its
		/// WCEd id in the client's package collection, with an empty second key. Any other package
		/// is used directly.
		/// </summary>
		public pJE.tJh Diagram {
			get {
				if (HostDiagram != null) {
					return HostDiagram;
				}
				System.Guid packageId = Action.Vmsi().WCEd();
				gzw.qzn package;
				if (Action.Vmsi().IsSubPackage) {
					lzI.xz1 packages = GetController().Client.aCAs();
					package = packages[packageId, default(System.Guid)];
				} else {
					package = Action.Vmsi();
				}
				return ((yFn.SFf)(object)package).Diagram;
			}
		}
		#endregion
		#region Private methods

		private void Action_ActionChanged(object sender, System.EventArgs e) {
			if (Action == null) {
				return;
			}
			RefreshEditPanel(false);
			System.Collections.Generic.List<tQX.ElementBase> controls = Wgh.zgc.ITqD<tQX.ElementBase>(GetChildren());
			// Starts from EhWq(), so when that holds, X96 is called even if no height changes.
			bool changed = EhWq();
			System.Collections.Generic.List<ActionInfo> infos = Wgh.zgc.ITqD<ActionInfo>(Action.GetActionInfos());
			// Children are matched to infos by position, so the first infos.Count children must
			// each cast to aTy.HTb.
			for (int index = 0; index < infos.Count; index++) {
				aTy.HTb infoControl = (aTy.HTb)(object)controls[index];
				wTM.fTi itemControl = (wTM.fTi)(object)phWW().q9i(infoControl);
				System.Nullable<double> oldHeight = itemControl == null ? null : new System.Nullable<double>(itemControl.Height);
				ActionInfo info = infos[index];
				// When an info's id has changed, the control takes the new Guid and the host is
				// told to remap old to new before the item runs Ihs9.
				if (infoControl.Guid != info.EmsJ()) {
					System.Guid oldId = infoControl.Guid;
					infoControl.Guid = info.EmsJ();
					phWW().sh0e(oldId, info.EmsJ());
					if (itemControl != null) {
						itemControl.Ihs9();
					}
				}
				// During a refresh the ids are still synced, but items are not re-measured and
				// their heights are not compared.
				if (IsRefreshing) {
					continue;
				}
				if (itemControl != null) {
					itemControl.PCRH();
				}
				// The heights are nullable, so two missing items compare equal. A height going
				// from 20 to 23 marks the row as changed.
				System.Nullable<double> newHeight = itemControl == null ? null : new System.Nullable<double>(itemControl.Height);
				changed = changed || oldHeight != newHeight;
			}
			if (!changed) {
				return;
			}
			GetController().X96(false);
		}

		public void RefreshEditPanel(bool resetSelection = false) {
			if (IsRefreshing) {
				return;
			}
			// Guard receives a setter for IsRefreshing and its current value, which must be false
			// here because of the early return. Its scope is the using block.
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => IsRefreshing = value), IsRefreshing)) {
				// No edit is posted in these states. Only the selection may be cleared, with
				// Guid.Empty.
				if (phWW().phvw() || EhWq()) {
					if (resetSelection) {
						phWW().SHR(System.Guid.Empty);
					}
					return;
				}
				hE1.zE5 editArgs = new hE1.zE5(phWW().CCD8(), Action, ltDO(), Quaratia.DocumentModel.Edit.TreeEditType.EditNodeObject);
				// The order matters: the old snapshot goes into the edit before the new one
				// replaces it. Swapped, the edit would carry the post-change state.
				editArgs.avTU(_editedActionCopy);
				_editedActionCopy = (IxAction)Action.XCaG();
				editArgs.Flag = resetSelection;
				phWW().JCDQ(new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(editArgs));
			}
		}

		public void DeleteActionInfos(params System.Guid[] infoIds) {
			// Deletes the whole control instead when the action holds one info or every info is
			// listed. With InfoCounts 3, passing three ids removes the row, while passing one
			// deletes that info and refreshes with the selection reset. Duplicate ids count toward
			// the length.
			if (!Action.CanHaveMultipleInfos || Action.InfoCounts == infoIds.Length) {
				phWW().NFg(this);
				phWW().yCDR();
				return;
			}
			System.Guid[] ids = infoIds;
			for (int index = 0; index < ids.Length; index++) {
				System.Guid infoId = ids[index];
				Action.DeleteActionInfo(infoId, true);
			}
			RefreshEditPanel(true);
		}

		/// <summary>
		/// Searches direct children only. FindAnyInfoControl searches all descendants.
		/// </summary>
		public aTy.HTb FindInfoControl(System.Guid id) {
			return (aTy.HTb)(object)Wgh.zgc.dTqq<tQX.ElementBase>(GetChildren(), new HgT.ag8<tQX.ElementBase>(control => control is aTy.HTb infoControl && infoControl.GetId() == id));
		}

		public aTy.HTb FindAnyInfoControl(System.Guid id) {
			return (aTy.HTb)(object)Wgh.zgc.dTqq<tQX.ElementBase>(GetDescendants(), new HgT.ag8<tQX.ElementBase>(control => control is aTy.HTb infoControl && infoControl.GetId() == id));
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Clearing Action runs the setter's unsubscribing before the base disposes.
		/// </summary>
		public override void Dispose() {
			Action = null;
			base.Dispose();
		}

		public override string GetName() {
			return wxDc.FxDB.bJku(92752);
		}

		public override void SetName(string a) {
			base.SetName(a);
		}

		/// <summary>
		/// True only for a single-info action that has no infos.
		/// </summary>
		public bool IsEmptySingleInfoAction() {
			if (Action.CanHaveMultipleInfos) {
				return false;
			}
			return Wgh.zgc.IsEmpty((object)Action.GetActionInfos());
		}

		public override int nC4g() {
			return 0;
		}

		/// <summary>
		/// True only when the action is an empty single-info action, eC4A holds and EhWq does not.
		/// </summary>
		public override bool cC4u() {
			if (!IsEmptySingleInfoAction()) {
				return false;
			}
			if (!eC4A()) {
				return false;
			}
			return !EhWq();
		}

		/// <summary>
		/// Is 0 unless cC4u holds. Otherwise it comes from the parent control.
		/// </summary>
		public override int zC4I() {
			if (!cC4u()) {
				return 0;
			}
			return OGC.HGT.Vt62((QCU.JCX)(object)GetParent());
		}

		/// <summary>
		/// Is true when the base says so. Otherwise it defers to ehWJ().
		/// </summary>
		public override bool QC4w() {
			if (!base.QC4w())
				return ehWJ().QC4w();

			return true;
		}

		/// <summary>
		/// A fixed 23 plus mhWE: with mhWE 4 the row is 27 high.
		/// </summary>
		public override double GetRowHeight() {
			return 23 + mhWE();
		}

		public bool CanAddInfo() {
			return !EhWq() && Action.CanHaveMultipleInfos;
		}

		/// <summary>
		/// Only when EhWq holds: multi-info actions and link-frame actions get a picker.
		/// </summary>
		public bool ShowsTargetPicker() {
			if (!EhWq()) {
				return false;
			}
			if (Action.CanHaveMultipleInfos) {
				return true;
			}
			return _action is IxLinkFrameAction;
		}

		public QCU.JCX LinkedControl() {
			return (QCU.JCX)(object)GetParent();
		}

		public nxAg.NxAU LinkedControlColor() {
			return LinkedControl().xhR1();
		}

		public bool IsLinkedControlIdle() {
			return !LinkedControl().IsHidden();
		}

		/// <summary>
		/// Collects the id of every info and asks RC6d whether any of them are active.
		/// </summary>
		public bool HasActiveInfos() {
			System.Collections.Generic.IEnumerable<System.Guid> infoIds = Wgh.zgc.Select<ActionInfo, System.Guid>(Action.GetActionInfos(), new YgM.igb<ActionInfo, System.Guid>(info => info.EmsJ()));
			return phWW().RC6d().uhWw(infoIds);
		}

		public override nQS.jQM CreateView() {
			if (_header == null || _header.Ls7z()) {
				_header = new ActionControl.ActionHeader(this);
			} else {
				_header.PCRH();
			}
			return _header;
		}
		#endregion
		#region Helpers

		/// <summary>
		/// Acts only on link actions whose target is a page, and stores the page only if the lookup
		/// by TargetPagePackageId finds one.
		/// </summary>
		private void AttachTargetPage() {
			IxLinkAction linkAction = _action as IxLinkAction;
			if (linkAction == null) {
				return;
			}
			IxTarget target = linkAction.Target;
			if (target.TargetType != IxTargetType.Page) {
				return;
			}
			vzf.wzO page = target.uCEn().Wm04(target.TargetPagePackageId);
			if (page != null) {
				_targetPage = page;
				page.AmhL(new System.EventHandler(TargetPage_Changed));
			}
		}

		private void DetachTargetPage() {
			if (_targetPage != null) {
				_targetPage.Jmhz(new System.EventHandler(TargetPage_Changed));
			}
		}

		/// <summary>
		/// The page's change can alter DisplayName, so the text is reset before the controller is
		/// notified with -1.
		/// </summary>
		private void TargetPage_Changed(object sender, System.EventArgs e) {
			SetText();
			GetController().EHm(this, -1);
		}

		public void SetText() {
			Text = _action.DisplayName;
		}
		#endregion

		public override pxAF.gxAJ Font => AppRuntime.AppHost.Assets.yvN3();

		#region Helpers

		/// <summary>
		/// Adds the info, marks its id in RC6d and posts an edit that resets the selection. Only
		/// after that does it fetch the new info's control by id, select it and refresh its
		/// container.
		/// </summary>
		public void AddActionInfo() {
			pxsC.gxsT info = Action.AddActionInfoWithDummyPath();
			phWW().bh0q(true);
			phWW().RC6d().uhmr(info.EmsJ(), true, true);
			phWW().fFE(info.EmsJ());
			RefreshEditPanel(true);
			aTy.HTb infoControl = (aTy.HTb)(object)GetController().y9g(info.EmsJ());
			phWW().TH0(infoControl);
			infoControl.RefreshContainer();
		}

		#endregion

		public class ActionHeader : OTJ.ATN<uTC.ETT> {
			public readonly V0H.TextLabel TitleLabel;

			public readonly Eff.wfO ActionButton;

			private bool _buttonPinned;

			public Xbn.fbf TargetPicker;

			public SetVariableEditing.SetVariableTargetPicker VariablePicker;

			private ActionControl Owner {
				get {
					return (ActionControl)Aes();
				}
			}

			private IxAction OwnerAction {
				get {
					return Owner.Action;
				}
			}

			/// <summary>
			/// Setting the current value does nothing. Otherwise the button shows while pinned or
			/// while ohWe holds.
			/// </summary>
			private bool IsButtonPinned {
				get {
					return _buttonPinned;
				}
				set {
					if (_buttonPinned == value) {
						return;
					}
					_buttonPinned = value;
					if (ActionButton != null) {
						ActionButton.Visible = _buttonPinned || ohWe();
					}
				}
			}

			/// <summary>
			/// Picks at most one button. A picker row gets a variable picker for a set-function
			/// acting on a variable, and a target picker otherwise. Failing that, a row that can
			/// add infos gets a button wired to ActionButton_Click.
			/// </summary>
			public ActionHeader(tQX.ElementBase a) : base(a) {
				VxDz.txDm.oWct5B();
				var title = new V0H.TextLabel(a.Text, AppRuntime.AppHost.Assets.AvNg(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
				title.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
				title.SetStyleName(wxDc.FxDB.bJku(93160));
				TitleLabel = title;
				ShWn(Owner.cC4u());
				AddControl(TitleLabel, true);
				if (Owner.ShowsTargetPicker()) {
					IxActionSetFunction setFunction = OwnerAction as IxActionSetFunction;
					if (setFunction != null && setFunction.ForVariable) {
						ActionButton = jhW8(hVv.VV2.DT1g(wxDc.FxDB.bJku(207004)));
						CreateVariablePicker();
					} else {
						ActionButton = jhW8(hVv.VV2.DT1g(wxDc.FxDB.bJku(207034)));
						CreateTargetPicker();
					}
				} else if (Owner.CanAddInfo()) {
					ActionButton = jhW8(hVv.VV2.DT1g(wxDc.FxDB.bJku(207060)));
					ActionButton.osDP(new System.EventHandler<C20.a2t>(ActionButton_Click));
				}
				if (ActionButton != null) {
					AddControl(ActionButton, true);
				}
			}
			/// <summary>
			/// The button shows whenever the header is effectively active.
			/// </summary>
			public override void PC4M() {
				base.PC4M();
				if (ActionButton != null) {
					ActionButton.Visible = IsEffectivelyActive();
				}
			}
			/// <summary>
			/// Here the button stays only if it is also pinned.
			/// </summary>
			protected override void CC42() {
				base.CC42();
				if (ActionButton == null) {
					return;
				}
				ActionButton.Visible = IsButtonPinned && IsEffectivelyActive();
			}
			/// <summary>
			/// The item area starts at y = bhW1 and leaves out the bottom mhWE: for a height of 30
			/// and mhWE 4 it is 26 high.
			/// </summary>
			public override gxqi.Qxqy qC4o() {
				return new gxqi.Qxqy(0d, (double)Owner.bhW1(), Width, Height - Owner.mhWE());
			}
			public override void OnPaint(rvy.pvb a) {
				if (Aes().IsDisposed() || Aes().IsHidden()) {
					return;
				}
				base.OnPaint(a);
			}
			/// <summary>
			/// Always draws a guide at x 4. A second guide at x 12, in the linked control's color,
			/// is drawn only while the parent is not hidden. Both run 1 past Bottom.
			/// </summary>
			public override void cC4j(Ix7j.jx7C a) {
				var linePen = new global::Strokes.StrokePen(norratra.HtN.avcn().nCet(), 1d, Quaratia.Platform.AxDashStyle.Solid);
				a.oCyy(linePen, new global::Geometry.Vector2D(4d, Bounds.Y), new global::Geometry.Vector2D(4d, Bounds.Bottom + 1d));
				if (Owner.IsLinkedControlIdle()) {
					linePen.Color = Owner.LinkedControlColor();
					a.oCyy(linePen, new global::Geometry.Vector2D(12d, Bounds.Y), new global::Geometry.Vector2D(12d, Bounds.Bottom + 1d));
				}
			}

			/// <summary>
			/// If the predicate accepts jhWd, only the item area is drawn, offset by Location.
			/// Otherwise the full bounds are highlighted for a childless row whose jhWd is eC4A,
			/// when the linked control is visible and accepted, which shortens the bounds by ShWQ,
			/// or when the linked control is eC4A.
			/// </summary>
			protected override void FC4p(Ix7j.jx7C a, global::Strokes.StrokePen b, HgT.ag8<gT3.VTP<uTC.ETT>> c)
            {
                if (c(jhWd()))
                {
                    var itemBounds = qC4o() + Location;
                    XhW7(a, b, itemBounds, true, !Aes().HasVisibleChildren(), true, true);
                    return;
                }
                gxqi.Qxqy bounds = Bounds;
                bool highlight = false;
                if (!Aes().HasVisibleChildren() && jhWd().eC4A())
                {
                    if (!Owner.LinkedControl().IsHidden() && c(Owner.LinkedControl()))
                    {
                        highlight = true;
                        bounds.Height = bounds.Height - Owner.ShWQ();
                    }
                    else if (Owner.LinkedControl().eC4A())
                    {
                        highlight = true;
                    }
                }
                XhW7(a, b, bounds, false, highlight, true, true);
            }

			public override kGL.FGj jC4K() {
				return new OGC.HGT((QCU.JCX)(object)Aes().GetParent());
			}
			public sealed override void PCRH() {
				Width = cex().Width;
				Height = Owner.GetRowHeight();
				Owner.SetText();
				// The title shifts left by 8 when the linked control's IsHidden holds: an x of 28
				// against 36.
				TitleLabel.X = 27 + (Owner.LinkedControl().IsHidden() ? 1 : 9);
				TitleLabel.Y = JhWo(TitleLabel.Height);
				if (ActionButton != null) {
					// Right-aligned: for a width of 300, an fC4W of 10 and a button 20 wide, x is
					// 270. The pin follows the active infos only while EhWq does not hold.
					ActionButton.Location = new global::Geometry.Vector2D(cex().Width - Owner.fC4W() - ActionButton.Width, JhWo(ActionButton.Height));
					if (!Owner.EhWq()) {
						IsButtonPinned = Owner.HasActiveInfos();
					}
				}
				base.PCRH();
				// Placed after base.PCRH so ShW6 sits along the final bottom edge at full width.
				if (ShW6 != null) {
					ShW6.Location = new global::Geometry.Vector2D(0d, Height - ShW6.Height);
					ShW6.Width = Width;
				}
			}

			/// <summary>
			/// A target picker takes precedence over a variable picker.
			/// </summary>
			public void ShowPicker() {
				if (TargetPicker != null) {
					TargetPicker.sC4k();
				} else if (VariablePicker != null) {
					VariablePicker.sC4k();
				}
			}
			/// <summary>
			/// Makes the owner current before adding, so the new info is added to the selected row.
			/// </summary>
			private void ActionButton_Click(object sender, C20.a2t e) {
				if (!Aes().Current) {
					cex().NFg(Aes());
				}
				Owner.AddActionInfo();
			}
			private void CreateVariablePicker() {
				SetVariableEditing.SetVariableTargetPicker picker = new SetVariableEditing.SetVariableTargetPicker(ActionButton, Owner.Client, Owner);
				picker.UMG6(new System.Nullable<double>(220d));
				VariablePicker = picker;
				VariablePicker.GMGc().QsaZ(new System.EventHandler(Picker_VisibleChanged));
			}
			private void CreateTargetPicker() {
				Xbn.fbf picker = new Xbn.fbf(ActionButton, Owner, Owner.Diagram, Owner.Client);
				picker.UMG6(new System.Nullable<double>(220d));
				TargetPicker = picker;
				TargetPicker.GMGc().QsaZ(new System.EventHandler(Picker_VisibleChanged));
			}
			/// <summary>
			/// Mirrors the picker's visibility onto the button and pins it, so the button stays
			/// shown while the picker is open.
			/// </summary>
			private void Picker_VisibleChanged(object sender, System.EventArgs e) {
				bool visible = ((nfA.afH)sender).Visible;
				ActionButton.KsEv(visible);
				IsButtonPinned = visible;
			}
		}
	}
}
