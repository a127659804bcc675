/*
 * Casts the element's Action to TAction and lets that action work out the target data set, the
 * display text and the info text from the current path info.
 */
using System.Runtime.CompilerServices;

namespace YG1
{
    public class kGg<TAction> : xTK.vTS where TAction : Quaratia.DocumentModel.Interaction.IxAction, Quaratia.DocumentModel.Interaction.IPathInfoMapAction
    {
        [SpecialName]
        public TAction ntp7() => (TAction)Action;

        [SpecialName]
        public UJo.BJY Htp8() => ntp7().GetTargetDataSet(VylF());

        protected override void wC63()
        {
            var pathInfo = VylF();
            Ryl4(ntp7().ModifyDisplayText(pathInfo, qylq()), ntp7().GetInfoText(pathInfo));
            base.wC63();
        }
    }
}
