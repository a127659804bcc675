/*
 * BringToFront reads and writes pass straight to Ggca()'s bring-to-front value, keyed by OcJ9(),
 * with no local storage.
 */
namespace kg3S
{
    public class IxSetPanelOrderAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxSetPanelOrderAction>
    {
        public bool BringToFront { get { return Ggca().GetBringToFront(OcJ9()); } set { Ggca().SetBringToFront(OcJ9(), value); } }
    }
}
