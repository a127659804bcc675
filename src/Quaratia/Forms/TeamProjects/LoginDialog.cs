/*
 * Signs a user in to an account service, or signs them up, against the hosted service, a
 * subinstance or an on-premises server address. Event handlers tie the controls together: the mode
 * selector swaps the sign-up and sign-in panels, text and checkbox changes recompute whether OK is
 * enabled, and leaving the server address field normalizes and checks it. When the dialog closes
 * with OK, Validate builds the server URL and stores it in the session context. It then sends
 * either a sign-up form or a login request, and on failure cancels the close and shows the error.
 * On success it saves the credentials and the application settings.
 */
using Quaratia;
using Quaratia.International;
using System;

namespace Quaratia.Forms.TeamProjects
{
    // Dialog to login to Valdero.
    public class LoginDialog : DialogBase
    {
        /// <summary>
        /// Assigned once, in the static constructor, by expanding a string-table entry through
        /// ProductInfo.Expand.
        /// </summary>
        public static readonly String AccountInformationText;

        private SegmentedSelector _modeSelector;
        private AxCheckBox _agreeTermsCheckBox;
        private AxPanel _signUpPanel;
        private AxStackPanel _signInPanel;
        /// <summary>
        /// Assigned only in Validate from ValidateServerAddress's result; while it is true,
        /// UpdateOkButton keeps OK disabled.
        /// </summary>
        private bool _serverAddressInvalid;
        /// <summary>
        /// Replaces the generic no-response message for on-premise login types when Validate
        /// reports a failure.
        /// </summary>
        private string _serverNoResponseText;

        /// <summary>
        /// Index 1 of the selector means sign-up; any other index means sign-in.
        /// </summary>
        private bool IsSignUp => _modeSelector.GetSelectedIndex() == 1;
        private Platform.LoginType LoginMode => GetSessionContext().GetLoginType();
        /// <summary>
        /// True for both Subinstance and Onprem, that is, for every login type other than Quaratia.
        /// </summary>
        private bool OnPremise => LoginMode != Platform.LoginType.Quaratia;

        public override void Dispose()
        {
            GetDialog().RemoveShown(DialogShown);
            GetDialog().RemoveClosing(Validate);
            _valdeRoEmailText.RemoveTextChanged(EmailTextChanged);
            _modeSelector.RemoveSelectedIndexChanged(ModeChanged);
            _agreeTermsCheckBox.RemoveSelectedChanged(AgreeTermsChanged);
            base.Dispose();
        }

        private void ModeChanged(object sender, EventArgs e)
        {
            // Exactly one of the two panels is visible at a time, and OK is re-evaluated because
            // sign-up also requires the terms checkbox.
            _signUpPanel.Visible = IsSignUp;
            _signInPanel.Visible = !IsSignUp;

            UpdateOkButton();
            RefreshLayout();
        }

        private void TermsLinkClicked(object sender, LinkClickedArgs args)
        {
            MainController.GetInstance().OpenUrl(StringTable.Get(114080));
        }

