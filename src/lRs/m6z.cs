using Quaratia.Platform;

namespace lRs
{
    /// <summary>
    /// Panel of the team project dialog (j6t.T6v) that says the project is ready and asks the
    /// user to save a local copy (readable twin: MelsaVan.TeamProjectReadyPanel). The title, the
    /// message (whose middle part depends on the constructor's flag) and the hint come from
    /// hidden strings whose build C ids are unknown, so their texts stay empty here.
    /// </summary>
    public class m6z : MelsaVan.TeamPanelBase
    {
        public m6z(bool alternate)
        {
            VxDz.txDm.oWct5B();
            Margin = new global::Quaratia.RectD(12d, 0d);
            V0H.TextLabel titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.SetSize(ControlSize.RegularDoubleTall);
            titleLabel.Font = titleLabel.Font.Pm5K();
            V0H.TextLabel messageLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            messageLabel.SetSize(ControlSize.RegularDoubleTall);
            VnI.zn1 spacer = new VnI.zn1(new global::Quaratia.RectD(0d, 16d, 0d, 22d));
            y0m.v0w finishedImage = new y0m.v0w();
            finishedImage.csmg(lvt.gvv.LvCe(uvO.Hv0.rvCz("finished_filler"), "", -1d, true));
            // A fixed 197×54 size keeps the image from stretching with the panel.
            finishedImage.MinimumSize = new global::Quaratia.SizeD(197d, 54d);
            V0H.TextLabel hintLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.SetSize(ControlSize.Regular);
            hintLabel.HorizontalAlignment = AxStringAlignment.Center;
            // 19 units above the hint, as in the readable twin.
            hintLabel.Margin = new global::Quaratia.RectD(0d, 19d, 0d, 0d);
            y0m.v0w pointerImage = new y0m.v0w();
            pointerImage.csmg(lvt.gvv.LvCe(uvO.Hv0.rvCz("info_pointer"), "", -1d, true));
            pointerImage.HorizontalAlignment = LayoutAlignment.Center;
            pointerImage.Margin = new global::Quaratia.RectD(0d, 8d, 0d, 0d);
            AddControls(new GnV.JnP[] { titleLabel, messageLabel, spacer, finishedImage, hintLabel, pointerImage });
        }
    }
}
