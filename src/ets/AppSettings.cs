using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Platform;

namespace ets
{
  public abstract partial class AppSettings
  {
    /// <summary>
    /// Values under these keys are meant to survive from one release to the next within the same
    /// major version; add a key here only if its stored format stays readable across those
    /// releases.
    /// </summary>
    public static readonly string[] SettingKeysToKeepWithinSameMajorVersion =
    {
      wxDc.FxDB.bJku(383376), wxDc.FxDB.bJku(383266), wxDc.FxDB.bJku(383400), wxDc.FxDB.bJku(384716),
      wxDc.FxDB.bJku(383118), wxDc.FxDB.bJku(383162), wxDc.FxDB.bJku(28180), wxDc.FxDB.bJku(383230),
      wxDc.FxDB.bJku(383590), wxDc.FxDB.bJku(383812), wxDc.FxDB.bJku(383856), wxDc.FxDB.bJku(383966),
      wxDc.FxDB.bJku(384002), wxDc.FxDB.bJku(384072), wxDc.FxDB.bJku(384112), wxDc.FxDB.bJku(384620),
      wxDc.FxDB.bJku(384666), wxDc.FxDB.bJku(384782)
    };

    private static bool _needsLoginMigration = true;
    private static bool _isUpdating;
    private static readonly global::Events.WeakEvent<Qvm.Rvw> _loginChangedListeners = new global::Events.WeakEvent<Qvm.Rvw>();
    private static bool _isFirstRun;
    private static long? _firstRunDate;

    private static KtM.oti Store
    {
      get { return AppRuntime.AppHost.Services.zCts(); }
    }

    public static string AppTemporaryPath
    {
      get { return Store[wxDc.FxDB.bJku(383082)]; }
    }

    /// <summary>
    /// A missing value or one the parser rejects both give defaultValue, so bad stored text never
    /// throws here.
    /// </summary>
    private static T Get<T>(string settingName, ValueParser<T> parser, T defaultValue = default)
    {
      string s = Store[settingName];

      if (s == null)
        return defaultValue;

      T result;
      if (!parser(s, out result))
        return defaultValue;

      return result;
    }

    private delegate bool ValueParser<T>(string input, out T output);

    #region Flags

    public static bool PromptForUpdateLocationInVS
    {
      get
      {
        // Any stored text other than the one false marker counts as true. This differs from the
        // bool.Parse getters below, which throw on unexpected text.
        if (Store[wxDc.FxDB.bJku(383118)] == null)
          return true;
        return !Store[wxDc.FxDB.bJku(383118)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383118)] = value.ToString(); }
    }

