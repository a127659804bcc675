/*
 * Event arguments carrying one hrkq item, set in the constructor and returned by MenuItem().
 */
using System;
using urkG;

namespace Trku
{
	public class MenuItemClickedEventArgs : EventArgs
	{
		private readonly hrkq _menuItem;

		public hrkq MenuItem()
		{
			return _menuItem;
		}

		public MenuItemClickedEventArgs(hrkq menuItem)
		{
			_menuItem = menuItem;
		}
	}
}
