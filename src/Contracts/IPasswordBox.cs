/*
 * Password control built on IPlatformControl and IDisposable: it gets or sets the text, clears or
 * selects it, takes a write-only FontSpec font, attaches an fABu owner view and adds or removes
 * change handlers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using KABK;
using FontServices;

namespace Contracts
{
	public interface IPasswordBox : IPlatformControl, IDisposable
	{
		string Password
		{
			get;
			set;
		}

		void ClearPassword();

		void SelectPassword();

		FontSpec Font
		{
			set;
		}

		void SetOwnerView(fABu value);

		void AddPasswordChanged(EventHandler value);

		void RemovePasswordChanged(EventHandler value);
	}
}
