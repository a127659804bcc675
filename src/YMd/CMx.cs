/*
 * Forwards page, target, action and optional context to its base, always adding false.
 */
using Quaratia.DocumentModel.Interaction;

namespace YMd
{
    public class CMx : ibo.GbY
    {
        protected CMx(hdw.Xdn page, pJE.tJh target, IxAction action, kbm.bbw.eWC context = null) :
            base(page, target, action, context, false)
        {
        }
    }
}
