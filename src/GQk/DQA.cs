/*
 * Drives a modal account window that shows either a sign-in or create-account page, or an account
 * and license status page, and can sign the user in through the browser. UpdateMode picks one of
 * six modes from showAccountStatus, isCreatingAccount, the account's login state and two arKb.wrKV
 * checks. RefreshView recomputes the mode and rewrites titles, button texts, styles and the link
 * row to match. It runs whenever credentials or the license change. A browser login opens a URL
 * that carries a fresh session id, then polls a server endpoint with that id on a timer and
 * whenever the window is reactivated. A successful reply updates the account and stops the timer.
 * Dispose detaches the handlers and stops polling.
 */
namespace GQk
{
	using Quaratia.Platform;
	using Quaratia.Platform.Configuration;
	using Quaratia.Platform.WindowlessControls;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Threading.Tasks;

	public partial class DQA : mEc.hEL
	{
		private readonly string caption;

		private Qw3.kwG bannerPanel;

		private Qw3.kwG logoPanel;

		private eCr.MCy titleLabel;

		private eCr.MCy descriptionLabel;

		private sWC.MWO secondaryButton;

		private sWC.MWO moreInfoLink;

		/// <summary>
		/// User whose login state feeds UpdateMode; a successful poll reply writes its email, token
		/// and id through Update.
		/// </summary>
		private readonly Quaratia.User account;

		/// <summary>
		/// On the login page this chooses create-account or sign-in texts and the banner image.
		/// OnSecondaryButtonClick passes its negation to StartBrowserLogin, so XGax is opened only
		/// when not creating an account.
		/// </summary>
		private bool isCreatingAccount;

		/// <summary>
		/// Static, so it is shared by every instance; OnWindowShown sets it once and nothing here
		/// resets it.
		/// </summary>
		private static bool windowShown;

		/// <summary>
		/// Passed to SendSignInPing after a poll reply signs the user in.
		/// </summary>
		private bool rememberSetting;

		/// <summary>
		/// True selects the status page (modes 2 to 5); false selects the login page (modes 0 and
		/// 1). Several click handlers also branch on it directly.
		/// </summary>
		private bool showAccountStatus;

		private eCr.MCy licenseLabel;

		private eCr.MCy emailLabel;

		private cwp.AwM linksPanel;

		/// <summary>
		/// Recomputed only by UpdateMode, so the Is* helpers reflect the state as of the last
		/// RefreshView.
		/// </summary>
		private Mode mode;

		private doC.coO client;

		/// <summary>
		/// Consumed by a single activation: OnWindowActivated clears it on every call, after
		/// deciding whether to skip the license refresh.
		/// </summary>
		private bool suppressRefresh;

		/// <summary>
		/// Sticky title flags; once set they stay set until the LicensedKey branch of
		/// OnSecondaryButtonClick clears the last three of them.
		/// </summary>
		private bool licenseAcquired;

		private bool signedInWithoutLicense;

		private bool dialogConfirmed;

		private bool releaseConfirmed;

		/// <summary>
		/// Set just before the window is closed with Ok from the continue link.
		/// </summary>
		private bool continueClicked;

		private nWe.TWr moreInfoPopup;

		/// <summary>
		/// Read by callers through BGMC; set when the popup button is pressed on the login page.
		/// </summary>
		private bool skipped;

		/// <summary>
		/// One-shot timer; its tick rewrites the primary button text, then stops and disposes the
		/// timer.
		/// </summary>
		private I2H.M2U statusTimer;

		private bool browserLoginStarted;

		/// <summary>
		/// True from StartBrowserLogin until a poll reply leaves the account logged in; while true,
		/// each window activation triggers a poll.
		/// </summary>
		private bool pollingActive;

		/// <summary>
		/// Incremented on every timer tick, including ticks skipped because a request is running.
		/// </summary>
		private int pollCount;

		private I2H.M2U pollTimer;

		/// <summary>
		/// New for each StartBrowserLogin. The same id goes into the browser URL, the Client call
		/// and the poll URL, which ties the browser login to the polling.
		/// </summary>
		private Guid loginSessionId;

		/// <summary>
		/// Prevents timer ticks and window activations from starting a second poll while one is
		/// running.
		/// </summary>
		private bool requestInProgress;

