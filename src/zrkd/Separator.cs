/*
 * An hrkq item with a settable z-index and a Location; Create sets the text, passes the command to
 * ScQN and sets the z-index.
 */
using Quaratia.Platform.Component.Menus;
using DrkD;
using urkG;

namespace zrkd
{
	public class Separator : hrkq
	{
		private int _zIndex;
		private readonly MenuItemLocation _location;

		public int ZIndex
		{
			get
			{
				return _zIndex;
			}
			set
			{
				_zIndex = value;
			}
		}

		public MenuItemLocation Location => _location;

		/// <summary>
		/// text must be a string and command an irkI, or null; otherwise the casts throw
		/// InvalidCastException.
		/// </summary>
		public static Separator Create(object text, object command, int zIndex = 0)
		{
			Separator separator = new Separator();
			separator.Text = (string)text;
			separator.ScQN((irkI)command);
			separator.ZIndex = zIndex;
			return separator;
		}
	}
}
