/*
 * Runs a license dialog with two modes: tab 0 activates with a licensee text and a key, and tab 1
 * signs into a user account. Edits to the inputs restart EnterEmailTimer, whose tick validates the
 * key without registering it, and switching tabs re-runs the matching check. When the dialog
 * closes with OK, the active tab's path runs and may cancel the close through the event argument.
 * Results go to EmailErrorLabel or the status element k7yk, and each validation first resets them
 * through ClearErrors.
 */
using System;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.WindowlessControls;

namespace VTk
{
    public class iTA : dvh.hvk
    {
        private GridDefinitions.GridDefinition beLabel1;
        private GridDefinitions.GridDefinition beLabel2;
        private nCs.HCP EmailTextBox;
        private eCr.MCy EmailErrorLabel;
        private nCs.HCP EditSerial;
        private eCr.MCy SerialErrorLabel;
        private sWC.MWO LicensePanel;
        private sWC.MWO AccountPanel;
        private CwZ.OwB ModeTabs;
        private object popupOwner;
        /// <summary>
        /// Stopped on every input change and started again only when the input looks complete, so
        /// the tick fires once typing pauses; it is disposed when the dialog closes.
        /// </summary>
        private readonly I2H.M2U EnterEmailTimer;

        private void ClearErrors()
        {
            EmailErrorLabel.Text = "";
            SerialErrorLabel.Text = "";
            k7yk.Text = "";
        }

        private void OnHelpLinkClicked(object sender, P57.H55 e)
        {
            B7o.O78.jq5V().HF7B(Sf7.Kf5.Y2JP + fraD.xraI.qESJ(105586));
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            // Only tab index 1 counts as account mode; any other index falls through to key
            // validation.
            AccountPanel.Visible = ModeTabs.aYmG() == 1;
            if (AccountPanel.Visible)
            {
                ValidateAccount(false);
            }
            else
            {
                ValidateKey(true);
            }
            WYUT(true, false);
        }

        private void OnDialogClosing(object sender, f5i.F5X e)
        {
            // Any result other than OK closes the dialog without activating or signing in.
            if (D7NI().m7CM() != AxDialogResult.OK)
            {
                return;
            }
            if (ModeTabs.aYmG() == 0)
            {
                ActivateWithKey(e);
            }
            else
            {
                SignInAccount(e);
            }
            // The timer is readonly and never recreated here, so after this disposal it must not
            // be started again.
            if (!e.Xq3W())
            {
                EnterEmailTimer.Stop();
                EnterEmailTimer.Dispose();
            }
        }

        private void SignInAccount(f5i.F5X e)
        {
            // Counts as signed in only when both e7yJ.hYuW() and the user's IsLoggedIn() are true.
            bool signedIn = e7yJ.hYuW() && G7ye().IsLoggedIn();
            // The account is updated when not signed in or when the typed email differs. The
            // stored password is reused while signed in, otherwise the one from e7yJ.NYlg() is
            // used.
            if (!signedIn || b7y5.Text != G7ye().Email)
            {
                Quaratia.User account = G7ye();
                string email = b7y5.Text;
                string password = signedIn ? G7ye().Password : e7yJ.NYlg();
                account.Update(email, password, null, Guid.Empty, false, "", null, null);
            }
            arKb.wrKV.ynx5(true, false);
            ValidateAccount(true);
            // The close is cancelled unless wn9s() reports success, and the popup appears only on
            // success.
            e.nq3w(!arKb.wrKV.wn9s());
            if (arKb.wrKV.wn9s())
            {
                ShowPopup(DfF.nf1.i2JE(fraD.xraI.qESJ(118006)), DfF.nf1.i2JE(fraD.xraI.qESJ(118042)), 350d);
            }
        }

