using System;
using Quaratia.International;
using Quaratia.Platform;
using sPO;

namespace Hvl
{
    /// <summary>
    /// One sign-in of build C (a server, its credentials and token), stored by ets.AppSettings under
    /// its index. Build B's twin is Quaratia.User, build A's Accounts.LoginAccount.
    /// </summary>
    public class kvr
    {
        private bool deleted;
        private int id;
        private readonly Guid guid;
        private readonly LoginType type;
        private string host;
        private Guid userId;
        private string email;
        private string name;
        private string password;
        private string token;
        private string observerCode;
        private bool observerMode;

        public kvr(int id, LoginType type, Guid guid)
        {
            this.type = type;
            this.guid = guid;
            SetId(id);

            ets.AppSettings.LoginChanged += new EventHandler<Qvm.Rvw>(OnAccountsChanged);
        }

        private void OnAccountsChanged(object sender, Qvm.Rvw args)
        {
            Reload();
        }

        /// <summary>
        /// Only non-null arguments are applied, so passing null leaves a field unchanged; to blank a
        /// field pass an empty string, as HvKK does. Email and Password are set before Token so
        /// that a token passed in the same call survives the reset their setters perform. The whole
        /// login is written back under its index after every call.
        /// </summary>
        public void evKP(string email = null, string password = null, string token = null, Guid? userId = null, bool? observerMode = null, string observerCode = null, string name = null, string host = null)
        {
            if (email != null) Email = email;
            if (password != null) Password = password;
            if (observerCode != null) cvQw(observerCode);
            if (token != null) Token = token;
            if (userId.HasValue) UserId = userId.Value;
            if (observerMode.HasValue) xvQM(observerMode.Value);
            if (name != null) StoreName(name);
            if (host != null) Host = host;

            ets.AppSettings.SaveLogin(this, SvKd());
        }

        public void OvKk(string token)
        {
            evKP(null, null, token, null, null, null, null, null);
        }

        /// <summary>
        /// Reloads the stored fields, read by fixed position 2 through 6, or marks the login deleted
        /// when its entry is gone; a deleted login stops listening for changes, so it is never
        /// reloaded again.
        /// </summary>
        public void Reload()
        {
            (int index, string[] fields) = ets.AppSettings.FindSignInToServerByValue(cvKF());
            SetId(index);
            if (fields != null)
            {
                UserId = new Guid(fields[2]);
                Email = fields[3];
                Host = fields[4];
                Password = fields[5];
                Token = fields[6];
                return;
            }
            Deleted = true;
            ets.AppSettings.LoginChanged -= new EventHandler<Qvm.Rvw>(OnAccountsChanged);
        }

        public bool Deleted
        {
            get { return deleted; }
            private set { deleted = value; }
        }

        /// <summary>The index the login is stored under.</summary>
        public int SvKd()
        {
            return id;
        }

        private void SetId(int value)
        {
            id = value;
        }

        /// <summary>The login's own id.</summary>
        public Guid cvKF()
        {
            return guid;
        }

        public LoginType NvK2()
        {
            return type;
        }

        public string Host
        {
            // Quaratia logins ignore the stored host and always report the current server value (RpToken).
            get { return !SvQT() ? host : Ewx.Rws.RpToken; }
            set { host = value; }
        }

        /// <summary>
        /// The host name shown for the login: the fixed service text for Quaratia logins, else the
        /// host part of Host, which must then be an absolute URI (build B's User.GetActualHost,
        /// build A's LoginAccount.GetHostName). Id 149564 is pinned by kZ3.BZV.FormatServerName,
        /// which shows it for Quaratia logins where B's ServerSelectorHostAddTab shows qESJ(149214),
        /// B's GetActualHost text (B to C +350, as 148806/149156 and 149034/149384).
        /// </summary>
        public string IvKc()
        {
            return !SvQT() ? new Uri(Host).Host : wxDc.FxDB.bJku(149564);
        }

        public Guid UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string Email
        {
            get { return email; }
            set
            {
                if (email != value)
                {
                    email = value;
                    // A token issued for the old address must not be reused; setting the same
                    // value keeps it.
                    Token = "";
                }
            }
        }

        private void StoreName(string value)
        {
            name = value;
        }

        /// <summary>The stored name, or else the part of the email address before the '@'.</summary>
        public string HvK6()
        {
            if (!MelsaVan.StringExtensions.IsEmpty(name)) return name;
            string address = Email;
            return address != null ? address.Split('@')[0] : null;
        }

        public string Password
        {
            get { return password; }
            set
            {
                if (password == value) return;
                password = value;
                // As with Email, a changed password invalidates the token, so HvQv turns false
                // until dvKI obtains a new one.
                Token = "";
            }
        }

        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        public string AvKz()
        {
            return observerCode;
        }

        public void cvQw(string value)
        {
            observerCode = value;
        }

        public bool OvQh()
        {
            return observerMode;
        }

        public void xvQM(bool value)
        {
            observerMode = value;
        }

