/*
 * Tracks team status per package for a project. A1ZV holds the committed snapshot of Rye3 entries
 * keyed by package id, n1Zc holds a snapshot being built, and cachedStatuses holds statuses
 * recomputed through R10b. A refresh starts with z109, which suppresses change notifications and
 * opens n1Zc, and ends with L10T, which compares the two snapshots, queues StatusChanged actions,
 * lifts the suppression, raises the notifications and promotes n1Zc to A1ZV. X10Y opens a team
 * project from a path, rebuilds both snapshots and, while the state flag is true, registers
 * several callbacks. A session object created on demand answers status queries, and its messages
 * are forwarded to Message subscribers.
 */
using System.Collections.Generic;

namespace Jymw
{
    public partial class IymE : BODs.jODF, System.IDisposable
    {
        public partial class n10V
        {
            /// <summary>
            /// Runs u10y first, so CL22 sees currentText before HLpg is called with the same text.
            /// HLpg is called even when currentText is null or empty.
            /// </summary>
            private void C10I()
            {
                this.u10y();
                B12G.C123.O127().HLpg(this.currentText);
            }

            private void u10y()
            {
                if (!EVXj.StringExtensions.IsNullOrEmpty(this.currentText))
                {
                    B12G.C123.O127().CL22(this.currentText);
                }
            }

            public WIxj.HIxT M1XG()
            {
                return this.packageStore;
            }

            private void h1XE(WIxj.HIxT value)
            {
                this.packageStore = value;
            }

            /// <summary>
            /// Creates every collection and event before subscribing to the owner, so O10s finds
            /// initialized state as soon as the owner raises a document change.
            /// </summary>
            public n10V(IymE project)
            {
                dLvA.DLvO.MTTr();
                this.A1ZV = new Dictionary<System.Guid, CyeG.Rye3>();
                this.pendingPackageActions = new List<ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>>();
                this.firstEvent = new lIy9.WeakEvent<kym9.zyms>();
                this.changedEvent = new lIy9.WeakEvent<System.EventArgs>();
                this.thirdEvent = new lIy9.WeakEvent<uymb.jymj>();
                this.synchronizer = new pIyO.SimpleWeakEvent();
                this.cachedStatuses = new Dictionary<System.Guid, CyeG.Rye3>();
                this.q1ZE = true;
                this.owner = project;
                this.owner.QyoE(new System.EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.O10s));
            }

            public FynD.Hyn7 e1Xt()
            {
                return this.helper;
            }

            private void y1Xd(FynD.Hyn7 value)
            {
                this.helper = value;
            }

            public bool j1Xh()
            {
                return this.X1ZO;
            }

            private void I1Xo(bool value)
            {
                this.X1ZO = value;
            }

            /// <summary>
            /// Reads each field from the session's SOmc result. A null result gives "" for both
            /// strings and false for IsUserOnly, so callers never receive null. L1Xf always returns
            /// a session, so in practice the notZ null branches never run and only the SOmc result
            /// is guarded.
            /// </summary>
            public (string Shortcut, string AutoGenUrl, bool IsUserOnly) p101()
            {
                JOtS.NOtZ notZ = this.L1Xf();
                string shortcut;
                if (notZ == null)
                {
                    shortcut = null;
                }
                else
                {
                    nOQI.NOQV nqov = notZ.SOmc();
                    shortcut = ((nqov != null) ? nqov.Shortcut : null);
                }
                string text = shortcut;
                string text2 = (text != null) ? text : "";
                string autoGenUrl;
                if (notZ == null)
                {
                    autoGenUrl = null;
                }
                else
                {
                    nOQI.NOQV nqov2 = notZ.SOmc();
                    autoGenUrl = ((nqov2 != null) ? nqov2.AutoGenUrl : null);
                }
                string text3 = autoGenUrl;
                string item = (text3 != null) ? text3 : "";
                bool? isUserOnly;
                if (notZ == null)
                {
                    isUserOnly = null;
                }
                else
                {
                    nOQI.NOQV nqov3 = notZ.SOmc();
                    isUserOnly = ((nqov3 != null) ? new bool?(nqov3.IsUserOnly) : null);
                }
                bool? flag = isUserOnly;
                return (text2, item, (flag != null) ? flag.GetValueOrDefault() : false);
            }

