/*
 * Sets up a toggle button as a radio button that cannot be indeterminate, shows the radio glyph
 * and reports its control type as RadioButton.
 */
using Quaratia.Platform;

namespace Quaratia.Controls
{
	public class RadioButtonControl : ToggleButton
	{
		public RadioButtonControl(string text = "", ControlSize size = ControlSize.Regular, bool enabled = true, bool isChecked = false, bool wrapText = false, bool autoSize = true) : base(text, size, enabled, isChecked, wrapText, autoSize)
		{
			SetIndeterminateAllowed(false);
			SetGlyph(ToggleGlyph.Radio);
			// Refreshes after both settings so the new glyph is drawn.
			RefreshAppearance();
		}

		protected override ControlType GetControlType()
		{
			return(ControlType.RadioButton);
		}
	}
}
