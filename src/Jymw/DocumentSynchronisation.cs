/*
 * Keeps a package document store in step with a sync object returned by L1Xf(). It creates team
 * project files (S10o, GetTeamProject), commits chosen packages (Commit with P10Q) and runs
 * updates (V10S). u10v and q10n work out which related packages go along with a set of ids.
 * Background writes go from A100 into the shared pendingWrites queue; l10X starts b10Z, which
 * drains that queue through O10W with at most ten tasks in pendingTasks, while F10e waits on the
 * t1ZY flag. cachedStatuses is cleared whenever the primary handle is torn down or the sync state
 * is rebuilt.
 */
using Quaratia.Platform;
using byyy;
using Fyv4;
using Iyv3;
using lLQ0;
using uOlo;
using Accounts;
using zVPW;

namespace Jymw
{
 using System;

 using System.Collections.Generic;

 using System.IO;

 using System.Threading;

 using System.Threading.Tasks;

 using System.Text.Json;

  public partial class IymE
 {
  #region n10V
  public partial class n10V
  {
   #region w103

   /// <summary>
   /// Does nothing without an open store. Otherwise it resets the sync object before closing the
   /// store with false, then clears the store reference and currentText so later calls see no open
   /// document.
   /// </summary>
   public void w103()
   {
    if (M1XG() == null)
     return;

    JOtS.NOtZ sync = L1Xf();
    if (sync != null)
     sync.Reset();

    M1XG().Close(false);
    u10y();
    h1XE(null);
    currentText = null;
   }

   #endregion

   #region p10G
   /// <summary>
   /// Event handler that passes e.Value to bFxM between Stop and Start on primaryHandle. The null
   /// check matters because T10E sets primaryHandle to null.
   /// </summary>
   private void p10G(System.Object sender, V15o.N15m<System.Int32> e)
   {
    if (primaryHandle == null)
     return;

    primaryHandle.Stop();
    primaryHandle.bFxM(e.Value);
    primaryHandle.Start();
   }
   #endregion

   /// <summary>
   /// The primary handle is disposed and nulled, and cachedStatuses is cleared, only when it
   /// exists; p10G is then given to the sync object's zOmY. The secondary handle is stopped, l10X
   /// is passed to JFxL, and then it is disposed.
   /// </summary>
   public void T10E()
  {
   if (primaryHandle != null)
   {
    primaryHandle.Dispose();
    primaryHandle = null;
    cachedStatuses.Clear();
    this.L1Xf().zOmY(this.p10G);
   }

   if (secondaryHandle != null)
   {
    secondaryHandle.Stop();
    secondaryHandle.JFxL(l10X);
    secondaryHandle.Dispose();
   }
  }
  
  #region f1XZ
  public System.Boolean f1XZ()
  {
   return this.d1ZH;
  }
  #endregion

  #region M1XS
  public void M1XS(System.Boolean value)
  {
   d1ZH = value;
  }
  #endregion

  /// <summary>
  /// Returns when j1Xh() is true, when i1Z9 is set, or when the d1ZH flag (f1XZ) is set. Otherwise
  /// i10t runs on a task that is not awaited, so the caller never sees its errors.
  /// </summary>
  private void R10w(System.Object sender, System.EventArgs e)
  {
   if (this.j1Xh())
    return;

   if (i1Z9)
    return;

   if (!this.f1XZ())
    Task.Factory.StartNew(i10t);
  }

  /// <summary>
  /// When an earlier run failed (O1Zj) and nOds() holds, the status cache is cleared and B10j is
  /// fed DOmT() before the store is saved. OnSwitchCompleted is chained only when aOdF returns a
  /// task. Any exception is swallowed and sets O1Zj, so the next run takes that rebuild path.
  /// </summary>
  private void i10t()
  {
   try
   {
    if (O1Zj && this.L1Xf().nOds())
    {
     cachedStatuses.Clear();
     B10j(L1Xf().DOmT());
    }

    Task<bool> saveTask = L1Xf().aOdF();
    if (saveTask != null)
     saveTask.ContinueWith(OnSwitchCompleted);

    M1XG().Save();
   }
   catch (Exception)
   {
    O1Zj = true;
   }
  }

