/*
 * Edits a set-panel-order action, exposing its single BringToFront flag.
 */
using Newtonsoft.Json;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Models.Objects.Panels
{
    public class SetPanelOrderActionModel : YG1.kGg<IxSetPanelOrderAction>
    {
        /// <summary>
        /// Each get and set goes straight to the action with VylF(), so no value is cached here.
        /// </summary>
        public bool BringToFront
        {
            get { return ntp7().GetBringToFront(VylF()); }
            set { ntp7().SetBringToFront(VylF(), value); }
        }
    }
}
