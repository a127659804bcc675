/*
 * Drives an account dialog through browser sign-in, purchase and key entry, and picks the page's
 * title, heading, message, buttons and links from a single Mode value. RefreshPage calls
 * UpdateMode to set mMode from isAuthenticated, preferCreateAccount and several AATQ.QATo queries,
 * fills every label, and then rebuilds the link row through BuildLinks. StartSignIn and
 * StartPurchase open a URL tagged with a new requestId and start a repeating poll timer. Each tick
 * calls PollSignIn or PollLicense, and a successful response stores credentials or a key and then
 * refreshes the page. requestInProgress stops polls from overlapping, and Dispose and
 * OnDialogClosing detach the handlers and stop the poll timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Newtonsoft.Json;

namespace QuaratiaRP
{
#pragma warning disable 1591
    public partial class AccountPanel : CNUY.lNUB
    {
        private readonly string ssoRequestUrlBase;
        /// <summary>
        /// The banner, logo, labels, action button and help link are created once in BuildLayout.
        /// RefreshPage later updates their text and visibility in place.
        /// </summary>
        private XOFN.YOFg bannerView;
        private XOFN.YOFg logoView;
        private nUd5.yUdP titleLabel;
        private nUd5.yUdP messageLabel;
        private oOIL.zOIq actionButton;
        /// <summary>
        /// Centers actionButton between two empty views. BuildLayout places it only if the mode at
        /// build time is not LicensedAssigned.
        /// </summary>
        private WUWq.GridDefinition actionButtonGrid;
        private oOIL.zOIq helpLink;
        /// <summary>
        /// Many branches in UpdateMode, RefreshPage and BuildLinks depend on
        /// license.HasCredentials(). ApplyResponse updates this account and then checks it again.
        /// </summary>
        private readonly Accounts.LoginAccount license;
        /// <summary>
        /// When not authenticated, this flag selects Mode.CreateAccount. It also decides which URL
        /// the closing path and the action button open, and the two always choose opposite URLs.
        /// </summary>
        private bool preferCreateAccount;
        /// <summary>
        /// This field is static, so every AccountPanel instance shares it. OnDialogShown therefore
        /// runs its checks only for the first panel shown.
        /// </summary>
        private static bool promptShown;
        /// <summary>
        /// Set to true by OnAuthenticationChanged, OnLicenseResponse and ApplyResponse. No shown
        /// code sets it back to false. UpdateMode tests it before anything else.
        /// </summary>
        private bool isAuthenticated;
        private bool useAlternateLabel;
        private nUd5.yUdP footnoteLabel;
        private nUd5.yUdP emailLabel;
        private hOM0.wOMe linksPanel;
        /// <summary>
        /// Only UpdateMode assigns this field. Until then it holds the enum default,
        /// Mode.CreateAccount.
        /// </summary>
        private Mode mMode;
        /// <summary>
        /// OnDialogActivated clears this on every call, so setting it skips at most one activation
        /// refresh.
        /// </summary>
        private bool skipActivationRefresh;
        /// <summary>
        /// Set together with isAuthenticated when authentication changes in a mode that is not yet
        /// licensed. With LicensedAssigned it selects the success heading.
        /// </summary>
        private bool licenseActivated;
        /// <summary>
        /// With LicensedKey this selects the success heading. OnActionButtonClicked clears it when
        /// the key is removed.
        /// </summary>
        private bool keyEntered;
        /// <summary>
        /// OnContinueLinkClicked sets this just before Accept. OnDialogClosing reads it to turn an
        /// OK close into a sign-in, and then clears it.
        /// </summary>
        private bool continueRequested;
        private JU8a.Popup helpPopup;
        private zUR5.xURP delayTimer;
        /// <summary>
        /// Only StartSignIn sets this. OnDialogClosing then calls Client.iLeh("") when Client is
        /// not null.
        /// </summary>
        private bool browserSignInStarted;
        /// <summary>
        /// StartSignIn and StartPurchase each set one of these two flags and clear the other, so
        /// each tick makes at most one kind of poll.
        /// </summary>
        private bool pollingSignIn;
        private bool pollingLicense;
        /// <summary>
        /// Counts poll ticks, including ticks skipped because a request is in flight.
        /// OnPollTimerTick stops the timer once the count passes 60.
        /// </summary>
        private int pollCount;
        private zUR5.xURP pollTimer;
        private zUR5.xURP refreshTimer;
        /// <summary>
        /// A new Guid is created on each StartSignIn or StartPurchase. It is used in the browser
        /// URL, in the Client.iLeh call and in every poll request, so polls always ask about the
        /// latest request.
        /// </summary>
        private Guid requestId;
        /// <summary>
        /// Written only through SetSignInRequestBusy and SetLicenseRequestBusy. OnPollTimerTick and
        /// OnDialogActivated read it so they do not start a second poll while one is running.
        /// </summary>
        private bool requestInProgress;
        /// <summary>
        /// The base URLs for the browser pages. StartSignIn chooses between the first two, and
        /// StartPurchase uses PurchaseUrl.
        /// </summary>
        public string CreateAccountUrl;
        public string SignInUrl;
        public string PurchaseUrl;

        /// <summary>
        /// Each of these private flags compares mMode with one Mode value, so exactly one of them
        /// is true at any moment.
        /// </summary>
        private bool CreateAccount
        {
            get { return mMode == Mode.CreateAccount; }
        }

        private bool SignIn
        {
            get { return mMode == Mode.SignIn; }
        }

        private bool UnlicensedSignedOut
        {
            get { return mMode == Mode.UnlicensedSignedOut; }
        }

        private bool UnlicensedSignedIn
        {
            get { return mMode == Mode.UnlicensedSignedIn; }
        }

        private bool UnlicensedGracePeriod
        {
            get { return mMode == Mode.UnlicensedGracePeriod; }
        }

        private bool LicensedAssigned
        {
            get { return mMode == Mode.LicensedAssigned; }
        }

        private bool LicensedAssignedNearExpiration
        {
            get { return mMode == Mode.LicensedAssignedNearExpiration; }
        }

        private bool LicensedAssignedNeedsRefresh
        {
            get { return mMode == Mode.LicensedAssignedNeedsRefresh; }
        }

        private bool LicensedKey
        {
            get { return mMode == Mode.LicensedKey; }
        }

        private bool Trial
        {
            get { return mMode == Mode.Trial; }
        }

        /// <summary>
        /// OnHelpPopupLinkClicked sets this only when the user is not authenticated, just before it
        /// cancels the dialog, so a caller can tell that close apart from other cancels.
        /// </summary>
        public bool SignInRequested { get; private set; }

        /// <summary>
        /// Trial is checked before useAlternateLabel. Trial can reach this property only through
        /// the action-button text in RefreshPage, because the primary-button branch that uses it
        /// covers only the licensed modes.
        /// </summary>
        private string LicensedButtonText
        {
            get
            {
                if (Trial)
                {
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194780));
                }
                if (useAlternateLabel)
                {
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194748));
                }
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194724));
            }
        }

        /// <summary>
        /// The order of the checks matters. Authentication comes first, then trial, then whether
        /// AATQ.QATo.mAj8() is true, then the grace status, then AATQ.QATo.XAbr(), and last the
        /// status switch. A user in trial never reaches the status tests.
        /// </summary>
        private void UpdateMode()
        {
            if (!isAuthenticated)
            {
                if (preferCreateAccount || AATQ.QATo.RAjv())
                {
                    mMode = Mode.CreateAccount;
                }
                else
                {
                    mMode = Mode.SignIn;
                }
                return;
            }

            // The status is read here but used only after the trial and mAj8 checks.
            LicenseStatusMessage status = AATQ.QATo.bATe();
            if (AATQ.QATo.EAj6())
            {
                mMode = Mode.Trial;
                return;
            }
            if (!AATQ.QATo.mAj8())
            {
                // An unlicensed but authenticated user is split by license.HasCredentials(). The same split
                // picks the email label, the links and the button visibility in RefreshPage.
                mMode = license.HasCredentials() ? Mode.UnlicensedSignedIn : Mode.UnlicensedSignedOut;
                return;
            }
            // This is an exact equality test on the flag set, not a bit test. Expired|GracePeriod
            // matches, but Expired|GracePeriod|Warning does not and falls through to the later
            // checks.
            if (status == (LicenseStatusMessage.Expired | LicenseStatusMessage.GracePeriod))
            {
                mMode = Mode.UnlicensedGracePeriod;
                return;
            }
            if (AATQ.QATo.XAbr())
            {
                mMode = Mode.LicensedKey;
                return;
            }
            // Also exact matches. NeedsServerRefresh|Warning gives LicensedAssignedNeedsRefresh
            // and Expired|Warning gives LicensedAssignedNearExpiration. Any other status, such as
            // Expired alone, gives LicensedAssigned.
            switch (status)
            {
                case LicenseStatusMessage.NeedsServerRefresh | LicenseStatusMessage.Warning:
                    mMode = Mode.LicensedAssignedNeedsRefresh;
                    break;
                case LicenseStatusMessage.Expired | LicenseStatusMessage.Warning:
                    mMode = Mode.LicensedAssignedNearExpiration;
                    break;
                default:
                    mMode = Mode.LicensedAssigned;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the whole page from the current license state whenever the license-info
        /// notification fires.
        /// </summary>
        void UpdatedLicenseInfoCallback(object sender, yUsK.uUsu e)
        {
            RefreshPage();
        }

        private rVnT.aVnH Client { get; set; }

        /// <summary>
        /// Removes the same handler methods the panel uses, through fresh delegates. Delegate
        /// equality compares target and method, so the removals match the original subscriptions.
        /// It then stops the poll timer and disposes the refresh timer before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            AATQ.QATo.gAbj(new EventHandler(OnAuthenticationChanged));
            TNUd().Shown -= new EventHandler(OnDialogShown);
            TNUd().JNAd(new EventHandler<O155.J15P>(OnDialogClosing));
            TNUd().Loaded -= new EventHandler(OnDialogActivated);
            yUsD.YUs7.WUTY(new wUsS.MUsZ(UpdatedLicenseInfoCallback));
            Client = null;
            StopPollTimer();
            if (refreshTimer != null)
            {
                refreshTimer.Dispose();
            }
            refreshTimer = null;
            base.Dispose();
        }

        /// <summary>
        /// Safe to call repeatedly. Clearing the field lets StartPollTimer create a fresh timer.
        /// </summary>
        private void StopPollTimer()
        {
            if (pollTimer != null)
            {
                pollTimer.Dispose();
                pollTimer = null;
            }
        }

        /// <summary>
        /// Runs on the dialog's Loaded event. If a sign-in poll is pending and no request is in
        /// flight, it polls at once on a pool thread instead of waiting for the next tick.
        /// Otherwise, in UnlicensedSignedIn it re-queries the license.
        /// </summary>
        private void OnDialogActivated(object sender, EventArgs e)
        {
            if (pollingSignIn && !requestInProgress)
            {
                Task.Run(new Action(PollSignInInBackground));
            }
            else if (UnlicensedSignedIn && !skipActivationRefresh)
            {
                // Every call to AATQ.QATo.MATS(true, true) in this class is followed by storing
                // the current UTC ticks in LastLicenseUpdateTime.
                AATQ.QATo.MATS(true, true);
                yUsD.YUs7.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
            }
            skipActivationRefresh = false;
        }

        /// <summary>
        /// Only in the modes that are not yet licensed does a change where mAj8() or EAj6() becomes
        /// true mark the panel as authenticated and activated. The page is refreshed in every mode.
        /// </summary>
        private void OnAuthenticationChanged(object sender, EventArgs e)
        {
            if (UnlicensedSignedIn || UnlicensedSignedOut || UnlicensedGracePeriod || Trial || CreateAccount)
            {
                if (AATQ.QATo.mAj8() || AATQ.QATo.EAj6())
                {
                    isAuthenticated = true;
                    licenseActivated = true;
                }
            }
            RefreshPage();
        }

        /// <summary>
        /// The outer grid has a fixed 256-wide banner column and a column that takes the rest. The
        /// inner main grid, inset 56/26, stacks the header, the button area and the link row.
        /// </summary>
        private void BuildLayout()
        {
            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(256d, double.MinValue), iU02.GridSize.PUWI });
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
            // Content must be assigned before the last line, which adds the banner and main grid
            // to it.
            Content = grid;

            bannerView = new XOFN.YOFg();
            bannerView.OOH6(new EventHandler<f1JK.i1Ju>(OnBannerPaint));

            XOFN.YOFg logo = new XOFN.YOFg();
            logo.BO9L(pU1q.HU1M.quaratia.Size);
            // Adds 17 of bottom spacing under the logo, which keeps the logo image's own size.
            logo.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 17d));
            logoView = logo;
            logoView.OOH6(new EventHandler<f1JK.i1Ju>(OnLogoPaint));

            nUd5.yUdP title = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Height = 40d;
            title.Font = gUig.yUir.Current.GUY1();
            title.KO99(new BAW8.BoundingBox(-2d, 0d, 0d, 0d));
            titleLabel = title;

            nUd5.yUdP message = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            message.KO99(new BAW8.BoundingBox(0d, 7d, 0d, 0d));
            messageLabel = message;

            nUd5.yUdP email = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            email.UO9S(false);
            email.EO9n(19d);
            email.VerticalAlignment = AxStringAlignment.Near;
            email.Font = B12G.C123.v128().iUY9().GAo7();
            emailLabel = email;

            WUWq.GridDefinition headerGrid = new WUWq.GridDefinition();
            headerGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            headerGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            headerGrid.WOFX(new XOFN.YOFg[] { logoView, titleLabel, messageLabel, emailLabel });

            WUWq.GridDefinition actionGrid = new WUWq.GridDefinition();
            actionGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            // Button-area rows: an auto-sized footnote, a fixed 50 row for the primary button and
            // a fixed 70 row for the secondary button.
            actionGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Fixed(50d, double.MinValue), iU02.GridSize.Fixed(70d, double.MinValue) });
            actionGrid.KO99(new BAW8.BoundingBox(0d, 70d, 0d, 0d));
            actionGrid.pUWp(0d);

            NOVQ.nOVo primaryButton = new NOVQ.nOVo();
            primaryButton.RO9Q(402d);
            primaryButton.EO9n(50d);
            primaryButton.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary);
            // The primary button is registered through cNUQ. From then on the class reaches it
            // only through cNUo(), and that is the control whose Text RefreshPage and
            // OnDelayTimerTick set.
            cNUQ(primaryButton);
            cNUo().GOLJ(new EventHandler<b14t.c14w>(INUG));

            oOIL.zOIq action = new oOIL.zOIq();
            action.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary);
            action.JOyk(false);
            action.KO99(new BAW8.BoundingBox(0d, 20d, 0d, 0d));
            action.Font = gUig.yUir.Current.wUYA();
            action.UO9S(true);
            actionButton = action;
            actionButton.GOLJ(new EventHandler<b14t.c14w>(OnActionButtonClicked));

            WUWq.GridDefinition buttonGrid = new WUWq.GridDefinition();
            buttonGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            buttonGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            actionButtonGrid = buttonGrid;
            actionButtonGrid.WOFX(new XOFN.YOFg[] { new XOFN.YOFg(), actionButton, new XOFN.YOFg() });

            nUd5.yUdP footnote = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            footnote.BUmq(ControlSize.Small);
            footnote.VerticalAlignment = AxStringAlignment.Far;
            footnote.KO99(new BAW8.BoundingBox(0d, -20d, 0d, 5d));
            footnote.Visible = false;
            footnoteLabel = footnote;

            // mMode is read once, here, when the layout is built. If it is LicensedAssigned, an
            // empty view takes the secondary button's slot, and later mode changes do not move it
            // back.
            actionGrid.WOFX(new XOFN.YOFg[] { footnoteLabel, cNUo(), LicensedAssigned ? new XOFN.YOFg() : actionButtonGrid });

            oOIL.zOIq help = new oOIL.zOIq();
            help.Link = true;
            help.UO9S(true);
            help.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190794));
            help.Visible = false;
            helpLink = help;
            helpLink.GOLJ(new EventHandler<b14t.c14w>(OnHelpLinkClicked));

            WUWq.GridDefinition linksGrid = new WUWq.GridDefinition();
            linksGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            linksGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            linksGrid.KO99(new BAW8.BoundingBox(0d, 24d, 0d, 0d));

            hOM0.wOMe links = new hOM0.wOMe(false, 6d, true, (IEnumerable<XOFN.YOFg>)null);
            links.UO9S(true);
            linksPanel = links;
            // The empty middle cell pushes the links to the left edge and the help link to the
            // right edge.
            linksGrid.WOFX(new XOFN.YOFg[] { linksPanel, new XOFN.YOFg(), helpLink });

            WUWq.GridDefinition mainGrid = new WUWq.GridDefinition();
            mainGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            mainGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            mainGrid.KO99(new BAW8.BoundingBox(56d, 26d, 56d, 26d));
            mainGrid.WOFX(new XOFN.YOFg[] { headerGrid, actionGrid, linksGrid });

            Content.WOFX(new XOFN.YOFg[] { bannerView, mainGrid });
        }

        /// <summary>
        /// BuildLinks calls this for every gap, so each separator is a new control.
        /// </summary>
        private MUnC.gUnD CreateSeparator()
        {
            MUnC.gUnD separator = new MUnC.gUnD(false);
            separator.Width = 3d;
            separator.Vertical = true;
            separator.Height = 12d;
            return separator;
        }

        private oOIL.zOIq CreateKeyLink()
        {
            oOIL.zOIq link = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190806)), ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.GOLJ(new EventHandler<b14t.c14w>(OnKeyLinkClicked));
            return link;
        }

        /// <summary>
        /// A single Cancel|U|Control key combination applies the stored key. The event is marked
        /// handled before it is passed to the base handler.
        /// </summary>
        protected internal override void OL0r(S18i.p18b e)
        {
            if (AIVB.sIVi.PIVo(e.Q18m()) == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
            {
                ApplyStoredKey();
                e.J18n(true);
            }
            base.OL0r(e);
        }

        private void OnKeyLinkClicked(object sender, b14t.c14w e)
        {
            ApplyStoredKey();
        }

        /// <summary>
        /// Reads a stored setting and trims it. If the setting is missing or eATC rejects the key,
        /// a notice appears below the action button. The license is re-queried either way, and the
        /// dialog is cancelled if that makes cAbI() true while the panel is still unauthenticated.
        /// </summary>
        private void ApplyStoredKey()
        {
            string stored = (string)B12G.C123.O127().uL2e().wLKc().H1Cf(lLQ0.ELQe.ULf1(79278));
            string key = stored != null ? stored.Trim() : null;

            Quaratia.International.LicenseErrorType errorType;
            if (key == null || !AATQ.QATo.eATC(key, out errorType))
            {
                // The notice is 150 left of the button's center and 65 down. For a button 400
                // wide, that is x 50 in button coordinates, converted by uOFt.
                global::Quaratia.Geometry.Vector2D location = actionButton.uOFt(new global::Quaratia.Geometry.Vector2D(actionButton.Width / 2d - 150d, 65d));
                KUeR.rUeC.RUe4(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190830)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190882)), location, false);
            }

            AATQ.QATo.MATS(false, true);
            if (!isAuthenticated && AATQ.QATo.cAbI())
            {
                TNUd().Cancel();
            }
        }

        /// <summary>
        /// renew changes only the caption. Both captions lead to StartPurchase.
        /// </summary>
        private oOIL.zOIq CreateBuyLink(bool renew = false)
        {
            string text;
            if (renew)
            {
                text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191016));
            }
            else
            {
                text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190978));
            }
            oOIL.zOIq link = new oOIL.zOIq(text, ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.GOLJ(new EventHandler<b14t.c14w>(OnBuyLinkClicked));
            return link;
        }

        private void OnBuyLinkClicked(object sender, b14t.c14w e)
        {
            StartPurchase();
        }

        private oOIL.zOIq CreateManageLink()
        {
            oOIL.zOIq link = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191040)), ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.GOLJ(new EventHandler<b14t.c14w>(OnManageLinkClicked));
            return link;
        }

        /// <summary>
        /// The manage and support links only open shared-string addresses through TLpL. They do not
        /// touch polling or the mode.
        /// </summary>
        private void OnManageLinkClicked(object sender, b14t.c14w e)
        {
            B12G.C123.O127().TLpL(GIVS.SharedStrings.nIIV);
        }

        private oOIL.zOIq CreateSupportLink()
        {
            oOIL.zOIq link = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191072)), ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.GOLJ(new EventHandler<b14t.c14w>(OnSupportLinkClicked));
            return link;
        }

        private void OnSupportLinkClicked(object sender, b14t.c14w e)
        {
            B12G.C123.O127().TLpL(GIVS.SharedStrings.BIIN);
        }

        private void ShowKeyDialog(bool renew = false)
        {
            if (new qgWn.OgWv(renew).cNUw() == AxDialogResult.OK)
            {
                keyEntered = true;
            }
            AATQ.QATo.MATS(true, true);
            yUsD.YUs7.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// The alternate caption uses the same string id as the primary button in
        /// UnlicensedSignedOut.
        /// </summary>
        private oOIL.zOIq CreateContinueLink(bool alternateText = false)
        {
            string text;
            if (alternateText)
            {
                text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190442));
            }
            else
            {
                text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191082));
            }
            oOIL.zOIq link = new oOIL.zOIq(text, ControlSize.Regular, false, true, ControlContext.Panel);
            link.Link = true;
            link.UO9S(true);
            link.GOLJ(new EventHandler<b14t.c14w>(OnContinueLinkClicked));
            return link;
        }

        /// <summary>
        /// The flag must be set before Accept, because OnDialogClosing runs during the accept and
        /// reads it there.
        /// </summary>
        private void OnContinueLinkClicked(object sender, b14t.c14w e)
        {
            continueRequested = true;
            TNUd().Accept();
        }

        /// <summary>
        /// When the user is authenticated and not in UnlicensedSignedOut, the help link opens an
        /// address. Otherwise it shows a popup that is built on the first click and reused after
        /// that.
        /// </summary>
        private void OnHelpLinkClicked(object sender, b14t.c14w e)
        {
            if (isAuthenticated && !UnlicensedSignedOut)
            {
                B12G.C123.O127().TLpL(GIVS.SharedStrings.EIIc);
                return;
            }

            if (helpPopup == null)
            {
                nUd5.yUdP helpText = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191114)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

                oOIL.zOIq popupLink = new oOIL.zOIq();
                popupLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191320));
                popupLink.GOLJ(new EventHandler<b14t.c14w>(OnHelpPopupLinkClicked));

                hOM0.wOMe stack = new hOM0.wOMe(true, 20d, true, new XOFN.YOFg[] { helpText, popupLink });
                stack.KO99(new BAW8.BoundingBox(15d));

                vUEa.oUEl border = new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Center, default(BAW8.BoundingBox));
                border.eOsH(BorderStyle.FixedSingle);
                border.VerticalAlignment = LayoutAlignment.Fit;
                border.HorizontalAlignment = LayoutAlignment.Fill;
                border.Size = new global::Geometry.Size2D(250d, 0d);
                border.Content = stack;

                JU8a.Popup popup = new JU8a.Popup(true);
                popup.Content = border;
                popup.Host = helpLink;
                // Aligns the popup's right edge with the help link and places it 5 above the link.
                // With a link 80 wide and the 250-wide border, x is -170.
                popup.Position = new global::Quaratia.Geometry.Vector2D(helpLink.Width - border.Width, -border.Height - 5d);
                helpPopup = popup;
            }

            // The drag starts only when the popup reports IsSettled, so clicking during a
            // transition does nothing.
            if (helpPopup.IsSettled)
            {
                Host.BeginDrag(helpPopup);
            }
        }

        /// <summary>
        /// Without authentication, the popup's link leaves the dialog with SignInRequested set.
        /// With authentication, it closes the popup and opens the license dialog.
        /// </summary>
        private void OnHelpPopupLinkClicked(object sender, b14t.c14w e)
        {
            if (!isAuthenticated)
            {
                SignInRequested = true;
                TNUd().Cancel();
                return;
            }
            helpPopup.Hide();
            ShowLicenseDialog();
        }

        /// <summary>
        /// The license is re-queried only when that dialog returns OK, but the update timestamp is
        /// written in both cases.
        /// </summary>
        private void ShowLicenseDialog()
        {
            if (WcVB.ncVi.PcV3(license, true, false, false) == AxDialogResult.OK)
            {
                AATQ.QATo.MATS(true, false);
            }
            yUsD.YUs7.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// The branch order matters. Not authenticated: it opens the URL opposite to the one an OK
        /// close would open, so with preferCreateAccount true this button goes to sign-in. The
        /// later branches handle key removal, the assigned and grace modes, trial, and the
        /// unlicensed modes.
        /// </summary>
        private void OnActionButtonClicked(object sender, b14t.c14w e)
        {
            if (!isAuthenticated)
            {
                StartSignIn(!preferCreateAccount);
                return;
            }

            if (LicensedKey)
            {
                // Only a Yes answer clears the key, both locally and the server copy, then
                // re-queries the license and resets keyEntered.
                if (B12G.C123.Q12W(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191354)), lLQ0.ELQe.ULf1(191448), AxMessageBoxButtons.YesNo))
                {
                    AATQ.QATo.cATJ("", new bool?());
                    yUsD.YUs7.RedemptionKeyFromServer = "";
                    AATQ.QATo.MATS(true, true);
                    yUsD.YUs7.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
                    keyEntered = false;
                }
                return;
            }

            if (LicensedAssigned || LicensedAssignedNearExpiration || LicensedAssignedNeedsRefresh || UnlicensedGracePeriod)
            {
                StartSignIn(false);
                return;
            }

            if (Trial)
            {
                TNUd().Cancel();
                return;
            }

            if (UnlicensedSignedIn)
            {
                // Client.CloseClient runs only when XLJc() is false. The application exits either
                // way.
                if (!B12G.C123.Information.XLJc())
                {
                    Client.CloseClient();
                }
                B12G.C123.O127().Exit();
                return;
            }

            if (UnlicensedSignedOut)
            {
                B12G.C123.O127().TLpL(GIVS.SharedStrings.BIIN);
            }
        }

        /// <summary>
        /// Draws the quaratia_dark_mode image when vUBR() is true and the regular image otherwise,
        /// both at the origin.
        /// </summary>
        private void OnLogoPaint(object sender, f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            EAkj.xAkT image;
            if (gUig.yUir.Current.vUBR())
            {
                image = pU1q.HU1M.quaratia_dark_mode;
            }
            else
            {
                image = pU1q.HU1M.quaratia;
            }
            graphics.bFg8(image, global::Quaratia.Geometry.Vector2D.Zero);
        }

        private void OnBannerPaint(object sender, f1JK.i1Ju e)
        {
            EAkj.xAkT image = pU1q.HU1M.login_left_banner_2x;
            // Scales the banner to the fixed 256 column while keeping its aspect ratio. A 512 by
            // 1200 image gives a factor of 2, so it is drawn 256 by 600.
            e.a1Jl().bFg8(image, new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, 256d, image.Height / (image.Width / 256d)));
        }

        /// <summary>
        /// On an OK close, some modes start a browser action instead of closing. These are marked
        /// handled and return before any teardown. LicensedKey, LicensedAssigned and
        /// LicensedAssignedNeedsRefresh close normally. Cancels and unhandled OKs detach handlers
        /// and stop polling, then exit the application unless cAbI() is true.
        /// </summary>
        private void OnDialogClosing(object sender, O155.J15P e)
        {
            bool handled = false;
            if (TNUd().GetDialogResult() == AxDialogResult.OK)
            {
                if (!isAuthenticated)
                {
                    StartSignIn(preferCreateAccount);
                    handled = true;
                }
                else if (LicensedKey)
                {
                }
                else if (LicensedAssignedNearExpiration)
                {
                    B12G.C123.O127().TLpL(GIVS.SharedStrings.nIIV);
                    handled = true;
                }
                else if (LicensedAssigned || LicensedAssignedNeedsRefresh)
                {
                }
                else if (UnlicensedSignedOut || (continueRequested && (UnlicensedSignedIn || UnlicensedGracePeriod || Trial)))
                {
                    StartSignIn(false);
                    handled = true;
                    continueRequested = false;
                }
                else if (Trial || UnlicensedSignedIn)
                {
                    B12G.C123.O127().TLpL(GIVS.SharedStrings.BIIN);
                    handled = true;
                }
                else if (UnlicensedGracePeriod)
                {
                    B12G.C123.O127().TLpL(GIVS.SharedStrings.nIIV);
                    handled = true;
                }
            }

            if (handled)
            {
                e.d158(true);
                return;
            }

            if (browserSignInStarted && Client != null)
            {
                Client.iLeh("");
            }
            // The authentication handler is detached only when isAuthenticated is true. The
            // license-info callback is detached in every case.
            if (isAuthenticated)
            {
                AATQ.QATo.gAbj(new EventHandler(OnAuthenticationChanged));
            }
            yUsD.YUs7.WUTY(new wUsS.MUsZ(UpdatedLicenseInfoCallback));
            StopPollTimer();
            if (AATQ.QATo.cAbI())
            {
                return;
            }
            if (!B12G.C123.Information.XLJc())
            {
                Client.CloseClient();
            }
            B12G.C123.O127().Exit();
        }

        /// <summary>
        /// Stops and releases itself on its first tick after changing the primary button's caption.
        /// </summary>
        private void OnDelayTimerTick(object sender, EventArgs e)
        {
            cNUo().Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191472));
            delayTimer.Stop();
            delayTimer.Dispose();
            delayTimer = null;
        }

        /// <summary>
        /// Any running poll timer is stopped first so that only one exists. The new requestId is
        /// sent to Client and added to the chosen base URL along with the encoded WLJP() value. The
        /// URL is opened and sign-in polling starts.
        /// </summary>
        private void StartSignIn(bool createAccount)
        {
            StopPollTimer();
            requestId = Guid.NewGuid();
            browserSignInStarted = true;
            pollingSignIn = true;
            pollingLicense = false;
            if (Client != null)
            {
                Client.iLeh(string.Concat(lLQ0.ELQe.ULf1(191508), requestId.ToString()));
            }
            // The same format string turns requestId into text here and in StartPurchase, while
            // the Client.iLeh call uses the default Guid format.
            string url = string.Concat(createAccount ? CreateAccountUrl : SignInUrl, lLQ0.ELQe.ULf1(191526), requestId.ToString(lLQ0.ELQe.ULf1(48948)));
            url = string.Concat(url, lLQ0.ELQe.ULf1(191536), WebUtility.UrlEncode(B12G.C123.Information.WLJP()));
            B12G.C123.O127().TLpL(url);
            StartPollTimer();
        }

        /// <summary>
        /// Works like StartSignIn but polls for a license. It appends the value from LAbN() to the
        /// purchase URL.
        /// </summary>
        private void StartPurchase()
        {
            StopPollTimer();
            requestId = Guid.NewGuid();
            pollingSignIn = false;
            pollingLicense = true;
            if (Client != null)
            {
                Client.iLeh(string.Concat(lLQ0.ELQe.ULf1(191546), requestId.ToString()));
            }
            string key = AATQ.QATo.LAbN();
            string url = string.Concat(new string[]
            {
                PurchaseUrl,
                lLQ0.ELQe.ULf1(191570),
                requestId.ToString(lLQ0.ELQe.ULf1(48948)),
                lLQ0.ELQe.ULf1(191536),
                WebUtility.UrlEncode(B12G.C123.Information.WLJP()),
                lLQ0.ELQe.ULf1(191596),
                key
            });
            B12G.C123.O127().TLpL(url);
            StartPollTimer();
        }

        /// <summary>
        /// Callers always stop the previous timer first, so overwriting the field never loses a
        /// running timer.
        /// </summary>
        private void StartPollTimer()
        {
            pollTimer = B12G.C123.h12m(10000d, true, new EventHandler(OnPollTimerTick), lLQ0.ELQe.ULf1(131942), false);
            pollTimer.Start();
        }

        /// <summary>
        /// When the debug flag is set, each tick returns before polling or counting. Otherwise it
        /// polls only if no request is in flight, and counts the tick either way.
        /// </summary>
        private void OnPollTimerTick(object sender, EventArgs e)
        {
            if (DebugTools.DebugSettings.FlagSetting4)
            {
                return;
            }
            if (!requestInProgress)
            {
                if (pollingSignIn)
                {
                    PollSignIn();
                }
                else if (pollingLicense)
                {
                    PollLicense();
                }
            }
            // This is a post-increment, so the stored value 61 is what first passes the test. The
            // timer stops on the 62nd counted tick.
            if (pollCount++ > 60)
            {
                StopPollTimer();
            }
        }

        /// <summary>
        /// Re-queries the license and stamps the update time, the same as the other refresh paths.
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            AATQ.QATo.MATS(true, true);
            yUsD.YUs7.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// The using scope is built from the busy setter and the current requestInProgress, and is
        /// disposed after Execute returns. OnSignInResponse handles the request. Callers can run
        /// this on the timer path or on a pool thread.
        /// </summary>
        private void PollSignIn()
        {
            using (YVS5.dVSP scope = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetSignInRequestBusy), requestInProgress))
            {
                Networking.WebRequestRunner.Execute(string.Format(lLQ0.ELQe.ULf1(191606), Sitemap.CloudServices.CloudServiceHttp.dOGL(), requestId), new Action<HttpWebRequest>(OnSignInResponse), true);
            }
        }

        private void PollLicense()
        {
            using (YVS5.dVSP scope = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetLicenseRequestBusy), requestInProgress))
            {
                Networking.WebRequestRunner.Execute(string.Format(lLQ0.ELQe.ULf1(191674), Sitemap.CloudServices.CloudServiceHttp.dOGL(), requestId), new Action<HttpWebRequest>(OnLicenseResponse), true);
            }
        }

        /// <summary>
        /// A missing stream or an unsuccessful response does nothing, and the next tick tries
        /// again. On success, storing runs as a task, polling stops, and applying the credentials
        /// is passed to gLpN. Errors are logged and swallowed, except proxy-authentication errors,
        /// which are rethrown.
        /// </summary>
        private void OnSignInResponse(HttpWebRequest request)
        {
            SignInResult result = new SignInResult();
            result.owner = this;
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream == null)
                    {
                        return;
                    }
                    string json = new StreamReader(stream).ReadToEnd();
                    result.response = JsonConvert.DeserializeObject<SsoResponse>(json);
                    // The response is checked for null before success is read, because
                    // deserializing some inputs, such as the text null, returns null.
                    if (result.response != null && result.response.success)
                    {
                        Task.Factory.StartNew(new Action(result.Save));
                        StopPollTimer();
                        B12G.C123.O127().gLpN(new rVaK.dVau(result.Apply), true);
                    }
                }
            }
            catch (Exception exception)
            {
                global::Logging.Logger.cVzH(exception);
                if (Networking.WebRequestRunner.IsProxyAuthenticationRequired(exception))
                {
                    // throw; rethrows the original exception with its stack trace, so
                    // WebRequestRunner sees the same exception that request.GetResponse raised.
                    throw;
                }
            }
        }

        /// <summary>
        /// On success it stops polling and stores the best license key, or null when the payload or
        /// bestLicense is absent. It then re-queries the license, marks the panel authenticated and
        /// refreshes the page directly inside this callback. Error handling is the same as in
        /// OnSignInResponse.
        /// </summary>
        private void OnLicenseResponse(HttpWebRequest request)
        {
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream == null)
                    {
                        return;
                    }
                    RpResponseObject<LicenseInfoResponse> result = JsonConvert.DeserializeObject<RpResponseObject<LicenseInfoResponse>>(new StreamReader(stream).ReadToEnd());
                    if (result != null && result.success)
                    {
                        StopPollTimer();
                        string key = null;
                        LicenseInfoResponse payload = result.Payload;
                        if (payload != null && payload.bestLicense != null)
                        {
                            key = payload.bestLicense.key;
                        }
                        AATQ.QATo.cATJ(key, new bool?());
                        AATQ.QATo.MATS(false, true);
                        isAuthenticated = true;
                        RefreshPage();
                    }
                }
            }
            catch (Exception exception)
            {
                global::Logging.Logger.cVzH(exception);
                if (Networking.WebRequestRunner.IsProxyAuthenticationRequired(exception))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Only the first panel shown runs these checks. promptShown is set before the mAj8() early
        /// return, so a licensed start also stops later panels from prompting. Otherwise the notice
        /// appears when LAbN() is non-empty.
        /// </summary>
        private void OnDialogShown(object sender, EventArgs e)
        {
            if (promptShown)
            {
                return;
            }
            promptShown = true;
            if (AATQ.QATo.mAj8())
            {
                return;
            }
            if (!string.IsNullOrEmpty(AATQ.QATo.LAbN()))
            {
                global::Quaratia.Geometry.Vector2D location = actionButton.uOFt(new global::Quaratia.Geometry.Vector2D(actionButton.Width / 2d - 150d, 65d));
                KUeR.rUeC.RUe4(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191738)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191760)), location, false);
            }
        }

        /// <summary>
        /// UpdateMode must run first, because every branch below reads the mode flags. Each block
        /// picks one string from an ordered chain in which earlier tests win. The success heading,
        /// for example, takes priority over the plain LicensedAssigned heading.
        /// </summary>
        private void RefreshPage()
        {
            UpdateMode();
            bannerView.COF6(false, false);

            string title;
            if (isAuthenticated)
            {
                title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192040));
            }
            else if (preferCreateAccount)
            {
                title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190460));
            }
            else
            {
                title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30014));
            }
            TNUd().Title = title;

            string heading;
            if ((LicensedKey && keyEntered) || (LicensedAssigned && licenseActivated))
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192572));
            }
            else if (LicensedAssignedNearExpiration)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192510));
            }
            else if (LicensedAssignedNeedsRefresh)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192446));
            }
            else if (LicensedAssigned)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192394));
            }
            else if (UnlicensedGracePeriod)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192332));
            }
            else if (UnlicensedSignedOut || UnlicensedSignedIn)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192284));
            }
            else if (Trial)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192234));
            }
            else if (LicensedKey)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192192));
            }
            else if (isAuthenticated)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192150));
            }
            else if (preferCreateAccount)
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192108));
            }
            else if (SignIn && license.HasCredentials())
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192072));
            }
            else
            {
                heading = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190098));
            }
            titleLabel.Text = heading;

            string message;
            if (UnlicensedGracePeriod)
            {
                // Fills the format with the day count from iAjd(), a word chosen by whether that
                // count equals 1 (a count of 1 takes 193272, while 0 or 3 take 172086), and an
                // extra string only when there are no credentials.
                message = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(194100), new object[]
                {
                    AATQ.QATo.iAjd(),
                    AATQ.QATo.iAjd() != 1 ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172086)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(193272)),
                    license.HasCredentials() ? "" : lLQ0.ELQe.ULf1(194322)
                });
            }
            else if (UnlicensedSignedOut)
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(193900));
            }
            else if (UnlicensedSignedIn)
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(193762));
            }
            else if (Trial)
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(193504));
            }
            else if (LicensedAssignedNearExpiration)
            {
                message = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(193282), new object[]
                {
                    AATQ.QATo.jAjw(),
                    AATQ.QATo.jAjw() != 1 ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172086)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(193272))
                });
            }
            else if (LicensedAssignedNeedsRefresh)
            {
                message = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(193094), new object[]
                {
                    AATQ.QATo.eAjh(),
                    AATQ.QATo.eAjh() != 1 ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172086)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(193272))
                });
            }
            else if (LicensedAssigned)
            {
                message = string.Concat(lLQ0.ELQe.ULf1(193018), license.HasCredentials() ? lLQ0.ELQe.ULf1(162) : lLQ0.ELQe.ULf1(1512));
            }
            else if (LicensedKey)
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192932));
            }
            else if (preferCreateAccount)
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192826));
            }
            else if (SignIn && license.HasCredentials())
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192716));
            }
            else
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(192608));
            }
            messageLabel.Text = message;

            string primaryText;
            if (UnlicensedGracePeriod)
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194606));
            }
            else if (UnlicensedSignedOut)
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190442));
            }
            else if (UnlicensedSignedIn)
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194650));
            }
            else if (LicensedAssignedNearExpiration)
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194606));
            }
            else if (LicensedAssignedNeedsRefresh || LicensedAssigned || LicensedKey)
            {
                primaryText = LicensedButtonText;
            }
            else if (Trial)
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194576));
            }
            else if (preferCreateAccount)
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194538));
            }
            else if (license.HasCredentials())
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194474));
            }
            else
            {
                primaryText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190442));
            }
            cNUo().Text = primaryText;
            // The primary button uses the wMwR cursor in every mode except LicensedAssigned,
            // LicensedAssignedNeedsRefresh and LicensedKey, which use the default cursor.
            cNUo().Cursor = (!LicensedAssigned && !LicensedAssignedNeedsRefresh && !LicensedKey) ? BMwZ.mMwX.wMwR() : BMwZ.mMwX.Default;

            string actionText;
            if (UnlicensedGracePeriod)
            {
                // With credentials, the action text is empty. Visibility is set the same way a few
                // lines below.
                actionText = license.HasCredentials() ? AIVB.sIVi.UIVh("") : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190442));
            }
            else if (UnlicensedSignedOut)
            {
                actionText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194650));
            }
            else if (UnlicensedSignedIn)
            {
                actionText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194712));
            }
            else if (LicensedAssignedNearExpiration || LicensedAssignedNeedsRefresh || LicensedAssigned)
            {
                actionText = license.HasCredentials() ? AIVB.sIVi.UIVh("") : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190442));
            }
            else if (LicensedKey)
            {
                actionText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(191448));
            }
            else if (Trial)
            {
                actionText = LicensedButtonText;
            }
            else if (preferCreateAccount)
            {
                actionText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190442));
            }
            else if (license.HasCredentials())
            {
                actionText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194668));
            }
            else
            {
                actionText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(194538));
            }
            actionButton.Text = actionText;

            // In assigned and grace modes the secondary button is hidden when license.HasCredentials()
            // holds, matching its empty text in those cases.
            if (LicensedAssignedNearExpiration || LicensedAssignedNeedsRefresh || LicensedAssigned || UnlicensedGracePeriod)
            {
                actionButton.Visible = !license.HasCredentials();
            }
            else
            {
                actionButton.Visible = true;
            }
            actionButton.Cursor = (Trial || UnlicensedSignedIn || LicensedKey) ? BMwZ.mMwX.Default : BMwZ.mMwX.wMwR();

            // The email is shown only on the sign-in page with stored credentials, in
            // UnlicensedSignedIn, and in LicensedAssigned with credentials. A null email shows as
            // empty text.
            if ((SignIn && license.HasCredentials()) || UnlicensedSignedIn || (LicensedAssigned && license.HasCredentials()))
            {
                emailLabel.Text = license.Email ?? "";
            }
            else
            {
                emailLabel.Text = "";
            }

            BuildLinks();

            // QNUv() can return null, so its caption is set only when it exists.
            if (QNUv() != null)
            {
                QNUv().Text = preferCreateAccount ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190668)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(190610));
            }
        }

        /// <summary>
        /// Clears the panel with jLpp and then adds a new set of link controls for the current
        /// mode, each with its own click handler. The QcIn() entry is added only on PC, and always
        /// after a separator.
        /// </summary>
        private void BuildLinks()
        {
            linksPanel.jLpp();
            bool isPc = B12G.C123.Information.oLJQ() == OS.PC;

            if (!isAuthenticated)
            {
                linksPanel.WOFX(new XOFN.YOFg[] { CreateKeyLink(), CreateSeparator(), CreateBuyLink(false) });
                if (isPc)
                {
                    linksPanel.WOFX(new XOFN.YOFg[] { CreateSeparator(), QcIn() });
                }
            }
            else if (LicensedKey)
            {
                linksPanel.WOFX(new XOFN.YOFg[] { CreateManageLink(), CreateSeparator(), CreateBuyLink(true), CreateSeparator(), CreateKeyLink() });
            }
            else if (LicensedAssignedNearExpiration || LicensedAssignedNeedsRefresh || LicensedAssigned)
            {
                if (!license.HasCredentials())
                {
                    linksPanel.WOFX(new XOFN.YOFg[] { CreateKeyLink(), CreateSeparator(), CreateBuyLink(false), CreateSeparator(), CreateManageLink() });
                    if (isPc)
                    {
                        linksPanel.WOFX(new XOFN.YOFg[] { CreateSeparator(), QcIn() });
                    }
                }
                else
                {
                    // With credentials, the key link and buy link swap order, and only
                    // LicensedAssigned gets the manage link at the end.
                    linksPanel.WOFX(new XOFN.YOFg[] { CreateBuyLink(false), CreateSeparator(), CreateKeyLink() });
                    if (LicensedAssigned)
                    {
                        linksPanel.WOFX(new XOFN.YOFg[] { CreateSeparator(), CreateManageLink() });
                    }
                }
            }
            else if (Trial)
            {
                if (!license.HasCredentials())
                {
                    // Trial users without credentials get a continue link in front of the buy and
                    // key links.
                    linksPanel.WOFX(new XOFN.YOFg[] { CreateContinueLink(true), CreateSeparator() });
                }
                linksPanel.WOFX(new XOFN.YOFg[] { CreateBuyLink(false), CreateSeparator(), CreateKeyLink() });
            }
            else if (UnlicensedGracePeriod)
            {
                linksPanel.WOFX(new XOFN.YOFg[] { CreateKeyLink(), CreateSeparator(), CreateBuyLink(false), CreateSeparator() });
                if (license.HasCredentials())
                {
                    // In grace mode with credentials, the continue link is added through vOFS
                    // rather than WOFX.
                    linksPanel.vOFS(CreateContinueLink(false), true);
                }
                else if (isPc)
                {
                    linksPanel.WOFX(new XOFN.YOFg[] { CreateSeparator(), QcIn() });
                }
            }
            else if (UnlicensedSignedIn || UnlicensedSignedOut)
            {
                linksPanel.WOFX(new XOFN.YOFg[] { CreateKeyLink(), CreateSeparator(), CreateBuyLink(false), CreateSeparator(), CreateContinueLink(false) });
                if (isPc)
                {
                    linksPanel.WOFX(new XOFN.YOFg[] { CreateSeparator(), QcIn() });
                }
            }
        }

        /// <summary>
        /// Gives Task.Run a parameterless method to call.
        /// </summary>
        private void PollSignInInBackground()
        {
            PollSignIn();
        }

        /// <summary>
        /// Both setters write the same flag, so sign-in and license polls share one in-flight
        /// guard.
        /// </summary>
        private void SetSignInRequestBusy(bool value)
        {
            requestInProgress = value;
        }

        private void SetLicenseRequestBusy(bool value)
        {
            requestInProgress = value;
        }

        /// <summary>
        /// Carries the owning panel and the parsed response to Save, which runs as a task, and to
        /// Apply, which is passed to gLpN. Both read the same response object.
        /// </summary>
        private sealed class SignInResult
        {
            public AccountPanel owner;
            public SsoResponse response;

            internal void Save()
            {
                yUET.bUEH.OUEb(response);
            }

            internal void Apply()
            {
                ApplyResponse();
            }

            /// <summary>
            /// If license.HasCredentials() is still false after the credentials are stored, the method
            /// returns early. pollingSignIn stays true, so an activation or timer tick retries.
            /// </summary>
            internal void ApplyResponse()
            {
                // Stores the response's email, token and user id in the owner's account, passing
                // true and an empty string for the remaining settings.
                owner.license.Update(response.userEmail, HVW7.qVWk.yVWC(lLQ0.ELQe.ULf1(132068)), response.authToken, new Guid?(response.userId), new bool?(true), "", null, null);
                if (!owner.license.HasCredentials())
                {
                    return;
                }
                owner.pollingSignIn = false;
                yUjb.JUjj.UUjE(false);
                AATQ.QATo.MATS(true, false);
                yUsD.YUs7.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
                // If the panel was not authenticated and cAbI() is now true, the dialog is
                // cancelled and the page is not refreshed.
                if (!owner.isAuthenticated && AATQ.QATo.cAbI())
                {
                    owner.TNUd().Cancel();
                    return;
                }
                owner.isAuthenticated = true;
                owner.RefreshPage();
            }
        }

        /// <summary>
        /// CreateAccount is value 0, so it is the mode before UpdateMode first runs. The mode flags
        /// compare by name, so reordering the values does not change their behavior.
        /// </summary>
        private enum Mode
        {
            CreateAccount,
            SignIn,
            UnlicensedSignedOut,
            UnlicensedSignedIn,
            UnlicensedGracePeriod,
            LicensedAssigned,
            LicensedAssignedNearExpiration,
            LicensedAssignedNeedsRefresh,
            LicensedKey,
            Trial
        }
    }
#pragma warning restore 1591
}
