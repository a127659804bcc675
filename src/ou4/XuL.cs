/*
 * Reuses juC's ECDE, MCDy and ICDh around a G07 editor, set up with juC's 14 margins, IvLZ(0.7)
 * and itQo hook. Those inherited members cast the control to H0b, so G07 must be one.
 */
using System;
using Quaratia.Platform;
using GnV;
using Quj;
using R0q;

namespace ou4
{
    public class XuL : juC
    {
        public XuL(string name) : base(name)
        {
            VxDz.txDm.oWct5B();
        }
      
        protected override JnP qCDx()
        {
            G07 editor = new G07(true);
            editor.hvp5(false);
            editor.nvLH(Quaratia.Platform.ControlSize.Regular);
            editor.rvjz(true);
            editor.tvjr(Name);
            editor.Margin = new global::Quaratia.RectD(14.0, 0.0, 14.0, 0.0);
            editor.IvLZ(0.7);
            editor.JvpX(true);
            editor.LvLE(Quaratia.Platform.ControlContext.AnnEditor);
            editor.qvzJ(new EventHandler(base.itQo));
            return editor;
        }
    }
}
