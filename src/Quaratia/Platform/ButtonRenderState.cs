/*
 * Single-bit flags from 1 to 64; no named member is 0.
 */
using System;

namespace Quaratia.Platform
{
	[Flags]
	public enum ButtonRenderState
	{
		Disabled = 1,
		Normal = 2,
		MouseOver = 4,
		Capture = 8,
		Default = 16,
		Selected = 32,
		Focused = 64
	}
}
