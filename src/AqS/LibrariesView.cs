/*
 * Keeps a per-user cache of library file nodes that are fetched in the background, and shows them
 * as rows grouped under login header rows. When rows are invalidated, each logged-in login gets a
 * background task. The task fetches the library tree, flattens it to file nodes and swaps the
 * cache entry; if the list changed, it hands off an action that removes and re-adds that user's
 * rows. Logins that disappear or log out lose both their cache entry and their rows. Fetch
 * failures are collected and shown together in one popup once no update task is left, and a
 * message already shown is not repeated while it stays the same.
 */
namespace AqS
{
    using Quaratia.Platform;
    using Quaratia.Platform.WindowlessControls;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Threading.Tasks;

    public class LibrariesView : Af4.IfL
    {
        /// <summary>
        /// Last fetched file nodes per user id. An entry is replaced on each completed fetch and
        /// dropped on logout or on a failed fetch.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, List<Xjt.gjv.fDK>> _libraries;
        /// <summary>
        /// Running update tasks, keyed by the login's SvKd() rather than its user id. The task's
        /// own finally block removes its entry.
        /// </summary>
        private readonly ConcurrentDictionary<int, Task> _librariesUpdating;
        /// <summary>
        /// Failure messages gathered during the current batch of updates, keyed by cvKF(). They are
        /// moved to _cantGetLastUpdateViaPersist when the last task finishes.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, string> _tryingToGetLastUpdateViaPersist;
        /// <summary>
        /// Messages already shown in a popup. A new failure with identical text is not queued
        /// again; a key is cleared on a successful fetch or by jt4m.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, string> _cantGetLastUpdateViaPersist;

        public LibrariesView()
        {
            this._libraries = new ConcurrentDictionary<Guid, List<Xjt.gjv.fDK>>();
            this._librariesUpdating = new ConcurrentDictionary<int, Task>();
            this._tryingToGetLastUpdateViaPersist = new ConcurrentDictionary<Guid, string>();
            this._cantGetLastUpdateViaPersist = new ConcurrentDictionary<Guid, string>();
            this.yskr(true);
            this.Xs3l(true);
            this.Xs3Y(true);
            this.qs3b(15);
            this.xs3o(400.0);
            // Row invalidation is what triggers library refreshes.
            this.Ys1d(new EventHandler<tvx.evs>(this.LibrariesView_RowInvalidated));
            ets.AppSettings.rv2p(new svn.ActionEventHandler(this.LibrariesView_LoginsChanged));
            this.GsPM(hVv.VV2.DT1g(wxDc.FxDB.bJku(53592)));
            this.ksk8(ControlSize.Regular);
            this.AskD().isiv = new global::Geometry.Vector2D(0.0, 0.0);
        }

        private void LibrariesView_LoginsChanged(object sender, Qvm.Rvw e)
        {
            // A value here names one login that was logged out, so only that login is handled.
            // Without a value, every cached user is rechecked.
            int? logout = e.GetValue();
            if (logout.HasValue)
            {
                Hvl.kvr loggedOut = ets.AppSettings.wvF9(logout.Value);
                if (this._libraries.TryRemove(loggedOut.UserId, out _))
                {
                    this.jt4m(loggedOut.UserId);
                }
                return;
            }

            // Keeps cached users whose login still exists and passes HvQv(); the rest lose their
            // cache entry and rows.
            foreach (Guid userId in Wgh.zgc.ITqD<Guid>(this._libraries.Keys))
            {
                Hvl.kvr login = ets.AppSettings.BvFC(userId);
                if (login != null && login.HvQv())
                {
                    continue;
                }
                // Rows are removed only when a cache entry was actually present.
                if (this._libraries.TryRemove(userId, out _))
                {
                    this.jt4m(userId);
                }
            }
        }

