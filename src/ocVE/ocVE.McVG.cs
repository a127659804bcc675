/*
 * Runs a dialog that either signs in or creates an account, switching between the two with
 * isCreateMode. Typing in the email or password box clears that field's error and the general
 * message, and UpdateOkButton enables OK from the email text and, in create mode, the terms
 * checkbox. UpdateMode relabels the controls whenever the mode flips. When the dialog closes with
 * OK, TrySubmit sends the trimmed email and password through mrP7.YrPk and sends any failure to
 * the email error, the password error or errorLabel. The static hasShown flag, set on first show,
 * is read by CanSkipDialog.
 */
using System;

namespace ocVE
{
	public class McVG : CNUY.lNUB
	{
		[System.Runtime.CompilerServices.SpecialName]
		private bool CanSkipDialog()
		{
			// True only when VUHm() has no credentials, no McVG has been shown yet in this process
			// (hasShown is static), and mUHS() holds.
			return !yUsD.YUs7.VUHm().HasCredentials() && !hasShown && yUsD.YUs7.mUHS();
		}

		[System.Runtime.CompilerServices.SpecialName]
		private bool IsPcLogin()
		{
			// On PC this is true exactly when CanSkipDialog is false.
			return B12G.C123.Information.oLJQ() == Quaratia.Platform.OS.PC && !CanSkipDialog();
		}

		private void OnPasswordChanged(object sender, EventArgs e)
		{
			ClearPasswordError();
			ClearMessage();
		}

		private void OnEmailChanged(object sender, EventArgs e)
		{
			ClearEmailError();
			ClearMessage();
			UpdateOkButton();
			// The password box is emptied whenever the email changes, so a password typed for the
			// previous address is not kept.
			passwordBox.Password = string.Empty;
		}

		private void OnResetPasswordClicked(object sender, b14t.c14w e)
		{
			ClearErrors();
			// The account is reduced to the typed email before the reset request, and the
			// request's Message goes to errorLabel whether or not it succeeded.
			ResetAccount();
			errorLabel.Text = mrP7.YrPk.DrPD(emailBox.Text, Sitemap.CloudServices.CloudServiceHttp.Server).Message;
		}

		private void OnTermsChanged(object sender, EventArgs e)
		{
			UpdateOkButton();
		}

		private void OnEmailIconPaint(object sender, f1JK.i1Ju e)
		{
			EAkj.xAkT icon = pU1q.HU1M.email_icon_2x;
			// Drawn at half its pixel size at x=378, y=12; a 48×48 2x icon covers 24×24.
			e.a1Jl().bFg8(icon, new global::Geometry.Rect(378d, 12d, icon.Width / 2, icon.Height / 2));
		}

		private void OnLinkClicked(object sender, b14t.c14w e)
		{
			B12G.C123.O127().TLpL(lLQ0.ELQe.ULf1(114080));
		}

		private void OnSwitchModeClicked(object sender, b14t.c14w e)
		{
			isCreateMode = !isCreateMode;
			UpdateMode();
		}

		private void OnLogoPaint(object sender, f1JK.i1Ju e)
		{
			e.a1Jl().bFg8(gUig.yUir.Current.vUBR() ? pU1q.HU1M.quaratia_dark_mode : pU1q.HU1M.quaratia, global::Quaratia.Geometry.Vector2D.Zero);
		}

		private void OnBannerPaint(object sender, f1JK.i1Ju e)
		{
			// The banner is 256 wide and as tall as the dialog, and its image follows the current
			// mode.
			e.a1Jl().bFg8(isCreateMode ? pU1q.HU1M.create_left_banner_2x : pU1q.HU1M.login_left_banner_2x, new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, 256d, Size.Height));
		}

