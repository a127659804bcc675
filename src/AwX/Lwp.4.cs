/*
 * Manages item locks, status and revision data for a repository bound to a local store, exchanging
 * key/value maps with a remote API through Rws.SendApiRequest. Most public methods first bind
 * CurrentAccount lazily from the store, and several require HasLogin or IsLoggedIn before calling
 * the server. Lock and Unlock keep per-item tokens in Lsnp variables and lock records in rsnz, and
 * GetNewItem later reads both to classify an item's lock. GetStatus refreshes server data
 * (SyncNow, or HsSi plus BackgroundUpdate), builds one twV per store item through XsSP and
 * GetNewItem, and then adds Deleted entries. LsS4 writes the revision and clears the conflict flag
 * that GetNewItem reads back.
 */
using MelsaVan.Valdero;
using VV5;
using Ewx;
using Quaratia.Platform.Storage.RevisionTracking;
using GVD;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using jwP;
using Hvl;
using Wgh;
using Quaratia.Platform.Configuration;
using Quaratia.International;
using System.IO;
using Vwo;
using wxDc;
using sPO;
using cw3;
using Quaratia.Repository.Serialization;
using RU8;
using OVE = global::Quaratia.Export.Messages.ExportMessages;
using fXY;
using oP8;
using d3i = d3M.d3i;

namespace AwX
{
    public partial class Lwp
    {
        /// <summary>
        /// Posts the account shortcut, token, force flag and local revision, plus one indexed entry
        /// per path, then records each lock the server returns. Returns with nothing done when
        /// zgc.qTOt holds for the path list or when no login exists.
        /// </summary>
        public void Lock(IEnumerable<string[]> paths, dVe store, string message, bool force)
        {
            // Materialized once so the check and the indexed loop see the same items.
            var restPaths = paths.ToList();
            if (zgc.qTOt(restPaths))
            {
                return;
            }

            if (!HasLogin())
            {
                return;
            }

            // Binds lazily from the store. Every later step reads through CurrentAccount, so this
            // must come first.
            if (CurrentAccount == null)
                CurrentAccount = LoadAccount(store);

            var account = GetActiveAccount();
            var postDatas = new LPv<string,string>();
            postDatas.Add(FxDB.bJku(50978), CurrentAccount.Lsnp().Shortcut);
            postDatas.Add(FxDB.bJku(50964), account.Token);
            postDatas.Add(FxDB.bJku(402392), force.ToString());
            postDatas.Add(FxDB.bJku(400172), CurrentAccount.isnS().Revision.ToString());
            var docStrMap = postDatas;
            // Each key is built as prefix + index + suffix, so the first path goes under index 0,
            // the second under 1, and so on.
            for (var i = 0; i < restPaths.Count(); i++)
            {
                docStrMap[FxDB.bJku(402406) + i + FxDB.bJku(46150)] = GetItemName(restPaths[i]);
            }
            // The payload maps item keys to lock Guids. When zgc.qTOt holds for it, nothing is
            // recorded or saved.
            var result = Rws.SendApiRequest<LPv<string,Guid>>(FxDB.bJku(402424), docStrMap, account, FxDB.bJku(395946));
            var lockedItems = result.Payload;
            if (!zgc.qTOt(lockedItems))
            {
                foreach (var pair in lockedItems)
                {
                    // The token is stored in transformed form, using the same CombineGuids call with Xs63
                    // that GetNewItem and Unlock use to compare tokens. Changing one side breaks
                    // the lock matching.
                    CurrentAccount.Lsnp().SetVariable(pair.Key, CombineGuids(pair.Value, CurrentAccount.Lsnp().InstanceGuid));
                    // Guid.Parse throws FormatException if a returned key is not a GUID. By then
                    // the variable for that key is already set, but Save has not run.
                    CurrentAccount.rsnz()[Guid.Parse(pair.Key)] = new ExCv {rBtP = pair.Value,wBtk = account.Email,lBt3=account.UserId};
                }
                // A single Save after the loop persists all the tokens together.
                CurrentAccount.Lsnp().Save();
            }
        }

