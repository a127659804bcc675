/*
 * Runs a dialog that switches between signing in and creating an account, depending on
 * isCreateMode. ApplyMode rewrites the title, labels, button texts and panel visibility for the
 * current mode, and UpdateOkEnabled recomputes an enabled flag from the e-mail text and, in create
 * mode, from the terms check box. When the dialog closes with an OK result, OnDialogClosing may
 * call SubmitAccount, which sends the credentials through Waz.Fam and routes any failure to the
 * e-mail, password or general error label. Edits to the inputs clear the matching errors through
 * the Clear methods, which do nothing when no error is set.
 */
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using GnV;
using H4h;
using h49;
using h2J;
using C20;
using Hvl;
using AppRuntime;
using rvy;
using System;
using Wgh;
using ets;

namespace BM8
{
    public class mMa: k4c
    {
        #region Fields

        /// <summary>
        /// Style name restored on the e-mail and password borders by the Clear methods, undoing the
        /// style that ShowEmailError and ShowPasswordError apply.
        /// </summary>
        private readonly string normalBorderColor;
        private readonly Hvl.kvr accountService;

        /// <summary>
        /// Passed unchanged to both register calls in SubmitAccount, and nothing here ever sets it
        /// away from false.
        /// </summary>
        private bool extraOption = false;
        private bool isCreateMode = false;
        /// <summary>
        /// Static, so it is shared by every instance: the first OnShown sets it, and from then on
        /// IsStoredLoginPending returns false for all dialogs in the process.
        /// </summary>
        private static bool hasInitializedEmail = false;

        private GnV.JnP actionLink;
        private GnV.JnP secondaryLink;
        private GnV.JnP tertiaryLink;
        private V0H.TextLabel subtitleLabel;
        private V0H.TextLabel descriptionLabel;
        private V0H.TextLabel emailBorder;
        private V0H.TextLabel emailErrorLabel;
        private V0H.TextLabel passwordBorder;
        private V0H.TextLabel passwordErrorLabel;
        private V0H.TextLabel generalErrorLabel;
        private V0H.TextLabel switchModeLabel;
        private P0y.H0b emailBox;
        private zfd.ffx passwordBox;
        private Eff.wfO emailLinkButton;
        private Eff.wfO secondaryButton;
        private Eff.wfO tertiaryButton;
        private Eff.wfO switchModeButton;
        private VnM.jni termsPanel;
        private Htz.utm termsCheckBox;

        #endregion Fields

        #region Private Properties

        /// <summary>
        /// True only when Tv2y().HvQv() is false, no dialog has been shown yet, and fv2O() returns
        /// true.
        /// </summary>
        private bool IsStoredLoginPending
        {
            get
            {
                if (ets.AppSettings.Tv2y().HvQv())
                    return false;
                if (hasInitializedEmail)
                    return false;
                return ets.AppSettings.fv2O();
            }
        }

        /// <summary>
        /// Off PC this is always false; on PC it is the inverse of IsStoredLoginPending, so it
        /// becomes true once any instance has been shown.
        /// </summary>
        private bool ShouldIgnorePassword
        {
            get
            {
                if (AppRuntime.AppHost.Options.wCns() != Quaratia.Platform.OS.PC)
                    return false;
                return !IsStoredLoginPending;
            }
        }

        #endregion Private Properties

        #region Private Methods

