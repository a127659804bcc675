/*
 * Opens Windows Forms help for a URL, using one hidden form, created on first use and then reused,
 * as the help window's owner.
 */
using System.Windows.Forms;

namespace Ho9
{
	public class HelpLauncher
	{
		private static Form helpOwner;

		private static Form HelpOwner
		{
			get
			{
				if (helpOwner == null)
				{
					helpOwner = new Form();
					helpOwner.CreateControl();
				}
				return helpOwner;
			}
		}

		public static void ShowHelp(object url, HelpNavigator navigator, object parameter)
		{
			// The cast throws InvalidCastException when url is not a string.
			Help.ShowHelp(HelpOwner, (string)url, navigator, parameter);
		}
	}
}
