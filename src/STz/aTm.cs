/*
 * Wraps an enable/disable-widgets action, reading and writing its EnableAction value through
 * ntp7() for the target VylF().
 */
using Quaratia.DocumentModel.Interaction;
using YG1;

namespace STz
{
    public class aTm : kGg<IxEnableDisableWidgetsAction>
    {
        public EnableActionType EnableAction
        {
            get { return ntp7().y1gm(VylF()); }
            set { ntp7().y1gh(VylF(), value); }
        }
    }
}
