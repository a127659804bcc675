/*
 * Builds a credentials prompt on a grid with a title, a message label, user name and password
 * entries and a save checkbox, and captures what was typed. BuildLayout only creates and places
 * the controls. OnAccept copies the password, user name and checkbox state into members with
 * private setters in one step, so Password, GetUserName and Save reflect the controls only as of
 * that call. Until OnAccept runs, the three values stay at their defaults: null strings and false.
 */
using Quaratia.Platform;
using nUd5;
using XU44;
using WUWq;
using XOFN;
using HUwh;
using O155;
using iU02;
using System;

namespace MotionPrototypeX.Frames
{
    public class CredentialsForm : CNUY.lNUB
    {
        private yUdP messageLabel;
        /// <summary>
        /// The three input controls are fields because OnAccept reads them and OnShown focuses the
        /// user name box.
        /// </summary>
        private KUQl.PUQK userNameBox;
        private bU45 passwordBox;
        private IUwm saveCheckBox;
        private string password;
        private string userName;
        private bool save;

        private void BuildLayout()
        {
            GridDefinition grid = new GridDefinition();
            // The eight children are listed in pairs (title and message, each label with its box,
            // spacer and checkbox), matching the two sizes given to iUWR and the four given to
            // bUWD.
            grid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            grid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            grid.pUWp(5.0);
            yUdP titleLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170262));
            this.messageLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            yUdP userNameLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            userNameLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170278));
            this.userNameBox = new KUQl.PUQK();
            yUdP passwordLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            passwordLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170300));
            this.passwordBox = new bU45(Quaratia.Platform.ControlSize.Small);
            // An empty YOFg takes one grid slot so that, in the listed order, the checkbox comes
            // after it as the last pair.
            YOFg spacer = new YOFg();
            this.saveCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.saveCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170322));
            grid.WOFX(new YOFg[]
            {
                titleLabel,
                this.messageLabel,
                userNameLabel,
                this.userNameBox,
                passwordLabel,
                this.passwordBox,
                spacer,
                this.saveCheckBox
            });
            this.Content = grid;
        }

        private void OnShown(object sender, EventArgs e)
        {
            this.userNameBox.Focus();
        }

        public string Password
        {
            get
            {
                return this.password;
            }
            // Private setter, so only code in this class writes the password; OnAccept takes it
            // from passwordBox.
            private set
            {
                this.password = value;
            }
        }

        public string GetUserName()
        {
            return this.userName;
        }

        private void SetUserName(string name)
        {
            this.userName = name;
        }

        public bool Save
        {
            get
            {
                return this.save;
            }
            private set
            {
                this.save = value;
            }
        }

        private void SetSaveVisible(bool visible)
        {
            this.saveCheckBox.Visible = visible;
        }

        private void OnAccept(object sender, J15P e)
        {
            // All three values are read together at accept time; edits made afterwards don't reach
            // the fields until OnAccept runs again.
            this.Password = this.passwordBox.Password;
            this.SetUserName(this.userNameBox.Text);
            this.Save = this.saveCheckBox.Selected;
        }
    }
}
