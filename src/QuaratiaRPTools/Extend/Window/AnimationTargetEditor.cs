/*
 * Editor that opens an AnimationTargetDialog loaded with the editor's current value.
 */
#region Packages
using Quaratia.DocumentModel.Interaction;
using GA0;
using iej;
using Mk7;
using mRL;
using xAo;
#endregion

namespace QuaratiaRPTools.Extend.Window
{
    public class AnimationTargetEditor : zAm<Fk5>
    {
        public AnimationTargetEditor(NRt g7, IxAction ac, eew mContext) : base(g7, ac, mContext)
        {

        }

        protected override HAa<Fk5> HFwl(eew mContext)
        {
            AnimationTargetDialog log = new AnimationTargetDialog(mContext);
            // Direct cast: fZq() must return an Fk5 or null.
            log.YjNI((Fk5)Editor.fZq());
            return log;
        }
    }
}
