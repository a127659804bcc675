/*
 * ExpandFirstLevel reads and writes go straight to Ggca()'s path expand state, keyed by OcJ9(),
 * and are never stored here.
 */
namespace fgYA
{
    public class IxExpandCollapseTreeAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxExpandCollapseTreeAction>
    {
        public bool ExpandFirstLevel { get { return Ggca().GetPathExpandState(OcJ9()); } set { Ggca().SetPathExpandState(OcJ9(), value); } }
    }
}
