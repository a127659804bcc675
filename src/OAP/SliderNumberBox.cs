/*
 * Pairs a slider and a number box in a horizontal row, sharing one min/max range and the
 * name-based tooltip, and keeps their values in step both ways. A number box change writes the
 * slider under updatingFromNumberBox, so the slider's change handler does not copy the value back.
 * Slider value changes, loss of focus and active-state changes flow into the number box, and
 * sliderFirst sets which control comes first.
 */
using System;
using GnV;
using hnq;
using hVv;
using Ina;
using SxQx = global::Quaratia.RectD;
using R0q;
using wxDc;

namespace OAP
{
	public class SliderNumberBox : VnM.jni
	{
		public readonly G07 Slider;

		public readonly Gn7 NumberBox;

		/// <summary>
		/// True only while NumberBox_ValueChanged is writing Slider.Value.
		/// </summary>
		private bool updatingFromNumberBox;

		public SliderNumberBox(string name, double minValue, double maxValue, double decimals, bool showLabel, double maxWidth, double additionalKeyboardIncrement = 1.0, bool sliderFirst = false, double numberTextWidth = 122.0)
			: base(true, 0.0, true, null)
		{
			Vertical = false;
			zsCZ(8.0);
			G07 slider = new G07(true);
			slider.Avp8(true);
			slider.jvpI(minValue);
			slider.gvpC(maxValue);
			slider.Qs8T(false);
			slider.Text = FxDB.bJku(32346);
			slider.Width = maxWidth;
			slider.Margin = new SxQx(0.0, 0.0, 0.0, 2.0);
			slider.ToolTip = VV2.DT1g(name);
			slider.GvLq(showLabel ? FxDB.bJku(19288) : "");
			slider.nvpL(additionalKeyboardIncrement);
			Slider = slider;
			xnu numberBox = new xnu();
			numberBox.MslS(minValue);
			numberBox.Qsle(maxValue);
			numberBox.qslj(decimals);
			numberBox.Width = numberTextWidth;
			numberBox.ToolTip = VV2.DT1g(name);
			NumberBox = numberBox;
			this.AddControls(sliderFirst ? new JnP[2] { Slider, NumberBox } : new JnP[2] { NumberBox, Slider });
			NumberBox.LsZt(NumberBox_ValueChanged);
			Slider.AddActiveChangedHandler(Slider_Stepped);
			Slider.LostFocus += Slider_ValidationPerformed;
			Slider.pvXv(Slider_ValueChanged);
		}

		private void Slider_ValueChanged(object sender, EventArgs e)
		{
			if (updatingFromNumberBox)
			{
				return;
			}
			// A slider change is copied only while the slider's text is not empty.
			if (!global::MelsaVan.StringExtensions.IsEmpty(Slider.Text))
			{
				NumberBox.Value = Slider.Value;
			}
		}

		private void NumberBox_ValueChanged(object sender, EventArgs e)
		{
			// The flag is set before the write and cleared after it, so the change raised by the
			// slider returns early.
			updatingFromNumberBox = true;
			Slider.Value = NumberBox.Value;
			updatingFromNumberBox = false;
		}

		private void Slider_Stepped(object sender, EventArgs e)
		{
			NumberBox.SetActive(Slider.IsEffectivelyActive());
		}

		private void Slider_ValidationPerformed(object sender, EventArgs e)
		{
			// On losing focus the slider value is copied without the empty-text check.
			NumberBox.Value = Slider.Value;
		}
	}
}
