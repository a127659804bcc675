/*
 * Draws a small 20×20 indicator: an arrow, a dynamic-panel icon and a colored dot. It also owns a
 * popup that hosts a uB7 panel list. xOkY fills the list, JFvA shows the popup above the indicator
 * with right edges aligned, and choosing a panel hides the popup. Selection subscribers added or
 * removed here are passed straight to the list's weak event.
 */
using System;
using System.Collections.Generic;

namespace fB5;

/// <summary>
/// A canvas embedded view.
/// </summary>
public class pBF : Ywq.Gwu
{
    private readonly nWe.TWr popup;

    private readonly JBO.uB7 panelList;

    private readonly sQP.HQ4 owner;

    public pBF(sQP.HQ4 a)
    {
        owner = a;
        xrnm.wrnp size = new xrnm.wrnp(20.0, 20.0);
        LYL7(size);
        Size = size;

        JBO.uB7 list = new JBO.uB7();
        list.iYQg(Quaratia.Platform.BorderStyle.None);
        panelList = list;
        nWe.TWr panelPopup = new nWe.TWr(true);
        panelPopup.WYRZ(true);
        panelPopup.cYRs(this);
        panelPopup.LYRm(panelList);
        popup = panelPopup;
        // Choosing a panel in the list closes the popup.
        panelList.sOk4(OnPanelSelected);
    }

    public void TOkg()
    {
        popup.Hide();
    }

    private void OnPanelSelected(object? sender, C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel> a)
    {
        popup.Hide();
    }

    public void xOkY(IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> a)
    {
        panelList.wOkl(a);
    }

    protected override void JFvA(P57.H55 a)
    {
        base.JFvA(a);
        // The popup is positioned and shown only when jYlD returns true.
        if (!popup.jYlD())
        {
            return;
        }

        nWe.TWr panelPopup = popup;
        xrnm.wrnp popupSize = popup.nYRR();
        // A negative x lines up the right edges and a y of minus the height places the popup
        // above. For example, width 20 with a 200×280 popup gives (-180, -280).
        panelPopup.RYRn(new irxv.srxh(base.Width - popupSize.Width, 0.0 - popupSize.Height));
        popup.Show();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void FOkn(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>> a)
    {
        panelList.sOk4(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void mOkc(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>> a)
    {
        panelList.iOkd(a);
    }

    public override void OnPaint(N7s.v7P a)
    {
        // The icon color depends on FYQh; both icons are recolored using it.
        XrKJ.WrKo color = FYQh() ? hOX.TOf.Uqam().bqAT() : hOX.TOf.Uqam().vqAP();
        lrbk.FrbA canvas = a.OqSN();
        DrxM.prxs bounds = CYQ8();
        orK9.drKR turnUpIcon = (orK9.drKR)(object)t7O.c77.turn_up;
        Func<PrKP.xrK4, PrKP.xrK4> turnUpColor = turnUpIcon.lnMe();
        // Each icon's color function is swapped only for this draw and restored right after, so
        // the shared icon resource is not left recolored.
        turnUpIcon.HnM1(_ => color.mnQn());
        DrxM.prxs arrowBounds = new DrxM.prxs(bounds.Location + new irxv.srxh(0.0, 6.0), t7O.c77.turn_up.Size);
        canvas.YFQM((BrbP.Jrb4)turnUpIcon, arrowBounds);
        turnUpIcon.HnM1(turnUpColor);
        orK9.drKR panelIcon = (orK9.drKR)(object)t7O.c77.dynamic_panel_icon;
        Func<PrKP.xrK4, PrKP.xrK4> panelIconColor = panelIcon.lnMe();
        panelIcon.HnM1(_ => color.mnQn());
        // The icon overlaps the arrow by 1 to the left and sits 2 higher than it.
        DrxM.prxs iconBounds = new DrxM.prxs(arrowBounds.Right - 1.0, arrowBounds.Y - 2.0, t7O.c77.dynamic_panel_icon.Size);
        canvas.YFQM(t7O.c77.dynamic_panel_icon, iconBounds);
        panelIcon.HnM1(panelIconColor);
        XrKJ.WrKo dotColor = hOX.TOf.Uqam().DynamicPanelColor;
        // A 4×4 dot is centered in an 11-wide strip just right of the icon, spanning the control's
        // height.
        canvas.YFQo(dotColor.mnQn(), lrVk.hrVA.Center(new xrnm.wrnp(4.0, 4.0), new DrxM.prxs(iconBounds.Right + 1.0, bounds.Y - 1.0, 11.0, bounds.Height)));
    }
}
