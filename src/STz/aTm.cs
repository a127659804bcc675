/*
 * Exposes one enable-or-disable choice, read and written through ntp7() keyed by VylF().
 */
using Quaratia.DocumentModel.Interaction;
using YG1;

namespace STz
{
    public class aTm : kGg<IxEnableDisableWidgetsAction>
    {
        public EnableActionType EnableAction
        {
            get { return ntp7().GetEnableAction(VylF()); }
            set { ntp7().SetEnableAction(VylF(), value); }
        }
    }
}