  /// <summary>
  /// Cache first, J10B otherwise; J10B's result is not stored in cachedStatuses here.
  /// </summary>
  public CyeG.Rye3 L10d(System.Guid packageId)
  {
   CyeG.Rye3 status;
   if (cachedStatuses.TryGetValue(packageId, out status))
    return status;

   return this.J10B(packageId);
  }


  public Quaratia.Platform.IconModifierType q10m(System.Guid packageId)
  {
   return L10d(packageId).Syew();
  }

  #region n10h 
  /// <summary>
  /// When tyeh() is true, the id comes from nyez().KOhQ(); otherwise it comes from
  /// nyez().OOh5().rOoD(). If S1pz has no entry for the id, a new bUEH is filled through eUEn from
  /// the matching branch, so info is never null. The pair is then passed to kOtp before returning.
  /// </summary>
  public (System.Guid, yUET.bUEH) n10h(System.Guid packageId)
  {
   CyeG.Rye3 status;
   if (cachedStatuses.TryGetValue(packageId, out status) == false)
    status = J10B(packageId);

   System.Guid id;
   yUET.bUEH info;
   if (status.tyeh())
   {
    id = status.nyez().KOhQ();
    yUET.bUEH found = Y1pD.T1p7.S1pz(id);
    if (found == null)
    {
     found = new yUET.bUEH();
     found.eUEn(status.nyez().QOhm());
    }
    info = found;
   }
   else
   {
    id = status.nyez().OOh5().rOoD();
    yUET.bUEH found = Y1pD.T1p7.S1pz(id);
    if (found == null)
    {
     found = new yUET.bUEH();
     found.eUEn(status.nyez().OOh5().TOoa());
    }
    info = found;
   }

   L1Xf().kOtp(id, info.FUEd());

   return (id, info);
  }
  #endregion


  #region S10o
  /// <summary>
  /// The file name is projectName plus the suffix nOd2 gives for fileType, and File.Create
  /// overwrites any existing file. The store is registered through h1XE before it is used. The
  /// return statement reads currentText before the finally block runs, so the path is returned even
  /// though finally then clears currentText and the store reference.
  /// </summary>
  public System.String S10o(System.String projectName, System.String workspaceName, System.String folder, Quaratia.Platform.ShortcutFileType fileType, LoginAccount login, System.String shortcut = null)
  {
   FynD.Hyn7 settings = new FynD.Hyn7(this.owner.gyor());
   settings.fyn5(projectName);
   settings.WorkspaceName = workspaceName;
   settings.lyeO(fileType);

   this.y1Xd(settings);
   try
   {
    currentText = System.IO.Path.Combine(folder, projectName + JOtS.NOtZ.nOd2(fileType));
    WIxj.HIxT store = new WIxj.HIxT(System.IO.File.Create(currentText), Quaratia.IO.AccessMode.ReadWrite, true);
    this.h1XE(store);

    using (store)
    {
     using (L1Xf().mOtP())
     {
      this.L1Xf().eOdr(this.M1XG(), login, shortcut);

      this.owner.tym0(System.EventArgs.Empty);
      e1Xt().DocumentSettings = this.owner.DocumentSettings;

      this.owner.UyhY();
      SaveDesignDocument();
      this.owner.Oyhm(true);
      this.owner.gymD();
      b1WG();
      P1W1();

      // The second format argument is ULf1(369774) only for TeamLib; for every other type it is an
      // empty string.
      string message = AIVB.sIVi.CIVm(ELQe.ULf1(369698), new object[] { projectName, (fileType == Quaratia.Platform.ShortcutFileType.TeamLib ? ELQe.ULf1(369774) : "") });
      L1Xf().Commit(M1XG(), message, default(System.Nullable<System.Int32>), (System.String)null);

      C1WL(true);
     }
    }

    return currentText;
   }
   finally
   {
    currentText = null;
    this.h1XE(null);
   }
  }
  #endregion


