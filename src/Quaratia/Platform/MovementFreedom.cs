using System;

namespace Quaratia.Platform
{
	/// <summary>
	/// This indicates which axis on an object (or group of objects) can be freely moved by the mouse.
	/// </summary>
	[Flags]
	public enum MovementFreedom
	{
		/// <summary>
		/// The low bits hold free axes; bit 16 and above hold the Semi forms.
		/// </summary>
		None = 0x00,
		Horizontal = 0x01,
		Vertical = 0x02,
		All = Horizontal | Vertical,
		/// <summary>
		/// SemiHorizontal equals Semi, so the two names compare equal.
		/// </summary>
		Semi = 1 << 16, //Semi and SemiHorizontal are intentionally the same
		SemiHorizontal = Semi,
		/// <summary>
		/// SemiVertical is Semi &lt;&lt; 1, the bit 1 &lt;&lt; 17.
		/// </summary>
		SemiVertical = Semi << 1,
		/// <summary>
		/// AllAutoFit combines both Semi bits with Horizontal and Vertical.
		/// </summary>
		AllAutoFit = Semi | SemiVertical | All //'All' with an Autofit attached.
	}
}
