/*
 * Holds an ordered list of icon, text and value entries, a fixed width of 200 and a selected value
 * that callers set freely; AddItem appends entries in call order and keeps duplicates.
 */
using System.Collections.Generic;
using Quaratia.Platform.Component.Commands;
using ImageValues;

namespace ImageValueLists;

public class ImageValueListCommand : CommandModel.Command
{
	private readonly List<ImageValueItem> items;

	private readonly int width;

	private object selectedValue;

	public int Width => width;

	public IEnumerable<ImageValueItem> Items => items;

	public object SelectedValue
	{
		get
		{
			return selectedValue;
		}
		set
		{
			selectedValue = value;
		}
	}

	public ImageValueListCommand()
		: base(CommandType.ImageValueList)
	{
		dLvA.DLvO.MTTr();
		items = new List<ImageValueItem>();
		width = 200;
	}

	public void AddItem(EAkj.xAkT icon, string text, object value)
	{
		// Starts from default, so any field not set below keeps its default value.
		ImageValueItem item = default(ImageValueItem);
		item.Icon = icon;
		item.Text = text;
		item.Value = value;
		items.Add(item);
	}
}
