/*
 * Builds a fixed-width popup that lists the user's logins. The current login's row sits on top,
 * followed by a separator, a panel of rows for the other logins, and a footer with a sign-in
 * button. The constructor builds one row per login through CreateCurrentAccountRow or
 * CreateAccountRow, and records each row in accountPanels under the login's GetSid() key. Those
 * row builders assemble the name, host or license status, and e-mail lines through the Add*
 * helpers. AddHost also records every host label in hostLabelLogins, so OnHostClicked can find the
 * login behind a clicked label. When user info changes, OnUserInfoChanged schedules a delegate
 * that rebuilds the affected rows in place, relying on the fixed child order of qL1.
 */
using System;
using System.Collections.Generic;
using cwp;
using User = Quaratia.User;
using NrVy;
using orKY;
using P57;
using TwoWayCollections;
using sWC;
using xrnm;

namespace yQv
{
    public class AccountsPopup : CKr.OKy
    {
        #region Private Fields

        private static readonly string AccountTagText;
        private static readonly string SignInText;
        private static readonly string LicenseText;
        private static readonly string StatusText;

        #endregion

        #region Private Members

        /// <summary>
        /// Set by each AddLicenseStatus call, so it holds only the status button built most
        /// recently.
        /// </summary>
        private MWO statusButton;
        private AwM currentAccountPanel;
        private string caption;
        private AwM otherAccountsPanel;
        /// <summary>
        /// Maps each host label object created by AddHost to its login, and OnHostClicked uses the
        /// sender as the key. Entries are added on every AddHost call, including for rows rebuilt
        /// later, and are not removed in this class.
        /// </summary>
        private Dictionary<object, User> hostLabelLogins;
        /// <summary>
        /// Two-way map from GetSid() key to row, so OnAccountClicked can go from a clicked panel
        /// back to its key.
        /// </summary>
        private TwoWayDictionary<Guid, AwM> accountPanels;
        /// <summary>
        /// Snapshot of hqZa() taken in the constructor; OnUserInfoChanged reads hqZa() again
        /// instead of this list.
        /// </summary>
        private List<User> logins;

        private DrKi textFont;
        private DrKi nameFont;
        private DrKi currentNameFont;

        #endregion

        /// <summary>
        /// Base insets: Width 10 is the horizontal margin and Height 13 the vertical margin that
        /// row padding and the width budgets add offsets to.
        /// </summary>
        protected override wrnp oFrL()
        {
            return new wrnp(10.0, 13.0);
        }

        /// <summary>
        /// Popup width; it sets Width and is passed as the width argument of both row builders, so
        /// every text-width budget below is derived from 290.
        /// </summary>
        protected override sealed int GFrc()
        {
            return 290;
        }

        /// <summary>
        /// Avatar size of the current account row; its Width is subtracted in
        /// CreateCurrentAccountRow's width budget.
        /// </summary>
        protected override sealed wrnp bFrp()
        {
            return new wrnp(48.0, 48.0);
        }

        /// <summary>
        /// Avatar size of the other rows; CreateAccountRow subtracts its Width from the text
        /// budget.
        /// </summary>
        protected override sealed wrnp CFru()
        {
            return new wrnp(48.0, 48.0);
        }

