/*
 * Drives a two-mode license dialog: tab index 0 takes a licensee name and key, and index 1 uses a
 * cloud account sign-in. Edits to the inputs restart checkTimer, and CheckTimer_Tick runs an
 * unsaved key check whose result appears in licenseeErrorLabel or the shared status label zhkc.
 * When the dialog closes with OK, OnDialogClosing calls ActivateKey or ActivateCloudLicense, and
 * those set e.Value to true when activation fails. A saving check goes through CheckLicenseKey and
 * TryActivate, which store the license via dxAu.IxAq and ets.AppSettings, and outcomes are shown
 * as popups owned by PopupOwner.
 */
using System;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace mLT
{
    public class MLG : XjC.BjT
    {
        private global::MelsaVan.Models.Grid.GridTrackSizeList primaryButton;
        private global::MelsaVan.Models.Grid.GridTrackSizeList secondaryButton;
        private P0y.H0b licenseeTextBox;
        private V0H.TextLabel licenseeErrorLabel;
        private P0y.H0b keyTextBox;
        private V0H.TextLabel keyErrorLabel;
        private Eff.wfO keyPanel;
        private Eff.wfO cloudPanel;
        private inW.lnD modeTabs;
        /// <summary>
        /// OnInputChanged restarts this timer after each edit, and OnDialogClosing stops and
        /// disposes it once e.Value ends false.
        /// </summary>
        private readonly LO1.jO5 checkTimer;

        /// <summary>
        /// Handed to every popup ShowPopup creates, through IstK.jsay.
        /// </summary>
        public object PopupOwner { private get; set; }

        /// <summary>
        /// Left untrimmed on purpose: TryActivate tries trimmed and space-normalized variants of
        /// the licensee itself.
        /// </summary>
        private string Licensee
        {
            get { return licenseeTextBox.Text; }
        }

        /// <summary>
        /// Trimmed, so the 64-character test in OnInputChanged and the padding in CheckLicenseKey
        /// ignore stray whitespace.
        /// </summary>
        private string Key
        {
            get { return keyTextBox.Text.Trim(); }
        }

        /// <summary>
        /// Runs at the start of every CheckLicenseKey call, so only the newest result is visible in
        /// any of the three labels.
        /// </summary>
        private void ClearErrors()
        {
            licenseeErrorLabel.Text = "";
            keyErrorLabel.Text = "";
            zhkc.Text = "";
        }

        private void OnLinkClicked(object sender, C20.a2t e)
        {
            AppRuntime.AppHost.Services.dClV(yV0.hVt.eT1U + wxDc.FxDB.bJku(105936));
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            // Only tab index 1 counts as cloud mode. Entering key mode re-runs the key check with
            // status shown, while entering cloud mode refreshes status with errors hidden.
            cloudPanel.Visible = modeTabs.osbd() == 1;
            if (!cloudPanel.Visible)
            {
                CheckLicenseKey(true);
            }
            else
            {
                UpdateCloudStatus(false);
            }

            Invalidate(true, false);
        }

        private void OnDialogClosing(object sender, h2J.VariableEventArgs e)
        {
            // Any result other than OK returns here, leaving e unchanged and the timer running.
            if (qhp5().DialogResult != AxDialogResult.OK) return;

            if (modeTabs.osbd() == 0)
            {
                ActivateKey(e);
            }
            else
            {
                ActivateCloudLicense(e);
            }

            // A true e.Value marks a failed activation. Only on success is the timer stopped and
            // disposed, so no further checks fire.
            if (!e.Value)
            {
                checkTimer.Stop();
                checkTimer.Dispose();
            }
        }

        private void ActivateCloudLicense(h2J.VariableEventArgs e)
        {
            // Counts as logged in only if both Dhkf.JsRw() and the session's HvQv() hold.
            bool isLoggedIn = Dhkf.JsRw() && lhkb().HvQv();

            // Signs in again when not logged in or when the email field differs from the session
            // email. The password comes from the session if already logged in, and from
            // Dhkf.ysR3() otherwise.
            if (!isLoggedIn || JhkV.Text != lhkb().Email)
            {
                var session = lhkb();
                string email = JhkV.Text;
                string password = isLoggedIn ? lhkb().Password : Dhkf.ysR3();
                bool? trial = false;
                session.evKP(email, password, null, Guid.Empty, trial, "", null, null);
            }

            // Refreshes license state before the status redraw, so zmbm() reflects the new
            // sign-in. Failure sets e.Value, and success shows the same popup as a completed key
            // activation.
            dxAu.IxAq.JmCt(true, false);
            UpdateCloudStatus(true);
            e.Value = !dxAu.IxAq.zmbm();
            if (dxAu.IxAq.zmbm())
            {
                ShowPopup(hVv.VV2.DT1g(wxDc.FxDB.bJku(118356)), hVv.VV2.DT1g(wxDc.FxDB.bJku(118392)), 350d);
            }
        }

        private void ActivateKey(h2J.VariableEventArgs e)
        {
            // An unchanged name and key pair already stored needs no work. A licensee equal, in
            // lowercase, to the bJku(105920) string is exempt and is always checked again.
            var stored = dxAu.IxAq.umbK();
            if (Licensee == stored.First && Key == stored.Second &&
                Licensee.ToLowerInvariant() != wxDc.FxDB.bJku(105920))
            {
                return;
            }

            string serial;
            // Validates and saves. On failure CheckLicenseKey has already shown the error, and
            // e.Value stays true, so the timer survives.
            if (!CheckLicenseKey(out serial, true, true))
            {
                e.Value = true;
                return;
            }

            // Reached when the check passed but the padded serial is empty, as with an empty key
            // field, whose length 0 needs no padding.
            if (global::MelsaVan.StringExtensions.IsEmpty(serial))
            {
                ShowPopup(hVv.VV2.DT1g(wxDc.FxDB.bJku(118774)), hVv.VV2.DT1g(wxDc.FxDB.bJku(118796)), 350d);
                return;
            }

            // The bJku(105920) licensee gets its own popup, with separate text for beta builds.
            if (Licensee.ToLowerInvariant().Equals(wxDc.FxDB.bJku(105920)))
            {
                if (Quaratia.Platform.Configuration.Configurations.IsBeta)
                {
                    ShowPopup(hVv.VV2.DT1g(wxDc.FxDB.bJku(118488)), hVv.VV2.DT1g(wxDc.FxDB.bJku(118524)), 300d);
                }
                else
                {
                    ShowPopup(hVv.VV2.DT1g(wxDc.FxDB.bJku(118680)), hVv.VV2.DT1g(wxDc.FxDB.bJku(118712)), 300d);
                }

                return;
            }

            ShowPopup(hVv.VV2.DT1g(wxDc.FxDB.bJku(118356)), hVv.VV2.DT1g(wxDc.FxDB.bJku(118392)), 350d);
        }

        private void ShowPopup(string title, string message, double width = 300d)
        {
            // Sets the owner before Show and places the popup at PointToScreen(Location).
            var popup = new g0X.r0p(title, message, width, PopupShape.Normal);
            popup.IstK.jsay(PopupOwner);
            popup.Show(PointToScreen(Location));
        }

        private static bool TryActivate(object licensee, object key, out LicenseErrorType licenseError,
            bool save = true)
        {
            licenseError = LicenseErrorType.None;
            var candidates = new Jr9.brh<string>();
            candidates.Add(ReplaceNonBreakingSpaces(((string)licensee).Trim()));
            candidates.Add((string)licensee);
            candidates.Add(((string)licensee).Trim());
            candidates.Add(ReplaceNonBreakingSpaces(licensee));

            foreach (string candidate in candidates)
            {
                XxA7.txAQ licenseInfo;
                if (!dxAu.IxAq.GmCs(candidate, key, out licenseInfo, out licenseError)) continue;

                // Saving uses the licensee as passed in, not the candidate that matched.
                // JmCt(true, true) then refreshes license state after either storage path.
                if (save)
                {
                    if (((string)licensee).ToLowerInvariant() == wxDc.FxDB.bJku(105920))
                    {
                        dxAu.IxAq.WmCu(key);
                    }
                    else
                    {
                        string licenseData = dxAu.IxAq.mmCg(licensee, key);
                        ets.AppSettings.VvV3(false);
                        ets.AppSettings.QvVm(licenseData);
                    }

                    dxAu.IxAq.JmCt(true, true);
                }

                return true;
            }

            return false;
        }

        private static string ReplaceNonBreakingSpaces(object text)
        {
            // The cast throws InvalidCastException for a non-string, and a null throws at Replace.
            return ((string)text).Replace('\u00a0', ' ');
        }

        private void ResetForm(object sender, C20.a2t e)
        {
            licenseeTextBox.Text = "";
            keyTextBox.Text = "";
            ClearErrors();
        }

        private void OnInputChanged(object sender, EventArgs e)
        {
            // Each edit cancels a pending check. The timer restarts only when both fields are
            // filled and the key is exactly 64 characters; otherwise the labels are cleared
            // instead of showing errors for a partial key.
            checkTimer.Stop();
            if (global::MelsaVan.StringExtensions.IsNotEmpty(Licensee) && global::MelsaVan.StringExtensions.IsNotEmpty(Key) && Key.Length == 64)
            {
                checkTimer.Start();
                return;
            }

            ClearErrors();
        }

        private void CheckTimer_Tick(object sender, EventArgs e)
        {
            CheckLicenseKey(true);
        }

        /// <summary>
        /// Validation without saving, used by the timer and by mode switches.
        /// </summary>
        private bool CheckLicenseKey(bool showStatus = true)
        {
            string serialNumber;
            return CheckLicenseKey(out serialNumber, false, showStatus);
        }

        private bool CheckLicenseKey(out string serialNumber, bool save, bool showStatus)
        {
            ClearErrors();
            serialNumber = Key;

            // Pads the key to a multiple of four with the bJku(80042) string. A 62-character key
            // gives num 2, so the string is appended twice, for num 2 and 3, while a 64-character
            // key gives 0 and is left as is.
            int num = Key.Length % 4;
            if (num != 0)
            {
                while (num < 4)
                {
                    serialNumber = serialNumber + wxDc.FxDB.bJku(80042);
                    num++;
                }
            }

            LicenseErrorType licenseError;
            if (TryActivate(Licensee, serialNumber, out licenseError, save))
            {
                // Success text appears only with a non-empty licensee and showStatus set, so the
                // saving call from ActivateKey shows it too.
                if (global::MelsaVan.StringExtensions.IsNotEmpty(Licensee) && showStatus)
                {
                    zhkc.SetStyleName(wxDc.FxDB.bJku(106034));
                    zhkc.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(106062));
                }

                return true;
            }

            string message = global::Quaratia.Export.Messages.ExportMessages.GetLicenseErrorMessage(licenseError,
                Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false));
            // Licensee errors go under the name field. Expired and wrong-version keys, and all other
            // errors, go to the shared status label with different styles.
            if (licenseError == LicenseErrorType.IncorrectLicensee)
            {
                licenseeErrorLabel.Text = message;
            }
            else if (licenseError == LicenseErrorType.LicenseKeyExpired ||
                     licenseError == LicenseErrorType.InvalidKeyForProduct)
            {
                zhkc.SetStyleName(wxDc.FxDB.bJku(53518));
                zhkc.evr9(message, null, null);
            }
            else
            {
                zhkc.SetStyleName(wxDc.FxDB.bJku(94314));
                zhkc.Text = message;
            }

            return false;
        }

        private void UpdateCloudStatus(bool showErrors)
        {
            // After Ahkk, at most one message is chosen. Errors appear only when logged out and
            // showErrors is set, success when zmbm() holds, and a no-subscription error when
            // logged in without it.
            Ahkk();
            if (!lhkb().HvQv() && showErrors)
            {
                zhkc.SetStyleName(wxDc.FxDB.bJku(94314));
                // Email is checked before password, so when both are blank only the email error
                // shows.
                if (string.IsNullOrWhiteSpace(lhkb().Email))
                {
                    zhkc.Text = global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.EmailIsInvalid, "", "");
                    return;
                }

                if (string.IsNullOrWhiteSpace(Dhkf.Password))
                {
                    zhkc.Text = global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.EmptyPassword, "", "");
                    return;
                }

                // With both fields present, the sign-in failure text comes from dxAu.IxAq.YmCj().
                zhkc.Text = dxAu.IxAq.YmCj();
                return;
            }

            if (dxAu.IxAq.zmbm())
            {
                zhkc.SetStyleName(wxDc.FxDB.bJku(106034));
                zhkc.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(118912));
                return;
            }

            // Logged in, yet zmbm() false, means the account has no subscription.
            if (lhkb().HvQv())
            {
                zhkc.SetStyleName(wxDc.FxDB.bJku(94314));
                zhkc.Text = global::Quaratia.Export.Messages.ExportMessages.GetLicenseErrorMessage(LicenseErrorType.NoSubscription, "");
            }
        }
    }
}
