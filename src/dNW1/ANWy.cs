/*
 * Shows a check box and a numeric field limited to 5 through 60, with a unit label beside the
 * field. Both controls start from the isChecked and spinnerValue fields. Each later edit is
 * written straight back through the change handlers, so tNWq and hNWs report the last edit without
 * waiting for the dialog to close.
 */
namespace dNW1
{
	using AIVB;

	public class ANWy : CNUY.lNUB
	{
		// backing field
		private bool isChecked;
		// backing field
		private int spinnerValue;

		private HUwh.IUwm enabledCheckBox;
		private mUmu.NumericTextBox valueSpinner;

		private void InitializeControls()
		{
			var mainPanel = new hOM0.wOMe(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
			mainPanel.IOM4(5d);
			enabledCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
			{
				Text = sIVi.UIVh(lLQ0.ELQe.ULf1(130456))
			};
			var valueRow = new hOM0.wOMe(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null){Vertical = false};
			valueRow.IOM4(5d);
			var valueLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) {
				Text = sIVi.UIVh(lLQ0.ELQe.ULf1(130488))
			};
			valueSpinner = new mUmu.NumericTextBox(true);
			valueSpinner.SetMinimum(5d);
			valueSpinner.SetMaximum(60d);
			valueSpinner.Width = 30d;
			var unitLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true){
				Text = sIVi.UIVh(lLQ0.ELQe.ULf1(130522))
			};
			// Initial values are assigned before the handlers are attached, so change events
			// raised by these assignments do not reach the setters.
			enabledCheckBox.Selected = tNWq();
			valueSpinner.Value = hNWs();
			enabledCheckBox.uUtw(new System.EventHandler(OnCheckedChanged));
			valueSpinner.AddTextEdited(new System.EventHandler(OnValueChanged));
			valueRow.WOFX(new XOFN.YOFg[] { valueLabel, valueSpinner, unitLabel });
			mainPanel.WOFX(new XOFN.YOFg[] { enabledCheckBox, valueRow });
			Content = mainPanel;
		}

		private void OnCheckedChanged(object sender, System.EventArgs e)
		{
			SetChecked(enabledCheckBox.Selected);
		}

		private void OnValueChanged(object sender, System.EventArgs e)
		{
			// The cast drops any fraction: 12.7 is stored as 12.
			SetSpinnerValue((int)valueSpinner.Value);
		}

		public bool tNWq() => isChecked;

		private void SetChecked(bool value) { isChecked = value; }

		public int hNWs() => spinnerValue;

		private void SetSpinnerValue(int value) { spinnerValue = value; }

		/// <summary>
		/// Puts keyboard focus in the number field once the page is shown.
		/// </summary>
		private void OnShown(object sender, System.EventArgs e)
		{
			valueSpinner.Focus();
		}
	}
}