        private void OnPasswordChanged(object sender, System.EventArgs e)
        {
            ClearPasswordError();
            ClearGeneralError();
        }
        private void OnEmailChanged(object sender, System.EventArgs e)
        {
            ClearEmailError();
            ClearGeneralError();
            UpdateOkEnabled();
            // Any edit to the e-mail empties the password box, so the password must be typed again
            // after the address changes.
            passwordBox.Password = string.Empty;
        }
        private void OnEmailLinkClicked(object sender, C20.a2t e)
        {
            ClearErrors();
            RequestEmailLink();
            // The general label shows the message from ApiPostRegister for the typed e-mail, not a result of
            // the request just sent.
            generalErrorLabel.Text = Waz.Fam.ApiPostRegister(emailBox.Text, Ewx.Rws.RpToken).Message;
        }
        private void OnTermsSelectionChanged(object sender, System.EventArgs e)
        {
            UpdateOkEnabled();
        }
        private void OnPaintEmailIcon(object sender, rvy.pvb e)
        {
            ox7b.IImage icon = uvO.Hv0.email_icon_2x;
            // The 2x image is drawn at (378, 12) at half its pixel size, so a 32 by 32 image fills
            // a 16 by 16 area.
            e.uvkq().yCxI(icon, new gxqi.Qxqy(378d, 12d, icon.Width / 2, icon.Height / 2));
        }
        private void OnHelpLinkClicked(object sender, C20.a2t e)
        {
            AppRuntime.AppHost.Services.dClV(wxDc.FxDB.bJku(114972));
        }
        private void OnToggleModeClicked(object sender, C20.a2t e)
        {
            isCreateMode = !isCreateMode;
            ApplyMode();
        }
        private void OnPaintLogo(object sender, rvy.pvb e)
        {
            // The dark-mode logo is chosen when OvcY() returns true, and either logo is drawn at
            // the origin.
            var g = e.uvkq();var z = (norratra.HtN.Current.OvcY() ? uvO.Hv0.quaratia_dark_mode:uvO.Hv0.quaratia);
            g.yCxI(z, global::Geometry.Vector2D.Zero);
        }
        private void OnPaintBanner(object sender, rvy.pvb e)
        {
            Ix7j.jx7C g = e.uvkq();
            ox7b.IImage r =(isCreateMode
             ? uvO.Hv0.create_left_banner_2x : uvO.Hv0.login_left_banner_2x);
            global::Geometry.Vector2D alignment= global::Geometry.Vector2D.Zero;
            double bannerWidth= 256.0;
            var s = this.Size;
            var s_height = s.Height;
                        // The banner is drawn from the origin at 256 units wide and stretched to
                        // the dialog's current height, and the image follows the mode.
                        g.yCxI(r, new gxqi.Qxqy(alignment, bannerWidth, s_height));
        }
        private void OnDialogClosing(object sender, h2J.VariableEventArgs e)
        {
            // A close with any result other than OK leaves e.Value untouched.
            if (qhp5().DialogResult != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }
            // If EhA4() is true and the submission succeeds, e.Value becomes false, and a failed
            // submission sets it true; if EhA4() is false, it is set true without submitting.
            bool accepted = qhp5().EhA4() ? !SubmitAccount() : true;
            e.Value = accepted;
        }
        private bool SubmitAccount()
        {
            ClearErrors();
            // The e-mail is trimmed before sending, while the password box values are sent as they
            // are.
            string email = emailBox.Text.Trim();
            Waz.LoginResult result;
            if (isCreateMode)
            {
                // Create mode sends both Password and rsRP(), while sign-in below sends only
                // rsRP().
                result = Waz.Fam.ApiRegisterOrUpdateTeamProject(accountService, email, passwordBox.Password, passwordBox.rsRP(), extraOption);
            }
            else
            {
                result = Waz.Fam.ApiRegister(accountService, email, passwordBox.rsRP(), extraOption);
            }
            if (result.Success)
            {
                return true;
            }
            // Sign-in failures always go to the general label, and no field is highlighted.
            if (!isCreateMode)
            {
                generalErrorLabel.Text = result.Error;
                return false;
            }
            // Only the create path reaches here, and the cast assumes create results are always
            // Waz.RegisterResult; a different type would make createResult null and throw on the next line.
            Waz.RegisterResult createResult = result as Waz.RegisterResult;
            if (createResult.EmailIsInvalid)
            {
                ShowEmailError(createResult.Error);
            }
            else if (createResult.IsPasswordErrorType)
            {
                ShowPasswordError(createResult.Error);
            }
            else
            {
                generalErrorLabel.Text = createResult.Error;
            }
            return false;
        }
        private void OnShown(object sender, System.EventArgs e)
        {
            hasInitializedEmail = true;
            // A known account e-mail is filled in and focus goes to the password; otherwise the
            // empty e-mail box gets focus.
            if (!global::MelsaVan.StringExtensions.IsEmpty(accountService.Email))
            {
                emailBox.Text = accountService.Email;
                passwordBox.Focus();
            }
            else
            {
                emailBox.Focus();
            }
        }
        private void UpdateOkEnabled()
        {
            bool r;
            if (Wgh.zgc.IsEmpty(emailBox.Text))
            {
                r = false;
            }
            else if (isCreateMode)
            {
                // In create mode the terms box must be selected, and OnTermsSelectionChanged
                // re-runs this check when the box changes.
                r = termsCheckBox.Selected;
            }
            else
            {
                r = true;
            }
            qhp5().ghAO(r);
        }
        private void ApplyMode()
        {
            // Errors are cleared first so that messages from the previous mode do not stay on
            // screen after the switch.
            ClearErrors();
            UpdateOkEnabled();
            actionLink.Invalidate(false, false);
            // The e-mail link button is shown only in sign-in mode, and the terms panel (below)
            // only in create mode.
            emailLinkButton.Visible = !isCreateMode;
            qhp5().Title = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(185918)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(31248));
            passwordBox.SsRy(isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(185978)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(185936)));
            termsPanel.Visible = isCreateMode;
            subtitleLabel.Text = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186078)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186016));
            descriptionLabel.Text = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186238)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186132));
            xhpN().EsQz(isCreateMode ? CustomDrawType.CreateAccountButton : CustomDrawType.SignInButton);
            xhpN().Text = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186378)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186360));
            switchModeLabel.Text = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186458)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186410));
            switchModeButton.Text = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186360)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186510));
            // phpU() can return null, so its text is set only when it exists.
            if (phpU() != null)
            {
                phpU().Text = isCreateMode ? hVv.VV2.DT1g(wxDc.FxDB.bJku(186586)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(186528));
            }
        }

        private void RequestEmailLink()
        {
            // Sends the e-mail text untrimmed, with Guid.Empty and empty or null values for every
            // other argument.
            accountService.evKP(emailBox.Text, string.Empty, null, new Guid?(Guid.Empty), null,string.Empty,null, null);
        }
        private void ShowEmailError(string message)
        {
            emailBox.Error =true;
            emailErrorLabel.Text= message;
            // The same style name is applied by ShowPasswordError, and the Clear methods later
            // replace it with normalBorderColor.
            emailBorder.SetStyleName(wxDc.FxDB.bJku(94314));
        }
              private void ShowPasswordError(string message)
        {
            passwordBox.Error= true;
            passwordErrorLabel.Text= message;
            passwordBorder.SetStyleName(wxDc.FxDB.bJku(94314));
        }
        private void ClearErrors()
        {
            ClearEmailError();
            ClearPasswordError();
            ClearGeneralError();
        }
        private void ClearEmailError()
        {
            // The Error flag decides whether anything is reset, so the label and border are
            // cleared only after ShowEmailError has set that flag.
            if (!emailBox.Error)
            {
                return;
            }
            emailBox.Error = false;
            emailErrorLabel.Text = string.Empty;
            emailBorder.SetStyleName(normalBorderColor);
        }
        private void ClearPasswordError()
        {
            if (!passwordBox.Error)
            {
                return;
            }
            passwordBox.Error = false;
            passwordErrorLabel.Text = string.Empty;
            passwordBorder.SetStyleName(normalBorderColor);
        }
        private void ClearGeneralError()
        {
            // The label is written only when it holds text, so repeated clears on every keystroke
            // leave an empty label alone.
            if (!global::MelsaVan.StringExtensions.IsEmpty(generalErrorLabel.Text))
            {
            generalErrorLabel.Text = string.Empty;
            }
        }
        #endregion Private Methods
    }
}