  #region GetTeamProject 
  /// <summary>
  /// Static, with no instance state. The object arguments are cast to string, so a non-string value
  /// throws InvalidCastException. The inner using closes the gzip stream holding the header at
  /// entry x1Z3 before a new sync object runs eOdr on the same store. Finally, entry m1ZN is copied
  /// to t1Zr.
  /// </summary>
  public static void GetTeamProject(object projectName, object workspaceName, object filePath, LoginAccount login = null, System.String shortcut = default(System.String), ShortcutFileType fileType = ShortcutFileType.Unknown)
  {
   FynD.Hyn7 settings = new FynD.Hyn7(null);
   settings.fyn5((System.String)projectName);
   settings.WorkspaceName = (System.String)workspaceName;
   settings.lyeO(fileType);
   
   using (var docStoreFile = new WIxj.HIxT(System.IO.File.Create((System.String)filePath), Quaratia.IO.AccessMode.ReadWrite, true))
   {
    using (Stream stream = lIcW.StreamExtensions.CreateGZipOutput(docStoreFile.nIxn(x1Z3, default(System.Nullable<System.DateTime>))))
    {
     var header = new OOa2.PackageContext(settings, null);
     header.lOke(false);
     header.pOkf(docStoreFile);
     header.QOkN();
     fO0g.YO0r.Save(header, stream);
    }

    JOtS.NOtZ sync = new JOtS.NOtZ();
    using (sync.mOtP())
    {
     sync.eOdr(docStoreFile, login, shortcut);
    }

    PackageStore.Extensions.KeyHelper.CopyEntry(docStoreFile, m1ZN, t1Zr);
   }
  }

  #endregion


  #region Commit
  /// <summary>
  /// SaveDesignDocument runs before the paths are gathered. The m1ZN path is added only when cyv8()
  /// is true. The changeset is serialized with System.Text.Json into the commit call, and C10J gets
  /// the same ids afterwards.
  /// </summary>
  public void Commit(IEnumerable<System.Guid> commitIds, System.String logMessage, byv5 dDocSyncReport, System.Boolean releaseLocalLocks, EyvY changeset)
  {
   A10A(ELQe.ULf1(369796));
   SaveDesignDocument();

   var paths = P10Q(commitIds);

   if (dDocSyncReport.cyv8())
    paths.Add(m1ZN.Path);

   I1WZ();

   L1Xf().Commit(paths, M1XG(), logMessage, releaseLocalLocks, default(System.Nullable<System.Int32>), JsonSerializer.Serialize(changeset));

   V1Wc();
   y10a(false);
   C10J(commitIds);
   A10A(ELQe.ULf1(369842));
  }
  #endregion


  #region P10Q
  /// <summary>
  /// Entries pass the itz filter and are mapped to path arrays by iua once. Each id then gets its
  /// own matcher object capturing that id. A path matched by two ids is therefore added twice.
  /// </summary>
  private System.Collections.Generic.List<System.String[]> P10Q(System.Collections.Generic.IEnumerable<System.Guid> commitIds)
  {
   A10A(ELQe.ULf1(369896));
   List<System.String[]> result = new List<System.String[]>();
   IEnumerable<PackageStore.Entries.EntryInfo> items = this.M1XG().Items;
   var packageItems = eVaz.mVap.CVkx<PackageStore.Entries.EntryInfo>(items, IymE.n10V.aod.isd.itz);

   var itemPaths = eVaz.mVap.lVD1<System.String[]>(eVaz.mVap.Select<PackageStore.Entries.EntryInfo, System.String[]>(packageItems, IymE.n10V.aod.isd.iua));

   foreach (var id in commitIds)
   {
    IymE.n10V.aoe matcher = new IymE.n10V.aoe();
    matcher.id = id;
    result.AddRange(eVaz.mVap.CVkx<System.String[]>(itemPaths, matcher.ivp));
   }
   A10A(ELQe.ULf1(369958));
   return result;
  }
  #endregion

