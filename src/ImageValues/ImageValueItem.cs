/*
 * Value type pairing an icon and text with an arbitrary object value; each property simply reads
 * or writes its field.
 */
namespace ImageValues;

public struct ImageValueItem
{
	private EAkj.xAkT icon;

	private string text;

	private object value;

	public EAkj.xAkT Icon
	{
		get
		{
			return icon;
		}
		set
		{
			icon = value;
		}
	}

	public string Text
	{
		get
		{
			return text;
		}
		set
		{
			text = value;
		}
	}

	public object Value
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = value;
		}
	}
}
