/*
 * Manages one workspace connection to a remote server. It holds the current workspace account
 * object and an optional override login, resolves the active login from them, and builds workspace
 * URLs from that login's host and the stored shortcut. DownloadWorkspace and Connect request the
 * server's workspace map, compare it with any stored map, and fetch, update or skip content before
 * saving host, email and other settings. Static path helpers split, join, strip and prefix
 * slash-separated path arrays around the three RootFolders names. StartUpdate and SyncNow share
 * one static UpdateTask under SyncRoot, so a new refresh task is only started when none is
 * recorded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace AwX
{
  public partial class Lwp
  {
    /// <summary>
    /// Static lock shared by all instances; StartUpdate and SyncNow read or set UpdateTask only
    /// while holding it.
    /// </summary>
    private static readonly object SyncRoot = new object();
    private jwP.uwl currentAccount;
    private Hvl.kvr overrideAccount;
    private readonly global::Events.WeakEvent<Messaging.MessageEventArgs> messageHandlers;
    private bool suppressMessages;
    /// <summary>
    /// The PrefixFirstRoot, PrefixSecondRoot and PrefixThirdRoot helpers prepend these same three
    /// values in this order, and the path helpers below test a path's first element against this
    /// array.
    /// </summary>
    public static readonly string[] RootFolders = { wxDc.FxDB.bJku(400382), wxDc.FxDB.bJku(362770), wxDc.FxDB.bJku(361778) };
    private bool isSyncing;
    private Task<bool> pendingTask;
    private static readonly object CacheLock;
    /// <summary>
    /// Shared by every instance: StartUpdate stores a new refresh task here only when it is null,
    /// and SyncNow waits on whatever task it holds.
    /// </summary>
    private static Task<bool> UpdateTask;
    private readonly global::Events.WeakEvent<S2p.ValueEventArgs<int>> intervalChangedHandlers;
    private int updateInterval;
    private bool? fullSyncRequested;
    private static readonly sPO.LPv<string, ValueTypes.ValuePair<byte[], DateTime>?> DownloadCache;
    private static readonly ConcurrentDictionary<string, Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo> Sessions = new ConcurrentDictionary<string, Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo>();
    private static Lwp Instance;

    static Lwp()
    {
      Lwp.CacheLock = new object();
      Lwp.DownloadCache = new sPO.LPv<string, ValueTypes.ValuePair<byte[], DateTime>?>();
    }

    public Lwp()
    {
      VxDz.txDm.oWct5B();
      this.messageHandlers = new global::Events.WeakEvent<Messaging.MessageEventArgs>();
      this.intervalChangedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<int>>();
      // Assigned to the field rather than the property, so constructing an instance raises no
      // UpdateIntervalChanged event.
      this.updateInterval = 30000;
    }

    private jwP.uwl CurrentAccount
    {
      get => this.currentAccount;
      set => this.currentAccount = value;
    }

    public Mwc.ProjectPublishSettings GreetingResponse
    {
      get
      {
        jwP.uwl account = this.CurrentAccount;
        return account == null ? null : account.Lsnp();
      }
    }

    public virtual Hvl.kvr OverrideAccount
    {
      get => this.overrideAccount;
      set => this.overrideAccount = value;
    }

    /// <summary>
    /// Precondition: CurrentAccount must be non-null.
    /// </summary>
    public string GetValdeRoServer()
    {
      return this.CurrentAccount.Lsnp().ValdeRoServer;
    }

    /// <summary>
    /// The override login wins whenever it is set; otherwise the host resolved from the current
    /// settings is used, and null comes back when neither exists.
    /// </summary>
    public Hvl.kvr GetActiveAccount()
    {
      Hvl.kvr account = this.OverrideAccount;
      if (account != null)
        return account;
      Mwc.ProjectPublishSettings response = this.GreetingResponse;
      return response == null ? null : response.ResolvePublishHost();
    }

    public bool HasLogin(bool allowRelogin = true) => Lwp.IsLoggedIn(this.GetActiveAccount(), allowRelogin);

    /// <summary>
    /// A null account is never logged in. Otherwise HvQv() must be true unless allowRelogin is set,
    /// so HasLogin(false) requires HvQv() while HasLogin() accepts any non-null account.
    /// </summary>
    private static bool IsLoggedIn(object account, bool allowRelogin) => account != null && (((Hvl.kvr) account).HvQv() || allowRelogin);

    public void Reset() => this.CurrentAccount = null;

    public static string JoinPath(object paths) => global::MelsaVan.StringExtensions.JoinWith((IEnumerable<string>) paths, '/');

    /// <summary>
    /// Plain string.Split, so "a/b" gives ["a","b"] and an empty string gives a one-element array
    /// holding "".
    /// </summary>
    public static string[] SplitPath(object path) => ((string) path).Split('/');

    public event gwi.kwy Message
    {
      add => this.messageHandlers.Add(value, true);
      remove => this.messageHandlers.Remove(value);
    }

    protected void OnMessage(Messaging.MessageEventArgs message)
    {
      // Suppressed messages are dropped, not queued for later.
      if (this.suppressMessages)
        return;
      this.messageHandlers.Raise(this, message);
    }

    public Disposables.DisposableAction CreateProgressTask() => Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.esSH), this.suppressMessages);

    private void ReportProgress() => this.OnMessage(new Messaging.MessageEventArgs(new Dwr.ProviderMessage(Quaratia.Platform.Storage.RevisionTracking.ProviderMessageType.ProgressMessage, "")));

    /// <summary>
    /// XORs the two GUIDs byte by byte, so the result is the same for (a, b) and (b, a), and
    /// combining the result with b again yields a.
    /// </summary>
    private static string CombineGuids(Guid a, Guid b)
    {
      byte[] a1 = a.ToByteArray(), a2 = b.ToByteArray(), numArray = new byte[16];
      for (int index = 0; index < numArray.Length; ++index)
        numArray[index] = (byte) ((int) a1[index] ^ (int) a2[index]);
      return new Guid(numArray).ToString();
    }

    public Task<iw1.bw5> GetWorkspaceInfoAsync()
    {
      // Returns a null Task, not a completed one, when there are no settings, no login that passes
      // HvQv(), or an empty shortcut; callers must check for null before awaiting.
      if (this.GreetingResponse == null || !this.HasLogin(false) || !global::MelsaVan.StringExtensions.IsNotEmpty(this.GreetingResponse.Shortcut))
        return (Task<iw1.bw5>) null;
      return Task.Factory.StartNew<iw1.bw5>(new Func<iw1.bw5>(this.WsSF));
    }

    /// <summary>
    /// Performs a blocking request with the login's token cookie and reads four fields from the
    /// JSON "data" object. An empty info object is returned when the stream or data is null.
    /// </summary>
    private static iw1.bw5 ReadWorkspaceInfo(object a, object b)
    {
      iw1.bw5 bw5 = new iw1.bw5();
      HttpWebRequest request = (HttpWebRequest) a;
      // The token cookie needs a container to be added to.
      if (request.CookieContainer == null)
        request.CookieContainer = new CookieContainer();
      Ewx.Rws.AddTokenCookie(request.CookieContainer, (Hvl.kvr) b);
      using (WebResponse response = request.GetResponse())
      {
        using (Stream responseStream = response.GetResponseStream())
        {
          if (responseStream != null)
          {
            sPO.LPv<string, object> data = Newtonsoft.Json.JsonConvert.DeserializeObject<Quaratia.Platform.Configuration.ResponseObject<sPO.LPv<string, object>>>(new StreamReader(responseStream).ReadToEnd())?.data;
            if (data != null)
            {
              bw5.IsUserOnly = new bool?((bool) data[wxDc.FxDB.bJku(400074)]);
              bw5.AutoGenUrl = data[wxDc.FxDB.bJku(151052)] as string;
              bw5.Nsnk(data[wxDc.FxDB.bJku(74476)] as string);
              bw5.WorkspaceName = data[wxDc.FxDB.bJku(312080)] as string;
            }
          }
        }
      }
      return bw5;
    }

    public bool SwitchAccount(
      Hvl.kvr account,
      out string msg)
    {
      msg = "";
      // Asks osSo to validate the new login against the current shortcut before anything local is
      // changed, so a failed check leaves the settings untouched.
      Quaratia.Platform.Configuration.RpResponseObject<ValueTypes.ValuePair<string, Quaratia.Platform.ShortcutFileType>?> rpResponseObject = Lwp.osSo(account, this.CurrentAccount.Lsnp().Shortcut);
      if (!rpResponseObject.success)
      {
        // The server's own error text is preferred; only when it is null is a message built from
        // the error type and shortcut.
        msg = rpResponseObject.errorMessage ?? global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(rpResponseObject.ErrorType, "", this.CurrentAccount.Lsnp().Shortcut);
        return false;
      }
      this.CurrentAccount.Lsnp().ValdeRoServer = account.Host;
      this.CurrentAccount.Lsnp().ValdeRoLoginEmail = account.Email;
      this.CurrentAccount.Lsnp().PublishHost = account;
      this.CurrentAccount.Lsnp().Save();
      return true;
    }

    /// <summary>
    /// Host, a fixed segment, the shortcut and a suffix are concatenated; WorkspaceAlternateUrl
    /// differs only in the suffix. Both need an active login and settings.
    /// </summary>
    public string WorkspaceUrl => this.GetActiveAccount().Host + wxDc.FxDB.bJku(164446) + this.GreetingResponse.Shortcut + wxDc.FxDB.bJku(400098);

    public string WorkspaceAlternateUrl => this.GetActiveAccount().Host + wxDc.FxDB.bJku(164446) + this.GreetingResponse.Shortcut + wxDc.FxDB.bJku(164476);

    public string ShortcutUrl => this.GetActiveAccount().Host + wxDc.FxDB.bJku(164498) + this.GreetingResponse.Shortcut;

    public void MarkFileChanged(Guid fileId, DateTime? modified)
    {
    }

    private static jwP.uwl LoadAccount(object store)
    {
      jwP.uwl account = new jwP.uwl((GVD.dVe) store);
      account.Ysnf();
      // The resolved host is discarded here; the call is made for its effect on the settings
      // object.
      account.Lsnp().ResolvePublishHost();
      return account;
    }

    /// <summary>
    /// Fetches the server map for spaceId into a store opened on the given file. When the server
    /// reports a revision equal to the stored one and the stored map is not out of date, nothing
    /// changes. Otherwise the map is updated, or the whole workspace is fetched when no map exists,
    /// and the new map is written back. Failures return false with msg set, and fromRevision is the
    /// server's second payload value.
    /// </summary>
    public static bool DownloadWorkspace(
      object account,
      object spaceId,
      object file,
      bool isReLogin,
      out string msg,
      out string fromRevision)
    {
      msg = "";
      fromRevision = "";
      try
      {
        // File.Create truncates any existing file, and the file is created even when the login
        // check below fails.
        using (GVD.dVe store = new GVD.dVe(File.Create((string) file), Quaratia.IO.AccessMode.ReadWrite, false))
        {
          if (!Lwp.IsLoggedIn(account, isReLogin))
            return false;
          string[] strArray = new string[1]
          {
            wxDc.FxDB.bJku(400118)
          };
          Lwp.KxC2 map1 = store.tTgZ(strArray) ? jwP.uwl.Osn5(strArray, store) : (Lwp.KxC2) null;
          string lwpUrl = wxDc.FxDB.bJku(400138);
          sPO.LPv<string, string> lpv = new sPO.LPv<string, string>();
          lpv.Add(wxDc.FxDB.bJku(50978), (string) spaceId);
          lpv.Add(wxDc.FxDB.bJku(50964), ((Hvl.kvr) account).Token);
          // The stored revision and out-of-date flag are sent so the server can answer relative to
          // them; without a stored map a fixed default revision and "True" are sent.
          lpv.Add(wxDc.FxDB.bJku(400172), (map1 != null ? map1.Revision.ToString() : (string) null) ?? wxDc.FxDB.bJku(400192));
          lpv.Add(wxDc.FxDB.bJku(400200), (map1 != null ? map1.OutDate.ToString() : (string) null) ?? true.ToString());
          lpv.Add(wxDc.FxDB.bJku(400218), true.ToString());
          Quaratia.Platform.Configuration.RpResponseObject<ValueTypes.ValuePair<Lwp.KxC2, string>?> rpResponseObject = Ewx.Rws.SendApiRequest<ValueTypes.ValuePair<Lwp.KxC2, string>?>(lwpUrl, lpv, (Hvl.kvr) account, wxDc.FxDB.bJku(395946), isReLogin, true, false, null, false, null);
          if (!rpResponseObject.success || !rpResponseObject.Payload.HasValue)
          {
            msg = rpResponseObject.message;
            return false;
          }
          ValueTypes.ValuePair<Lwp.KxC2, string> sPq = rpResponseObject.Payload.Value;
          Lwp.KxC2 first = sPq.First;
          fromRevision = sPq.Second;
          // A null map in a successful response counts as success with nothing to write.
          if (first == null)
            return true;
          if (map1 != null)
          {
            if (first.Revision == map1.Revision && !map1.OutDate)
              return true;
            jsSI(store, first, map1);
            // Each path yielded by iTuS over the old and new map paths is removed from the store.
            foreach (string[] localPath in Wgh.zgc.iTuS<string[]>(map1.Paths, first.Paths))
              store.Delete(localPath, false);
          }
          else
            bsSZ(account, first, store, spaceId, false, null, null);
          // Stored at the same one-element path that the next call reads as map1.
          jwP.uwl.PsnV(first, strArray, store);
        }
        return true;
      }
      catch (Exception ex)
      {
        // Prefers the message of global::MelsaVan.Valdero.ValderoException errors. Otherwise it keeps any message already set, falling
        // back to the inner exception of an AggregateException.
        if (ex is global::MelsaVan.Valdero.ValderoException suL)
          msg = suL.Message;
        else if (global::MelsaVan.StringExtensions.IsEmpty(msg))
          msg = (ex is AggregateException ? ex.InnerException?.Message : (string) null) ?? ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Connect needs both arguments despite their null defaults. OverrideAccount is set for the
    /// duration so GetActiveAccount resolves to the given login while the map is fetched and
    /// content downloaded. A null map returns early with CurrentAccount unchanged.
    /// </summary>
    public void Connect(
      GVD.dVe store,
      Hvl.kvr account = null,
      string spaceId = null)
    {
      if (account == null || spaceId == null)
        throw new Exception(wxDc.FxDB.bJku(400236));
      this.OverrideAccount = account;
      Lwp.KxC2 map2 = xsSE(true, account, spaceId, wxDc.FxDB.bJku(400192));
      if (map2 == null)
        return;
      jwP.uwl workspace = new jwP.uwl(store);
      workspace.Vsnn(map2);
      workspace.ksn6(map2);
      workspace.Usnj(map2);
      this.CurrentAccount = workspace;
      bsSZ(account, map2, this.CurrentAccount.xsne(), spaceId, true, this.CurrentAccount, new Lg5.Ogg(this.ReportProgress));
      // A fresh GUID on every successful connect.
      this.CurrentAccount.Lsnp().InstanceGuid = Guid.NewGuid();
      this.CurrentAccount.Lsnp().Shortcut = spaceId;
      this.CurrentAccount.Lsnp().ValdeRoServer = account.Host;
      this.CurrentAccount.Lsnp().ValdeRoLoginEmail = account.Email;
      this.CurrentAccount.Lsnp().Save();
      this.CurrentAccount.ysn9();
      // Assigned after Save and ysn9, so it is not part of that Save call.
      this.CurrentAccount.Lsnp().PublishHost = account;
      this.OverrideAccount = null;
    }

    /// <summary>
    /// If no element matches a root name, the same array instance is returned. Otherwise everything
    /// after the first matching root is copied: if GT4Z gives 1 for a four-element array, the
    /// result has 4 - 2 = 2 elements starting at index 2.
    /// </summary>
    public static string[] StripRootFolder(object paths)
    {
      IEnumerable<string> source = Wgh.zgc.Intersect<string>((IEnumerable<string>) paths, Lwp.RootFolders);
      if (!Wgh.zgc.PTqx<string>(source))
        return (string[]) paths;
      int index = Wgh.zgc.GT4Z<string>((IEnumerable<string>) paths, Wgh.zgc.First<string>(source));
      string[] strArray = new string[((Array) paths).Length - (index + 1)];
      Array.Copy((Array) paths, index + 1, strArray, 0, strArray.Length);
      return strArray;
    }

    private static string[] Prepend(object root, object paths)
    {
      string[] destinationArray = new string[((Array) paths).Length + 1];
      destinationArray[0] = (string) root;
      Array.Copy((Array) paths, 0, destinationArray, 1, ((Array) paths).Length);
      return destinationArray;
    }

    public static string[] PrefixFirstRoot(object paths) => Lwp.Prepend(wxDc.FxDB.bJku(400382), paths);

    public static string[] PrefixSecondRoot(object paths) => Lwp.Prepend(wxDc.FxDB.bJku(362770), paths);

    public static string[] PrefixThirdRoot(object paths) => Lwp.Prepend(wxDc.FxDB.bJku(361778), paths);

    /// <summary>
    /// Fewer than two elements gives null. With R a root name, [R,"proj","f"] gives [R,"proj"],
    /// while ["proj","f"] gives ["proj"].
    /// </summary>
    public static string[] GetTopLevelPath(object paths)
    {
      string[] array = (string[]) paths;
      if (array.Length < 2)
        return null;
      if (Wgh.zgc.zT4Q<string>(Lwp.RootFolders, Wgh.zgc.First<string>(array)))
        return new string[] { array[0], array[1] };
      return new string[] { array[0] };
    }

    public static string GetItemName(object paths)
    {
      string[] array = (string[]) paths;
      if (array.Length < 2)
        return (string) null;
      // Index 1 skips a leading root name: [R,"proj"] gives "proj" and ["proj","f"] gives "proj".
      return array[Wgh.zgc.zT4Q<string>(Lwp.RootFolders, Wgh.zgc.First<string>(array)) ? 1 : 0];
    }

    public void Delete(string[] localPath, GVD.dVe store)
    {
      // Loads the account from the store on first use, so Delete works before Connect.
      if (this.CurrentAccount == null)
        this.CurrentAccount = Lwp.LoadAccount(store);
      // Existing paths are deleted with the false flag and recorded via MarkFolder and Save; other
      // paths are passed to Delete with true and leave the settings unsaved.
      if (store.tTgZ(localPath))
      {
        store.Delete(localPath, false);
        this.CurrentAccount.Lsnp().MarkFolder(localPath);
        this.CurrentAccount.Lsnp().Save();
      }
      else
        store.Delete(localPath, true);
    }

    private bool IsIdle => !this.isSyncing && this.pendingTask == null;

    public event EventHandler<S2p.ValueEventArgs<int>> UpdateIntervalChanged
    {
      add => this.intervalChangedHandlers.Add(value, true);
      remove => this.intervalChangedHandlers.Remove(value);
    }

    private void OnUpdateIntervalChanged(S2p.ValueEventArgs<int> a) => this.intervalChangedHandlers.Raise(this, a);

    public int UpdateInterval
    {
      get => this.updateInterval;
      private set
      {
        // Skips the event when the value is unchanged.
        if (this.updateInterval == value)
          return;
        this.updateInterval = value;
        this.OnUpdateIntervalChanged(new S2p.ValueEventArgs<int>(this.updateInterval));
      }
    }

    /// <summary>
    /// Waits up to 30000 ms for a shared update task. A completed task ends the sync, and a task
    /// still running after the wait is bypassed by refreshing directly. A canceled task, complete
    /// but neither successful nor faulted, returns silently. A faulted task rethrows its inner
    /// exception. Without a task the state is refreshed directly.
    /// </summary>
    private void SyncNow()
    {
      try
      {
        Task task;
        lock (Lwp.SyncRoot)
        {
          this.isSyncing = true;
          task = Lwp.UpdateTask;
        }
        if (task != null)
        {
          task.Wait(30000);
          if (task.Status == TaskStatus.RanToCompletion)
            return;
          if (!task.IsCompleted)
          {
            this.RefreshServerState();
            return;
          }
          if (!task.IsFaulted)
            return;
          throw task.Exception?.InnerException ?? new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, wxDc.FxDB.bJku(400404));
        }
        this.RefreshServerState();
      }
      finally
      {
        // Reset in finally, so IsIdle can become true again even after an exception.
        this.isSyncing = false;
      }
    }

    /// <summary>
    /// Everything runs under SyncRoot. A task is started only when none is recorded, this instance
    /// is idle and HvQv() passes. If HsNr() is true, RefreshServerState runs on the thread pool and
    /// that task is stored and returned. Otherwise BackgroundUpdate is called and null is returned,
    /// as in every other case.
    /// </summary>
    public Task<bool> StartUpdate()
    {
      lock (Lwp.SyncRoot)
      {
        if (Lwp.UpdateTask == null && this.IsIdle && this.HasLogin(false))
        {
          if (this.HsNr())
          {
            Lwp.UpdateTask = Task.Run<bool>(new Func<bool>(this.RefreshServerState));
            return Lwp.UpdateTask;
          }
          this.BackgroundUpdate(this.GetActiveAccount(), null);
        }
        return (Task<bool>) null;
      }
    }

    public Dictionary<Guid, Lwp.ExCv> FileVersions
    {
      get
      {
        jwP.uwl account = this.CurrentAccount;
        // Null when no account is loaded.
        return account == null ? (Dictionary<Guid, Lwp.ExCv>) null : account.rsnz();
      }
    }
  }
}
