/*
 * Draws a menu separator as one horizontal line across its full width in the theme's soft-contrast
 * color.
 */
namespace ContextMenuSeparators
{
    public class SeparatorMenuItem : Qw3.kwG
    {
        public SeparatorMenuItem()
        {
            this.Height = 5d;
        }

        public override void OnPaint(N7s.v7P e)
        {
            lrbk.FrbA renderTarget = e.OqSN();
            // Midway down the 5-unit height.
            int lineY = 2;
            XrKJ.WrKo color = hOX.TOf.Uqam().SoftContrastUiColor;
            renderTarget.dF52(color.cnQc(1d), new irxv.srxh(0d, lineY), new irxv.srxh(Width, lineY));
            base.OnPaint(e);
        }
    }
}
