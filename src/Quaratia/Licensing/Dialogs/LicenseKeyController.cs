/*
 * Collects a licensee name and a license or product key in a dialog, checks them, and activates
 * the matching license when the dialog is confirmed. BuildLayout creates the two text boxes and
 * their header rows, then wires text changes to Key_TextChanged, which restarts a timer once a
 * licensee and a 64-character key are present; the timer tick runs VerifyInputs without
 * activating. Closing with OK runs VerifyInputs again with activation enabled and cancels the
 * close when it fails. VerifyProductKey tries a full license first and falls back to a timed key,
 * and VerifyInputs maps its error type onto the error and status labels.
 */
using System;
using Quaratia.Controls;
using Quaratia.Controls.Layout;
using Quaratia.Dialogs;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using Quaratia.Licensing;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Resources;
using Quaratia.Utilities;
using Quaratia.Web;
using TextUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;
using AxLabel = global::Quaratia.Platform.UI.Controls.Label;

namespace Quaratia.Licensing.Dialogs
{
    public class LicenseKeyController : AxDialogController
    {
        private AxGrid _mainPanel;
        private AxTextBox _licenseeTextBox;
        private AxLabel _licenseeErrorLabel;
        private AxTextBox _keyTextBox;
        private AxLabel _keyErrorLabel;

        /// <summary>
        /// Set once in the constructor; it switches titles, messages, the key header, which box
        /// takes focus and whether the licensee row is shown.
        /// </summary>
        private readonly bool _isProductKey;
        /// <summary>
        /// Each text change stops this timer, and it is restarted only when the input looks
        /// complete, so a check runs from its tick rather than on every keystroke.
        /// </summary>
        private readonly AxTimer _checkTimer;

        public LicenseKeyController(bool isProductKey)
        {
            _isProductKey = isProductKey;
            _checkTimer = new AxTimer();
        }

        private void LicenseKeyController_Shown(object sender, EventArgs e)
        {
            // In product key mode the licensee box is hidden, so focus goes straight to the key
            // box.
            if (_isProductKey)
            {
                _keyTextBox.Focus();
            }
            else
            {
                _licenseeTextBox.Focus();
            }
        }

        protected override bool IsResizable => false;

        private void BuildLayout()
        {
            Title = _isProductKey
                ? Quaratia.Localization.Localizer.Translate(StringPool.Get(104594))
                : Quaratia.Localization.Localizer.Translate(StringPool.Get(104546));
            Message = _isProductKey
                ? Quaratia.Localization.Localizer.Translate(StringPool.Get(104752))
                : Quaratia.Localization.Localizer.Translate(StringPool.Get(104632));

            _mainPanel = new AxGrid();
            // Four auto rows hold the licensee header, licensee box, key header and key box, in
            // the order SetChildren adds them below.
            _mainPanel.SetRowSizes(new[] { AxGridLength.Auto, AxGridLength.Auto, AxGridLength.Auto, AxGridLength.Auto });
            _mainPanel.SetColumnSizes(new[] { AxGridLength.Fill });
            _mainPanel.SetMargin(new Thickness(0d, 60d, 0d, 0d));
            _mainPanel.SetSpacing(0d);

            _licenseeTextBox = CreateTextBox("", 10.5);
            _keyTextBox = CreateTextBox("", 10.5);

            // CreateHeader hands back each row's error label through out, and VerifyInputs and
            // SetErrorLabel later write to these labels.
            AxHeaderRow licenseeHeader = CreateHeader(Quaratia.Localization.Localizer.Translate(StringPool.Get(104934)), out _licenseeErrorLabel, default(Thickness));
            AxHeaderRow keyHeader = CreateHeader(
                _isProductKey
                    ? Quaratia.Localization.Localizer.Translate(StringPool.Get(104964))
                    : Quaratia.Localization.Localizer.Translate(StringPool.Get(104954)),
                out _keyErrorLabel,
                new Thickness(0d, 30d, 0d, 0d));

            _mainPanel.SetChildren(new AxElement[] { licenseeHeader, _licenseeTextBox, keyHeader, _keyTextBox });

            // The licensee box stays in the grid but is hidden and filled with a pooled value, so
            // the Licensee property returns that value to the checks that read it.
            if (_isProductKey)
            {
                _licenseeTextBox.Text = StringPool.Get(104994);
                _licenseeTextBox.Visible = false;
                licenseeHeader.Visible = false;
            }

            ContentPresenter.SetContent(_mainPanel, true);

            // Both boxes share one handler, so editing either box re-evaluates the pair.
            _licenseeTextBox.AddTextChangedHandler(Key_TextChanged);
            _keyTextBox.AddTextChangedHandler(Key_TextChanged);
            HelpLink.AddClickHandler(HelpLink_Click);
        }

        private void SetErrorLabel()
        {
            // Clears both inline errors and the status line; it runs before each check so earlier
            // results do not linger.
            _licenseeErrorLabel.Text = _keyErrorLabel.Text = "";
            StatusLabel.Text = "";
        }

        private void HelpLink_Click(object sender, ClickEventArgs e)
        {
            Browser.GetInstance().OpenUrl(Urls.Website + StringPool.Get(105010));
        }

