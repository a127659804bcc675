/*
 * Represents one stored login account and signs it in. Create builds an account from raw values
 * and picks the login type from the host, while Update and Reload keep the fields in step with
 * n7l.f7j: Update passes the changed account to dqTd, and Reload reads it back through SqTS. The
 * Email and Password setters blank the token whenever they change, so any step that sets a token
 * must come after them. RefreshUserDetails sends the stored credentials through SendLogin and
 * PostLogin, turns the reply into a LoginResult, and then stores or clears credentials from it.
 */
using System;
using Quaratia.International;
using Quaratia.Platform;

namespace Quaratia {
  public class User : ICloneable {
    private bool deleted;
    private int id;
    /// <summary>
    /// Fixed at construction; GetSid returns it and Reload uses it as the key for reading the
    /// record.
    /// </summary>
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
    /// <summary>
    /// Filled once by the static constructor with two host fragments that DetectLoginType matches
    /// against.
    /// </summary>
    private static readonly string[] quaratiaHosts;

    public User(int id, LoginType type, Guid guid) {
      this.type = type;
      this.guid = guid;
      SetId(id);

      // The handler is given to n7l.f7j.oqPK here, and a delegate for the same handler goes to
      // VqPf once Reload finds the account gone.
      n7l.f7j.oqPK(new W72.E7C(OnAccountsChanged));
    }

    private void OnAccountsChanged(object sender, T7w.F7W args) {
      Reload();
    }

    public void Update(string email = null, string password = null, string token = null,
      Guid? userId = null, bool? observerMode = null, string observerCode = null, string name = null, string host = null) {
      // Only non-null arguments are applied. Email and Password are set before Token because their
      // setters blank the token on change; in the reverse order, a new token passed with a new
      // password would be wiped.
      if (email != null) Email = email;
      if (password != null) Password = password;
      if (observerCode != null) SetObserverCode(observerCode);
      if (token != null) Token = token;
      if (userId.HasValue) UserId = userId.Value;
      if (observerMode.HasValue) SetObserverMode(observerMode.Value);
      if (name != null) StoreName(name);
      if (host != null) Host = host;

      // Runs on every Update, even when every argument is null, and passes the account and its
      // current id.
      n7l.f7j.dqTd(this, GetId());
    }

    public void UpdateToken(string token) {
      Update(null, null, token, null, null, null, null, null);
    }

    // Reloads the stored fields of this account, or marks it deleted when it no longer exists.
    public void Reload() {
      // Item1 becomes the id in both branches; a null Item2 means the record no longer exists.
      ValueTuple<int, string[]> record = n7l.f7j.SqTS(GetSid());
      string[] fields = record.Item2;
      SetId(record.Item1);
      if (fields != null) {
        // Fields 2 to 6 hold user id, email, host, password and token. Token is assigned last, so
        // the stored value replaces the blanking done by the Email and Password setters.
        UserId = new Guid(fields[2]);
        Email = fields[3];
        Host = fields[4];
        Password = fields[5];
        Token = fields[6];
        return;
      }
      Deleted = true;
      n7l.f7j.VqPf(new W72.E7C(OnAccountsChanged));
    }

    public bool Deleted {
      get { return deleted; }
      private set { deleted = value; }
    }

    #region ID

    public int GetId() {
      return id;
    }

    private void SetId(int value) {
      id = value;
    }

    #endregion

    #region SID

    public Guid GetSid() {
      return guid;
    }

    #endregion

    #region Type

    public LoginType GetLoginType() {
      return type;
    }

    #endregion

    #region Host

    public string Host {
      get {
        // Quaratia accounts ignore the stored host and always report the shared service address.
        return !IsQuaratia() ? host : Dwz.fwl.PYWy();
      }
      set {
        host = value;
      }
    }

    public string GetActualHost() {
      // Non-Quaratia hosts are parsed as absolute URIs and only the host name is kept, without
      // scheme, port or path; a value that is not an absolute URI makes the Uri constructor throw
      // UriFormatException.
      return !IsQuaratia() ? new Uri(Host).Host : fraD.xraI.qESJ(149214);
    }
    
    #endregion

    #region UserId

    public Guid UserId {
      get { return userId; }
      set { userId = value; }
    }

    #endregion

    #region Email

    public string Email {
      get { return email; }
      set {
        // Any change, including to null, empties the token; assigning the same value leaves it as
        // is.
        if (email != value) {
          email = value;
          Token = "";
        }
      }
    }

    #endregion

    #region Name

    public void StoreName(string name) {
      this.name = name;
    }

    // Returns the stored name, or the local part of the email address.
    public string DisplayName {
      get {
        if (!hUM.aUs.D2qK(name)) return name;
        string address = Email;
        // Splits on a fixed separator and keeps the first piece; with no email the result is null.
        return address != null ? address.Split(new string[] { fraD.xraI.qESJ(204158) }, StringSplitOptions.None)[0] : null;
      }
    }

