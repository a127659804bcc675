/*
 * Provides a duG row whose editor is a Qf6.QfZ built in qCDx. The control's event is routed to
 * duG.itQo, so the row's own handlers fire. BtQz later passes an item sequence to that same
 * control, and its cast holds only because JtQ9 returns what qCDx built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.Platform;
using GnV;
using luT;
using Q2b = rvy.pvb;
using YJW;

namespace Bu6
{
    public class juZ : duG
    {
        public juZ(string name) : base(name)
        {
            VxDz.txDm.oWct5B();
        }
       
        protected override JnP qCDx()
        {
            Qf6.QfZ comboBox = new Qf6.QfZ();
            comboBox.ksk8(Quaratia.Platform.ControlSize.Regular);
            comboBox.yskr(true);
            comboBox.Js3T(true);
            comboBox.Margin = new global::Quaratia.RectD(1.4E+01, 0.0, 1.4E+01, 0.0);
            comboBox.Ns1B(Name);
            comboBox.Cs1s(true);
            comboBox.Osks(mJD.lTX2);
            comboBox.Mskh(Quaratia.Platform.ControlContext.AnnEditor);
            comboBox.is1a(wxDc.FxDB.bJku(53008));
            // Hooking base.itQo here re-raises the control's event with this row as the sender.
            comboBox.Os13(new EventHandler(base.itQo));
            return comboBox;
        }

        public void BtQz(IEnumerable<string> items)
        {
            ((Qf6.QfZ)JtQ9()).Ms3A(items);
        }
    }
}
