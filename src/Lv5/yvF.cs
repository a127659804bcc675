/*
 * Runs a dialog for logging in or signing up, where a mode selector switches between a sign-up
 * panel and a log-in panel. The OK button is enabled only when the email box has text, terms are
 * accepted in sign-up mode, and the last stored server URL check did not fail. When the dialog
 * closes with OK, the closing handler picks a server URL for the login type and saves it to the
 * user settings. It then posts either a sign-up form or a login request and parses the response. A
 * failure sends the message to a field-specific label or a general label, and a success stores the
 * email, password, token and user id.
 */
using System;

namespace Lv5
{
    public class yvF : dvh.hvk
    {
        public static readonly string D79N;
        private CwZ.OwB _modeSelector;
        private LOj.XOw _acceptTermsCheckBox;
        private cwp.AwM _signUpPanel;
        private sWC.MWO _logInPanel;
        /// <summary>
        /// Set only by the closing handler and read by UpdateOkButton, so the OK button stays
        /// disabled after a failed URL check.
        /// </summary>
        private bool _hasInvalidServerUrl;
        private string _serverNoResponseMessage;

        static yvF()
        {
            Lraj.eraw.uYtZJ6();
            D79N = DfF.nf1.i2JE(fraD.xraI.qESJ(31248));
        }

        private bool IsSignUpMode
        {
            get
            {
                // Index 1 means sign-up, and any other value counts as log-in.
                return _modeSelector.aYmG() == 1;
            }
        }

        private Quaratia.Platform.LoginType LoginMode
        {
            get
            {
                return G7ye().GetLoginType();
            }
        }

        private bool UsesCustomServer
        {
            get
            {
                // Subinstance and Onprem both count as custom servers here.
                return LoginMode != Quaratia.Platform.LoginType.Quaratia;
            }
        }

        /// <summary>
        /// Detaches the shown, closing, email, mode and terms handlers before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            D7NI().Shown -= new EventHandler(OnDialogShown);
            D7NI().s7CO(new EventHandler<f5i.F5X>(OnDialogClosing));
            b7y5.Eq80(new EventHandler(OnEmailTextChanged));
            _modeSelector.VYmF(new EventHandler(OnModeChanged));
            _acceptTermsCheckBox.eqvB(new EventHandler(OnAcceptTermsChanged));
            base.Dispose();
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            // The panels are set as a pair so exactly one of them is visible.
            _signUpPanel.Visible = IsSignUpMode;
            _logInPanel.Visible = !IsSignUpMode;
            UpdateOkButton();
            k7y7();
        }

        private void OnLinkClicked(object sender, P57.H55 e)
        {
            B7o.O78.jq5V().HF7B(fraD.xraI.qESJ(114622));
        }