		/// <summary>
		/// Base URL opened for a browser sign-in; eGa9 is used otherwise. Both are public and set
		/// from outside this class.
		/// </summary>
		public string XGax;

		public string eGa9;

		/// <summary>
		/// The first two values belong to the login page; the other four belong to the status page.
		/// </summary>
		private enum Mode : int
		{
			CreateAccount = 0,
			SignIn = 1,
			UnlicensedSignedOut = 2,
			UnlicensedSignedIn = 3,
			LicensedAssigned = 4,
			LicensedKey = 5,
		}

		private bool IsCreateAccount()
		{
			return mode == Mode.CreateAccount;
		}

		private bool IsSignIn()
		{
			return mode == Mode.SignIn;
		}

		private bool IsUnlicensedSignedOut()
		{
			return mode == Mode.UnlicensedSignedOut;
		}

		private bool IsUnlicensedSignedIn()
		{
			return mode == Mode.UnlicensedSignedIn;
		}

		private bool IsLicensedAssigned()
		{
			return mode == Mode.LicensedAssigned;
		}

		private bool IsLicensedKey()
		{
			return mode == Mode.LicensedKey;
		}

		/// <summary>
		/// Example: showAccountStatus true, Tn99() false and the account logged in gives
		/// UnlicensedSignedIn. With showAccountStatus false, neither the license nor the login
		/// state matters.
		/// </summary>
		private void UpdateMode()
		{
			if (showAccountStatus) {
				if (arKb.wrKV.Tn99()) {
					if (arKb.wrKV.wn9s())
						mode = Mode.LicensedAssigned;
					else
						mode = Mode.LicensedKey;
				}
				else if (account.IsLoggedIn())
					mode = Mode.UnlicensedSignedIn;
				else
					mode = Mode.UnlicensedSignedOut;
			}
			else if (isCreatingAccount)
				mode = Mode.CreateAccount;
			else
				mode = Mode.SignIn;
		}

		/// <summary>
		/// mode still holds the value from the previous refresh here. The flag therefore marks a
		/// sign-in that happened while the signed-out, unlicensed page was showing and that still
		/// has no license. RefreshView then recomputes the mode.
		/// </summary>
		private void OnCredentialChanged(object sender, T7w.F7W e)
		{
			if (mode == Mode.UnlicensedSignedOut && account.IsLoggedIn() && !arKb.wrKV.Tn99())
				signedInWithoutLicense = true;

			RefreshView();
		}

		private doC.coO Client
		{
			get { return client; }
			set { client = value; }
		}

		/// <summary>
		/// Removes the license handler only when showAccountStatus is true, plus the window and
		/// credential handlers. It stops the poll timer before base disposal so no tick reaches a
		/// disposed window.
		/// </summary>
		public override void Dispose()
		{
			if (showAccountStatus)
				arKb.wrKV.sn9N(new EventHandler(OnLicenseChanged));

			D7NI().Shown -= new EventHandler(OnWindowShown);
			D7NI().s7CO(new EventHandler<f5i.F5X>(sGMm));
			D7NI().j7Cu(new EventHandler(OnWindowActivated));

			n7l.f7j.VqPf(new W72.E7C(OnCredentialChanged));

			Client = null;

			StopPolling();

			base.Dispose();
		}

		/// <summary>
		/// Can be called repeatedly because of the null check. It leaves pollingActive untouched,
		/// so window activations can still poll after the timer stops.
		/// </summary>
		private void StopPolling()
		{
			if (pollTimer == null)
				return;

			pollTimer.Dispose();
			pollTimer = null;
		}

		/// <summary>
		/// Returning to the window after the browser login polls at once instead of waiting for the
		/// next tick. Otherwise, on the signed-in, unlicensed page, it refreshes the license and
		/// records the UTC tick time of the refresh.
		/// </summary>
		private void OnWindowActivated(object sender, EventArgs e)
		{
			if (pollingActive && !requestInProgress) {
				PollLogin();
			}
			else if (IsUnlicensedSignedIn() && !suppressRefresh) {
				arKb.wrKV.ynx5(true, true);

				var lastLicenseUpdateTime = DateTime.UtcNow;

				n7l.f7j.LastLicenseUpdateTime = lastLicenseUpdateTime.Ticks;
			}

			suppressRefresh = false;
		}

