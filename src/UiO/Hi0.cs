/*
 * Action page for UpdateItemsInDataSetActionViewModel items. The constructor sets a caption
 * through UMIZ, and MC6H builds one Sin.yif editor bound to the selected item. UpdateEditors calls
 * AssignRepeater on that item before the base refresh.
 */
namespace UiO {
    using Quaratia.DocumentModel.Interaction;

    public class Hi0 : hGS.LGi<DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel> {
        private Sin.yif configuration;

        public Hi0(pJE.tJh a, IxAction b, hdw.Xdn c)
            : base(a, b, c) {
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(185048)));
        }

        protected override jGp.oGD<DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel> MC6H(hdw.Xdn a) {
            Sin.yif dataSetConfiguration = new Sin.yif(a, PMIH.DataSet);
            // A direct cast through object throws if the selection has another type, but passes
            // null through.
            dataSetConfiguration.KtpZ((DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel)(object)uMIE().GetSelectedItem());
            configuration = dataSetConfiguration;
            configuration.fMfx(uMIE().dyZk(), false);
            return configuration;
        }

        protected override bool mCsk() {
            return false;
        }

        protected override void UpdateEditors() {
            // Because it uses as, a missing or different selection skips AssignRepeater and only
            // the base refresh runs.
            DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel item = (object)uMIE().GetSelectedItem() as DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel;

            if (item != null) {
                item.AssignRepeater();
            }

            base.UpdateEditors();
        }
    }
}