        private void OnDialogClosing(object sender, f5i.F5X e)
        {
            // Only an OK result goes on to validation and the request.
            if (D7NI().m7CM() != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }

            try
            {
                // Checking the URL first may trim or prefix the server box text, so the switch
                // below reads the normalized value.
                _hasInvalidServerUrl = HasInvalidServerUrl();
                string serverUrl;
                // Quaratia uses the URL from PYWy, Subinstance builds one from the box text
                // through NYWj, and Onprem uses the box text as is.
                switch (LoginMode)
                {
                    case Quaratia.Platform.LoginType.Quaratia:
                        serverUrl = Dwz.fwl.PYWy();
                        break;
                    case Quaratia.Platform.LoginType.Subinstance:
                        serverUrl = Dwz.fwl.NYWj(b7yF.Text);
                        break;
                    case Quaratia.Platform.LoginType.Onprem:
                        serverUrl = b7yF.Text;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(114696));
                }

                Quaratia.User settings = G7ye();
                // Only the server URL argument carries a value, and every other argument is null
                // or an empty nullable.
                settings.Update(null, null, null, default(Guid?), default(bool?), null, null, serverUrl);
                // The OK button is disabled for the request, and the finally block decides whether
                // it comes back.
                D7NI().A70P(false);
                B7o.O78.jq5V().AFRi(srkn.frkx.Ac9q());
                k7y7();
                // If terms are unchecked in sign-up mode, the handler sets the error and returns,
                // and the finally block then leaves OK disabled.
                if (IsSignUpMode && !_acceptTermsCheckBox.Selected)
                {
                    k7yk.Text = fraD.xraI.qESJ(114718);
                    e.nq3w(true);
                    return;
                }

                bool isPasswordEmpty;
                string password;
                string rememberedPassword;
                // If hYuW holds and the user is logged in, the stored observer mode, password and
                // observer code are reused. Otherwise the values come from the password box, and
                // cloud users get an empty remembered password.
                if (e7yJ.hYuW() && G7ye().IsLoggedIn())
                {
                    isPasswordEmpty = G7ye().GetObserverMode();
                    password = dUb.sUV.U2qY(G7ye().Password);
                    rememberedPassword = G7ye().GetObserverCode();
                }
                else
                {
                    isPasswordEmpty = hUM.aUs.D2qK(e7yJ.Password);
                    password = e7yJ.RYlO();
                    rememberedPassword = G7ye().IsCloud() ? "" : dUb.sUV.J2qq(e7yJ.Password);
                }

                hdO.ydF<string, object> response;
                // Sign-up posts a five-field form to Host plus a fixed path, and log-in goes
                // through PostLogin; both responses are parsed the same way.
                if (IsSignUpMode)
                {
                    hdO.ydF<string, string> form = new hdO.ydF<string, string>();
                    form[fraD.xraI.qESJ(68730)] = b7y5.Text.Trim();
                    form[fraD.xraI.qESJ(68878)] = e7yJ.Password;
                    form[fraD.xraI.qESJ(68898)] = fraD.xraI.qESJ(1678);
                    form[fraD.xraI.qESJ(68920)] = fraD.xraI.qESJ(1678);
                    form[fraD.xraI.qESJ(68940)] = DfF.nf1.b2JF;
                    response = Dwz.fwl.hYWO(string.Concat(G7ye().Host, fraD.xraI.qESJ(68980)), form, null, null, null);
                }
                else
                {
                    response = Quaratia.User.PostLogin(b7y5.Text.Trim(), password, serverUrl, isPasswordEmpty, rememberedPassword);
                }

                Quaratia.User.LoginResult result = Quaratia.User.ParseLoginResponse(response);
                if (!result.Success)
                {
                    // A SAML redirect with an admin email that passes Y2qf opens a second dialog.
                    // Only Cancel there flags the closing arguments, and either way no error label
                    // is set.
                    if (result.ErrorType == Quaratia.International.ValderoErrorType.SamlRedirectToIdp && hUM.aUs.Y2qf(result.GetAdminEmail()))
                    {
                        if (new yT8.HTa(G7ye()).u7WE(result.GetAdminEmail(), b7y5.Text) == Quaratia.Platform.AxDialogResult.Cancel)
                        {
                            C7yn();
                            e.nq3w(true);
                        }

                        return;
                    }

                    C7yn();
                    e.nq3w(true);
                    // For custom servers, the generic no-response message is replaced with
                    // _serverNoResponseMessage.
                    string message = UsesCustomServer && result.GetMessage() == global::Quaratia.International.MessageText.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ServerNoResponse, "", "")
                        ? _serverNoResponseMessage
                        : result.GetMessage();
                    // In sign-up mode, email errors go to Q7yy and password errors go to W7y4.
                    // Every other error goes to k7yk and reveals f7yd, and v7yx too if present.
                    if (IsSignUpMode)
                    {
                        if (result.ErrorType == Quaratia.International.ValderoErrorType.EmailIsInvalid || result.ErrorType == Quaratia.International.ValderoErrorType.EmailAlreadyInUse)
                        {
                            Q7yy.Text = message;
                            return;
                        }

                        if (result.ErrorType == Quaratia.International.ValderoErrorType.TrailingSpaceInPassword || result.ErrorType == Quaratia.International.ValderoErrorType.EmptyPassword || result.ErrorType == Quaratia.International.ValderoErrorType.UserPasswordTooShort)
                        {
                            W7y4.Text = message;
                            return;
                        }
                    }

                    k7yk.Text = message;
                    if (v7yx != null)
                    {
                        v7yx.Visible = true;
                    }

                    f7yd.Visible = true;
                    return;
                }

