/*
 * Command kinds take explicit values 0 to 14 and None takes -1, so default(CommandType) is Button,
 * not None.
 */
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.Platform.Component.Commands
{
    public enum CommandType
    {
		None = -1,
		Button = 0,
		Check = 1,
		SplitButton = 2,
		Spin = 3,
		List = 4,
		ValueList = 5,
		ColorSelect = 6,
		FontList = 7,
		StaticText = 8,
		ImageValueList = 9,
		ContextMenu = 10,
		RectangleF = 11,
		Arg = 12,
		IxStyleEdit = 13,
		DropDownButton = 14
    }
}
