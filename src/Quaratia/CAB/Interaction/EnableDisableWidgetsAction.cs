/*
 * Exposes the action type of an enable-or-disable-widgets action, read and written directly
 * through Accessor on Model.
 */
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.CAB.Interaction
{
    public class EnableDisableWidgetsAction : CabObject<IxEnableDisableWidgetsAction>
    {
        public EnableActionType ActionType
        {
            get
            {
                return Accessor.GetActionType(Model);
            }
            set
            {
                Accessor.SetActionType(Model, value);
            }
        }
    }
}
