/*
 * Asks for a licensee and licence key, or only a key in challenge mode, and checks them against
 * the licence service as the user types and again when the dialog closes with OK. Typing restarts
 * a timer whose tick runs a check that never saves. Closing with OK runs the same check with
 * saving, unless the entries match the stored licence. Both paths go through ValidateLicense,
 * which pads the key, tries several forms of the licensee in TryApplyLicense and routes any error
 * text to the licensee label or the shared message label.
 */
using System;
using Quaratia.International;

namespace MjD
{
    public class LicenseKeyDialog : XjC.BjT
    {
        private global::MelsaVan.Models.Grid.GridTrackSizeList rootPanel;
        private global::MelsaVan.Models.Grid.GridTrackSizeList contentPanel;
        private P0y.H0b licenseeBox;
        private V0H.TextLabel licenseeErrorLabel;
        private P0y.H0b keyBox;
        private V0H.TextLabel keyLabel;
        private bool challengeMode;
        private readonly LO1.jO5 validationTimer;

        /// <summary>
        /// In challenge mode only the key is asked for. Entries are checked (and the licence
        /// saved) when the dialog closes with OK; a failed check keeps the dialog open.
        /// </summary>
        public LicenseKeyDialog(bool challengeMode)
        {
            VxDz.txDm.oWct5B();
            this.challengeMode = challengeMode;
            // The timer is created stopped, and only OnInputChanged starts it, so no check runs
            // until the user edits a box.
            this.validationTimer = AppRuntime.AppHost.TimeoutInvoke(500d, false, new EventHandler(this.OnValidationTimerTick), string.Empty, false);
            this.InitializeLayout();
            this.qhp5().Shown += new EventHandler(this.OnShown);
            this.qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(this.OnClosing));
        }

        private void OnShown(object sender, EventArgs e)
        {
            if (!this.challengeMode)
            {
                this.licenseeBox.Focus();
            }
            else
            {
                this.keyBox.Focus();
            }
        }

        protected override bool UC4S()
        {
            return false;
        }

        private void InitializeLayout()
        {
            // Title and message text differ between normal and challenge mode.
            this.Title = hVv.VV2.DT1g((!this.challengeMode) ? wxDc.FxDB.bJku(105472) : wxDc.FxDB.bJku(105520));
            this.Message = hVv.VV2.DT1g((!this.challengeMode) ? wxDc.FxDB.bJku(105558) : wxDc.FxDB.bJku(105678));
            global::MelsaVan.Models.Grid.GridTrackSizeList panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // Four fitted rows hold, in order, the licensee label row, the licensee box, the key
            // label row and the key box.
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.Margin = new global::Quaratia.RectD(0d, 60d, 0d, 0d);
            panel.NshR(0d);
            this.contentPanel = panel;
            // Both boxes start filled with the stored licensee and key, which ValidateBeforeClose
            // later compares against to skip an unchanged licence.
            ValueTypes.ValuePair<string, string> stored = dxAu.IxAq.umbK();
            this.licenseeBox = XjC.BjT.dhkK(stored.First, 10.5);
            this.keyBox = XjC.BjT.dhkK(stored.Second, 10.5);
            VnM.jni licenseeRow = XjC.BjT.Phk3(hVv.VV2.DT1g(wxDc.FxDB.bJku(105860)), out this.licenseeErrorLabel, default(global::Quaratia.RectD));
            this.contentPanel.AddControls(new GnV.JnP[]
            {
                licenseeRow,
                this.licenseeBox,
                XjC.BjT.Phk3(hVv.VV2.DT1g((!this.challengeMode) ? wxDc.FxDB.bJku(105880) : wxDc.FxDB.bJku(105890)), out this.keyLabel, new global::Quaratia.RectD(0d, 30d, 0d, 0d)),
                this.keyBox
            });
            if (this.challengeMode)
            {
                // In challenge mode the hidden licensee box holds a fixed value, so Licensee
                // returns that value and the licensee checks below take their challenge-mode
                // branch.
                this.licenseeBox.Text = wxDc.FxDB.bJku(105920);
                this.licenseeBox.Visible = false;
                licenseeRow.Visible = false;
            }
            Fhkd.AddControl(this.contentPanel, true);
            this.licenseeBox.qvzJ(new EventHandler(this.OnInputChanged));
            this.keyBox.qvzJ(new EventHandler(this.OnInputChanged));
            Ehke.osDP(new EventHandler<C20.a2t>(this.OnHelpRequested));
        }

        private void ClearMessages()
        {
            // Called before every check and whenever input is incomplete, so an earlier error or
            // success text never stays next to different input.
            this.licenseeErrorLabel.Text = "";
            this.keyLabel.Text = "";
            this.zhkc.Text = "";
        }

        private void OnHelpRequested(object sender, C20.a2t e)
        {
            AppRuntime.AppHost.Services.dClV(yV0.hVt.eT1U + wxDc.FxDB.bJku(105936));
        }

