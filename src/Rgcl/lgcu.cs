namespace Rgcl
{
    /// <summary>
    /// Tree node bound to one interaction action of a known type: the base of the action editors'
    /// adapters (TgYH.IxFadeWidgetAction, wgEd.agEt, ...), which read and write the action's entry
    /// for this node's path (OcJ9). The action is the one the tree set through kgTX.Action. Build
    /// C's twin is YG1.kGg.
    /// </summary>
    public class lgcu<TAction> : ggTZ.kgTX where TAction : Quaratia.DocumentModel.Interaction.IxAction
    {
        public lgcu()
        {
            dLvA.DLvO.MTTr();
        }

        public TAction Ggca()
        {
            return (TAction)Action;
        }
    }
}