        private void ActivateWithKey(f5i.F5X e)
        {
            ValueTypes.ValuePair<string, string> activeLicense = arKb.wrKV.kn9a();
            // If the same licensee and key are already active, nothing is re-activated and no
            // popup is shown. Key is trimmed but Licensee is not, so surrounding spaces in the
            // email defeat this match.
            if (Licensee == activeLicense.First && Key == activeLicense.Second && Licensee.ToLowerInvariant() != fraD.xraI.qESJ(105570))
            {
                return;
            }
            string key;
            // Passing register as true makes a successful check also store the license, unlike the
            // timer's check.
            if (!TryValidateKey(out key, true, true))
            {
                e.nq3w(true);
                return;
            }
            // The popup is chosen in order: D2qK(key) first, then a licensee other than the
            // special value, then beta versus release. Widths are 350 or 300.
            if (hUM.aUs.D2qK(key))
            {
                ShowPopup(DfF.nf1.i2JE(fraD.xraI.qESJ(118424)), DfF.nf1.i2JE(fraD.xraI.qESJ(118446)), 350d);
            }
            else if (!Licensee.ToLowerInvariant().Equals(fraD.xraI.qESJ(105570)))
            {
                ShowPopup(DfF.nf1.i2JE(fraD.xraI.qESJ(118006)), DfF.nf1.i2JE(fraD.xraI.qESJ(118042)), 350d);
            }
            else if (Configurations.IsBeta)
            {
                ShowPopup(DfF.nf1.i2JE(fraD.xraI.qESJ(118138)), DfF.nf1.i2JE(fraD.xraI.qESJ(118174)), 300d);
            }
            else
            {
                ShowPopup(DfF.nf1.i2JE(fraD.xraI.qESJ(118330)), DfF.nf1.i2JE(fraD.xraI.qESJ(118362)), 300d);
            }
        }

        public object PopupOwner
        {
            private get
            {
                return popupOwner;
            }
            set
            {
                popupOwner = value;
            }
        }

        private void ShowPopup(string title, string message, double width = 300d)
        {
            dC8.FCa popup = new dC8.FCa(title, message, width, PopupShape.Normal);
            popup.pYrY.nYRH(PopupOwner);
            // PopupOwner must be assigned before a popup is shown, or its null value is passed as
            // the owner.
            popup.Show(HYUR(Location));
        }

        private string Licensee => EmailTextBox.Text;

        private string Key => EditSerial.Text.Trim();

