/*
 * Shows Windows Forms help through one hidden form, which is created on first use and then reused
 * as the owner of every help window.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace lpo;

public class DpY
{
    private static Form helpParentForm;

    internal static DpY currentInstance;

    [SpecialName]
    private static Form GetHelpParentForm()
    {
        if (helpParentForm == null)
        {
            // CreateControl builds the window handle without showing the form.
            helpParentForm = new Form();
            ((Control)helpParentForm).CreateControl();
        }

        return helpParentForm;
    }

    public static void OTyX(object a, HelpNavigator b, object c)
    {
        // The cast makes a non-string help path throw InvalidCastException.
        Help.ShowHelp(GetHelpParentForm(), (string)a, b, c);
    }

    public DpY()
    {
        VxDz.txDm.oWct5B();
    }

    internal static bool IsInstanceMissing()
    {
        return currentInstance == null;
    }

    internal static DpY GetCurrentInstance()
    {
        return currentInstance;
    }
}