        /// <summary>
        /// There is no empty-list check here, so the request is still sent with only the shortcut,
        /// token and force entries. Local state is cleared only when the server returns true.
        /// </summary>
        public void Unlock(IEnumerable<string[]> paths, dVe store, bool force)
        {
            if (!HasLogin())
            {
                return;
            }

            if (CurrentAccount == null)
                CurrentAccount = LoadAccount(store);

            var pathsToPost = new LPv<string,string>();
            pathsToPost.Add(FxDB.bJku(50978), CurrentAccount.Lsnp().Shortcut);
            pathsToPost.Add(FxDB.bJku(50964), GetActiveAccount().Token);
            pathsToPost.Add(FxDB.bJku(402392), force.ToString());

            var path = 0;
            // paths is enumerated here and again after the response, so a lazy sequence must yield
            // the same items both times.
            foreach (var obj in paths)
            {
                var key = GetItemName(obj);
                pathsToPost[FxDB.bJku(402406) + path + FxDB.bJku(46150)] = key;
                if (!force)
                {
                    // Without force, the stored variable for the item must parse as a Guid, or
                    // Guid.Parse throws before anything is sent. The parsed value is then passed
                    // through CombineGuids with InstanceGuid.
                    pathsToPost[FxDB.bJku(402446) + path + FxDB.bJku(46150)] = CombineGuids(Guid.Parse(CurrentAccount.Lsnp().GetVariable(key)), CurrentAccount.Lsnp().InstanceGuid);
                }
                path++;
            }
            var result = Rws.SendApiRequest<Boolean?>(FxDB.bJku(402462), pathsToPost, GetActiveAccount(), FxDB.bJku(395946));
            var payload = result.Payload;
            // A null or false payload leaves the tokens and lock records in place.
            if (payload != null && (bool)payload)
            {
                foreach (var obj in paths)
                {
                    var s = GetItemName(obj);
                    CurrentAccount.Lsnp().RemoveVariable(s);
                    Guid g;
                    // RemoveVariable runs for every name, but only names that parse as Guids have
                    // an rsnz entry to remove.
                    if (Guid.TryParse(s, out g))
                        CurrentAccount.rsnz().Remove(g);
                }
                CurrentAccount.Lsnp().Save();
            }
        }

        /// <summary>
        /// Returns null, not an empty sequence, when IsLoggedIn fails. login is cast to kvr and the
        /// other arguments to string, so other types throw InvalidCastException, and a null
        /// revision tag throws when Equals is called on it.
        /// </summary>
        public static IEnumerable<cwY> GetHistory(object login, object axversionShortCut, object startRevisionTag, object endRevisionTag)
        {
            if (!IsLoggedIn(login, true))
            {
                return null;
            }

            var url = FxDB.bJku(402488);
            // A tag equal to one fixed constant, ignoring case, is sent as another fixed constant.
            // Any other tag is sent unchanged.
            var docStrMap = new LPv<string,string> { {FxDB.bJku(50978), (string)axversionShortCut}, {FxDB.bJku(50964), ((kvr)login).Token}, {FxDB.bJku(402512), (((string)startRevisionTag).Equals(FxDB.bJku(400050), StringComparison.OrdinalIgnoreCase)) ? FxDB.bJku(400192) : (string)startRevisionTag},
                {FxDB.bJku(402532), (((string)endRevisionTag).Equals(FxDB.bJku(400050), StringComparison.OrdinalIgnoreCase)) ? FxDB.bJku(400192) : (string)endRevisionTag} };

            var result = Rws.SendApiRequest<List<cwY>>(url, docStrMap, (kvr)login, FxDB.bJku(395946));
            return result.Payload;
        }

