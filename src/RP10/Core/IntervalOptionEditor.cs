/*
 * Pairs a check box with a numeric field and copies each change straight into OptionEnabled and
 * Interval. Those properties have private setters, so in the shown code only these two handlers
 * update them.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using EditorPanel = H4h.k4c;
using LabelControl = V0H.TextLabel;
using LayoutChild = GnV.JnP;
using LocalizedStrings = hVv.VV2;
using NumericField = R0q.G07;
using OptionCheckBox = Htz.utm;
using StackLayout = VnM.jni;

namespace RP10.Core
{
    using StringTable = wxDc.FxDB;
	public class IntervalOptionEditor : EditorPanel
	{
		private OptionCheckBox optionCheckBox;
		private NumericField intervalField;
		private bool optionEnabled;
		/// <summary>
		/// Holds the current interval, updated on every field change rather than only when the
		/// dialog closes.
		/// </summary>
		private int interval;

		private void BuildLayout()
		{
			StackLayout layout = new StackLayout(true, 0d, true, (IEnumerable<LayoutChild>)null);
			layout.zsCZ(5d);

			optionCheckBox = new OptionCheckBox("", ControlSize.Regular, true, false, false, true);
			optionCheckBox.Text = LocalizedStrings.DT1g(StringTable.bJku(131692));

			StackLayout intervalRow = new StackLayout(true, 0d, true, (IEnumerable<LayoutChild>)null);
			intervalRow.Vertical = false;
			intervalRow.zsCZ(5d);

			LabelControl beforeLabel = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			beforeLabel.Text = LocalizedStrings.DT1g(StringTable.bJku(131724));

			intervalField = new NumericField(true);
			intervalField.jvpI(5d);
			intervalField.gvpC(60d);
			intervalField.Width = 30d;

			LabelControl afterLabel = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			afterLabel.Text = LocalizedStrings.DT1g(StringTable.bJku(131758));

			// The controls take their starting values before the change handlers are attached, so
			// these first assignments cannot run OnOptionChanged or OnIntervalChanged.
			optionCheckBox.Selected = OptionEnabled;
			intervalField.Value = Interval;
			optionCheckBox.Av6m(new EventHandler(OnOptionChanged));
			intervalField.pvXv(new EventHandler(OnIntervalChanged));

			intervalRow.AddControls(new LayoutChild[] { beforeLabel, intervalField, afterLabel });
			layout.AddControls(new LayoutChild[] { optionCheckBox, intervalRow });
			Content = layout;
		}

		private void OnOptionChanged(object sender, EventArgs e)
		{
			OptionEnabled = optionCheckBox.Selected;
		}

		private void OnIntervalChanged(object sender, EventArgs e)
		{
			// The explicit cast drops any fractional part of the field's value, so Interval always
			// holds a whole number.
			Interval = (int)intervalField.Value;
		}

		public bool OptionEnabled
		{
			get
			{
				return this.optionEnabled;
			}
			private set
			{
				this.optionEnabled = value;
			}
		}

		public int Interval
		{
			get
			{
				return this.interval;
			}
			private set
			{
				this.interval = value;
			}
		}

		/// <summary>
		/// Has the EventHandler signature, so it can be attached to an event to move the keyboard
		/// focus to the interval field.
		/// </summary>
		private void FocusInterval(object sender, EventArgs e)
		{
			intervalField.Focus();
		}
	}
}
