/*
 * Holds one login account (email, password, token, user id, host, login type) and moves it between
 * yUsD.YUs7 and a token endpoint. The constructor registers OnStoreChanged with yUsD.YUs7, and
 * every such event calls Reload, which rereads the fields by Key. After each Update, the account
 * and its version are passed to yUsD.YUs7.HU9M. Login checks CanTryLogin, posts the email and
 * hashed password through RequestToken and PostTokenRequest, and parses the reply with
 * ParseLoginResult. It then stores the token or clears credentials. Changing Email or Password
 * empties Token, so a token must be assigned after them.
 */
using System;
using System.Linq;
using Quaratia.International;
using Quaratia.Platform;
using Reinforced.Typings.Attributes;

namespace Accounts
{
    public class LoginAccount : ICloneable
    {
        /// <summary>
        /// Hosts that LoginTypeFromLegacyHost matches to classify an account as LoginType.Quaratia.
        /// </summary>
        private static readonly string[] LegacyHosts = { Constant.PRODUCTION_HOST, Constant.XD_HOST };

        /// <summary>
        /// Every event raised through the handler registered in the constructor rereads the
        /// account, whatever the event arguments hold.
        /// </summary>
        private void OnStoreChanged(object sender, yUsK.uUsu e)
        {
            Reload();
        }

        /// <summary>
        /// Each null argument leaves its value unchanged, so callers pass only what changes. Email
        /// and password are assigned before token because their setters empty Token. A token passed
        /// in the same call therefore survives.
        /// </summary>
        public void Update(string email = null, string password = null, string token = null,
            Guid? userId = null,
            bool? anonymous = null, string loginKey = null, string displayName = null, string host = null)
        {
            if (email != null)
                Email = email;
            if (password != null)
                Password = password;
            if (loginKey != null)
                SetLoginKey(loginKey);
            if (token != null)
                Token = token;
            if (userId != null)
                UserId = (Guid)userId;
            if (anonymous != null)
                SetAnonymous((bool)anonymous);
            if (displayName != null)
                SetDisplayName(displayName);
            if (host != null)
                Host = host;

            // Runs once per call, even when every argument is null.
            yUsD.YUs7.HU9M(this, GetVersion());
        }

        public void UpdateToken(string token)
        {
            Update(token: token);
        }

        /// <summary>
        /// Rereads the account by Key. The version is taken even when the entry is gone.
        /// </summary>
        public void Reload()
        {
            (var version, string[] items) = yUsD.YUs7.aU9y(Key);
            SetVersion(version);
            if (items == null)
            {
                // set as deleted; and will be removed from list
                Deleted = true;
                yUsD.YUs7.WUTY(new wUsS.MUsZ(OnStoreChanged));
                return;
            }

            // Only items 2 to 6 are read. Token is assigned after Email and Password so their
            // setters cannot blank it.
            UserId = new Guid(items[2]);
            Email = items[3];
            Host = items[4];
            Password = items[5];
            Token = items[6];
        }

        #region ctor

        public LoginAccount(int version, LoginType loginType, Guid key)
        {
            SetVersion(version);
            _loginType = loginType;
            _key = key;

            // Each new instance registers its own handler, so every live account reloads on each
            // event.
            yUsD.YUs7.XUTB(new wUsS.MUsZ(OnStoreChanged));
        }

        #endregion

        #region Boolean Computed Properties

        public bool Deleted { get; private set; }

        #region Getter Properties

        private int _version;
        public int GetVersion() => _version;
        private void SetVersion(int version) => _version = version;

        private readonly Guid _key;
        public Guid Key => _key;

        private readonly LoginType _loginType;
        public LoginType GetLoginType() => _loginType;

        private string _host;
        public string Host
        {
            // Quaratia logins ignore the stored host and always resolve it at read time.
            get => IsQuaratiaLogin() ? Sitemap.CloudServices.CloudServiceHttp.Server : _host;
            set => _host = value;
        }

        /// <summary>
        /// For other types, Host must parse as an absolute URI, or Uri throws. Only the host part
        /// is returned, without scheme, port or path.
        /// </summary>
        public string GetHostName() => IsQuaratiaLogin() ? Constant.LEAN_CANVAS : new Uri(Host).Host;

        private Guid _userId;
        public Guid UserId
        {
            get => _userId;
            set => _userId = value;
        }

        private string _email;
        public string Email
        {
            get => _email;
            // Assigning the same value keeps the token; any different value, even "", empties it.
            set
            {
                if (_email != value)
                {
                    _email = value;

                    //clear token
                    Token = "";
                }
            }
        }