        /// <summary>
        /// Every row is keyed by GetSid(), so accountPanels, the rows in otherAccountsPanel and the
        /// lookups in the click and change handlers all rely on that key being unique.
        /// </summary>
        public AccountsPopup(nWe.TWr context) : base(context)
        {
            textFont = B7o.O78.cq50().EqHg();
            nameFont = B7o.O78.cq50().Rqa8();
            currentNameFont = B7o.O78.cq50().uqHr();

            logins = new List<User>();
            logins.AddRange(n7l.f7j.hqZa());

            // From here on OnUserInfoChanged may run, while qL1 stays null until it is assigned
            // below; the handler's null check covers that gap.
            B76.u7H.iqJL(new EventHandler<B76.u7H.prhB>(OnUserInfoChanged));

            User currentLogin = n7l.f7j.QqZB();
            // hostLabelLogins must exist before the loop, because every AddHost call made by the
            // row builders adds to it.
            hostLabelLogins = new Dictionary<object, User>();
            accountPanels = new TwoWayDictionary<Guid, AwM>();
            otherAccountsPanel = new AwM(true, 0.0, true, null);

            foreach (User login in logins)
            {
                // When two logins share a GetSid() key, only the first one gets a row and the rest
                // are logged and skipped. Adding them would throw on the duplicate dictionary key.
                if (accountPanels.ContainsKey(login.GetSid()))
                {
                    VXn.XXx.q24z(string.Format(fraD.xraI.qESJ(188668), login.GetSid(), login.DisplayName));
                    continue;
                }

                if (login.GetSid() == currentLogin.GetSid())
                {
                    zOY.UserLoginInfo currentUser = B76.u7H.tqy0(currentLogin.UserId);
                    // When tqy0 has no info for the user, a placeholder holding only the login's
                    // e-mail stands in so the row builders get a non-null user. AddUserName then
                    // falls back to DisplayName if that placeholder's userName is blank.
                    if (currentUser == null)
                    {
                        currentUser = new zOY.UserLoginInfo();
                        currentUser.email = currentLogin.Email;
                    }

                    currentAccountPanel = CreateCurrentAccountRow(currentLogin, currentUser, GFrc());
                    accountPanels.Add(login.GetSid(), currentAccountPanel);
                }
                else
                {
                    zOY.UserLoginInfo user = B76.u7H.tqy0(login.UserId);
                    if (user == null)
                    {
                        user = new zOY.UserLoginInfo();
                        user.email = login.Email;
                    }

                    AwM row = CreateAccountRow(user, login, GFrc());
                    if (!login.IsLoggedIn())
                    {
                        row.Cursor = srkn.frkx.Oc9I();
                    }

                    accountPanels.Add(login.GetSid(), row);
                    // Each row is followed by an item from BLY(), the same factory used for the
                    // separator under the current row, so the children here alternate between a
                    // row and a BLY item.
                    otherAccountsPanel.lYUx(row, true);
                    otherAccountsPanel.lYUx(CKr.OKy.BLY(), true);
                }
            }

            qL1 = new AwM(true, 0.0, true, null);
            Width = GFrc();
            xFEv(fraD.xraI.qESJ(31478));

            AwM footer = new AwM(true, 0.0, true, null);
            // With the 10 by 13 insets this padding works out to 12, 13, 12, 14.
            footer.PYL2(new prKz(oFrL().Width + 2.0, oFrL().Height,
                oFrL().Width + 2.0, oFrL().Height + 1.0));

            MWO signInButton = new MWO(SignInText,
                Quaratia.Platform.ControlSize.Regular, false, true,
                Quaratia.Platform.ControlContext.Panel);
            signInButton.bYLx(false);
            signInButton.fYdw(Quaratia.Platform.ControlSize.Micro);
            signInButton.OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType
                .PrimaryButton);
            signInButton.uYkm(false);
            signInButton.PYL2(new prKz(0.0, 0.0, 0.0, 1.0));
            signInButton.eYL5(260.0);

            GCp.tCM separator = CKr.OKy.BLY();
            // Child order matters: OnUserInfoChanged reinserts the current row at index 0 and
            // fetches the other-accounts panel with YYUQ(2). So currentAccountPanel, separator,
            // otherAccountsPanel and footer must stay in this order.
            qL1.LYU6(new Qw3.kwG[]
            {
                currentAccountPanel,
                separator,
                otherAccountsPanel,
                footer,
            });
            footer.lYUx(signInButton, true);
            Content = qL1;

            foreach (User login in logins)
            {
                // For each login whose Email fails hUM.aUs.D2qK, SwitchTeammateAsync is called
                // with the info's modifiedOn as lastSeen, or with null when tqy0 has no info.
                if (!hUM.aUs.D2qK(login.Email))
                {
                    zOY.UserLoginInfo user = B76.u7H.tqy0(login.UserId);
                    DateTime? lastSeen = null;
                    if (user != null)
                    {
                        lastSeen = user.modifiedOn;
                    }

                    zOY.UserLoginInfo.SwitchTeammateAsync(login, false, lastSeen, Guid.Empty, null);
                }
            }

