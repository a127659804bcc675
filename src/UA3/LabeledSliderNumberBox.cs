/*
 * Shows a 65-wide micro text label beside an unlabelled SliderNumberBox whose slider is 37 wide;
 * Value reads from the number box and writes to both controls.
 */
using Quaratia.Platform;
using GnV;
using hVv;
using OAP;
using V0H;

namespace UA3
{
	public class LabeledSliderNumberBox : VnM.jni
	{
		public SliderNumberBox Input;

		public double Value
		{
			get
			{
				return Input.NumberBox.Value;
			}
			set
			{
				Input.Slider.avp1(value);
				// Setting the number box also runs its change handler, which writes Slider.Value
				// again.
				Input.NumberBox.Value = value;
			}
		}

		public LabeledSliderNumberBox(string name, string label, double minValue, double maxValue, double decimals, double value, double additionalKeyboardIncrement = 0.01)
			: base(true, 0.0, true, null)
		{
			// label goes in as the inner name, so it becomes the tooltip source, while name
			// becomes the label text.
			Input = new SliderNumberBox(label, minValue, maxValue, decimals, showLabel: false, 37.0, additionalKeyboardIncrement);
			Vertical = false;
			Input.Slider.hvp5(false);
			TextLabel val = new TextLabel(VV2.DT1g(name), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			val.JvrU(ControlSize.Micro);
			val.Width = 65.0;
			this.AddControls(new JnP[2] { val, Input });
			this.Value = value;
		}
	}
}
