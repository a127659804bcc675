namespace GQE
{
    using System;
    using E0G;
    using o0H;
    using GFO;
    using AFp;
    using s02;
    using sQP;
    using X0y;
    using Lraj;

    /// <summary>
    /// Element that owns a set of hot zones and listens to editor and client change events between
    /// setup and release.
    /// </summary>
    public class AQT : Q0q
    {
        private readonly D0U target;
        private readonly CQz firstZone;
        private readonly CQz secondZone;
        private readonly CQz thirdZone;

        /// <summary>
        /// Initializes a new instance of the <see cref="AQT" /> class.
        /// </summary>
        /// <param name="settings">The element settings.</param>
        /// <param name="target">The target of the element's action.</param>
        public AQT(HQ4 settings, D0U target) : base(settings, true)
        {
            // This call runs before the target field is assigned.
            eraw.uYtZJ6();
            this.target = target;
        }

        private void OnShowInfo(object sender, EventArgs e)
        {
            Editor.Client.KF3R().Hcah().Info.Value = true;
        }

        private void OnTargetAction(object sender, EventArgs e)
        {
            target.POF4();
        }

        /// <summary>
        /// Hides the hot zones.
        /// </summary>
        public void MGHr()
        {
            foreach (u0C hotZone in base.HotZones)
            {
                hotZone.Visible = false;
            }
        }

        private void ShowHotZones()
        {
            foreach (u0C hotZone in base.HotZones)
            {
                hotZone.Visible = true;
            }
        }

        /// <summary>
        /// Shows the hot zones.
        /// </summary>
        public void mGH7()
        {
            // Visibility is set on every zone first, and only then is the element refreshed once.
            ShowHotZones();
            Refresh();
        }

        /// <summary>
        /// Sets up this element.
        /// </summary>
        public override void SFjO()
        {
            Editor.yGzu(OnEditorChanged);
            Editor.cGzE(OnEditorChanged);
            Editor.Client.KF3R().Hcah().qchH(OnClientChanged);
            // The event handlers are hooked before base setup runs, so changes raised during base
            // setup already reach this element.
            base.SFjO();
        }

        private void OnClientChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Releases this element.
        /// </summary>
        public override void bFj0()
        {
            // Every handler hooked in setup is unhooked here with the same delegate targets, so a
            // released element gets no further change callbacks.
            Editor.dGzl(OnEditorChanged);
            Editor.fGze(OnEditorChanged);
            Editor.Client.KF3R().Hcah().WchV(OnClientChanged);
            base.bFj0();
        }

        private void OnEditorChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
        }
    }
}
