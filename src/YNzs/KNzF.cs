/*
 * Provides an editing panel for the object returned by Wgce(): visibility mode, show and hide
 * animations, repeat, bring-to-front and compress settings. The constructor builds and wires every
 * control, and tLKO copies the object's current values into them when Wgce() is non-null. Each
 * control's change handler writes its value straight back through Wgce(). The show settings stay
 * linked to the hide settings while both hold the same value. Listeners registered through GNzC
 * are raised whenever a section of the panel is shown or hidden.
 */
using System;
using System.Collections.Generic;
using AIVB;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using B12G;
using B148;
using b14t;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using CNaS;
using eVaz;
using EOVT;
using FNaU;
using TextRendering;
using hOM0;
using HUwh;
using iU02;
using kgcm;
using kUe9;
using KUQl;
using lIy9;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using lyIT;
using mtr;
using mUmu;
using nUd5;
using qsM;
using tAU;
using wgEd;
using WUWq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;

namespace YNzs
{
	public class KNzF : lgct<agEt>
	{
		/// <summary>
		/// Registers a listener in the weak event, which is raised whenever the visibility of a
		/// section of this panel changes.
		/// </summary>
		public void GNzC(EventHandler<System.EventArgs> handler)
		{
			changedHandlers.Add(handler, true);
		}
		/// <summary>
		/// Unregisters a listener added through GNzC.
		/// </summary>
		public void hNzR(EventHandler<System.EventArgs> handler)
		{
			changedHandlers.Remove(handler);
		}
		private void OnChanged(System.EventArgs e)
		{
			changedHandlers.Raise(this, e);
		}
		private readonly Quaratia.Components.ComboBox visibilityDropDown = new Quaratia.Components.ComboBox();
		private readonly GridDefinition valueGrid;
		private readonly PUQK valueTextBox;
		private readonly IUwm optionCheckBox;
		private readonly wOMe repeatPanel;
		private readonly IUwm repeatCheckBox;
		private readonly NumericTextBox repeatCountBox;
		private readonly IUwm repeatOptionCheckBox;
		private readonly Quaratia.Components.ComboBox showAnimationDropDown;
		private readonly Quaratia.Components.ComboBox showEasingDropDown;
		private readonly NumericTextBox showDurationBox;
		private readonly Quaratia.Components.ComboBox hideAnimationDropDown;
		private readonly Quaratia.Components.ComboBox hideEasingDropDown;
		private readonly NumericTextBox hideDurationBox;
		private readonly IUwm bringToFrontCheckBox;
		private readonly Quaratia.Components.ComboBox showTypeDropDown;
		private readonly wOMe compressPanel;
		private readonly Quaratia.Components.ComboBox compressDistanceDropDown;
		private readonly YOFg compressValueControl;
		private readonly PUQK compressValueTextBox;
		private readonly MOVH compressValueButton;
		private readonly wOMe compressAnimationPanel;
		private readonly Quaratia.Components.ComboBox compressEasingDropDown;
		private readonly NumericTextBox compressDurationBox;
		private readonly MsA interiorManager;
		/// <summary>
		/// Expression context paired with the value text. tLKO loads it from Wgce(), SetValue
		/// replaces it, and it is passed back with every text edit.
		/// </summary>
		private IyIH valueContext;
		/// <summary>
		/// Context for the compress value text, kept the same way as valueContext.
		/// </summary>
		private IyIH compressValueContext;
		/// <summary>
		/// Backing store for the Changed notifications, kept as a WeakEvent.
		/// </summary>
		private readonly WeakEvent<System.EventArgs> changedHandlers = new WeakEvent<System.EventArgs>();
		public KNzF(MsA interiorManager, Jtx ownerControl)
		{
			this.interiorManager = interiorManager;
			// Root vertical stack with 14 units between sections; every panel built below is
			// appended to it.
			Content = new wOMe(vertical: true, 14, stretch: true);
			wOMe visibilityPanel = FNaU.aNa1.zNaO(sIVi.UIVh(ELQe.ULf1(53856)));
			visibilityDropDown.IsEditable = false;
			visibilityDropDown.AutoSizeDropDownWidth = true;
			visibilityDropDown.OpenOnClick = true;
			visibilityDropDown.nON7(VisibilityDropDown_Changed);
			MOVH valueButton = new MOVH();
			valueButton.wOVj(value: true);
			valueButton.GOLJ(ValueButton_Click);
			valueGrid = new GridDefinition();
			// One row with three columns, filled below in order with the label, text box and
			// button; only the middle column is proportional.
			valueGrid.bUWD(new iU02.GridSize[1] { iU02.GridSize.VUWy });
			valueGrid.iUWR(new iU02.GridSize[3]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.Proportional(1.0, 20.0, double.MaxValue),
				iU02.GridSize.VUWy
			});
			valueGrid.pUWp(5.0);
			// Hidden until UpdateVisibilityControls finds the last visibility option selected.
			valueGrid.Visible = false;
			yUdP valueLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			valueLabel.Text = sIVi.UIVh(ELQe.ULf1(186458));
			valueLabel.UO9S(value: true);
			valueLabel.VerticalAlignment = AxStringAlignment.Center;
			valueTextBox = FNaU.aNa1.kNa9();
			valueTextBox.FUv8(ValueTextBox_Changed);
			optionCheckBox = new IUwm("", ControlSize.Regular, enabled: true, @checked: false, bold: false, singleRow: true);
			optionCheckBox.Text = sIVi.UIVh(ELQe.ULf1(186494));
			optionCheckBox.Visible = false;
			optionCheckBox.uUtw(OptionCheckBox_Changed);
			valueGrid.WOFX(valueLabel, valueTextBox, valueButton);
			visibilityPanel.WOFX(visibilityDropDown, valueGrid, optionCheckBox);
			Content.vOFS(visibilityPanel, notify: true);
			wOMe showAnimationPanel = FNaU.aNa1.TNab(out showAnimationDropDown, out showEasingDropDown, out showDurationBox, sIVi.UIVh(ELQe.ULf1(186506)));
			showAnimationDropDown.PONF(IxConstants.AllEasings());
			showAnimationDropDown.nON7(ShowAnimationDropDown_Changed);
			showEasingDropDown.nON7(ShowEasingDropDown_Changed);
			showEasingDropDown.PONF(IxConstants.ValidAnimationEasings());
			showDurationBox.AddTextEdited(ShowDurationBox_Changed);
			wOMe hideAnimationPanel = FNaU.aNa1.TNab(out hideAnimationDropDown, out hideEasingDropDown, out hideDurationBox, sIVi.UIVh(ELQe.ULf1(186530)));
			hideAnimationDropDown.PONF(IxConstants.AllEasings());
			hideAnimationDropDown.nON7(HideAnimationDropDown_Changed);
			hideEasingDropDown.PONF(IxConstants.ValidAnimationEasings());
			hideEasingDropDown.nON7(HideEasingDropDown_Changed);
			hideDurationBox.AddTextEdited(HideDurationBox_Changed);
			Content.WOFX(showAnimationPanel, hideAnimationPanel);
			repeatPanel = new wOMe(vertical: true, 0.0, stretch: true);
			repeatPanel.IOM4(4.0);
			repeatPanel.Visible = false;
			repeatCheckBox = new IUwm("", ControlSize.Regular, enabled: true, @checked: false, bold: false, singleRow: true);
			repeatCheckBox.Text = sIVi.UIVh(ELQe.ULf1(186556));
			repeatCheckBox.uUtw(RepeatCheckBox_Changed);
			repeatCountBox = new NumericTextBox(true);
			repeatCountBox.VUvY(ControlSize.Regular);
			repeatCountBox.Width = 50.0;
			// The left margin is 5 when l1RN.X16b reports true for the queried value, otherwise
			// zero.
			repeatCountBox.KO99((!l1RN.X16b(C123.Information.oLJQ())) ? BAW8.BoundingBox.Zero : new BAW8.BoundingBox(5.0, 0.0, 0.0, 0.0));
			repeatCountBox.AddTextEdited(RepeatCountBox_Changed);
			yUdP repeatLabel = FNaU.aNa1.oNas(sIVi.UIVh(ELQe.ULf1(182640)));
			repeatOptionCheckBox = new IUwm("", ControlSize.Regular, enabled: true, @checked: false, bold: false, singleRow: true);
			repeatOptionCheckBox.Visible = false;
			repeatOptionCheckBox.Text = sIVi.UIVh(ELQe.ULf1(186586));
			// A left inset of 21 sets this checkbox apart from the repeat row above it.
			repeatOptionCheckBox.KO99(new BAW8.BoundingBox(21.0, 0.0, 0.0, 0.0));
			repeatOptionCheckBox.uUtw(RepeatOptionCheckBox_Changed);
			wOMe repeatRow = new wOMe(vertical: false, 0.0, stretch: true, new YOFg[] { repeatCheckBox, repeatCountBox, repeatLabel });
			repeatPanel.WOFX(repeatRow, repeatOptionCheckBox);
			bringToFrontCheckBox = new IUwm("", ControlSize.Regular, enabled: true, @checked: false, bold: false, singleRow: true);
			bringToFrontCheckBox.Text = sIVi.UIVh(ELQe.ULf1(186662));
			bringToFrontCheckBox.uUtw(BringToFrontCheckBox_Changed);
			wOMe showTypePanel = FNaU.aNa1.XNai(out showTypeDropDown);
			// Item order matters: SelectShowType falls back to index 0, so the None entry must
			// stay first.
			showTypeDropDown.Items = new FNaZ[3]
			{
				new FNaZ(ShowType.None, FadeActionType.Show),
				new FNaZ(ShowType.CompressVertical, FadeActionType.Toggle),
				new FNaZ(ShowType.CompressRight, FadeActionType.Toggle)
			};
			showTypeDropDown.nON7(ShowTypeDropDown_Changed);
			compressPanel = FNaU.aNa1.NNaY(out compressDistanceDropDown, out compressValueControl, out compressValueTextBox, out compressValueButton);
			compressPanel.Visible = false;
			compressValueControl.Visible = false;
			compressDistanceDropDown.nON7(CompressDistanceDropDown_Changed);
			compressValueTextBox.FUv8(CompressValueTextBox_Changed);
			compressValueButton.GOLJ(CompressValueButton_Click);
			compressAnimationPanel = FNaU.aNa1.VNaB(out compressEasingDropDown, out compressDurationBox);
			compressAnimationPanel.Visible = false;
			compressEasingDropDown.PONF(IxConstants.ValidAnimationEasings());
			compressEasingDropDown.nON7(CompressEasingDropDown_Changed);
			compressDurationBox.AddTextEdited(CompressDurationBox_Changed);
			// These sections go into the owner control's container, not Content, and the owner is
			// added to Content last.
			ownerControl.Utw().WOFX(repeatPanel, bringToFrontCheckBox, showTypePanel, compressPanel, compressAnimationPanel);
			Size2D textSize = TextRendererBase.MeasureText(ownerControl.Text, C123.v128().TUYB(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000.0, true);
			// The callout's x offset is the measured width of the owner's text plus 6, so it sits
			// just past the text. For example, text 80 wide places it at 86, 3 units above.
			double calloutX = textSize.Width + 6.0;
			new QUes(ownerControl, QUes.CalloutId.PushPullDP, new dAPE(calloutX, -3.0), new dAPE(-QUes.AUev / 2.0, 10.0), EA1.HAL());
			Content.vOFS(ownerControl, notify: true);
		}
		/// <summary>
		/// Loads every control from Wgce(), or does nothing when Wgce() is null. The duration boxes
		/// are only disabled here, when their animation index is below 1. The easing lists are
		/// visible only for slide types. Compress controls are restored last through SelectShowType
		/// and UpdateCompressAnimation.
		/// </summary>
		protected override void tLKO()
		{
			if (Wgce() == null)
			{
				return;
			}
			valueContext = Wgce().lgEW();
			valueTextBox.Text = Wgce().igEe();
			optionCheckBox.Selected = Wgce().rgEp();
			repeatCheckBox.Selected = Wgce().Repeat;
			repeatCountBox.Value = Wgce().QgwN();
			repeatOptionCheckBox.Selected = Wgce().sgwI();
			visibilityDropDown.sOrk("");
			// The dropdown items are repopulated before the selection is restored, so the stored
			// index refers to the current list.
			visibilityDropDown.PONF(Wgce().agEo());
			visibilityDropDown.MOrh(Wgce().wgEf());
			showAnimationDropDown.MOrh(Wgce().lgEZ());
			showEasingDropDown.MOrh(Wgce().PgEK());
			showDurationBox.Text = Wgce().IgEk().ToString();
			if (Wgce().lgEZ() < 1)
			{
				showDurationBox.nO94(value: false);
			}
			// The animation index is cast straight to FadeEasingType, so the AllEasings item order
			// must match that enum.
			showEasingDropDown.Visible = IxConstants.IsSlideType((FadeEasingType)Wgce().lgEZ());
			hideAnimationDropDown.MOrh(Wgce().agEC());
			hideEasingDropDown.MOrh(Wgce().zgEP());
			hideDurationBox.Text = Wgce().jgE8().ToString();
			if (Wgce().agEC() < 1)
			{
				hideDurationBox.nO94(value: false);
			}
			hideEasingDropDown.Visible = IxConstants.IsSlideType((FadeEasingType)Wgce().agEC());
			bringToFrontCheckBox.Selected = Wgce().SgwU();
			compressValueContext = Wgce().hgwG();
			compressValueTextBox.Text = Wgce().ogww();
			SelectShowType(Wgce().ugwM(), Wgce().Vertical);
			UpdateCompressAnimation();
		}
		/// <summary>
		/// Chooses what to show from the position of the selected visibility item, counted from the
		/// end of the agEo() list. With 6 items, index 5 shows the value grid, and indices 3 or 2
		/// show the option checkbox and repeat panel. Changed is raised only when a visibility
		/// actually flips. The option text depends on which of the two option positions is
		/// selected.
		/// </summary>
		private void UpdateVisibilityControls()
		{
			int count = new List<string>(Wgce().agEo()).Count;
			bool showValue = visibilityDropDown.cOrm() == count - 1;
			bool showOption = visibilityDropDown.cOrm() == count - 3 || visibilityDropDown.cOrm() == count - 4;
			bool changed = false;
			if (valueGrid.Visible != showValue)
			{
				valueGrid.Visible = showValue;
				changed = true;
			}
			if (optionCheckBox.Visible != showOption)
			{
				optionCheckBox.Visible = showOption;
				// The repeat panel follows the option checkbox, but only when the checkbox's
				// visibility changes.
				repeatPanel.Visible = showOption;
				changed = true;
			}
			if (changed)
			{
				OnChanged(System.EventArgs.Empty);
			}
			if (visibilityDropDown.cOrm() == count - 3)
			{
				optionCheckBox.Text = sIVi.UIVh(ELQe.ULf1(186706));
			}
			else if (visibilityDropDown.cOrm() == count - 4)
			{
				optionCheckBox.Text = sIVi.UIVh(ELQe.ULf1(186756));
			}
		}
		/// <summary>
		/// ANzK, bNza and SNz7 report whether the option checkbox, the repeat option checkbox and
		/// the value grid are currently visible.
		/// </summary>
		public bool ANzK()
		{
			return optionCheckBox.Visible;
		}
		public bool bNza()
		{
			return repeatOptionCheckBox.Visible;
		}
		public bool SNz7()
		{
			return valueGrid.Visible;
		}
		private void UpdateCompressAnimation()
		{
			compressDurationBox.Value = Wgce().AgwH();
			compressEasingDropDown.MOrh(Wgce().MgwF());
		}
		/// <summary>
		/// Maps the stored flags to a ShowType: CompressVertical or CompressRight when compress is
		/// set, otherwise None. It selects the first matching dropdown item, and any index of zero
		/// or below selects item 0.
		/// </summary>
		private void SelectShowType(bool compress, bool vertical)
		{
			ShowTypeMatcher matcher = new ShowTypeMatcher();
			matcher.type = (compress ? (vertical ? ShowType.CompressVertical : ShowType.CompressRight) : ShowType.None);
			int index = mVap.BV7w<YOFg>(showTypeDropDown.Items, matcher.Matches);
			showTypeDropDown.MOrh((index > 0) ? index : 0);
		}
		private void VisibilityDropDown_Changed(object sender, r144 e)
		{
			if (Wgce() != null)
			{
				Wgce().EgEv(visibilityDropDown.cOrm());
			}
			UpdateVisibilityControls();
		}
		/// <summary>
		/// Before the new show animation is stored, an equal hide animation is moved to the same
		/// index, which keeps the two linked. The duration box is then enabled only for an index
		/// above 0. The easing list is shown only for slide types.
		/// </summary>
		private void ShowAnimationDropDown_Changed(object sender, r144 e)
		{
			if (Wgce() == null)
			{
				return;
			}
			using (sgcQ())
			{
				if (Wgce().lgEZ() == Wgce().agEC())
				{
					hideAnimationDropDown.MOrh(showAnimationDropDown.cOrm());
					hideDurationBox.nO94(Wgce().agEC() > 0);
				}
				Wgce().IgES(showAnimationDropDown.cOrm());
				showDurationBox.nO94(Wgce().lgEZ() > 0);
				showEasingDropDown.Visible = IxConstants.IsSlideType((FadeEasingType)Wgce().lgEZ());
			}
		}
		/// <summary>
		/// If show and hide easings were equal before this edit, the hide dropdown is moved along
		/// so they stay linked.
		/// </summary>
		private void ShowEasingDropDown_Changed(object sender, r144 e)
		{
			if (Wgce() == null)
			{
				return;
			}
			using (sgcQ())
			{
				if (Wgce().PgEK() == Wgce().zgEP())
				{
					hideEasingDropDown.MOrh(showEasingDropDown.cOrm());
				}
				Wgce().GgEl(showEasingDropDown.cOrm());
			}
		}
		/// <summary>
		/// If show and hide durations match before the edit, the hide box is copied too. For
		/// example, both at 500 and the user types 800: the hide box becomes 800, then the show
		/// duration is stored. Otherwise only the show duration is written.
		/// </summary>
		private void ShowDurationBox_Changed(object sender, System.EventArgs e)
		{
			if (Wgce() == null)
			{
				return;
			}
			using (sgcQ())
			{
				if (Wgce().IgEk() != Wgce().jgE8())
				{
					Wgce().ygE7(showDurationBox.Value);
					return;
				}
				hideDurationBox.Value = showDurationBox.Value;
				Wgce().ygE7(showDurationBox.Value);
			}
		}
		/// <summary>
		/// Stores the hide animation and applies the same enabling and visibility rules as the show
		/// side, without touching the show settings.
		/// </summary>
		private void HideAnimationDropDown_Changed(object sender, r144 e)
		{
			if (Wgce() != null)
			{
				Wgce().ggER(hideAnimationDropDown.cOrm());
				hideDurationBox.nO94(Wgce().agEC() > 0);
				hideEasingDropDown.Visible = IxConstants.IsSlideType((FadeEasingType)Wgce().agEC());
			}
		}
		private void HideEasingDropDown_Changed(object sender, r144 e)
		{
			if (Wgce() != null)
			{
				Wgce().AgE5(hideEasingDropDown.cOrm());
			}
		}
		private void HideDurationBox_Changed(object sender, System.EventArgs e)
		{
			if (Wgce() != null)
			{
				Wgce().mgEJ(hideDurationBox.Value);
			}
		}
		private void ValueTextBox_Changed(object sender, System.EventArgs e)
		{
			Wgce()?.DgEm(valueTextBox.Text, valueContext);
		}
		/// <summary>
		/// Opens the value editor through Qgcv with the current context and text. SetValue receives
		/// the result.
		/// </summary>
		private void ValueButton_Click(object sender, System.EventArgs e)
		{
			Qgcv(interiorManager, valueContext, valueTextBox.Text, mgcT: false, SetValue);
		}
		private void OptionCheckBox_Changed(object sender, System.EventArgs e)
		{
			Wgce().cgEz(optionCheckBox.Selected);
		}
		/// <summary>
		/// The repeat option checkbox is visible only while repeat is selected. Changed is raised
		/// because the panel layout changes.
		/// </summary>
		private void RepeatCheckBox_Changed(object sender, System.EventArgs e)
		{
			Wgce().Repeat = repeatCheckBox.Selected;
			repeatOptionCheckBox.Visible = repeatCheckBox.Selected;
			OnChanged(System.EventArgs.Empty);
		}
		private void RepeatCountBox_Changed(object sender, System.EventArgs e)
		{
			Wgce().ugwc(repeatCountBox.Value);
			// The label is formatted with the count read back from Wgce(), so it shows the stored
			// value rather than the raw box value.
			repeatOptionCheckBox.Text = sIVi.CIVm(ELQe.ULf1(186806), Wgce().QgwN());
		}
		private void RepeatOptionCheckBox_Changed(object sender, System.EventArgs e)
		{
			Wgce().Egwy(repeatOptionCheckBox.Selected);
		}
		private void BringToFrontCheckBox_Changed(object sender, System.EventArgs e)
		{
			Wgce().XgwO(bringToFrontCheckBox.Selected);
		}
		/// <summary>
		/// Reads the selected item's ShowType, derives the compress and vertical flags and stores
		/// both. It then shows or hides both compress panels to match and refreshes their contents.
		/// Changed is raised because the panel heights may differ.
		/// </summary>
		private void ShowTypeDropDown_Changed(object sender, r144 e)
		{
			ShowType type = ((FNaZ)showTypeDropDown.hOrQ()).INau();
			bool hide = type.Compress();
			bool vertical = type.Vertical();
			using (sgcQ())
			{
				Wgce().ygwq(hide);
				Wgce().Vertical = vertical;
				compressAnimationPanel.Visible = hide;
				compressPanel.Visible = hide;
				UpdateCompressAnimation();
				UpdateCompressControls();
				OnChanged(System.EventArgs.Empty);
			}
		}
		private void UpdateCompressControls()
		{
			// The distance items depend on the orientation, and the stored CompressDistance is
			// selected by its integer value. The enum order must therefore match the item order.
			compressDistanceDropDown.PONF(FNaU.aNa1.nNa3(a: true, Wgce().Vertical));
			compressDistanceDropDown.MOrh((int)Wgce().fgwB());
			compressValueTextBox.xUfe(GetCompressToolTip(Wgce().Vertical));
		}
		private string GetCompressToolTip(bool vertical)
		{
			// Joins three localized pieces, with the middle one chosen by orientation.
			return ELQe.ULf1(185998) + (vertical ? ELQe.ULf1(79938) : ELQe.ULf1(79924)) + ELQe.ULf1(186042);
		}
		private void CompressDistanceDropDown_Changed(object sender, r144 e)
		{
			// The selected index is cast straight to CompressDistance. The custom value control
			// appears only for Custom.
			Wgce().EgwY((CompressDistance)compressDistanceDropDown.cOrm());
			compressValueControl.Visible = Wgce().fgwB() == CompressDistance.Custom;
		}
		private void CompressValueTextBox_Changed(object sender, System.EventArgs e)
		{
			Wgce()?.kgEh(compressValueTextBox.Text, compressValueContext);
		}
		private void CompressValueButton_Click(object sender, c14w e)
		{
			Qgcv(interiorManager, compressValueContext, compressValueTextBox.Text, mgcT: false, SetCompressValue);
		}
		private void CompressEasingDropDown_Changed(object sender, r144 e)
		{
			Wgce().zgws(compressEasingDropDown.cOrm());
			// The compress duration is editable only when the stored easing index is above 0.
			compressDurationBox.nO94(Wgce().MgwF() > 0);
		}
		private void CompressDurationBox_Changed(object sender, System.EventArgs e)
		{
			Wgce().kgwT(compressDurationBox.Value);
		}
		/// <summary>
		/// Callback from the value editor. It adopts the returned context and text, then writes
		/// both to Wgce() together so they stay paired.
		/// </summary>
		private void SetValue(IyIH context, string text)
		{
			valueContext = context;
			valueTextBox.Text = text;
			Wgce().DgEm(valueTextBox.Text, valueContext);
		}
		/// <summary>
		/// Callback from the compress value editor, with the same adoption and write as SetValue.
		/// </summary>
		private void SetCompressValue(IyIH context, string text)
		{
			compressValueContext = context;
			compressValueTextBox.Text = text;
			Wgce().kgEh(compressValueTextBox.Text, compressValueContext);
		}
		/// <summary>
		/// Holds the target ShowType so Matches can be passed as a predicate when searching the
		/// dropdown items.
		/// </summary>
		private sealed class ShowTypeMatcher
		{
			public ShowType type;

			internal bool Matches(YOFg item)
			{
				return ((FNaZ)item).INau() == type;
			}
		}
	}
}
