/*
 * Two list styles: List at 0 (the default) and Combo at 1.
 */
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.Platform.Component.Commands
{
    public enum ListStyle
    {
        List,
        Combo
	}
}