        /// <summary>Index 0 is the cloud login; other indexes are on-premises or sub-instance entries.</summary>
        public bool rvQm()
        {
            return SvKd() == 0;
        }

        public bool SvQT()
        {
            return NvK2() == LoginType.Quaratia;
        }

        /// <summary>
        /// Keeps email, user id, name and host, but blanks password, token and observer code and
        /// turns observer mode off.
        /// </summary>
        public void HvKK()
        {
            evKP(null, "", "", null, false, "", null, null);
        }

        /// <summary>
        /// Posts the login's email and encoded password to its host. The login path and the observer
        /// code and flag fields are hidden strings whose build C ids are not known, so they are left
        /// out (build B: qESJ(369332), qESJ(369382), qESJ(369408)).
        /// </summary>
        public static LPv<string, object> IvKG(object login)
        {
            kvr user = (kvr)login;
            LPv<string, string> fields = new LPv<string, string>();
            fields.Add(wxDc.FxDB.bJku(69118), user.Email);
            fields.Add(wxDc.FxDB.bJku(69266), global::MelsaVan.Crypto.StringEncryption.Decrypt(user.Password));
            return Ewx.Rws.PostForm(user.Host, fields, null, null, null);
        }

        /// <summary>
        /// Signs in again. Without an email and password, or in observer mode, the credentials are
        /// cleared instead. On success the new token is stored (the user id field is a hidden string
        /// whose build C id is not known, so the user id is kept); only an
        /// authentication failure clears the credentials, so other errors, such as no server
        /// response, keep them for a later retry.
        /// </summary>
        public void dvKI()
        {
            if (!nvKl())
            {
                HvKK();
                return;
            }
            LPv<string, object> response = IvKG(this);
            if (response == null)
            {
                return;
            }
            if ((bool)response[wxDc.FxDB.bJku(69180)])
            {
                evKP(null, null, (string)response[wxDc.FxDB.bJku(369458)], null, null, null, null, null);
                return;
            }
            // A missing error code becomes error type 0.
            ValderoErrorType errorType = (ValderoErrorType)((int?)response[wxDc.FxDB.bJku(69244)]).GetValueOrDefault();
            if (errorType == ValderoErrorType.AuthenticationFailed)
            {
                HvKK();
            }
        }

        /// <summary>Signed in means email, password and token are all non-empty.</summary>
        public bool HvQv()
        {
            if (MelsaVan.StringExtensions.IsEmpty(Email)) return false;
            if (MelsaVan.StringExtensions.IsEmpty(Password)) return false;
            return !MelsaVan.StringExtensions.IsEmpty(Token);
        }

        /// <summary>
        /// Email and password are set; observer-mode logins never count as having credentials.
        /// </summary>
        public bool nvKl()
        {
            if (!MelsaVan.StringExtensions.IsNotEmpty(Email)) return false;
            if (!MelsaVan.StringExtensions.IsNotEmpty(Password)) return false;
            return !OvQh();
        }

        /// <summary>Whether the login can sign in or already holds a token (build A's LoginAccount.HasLogin).</summary>
        public bool dvKC()
        {
            return nvKl() || MelsaVan.StringExtensions.IsNotEmpty(Token);
        }

        /// <summary>An observer-mode login that holds a token.</summary>
        public bool hvKZ()
        {
            if (!OvQh()) return false;
            return MelsaVan.StringExtensions.IsNotEmpty(Token);
        }

        /// <summary>
        /// A host that contains the Quaratia service address, ignoring case, is Quaratia; any other
        /// host is on-premises.
        /// </summary>
        private static LoginType DetectLoginType(object host)
        {
            string value = (string)host;
            string service = Ewx.Rws.ServerUrl;
            if (value != null && !string.IsNullOrEmpty(service) && value.IndexOf(service, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return LoginType.Quaratia;
            }
            return LoginType.Onprem;
        }

        /// <summary>
        /// A login read from the legacy settings. Quaratia logins in observer mode, or with an
        /// observer code of more than white space, are dropped (null). Password and token are kept
        /// only for Quaratia; other login types start without them and must sign in again. The
        /// observer code is always reset to empty.
        /// </summary>
        public static kvr hvK7(int id, object userId, object email, object host, object password, object token, bool observerMode, object observerCode)
        {
            LoginType loginType = DetectLoginType(host);
            if (loginType == LoginType.Quaratia)
            {
                if (observerMode) return null;
                if (observerCode != null && !MelsaVan.StringExtensions.IsEmpty(((string)observerCode).Trim())) return null;
            }
            kvr user = new kvr(id, loginType, Guid.NewGuid());
            user.UserId = new Guid((string)userId);
            user.Email = (string)email;
            user.Host = (string)host;
            user.Password = (string)(loginType != LoginType.Quaratia ? "" : password);
            user.Token = (string)(loginType != LoginType.Quaratia ? "" : token);
            user.xvQM(observerMode);
            user.cvQw("");
            return user;
        }
    }
}
