/*
 * Works out the state of repository items by comparing a store against the manifests and records
 * reached through rOmr(), and talks to cloud API endpoints about server state and manifests.
 * GetFileStatus (by path) and GetItemStatus (by Guid) each build a vOht holding an item state, a
 * server state and a wOoB lock record. GetFileStatus can also change data: it may delete a store
 * entry, remove a key info or set and save a key mark. MarkUpdated writes through yOh1(), then
 * calls Save and rOt5. UpdateKeyInfos applies a manifest's key infos to a store in parallel and
 * saves the store once at the end.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Quaratia.International;
using Quaratia.Win32;
using Quaratia.Platform.Events;
using Quaratia.Platform.State;
using Quaratia.Platform.PlatformInterface;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage;
using Quaratia.Platform.Storage.Archive;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.Platform.Storage.RevisionTracking.OfflineHistory;
using Quaratia.Platform.Storage.RevisionTracking.Diff;

using ICSharpCode.SharpZipLib.Zip;

namespace SharePointStorage
{
    public partial class SharePointRepository
    {
        /// <summary>
        /// Results start as None/None with a default lock record; each later check can overwrite
        /// itemState, so the last matching check decides it. key comes from qOdc(path), and
        /// EOdI(key) is the second store entry that is compared against the path entry.
        /// </summary>
        private iOhd.vOht GetFileStatus(string[] path, WIxj.HIxT store, bool useServerManifest)
        {
            iOhd.vOht status = new iOhd.vOht();
            status.nOhu(path);
            KOoY.wOoB lockStatus = new KOoY.wOoB();
            string[] key = this.qOdc(path);
            RepositoryItemState itemState = RepositoryItemState.None;
            RepositoryItemState serverState = RepositoryItemState.None;

            if (store.FIxa(new PackageStore.Keys.KeyData(path), false))
            {
                string[] storeKey = this.EOdI(key);

                // The path entry exists but the EOdI entry does not, so the item is New and all
                // revision, conflict and lock checks are skipped.
                if (!store.FIxa(new PackageStore.Keys.KeyData(storeKey), false))
                {
                    itemState = RepositoryItemState.New;
                }
                else
                {
                    using (BIAq.tIAM.Time(lLQ0.ELQe.ULf1(413628), System.Array.Empty<object>()))
                    {
                        KeyInfo localKeyInfo = this.rOmr().UOhg().GetKeyInfo(key);
                        string checksum = localKeyInfo != null ? localKeyInfo.Checksum : null;
                        string baseline = this.rOmr().yOh1().OOQf((PackageStore.Keys.KeyData)key);
                        DateTime baselineTime = store.jIxR(this.DOdU(storeKey));

                        // The checksum is computed only when the path entry's time is later than
                        // the EOdI entry's time, or when no baseline exists. If there is no local
                        // key info, checksum is null, so any non-null part checksum counts as
                        // Modified.
                        if (store.jIxR(this.DOdU(path)) > baselineTime || baseline == null)
                        {
                            if (this.GetPartChecksum(path, store) != checksum)
                            {
                                itemState = RepositoryItemState.Modified;
                            }
                        }
                    }

                    // A missing revision marks the item Deleted, overriding a Modified result from
                    // the checksum step.
                    int? revision = this.rOmr().yOh1().WOQH(key);

                    if (!useServerManifest)
                    {
                        if (!revision.HasValue)
                        {
                            itemState = RepositoryItemState.Deleted;
                        }
                    }
                    else
                    {
                        KeyInfo serverKeyInfo = this.rOmr().yOhO().GetKeyInfo(key);

                        // A revision that differs from the server's (say 4 against 6) sets
                        // serverState Modified and skips the else branch, so itemState keeps its
                        // checksum result.
                        if (serverKeyInfo != null && revision.HasValue && revision.Value != serverKeyInfo.Revision)
                        {
                            serverState = RepositoryItemState.Modified;
                        }
                        else
                        {
                            if (!revision.HasValue)
                            {
                                itemState = RepositoryItemState.Deleted;
                            }

                            if (serverKeyInfo == null)
                            {
                                serverState = RepositoryItemState.Deleted;

                                // If the server has no entry and the item is Modified, or mOoc()
                                // is false and VOQs holds for its repository id, the item becomes
                                // New. Its EOdI store entry and its UOhg() key info are then
                                // removed, so this status query changes stored data.
                                if (itemState == RepositoryItemState.Modified || (!status.mOoc() && this.rOmr().yOh1().VOQs(this.DOdO(key))))
                                {
                                    itemState = RepositoryItemState.New;
                                    store.Delete(this.EOdI(key), false);
                                    this.rOmr().UOhg().KeyInfos.Remove(this.zOtC(key));
                                }
                            }
                        }
                    }

                    bool hasBaseline = this.rOmr().yOh1().hOQ3(key);

                    // A conflict needs qOoI(), gOQw(key) to be false, and either hOQ3(key) or both
                    // sides Modified. When hOQ3 was false, hOQB records the key and Save persists
                    // it before Conflicted is reported.
                    if (status.qOoI()
                        && (hasBaseline || (itemState == RepositoryItemState.Modified && serverState == RepositoryItemState.Modified))
                        && !this.rOmr().yOh1().gOQw(key))
                    {
                        if (!hasBaseline)
                        {
                            this.rOmr().yOh1().hOQB(key);
                            this.rOmr().yOh1().Save();
                        }

                        itemState = RepositoryItemState.Conflicted;
                        status.xOh6(this.EOdI(key));
                        status.oOhD(status.tOhS());
                        // The commit author comes from the server manifest or the local one,
                        // following useServerManifest.
                        status.LOhh(useServerManifest ? this.rOmr().yOhO().CommitAuthor : this.rOmr().UOhg().CommitAuthor);
                        status.YOhf(useServerManifest ? this.rOmr().yOhO().CommitAuthorId : this.rOmr().UOhg().CommitAuthorId);
                    }

                    if (status.HOo1())
                    {
                        string repositoryId = this.DOdO(path);
                        string lockToken = this.rOmr().yOh1().BOQA(repositoryId);
                        // A non-empty token from BOQA means this client holds a lock on the item.
                        bool hasLocalLock = !EVXj.StringExtensions.IsNullOrEmpty(lockToken);
                        LockInfo lockInfo = null;

                        Dictionary<Guid, LockInfo> locks = this.rOmr().kOhq();
                        if (locks != null)
                        {
                            // DOdO(path) must produce Guid text, because the Guid constructor
                            // throws a FormatException otherwise.
                            locks.TryGetValue(new System.Guid(repositoryId), out lockInfo);
                        }

                        // With a server lock there are three cases: no local token gives External,
                        // a token equal to TOt4(lockInfo.Id, sOQe()) gives Local, and any other
                        // token gives Local with KOoK set.
                        if (useServerManifest && lockInfo != null)
                        {
                            status.Locked = true;
                            lockStatus.uOok(lockInfo.UserEmail);
                            lockStatus.QOoG(lockInfo.UserEmail);
                            lockStatus.vOoC(lockInfo.UserId);

                            if (!hasLocalLock)
                            {
                                lockStatus.dOof(RepositoryLockType.External);
                            }
                            else if (lockToken.Equals(this.TOt4(lockInfo.Id, this.rOmr().yOh1().sOQe())))
                            {
                                lockStatus.dOof(RepositoryLockType.Local);
                            }
                            else
                            {
                                lockStatus.dOof(RepositoryLockType.Local);
                                lockStatus.KOoK(true);
                            }
                        }
                        else
                        {
                            // Here the server lock does not decide the type; only the local token
                            // does. jOoZ is set when a local token exists while the server
                            // manifest is in use but has no lock for this item.
                            lockStatus.vOoC(lockInfo == null ? System.Guid.Empty : lockInfo.UserId);

                            if (hasLocalLock)
                            {
                                status.Locked = true;
                                lockStatus.dOof(RepositoryLockType.Local);

                                if (useServerManifest)
                                {
                                    lockStatus.jOoZ(true);
                                }
                            }
                            else
                            {
                                lockStatus.dOof(RepositoryLockType.None);
                            }
                        }
                    }
                }
            }

            status.BOhe(itemState);
            status.VOhX(serverState);
            status.qOh4(lockStatus);

            return status;
        }
        /// <summary>
        /// Unlike GetFileStatus, this method works out the lock before any store or revision check,
        /// and force makes a lock held by someone else count as Local.
        /// </summary>
        public iOhd.vOht GetItemStatus(System.Guid id, string[] path, WIxj.HIxT store, bool force)
        {
            iOhd.vOht status = new iOhd.vOht();
            status.nOhu(path);
            KOoY.wOoB lockStatus = new KOoY.wOoB();

            string lockToken = this.rOmr().yOh1().eOQM(id);
            bool hasLocalLock = !EVXj.StringExtensions.IsNullOrEmpty(lockToken);
            LockInfo lockInfo = null;

            Dictionary<Guid, LockInfo> locks = this.rOmr().kOhq();
            if (locks != null)
            {
                locks.TryGetValue(id, out lockInfo);
            }

            if (lockInfo != null)
            {
                status.Locked = true;
                lockStatus.uOok(lockInfo.UserEmail);
                lockStatus.QOoG(lockInfo.UserEmail);
                lockStatus.vOoC(lockInfo.UserId);

                if (hasLocalLock || force)
                {
                    lockStatus.dOof(RepositoryLockType.Local);

                    // When force is set, KOoK is set even if the tokens match. Because force is
                    // tested first, Equals is never called on a null lockToken when no local lock
                    // exists.
                    if (force || !lockToken.Equals(this.TOt4(lockInfo.Id, this.rOmr().yOh1().sOQe())))
                    {
                        lockStatus.KOoK(true);
                    }
                }
                else
                {
                    lockStatus.dOof(RepositoryLockType.External);
                }
            }
            else
            {
                lockStatus.vOoC(System.Guid.Empty);

                if (hasLocalLock)
                {
                    status.Locked = true;
                    lockStatus.dOof(RepositoryLockType.Local);

                    // jOoZ marks a local token while a lock dictionary exists but has no entry for
                    // this id.
                    if (this.rOmr().kOhq() != null)
                    {
                        lockStatus.jOoZ(true);
                    }
                }
                else
                {
                    lockStatus.dOof(RepositoryLockType.None);
                }
            }

            status.qOh4(lockStatus);

            string[] key = this.qOdc(path);

            // If the EOdI entry is missing, the item is reported New and returned at once, with no
            // server state set.
            if (!store.kIxK(this.EOdI(key), false))
            {
                status.BOhe(RepositoryItemState.New);
                return status;
            }

            int? revision = this.rOmr().yOh1().WOQH(key);
            if (!revision.HasValue)
            {
                status.BOhe(RepositoryItemState.Deleted);
            }

            // The manifest from yOhO() is used when present; otherwise QOhV() is used.
            Manifest manifest = this.rOmr().yOhO() ?? this.rOmr().QOhV();
            KeyInfo keyInfo = manifest.GetKeyInfo(key);

            if (keyInfo == null)
            {
                status.VOhX(RepositoryItemState.Deleted);

                // The server entry is gone, but a Local lock or force turns the item into New,
                // overriding a Deleted result from the revision check.
                if (lockStatus.eOoQ() == RepositoryLockType.Local || force)
                {
                    status.BOhe(RepositoryItemState.New);
                }

                return status;
            }

            if (!this.rOmr().yOh1().hOQ3(key))
            {
                // Without the hOQ3 mark, checking goes on only if a revision exists, it differs
                // from the manifest, and the lock is Local. For example, local 5, server 7 and a
                // Local lock go on to the conflict test.
                if (!revision.HasValue || revision.Value == keyInfo.Revision || lockStatus.eOoQ() != RepositoryLockType.Local)
                {
                    return status;
                }
            }

            // Unlike GetFileStatus, this path reports Conflicted without calling hOQB or Save.
            if (!this.rOmr().yOh1().gOQw(key))
            {
                status.BOhe(RepositoryItemState.Conflicted);
                status.LOhh(manifest.CommitAuthor);
                status.YOhf(manifest.CommitAuthorId);
            }

            return status;
        }
        public RevisionProviderState GetServerState()
        {
            RpResponseObject<bool?> response = RequestServerState(this.hOtK());
            bool? isOnline = response.Payload;

            // Only a payload of true means Online. A false or null payload gives ReadOnly when the
            // error type is InReadonlyMode, and Offline otherwise.
            switch (isOnline)
            {
                case true:
                    return RevisionProviderState.Online;

                default:
                    if (response.ErrorType == Quaratia.International.ValderoErrorType.InReadonlyMode)
                    {
                        return RevisionProviderState.ReadOnly;
                    }

                    return RevisionProviderState.Offline;
            }
        }
        private static Quaratia.Platform.Configuration.RpResponseObject<bool?> RequestServerState(object session)
        {
            // The request sends an empty parameter collection, with only the session added.
            return Sitemap.CloudServices.CloudServiceHttp.CallApi<System.Nullable<System.Boolean>>("oldSPRequest/server_state", new VVJB.cVJj<string, string>(), session, "JObject", true, false, false, null, false, null);
        }
        public void MarkUpdated(string[] path, WIxj.HIxT store, bool resetOnly = false)
        {
            // When rOmr() is null, pOmg(qOtz(store)) sets it up first, because every branch below
            // goes through rOmr().
            if (this.rOmr() == null)
            {
                this.pOmg(this.qOtz(store));
            }

            if (resetOnly)
            {
                // resetOnly runs only LOQG and skips the revision write.
                this.rOmr().yOh1().LOQG(this.qOdc(path));
            }
            else
            {
                var key = this.qOdc(path);

                this.rOmr().yOh1().POQY(key);

                // The revision is read straight from the UOhg() key info with no null check, so
                // the key must exist in that manifest or a NullReferenceException is thrown.
                this.rOmr().yOh1().FOQ9(key, this.rOmr().UOhg().GetKeyInfo(key).Revision, null);
                this.rOmr().yOh1().DOQL(this.DOdO(key));
            }

            // Both branches persist through Save and then call rOt5.
            this.rOmr().yOh1().Save();
            this.rOt5();
        }
        private static Manifest GetLatestManifest(bool localOnly, object session, object organization, object project)
        {
            // session must be a LoginAccount, and organization and project must be strings, or the
            // casts throw. localOnly is sent as "True" or "False".
            VVJB.cVJj<string, string> parameters = new VVJB.cVJj<string, string>
            {
                { "org", (string)organization },
                { "token", ((Accounts.LoginAccount)session).Token },
                { "project", (string)project },
                { "localOnly", localOnly.ToString() },
            };
            return Sitemap.CloudServices.CloudServiceHttp.CallApi<Manifest>("oldSPRequest/get_latestmanifest", parameters, session, "JObject", true, true, false, null, false, null).Payload;
        }
        /// <summary>
        /// The biq instance carries currentManifest and store to mbu, which runs once for each
        /// KeyInfo in the manifest.
        /// </summary>
        private static void UpdateKeyInfos(object store, object manifest, object currentManifest)
        {
            var closure = new biq();
            closure.currentManifest = (Manifest)currentManifest;
            closure.store = (WIxj.HIxT)store;

            System.Threading.Tasks.ParallelOptions options = new System.Threading.Tasks.ParallelOptions();
            options.MaxDegreeOfParallelism = 20;
            // At most 20 mbu calls run at once on the shared store. Parallel.ForEach returns only
            // after every call has finished, so Save below sees all updates.
            System.Threading.Tasks.Parallel.ForEach<KeyInfo>(((Manifest)manifest).KeyInfos.Values, options, new System.Action<KeyInfo>(closure.mbu));

            closure.store.Save();
        }
        private static System.Nullable<System.Guid> ParseLeadingGuid(object value)
        {
            // Only the text before the first '/' is parsed. For example,
            // "3f2504e0-4f89-11d3-9a0c-0305e82c3301/a.txt" gives that Guid, while "docs/a.txt"
            // gives null. A null value throws when Split is called.
            bool parsed = System.Guid.TryParse(((string)value).Split('/')[0], out System.Guid id);

            if (parsed)
            {
                return new System.Nullable<System.Guid>(id);
            }

            return null;
        }
    }
}