        /// <summary>
        /// For each package entry under a, derives a counterpart path by stripping the root folder
        /// and prefixing the second root. When b.tTgZ holds for the counterpart, jVp.hVW.pTPl is
        /// called with both paths and the isnS revision and checksum are stored in Lsnp. Otherwise
        /// the entry itself is deleted from b.
        /// </summary>
        public void LsS4(string[] a, dVe b)
        {
            if (CurrentAccount == null)
                CurrentAccount = LoadAccount(b);
            using (var enumerator = EnumeratePackageEntries(a, b).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    HVg itemKey = enumerator.Current.Key;
                    string[] itemPath = itemKey.Path;
                    var repositoryRelativePath = StripRootFolder(itemPath);
                    var relativePath = PrefixSecondRoot(repositoryRelativePath);
                    if (b.tTgZ(relativePath))
                    {
                        jVp.hVW.pTPl(b, (HVg)relativePath, (HVg)itemPath);
                        var keyInfo = CurrentAccount.isnS().hBwL(repositoryRelativePath);
                        // GetNewItem later reads this revision back through GetVariableVisibility
                        // and compares it with the server revision.
                        CurrentAccount.Lsnp().SetVariableVisibility(repositoryRelativePath, keyInfo.Revision, keyInfo.Checksum);
                        // Clearing the stored conflict flag stops GetNewItem from reporting
                        // Conflicted from the flag alone. Save runs only in this branch.
                        if (CurrentAccount.Lsnp().GetFolderFlag(repositoryRelativePath))
                        {
                            CurrentAccount.Lsnp().ClearFolderFlag(repositoryRelativePath);
                            CurrentAccount.Lsnp().Save();
                        }
                    }
                    else
                    {
                        b.Delete(itemPath, false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs LsS4 once per path, in order. An exception stops the remaining paths.
        /// </summary>
        public void esSO(IEnumerable<string[]> a, dVe b)
        {
            foreach (var path in a)
            {
                LsS4(path, b);
            }
        }

        /// <summary>
        /// Returns an SXF. When HsNr holds, it syncs and takes the greatest SXF built from the dsnA
        /// key paths, falling back to SXF.kTvc() when there are none. Otherwise it asks the server,
        /// and an empty payload also maps to SXF.kTvc().
        /// </summary>
        public SXF esSR(dVe storeEngine)
        {
            if (!HasLogin())
            {
                throw new iUa(new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.None, OVE.wT3Y));
            }

            if (CurrentAccount == null)
                CurrentAccount = LoadAccount(storeEngine);

            var a = GetActiveAccount();

            if (HsNr())
            {
                SyncNow();

                // Empty keys are skipped, and each remaining key is split on '/' into segments, so
                // "a/b" becomes ["a", "b"].
                IEnumerable<string[]> strings = CurrentAccount.dsnA().KeyInfos.Keys.Where(s => s != "").Select(s => s.Split('/'));

                return JsSx(strings) ?? SXF.kTvc();
            }

            var result = Rws.SendApiRequest<string>(FxDB.bJku(402548), new LPv<string,string> {[FxDB.bJku(50978)] = CurrentAccount.Lsnp().Shortcut, [FxDB.bJku(50964)] = a.Token, [FxDB.bJku(400172)] = FxDB.bJku(400192)}, a, FxDB.bJku(395946));
            // A failed call or a null payload throws with the server's error type, message and
            // ids. An empty string is handled separately below.
            if (!result.success || result.Payload == null)
                throw new global::MelsaVan.Valdero.ValderoException(result.ErrorType, result.message, result.ExceptionId, result.ProjectId);
            if (global::MelsaVan.StringExtensions.IsEmpty(result.Payload))
                return SXF.kTvc();
            return new SXF(result.Payload);
        }

        /// <summary>
        /// Converts each path with wsSV, sorts them by SXF's own ordering and returns the last,
        /// which is the greatest. An empty input gives null, which esSR replaces.
        /// </summary>
        private SXF JsSx(IEnumerable<string[]> strings)
        {
            var items = strings.ToList().ConvertAll<SXF>(wsSV);
            items.Sort();
            SXF result = items.LastOrDefault();
            return result;
        }

        /// <summary>
        /// Removes every occurrence of one fixed substring and leaves the rest of the string as it
        /// is.
        /// </summary>
        private string ksSa(string bButNoLock)
        {
            return bButNoLock.Replace(FxDB.bJku(202394), "");
        }

        /// <summary>
        /// Refreshes the account from the server. The first part of the payload goes to Usnj, and
        /// the second, a map of item Guids to owner pairs, is turned into ExCv records for PsUw.
        /// Throws ValderoException when the call fails or returns no payload.
        /// </summary>
        private void HsSi(string repositoryShortcut)
        {
            var repositoryRequest = Rws.SendApiRequest<ValueTypes.ValuePair<KxC2, Dictionary<Guid, ValueTypes.ValuePair<string, Guid>?>>?>(FxDB.bJku(402580), new LPv<string,string> {{FxDB.bJku(50978), repositoryShortcut}, {FxDB.bJku(50964), GetActiveAccount().Token}}, GetActiveAccount(), FxDB.bJku(395946));
            if (!repositoryRequest.success)
                throw new global::MelsaVan.Valdero.ValderoException(repositoryRequest.ErrorType, repositoryRequest.message);
            if (repositoryRequest.Payload == null)
                throw new global::MelsaVan.Valdero.ValderoException(repositoryRequest.ErrorType, repositoryRequest.message);

            CurrentAccount.Usnj(repositoryRequest.Payload.Value.First);

            // Every dictionary value must be non-null, since arg.Value.Value throws
            // InvalidOperationException on null. These ExCv records carry only wBtk and lBt3,
            // while those written by Lock also set rBtP.
            CurrentAccount.PsUw(zgc.mT4H<KeyValuePair<Guid, ValueTypes.ValuePair<string, Guid>?>, Guid, ExCv>(repositoryRequest.Payload.Value.Second, arg => new KeyValuePair<Guid, ExCv>(arg.Key, new ExCv{wBtk = arg.Value.Value.First, lBt3 = arg.Value.Value.Second}), false));
        }

        /// <summary>
        /// Classifies one item with connectToRepository false, so neither the server revision nor a
        /// remote deletion is considered.
        /// </summary>
        public twV ssSg(string[] path, dVe repository)
        {
            if (CurrentAccount == null)
                CurrentAccount = LoadAccount(repository);
            return GetNewItem(path, repository, false);
        }

        /// <summary>
        /// A path accepted by store.tTgZ yields a one-item list from ssSg, which ignores
        /// connectToRepository. A path accepted by sTgl yields one status per store item plus
        /// Deleted entries from es6a. Any other path clears CurrentAccount and throws
        /// LocalFolderAccessError.
        /// </summary>
        public IEnumerable<twV> GetStatus(string[] path, dVe store, bool connectToRepository)
        {
            if (CurrentAccount == null)
                CurrentAccount = LoadAccount(store);

            if (store.tTgZ(path))
            {
                var list = new List<twV>();
                list.Add(ssSg(path, store));
                return list;
            }

            if (store.sTgl(new HVg(path)))
            {
                Dictionary<string[], twV> foldersChangesDictionary;
                kvr login = null;

                // The refresh must run before XsSP, because GetNewItem reads dsnA while
                // classifying when connected.
                if (connectToRepository)
                {
                    login = GetActiveAccount();
                    var authenticated = IsLoggedIn(login, true);
                    if (!authenticated)
                    {
                        throw new iUa(new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.None, OVE.wT3Y));
                    }

                    if (HsNr())
                    {
                        SyncNow();
                    }
                    else
                    {
                        HsSi(CurrentAccount.Lsnp().Shortcut);
                        BackgroundUpdate(login, CurrentAccount.dsnA());
                    }
                }
                    
                foldersChangesDictionary = XsSP(FxDB.bJku(362770), store, connectToRepository);

                // Each path from es6a is marked Deleted. An existing status is overwritten, and a
                // missing one is added with a lock of type None.
                using (var items = CurrentAccount.Lsnp().es6a().GetEnumerator())
                    while (items.MoveNext())
                    {
                        if (foldersChangesDictionary.ContainsKey(items.Current))
                        {
                            foldersChangesDictionary[items.Current].QsUP(RepositoryItemState.Deleted);
                        }
                        else
                        {
                            var deletedItem = new twV();
                            deletedItem.zsUG(items.Current);
                            deletedItem.QsUP(RepositoryItemState.Deleted);
                            var deletedItemLock = new Locker();
                            deletedItemLock.Type = RepositoryLockType.None;
                            deletedItem.QsU9(deletedItemLock);
                            foldersChangesDictionary.Add(items.Current, deletedItem);
                        }
                    }

                ReportProgress();
                return foldersChangesDictionary.Values;
            }

            // Clearing CurrentAccount makes the next call reload the account from its store.
            CurrentAccount = null;
            throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.LocalFolderAccessError, JoinPath(path));
        }

        /// <summary>
        /// Builds a status for each non-null store item, keyed by its full path. An item is dropped
        /// only when its stripped path starts with one fixed segment, prefix contains the derived
        /// marker text and the computed directory does not exist. Each kept item goes through
        /// GetNewItem, which can delete store entries and save account state, and a duplicate key
        /// makes ToDictionary throw ArgumentException.
        /// </summary>
        private Dictionary<string[], twV> XsSP(string prefix, dVe store, bool connectToRepository)
        {
            return store.Items.Where(item =>
            {
                if (item == null)
                    return false;
                var itemPath = StripRootFolder(item.Key.Path);
                if (!zgc.qTOt(itemPath))
                {
                    if (itemPath[0] != FxDB.bJku(17450))
                    {
                        return true;
                    }
                    var fullName = Path.GetFileNameWithoutExtension(new FileInfo(prefix).Name);
                    if (prefix.Contains(fullName + Path.DirectorySeparatorChar + FxDB.bJku(1412) + itemPath))
                    {
                        return Directory.Exists(prefix.Substring(0, prefix.IndexOf(fullName + itemPath)));
                    }
                }
                return true;
            }).ToDictionary((item => item.Key.Path), item => GetNewItem(item.Key.Path, store, connectToRepository));
        }

        /// <summary>
        /// Gives the ASCII bytes as hyphen-separated hex pairs, so "AB" becomes "41-42". Characters
        /// outside ASCII are encoded as '?' (3F), and a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        private static string AsciiHex(object str)
        {
            return BitConverter.ToString(Encoding.ASCII.GetBytes((string)str));
        }

        /// <summary>
        /// Builds a twV with a local state, a repository state and a lock for one path. Items that
        /// fail store.BTgb keep None states and a default lock. The PrefixSecondRoot counterpart
        /// must also pass BTgb, or the item is New. Local Modified comes from a checksum test,
        /// repository Modified from a revision comparison, Deleted from a missing revision or
        /// missing remote info, and Conflicted from the stored flag or a change on both sides.
        /// </summary>
        private twV GetNewItem(string[] path, dVe store, bool connectToRepository)
        {
            var item = new twV();
            item.zsUG(path);
            var itemLock = new Locker();

            var fileName = StripRootFolder(path);
            RepositoryItemState localState = RepositoryItemState.None, repositoryState = RepositoryItemState.None;

            if (store.BTgb(new HVg(path)))
            {
                var name = PrefixSecondRoot(fileName);
                // IsPackageDependency is read after zsUG has set the path, so it applies to this
                // item, and such items keep None on both sides.
                if (item.IsPackageDependency)
                {
                    localState = repositoryState = RepositoryItemState.None;
                }
                else if (!store.BTgb(new HVg(name)))
                {
                    localState = RepositoryItemState.New;
                }
                else
                {
                    // The checksum is computed only when the item's top-level time is later than
                    // its counterpart's or no stored path value exists. With counterpart 10 and
                    // item 12, GetPartChecksum runs, and any difference from the isnS checksum,
                    // including a null one, gives Modified. With 12 and 10 and a stored value, no
                    // checksum is computed.
                    using (d3i.Time(FxDB.bJku(402602)))
                    {
                        var keyInfo1 = CurrentAccount.isnS().hBwL(fileName);
                        string checksum1 = keyInfo1?.Checksum;
                        var checksum2 = CurrentAccount.Lsnp().GetPathValue((HVg)fileName);

                        var time1 = store.eTg8(GetTopLevelPath(name));
                        if (store.eTg8(GetTopLevelPath(path)) > time1 || checksum2 == null)
                        {
                            if (GetPartChecksum(path, store) != checksum1)
                                localState = RepositoryItemState.Modified;
                        }
                    }

                    // num is the revision stored for the item, for example by LsS4. Null means no
                    // revision was recorded.
                    var num = CurrentAccount.Lsnp().GetVariableVisibility(fileName);
                    if (connectToRepository)
                    {
                        var remoteInfo = CurrentAccount.dsnA().hBwL(fileName);
                        // With local revision 4 and remote revision 5, the repository state is
                        // Modified. Equal revisions, a missing local revision or missing remote
                        // info fall to the else branch.
                        if (remoteInfo != null && num.HasValue && num != remoteInfo.Revision)
                        {
                            repositoryState = RepositoryItemState.Modified;
                        }
                        else
                        {
                            // A missing local revision overrides any Modified found above, so the
                            // Modified test in the next condition then fails.
                            if (!num.HasValue)
                            {
                                localState = RepositoryItemState.Deleted;
                            }

                            if (remoteInfo == null)
                            {
                                repositoryState = RepositoryItemState.Deleted;
                                // && binds tighter than ||. A local Modified, or a recorded
                                // variable when bsUF is false, turns a remotely deleted item into
                                // a local New, removes its counterpart from the store and drops
                                // its isnS key info.
                                if (localState == RepositoryItemState.Modified || !item.bsUF() && CurrentAccount.Lsnp().HasVariable(GetItemName(fileName)))
                                {
                                    localState = RepositoryItemState.New;
                                    store.Delete(PrefixSecondRoot(fileName), false);
                                    CurrentAccount.isnS().KeyInfos.Remove(JoinPath(fileName));
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!num.HasValue)
                        {
                            localState = RepositoryItemState.Deleted;
                        }
                    }

                    bool isConflicted = CurrentAccount.Lsnp().GetFolderFlag(fileName);
                    // A stored conflict flag, or a change on both sides, marks the item Conflicted
                    // unless IsFolderMarked holds. The flag is persisted only the first time.
                    if (isConflicted || localState == RepositoryItemState.Modified && repositoryState == RepositoryItemState.Modified)
                    {
                        if (!CurrentAccount.Lsnp().IsFolderMarked(fileName))
                        {
                            if (!isConflicted)
                            {
                                CurrentAccount.Lsnp().SetFolderFlag(fileName);
                                CurrentAccount.Lsnp().Save();
                            }

                            localState = RepositoryItemState.Conflicted;
                            item.FsUo(PrefixSecondRoot(fileName));

                            item.VsUb(item.vsUQ());
                            item.ksUO(connectToRepository
                                ? CurrentAccount.dsnA().CommitAuthor
                                : CurrentAccount.isnS().CommitAuthor);
                            item.HsUa(connectToRepository
                                ? CurrentAccount.dsnA().CommitAuthorId
                                : CurrentAccount.isnS().CommitAuthorId);
                        }
                    }

                    // Lock details are filled in only when isUc holds. Otherwise the lock keeps
                    // its default values.
                    if (item.isUc())
                    {
                        //check lock information
                        var str = GetItemName(path);
                        string lockToken;
                        var b = !global::MelsaVan.StringExtensions.IsEmpty(lockToken = CurrentAccount.Lsnp().GetVariable(str));

                        ExCv lockInfo = null;
                        if (CurrentAccount.rsnz() != null)
                            CurrentAccount.rsnz().TryGetValue(new Guid(str), out lockInfo);
                        if (connectToRepository)
                        {
                            if (lockInfo != null)
                            {
                                item.Locked = true;
                                // Both Username and Email are taken from wBtk.
                                itemLock.Username = lockInfo.wBtk;
                                itemLock.Email = lockInfo.wBtk;
                                itemLock.TeamProjectId = lockInfo.lBt3;
                                // A local token together with a server lock means a local lock.
                                // When the token differs from the server's, the extra flag MyUser is
                                // set.
                                if (b)
                                {
                                    if (lockToken.Equals(CombineGuids(lockInfo.rBtP, CurrentAccount.Lsnp().InstanceGuid)))
                                        itemLock.Type = RepositoryLockType.Local;
                                    else
                                    {
                                        itemLock.Type = RepositoryLockType.Local;
                                        itemLock.MyUser = true;
                                    }
                                }    
                                else
                                {
                                    // A server lock with no local token is reported External.
                                    itemLock.Type = RepositoryLockType.External;
                                }
                            }
                            else
                            {
                                // lockInfo is null in this branch, so TeamProjectId is always
                                // Guid.Empty here.
                                itemLock.TeamProjectId = lockInfo?.lBt3 ?? Guid.Empty;
                                // A local token with no server lock is still reported as Local,
                                // and MyLock is set.
                                if (b)
                                {
                                    item.Locked = true;
                                    itemLock.Type = RepositoryLockType.Local;
                                    itemLock.MyLock = true;
                                }
                                else
                                {
                                    itemLock.Type = RepositoryLockType.None;
                                }
                            }
                        }
                        else
                        {
                            // Offline, only the local token decides the lock type. An rsnz entry,
                            // if any, supplies just TeamProjectId.
                            itemLock.TeamProjectId = lockInfo?.lBt3 ?? Guid.Empty;
                            if (b)
                            {
                                item.Locked = true;
                                itemLock.Type = RepositoryLockType.Local;
                            }
                            else
                            {
                                itemLock.Type = RepositoryLockType.None;
                            }
                        }
                    }
                }
            }

            // The states and the lock are applied together at the end, so every path through the
            // method sets all three, including None and a default lock.
            item.QsUP(localState);
            item.HsU1(repositoryState);
            item.QsU9(itemLock);
            return item;
        }

    }
}