        private void Validate(object sender, DialogClosingEventArgs args)
        {
            // On Escape do nothing.
            if (GetDialog().GetDialogResult() != Platform.AxDialogResult.OK)
            {
                // Returning without cancelling lets a non-OK close go ahead untouched.
                return;
            }

            // Login and store the user email and passwords.
            try
            {
                // ValidateServerAddress may rewrite the address text, so the URL below is built
                // from the normalized value.
                _serverAddressInvalid = ValidateServerAddress();

                // Onprem uses the address text directly, while Subinstance passes it to
                // AppUtil.GetSubinstanceUrl. Any other login type throws; the finally block still
                // restores the cursor and OK button before the exception leaves.
                var url = LoginMode switch
                {
                    Platform.LoginType.Quaratia => AppUtil.GetValdeRoQueryBaseNoSlash(),
                    Platform.LoginType.Subinstance => AppUtil.GetSubinstanceUrl(_serverAddressText.Text),
                    Platform.LoginType.Onprem => _serverAddressText.Text,
                    _ => throw new ArgumentOutOfRangeException("Unknown login mode"),
                };

                var session = GetSessionContext();
                // The host is stored before any request is made because the sign-up branch below
                // builds its post URL from the session's Host.
                session.UpdateSettings(null, null, null, null, null, null, null, url);

                // OK stays disabled during the request; the finally block re-enables it unless
                // sign-up is selected without agreement to the terms.
                GetDialog().SetOkEnabled(false);
                MainController.GetInstance().ChangeCursor(AppCursor.GetWait());
                RefreshLayout();

                // Because the terms are not agreed here, the finally block leaves OK disabled
                // while the close is cancelled.
                if (IsSignUp && !_agreeTermsCheckBox.Selected)
                {
                    _passwordIncorrectLabel.Text = StringTable.Get(114176);
                    args.SetCancel(true);
                    return;
                }

                bool useToken;
                string password;
                string storedToken;
                // With saved credentials, the stored token and decrypted stored password are
                // reused. Otherwise an empty password box means a token login, and the typed
                // password is encrypted as the stored token, or the token is "" when storing is
                // disabled.
                if (_valdeRoPasswordText.IsSavedPassword() && GetSessionContext().HasSavedCredentials())
                {
                    useToken = GetSessionContext().GetUseToken();
                    password = PasswordCrypt.Decrypt(GetSessionContext().Password);
                    storedToken = GetSessionContext().GetStoredToken();
                }
                else
                {
                    useToken = AUtil.IsEmpty(_valdeRoPasswordText.Password);
                    password = _valdeRoPasswordText.GetPasswordText();
                    storedToken = GetSessionContext().IsStoringDisabled()
                        ? ""
                        : PasswordCrypt.Encrypt(_valdeRoPasswordText.Password);
                }

                Map<string, object> response;
                if (IsSignUp)
                {
                    // The email is trimmed but the password is sent exactly as typed; the endpoint
                    // is the session Host plus a string-table path.
                    var form = new Map<string, string>();
                    form[StringTable.Get(68034)] = _valdeRoEmailText.Text.Trim();
                    form[StringTable.Get(68182)] = _valdeRoPasswordText.Password;
                    form[StringTable.Get(68202)] = StringTable.Get(1678);
                    form[StringTable.Get(68224)] = StringTable.Get(1678);
                    form[StringTable.Get(68244)] = ProductInfo.Identifier;
                    response = AppUtil.PostForm(GetSessionContext().Host + StringTable.Get(68284), form, null, null, null);
                }
                else
                {
                    response = SessionContext.RequestLogin(_valdeRoEmailText.Text.Trim(), password, url, useToken, storedToken);
                }

                // Both branches produce a response map, so sign-up and sign-in share the same
                // result parsing and error handling.
                var result = SessionContext.ParseLoginResult(response);
                if (!result.Success)
                {
                    if (result.ErrorType == ValderoErrorType.SamlRedirectToIdp && AUtil.IsNotEmpty(result.GetSamlRedirectUrl()))
                    {
                        // If the user cancels the SSO dialog, the login dialog stays open for a
                        // retry; any other SSO result lets the close proceed.
                        if (new DialogSSO(GetSessionContext()).OpenDialog(result.GetSamlRedirectUrl(), _valdeRoEmailText.Text) == Platform.AxDialogResult.Cancel)
                        {
                            JustRetryLogIn();
                            args.SetCancel(true);
                        }

                        return;
                    }

                    JustRetryLogIn();
                    args.SetCancel(true);

                    // Example: an on-premise login whose error equals the generic ServerNoResponse
                    // message shows _serverNoResponseText instead.
                    var internalServerErrorText = OnPremise &&
                                                  result.GetErrorMessage() == ErrorMessages.Get(ValderoErrorType.ServerNoResponse, "", "")
                        ? _serverNoResponseText
                        : result.GetErrorMessage();

                    if (IsSignUp)
                    {
                        // During sign-up, email and password errors go to their field labels and
                        // skip the general error label and links below.
                        if (result.ErrorType == ValderoErrorType.EmailIsInvalid ||
                            result.ErrorType == ValderoErrorType.EmailAlreadyInUse)
                        {
                            _emailAddressText.Text = internalServerErrorText;
                            return;
                        }

                        if (result.ErrorType == ValderoErrorType.TrailingSpaceInPassword ||
                            result.ErrorType == ValderoErrorType.EmptyPassword ||
                            result.ErrorType == ValderoErrorType.UserPasswordTooShort)
                        {
                            _passwordText.Text = internalServerErrorText;
                            return;
                        }
                    }

                    // Every other failure shows the general label and reveals the forgot-password
                    // link, plus the change-password label when one exists.
                    _passwordIncorrectLabel.Text = internalServerErrorText;
                    if (_changePasswordLabel != null)
                    {
                        _changePasswordLabel.Visible = true;
                    }

                    _forgotPasswordLinkLabel.Visible = true;
                    return;
                }

                // On success, the trimmed email, the re-encrypted password, and the token and user
                // id from the result are stored, then AppSettings.Save persists them.
                GetSessionContext().UpdateSettings(_valdeRoEmailText.Text.Trim(), PasswordCrypt.Encrypt(password),
                    result.Token,
                    result.UserId,
                    false, storedToken, null, null);
                AppSettings.Save(true, false);
            }
            finally
            {
                MainController.GetInstance().ResetCursor(AppCursor.Default);
                // This runs on every return path, including the early cancels and exceptions.
                if (!IsSignUp || _agreeTermsCheckBox.Selected)
                {
                    GetDialog().SetOkEnabled(true);
                }
            }
        }

