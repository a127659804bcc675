using System;
using System.Collections.Generic;

namespace Gj5
{
    /// <summary>
    /// Asks for the name of a new master (build B's twin is Yv6.YvH, build A's DgZg.MasterNamePanel):
    /// a text box holding the name, and a check box next to the buttons that switches on automatic
    /// naming of masters. The dialog title and the texts of the header, the name label and the check
    /// box come from the string decoder in the original and are left unset here.
    /// </summary>
    public class sjg : H4h.k4c
    {
        private V0H.TextLabel headerLabel;
        private P0y.H0b masterNameTextBox;
        private Htz.utm autoNameCheckBox;
        private string masterName;

        /// <summary>
        /// The text box starts with the given name; it is focused with its text selected when the
        /// dialog is shown, so typing replaces the name.
        /// </summary>
        public sjg(string name)
        {
            VxDz.txDm.oWct5B();
            masterName = name;
            InitializeLayout();
            qhp5().Shown += new EventHandler(OnFocusMasterName);
            autoNameCheckBox.Av6m(new EventHandler(OnAutoNameCheckChanged));
        }

        private void InitializeLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            layout.eshP(10d);

            headerLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            VnM.jni nameRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            nameRow.Vertical = false;
            nameRow.zsCZ(5d);

            V0H.TextLabel nameLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            masterNameTextBox = new P0y.H0b();
            masterNameTextBox.Width = 200d;

            autoNameCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);

            masterNameTextBox.Text = VhEa();
            masterNameTextBox.qvzJ(new EventHandler(OnMasterNameTextChanged));

            nameRow.AddControls(new GnV.JnP[] { nameLabel, masterNameTextBox });
            layout.AddControls(new GnV.JnP[] { headerLabel, nameRow });
            LeadingContent = autoNameCheckBox;
            Content = layout;
        }

        private void OnMasterNameTextChanged(object sender, EventArgs e)
        {
            masterName = masterNameTextBox.Text;
        }

        private void OnFocusMasterName(object sender, EventArgs e)
        {
            masterNameTextBox.Focus();
            masterNameTextBox.SelectAll();
        }

        /// <summary>
        /// Ticking switches automatic naming on; unticking leaves the setting as it is.
        /// </summary>
        private void OnAutoNameCheckChanged(object sender, EventArgs e)
        {
            if (autoNameCheckBox.State == Quaratia.Platform.ButtonState.Selected)
            {
                pdN.Yd3.AutoNameMasters = true;
            }
        }

        /// <summary>
        /// The name as last typed.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public string VhEa()
        {
            return masterName;
        }
    }
}