        private void LibrariesView_RowInvalidated(object sender, tvx.evs e)
        {
            foreach (Hvl.kvr login in ets.AppSettings.Jv2h())
            {
                if (login.HvQv())
                {
                    Task task;
                    // A new update starts when none is recorded or the recorded one has finished.
                    // The task already runs once UpdateLibraryAsync is called; TryAdd only records
                    // it.
                    if (!this._librariesUpdating.TryGetValue(login.SvKd(), out task) || task.IsCompleted)
                    {
                        this._librariesUpdating.TryAdd(login.SvKd(), this.UpdateLibraryAsync(login));
                    }
                }
                else
                {
                    // A login that fails HvQv() stops being tracked and loses its cached libraries
                    // and rows.
                    this._librariesUpdating.TryRemove(login.SvKd(), out _);
                    if (this._libraries.TryRemove(login.UserId, out _))
                    {
                        this.jt4m(login.UserId);
                    }
                }
            }
        }

        private Task UpdateLibraryAsync(Hvl.kvr login)
        {
            // Runs on the thread pool. All row changes are passed to AClZ as delegates instead of
            // being made here.
            return Task.Run(delegate
            {
                try
                {
                    try
                    {
                        // An empty user id triggers dvKI() first. If the login is still not valid
                        // or still has no id, nothing is fetched.
                        if (login.UserId == Guid.Empty)
                        {
                            login.dvKI();
                            if (!login.HvQv() || login.UserId == Guid.Empty)
                            {
                                return;
                            }
                        }
                        // The id is captured before the fetch so that a result for a login that
                        // changed or became invalid meanwhile is discarded.
                        Guid userId = login.UserId;
                        List<Xjt.gjv.fDK> shallowNode = this.GetLibraryNodes(login);
                        if (!login.HvQv() || login.UserId != userId)
                        {
                            return;
                        }
                        List<Xjt.gjv.fDK> libraryNode;
                        // The previous list is read before being overwritten so the two can be
                        // compared. A missing previous list counts as empty, so a first fetch that
                        // returns nothing causes no row update.
                        this._libraries.TryGetValue(userId, out libraryNode);
                        this._libraries[userId] = shallowNode;
                        if (!Wgh.zgc.lTqC<Xjt.gjv.fDK>(shallowNode, libraryNode ?? new List<Xjt.gjv.fDK>()))
                        {
                            AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(delegate
                            {
                                // Removing and then re-adding inside one update scope rebuilds
                                // that user's rows in a single batch.
                                using (this.BeginUpdateScope(true))
                                {
                                    this.jt4m(userId);
                                    this.Kt4v(userId);
                                }
                            }), true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any exception the cache entry and rows for the user are dropped, and
                        // the exception is logged wrapped with the current stack trace.
                        this._libraries.TryRemove(login.UserId, out _);
                        AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(delegate
                        {
                            using (this.BeginUpdateScope(true))
                            {
                                this.jt4m(login.UserId);
                            }
                        }), true);
                        UVR.EV6.nTiJ(Errors.ExceptionExtensions.ToDetailedString(Errors.ExceptionExtensions.Wrap(ex, new StackTrace())));
                    }
                }
                finally
                {
                    // Runs on every path, including the early returns, so a login is never left
                    // marked as updating.
                    this._librariesUpdating.TryRemove(login.SvKd(), out _);
                    // The popup appears only after the last running update ends, so failures from
                    // one refresh round are reported together.
                    if (this._librariesUpdating.IsEmpty && !this._tryingToGetLastUpdateViaPersist.IsEmpty)
                    {
                        StringBuilder errors = new StringBuilder();
                        foreach (KeyValuePair<Guid, string> pair in this._tryingToGetLastUpdateViaPersist)
                        {
                            errors.AppendLine(pair.Value);
                            // Recording a message as shown stops the same text from being reported
                            // again on later refreshes.
                            this._cantGetLastUpdateViaPersist[pair.Key] = pair.Value;
                        }
                        this._tryingToGetLastUpdateViaPersist.Clear();
                        AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(delegate
                        {
                            // Anchors the popup at this control's right edge and top, converted to
                            // screen coordinates.
                            global::Geometry.Vector2D location = this.PointToScreen(new global::Geometry.Vector2D(this.Width, this.Top));
                            g0X.r0p popup = new g0X.r0p(hVv.VV2.DT1g(wxDc.FxDB.bJku(203148)), errors.ToString(), 300.0, PopupShape.Normal);
                            popup.NswY(true);
                            popup.osw5(true);
                            popup.Aswc(false);
                            popup.EswD(3);
                            popup.Show(location);
                        }), true);
                    }
                }
            });
        }