        /// <summary>
        /// Falls back to the part of Email before the first "@". An email without "@" is returned
        /// whole, and a missing email gives null.
        /// </summary>
        public string GetDisplayName()
        {
            if (!string.IsNullOrEmpty(_displayName)) return _displayName;
            string email = Email;
            if (email != null) return email.Split(new string[] { "@" }, StringSplitOptions.None)[0];
            return null;
        }

        private string _displayName;
        public void SetDisplayName(string displayName)
        {
            _displayName = displayName;
        }

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                if (_password != value)
                {
                    _password = value;
                    //clear token
                    Token = "";
                }
            }
        }

        private string _token;
        public string Token
        {
            get => _token;
            set => _token = value;
        }

        private string _loginKey;
        public string GetLoginKey() => _loginKey;
        public void SetLoginKey(string key)
        {
            _loginKey = key;
        }

        private bool _anonymous;
        public bool IsAnonymous() => _anonymous;
        public void SetAnonymous(bool value)
        {
            _anonymous = value;
        }
        #endregion

        #region Boolean Properties
        /// <summary>
        /// A version of 0 counts as unversioned.
        /// </summary>
        public bool IsUnversioned()
        {
            return GetVersion() == 0;
        }

        /// <summary>
        /// Unlike CanTryLogin, this also needs a token and ignores the anonymous flag.
        /// </summary>
        public bool HasCredentials()
        {
            return !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password)
                && !string.IsNullOrEmpty(Token);
        }

        public bool IsQuaratiaLogin() => GetLoginType() == LoginType.Quaratia;

        public bool IsSubinstanceLogin() => GetLoginType() == LoginType.Subinstance;

        public bool IsOnpremLogin() => GetLoginType() == LoginType.Onprem;
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The separator constant is placed on both sides of path, after Host.
        /// </summary>
        public string GetUrl(string path)
        {
            return Host + Constant.SEPARATE + path + Constant.SEPARATE;
        }

        // clear credentials
        public void ClearCredentials()
        {
            // The password setter already empties the token when the password changes. The token
            // argument also clears it when the password was already "". This also resets the
            // anonymous flag to false.
            Update(password: "", token: "", anonymous: false, loginKey: "");
        }

        // {success, message, reason, errorType, expectedVersion, token, userId}
        public static LoginResult ParseLoginResult(VVJB.cVJj<string, object> response)
        {
            // A null response becomes a failed ServerNoResponse result rather than an exception.
            if (response == null)
            {
                var result = new LoginResult()
                {
                    Success = false
                };
                result.Message = SIc5.eIcP.AIc8(ValderoErrorType.ServerNoResponse, "", "");
                result.ErrorType = ValderoErrorType.ServerNoResponse;
                return result;
            }

            bool success = (bool)response["success"];
            if (!success)
            {
                // An empty message falls back to "reason". A missing errorType gives the enum's
                // default value.
                string message = (string)response["message"];
                if (string.IsNullOrEmpty(message))
                    message = (string)response["reason"];
                var errorCode = (int?)response["errorType"];
                var errorType = errorCode.HasValue ? (ValderoErrorType)errorCode.Value : default(ValderoErrorType);
                return new LoginResult()
                {
                    Success = false,
                    Message = SIc5.eIcP.AIc8(errorType, message, ""),
                    ErrorType = errorType,
                    ExpectedVersion = response["expectedVersion"] as string
                };
            }

            // success
            return new LoginResult
            {
                Success = true,
                Token = (string)response["token"],
                UserId = Guid.Parse((string)response["userId"]),
            };

        }

        /// <summary>
        /// Takes object so it can be passed where an untyped argument is needed. A null login key
        /// is sent as "".
        /// </summary>
        public static VVJB.cVJj<string, object> RequestToken(object account)
        {
            var login = (LoginAccount)account;
            string email = login.Email;
            string password = HVW7.qVWk.LVWR(login.Password);  // hash password
            string host = login.Host;

            return PostTokenRequest(email, password, host, false, login.GetLoginKey() ?? "");
        }

        public static VVJB.cVJj<string, object> PostTokenRequest(object email,
            object password,
            object host,
            bool log = false,
            string key = "")
        {
            var path = (string)host + Constant.SUFFIX_PRODUCTION_TOKEN;
            var data = new VVJB.cVJj<string, string>();
            data.Add("email", (string)email);
            data.Add("password", (string)password);
            data.Add("key", key);
            // bool.ToString gives "True" or "False".
            data.Add("log", log.ToString());
            return Sitemap.CloudServices.CloudServiceHttp.PostForm(path, data, null, null, null);
        }

        public void Login()
        {
            // Without an email and password, or for an anonymous account, stored credentials are
            // cleared instead of sending a request.
            if (!CanTryLogin())
            {
                ClearCredentials();
                return;
            }

            LoginResult result = ParseLoginResult(RequestToken(this));
            if (result == null)
                return;

            if (result.Success)
            {
                // login success
                Update(token: result.Token, userId: result.UserId);
                return;
            }

            // Only an authentication failure clears credentials. Other errors, such as
            // ServerNoResponse, keep them for a later try.
            if (result.ErrorType == ValderoErrorType.AuthenticationFailed)
            {
                ClearCredentials();
            }
        }

        /// <summary>
        /// Needs a non-empty email and password and a non-anonymous account; a token is not needed.
        /// </summary>
        public bool CanTryLogin()
        {
            return !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password)
                && !IsAnonymous();
        }

        #region Token

        public bool HasToken => !string.IsNullOrEmpty(Token);

        /// <summary>
        /// True if a login can be attempted or a token is already held.
        /// </summary>
        public bool HasLogin()
        {
            return CanTryLogin() || HasToken;
        }
        #endregion

        public tV0a.TV0l ToUserInfo()
        {
            return tO3b.oO3j.pO3B(this).Item2;
        }

        #region static methods

        /// <summary>
        /// Builds an account from a legacy record with a fresh Key. It returns null for an Onprem
        /// host when the record is anonymous or has a non-blank provider.
        /// </summary>
        public static LoginAccount Create(int version, object userId, object email,
            object host,
            object password,
            object token,
            bool anonymous,
            object provider)
        {
            var loginType = LoginTypeFromLegacyHost(host);

            if (loginType == LoginType.Onprem
                && (anonymous || (provider != null && !string.IsNullOrEmpty(((string)provider).Trim()))))
            {
                return null;
            }

            // Token is the last assignment in the initializer, so the Email and Password setters
            // cannot blank it. Only Onprem accounts keep the password and token; other types get
            // "" for both.
            var result = new LoginAccount(version, loginType, Guid.NewGuid())
            {
                UserId = new Guid((string)userId),
                Email = (string)email,
                Host = (string)host,
                Password = loginType == LoginType.Onprem ? (string)password : "",
                Token = loginType == LoginType.Onprem ? (string)token : "",
            };
            result.SetAnonymous(anonymous);
            result.SetLoginKey("");
            return result;
        }

        /// <summary>
        /// Returns only Quaratia or Onprem, never Subinstance.
        /// </summary>
        public static LoginType LoginTypeFromLegacyHost(object host)
        {
            string hostName = (string)host;
            // This is a case-insensitive substring match, so any host containing a legacy host
            // name counts as Quaratia.
            if (LegacyHosts.Any(legacyHost => hostName.Contains(legacyHost, StringComparison.OrdinalIgnoreCase)))
                return LoginType.Quaratia;
            return LoginType.Onprem;
        }

        // Quaratia login type determined by host
        public static LoginType LoginTypeFromUrl(object url)
        {
            // The exact production host is checked first. Any other host containing CLOUD_RP is
            // Subinstance, and everything else is Onprem.
            var address = new tUrH.yUr9((string)url);
            if (address.Host == Constant.PRODUCTION_HOST) return LoginType.Quaratia;

            if (address.Host.Contains(Constant.CLOUD_RP)) return LoginType.Subinstance;

            return LoginType.Onprem;
        }
        #endregion

        #endregion

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone makes a shallow copy without running the constructor, so the copy
        /// registers no handler of its own.
        /// </summary>
        public LoginAccount Copy()
        {
            LoginAccount copy = (LoginAccount)MemberwiseClone();
            return copy;
        }

        object ICloneable.Clone()
        {
            return Copy();
        }
        #endregion

        /// <summary>
        /// Success results carry Token and UserId. Failures carry Message, ErrorType and, when
        /// present, ExpectedVersion.
        /// </summary>
        public class LoginResult
        {
            public bool Success { get; set; }

            public string Message { get; set; }

            public string Token { get; set; }

            public ValderoErrorType ErrorType { get; set; }

            public Guid UserId { get; set; }

            public string ExpectedVersion { get; set; }
        }
    }
}
