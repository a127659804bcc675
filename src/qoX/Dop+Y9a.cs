/*
 * Tracks the team (repository) status of each package in a document and raises notifications when
 * those statuses change. OvBE holds the last committed snapshot by package id, XvBG is a working
 * snapshot that exists only while a refresh is open, and HvBV caches states rebuilt by ovsp. A
 * refresh starts in nvsU or qvsj, which create XvBG before calling Hvmi; ovs6 then compares it
 * with OvBE, reports StatusChanged actions through rvsN, makes a copy of XvBG the new OvBE and
 * sets XvBG to null. After a successful open, a timer calls Nvmt, which starts Nvmh on a worker
 * task; Nvmh passes file-version changes to lvsr, which raises its own notifications, and Mvmw
 * stops this polling.
 */
#nullable disable

using System;
using System.Linq;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform;
using System.Threading.Tasks;
using System.Collections.Generic;
using Quaratia.Platform.Storage.RevisionTracking;
using System.Security.Authentication;
using Quaratia.Core;

namespace qoX
{

public partial class Dop
{
    public partial class Y9a
    {
        /// <summary>
        /// Handlers live in hvBo rather than in a delegate field; Cvsf raises them with this
        /// instance as sender.
        /// </summary>
        public event noS.NotifyEventHandler Message
        {
            add
            {
                hvBo.Add(value, true);
            }
            remove
            {
                hvBo.Remove(value);
            }
        }