            /// <summary>
            /// Creates the session on first use and hooks its Message event to W10M once. Every
            /// later call returns the same instance and never null.
            /// </summary>
            public JOtS.NOtZ L1Xf()
            {
                if (this.session == null)
                {
                    this.session = new JOtS.NOtZ();
                    this.session.Message += new NOtn.cOtv(this.W10M);
                }
                return this.session;
            }

            private bool l1Xn()
            {
                return this.f1ZM;
            }

            /// <summary>
            /// Setting the value the flag already has does nothing. When the flag turns false, w103
            /// runs before synchronizer subscribers are notified through x10F, and x1XY then
            /// receives the new value. Example: W1Xe(false) while the flag is true runs w103, x10F
            /// and x1XY(false). W1Xe(true) while it is false skips w103.
            /// </summary>
            private void W1Xe(bool value)
            {
                if (this.f1ZM == value)
                {
                    return;
                }
                this.f1ZM = value;
                if (!this.O1XW())
                {
                    this.w103();
                }
                this.x10F();
                x1XY(this.f1ZM);
            }

            public bool O1XW()
            {
                return this.l1Xn();
            }

            public void K10U(bool value)
            {
                this.W1Xe(value);
            }

            public event SymF.aymL Message
            {
                add
                {
                    this.firstEvent.Add(value, true);
                }
                remove
                {
                    this.firstEvent.Remove(value);
                }
            }

            public void X10O(kym9.zyms e)
            {
                this.firstEvent.vIyi(this, e);
            }

            protected void A10A(string message)
            {
            }

            /// <summary>
            /// Bridges the session's Message event to firstEvent by wrapping the text from DOml in
            /// a zyms argument.
            /// </summary>
            private void W10M(object sender, pOt0.dOte e)
            {
                this.X10O(new kym9.zyms(e.Message.DOml()));
            }

            public void I1Xa(System.EventHandler<System.EventArgs> a)
            {
                this.changedEvent.Add(a, true);
            }

            public void W1Xk(System.EventHandler<System.EventArgs> a)
            {
                this.changedEvent.Remove(a);
            }

            private void s10q(System.EventArgs e)
            {
                this.changedEvent.vIyi(this, e);
            }

            public void t1XD(System.EventHandler<uymb.jymj> a)
            {
                this.thirdEvent.Add(a, true);
            }

            public void r1XC(System.EventHandler<uymb.jymj> a)
            {
                this.thirdEvent.Remove(a);
            }

            /// <summary>
            /// Does nothing while j1Xh reports true. z109 sets that flag, and L10T and B10H clear
            /// it, so changes found during a refresh reach subscribers only after the refresh ends.
            /// thirdEvent handlers run before changedEvent handlers.
            /// </summary>
            protected void n10L(uymb.jymj a)
            {
                if (this.j1Xh())
                {
                    return;
                }
                this.thirdEvent.vIyi(this, a);
                this.s10q(System.EventArgs.Empty);
            }

            public void Q1X6(System.EventHandler a)
            {
                this.synchronizer.Add(a, true);
            }

            public void s1XP(System.EventHandler a)
            {
                this.synchronizer.Remove(a);
            }

            /// <summary>
            /// W1Xe calls this on every real change of the state flag, and outside callers can also
            /// notify synchronizer subscribers through it.
            /// </summary>
            public void x10F()
            {
                this.synchronizer.vIyi(this, System.EventArgs.Empty);
            }