  #region d10f 
  /// <summary>
  /// Passes a copy because u10v appends to the list it receives. That keeps the caller's list
  /// unchanged while its ids are being removed from the result.
  /// </summary>
  private System.Collections.Generic.IEnumerable<System.Guid> d10f(List<System.Guid> ids)
  {
   var result = eVaz.mVap.lVD1<System.Guid>(u10v(new List<System.Guid>(ids)));

   foreach (var id in ids)
    result.Remove(id);

   return result;
  }
  #endregion

  #region u10v 
  private System.Collections.Generic.IEnumerable<System.Guid> u10v(List<System.Guid> ids)
  {
   // Package tree entries overwrite sitemap entries with the same key, so the package tree wins.
   var nodeIds = cy9b.uy9j.vy9a(this.owner.gyor().Sitemap);
   foreach (var entry in cy9b.uy9j.vy9a(this.owner.gyor().GetPackageTree()))
    nodeIds[entry.Key] = entry.Value;

   var nodesById = cy9b.uy9j.xy9l(this.owner.gyor().Sitemap);
   foreach (var entry in cy9b.uy9j.xy9l(this.owner.gyor().GetPackageTree()))
    nodesById[entry.Key] = entry.Value;

   PVPe<System.Guid> candidates = new PVPe<System.Guid>();
   // Candidates are items whose fOl5() equals either of the two values and whose status has Gyee()
   // set.
   foreach (var item in this.owner.gyor().zODK())
   {
    if (item.fOl5() != ELQe.ULf1(12554) && item.fOl5() != ELQe.ULf1(2338))
     continue;

    if (J10B(item.PackageId).Gyee())
     candidates.Add(item.PackageId);
   }

   PVPe<System.Guid> result = new PVPe<System.Guid>();

   foreach (var item in this.owner.gyor().zODK())
   {
    if (item.fOl5() != ELQe.ULf1(12554))
     continue;
    var status = J10B(item.PackageId);
    if (!status.Gyee())
     continue;

    var node = this.owner.gyor().Sitemap.Dy9m(item.PackageId);
    if (node == null)
     continue;

    // The item's own id is appended to ids once, on the first child whose status has OyeW() or
    // qyeu(). That marks it for q10n.
    foreach (var child in node.Children)
    {
     var childId = this.owner.gyor().Sitemap.EL6G(child);
     var childStatus = J10B(childId);
     if (childStatus.OyeW() || childStatus.qyeu())
     {
      ids.Add(status.PackageId);
      break;
     }
    }
   }


   q10n(ids, result, candidates, nodesById, nodeIds);

   return result;
  }
  #endregion

  #region q10n 
  /// <summary>
  /// For each id that has a node, the id is added if it is a candidate. The walk then climbs
  /// parents until eyyH() and adds candidate ancestors, then adds candidate references from
  /// gODS(id).hOa1(). The climb stops at a parent already in result, because its ancestors were
  /// handled then. Example: C under B under A, with candidates {B, C}, gives result {C, B} and
  /// added [B]. The recursion then runs for B. Only ids not already in result go into added, so the
  /// recursion ends.
  /// </summary>
  private void q10n(IEnumerable<System.Guid> ids, PVPe<System.Guid> result, PVPe<System.Guid> candidates, Dictionary<System.Guid, byyy.NyyI> nodesById, Dictionary<byyy.NyyI, System.Guid> nodeIds)
  {
   List<System.Guid> added = new List<System.Guid>();
   foreach (System.Guid id in ids)
   {
    if (!nodesById.ContainsKey(id))
     continue;

    var parent = nodesById[id].ParentNode;
    if (candidates.Contains(id))
     result.Add(id);

    while (!parent.eyyH())
    {
     System.Guid parentId = nodeIds[parent];
     if (result.Contains(parentId))
      break;

     if (candidates.Contains(parentId))
     {
      result.Add(parentId);
      added.Add(parentId);
     }
     parent = parent.ParentNode;
    }

    var owner = this.owner.gyor().gODS(id);
    if (owner == null)
     continue;

    foreach (var reference in owner.hOa1())
    {
     var referencedId = reference.PackageId;
     if (!result.Contains(referencedId) && candidates.Contains(referencedId))
     {
      result.Add(referencedId);
      added.Add(referencedId);
     }
    }
   }
   if (added.Count > 0)
    q10n(added, result, candidates, nodesById, nodeIds);
  }
  #endregion