        private List<Xjt.gjv.fDK> GetLibraryNodes(Hvl.kvr loginObj)
        {
            // Only file nodes are returned. Folders are parsed only to reach their descendants.
            List<Xjt.gjv.fDK> nodes = new List<Xjt.gjv.fDK>();
            sPO.LPv<string, object> ioNode;
            string error;
            // Requests only Lib and TeamLib entries for the login.
            if (Xjt.gjv.GhCC(loginObj, out ioNode, out error, true, new ShortcutFileType[] { ShortcutFileType.Lib, ShortcutFileType.TeamLib }))
            {
                if (Wgh.zgc.PTqx<KeyValuePair<string, object>>(ioNode))
                {
                    object children;
                    Xjt.gjv.fDK node = this.ParseLibraryNode(ioNode, null, out children);
                    // The root node is returned only when it is itself a file; its descendants are
                    // returned in flattened order.
                    if (node.Type == Xjt.gjv.fDK.NodeType.File)
                    {
                        nodes.Add(node);
                    }
                    IEnumerable<Xjt.gjv.fDK> items = this.ParseChildren(children, node);
                    nodes.AddRange(Wgh.zgc.bTuF<Xjt.gjv.fDK>(items, child => child.Type == Xjt.gjv.fDK.NodeType.File));
                }
                // A successful fetch clears any shown message for this key, so a later failure is
                // reported again.
                this._cantGetLastUpdateViaPersist.TryRemove(loginObj.cvKF(), out _);
            }
            else
            {
                string str;
                // The message is the host alone, or the host, a separator and the error text when
                // an error was returned.
                if (!global::MelsaVan.StringExtensions.IsEmpty(error))
                {
                    str = string.Concat(loginObj.Host, wxDc.FxDB.bJku(36058), error);
                }
                else
                {
                    str = loginObj.Host;
                }
                string str2 = str;
                string str3;
                // Queues the message unless exactly this text was already shown. For example, if
                // the bare host was shown and the fetch now fails with an error text, the texts
                // differ and the message is queued. TryAdd keeps the first message per key within
                // a batch.
                if (!this._cantGetLastUpdateViaPersist.TryGetValue(loginObj.cvKF(), out str3) || str3 != str2)
                {
                    this._tryingToGetLastUpdateViaPersist.TryAdd(loginObj.cvKF(), str2);
                }
            }
            return nodes;
        }

        public IEnumerable<GnV.JnP> pt4M()
        {
            // Items that pass xswg, plus Wqy rows whose ntqf() is true.
            return Wgh.zgc.bTuF<GnV.JnP>(this.Items, i => x0K.P0S.xswg(i) || (i is wqi.Wqy item && item.ntqf()));
        }

        public IEnumerable<wqi.Wqy> Mt4y()
        {
            // Wqy rows whose ntqf() is false; Kt4v and dt4T search only these.
            return Wgh.zgc.bTuF<wqi.Wqy>(Wgh.zgc.ATu5<wqi.Wqy>(this.Items), libItem => !libItem.ntqf());
        }

        /// <summary>
        /// Exact match of the row text against the given path.
        /// </summary>
        public bool dt4T(string filePath)
        {
            return Wgh.zgc.WTqi<wqi.Wqy>(this.Mt4y(), i => i.Text == filePath);
        }

        /// <summary>
        /// Without a remote entry, a plain row is added using the path as its text.
        /// </summary>
        public void ct40(string filePath, string branch, g7n.P7f.EeV remoteEntry)
        {
            if (remoteEntry == null)
            {
                this.FsPV(new wqi.Wqy(filePath));
                return;
            }
            // The display text drops the id-wrapped segment from the path; the id itself is stored
            // in RtqU.
            string text = filePath.Replace(wxDc.FxDB.bJku(53636) + remoteEntry.ry8B + wxDc.FxDB.bJku(22070), "");
            wqi.Wqy item = new wqi.Wqy(text);
            item.RtqU = remoteEntry.ry8B;
            item.XtqY = remoteEntry.Ny8W;
            item.ktqS = remoteEntry.dy8m;
            item.Ktqp = remoteEntry.uy8s;
            item.etqj = branch;
            item.ToolTip = remoteEntry.xy8v;
            // image_holder takes precedence over cloud when both conditions hold.
            if (remoteEntry.uy8s)
            {
                item.gtqV(uvO.Hv0.image_holder);
            }
            else if (remoteEntry.Ry8M())
            {
                item.gtqV(uvO.Hv0.cloud);
            }
            this.FsPV(item);
        }