            /// <summary>
            /// On a FileLoad change the state flag is forced to false and T10E then runs. Other
            /// change actions are ignored.
            /// </summary>
            private void O10s(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
            {
                if (e.Value == Quaratia.DocumentModel.Saving.DocumentChangeAction.FileLoad)
                {
                    this.j1Xh();
                    this.W1Xe(false);
                    this.T10E();
                }
            }

            /// <summary>
            /// Starts a refresh. It raises the suppression flag so n10L stays silent, then gives
            /// y10a a fresh n1Zc, and while n1Zc is non-null J10B reads from it instead of A1ZV.
            /// L10T must follow, because it dereferences n1Zc.
            /// </summary>
            public void z109()
            {
                this.A10A(lLQ0.ELQe.ULf1(369458));
                this.u10y();
                this.I1Xo(true);
                this.n1Zc = new Dictionary<System.Guid, CyeG.Rye3>();
                this.y10a(false, default(bool?));
                // On the first refresh A1ZV is empty, so it is seeded from the snapshot just built
                // and L10T has a baseline to compare against.
                if (this.A1ZV.Count == 0)
                {
                    this.A1ZV = new Dictionary<System.Guid, CyeG.Rye3>(this.n1Zc);
                }
                this.C1WL(true);
            }

            /// <summary>
            /// Ends a refresh without comparing snapshots. It clears the suppression flag and sets
            /// O1Zj, leaves n1Zc and A1ZV unchanged, then runs C10I.
            /// </summary>
            public void B10H()
            {
                try
                {
                    this.I1Xo(false);
                    this.O1Zj = true;
                }
                catch
                {
                }
                this.C10I();
            }

            /// <summary>
            /// Finishes the refresh begun by z109. When forceUpdateTeamReviewSubscriptionEnabled is
            /// true, y10a receives the result of u1Wv for both arguments; otherwise it receives
            /// false and null, as in z109. StatusChanged is then queued for each package in A1ZV,
            /// apart from the owner's own, that is missing from n1Zc or that lyeE marks. It is also
            /// queued for each key that wVks yields.
            /// </summary>
            public void L10T(bool forceUpdateTeamReviewSubscriptionEnabled)
            {
                this.A10A(lLQ0.ELQe.ULf1(369494) + forceUpdateTeamReviewSubscriptionEnabled.ToString());
                if (forceUpdateTeamReviewSubscriptionEnabled)
                {
                    bool subscribed = this.u1Wv();
                    this.y10a(subscribed, new bool?(subscribed));
                }
                else
                {
                    this.y10a(false, default(bool?));
                }
                // flag decides whether cachedStatuses is both consulted and refreshed through R10b
                // for each queued package. When nOds returns false, the cache is left untouched.
                bool flag = this.L1Xf().nOds();
                using (Dictionary<System.Guid, CyeG.Rye3>.ValueCollection.Enumerator enumerator = this.A1ZV.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        CyeG.Rye3 change = enumerator.Current;
                        if (change.PackageId == this.owner.gyor().PackageId)
                        {
                            continue;
                        }
                        CyeG.Rye3 local;
                        // A package whose entry exists in both snapshots and that lyeE says is
                        // unchanged is still reported when flag is set and its cached status in
                        // cachedStatuses differs.
                        if (this.n1Zc.TryGetValue(change.PackageId, out local) && !change.lyeE(local))
                        {
                            CyeG.Rye3 prev;
                            if (!flag || !this.cachedStatuses.TryGetValue(change.PackageId, out prev) || !prev.lyeE(change))
                            {
                                continue;
                            }
                        }
                        this.pendingPackageActions.Add(new ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>(change.PackageId, Quaratia.DocumentModel.Saving.TeamPackageAction.StatusChanged));
                        if (flag)
                        {
                            this.cachedStatuses[change.PackageId] = this.R10b(change.PackageId, change.nyez().tOhS());
                        }
                    }
                }
                // Keys come from wVks over n1Zc.Keys and A1ZV.Keys, and their status is read
                // through L10d rather than from either dictionary.
                using (IEnumerator<System.Guid> enumerator2 = eVaz.mVap.wVks<System.Guid>(this.n1Zc.Keys, this.A1ZV.Keys).GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        System.Guid p = enumerator2.Current;
                        this.pendingPackageActions.Add(new ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>(p, Quaratia.DocumentModel.Saving.TeamPackageAction.StatusChanged));
                        if (flag)
                        {
                            this.cachedStatuses[p] = this.R10b(p, this.L10d(p).nyez().tOhS());
                        }
                    }
                }
                // The suppression flag must be cleared before n10L runs, or n10L would return
                // without raising anything.
                this.I1Xo(false);
                if (eVaz.mVap.yV7Q<ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>>(this.pendingPackageActions))
                {
                    // jymj receives the pendingPackageActions list itself, and that list is
                    // cleared right after A1ZV is replaced.
                    this.n10L(new uymb.jymj(this.pendingPackageActions, false));
                }
                // Promotes the new snapshot: A1ZV becomes a copy of n1Zc and n1Zc is dropped, so
                // J10B reads A1ZV again.
                this.A1ZV = new Dictionary<System.Guid, CyeG.Rye3>(this.n1Zc);
                this.pendingPackageActions.Clear();
                this.n1Zc = null;
                this.C10I();
                this.C1WL(true);
            }

