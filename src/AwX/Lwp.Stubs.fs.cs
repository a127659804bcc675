/*
 * Turns lock records, stored checksums, local revisions and a server manifest into a per-item
 * repository state, and wraps the API requests that check the connection, fetch manifests,
 * download content and create or look up shortcuts. ssS1 and UsSG read and update per-key local
 * data through CurrentAccount.Lsnp(), which holds the stored checksums, revisions and folder
 * flags. bsSZ sorts a manifest's key infos either into a plain list or into groups keyed by a
 * leading Guid, then applies both in parallel through closure callbacks and saves the store. EsSC
 * and HsSb are the single-item and per-file downloads those callbacks can rely on. UsSG loads
 * CurrentAccount when it is null; ssS1 and wsSD call into it without checking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Quaratia.International;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage.RevisionTracking;

namespace AwX
{
    public partial class Lwp
    {
        /// <summary>
        /// Builds the state in stages and may return after any of them: lock info first, then
        /// whether the item exists in the store, then the local revision, then the manifest entry,
        /// then the conflict check. Later QsUP calls replace earlier ones, so an item first marked
        /// Deleted for lack of a local revision can end up New or Conflicted.
        /// </summary>
        public cw3.twV ssS1(Guid id, string[] path, GVD.dVe store, bool isNew)
        {
            cw3.twV state = new cw3.twV();
            state.zsUG(path);
            Quaratia.Repository.Serialization.Locker lockInfo = new Quaratia.Repository.Serialization.Locker();
            string checksum = this.CurrentAccount.Lsnp().GetVariable(id);
            // A stored checksum for this id is what marks the item as locked on this machine when
            // no lock record exists.
            bool hasChecksum = !global::MelsaVan.StringExtensions.IsEmpty(checksum);
            Lwp.ExCv repoLock = null;
            Dictionary<Guid, Lwp.ExCv> locks = this.CurrentAccount.rsnz();
            if (locks != null)
            {
                // The lock record stays null when the dictionary is null or has no entry for the
                // id. Both cases take the unlocked branch.
                locks.TryGetValue(id, out repoLock);
            }
            if (repoLock != null)
            {
                state.Locked = true;
                string owner = repoLock.wBtk;
                lockInfo.Username = owner;
                lockInfo.Email = owner;
                lockInfo.TeamProjectId = repoLock.lBt3;
                // With a lock record, the lock counts as Local when a checksum is stored or the
                // item is new. Otherwise it is External.
                if (hasChecksum | isNew)
                {
                    lockInfo.Type = RepositoryLockType.Local;
                    // The Equals call only runs when isNew is false, which here means a checksum
                    // was stored. For example, if the stored checksum equals CombineGuids(lock
                    // rBtP, instance Guid), MyUser stays false; any other stored value sets it.
                    if (isNew || !checksum.Equals(CombineGuids(repoLock.rBtP, this.CurrentAccount.Lsnp().InstanceGuid)))
                    {
                        lockInfo.MyUser = true;
                    }
                }
                else
                {
                    lockInfo.Type = RepositoryLockType.External;
                }
            }
            else
            {
                lockInfo.TeamProjectId = Guid.Empty;
                if (hasChecksum)
                {
                    state.Locked = true;
                    lockInfo.Type = RepositoryLockType.Local;
                    // The dictionary was already read once. Non-null here means it exists but has
                    // no record for this id, and only then is MyLock set.
                    if (this.CurrentAccount.rsnz() != null)
                    {
                        lockInfo.MyLock = true;
                    }
                }
                else
                {
                    lockInfo.Type = RepositoryLockType.None;
                }
            }
            state.QsU9(lockInfo);
            // Account lookups use the key without its root folder, while the store check puts the
            // first root back in front of it.
            string[] key = StripRootFolder(path);
            if (!store.tTgZ(PrefixFirstRoot(key)))
            {
                state.QsUP(RepositoryItemState.New);
                return state;
            }
            // A missing local revision only marks Deleted for now. Processing goes on so the
            // manifest checks can still decide the state.
            int? localRevision = this.CurrentAccount.Lsnp().GetVariableVisibility(key);
            if (!localRevision.HasValue)
            {
                state.QsUP(RepositoryItemState.Deleted);
            }
            // Falls back to ssnY when dsnA returns nothing. The result is used without a null
            // check.
            Lwp.KxC2 manifest = this.CurrentAccount.dsnA();
            if (manifest == null)
            {
                manifest = this.CurrentAccount.ssnY();
            }
            Lwp.cxC9 keyInfo = manifest.hBwL(key);
            if (keyInfo == null)
            {
                // With no manifest entry, the item is flagged Deleted through HsU1. Its main state
                // becomes New when the lock is Local or the item is new.
                state.HsU1(RepositoryItemState.Deleted);
                if (lockInfo.Type == RepositoryLockType.Local | isNew)
                {
                    state.QsUP(RepositoryItemState.New);
                }
                return state;
            }
            // When GetFolderFlag is false and the local revision is missing, equals the manifest revision,
            // or is not locally locked, the state is returned as computed so far, without the
            // conflict check.
            if (!this.CurrentAccount.Lsnp().GetFolderFlag(key))
            {
                if (!localRevision.HasValue || localRevision.Value == keyInfo.Revision || lockInfo.Type != RepositoryLockType.Local)
                {
                    return state;
                }
            }
            // Reaching this point with IsFolderMarked false marks a conflict. The manifest's commit author
            // is attached so the caller can show who changed the item.
            if (!this.CurrentAccount.Lsnp().IsFolderMarked(key))
            {
                state.QsUP(RepositoryItemState.Conflicted);
                state.ksUO(manifest.CommitAuthor);
                state.HsUa(manifest.CommitAuthorId);
            }
            return state;
        }

        /// <summary>
        /// A true payload is the only Online result. A null or false payload maps to ReadOnly when
        /// the error type is InReadonlyMode and to Offline otherwise. For example, payload false
        /// with InReadonlyMode gives ReadOnly.
        /// </summary>
        public RevisionProviderState BsSK()
        {
            RpResponseObject<bool?> rpResponseObject = psSQ(this.GetActiveAccount());
            bool? payload = rpResponseObject.Payload;
            RevisionProviderState result;
            if (!(payload != null))
            {
                if (rpResponseObject.ErrorType == ValderoErrorType.InReadonlyMode)
                {
                    result = RevisionProviderState.ReadOnly;
                }
                else
                {
                    result = RevisionProviderState.Offline;
                }
            }
            else
            {
                if (payload.Value)
                {
                    result = RevisionProviderState.Online;
                }
                else
                {
                    if (rpResponseObject.ErrorType == ValderoErrorType.InReadonlyMode)
                    {
                        result = RevisionProviderState.ReadOnly;
                    }
                    else
                    {
                        result = RevisionProviderState.Offline;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends an empty parameter collection. The login object is cast to Hvl.kvr, so an object
        /// of another type throws InvalidCastException.
        /// </summary>
        private static RpResponseObject<bool?> psSQ(object login)
        {
            return Ewx.Rws.SendApiRequest<bool?>(wxDc.FxDB.bJku(402626), new sPO.LPv<string, string>(), (Hvl.kvr)login, wxDc.FxDB.bJku(395946), true, false, false, null, false, null);
        }

        public void UsSG(string[] path, GVD.dVe store, bool reset = false)
        {
            if (this.CurrentAccount == null)
            {
                CurrentAccount = LoadAccount(store);
            }
            // Resetting calls UnmarkFolder on the key. Otherwise the key's local state is cleared and its
            // revision is set to the current manifest revision. That lookup throws if the manifest
            // has no entry for the key.
            if (reset)
            {
                this.CurrentAccount.Lsnp().UnmarkFolder(StripRootFolder(path));
            }
            else
            {
                string[] key = StripRootFolder(path);
                this.CurrentAccount.Lsnp().ClearFolderFlag(key);
                // The new revision is read from isnS(), not from the dsnA/ssnY manifest that ssS1
                // compares against.
                this.CurrentAccount.Lsnp().SetVariableVisibility(key, this.CurrentAccount.isnS().hBwL(key).Revision, null);
                // The variable is removed under GetItemName(key), while ssS1 reads variables by
                // Guid.
                this.CurrentAccount.Lsnp().RemoveVariable(GetItemName(key));
            }
            // Saving and ReportProgress run on both paths.
            this.CurrentAccount.Lsnp().Save();
            this.ReportProgress();
        }

        /// <summary>
        /// Sends the shortcut, the login token, the type and the full flag as "True" or "False",
        /// and returns only the response payload.
        /// </summary>
        private static Lwp.KxC2 xsSE(bool full, object login, object shortcut, object type)
        {
            string url = wxDc.FxDB.bJku(402648);
            sPO.LPv<string, string> parameters = new sPO.LPv<string, string>();
            parameters.Add(wxDc.FxDB.bJku(50978), (string)shortcut);
            parameters.Add(wxDc.FxDB.bJku(50964), ((Hvl.kvr)login).Token);
            parameters.Add(wxDc.FxDB.bJku(400172), (string)type);
            parameters.Add(wxDc.FxDB.bJku(402694), full.ToString());
            return Ewx.Rws.SendApiRequest<Lwp.KxC2>(url, parameters, (Hvl.kvr)login, wxDc.FxDB.bJku(395946), true, true, false, null, false, null).Payload;
        }

        /// <summary>
        /// The current manifest is captured so that each RestoreIfNewer call can compare an entry
        /// against it. The loop runs at most 20 at a time over every key info of the given
        /// manifest.
        /// </summary>
        private static void jsSI(object store, object manifest, object currentManifest)
        {
            Lwp.ManifestRestoreContext closure = new Lwp.ManifestRestoreContext();
            closure.currentManifest = (Lwp.KxC2)currentManifest;
            closure.store = (GVD.dVe)store;
            ParallelOptions options = new ParallelOptions();
            options.MaxDegreeOfParallelism = 20;
            Parallel.ForEach(((Lwp.KxC2)manifest).KeyInfos.Values, options, new Action<Lwp.cxC9>(closure.RestoreIfNewer));
            // Parallel.ForEach returns only after every item is done, so Save sees all restores.
            // If an iteration throws, ForEach raises AggregateException and Save is not reached.
            closure.store.Save();
        }

        /// <summary>
        /// Parses the text before the first '/' as a Guid. For example,
        /// "3f2504e0-4f89-11d3-9a0c-0305e82c3301/a/b" yields that Guid and "docs/a" yields null. A
        /// key with no '/' is parsed whole.
        /// </summary>
        private static Guid? KsSl(object key)
        {
            Guid value;
            if (Guid.TryParse(((string)key).Split(new char[]
            {
                '/'
            })[0], out value))
            {
                return new Guid?(value);
            }
            return default(Guid?);
        }

        /// <summary>
        /// The closure carries login, store, shortcut and the repo-info options into the
        /// ApplyChange and ApplyPackage callbacks, which run in parallel.
        /// </summary>
        private static void bsSZ(object login, object manifest, object store, object shortcut, bool updateRepoInfo = false, jwP.uwl repoInfo = null, Lg5.Ogg reportProgress = null)
        {
            Lwp.DownloadChangesContext closure = new Lwp.DownloadChangesContext();
            closure.reportProgress = reportProgress;
            closure.store = (GVD.dVe)store;
            closure.repoInfo = repoInfo;
            closure.updateRepoInfo = updateRepoInfo;
            closure.login = (Hvl.kvr)login;
            closure.shortcut = (string)shortcut;
            Dictionary<Guid, List<Lwp.cxC9>> dictionary = new Dictionary<Guid, List<Lwp.cxC9>>();
            List<Lwp.cxC9> list = new List<Lwp.cxC9>();
            string versionText = ((Lwp.KxC2)manifest).hBwz();
            Version version;
            if (versionText == null)
            {
                version = null;
            }
            else
            {
                version = gwg.VersionExtensions.Version(versionText);
            }
            // System.Version comparison with null on the left is false, so a missing version goes
            // down the plain-list path. "9.0.0" also takes the plain list, while "9.0.1" or later
            // groups keys by Guid.
            if (!(version >= new Version(9, 0, 1)))
            {
                list.AddRange(((Lwp.KxC2)manifest).KeyInfos.Values);
            }
            else
            {
                // Keys starting with a Guid segment are grouped per Guid, keeping manifest order
                // within each group. All other keys go to the plain list.
                foreach (Lwp.cxC9 current in ((Lwp.KxC2)manifest).KeyInfos.Values)
                {
                    Guid? guid = KsSl(current.Key);
                    if (guid.HasValue)
                    {
                        Guid fileId = guid.Value;
                        List<Lwp.cxC9> fileKeys;
                        if (!dictionary.TryGetValue(fileId, out fileKeys))
                        {
                            fileKeys = new List<Lwp.cxC9>();
                            dictionary[fileId] = fileKeys;
                        }
                        fileKeys.Add(current);
                    }
                    else
                    {
                        list.Add(current);
                    }
                }
            }
            try
            {
                try
                {
                    ParallelOptions options = new ParallelOptions();
                    options.MaxDegreeOfParallelism = 20;
                    // The plain list is fully applied before any file group starts, because
                    // ForEach blocks until it finishes.
                    Parallel.ForEach(list, options, new Action<Lwp.cxC9>(closure.ApplyChange));
                    if (dictionary.Count > 0)
                    {
                        AppRuntime.AppHost.BeginPerformanceCheck();
                        ParallelOptions fileOptions = new ParallelOptions();
                        fileOptions.MaxDegreeOfParallelism = 20;
                        Parallel.ForEach(dictionary, fileOptions, new Action<KeyValuePair<Guid, List<Lwp.cxC9>>>(closure.ApplyPackage));
                        AppRuntime.AppHost.EndPerformanceCheck();
                    }
                }
                catch (AggregateException ex)
                {
                    // Only the first inner exception is logged and rethrown. If there is none, the
                    // aggregate itself is used.
                    Exception inner = ex.InnerException;
                    if (inner == null)
                    {
                        inner = ex;
                    }
                    UVR.EV6.nTiJ(wxDc.FxDB.bJku(402710) + inner.Message);
                    throw inner;
                }
            }
            finally
            {
                // Runs on success and on failure, so changes applied before an error are still
                // saved.
                closure.store.Save();
            }
        }

        /// <summary>
        /// Downloads one item's URL and always writes it under the third root. When repoInfo is
        /// given, it also writes the same bytes under the first and second roots and records the
        /// item's checksum for its path.
        /// </summary>
        private static void EsSC(object store, object keyInfo, jwP.uwl repoInfo = null)
        {
            bool noRepoInfo = repoInfo == null;
            Lwp.cxC9 info = (Lwp.cxC9)keyInfo;
            VV5.HVg localPath = new VV5.HVg(PrefixThirdRoot(info.Path));
            VV5.HVg basePath = new VV5.HVg(PrefixFirstRoot(info.Path));
            VV5.HVg remotePath = new VV5.HVg(PrefixSecondRoot(info.Path));
            using (Stream download = AppRuntime.AppHost.Services.WClT())
            {
                // The download is attempted up to 5 times with a 200 argument between tries, and
                // failure is reported as an InvalidReturnValue error.
                if (!Ewx.Rws.DownloadStream(info.Url, download, null, false, null, 5, 200))
                {
                    throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.InvalidReturnValue, "", default(Guid?), "");
                }
                // One timestamp is shared so every copy of the item gets the same write time.
                DateTime writeTime = DateTime.Now;
                using (Stream stream = ((GVD.dVe)store).sC5h(localPath.Path, new DateTime?(writeTime)))
                {
                    download.CopyTo(stream);
                }
                if (!noRepoInfo)
                {
                    // CopyTo leaves the download stream at its end, so it is rewound before each
                    // extra copy.
                    download.Seek(0L, SeekOrigin.Begin);
                    using (Stream stream = ((GVD.dVe)store).sC5h(basePath.Path, new DateTime?(writeTime)))
                    {
                        download.CopyTo(stream);
                    }
                    download.Seek(0L, SeekOrigin.Begin);
                    using (Stream stream = ((GVD.dVe)store).sC5h(remotePath.Path, new DateTime?(writeTime)))
                    {
                        download.CopyTo(stream);
                    }
                    repoInfo.Lsnp().SetPathValue((VV5.HVg)info.Path, info.Checksum);
                }
            }
            // The URL is cleared only after a successful download; a thrown error leaves it set.
            info.Url = null;
        }

        /// <summary>
        /// Downloads one package for a file Guid and writes it through the ExtractApproved
        /// callback. No destination stream is given to DownloadStream.
        /// </summary>
        private static void HsSb(object login, object store, object shortcut, Guid fileId, List<Lwp.cxC9> keyInfos, jwP.uwl repoInfo = null)
        {
            Lwp.ApproveChangesContext closure = new Lwp.ApproveChangesContext();
            closure.keyinfos = keyInfos;
            closure.currentRepoInfo = repoInfo;
            closure.store = (GVD.dVe)store;
            // The first entry's revision is used for the whole group, so keyInfos must be
            // non-empty or indexing throws. Groups built by bsSZ always have at least one entry.
            int revision = closure.keyinfos[0].Revision;
            string url = string.Format(wxDc.FxDB.bJku(402818), ((Hvl.kvr)login).Host, wxDc.FxDB.bJku(395946), shortcut, revision, fileId.ToString());
            closure.writeTime = DateTime.Now;
            // Retries and failure handling match EsSC, but this request passes the login.
            if (!Ewx.Rws.DownloadStream(url, null, new Action<Stream>(closure.ExtractApproved), false, (Hvl.kvr)login, 5, 200))
            {
                throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.InvalidReturnValue, "", default(Guid?), "");
            }
        }

        /// <summary>
        /// Makes two requests: an API call that returns a download URL, then a web request whose
        /// mtt callback fills the MemoryStream that is returned.
        /// </summary>
        public Stream wsSD(string item, string type)
        {
            Lwp.biz closure = new Lwp.biz();
            // When HasLogin(true) is false, null is returned and no request is made.
            if (this.HasLogin(true))
            {
                string url = wxDc.FxDB.bJku(402958);
                sPO.LPv<string, string> parameters = new sPO.LPv<string, string>();
                parameters.Add(wxDc.FxDB.bJku(50978), this.CurrentAccount.Lsnp().Shortcut);
                parameters.Add(wxDc.FxDB.bJku(50964), this.GetActiveAccount().Token);
                parameters.Add(wxDc.FxDB.bJku(402988), item);
                string typeKey = wxDc.FxDB.bJku(400172);
                string typeValue;
                // One fixed type value is replaced by another before sending. Every other type is
                // passed through unchanged.
                if (!type.Equals(wxDc.FxDB.bJku(400050)))
                {
                    typeValue = type;
                }
                else
                {
                    typeValue = wxDc.FxDB.bJku(400192);
                }
                parameters.Add(typeKey, typeValue);
                string downloadUrl = Ewx.Rws.SendApiRequest<string>(url, parameters, this.GetActiveAccount(), wxDc.FxDB.bJku(395946), true, true, false, null, false, null).Payload;
                closure.destStream = new MemoryStream();
                mw7.WebRequestHelper.Send(downloadUrl, new Action<HttpWebRequest>(closure.mtt), true);
                this.ReportProgress();
                return closure.destStream;
            }
            return null;
        }

        /// <summary>
        /// Returns the whole response, not just its payload. A null folder is sent as an empty
        /// string, and the file type is sent as its integer value in invariant culture.
        /// </summary>
        public static RpResponseObject<string> PsS7(object login, object name, object folder, Quaratia.Platform.ShortcutFileType fileType, object source)
        {
            string url = wxDc.FxDB.bJku(74444);
            sPO.LPv<string, string> parameters = new sPO.LPv<string, string>();
            parameters.Add(wxDc.FxDB.bJku(50964), ((Hvl.kvr)login).Token);
            object folderValue = folder;
            if (folder == null)
            {
                folderValue = "";
            }
            parameters.Add(wxDc.FxDB.bJku(403006), (string)folderValue);
            parameters.Add(wxDc.FxDB.bJku(74324), (string)name);
            parameters.Add(wxDc.FxDB.bJku(403026), ((int)fileType).ToString(CultureInfo.InvariantCulture));
            parameters.Add(wxDc.FxDB.bJku(69266), (string)source);
            parameters.Add(wxDc.FxDB.bJku(401446), iNq.lN7.TTb0().ToString());
            return Ewx.Rws.SendApiRequest<string>(url, parameters, (Hvl.kvr)login, wxDc.FxDB.bJku(395946), true, false, false, null, false, null);
        }

        /// <summary>
        /// Sends the shortcut and token. The payload is nullable, so a lookup can yield no name and
        /// type pair.
        /// </summary>
        public static RpResponseObject<ValueTypes.ValuePair<string, Quaratia.Platform.ShortcutFileType>?> osSo(object login, object shortcut)
        {
            string url = wxDc.FxDB.bJku(403046);
            sPO.LPv<string, string> parameters = new sPO.LPv<string, string>();
            parameters.Add(wxDc.FxDB.bJku(50978), (string)shortcut);
            parameters.Add(wxDc.FxDB.bJku(50964), ((Hvl.kvr)login).Token);
            return Ewx.Rws.SendApiRequest<ValueTypes.ValuePair<string, Quaratia.Platform.ShortcutFileType>?>(url, parameters, (Hvl.kvr)login, wxDc.FxDB.bJku(395946), true, false, false, null, false, null);
        }

        /// <summary>
        /// Sends the token and folder, and passes a different fixed argument to SendApiRequest than
        /// the other requests here.
        /// </summary>
        public static RpResponseObject<FilesystemFolderInfo> wsS8(object login, object folder)
        {
            sPO.LPv<string, string> parameters = new sPO.LPv<string, string>();
            parameters.Add(wxDc.FxDB.bJku(50964), ((Hvl.kvr)login).Token);
            parameters.Add(wxDc.FxDB.bJku(53670), (string)folder);
            return Ewx.Rws.SendApiRequest<FilesystemFolderInfo>(wxDc.FxDB.bJku(403100), parameters, (Hvl.kvr)login, wxDc.FxDB.bJku(403148), true, false, false, null, false, null);
        }
    }
}
