/*
 * A Button command whose Value setter accepts only booleans and drops false, so once the
 * constructor sets it true it stays true through this setter.
 */
using System;
using Quaratia.Platform.Component.Commands;
using FHt;
using fraD;
using crkW = Quaratia.Commands.Shortcuts.CommandShortcut;
using crkO = Quaratia.Commands.Command;

namespace urk9
{
	public class EditCommand : crkO
	{
		public EditCommand(crkW shortcut = null, crkW altShortcut = null, params crkW[] altShortcuts)
			: base(CommandType.Button)
		{
			Shortcut = shortcut;
			XcoJ(altShortcut);
			// Extra shortcuts reach AddShortcut through jHD.y21F only when the array is non-null
			// and jHD.F2en accepts it.
			if (altShortcuts != null && jHD.F2en<crkW>(altShortcuts))
			{
				jHD.y21F<crkW>(altShortcuts, AddShortcut);
			}
			base.Value = true;
		}

		public override object Value
		{
			set
			{
				// Non-boolean values throw InvalidOperationException.
				if (!(value is bool))
				{
					throw new InvalidOperationException(xraI.qESJ(545852));
				}
				if ((bool)value)
				{
					base.Value = value;
				}
			}
		}

		private void AddShortcut(crkW shortcut)
		{
			lcod().Add(shortcut);
		}
	}
}