            /// <summary>
            /// Rechecks packages in A1ZV, other than the owner's, that appear in lockInfo or whose
            /// L10d entry has a lock type other than None. A package is cached and queued as
            /// StatusChanged only when no status is cached yet or lyeE reports a difference from
            /// the recomputed status. A null lockInfo returns before O1Zj is touched; otherwise
            /// O1Zj is true during the scan and false afterwards.
            /// </summary>
            private void B10j(Dictionary<System.Guid, JOtS.NOtZ.LockInfo> lockInfo)
            {
                IymE.n10V.aoc context = new IymE.n10V.aoc();
                context.isb = this;
                if (lockInfo == null)
                {
                    return;
                }
                this.O1Zj = true;
                context.actions = new List<ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>>();
                using (Dictionary<System.Guid, CyeG.Rye3>.Enumerator enumerator = this.A1ZV.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<System.Guid, CyeG.Rye3> kv = enumerator.Current;
                        if (kv.Key != this.owner.gyor().PackageId)
                        {
                            CyeG.Rye3 o = this.L10d(kv.Key);
                            if (lockInfo.ContainsKey(kv.Key) || o.ryeJ() != Quaratia.DocumentModel.Saving.Team.TeamLockType.None)
                            {
                                CyeG.Rye3 n = this.R10b(kv.Key, kv.Value.nyez().tOhS());
                                CyeG.Rye3 prev;
                                this.cachedStatuses.TryGetValue(kv.Key, out prev);
                                if (prev == null || prev.lyeE(n))
                                {
                                    this.cachedStatuses[kv.Key] = n;
                                    context.actions.Add(new ValueTypes.ValuePair<System.Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>(kv.Key, Quaratia.DocumentModel.Saving.TeamPackageAction.StatusChanged));
                                }
                            }
                        }
                    }
                }
                if (context.actions.Count > 0)
                {
                    // The queued actions reach gLpN through a delegate to context.isc, and context
                    // holds both this instance and the action list.
                    B12G.C123.O127().gLpN(new rVaK.dVau(context.isc), true);
                }
                this.O1Zj = false;
            }

            /// <summary>
            /// Builds a new Rye3 from the session's HOdS result for the package. HOdS receives the
            /// package store and whether helper's WynC reports the package. The lock type is forced
            /// to Unsafe when WynC is true, or when fOon is true together with cOou or QOoX;
            /// otherwise it stays as xy0x left it.
            /// </summary>
            private CyeG.Rye3 R10b(System.Guid packageId, string[] localColumn)
            {
                bool remove = this.e1Xt().WynC(packageId);
                iOhd.vOht info = this.L1Xf().HOdS(packageId, localColumn, this.M1XG(), remove);
                CyeG.Rye3 change = new CyeG.Rye3();
                change.xy0x(info);
                change.PackageId = packageId;
                if (remove || (info.OOh5().fOon() && (info.OOh5().cOou() || info.OOh5().QOoX())))
                {
                    change.lye2(Quaratia.DocumentModel.Saving.Team.TeamLockType.Unsafe);
                }
                return change;
            }

            /// <summary>
            /// Pairs each item from the owner's zODK with its team info through WithTeamInfo, then
            /// projects each pair to its Rye3. The projection delegate is built on the first call
            /// and kept in a static field for later calls.
            /// </summary>
            public IEnumerable<CyeG.Rye3> r10i()
            {
                IEnumerable<ags<uOlo.mOlh, CyeG.Rye3>> enumerable = eVaz.mVap.Select<uOlo.mOlh, ags<uOlo.mOlh, CyeG.Rye3>>(this.owner.gyor().zODK(), new LVaf.gVah<uOlo.mOlh, ags<uOlo.mOlh, CyeG.Rye3>>(this.WithTeamInfo));
                LVaf.gVah<ags<uOlo.mOlh, CyeG.Rye3>, CyeG.Rye3> teamPackageChange = IymE.n10V.aod.ise;
                if (teamPackageChange == null)
                {
                    teamPackageChange = new LVaf.gVah<ags<uOlo.mOlh, CyeG.Rye3>, CyeG.Rye3>(IymE.n10V.aod.isd.ity);
                    IymE.n10V.aod.ise = teamPackageChange;
                }
                return eVaz.mVap.Select<ags<uOlo.mOlh, CyeG.Rye3>, CyeG.Rye3>(enumerable, teamPackageChange);
            }

            /// <summary>
            /// Looks in n1Zc while a refresh is running and in A1ZV otherwise. A package found in
            /// neither gets a new entry with item state New and lock type None, so the result is
            /// never null. That entry is not stored.
            /// </summary>
            public CyeG.Rye3 J10B(System.Guid key)
            {
                CyeG.Rye3 change;
                if (this.n1Zc != null)
                {
                    this.n1Zc.TryGetValue(key, out change);
                }
                else
                {
                    this.A1ZV.TryGetValue(key, out change);
                }
                if (change == null)
                {
                    change = new CyeG.Rye3();
                    change.PackageId = key;
                    iOhd.vOht info = new iOhd.vOht();
                    info.BOhe(Quaratia.Platform.Storage.RevisionTracking.RepositoryItemState.New);
                    KOoY.wOoB lockState = new KOoY.wOoB();
                    lockState.dOof(Quaratia.Platform.Storage.RevisionTracking.RepositoryLockType.None);
                    info.qOh4(lockState);
                    change.xy0x(info);
                }
                return change;
            }

            /// <summary>
            /// Resets the session, then works inside the owner's nym7 scope. If x1WF fails, the
            /// state flag is set to false and the method returns false with x1WF's error. On
            /// success both snapshots are rebuilt from a single y10a pass, cachedStatuses is
            /// emptied and the flag is set to true.
            /// </summary>
            public bool X10Y(string path, out string error)
            {
                JOtS.NOtZ teamLib = this.L1Xf();
                if (teamLib != null)
                {
                    teamLib.Reset();
                }
                using (YVS5.dVSP scope = YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetFlag), this.i1Z9))
                {
                    this.w103();
                    using (YVS5.dVSP loading = this.owner.nym7(false))
                    {
                        if (!this.x1WF(path, out error, IymE.n10V.TeamLoadType.Open))
                        {
                            this.W1Xe(false);
                            return false;
                        }
                        this.X1WV();
                        // A1ZV is filled straight from this pass without a comparison, so no
                        // StatusChanged actions are raised for the newly opened project.
                        this.n1Zc = new Dictionary<System.Guid, CyeG.Rye3>();
                        this.pendingPackageActions.Clear();
                        this.y10a(false, default(bool?));
                        this.A1ZV = new Dictionary<System.Guid, CyeG.Rye3>(this.n1Zc);
                        this.n1Zc = null;
                        this.cachedStatuses.Clear();
                        this.W1Xe(true);
                        this.owner.QyhT();
                    }
                    // Sitemap and package tree are refreshed only after the nym7 scope has been
                    // disposed.
                    this.owner.gyor().Sitemap.Iy9o();
                    this.owner.gyor().Sitemap.vy9Q();
                    this.owner.gyor().GetPackageTree().Iy9o();
                    this.owner.gyor().GetPackageTree().vy9Q();
                    this.C10I();
                    // The connection setup runs only while the state flag is true. If hOtK returns
                    // null, a localized error is returned and the package store is not saved.
                    // Otherwise p10G is registered with dOmB and i10t is started through
                    // Task.Factory.StartNew without waiting. R10w and l10X are then registered
                    // through h12m, the first with YOms from the session and the second with 2000.
                    if (this.O1XW())
                    {
                        JOtS.NOtZ connected = this.L1Xf();
                        if (connected.hOtK() == null)
                        {
                            error = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(369528));
                            return false;
                        }
                        connected.dOmB(new System.EventHandler<V15o.N15m<int>>(this.p10G));
                        System.Threading.Tasks.Task.Factory.StartNew(new System.Action(this.i10t));
                        this.primaryHandle = B12G.C123.h12m(connected.YOms(), true, new System.EventHandler(this.R10w), lLQ0.ELQe.ULf1(369640), true);
                        this.secondaryHandle = B12G.C123.h12m(2000d, true, new System.EventHandler(this.l10X), lLQ0.ELQe.ULf1(369676), true);
                    }
                    // The package store is saved only on the success path, after any connection
                    // setup.
                    this.M1XG().Save();
                    return true;
                }
            }
        }
    }
}