        private void DialogShown(object sender, EventArgs e)
        {
            // Prefills the fields from the session; a subinstance host is shown in its short form,
            // an Onprem host as stored.
            if (!AUtil.IsEmpty(GetSessionContext().Email))
            {
                _valdeRoEmailText.Text = GetSessionContext().Email;
            }

            if (OnPremise && !AUtil.IsEmpty(GetSessionContext().Host))
            {
                _serverAddressText.Text = LoginMode != Platform.LoginType.Onprem
                    ? AppUtil.GetShortSubinstanceUrl(GetSessionContext().Host)
                    : GetSessionContext().Host;
            }

            // Focus goes to the first empty required field; with saved credentials, focus is left
            // alone; otherwise the password box is focused last.
            if (!OnPremise && string.IsNullOrEmpty(_valdeRoEmailText.Text))
            {
                _valdeRoEmailText.Focus();
                return;
            }

            if (OnPremise && AUtil.IsEmpty(_serverAddressText.Text))
            {
                _serverAddressText.Focus();
                return;
            }

            if (GetSessionContext().HasSavedCredentials())
            {
                return;
            }

            if (OnPremise)
            {
                _serverAddressText.Focus();
            }

            _valdeRoEmailText.Focus();
            _valdeRoPasswordText.Focus();
        }

        private void EmailTextChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
            // Editing the email clears the email error label and the typed password.
            _emailAddressText.Text = "";
            _valdeRoPasswordText.Password = "";
        }

        private void UpdateOkButton()
        {
            // OK requires a non-empty email, agreement to the terms in sign-up mode, and a server
            // address that passed the last check run by Validate.
            var enabled = !ObjectUtil.IsEmpty((object)_valdeRoEmailText.Text) &&
                          (!IsSignUp || _agreeTermsCheckBox.Selected) &&
                          !_serverAddressInvalid;
            GetDialog().SetOkEnabled(enabled);
        }

        private void ServerAddressLostFocus(object sender, EventArgs e)
        {
            ValidateServerAddress();
        }

        // Returns true when the server address is invalid.
        private bool ValidateServerAddress()
        {
            // Only Onprem and Subinstance addresses are checked. Example: " host/ " is trimmed to
            // "host/"; for Onprem, a string-table prefix is prepended unless it starts with either
            // of two known prefixes; if the URI is well formed, trailing slashes are removed.
            if (LoginMode != Platform.LoginType.Onprem && LoginMode != Platform.LoginType.Subinstance)
            {
                return false;
            }

            var address = _serverAddressText.Text;
            var space = ' ';
            if (address.EndsWith(space.ToString()) || address.StartsWith(space.ToString()))
            {
                _serverAddressText.Text = _serverAddressText.Text.Trim(space);
                address = _serverAddressText.Text;
            }

            var lowerAddress = address.ToLower();
            if (LoginMode == Platform.LoginType.Onprem &&
                !lowerAddress.StartsWith(StringTable.Get(114794)) &&
                !lowerAddress.StartsWith(StringTable.Get(114808)))
            {
                // The prefix is added to the trimmed address as typed, not to the lowercased copy
                // used for the check.
                _serverAddressText.Text = StringTable.Get(73848) + address;
            }

            if (!Uri.IsWellFormedUriString(_serverAddressText.Text, UriKind.RelativeOrAbsolute))
            {
                // On failure the message goes to the shared error label and the status indicator
                // turns invalid; the text keeps any prefix that was added.
                _passwordIncorrectLabel.Text = StringTable.Get(114824);
                GetStatusIndicator().SetValid(false);
                return true;
            }

            // TrimEnd removes every trailing slash, so "host//" becomes "host".
            _serverAddressText.Text = _serverAddressText.Text.TrimEnd('/');
            _passwordIncorrectLabel.Text = "";
            GetStatusIndicator().SetValid(true);
            return false;
        }

        private void AgreeTermsChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        private void ForgotPasswordLinkClicked(object sender, LinkClickedArgs args)
        {
            MainController.GetInstance().OpenUrl(AppUrls.Website + StringTable.Get(114972));
        }

        static LoginDialog()
        {
            // Runs once, before the class is first used, so the text is expanded a single time for
            // all dialogs.
            AccountInformationText = ProductInfo.Expand(StringTable.Get(30014));
        }
    }
}