    #endregion

    #region Password

    public string Password  {
      get { return password; }
      set {
        // Assigning the same value returns early so the token survives; any other value, even an
        // empty one, blanks it.
        if (!(password != value)) return;
        password = value;
        Token = "";
      }
    }

    #endregion

    #region Token

    public string Token {
      get { return token; }
      set { token = value; }
    }

    #endregion

    #region ObserverCode

    public string GetObserverCode() {
      return observerCode;
    }

    public void SetObserverCode(string value) {
      observerCode = value;
    }

    #endregion

    #region Observer

    public bool GetObserverMode() {
      return observerMode;
    }

    public void SetObserverMode(bool value) {
      observerMode = value;
    }

    #endregion

    public bool IsCloud() {
      // Id zero marks the cloud account, whatever the login type.
      return GetId() == 0;
    }

    public bool IsQuaratia() {
      return GetLoginType() == LoginType.Quaratia;
    }

    public bool IsSubInstance() {
      return GetLoginType() == LoginType.Subinstance;
    }

    public bool IsOnprem() {
      return GetLoginType() == LoginType.Onprem;
    }

    public string GetEndPoint(string path) {
      // Joins Host, a fixed piece, path and a second fixed piece in that order; for Quaratia
      // accounts Host is the shared service address, not the stored one.
      return Host + fraD.xraI.qESJ(164096) + path + fraD.xraI.qESJ(164126);
    }

    public void ClearCredentials() {
      // Keeps the email and user id; password, token and observer code become empty and observer
      // mode is switched off.
      Update(null, "", "", null, false, "", null, null);
    }

