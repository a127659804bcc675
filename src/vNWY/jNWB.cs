/*
 * Holds one numeric field whose text is copied into the text field on every edit. MaxLength reads
 * and writes that same text as an integer limit, where empty text means no limit.
 */
namespace vNWY
{
	using AIVB;

	public class jNWB : CNUY.lNUB
	{
		private mUmu.NumericTextBox valueBox;
		// backing field
		private string text;

		private void InitializeControls()
		{
			var panel = new WUWq.GridDefinition();
			panel.iUWR(new[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			panel.bUWD(new[] { iU02.GridSize.VUWy });
			panel.pUWp(5d);
			var label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Text = sIVi.UIVh(lLQ0.ELQe.ULf1(85784))
			};
			valueBox = new mUmu.NumericTextBox(true){Width=115d};
			valueBox.Text = ANWw();
			valueBox.FUv8(new System.EventHandler(OnValueChanged));
			panel.WOFX(new XOFN.YOFg[] { label, valueBox });
			Content = panel;
		}

		private void OnValueChanged(object sender, System.EventArgs e)
		{
			lNWt(valueBox.Text);
		}

		private void OnShown(object sender, System.EventArgs e)
		{
			valueBox.Focus();
			valueBox.SelectAll();
		}

		public string ANWw() => text;

		public void lNWt(string value) { text = value; }

		public int MaxLength {
			// Empty or unparsable text yields int.MaxValue, and negative numbers are raised to 0.
			// For example, "" and "abc" give int.MaxValue, "-3" gives 0, and "40" gives 40.
			get{int length=int.MaxValue; try {if(ANWw().Length > 0)length=int.Parse(ANWw());} catch {length=int.MaxValue;} return global::Utilities.Numerics.NumericExtensions.Max(length,0);}
			// int.MaxValue is stored as empty text so that it reads back as no limit. The box is
			// then updated to match, so valueBox must already exist when this setter runs.
			set { lNWt(value.ToString()); if (value == int.MaxValue) { lNWt(""); } valueBox.Text = ANWw(); }
		}
	}
}
