/*
 * Within the nested class n10V of IymE, this code finds package-store entries that have no package
 * in the owner's document, returns filtered views of the A1ZV values, and runs a three-way merge
 * of design documents. SyncDesignDocument drives the merge. It loads a working copy and a
 * reference copy from store M1XG unless they are passed in, and compares their sitemaps and
 * package trees with the current document's. It reports each result list through a1WI, then
 * reconciles package ids, root ids, settings and updated packages inside the current document.
 * Last, it hands the current document back to the owner with a Refresh action. Delegates built
 * from aod.isd are cached in static fields of aod on first use and reused after that.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Quaratia.DocumentModel.Saving;

namespace Jymw
{
    public partial class IymE : BODs.jODF, IDisposable
    {
        public partial class n10V
        {
            /// <summary>
            /// Returns the full path arrays of store entries from M1XG that pass the iuv delegate
            /// and two name checks, and whose path maps through DOdO to a Guid for which the
            /// owner's document gODS returns null. Paths keep enumeration order, and the list is
            /// empty when nothing qualifies.
            /// </summary>
            private List<string[]> NewLocationsList()
            {
                List<string[]> newLocationsList = new List<string[]>();
                IEnumerable<PackageStore.Entries.EntryInfo> sitemap = M1XG().Items;
                // The delegate is created from aod.isd.iuv only while aod.itc is null and is
                // stored there. Later calls reuse the same instance.
                LVaf.gVah<PackageStore.Entries.EntryInfo, bool> filter = IymE.n10V.aod.itc;
                if (filter == null)
                {
                    filter = new LVaf.gVah<PackageStore.Entries.EntryInfo, bool>(IymE.n10V.aod.isd.iuv);
                    IymE.n10V.aod.itc = filter;
                }
                // The enumerator is driven by hand inside try/finally, so it is disposed even when
                // the loop body throws.
                IEnumerator<PackageStore.Entries.EntryInfo> enumerator = eVaz.mVap.CVkx<PackageStore.Entries.EntryInfo>(sitemap, filter).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        PackageStore.Entries.EntryInfo packageFolderEntry = enumerator.Current;
                        // The prefix from ULf1(372490) is joined to the last path segment. The
                        // resulting name is used only for the IVRU test against xO79.
                        string name = string.Concat(lLQ0.ELQe.ULf1(372490), eVaz.mVap.Last<string>((IList<string>)packageFolderEntry.Key.Path));
                        // An entry is skipped when IVRU matches the prefixed name, or when its
                        // last segment ends with the ULf1(207240) suffix.
                        if (!eVaz.mVap.IVRU<string>(OOa2.PackageContext.xO79, name) && !eVaz.mVap.Last<string>((IList<string>)packageFolderEntry.Key.Path).EndsWith(lLQ0.ELQe.ULf1(207240)))
                        {
                            // new Guid throws FormatException when the string from DOdO is not in
                            // a Guid format, and that exception leaves this method after the
                            // finally block runs.
                            Guid key = new Guid(JOtS.NOtZ.DOdO(packageFolderEntry.Key.Path));
                            if (this.owner.gyor().gODS(key) == null)
                            {
                                // The whole path array is kept, not the parsed Guid, so callers
                                // get store locations.
                                newLocationsList.Add(packageFolderEntry.Key.Path);
                            }
                        }
                    }
                }
                finally
                {
                    if (!(enumerator is null))
                    {
                        enumerator.Dispose();
                    }
                }
                return newLocationsList;
            }

            /// <summary>
            /// Unwraps both keys to their path arrays so the work goes through MovePackagePath.
            /// </summary>
            private void MovePackage(PackageStore.Keys.KeyData oldpath, PackageStore.Keys.KeyData newpath)
            {
                MovePackagePath(oldpath.Path, newpath.Path);
            }

            private void MovePackagePath(string[] oldpath, string[] newpath)
            {
                // The path arrays are cast back to KeyData and passed to KeyHelper.CopyEntry on
                // store M1XG, with oldpath as source and newpath as destination.
                PackageStore.Extensions.KeyHelper.CopyEntry(M1XG(), (PackageStore.Keys.KeyData)oldpath, (PackageStore.Keys.KeyData)newpath);
            }

            /// <summary>
            /// When LoadLatestLibrary is true, y10a(true, null) runs before A1ZV.Values is read, so
            /// whatever it changes in A1ZV shows in the result. The values then go to CVkx with the
            /// iuw delegate cached in aod.itd.
            /// </summary>
            public IEnumerable<CyeG.Rye3> S1Wa(bool LoadLatestLibrary)
            {
                if (LoadLatestLibrary)
                {
                    y10a(true, null);
                }
                Dictionary<Guid, CyeG.Rye3>.ValueCollection values = A1ZV.Values;
                LVaf.gVah<CyeG.Rye3, bool> test = IymE.n10V.aod.itd;
                if (test == null)
                {
                    test = new LVaf.gVah<CyeG.Rye3, bool>(IymE.n10V.aod.isd.iuw);
                    IymE.n10V.aod.itd = test;
                }
                return eVaz.mVap.CVkx<CyeG.Rye3>(values, test);
            }

            /// <summary>
            /// Same steps as S1Wa, but with the iux delegate cached in aod.itf.
            /// </summary>
            public IEnumerable<CyeG.Rye3> e1Wk(bool LoadLatestLibrary)
            {
                if (LoadLatestLibrary)
                {
                    y10a(true, null);
                }
                Dictionary<Guid, CyeG.Rye3>.ValueCollection values = A1ZV.Values;
                LVaf.gVah<CyeG.Rye3, bool> test = IymE.n10V.aod.itf;
                if (test == null)
                {
                    test = new LVaf.gVah<CyeG.Rye3, bool>(IymE.n10V.aod.isd.iux);
                    IymE.n10V.aod.itf = test;
                }
                return eVaz.mVap.CVkx<CyeG.Rye3>(values, test);
            }

            /// <summary>
            /// Same steps as S1Wa, but with the iuy delegate cached in aod.itg.
            /// </summary>
            public IEnumerable<CyeG.Rye3> S1W7(bool LoadLatestLibrary)
            {
                if (LoadLatestLibrary)
                {
                    y10a(true, null);
                }
                Dictionary<Guid, CyeG.Rye3>.ValueCollection values = A1ZV.Values;
                LVaf.gVah<CyeG.Rye3, bool> test = IymE.n10V.aod.itg;
                if (test == null)
                {
                    test = new LVaf.gVah<CyeG.Rye3, bool>(IymE.n10V.aod.isd.iuy);
                    IymE.n10V.aod.itg = test;
                }
                return eVaz.mVap.CVkx<CyeG.Rye3>(values, test);
            }

            /// <summary>
            /// Does no work itself. It returns an aop object carrying this instance in ixh and the
            /// flag in ixg, and aop decides what is produced and when.
            /// </summary>
            public IEnumerable<CyeG.Rye3> s1WD(bool loadLatest)
            {
                IymE.n10V.aop iterator = new IymE.n10V.aop(-2);
                iterator.ixh = this;
                iterator.ixg = loadLatest;
                return iterator;
            }

            public bool D1WC(Guid packageId)
            {
                return true;
            }

            public IEnumerable<Guid> S1WR()
            {
                return null;
            }

            /// <summary>
            /// Returns true only when Syev, Gyee and xyed are all false on the cast object. A p
            /// that is not a CyeG.Rye3 throws InvalidCastException.
            /// </summary>
            private static bool IsUnchangedMaster(object p)
            {
                CyeG.Rye3 master = (CyeG.Rye3)p;
                if (master.Syev())
                {
                    return false;
                }
                if (master.Gyee())
                {
                    return false;
                }
                return !master.xyed();
            }

            public static void E1WP(object documentCreate, object missingLanguagePackages)
            {
            }

            /// <summary>
            /// Merges working (source) into the owner's current document (target), using reference
            /// as the common base. If workingDoc or refDoc is null, the document is loaded from
            /// m1ZN.Path or m1Zg.Path in M1XG. Both working and reference are disposed at the end,
            /// including any passed in by the caller, so callers must not use them afterwards.
            /// </summary>
            private void SyncDesignDocument(zVPW.PVPe<Guid> checkedOutPagesMasters, IEnumerable<Guid> updatedPackages, dIDy.DesignDocument workingDoc = null, dIDy.DesignDocument refDoc = null)
            {
                // The aos object holds checkedOutPagesMasters, and the later steps read the set
                // through it. The same object also supplies the ixn delegate applied to
                // updatedPackages.
                IymE.n10V.aos closure = new IymE.n10V.aos();
                closure.checkedOutPagesMasters = checkedOutPagesMasters;
                // A10A is called with ULf1(372506) here and with ULf1(372594) as the last step,
                // bracketing the whole sync.
                A10A(lLQ0.ELQe.ULf1(372506));
                dIDy.DesignDocument currentDoc = this.owner.gyor();
                // The sitemap and package tree are copied before any merge step touches
                // currentDoc. GetAddedPackages inserts nodes into currentDoc first, so
                // GetMovedPackages and X1Xg get these copies as the pre-merge target state.
                ay9O.Ry9U sitemapCopy = (ay9O.Ry9U)currentDoc.Sitemap.Copy();
                IyyN.Byyg mastersCopy = (IyyN.Byyg)currentDoc.GetPackageTree().Copy();
                dIDy.DesignDocument working = workingDoc ?? LoadDesignDocFromPath(m1ZN.Path, M1XG());
                dIDy.DesignDocument reference = refDoc ?? LoadDesignDocFromPath(m1Zg.Path, M1XG());

                // Argument order is source, target, base throughout: working, then currentDoc,
                // then reference.
                List<Guid> addedPages = GetAddedPackages(working.Sitemap, currentDoc.Sitemap, reference.Sitemap);
                List<Guid> movedPages = GetMovedPackages(working.Sitemap, currentDoc.Sitemap, sitemapCopy, reference.Sitemap, closure.checkedOutPagesMasters, false);
                List<Guid> removedPages = new List<Guid>((IEnumerable<Guid>)X1Xg(working.Sitemap, currentDoc.Sitemap, sitemapCopy, reference.Sitemap, closure.checkedOutPagesMasters));
                IEnumerable<Guid> renamedPages = X1Xc(working.Sitemap, currentDoc.Sitemap, reference.Sitemap);
                List<Guid> addedMasters = GetAddedPackages(working.GetPackageTree(), currentDoc.GetPackageTree(), reference.GetPackageTree());
                List<Guid> movedMasters = GetMovedPackages(working.GetPackageTree(), currentDoc.GetPackageTree(), mastersCopy, reference.GetPackageTree(), closure.checkedOutPagesMasters, false);
                List<Guid> removedMasters = new List<Guid>((IEnumerable<Guid>)X1Xg(working.GetPackageTree(), currentDoc.GetPackageTree(), mastersCopy, reference.GetPackageTree(), closure.checkedOutPagesMasters));
                IEnumerable<Guid> renamedMasters = X1Xc(working.GetPackageTree(), currentDoc.GetPackageTree(), reference.GetPackageTree());

                // One a1WI call per list, with its action kind. Page lists come before master
                // lists, and the first call passes an empty list with StatusChanged.
                a1WI(new List<Guid>(), TeamPackageAction.StatusChanged);
                a1WI(addedPages, TeamPackageAction.Added);
                a1WI(movedPages, TeamPackageAction.Moved);
                a1WI(removedPages, TeamPackageAction.Removed);
                a1WI(renamedPages, TeamPackageAction.Rename);
                a1WI(addedMasters, TeamPackageAction.Added);
                a1WI(movedMasters, TeamPackageAction.Moved);
                a1WI(removedMasters, TeamPackageAction.Removed);
                a1WI(renamedMasters, TeamPackageAction.Rename);

                // These id sets are built after the tree merges above, so they reflect the
                // documents as those steps left them.
                zVPW.PVPe<Guid> workingPackages = new zVPW.PVPe<Guid>(working.GetPackageIds());
                zVPW.PVPe<Guid> currentPackages = new zVPW.PVPe<Guid>(currentDoc.GetPackageIds());
                zVPW.PVPe<Guid> referencePackages = new zVPW.PVPe<Guid>(reference.GetPackageIds());
                // Holds the ids from GetSitemapPackageId, GetMastersPackageId and GetPrototypesPackageId that differ from the base on either side.
                // These ids bypass the normal keep/remove rules below.
                zVPW.PVPe<Guid> changedPackages = new zVPW.PVPe<Guid>();
                // A root id (sitemap, masters or prototypes) counts as changed when either side
                // differs from the base. In that case the side's own id goes into changedPackages.
                if (currentDoc.GetSitemapPackageId() != reference.GetSitemapPackageId())
                {
                    changedPackages.Add(currentDoc.GetSitemapPackageId());
                }
                if (currentDoc.GetMastersPackageId() != reference.GetMastersPackageId())
                {
                    changedPackages.Add(currentDoc.GetMastersPackageId());
                }
                if (currentDoc.GetPrototypesPackageId() != reference.GetPrototypesPackageId())
                {
                    changedPackages.Add(currentDoc.GetPrototypesPackageId());
                }
                if (working.GetSitemapPackageId() != reference.GetSitemapPackageId())
                {
                    changedPackages.Add(working.GetSitemapPackageId());
                }
                if (working.GetMastersPackageId() != reference.GetMastersPackageId())
                {
                    changedPackages.Add(working.GetMastersPackageId());
                }
                if (working.GetPrototypesPackageId() != reference.GetPrototypesPackageId())
                {
                    changedPackages.Add(working.GetPrototypesPackageId());
                }

                // Packages present in working fall into one of two cases. If neither current nor
                // reference has the package, it is new on the working side and is copied in. If
                // reference has it but current does not, current dropped it, and it is re-added
                // only for a changed root id or when J10B(id).Syev() is true. Packages current
                // already holds are left alone here.
                foreach (Guid id in workingPackages)
                {
                    if (!currentPackages.Contains(id) && !referencePackages.Contains(id))
                    {
                        currentDoc.AddPackageId(id);
                        // Copy is given currentDoc, so the new package belongs to the target
                        // document. It is then registered with yODa after its id is added.
                        uOlo.mOlh copy = (uOlo.mOlh)working.gODS(id).Copy((cOam.GOad)currentDoc);
                        currentDoc.yODa(copy);
                    }
                    else if (!currentPackages.Contains(id) && referencePackages.Contains(id))
                    {
                        // The copy is made before the checks, so it is discarded when neither
                        // condition holds. Example: an id in working and reference, missing from
                        // current, not a root id, and with Syev false stays out of current.
                        uOlo.mOlh copy = (uOlo.mOlh)working.gODS(id).Copy((cOam.GOad)currentDoc);
                        if (changedPackages.Contains(id))
                        {
                            currentDoc.AddPackageId(id);
                            currentDoc.yODa(copy);
                        }
                        else if (J10B(id).Syev())
                        {
                            currentDoc.AddPackageId(id);
                            currentDoc.yODa(copy);
                        }
                    }
                }
                // A package is removed from current only when all four conditions hold: working
                // dropped it, the base had it, it is not checked out, and it is not a changed root
                // id. A package that is checked out survives even though working removed it.
                foreach (Guid id in currentPackages)
                {
                    if (!workingPackages.Contains(id) && referencePackages.Contains(id) && !closure.checkedOutPagesMasters.Contains(id) && !changedPackages.Contains(id))
                    {
                        currentDoc.RemovePackage(id);
                    }
                }

                // Each root id follows working only when current still matches the base. Example:
                // reference A, current A, working B sets current to B. Reference A, current C,
                // working B keeps C.
                if (currentDoc.GetSitemapPackageId() == reference.GetSitemapPackageId())
                {
                    currentDoc.SetSitemapPackageId(working.GetSitemapPackageId());
                }
                if (currentDoc.GetMastersPackageId() == reference.GetMastersPackageId())
                {
                    currentDoc.SetMastersPackageId(working.GetMastersPackageId());
                }
                if (currentDoc.GetPrototypesPackageId() == reference.GetPrototypesPackageId())
                {
                    currentDoc.SetPrototypesPackageId(working.GetPrototypesPackageId());
                }
                // The remaining merges take the same source, target, base order, and all of them
                // run after the package and root-id merge.
                MergeAdaptiveViewSets(working, currentDoc, reference);
                MergeStyleSheets(working, currentDoc, reference);
                MergeAnnotations(working, currentDoc, reference);
                MergeGlobalVariables(working, currentDoc, reference);
                SyncRulerGuides(working, currentDoc, reference);
                E1WP(reference, lLQ0.ELQe.ULf1(372546));
                // Only updated packages that pass closure.ixn are copied. The list
                // CopyUpdatedPackages returns is not used here.
                IEnumerable<Guid> packagesToCopy = eVaz.mVap.CVkx<Guid>(updatedPackages, new LVaf.gVah<Guid, bool>(closure.ixn));
                CopyUpdatedPackages(packagesToCopy, working, currentDoc, reference);
                X1Wy(currentDoc, z1Zx.Path, this.owner.GyhJ().NOwT());
                // The name is read before xyml and written back to whatever gyor() returns
                // afterwards, so the refresh does not change the document name.
                string name = this.owner.gyor().Name;
                this.owner.xyml(currentDoc, DocumentChangeAction.Refresh, true, false);
                this.owner.gyor().Name = name;
                working.Dispose();
                reference.Dispose();
                A10A(lLQ0.ELQe.ULf1(372594));
            }

            /// <summary>
            /// Merges ruler guides from sourceDoc into targetDoc in two passes, comparing each
            /// against referenceDoc. Only Value is merged for guides that already exist, so
            /// Orientation and Locked on existing target guides are not updated.
            /// </summary>
            private void SyncRulerGuides(dIDy.DesignDocument sourceDoc, dIDy.DesignDocument targetDoc, dIDy.DesignDocument referenceDoc)
            {
                IysG.pys3 sourceGuides = sourceDoc.GetSettings();
                IysG.pys3 targetGuides = targetDoc.GetSettings();
                IysG.pys3 referenceGuides = referenceDoc.GetSettings();

                List<VysV.Fysc> addedGuides = new List<VysV.Fysc>();
                foreach (MelsaVan.Project.PageGuides.RulerGuide guide in sourceGuides.RysK())
                {
                    // A guide is new only when neither target nor reference has its id. A guide
                    // the target removed still exists in reference, so it is not brought back.
                    if (targetGuides.yys0(guide.RulerGuideId) || referenceGuides.yys0(guide.RulerGuideId))
                    {
                        continue;
                    }
                    // View set and view are looked up in targetDoc by the source guide's ids, so
                    // the new guide points at the target's objects.
                    iOnT.AdaptiveViewSet viewSet = targetDoc.FODE(guide.AdaptiveViewSetId);
                    COnD.eOn7 view = targetDoc.sODd(guide.AdaptiveViewSetId, guide.ViewId, null);
                    addedGuides.Add(new VysV.Fysc(guide.RulerGuideId, viewSet, view, guide.Orientation, guide.Value, guide.Locked, true));
                }
                // New guides are added in a single jyso call, and only when there is at least one.
                if (addedGuides.Count > 0)
                {
                    targetGuides.jyso(addedGuides);
                }

                List<MelsaVan.Project.PageGuides.RulerGuide> removedGuides = new List<MelsaVan.Project.PageGuides.RulerGuide>();
                // Only guides that reference also has, and whose Value the target has not changed
                // from the reference, follow the source. Guides the target edited keep their
                // value. Example: reference 100, target 100, source 140 makes the target 140.
                // Reference 100, target 120 leaves 120.
                foreach (MelsaVan.Project.PageGuides.RulerGuide guide in targetGuides.RysK())
                {
                    if (!referenceGuides.yys0(guide.RulerGuideId))
                    {
                        continue;
                    }
                    MelsaVan.Project.PageGuides.RulerGuide referenceGuide = referenceGuides.RysW(guide.RulerGuideId);
                    if (guide.Value != referenceGuide.Value)
                    {
                        continue;
                    }
                    if (sourceGuides.yys0(guide.RulerGuideId))
                    {
                        MelsaVan.Project.PageGuides.RulerGuide sourceGuide = sourceGuides.RysW(guide.RulerGuideId);
                        // Assigns straight onto the guide object that RysK returned for the
                        // target.
                        guide.Value = sourceGuide.Value;
                    }
                    else
                    {
                        // The source deleted the guide while the target left it untouched, so it
                        // is removed from the target. Removal goes through one Gysv call after the
                        // loop.
                        removedGuides.Add(guide);
                    }
                }
                if (removedGuides.Count > 0)
                {
                    targetGuides.Gysv(removedGuides);
                }
            }

            /// <summary>
            /// Maps each id through closure.ixo and then closure.ixp, keeps the pairs accepted by
            /// the cached ive delegate, and selects a package from each with the cached ivf
            /// delegate. lVD1 fixes the list before the loop changes dDocTarget. Returns the
            /// selected packages, not the copies added to the target.
            /// </summary>
            private IEnumerable<uOlo.mOlh> CopyUpdatedPackages(IEnumerable<Guid> packageIds, dIDy.DesignDocument dDocSrc, dIDy.DesignDocument dDocTarget, dIDy.DesignDocument referenceDoc)
            {
                IymE.n10V.aot closure = new IymE.n10V.aot();
                closure.dDocSrc = dDocSrc;
                closure.dDocTarget = dDocTarget;
                IEnumerable<agt<Guid, uOlo.mOlh>> idsWithPackages = eVaz.mVap.Select<Guid, agt<Guid, uOlo.mOlh>>(packageIds, new LVaf.gVah<Guid, agt<Guid, uOlo.mOlh>>(closure.ixo));
                IEnumerable<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>> pairs = eVaz.mVap.Select<agt<Guid, uOlo.mOlh>, agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>>(idsWithPackages, new LVaf.gVah<agt<Guid, uOlo.mOlh>, agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>>(closure.ixp));
                LVaf.gVah<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>, bool> filter = IymE.n10V.aod.itn;
                if (filter == null)
                {
                    filter = new LVaf.gVah<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>, bool>(IymE.n10V.aod.isd.ive);
                    IymE.n10V.aod.itn = filter;
                }
                IEnumerable<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>> filteredPairs = eVaz.mVap.CVkx<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>>(pairs, filter);
                LVaf.gVah<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>, uOlo.mOlh> selector = IymE.n10V.aod.ito;
                if (selector == null)
                {
                    selector = new LVaf.gVah<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>, uOlo.mOlh>(IymE.n10V.aod.isd.ivf);
                    IymE.n10V.aod.ito = selector;
                }
                List<uOlo.mOlh> packages = eVaz.mVap.lVD1<uOlo.mOlh>(eVaz.mVap.Select<agu<agt<Guid, uOlo.mOlh>, uOlo.mOlh>, uOlo.mOlh>(filteredPairs, selector));
                foreach (uOlo.mOlh package in packages)
                {
                    // The copy is made for the target document and replaces the package there
                    // through yODa.
                    uOlo.mOlh copy = (uOlo.mOlh)package.uORh(closure.dDocTarget, false);
                    uOlo.mOlh referencePackage = referenceDoc.gODS(package.PackageId);
                    // When the target's SOlJ value differs from the reference's, the target
                    // changed it, so that value is put onto the copy with QOl2 and survives the
                    // overwrite. Packages absent from reference take the copy's value unchanged.
                    if (referencePackage != null)
                    {
                        uOlo.mOlh targetPackage = closure.dDocTarget.gODS(package.PackageId);
                        if (!targetPackage.SOlJ().Equals(referencePackage.SOlJ()))
                        {
                            copy.QOl2(targetPackage.SOlJ());
                        }
                    }
                    closure.dDocTarget.yODa(copy);
                }
                return packages;
            }

            /// <summary>
            /// Collects ids from the sitemap, the package tree and the package-id list whose J10B
            /// status has iyeZ or LyeQ set. The result is a set, so an id found in more than one
            /// source appears once.
            /// </summary>
            private zVPW.PVPe<Guid> GetFlaggedPackageIds(dIDy.DesignDocument designDoc)
            {
                zVPW.PVPe<Guid> packageIds = new zVPW.PVPe<Guid>();
                foreach (Guid id in designDoc.Sitemap.ly1J())
                {
                    CyeG.Rye3 status = J10B(id);
                    if (status.iyeZ() || status.LyeQ())
                    {
                        packageIds.Add(id);
                    }
                }
                foreach (Guid id in designDoc.GetPackageTree().ly1J())
                {
                    CyeG.Rye3 status = J10B(id);
                    if (status.iyeZ() || status.LyeQ())
                    {
                        packageIds.Add(id);
                    }
                }
                foreach (Guid id in designDoc.GetPackageIds())
                {
                    CyeG.Rye3 status = J10B(id);
                    if (status.iyeZ() || status.LyeQ())
                    {
                        packageIds.Add(id);
                    }
                }
                return packageIds;
            }

            /// <summary>
            /// Reads a design document stored gzip-compressed at curPkgPath in store. The using
            /// blocks close the gzip stream, then the store stream, then the timing scope. The as
            /// cast returns null when kyhH yields a document that is not a DesignDocument.
            /// </summary>
            private dIDy.DesignDocument LoadDesignDocFromPath(string[] curPkgPath, WIxj.HIxT store)
            {
                wORE.RORG document;
                using (BIAq.tIAM.Time(lLQ0.ELQe.ULf1(372642), Array.Empty<object>()))
                {
                    using (Stream packageStream = store.gLD9(curPkgPath))
                    {
                        using (Stream stream = lIcW.StreamExtensions.CreateGZipInput(packageStream))
                        {
                            document = this.owner.kyhH(stream, null, false, null);
                        }
                    }
                }
                return document as dIDy.DesignDocument;
            }

            /// <summary>
            /// Runs AddMissingNodes with an empty exclusion list.
            /// </summary>
            private static List<Guid> GetAddedPackages(object source, object target, object reference)
            {
                return AddMissingNodes(source, target, reference, new List<Guid>());
            }

            /// <summary>
            /// Works out newIds by applying EVkH to the source ids with the target, reference and
            /// excluded id sets in turn. Each new id is then inserted into target under the parent
            /// J1XV finds, and those ids are returned. An id missing from the sourceNodes map
            /// throws KeyNotFoundException.
            /// </summary>
            private static List<Guid> AddMissingNodes(object source, object target, object reference, IEnumerable<Guid> excluded)
            {
                List<Guid> sourceIds = R1WA(source);
                zVPW.PVPe<Guid> targetIds = new zVPW.PVPe<Guid>((IEnumerable<Guid>)R1WA(target));
                zVPW.PVPe<Guid> referenceIds = new zVPW.PVPe<Guid>((IEnumerable<Guid>)R1WA(reference));
                zVPW.PVPe<Guid> excludedIds = new zVPW.PVPe<Guid>(excluded);
                List<Guid> newIds = eVaz.mVap.lVD1<Guid>(eVaz.mVap.EVkH<Guid>(eVaz.mVap.EVkH<Guid>(eVaz.mVap.EVkH<Guid>(sourceIds, targetIds), referenceIds), excludedIds));
                Dictionary<Guid, byyy.NyyI> sourceNodes = cy9b.uy9j.xy9l(source);
                foreach (Guid id in newIds)
                {
                    byyy.NyyI sourceNode = sourceNodes[id];
                    byyy.NyyI targetParent = J1XV(source, target, sourceNode);
                    // A source node at index 0 is placed at OyyA(0) of the target parent. At any
                    // other index the insertion point is JyyO().
                    byyy.NyyI targetNode = sourceNode.IndexInParent != 0 ? targetParent.JyyO() : targetParent.OyyA(0);
                    dIDy.DesignDocument targetDoc = (dIDy.DesignDocument)((wORE.RORG)target).rFrX();
                    dIDy.DesignDocument sourceDoc = (dIDy.DesignDocument)((wORE.RORG)source).rFrX();
                    NyIZ.tyIX folder = ((cy9b.uy9j)source).dy9E(sourceNode) as NyIZ.tyIX;
                    // Folder nodes are recreated as a new tyIX with the same name and id, and no
                    // package is copied for them. Any other node is inserted as its id, and its
                    // package is copied into targetDoc.
                    if (!(folder is null))
                    {
                        NyIZ.tyIX newFolder = new NyIZ.tyIX(((wORE.RORG)target).FORD(), folder.Name);
                        newFolder.FolderId = id;
                        ((cy9b.uy9j)target).KL6B(targetNode, newFolder);
                    }
                    else
                    {
                        ((cy9b.uy9j)target).KL6B(targetNode, (object)id);
                        targetDoc.yODa((uOlo.mOlh)sourceDoc.gODS(id).uORh(targetDoc, false));
                    }
                }
                return newIds;
            }

            /// <summary>
            /// Returns ids whose position differs between source and target. When simpleMode is
            /// false, the U1Xr results come first, and ids for which m1XN reports true against the
            /// targetCopy/reference maps are left out. Only ids also found in reference are
            /// considered, and each candidate must be in targetNodes or the lookup throws.
            /// </summary>
            private static List<Guid> GetMovedPackages(object source, object target, object targetCopy, object reference, zVPW.PVPe<Guid> checkedOutPagesMasters, bool simpleMode)
            {
                List<Guid> sourceIds = R1WA(source);
                zVPW.PVPe<Guid> sourceIdSet = new zVPW.PVPe<Guid>((IEnumerable<Guid>)sourceIds);
                zVPW.PVPe<Guid> referenceIds = new zVPW.PVPe<Guid>((IEnumerable<Guid>)R1WA(reference));
                Dictionary<Guid, byyy.NyyI> sourceNodes = cy9b.uy9j.xy9l(source);
                Dictionary<Guid, byyy.NyyI> targetNodes = cy9b.uy9j.xy9l(target);
                Dictionary<byyy.NyyI, Guid> sourceNodeIds = cy9b.uy9j.vy9a(source);
                Dictionary<byyy.NyyI, Guid> targetNodeIds = cy9b.uy9j.vy9a(target);
                List<Guid> candidates = new List<Guid>();
                List<Guid> movedIds = new List<Guid>();
                if (!simpleMode)
                {
                    movedIds.AddRange((IEnumerable<Guid>)U1Xr(source, target, reference, checkedOutPagesMasters, sourceIdSet, referenceIds, targetNodes, sourceNodeIds, targetNodeIds));
                }
                IymE.n10V.DocumentPackageMaps comparer = new IymE.n10V.DocumentPackageMaps((cy9b.uy9j)targetCopy, (cy9b.uy9j)reference);
                foreach (Guid id in sourceIds)
                {
                    if (simpleMode)
                    {
                        if (referenceIds.Contains(id))
                        {
                            candidates.Add(id);
                        }
                    }
                    else if (referenceIds.Contains(id) && !m1XN(id, comparer))
                    {
                        candidates.Add(id);
                    }
                }
                foreach (Guid id in candidates)
                {
                    byyy.NyyI sourceNode = sourceNodes[id];
                    byyy.NyyI targetNode = targetNodes[id];
                    byyy.NyyI sourceParent = sourceNode.ParentNode;
                    byyy.NyyI targetParent = targetNode.ParentNode;
                    // When both parents have eyyH true, or both have it false with the same parent
                    // id, f1Wz decides and returns the moved ids. Example: a page under folder X
                    // in source and folder Y in target goes to S1Xx and is reported as moved.
                    if (sourceParent.eyyH() == targetParent.eyyH())
                    {
                        if (sourceParent.eyyH() && targetParent.eyyH() || sourceNodeIds[sourceParent] == targetNodeIds[targetParent])
                        {
                            movedIds.AddRange(f1Wz(id, sourceIdSet, sourceNodes, targetNodes, sourceNodeIds, targetNodeIds));
                            continue;
                        }
                    }
                    // S1Xx receives the full source and target trees and node maps, and the
                    // candidate id is always added to movedIds afterwards.
                    S1Xx(id, source, target, sourceIdSet, sourceNodes, targetNodes, sourceNodeIds, targetNodeIds);
                    movedIds.Add(id);
                }
                return movedIds;
            }
        }
    }
}