		private void OnDialogClosing(object sender, O155.J15P e)
		{
			// Any result other than OK returns without touching e.
			if (TNUd().GetDialogResult() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			// Because || short-circuits, TrySubmit runs only when iNAI() is true; the flag passed
			// is true if iNAI() is false or the submit failed.
			e.d158(!TNUd().iNAI() || !TrySubmit());
		}

		private bool TrySubmit()
		{
			ClearErrors();
			string text = emailBox.Text.Trim();
			// Create mode passes both the password string and mU83(); sign-in passes only mU83().
			// Both pass loginOption unchanged.
			lr5A.Pr5O result = (isCreateMode ? mrP7.YrPk.HrPC(account, text, passwordBox.Password, passwordBox.mU83(), loginOption) : mrP7.YrPk.frPR(account, text, passwordBox.mU83(), loginOption));
			if (result.Success)
			{
				return true;
			}
			if (isCreateMode)
			{
				// In create mode the first check that matches decides whether the message goes to
				// the email field, the password field or the general label.
				OrP5.arPP error = (object)result as OrP5.arPP;
				if (error.evlaRel4())
				{
					ShowEmailError(error.Error);
					return false;
				}
				if (error.DrP2())
				{
					ShowPasswordError(error.Error);
					return false;
				}
				errorLabel.Text = error.Error;
				return false;
			}
			errorLabel.Text = result.Error;
			return false;
		}

		private void OnShown(object sender, EventArgs e)
		{
			// From here on CanSkipDialog is false for every instance.
			hasShown = true;
			if (EVXj.StringExtensions.IsNullOrEmpty(account.Email))
			{
				emailBox.Focus();
			}
			else
			{
				emailBox.Text = account.Email;
				// With a stored email, focus goes straight to the password.
				passwordBox.Focus();
			}
		}

		private void UpdateMode()
		{
			// Errors from the previous mode are cleared before relabeling, and the OK state is
			// recomputed for the new mode.
			ClearErrors();
			UpdateOkButton();
			topPanel.COF6(false, false);
			loginOnlyButton.Visible = !isCreateMode;
			TNUd().Title = (isCreateMode ? AIVB.sIVi.UIVh("Create account") : AIVB.sIVi.UIVh("Login"));
			passwordBox.oU8y(isCreateMode ? AIVB.sIVi.UIVh("Create Password") : AIVB.sIVi.UIVh("Password"));
			termsPanel.Visible = isCreateMode;
			headingLabel.Text = (isCreateMode ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190160)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190098)));
			subheadingLabel.Text = (isCreateMode ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190320)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190214)));
			cNUo().hOIP(isCreateMode ? Quaratia.Platform.WindowlessControls.CustomDrawType.BrandRectangularGlow : Quaratia.Platform.WindowlessControls.CustomDrawType.BrandRectangular);
			cNUo().Text = (isCreateMode ? AIVB.sIVi.UIVh("Create account") : AIVB.sIVi.UIVh("Sign in"));
			switchPromptLabel.Text = (isCreateMode ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190540)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190492)));
			switchModeButton.Text = (isCreateMode ? AIVB.sIVi.UIVh("Sign in") : AIVB.sIVi.UIVh("Create account"));
			// QNUv() may be null, so only its label depends on this check.
			if (QNUv() == null)
			{
				return;
			}
			QNUv().Text = (isCreateMode ? AIVB.sIVi.UIVh("< Sign in") : AIVB.sIVi.UIVh("< Create account"));
		}

		private void ResetAccount()
		{
			// Keeps only the typed email; the other values become empty, null or Guid.Empty.
			account.Update(emailBox.Text, string.Empty, null, new Guid?(Guid.Empty), null, string.Empty, null, null);
		}

		private void ShowEmailError(string message)
		{
			emailBox.Error = true;
			emailErrorLabel.Text = message;
			// Both error methods apply the same style key, and ClearEmailError and
			// ClearPasswordError restore defaultStyle.
			emailLabel.jLZp(lLQ0.ELQe.ULf1(93398));
		}

		private void ShowPasswordError(string message)
		{
			passwordBox.Error = true;
			passwordErrorLabel.Text = message;
			passwordLabel.jLZp(lLQ0.ELQe.ULf1(93398));
		}

		private void ClearErrors()
		{
			ClearEmailError();
			ClearPasswordError();
			ClearMessage();
		}

		private void ClearEmailError()
		{
			// Acts only when an error is set, so ordinary keystrokes leave labels and styles
			// alone.
			if (emailBox.Error)
			{
				emailBox.Error = false;
				emailErrorLabel.Text = string.Empty;
				emailLabel.jLZp(defaultStyle);
			}
		}

		private void ClearPasswordError()
		{
			if (passwordBox.Error)
			{
				passwordBox.Error = false;
				passwordErrorLabel.Text = string.Empty;
				passwordLabel.jLZp(defaultStyle);
			}
		}

		private void ClearMessage()
		{
			if (!EVXj.StringExtensions.IsNullOrEmpty(errorLabel.Text))
			{
				errorLabel.Text = string.Empty;
			}
		}

		private void UpdateOkButton()
		{
			// In sign-in mode any non-empty email enables OK; in create mode the terms checkbox
			// must also be selected.
			TNUd().mNAy(!eVaz.mVap.IsEmpty(emailBox.Text) && (!isCreateMode || termsCheckBox.Selected));
		}

		private readonly string defaultStyle;

		private XOFN.YOFg topPanel;

		private XOFN.YOFg secondPanel;

		private nUd5.yUdP headingLabel;

		private nUd5.yUdP subheadingLabel;

		private nUd5.yUdP emailLabel;

		private KUQl.PUQK emailBox;

		private XOFN.YOFg bannerPanel;

		private nUd5.yUdP emailErrorLabel;

		private nUd5.yUdP passwordLabel;

		private oOIL.zOIq loginOnlyButton;

		private XU44.bU45 passwordBox;

		private nUd5.yUdP passwordErrorLabel;

		private hOM0.wOMe termsPanel;

		private nUd5.yUdP errorLabel;

		private HUwh.IUwm termsCheckBox;

		private oOIL.zOIq actionButton;

		private oOIL.zOIq secondaryButton;

		private nUd5.yUdP switchPromptLabel;

		private oOIL.zOIq switchModeButton;

		private readonly Accounts.LoginAccount account;

		private bool isCreateMode;

		private static bool hasShown;

		private bool loginOption;
	}
}