    public static bool SyncCursorEnabled
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383162)] == null)
          return true;
        return !Store[wxDc.FxDB.bJku(383162)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383162)] = value.ToString(); }
    }

    public static bool ShowHiddenViewsMasters
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(28180)] == null)
          return true;
        return bool.Parse(Store[wxDc.FxDB.bJku(28180)]);
      }
      set { Store[wxDc.FxDB.bJku(28180)] = value.ToString(); }
    }

    public static int ShowDocumentations
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383230)] == null)
          return 15;
        return int.Parse(Store[wxDc.FxDB.bJku(383230)]);
      }
      set { Store[wxDc.FxDB.bJku(383230)] = value.ToString(); }
    }

    public static string PanelLayout
    {
      // A missing layout reads as an empty string, never null.
      get { return Store[wxDc.FxDB.bJku(383266)] ?? ""; }
      set { Store[wxDc.FxDB.bJku(383266)] = value; }
    }

    public static long AppliedKeyDate
    {
      get { return Get<long>(wxDc.FxDB.bJku(383304), long.TryParse); }
      set { Store[wxDc.FxDB.bJku(383304)] = value.ToString(); }
    }

    public static bool UseDarkTheme
    {
      get
      {
        string s = Store[wxDc.FxDB.bJku(383336)];
        if (s == null)
          return false;
        return s.Equals(wxDc.FxDB.bJku(324978));
      }
      set { Store[wxDc.FxDB.bJku(383336)] = value.ToString(); }
    }

    public static string WorkspaceLayout
    {
      get { return Store[wxDc.FxDB.bJku(383376)] ?? ""; }
      set { Store[wxDc.FxDB.bJku(383376)] = value; }
    }

    public static string ToolbarLayout
    {
      get { return Store[wxDc.FxDB.bJku(383400)] ?? ""; }
      set { Store[wxDc.FxDB.bJku(383400)] = value; }
    }

    public static long LastBackupTime
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383430)] == null)
          return 0L;
        return long.Parse(Store[wxDc.FxDB.bJku(383430)]);
      }
      set { Store[wxDc.FxDB.bJku(383430)] = value.ToString(); }
    }

    public static bool ShowRulers
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383468)] == null)
          return false;
        return !Store[wxDc.FxDB.bJku(383468)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383468)] = value.ToString(); }
    }

    public static int SelectedThemeIndex
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383514)] == null)
          return 0;
        return int.Parse(Store[wxDc.FxDB.bJku(383514)]);
      }
      set { Store[wxDc.FxDB.bJku(383514)] = value.ToString(); }
    }

    public static bool ShowGrid
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383538)] == null)
          return false;
        return !Store[wxDc.FxDB.bJku(383538)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383538)] = value.ToString(); }
    }

    public static string LastExportFolder
    {
      get { return Store[wxDc.FxDB.bJku(383582)] ?? ""; }
      set { Store[wxDc.FxDB.bJku(383582)] = value; }
    }

    public static string LastImportFolder
    {
      get { return Store[wxDc.FxDB.bJku(383590)] ?? ""; }
      set { Store[wxDc.FxDB.bJku(383590)] = value; }
    }

    public static bool SnapToGrid
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383630)] == null)
          return false;
        return !Store[wxDc.FxDB.bJku(383630)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383630)] = value.ToString(); }
    }

    public static bool ShowStatusBar
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383666)] == null)
          return true;
        return !Store[wxDc.FxDB.bJku(383666)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383666)] = value.ToString(); }
    }

    public static string LastSaveFolder
    {
      // With no saved folder, the default comes from a lookup instead of an empty string.
      get { return Store[wxDc.FxDB.bJku(383704)] ?? hVv.VV2.DT1g(wxDc.FxDB.bJku(383722)); }
      set { Store[wxDc.FxDB.bJku(383704)] = value; }
    }

    public static bool ShowToolbar
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383778)] == null)
          return true;
        return !Store[wxDc.FxDB.bJku(383778)].Equals(wxDc.FxDB.bJku(294606));
      }
      set { Store[wxDc.FxDB.bJku(383778)] = value.ToString(); }
    }

    public static int LastTabIndex
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383812)] == null)
          return 0;
        return int.Parse(Store[wxDc.FxDB.bJku(383812)]);
      }
      set { Store[wxDc.FxDB.bJku(383812)] = value.ToString(); }
    }

    public static int AutoSaveInterval
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383856)] == null)
          return 1;
        return int.Parse(Store[wxDc.FxDB.bJku(383856)]);
      }
      set { Store[wxDc.FxDB.bJku(383856)] = value.ToString(); }
    }

    public static bool ValdeRoLinkWithoutSitemap
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(383912)] == null)
          return false;
        return bool.Parse(Store[wxDc.FxDB.bJku(383912)]);
      }
      set { Store[wxDc.FxDB.bJku(383912)] = value.ToString(); }
    }

    public static Browser BrowserOnLastPublish
    {
      get
      {
        string s = Store[wxDc.FxDB.bJku(383966)];
        if (s == null)
          return Browser.Default;
        return (Browser)int.Parse(s);
      }
      set
      {
        Store[wxDc.FxDB.bJku(383966)] = ((int)value).ToString();
      }
    }

    public static PrototypeViewOptions PrototypeViewOptions
    {
      get
      {
        string s = Store[wxDc.FxDB.bJku(384002)];
        if (s == null)
          return PrototypeViewOptions.Default;
        return (PrototypeViewOptions)int.Parse(s);
      }
      set
      {
        Store[wxDc.FxDB.bJku(384002)] = ((int)value).ToString();
      }
    }

    public static Browser LastBrowser
    {
      get
      {
        string s = Store[wxDc.FxDB.bJku(384072)];
        if (s == null)
          return Browser.Default;
        return ParseBrowser(int.Parse(s));
      }
      set
      {
        Store[wxDc.FxDB.bJku(384072)] = ((int)value).ToString();
      }
    }

    /// <summary>
    /// A stored None is read back as Default, so LastBrowser never returns None.
    /// </summary>
    private static Browser ParseBrowser(int id)
    {
      var browser = (Browser)id;
      if (browser == Browser.None)
        return Browser.Default;
      return browser;
    }

    public static PrototypeViewOptions LastViewOptions
    {
      get
      {
        string s = Store[wxDc.FxDB.bJku(384112)];
        if (s == null)
          return PrototypeViewOptions.Default;
        return (PrototypeViewOptions)int.Parse(s);
      }
      set
      {
        Store[wxDc.FxDB.bJku(384112)] = ((int)value).ToString();
      }
    }

    #endregion



    #region Logins

    /// <summary>
    /// While _isUpdating is set, SaveLogin sends no per-index notification. Listeners get one
    /// change with a null index in the finally block, even if saving throws.
    /// </summary>
    public static void SetLogins(IEnumerable<Hvl.kvr> logins)
    {
      _isUpdating = true;
      try
      {
        // reset these before adding, to get rid of deleted logins
        foreach (var entry in Store.aCtC(wxDc.FxDB.bJku(384138)))
          Store.Remove(entry.Key);

        var itemsInOrder = Wgh.zgc.ITqD<Hvl.kvr>(
          Wgh.zgc.TTqj<Hvl.kvr, Guid>(Wgh.zgc.ITqD<Hvl.kvr>(logins), login => login.cvKF()));
        for (int i = 0; i < itemsInOrder.Count; i++)
          SaveLogin(itemsInOrder[i], i);
      }
      finally
      {
        _isUpdating = false;
        NotifyLoginChanged(new Qvm.Rvw(default(int?)));
      }
    }

    public static void RemoveLogin(Hvl.kvr login)
    {
      Store.Remove(wxDc.FxDB.bJku(384138) + login.SvKd().ToString());
    }

    /// <summary>
    /// This counts entries from index 0 and stops at the first missing index, so entries after a
    /// gap are not counted. The result is never below 1, which means Logins always yields at least
    /// one login. On an empty store, GetLogin(0) then creates and saves a default login.
    /// </summary>
    public static int GetLoginsCount()
    {
      int count = 0;
      while (Store[wxDc.FxDB.bJku(384138) + count.ToString()] != null)
        count++;
      return Math.Max(count, 1);
    }

    /// <summary>
    /// Legacy migration is skipped entirely when the marker key already holds a value. Otherwise
    /// each legacy index is copied to the same index in the new format, and notifications stay off
    /// while this runs. _needsLoginMigration is cleared only after the loop finishes, so a throw
    /// leaves migration pending for the next GetLogin.
    /// </summary>
    private static void MigrateLegacyLogins()
    {
      if (Store[wxDc.FxDB.bJku(384154)] != null)
        return;

      _isUpdating = true;
      for (int i = 0; Store[wxDc.FxDB.bJku(384172) + i.ToString()] != null; i++)
        MigrateLegacyLogin(i);
      _isUpdating = false;
      _needsLoginMigration = false;
    }

    private static void MigrateLegacyLogin(int index)
    {
      var login = ReadLegacyLogin(index);
      if (login != null)
        SaveLogin(login, index);
    }

    public static IEnumerable<string> GetRawLogins()
    {
      for (int i = 0; Store[wxDc.FxDB.bJku(384138) + i.ToString()] != null; i++)
        yield return Store[wxDc.FxDB.bJku(384138) + i.ToString()];
    }

    public static IEnumerable<Hvl.kvr> Logins
    {
      get
      {
        int count = GetLoginsCount();
        for (int i = 0; i < count; i++)
          yield return GetLogin(i);
      }
    }

    public static Hvl.kvr DefaultLogin
    {
      get { return GetLogin(0); }
    }

    /// <summary>
    /// The stored selection is used only when multiple servers are allowed. Otherwise the default
    /// login at index 0 always counts as selected.
    /// </summary>
    public static Guid SelectedLoginId
    {
      get
      {
        if (Store[wxDc.FxDB.bJku(384188)] != null && Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
          return Guid.Parse(Store[wxDc.FxDB.bJku(384188)]);
        return DefaultLogin.cvKF();
      }
      private set
      {
        Store[wxDc.FxDB.bJku(384188)] = value.ToString();
      }
    }

    public static Hvl.kvr FindLoginByUserId(Guid userId)
    {
      return Wgh.zgc.dTqq<Hvl.kvr>(Logins, login => login.UserId == userId);
    }

    public static Hvl.kvr FindLoginById(Guid loginId)
    {
      return Wgh.zgc.dTqq<Hvl.kvr>(Logins, login => login.cvKF() == loginId);
    }

    public static Hvl.kvr SelectedLogin
    {
      get
      {
        // If the selected id no longer matches any login, the default login is used instead.
        return Wgh.zgc.dTqq<Hvl.kvr>(Logins, login => login.cvKF() == SelectedLoginId) ?? DefaultLogin;
      }
      set
      {
        // Assigning null selects the default login.
        SelectedLoginId = value != null ? value.cvKF() : DefaultLogin.cvKF();
      }
    }

    public static int SelectedLoginIndex
    {
      get { return SelectedLogin.SvKd(); }
    }

    /// <summary>
    /// The match works in both directions and ignores case: either host may contain the other. The
    /// first login in index order wins, and a blank host returns null.
    /// </summary>
    public static Hvl.kvr GetServerfromHost(string host, bool isOcWorkspaceUrl = false)
    {
      if (global::MelsaVan.StringExtensions.IsEmpty(host))
        return null;
      var url = new vvV.MvP(host);
      string hostnameToUse;
      // Workspace-management URLs are matched against a fixed host rather than their own scheme
      // and host.
      if (isOcWorkspaceUrl && IsOCWorkspaceManagementUrl(url.Host))
        hostnameToUse = Ewx.Rws.ServerUrl;
      else
        hostnameToUse = url.HvQd() + wxDc.FxDB.bJku(50876) + url.Host;
      return Wgh.zgc.dTqq<Hvl.kvr>(Logins, x =>
        x.Host.Contains(hostnameToUse, StringComparison.OrdinalIgnoreCase)
        || hostnameToUse.Contains(x.Host, StringComparison.OrdinalIgnoreCase));
    }

    private static bool IsOCWorkspaceManagementUrl(string host)
    {
      return host.Contains(wxDc.FxDB.bJku(149842), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The new login's index equals the current count. Because the count is at least 1, this index
    /// is never 0.
    /// </summary>
    public static Hvl.kvr NewValue()
    {
      return new Hvl.kvr(GetLoginsCount(), Quaratia.Platform.LoginType.Quaratia, Guid.NewGuid());
    }

    /// <summary>
    /// The scan covers indices 0 through the count inclusive, and indices with no entry are
    /// skipped. Each match is found by comparing the parsed id in field 1. The method returns (-1,
    /// null) when nothing matches.
    /// </summary>
    public static (int, string[]) FindSignInToServerByValue(Guid trialServerId)
    {
      var n = GetLoginsCount();
      for (int i = 0; i <= n; i++)
      {
        var fields = GetSignInToServersField(i);
        if (fields != null && Guid.Parse(fields[1]) == trialServerId)
        {
          return (i, fields);
        }
      }
      return (-1, null);
    }

    /// <summary>
    /// Fields 5 and 6 are optional in the legacy format. A missing sixth field means false and a
    /// missing seventh means null.
    /// </summary>
    public static Hvl.kvr ReadLegacyLogin(int index)
    {
      var value = Store[wxDc.FxDB.bJku(384172) + index.ToString()];
      if (value == null)
        return null;
      var fields = value.Split(Wgh.zgc.OTqY<string>(wxDc.FxDB.bJku(384220)), StringSplitOptions.None);
      // If the stored user id contains the given marker, it is replaced by a fixed value rather
      // than kept.
      var userId = fields[2].Contains(wxDc.FxDB.bJku(369602)) ? wxDc.FxDB.bJku(40752) : fields[2];
      return Hvl.kvr.hvK7(
        index,
        fields[0],
        fields[1],
        userId,
        fields[3],
        fields[4],
        fields.Length > 5 ? bool.Parse(fields[5]) : false,
        fields.Length > 6 ? fields[6] : null);
    }

    /// <summary>
    /// Reading a login can write to the store. The first call migrates legacy entries, and an index
    /// with no entry gets a fresh login with a new id and the default host, saved under that index.
    /// </summary>
    public static Hvl.kvr GetLogin(int index)
    {
      if (_needsLoginMigration)
        MigrateLegacyLogins();
      var fields = GetSignInToServersField(index);
      Hvl.kvr login;
      if (fields == null)
      {
        login = new Hvl.kvr(index, Quaratia.Platform.LoginType.Quaratia, Guid.NewGuid());
        login.Host = Ewx.Rws.RpToken;
        SaveLogin(login, index);

        return login;
      }
      login = new Hvl.kvr(
        index,
        (Quaratia.Platform.LoginType)Enum.Parse(typeof(Quaratia.Platform.LoginType), fields[0]),
        Guid.Parse(fields[1]));
      login.UserId = new Guid(fields[2]);
      login.Email = fields[3];
      login.Host = fields[4];
      login.Password = fields[5];
      login.Token = fields[6];
      if (fields.Length > 7)
      {
        login.xvQM(bool.Parse(fields[7]));
        login.cvQw(fields.Length > 8 ? fields[8] : "");
      }
      return login;
    }

    public static string[] GetSignInToServersField(int index)
    {
      var value = Store[wxDc.FxDB.bJku(384138) + index.ToString()];
      if (value == null)
        return null;
      return value.Split(Wgh.zgc.OTqY<string>(wxDc.FxDB.bJku(384236)), StringSplitOptions.None);
    }

    public static event EventHandler<Qvm.Rvw> LoginChanged
    {
      add { _loginChangedListeners.Add(value, true); }
      remove { _loginChangedListeners.Remove(value); }
    }

    private static void NotifyLoginChanged(Qvm.Rvw change)
    {
      // Listeners are not called directly here. The call is wrapped and handed to the application
      // object for dispatch.
      AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => _loginChangedListeners.Raise(null, change)), true);
    }

    /// <summary>
    /// The field order written here must match how GetLogin reads it back: type, id, user id,
    /// email, host, password, token, then two trailing values. GetLogin treats the last two as
    /// optional, so entries saved with only seven fields still load.
    /// </summary>
    public static void SaveLogin(Hvl.kvr value, int index)
    {
      // A deleted login is never written. The call is logged with a stack trace and the stored
      // entry under that index stays as it was.
      if (value.Deleted)
      {
        UVR.EV6.nTiJ(string.Format(wxDc.FxDB.bJku(384254), new StackTrace()));
        return;
      }
      var separator = wxDc.FxDB.bJku(384236);
      Store[wxDc.FxDB.bJku(384138) + index.ToString()] = string.Format(wxDc.FxDB.bJku(384328),
          value.NvK2(), separator, value.cvKF(), separator, value.UserId, separator, value.Email, separator,
          value.Host, separator, value.Password, separator, value.Token, separator, value.OvQh(), separator,
          value.AvKz());
      if (!_isUpdating)
        NotifyLoginChanged(new Qvm.Rvw(new int?(index)));
    }

    /// <summary>
    /// Raw login keys are one-based, from 1 through count. Entries that end with the given suffix
    /// are dropped unless team projects are allowed.
    /// </summary>
    public static IEnumerable<string> GetLoginsRaw(int count)
    {
      var logins = new Jr9.brh<string>(count);
      for (int i = 1; i <= count; i++)
      {
        var key = string.Format(wxDc.FxDB.bJku(384448), i);
        string value = Store[key];
        if (value != null)
        {
          if (Quaratia.Platform.Configuration.Configurations.AllowTeamProjects || !value.EndsWith(wxDc.FxDB.bJku(144504)))
            logins.Add(value);
        }
      }
      if (a3j.f3C.iTGt())
      {
        try
        {
          logins.Add(IVT.HVG.TTxn(AppRuntime.AppHost.Storage.DCY1()));
          logins.Add(IVT.HVG.TTxn(System.IO.Path.Combine(AppRuntime.AppHost.Services.WClC(), wxDc.FxDB.bJku(253318))));
          logins.Add(IVT.HVG.TTxn(System.IO.Path.Combine(AppRuntime.AppHost.Services.WClC(), wxDc.FxDB.bJku(4142))));
          // When this branch runs, three more values are added and the result is limited to 20
          // items. If any step throws, the plain list built above is returned instead.
          return Wgh.zgc.YT4w<string>(IVT.HVG.BTxr(logins), 20L);
        }
        catch (Exception) { }
      }
      return logins;
    }

    /// <summary>
    /// Slot i takes list item i-1. Slots past the end of the list, up to count, are removed, and
    /// list items beyond count are not written.
    /// </summary>
    public static void SetLoginsRaw(IEnumerable<string> logins, int count)
    {
      var loginsAsList = logins.ToList();
      for (int i = 1; i <= count; i++)
      {
        var key = string.Format(wxDc.FxDB.bJku(384448), i);
        if (i > loginsAsList.Count) // -1 offset because i one-based
        {
          if (Store[key] != null)
            Store.Remove(key);
          continue;
        }
        var value = loginsAsList[i - 1];
        Store[key] = value;
      }
    }

    #endregion

    #region ReadOnly Properties

    public static bool HasStoredSettings
    {
      get { return Store.pCtp(); }
    }

    public static bool IsFirstRun
    {
      get
      {
        hvF5();
        return _isFirstRun;
      }
    }

    public static long FirstRunDate
    {
      get
      {
        hvF5();
        // This relies on hvF5 having set _firstRunDate, because .Value throws when it is null.
        return _firstRunDate.Value;
      }
    }

    public static bool HadChanceToActivate
    {
      get { return Store[wxDc.FxDB.bJku(384506)] == null ? false : bool.Parse(Store[wxDc.FxDB.bJku(384506)]); }
      set
      {
        Store[wxDc.FxDB.bJku(384506)] = value.ToString();
      }
    }

    #endregion

    #region Read/Write Access Attributes

    public static long TrialStartDate
    {
      get { return Get<long>(wxDc.FxDB.bJku(384548), long.TryParse); }
      set { Store[wxDc.FxDB.bJku(384548)] = value.ToString(); }
    }

    public static bool HasShownTrialEnd70
    {
      set { Store[wxDc.FxDB.bJku(384580)] = value.ToString(); }
    }

    public static bool HasShownSingleKeyPref
    {
      get { return Store[wxDc.FxDB.bJku(384620)] == null ? false : bool.Parse(Store[wxDc.FxDB.bJku(384620)]); }
      set { Store[wxDc.FxDB.bJku(384620)] = value.ToString(); }
    }

    public static bool HasShownTourPopUpDialog
    {
      get { return Store[wxDc.FxDB.bJku(384666)] == null ? false : bool.Parse(Store[wxDc.FxDB.bJku(384666)]); }
      set { Store[wxDc.FxDB.bJku(384666)] = value.ToString(); }
    }

    /// <summary>
    /// The id of this installation: made and stored the first time it is read. Its key is the one
    /// of SettingKeysToKeepWithinSameMajorVersion that no other setting here uses; it stands
    /// between HasShownTourPopUpDialog and VersionAtLastPing, where build A keeps InstanceGuid.
    /// </summary>
    public static Guid InstanceGuid
    {
      get
      {
        Guid id;
        if (Guid.TryParse(Store[wxDc.FxDB.bJku(384716)], out id))
          return id;
        id = Guid.NewGuid();
        Store[wxDc.FxDB.bJku(384716)] = id.ToString();
        return id;
      }
    }

    /// <summary>
    /// Reading this property has a side effect: it stores the current version and returns the one
    /// stored before. A second read in the same run returns the current version, so read it once
    /// and keep the result.
    /// </summary>
    public static string VersionAtLastPing
    {
      get
      {
        var oldValue = Store[wxDc.FxDB.bJku(384744)];

        Store[wxDc.FxDB.bJku(384744)] = iNq.lN7.PTbY.ToString();

        return oldValue;
      }
    }

    public static bool CheckForUpdate
    {
      get { return Store[wxDc.FxDB.bJku(7472)] == null ? true : bool.Parse(Store[wxDc.FxDB.bJku(7472)]); }
      set { Store[wxDc.FxDB.bJku(7472)] = value.ToString(); }
    }

    public static bool IncludeBetaChannelUpdates
    {
      set { Store[wxDc.FxDB.bJku(384782)] = value.ToString(); }
    }

    public static long LastLicenseUpdateTime
    {
      get { return Store[wxDc.FxDB.bJku(384836)] == null ? 0L : long.Parse(Store[wxDc.FxDB.bJku(384836)]); }
      set { Store[wxDc.FxDB.bJku(384836)] = value.ToString(); }
    }

    public static long LicenseActivated
    {
      set { Store[wxDc.FxDB.bJku(384882)] = value.ToString(); }
    }

    public static long LastUpdateCheckTime
    {
      get { return Store[wxDc.FxDB.bJku(384918)] == null ? 0L : long.Parse(Store[wxDc.FxDB.bJku(384918)]); }
      set { Store[wxDc.FxDB.bJku(384918)] = value.ToString(); }
    }

    public static int LastUpdateShown
    {
      get { return Get<int>(wxDc.FxDB.bJku(384960), int.TryParse); }
      set { Store[wxDc.FxDB.bJku(384960)] = value.ToString(); }
    }

    public static long LastUpdateShownTime
    {
      get { return Get<long>(wxDc.FxDB.bJku(384994), long.TryParse); }
      set { Store[wxDc.FxDB.bJku(384994)] = value.ToString(); }
    }

    public static int LastUpdateSkipped
    {
      get { return Get<int>(wxDc.FxDB.bJku(385036), int.TryParse); }
      set { Store[wxDc.FxDB.bJku(385036)] = value.ToString(); }
    }

    public static long LastUpdateSkippedTime
    {
      get { return Get<long>(wxDc.FxDB.bJku(385074), long.TryParse); }
      set { Store[wxDc.FxDB.bJku(385074)] = value.ToString(); }
    }

    public static long DownloadUpdateTime
    {
      get { return Get<long>(wxDc.FxDB.bJku(385108), long.TryParse); }
      set { Store[wxDc.FxDB.bJku(385108)] = value.ToString(); }
    }

    public static bool CompletedGettingStarted
    {
      set { Store[wxDc.FxDB.bJku(385148)] = value.ToString(); }
    }

    public static bool HasShownScreenRecordingWarning
    {
      get { return Get<bool>(wxDc.FxDB.bJku(385198), bool.TryParse); }
      set { Store[wxDc.FxDB.bJku(385198)] = value.ToString(); }
    }

    #endregion
  }
}
