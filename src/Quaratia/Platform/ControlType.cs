/*
 * Eleven control kinds numbered 0 to 10: buttons, toggles, a grid header and text inputs.
 */
namespace Quaratia.Platform
{
	public enum ControlType
	{
		Button,
		ButtonGroup,
		PlusMinusButton,
		SplitButton,
		DropDownButton,

		Checkbox,
		RadioButton,

		GridHeader,

		TextBox,
		DropDownList,
		ComboBox
	}
}