        private void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            // Only OK is checked; any other result closes the dialog without validation or saving.
            if (this.qhp5().DialogResult != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }
            this.ValidateBeforeClose(e);
        }

        private void ValidateBeforeClose(h2J.VariableEventArgs e)
        {
            ValueTypes.ValuePair<string, string> stored = dxAu.IxAq.umbK();
            // Unchanged entries close without a new check, except when the licensee is the fixed
            // challenge value, which is always checked again.
            if (this.Licensee == stored.First && this.Key == stored.Second)
            {
                if (this.Licensee.ToLowerInvariant() != wxDc.FxDB.bJku(105920))
                {
                    return;
                }
            }
            // Setting e.Value keeps the dialog open so the user can see the error and correct the
            // entries.
            if (!this.ValidateLicense(out _, true, true))
            {
                e.Value = true;
            }
        }

        private string Licensee => this.licenseeBox.Text;

        /// <summary>
        /// Only the key is trimmed here; TryApplyLicense tries trimmed and untrimmed forms of the
        /// licensee itself.
        /// </summary>
        private string Key => this.keyBox.Text.Trim();

        private static bool TryApplyLicense(object licensee, object key, out LicenseErrorType error, bool save = true)
        {
            error = LicenseErrorType.None;
            foreach (var candidate in new Jr9.brh<string>
            {
                ReplaceNonBreakingSpaces(((string)licensee).Trim()),
                (string)licensee,
                ((string)licensee).Trim(),
                ReplaceNonBreakingSpaces(licensee)
            })
            {
                XxA7.txAQ info;
                if (dxAu.IxAq.GmCs(candidate, key, out info, out error))
                {
                    if (save)
                    {
                        // The save path tests the licensee as typed, not the candidate form that
                        // passed.
                        if (((string)licensee).ToLowerInvariant() == wxDc.FxDB.bJku(105920))
                        {
                            dxAu.IxAq.WmCu(key);
                        }
                        else
                        {
                            // A normal licence is stored as licensee and key joined by a fixed
                            // separator.
                            string text = (string)licensee + wxDc.FxDB.bJku(105956) + (string)key;
                            ets.AppSettings.VvV3(false);
                            ets.AppSettings.QvVm(text);
                        }
                        // Runs only after a successful save, never during the timer-driven preview
                        // check.
                        dxAu.IxAq.JmCt(true, true);
                    }
                    return true;
                }
            }
            return false;
        }

        private static string ReplaceNonBreakingSpaces(object text)
        {
            return ((string)text).Replace('\u00A0', ' ');
        }

        private void OnInputChanged(object sender, EventArgs e)
        {
            this.validationTimer.Stop();
            // A check is scheduled only when both boxes are non-empty and the trimmed key is
            // exactly 64 characters; any other input just clears the messages.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(this.Licensee) && global::MelsaVan.StringExtensions.IsNotEmpty(this.Key) && this.Key.Length == 64)
            {
                this.validationTimer.Start();
            }
            else
            {
                this.ClearMessages();
            }
        }

        private void OnValidationTimerTick(object sender, EventArgs e)
        {
            this.ValidateInput(true);
        }

        private bool ValidateInput(bool showLicensee = true)
        {
            // Never saves, so typing can show whether the licence would pass without changing the
            // stored licence.
            return this.ValidateLicense(out var _, false, showLicensee);
        }

        private bool ValidateLicense(out string key, bool save, bool showLicensee)
        {
            this.ClearMessages();
            key = this.Key;
            // Keys whose length isn't a multiple of four are padded by appending a fixed string
            // until the count wraps. For example, length 62 gives remainder 2, so two appends
            // follow; length 64 is left as it is.
            int remainder = this.Key.Length % 4;
            if (remainder != 0)
            {
                while (remainder < 4)
                {
                    key += wxDc.FxDB.bJku(80042);
                    remainder++;
                }
            }
            if (TryApplyLicense(this.Licensee, key, out var error, save))
            {
                // Success text appears only when a licensee is present and the caller asked for
                // it; the timer path and the close path both pass true.
                if (global::MelsaVan.StringExtensions.IsNotEmpty(this.Licensee) & showLicensee)
                {
                    this.zhkc.SetStyleName(wxDc.FxDB.bJku(106034));
                    this.zhkc.Text = hVv.VV2.DT1g(this.Licensee.ToLowerInvariant().Equals(wxDc.FxDB.bJku(105920)) ? wxDc.FxDB.bJku(106114) : wxDc.FxDB.bJku(106062));
                }
                return true;
            }
            string message = global::Quaratia.Export.Messages.ExportMessages.GetLicenseErrorMessage(error, Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false));
            if (error == LicenseErrorType.IncorrectLicensee)
            {
                // A licensee error is shown under the licensee box; in challenge mode that row is
                // hidden, so a general text also goes to the shared label.
                this.licenseeErrorLabel.Text = message;
                if (this.challengeMode)
                {
                    this.zhkc.SetStyleName(wxDc.FxDB.bJku(94314));
                    this.zhkc.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(105962));
                }
                return false;
            }
            // Expired or wrong-product keys get their own style and are shown through evr9 rather
            // than plain Text.
            if (error == LicenseErrorType.LicenseKeyExpired || error == LicenseErrorType.InvalidKeyForProduct)
            {
                this.zhkc.SetStyleName(wxDc.FxDB.bJku(53518));
                this.zhkc.evr9(message, null, null);
                return false;
            }
            this.zhkc.SetStyleName(wxDc.FxDB.bJku(94314));
            // Outside challenge mode the service's message is shown as it is; challenge mode shows
            // one fixed text for every other error.
            if (!this.challengeMode)
            {
                this.zhkc.Text = message;
            }
            else
            {
                this.zhkc.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(105962));
            }
            return false;
        }
    }
}
