/*
 * Defines a grid bar holding a less-settings icon, a gear settings button and a more-settings
 * icon, in that order. The handler attached with gYAi on the button shows one icon and hides the
 * other based on the button's EYkM() value.
 */
namespace QuaratiaRPHelper.RPComponents.Views
{
    public class SettingsToggleBar : GridDefinitions.GridDefinition
    {
        private sWC.MWO settingsButton;
        private uC2.ImagePanel lessSettingsIcon;
        private uC2.ImagePanel moreSettingsIcon;

        public sWC.MWO SettingsButton
        {
            get
            {
                return settingsButton;
            }
            // Replacing the button after construction leaves the handler and the grid child on the
            // original button. OnSettingsToggled would then read EYkM() from the new one.
            set
            {
                settingsButton = value;
            }
        }

        public SettingsToggleBar()
        {
            Lraj.eraw.uYtZJ6();
            // qYrN gets one Fit track. CYrC gets three tracks: a star track between two fixed
            // tracks of 8.
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            CYrC(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fixed(8d, double.MinValue),
                GridSizing.GridSize.Star,
                GridSizing.GridSize.Fixed(8d, double.MinValue)
            });
            sWC.MWO button = new sWC.MWO();
            button.Image = t7O.c77.gear_outline;
            button.uYkm(false);
            button.vYdR(Quaratia.Platform.ControlContext.PublishDialog);
            SettingsButton = button;
            SettingsButton.gYAi(new System.EventHandler(OnSettingsToggled));
            lessSettingsIcon = new uC2.ImagePanel(t7O.c77.less_settings);
            moreSettingsIcon = new uC2.ImagePanel(t7O.c77.more_settings);
            // At start only the more-settings icon shows, which is the same state the handler
            // produces when EYkM() is false.
            lessSettingsIcon.Visible = false;
            LYU6(new Qw3.kwG[] { lessSettingsIcon, SettingsButton, moreSettingsIcon });
        }

        private void OnSettingsToggled(object sender, System.EventArgs e)
        {
            lessSettingsIcon.Visible = SettingsButton.EYkM();
            moreSettingsIcon.Visible = !SettingsButton.EYkM();
        }
    }
}