  #region F10e
  /// <summary>
  /// Blocks and polls every 250 ms, calling a12d each time, until b10Z's finally clears t1ZY.
  /// </summary>
  public void F10e()
  {
   while (t1ZY)
   {
    Thread.Sleep(250);
    B12G.C123.a12d();
   }
  }
  #endregion


  #region A100
  /// <summary>
  /// Copies the package into a new temporary store, named by a fresh Guid, under p1ZB and queues
  /// it. The temporary store is left open because O10W takes it over. Failures are only logged, and
  /// nothing is queued if the copy throws.
  /// </summary>
  public void A100(System.Guid id, WIxj.HIxT source)
  {
   try
   {
    System.Guid storeName = System.Guid.NewGuid();
    var tempStore = new WIxj.HIxT(System.IO.File.Create(System.IO.Path.Combine(IymE.n10V.p1ZB, storeName.ToString(ELQe.ULf1(48948)) + ELQe.ULf1(321362))), Quaratia.IO.AccessMode.ReadWrite, false);
    string[] docPath = PackageStore.Extensions.KeyHelper.PackageRootPath(id);
    using (Stream target = tempStore.nIxn(docPath, default(System.Nullable<System.DateTime>)))
     WIxj.HIxT.pIx2(this.owner.GyhJ().NOwT().Header.fINh(new string[] { id.ToString(ELQe.ULf1(48948)) }, false, -1), source, target, null);
    IymE.n10V.pendingWrites.Enqueue((new string[][] { docPath }, tempStore));
   }
   catch (System.Exception ex)
   {
    global::Logging.Logger.zVzF(ELQe.ULf1(370028));
    global::Logging.Logger.cVzH(ex);
   }
  }
  #endregion

  #region O10W 
  /// <summary>
  /// The closure object carries the temporary store and its FIri() path, so the continuation ivy
  /// can reach both after VOdm finishes.
  /// </summary>
  private Task O10W(System.Collections.Generic.IReadOnlyList<System.String[]> docPaths, WIxj.HIxT tempStore)
  {
   IymE.n10V.aog transfer = new IymE.n10V.aog();
   transfer.tempStore = tempStore;
   transfer.storePath = transfer.tempStore.FIri();

   System.Collections.Generic.List<(System.String[], System.String)> entries = new List<(String[], String)>();
   entries.AddRange(eVaz.mVap.Select<System.String[], (System.String[], System.String)>(docPaths, IymE.n10V.aod.isd.iub));

   return L1Xf().VOdm(entries, null, transfer.tempStore, false).ContinueWith(transfer.ivy);
  }
  #endregion

  #region l10X
  /// <summary>
  /// Setting t1ZY before starting b10Z makes later events skip while a drain is running.
  /// </summary>
  private void l10X(System.Object sender, System.EventArgs e)
  {
   if (t1ZY)
    return;
   if (eVaz.mVap.IsEmpty(IymE.n10V.pendingWrites))
    return;

   t1ZY = true;
   Task.Factory.StartNew(b10Z);
  }
  #endregion


  #region b10Z
  private void b10Z()
  {
   try
   {
    do
    {
     // Applies iuc across pendingTasks before the count check.
     eVaz.mVap.wVDf<Task>(IymE.n10V.pendingTasks, IymE.n10V.aod.isd.iuc);

     // With ten or more tasks, one finished task is waited for and removed, which caps in-flight
     // writes at about ten.
     if (IymE.n10V.pendingTasks.Count >= 10)
     {
      int index = System.Threading.Tasks.Task.WaitAny(IymE.n10V.pendingTasks.ToArray());
      IymE.n10V.pendingTasks.RemoveAt(index);
     }

     if (IymE.n10V.pendingWrites.TryDequeue(out var entry))
     {
      System.Threading.Tasks.Task worker = this.O10W(entry.Item1, entry.Item2);
      IymE.n10V.pendingTasks.Add(worker);
     }
    }
    while (!eVaz.mVap.IsEmpty(IymE.n10V.pendingWrites));
   }
   catch (System.Exception ex)
   {
    global::Logging.Logger.zVzF(ELQe.ULf1(370082));
    global::Logging.Logger.cVzH(ex);
   }
   finally
   {
    // Cleared even after an exception, so l10X can start a new drain and F10e stops waiting.
    t1ZY = false;
   }
  }
  #endregion