        private void LicenseKeyController_Closing(object sender, ClosingEventArgs e)
        {
            // Only an OK result is validated; any other result closes without checks.
            if (GetView().GetDialogResult() == AxDialogResult.OK)
            {
                ValidateOnClose(e);
            }
        }

        private void ValidateOnClose(ClosingEventArgs e)
        {
            // An empty key lets the dialog close with OK without any check or activation.
            if (Key == "")
            {
                return;
            }

            // Unlike the timer check, this passes setResult true, so a valid key is activated
            // here; a failing key cancels the close and leaves its error on screen.
            if (!VerifyInputs(out _, true, true))
            {
                e.SetCancel(true);
            }
        }

        private string Licensee => _licenseeTextBox.Text;

        /// <summary>
        /// Trimmed, so surrounding spaces do not count toward the 64-character test.
        /// </summary>
        private string Key => _keyTextBox.Text.Trim();

        /// <summary>
        /// Returns true for a key accepted as a full license, or for a timed key whose expiry has
        /// not passed; only when setResult is true does it activate, saving the license in the
        /// first case and starting a trial in the second.
        /// </summary>
        private static bool VerifyProductKey(object key, out LicenseErrorType errorType, bool setResult = true)
        {
            errorType = LicenseErrorType.None;

            if (KeyValidator.TryActivateLicense(key, out LicenseInfo _, out errorType))
            {
                if (setResult)
                {
                    CliActivation.ActivateLicense(key);
                    KeyValidator.SaveLicense(true, true);
                }

                return true;
            }

            // TryActivateLicense has already set errorType, so a key that is neither kind fails
            // with that error.
            if (!KeyValidator.TryReadTimedKey(key, out DateTime expiry))
            {
                return false;
            }

            // Expiry is compared in UTC; a timed key that expired yesterday fails as
            // LicenseKeyExpired.
            if (expiry < DateTime.UtcNow)
            {
                errorType = LicenseErrorType.LicenseKeyExpired;
                return false;
            }

            errorType = LicenseErrorType.None;

            if (setResult)
            {
                CliActivation.ActivateTrial(key);
            }

            return true;
        }

        private void Key_TextChanged(object sender, EventArgs e)
        {
            // Stopping first drops any pending check scheduled for earlier text.
            _checkTimer.Stop();

            // Only a non-empty licensee with a trimmed key of exactly 64 characters arms the
            // check; any other input just clears the messages.
            if (TextUtil.HasText(Licensee) && TextUtil.HasText(Key) && Key.Length == 64)
            {
                _checkTimer.Start();
                return;
            }

            SetErrorLabel();
        }

        private void CheckTimer_Tick(object sender, EventArgs e)
        {
            CheckInputs(true);
        }

        private bool CheckInputs(bool showErrorMsg = true)
        {
            return VerifyInputs(out _, false, showErrorMsg);
        }

        private bool VerifyInputs(out string key, bool setResult, bool showSuccess)
        {
            SetErrorLabel();

            key = Key;
            // The pooled string is appended once for each step from the remainder up to four, so a
            // 62-character key (remainder 2) gets two appends, while a length that is a multiple
            // of four is left unchanged.
            int padding = Key.Length % 4;

            if (padding != 0)
            {
                while (padding < 4)
                {
                    key = string.Concat(key, StringPool.Get(79126));
                    padding++;
                }
            }

            if (VerifyProductKey(key, out LicenseErrorType errorType, setResult))
            {
                // Success is shown only when the licensee has text and the caller asks for it;
                // both callers in this class pass true.
                if (TextUtil.HasText(Licensee) & showSuccess)
                {
                    StatusLabel.SetIcon(StringPool.Get(105102));
                    StatusLabel.Text = Quaratia.Localization.Localizer.Translate(StringPool.Get(105130));
                }

                return true;
            }

            string message = ErrorMessages.GetMessage(errorType, Configurations.AppendVersion(true, false));

            // A wrong licensee is reported beside the licensee field; in product key mode that
            // field is hidden, so the status line also shows a fixed translated text.
            if (errorType == LicenseErrorType.IncorrectLicensee)
            {
                _licenseeErrorLabel.Text = message;

                if (_isProductKey)
                {
                    StatusLabel.SetIcon(StringPool.Get(93398));
                    StatusLabel.Text = Quaratia.Localization.Localizer.Translate(StringPool.Get(105030));
                }
            }
            else if (errorType == LicenseErrorType.LicenseKeyExpired || errorType == LicenseErrorType.SubscriptionExpired)
            {
                // Expired keys and subscriptions show the full message in the status line in both
                // modes.
                StatusLabel.SetIcon(StringPool.Get(33088));
                StatusLabel.SetFormattedText(message, null, null);
            }
            else
            {
                // For any other error, product key mode shows a fixed translated text, while
                // license mode shows the specific message.
                StatusLabel.SetIcon(StringPool.Get(93398));
                StatusLabel.Text = _isProductKey
                    ? Quaratia.Localization.Localizer.Translate(StringPool.Get(105030))
                    : message;
            }

            return false;
        }
    }
}