        private static bool TryActivate(object licensee, object key, out LicenseErrorType error, bool register = true)
        {
            error = LicenseErrorType.None;
            BGc.IGt<string> licenseeVariants = new BGc.IGt<string>();
            licenseeVariants.Add(ReplaceNonBreakingSpaces(((string)licensee).Trim()));
            licenseeVariants.Add((string)licensee);
            licenseeVariants.Add(((string)licensee).Trim());
            licenseeVariants.Add(ReplaceNonBreakingSpaces(licensee));

            // The first variant that inx6 accepts wins. If all fail, error keeps the last
            // variant's failure.
            foreach (string variant in licenseeVariants)
            {
                wrKK.HrKN license;
                if (!arKb.wrKV.inx6(variant, key, out license, out error))
                {
                    continue;
                }
                if (register)
                {
                    // The special-licensee test lowercases the untrimmed text, so surrounding
                    // spaces send it down the other branch.
                    if (((string)licensee).ToLowerInvariant() == fraD.xraI.qESJ(105570))
                    {
                        arKb.wrKV.NnxU(key);
                    }
                    else
                    {
                        string text = arKb.wrKV.MnxZ(licensee, key);
                        n7l.f7j.LqZq(false);
                        n7l.f7j.KqTB(text);
                    }
                    arKb.wrKV.ynx5(true, true);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Casts to string, so a non-string argument throws InvalidCastException.
        /// </summary>
        private static string ReplaceNonBreakingSpaces(object text) => ((string)text).Replace('\u00A0', ' ');

        private void OnResetClicked(object sender, P57.H55 e)
        {
            EmailTextBox.Text = "";
            EditSerial.Text = "";
            ClearErrors();
        }

        private void OnInputChanged(object sender, EventArgs e)
        {
            EnterEmailTimer.Stop();
            // The timer starts only for a trimmed key of exactly 64 characters; any other input
            // clears the messages instead.
            if (hUM.aUs.Y2qf(Licensee) && hUM.aUs.Y2qf(Key) && Key.Length == 64)
            {
                EnterEmailTimer.Start();
            }
            else
            {
                ClearErrors();
            }
        }

        private void OnValidationTimerTick(object sender, EventArgs e)
        {
            ValidateKey(true);
        }

        private bool ValidateKey(bool showSuccess = true)
        {
            string key;
            return TryValidateKey(out key, false, showSuccess);
        }

        private bool TryValidateKey(out string key, bool register, bool showSuccess)
        {
            ClearErrors();
            key = Key;
            // Appends the qESJ(79654) string 4 - (length % 4) times. A 63-character key gets one
            // copy and a 62-character key gets two, while a length divisible by 4 gets none.
            int padding = Key.Length % 4;
            if (padding != 0)
            {
                while (padding < 4)
                {
                    key = string.Concat(key, fraD.xraI.qESJ(79654));
                    padding = padding + 1;
                }
            }
            LicenseErrorType error;
            if (TryActivate(Licensee, key, out error, register))
            {
                // The non-short-circuit & evaluates both operands. Success text appears only when
                // showSuccess is set, so OnModeChanged's call shows it but ValidateAccount never
                // reaches here.
                if (hUM.aUs.Y2qf(Licensee) & showSuccess)
                {
                    k7yk.FF7y(fraD.xraI.qESJ(105684));
                    k7yk.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(105712));
                }
                return true;
            }
            string message = global::Quaratia.International.MessageText.GetLicenseErrorMessage(error, Configurations.AppendVersion(true, false));
            // IncorrectLicensee goes under the email field, frozen or missing licenses go through
            // JqB5, and every other error goes into k7yk's text.
            if (error == LicenseErrorType.IncorrectLicensee)
            {
                EmailErrorLabel.Text = message;
            }
            else if (error == LicenseErrorType.AccountFrozen || error == LicenseErrorType.LicenseNotFound)
            {
                k7yk.FF7y(fraD.xraI.qESJ(53154));
                k7yk.JqB5(message, null, null);
            }
            else
            {
                k7yk.FF7y(fraD.xraI.qESJ(93964));
                k7yk.Text = message;
            }
            return false;
        }

        private void ValidateAccount(bool signInAttempted)
        {
            // k7y7 runs before any message is chosen. When the user is not logged in and no
            // sign-in was attempted, no message is set.
            k7y7();
            // After a failed sign-in the reason is picked in order: empty email, then empty
            // password, then the text from arKb.wrKV.Kn9i().
            if (!G7ye().IsLoggedIn() & signInAttempted)
            {
                k7yk.FF7y(fraD.xraI.qESJ(93964));
                if (string.IsNullOrWhiteSpace(G7ye().Email))
                {
                    k7yk.Text = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.EmailIsInvalid, "", "");
                }
                else if (string.IsNullOrWhiteSpace(e7yJ.Password))
                {
                    k7yk.Text = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.EmptyPassword, "", "");
                }
                else
                {
                    k7yk.Text = arKb.wrKV.Kn9i();
                }
                return;
            }
            if (arKb.wrKV.wn9s())
            {
                k7yk.FF7y(fraD.xraI.qESJ(105684));
                k7yk.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(118562));
                return;
            }
            // A logged-in user without a valid license (wn9s() false) is told there is no
            // subscription.
            if (G7ye().IsLoggedIn())
            {
                k7yk.FF7y(fraD.xraI.qESJ(93964));
                k7yk.Text = global::Quaratia.International.MessageText.GetLicenseErrorMessage(LicenseErrorType.NoSubscription, "");
            }
        }
    }
}
