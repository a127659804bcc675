/*
 * Loads each signed-in account's library files in the background and shows them as shortcut items
 * grouped under each login. OnRefreshRequested starts one load per signed-in login and tracks it
 * in loginHandling, while it and Current_AccountLoginInfoChanged drop the caches and items of
 * logins that are gone or signed out. StartLoadingLibraries builds the node list through
 * LoadLibraryNodes and stores it in libCachesPerUser. When the list changed, it calls Vj1D and
 * then nj1H through B7o.O78.jq5V().MF7g. Failed loads pool an address, and the pool is shown in
 * one tip after the last running load ends.
 */
namespace bx0
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Text;
  using System.Threading.Tasks;
  using Quaratia.Platform;
  using Quaratia.Platform.WindowlessControls;
  using Kxm;
  using Lraj;
  using mvO;
  using PxP;
  using Qw3;
  using Rf4;
  using zXg;

  public class PxQ : MWv.HWh
  {
    #region Fields

    /// <summary>
    /// Node lists keyed by user id, written by the background loads and read by nj1H and dj1V.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, List<Cv7.raQ>> libCachesPerUser;
    /// <summary>
    /// Load task per login id; a task that has not completed stops OnRefreshRequested from starting
    /// a second load for that login.
    /// </summary>
    private readonly ConcurrentDictionary<int, Task> loginHandling;
    /// <summary>
    /// Failed-load addresses keyed by login sid, gathered while loads run and drained only once
    /// loginHandling is empty.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, string> loginTheadErrorsPool;
    /// <summary>
    /// Addresses already shown in a tip, keyed by sid; a failure with the same address is not
    /// pooled again until a successful load or Vj1D removes the entry.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, string> needPopupLoginErrors;

    #endregion


    public PxQ()
    {
      eraw.uYtZJ6();

      // The collections are created before the handlers below are registered, because both
      // handlers read them.
      this.libCachesPerUser = new ConcurrentDictionary<Guid, List<Cv7.raQ>>();
      this.loginHandling = new ConcurrentDictionary<int, Task>();
      this.loginTheadErrorsPool = new ConcurrentDictionary<Guid, string>();
      this.needPopupLoginErrors = new ConcurrentDictionary<Guid, string>();

      this.zY5h(true);
      this.sYye(true);
      this.kYyQ(true);
      this.mYyl(15);
      this.XYy3(400.0);

      this.IYJS(this.OnRefreshRequested);
      n7l.f7j.oqPK(new W72.E7C(this.Current_AccountLoginInfoChanged));
      this.DYFa(DfF.nf1.i2JE(fraD.xraI.qESJ(53228)));
      this.BY5F(ControlSize.Regular);
      this.uY5R().eYip = new irxv.srxh(0, 0);
    }

    #region Methods

    /// <summary>
    /// With a login key, only that login's cache and items go; without one, every cached user whose
    /// login is missing or signed out is cleaned up, and items are removed only when a cache entry
    /// was actually removed.
    /// </summary>
    private void Current_AccountLoginInfoChanged(object sender, T7w.F7W e)
    {
      var loginKey = e.NqT2();
      if (loginKey.HasValue)
      {
        var login = n7l.f7j.dqTy(loginKey.Value);
        if (!this.libCachesPerUser.TryRemove(login.UserId, out _))
          return;
        this.Vj1D(login.UserId);
        return;
      }

      // The keys are copied with ToList so entries can be removed during the loop.
      foreach (var loginId in this.libCachesPerUser.Keys.ToList())
      {
        var login = n7l.f7j.bqTl(loginId);
        if (login != null && login.IsLoggedIn())
          continue;
        if (!this.libCachesPerUser.TryRemove(loginId, out _))
          continue;
        this.Vj1D(loginId);
      }
    }

    private void OnRefreshRequested(object sender, B5z.g5l e)
    {
      var accountLogins = n7l.f7j.hqZa();
      foreach (var login in accountLogins)
        if (login.IsLoggedIn())
        {
          // A running task is left alone, while a completed one leads to a new load for that
          // login.
          if (this.loginHandling.TryGetValue(login.GetId(), out var task))
            if (!task.IsCompleted)
              continue;
          this.loginHandling.TryAdd(login.GetId(), this.StartLoadingLibraries(login));
        }
        else
        {
          this.loginHandling.TryRemove(login.GetId(), out _);
          if (this.libCachesPerUser.TryRemove(login.UserId, out _))
            this.Vj1D(login.UserId);
        }
    }

    private Task StartLoadingLibraries(Quaratia.User login)
    {
      // Runs on the thread pool, and the finally block removes the login's task entry whatever
      // happens, so a later refresh can start a new load.
      return Task.Run(() =>
      {
        try
        {
          // An empty UserId is filled in by RefreshUserDetails first; if it is still empty or the login is no
          // longer signed in, nothing is loaded.
          if (login.UserId == Guid.Empty)
          {
            login.RefreshUserDetails();
            if (!login.IsLoggedIn() || login.UserId == Guid.Empty)
              return;
          }

          // The id is captured so that a result finishing after a sign-out or user switch is
          // thrown away instead of cached under the wrong user.
          var loginUserId = login.UserId;
          var result = this.LoadLibraryNodes(login);

          if (!login.IsLoggedIn() || login.UserId != loginUserId)
          {
            return;
          }

          this.libCachesPerUser.TryGetValue(loginUserId, out var old);
          this.libCachesPerUser[loginUserId] = result;
          // On a first load old is null and is compared with an empty list, so an empty first
          // result rebuilds nothing; items are rebuilt only when the sequences differ under raQ's
          // equality.
          if (!result.SequenceEqual(old ?? new List<Cv7.raQ>()))
          {
            B7o.O78.jq5V().MF7g(() =>
            {
              // Inside one batch, the user's old items are removed before the current cache is
              // inserted.
              using var batch = this.cYUy(true);
              this.Vj1D(loginUserId);
              this.nj1H(loginUserId);
            }, true);
          }
        }
        catch (Exception ex)
        {
          // On failure the cache entry is dropped, the user's items are removed and the exception
          // is logged with the current stack.
          this.libCachesPerUser.TryRemove(login.UserId, out _);

          B7o.O78.jq5V().MF7g(() =>
          {
            using var batch = this.cYUy(true);
            this.Vj1D(login.UserId);
          }, true);
          Logger.Write(RXS.T2dI(RXS.b2d1(ex, new StackTrace())));
        }
        finally
        {
          this.loginHandling.TryRemove(login.GetId(), out _);

          // Reporting waits until no load is left, so several failing logins give a single tip
          // with one line per address. Each reported address is copied to needPopupLoginErrors to
          // keep it from being pooled again.
          if (this.loginHandling.IsEmpty)
            if (!this.loginTheadErrorsPool.IsEmpty)
            {
              var errors = new StringBuilder();
              foreach (var error in this.loginTheadErrorsPool)
              {
                errors.AppendLine(error.Value);
                this.needPopupLoginErrors[error.Key] = error.Value;
              }

              this.loginTheadErrorsPool.Clear();

              B7o.O78.jq5V().MF7g(() => { this.ShowLoadFailedTip(errors.ToString()); }, true);
            }
        }
      });
    }

    private void ShowLoadFailedTip(string errors)
    {
      // The tip is anchored at the point HYUR returns for the control's width and top.
      var position = this.HYUR(new irxv.srxh(this.Width, this.Top));

      var tipConfig = new dC8.FCa(DfF.nf1.i2JE(fraD.xraI.qESJ(202798)), errors, 300,
        PopupShape.Normal);
      tipConfig.hqzQ(true);
      tipConfig.RqzA(true);
      tipConfig.bqzs(false);
      tipConfig.AqzR(3);
      tipConfig.Show(position);
    }

    private List<Cv7.raQ> LoadLibraryNodes(Quaratia.User a)
    {
      var result = new List<Cv7.raQ>();
      // Asks Cv7.z7mE for the tree of Lib and TeamLib shortcuts. On success, the tree is flattened
      // depth first, only File nodes are kept (the root too when it is a file) and the sid's
      // reported error is cleared. On failure, the list stays empty.
      if (Cv7.z7mE(a, out var rootInfo, out var shortcutBaseFolderId, true,
            new[] { ShortcutFileType.Lib, ShortcutFileType.TeamLib }))
      {
        if (rootInfo.Any())
        {
          var root = this.CreateNode(rootInfo, null, out var children);
          if (root.Type == Cv7.raQ.NodeType.File)
            result.Add(root);

          result.AddRange(this.CreateChildNodes(children, root).Where(node => node.Type == Cv7.raQ.NodeType.File));
        }

        this.needPopupLoginErrors.TryRemove(a.GetSid(), out _);
      }
      else
      {
        string APIUrl;
        // The address is Host plus shortcutBaseFolderId when D2qK returns false for that id,
        // otherwise Host alone.
        if (!hUM.aUs.D2qK(shortcutBaseFolderId))
          APIUrl = string.Concat(a.Host, fraD.xraI.qESJ(35694), shortcutBaseFolderId);
        else
          APIUrl = a.Host;
        if (!this.needPopupLoginErrors.TryGetValue(a.GetSid(), out var cacheUrl) || cacheUrl != APIUrl)
        {
          this.loginTheadErrorsPool.TryAdd(a.GetSid(), APIUrl);
        }
      }

      return result;
    }

    public IEnumerable<kwG> Aj1W()
    {
      // dj1V relies on this: cached libraries are inserted only while no item has a marker and no
      // ShortcutItem is active.
      return this.Items.Where(i => sCQ.KCm.HasMarker(i) || (i is ShortcutItem lib && lib.GetIsActive()));
    }

    public IEnumerable<ShortcutItem> Hj1w()
    {
      return this.Items.OfType<ShortcutItem>().Where(i => !i.GetIsActive());
    }

    public bool aj1M(string item)
    {
      return this.Hj1w().Any(i => i.Text == item);
    }

    /// <summary>
    /// With null info a plain item is added. Otherwise the name has a text built around info.COh2
    /// removed. The item gets the image_holder link when shared, the cloud link when zOL8 returns
    /// true and no link in any other case.
    /// </summary>
    public void Wj1a(string name, string key, Abw.NbW.CZ3 info)
    {
      if (info == null)
      {
        this.zYS4(new ShortcutItem(name));
        return;
      }

      var libItem = new ShortcutItem(name.Replace(fraD.xraI.qESJ(53272) + info.COh2 + fraD.xraI.qESJ(22070), ""))
      {
        Location = info.COh2,
        FileType = info.WOhO,
        FilePath = info.xOhG,
        IsShared = info.IOh7,
        Url = key,
        ToolTip = info.qOhj
      };

      if (info.IOh7)
      {
        libItem.AddLink(t7O.c77.image_holder);
      }
      else if (info.zOL8())
      {
        libItem.AddLink(t7O.c77.cloud);
      }

      this.zYS4(libItem);
    }

    public void nj1H(Guid userId)
    {
      if (!this.libCachesPerUser.TryGetValue(userId, out var rootNodeList))
        return;

      // Only cached nodes whose LOw4 location matches no inactive shortcut item are inserted.
      var newLibs = rootNodeList.Where(lib => !this.Hj1w().Any(item => item.Location == lib.LOw4())).ToList();
      if (!newLibs.Any())
        return;

      var login = n7l.f7j.bqTl(userId);
      if (login == null || !login.IsLoggedIn())
        return;
      using var batch = this.cYUy(true);
      // The login's group goes before the first login item whose id is at least this login's id,
      // otherwise at the end. For example, with groups for ids 1 and 3, id 2 lands just before the
      // item for 3.
      var pos = this.Items.ToList().FindIndex(i => i is KxM.uxs loginItem && loginItem.SFNR().GetId() >= login.GetId());
      if (pos == -1)
        pos = this.Items.Count();
      // The login item goes first, and pos++ then places each library item after it in list order.
      this.VY5u().InsertItem(pos++, new KxM.uxs(login));
      foreach (var libNode in newLibs)
      {
        var item = new ShortcutItem(libNode.Text.Replace(string.Concat(fraD.xraI.qESJ(22062), libNode.LOw4(), fraD.xraI.qESJ(22070)), ""))
        {
          Location = libNode.LOw4(),
          FileType = libNode.EOw5(),
        };
        item.SetIsActive(true);
        item.SetUser(login);
        item.FilePath = libNode.Text;
        // The host is prefixed only when Y2qf returns true for it.
        item.ToolTip = hUM.aUs.Y2qf(login.Host)
          ? string.Concat(login.Host, fraD.xraI.qESJ(29808), libNode.LOw4())
          : libNode.LOw4();

        var newItem = item;
        newItem.AddLink(t7O.c77.cloud_download);
        Quaratia.Platform.Controls.ControlExtensions.SetProperty<bool>(newItem, wWE.mWT.DYJs, true);
        this.VY5u().InsertItem(pos++, newItem);
      }

      this.RefreshLibraryLayout();
    }

    public void dj1V()
    {
      if (this.Aj1W().Any())
        return;

      foreach (var userId in this.libCachesPerUser.Keys)
        this.nj1H(userId);
    }

    public void Vj1D(Guid userId)
    {
      // An empty id is ignored. Every Px4 item with a matching UserId is removed in one batch, and
      // the layout is refreshed only if something was removed.
      if (userId == Guid.Empty)
        return;
      this.needPopupLoginErrors.TryRemove(userId, out _);

      var placeholders = this.Items.Where(i => i is Px4 userItem && userItem.UserId == userId)
        .ToList();
      if (placeholders.Count == 0)
        return;

      using var batch = this.cYUy(true);
      foreach (var item in placeholders)
        this.VY5u().RemoveItem(item);
      this.RefreshLibraryLayout();
    }

    private void RefreshLibraryLayout()
    {
      // Nothing happens when vY5e returns false; the filter from EYFP is reapplied only when Y2qf
      // accepts it, and then eFxG runs.
      if (!this.vY5e())
        return;
      if (hUM.aUs.Y2qf(this.EYFP()))
        this.VY5u().Filter(this.EYFP(), false);
      this.eFxG();
    }

    private Cv7.raQ CreateNode(hdO.ydF<string, object> a, jVJ.OVo parent, out object children)
    {
      // The presence of a children entry makes the node a Folder. The indent is 0 for a root and
      // the parent's indent plus 1 otherwise.
      var hasChildren = a.TryGetValue(fraD.xraI.qESJ(53278), out children);
      var text = a[fraD.xraI.qESJ(53298)] as string;
      var nodeId = a[fraD.xraI.qESJ(53306)] as string;

      var node = new Cv7.raQ(text, nodeId, hasChildren ? Cv7.raQ.NodeType.Folder : Cv7.raQ.NodeType.File);
      node.sFmv(parent);
      node.Indent = parent == null ? 0 : parent.Indent + 1;

      var dzty = a.TryGetValue(fraD.xraI.qESJ(53318), out var dzar) ? dzar as string : "";
      // A missing, non-string or unparsable type becomes ShortcutFileType.Unknown.
      if (hUM.aUs.Y2qf(dzty) && Enum.TryParse<ShortcutFileType>(dzty, out var dz))
      {
        node.FOwy(dz);
      }
      else
      {
        node.FOwy(ShortcutFileType.Unknown);
      }

      return node;
    }

    private IEnumerable<Cv7.raQ> CreateChildNodes(object a, Cv7.raQ parent)
    {
      var result = new List<Cv7.raQ>();
      // Only a List<object> is expanded, and entries that are not hdO.ydF dictionaries are
      // skipped.
      if (a is List<object> children)
      {
        var temp = new List<Cv7.raQ>();
        var childrenDict = new Dictionary<Cv7.raQ, object>();
        foreach (var o in children)
        {
          if (o is hdO.ydF<string, object> info)
          {
            var node = this.CreateNode(info, parent, out var childrenO);
            childrenDict.Add(node, childrenO);
            temp.Add(node);
          }
        }

        // Siblings are sorted with raQ's default ordering and each is followed by its own
        // descendants. If A sorts before B and A has child A1, the output is A, A1, B.
        temp.Sort();

        foreach (var c in temp)
        {
          result.Add(c);
          result.AddRange(this.CreateChildNodes(childrenDict[c], c));
        }
      }

      return result;
    }

    #endregion
  }
}
