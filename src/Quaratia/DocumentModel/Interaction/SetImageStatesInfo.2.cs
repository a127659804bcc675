namespace Quaratia.DocumentModel.Interaction
{
    public partial class SetImageStatesInfo
    {
        public override void RegisterRepeaterScope(UJo.BJY refInRepeater, UJo.BJY target)
        {
            foreach (var info in this._stateInfos.Values)
            {
                info.RegisterRepeaterScope(refInRepeater, target);
            }
        }
    }
}