            signInButton.eYmH(new EventHandler<H55>(OnSignInClicked));
        }

        protected void OnUserInfoChanged(object sender, B76.u7H.prhB e)
        {
            // Three guards skip the rebuild: a hidden popup, an empty user id in zcNV, and a popup
            // whose qL1 has not been built yet.
            if (!Visible)
            {
                return;
            }

            if (e.zcNV.Equals(Guid.Empty))
            {
                return;
            }

            if (qL1 == null)
            {
                return;
            }

            // The rebuild runs in a delegate handed to MF7g, so it reads the login list and the
            // rows when that delegate runs, not when the event fired.
            B7o.O78.jq5V().MF7g(new gHU.FHJ(delegate
            {
                // Selects every login from a fresh hqZa() whose UserId equals the changed id. More
                // than one login can match, each with its own GetSid() key.
                IEnumerable<User> changedLogins = FHt.jHD.G2Em<User>(n7l.f7j.hqZa(),
                    new kHp.VHP<User, bool>(item => item.UserId == e.zcNV));

                foreach (User login in changedLogins)
                {
                    // If qL1 has no children, the delegate returns at once, which also skips the
                    // WYUT call at its end.
                    if (FHt.jHD.Count((object) qL1.FYQI()) == 0)
                    {
                        return;
                    }

                    if (!accountPanels.ContainsKey(login.GetSid()))
                    {
                        continue;
                    }

                    AwM oldPanel = accountPanels[login.GetSid()];
                    if (oldPanel.Equals(currentAccountPanel))
                    {
                        // The current row is swapped by removing it from qL1 and inserting the
                        // rebuilt one at index 0, the position it held in the constructor's LYU6
                        // call.
                        qL1.nFrK(currentAccountPanel);
                        currentAccountPanel = CreateCurrentAccountRow(login, e.qcND, GFrc());
                        qL1.cYU9(0, currentAccountPanel, true);
                    }
                    else
                    {
                        // Other rows are replaced in place inside otherAccountsPanel, which is
                        // child 2 of qL1. The map is pointed at the new panel so later clicks and
                        // changes find it.
                        AwM newPanel = CreateAccountRow(e.qcND, login, GFrc());
                        accountPanels[login.GetSid()] = newPanel;
                        qL1.YYUQ(2).VYUh(oldPanel, newPanel);
                    }
                }

                WYUT(true, false);
            }), true);
        }

