using System.Collections.Generic;
using Quaratia.Platform;

namespace d7b
{
    /// <summary>
    /// The style pane (build A's Brrl.DrrK). It holds the page-style editor; the widget-style page
    /// (the common, panel, repeater, master and widget style editors with their selector) is not
    /// written yet, so the pane shows the page-style editor only.
    /// </summary>
    public class s7R : Q76.e7Z
    {
        public uqr.XqI PageStyleEditor { get; private set; }

        public override ToolBoxContext FCMQ()
        {
            // Build A keeps this in a readonly field that is never set, so it is the enum's first
            // value.
            return default(ToolBoxContext);
        }

        public override string UCMM()
        {
            return wxDc.FxDB.bJku(7994);
        }

        public override void uCMR()
        {
        }

        public override void KCMP()
        {
            PageStyleEditor = new uqr.XqI(Client);
            AddControl(PageStyleEditor, true);
            // The handlers are hooked before the base setup runs.
            base.KCMP();
        }

        protected override void ICPH(bool a = true)
        {
        }

        protected override void wCPb()
        {
        }

        protected override void pCPh(List<YJv.oJ2> objects)
        {
        }

        protected override void vCPd()
        {
            PageStyleEditor.StOh();
        }
    }
}
