using Quaratia.Platform;

namespace lRs
{
    /// <summary>
    /// Panel of the team project dialog (j6t.T6v) that says the project is ready and asks the
    /// user to save a local copy (readable twin: MelsaVan.TeamProjectReadyPanel). The title, the
    /// message (whose middle part depends on the constructor's flag) and the hint come from
    /// hidden strings whose build C ids are unknown, so their texts stay empty here.
    /// </summary>
    public class m6z : jRA.qRH
    {
        public m6z(bool alternate)
        {
            VxDz.txDm.oWct5B();
            V0H.TextLabel titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.SetSize(ControlSize.RegularDoubleTall);
            V0H.TextLabel messageLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            messageLabel.SetSize(ControlSize.RegularDoubleTall);
            V0H.TextLabel hintLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.SetSize(ControlSize.Regular);
            hintLabel.HorizontalAlignment = AxStringAlignment.Center;
            // 19 units above the hint, as in the readable twin.
            hintLabel.Margin = new global::Quaratia.RectD(0d, 19d, 0d, 0d);
            AddControls(new GnV.JnP[] { titleLabel, messageLabel, hintLabel });
        }
    }
}
