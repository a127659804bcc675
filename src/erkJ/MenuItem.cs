/*
 * An hrkq item with a visibility flag and a z-index, plus two factories that build an hrkq array
 * and hand it to dcLr. Create builds the array with hrkq.EcQK from untyped arguments and the
 * command dictionary, and FromCommands builds it from a command list with hrkq.dcQf.
 */
using System.Collections.Generic;
using System.Linq;
using DrkD;
using urkG;

namespace erkJ
{
	public class MenuItem : hrkq
	{
		private bool _visible;
		private int _zIndex;

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}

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

		public MenuItem(string text = null, int zIndex = 0)
			: base(null, null, null)
		{
			// New items start visible, and all three base arguments are null.
			Visible = true;
			Text = text;
			ZIndex = zIndex;
		}

		public static MenuItem Create(object text, object items, Dictionary<string, irkI> commands, object first, object second, int zIndex = 0)
		{
			hrkq[] array = hrkq.EcQK(items, commands, first, second);
			// text must be a string or null, or the cast throws; the z-index starts at 0 and is
			// then replaced with zIndex.
			MenuItem menuItem = new MenuItem((string)text, 0);
			menuItem.dcLr(array);
			menuItem.ZIndex = zIndex;
			return menuItem;
		}

		public static MenuItem FromCommands(object text, List<irkI> commands, int zIndex = 0)
		{
			MenuItem menuItem = new MenuItem((string)text, 0);
			menuItem.dcLr(hrkq.dcQf(commands).ToArray());
			menuItem.ZIndex = zIndex;
			return menuItem;
		}
	}
}