        public AwM CreateAccountRow(zOY.UserLoginInfo user, User login, int width)
        {
            AwM row = new AwM(false, 14.0, true, null);
            row.PYL2(new prKz(oFrL().Width + 8.5, oFrL().Height + 7.0,
                oFrL().Width + 8.5, oFrL().Height + 7.0));
            row.GYxz(false);

            AwM details = new AwM(true, 0.0, true, null);
            details.NYxC(4.0);

            // Text budget is the popup width less the row's left and right padding, less the
            // avatar, less another 14. With width 290, inset 10 and avatar 48, that is 290 - 37 -
            // 48 - 14 = 191.
            double availableWidth = width - (oFrL().Width + 8.5) * 2.0 - CFru().Width - 14.0;

            AddUserName(details, user, login, availableWidth, nameFont);
            // There are three layouts. A login that is not logged in gets its host plus the tag
            // and becomes clickable; a logged-in cloud login gets the license status line; any
            // other logged-in login gets a plain host line. The e-mail line follows in every case.
            if (!login.IsLoggedIn())
            {
                AwM hostLine = new AwM(false, 0.0, true, null);
                // The host gets two thirds of the budget, about 126 of 191, leaving room for the
                // tag on the same line.
                double hostWidth = availableWidth * 0.66;
                AddHost(hostLine, login, hostWidth, textFont);
                // YYUQ(0) is the host label that AddHost just added as hostLine's first child. The
                // spacing places the tag after it: with a 100-wide label, 191 - 58 - 100 = 33.
                double hostLabelWidth = hostLine.YYUQ(0).Size.Width;
                double spacing = availableWidth - 58.0 - hostLabelWidth;

                eCr.MCy tag = new eCr.MCy(AccountTagText, textFont,
                    Quaratia.Platform.AxStringAlignment.Near,
                    Quaratia.Platform.AxStringAlignment.Center,
                    Quaratia.Platform.ControlSize.Regular,
                    true);
                tag.VYLW(true);
                tag.Cursor = srkn.frkx.Oc9I();
                hostLine.lYUx(tag, true);
                hostLine.NYxC(spacing);
                details.lYUx(hostLine, true);
                hostLine.Cursor = srkn.frkx.Oc9I();
                // Only rows for logins that are not logged in get the click handler;
                // OnAccountClicked resolves them through accountPanels.
                row.eYmH(new EventHandler<H55>(OnAccountClicked));
            }
            else if (login.IsCloud())
            {
                AddLicenseStatus(details, login, textFont, false);
            }
            else
            {
                AddHost(details, login, availableWidth, textFont);
            }

            AddEmail(details, login, availableWidth, textFont);

            aKN.HKe avatar = new aKN.HKe(user, null, CFru());
            avatar.Padding = new prKz(0.0, 0.0, 0.0, 0.0);
            avatar.VYLW(login.IsLoggedIn());

            if (!login.IsLoggedIn())
            {
                avatar.Cursor = srkn.frkx.Oc9I();
                details.Cursor = srkn.frkx.Oc9I();
                row.Cursor = srkn.frkx.Oc9I();
            }

            row.LYU6(new Qw3.kwG[]
            {
                avatar,
                details,
            });

            return row;
        }

        public AwM CreateCurrentAccountRow(User login, zOY.UserLoginInfo user, int width)
        {
            DrKi font = currentNameFont;
            // Budget is the width less both horizontal insets and the larger avatar: 290 - 20 - 48
            // = 222.
            double availableWidth = width - oFrL().Width * 2.0 - bFrp().Width;

            AwM panel = new AwM(true, 0.0, true, null);
            panel.PYL2(new prKz(oFrL().Width,
                oFrL().Height + 4.0,
                oFrL().Width,
                oFrL().Height + 1.0));
            panel.GYxz(false);
            panel.NYxC(9.0);

            aKN.HKe avatar = new aKN.HKe(user, null, bFrp());
            avatar.Padding = new prKz(0.0, 0.0, 0.0, 0.0);
            avatar.VYLW(login.IsLoggedIn());
            panel.lYUx(avatar, true);

            // The name uses nameFont, while the remaining lines use currentNameFont through font.
            AddUserName(panel, user, login, availableWidth, nameFont);

            if (login.IsCloud())
            {
                AddLicenseStatus(panel, login, font, true);
            }
            else
            {
                AddHost(panel, login, availableWidth, font);
            }

            AddEmail(panel, login, availableWidth, font);

            // From here on, the current account row also gets the click handler and the tag. That
            // happens only when IsLoggedIn() is false.
            if (login.IsLoggedIn())
            {
                return panel;
            }

            panel.eYmH(new EventHandler<H55>(OnAccountClicked));
            eCr.MCy tag = new eCr.MCy(AccountTagText, textFont,
                Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular,
                true);
            tag.Cursor = srkn.frkx.Oc9I();
            panel.lYUx(tag, true);

            return panel;
        }

