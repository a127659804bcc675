/*
 * Drives a sign-in form that can switch into an account-creation form, hosted in a dialog whose OK
 * button submits it. The `_isCreateAccount` flag is the shared state. `updateStatus` reads it to
 * set the titles, placeholders, button look and terms panel, `onBannerPaint` reads it to pick the
 * banner, and `updateLoginButton` and `loginWithUsernamePwd` read it to decide enabling and which
 * account call to make. Edit-box handlers clear stale errors as the user types. Closing the dialog
 * with OK runs the login and keeps the dialog open when it fails, so the shown errors stay
 * visible.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Data;
using Quaratia.Platform.Web;
using Quaratia.Platform.Windows;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Platform.WindowsUI.Skins.Default;
using Quaratia.Platform.Windows.Controls;
using Quaratia.Platform.Windows.Dialog;
using Quaratia.Platform.Windows.Drawing;
using Quaratia.Platform.Windows.Services.Authentication;
using Quaratia.Platform.Windows.Services.Analytics;
using Quaratia.Platform.Windows.Swans;
using Quaratia.Platform.Windows.Swans.Commands;
using Quaratia.App.Controls;
using Quaratia.App.Dialogs;
using Quaratia.App.Tasks;
using Quaratia.Localization;
using TextUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;
using PointD = global::Quaratia.Geometry.Vector2D;
using RectangleD = global::Geometry.Rect;
using AxControl = global::Qw3.kwG;
using AxGridPanel = global::Quaratia.Platform.GridPanel;
using AxGraphics = global::lrbk.FrbA;
using AxImage = global::BrbP.Jrb4;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Desktop
{
	public class LoginControl : AxControl
	{
		/// <summary>
		/// Icon name applied to the error labels when an error is cleared, replacing the error
		/// icon.
		/// </summary>
		private readonly string _clearIconName;

        #region Controls
		private AxGridPanel _componentsPanel;
        private AxGridPanel _loginPanel;
        private LabelBar _titleLabel;
        private LabelBar _subtitleLabel;
        private LabelBar _inputError;
        private AxEditBox _inputBox;
        private AxGridPanel _inputPanel;
        private LabelBar _inputErrorText;
        private LabelBar _passwordError;
        private AxLinkButton _resetLink;
        private AxPasswordBox _passwordInputBox;
        private LabelBar _passwordErrorText;
        private AxStackPanel _termsPanel;
        private LabelBar _messageText;
        private AxCheckBox _termsCheckBox;
        private AxLinkButton _termsLink;
        private AxLinkButton _privacyLink;
        private LabelBar _createLabel;
        private AxLinkButton _createLink;
		#endregion

		private readonly DataContext _context;
		private bool _isCreateAccount;
        /// <summary>
        /// Static, so once any instance has loaded, `IsAlreadySignedIn` reports false for every
        /// instance for the rest of the process.
        /// </summary>
        private static bool _isLoaded;
        private bool _isVendor;

        /// <summary>
        /// False when offline or after a load has happened; otherwise defers to the current
        /// signed-in state.
        /// </summary>
        private bool IsAlreadySignedIn
        {
            get
            {
                if (LoginState.GetCurrent().IsOffline())
                {
                    return false;
                }

                if (_isLoaded)
                {
                    return false;
                }

                return LoginState.IsSignedIn();
            }
        }

        /// <summary>
        /// Only a PC ever needs this form; on other systems it reports false without checking
        /// sign-in.
        /// </summary>
        private bool IsLoginNeeded
        {
            get
            {
                if (PlatformServices.Information.GetOS() != OS.PC)
                {
                    return false;
                }

                return !this.IsAlreadySignedIn;
            }
        }

		/// <summary>
		/// Pre-fills a remembered email and moves focus to the password box; with no email, focus
		/// goes to the email box instead.
		/// </summary>
		private void onLoaded(object sender, EventArgs e)
		{
            _isLoaded = true;

            if (!TextUtil.IsEmpty(_context.Email))
            {
                _inputBox.Text = _context.Email;
                _passwordInputBox.Focus();
            }
            else
            {
                _inputBox.Focus();
            }
		}

        private void onPasswordEditBoxChanged(object sender, EventArgs e)
        {
            this.clearPasswordInputError();
            this.clearMessage();
        }

        /// <summary>
        /// A new email invalidates the typed password, so it is wiped; the OK button is
        /// re-evaluated because enabling depends on the email being non-empty.
        /// </summary>
        private void onEmailEditBoxChanged(object sender, EventArgs e)
        {
            this.clearInputError();
            this.clearMessage();
            this.updateLoginButton();
            _passwordInputBox.Password = string.Empty;
        }

		/// <summary>
		/// Stores the typed email in the data context before requesting the reset, then shows the
		/// service's reply message in the message area.
		/// </summary>
		private void onResetLinkClick(object sender, ClickEventArgs e)
		{
            this.clearErrors();
            this.saveEmail();
            _messageText.Text = AccountService.SendPasswordReset(_inputBox.Text, ProxySettings.GetProxy()).Message;
		}

        private void onTermsCheckBoxChanged(object sender, EventArgs e)
        {
            this.updateLoginButton();
        }

        /// <summary>
        /// The image is a double-resolution asset drawn at half its pixel size, e.g. a 32x32 bitmap
        /// fills a 16x16 area at offset (378, 12).
        /// </summary>
        private void onEmailIconPaint(object sender, DrawEventArgs e)
        {
            AxImage icon = Images.email_icon_2x;
            e.GetGraphics().DrawImage(icon, new RectangleD(378, 12, icon.Width / 2, icon.Height / 2));
        }

        private void onHelpLinkClick(object sender, ClickEventArgs e)
        {
            PlatformServices.GetBrowser().OpenUrl(StringTable.Get(114622));
        }

        /// <summary>
        /// Toggles between sign-in and create-account modes and refreshes every mode-dependent part
        /// of the form.
        /// </summary>
        private void onCloudButtonClick(object sender, ClickEventArgs e)
        {
            _isCreateAccount = !_isCreateAccount;
            this.updateStatus();
        }

        private void onLogoPaint(object sender, DrawEventArgs e)
        {
            AxGraphics graphics = e.GetGraphics();
            AxImage logo = Theme.Current.IsDarkMode() ? Images.quaratia_dark_mode : Images.quaratia;
            graphics.YFQM(logo, PointD.Zero);
        }

        private void onBannerPaint(object sender, DrawEventArgs e)
        {
            AxGraphics graphics = e.GetGraphics();
            // The left banner is 256 wide and stretches to the control's full height.
            AxImage banner = _isCreateAccount ? Images.create_left_banner_2x : Images.login_left_banner_2x;
            SizeD size = this.Size;
            graphics.YFQM(banner, new RectangleD(PointD.Zero, 256, size.Height));
        }

        /// <summary>
        /// Only an OK close is intercepted; cancelling or other results close without a login
        /// attempt.
        /// </summary>
        private void onDialogClosing(object sender, DialogClosingEventArgs e)
        {
            if (this.FindDialog().GetResult() != AxDialogResult.OK)
            {
                return;
            }

            bool cancel;
            if (this.FindDialog().IsOkEnabled())
            {
                // A failed login cancels the close, keeping the dialog open with its error text; a
                // disabled OK always cancels.
                cancel = !this.loginWithUsernamePwd();
            }
            else
            {
                cancel = true;
            }

            e.SetCancel(cancel);
        }

		/// <summary>
		/// Returns true only when the account service reports success; on failure it routes the
		/// error to a field or the message area and returns false.
		/// </summary>
		private bool loginWithUsernamePwd()
		{
            this.clearErrors();

            var email = _inputBox.Text.Trim();
			AccountResult loginResult;

            if (_isCreateAccount)
            {
                // Account creation receives both the plain and the secure password, while sign-in
                // receives only the secure one.
                loginResult = AccountService.CreateAccount(_context, email, _passwordInputBox.Password, _passwordInputBox.GetSecurePassword(), _isVendor);
            }
            else
            {
                loginResult = AccountService.Login(_context, email, _passwordInputBox.GetSecurePassword(), _isVendor);
            }

			if (loginResult.Success)
			{
				return true;
			}

			// In sign-in mode every failure goes to the general message area, with no per-field
			// marking.
			if (!_isCreateAccount)
			{
				_messageText.Text = loginResult.Error;
				return false;
			}

            // In create mode the error is classified: email problems mark the email box, password
            // problems mark the password box, anything else goes to the message area.
            var errorResult = loginResult as AccountErrorResult;

            if (errorResult.IsEmailError())
            {
                this.showEmailError(errorResult.Error);
                return false;
            }

            if (errorResult.IsPasswordError())
            {
                this.showPasswordError(errorResult.Error);
                return false;
            }

            _messageText.Text = errorResult.Error;
            return false;
		}

        /// <summary>
        /// Recomputes all mode-dependent UI from `_isCreateAccount`. The panel is relaid out right
        /// after errors are cleared and the button updated, before the texts change.
        /// </summary>
        private void updateStatus()
        {
            this.clearErrors();
            this.updateLoginButton();
            _componentsPanel.Relayout(false, false);

            // Password reset only makes sense for an existing account, so the link is hidden in
            // create mode.
            _resetLink.Visible = !_isCreateAccount;

            string titleText;
            if (!_isCreateAccount)
            {
                titleText = Localizer.Translate(StringTable.Get(31248));
            }
            else
            {
                titleText = Localizer.Translate(StringTable.Get(185568));
            }
            this.FindDialog().Title = titleText;

            string placeholder;
            if (!_isCreateAccount)
            {
                placeholder = Localizer.Translate(StringTable.Get(185586));
            }
            else
            {
                placeholder = Localizer.Translate(StringTable.Get(185628));
            }
            _passwordInputBox.SetPlaceholder(placeholder);

            // Terms checkbox and links are shown only when creating an account.
            _termsPanel.Visible = _isCreateAccount;

            _titleLabel.Text = !_isCreateAccount
                ? Localizer.Translate(StringTable.Get(185666))
                : Localizer.Translate(StringTable.Get(185728));

            _subtitleLabel.Text = _isCreateAccount
                ? Localizer.Translate(StringTable.Get(185888))
                : Localizer.Translate(StringTable.Get(185782));

            this.GetDefaultButton().SetCustomDrawType(_isCreateAccount ? CustomDrawType.CreateAccountButton : CustomDrawType.SignInButton);

            this.GetDefaultButton().Text = _isCreateAccount
                ? Localizer.Translate(StringTable.Get(186028))
                : Localizer.Translate(StringTable.Get(186010));

            _createLabel.Text = _isCreateAccount
                ? Localizer.Translate(StringTable.Get(186108))
                : Localizer.Translate(StringTable.Get(186060));

            _createLink.Text = _isCreateAccount
                ? Localizer.Translate(StringTable.Get(186010))
                : Localizer.Translate(StringTable.Get(186160));

            // The footer link may not exist; returning here skips only the footer text, since
            // every other update has already run.
            if (this.GetFooterLink() == null)
            {
                return;
            }

            this.GetFooterLink().Text = _isCreateAccount
                ? Localizer.Translate(StringTable.Get(186236))
                : Localizer.Translate(StringTable.Get(186178));
        }

        /// <summary>
        /// Saves just the typed email into the account data, passing empty or null values for every
        /// other field.
        /// </summary>
        private void saveEmail()
        {
            _context.UpdateAccount(_inputBox.Text, string.Empty, null, Guid.Empty, null, string.Empty, null, null);
        }

        private void showEmailError(string message)
        {
            // Sets the box's error state, the text and the icon together; `clearInputError` keys
            // off `Error` to undo all three.
            _inputBox.Error = true;
            _inputErrorText.Text = message;
            _inputError.SetIcon(StringTable.Get(93964));
        }

		private void showPasswordError(string message)
		{
            _passwordInputBox.Error = true;
            _passwordErrorText.Text = message;
            _passwordError.SetIcon(StringTable.Get(93964));
        }

        private void clearErrors()
        {
            this.clearInputError();
            this.clearPasswordInputError();
            this.clearMessage();
        }

        /// <summary>
        /// Does nothing unless the box is in error, so typing does not repeatedly reset the label
        /// text and icon.
        /// </summary>
        private void clearInputError()
        {
            if (!_inputBox.Error)
            {
                return;
            }

            _inputBox.Error = false;
            _inputErrorText.Text = string.Empty;
            _inputError.SetIcon(_clearIconName);
        }

        private void clearPasswordInputError()
        {
            if (!_passwordInputBox.Error)
            {
                return;
            }

            _passwordInputBox.Error = false;
            _passwordErrorText.Text = string.Empty;
            _passwordError.SetIcon(_clearIconName);
        }

        /// <summary>
        /// Skips the assignment when the message is already empty.
        /// </summary>
        private void clearMessage()
        {
            if (TextUtil.IsEmpty(_messageText.Text))
            {
                return;
            }

            _messageText.Text = string.Empty;
        }

        /// <summary>
        /// OK is enabled only with a non-empty email. In create mode the terms checkbox must also
        /// be selected, e.g. an email with an unticked box leaves OK disabled. In sign-in mode the
        /// email alone is enough.
        /// </summary>
        private void updateLoginButton()
        {
            bool enabled;
            if (!FuncHelper.IsEmpty(_inputBox.Text))
            {
                if (_isCreateAccount)
                {
                    enabled = _termsCheckBox.Selected;
                }
                else
                {
                    enabled = true;
                }
            }
            else
            {
                enabled = false;
            }

            this.FindDialog().SetOkEnabled(enabled);
        }
	}
}