  #region V10S
  /// <summary>
  /// Always returns true. Update runs only when there are changed or other packages, or a requested
  /// id satisfies iwb, and only when WV67 reports true for updatedIds. The sync then uses
  /// packageIds in place of updatedIds if WV67 still reports true. Owned ids are the requested ids
  /// whose status has tyeh() set.
  /// </summary>
  public bool V10S(IEnumerable<System.Guid> packageIds, out IEnumerable<System.Guid> ownedIds, out IEnumerable<uOlo.mOlh> filteredPackages)
  {
   IymE.n10V.aoh filter = new IymE.n10V.aoh();
   filter.ivz = this;
   A10A(ELQe.ULf1(370136) + eVaz.mVap.Count(packageIds).ToString());
   y10a(true);
   List<System.Guid> owned = new List<System.Guid>();

   V10u();
   var designItems = GetFlaggedPackageIds(this.owner.gyor());

   var (updatedIds, changedPackages, otherPackages,
     firstDocument, secondDocument) = g10K();

   filter.pkgIdSet = new PVPe<System.Guid>(packageIds);

   var filtered = eVaz.mVap.CVkx<uOlo.mOlh>(otherPackages, filter.iwa);

   if (!(eVaz.mVap.IsEmpty(changedPackages) && eVaz.mVap.IsEmpty(otherPackages))
    || eVaz.mVap.AV7e<System.Guid>(filter.pkgIdSet, filter.iwb))
   {
    A10A(ELQe.ULf1(370200));
    if (eVaz.mVap.WV67(updatedIds))
    {
     updatedIds = L1Xf().Update(M1XG(), false);
    }
    A10A(ELQe.ULf1(370226));
   }

   var syncIds = eVaz.mVap.WV67(updatedIds) ? packageIds : updatedIds;
   if (firstDocument != null || secondDocument != null)
    SyncDesignDocument(designItems, syncIds, firstDocument, secondDocument);

   q1WO(IymE.n10V.t1Zr.Path);
   V1Wc();

   // Changed ids come from changedPackages, plus any updatedIds passing iwc; u1Wx runs only when
   // that list is non-empty.
   List<System.Guid> changedIds = (eVaz.mVap.yV7Q<uOlo.mOlh>(changedPackages) == false
    ? new List<System.Guid>()
    : eVaz.mVap.lVD1<System.Guid>(eVaz.mVap.Select<uOlo.mOlh, System.Guid>(changedPackages, IymE.n10V.aod.isd.iud)));
   if (eVaz.mVap.WV67(updatedIds) == false)
    changedIds.AddRange(eVaz.mVap.CVkx<System.Guid>(updatedIds, filter.iwc));
   if (eVaz.mVap.yV7Q<System.Guid>(changedIds))
    u1Wx(changedIds);
   y10a(false);

   foreach (var id in filter.pkgIdSet)
   {
    var status = J10B(id);
    if (status != null && status.tyeh())
     owned.Add(id);
   }

   ownedIds = owned;
   filteredPackages = filtered;
   A10A(ELQe.ULf1(370260));
   return true;
  }
  #endregion


  #region V10u 
  /// <summary>
  /// Calls xOdo on the m1ZN path only when the owner package's status is modified.
  /// </summary>
  private void V10u()
  {
   if (J10B(this.owner.gyor().PackageId).IsModified == false)
    return;
   this.L1Xf().xOdo(IymE.n10V.m1ZN.Path, M1XG());
  }
  #endregion
 }
 #endregion
 }
}
