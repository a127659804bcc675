/*
 * Wraps a set-repeater-to-page action: its page type, repeater name and scope, each forwarded
 * through Ggca() with OcJ9().
 */
using Quaratia.DocumentModel.Interaction;

namespace hg3p
{
    public class IxSetRepeaterToPageAction : Rgcl.lgcu<Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction>
    {
        /// <summary>
        /// SetPageTypeFunctions converts the stored type in both directions, so callers always see
        /// an int.
        /// </summary>
        public int type { get { return SetPageTypeFunctions.v1qN(Ggca().L1qM(OcJ9())); } set { Ggca().C1qU(OcJ9(), SetPageTypeFunctions.W1qc(value)); } }
        public string name { get { return Ggca().M1qq(OcJ9()); } }
        public lyIT.IyIH Scope { get { return Ggca().q1qL(OcJ9()).Scope; } }
        public void SetRepeater(string v1, lyIT.IyIH scope) { Ggca().y1qO(OcJ9(), v1, scope); }
        public void ClearRepeater() { Ggca().H1qA(OcJ9()); }
    }
}
