/*
 * Flags 1 to 32 are single bits, while Error, at 16960, shares no bit with any of them.
 */
using System;

namespace Quaratia.Platform
{
	[Flags]
	public enum ControlState
	{
		Normal = 0,
		MouseOver = 1,
		Selected = 2,
		Disabled = 4,
		Captured = 8,
		Focused = 16,
		Defaulted = 32,
		Error = 16960
	}
}
