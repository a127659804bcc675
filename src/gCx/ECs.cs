/*
 * Wraps an expand/collapse-tree action whose single Expand flag is read and written through ntp7()
 * for the target VylF().
 */
using Quaratia.DocumentModel.Interaction;
using YG1;

namespace gCx
{
    public class ECs : kGg<IxExpandCollapseTreeAction>
    {
        public bool Expand
        {
            get { return ntp7().GetPathExpandState(VylF()); }
            set { ntp7().SetPathExpandState(VylF(), value); }
        }
    }
}