    public static LoginResult ParseLoginResponse(hdO.ydF<string, object> response) {
      // A null reply becomes a failed result of type ServerNoResponse rather than an exception.
      if (response == null) {
        LoginResult failed = new LoginResult();
        failed.Success = false;
        failed.SetMessage(global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", ""));
        failed.ErrorType = ValderoErrorType.ServerNoResponse;
        return failed;
      }
      if (!(bool)response[fraD.xraI.qESJ(68792)]) {
        string text = (string)response[fraD.xraI.qESJ(68810)];
        // The message comes from one key, falling back to a second key when D2qK holds for the
        // first.
        if (hUM.aUs.D2qK(text)) {
          text = (string)response[fraD.xraI.qESJ(68828)];
        }
        // A null error code becomes zero through GetValueOrDefault before the cast to
        // ValderoErrorType.
        ValderoErrorType errorType = (ValderoErrorType)((int?)response[fraD.xraI.qESJ(68856)]).GetValueOrDefault();
        LoginResult rejected = new LoginResult();
        rejected.Success = false;
        rejected.SetMessage(global::Quaratia.International.MessageText.GetValderoErrorMessage(errorType, text, ""));
        rejected.ErrorType = errorType;
        // Because of the as cast, an admin address that is not a string is stored as null.
        rejected.SetAdminEmail(response[fraD.xraI.qESJ(369268)] as string);
        return rejected;
      }
      LoginResult result = new LoginResult();
      result.Success = true;
      result.Token = (string)response[fraD.xraI.qESJ(369294)];
      // Guid.Parse throws FormatException on a malformed user id.
      result.UserId = Guid.Parse((string)response[fraD.xraI.qESJ(369316)]);
      return result;
    }

    public static hdO.ydF<string, object> SendLogin(object user)
    {
      string email = ((User)user).Email;
      // The password goes through dUb.sUV.U2qY before it is sent; the observer flag sent is always
      // false, and a null observer code is sent as an empty string.
      string encodedPassword = dUb.sUV.U2qY(((User)user).Password);
      string host = ((User)user).Host;
      bool value = false;
      string s;
      if(((User)user).GetObserverCode() != null)
      {
        s = ((User)user).GetObserverCode();
      }
      else
      {
        s = "";
      }
      return PostLogin(email, encodedPassword, host, value, s);
    }

    public static hdO.ydF<string, object> PostLogin(
      object email,
      object password,
      object host,
      bool observer = false,
      string observerCode = "")
    {
      // Appends a fixed path to host with no separator added, then posts four form fields;
      // observer.ToString() sends True or False.
      string url = string.Concat((string)host, fraD.xraI.qESJ(369332));
      hdO.ydF<string, string> dictionary = new hdO.ydF<string, string>();
      dictionary.Add(fraD.xraI.qESJ(68730), (string)email);
      dictionary.Add(fraD.xraI.qESJ(68878), (string)password);
      dictionary.Add(fraD.xraI.qESJ(369382), observerCode);
      dictionary.Add(fraD.xraI.qESJ(369408), observer.ToString());
      return Dwz.fwl.hYWO(url, dictionary, null, null, null);
    }

    public void RefreshUserDetails() {
      // Without credentials, which includes every account in observer mode, nothing is sent and
      // the stored credentials are cleared.
      if (!HasCredentials()) {
        ClearCredentials();
        return;
      }
      LoginResult result = ParseLoginResponse(SendLogin(this));
      if (result == null) return;
      if (result.Success) {
        // Goes through Update so the new token and user id also reach n7l.f7j.dqTd.
        Update(null, null, result.Token, result.UserId, null, null, null, null);
        return;
      }
      // Only AuthenticationFailed clears credentials; other errors, such as ServerNoResponse,
      // leave the stored values unchanged.
      if (result.ErrorType == ValderoErrorType.AuthenticationFailed) {
        ClearCredentials();
      }
    }

    #region Trivial Auth

    public bool IsLoggedIn() {
      // True only when D2qK is false for each of email, password and token.
      if (hUM.aUs.D2qK(Email)) return false;
      if (hUM.aUs.D2qK(Password)) return false;
      return !hUM.aUs.D2qK(Token);
    }

    public bool HasCredentials() {
      if (!hUM.aUs.o2qP(Email)) return false;
      if (!hUM.aUs.o2qP(Password)) return false;
      // Observer accounts never count as having credentials, even with email and password present.
      return !GetObserverMode();
    }

    public bool HasObserverToken() {
      // Only observer mode can yield an observer token; the token is then checked with
      // FHt.jHD.L2ec.
      if (!GetObserverMode()) return false;
      return FHt.jHD.L2ec<char>(Token);
    }

    public bool CanLogIn() {
      if (HasCredentials()) return true;
      return HasObserverToken();
    }
    #endregion

    #region Clone
    
    public User Clone() {
      // MemberwiseClone gives a shallow copy with the same guid, id and strings; no constructor
      // runs, so the copy's handler is not passed to n7l.f7j.
      return (User)this.MemberwiseClone();
    }

    object ICloneable.Clone() {
      return this.Clone();
    }
    #endregion
    
    /// <summary>
    /// A host that contains either known service host, ignoring case, is Quaratia; any other host
    /// is on-premises.
    /// </summary>
    public static LoginType DetectLoginType(object host) {
      // HostMatcher carries the host into the predicate given to FHt.jHD.b2eI with the host list;
      // Subinstance is never returned here.
      HostMatcher matcher = new HostMatcher();
      matcher.host = (string)host;
      if (FHt.jHD.b2eI<string>(quaratiaHosts, new kHp.VHP<string, bool>(matcher.Matches))) {
        return LoginType.Quaratia;
      }
      return LoginType.Onprem;
    }
    
    public static User Create(int id, object userId, object email, object host, object password, object token, bool observerMode, object observerCode) {
      LoginType loginType = DetectLoginType(host);
      if (loginType == LoginType.Quaratia) {
        // Quaratia accounts are rejected when in observer mode or when the observer code holds
        // more than white space.
        if (observerMode) return null;
        if (observerCode != null && !hUM.aUs.D2qK(((string)observerCode).Trim())) return null;
      }
      // Each created account gets a fresh random guid as its key.
      User user = new User(id, loginType, Guid.NewGuid());
      // new Guid(string) throws FormatException if the user id text is not a valid GUID.
      user.UserId = new Guid((string)userId);
      user.Email = (string)email;
      user.Host = (string)host;
      // Password and token are kept only for Quaratia; other login types start with empty ones and
      // must log in again.
      user.Password = (string)((loginType != LoginType.Quaratia) ? "" : password);
      user.Token = (string)((loginType != LoginType.Quaratia) ? "" : token);
      user.SetObserverMode(observerMode);
      // The observer code is always stored empty, whatever was passed in.
      user.SetObserverCode("");
      return user;
    }

    static User() {
      User.quaratiaHosts = new string[] {
        fraD.xraI.qESJ(235738),
        fraD.xraI.qESJ(369438)
      };
    }

    /// <summary>
    /// Token and UserId are set only on success, the message only on failure, and the admin email
    /// only when the server rejects the login.
    /// </summary>
    public class LoginResult {
      private string message;
      private string adminEmail;

      public bool Success { get; set; }

      public string GetMessage() {
        return message;
      }

      public void SetMessage(string value) {
        message = value;
      }

      public string Token { get; set; }

      public ValderoErrorType ErrorType { get; set; }

      public Guid UserId { get; set; }

      public string GetAdminEmail() {
        return adminEmail;
      }

      public void SetAdminEmail(string value) {
        adminEmail = value;
      }
    }

    private sealed class HostMatcher {
      public string host;

      internal bool Matches(string legacyHost) {
        // The fragment may appear anywhere in the host, including inside a longer name.
        return host.Contains(legacyHost, StringComparison.OrdinalIgnoreCase);
      }
    }
  }
}
