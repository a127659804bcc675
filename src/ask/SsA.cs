/*
 * Builds a password form and, on accept, copies its inputs into results that can only be set from
 * inside the class. BuildContent adds eight controls in order as label/control pairs: status,
 * current password box, new-password control, and a plain spacer next to the save check box.
 * OnAccept then fills Password from the new-password control, the current password (read back
 * through CGiO) from the text box, and Save from the check box's Selected.
 */
using System;
using Quaratia.Platform;

namespace ask
{
    public class SsA : mEc.hEL
    {
        private eCr.MCy statusLabel;
        private nCs.HCP passwordBox;
        private JWy.g2z newPasswordButton;
        private LOj.XOw saveCheckBox;
        private string currentPassword;

        private void BuildContent()
        {
            var combine = new GridDefinitions.GridDefinition();
            combine.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Star});
            combine.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit});
            combine.eYjO(5);
            var combine2 = combine;
            var label1 = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true){Text = DfF.nf1.i2JE("Status: ")};
            statusLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            var label2 = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true){Text = DfF.nf1.i2JE("Please Enter DHCP Password: ")};
            passwordBox = new nCs.HCP();
            var label3 = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true){Text = DfF.nf1.i2JE("New Password: (minimum 4 characters.)")};
            newPasswordButton = new JWy.g2z(ControlSize.Small);
            var spacer = new Qw3.kwG();
            saveCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true){Text = DfF.nf1.i2JE("Save to Lange (insecure)")};
            combine2.LYU6(new Qw3.kwG[]{label1, statusLabel, label2, passwordBox, label3, newPasswordButton, spacer, saveCheckBox});
            Content = combine2;
        }

        /// <summary>
        /// The (object, EventArgs) signature lets this be attached to an event that should move
        /// focus into passwordBox.
        /// </summary>
        private void FocusPasswordBox(object a, EventArgs b)
        {
            passwordBox.Focus();
        }

        public string Password { get; private set; }

        [System.Runtime.CompilerServices.SpecialName]
        public string CGiO() => currentPassword;

        private void SetCurrentPassword(string value)
        {
            currentPassword = value;
        }

        public bool Save { get; private set; }

        /// <summary>
        /// This property can only be written, and it only shows or hides saveCheckBox. OnAccept
        /// still reads the box's Selected even while the box is hidden.
        /// </summary>
        private bool SaveOptionVisible
        {
            set
            {
                saveCheckBox.Visible = value;
            }
        }

        /// <summary>
        /// Until this handler runs, Password and CGiO() return null and Save is false. After it
        /// runs, each value is copied exactly as the controls hold it.
        /// </summary>
        private void OnAccept(object a, f5i.F5X b)
        {
            Password = newPasswordButton.Password;
            SetCurrentPassword(passwordBox.Text);
            Save = saveCheckBox.Selected;
        }
    }
}
