/*
 * A command of type ImageValueList holding icon/text/value options in the order added. Its
 * selected value is stored apart from Command.Value.
 */
using System.Collections.Generic;
using Quaratia.Commands.Options;
using Quaratia.Platform.Component.Commands;

namespace Quaratia.Commands.Models {
	public class ImageValueList : Command
	{
		public ImageValueList() : base(CommandType.ImageValueList) 
		{
		}

		public int Width => 200;

		readonly List<ImageValueOption> items = new List<ImageValueOption>();

		/// <summary>
		/// Appends with no duplicate check.
		/// </summary>
		public void AddItem(
			BrbP.Jrb4 a,
			string b,
			object v
			)
		{
			var apc = new ImageValueOption();
			apc.Icon = a;
			apc.Text = b;
			apc.Value = v;
			items.Add(apc);
		}

		public IEnumerable<ImageValueOption> Items => items;

		public object? GetSelectedValue()
		{
		    return selectedValue;
		}

		/// <summary>
		/// Not checked against Items, and no events are raised.
		/// </summary>
		public void SetSelectedValue(object v)
		{
			selectedValue = v;
		}

        private object? selectedValue;
	}
}
