using System;
using Quaratia.Platform.Component.Commands;

namespace ContextMenus;

public class ContextMenuCommand : CommandModel.Command
{
	private lMoT.MMoH menu;

	public lMoT.MMoH Menu
	{
		get
		{
			return menu;
		}
		set
		{
			menu = value;
		}
	}

	/// <summary>
	/// The setter rejects any value that is not an global::Menus.MenuItem, including null, and throws before
	/// base.Value is assigned, so the stored value stays as it was.
	/// </summary>
	public override object Value
	{
		set
		{
			if (!(value is global::Menus.MenuItem))
			{
				throw new InvalidOperationException("Value must be a Boolean.");
			}
			base.Value = value;
		}
	}

	public ContextMenuCommand()
		: base(CommandType.ContextMenu)
	{
		dLvA.DLvO.MTTr();
	}
}