		/// <summary>
		/// Flags a license that arrived while an unlicensed page was showing; RefreshView then uses
		/// it for the title.
		/// </summary>
		private void OnLicenseChanged(object sender, EventArgs e)
		{
			if ((mode == Mode.UnlicensedSignedIn || mode == Mode.UnlicensedSignedOut) && arKb.wrKV.Tn99())
				licenseAcquired = true;

			RefreshView();
		}

		/// <summary>
		/// The root grid has a fixed 256-wide banner column that matches OnBannerPaint, plus a star
		/// column holding the main column. The button column has three rows: a fit row for the
		/// license label, 50 for the primary button and 70 for the last slot.
		/// </summary>
		private void BuildLayout()
		{
			var root = new GridDefinitions.GridDefinition();
			root.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(256d, double.MinValue), GridSizing.GridSize.Star });
			root.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			Content = root;

			bannerPanel = new Qw3.kwG();
			bannerPanel.SYhT(new EventHandler<N7s.v7P>(OnBannerPaint));

			logoPanel = new Qw3.kwG();
			logoPanel.LYL7(t7O.c77.quaratia.Size);
			logoPanel.PYL2(new NrVy.prKz(0d, 0d, 0d, 17d));
			logoPanel.SYhT(new EventHandler<N7s.v7P>(OnLogoPaint));

			titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			titleLabel.Height = 40d;
			titleLabel.Font = hOX.TOf.Current.YqaX();
			titleLabel.PYL2(new NrVy.prKz(-2d, 0d, 0d, 0d));

			descriptionLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			descriptionLabel.PYL2(new NrVy.prKz(0d, 1d, 0d, 0d));

			emailLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			emailLabel.bYLx(false);
			emailLabel.uYL4(19d);
			emailLabel.VerticalAlignment = AxStringAlignment.Near;
			emailLabel.Font = B7o.O78.cq50().uqHr().UnWP();

			var headerColumn = new GridDefinitions.GridDefinition();
			headerColumn.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			headerColumn.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			headerColumn.LYU6(new Qw3.kwG[] { logoPanel, titleLabel, descriptionLabel, emailLabel });

