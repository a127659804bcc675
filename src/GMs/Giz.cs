/*
 * Picks one of two resource strings for UMIZ by the action's Add flag, and MC6H builds a work item
 * from the target and the action's data set, seeded with the selected item.
 */
using Quaratia.DocumentModel.Interaction;

namespace GMs
{
    public class Giz : hGS.LGi<Models.Interactions.WindowsAndPanels.AddItemActionModel>
    {
        public Giz(pJE.tJh commandInstance, IxAction ix, hdw.Xdn r) :
            base(commandInstance, ix, r)
        {
            // The cast throws InvalidCastException unless PMIH is this action type.
            IxModifyDataSetEditItemsAction action = (IxModifyDataSetEditItemsAction)PMIH;
            this.UMIZ(action.Add ? hVv.VV2.DT1g(wxDc.FxDB.bJku(185614)) :
                hVv.VV2.DT1g(wxDc.FxDB.bJku(185540)));
        }

        protected override jGp.oGD<Models.Interactions.WindowsAndPanels.AddItemActionModel> MC6H(hdw.Xdn target)
        {
            XiX.gip workItem = new XiX.gip(target, PMIH.DataSet);
            workItem.KtpZ((Models.Interactions.WindowsAndPanels.AddItemActionModel)uMIE().GetSelectedItem());
            return workItem;
        }
    }
}