        /// <summary>
        /// Adds header and library rows only for cached libraries that do not yet have a row with
        /// the same RtqU id, so repeated calls do not duplicate rows.
        /// </summary>
        public void Kt4v(Guid userId)
        {
            List<Xjt.gjv.fDK> source;
            if (!this._libraries.TryGetValue(userId, out source))
            {
                return;
            }
            List<Xjt.gjv.fDK> Ll = Wgh.zgc.ITqD<Xjt.gjv.fDK>(Wgh.zgc.bTuF<Xjt.gjv.fDK>(source, lib =>
                !Wgh.zgc.WTqi<wqi.Wqy>(this.Mt4y(), item => item.RtqU == lib.wy5l())));
            if (Wgh.zgc.qTOt(Ll))
            {
                return;
            }
            // Rows are not added for a login that is gone or fails HvQv().
            Hvl.kvr login = ets.AppSettings.BvFC(userId);
            if (login == null || !login.HvQv())
            {
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                // Finds the first QqR header whose login SvKd() is at least this login's, keeping
                // headers ordered by SvKd(). For example, with headers for 2 and 5, login 3 is
                // inserted at the index of header 5. When no header qualifies, the new rows go at
                // the end.
                int idx = Wgh.zgc.fTq4<GnV.JnP>(this.Items, new HgT.ag8<GnV.JnP>(item =>
                {
                    fqb.QqR loginInfo = item as fqb.QqR;
                    if (loginInfo != null)
                    {
                        return loginInfo.MCDs().SvKd() >= login.SvKd();
                    }
                    return false;
                }));
                if (idx == -1)
                {
                    idx = Wgh.zgc.Count((object)this.Items);
                }
                // The header is inserted first, and idx advances so each library row lands
                // directly after it in order.
                this.xskC().qsWY(idx++, new fqb.QqR(login));
                foreach (Xjt.gjv.fDK lib in Ll)
                {
                    // The displayed text drops the wrapped id from the node text; the full text is
                    // kept in ktqS.
                    string text = lib.Text.Replace(string.Concat(wxDc.FxDB.bJku(22062), lib.wy5l(), wxDc.FxDB.bJku(22070)), "");
                    wqi.Wqy row = new wqi.Wqy(text);
                    row.RtqU = lib.wy5l();
                    row.XtqY = lib.sy5G();
                    row.Jtq5(true);
                    row.utq2(login);
                    row.ktqS = lib.Text;
                    // The tooltip is the host, a separator and the id, or just the id when the
                    // host is empty.
                    row.ToolTip = global::MelsaVan.StringExtensions.IsNotEmpty(login.Host)
                        ? string.Concat(login.Host, wxDc.FxDB.bJku(29808), lib.wy5l())
                        : lib.wy5l();
                    row.gtqV(uvO.Hv0.cloud_download);
                    fnN.xn3.TsF3<bool>(row, Qf6.QfZ.Ds1c, true);
                    this.xskC().qsWY(idx++, row);
                }
                this.RecalculateListSize();
            }
        }

        public void Et4s()
        {
            // Proceeds only when pt4M() has nothing to return; it then re-adds rows for every
            // cached user.
            if (!Wgh.zgc.qTOt(this.pt4M()))
            {
                return;
            }
            foreach (Guid userId in this._libraries.Keys)
            {
                this.Kt4v(userId);
            }
        }

