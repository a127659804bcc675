/*
 * Action page for KTf.ATO items. MC6H builds a centred hi6.qiZ editor, at least 30 high with
 * margins of 5, 5, 5 and 0, bound to the selected item. UpdateEditors calls
 * UpdateDataSetFromDiagram on it before the base refresh.
 */
namespace ii2 {
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Platform;

    public class Oi9 : hGS.LGi<KTf.ATO> {

        public Oi9(pJE.tJh a, IxAction b, hdw.Xdn c)
            : base(a, b, c) {
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(184964)));
        }

        protected override jGp.oGD<KTf.ATO> MC6H(hdw.Xdn a) {
            hi6.qiZ column = new hi6.qiZ(a);
            column.MinimumHeight = 30d;
            column.HorizontalAlignment = LayoutAlignment.Center;
            column.Margin = new global::Quaratia.RectD(5d, 5d, 5d, 0d);
            column.KtpZ((KTf.ATO)(object)uMIE().GetSelectedItem());

            return column;
        }

        protected override bool mCsk() {
            return false;
        }

        protected override void UpdateEditors() {
            // Because it uses as, a null or different selection skips the update.
            KTf.ATO item = (object)uMIE().GetSelectedItem() as KTf.ATO;

            if (item != null) {
                item.UpdateDataSetFromDiagram();
            }

            base.UpdateEditors();
        }
    }
}
