/*
 * A button bound to one page, with a tooltip, selected and highlighted flags and a data object for
 * callers to set; the constructor passes a 20-by-0 size to dsGB, sets zero initial delay and
 * AdaptiveBar context.
 */
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using Jm8;
using nxAg;

namespace kmA
{
    /// <summary>
    /// 视图按钮。
    /// </summary>
    public class rmH : Eff.wfO
    {
        public readonly Pma Page;

        public rmH(Pma page, string text, string toolTip) : base(text, ControlSize.Regular, false, true, ControlContext.Panel)
        {
            dsGB(new UxuM(20d, 0d));
            Page = page;
            SetInitialDelay(0d);
            ToolTip = toolTip;
            SetStyleName("");
            msQ7(ControlContext.AdaptiveBar);
        }

        public bool IsSelected { get; set; }

        public bool IsHighlighted { get; set; }

        public NxAU Data { get; set; } = NxAU.gmHA();
    }
}
