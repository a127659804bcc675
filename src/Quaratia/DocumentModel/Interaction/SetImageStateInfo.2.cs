namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Called only from SetImageStatesInfo.RegisterRepeaterScope; needs RepeaterScope, which is
    /// declared nowhere in the tree, so this half stays out of the build.
    /// </summary>
    public partial class SetImageStateInfo
    {
        public void RegisterRepeaterScope(RepeaterScope refInRepeater, RepeaterScope target)
        {
            //just use literal for image.
            if (this.IsStaticImage) return;

            this.ImageLiteral.RepeaterScope = refInRepeater;
            this.ImageLiteral.TargetRepeaterScope = target;
        }
    }
}