			var buttonColumn = new GridDefinitions.GridDefinition();
			buttonColumn.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			buttonColumn.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fixed(50d, double.MinValue), GridSizing.GridSize.Fixed(70d, double.MinValue) });
			buttonColumn.PYL2(new NrVy.prKz(0d, 70d, 0d, 0d));
			buttonColumn.eYjO(0d);

			var primaryButton = new QuaratiaRPHelper.RPComponents.Views.OkButton();
			primaryButton.eYL5(402d);
			primaryButton.uYL4(50d);
			primaryButton.OYdK(CustomDrawType.WebAccountPrimary);
			S7Nu(primaryButton);

			// The primary button's clicks go to v7Nq.
			g7N1().eYmH(new EventHandler<P57.H55>(v7Nq));

			secondaryButton = new sWC.MWO();
			secondaryButton.OYdK(CustomDrawType.WebAccountSecondary);
			secondaryButton.uYkm(false);
			secondaryButton.PYL2(new NrVy.prKz(0d, 20d, 0d, 0d));
			secondaryButton.eYmH(new EventHandler<P57.H55>(OnSecondaryButtonClick));

			licenseLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			licenseLabel.fqBU(ControlSize.Small);
			licenseLabel.VerticalAlignment = AxStringAlignment.Far;
			licenseLabel.PYL2(new NrVy.prKz(0d, -20d, 0d, 5d));
			licenseLabel.Visible = false;

			// The mode is read only once, at build time. In LicensedAssigned the third row gets an
			// empty placeholder instead of secondaryButton, and a later refresh only hides or
			// shows the button; it never swaps the slot.
			Qw3.kwG lastButton;
			if (IsLicensedAssigned())
				lastButton = new Qw3.kwG();
			else
				lastButton = secondaryButton;

			buttonColumn.LYU6(new Qw3.kwG[] { licenseLabel, g7N1(), lastButton });

			moreInfoLink = new sWC.MWO();
			moreInfoLink.Link = true;
			moreInfoLink.bYLx(true);
			moreInfoLink.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(186338));
			moreInfoLink.eYmH(new EventHandler<P57.H55>(OnMoreInfoLinkClick));

			var linksRow = new GridDefinitions.GridDefinition();
			linksRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
			linksRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			linksRow.PYL2(new NrVy.prKz(0d, 24d, 0d, 0d));

			// Emptied and refilled by BuildLinks on every refresh.
			linksPanel = new cwp.AwM(false, 6d, true, (IEnumerable<Qw3.kwG>)null);
			linksPanel.bYLx(true);

			linksRow.LYU6(new Qw3.kwG[] { linksPanel, new Qw3.kwG(), moreInfoLink });

			var mainColumn = new GridDefinitions.GridDefinition();
			mainColumn.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			mainColumn.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
			mainColumn.PYL2(new NrVy.prKz(56d, 26d, 26d, 26d));
			mainColumn.LYU6(new Qw3.kwG[] { headerColumn, buttonColumn, linksRow });

			Content.LYU6(new Qw3.kwG[] { bannerPanel, mainColumn });
		}

		/// <summary>
		/// Small vertical divider placed between the account link and the sign-out link in
		/// LicensedKey mode.
		/// </summary>
		private GCp.tCM CreateSeparator()
		{
			var separator = new GCp.tCM(false);
			separator.Width = 3d;
			separator.Vertical = true;
			separator.Height = 12d;
			return separator;
		}

		/// <summary>
		/// licenseKey only changes the text; both variants open ShowLicenseDialog(false).
		/// </summary>
		private sWC.MWO CreateSignOutLink(bool licenseKey = false)
		{
			string text;
			if (licenseKey)
				text = DfF.nf1.i2JE(fraD.xraI.qESJ(186388));
			else
				text = DfF.nf1.i2JE(fraD.xraI.qESJ(186350));

			var result = new sWC.MWO(text, ControlSize.Regular, false, true, ControlContext.Panel);
			result.Link = true;
			result.bYLx(true);
			result.eYmH(new EventHandler<P57.H55>(OnSignOutLinkClick));
			return result;
		}

		private void OnSignOutLinkClick(object sender, P57.H55 e)
		{
			ShowLicenseDialog(false);
		}

		/// <summary>
		/// Link that opens the Sf7.Kf5.F2JW target through jq5V().HF7B.
		/// </summary>
		private sWC.MWO CreateAccountLink()
		{
			var result = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(186412)), ControlSize.Regular, false, true, ControlContext.Panel);
			result.Link = true;
			result.bYLx(true);
			result.eYmH(new EventHandler<P57.H55>(OnAccountLinkClick));
			return result;
		}

		private void OnAccountLinkClick(object sender, P57.H55 e)
		{
			B7o.O78.jq5V().HF7B(Sf7.Kf5.F2JW);
		}

		/// <summary>
		/// Link that opens the Sf7.Kf5.h2JZ target through jq5V().HF7B.
		/// </summary>
		private sWC.MWO CreateHelpLink()
		{
			var result = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(186444)), ControlSize.Regular, false, true, ControlContext.Panel);
			result.Link = true;
			result.bYLx(true);
			result.eYmH(new EventHandler<P57.H55>(OnHelpLinkClick));
			return result;
		}

		private void OnHelpLinkClick(object sender, P57.H55 e)
		{
			B7o.O78.jq5V().HF7B(Sf7.Kf5.h2JZ);
		}

		/// <summary>
		/// Link that opens ShowLicenseDialog(true).
		/// </summary>
		private sWC.MWO CreateReleaseLink()
		{
			var result = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(105076)), ControlSize.Regular, false, true, ControlContext.Panel);
			result.Link = true;
			result.bYLx(true);
			result.eYmH(new EventHandler<P57.H55>(OnReleaseLinkClick));
			return result;
		}

		private void OnReleaseLinkClick(object sender, P57.H55 e)
		{
			ShowLicenseDialog(true);
		}

		/// <summary>
		/// Only an OK result sets releaseConfirmed or dialogConfirmed, depending on release. The
		/// license refresh and the timestamp happen whatever the dialog returns.
		/// </summary>
		private void ShowLicenseDialog(bool release = false)
		{
			if (new Wva.cvZ(release).J7Nn() == AxDialogResult.OK) {
				if (release)
					releaseConfirmed = true;
				else
					dialogConfirmed = true;
			}

			arKb.wrKV.ynx5(true, true);

			var lastLicenseUpdateTime = DateTime.UtcNow;

			n7l.f7j.LastLicenseUpdateTime = lastLicenseUpdateTime.Ticks;
		}

		private sWC.MWO CreateContinueLink()
		{
			var result = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(186454)), ControlSize.Regular, false, true, ControlContext.Panel);
			result.Link = true;
			result.bYLx(true);
			result.eYmH(new EventHandler<P57.H55>(OnContinueLinkClick));
			return result;
		}

		private void OnContinueLinkClick(object sender, P57.H55 e)
		{
			continueClicked = true;

			D7NI().Ok();
		}

		/// <summary>
		/// Builds a new link on every call, hands it to U7Ni and hooks C7Ng to A7NR(). BuildLinks
		/// calls it on each create-account refresh.
		/// </summary>
		private void CreateActionLink()
		{
			var link = new sWC.MWO();
			link.Link = true;
			link.bYLx(true);
			U7Ni(link);

			A7NR().eYmH(new EventHandler<P57.H55>(C7Ng));
		}

		/// <summary>
		/// On the status page, apart from UnlicensedSignedOut, it only opens a target. Otherwise it
		/// builds the popup once, reuses it, and shows it only when jYlD() allows.
		/// </summary>
		private void OnMoreInfoLinkClick(object sender, P57.H55 e)
		{
			if (showAccountStatus && !IsUnlicensedSignedOut()) {
				B7o.O78.jq5V().HF7B(Sf7.Kf5.Y2JP);
				return;
			}

			if (moreInfoPopup == null) {
				var messageLabel = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(186486)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

				var popupButton = new sWC.MWO();
				popupButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(186692));
				popupButton.eYmH(new EventHandler<P57.H55>(OnPopupButtonClick));

				var popupContent = new cwp.AwM(true, 20d, true, new Qw3.kwG[] { messageLabel, popupButton });
				popupContent.PYL2(new NrVy.prKz(15d));

				var popupFrame = new sO9.UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
				popupFrame.iYQg(BorderStyle.FixedSingle);
				popupFrame.VerticalAlignment = LayoutAlignment.Fit;
				popupFrame.HorizontalAlignment = LayoutAlignment.Fill;
				popupFrame.Size = new xrnm.wrnp(250d, 0d);
				popupFrame.Content = popupContent;

				moreInfoPopup = new nWe.TWr(true);
				moreInfoPopup.LYRm(popupFrame);
				moreInfoPopup.cYRs(moreInfoLink);
				// Right-aligns the popup with the link and places it 5 above the link's top.
				// Example: link width 80 and frame width 250 give an x offset of -170.
				moreInfoPopup.RYRn(new irxv.srxh(moreInfoLink.Width - popupFrame.Width, -popupFrame.Height - 5d));
			}

			if (moreInfoPopup.jYlD())
				Host.vYTY(moreInfoPopup);
		}

		public bool BGMC()
		{
			return skipped;
		}

		private void SetSkipped(bool value)
		{
			skipped = value;
		}

		/// <summary>
		/// On the login page it marks the window skipped and cancels it. On the status page it
		/// hides the popup and opens the sign-in dialog.
		/// </summary>
		private void OnPopupButtonClick(object sender, P57.H55 e)
		{
			if (!showAccountStatus) {
				SetSkipped(true);
				D7NI().Cancel();
				return;
			}

			moreInfoPopup.Hide();

			ShowSignInDialog();
		}

		/// <summary>
		/// Refreshes only on OK. The call passes (true, false), where the other refresh paths pass
		/// (true, true).
		/// </summary>
		private void ShowSignInDialog()
		{
			if (aQn.sQx.kGwi(account, true, false, false) != AxDialogResult.OK)
				return;

			arKb.wrKV.ynx5(true, false);

			var lastLicenseUpdateTime = DateTime.UtcNow;

			n7l.f7j.LastLicenseUpdateTime = lastLicenseUpdateTime.Ticks;
		}

		/// <summary>
		/// Behaviour by mode. On the login page it starts the browser login. In LicensedKey it asks
		/// for confirmation, calls KqTB, refreshes, and clears three title flags so the title falls
		/// back. LicensedAssigned does nothing, since the button is hidden. UnlicensedSignedIn
		/// opens a target, and UnlicensedSignedOut opens the license dialog.
		/// </summary>
		private void OnSecondaryButtonClick(object sender, P57.H55 e)
		{
			if (!showAccountStatus) {
				StartBrowserLogin(!isCreatingAccount);
				return;
			}

			if (IsLicensedKey()) {
				if (!B7o.O78.qq5f(DfF.nf1.i2JE(fraD.xraI.qESJ(186726)), fraD.xraI.qESJ(186820), AxMessageBoxButtons.YesNo))
					return;

				n7l.f7j.KqTB(fraD.xraI.qESJ(105606));

				arKb.wrKV.ynx5(true, true);

				var lastLicenseUpdateTime = DateTime.UtcNow;

				n7l.f7j.LastLicenseUpdateTime = lastLicenseUpdateTime.Ticks;

				releaseConfirmed = false;
				dialogConfirmed = false;
				signedInWithoutLicense = false;
				return;
			}

			if (IsLicensedAssigned())
				return;

			if (IsUnlicensedSignedIn()) {
				B7o.O78.jq5V().HF7B(Sf7.Kf5.F2JW);
				return;
			}

			if (IsUnlicensedSignedOut())
				ShowLicenseDialog(false);
		}

		/// <summary>
		/// Chooses the dark-mode logo when zqaQ() is true for the current theme.
		/// </summary>
		private void OnLogoPaint(object sender, N7s.v7P e)
		{
			lrbk.FrbA graphics = e.OqSN();

			BrbP.Jrb4 image;
			if (hOX.TOf.Current.zqaQ())
				image = t7O.c77.quaratia_dark_mode;
			else
				image = t7O.c77.quaratia;

			graphics.YFQM(image, irxv.srxh.BcjK);
		}

		/// <summary>
		/// Draws at 256 wide and at the full current height of the window, filling the fixed first
		/// grid column.
		/// </summary>
		private void OnBannerPaint(object sender, N7s.v7P e)
		{
			lrbk.FrbA graphics = e.OqSN();

			BrbP.Jrb4 image;
			if (isCreatingAccount)
				image = t7O.c77.create_left_banner_2x;
			else
				image = t7O.c77.login_left_banner_2x;

			xrnm.wrnp size = Size;
			graphics.YFQM(image, new DrxM.prxs(irxv.srxh.BcjK, 256d, size.Height));
		}

		private void OnStatusTimerTick(object sender, EventArgs e)
		{
			g7N1().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(186912));

			statusTimer.Stop();
			statusTimer.Dispose();
			statusTimer = null;
		}

		/// <summary>
		/// The session id must exist before the Client call and the URL are built. The timer is
		/// created with 10000 and auto-start true and started again explicitly.
		/// </summary>
		private void StartBrowserLogin(bool signIn)
		{
			Prepare();

			loginSessionId = Guid.NewGuid();

			browserLoginStarted = true;
			pollingActive = true;

			if (Client != null)
				Client.kFYw(string.Concat(fraD.xraI.qESJ(186948), loginSessionId.ToString()));

			var url = signIn ? XGax : eGa9;

			url = string.Concat(url, fraD.xraI.qESJ(186966), loginSessionId.ToString());

			B7o.O78.jq5V().HF7B(url);

			pollTimer = B7o.O78.pq5x(10000d, true, new EventHandler(OnPollTimerTick), fraD.xraI.qESJ(132836), false);
			pollTimer.Start();
		}

		/// <summary>
		/// Polling stops on the tick where pollCount was 61 before the increment, which is the 62nd
		/// tick when counting starts at 0.
		/// </summary>
		private void OnPollTimerTick(object sender, EventArgs e)
		{
			if (!requestInProgress)
				PollLogin();

			if (pollCount++ > 60)
				StopPolling();
		}

		/// <summary>
		/// requestInProgress and its setter are handed to Disposal.DisposableAction.Set around the
		/// request, whose callback is HandlePollRequest.
		/// </summary>
		private void PollLogin()
		{
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetRequestInProgress), requestInProgress))
			{
				sjK.WebRequests.Request(string.Format(fraD.xraI.qESJ(186992), account.Host, loginSessionId), new Action<HttpWebRequest>(HandlePollRequest), true);
			}
		}

		/// <summary>
		/// A missing stream, a null reply or success false returns without stopping the timer, so
		/// the next tick asks again. Exceptions are logged and swallowed, except
		/// proxy-authorization failures, which are rethrown.
		/// </summary>
		private void HandlePollRequest(HttpWebRequest request)
		{
			try {
				using (WebResponse response = request.GetResponse())
				using (Stream stream = response.GetResponseStream()) {
					if (stream == null)
						return;

					string json = new StreamReader(stream).ReadToEnd();

					SsoResponse ssoResponse = JsonConvert.DeserializeObject<SsoResponse>(json);

					if (ssoResponse == null || !ssoResponse.success)
						return;

					// The login info update runs on a background task and is not awaited.
					Task.Factory.StartNew(() => zOY.UserLoginInfo.UpdateUserLoginInfo(ssoResponse));

					// The timer stops before the account is checked. If Update leaves the user
					// logged out, pollingActive stays true and only window activations keep
					// polling.
					StopPolling();

					account.Update(ssoResponse.userEmail, dUb.sUV.J2qq(fraD.xraI.qESJ(132962)), ssoResponse.authToken, ssoResponse.userId, true, "", null, null);

					if (!account.IsLoggedIn())
						return;

					pollingActive = false;

					YOU.PingPayload.SendSignInPing(rememberSetting, false);

					arKb.wrKV.ynx5(true, false);

					var lastLicenseUpdateTime = DateTime.UtcNow;

					n7l.f7j.LastLicenseUpdateTime = lastLicenseUpdateTime.Ticks;

					// On the login page a completed sign-in closes the window with Cancel.
					if (!showAccountStatus)
						D7NI().Cancel();
				}
			}
			catch (Exception ex) {
				Rf4.Logger.Write(string.Concat(fraD.xraI.qESJ(132986), ex.Message));

				if (sjK.WebRequests.IsProxyAuthorizationException(ex))
					throw;
			}
		}

		private void OnWindowShown(object sender, EventArgs e)
		{
			if (!windowShown)
				windowShown = true;
		}

		/// <summary>
		/// UpdateMode must run first because every branch below reads mode. The title checks run in
		/// order of priority. Example: releaseConfirmed wins over signedInWithoutLicense, and the
		/// plain status title appears only when no flag applies.
		/// </summary>
		private void RefreshView()
		{
			UpdateMode();

			Prepare();

			bannerPanel.WYUT(false, false);

			string windowTitle;
			if (showAccountStatus)
				windowTitle = DfF.nf1.i2JE(fraD.xraI.qESJ(117492));
			else if (isCreatingAccount)
				windowTitle = DfF.nf1.i2JE(fraD.xraI.qESJ(186028));
			else
				windowTitle = DfF.nf1.i2JE(fraD.xraI.qESJ(31248));

			D7NI().Title = windowTitle;

			string title;
			if (IsLicensedKey() && dialogConfirmed)
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(118006));
			else if (releaseConfirmed)
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(187204));
			else if (IsLicensedAssigned() && licenseAcquired)
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(118006));
			else if (signedInWithoutLicense)
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(187150));
			else if (showAccountStatus)
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(187108));
			else if (isCreatingAccount)
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(185728));
			else if (IsSignIn() && account.IsLoggedIn())
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(187072));
			else
				title = DfF.nf1.i2JE(fraD.xraI.qESJ(185666));

			titleLabel.Text = title;

			string description;
			if (IsUnlicensedSignedOut())
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(188218));
			else if (IsUnlicensedSignedIn())
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(187972));
			else if (IsLicensedAssigned())
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(187730));
			else if (IsLicensedKey())
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(187628));
			else if (isCreatingAccount)
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(187482));
			else if (IsSignIn() && account.IsLoggedIn())
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(187372));
			else
				description = DfF.nf1.i2JE(fraD.xraI.qESJ(187264));

			descriptionLabel.Text = description;

			if (isCreatingAccount || showAccountStatus)
				g7N1().OYdK(CustomDrawType.WebAccountPrimary);
			else
				g7N1().OYdK(CustomDrawType.WebSignInPrimary);

			string primaryText;
			if (IsUnlicensedSignedOut())
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(186010));
			else if (IsUnlicensedSignedIn())
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(186350));
			else if (IsLicensedAssigned())
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188540));
			else if (IsLicensedKey())
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(186912));
			else if (isCreatingAccount)
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188502));
			else if (account.IsLoggedIn())
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188438));
			else
				primaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(186010));

			g7N1().Text = primaryText;

			if (IsUnlicensedSignedIn() || IsLicensedKey())
				g7N1().Cursor = srkn.frkx.Default;
			else
				g7N1().Cursor = srkn.frkx.Oc9I();

			string secondaryText;
			if (IsUnlicensedSignedOut())
				secondaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(186350));
			else if (IsUnlicensedSignedIn())
				secondaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188540));
			else if (IsLicensedAssigned())
				secondaryText = DfF.nf1.i2JE("");
			else if (IsLicensedKey())
				secondaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188628));
			else if (isCreatingAccount)
				secondaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(186010));
			else if (account.IsLoggedIn())
				secondaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188584));
			else
				secondaryText = DfF.nf1.i2JE(fraD.xraI.qESJ(188502));

			secondaryButton.Text = secondaryText;

			if (isCreatingAccount || showAccountStatus)
				secondaryButton.OYdK(CustomDrawType.WebAccountSecondary);
			else
				secondaryButton.OYdK(CustomDrawType.WebSignInSecondary);

			// Hidden in LicensedAssigned, matching BuildLayout, which puts a placeholder in its
			// slot for that mode.
			secondaryButton.Visible = !IsLicensedAssigned();

			if (IsUnlicensedSignedOut() || IsLicensedKey())
				secondaryButton.Cursor = srkn.frkx.Default;
			else
				secondaryButton.Cursor = srkn.frkx.Oc9I();

			// The label is shown only for LicensedKey. It joins kn9a()'s First with its Second
			// passed through hUM.aUs.First with 52.
			if (IsLicensedKey()) {
				ValueTypes.ValuePair<string, string> licenseInfo = arKb.wrKV.kn9a();

				licenseLabel.Text = string.Concat(licenseInfo.First, fraD.xraI.qESJ(2700), hUM.aUs.First(licenseInfo.Second, 52), fraD.xraI.qESJ(31940));
				licenseLabel.HorizontalAlignment = AxStringAlignment.Near;
				licenseLabel.Visible = true;
			}
			else {
				licenseLabel.Visible = false;
			}

			// The email is shown only where a signed-in account is guaranteed; in all other cases
			// it is blanked, never left stale.
			if ((IsSignIn() && account.IsLoggedIn()) || IsUnlicensedSignedIn() || IsLicensedAssigned())
				emailLabel.Text = account.Email ?? "";
			else
				emailLabel.Text = "";

			BuildLinks();

			// A7NR() can be null until CreateActionLink has run, so its text is set only when it
			// exists.
			if (A7NR() != null) {
				if (isCreatingAccount)
					A7NR().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(186236));
				else
					A7NR().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(186178));
			}
		}

		/// <summary>
		/// Clears the panel first so repeated refreshes never stack links. Example: the sign-in
		/// page on a non-PC system adds nothing, and the panel stays empty.
		/// </summary>
		private void BuildLinks()
		{
			linksPanel.oFSc();

			bool isPc = B7o.O78.Information.MFAA() == OS.PC;

			if (!showAccountStatus) {
				if (isCreatingAccount) {
					CreateActionLink();
					linksPanel.lYUx(A7NR(), true);
				}
				else if (isPc) {
					linksPanel.lYUx(tGM4(), true);
				}
			}
			else if (IsLicensedKey()) {
				linksPanel.LYU6(new Qw3.kwG[] { CreateAccountLink(), CreateSeparator(), CreateSignOutLink(true) });
			}
			else if (IsLicensedAssigned()) {
				linksPanel.lYUx(CreateSignOutLink(false), true);
			}
			else if (IsUnlicensedSignedIn()) {
				linksPanel.LYU6(new Qw3.kwG[] { CreateContinueLink() });
			}
			else if (IsUnlicensedSignedOut() && isPc) {
				linksPanel.LYU6(new Qw3.kwG[] { tGM4() });
			}
		}

		private void Prepare()
		{
		}

		/// <summary>
		/// Setter handed to DisposableAction in PollLogin.
		/// </summary>
		private void SetRequestInProgress(bool value)
		{
			requestInProgress = value;
		}
	}
}
