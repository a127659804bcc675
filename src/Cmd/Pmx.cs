/*
 * Wraps a page as a text label for a list's context menu, keeping the page, a nesting level and a
 * display flag fixed at construction. Text is rebuilt on every read from a level-based prefix and
 * the page's name, while Height is measured once in the constructor.
 */
using Quaratia.Platform;
using Cmd;
using Eff;
using gmu;
using gwn;
using Jm8;
using uUy = global::MelsaVan.StringExtensions;

namespace Cmd
{
    /// <summary>
    /// Page列表中右键菜单数据。
    /// </summary>
    public class Pmx : V0H.TextLabel
    {
        private readonly Pma view;
        private readonly int level;
        private bool isDim;

        public Pma Page() => view;

        private int Level() => level;

        public override string Text
        {
            get
            {
                var prefix = uUy.Times("", Level());
                // useDefault switches the label from ToString to DisplayName.
                var name = isDim ? Page().DisplayName() : Page().ToString();
                return prefix + name;
            }
        }

        public Pmx(Pma page, int level, bool useDefault = false) : base("", null,
            Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
            Quaratia.Platform.ControlSize.Regular, false)
        {
            isDim = useDefault;
            view = page;
            this.level = level;

            // The context from nsD2 is disposed when the constructor returns, so only the measured
            // Height outlives it.
            using var ctx = nsD2();
            Height = ctx.XCxp("测试X", AppRuntime.AppHost.Assets.BvNx(), 65000d, true).Height;
        }
    }
}
