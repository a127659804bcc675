using Quaratia.DocumentModel.Interaction;

namespace sgYI
{
    /// <summary>
    /// Edits the enable/disable widgets action; the enable type of this node's target is read and
    /// written straight through the underlying action.
    /// </summary>
    public class kgYV : Rgcl.lgcu<IxEnableDisableWidgetsAction>
    {
        public EnableActionType WgYy() => Ggca().y1gm(OcJ9());

        public void lgY1(EnableActionType value) => Ggca().y1gh(OcJ9(), value);
    }
}
