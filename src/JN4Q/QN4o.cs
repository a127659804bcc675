/*
 * Edits the popup placement of a link window action: a check box for centering and four numeric
 * boxes for left, top, width and height. Each handler writes its control's value straight into the
 * action's popup. The constructor builds the controls first, then copies the popup's stored values
 * into them under the isLoading flag, so the handlers run but do not report a change. Centering
 * disables the left and top boxes, and loading sets the check box too, so those boxes open with
 * the enabled state that matches the stored setting.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.DocumentModel;

namespace JN4Q
{
	public class QN4o : hOM0.wOMe
	{
		private IxPopup GetPopup()
		{
			return action.Popup;
		}

		public QN4o(Quaratia.DocumentModel.Interaction.IxLinkWindowAction linkWindowAction)
			: base(true, 0.0, true, null)
		{
			// Must run before the values are loaded, because the check box and the four numeric
			// boxes are only created inside BuildLayout.
			BuildLayout();
			// Loading the values fires the change handlers; this flag stops those handlers from
			// calling OnActionChanged while the editor is only showing the stored state.
			isLoading = true;
			action = linkWindowAction;
			centerWindowCheckBox.Selected = action.Popup.PopupCenterWindow;
			leftBox.Value = action.Popup.PopupLeft;
			topBox.Value = action.Popup.PopupTop;
			widthBox.Value = action.Popup.PopupWidth;
			heightBox.Value = action.Popup.PopupHeight;
			isLoading = false;
		}
	
		private void BuildLayout()
		{
			WUWq.GridDefinition grid = new WUWq.GridDefinition(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy
			}, new iU02.GridSize[]
			{
				iU02.GridSize.PUWI,
				iU02.GridSize.PUWI
			});
			grid.EUW5(4.0);
			grid.PUWJ(18.0);
			IOM4(14.0);
			// Each ENaq call creates a labelled row and hands its numeric box back through the out
			// parameter, which is how the four box fields get assigned.
			grid.WOFX(new XOFN.YOFg[]
			{
				FNaU.aNa1.ENaq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62102)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)), out leftBox),
				FNaU.aNa1.ENaq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62690)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)), out topBox),
				FNaU.aNa1.ENaq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98704)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)), out widthBox),
				FNaU.aNa1.ENaq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(98718)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)), out heightBox)
			});
			centerWindowCheckBox = CreateCheckBox(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62086)));
			// Handlers are attached only after every control exists, since each handler reads its
			// own control and the centering handler also touches the left and top boxes.
			centerWindowCheckBox.uUtw(OnCenterWindowChanged);
			leftBox.AddTextEdited(OnLeftChanged);
			topBox.AddTextEdited(OnTopChanged);
			widthBox.AddTextEdited(OnWidthChanged);
			heightBox.AddTextEdited(OnHeightChanged);
			WOFX(new XOFN.YOFg[]
			{
				grid,
				centerWindowCheckBox
			});
		}

		private HUwh.IUwm CreateCheckBox(string text)
		{
			HUwh.IUwm checkBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			checkBox.Text = text;
			checkBox.UO9S(true);
			checkBox.zUtG(Quaratia.Platform.ControlSize.Small);
			checkBox.Font = B12G.C123.v128().TUYB();
			return checkBox;
		}

		private void OnCenterWindowChanged(object sender, EventArgs e)
		{
			GetPopup().PopupCenterWindow = centerWindowCheckBox.Selected;
			// Left and top are only used when the window is not centered, so checking the box
			// greys them out; width and height stay editable either way.
			bool positionEnabled = !centerWindowCheckBox.Selected;
			topBox.nO94(positionEnabled);
			leftBox.nO94(positionEnabled);
			// Only a change made by the user, not one made during loading, calls OnActionChanged.
			if (!isLoading)
			{
				action.OnActionChanged();
			}
		}

		private void OnLeftChanged(object sender, EventArgs e)
		{
			// The popup is written even while loading, which just stores back the value that was
			// read from it.
			GetPopup().PopupLeft = leftBox.Value;
			if (!isLoading)
			{
				action.OnActionChanged();
			}
		}

		private void OnTopChanged(object sender, EventArgs e)
		{
			GetPopup().PopupTop = topBox.Value;
			if (!isLoading)
			{
				action.OnActionChanged();
			}
		}

		private void OnWidthChanged(object sender, EventArgs e)
		{
			GetPopup().PopupWidth = widthBox.Value;
			if (!isLoading)
			{
				action.OnActionChanged();
			}
		}

		private void OnHeightChanged(object sender, EventArgs e)
		{
			GetPopup().PopupHeight = heightBox.Value;
			if (!isLoading)
			{
				action.OnActionChanged();
			}
		}

		private HUwh.IUwm centerWindowCheckBox;

		private mUmu.NumericTextBox leftBox;

		private mUmu.NumericTextBox topBox;

		private mUmu.NumericTextBox widthBox;

		private mUmu.NumericTextBox heightBox;

		private readonly Quaratia.DocumentModel.Interaction.IxLinkWindowAction action;

		private bool isLoading = false;
	}
}
