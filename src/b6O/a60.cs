using Quaratia.Platform;

namespace b6O
{
    /// <summary>
    /// Last panel of the team project creation dialog (j6t.T6v): shows the created project's name
    /// and keeps the host and the project link that the dialog hands in. Twins: build A's
    /// kNoh.XNom, build B's hP2.cPC. Their heading texts and the two link buttons (project and
    /// share address) are built from hidden strings whose build C ids are unknown, so the texts
    /// stay empty and the buttons are not ported; nor are the twins' other text labels and the
    /// divider lines between them (no build C class).
    /// </summary>
    public class a60 : MelsaVan.TeamPanelBase
    {
        private readonly V0H.TextLabel projectNameLabel;

        /// <summary>
        /// The project link handed in after a successful creation; null until zMOK is called.
        /// </summary>
        private string projectLink;

        private string host;

        public a60()
        {
            VxDz.txDm.oWct5B();
            zsCZ(3.0);
            Margin = new global::Quaratia.RectD(5.0, 0.0, 18.0, 0.0);
            V0H.TextLabel titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.SetSize(ControlSize.RegularDoubleTall);
            titleLabel.Font = titleLabel.Font.Pm5K();
            projectNameLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            projectNameLabel.SetSize(ControlSize.RegularDoubleTall);
            AddControls(new GnV.JnP[] { titleLabel, projectNameLabel });
        }

        public void jMOk(string a)
        {
            // The name is shortened to fit 170 units and put in quotes, as in both twins.
            projectNameLabel.Text = "\"" + projectNameLabel.TsDe(a, 170.0, true, false) + "\"";
        }

        public void zMOK(string a)
        {
            projectLink = a;
        }

        public void eMOE(string a)
        {
            host = a;
        }
    }
}
