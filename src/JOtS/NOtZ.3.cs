/*
 * Nested helper classes for NOtZ that hold captured state and delegate bodies for its operations.
 * They compare string-array paths, cache selector delegates, run pre-upload and upload, resolve
 * entries under a prefix, enumerate key paths, and write keys, packages and archive contents into
 * an HIxT store. Callers fill each scope class field by field before invoking its method, so
 * owner, store, toUpload and similar fields must be set first. Lambdas keeps one shared Instance
 * plus static delegate fields that are filled with its methods on first use and reused afterwards.
 * KeyPathEnumerable is a hand-written iterator over the Path of every KeyInfo reached through its
 * owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Quaratia.Platform.Storage.RevisionTracking;
using B12G;
using eVaz;
using PackageStore.Entries;
using iOhd;
using LVaf;
using MV8j;
using NVJl;
using rVaK;
using WIxj;
using PackageStore.Keys;
using xOm6;

namespace JOtS
{
    public partial class NOtZ
    {
        private partial class LMps : IEqualityComparer<string[]>
        {
            /// <summary>
            /// Combines element hashes with XOR, so order is ignored: ["a","b"] and ["b","a"] hash
            /// alike, a repeated element cancels out (["a","a"] gives 0), and an empty array gives
            /// 0. A null element throws when its GetHashCode is called.
            /// </summary>
            public int GetHashCode(string[] path)
            {
                int h = 0;
                for (int c = 0; c < path.Length; c++)
                {
                    h = h ^ path[c].GetHashCode();
                }
                return h;
            }
            public LMps()
            {
                dLvA.DLvO.MTTr();
            }
        }

        /// <summary>
        /// Holds the login that SetAutoGenInfo passes to pOtJ; set login before calling, and each
        /// call overwrites agi with the new result.
        /// </summary>
        private sealed class AutoGenInfoCapture
        {
            public AutoGenInfo agi;
            public Accounts.LoginAccount login;
            public AutoGenInfoCapture()
            {
                dLvA.DLvO.MTTr();
            }
            internal void SetAutoGenInfo(HttpWebRequest request)
            {
                agi = pOtJ(request, login);
            }
        }

        [Serializable]
        private sealed class Lambdas
        {
            public static readonly Lambdas Instance;
            /// <summary>
            /// Each delegate field starts null and is assigned a method of Instance the first time
            /// a caller needs it (the ?? pattern in Upload and PreUpload), then the same delegate
            /// is reused.
            /// </summary>
            public static gVah<KeyInfo, Guid> PackageIdSelector;
            public static gVah<KeyInfo, KeyValuePair<string, KeyInfo>> KeyPairSelector;
            public static gVah<EntryInfo, bool> KnownPrefixFilter;
            public static Converter<EntryInfo, string[]> PathConverter;
            public static gVah<EntryInfo, (string, string[])> JoinedPathSelector;
            public static gVah<(string[] path, string mid, string prefix), (string[] path, string mid, string prefix)> WithPrefixSelector;
            public static gVah<(string[] path, string mid, string prefix), (string[] path, string prefix)> PathAndPrefixSelector;
            public static gVah<(string[] path, PreUploadInfo info), string[]> UploadPathSelector;
            public static gVah<(string[] path, PreUploadInfo info), PreUploadInfo> UploadInfoSelector;
            public static gVah<string, bool> SuffixFilter;
            public static gVah<string, string[]> KeyPathSelector;
            public static gVah<KeyValuePair<Guid, ValueTypes.ValuePair<string, Guid>?>, KeyValuePair<Guid, LockInfo>> LockInfoSelector;
            public static Func<EntryInfo, string[]> ItemPathSelector;
            /// <summary>
            /// Creates the shared Instance before any static member is read, so the cached
            /// delegates can bind to it.
            /// </summary>
            static Lambdas()
            {
                dLvA.DLvO.MTTr();
                Instance = new Lambdas();
            }
            public Lambdas()
            {
                dLvA.DLvO.MTTr();
            }
            internal Guid GetPackageId(KeyInfo info)
            {
                return PackageStore.Extensions.KeyHelper.PackageId(info.Path);
            }
            internal KeyValuePair<string, KeyInfo> ToKeyPair(KeyInfo info)
            {
                return new KeyValuePair<string, KeyInfo>(info.Key, info);
            }
            internal bool HasKnownPrefix(EntryInfo item)
            {
                // True only when the first path element equals a fixed string under ordinal ==
                // comparison.
                return mVap.First(item.Key.Path) == lLQ0.ELQe.ULf1(370686);
            }
            internal string[] GetPath(EntryInfo item)
            {
                return item.Key.Path;
            }
            /// <summary>
            /// Pairs a '/'-joined string built from qOdc applied to the path with the unchanged
            /// path array.
            /// </summary>
            internal (string, string[]) ToJoinedPath(EntryInfo info)
            {
                KeyData key = info.Key;
                string joined = EVXj.StringExtensions.JoinWith(qOdc(key.Path), '/');
                key = info.Key;
                return (joined, key.Path);
            }
            /// <summary>
            /// Keeps path and mid and replaces whatever prefix came in with zOtC of the path.
            /// </summary>
            internal (string[] path, string mid, string prefix) WithPrefix((string[] path, string mid, string prefix) x)
            {
                return (x.path, x.mid, zOtC(x.path));
            }
            /// <summary>
            /// Drops the mid element, keeping path and prefix.
            /// </summary>
            internal (string[] path, string prefix) ToPathAndPrefix((string[] path, string mid, string prefix) x)
            {
                return (x.path, x.prefix);
            }
            internal string[] GetUploadPath((string[] path, PreUploadInfo info) x)
            {
                return x.path;
            }
            internal PreUploadInfo GetUploadInfo((string[] path, PreUploadInfo info) x)
            {
                return x.info;
            }
            internal bool HasSuffix(string k)
            {
                return k.EndsWith(lLQ0.ELQe.ULf1(207240));
            }
            internal string[] ToKeyPath(string x)
            {
                return eOtR(x);
            }
            /// <summary>
            /// Turns an optional (First, Second) pair into a LockInfo under the same Guid key. With
            /// no value, UserEmail is null and Id is Guid.Empty. With ("a", g), UserEmail is "a"
            /// and Id is g.
            /// </summary>
            internal KeyValuePair<Guid, LockInfo> ToLockInfo(KeyValuePair<Guid, ValueTypes.ValuePair<string, Guid>?> x)
            {
                Guid key = x.Key;
                LockInfo lockInfo = new LockInfo();
                ValueTypes.ValuePair<string, Guid>? holder = x.Value;
                string userEmail;
                if (!holder.HasValue)
                {
                    userEmail = null;
                }
                else
                {
                    userEmail = holder.GetValueOrDefault().First;
                }
                lockInfo.UserEmail = userEmail;
                holder = x.Value;
                Guid id;
                if (!holder.HasValue)
                {
                    id = Guid.Empty;
                }
                else
                {
                    id = holder.GetValueOrDefault().Second;
                }
                lockInfo.Id = id;
                return new KeyValuePair<Guid, LockInfo>(key, lockInfo);
            }
            internal string[] GetItemPath(EntryInfo item)
            {
                return item.Key.Path;
            }
        }

        /// <summary>
        /// Calls GetUpdateResult with fixed flags false and true and the newManifest field, which
        /// must be set first.
        /// </summary>
        private sealed class UpdateResultCheck
        {
            public NOtZ owner;
            public Manifest newManifest;
            public UpdateResultCheck()
            {
                dLvA.DLvO.MTTr();
            }
            internal bool CheckForUpdate()
            {
                return owner.GetUpdateResult(false, true, newManifest);
            }
        }

        private sealed class TempStorePathMatch
        {
            public KeyInfo tempStoreKeyinfo;
            public TempStorePathMatch()
            {
                dLvA.DLvO.MTTr();
            }
            /// <summary>
            /// Element-by-element ordinal comparison with the stored KeyInfo path, so order matters
            /// here, unlike the order-blind hash in LMps.
            /// </summary>
            internal bool MatchesPath(string[] path)
            {
                return Enumerable.SequenceEqual(path, this.tempStoreKeyinfo.Path);
            }
        }

        private sealed class UploadScope
        {
            public NOtZ owner;
            public string tempDir;
            public List<(string[] path, string mid, string prefix)> toUpload;
            public HIxT tempStore;
            public UploadScope()
            {
                dLvA.DLvO.MTTr();
            }
            /// <summary>
            /// Recomputes each entry's prefix through WithPrefix, passes the mapped sequence
            /// through mVap.lVD1, and hands it to owner.KOdh together with tempDir, tempStore, true
            /// and 1.
            /// </summary>
            internal bool Upload()
            {
                var selector = Lambdas.WithPrefixSelector ?? (Lambdas.WithPrefixSelector = Lambdas.Instance.WithPrefix);
                return owner.KOdh(tempDir, mVap.lVD1(mVap.Select(toUpload, selector)), tempStore, true, 1);
            }
        }

        private sealed class PreUploadScope
        {
            public NOtZ owner;
            public List<(string[] path, PreUploadInfo info)> toUpload;
            public string tempDir;
            public HIxT tempStore;
            public bool calledByUserCommit;
            public PreUploadScope()
            {
                dLvA.DLvO.MTTr();
            }
            /// <summary>
            /// Splits toUpload into parallel path and info sequences selected in the same order, so
            /// index i of each refers to the same entry. Any failure comes back as an Exception
            /// value for Complete to handle.
            /// </summary>
            internal Exception PreUpload()
            {
                var pathSelector = Lambdas.UploadPathSelector ?? (Lambdas.UploadPathSelector = Lambdas.Instance.GetUploadPath);
                var paths = mVap.lVD1(mVap.Select(toUpload, pathSelector));
                var infoSelector = Lambdas.UploadInfoSelector ?? (Lambdas.UploadInfoSelector = Lambdas.Instance.GetUploadInfo);
                Exception exc = owner.PreUpload(paths, tempDir, tempStore, mVap.lVD1(mVap.Select(toUpload, infoSelector)), true);
                return exc;
            }
            /// <summary>
            /// Runs after PreUpload's task and takes that task's returned Exception.
            /// </summary>
            internal void Complete(Task<Exception> currentTask)
            {
                currentTask.Dispose();
                // Temp-store copies of the uploaded paths are deleted only when the upload was not
                // started by a user commit.
                if (!calledByUserCommit)
                {
                    foreach (var (path, _) in toUpload)
                    {
                        tempStore.Delete(path, true);
                    }
                }
                // For every entry whose info is not trashed, all paths' zOtC keys are removed from
                // BOmW again. With a user commit and a non-null task result, the exception is
                // thrown at the first non-trashed entry. If every entry is trashed, nothing is
                // removed and nothing is thrown. Example: entries [trashed, not trashed] remove
                // both keys once, then throw if both conditions hold.
                foreach (var (_, info) in toUpload)
                {
                    if (!info.Trashed)
                    {
                        foreach (var (path, _) in toUpload)
                        {
                            string text = zOtC(path);
                            BOmW.TryRemove(text, out _);
                        }
                        if (currentTask.Result != null && calledByUserCommit)
                        {
                            throw currentTask.Result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serves as the filter and projection for entries under one top-level path element.
        /// prefix, owner and store must be set before use.
        /// </summary>
        private sealed class PrefixScope
        {
            public string prefix;
            public NOtZ owner;
            public HIxT store;
            public bool connectToRepository;
            public PrefixScope()
            {
                dLvA.DLvO.MTTr();
            }
            internal bool HasPrefix(EntryInfo info)
            {
                return mVap.First(info.Key.Path) == prefix;
            }
            /// <summary>
            /// Resolves an entry by its key path through owner.uOdZ, using the captured store and
            /// connectToRepository flag.
            /// </summary>
            internal vOht Resolve(EntryInfo item)
            {
                KeyData key = item.Key;
                return owner.uOdZ(key.Path, store, connectToRepository);
            }
        }

        /// <summary>
        /// Iterator state: -2 is a fresh enumerable, 0 is ready to start, -3 is iterating with a
        /// live dictionary enumerator, 1 is just after yielding a path, and -1 is finished. Values
        /// are pulled lazily from the owner's dictionary.
        /// </summary>
        private sealed class KeyPathEnumerable : IEnumerable<string[]>, IEnumerable, IEnumerator<string[]>, IEnumerator, IDisposable
        {
            private int state;
            private string[] current;
            private int initialThreadId;
            public NOtZ owner;
            private Dictionary<string, KeyInfo>.ValueCollection.Enumerator values;
            [DebuggerHidden]
            public KeyPathEnumerable(int initialState)
            {
                dLvA.DLvO.MTTr();
                state = initialState;
                initialThreadId = Environment.CurrentManagedThreadId;
            }
            [DebuggerHidden]
            void IDisposable.Dispose()
            {
                // Only states -3 and 1 hold a live dictionary enumerator that needs disposing.
                int currentState = state;
                if (currentState == -3 || currentState == 1)
                {
                    DisposeValues();
                }
            }
            /// <summary>
            /// On the first call (state 0), the dictionary is read through owner.rOmr().QOhV() at
            /// that moment, not at construction. If anything throws before completed is set, the
            /// finally block disposes the enumerator.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                bool completed = false;
                try
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            values = owner.rOmr().QOhV().KeyInfos.Values.GetEnumerator();
                            state = -3;
                            break;
                        case 1:
                            state = -3;
                            break;
                        default:
                            completed = true;
                            return false;
                    }
                    if (values.MoveNext())
                    {
                        // Yields the KeyInfo's Path array itself, not a copy made here.
                        current = values.Current.Path;
                        state = 1;
                        completed = true;
                        return true;
                    }
                    DisposeValues();
                    // Once the values run out, the enumerator is disposed and cleared, and state
                    // is left at -1, so further MoveNext calls return false.
                    values = default(Dictionary<string, KeyInfo>.ValueCollection.Enumerator);
                    completed = true;
                    return false;
                }
                finally
                {
                    if (!completed)
                        ((IDisposable)this).Dispose();
                }
            }
            private void DisposeValues()
            {
                state = -1;
                values.Dispose();
            }
            string[] IEnumerator<string[]>.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }
            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Not resettable; call GetEnumerator again for a new pass.
                throw new NotSupportedException();
            }
            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return current;
                }
            }
            [DebuggerHidden]
            IEnumerator<string[]> IEnumerable<string[]>.GetEnumerator()
            {
                KeyPathEnumerable enumerator;
                // Reuses this object only on its first GetEnumerator call from the creating thread
                // and only when it was built with state -2. Otherwise it returns a new enumerator
                // that shares the owner.
                if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                {
                    state = 0;
                    enumerator = this;
                }
                else
                {
                    enumerator = new KeyPathEnumerable(0);
                    enumerator.owner = owner;
                }
                return enumerator;
            }
            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<string[]>)this).GetEnumerator();
            }
        }

        private sealed class ManifestCompareScope
        {
            public Manifest currentManifest;
            public HIxT store;
            public ManifestCompareScope()
            {
                dLvA.DLvO.MTTr();
            }
            /// <summary>
            /// Writes the key through zOdR with no repo info when the current manifest has no entry
            /// for the path or its Revision differs. Example: the same path at the same revision is
            /// skipped.
            /// </summary>
            internal void StoreIfChanged(KeyInfo info)
            {
                KeyInfo existing = currentManifest.GetKeyInfo(info.Path);
                if (existing == null || !(existing.Revision == info.Revision))
                {
                    zOdR(store, info, null);
                }
            }
        }

        private sealed class KeyStoreScope
        {
            public dVau reportProgress;
            public HIxT store;
            public ROmR repoInfo;
            public bool updateRepoInfo;
            public Accounts.LoginAccount login;
            public string shortcut;
            public KeyStoreScope()
            {
                dLvA.DLvO.MTTr();
            }
            /// <summary>
            /// Progress is reported before and after the write, so twice per key. The repo record
            /// (path, revision, checksum) is updated only when updateRepoInfo is set and repoInfo
            /// is non-null.
            /// </summary>
            internal void StoreKey(KeyInfo info)
            {
                dVau progress = reportProgress;
                if (progress != null)
                {
                    progress.Invoke();
                }
                zOdR(store, info, repoInfo);
                if (updateRepoInfo)
                {
                    ROmR currentRepoInfo = repoInfo;
                    if (currentRepoInfo != null)
                    {
                        currentRepoInfo.yOh1().FOQ9(info.Path, info.Revision, info.Checksum);
                    }
                }
                progress = reportProgress;
                if (progress != null)
                {
                    progress.Invoke();
                }
            }
            /// <summary>
            /// Stores the whole package through one OOd6 call, then records every key in the repo
            /// info under the same conditions as StoreKey. Progress is again reported twice.
            /// </summary>
            internal void StorePackage(KeyValuePair<Guid, List<KeyInfo>> package)
            {
                var reportProgress = this.reportProgress;
                if (reportProgress != null)
                {
                    reportProgress();
                }
                OOd6(login, store, shortcut, package.Key, package.Value, repoInfo);
                foreach (var item in package.Value)
                {
                    if (updateRepoInfo)
                    {
                        ROmR repoInfo = this.repoInfo;
                        if (repoInfo != null)
                        {
                            repoInfo.yOh1().FOQ9(item.Path, item.Revision, item.Checksum);
                        }
                    }
                }

                dVau progress = this.reportProgress;
                if (progress != null)
                {
                    progress();
                }
            }
        }

        private sealed class ArchiveExtractScope
        {
            public List<KeyInfo> keyinfos;
            public ROmR currentRepoInfo;
            public HIxT store;
            public DateTime writeTime;
            public ArchiveExtractScope()
            {
                dLvA.DLvO.MTTr();
            }
            /// <summary>
            /// Opens the archive once from the stream. Each KeyInfo's entry is then copied to three
            /// targets derived from its path through rOd1, EOdI and aOdy, each written with
            /// writeTime.
            /// </summary>
            internal void ExtractKeys(Stream stream)
            {
                EVJK archive;
                string archiveName;
                EVJK.oww(stream, out archive, out archiveName);
                foreach (var item in keyinfos)
                {
                    KeyData firstTarget = new KeyData(rOd1(item.Path));
                    KeyData secondTarget = new KeyData(EOdI(item.Path));
                    KeyData thirdTarget = new KeyData(aOdy(item.Path));
                    // Copying and repo recording happen only when currentRepoInfo is set, while
                    // Url is cleared for every item either way.
                    if (currentRepoInfo != null)
                    {
                        using (C123.Time(lLQ0.ELQe.ULf1(546240), true, Array.Empty<object>()))
                        {
                            using var source = archive.gLD9(KeyData.Parse(item.Key, '/'));
                            using (var target = store.lLDG(firstTarget, writeTime))
                                source.CopyTo(target);
                            // Rewinds the source before the next copy. Without it, the second and
                            // third targets would receive nothing, because the first copy leaves
                            // the stream at its end. This also requires a seekable entry stream.
                            source.Seek(0L, SeekOrigin.Begin);
                            using (var target = store.lLDG(secondTarget, writeTime))
                                source.CopyTo(target);
                            source.Seek(0L, SeekOrigin.Begin);
                            using (var target = store.lLDG(thirdTarget, writeTime))
                                source.CopyTo(target);
                            // Records the item's checksum under its path only after all three
                            // copies succeed.
                            currentRepoInfo.yOh1().NOQQ((KeyData)item.Path, item.Checksum);
                        }
                    }
                    item.Url = null;
                }
            }
        }

        private sealed partial class bit
        {
            /// <summary>
            /// Destination stream held for the enclosing operation's use.
            /// </summary>
            public MemoryStream destStream;
            public bit()
            {
                dLvA.DLvO.MTTr();
            }
        }
    }
}
