/*
 * Shows a caption label and a check box in one row, with the box mirroring a stored application
 * flag in inverted form. The box starts from XMQR, and each selection change is passed to hMQx,
 * which writes the flag back.
 */
using System;
using System.Collections.Generic;

namespace Kb7
{
	public class ebQ : H4h.k4c
	{
		//Instance fields
		private V0H.TextLabel captionLabel;

		private Htz.utm optionCheckBox;

		private void BuildLayout()
		{
			VnM.jni row = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			row.zsCZ(20d);

			this.captionLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

			Htz.utm checkBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			checkBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177384));
			this.optionCheckBox = checkBox;
			this.optionCheckBox.Selected = this.XMQR();
			this.optionCheckBox.Av6m(new EventHandler(this.OnSelectionChanged));

			row.AddControls(new GnV.JnP[]
			{
				this.captionLabel,
				this.optionCheckBox
			});
			Content = row;
		}

		//EVENT HANDLERS
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			this.hMQx(this.optionCheckBox.Selected);
		}

		/// <summary>
		/// Negates the stored flag, and hMQx applies the same negation, so a read after a write
		/// returns the value that was written.
		/// </summary>
		public bool XMQR()
		{
			return !ets.AppSettings.UvFS();
		}

		public void hMQx(bool value)
		{
			ets.AppSettings.xvFn(!value);
		}
	}
}