        public void jt4m(Guid userId)
        {
            // Empty ids are ignored. This also covers logins whose id was never resolved.
            if (userId == Guid.Empty)
            {
                return;
            }
            // Clearing the shown message means the next failure for this user produces a popup
            // again.
            this._cantGetLastUpdateViaPersist.TryRemove(userId, out _);
            // Matching rows are first copied into a list so the item collection is not changed
            // while it is being enumerated.
            List<GnV.JnP> rows = Wgh.zgc.mTq7<GnV.JnP>(Wgh.zgc.bTuF<GnV.JnP>(this.Items, item =>
                item is Sq6.wqZ loginInfo && loginInfo.UserId == userId));
            if (Wgh.zgc.prs((object)rows))
            {
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                foreach (GnV.JnP row in rows)
                {
                    this.xskC().tsWL(row);
                }
                this.RecalculateListSize();
            }
        }

        private void RecalculateListSize()
        {
            // Does nothing unless uskl() is true. Otherwise it reapplies the Csgz() text through
            // LsW7, if that text is non-empty, and then calls hCGx.
            if (!this.uskl())
            {
                return;
            }
            if (global::MelsaVan.StringExtensions.IsNotEmpty(this.Csgz()))
            {
                this.xskC().LsW7(this.Csgz(), false);
            }
            this.hCGx();
        }

        private Xjt.gjv.fDK ParseLibraryNode(sPO.LPv<string, object> ioDataAccess, tQX.ElementBase actualLibrary, out object childrenDataAccess)
        {
            // A node counts as a folder exactly when its data has a children entry; otherwise it
            // is a file.
            bool flag = ioDataAccess.TryGetValue(wxDc.FxDB.bJku(53642), out childrenDataAccess);
            string host = ioDataAccess[wxDc.FxDB.bJku(53662)] as string;
            string id = ioDataAccess[wxDc.FxDB.bJku(53670)] as string;
            Xjt.gjv.fDK node = new Xjt.gjv.fDK(host, id, flag ? Xjt.gjv.fDK.NodeType.Folder : Xjt.gjv.fDK.NodeType.File);
            node.SetParent(actualLibrary);
            // Top-level nodes get indent 0, and each child is one deeper than its parent.
            node.Indent = actualLibrary == null ? 0 : actualLibrary.Indent + 1;
            Xjt.gjv.fDK node2 = node;
            string str3;
            object obj2;
            if (ioDataAccess.TryGetValue(wxDc.FxDB.bJku(53682), out obj2))
            {
                str3 = obj2 as string;
            }
            else
            {
                str3 = "";
            }
            string text = str3;
            ShortcutFileType result;
            // A missing, empty or unrecognised type string maps to ShortcutFileType.Unknown.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(text) && Enum.TryParse<ShortcutFileType>(text, out result))
            {
                node2.ty5E(result);
            }
            else
            {
                node2.ty5E(ShortcutFileType.Unknown);
            }
            return node2;
        }

        /// <summary>
        /// Flattens the tree depth-first: siblings are sorted, then each node is followed at once
        /// by all its descendants. Entries that are not dictionaries are skipped, and children that
        /// are not a list give an empty result.
        /// </summary>
        private IEnumerable<Xjt.gjv.fDK> ParseChildren(object ioChildren, Xjt.gjv.fDK actualLibrary)
        {
            List<Xjt.gjv.fDK> leaves = new List<Xjt.gjv.fDK>();
            if (ioChildren is List<object> actualNodes)
            {
                List<Xjt.gjv.fDK> actualNodesList = new List<Xjt.gjv.fDK>();
                // Keeps each node's raw children until after sorting, because sorting changes the
                // order of the nodes but not their data.
                Dictionary<Xjt.gjv.fDK, object> actualChildrenMap = new Dictionary<Xjt.gjv.fDK, object>();
                using (List<object>.Enumerator enumerator = actualNodes.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current is sPO.LPv<string, object> library)
                        {
                            Xjt.gjv.fDK node = this.ParseLibraryNode(library, actualLibrary, out object children);
                            actualChildrenMap.Add(node, children);
                            actualNodesList.Add(node);
                        }
                    }
                }
                actualNodesList.Sort();
                using (List<Xjt.gjv.fDK>.Enumerator enumerator2 = actualNodesList.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        Xjt.gjv.fDK node2 = enumerator2.Current;
                        leaves.Add(node2);
                        leaves.AddRange(this.ParseChildren(actualChildrenMap[node2], node2));
                    }
                }
            }
            return leaves;
        }
    }
}
