/*
 * Opens help content through Help.ShowHelp, using one form that is created on first use, never
 * shown, and reused as the owner of every help window.
 */
using System.Windows.Forms;
using dLvA;

namespace Universe
{
  public class HelpLauncher
  {
    private static Form helpOwner;

    private static Form HelpOwner
    {
      get
      {
        if (HelpLauncher.helpOwner == null)
        {
          HelpLauncher.helpOwner = new Form();
          HelpLauncher.helpOwner.CreateControl();
        }
        return HelpLauncher.helpOwner;
      }
    }

    public static void ShowHelp(object url, HelpNavigator navigator, object parameter)
    {
      // The url argument must hold a string (or null), or the cast throws InvalidCastException.
      Help.ShowHelp((Control) HelpLauncher.HelpOwner, (string) url, navigator, parameter);
    }

    public HelpLauncher()
    {
      dLvA.DLvO.MTTr();
    }
  }
}
