/*
 * A command that displays text. Its value must be a string, and it has a border flag that is
 * stored without raising any event.
 */
using System;
using Quaratia.Platform.Component.Commands;

namespace Quaratia.Platform.Component.Commands
{
	public class StaticTextCommand : BasicCommand
	{
		private bool showBorder;

		public StaticTextCommand(string value = "", int width = 150)
			: base(CommandType.StaticText)
		{
			// This assignment goes through the override below, so a null value throws.
			this.Value = value;
		}

		public override object Value
		{
			set
			{
				if (value is string)
					base.Value = value;
				else
					throw new InvalidOperationException("StaticTextCommand.Value: It has to be string.");
			}
		}

		public bool ShowBorder
		{
			get
			{
				return this.showBorder;
			}
			set
			{
				this.showBorder = value;
			}
		}
	}
}
