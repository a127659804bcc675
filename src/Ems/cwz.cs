namespace Ems
{
    /// <summary>
    /// A size preset row of the adaptive view editor's preset combo (sjL.Djj). Build C's twin of
    /// build A's qOvK.oOvu, measured the way its sibling row Cmd.Pmx (A's NOvD.wOv7) is.
    /// </summary>
    public class cwz : V0H.TextLabel
    {
        private readonly fwm.Aww rule;

        public fwm.Aww mspx()
        {
            return rule;
        }

        public override string Text
        {
            get { return mspx().ToString(); }
        }

        /// <summary>
        /// The height comes from measuring a fixed sample string, so all rows are equal height and
        /// do not depend on the rule text.
        /// </summary>
        public cwz(fwm.Aww rule) : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, false)
        {
            this.rule = rule;
            using (var graphics = nsD2())
            {
                Height = graphics.XCxp("测试X", AppRuntime.AppHost.Assets.BvNx(), 65000d, true).Height;
            }
        }
    }
}
