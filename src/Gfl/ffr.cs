using Quaratia.Platform.WindowlessControls;

namespace Gfl
{
    /// <summary>
    /// The OK button of build C's dialogs (B's readable OkButton : DialogButton at the same sites, e.g.
    /// uhi.dhX's next and jPJ.cPo's print button): build C's dialog button with
    /// no text of its own, drawn as OK unless the caller sets another draw type.
    /// </summary>
    public class ffr : OfI.pf1
    {
        public ffr()
        {
            VxDz.txDm.oWct5B();
            Text = null;
            EsQz(CustomDrawType.OK);
        }
    }
}
