using System;

namespace GnV
{
	/// <summary>
	/// The key-up and text-input hooks the host (tn0.Vnt) calls on the element that has the
	/// keyboard focus; subclasses override them.
	/// </summary>
	public partial class JnP : IDisposable
	{
		/// <summary>
		/// A key went up while the element had the keyboard focus.
		/// </summary>
		protected internal virtual void iC4U(Cvq.gv7 e)
		{
		}

		/// <summary>
		/// Text was typed while the element had the keyboard focus.
		/// </summary>
		protected internal virtual void BCUL(UvM.vvi e)
		{
		}
	}
}
