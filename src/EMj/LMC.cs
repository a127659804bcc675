/*
 * Builds a popup login page that lists the stored user logins. The login whose cvKF() matches
 * UserLogins.Tv2m() gets a large panel at the top, each other login gets a compact row in a second
 * panel, and a log-in button sits below. Every panel is stored in a two-way map keyed by cvKF(),
 * so click handlers can find the login behind a panel and a refresh can find the panel behind a
 * login. Account-change events from AccountStore rebuild only the affected panels in place, and
 * host labels are mapped to their login so a click opens that login's host.
 */
namespace EMj
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Platform;
    using Quaratia.Platform.WindowlessControls;
    using AccountChangedEventArgs = DvI.Yv1.LxCD;
    using AccountInfo = TtF.CommunityLoginForQuaratia;
    using AccountStore = DvI.Yv1;
    using AppCursors = bxT8.rxTa;
    using AppServices = AppRuntime.AppHost;
    using ClickEventArgs = C20.a2t;
    using Element = GnV.JnP;
    using FontPack = pxAF.gxAJ;
    using IconLabel = gfv.Wf2;
    using Images = uvO.Hv0;
    using LinkControl = nfy.Dfb;
    using Log = F38.P3a;
    using LoginController = HMu.TMq;
    using LoginDialog = cjE.pjh;
    using LoginPageBase = hAx.QAs;
    using LoginPredicate = YgM.igb<Hvl.kvr, bool>;
    using MathUtil = global::Shared.Numerics.NumberExtensions;
    using PopupManager = nfA.afH;
    using PushButton = Eff.wfO;
    using Separator = g0M.r0i;
    using Sequence = Wgh.zgc;
    using StackPanel = VnM.jni;
    using StringTable = wxDc.FxDB;
    using TextLabel = V0H.TextLabel;
    using TextUtil = global::MelsaVan.StringExtensions;
    using Thickness = global::Quaratia.RectD;
    using UiAction = Lg5.Ogg;
    using UiSize = global::Quaratia.SizeD;
    using UserAvatar = JAH.XAd;
    using UserLogin = Hvl.kvr;
    using UserLogins = ets.AppSettings;
    using UserPanelMap = global::TwoWayCollections.TwoWayDictionary<System.Guid, VnM.jni>;
    using WebLinks = yV0.hVt;

    /// <summary>
    /// Login popup page whose layout J7Q holds, in this order: the current-user panel, a divider
    /// from L7g(), the panel of other users, and the button panel. RefreshUserControls relies on
    /// that order.
    /// </summary>
    public class LMC : LoginPageBase {
        #region fields
        //--- Texts.
        private static readonly string SignInLabelText;
        private static readonly string LogInButtonText;
        private static readonly string LicenseText;
        private static readonly string AccountLinkText;
        //--- Control references
        private PushButton accountLink; private StackPanel currentUserPanel; private StackPanel otherUsersPanel; private Dictionary<object, UserLogin> hostLabelLogins;
        //--- Other References
        private UserPanelMap userPanels; private List<UserLogin> logins;
        //--- Font objects.
        private FontPack boldFont, nameFont, currentUserFont;
        #endregion
        #region init
        //Set Size. 
        protected override UiSize jCMb() => new UiSize(10, 13);
        /// <summary>
        /// A page width of 290 feeds every maxWidth calculation below, together with the base
        /// margin of 10x13 from jCMb().
        /// </summary>
        protected sealed override int mCM3() => 290;
        /// <summary>
        /// Avatar size for the large current-user panel.
        /// </summary>
        protected sealed override UiSize TCMm() => new UiSize(48, 48);
        /// <summary>
        /// Avatar size for the compact rows of the other users.
        /// </summary>
        protected sealed override UiSize NCM8() => new UiSize(48, 48);
        public LMC(PopupManager manager) : base(manager) {
            //Fonts.
            boldFont = AppServices.Assets.yvN3(); nameFont = AppServices.Assets.PvN4(); currentUserFont = AppServices.Assets.BvNx();

            //AssembleUserData.
            logins = new List<UserLogin>(); logins.AddRange(UserLogins.Jv2h());
            // Subscribes to account changes so that panels are rebuilt when a login's stored
            // account data changes.
            AccountStore.Vv1p(new EventHandler<AccountChangedEventArgs>(OnLoginsChanged));
            UserLogin current = UserLogins.Tv2m();
            hostLabelLogins = new Dictionary<object, UserLogin>();
            userPanels = new UserPanelMap();
            otherUsersPanel = new StackPanel(true, 0, true, null);
            foreach (UserLogin login in logins) {
                // If a key repeats, a log entry is written and only the first login with that key
                // gets a panel, because the map cannot hold duplicate keys.
                if (userPanels.ContainsKey(login.cvKF())) {
                    Log.PTQs(string.Format(StringTable.bJku(189018), login.cvKF(), login.HvK6()));
                    continue;
                }
                if (login.cvKF() == current.cvKF()) {
                    // When no account is stored, a blank AccountInfo carrying only the login's
                    // email is used, so the name label falls back to HvK6().
                    AccountInfo currentAccount = AccountStore.Xv14(current.UserId);
                    if (currentAccount == null) { currentAccount = new AccountInfo(); currentAccount.email = current.Email; }
                    currentUserPanel = CreateCurrentUserPanel(current, currentAccount, mCM3());
                    userPanels.Add(login.cvKF(), currentUserPanel);
                    continue;
                }
                AccountInfo account = AccountStore.Xv14(login.UserId);
                if (account == null) { account = new AccountInfo(); account.email = login.Email; }
                StackPanel row = CreateUserRow(account, login, mCM3());
                // Rows whose login has HvQv() false get the hand cursor from OWCp(). CreateUserRow
                // also wires a click handler on such rows.
                if (!login.HvQv()) row.Cursor = AppCursors.OWCp();
                userPanels.Add(login.cvKF(), row);
                otherUsersPanel.AddControl(row, true);
                // Each other-user row is followed by a divider element from the base class.
                otherUsersPanel.AddControl(LoginPageBase.L7g(), true);
            }
            //@segment: Content Generation.
            J7Q = new StackPanel(true, 0, true, null);
            Width = mCM3();
            tCsB(StringTable.bJku(31478));
            StackPanel buttonPanel = new StackPanel(true, 0, true, null);
            // The margin comes out as 12, 13, 12, 14 from the base size of 10x13. That leaves 266
            // of the 290 width, which fits the button's minimum width of 260.
            buttonPanel.Margin = new Thickness(jCMb().Width + 2, jCMb().Height, jCMb().Width + 2, jCMb().Height + 1);
            //Secondary button.
            PushButton logInButton = new PushButton(LogInButtonText, ControlSize.Regular, false, true, ControlContext.Panel);
            logInButton.Qs8T(false); logInButton.WsGT(ControlSize.Micro); logInButton.EsQz(CustomDrawType.PrimaryButton); logInButton.esGr(false);
            logInButton.Margin = new Thickness(0, 0, 0, 1); logInButton.MinimumWidth = 260;
            // Adding currentUserPanel before any panel is built would only happen if no login
            // matched the current one. The index-2 position of otherUsersPanel is used later by
            // RefreshUserControls.
            J7Q.AddControls(new Element[] { currentUserPanel, LoginPageBase.L7g(), otherUsersPanel, buttonPanel });
            buttonPanel.AddControl(logInButton, true);
            Content = J7Q;
            //Add Userlogins to mini-profiles.
            foreach (UserLogin login in logins) {
                // Logins without an email are skipped. For the rest, the stored account's
                // lastCheckedDate is passed, or null when no account is stored.
                if (TextUtil.IsEmpty(login.Email)) continue;
                AccountInfo account = AccountStore.Xv14(login.UserId);
                AccountInfo.GetLoginDetails(login, false, account?.lastCheckedDate, default(Guid), null);
            }
            logInButton.osDP(new EventHandler<ClickEventArgs>(OnLogInClick));
        }
        #endregion
        #region construct
        //Construct User control.
        public StackPanel CreateUserRow(AccountInfo account, UserLogin login, int width) {
            // Horizontal panel with 14 spacing, which holds the avatar on the left and a vertical
            // details column on the right.
            StackPanel row = new StackPanel(false, 14, true, null);
            row.Margin = new Thickness(jCMb().Width + 8.5, jCMb().Height + 7, jCMb().Width + 8.5, jCMb().Height + 7);
            row.ksCD(false);
            StackPanel details = new StackPanel(true, 0, true, null);
            details.zsCZ(4);
            // The space left for text is 290 - 18.5*2 - 48 - 14 = 191. That is the page width
            // minus both side margins, the avatar and the spacing.
            double maxWidth = width - (jCMb().Width + 8.5) * 2 - NCM8().Width - 14;
            AddNameLabel(details, account, login, maxWidth, nameFont);
            // A row with HvQv() true shows either the account links (when rvQm()) or the host
            // label. Otherwise it shows the host next to a sign-in label and becomes clickable.
            if (login.HvQv()) {
                if (login.rvQm()) AddAccountLinks(details, login, boldFont, false);
                else AddHostLabel(details, login, maxWidth, boldFont);
            } else {
                StackPanel hostRow = new StackPanel(false, 0, true, null);
                // The host label is capped at 66% of the text width, which is about 126 of 191, so
                // the sign-in label still fits beside it.
                AddHostLabel(hostRow, login, maxWidth * 0.66, boldFont);
                double hostWidth = hostRow.GetControl(0).Size.Width;
                // The spacing pushes the sign-in label toward the right edge. For example, with a
                // host 100 wide: 191 - 58 - 100 = 33.
                double spacing = maxWidth - 58 - hostWidth;
                TextLabel signInLabel = new TextLabel(SignInLabelText, boldFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                signInLabel.SetActive(true);
                signInLabel.Cursor = AppCursors.OWCp();
                hostRow.AddControl(signInLabel, true);
                // The spacing is set after both labels are added, because it depends on the
                // measured width of the host label.
                hostRow.zsCZ(spacing);
                details.AddControl(hostRow, true);
                hostRow.Cursor = AppCursors.OWCp();
                row.osDP(new EventHandler<ClickEventArgs>(OnUserRowClick));
            }
            AddEmailLabel(details, login, maxWidth, boldFont);
            UserAvatar avatar = new UserAvatar(account, null, NCM8());
            avatar.Padding = new Thickness(0, 0, 0, 0);
            // Whether the avatar is active follows HvQv(), as do the labels, so a row that is not
            // active looks uniform.
            avatar.SetActive(login.HvQv());
            if (!login.HvQv()) {
                avatar.Cursor = AppCursors.OWCp();
                details.Cursor = AppCursors.OWCp();
                row.Cursor = AppCursors.OWCp();
            }
            row.AddControls(new Element[] { avatar, details });
            return row;
        }
        public StackPanel CreateCurrentUserPanel(UserLogin login, AccountInfo account, int width) {
            // The text width for the current user is 290 - 10*2 - 48 = 222, which is wider than a
            // row's 191 because the avatar sits above the text here.
            double maxWidth = width - jCMb().Width * 2 - TCMm().Width;
            StackPanel panel = new StackPanel(true, 0, true, null);
            panel.Margin = new Thickness(jCMb().Width, jCMb().Height + 4, jCMb().Width, jCMb().Height + 1);
            panel.ksCD(false);
            panel.zsCZ(9);
            UserAvatar avatar = new UserAvatar(account, null, TCMm());
            avatar.Padding = new Thickness(0, 0, 0, 0);
            avatar.SetActive(login.HvQv());
            panel.AddControl(avatar, true);
            AddNameLabel(panel, account, login, maxWidth, nameFont);
            // Uses the larger link margin (large = true), unlike the compact rows.
            if (login.rvQm()) AddAccountLinks(panel, login, currentUserFont, true);
            else AddHostLabel(panel, login, maxWidth, currentUserFont);
            AddEmailLabel(panel, login, maxWidth, currentUserFont);
            // When HvQv() is false, the whole panel becomes clickable and a sign-in label is
            // appended below the email.
            if (!login.HvQv()) {
                panel.osDP(new EventHandler<ClickEventArgs>(OnUserRowClick));
                TextLabel signInLabel = new TextLabel(SignInLabelText, boldFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                signInLabel.Cursor = AppCursors.OWCp();
                panel.AddControl(signInLabel, true);
            }
            return panel;
        }
        public void AddNameLabel(StackPanel background, AccountInfo account, UserLogin login, double maxWidth, FontPack pack) {
            string txt = account.name;
            // If the account has no usable name, the login's HvK6() value is used. If both are
            // empty, no label is added.
            if (string.IsNullOrWhiteSpace(txt)) { txt = login.HvK6(); }
            if (!TextUtil.IsNotEmpty(txt)) return;
            TextLabel nameLabel = new TextLabel(txt, pack.Pm5K(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            nameLabel.SetActive(login.HvQv());
            if (!login.HvQv()) nameLabel.Cursor = AppCursors.OWCp();
            if (nameLabel.Width > maxWidth) { //Truncate label and add ellipsis.
                nameLabel.ToolTip = txt;
                // Truncation assumes an even character width. For example, a 250-wide label with
                // 25 characters gives charWidth 10, and against a maxWidth of 191 the excess of 59
                // rounds up to 6, so 19 characters are kept.
                double charWidth = nameLabel.Width / txt.Length; int length = txt.Length - (int)MathUtil.Ceiling((nameLabel.Width - maxWidth) / charWidth);
                nameLabel.Text = TextUtil.Truncate(txt, length, false);
            }
            background.AddControl(nameLabel, true);
        }

        public void AddHostLabel(StackPanel background, UserLogin login, double maxWidth, FontPack pack) {
            string host = login.Host;
            Uri remoteUri = null;
            // A host that cannot be parsed as an absolute URI throws here. The exception is
            // swallowed and the raw string is shown.
            try {
                remoteUri = new Uri(login.Host);
            } catch {
            }
            if (remoteUri != null && remoteUri.Host != null) {
                // When parsing succeeds, the scheme, port and path are dropped and only the host
                // name is displayed.
                host = remoteUri.Host;
            }
            var hostLabel = new TextLabel(host, pack, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hostLabel.SetActive(login.HvQv());
            if (!login.HvQv()) hostLabel.Cursor = AppCursors.OWCp();
            //Oversize Treatment.
            if (hostLabel.Width > maxWidth) {
                // The full host is given as a tooltip only when HvQv() is true. Otherwise the
                // truncated text has no tooltip.
                if (login.HvQv()) hostLabel.ToolTip = host;
                double charWidth = hostLabel.Width / host.Length; int length = host.Length - (int)MathUtil.Ceiling((hostLabel.Width - maxWidth) / charWidth);
                hostLabel.Text = TextUtil.Truncate(host, length, false);
            }
            // Click and hover handlers are attached only to logins with HvQv() true. Clicking
            // opens the login's Host through OnHostClick.
            if (login.HvQv()) {
                hostLabel.osDP(new EventHandler<ClickEventArgs>(OnHostClick));
                hostLabel.vsdj(new EventHandler(OnHostHover));
            }
            background.AddControl(hostLabel, true);
            // Every host label is recorded, even inactive ones. Because each label is a new
            // object, the key never repeats.
            hostLabelLogins.Add(hostLabel, login);
        }

        public void AddEmailLabel(StackPanel background, UserLogin login, double maxWidth, FontPack pack) {
            string email = login.Email;
            if (!TextUtil.IsNotEmpty(email)) return;
            var emailLabel = new TextLabel(email, pack, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The bottom margin is 1 when HvQv() is true and 2 when it is false.
            emailLabel.Margin = login.HvQv() ? new Thickness(0, 0, 0, 1) : new Thickness(0, 0, 0, 2);
            emailLabel.SetActive(login.HvQv());
            if (!login.HvQv()) emailLabel.Cursor = AppCursors.OWCp();
            if (emailLabel.Width > maxWidth) { //Truncate email and add ellipsis.
                emailLabel.ToolTip = email;
                double charWidth = emailLabel.Width / email.Length;
                // Same proportional cut as the name label, but three more characters are removed
                // before a string-table suffix is appended.
                emailLabel.Text = email.Substring(0, email.Length - (int)MathUtil.Ceiling((emailLabel.Width - maxWidth) / charWidth) - 3) + StringTable.bJku(32214);
            }
            background.AddControl(emailLabel, true);
        }
        public void AddAccountLinks(StackPanel background, UserLogin login, FontPack pack, bool large) {
            LinkControl link = new LinkControl(AccountLinkText);
            link.SetActive(login.HvQv());
            // large selects a right margin of 10 for the current-user panel and 5 for compact
            // rows.
            link.Margin = large ? new Thickness(0, 0, 10, 0) : new Thickness(0, 0, 5, 0);
            // The field keeps only the link from the most recent call.
            accountLink = link;
            var license = new IconLabel(Images.license, LicenseText, 5);
            license.Margin = new Thickness(7, 0, 0, 0);
            Separator separator = new Separator(false) { Vertical = true, Padding = 7 };
            if (login.HvQv()) {
                // The account link is not in hostLabelLogins, so clicking it opens the default
                // WebLinks.pTKT address.
                accountLink.osDP(new EventHandler<ClickEventArgs>(OnHostClick));
                license.osDP(new EventHandler<ClickEventArgs>(OnLicenseClick)); //Register/License statement.
            }
            var links = new StackPanel(false, 0, true, null);
            links.AddControls(new Element[] { accountLink, separator, license });
            background.AddControl(links, true);
        }
        #endregion
        #region refresh
        protected void OnLoginsChanged(object sender, AccountChangedEventArgs e) {
            // Events are ignored while the page is hidden, when the user id is empty, or before
            // the layout exists. The rebuild is passed to AClZ as a UiAction rather than run
            // inline.
            if (!Visible || e.FWA7.Equals(Guid.Empty) || J7Q == null) return;
            AppServices.Services.AClZ(new UiAction(() => RefreshUserControls(e)), true);
        }

        private void RefreshUserControls(AccountChangedEventArgs e) {
            // Rebuilds every stored login whose UserId matches the changed account, using the
            // account data carried by the event.
            foreach (UserLogin login in Sequence.bTuF(UserLogins.Jv2h(), new LoginPredicate(l => l.UserId == e.FWA7))) {
                // Stops if the layout has no controls, since there would be nothing to replace.
                if (Sequence.Count(J7Q.rs7e()) == 0) return;
                if (!userPanels.ContainsKey(login.cvKF())) continue;
                StackPanel panel = userPanels[login.cvKF()];
                if (panel.Equals(currentUserPanel)) {
                    // The current-user panel is removed and its replacement inserted at index 0.
                    // That keeps otherUsersPanel at index 2 for the else branch.
                    J7Q.cC2p(currentUserPanel);
                    currentUserPanel = CreateCurrentUserPanel(login, e.fWAo, mCM3());
                    userPanels[login.cvKF()] = currentUserPanel;
                    J7Q.InsertControl(0, currentUserPanel, true);
                } else {
                    StackPanel row = CreateUserRow(e.fWAo, login, mCM3());
                    userPanels[login.cvKF()] = row;
                    // Index 2 of J7Q is otherUsersPanel, so the old row is swapped in place and
                    // its divider stays where it was.
                    J7Q.GetControl(2).ReplaceControl(panel, row);
                }
            }
            // A single invalidate runs after all matching panels are replaced.
            Invalidate(true, false);
        }
        #endregion
        #region eventhandler
        //Action to perform on user login clicked.
        private void OnUserRowClick(object a, ClickEventArgs b) {
            var panel = a as StackPanel;
            // Only panels registered in userPanels count. Clicks whose sender is not one of them
            // do nothing.
            if (!userPanels.ContainsValue(panel)) return;
            // The reverse lookup yields the cvKF() key, which is used to find the login again. The
            // popup is hidden even when no login is found.
            UserLogin user = UserLogins.FindLoginById(userPanels.GetKeyFromValue(panel));
            I7k.Hide();
            if (user != null) LoginController.kMfY(user, false, false, false);
        }
        //Open web connection.
        private void OnLicenseClick(object a, ClickEventArgs b) { I7k.Hide(); AppServices.Services.dClV(WebLinks.jTKy); }

        private void OnHostClick(object a, ClickEventArgs b) {
            string url = WebLinks.pTKT;
            // Host labels open their own login's Host value. Any other sender, such as the account
            // link, opens WebLinks.pTKT.
            if (hostLabelLogins.ContainsKey(a)) url = hostLabelLogins[a].Host;
            I7k.Hide();
            AppServices.Services.dClV(url);
        }

        private void OnLogInClick(object a, ClickEventArgs b) {
            I7k.Hide();
            LoginDialog dialog = new LoginDialog();
            // The dialog is centered on its owner before it is shown.
            dialog.qhp5().StartupLocation = StartupLocationMode.CenterOwner;
            dialog.Khp2();
        }

        /// <summary>
        /// Switches the label's font to one of two variants depending on RsoB().
        /// </summary>
        private void OnHostHover(object a, EventArgs b) { var label = (TextLabel)a; label.Font = label.RsoB() ? label.Font.vm5G() : label.Font.Hm51(); }
        #endregion    
    }
}
