/*
 * Builds a flyout of style controls for a Repeater and writes each edit back to it as an undoable
 * operation. The constructor builds six tiles plus a separate corner-radius box; assigning the
 * Repeater property subscribes to its style-change event and copies its values into the controls.
 * Controls follow one pattern: a start event opens a history object via UpdateOperation, edits go
 * through HistoryAdd, and commit events call UpdateEditor to hand that history to the editor and
 * clear it. The shared updating flag keeps control events raised while values are loaded or
 * applied from recording more history.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace MelsaVan.Reflection
{
	/// <summary>
	/// The flyout is itself a wOMe panel, and the tiles from InitFlyoutUI are added to it through
	/// WOFX.
	/// </summary>
	public class RepeaterFlyout : hOM0.wOMe
	{
		/// <summary>
		/// Fixed height for the background colour row, read once from yrEC.nrED when the type is
		/// first used.
		/// </summary>
		private static readonly double rowHeight = yrEC.nrED.brtD;
		private Repeater _repeater;
		/// <summary>
		/// Client set in the constructor; it supplies the editor, controller and view state that
		/// UpdateEditor and HistoryCompleted use.
		/// </summary>
		private readonly qsM.MsA _client;
		/// <summary>
		/// History object for the edit in progress: UpdateOperation sets it, HistoryAdd records
		/// into it, UpdateEditor sets it back to null.
		/// </summary>
		private Q1QV.E1Qc history;
		/// <summary>
		/// Collects property values set by the handlers' delegates; HistoryAdd turns them into edit
		/// operations against the repeater's RepeaterChain.
		/// </summary>
		private aOzC.eOzD updater;
		private UPw.ColorFillSelector borderColorPicker;
		private mUmu.NumericTextBox borderWidthBox;
		private Quaratia.Components.ComboBox borderStyleBox;
		public mUmu.NumericTextBox CornerRadiusBox;
		private UPw.ColorFillSelector fillColorPicker;
		private mUmu.NumericTextBox paddingLeftBox;
		private mUmu.NumericTextBox paddingTopBox;
		private mUmu.NumericTextBox paddingRightBox;
		private mUmu.NumericTextBox paddingBottomBox;
		private AUwd.kUwt verticalButton;
		private AUwd.kUwt horizontalButton;
		private HUwh.IUwm wrapCheckBox;
		private nUd5.yUdP wrapLabel;
		private mUmu.NumericTextBox wrapBox;
		private UPw.ColorFillSelector backColorPicker;
		private HUwh.IUwm altColorCheckBox;
		private UPw.ColorFillSelector altColorPicker;
		private HUwh.IUwm paginationCheckBox;
		private nUd5.yUdP itemsPerPageLabel;
		private mUmu.NumericTextBox itemsPerPageBox;
		private nUd5.yUdP startPageLabel;
		private mUmu.NumericTextBox startPageBox;
		private mUmu.NumericTextBox verticalSpacingBox;
		private mUmu.NumericTextBox horizontalSpacingBox;
		private WUWq.GridDefinition verticalSpacingRow;
		private WUWq.GridDefinition horizontalSpacingRow;
		/// <summary>
		/// While true, AddHistory, HistoryAdd and LoadAllFlyoutUI return at once, so control events
		/// raised inside a guarded scope do not record edits or reload the controls.
		/// </summary>
		private bool updating;

		public Repeater Repeater
		{
			get
			{
				return this._repeater;
			}
			// The handler is taken off the old repeater before the field changes, so reassigning
			// the same repeater does not subscribe twice. Setting null only detaches the handler
			// and leaves the controls showing the last values.
			set
			{
				if (this.Repeater != null)
				{
					this.Repeater.RepeaterStyleChanged -= new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>>(this.RepeaterStyleChanged);
				}
				this._repeater = value;
				if (this.Repeater != null)
				{
					this.Repeater.RepeaterStyleChanged += new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>>(this.RepeaterStyleChanged);
					this.LoadAllFlyoutUI();
				}
			}
		}
		/// <summary>
		/// Any style change on the repeater reloads every control; LoadAllFlyoutUI returns early if
		/// this flyout is applying that change itself.
		/// </summary>
		private void RepeaterStyleChanged(object sender, EventArgs e)
		{
			this.LoadAllFlyoutUI();
		}
		private qsM.MsA Client
		{
			get
			{
				return this._client;
			}
		}
		/// <summary>
		/// InitFlyoutUI runs before updater is assigned, so no control built there may run an edit
		/// delegate during construction.
		/// </summary>
		public RepeaterFlyout(qsM.MsA client) : base(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null)
		{
			this._client = client;
			this.InitFlyoutUI();
			this.updater = new aOzC.eOzD((cOam.GOad)null, lLQ0.ELQe.ULf1(54014), true);
		}
		/// <summary>
		/// The six tiles go into the flyout in this order. The corner-radius box is created
		/// afterwards and is not added here; it is reached through the public CornerRadiusBox
		/// field.
		/// </summary>
		private void InitFlyoutUI()
		{
			this.WOFX(new XOFN.YOFg[]
			{
				this.CreateFillTile(),
				this.CreateBorderTile(),
				this.CreatePaddingTile(),
				this.CreateLayoutTile(),
				this.CreateBackgroundTile(),
				this.CreatePaginationTile()
			});
			this.CreateCornerRadiusBox();
		}
		/// <summary>
		/// Starts a new history object for the current repeater, dropping any open one, then loads
		/// the updater from RepeaterChain so later property sets are measured against current
		/// values.
		/// </summary>
		private void UpdateOperation()
		{
			this.history = new Q1QV.E1Qc(this.Repeater);
			this.updater.AO4t<aOzC.eOzD>(this.Repeater.RepeaterChain, true);
		}
		/// <summary>
		/// Wired to the numeric boxes' JOjU event and the border-style box, so each of those
		/// interactions opens an operation before its value edits arrive.
		/// </summary>
		private void Repeater_ReferenceChanged(object sender, EventArgs e)
		{
			this.UpdateOperation();
		}
		/// <summary>
		/// Hands the open history to the editor through ycM1. Only when that returns true is
		/// HistoryCompleted registered on it. The field is cleared either way, so the next edit
		/// starts a fresh operation.
		/// </summary>
		private void UpdateEditor()
		{
			if (this.Client.Editor.ycM1(this.history, false))
			{
				this.history.J1wB(new EventHandler(this.HistoryCompleted));
			}
			this.history = null;
			qsM.MsA client = this.Client;
			if (client != null)
			{
				client.Controller.zMdd();
			}
		}
		/// <summary>
		/// After the editor finishes with a recorded history, a client action is run and
		/// ShowRepeaterStyleEditor is turned on.
		/// </summary>
		private void HistoryCompleted(object sender, EventArgs e)
		{
			this.Client.zHb().DLvv(lLQ0.ELQe.ULf1(8084));
			this.Client.qLnu().ShowRepeaterStyleEditor.Info.Value = true;
		}
		private void EditCommitted(object sender, EventArgs e)
		{
			this.UpdateEditor();
		}
		/// <summary>
		/// Runs one complete edit: open an operation, apply it, then finish it in the editor. Used
		/// by the checkbox and orientation handlers, which have no separate start and commit
		/// events.
		/// </summary>
		private void AddHistory(rVaK.dVau func, bool relatedToRepeaterStyle = false, bool addRepeaterStyleHistory = false)
		{
			if (this.updating)
			{
				return;
			}
			this.UpdateOperation();
			this.HistoryAdd(func, relatedToRepeaterStyle, addRepeaterStyleHistory);
			this.UpdateEditor();
		}
		/// <summary>
		/// Applies one edit into the open history. The flags let the caller clear the repeater's
		/// evaluation cache and, for some client states, run an extra editor step.
		/// </summary>
		private void HistoryAdd(rVaK.dVau func, bool relatedToRepeaterStyle = false, bool addRepeaterStyleHistory = false)
		{
			if (this.updating)
			{
				return;
			}
			// With no operation open (for example a change event with no preceding start event),
			// AddHistory opens one and calls back here. It then finishes the operation, so a lone
			// change becomes a full undo step. The recursion stops because UpdateOperation always
			// assigns a new history.
			if (this.history == null)
			{
				this.AddHistory(func, relatedToRepeaterStyle, addRepeaterStyleHistory);
				return;
			}
			this.history.u1Qy();
			this.Repeater.OIPr();
			// The delegate runs inside a scope that owns the updating flag through a setter, so
			// control events fired while it runs meet the guards.
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(delegate(bool value)
			{
				this.updating = value;
			}), this.updating))
			{
				func();
				// The updater compares its values with RepeaterChain to produce the edit list;
				// byPR applies that list to the repeater.
				List<tA1v.lA1f> operations = this.updater.GetEdit<aOzC.eOzD>((Quaratia.Styling.StyleStack<aOzC.eOzD>)this.Repeater.RepeaterChain);
				this.Repeater.byPR(operations);
			}
			// Layout-related edits (padding, orientation, wrap, spacing, pagination) pass true, so
			// values the repeater has cached from the old style are evaluated again.
			if (relatedToRepeaterStyle)
			{
				this.Repeater.ClearEvalCacheAllKeys();
			}
			// Runs only when the caller asked for it and the client's fLer() result is a
			// uyMC.ayMD.
			if (addRepeaterStyleHistory && this.Client.fLer() is uyMC.ayMD)
			{
				this.Client.Editor.DcMy(false);
			}
			// Called with an empty rectangle array after every applied edit.
			this.Repeater.qI6E(Array.Empty<global::Geometry.Rect>());
		}
		/// <summary>
		/// The fill picker records into the same history pattern as the other pickers: Opening
		/// starts, Changing and Selected record, H5K commits.
		/// </summary>
		private mtr.Jtx CreateFillTile()
		{
			this.fillColorPicker = new UPw.ColorFillSelector((gAlY.qAlB)global::QuaratiaRP.QMc4.iMcJ(), pU1q.HU1M.fill_color_12, ControlSize.RegularWide, false);
			this.fillColorPicker.W5o(true);
			this.fillColorPicker.t5H(PName.FILL);
			this.fillColorPicker.A5k(new EventHandler(this.FillColor_Opening));
			this.fillColorPicker.n5C(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.FillColor_Changing));
			this.fillColorPicker.j5P(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.FillColor_Selected));
			this.fillColorPicker.H5K(new EventHandler(this.EditCommitted));
			return frvO.rrvU.mrnO(lLQ0.ELQe.ULf1(54056), lLQ0.ELQe.ULf1(54068), this.fillColorPicker.e5y(), this.fillColorPicker.X5j(), null, null);
		}
		/// <summary>
		/// Loads the picker from RepeaterChain's JAI9 value before it opens, then opens the
		/// operation its changes record into.
		/// </summary>
		private void FillColor_Opening(object sender, EventArgs e)
		{
			this.fillColorPicker.TPS(this.Repeater.RepeaterChain.JAI9());
			this.UpdateOperation();
		}
		/// <summary>
		/// A final pick updates the picker's own colour, starts a new operation and records with
		/// addRepeaterStyleHistory set.
		/// </summary>
		private void FillColor_Selected(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			gAlY.qAlB color = e.Value;
			this.fillColorPicker.b5F(color);
			this.UpdateOperation();
			this.HistoryAdd(delegate
			{
				this.updater.fAx0(e.Value);
			}, false, true);
		}
		/// <summary>
		/// Live changes record into the open operation. Without one, HistoryAdd opens and finishes
		/// its own.
		/// </summary>
		private void FillColor_Changing(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.fAx0(e.Value);
			}, false, true);
		}
		/// <summary>
		/// Border colour, width and line-style controls are combined into one tile by urnH.
		/// </summary>
		private XOFN.YOFg CreateBorderTile()
		{
			this.borderWidthBox = CreateNumericBox(0L, 10000L, 30.0, null);
			// Width range is 0 to 10000: focus or entry opens an operation, text edits record,
			// commit finishes it.
			this.borderWidthBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.borderWidthBox.AddTextEdited(new EventHandler(this.BorderWidth_ValueChanged));
			this.borderWidthBox.OOjM(new EventHandler(this.EditCommitted));
			this.borderColorPicker = new UPw.ColorFillSelector((gAlY.qAlB)global::QuaratiaRP.QMc4.iMcJ(), pU1q.HU1M.pencil_with_knockout, ControlSize.RegularWide, false);
			this.borderColorPicker.W5o(true);
			this.borderColorPicker.t5H(PName.BORDER_FILL);
			this.borderColorPicker.A5k(new EventHandler(this.BorderColor_Opening));
			this.borderColorPicker.y58(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.EditCommitted));
			this.borderColorPicker.n5C(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.BorderColor_Changing));
			this.borderColorPicker.j5P(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.BorderColor_Selected));
			this.borderColorPicker.H5K(new EventHandler(this.EditCommitted));
			// The style box's selection is converted to a LineStyle through the pNcy list in the
			// Changing and Committed handlers.
			this.borderStyleBox = bNgR.TNgC.WNNF(true, true);
			this.borderStyleBox.hON5(new EventHandler<B148.r144>(this.Repeater_ReferenceChanged));
			this.borderStyleBox.WONl(new EventHandler(this.BorderStyle_Changing));
			this.borderStyleBox.KONz(new EventHandler(this.BorderStyle_Committed));
			return frvO.rrvU.urnH(this.borderColorPicker.e5y(), this.borderColorPicker.X5j(), this.borderWidthBox, this.borderStyleBox, null, null);
		}
		private void BorderWidth_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.BorderWidth = this.borderWidthBox.Value;
			}, false, false);
		}
		/// <summary>
		/// Same as FillColor_Opening, but the picker is loaded from bAIU inside a guarded scope, so
		/// change events it raises while loading are not recorded.
		/// </summary>
		private void BorderColor_Opening(object sender, EventArgs e)
		{
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(delegate(bool value)
			{
				this.updating = value;
			}), this.updating))
			{
				this.borderColorPicker.TPS(this.Repeater.RepeaterChain.bAIU());
			}
			this.UpdateOperation();
		}
		/// <summary>
		/// Selected passes addRepeaterStyleHistory true; BorderColor_Changing below passes false.
		/// </summary>
		private void BorderColor_Selected(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			gAlY.qAlB color = e.Value;
			this.borderColorPicker.b5F(color);
			this.UpdateOperation();
			this.HistoryAdd(delegate
			{
				this.updater.SAxt(e.Value);
			}, false, true);
		}
		private void BorderColor_Changing(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.SAxt(e.Value);
			}, false, false);
		}
		/// <summary>
		/// Maps the box's current item through the pNcy list, so the index and list order must stay
		/// in step.
		/// </summary>
		private void BorderStyle_Changing(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.nAxQ(eVaz.mVap.yVRs<LineStyle>(bNgR.TNgC.pNcy(), this.borderStyleBox.NOr0()));
			}, false, false);
		}
		/// <summary>
		/// The committed item comes from cOrm rather than NOr0. UpdateEditor runs right after, so
		/// each commit closes its own undo step.
		/// </summary>
		private void BorderStyle_Committed(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.nAxQ(eVaz.mVap.yVRs<LineStyle>(bNgR.TNgC.pNcy(), this.borderStyleBox.cOrm()));
			}, false, false);
			this.UpdateEditor();
		}
		/// <summary>
		/// Same setup as the border width box but 32 wide. Only the value-change handler is local;
		/// the box is placed by outside code through the public field.
		/// </summary>
		private void CreateCornerRadiusBox()
		{
			this.CornerRadiusBox = CreateNumericBox(0L, 10000L, 32.0, null);
			this.CornerRadiusBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.CornerRadiusBox.AddTextEdited(new EventHandler(this.CornerRadius_ValueChanged));
			this.CornerRadiusBox.OOjM(new EventHandler(this.EditCommitted));
		}
		private void CornerRadius_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.CornerRadius = this.CornerRadiusBox.Value;
			}, false, false);
		}
		/// <summary>
		/// Four boxes with the same range and wiring, passed to ernI in left, top, right, bottom
		/// order.
		/// </summary>
		private mtr.Jtx CreatePaddingTile()
		{
			this.paddingLeftBox = CreateNumericBox(0L, 10000L, 29.0, null);
			this.paddingLeftBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.paddingLeftBox.AddTextEdited(new EventHandler(this.PaddingLeft_ValueChanged));
			this.paddingLeftBox.OOjM(new EventHandler(this.EditCommitted));
			this.paddingTopBox = CreateNumericBox(0L, 10000L, 29.0, null);
			this.paddingTopBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.paddingTopBox.AddTextEdited(new EventHandler(this.PaddingTop_ValueChanged));
			this.paddingTopBox.OOjM(new EventHandler(this.EditCommitted));
			this.paddingRightBox = CreateNumericBox(0L, 10000L, 29.0, null);
			this.paddingRightBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.paddingRightBox.AddTextEdited(new EventHandler(this.PaddingRight_ValueChanged));
			this.paddingRightBox.OOjM(new EventHandler(this.EditCommitted));
			this.paddingBottomBox = CreateNumericBox(0L, 10000L, 29.0, null);
			this.paddingBottomBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.paddingBottomBox.AddTextEdited(new EventHandler(this.PaddingBottom_ValueChanged));
			this.paddingBottomBox.OOjM(new EventHandler(this.EditCommitted));
			return frvO.rrvU.ernI(this.paddingLeftBox, this.paddingTopBox, this.paddingRightBox, this.paddingBottomBox);
		}
		/// <summary>
		/// Box limited to min..max with the given width; toolTip defaults to null. The two false
		/// flags go to nUff and PUfd.
		/// </summary>
		protected static mUmu.NumericTextBox CreateNumericBox(long min, long max, double width, string toolTip = null)
		{
			mUmu.NumericTextBox box = new mUmu.NumericTextBox(true);
			box.VUvY(ControlSize.Regular);
			box.SetMinimum(min);
			box.SetMaximum(max);
			box.Width = width;
			box.nUff(false);
			box.PUfd(false);
			box.ToolTip = toolTip;
			return box;
		}
		/// <summary>
		/// Padding edits pass relatedToRepeaterStyle true, so the repeater's evaluation cache is
		/// cleared after each one.
		/// </summary>
		private void PaddingLeft_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.PaddingLeft = this.paddingLeftBox.Value;
			}, true, false);
		}
		private void PaddingTop_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.PaddingTop = this.paddingTopBox.Value;
			}, true, false);
		}
		private void PaddingRight_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.PaddingRight = this.paddingRightBox.Value;
			}, true, false);
		}
		private void PaddingBottom_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.PaddingBottom = this.paddingBottomBox.Value;
			}, true, false);
		}
		/// <summary>
		/// Layout tile stacks three rows: orientation buttons, spacing inputs, and wrap controls.
		/// Each row is wrapped in an oUEl aligned to the start.
		/// </summary>
		private mtr.Jtx CreateLayoutTile()
		{
			mtr.Jtx tile = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54102)), lLQ0.ELQe.ULf1(54118), false, false, -1.0, false);
			hOM0.wOMe orientationRow = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			orientationRow.Vertical = false;
			this.verticalButton = new AUwd.kUwt("", ControlSize.Regular, true, false, false, true);
			this.verticalButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54134));
			this.verticalButton.zUtG(ControlSize.Small);
			this.horizontalButton = new AUwd.kUwt("", ControlSize.Regular, true, false, false, true);
			this.horizontalButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54154));
			this.horizontalButton.zUtG(ControlSize.Small);
			// Vertical is the default, matching the spacing panel's initial state where only the
			// vertical spacing row is shown.
			this.verticalButton.Selected = true;
			hOM0.wOMe buttonPanel = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			buttonPanel.Vertical = false;
			buttonPanel.IOM4(34.0);
			buttonPanel.WOFX(new XOFN.YOFg[]
			{
				this.verticalButton,
				this.horizontalButton
			});
			FUoH.WUo9 buttonGroup = new FUoH.WUo9();
			buttonGroup.HorizontalAlignment = LayoutAlignment.Fill;
			buttonGroup.VerticalAlignment = LayoutAlignment.Center;
			buttonGroup.vOFS(buttonPanel, true);
			buttonGroup.IUoh(new EventHandler<B148.r144>(this.Orientation_Changed));
			orientationRow.vOFS(buttonGroup, true);
			XOFN.YOFg spacingPanel = this.CreateSpacingPanel();
			this.wrapCheckBox = new HUwh.IUwm("", ControlSize.Regular, true, false, false, true);
			this.wrapCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54178));
			this.wrapCheckBox.zUtG(ControlSize.Small);
			this.wrapCheckBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54204));
			this.wrapCheckBox.uUtw(new EventHandler(this.Wrap_CheckChanged));
			this.wrapLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54266)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
			this.wrapLabel.KO99(new BAW8.BoundingBox(0.0, 0.0, 2.0, 0.0));
			this.wrapBox = new mUmu.NumericTextBox(true);
			this.wrapBox.Width = 29.0;
			// Wrap count must be a whole number of at least 1; -1 as "no wrap" is stored only in
			// the updater, never typed here.
			this.wrapBox.SetIntegersOnly(true);
			this.wrapBox.SetMinimum(1.0);
			this.wrapBox.VUvY(ControlSize.Regular);
			// Label and box start hidden and are shown only by Wrap_CheckChanged when wrapping is
			// turned on.
			this.wrapLabel.nO94(false);
			this.wrapBox.nO94(false);
			this.wrapBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.wrapBox.AddTextEdited(new EventHandler(this.WrapCount_ValueChanged));
			this.wrapBox.OOjM(new EventHandler(this.EditCommitted));
			hOM0.wOMe wrapCountPanel = new hOM0.wOMe(false, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			wrapCountPanel.WOFX(new XOFN.YOFg[]
			{
				this.wrapLabel,
				this.wrapBox
			});
			// Checkbox and count panel sit side by side with 30 passed as the spacing argument and
			// a 15 margin in the last BoundingBox slot.
			hOM0.wOMe wrapRow = new hOM0.wOMe(false, 30.0, true, (IEnumerable<XOFN.YOFg>)null);
			wrapRow.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 15.0));
			wrapRow.WOFX(new XOFN.YOFg[]
			{
				this.wrapCheckBox,
				wrapCountPanel
			});
			hOM0.wOMe content = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			content.IOM4(7.0);
			content.Width = 230.0;
			content.KO99(new BAW8.BoundingBox(15.0, 0.0, 15.0, 0.0));
			content.WOFX(new XOFN.YOFg[]
			{
				new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
				{
					Content = orientationRow
				},
				new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
				{
					Content = spacingPanel
				},
				new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
				{
					Content = wrapRow
				}
			});
			tile.Xtt(new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
			{
				Content = content
			});
			return tile;
		}
		/// <summary>
		/// The group's selected item (JUoE) is compared with verticalButton by reference. Anything
		/// else counts as horizontal, which picks the wrap label text and the spacing rows shown.
		/// </summary>
		private void Orientation_Changed(object sender, EventArgs e)
		{
			bool vertical = ((FUoH.WUo9)sender).JUoE() == (object)this.verticalButton;
			this.wrapLabel.Text = vertical ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54266)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54296));
			this.UpdateSpacingVisibility();
			// Calls AddHistory rather than HistoryAdd because a button click has no separate start
			// and commit events, so it must open and finish its own operation.
			this.AddHistory(delegate
			{
				this.updater.Vertical = vertical;
			}, true, false);
		}
		/// <summary>
		/// Shows or hides the count controls and spacing rows before recording the change as one
		/// complete operation.
		/// </summary>
		private void Wrap_CheckChanged(object sender, EventArgs e)
		{
			bool wrap = this.wrapCheckBox.Selected;
			this.wrapLabel.nO94(wrap);
			this.wrapBox.nO94(wrap);
			this.UpdateSpacingVisibility();
			this.AddHistory(delegate
			{
				if (wrap)
				{
					// Turning wrap on starts at 5 items in both the updater and the box. If the
					// box's edit event fires here, the guard stops it from recording a second
					// edit.
					this.updater.Wrap = 5;
					this.wrapBox.Value = 5;
				}
				else
				{
					// -1 means no wrap, the same sentinel LoadAllFlyoutUI checks. The box is
					// blanked instead of holding a number.
					this.updater.Wrap = -1;
					this.wrapBox.Text = "";
				}
			}, true, false);
		}
		/// <summary>
		/// With wrap on, both spacing rows show. Otherwise only the row for the current direction
		/// shows: vertical shows vertical spacing, horizontal shows horizontal spacing.
		/// </summary>
		private void UpdateSpacingVisibility()
		{
			bool vertical = this.verticalButton.Selected;
			if (this.wrapCheckBox.Selected)
			{
				this.verticalSpacingRow.nO94(true);
				this.horizontalSpacingRow.nO94(true);
				return;
			}
			this.horizontalSpacingRow.nO94(!vertical);
			this.verticalSpacingRow.nO94(vertical);
		}
		/// <summary>
		/// Count edits are recorded only while the wrap checkbox is selected, so a typed value
		/// cannot replace the -1 sentinel.
		/// </summary>
		private void WrapCount_ValueChanged(object sender, EventArgs e)
		{
			if (this.wrapCheckBox.Selected)
			{
				this.HistoryAdd(delegate
				{
					this.updater.Wrap = (int)this.wrapBox.Value;
				}, true, false);
			}
		}
		/// <summary>
		/// Background tile: a row with the background and alternate colour pickers, then a row
		/// holding the alternate-colour checkbox.
		/// </summary>
		private mtr.Jtx CreateBackgroundTile()
		{
			mtr.Jtx tile = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54326)).ToUpper(), lLQ0.ELQe.ULf1(54362), false, false, -1.0, false);
			hOM0.wOMe colorRow = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			colorRow.Vertical = false;
			colorRow.Height = rowHeight;
			colorRow.IOM4(11.0);
			colorRow.Width = 230.0;
			colorRow.KO99(new BAW8.BoundingBox(15.0, 0.0, 15.0, 0.0));
			this.backColorPicker = new UPw.ColorFillSelector((gAlY.qAlB)global::QuaratiaRP.QMc4.iMcJ(), pU1q.HU1M.fill_color_12, ControlSize.RegularWide, false);
			this.backColorPicker.W5o(true);
			this.backColorPicker.t5H(PName.FILL);
			this.backColorPicker.A5k(new EventHandler(this.BackColor_Opening));
			this.backColorPicker.n5C(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.BackColor_Changing));
			this.backColorPicker.H5K(new EventHandler(this.EditCommitted));
			this.backColorPicker.j5P(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.BackColor_Selected));
			this.backColorPicker.y58(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.EditCommitted));
			this.altColorPicker = new UPw.ColorFillSelector((gAlY.qAlB)global::QuaratiaRP.QMc4.iMcJ(), pU1q.HU1M.fill_color_12, ControlSize.RegularWide, false);
			// Only the e5y part of the alternate picker starts hidden here. AltColor_CheckChanged
			// later sets both e5y and X5j together.
			this.altColorPicker.e5y().nO94(false);
			this.altColorPicker.W5o(true);
			this.altColorPicker.t5H(PName.FILL);
			this.altColorPicker.A5k(new EventHandler(this.AltColor_Opening));
			this.altColorPicker.n5C(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.AltColor_Changing));
			this.altColorPicker.H5K(new EventHandler(this.EditCommitted));
			this.altColorPicker.j5P(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.AltColor_Selected));
			this.altColorPicker.y58(new EventHandler<V15o.N15m<gAlY.qAlB>>(this.EditCommitted));
			this.altColorCheckBox = new HUwh.IUwm("", ControlSize.Regular, true, false, false, true);
			this.altColorCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54394));
			this.altColorCheckBox.zUtG(ControlSize.Small);
			this.altColorCheckBox.UO9S(true);
			this.altColorCheckBox.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54416));
			this.altColorCheckBox.uUtw(new EventHandler(this.AltColor_CheckChanged));
			hOM0.wOMe altColorRow = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			altColorRow.Vertical = false;
			altColorRow.Width = 230.0;
			// The 140 left margin sets the checkbox in from the left of the 230-wide row.
			altColorRow.KO99(new BAW8.BoundingBox(140.0, 0.0, 15.0, 12.0));
			altColorRow.vOFS(this.altColorCheckBox, true);
			colorRow.WOFX(new XOFN.YOFg[]
			{
				this.backColorPicker.e5y(),
				this.backColorPicker.X5j(),
				this.altColorPicker.e5y(),
				this.altColorPicker.X5j()
			});
			hOM0.wOMe content = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			content.IOM4(10.0);
			content.Width = 260.0;
			content.WOFX(new XOFN.YOFg[]
			{
				new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
				{
					Content = colorRow
				},
				new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
				{
					Content = altColorRow
				}
			});
			tile.Xtt(new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
			{
				Content = content
			});
			return tile;
		}
		/// <summary>
		/// Loads the background picker from mAIf inside a guarded scope, then opens the operation.
		/// </summary>
		private void BackColor_Opening(object sender, EventArgs e)
		{
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(delegate(bool value)
			{
				this.updating = value;
			}), this.updating))
			{
				this.backColorPicker.TPS(this.Repeater.RepeaterChain.mAIf());
			}
			this.UpdateOperation();
		}
		private void BackColor_Changing(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.TAxp(e.Value);
			}, false, true);
		}
		/// <summary>
		/// Same flow as FillColor_Selected, recording TAxp with addRepeaterStyleHistory set.
		/// </summary>
		private void BackColor_Selected(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			gAlY.qAlB color = e.Value;
			this.backColorPicker.b5F(color);
			this.UpdateOperation();
			this.HistoryAdd(delegate
			{
				this.updater.TAxp(e.Value);
			}, false, true);
		}
		/// <summary>
		/// Visibility of both alternate picker parts follows the checkbox; the on/off state is then
		/// recorded as one full operation through VArr.
		/// </summary>
		private void AltColor_CheckChanged(object sender, EventArgs e)
		{
			bool enabled = this.altColorCheckBox.Selected;
			this.altColorPicker.e5y().nO94(enabled);
			this.altColorPicker.X5j().nO94(enabled);
			this.AddHistory(delegate
			{
				this.updater.VArr(enabled);
			}, false, false);
		}
		private void AltColor_Opening(object sender, EventArgs e)
		{
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(delegate(bool value)
			{
				this.updating = value;
			}), this.updating))
			{
				this.altColorPicker.TPS(this.Repeater.RepeaterChain.dAI0());
			}
			this.UpdateOperation();
		}
		/// <summary>
		/// Live alternate-colour changes pass false for both flags; AltColor_Selected passes
		/// addRepeaterStyleHistory true.
		/// </summary>
		private void AltColor_Changing(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.IArc(e.Value);
			}, false, false);
		}
		private void AltColor_Selected(object sender, V15o.N15m<gAlY.qAlB> e)
		{
			gAlY.qAlB color = e.Value;
			this.altColorPicker.b5F(color);
			this.UpdateOperation();
			this.HistoryAdd(delegate
			{
				this.updater.IArc(e.Value);
			}, false, true);
		}
		/// <summary>
		/// Pagination tile: a checkbox row, then a grid holding items-per-page and start-page
		/// inputs.
		/// </summary>
		private mtr.Jtx CreatePaginationTile()
		{
			mtr.Jtx tile = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54478)), lLQ0.ELQe.ULf1(54502), false, false, -1.0, false);
			hOM0.wOMe checkRow = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			checkRow.Vertical = false;
			checkRow.Width = 230.0;
			checkRow.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 0.0));
			this.paginationCheckBox = new HUwh.IUwm("", ControlSize.Regular, true, false, false, true);
			this.paginationCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54526));
			this.paginationCheckBox.zUtG(ControlSize.Small);
			this.paginationCheckBox.uUtw(new EventHandler(this.Pagination_CheckChanged));
			checkRow.vOFS(this.paginationCheckBox, true);
			WUWq.GridDefinition grid = new WUWq.GridDefinition();
			grid.Width = 230.0;
			// A single row for the grid.
			grid.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy
			});
			// Five columns: label, box, a middle column sized as PUWI, then label and box again.
			grid.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy
			});
			grid.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 12.0));
			string itemsPerPageToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54558));
			this.itemsPerPageLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54638)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
			this.itemsPerPageLabel.KO99(new BAW8.BoundingBox(0.0, 0.0, 4.0, 0.0));
			this.itemsPerPageLabel.ToolTip = itemsPerPageToolTip;
			this.itemsPerPageBox = new mUmu.NumericTextBox(true);
			this.itemsPerPageBox.RO9Q(30.0);
			this.itemsPerPageBox.SetIntegersOnly(true);
			this.itemsPerPageBox.SetMinimum(1.0);
			this.itemsPerPageBox.VUvY(ControlSize.Regular);
			this.itemsPerPageBox.ToolTip = itemsPerPageToolTip;
			this.itemsPerPageLabel.nO94(false);
			this.itemsPerPageBox.nO94(false);
			this.itemsPerPageBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.itemsPerPageBox.AddTextEdited(new EventHandler(this.ItemsPerPage_ValueChanged));
			this.itemsPerPageBox.OOjM(new EventHandler(this.EditCommitted));
			string startPageToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54670));
			this.startPageLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54728)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
			this.startPageLabel.KO99(new BAW8.BoundingBox(0.0, 0.0, 4.0, 0.0));
			this.startPageLabel.ToolTip = startPageToolTip;
			this.startPageBox = new mUmu.NumericTextBox(true);
			this.startPageBox.RO9Q(30.0);
			this.startPageBox.SetIntegersOnly(true);
			this.startPageBox.SetMinimum(1.0);
			this.startPageBox.VUvY(ControlSize.Regular);
			this.startPageBox.ToolTip = startPageToolTip;
			this.startPageLabel.nO94(false);
			this.startPageBox.nO94(false);
			this.startPageBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.startPageBox.AddTextEdited(new EventHandler(this.StartPage_ValueChanged));
			this.startPageBox.OOjM(new EventHandler(this.EditCommitted));
			// The empty YOFg fills the middle column, so the two label-box pairs fall in the outer
			// columns.
			grid.WOFX(new XOFN.YOFg[]
			{
				this.itemsPerPageLabel,
				this.itemsPerPageBox,
				new XOFN.YOFg(),
				this.startPageLabel,
				this.startPageBox
			});
			hOM0.wOMe content = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			content.IOM4(10.0);
			content.Width = 230.0;
			content.KO99(new BAW8.BoundingBox(15.0, 0.0, 15.0, 0.0));
			content.WOFX(new XOFN.YOFg[]
			{
				new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
				{
					Content = checkRow
				},
				grid
			});
			tile.Xtt(new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
			{
				Content = content
			});
			return tile;
		}
		/// <summary>
		/// Shows or hides all four pagination inputs, then records the new state as one full
		/// operation.
		/// </summary>
		private void Pagination_CheckChanged(object sender, EventArgs e)
		{
			bool visible = this.paginationCheckBox.Selected;
			this.itemsPerPageLabel.nO94(visible);
			this.itemsPerPageBox.nO94(visible);
			this.startPageLabel.nO94(visible);
			this.startPageBox.nO94(visible);
			this.AddHistory(delegate
			{
				if (visible)
				{
					// Turning pagination on starts at 50 items per page from page 1, in both the
					// updater and the boxes.
					this.updater.bAry(50);
					this.itemsPerPageBox.Value = 50;
					this.startPageBox.Value = 1.0;
				}
				else
				{
					// -1 items per page means pagination off, the sentinel LoadAllFlyoutUI checks.
					// Start page goes back to 1 and both boxes are blanked.
					this.updater.bAry(-1);
					this.updater.StartPage = 1;
					this.itemsPerPageBox.Text = "";
					this.startPageBox.Text = "";
				}
			}, true, false);
		}
		/// <summary>
		/// Recorded only while pagination is on. The box value is cast to int before it reaches
		/// bAry.
		/// </summary>
		private void ItemsPerPage_ValueChanged(object sender, EventArgs e)
		{
			if (this.paginationCheckBox.Selected)
			{
				this.HistoryAdd(delegate
				{
					this.updater.bAry((int)this.itemsPerPageBox.Value);
				}, true, false);
			}
		}
		/// <summary>
		/// Gated on the pagination checkbox the same way, so a start page is never stored while
		/// items per page is -1.
		/// </summary>
		private void StartPage_ValueChanged(object sender, EventArgs e)
		{
			if (this.paginationCheckBox.Selected)
			{
				this.HistoryAdd(delegate
				{
					this.updater.StartPage = (int)this.startPageBox.Value;
				}, true, false);
			}
		}
		/// <summary>
		/// Spacing inputs are integers of at least 0, with no set maximum. Each becomes a labelled
		/// row through rrti, and UpdateSpacingVisibility shows and hides those rows.
		/// </summary>
		private XOFN.YOFg CreateSpacingPanel()
		{
			hOM0.wOMe panel = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			panel.Vertical = false;
			panel.IOM4(22.0);
			this.verticalSpacingBox = new mUmu.NumericTextBox(true);
			this.verticalSpacingBox.Width = 29.0;
			this.verticalSpacingBox.SetIntegersOnly(true);
			this.verticalSpacingBox.SetMinimum(0.0);
			this.verticalSpacingBox.VUvY(ControlSize.Regular);
			this.verticalSpacingBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.verticalSpacingBox.AddTextEdited(new EventHandler(this.VerticalSpacing_ValueChanged));
			this.verticalSpacingBox.OOjM(new EventHandler(this.EditCommitted));
			this.horizontalSpacingBox = new mUmu.NumericTextBox(true);
			this.horizontalSpacingBox.Width = 29.0;
			this.horizontalSpacingBox.SetIntegersOnly(true);
			this.horizontalSpacingBox.SetMinimum(0.0);
			this.horizontalSpacingBox.VUvY(ControlSize.Regular);
			this.horizontalSpacingBox.JOjU(new EventHandler(this.Repeater_ReferenceChanged));
			this.horizontalSpacingBox.AddTextEdited(new EventHandler(this.HorizontalSpacing_ValueChanged));
			this.horizontalSpacingBox.OOjM(new EventHandler(this.EditCommitted));
			this.horizontalSpacingRow = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54758)), this.horizontalSpacingBox, 2, ControlSize.Micro);
			this.horizontalSpacingRow.nO94(false);
			this.verticalSpacingRow = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54790)), this.verticalSpacingBox, 2, ControlSize.Micro);
			// Initial visibility matches the default state: vertical orientation with no wrapping.
			this.verticalSpacingRow.nO94(true);
			panel.WOFX(new XOFN.YOFg[]
			{
				this.verticalSpacingRow,
				this.horizontalSpacingRow
			});
			return panel;
		}
		/// <summary>
		/// Spacing edits clear the repeater's evaluation cache like the other layout edits.
		/// </summary>
		private void VerticalSpacing_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.UAx8(this.verticalSpacingBox.Value);
			}, true, false);
		}
		private void HorizontalSpacing_ValueChanged(object sender, EventArgs e)
		{
			this.HistoryAdd(delegate
			{
				this.updater.yAxP(this.horizontalSpacingBox.Value);
			}, true, false);
		}
		/// <summary>
		/// Copies every repeater value into its control. Callers must have set Repeater to a
		/// non-null value first.
		/// </summary>
		private void LoadAllFlyoutUI()
		{
			// Skipped while this flyout is applying an edit, so the RepeaterStyleChanged raised by
			// that edit does not overwrite the controls mid-change.
			if (this.updating)
			{
				return;
			}
			// Control events raised while values are copied in meet the updating guards and do not
			// record edits.
			using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(delegate(bool value)
			{
				this.updating = value;
			}), this.updating))
			{
				this.borderColorPicker.b5F(this.Repeater.BorderColor);
				this.borderWidthBox.Value = this.Repeater.BorderWidth;
				// The repeater's LineStyle is mapped to a box entry through eVRb over the same
				// pNcy list the border-style handlers read with yVRs.
				this.borderStyleBox.MOrh(eVaz.mVap.eVRb<LineStyle>(bNgR.TNgC.pNcy(), this.Repeater.BorderStyle));
				this.CornerRadiusBox.Value = this.Repeater.CornerRadius;
				this.fillColorPicker.b5F(this.Repeater.RepeaterBackColor);
				this.paddingLeftBox.Value = this.Repeater.PaddingLeft;
				this.paddingTopBox.Value = this.Repeater.PaddingTop;
				this.paddingRightBox.Value = this.Repeater.PaddingRight;
				this.paddingBottomBox.Value = this.Repeater.PaddingBottom;
				if (this.Repeater.Vertical)
				{
					this.verticalButton.Selected = true;
				}
				else
				{
					this.horizontalButton.Selected = true;
				}
				// Wrap -1 only clears the checkbox and leaves wrapBox as it was; any other value,
				// such as 3, checks it and shows 3.
				if (this.Repeater.Wrap == -1)
				{
					this.wrapCheckBox.Selected = false;
				}
				else
				{
					this.wrapCheckBox.Selected = true;
					this.wrapBox.Value = this.Repeater.Wrap;
				}
				// ItemsPerPage -1 clears the checkbox. Otherwise, for example 50 from page 2, it
				// checks the box and fills 50 and 2.
				if (this.Repeater.ItemsPerPage == -1)
				{
					this.paginationCheckBox.Selected = false;
				}
				else
				{
					this.paginationCheckBox.Selected = true;
					this.itemsPerPageBox.Value = this.Repeater.ItemsPerPage;
					this.startPageBox.Value = this.Repeater.StartPage;
				}
				this.backColorPicker.b5F(this.Repeater.BackColor);
				// The checkbox state comes from HasAltColor, while the alternate picker always
				// receives AltColor, whether or not it is in use.
				this.altColorCheckBox.Selected = this.Repeater.HasAltColor;
				this.altColorPicker.b5F(this.Repeater.AltColor);
				this.verticalSpacingBox.Value = this.Repeater.VerticalSpacing;
				this.horizontalSpacingBox.Value = this.Repeater.HorizontalSpacing;
			}
		}
	}
}