        public void AddUserName(AwM parent, zOY.UserLoginInfo user, User login, double maxWidth, DrKi font)
        {
            // userName from the info wins. A null or whitespace value falls back to the login's
            // DisplayName, and when the result fails hUM.aUs.Y2qf no label is added.
            string name = user.userName;
            if (string.IsNullOrWhiteSpace(name))
            {
                name = login.DisplayName;
            }

            if (!hUM.aUs.Y2qf(name))
            {
                return;
            }

            eCr.MCy label = new eCr.MCy(name, font.UnWP(),
                Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular,
                true);

            label.VYLW(login.IsLoggedIn());
            if (!login.IsLoggedIn())
            {
                label.Cursor = srkn.frkx.Oc9I();
            }

            // Truncation estimates an average character width and drops enough characters to cover
            // the overflow. For example, a 240-wide label for a 30-character name gives 8 per
            // character; with maxWidth 191 the overflow of 49 needs ceil(6.125) = 7 characters, so
            // e2qh gets length 23, and the full name stays in the tooltip.
            if (label.Width > maxWidth)
            {
                label.ToolTip = name;
                double charWidth = label.Width / name.Length;
                int length = name.Length -
                             (int) global::MathUtilities.MathExtensions.Ceiling((label.Width - maxWidth) / charWidth);
                label.Text = hUM.aUs.e2qh(name, length, false);
            }

            parent.lYUx(label, true);
        }

        public void AddHost(AwM parent, User login, double maxWidth,
            DrKi font)
        {
            string host = login.Host;
            Uri uri = null;
            // Host is parsed as a URI. When parsing throws, including for a relative string or a
            // null Host, the catch leaves uri null and the raw Host text is shown; for an absolute
            // URI only its Host part is shown, without scheme, port or path.
            try
            {
                uri = new Uri(login.Host);
            }
            catch
            {
                uri = null;
            }

            if (uri != null && uri.Host != null)
            {
                host = uri.Host;
            }

            eCr.MCy label = new eCr.MCy(host, font,
                Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular,
                true);

            label.VYLW(login.IsLoggedIn());
            if (!login.IsLoggedIn())
            {
                label.Cursor = srkn.frkx.Oc9I();
            }

            if (label.Width > maxWidth)
            {
                // Unlike name and e-mail, the full host goes into a tooltip only when IsLoggedIn() is
                // true.
                if (login.IsLoggedIn())
                {
                    label.ToolTip = host;
                }

                // Same average-width truncation as AddUserName, applied to the host text.
                double charWidth = label.Width / host.Length;
                int length = host.Length -
                             (int) global::MathUtilities.MathExtensions.Ceiling((label.Width - maxWidth) / charWidth);
                label.Text = hUM.aUs.e2qh(host, length, false);
            }

            // Only logged-in host labels act as links: clicking opens the login's Host through
            // OnHostClicked, and hovering swaps the font in OnLinkHoverChanged.
            if (login.IsLoggedIn())
            {
                label.eYmH(new EventHandler<H55>(OnHostClicked));
                label.jYoy(new EventHandler(OnLinkHoverChanged));
            }

            parent.lYUx(label, true);

            // The label object itself is the key, so each call adds a new entry and OnHostClicked
            // can map a clicked label back to this login.
            hostLabelLogins.Add(label, login);
        }

        public void AddEmail(AwM parent, User login, double maxWidth,
            DrKi font)
        {
            string email = login.Email;
            if (!hUM.aUs.Y2qf(email))
            {
                return;
            }

            eCr.MCy label = new eCr.MCy(email, font,
                Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular,
                true);
            // The last padding value is 1 for logged-in logins and 2 otherwise.
            label.PYL2(login.IsLoggedIn()
                ? new prKz(0.0, 0.0, 0.0, 1.0)
                : new prKz(0.0, 0.0, 0.0, 2.0));
            label.VYLW(login.IsLoggedIn());

            if (!login.IsLoggedIn())
            {
                label.Cursor = srkn.frkx.Oc9I();
            }

            if (label.Width > maxWidth)
            {
                label.ToolTip = email;
                double charWidth = label.Width / email.Length;
                // Works like the other truncations, but three more characters are dropped before
                // the qESJ(31940) text is appended. With the 240, 30 and 191 numbers from
                // AddUserName, length is 30 - 7 - 3 = 20.
                int length = email.Length -
                             (int) global::MathUtilities.MathExtensions.Ceiling((label.Width - maxWidth) / charWidth) - 3;
                label.Text = email.Substring(0, length) + fraD.xraI.qESJ(31940);
            }

            parent.lYUx(label, true);
        }