        public void Cvsf(Ooe.aoK message)
        {
            hvBo.Raise(this, message);
        }
        protected void Vvs5(string message)
        {
        }
        /// <summary>
        /// Keeps only the message text and forwards it to Message subscribers through Cvsf.
        /// </summary>
        private void Ovse(object sender, Messaging.MessageEventArgs e)
        {
            Cvsf(new Ooe.aoK(e.Message.Text));
        }
        /// <summary>
        /// GvB8 subscribers are raised by mvsc, which rvsN calls after each package-actions
        /// notification it does not suppress.
        /// </summary>
        public void rvBm(EventHandler<EventArgs> handler)
        {
            GvB8.Add(handler, true);
        }
        public void yvBW(EventHandler<EventArgs> handler)
        {
            GvB8.Remove(handler);
        }
        private void mvsc(EventArgs args)
        {
            GvB8.Raise(this, args);
        }
        public void GvBJ(EventHandler<Quaratia.Team.TeamPackageActionsEventArgs> handler)
        {
            gvBd.Add(handler, true);
        }
        public void TvBu(EventHandler<Quaratia.Team.TeamPackageActionsEventArgs> handler)
        {
            gvBd.Remove(handler);
        }
        /// <summary>
        /// When kvWp() returns true, neither event fires. Otherwise the typed gvBd handlers run
        /// first, then the plain GvB8 handlers with EventArgs.Empty.
        /// </summary>
        protected void rvsN(Quaratia.Team.TeamPackageActionsEventArgs args)
        {
            if (kvWp())
            {
                return;
            }

            gvBd.Raise(this, args);
            mvsc(EventArgs.Empty);
        }
        public void UvB4(EventHandler handler)
        {
            QvB9.Add(handler, true);
        }
        public void FvBO(EventHandler handler)
        {
            QvB9.Remove(handler);
        }
        public void NvsS()
        {
            QvB9.Raise(this, EventArgs.Empty);
        }
        /// <summary>
        /// Reacts only to FileLoad: it calls kvWp (the result is ignored) and ivBw(false), then
        /// Mvmw stops polling and clears the cached states.
        /// </summary>
        private void cvsn(object sender, S2p.ValueEventArgs<DocumentChangeAction> e)
        {
            if (e.Value == DocumentChangeAction.FileLoad)
            {
                kvWp();
                ivBw(false);
                Mvmw();
            }
        }
        /// <summary>
        /// Opens a refresh cycle that ovs6 closes. XvBG must be a new dictionary before Hvmi runs,
        /// and BvsA reads XvBG instead of OvBE until ovs6 sets it back to null.
        /// </summary>
        public void nvsU()
        {
            Vvs5(wxDc.FxDB.bJku(361596));
            BvsF();
            rvWX(true);
            XvBG = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>();
            Hvmi(false, null);
            // Only when no baseline exists yet: OvBE gets a copy of the fresh working snapshot, so
            // ovs6 has a baseline to compare against.
            if (OvBE.Count == 0)
            {
                OvBE = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>(XvBG);
            }
            Wvmc(true);
        }
        /// <summary>
        /// Exceptions from rvWX are swallowed; if it throws, UvB2 stays as it was. vvsH runs in
        /// either case.
        /// </summary>
        public void hvsY()
        {
            try
            {
                rvWX(false);
                UvB2 = true;
            }
            catch
            {
            }

            vvsH();
        }
        /// <summary>
        /// Closes the cycle that nvsU opened and depends on XvBG being non-null. When enabled is
        /// true, whether a revision provider is available decides both arguments passed to Hvmi.
        /// </summary>
        public void ovs6(bool enabled)
        {
            Vvs5(wxDc.FxDB.bJku(361632) + enabled.ToString());

            if (enabled)
            {
                bool reload = IsRevisionProviderAvailable();
                Hvmi(reload, reload);
            }
            else
            {
                Hvmi(false, null);
            }

            // When updateAll is true, each reported package also gets its HvBV entry rebuilt
            // through ovsp.
            bool updateAll = pvBD.HsNr();

            // The document's own package is skipped. A previous entry that no longer appears in
            // XvBG is reported as changed.
            foreach (Quaratia.Platform.TeamStatus.TeamItemStatus previous in OvBE.Values)
            {
                if (previous.PackageId == hvBP.Q09P().PackageId)
                {
                    continue;
                }

                if (!XvBG.TryGetValue(previous.PackageId, out Quaratia.Platform.TeamStatus.TeamItemStatus current))
                {
                    vvBI.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(previous.PackageId, TeamPackageAction.StatusChanged));

                    if (updateAll)
                    {
                        HvBV[previous.PackageId] = ovsp(previous.PackageId, previous.Status.vsUQ());
                    }
                    continue;
                }

                // An entry that DiffersFrom finds unchanged is still reported when updateAll is
                // true and its HvBV entry differs from it. Example: package A has the same state
                // in both snapshots, updateAll is true, and HvBV[A] holds an older lock. A is
                // reported and HvBV[A] is rebuilt. If HvBV has no entry for A, A is skipped.
                if (!previous.DiffersFrom(current))
                {
                    if (!updateAll)
                    {
                        continue;
                    }

                    if (!HvBV.TryGetValue(previous.PackageId, out Quaratia.Platform.TeamStatus.TeamItemStatus tracked) || !tracked.DiffersFrom(previous))
                    {
                        continue;
                    }
                }

                vvBI.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(previous.PackageId, TeamPackageAction.StatusChanged));

                if (updateAll)
                {
                    HvBV[previous.PackageId] = ovsp(previous.PackageId, previous.Status.vsUQ());
                }
            }

            // This loop does not skip the document's own package. mvmM can still read XvBG here
            // through BvsA, because XvBG is not cleared until later.
            foreach (Guid packageId in Wgh.zgc.iTuS<Guid>(XvBG.Keys, OvBE.Keys))
            {
                vvBI.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(packageId, TeamPackageAction.StatusChanged));

                if (updateAll)
                {
                    HvBV[packageId] = ovsp(packageId, mvmM(packageId).Status.vsUQ());
                }
            }

            rvWX(false);

            if (Wgh.zgc.PTqx(vvBI))
            {
                rvsN(new Quaratia.Team.TeamPackageActionsEventArgs(vvBI, false));
            }

