/*
 * Merges three copies of a project document: the current in-memory document, a baseline loaded
 * from the base path, and a saved copy loaded from the saved path, with the merge result written
 * into the saved copy. MergeDocuments drives the merge. For the sitemap and the masters structure
 * it combines additions, moves, removals and renames. It then merges document folders, the three
 * library default ids, adaptive view sets, ruler guides and further sections, setting a flag on
 * one shared ChangeSet for each kind of change. The saved copy is written back only when that
 * ChangeSet reports changes, and the ids copied into it are returned in ChangedIds.
 */
namespace qoX {
    using System;
    using System.Collections.Generic;
    
    
    public partial class Dop : pxsa.ixsu, System.IDisposable {
        public partial class Y9a {
            /// <summary>
            /// Removes from target the nodes that are present in reference but missing from
            /// current, leaving out the excluded ids and any node whose placement differs between
            /// baseline and reference. Returns the ids removed. MergeDocuments passes the saved
            /// structure as target, baseline and reference, and an empty exclusion set.
            /// </summary>
            private static System.Collections.Generic.List<System.Guid> RemoveDeletedNodes(object current, object target, object baseline, object reference, Jr9.brh<System.Guid> excluded) {
                System.Collections.Generic.List<System.Guid> currentIds = cvmf(current);
                System.Collections.Generic.List<System.Guid> referenceIds = cvmf(reference);
                System.Collections.Generic.List<System.Guid> targetIds = cvmf(target);
                System.Collections.Generic.List<System.Guid> removed = new System.Collections.Generic.List<System.Guid>();
                System.Collections.Generic.List<System.Guid> candidates = new System.Collections.Generic.List<System.Guid>();
                // Sets are built so that each membership test inside the first loop does not
                // rescan the id lists.
                Jr9.brh<System.Guid> currentSet = new Jr9.brh<System.Guid>(currentIds);
                Jr9.brh<System.Guid> referenceSet = new Jr9.brh<System.Guid>(referenceIds);
                System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> nodes = wYP.wYl.r0Kv(target);
                Dop.Y9a.P9V placement;
                System.Collections.Generic.List<System.Guid>.Enumerator enumerator = targetIds.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        System.Guid id = enumerator.Current;
                        // An id is a candidate only when all three tests hold. For example, an id
                        // found in target and in reference, but not in current and not in
                        // excluded, is a candidate. The same id is skipped if current still has
                        // it.
                        if ((((currentSet.Contains(id) == false) 
                                    && (referenceSet.Contains(id) && (excluded.Contains(id) == false)))))
                            candidates.Add(id);
                    }
                }
                finally {
                    enumerator.Dispose();
                }
                // Candidates are processed in the reverse of the order in which cvmf listed the
                // target's ids.
                candidates.Reverse();
                // The placement object pairs baseline with reference, and HasPlacementChanged
                // compares a node's position between these two.
                placement = new Dop.Y9a.P9V((wYP.wYl)(baseline), (wYP.wYl)(reference));
                enumerator = candidates.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        System.Guid id = enumerator.Current;
                        // Only nodes whose parent and relative order match in both structures are
                        // removed; a moved node stays in target.
                        if ((Dop.Y9a.HasPlacementChanged(id, placement) == false)) {
                            iFk.TreeMapNode node = nodes[id];
                            // When the entry is not a folder (CF1.MF5), the target's document is
                            // also told im0x(id) before the tree node is removed with a0Kw. A
                            // folder only loses its node.
                            if (((((wYP.wYl)(target)).e01r(id) as CF1.MF5) == null))
                                ((VJc.ProjectDocument)((object)(((pxsC.gxsT)(target)).Vmsi()))).im0x(id);
                            ((wYP.wYl)(target)).a0Kw(node);
                            removed.Add(id);
                        }
                    }
                }
                finally {
                    enumerator.Dispose();
                }
                return removed;
            }

            /// <summary>
            /// Returns true when id is missing from either map of the placement, when its parent
            /// differs, or when an earlier sibling in the second tree now sits after it in the
            /// first tree. Parent identity is compared by the parents' ids, and root parents only
            /// need to both be root.
            /// </summary>
            private static bool HasPlacementChanged(System.Guid id, object placement) {
                Dop.Y9a.P9V map = ((Dop.Y9a.P9V)(placement));
                System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> firstNodes = map.Tvut();
                System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> secondNodes = map.uvuy();
                System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> firstIds = map.Svuv();
                System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> secondIds = map.yvuW();
                iFk.TreeMapNode firstNode;
                // A node missing from either map counts as changed, so the caller keeps it rather
                // than removing it.
                if ((secondNodes.ContainsKey(id) == false))
                    return true;
                if ((firstNodes.TryGetValue(id, out firstNode) == false))
                    return true;
                iFk.TreeMapNode secondNode = secondNodes[id];
                iFk.TreeMapNode firstParent = firstNode.ParentNode;
                iFk.TreeMapNode secondParent = secondNode.ParentNode;
                if ((firstParent.IsRoot() != secondParent.IsRoot()))
                    return true;
                // Non-root parents are matched through the id maps, so firstIds and secondIds must
                // hold entries for both parents.
                if (((firstParent.IsRoot() == false) 
                            && (firstIds[firstParent] != secondIds[secondParent])))
                    return true;
                int firstIndex = firstNode.IndexInParent;
                int secondIndex = secondNode.IndexInParent;
                // Two nodes that both head their parent's child list are in the same place, and no
                // sibling check is needed. When only the second index is 0, the loop below does
                // not run and the result is also false.
                if (((firstIndex == 0) 
                            && (secondIndex == 0)))
                    return false;
                // Scans the siblings before the node in the second tree, from nearest to first.
                // Example: the second tree has A, B, C with the node C at index 2, and the first
                // tree has C at 0 and B at 2. The scan reaches B, sees 0 < 2, and reports a
                // change. Siblings absent from the first tree are ignored.
                for (int index = (secondIndex - 1); (index >= 0); index = (index - 1)) {
                    iFk.TreeMapNode sibling;
                    System.Guid siblingId = secondIds[secondParent.Children[index]];
                    if ((firstNodes.TryGetValue(siblingId, out sibling) 
                                && (firstIndex < sibling.IndexInParent)))
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Three-way rename: target takes the source name only when the target name still
            /// equals the baseline name and the source name differs. Example: baseline "Home",
            /// target "Home", source "Start" gives target "Start". A target already renamed to
            /// "Main" keeps its own name. Returns the renamed ids.
            /// </summary>
            private System.Collections.Generic.List<System.Guid> MergeRenames(wYP.wYl source, wYP.wYl target, wYP.wYl baseline) {
                System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> nodeIds = wYP.wYl.e0Ks(target);
                System.Collections.Generic.List<System.Guid> renamed = new System.Collections.Generic.List<System.Guid>();
                VJc.ProjectDocument sourceDoc = ((VJc.ProjectDocument)((object)(source.uCEn())));
                VJc.ProjectDocument targetDoc = ((VJc.ProjectDocument)((object)(target.uCEn())));
                VJc.ProjectDocument baselineDoc = ((VJc.ProjectDocument)((object)(baseline.uCEn())));
                System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid>.ValueCollection.Enumerator enumerator = nodeIds.Values.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        System.Guid id = enumerator.Current;
                        object item = target.e01r(id);
                        // A boxed Guid entry is a document item, resolved by id through each
                        // ProjectDocument with Wm04. Any other entry is treated as a folder
                        // (CF1.MF5).
                        if ((item is System.Guid)) {
                            // Items for which BvsA(id).IsNew is true are left unchanged.
                            if ((BvsA(id).IsNew == false)) {
                                vzf.wzO targetItem = targetDoc.Wm04(id);
                                vzf.wzO sourceItem = sourceDoc.Wm04(id);
                                vzf.wzO baselineItem = baselineDoc.Wm04(id);
                                // An item missing from source or from baseline cannot be compared
                                // three ways and is left as it is.
                                if ((((sourceItem == null) || (baselineItem == null)) == false)) {
                                    string targetName = targetItem.rmhH();
                                    string sourceName = sourceItem.rmhH();
                                    string baselineName = baselineItem.rmhH();
                                    if (((targetName == baselineName) 
                                                && (targetName != sourceName))) {
                                        renamed.Add(id);
                                        targetItem.QmhF(sourceName);
                                    }
                                }
                            }
                        }
                        else {
                            // Folders follow the same rule as items. They are looked up through
                            // each structure's e01r, and their Name property is compared and set.
                            CF1.MF5 targetFolder = ((CF1.MF5)(item));
                            CF1.MF5 sourceFolder = source.e01r(id) as CF1.MF5;
                            CF1.MF5 baselineFolder = baseline.e01r(id) as CF1.MF5;
                            if ((((sourceFolder == null) || (baselineFolder == null)) == false)) {
                                string targetName = targetFolder.Name;
                                string sourceName = sourceFolder.Name;
                                string baselineName = baselineFolder.Name;
                                if (((targetName == baselineName) 
                                            && (targetName != sourceName))) {
                                    renamed.Add(id);
                                    targetFolder.Name = sourceName;
                                }
                            }
                        }
                    }
                }
                finally {
                    enumerator.Dispose();
                }
                return renamed;
            }

            /// <summary>
            /// Walks up from node's parent and returns the first ancestor whose source id (SCay)
            /// matches a non-root node of the target tree. If no ancestor matches before the root
            /// is reached, the target tree's root is returned. Example: the chain node, C, B, root,
            /// where only B exists in target, returns target's B.
            /// </summary>
            private static iFk.TreeMapNode FindMatchingAncestor(object source, object target, object node) {
                iFk.TreeMapNode match = null;
                iFk.TreeMapNode ancestor = ((iFk.TreeMapNode)(node)).ParentNode;
                while ((match == null)) {
                    if (ancestor.IsRoot())
                        return ((wYP.wYl)(target)).Tree;
                    // Every node of the target tree is searched (GetAllNodesInSubTree), the root
                    // excepted.
                    System.Guid ancestorId = ((wYP.wYl)(source)).SCay(ancestor);
                    iFk.TreeMapNode[] candidates = ((wYP.wYl)(target)).Tree.GetAllNodesInSubTree();
                    for (int index = 0; (index < candidates.Length); index = (index + 1)) {
                        iFk.TreeMapNode candidate = candidates[index];
                        if (((candidate.IsRoot() == false) 
                                    && (((wYP.wYl)(target)).SCay(candidate) == ancestorId))) {
                            match = candidate;
                            break;
                        }
                    }
                    // The ancestor is advanced even after a match, but the loop then ends, so
                    // match is what is returned.
                    ancestor = ancestor.ParentNode;
                }
                return match;
            }

            /// <summary>
            /// Merges the current document into the saved copy, using the base document as the
            /// common ancestor, and returns what changed. The saved file is written only if HasChanges
            /// reports changes. It is then reloaded, but that reloaded copy is not used further
            /// here.
            /// </summary>
            private OBr.ChangeSet MergeDocuments(System.Collections.Generic.IEnumerable<System.Guid> ids) {
                OBr.ChangeSet result = new OBr.ChangeSet();
                System.Collections.Generic.List<System.Guid> copied = new System.Collections.Generic.List<System.Guid>();
                string[] savedPath = IvBQ.Path;
                string[] basePath = LvBK.Path;
                VJc.ProjectDocument current = hvBP.Q09P();
                VJc.ProjectDocument baseline = LoadDesignDocFromPath(basePath, ivWS());
                VJc.ProjectDocument saved = LoadDesignDocFromPath(savedPath, ivWS());
                // GetCommonPackages receives the documents in the order baseline, current, saved.
                result.ChangedItems = GetCommonPackages(baseline, current, saved);
                // selected holds the ids that the requested ids depend on, not the requested ids
                // themselves; it is passed to the EvWk addition steps.
                System.Collections.Generic.IEnumerable<System.Guid> selected = new System.Collections.Generic.List<System.Guid>(hvms(new System.Collections.Generic.List<System.Guid>(ids)));

                // The sitemap merge calls EvWk for additions, IvW3 for moves, RemoveDeletedNodes
                // for removals and MergeRenames for renames, in that order. Each call takes
                // current as its source and the saved sitemap in every other role.
                System.Collections.Generic.List<System.Guid> sitemapAdded = EvWk(current.Sitemap, saved.Sitemap, saved.Sitemap, selected);
                System.Collections.Generic.List<System.Guid> sitemapMoved = IvW3(current.Sitemap, saved.Sitemap, saved.Sitemap, saved.Sitemap, new Jr9.brh<System.Guid>(), true);
                System.Collections.Generic.List<System.Guid> sitemapRemoved = Dop.Y9a.RemoveDeletedNodes(current.Sitemap, saved.Sitemap, saved.Sitemap, saved.Sitemap, new Jr9.brh<System.Guid>());
                System.Collections.Generic.List<System.Guid> sitemapRenamed = this.MergeRenames(current.Sitemap, saved.Sitemap, saved.Sitemap);
                System.Collections.Generic.List<System.Guid> sitemapKept = new System.Collections.Generic.List<System.Guid>();
                // Only added ids that current still resolves through Wm04 are kept for ChangedIds.
                foreach (System.Guid id in sitemapAdded) {
                    if ((current.Wm04(id) != null))
                        sitemapKept.Add(id);
                }

                // The masters structure (DefaultConfiguration) goes through the same four steps
                // and the same filter as the sitemap.
                System.Collections.Generic.List<System.Guid> mastersAdded = EvWk(current.DefaultConfiguration, saved.DefaultConfiguration, saved.DefaultConfiguration, selected);
                System.Collections.Generic.List<System.Guid> mastersMoved = IvW3(current.DefaultConfiguration, saved.DefaultConfiguration, saved.DefaultConfiguration, saved.DefaultConfiguration, new Jr9.brh<System.Guid>(), true);
                System.Collections.Generic.List<System.Guid> mastersRemoved = Dop.Y9a.RemoveDeletedNodes(current.DefaultConfiguration, saved.DefaultConfiguration, saved.DefaultConfiguration, saved.DefaultConfiguration, new Jr9.brh<System.Guid>());
                System.Collections.Generic.List<System.Guid> mastersRenamed = this.MergeRenames(current.DefaultConfiguration, saved.DefaultConfiguration, saved.DefaultConfiguration);
                System.Collections.Generic.List<System.Guid> mastersKept = new System.Collections.Generic.List<System.Guid>();
                foreach (System.Guid id in mastersAdded) {
                    if ((current.Wm04(id) != null))
                        mastersKept.Add(id);
                }

                // The sitemap flag and the masters flag are each set when any of their four lists
                // is non-empty.
                result.M0Fr(((((sitemapAdded.Count > 0) 
                                || sitemapMoved.Count > 0) 
                                || sitemapRemoved.Count > 0) 
                                || sitemapRenamed.Count > 0));
                result.N0FA((mastersAdded.Count > 0) || mastersMoved.Count > 0 || mastersRemoved.Count > 0 || mastersRenamed.Count > 0);
                copied.AddRange(sitemapKept);
                copied.AddRange(mastersKept);

                Jr9.brh<System.Guid> baselineIds = new Jr9.brh<System.Guid>(baseline.DocumentFolderIds);
                Jr9.brh<System.Guid> currentIds = new Jr9.brh<System.Guid>(current.DocumentFolderIds);
                Jr9.brh<System.Guid> savedIds = new Jr9.brh<System.Guid>(saved.DocumentFolderIds);
                // deletedIds comes from JTOa applied to the baseline ids against the current ids;
                // those ids are removed from saved further down.
                System.Collections.Generic.IEnumerable<System.Guid> deletedIds = baselineIds.JTOa(currentIds);
                // Collects the library default ids that current changed against baseline. A folder
                // becoming a default is copied into saved even when baseline already had it.
                Jr9.brh<System.Guid> changedDefaults = new Jr9.brh<System.Guid>();
                if ((current.LibrarySourcePackageId != baseline.LibrarySourcePackageId))
                    changedDefaults.Add(current.LibrarySourcePackageId);
                if ((current.StickyIconLibraryFolderId != baseline.StickyIconLibraryFolderId))
                    changedDefaults.Add(current.StickyIconLibraryFolderId);
                if ((current.RibbonWidgetLibraryFolderId != baseline.RibbonWidgetLibraryFolderId))
                    changedDefaults.Add(current.RibbonWidgetLibraryFolderId);

                // A current folder absent from saved is copied in only if it is new since baseline
                // or is a changed default. A folder that baseline and current share, but saved
                // lacks, stays out of saved.
                foreach (System.Guid id in current.DocumentFolderIds) {
                    if ((savedIds.Contains(id) == false)) {
                        if (((changedDefaults.Contains(id) == true) 
                                    || (baselineIds.Contains(id) == false))) {
                            result.n0Fz(true);
                            // The item is copied for the saved document (Copy(saved)), then
                            // registered with im0a and AddDocumentFolder, and its id is recorded
                            // as copied.
                            vzf.wzO copy = ((vzf.wzO)((object)(current.Wm04(id).Copy(((gzw.qzn)(saved))))));
                            saved.im0a(copy);
                            saved.AddDocumentFolder(id);
                            copied.Add(id);
                        }
                    }
                }
                // Folder renames use only current against baseline. A name current changed
                // replaces the saved name, even if saved renamed the folder too.
                foreach (System.Guid id in Wgh.zgc.Intersect<System.Guid>(baselineIds.Intersection(currentIds), savedIds)) {
                    string currentName = current.Wm04(id).rmhH();
                    string baselineName = baseline.Wm04(id).rmhH();
                    if ((currentName != baselineName)) {
                        saved.Wm04(id).QmhF(currentName);
                        result.n0Fz(true);
                    }
                }
                foreach (System.Guid id in deletedIds) {
                    if ((savedIds.Contains(id) == true)) {
                        result.n0Fz(true);
                        saved.RemoveDocumentFolder(id);
                    }
                }

                // Each default id is taken from current whenever current differs from baseline,
                // whatever saved holds.
                if ((current.LibrarySourcePackageId != baseline.LibrarySourcePackageId)) {
                    result.n0Fz(true);
                    saved.LibrarySourcePackageId = current.LibrarySourcePackageId;
                }
                if ((current.StickyIconLibraryFolderId != baseline.StickyIconLibraryFolderId)) {
                    result.n0Fz(true);
                    saved.StickyIconLibraryFolderId = current.StickyIconLibraryFolderId;
                }
                if ((current.RibbonWidgetLibraryFolderId != baseline.RibbonWidgetLibraryFolderId)) {
                    result.n0Fz(true);
                    saved.RibbonWidgetLibraryFolderId = current.RibbonWidgetLibraryFolderId;
                }

                // bvWi receives the requested ids, current, and saved twice; any item it yields
                // sets the q0Vh flag.
                System.Collections.Generic.IEnumerable<vzf.wzO> modified = bvWi(ids, current, saved, saved);
                result.q0Vh(Wgh.zgc.IsEmpty(modified) == false);
                this.UpdateAdaptiveViewSets(result, current, baseline, saved);
                // MergeRulerGuides takes its arguments as (result, target, baseline, source), so
                // saved is the target and current the source here.
                Dop.Y9a.MergeRulerGuides(result, saved, baseline, current);
                OvWH(result, current, baseline, saved);
                evW7(result, current, baseline, saved);
                CvW8(result, current, baseline, saved);
                // HasChanges decides whether nvmF writes the saved copy to savedPath. Without
                // changes, nothing is written.
                if (result.HasChanges)
                    nvmF(saved, savedPath, ivWS());
                saved = LoadDesignDocFromPath(savedPath, ivWS());
                // ChangedIds lists the kept sitemap and masters additions first, then the copied
                // document folders.
                result.ChangedIds = copied;
                return result;
            }

            /// <summary>
            /// The ids that the given ids depend on, without the given ids themselves. Cvmm gets a
            /// copy, because it appends parent ids to the list it is given.
            /// </summary>
            private System.Collections.Generic.IEnumerable<System.Guid> hvms(System.Collections.Generic.List<System.Guid> ids) {
                // A copy of the list is passed to Cvmm. List.Remove drops only the first
                // occurrence, so an id that appears twice in the result would keep one entry.
                System.Collections.Generic.List<System.Guid> result = Wgh.zgc.ITqD<System.Guid>(Cvmm(new System.Collections.Generic.List<System.Guid>(ids)));
                foreach (System.Guid id in ids) {
                    result.Remove(id);
                }
                return result;
            }

            /// <summary>
            /// Three-way merge of the regular ruler guides of the default view definitions into
            /// target. Value changes, additions and removals made in source relative to baseline
            /// are applied to target, and each kind that changes anything sets the a0Fb flag.
            /// </summary>
            private static void MergeRulerGuides(object result, object target, object baseline, object source) {
                BYW.RulerGuideSpecification baselineGuides = ((VJc.ProjectDocument)(baseline)).DefaultViewDefinitions;
                BYW.RulerGuideSpecification sourceGuides = ((VJc.ProjectDocument)(source)).DefaultViewDefinitions;
                BYW.RulerGuideSpecification targetGuides = ((VJc.ProjectDocument)(target)).DefaultViewDefinitions;
                System.Collections.Generic.List<rYS.RulerGuideInfo> added = new System.Collections.Generic.List<rYS.RulerGuideInfo>();
                System.Collections.Generic.IEnumerator<TYi.RulerGuide> guides = Guides.GuideExtensions.Regular(sourceGuides.RulerGuides).GetEnumerator();
                try {
                    while (guides.MoveNext()) {
                        TYi.RulerGuide guide = guides.Current;
                        // A guide in both source and target takes the source value only when
                        // baseline has it and the source changed it. If baseline lacks it, target
                        // keeps its own value.
                        if ((targetGuides.HasRulerGuide(guide.RulerGuideId) == true)) {
                            if ((baselineGuides.HasRulerGuide(guide.RulerGuideId) == true)) {
                                TYi.RulerGuide baselineGuide = baselineGuides.GetRulerGuideById(guide.RulerGuideId);
                                if ((guide.Value != baselineGuide.Value)) {
                                    targetGuides.GetRulerGuideById(guide.RulerGuideId).Value = guide.Value;
                                    ((OBr.ChangeSet)(result)).a0Fb(true);
                                }
                            }
                        }
                        else {
                            // The view set is resolved in source and the view in target, both from
                            // the guide's AdaptiveViewSetId.
                            gmu.Cmq viewSet = ((wxsG.ixs8)(source)).KmTz(guide.AdaptiveViewSetId);
                            Jm8.Pma view = ((wxsG.ixs8)(target)).qm0h(guide.AdaptiveViewSetId, guide.ViewId, null);
                            // A guide target lacks is recreated only if it is new in source or its
                            // value differs from baseline. A guide target removed that source left
                            // unchanged stays removed.
                            if (((baselineGuides.HasRulerGuide(guide.RulerGuideId) == false) 
                                        || (baselineGuides.GetRulerGuideById(guide.RulerGuideId).Value != guide.Value)))
                                added.Add(new rYS.RulerGuideInfo(guide.RulerGuideId, viewSet, view, guide.Orientation, guide.Value, guide.Locked, true));
                        }
                    }
                }
                finally {
                    if ((guides != null)) {
                        guides.Dispose();
                    }
                }
                // New guides are created in one CreateAndAddRulerGuides call after the source
                // guides have been enumerated.
                if ((added.Count > 0)) {
                    targetGuides.CreateAndAddRulerGuides(added);
                    ((OBr.ChangeSet)(result)).a0Fb(true);
                }
                System.Collections.Generic.List<TYi.RulerGuide> removed = new System.Collections.Generic.List<TYi.RulerGuide>();
                // Baseline guides that IsJustAdded rejects are checked for removal.
                guides = Wgh.zgc.aTu2<TYi.RulerGuide>(baselineGuides.RulerGuides, new YgM.igb<TYi.RulerGuide, bool>(baselineGuides.IsJustAdded)).GetEnumerator();
                try {
                    while (guides.MoveNext()) {
                        TYi.RulerGuide guide = guides.Current;
                        // A guide goes only when source dropped it and target still has it. Its
                        // target instance is collected, and RemoveRulerGuides removes the whole
                        // list after enumeration.
                        if (((sourceGuides.HasRulerGuide(guide.RulerGuideId) == false) 
                                    && (targetGuides.HasRulerGuide(guide.RulerGuideId) == true)))
                            removed.Add(targetGuides.GetRulerGuideById(guide.RulerGuideId));
                    }
                }
                finally {
                    if ((guides != null)) {
                        guides.Dispose();
                    }
                }
                if ((removed.Count > 0)) {
                    targetGuides.RemoveRulerGuides(removed);
                    ((OBr.ChangeSet)(result)).a0Fb(true);
                }
            }

            /// <summary>
            /// IsModified compares current's adaptive view sets with baseline's using CspY, and the
            /// result is passed to K0Fo.
            /// </summary>
            private void UpdateAdaptiveViewSets(OBr.ChangeSet result, wxsG.ixs8 current, wxsG.ixs8 baseline, wxsG.ixs8 saved) {
                Dop.Y9a.apg closure = new Dop.Y9a.apg();
                closure.dDocTemp = saved;
                result.K0Fo(this.IsModified<gmu.Cmq>(Wgh.zgc.ITqD<gmu.Cmq>(current.AdaptiveViewSets), Wgh.zgc.ITqD<gmu.Cmq>(baseline.AdaptiveViewSets), new bgW.igS<gmu.Cmq, gmu.Cmq, bool>(gmu.Cmq.CspY)));
                // When X0F7 reports true, saved's view sets are replaced as a whole by current's
                // sets, each mapped through the closure's jeu, which holds saved. Saved's own
                // changes to view sets are not merged in.
                if ((result.X0F7() == true))
                    closure.dDocTemp.AdaptiveViewSets = Wgh.zgc.Select<gmu.Cmq, gmu.Cmq>(current.AdaptiveViewSets, new YgM.igb<gmu.Cmq, gmu.Cmq>(closure.jeu));
            }

            /// <summary>
            /// Combines source, target and baseline adaptive view sets through lvWF, which receives
            /// a Guid key selector and the CspY comparison, and assigns the returned sets to
            /// target.
            /// </summary>
            private void MergeAdaptiveViewSets(wxsG.ixs8 source, wxsG.ixs8 target, wxsG.ixs8 baseline) {
                System.Collections.Generic.List<gmu.Cmq> sourceSets = Wgh.zgc.ITqD<gmu.Cmq>(source.AdaptiveViewSets);
                System.Collections.Generic.List<gmu.Cmq> targetSets = Wgh.zgc.ITqD<gmu.Cmq>(target.AdaptiveViewSets);
                System.Collections.Generic.List<gmu.Cmq> baselineSets = Wgh.zgc.ITqD<gmu.Cmq>(baseline.AdaptiveViewSets);
                // The key selector delegate is created once and cached in the static aon.jan
                // field. Later calls reuse the cached delegate.
                YgM.igb<gmu.Cmq, System.Guid> keySelector = Dop.Y9a.aon.jan;
                if ((keySelector == null)) {
                    keySelector = new YgM.igb<gmu.Cmq, System.Guid>(Dop.Y9a.aon.izg.jcb);
                    Dop.Y9a.aon.jan = keySelector;
                }
                target.AdaptiveViewSets = this.lvWF<gmu.Cmq, System.Guid>(sourceSets, targetSets, baselineSets, target, keySelector, new bgW.igS<gmu.Cmq, gmu.Cmq, bool>(gmu.Cmq.CspY));
            }
        }
    }
}
