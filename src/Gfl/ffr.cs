using Quaratia.Platform.WindowlessControls;

namespace Gfl
{
    /// <summary>
    /// The primary button of build C's dialogs (their OK button and the main action of wizard and
    /// account pages): a button drawn in the primary button style unless the caller sets another.
    /// </summary>
    public class ffr : Eff.wfO
    {
        public ffr()
        {
            VxDz.txDm.oWct5B();
            EsQz(CustomDrawType.PrimaryButton);
        }
    }
}