            // The copy has to be made before XvBG is set to null. Once XvBG is null, BvsA reads
            // from OvBE again.
            OvBE = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>(XvBG);
            vvBI.Clear();
            XvBG = null;

            vvsH();
            Wvmc(true);
        }
        /// <summary>
        /// Handles file-version changes found by polling; a null map changes nothing. UvB2 is true
        /// for the duration of the work. If an exception occurs, UvB2 stays true and the next Nvmh
        /// call enters its rebuild branch again.
        /// </summary>
        private void lvsr(Dictionary<Guid, AwX.Lwp.ExCv> changes)
        {
            if (changes == null)
            {
                return;
            }

            UvB2 = true;
            
            var actions = new List<ValueTypes.ValuePair<Guid, TeamPackageAction>>();

            foreach (var entry in OvBE)
            {
                if (entry.Key == hvBP.Q09P().PackageId)
                {
                    continue;
                }

                Quaratia.Platform.TeamStatus.TeamItemStatus item = mvmM(entry.Key);

                // Packages with no change entry and no lock are skipped. A package that is still
                // locked is checked again on every call.
                if (!changes.ContainsKey(entry.Key) && item.LockType == TeamLockType.None)
                {
                    continue;
                }

                Quaratia.Platform.TeamStatus.TeamItemStatus state = ovsp(entry.Key, entry.Value.Status.vsUQ());

                HvBV.TryGetValue(entry.Key, out Quaratia.Platform.TeamStatus.TeamItemStatus tracked);

                // A notification goes out only when no state is tracked yet or DiffersFrom reports a
                // difference from the recomputed state. That keeps repeated polls from re-raising
                // the same status.
                if (tracked == null || tracked.DiffersFrom(state))
                {
                    HvBV[entry.Key] = state;
                    actions.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(entry.Key, TeamPackageAction.StatusChanged));
                }
            }

            if (actions.Count > 0)
            {
                // The actions are passed to AClZ in a callback instead of being raised inline. The
                // list is local, so the callback owns it.
                AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() =>
                {
                    rvsN(new Quaratia.Team.TeamPackageActionsEventArgs(actions, false));
                }), true);
            }

            UvB2 = false;
        }
        /// <summary>
        /// Builds a group's state from the repository item state. It is marked Unsafe when another
        /// party holds the lock, or when IsLocal holds together with MyUser or MyLock.
        /// </summary>
        private Quaratia.Platform.TeamStatus.TeamItemStatus ovsp(Guid packageId, string[] paths)
        {
            // This one lock flag is used both to compute the item state and to decide the Unsafe
            // marking below; in any other case LockType is not set here.
            var lockedElsewhere = JvWY().r0Vk(packageId);
            var itemState = cvWj().ssS1(packageId, paths, ivWS(), lockedElsewhere);
            
            var result = new Quaratia.Platform.TeamStatus.TeamItemStatus();
            result.Status = itemState;

            result.PackageId = packageId;

            if (lockedElsewhere)
            {
                result.LockType = TeamLockType.Unsafe;
            }
            else if (itemState.esUd().IsLocal && (itemState.esUd().MyUser || itemState.esUd().MyLock))
            {
                result.LockType = TeamLockType.Unsafe;
            }

            return result;
        }
        /// <summary>
        /// Each package that hvBP.Q09P().Dm0R() yields is mapped through VvWV, and the q0VR status
        /// of each resulting pair is returned.
        /// </summary>
        public IEnumerable<Quaratia.Platform.TeamStatus.TeamItemStatus> NvsX()
        {
            return Wgh.zgc.Select(Wgh.zgc.Select(hvBP.Q09P().Dm0R(), new YgM.igb<vzf.wzO, ahd<vzf.wzO, Quaratia.Platform.TeamStatus.TeamItemStatus>>(VvWV)), new YgM.igb<ahd<vzf.wzO, Quaratia.Platform.TeamStatus.TeamItemStatus>, Quaratia.Platform.TeamStatus.TeamItemStatus>(pair => pair.q0VR));
        }
        /// <summary>The entries of the document's packages that another user holds locked (checked out).</summary>
        public IEnumerable<Quaratia.Platform.TeamStatus.TeamItemStatus> svWq()
        {
            return Wgh.zgc.bTuF(NvsX(), entry => entry.IsCheckedOutByOther);
        }
        /// <summary>
        /// While a refresh is open (XvBG non-null) this reads the working snapshot, otherwise the
        /// committed one. It never returns null: an unknown id gets a new status with state New and
        /// lock type None.
        /// </summary>
        public Quaratia.Platform.TeamStatus.TeamItemStatus BvsA(Guid packageId)
        {
            Quaratia.Platform.TeamStatus.TeamItemStatus item = null;

            if (XvBG == null)
            {
                OvBE.TryGetValue(packageId, out item);
            }
            else
            {
                XvBG.TryGetValue(packageId, out item);
            }

            if (item != null)
            {
                return item;
            }

            item = new Quaratia.Platform.TeamStatus.TeamItemStatus();
            item.PackageId = packageId;

            var itemState = new cw3.twV();
            itemState.QsUP(RepositoryItemState.New);

            var lockInfo = new Quaratia.Repository.Serialization.Locker();
            lockInfo.Type = RepositoryLockType.None;
            itemState.QsU9(lockInfo);

            item.Status = itemState;

            return item;
        }
        /// <summary>
        /// The suspension guard and the hvBP.Y0ds() scope are disposed on every return path. If
        /// GvmN fails, the error it produced is returned and the snapshots stay as they were.
        /// </summary>
        public bool qvsj(string path, out string error, bool upgrade = false)
        {
            cvWj()?.Reset();

            using (Disposables.DisposableAction suspension = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(EvW2), NvBH))
            {
                mvsL();

                using (hvBP.Y0ds())
                {
                    if (!GvmN(path, out error, true))
                    {
                        ivBw(false);
                        return false;
                    }

                    Jvm9();

                    XvBG = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>();
                    vvBI.Clear();

                    Hvmi(false, null);

                    // Unlike nvsU, the baseline is always replaced here, and HvBV is cleared, so
                    // no state survives from an earlier open.
                    OvBE = new Dictionary<Guid, Quaratia.Platform.TeamStatus.TeamItemStatus>(XvBG);
                    XvBG = null;

                    HvBV.Clear();

                    ivBw(true);

                    hvBP.o0d9();
                }
            
                hvBP.Q09P().Sitemap.v01p();
                hvBP.Q09P().Sitemap.k01X();

                hvBP.Q09P().DefaultConfiguration.v01p();
                hvBP.Q09P().DefaultConfiguration.k01X();

                // When upgrading, the document is saved and then loaded again from the stream for
                // LvBK.Path; if that stream is null, the reload is skipped.
                if (upgrade && hvBP.Q09Q() < iNq.lN7.eTb9)
                {
                    hvBP.h0d5();
                    hvBP.K0dU(true);
                    hvBP.Q09P().Flagged = true;

                    SaveDesignDocument();

                    using (System.IO.Stream s = ivWS().NC5e(LvBK.Path))
                    {
                        if (s != null)
                        {
                            VJc.ProjectDocument loaded = (VJc.ProjectDocument)global::Quaratia.Platform.ObjectPersistence.Load(KVB.pVo.jT39(s), 96, false);
                            VV5.HVg resource = LvBK;
                            nvmF(loaded, resource.Path, ivWS());
                        }
                    }
                }

                vvsH();
            
                // A missing GreetingResponse makes the open fail after the document is already
                // loaded, and in that case ivWS().Save() is skipped.
                if (FvBh())
                {
                    var service = this.cvWj();

                    if (service.GreetingResponse == null)
                    {
                        error = hVv.VV2.DT1g(wxDc.FxDB.bJku(361666));
                        return false;
                    }
            
                    service.UpdateIntervalChanged += nvsz;

                    // One poll starts immediately. After that, LvBl calls Nvmt every
                    // UpdateInterval, and xvBZ calls wvmq with a value of 2000.
                    System.Threading.Tasks.Task.Factory.StartNew(Nvmh);
                    LvBl = AppRuntime.AppHost.TimeoutInvoke(service.UpdateInterval, true, Nvmt, wxDc.FxDB.bJku(361778), true);
                    xvBZ = AppRuntime.AppHost.TimeoutInvoke(2000, true, wvmq, wxDc.FxDB.bJku(361814), true);
                }

                ivWS().Save();
                return true;
            }
        }
        /// <summary>
        /// Does nothing when no repository is open; otherwise it closes the repository and clears
        /// the related state.
        /// </summary>
        public void mvsL()
        {
            if (ivWS() == null)
            {
                return;
            }

            ivWS().Close(false);

            BvsF();

            KvWn(null);

            DvBg = null;
        }
        /// <summary>
        /// Stops the poll timer, sets the new interval and starts it again; does nothing when
        /// polling is not running.
        /// </summary>
        private void nvsz(object sender, S2p.ValueEventArgs<int> e)
        {
            if (LvBl != null)
            {
                LvBl.Stop();
                LvBl.hCG7(e.Value);
                LvBl.Start();
            }
        }
        /// <summary>
        /// The interval handler is unsubscribed only when LvBl existed, which matches where qvsj
        /// subscribes it.
        /// </summary>
        public void Mvmw()
        {
            if (LvBl != null)
            {
                LvBl.Dispose();
                LvBl = null;

                HvBV.Clear();
                cvWj().UpdateIntervalChanged -= nvsz;
            }

            if (xvBZ != null)
            {
                xvBZ.Stop();
                xvBZ.rCGX(wvmq);
                xvBZ.Dispose();
            }
        }
        public bool rvBy()
        {
            return CvBF;
        }
        public void GvBT(bool value)
        {
            CvBF = value;
        }
        /// <summary>
        /// A tick does nothing when kvWp() returns true, NvBH is set or CvBF is set; otherwise it
        /// runs Nvmh on a task that nothing waits for.
        /// </summary>
        private void Nvmt(object sender, EventArgs e)
        {
            if (kvWp())
            {
                return;
            }
            if (NvBH)
            {
                return;
            }
            if (rvBy())
            {
                return;
            }
            System.Threading.Tasks.Task.Factory.StartNew(Nvmh);
        }
        /// <summary>
        /// HvBV is cleared before lvsr runs, so every package that lvsr considers has no tracked
        /// state and is reported once.
        /// </summary>
        private void Nvmh()
        {
            try
            {
                if (UvB2)
                {
                    if (cvWj().HsNr())
                    {
                        HvBV.Clear();
                        lvsr(cvWj().FileVersions);
                    }
                }

                var refresh = cvWj().StartUpdate();

                if (refresh != null)
                {
                    // handle the results
                    refresh.ContinueWith(fvWf);
                }

                ivWS().Save();
            }
            catch (Exception)
            {
                UvB2 = true;
            }
        }
        /// <summary>
        /// The cached state from ovsp is used first; BvsA is the fallback, so the result is never
        /// null.
        /// </summary>
        public Quaratia.Platform.TeamStatus.TeamItemStatus mvmM(Guid packageId)
        {
            if (!HvBV.TryGetValue(packageId, out Quaratia.Platform.TeamStatus.TeamItemStatus item))
            {
                return BvsA(packageId);
            }

            return item;
        }

        public IconModifierType Yvmy(System.Guid packageId)
        {
            return mvmM(packageId).GetIconModifier();
        }
    }
}
}
