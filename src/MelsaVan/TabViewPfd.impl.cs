/*
 * On each paint event, paints every panel from the held diagram using the theme's normal form
 * state.
 */
using Theme = global::Quaratia.RP.Core.Theme;
namespace MelsaVan
{
    using PaintEventArgs = global::N7s.v7P;
    public class TabViewPfd: IPanelDiagram
    {
        private PanelDiagram diagram;

        private void OnPaint(object s, PaintEventArgs e)
        {
            // Panels paint in the order GetPanels returns them; the sender and event arguments are
            // not used.
            foreach (PanelShape panel in diagram.GetPanels())
                panel.Paint(Theme.FormStateNormal);
        }
    }
}