                // The password is stored after being passed through J2qq, the same call that forms
                // the non-cloud remembered password.
                G7ye().Update(b7y5.Text.Trim(), dUb.sUV.J2qq(password), result.Token, new Guid?(result.UserId), new bool?(false), rememberedPassword, null, null);
                arKb.wrKV.ynx5(true, false);
            }
            finally
            {
                // The finally block runs on every path, including early returns and exceptions, so
                // the state set at the start is always reset.
                B7o.O78.jq5V().eF7l(srkn.frkx.Default);
                if (!IsSignUpMode || _acceptTermsCheckBox.Selected)
                {
                    D7NI().A70P(true);
                }
            }
        }

        private void OnDialogShown(object sender, EventArgs e)
        {
            // Pre-fills the email box from the saved settings when an email is stored.
            if (!hUM.aUs.D2qK(G7ye().Email))
            {
                b7y5.Text = G7ye().Email;
            }

            // A non-Onprem host is converted with cYW7 before display, while an Onprem host is
            // shown raw.
            if (UsesCustomServer && !hUM.aUs.D2qK(G7ye().Host))
            {
                nCs.HCP serverBox = b7yF;
                string host;
                if (LoginMode != Quaratia.Platform.LoginType.Onprem)
                {
                    host = Dwz.fwl.cYW7(G7ye().Host);
                }
                else
                {
                    host = G7ye().Host;
                }

                serverBox.Text = host;
            }

            // Focus goes to the first empty required box. A logged-in user keeps the current
            // focus, and otherwise the last call leaves the password box focused.
            if (!UsesCustomServer && string.IsNullOrEmpty(b7y5.Text))
            {
                b7y5.Focus();
                return;
            }

            if (UsesCustomServer && hUM.aUs.D2qK(b7yF.Text))
            {
                b7yF.Focus();
                return;
            }

            if (G7ye().IsLoggedIn())
            {
                return;
            }

            if (UsesCustomServer)
            {
                b7yF.Focus();
            }

            b7y5.Focus();
            e7yJ.Focus();
        }

        private void OnEmailTextChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
            Q7yy.Text = "";
            // Editing the email clears its error text and the password box.
            e7yJ.Password = "";
        }

        private void UpdateOkButton()
        {
            KEF.BlazorUCDialog dialog = D7NI();
            bool enabled;
            // For example, sign-up mode with an email entered but terms unchecked gives false,
            // whatever the URL check said.
            if (!FHt.jHD.IsEmpty(b7y5.Text) && (!IsSignUpMode || _acceptTermsCheckBox.Selected))
            {
                enabled = !_hasInvalidServerUrl;
            }
            else
            {
                enabled = false;
            }

            dialog.A70P(enabled);
        }

        private void OnServerUrlLeave(object sender, EventArgs e)
        {
            // The result is discarded. This call only normalizes the box, sets the error label and
            // calls VYLW, and it does not update _hasInvalidServerUrl.
            HasInvalidServerUrl();
        }

        private bool HasInvalidServerUrl()
        {
            // The Quaratia login type has no user-entered URL, so it never counts as invalid.
            if (LoginMode != Quaratia.Platform.LoginType.Onprem && LoginMode != Quaratia.Platform.LoginType.Subinstance)
            {
                return false;
            }

            string url = b7yF.Text;
            char space = ' ';
            // Only space characters are trimmed, so " host " becomes "host", while tabs stay.
            if (url.EndsWith(space.ToString()) || url.StartsWith(space.ToString()))
            {
                b7yF.Text = b7yF.Text.Trim(space);
                url = b7yF.Text;
            }

            string lowerUrl = url.ToLower();
            // Because the text is compared in lowercase, a prefix typed in any case counts. An
            // Onprem URL without either prefix gets a third string put in front.
            if (LoginMode == Quaratia.Platform.LoginType.Onprem
                && !lowerUrl.StartsWith(fraD.xraI.qESJ(115336))
                && !lowerUrl.StartsWith(fraD.xraI.qESJ(115350)))
            {
                b7yF.Text = fraD.xraI.qESJ(74376) + url;
            }

            // RelativeOrAbsolute also accepts relative strings, so only badly formed text fails. A
            // failure sets the error, calls VYLW(false) and reports invalid.
            if (!Uri.IsWellFormedUriString(b7yF.Text, UriKind.RelativeOrAbsolute))
            {
                k7yk.Text = fraD.xraI.qESJ(115366);
                g7N1().VYLW(false);
                return true;
            }

            // All trailing slashes are removed, so "host//" becomes "host".
            b7yF.Text = b7yF.Text.TrimEnd('/');
            k7yk.Text = "";
            g7N1().VYLW(true);
            return false;
        }

        private void OnAcceptTermsChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        private void OnSiteLinkClicked(object sender, P57.H55 e)
        {
            // Opens a link built from i24J plus a fixed suffix.
            B7o.O78.jq5V().HF7B(Sf7.Kf5.i24J + fraD.xraI.qESJ(115514));
        }
    }
}
