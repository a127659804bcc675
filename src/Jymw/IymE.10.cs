/*
 * Merges two edited copies of a design document against their common original. Annotation sets and
 * global variables are each reduced to keyed lists, combined by MergeThreeWay and written back
 * into the local document. MergeThreeWay takes remote changes to existing items and keeps local
 * additions and edits. It orders the result by remote positions where the remote moved an item,
 * and by local positions otherwise. ApplyGlobalVariables instead compares base and remote
 * variables with IsModified and, when the merge object allows it, replaces the local variables
 * wholesale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using dIDy;
using eVaz;
using FAsQ;
using Fyv4;
using LVaf;
using NOWU;
using qAHq;
using QVaW;
using tA9I;
using uODH;

namespace Jymw
{
    public partial class IymE : BODs.jODF, IDisposable
    {
        public partial class n10V
        {
            private void MergeAnnotations(DesignDocument remote, DesignDocument local, DesignDocument original)
            {
                // seen is shared by the three merges below. seen.Add returns true only the first
                // time a key string is added, so the predicate passed to CVkx is true once per
                // key. It is cleared before each later use so that keys from one set do not affect
                // the next set.
                var seen = new HashSet<string>();

                var remoteFragments = remote.PageFragmentAnnotationFieldSet.kAsP().QA95();
                var localFragments = local.PageFragmentAnnotationFieldSet.kAsP().QA95();
                var originalFragments = original.PageFragmentAnnotationFieldSet.kAsP().QA95();
                var fragments = this.MergeThreeWay<TAHM, Guid>(remoteFragments, localFragments, originalFragments, local, x => x.TargetId, FAso.YAs0);
                local.PageFragmentAnnotationFieldSet.kAsP().BA94(new List<TAHM>(fragments.CVkx(x => seen.Add(x.TargetId.ToString()))));

                var remoteObjects = remote.DiagramObjectAnnotationFieldSet.kAsP().QA95();
                var localObjects = local.DiagramObjectAnnotationFieldSet.kAsP().QA95();
                var originalObjects = original.DiagramObjectAnnotationFieldSet.kAsP().QA95();
                var objects = this.MergeThreeWay<TAHM, Guid>(remoteObjects, localObjects, originalObjects, local, x => x.TargetId, FAso.YAs0);
                seen.Clear();
                local.DiagramObjectAnnotationFieldSet.kAsP().BA94(new List<TAHM>(objects.CVkx(x => seen.Add(x.TargetId.ToString()))));

                var remoteUserAnnotations = remote.DiagramObjectAnnotationFieldSet.lAs7();
                var localUserAnnotations = local.DiagramObjectAnnotationFieldSet.lAs7();
                var originalUserAnnotations = original.DiagramObjectAnnotationFieldSet.lAs7();
                // User annotations are matched by bORZ() and compared with FAso.PAse, while the
                // key recorded in seen is RepositoryId.
                var userAnnotations = this.MergeThreeWay<jA9V, Guid>(remoteUserAnnotations, localUserAnnotations, originalUserAnnotations, local, x => x.bORZ(), FAso.PAse);
                seen.Clear();
                local.DiagramObjectAnnotationFieldSet.LAsD(userAnnotations.CVkx(x => seen.Add(x.RepositoryId.ToString())).lVD1());
            }

            private void MergeGlobalVariables(DesignDocument remote, DesignDocument local, DesignDocument original)
            {
                var variableSet = local.GlobalVariableSet;
                var remoteVariables = remote.GlobalVariableSet.mOWe().lVD1();
                var localVariables = local.GlobalVariableSet.mOWe().lVD1();
                var originalVariables = original.GlobalVariableSet.mOWe().lVD1();
                // Variables are matched by FullName, and the merged list is written into the local
                // set through zOW0.
                var merged = this.MergeThreeWay<GOW1, string>(remoteVariables, localVariables, originalVariables, local, x => x.FullName, QOW3.iOWY.zOWE);
                variableSet.zOW0(merged);
            }

            private void ApplyGlobalVariables(byv5 merge, DOD9 baseDocument, DOD9 remoteDocument, DOD9 localDocument)
            {
                // Only base is compared against remote here; the local variables take no part in
                // the decision.
                merge.eync(this.IsModified(baseDocument.GlobalVariableSet.mOWe().lVD1(), remoteDocument.GlobalVariableSet.mOWe().lVD1(), QOW3.iOWY.zOWE));
                if (!merge.lynN())
                {
                    return;
                }

                // Each base variable is passed through uORh with the local document as owner
                // before the set is replaced.
                localDocument.GlobalVariableSet.zOW0(baseDocument.GlobalVariableSet.mOWe().Select(x => (GOW1)(object)x.uORh(localDocument, false)));
            }

            /// <summary>
            /// The comparison is order-sensitive: a count mismatch, or any index where isSame
            /// fails, counts as modified. For example, [a, b] against [b, a] returns true when a
            /// and b differ, and two empty lists return false.
            /// </summary>
            private bool IsModified<T>(List<T> list1, List<T> list2, VVav<T, T, bool> isSame)
            {
                if (list1.Count != list2.Count)
                {
                    return true;
                }

                for (int i = 0; i < list1.Count; i++)
                {
                    if (!isSame(list1[i], list2[i]))
                    {
                        return true;
                    }
                }

                return false;
            }

            private List<TItem>
            MergeThreeWay<TItem, TKey>(List<TItem> remote, List<TItem> local, List<TItem> original, cOam.GOad owner, gVah<TItem, TKey> selector,
            VVav<TItem, TItem, bool> isSame) where TItem : wORE.RORG
            {
                var localIds = local.Select(x => selector(x)).
                lVD1();
                var remoteIds = remote.Select(x => selector(x)).
                lVD1();
                var originalIds = original.Select(x => selector(x)).
                lVD1();
                var merged = new List<KeyValuePair<int, TItem>>();
                // Walks the remote list and finds each key's first original and local index with
                // IndexOf, where -1 means absent.
                for (var index = 0; index < remoteIds.Count; index++)
                {
                    var id = remoteIds[index];
                    var originalIndex = originalIds.IndexOf(id);
                    var localIndex = localIds.IndexOf(id);
                    // If the remote item sits at its original index, the remote did not move it,
                    // so the local index decides its place; otherwise the remote index does. With
                    // original [A, B], remote [A, B] and local [B, A], A gets position 1 and B
                    // gets position 0, keeping the local order. With remote [B, A], the remote
                    // order wins instead.
                    var position = index != originalIndex ? index : localIndex;
                    var remoteItem = remote[index];
                    if (originalIndex >= 0)
                    {
                        var originalItem = original[originalIndex];
                        // An item the remote changed replaces the local one. An unchanged item
                        // keeps its local version, and if the local side no longer has it, the
                        // item is left out.
                        if (!isSame(originalItem, remoteItem))
                        {
                            // Remote items are passed through uORh with owner before being added;
                            // local items are used as they are.
                            merged.Add(new KeyValuePair<int, TItem>(position, (TItem)(object)((wORE.RORG)remoteItem).uORh(owner, false)));
                        }
                        else if (localIndex >= 0)
                        {
                            var localItem = local[localIndex];
                            merged.Add(new KeyValuePair<int, TItem>(position, localItem));
                        }
                    }
                    else
                    {
                        // Keys absent from the original are remote additions, and they are always
                        // taken.
                        merged.Add(new KeyValuePair<int, TItem>(position, (TItem)(object)((wORE.RORG)remoteItem).uORh(owner, false)));
                    }
                }

                // Each key that oVDg yields is turned into its first index in the local list.
                var localOnly = localIds.oVDg(remoteIds).
                Select(x => localIds.IndexOf(x));
                merged.AddRange(
                    localOnly.
                    Select(x => new {Index = x, Item = local[x]}).
                    Select(x => new {Entry = x, Original = original.Find(o => Equals(selector(o), selector(x.Item)))}).
                    CVkx(x => x.Original == null || !isSame(x.Original, x.Entry.Item)).
                    Select(x => new KeyValuePair<int, TItem>(x.Entry.Index, x.Entry.Item)));
                // Entries are ordered by vV7r on their positions, reduced to their items, and
                // passed through yVCy with the key selector.
                return merged.
                vV7r(x => x.Key).
                Select(x => x.Value).yVCy(selector).lVD1();
            }

            private ags<uOlo.mOlh, CyeG.Rye3> WithTeamInfo(uOlo.mOlh info)
            {
                // Pairs info with the result of J10B for its PackageId.
                return new ags<uOlo.mOlh, CyeG.Rye3>(info, this.J10B(info.PackageId));
            }

            private void SetFlag(bool value)
            {
                this.i1Z9 = value;
            }

            private void OnSwitchCompleted(Task<bool> task)
            {
                // Result is read only after RanToCompletion is confirmed, because && stops at the
                // first false test, so a faulted or cancelled task never throws here. A true
                // result with j1Xh() false passes L1Xf().DOmT() to B10j.
                if (task.Status == TaskStatus.RanToCompletion && task.Result && !this.j1Xh())
                {
                    this.B10j(this.L1Xf().DOmT());
                    return;
                }

                // A fault whose inner exception is sVXr.wVXx leaves O1Zj unchanged, and so do
                // cancellation and a false result.
                if (task.IsFaulted && !(task.Exception?.InnerException is sVXr.wVXx))
                {
                    O1Zj = true;
                }
            }

            private bool IsOtherId(Guid id)
            {
                return id != this.currentId;
            }

            /// <summary>
            /// Holds four lookups, from document id to package and from package back to id, one
            /// pair for each side. Only the constructor assigns them.
            /// </summary>
            private class DocumentPackageMaps
            {
                public DocumentPackageMaps(cy9b.uy9j local, cy9b.uy9j remote)
                {
                    this.LocalDocumentPackages = cy9b.uy9j.xy9l(local);
                    this.RemoteDocumentPackages = cy9b.uy9j.xy9l(remote);
                    this.LocalPackageDocuments = cy9b.uy9j.vy9a(local);
                    this.RemotePackageDocuments = cy9b.uy9j.vy9a(remote);
                }

                public Dictionary<Guid, byyy.NyyI> LocalDocumentPackages { get; private set; }

                public Dictionary<Guid, byyy.NyyI> RemoteDocumentPackages { get; private set; }

                public Dictionary<byyy.NyyI, Guid> LocalPackageDocuments { get; private set; }

                public Dictionary<byyy.NyyI, Guid> RemotePackageDocuments { get; private set; }
            }
        }
    }
}
