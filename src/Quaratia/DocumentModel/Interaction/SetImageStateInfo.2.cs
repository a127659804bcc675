namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Called only from SetImageStatesInfo.RegisterRepeaterScope. The scopes are repeater data
    /// sets (UJo.BJY), the type of the literal's RepeaterScope and TargetRepeaterScope.
    /// </summary>
    public partial class SetImageStateInfo
    {
        public void RegisterRepeaterScope(UJo.BJY refInRepeater, UJo.BJY target)
        {
            //just use literal for image.
            if (this.IsStaticImage) return;

            this.ImageLiteral.RepeaterScope = refInRepeater;
            this.ImageLiteral.TargetRepeaterScope = target;
        }
    }
}
