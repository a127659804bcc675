/*
 * Helpers of the nested Y9a class that summarize, expand and sync package changes against a
 * revision store reached through cvWj() and ivWS(). TvmY turns a reason, an undo change set and
 * deleted ids into one summary string. ExpandDependencies, GetRelatedIds and CollectContentIds
 * grow an id set by following package contents found through hvBP.Q09P().Wm04. lvmj, vvWt and
 * UpdateRepository change repository items: they delete paths, write a cache file, commit, or take
 * two Jvmx() snapshots around an update and check them with HasConflictingChanges. FilterItems
 * serves both the instance and the static item listings, and gvW0 saves a document copy between
 * paired service calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quaratia.Platform.Storage.RevisionTracking;

namespace qoX
{
    public partial class Dop : pxsa.ixsu, IDisposable
    {
        public partial class Y9a
        {
            /// <summary>
            /// Builds the summary in a fixed order: the optional reason, a fixed header, one of two
            /// texts chosen by dontAdd, one entry for each of the ten flags on undoAction that is
            /// true, then one line per deleted id, then one line per changed item, then closing
            /// text. undoAction and delIds are dereferenced without checks, so neither may be null.
            /// </summary>
            public string TvmY(string reason, bool dontAdd, IEnumerable<Guid> delIds, OBr.ChangeSet undoAction)
            {
                // ChangedItems is read here but only enumerated at the end, after the deleted ids
                // have been written.
                IEnumerable<vzf.wzO> addPackages = undoAction.ChangedItems;

                StringBuilder builder = new StringBuilder();
                // The same localized markup fills the first slot of every flag entry and also
                // serves as the action text for modified deleted packages.
                string addCountMarkup = hVv.VV2.DT1g(wxDc.FxDB.bJku(363510));

                // The separator is appended only together with a non-empty reason, so an empty
                // reason leaves no leading separator.
                if (global::MelsaVan.StringExtensions.IsNotEmpty(reason))
                {
                    builder.Append(reason);
                    builder.Append(wxDc.FxDB.bJku(102986));
                }
                builder.Append(wxDc.FxDB.bJku(363532));

                builder.Append(dontAdd ? hVv.VV2.DT1g(wxDc.FxDB.bJku(363626)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(363568)));

                // Each flag check uses the same format string, with addCountMarkup first and a
                // flag-specific label second. Flags that are false add nothing.
                if (undoAction.X0F7())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(99450))));
                }
                if (undoAction.A0Fd())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(80452))));
                }
                if (undoAction.StyleChanged)
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(363706))));
                }
                if (undoAction.N0Ff())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(363746))));
                }
                if (undoAction.q0Fc())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(363782))));
                }
                if (undoAction.L0Fn())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(363842))));
                }
                if (undoAction.Q0FC())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(363880))));
                }
                if (undoAction.c0F6())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(37718))));
                }
                if (undoAction.F0FX())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(151540))));
                }
                if (undoAction.Y0FL())
                {
                    builder.Append(string.Format(wxDc.FxDB.bJku(363676), addCountMarkup, hVv.VV2.DT1g(wxDc.FxDB.bJku(363910))));
                }

                // Each deleted id is looked up in the current document and its team status comes
                // from BvsA. The resulting line reads action, type label, then the package's
                // rmhH() value.
                foreach (Guid id in delIds)
                {
                    vzf.wzO package = hvBP.Q09P().Wm04(id);
                    Quaratia.Platform.TeamStatus.TeamItemStatus state = BvsA(id);
                    string action;
                    // Missing state or an IsNew state gets one label, and a modified state reuses
                    // the add-count markup. Every other state is left out of the summary.
                    if (state == null || state.IsNew)
                    {
                        action = hVv.VV2.DT1g(wxDc.FxDB.bJku(363942));
                    }
                    else if (state.IsModified)
                    {
                        action = addCountMarkup;
                    }
                    else
                    {
                        continue;
                    }
                    string name;
                    // gmh8() is compared against two known type strings. Any other value,
                    // including a new type, falls back to the third, generic label.
                    string type = package.gmh8();
                    if (type == wxDc.FxDB.bJku(13500))
                    {
                        name = hVv.VV2.DT1g(wxDc.FxDB.bJku(363960));
                    }
                    else if (type == wxDc.FxDB.bJku(2338))
                    {
                        name = hVv.VV2.DT1g(wxDc.FxDB.bJku(363976));
                    }
                    else
                    {
                        name = hVv.VV2.DT1g(wxDc.FxDB.bJku(364002));
                    }
                    // The same three-slot format is used for added packages below, so both kinds
                    // of line share one layout.
                    builder.Append(string.Format(wxDc.FxDB.bJku(364026), action, name, package.rmhH()));
                }
                foreach (vzf.wzO pack in addPackages)
                {
                    // Every changed item uses the same action label, whatever its team status.
                    string act = hVv.VV2.DT1g(wxDc.FxDB.bJku(364072));
                    string name;
                    string type = pack.gmh8();
                    if (type == wxDc.FxDB.bJku(13500))
                    {
                        name = hVv.VV2.DT1g(wxDc.FxDB.bJku(363960));
                    }
                    else if (type == wxDc.FxDB.bJku(2338))
                    {
                        name = hVv.VV2.DT1g(wxDc.FxDB.bJku(363976));
                    }
                    else
                    {
                        name = hVv.VV2.DT1g(wxDc.FxDB.bJku(364002));
                    }
                    builder.Append(string.Format(wxDc.FxDB.bJku(364026), act, name, pack.rmhH()));
                }

                // The closing text is appended even when no flag, deletion or addition was
                // written.
                builder.Append(wxDc.FxDB.bJku(364094));
                return builder.ToString();
            }

            /// <summary>
            /// Yields the packages of baseDoc whose PackageId is found in both updateDoc and
            /// localDoc. For example, if base holds A, B and C, update holds A and B, and local
            /// holds B and C, only B is returned.
            /// </summary>
            private IEnumerable<vzf.wzO> GetCommonPackages(VJc.ProjectDocument baseDoc, VJc.ProjectDocument updateDoc, VJc.ProjectDocument localDoc)
            {
                VJc.ProjectDocument currentDoc = updateDoc;
                VJc.ProjectDocument newDoc = localDoc;
                IEnumerable<vzf.wzO> diff = Wgh.zgc.bTuF(baseDoc.Dm0R(), delegate (vzf.wzO package)
                {
                    return currentDoc.Wm04(package.PackageId) != null && newDoc.Wm04(package.PackageId) != null;
                });
                // This projection returns each package unchanged, so the result holds the same
                // packages as the filter.
                return Wgh.zgc.Select(diff, delegate (vzf.wzO package)
                {
                    return package;
                });
            }

            /// <summary>
            /// Grows the id set in passes until a full pass leaves its count unchanged. Each pass
            /// adds the ids' contents through CollectContentIds and then the related ids of every
            /// member, and the final set is combined with the starting ids through JTOa.
            /// </summary>
            private IEnumerable<Guid> ExpandDependencies(IEnumerable<Guid> ids)
            {
                Jr9.brh<Guid> initial = new Jr9.brh<Guid>(ids);
                Jr9.brh<Guid> current = initial.xTOx();
                while (true)
                {
                    Jr9.brh<Guid> expanded = new Jr9.brh<Guid>();
                    foreach (Guid id in current)
                    {
                        expanded.Add(id);
                        CollectContentIds(id, expanded);
                    }
                    // The loop walks the result of xTOx() rather than expanded itself, because
                    // UnionWith adds to expanded inside the loop.
                    foreach (Guid item in expanded.xTOx())
                    {
                        expanded.UnionWith(GetRelatedIds(item));
                    }
                    // Every id of current was added to expanded first, so an equal count means
                    // this pass found no new id and the set is stable.
                    if (expanded.Count == current.Count)
                    {
                        break;
                    }
                    current = expanded;
                }
                return current.JTOa(initial);
            }

            /// <summary>
            /// Lazy iterator: an id with no package yields nothing. Unlike CollectContentIds, it
            /// also yields Guid.Empty content ids.
            /// </summary>
            private IEnumerable<Guid> GetRelatedIds(Guid id)
            {
                vzf.wzO package = hvBP.Q09P().Wm04(id);
                if (package == null)
                {
                    yield break;
                }
                foreach (UzB.xzo content in package.wmhY())
                {
                    yield return content.Emhw();
                }
            }

            /// <summary>
            /// Adds to ids, in place, the non-empty content ids of the package found for id,
            /// skipping ids already present. An id with no package adds nothing.
            /// </summary>
            private void CollectContentIds(Guid id, Jr9.brh<Guid> ids)
            {
                vzf.wzO package = hvBP.Q09P().Wm04(id);
                if (package != null)
                {
                    IEnumerable<UzB.xzo> contents = Wgh.zgc.bTuF(package.wmhY(), delegate (UzB.xzo content)
                    {
                        return content.Emhw() != Guid.Empty;
                    });
                    foreach (UzB.xzo item in contents)
                    {
                        if (!ids.Contains(item.Emhw()))
                        {
                            ids.Add(item.Emhw());
                            CollectContentIds(id, ids);
                        }
                    }
                }
            }

            /// <summary>
            /// Deletes every repository item under the fixed prefix whose key path differs from the
            /// cache path, then writes OTbX to a stream opened at that cache path.
            /// </summary>
            public void lvmj()
            {
                string[] cache = AwX.Lwp.PrefixSecondRoot(new string[1]
                {
                    string.Format(wxDc.FxDB.bJku(364174), iNq.lN7.PTbY)
                });
                using (IEnumerator<XVU.lVX> enumerator = GetRepositoryItems(wxDc.FxDB.bJku(362770)).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        XVU.lVX current = enumerator.Current;
                        VV5.HVg key = current.Key;
                        // The paths are string arrays, so != here compares references, not
                        // contents.
                        if (key.Path != cache)
                        {
                            cvWj().Delete(key.Path, ivWS());
                        }
                    }
                }
                using (Stream stream = ivWS().qTgK(cache, default(DateTime?)))
                {
                    StreamWriter streamWriter = new StreamWriter(stream);
                    streamWriter.Write(iNq.lN7.OTbX);
                    // Close flushes the writer's buffered text into the stream before the using
                    // block disposes the stream. Without it, that text could be lost.
                    streamWriter.Close();
                }
            }

            /// <summary>
            /// Lists ivWS() items through FilterItems. With the default prefix, only path-less
            /// items are removed.
            /// </summary>
            private IEnumerable<XVU.lVX> GetRepositoryItems(string prefix = "")
            {
                return FilterItems(ivWS(), prefix);
            }

            private static IEnumerable<XVU.lVX> FilterItems(object repository, string prefix = "")
            {
                // The cast requires the repository to be a GVD.dVe, and any other object throws
                // InvalidCastException. The items are copied to a list so that filtering does not
                // change the repository's own collection.
                List<XVU.lVX> children = Wgh.zgc.ITqD(((GVD.dVe)repository).Items);
                // The prefix filter is skipped when hTsc(prefix) is true. Items whose key has no path
                // are always dropped.
                if (!global::MelsaVan.StringExtensions.IsEmpty(prefix))
                {
                    Wgh.zgc.pTqe(children, delegate (XVU.lVX item)
                    {
                        return Wgh.zgc.First(item.Key.Path) != prefix;
                    });
                }
                Wgh.zgc.pTqe(children, delegate (XVU.lVX item)
                {
                    return item.Key.Path == null;
                });
                return children;
            }

            /// <summary>
            /// Static entry point that applies the same fixed prefix lvmj uses, for a repository
            /// object passed in by the caller.
            /// </summary>
            public static IEnumerable<XVU.lVX> zvWw(object item)
            {
                return FilterItems(item, wxDc.FxDB.bJku(362770));
            }

            /// <summary>
            /// Ensures the repository holds the cache file at the path derived from PTbY, then
            /// commits. With includeDesign it saves and commits everything. Otherwise it commits
            /// only that file's path.
            /// </summary>
            public void vvWt(bool includeDesign)
            {
                fXY.SXF cacheId = iNq.lN7.PTbY;
                // When PTbY is null, the ?. yields null and string.Concat treats it as empty, so
                // fileName is only the suffix.
                string fileName = string.Concat(cacheId?.ToString(), wxDc.FxDB.bJku(202394));
                string[] path = AwX.Lwp.PrefixSecondRoot(new string[1] { fileName });
                SyncResources();
                XVU.lVX[] existing = Wgh.zgc.vTqL(Wgh.zgc.bTuF(ivWS().Items, delegate (XVU.lVX item)
                {
                    return item.Key.Path != null;
                }));
                // Only the first item with a path is checked, and it is deleted when its path
                // differs from the target path.
                if (existing.Length >= 1)
                {
                    VV5.HVg key = existing[0].Key;
                    if (key.Path != path)
                    {
                        cvWj().Delete(key.Path, ivWS());
                    }
                }
                // The file is copied from the hvBP resource stream named fileName only when tTgZ
                // reports that the path is not already present.
                if (!ivWS().tTgZ(path))
                {
                    using (Stream source = hvBP.g09R().bser().ITgQ(fileName))
                    using (Stream target = ivWS().qTgK(path, default(DateTime?)))
                    {
                        source.CopyTo(target);
                    }
                }
                List<string[]> paths = new List<string[]>();
                string message = hVv.VV2.IT1i(wxDc.FxDB.bJku(364200), new object[] { yV0.hVt.hT1f });
                if (includeDesign)
                {
                    // The design document and hvBP are saved before XvmK receives every package
                    // id, so the commit that follows covers the saved state.
                    SaveDesignDocument();
                    hvBP.Save();
                    List<Guid> ids = new List<Guid>();
                    foreach (vzf.wzO package in hvBP.Q09P().Dm0R())
                    {
                        ids.Add(package.PackageId);
                    }
                    XvmK(ids, hVv.VV2.DT1g(wxDc.FxDB.bJku(364260)), true);
                    cvWj().Commit(ivWS(), message);
                }
                else
                {
                    // The paths list is filled only in this branch, so the commit passes exactly
                    // one path.
                    paths.Add(path);
                    cvWj().Commit(paths, ivWS(), message, true);
                }
            }

            /// <summary>
            /// Lazy: BvsA runs for each id only as the caller enumerates, and it runs again on
            /// every new enumeration.
            /// </summary>
            public IEnumerable<Quaratia.Platform.TeamStatus.TeamItemStatus> evWh(IEnumerable<Guid> ids)
            {
                foreach (Guid id in ids)
                {
                    yield return BvsA(id);
                }
            }

            /// <summary>
            /// Splits ids by BvsA(id).IsNew. Ids where it is true go to addedIds, and the rest are
            /// returned. BvsA must not return null here.
            /// </summary>
            public IEnumerable<Guid> xvWM(IEnumerable<Guid> ids, out IEnumerable<Guid> addedIds)
            {
                List<Guid> existing = new List<Guid>();
                List<Guid> added = new List<Guid>();
                foreach (Guid id in ids)
                {
                    if (BvsA(id).IsNew)
                    {
                        added.Add(id);
                    }
                    else
                    {
                        existing.Add(id);
                    }
                }
                // Unlike evWh, both lists are filled eagerly before the method returns, so BvsA
                // runs exactly once per id.
                addedIds = added;
                return existing;
            }

            /// <summary>
            /// Only the Online and ReadOnly states count as available. Every other state returns
            /// false.
            /// </summary>
            private bool IsRevisionProviderAvailable()
            {
                RevisionProviderState state = cvWj().BsSK();
                if (state == RevisionProviderState.Online)
                {
                    return true;
                }
                return state == RevisionProviderState.ReadOnly;
            }

            /// <summary>
            /// When package is supplied, id is not used and the path comes from package.PackageId.
            /// Otherwise id must resolve to a package, because the result is dereferenced without a
            /// null check.
            /// </summary>
            private string[] GetPackagePath(Guid id, vzf.wzO package = null)
            {
                if (package == null)
                {
                    package = hvBP.Q09P().Wm04(id);
                }
                return AwX.Lwp.PrefixSecondRoot(Dop.i0df(package.PackageId, package.gmh8()));
            }

            /// <summary>
            /// The two eCt4() calls bracket the work, and the finally block makes the closing
            /// gCYE() run even when the method throws. Only the image case is carried out. Any
            /// other fileParameter throws after the temporary location has been chosen. The
            /// extension argument is the destination path: the copy saved under a fresh Guid file
            /// name is copied there, overwriting any existing file, and the temporary file is then
            /// deleted.
            /// </summary>
            public string gvW0(string file, string fileParameter, string extension, Quaratia.Platform.ShortcutFileType type = Quaratia.Platform.ShortcutFileType.Unknown)
            {
                AppRuntime.AppHost.Services.eCt4().tCYG();
                try
                {
                    bool isImage = fileParameter == wxDc.FxDB.bJku(23094);
                    string tempFilePath = isImage ? hvBP.GetTempFolderPath() : AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
                    string tempFile = tempFilePath;
                    string file2 = Path.Combine(tempFile, Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340)) + wxDc.FxDB.bJku(8480));
                    if (!isImage)
                    {
                        throw new NotImplementedException(wxDc.FxDB.bJku(364302));
                    }
                    bool isMobile = hvBP.Q09P().Wm0P();
                    hvBP.SaveCopy(file2, false);

                    if (isMobile)
                    {
                        // When Wm0P() is true, only the extension of the destination path is
                        // replaced, and the changed path is the one returned.
                        extension = Path.ChangeExtension(extension, wxDc.FxDB.bJku(10384));
                    }

                    File.Copy(file2, extension, overwrite: true);
                    File.Delete(file2);
                    return extension;
                }
                finally
                {
                    AppRuntime.AppHost.Services.eCt4().gCYE();
                }
            }

            public fXY.SXF MvWv()
            {
                return cvWj().esSR(ivWS());
            }

            /// <summary>
            /// Runs only when Wgh.zgc.PTqx(IvWW()) holds. It takes Jvmx() snapshots of items 2 and
            /// 3 before and after cvWj().Update, and on conflict calls LsS4 on IvBQ.Path and throws
            /// HaveConflicts. Otherwise it deletes each path of IvWW(), which is enumerated a
            /// second time here.
            /// </summary>
            private void UpdateRepository()
            {
                if (!Wgh.zgc.PTqx(IvWW()))
                {
                    return;
                }
                (IEnumerable<Guid>, IEnumerable<vzf.wzO>, IEnumerable<vzf.wzO>, VJc.ProjectDocument, VJc.ProjectDocument) tuple = Jvmx();
                IEnumerable<vzf.wzO> item = tuple.Item2;
                IEnumerable<vzf.wzO> item2 = tuple.Item3;
                cvWj().Update(ivWS());
                (IEnumerable<Guid>, IEnumerable<vzf.wzO>, IEnumerable<vzf.wzO>, VJc.ProjectDocument, VJc.ProjectDocument) tuple2 = Jvmx();
                IEnumerable<vzf.wzO> item3 = tuple2.Item2;
                IEnumerable<vzf.wzO> item4 = tuple2.Item3;
                // The arguments are ordered as before-Item2, after-Item2, before-Item3 and
                // after-Item3, matching ds_del, ds_del_modified, ds_add and ds_add_modified.
                if (HasConflictingChanges(item, item3, item2, item4))
                {
                    cvWj().LsS4(IvBQ.Path, ivWS());
                    throw new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.HaveConflicts, "", null, "");
                }
                foreach (string[] current in IvWW())
                {
                    cvWj().Delete(current, ivWS());
                }
            }

            /// <summary>
            /// Checks are tried in order. If both before/after pairs pass LTqb, the result is
            /// false. If one side's before set and the other side's after set both pass PTqx, the
            /// result is true. Then a differing del pair where both pass PTqx gives true, and an
            /// add pair where both pass PTqx gives the negation of LTqb. Anything left is false.
            /// </summary>
            private static bool HasConflictingChanges(IEnumerable<vzf.wzO> ds_del, IEnumerable<vzf.wzO> ds_del_modified, IEnumerable<vzf.wzO> ds_add, IEnumerable<vzf.wzO> ds_add_modified)
            {
                if (Wgh.zgc.LTqb(ds_del, ds_del_modified, false) && Wgh.zgc.LTqb(ds_add, ds_add_modified, false))
                {
                    return false;
                }
                if ((Wgh.zgc.PTqx(ds_del) && Wgh.zgc.PTqx(ds_add_modified)) || (Wgh.zgc.PTqx(ds_add) && Wgh.zgc.PTqx(ds_del_modified)))
                {
                    return true;
                }
                if (Wgh.zgc.PTqx(ds_del) && Wgh.zgc.PTqx(ds_del_modified) && !Wgh.zgc.LTqb(ds_del, ds_del_modified, false))
                {
                    return true;
                }
                // For example, if the del pair matches under LTqb but the add pair does not, and
                // both add sets pass PTqx, the first check fails and this line returns true.
                if (Wgh.zgc.PTqx(ds_add) && Wgh.zgc.PTqx(ds_add_modified))
                {
                    return !Wgh.zgc.LTqb(ds_add, ds_add_modified, false);
                }
                return false;
            }
        }
    }
}