        public void AddLicenseStatus(AwM parent, User login, DrKi font,
            bool isCurrent)
        {
            qWs.DWP status = new qWs.DWP(StatusText);
            status.VYLW(login.IsLoggedIn());
            // The third padding value is 10 on the current row and 5 on other rows.
            status.PYL2(!isCurrent
                ? new prKz(0.0, 0.0, 5.0, 0.0)
                : new prKz(0.0, 0.0, 10.0, 0.0));
            // The field is overwritten on every call, so with several cloud rows it refers to the
            // last status built.
            statusButton = status;

            aWF.aW1 licenseLink = new aWF.aW1(t7O.c77.license, LicenseText, 5.0);
            licenseLink.PYL2(new prKz(7.0, 0.0, 0.0, 0.0));

            GCp.tCM divider = new GCp.tCM(false);
            divider.Vertical = true;
            divider.Padding = 7;

            // Handlers are attached only for logged-in logins. The status button routes to
            // OnHostClicked, where it is not a key in hostLabelLogins, so its click opens
            // Sf7.Kf5.b2JC.
            if (login.IsLoggedIn())
            {
                statusButton.eYmH(new EventHandler<H55>(OnHostClicked));
                licenseLink.eYmH(new EventHandler<H55>(OnLicenseClicked));
            }

            AwM line = new AwM(false, 0.0, true, null);
            line.LYU6(new Qw3.kwG[]
            {
                statusButton,
                divider,
                licenseLink,
            });
            parent.lYUx(line, true);
        }

        private void OnAccountClicked(object sender, H55 e)
        {
            AwM panel = sender as AwM;
            // Only panels found among accountPanels' values are handled; any other sender returns
            // without hiding anything.
            if (!accountPanels.ContainsValue(panel))
            {
                return;
            }

            // The row's GetSid() key is read back from the two-way map and passed to DqTR. gLc is
            // hidden before kGwi runs, and kGwi is skipped when DqTR returns null.
            User login = n7l.f7j.DqTR(accountPanels.GetKeyFromValue(panel));
            gLc.Hide();

            if (login != null)
            {
                aQn.sQx.kGwi(login, false, false, false);
            }
        }

        private void OnCurrentHostClicked(object sender, H55 e)
        {
            gLc.Hide();
            B7o.O78.jq5V().HF7B(n7l.f7j.QqZB().Host);
        }

        private void OnLicenseClicked(object sender, H55 e)
        {
            gLc.Hide();
            B7o.O78.jq5V().HF7B(Sf7.Kf5.Q2J0);
        }

        private void OnHostClicked(object sender, H55 e)
        {
            // b2JC is the fallback address for senders that are not host labels, such as the
            // status button from AddLicenseStatus; host labels open their own login's Host.
            string address = Sf7.Kf5.b2JC;
            if (hostLabelLogins.ContainsKey(sender))
            {
                address = hostLabelLogins[sender].Host;
            }

            gLc.Hide();
            B7o.O78.jq5V().HF7B(address);
        }

        private void OnSignInClicked(object sender, H55 e)
        {
            gLc.Hide();

            Ev1.Gvc loginDialog = new Ev1.Gvc();
            // The dialog is set to start centered on its owner through D7NI() before J7Nn is
            // called.
            loginDialog.D7NI().StartupLocation = Quaratia.Platform.StartupLocationMode.CenterOwner;
            loginDialog.J7Nn();
        }

        private void OnLinkHoverChanged(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to host labels in AddHost. When
            // FYQh returns true, gnWw is applied to the label's current font; otherwise KnWZ is
            // applied.
            eCr.MCy label = (eCr.MCy) sender;
            bool hovered = label.FYQh();

            label.Font = hovered
                ? label.Font.gnWw()
                : label.Font.KnWZ();
        }
    }
}
