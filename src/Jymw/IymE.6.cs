/*
 * Keeps a design document in a package store in step with a revision-tracked repository. It pulls
 * updates into the working path m1ZN and compares it with the reference path m1Zg. It keeps the
 * per-package status cache n1Zc, copies or reverts chosen packages, and locks and unlocks them. It
 * also moves content between the M1XG() storage and the owner's GyhJ() files. y10a rebuilds n1Zc
 * from repository status and runs at the end of most operations that change the repository. H10D,
 * C10C and u10R read their n1Zc entries before that rebuild replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform.Storage.RevisionTracking;
using BIAq;
using CyeG;
using dIDy;
using eVaz;
using PackageStore.Entries;

namespace Jymw {
  public partial class IymE : BODs.jODF, IDisposable {
    public partial class n10V {
      /// <summary>
      /// Pulls repository updates into m1ZN only when J10B(...).Syev() holds for the owner
      /// document's package; otherwise enumerable stays null, and the later check tests that null.
      /// Both documents are loaded and compared only when an update ran or m1ZN was written after
      /// m1Zg. Otherwise the tuple carries empty arrays and null documents. When they are loaded,
      /// both documents are returned to the caller undisposed.
      /// </summary>
      private (IEnumerable<System.Guid> updatedFromUnknownTeamPackages, IEnumerable<uOlo.mOlh> onlineWidgets, IEnumerable<uOlo.mOlh> onlineWidgetsFromDefinitions, DesignDocument currentWidgetDoc, DesignDocument oldWidgetDoc) g10K() {
        A10A(lLQ0.ELQe.ULf1(370330));
        IEnumerable<System.Guid> enumerable = null;
        if (J10B(this.owner.gyor().PackageId).Syev()) {
          L1Xf().xOdo(m1ZN.Path, M1XG());
          enumerable = L1Xf().Update(M1XG(), false);
        }

        foreach (var status in L1Xf().GetStatus(m1ZN.Path, M1XG(), false).Where(y5if)) {
          MovePackage(new PackageStore.Keys.KeyData(status.JOhR()), m1ZN);
        }

        var c = M1XG().cIxX(m1ZN);
        var d = M1XG().cIxX(m1Zg);
        if (enumerable != null || c.LastWriteTime > d.LastWriteTime) {
          DesignDocument dDocNew = LoadDesignDocFromPath(m1ZN.Path, M1XG());
          DesignDocument dDocRef = LoadDesignDocFromPath(m1Zg.Path, M1XG());

          // Both lists are deferred Where queries over the returned documents, keeping the
          // packages that gODS cannot find in the other document; for example, ids {a,b} in
          // dDocNew and {b,c} in dDocRef give onlineWidgets {a} and onlineWidgetsFromDefinitions
          // {c}.
          IEnumerable<uOlo.mOlh> onlineWidgets = dDocNew.GetPackageInfos().Where(w => dDocRef.gODS(w.PackageId) == null);
          IEnumerable<uOlo.mOlh> onlineWidgetsFromDefinitions = dDocRef.GetPackageInfos().Where(w => dDocNew.gODS(w.PackageId) == null);
          A10A(lLQ0.ELQe.ULf1(370382));
          return (enumerable, onlineWidgets, onlineWidgetsFromDefinitions, dDocNew, dDocRef);
        }

        A10A(lLQ0.ELQe.ULf1(370382));
        return (enumerable, new uOlo.mOlh[0], new uOlo.mOlh[0], null, null);
      }

      /// <summary>
      /// c102 and V10u run after the save and before Update, so local changes are written out
      /// before the update runs with force.
      /// </summary>
      public void X10l(bool force = false) {
        A10A(lLQ0.ELQe.ULf1(370442));

        SaveDesignDocument();
        c102();
        V10u();
        var actionDirectory = m1ZN.Path;
        // Flagged ids are read before Update changes the repository, so SyncDesignDocument
        // receives the set from before the update.
        var onlineFrames = GetFlaggedPackageIds(this.owner.gyor());
        A10A(lLQ0.ELQe.ULf1(370502));
        L1Xf().Update(M1XG(), force);

        // After the update, each status selected by y5ig is handled by MovePackagePath for the action
        // directory and then passed to mOda.
        foreach (var status in L1Xf().GetStatus(m1ZN.Path, M1XG(), false).Where(y5ig)) {
          MovePackagePath(status.JOhR(), actionDirectory);
          L1Xf().mOda(status.tOhS(), M1XG(), false);
        }


        // Rebuilds n1Zc with b true, so each entry takes its fresh status without the older lock
        // data carried over (see y10a).
        y10a(true);
        // Select is deferred, so ownedPackages is evaluated only when SyncDesignDocument
        // enumerates it, inside the nym7 scope.
        var ownedPackages = this.owner.gyor().zODK().Select(y5iv);
        using (this.owner.nym7(force)) {
          SyncDesignDocument(onlineFrames, ownedPackages);
          E1Wr(true, DocumentChangeAction.Refresh);
        }

        q1WO(t1Zr.Path);
        V1Wc();
      }

      /// <summary>
      /// Rebuilds n1Zc from the repository status of one path and keeps only statuses where qOoI()
      /// holds. Each kept status is stored under its package id. When an entry already existed and
      /// lyeE reports a difference, n10L gets StatusChanged, or Removed if the item is Deleted.
      /// </summary>
      private void y10a(bool b, bool? localOnly = null) {
        A10A(string.Concat(lLQ0.ELQe.ULf1(370586), b.ToString()));
        var tpStatus = L1Xf().GetStatus(new[] {lLQ0.ELQe.ULf1(370686)}, M1XG(), b);
        var stillExisting = new List<System.Guid>();
        foreach (var status in tpStatus) {
          if (!status.qOoI()) {
            continue;
          }

          // A package id is parsed from the status's repository path; the status that oOhJ() flags
          // is mapped to currentId instead, so it never reaches the Guid parse.
          var packageId = !status.oOhJ() ? new System.Guid(JOtS.NOtZ.DOdO(status.tOhS())) : currentId;
          stillExisting.Add(packageId);
          var statusChanged = new Rye3 { PackageId = packageId };
          statusChanged.xy0x(status);
          if (n1Zc.TryGetValue(packageId, out var old)) {
            if (old.lyeE(statusChanged)) {
              n10L(statusChanged.nyez().LOhn() != RepositoryItemState.Deleted
                ? new uymb.jymj(packageId, TeamPackageAction.StatusChanged)
                : new uymb.jymj(packageId, TeamPackageAction.Removed));
            }

            // With b false, the new entry inherits gOhW, and when the old OOh5().lOo0() holds, it
            // also inherits the old Locked value and OOh5 data.
            if (!b) {
              statusChanged.nyez().VOhX(old.nyez().gOhW());
              if (old.nyez().OOh5().lOo0()) {
                statusChanged.nyez().Locked = old.nyez().Locked;
                statusChanged.nyez().qOh4(old.nyez().OOh5());
              }
            }

            n1Zc[packageId] = statusChanged;
          }
          else {
            n1Zc.Add(packageId, statusChanged);
          }

          // Packages for which e1Xt().WynC holds are marked Unsafe through v105, which calls
          // C1WL(true) once for each such package.
          if (e1Xt().WynC(packageId)) {
            v105(packageId);
          }
        }


        // ToList materializes the deferred Except before anything is removed, since removing from
        // n1Zc while enumerating its Keys would throw.
        foreach (var key in n1Zc.Keys.Except(stillExisting).ToList()) {
          n1Zc.Remove(key);
        }

        A10A(lLQ0.ELQe.ULf1(370712));
      }

      /// <summary>
      /// Returns the ids among A1ZV's keys whose package is present in the owner document and whose
      /// J10B entry reports tyeh().
      /// </summary>
      public IEnumerable<System.Guid> z10k() {
        var ret = new List<System.Guid>();
        foreach (var packageId in A1ZV.Keys) {
          if (this.owner.gyor().gODS(packageId) != null) {
            var tp = J10B(packageId);
            if (tp.tyeh()) {
              ret.Add(tp.PackageId);
            }
          }
        }

        return ret;
      }

      /// <summary>
      /// Filters the given ids the same way and skips ids with a null J10B entry; when refresh is
      /// true, n1Zc is first rebuilt with b false so that tyeh() sees the current status.
      /// </summary>
      public IEnumerable<System.Guid> K107(IEnumerable<System.Guid> packageIds, bool refresh) {
        if (refresh) {
          y10a(false);
        }

        var ret = new List<System.Guid>();
        foreach (var packageId in packageIds) {
          if (this.owner.gyor().gODS(packageId) != null) {
            var tp = J10B(packageId);
            if (tp != null && tp.tyeh()) {
              ret.Add(packageId);
            }
          }
        }

        return ret;
      }

      /// <summary>
      /// Every id must already be a key of n1Zc, or the indexer throws KeyNotFoundException; the
      /// entries are captured here because y10a at the end replaces them.
      /// </summary>
      public void H10D(IEnumerable<System.Guid> packageIds) {
        if (packageIds.IsEmpty()) {
          return;
        }

        var list = new List<Rye3>();
        foreach (System.Guid packageId in packageIds) {
          list.Add(n1Zc[packageId]);
        }

        L1Xf().xOdo(m1ZN.Path, M1XG());
        DesignDocument dDoc = LoadDesignDocFromPath(m1ZN.Path, M1XG());
        DesignDocument dDoc2 = this.owner.gyor();
        // The repository copy dDoc is the source, and the owner's live document is passed as both
        // target arguments.
        CopyUpdatedPackages(packageIds, dDoc, dDoc2, dDoc2);

        SaveDesignDocument();
        // The loaded repository copy is disposed only after CopyUpdatedPackages has used it and the document is
        // saved; the live document from gyor() is left open.
        dDoc.Dispose();
        foreach (Rye3 item in list) {
          // file is the DOdO form of the whole JOhR() path, while file2 and file3 are the first
          // segments of JOhR() and tOhS(), so the two built paths differ only in their first
          // segment.
          string file = JOtS.NOtZ.DOdO(item.nyez().JOhR());
          string file2 = item.nyez().JOhR().First();
          string file3 = item.nyez().tOhS().First();
          // Each package's file is handled by MovePackagePath with a source path built from JOhR() and a
          // target path built from tOhS().
          MovePackagePath(new[] {file2, file, lLQ0.ELQe.ULf1(229098)}, new[] {file3, file, lLQ0.ELQe.ULf1(229098)});
          L1Xf().mOda(item.nyez().tOhS(), M1XG(), false);
        }

        // u1Wx hands the stored content for these ids to the owner's files before n1Zc is rebuilt.
        u1Wx(packageIds);
        y10a(false);
      }

      /// <summary>
      /// Follows H10D's load, copy, save and dispose steps with the same n1Zc precondition, but
      /// passes the captured entries to VOdQ instead of moving files.
      /// </summary>
      public void C10C(IEnumerable<System.Guid> packageIds) {
        if (packageIds.IsEmpty()) {
          return;
        }

        var list = new List<Rye3>();
        foreach (var packageId in packageIds) {
          list.Add(n1Zc[packageId]);
        }

        L1Xf().xOdo(m1ZN.Path, M1XG());
        DesignDocument dDocRef = LoadDesignDocFromPath(m1ZN.Path, M1XG());
        DesignDocument dDoc = this.owner.gyor();
        CopyUpdatedPackages(packageIds, dDocRef, dDoc, dDoc);

        SaveDesignDocument();
        dDocRef.Dispose();
        // VOdQ runs only after CopyUpdatedPackages and the save, so it acts on the files as just written.
        L1Xf().VOdQ(list.Select(y5jd), M1XG());
        u1Wx(packageIds);
        y10a(false);
      }

      /// <summary>
      /// Calls mOda with true for each captured entry; whenever an entry's cyeD() is false, z104
      /// marks the whole given set Unsafe. Every id must be a key of n1Zc.
      /// </summary>
      public void u10R(IEnumerable<System.Guid> packageIds) {
        if (packageIds.IsEmpty()) {
          return;
        }

        var list = new List<Rye3>();
        foreach (var packageId in packageIds) {
          list.Add(n1Zc[packageId]);
        }

        foreach (var item in list) {
          L1Xf().mOda(item.nyez().tOhS(), M1XG(), true);
          if (!item.cyeD()) {
            z104(packageIds);
          }
        }

        y10a(false);
      }

      /// <summary>
      /// Locks only the packages whose J10B entry exists and does not report Gyee(). Their ids are
      /// passed as strings in the ULf1(48948) format, with the commit message and force flag.
      /// packageIds is enumerated twice, once by Count for the log.
      /// </summary>
      public void h106(IEnumerable<System.Guid> packageIds, string commitMessage, bool force = false) {
        A10A(lLQ0.ELQe.ULf1(370798) + packageIds.Count());
        var list = new List<string>();
        foreach (var packageId in packageIds) {
          var rye = J10B(packageId);
          if (rye != null && !rye.Gyee()) {
            list.Add(packageId.ToString(lLQ0.ELQe.ULf1(48948)));
          }
        }

        L1Xf().Lock(list, M1XG(), commitMessage, force);
        A10A(lLQ0.ELQe.ULf1(370826));
      }

      /// <summary>
      /// Every non-null package without Gyee() has its local lock type cleared through Q108, but
      /// only those where iyeZ() holds are sent to Unlock. When list.owv() holds, the method
      /// returns before Unlock and the closing log.
      /// </summary>
      public void z10P(IEnumerable<System.Guid> packageIds) {
        A10A(lLQ0.ELQe.ULf1(370860));
        var list = new List<string>();
        foreach (var packageId in packageIds) {
          var rye = J10B(packageId);
          if (rye != null && !rye.Gyee()) {
            if (rye.iyeZ()) {
              list.Add(packageId.ToString(lLQ0.ELQe.ULf1(48948)));
            }

            Q108(packageId);
          }
        }

        if (list.owv()) {
          return;
        }

        L1Xf().Unlock(list, M1XG(), false);
        A10A(lLQ0.ELQe.ULf1(370894));
      }

      public void v105(System.Guid packageId) {
        z104(new[] {packageId});
      }

      /// <summary>
      /// Sets each package's lock type to Unsafe and reports it to e1Xt().uynR, then calls
      /// C1WL(true) once for the whole set, even when the set is empty.
      /// </summary>
      public void z104(IEnumerable<System.Guid> packageIds) {
        foreach (var packageId in packageIds) {
          J10B(packageId).lye2(TeamLockType.Unsafe);
          e1Xt().uynR(packageId);
        }

        C1WL(true);
      }

      public void Q108(System.Guid packageId) {
        C10J(new[] {packageId});
      }

      /// <summary>
      /// Resets and reports to Cyn6 only the packages whose lock type is not None; C1WL(true) runs
      /// only if at least one changed, so ids that are already cleared cause nothing beyond the
      /// lookups.
      /// </summary>
      public void C10J(IEnumerable<System.Guid> packageIds) {
        var flag = false;
        foreach (var packageId in packageIds) {
          var tp = J10B(packageId);
          if (tp.ryeJ() != TeamLockType.None) {
            tp.lye2(TeamLockType.None);
            flag = true;
            e1Xt().Cyn6(packageId);
          }
        }

        if (flag) {
          C1WL(true);
        }
      }

      /// <summary>
      /// Under a tIAM.Time scope, selects ids from r10i() with y5jk and passes them to t10p with
      /// useGiven true, then calls q1WO and fOdi on the store.
      /// </summary>
      public void c102() {
        using (tIAM.Time(lLQ0.ELQe.ULf1(370936))) {
          A10A(lLQ0.ELQe.ULf1(370984));
          var packageIds = r10i().Where(y5jk).Select(y5jl);
          t10p(packageIds, true);
          q1WO(t1Zr.Path);
          L1Xf().fOdi(M1XG());
        }
      }

      /// <summary>
      /// Inside the storage's nIx3 scope, the document is saved and the owner's gymD and
      /// Oyhm(false) run before the empty check, so an empty id list still saves. With useGiven
      /// false, the given ids count only for that check and the log, and the list is rebuilt from
      /// r10i() with y5jp.
      /// </summary>
      public void t10p(IEnumerable<System.Guid> packageIds, bool useGiven = false) {
        A10A(lLQ0.ELQe.ULf1(371042) + packageIds.Count());
        using (M1XG().nIx3()) {
          SaveDesignDocument();
          this.owner.gymD();
          this.owner.Oyhm(false);
          if (packageIds.IsEmpty()) {
            return;
          }

          List<System.Guid> list;
          if (useGiven) {
            list = packageIds.lVD1();
          }
          else {
            list = r10i().Where(y5jp).Select(y5jl).lVD1();
          }

          foreach (var packageId in list) {
            var array = X1Wn(packageId, null);
            var dateTime = M1XG().bIxC(array);
            // dateTime2 starts at MinValue and takes the newest bIxC time among the owner's files
            // for the package; with no files it stays MinValue and the package is skipped. For
            // example, a stored time t and files at t minus one minute and t plus five minutes
            // give a maximum later than t, so that package is handed to B1WU and NOQQ.
            var dateTime2 = DateTime.MinValue;
            foreach (var item in this.owner.GyhJ().iOEw(packageId)) {
              var dateTime3 = this.owner.GyhJ().NOwT().bIxC(item.ToPath().Path);
              if (dateTime3 > dateTime2) {
                dateTime2 = dateTime3;
              }
            }

            if (dateTime2 > dateTime) {
              B1WU(new PackageStore.Keys.KeyData(new[] {packageId.ToString(lLQ0.ELQe.ULf1(48948)), lLQ0.ELQe.ULf1(220468)}));
              session.SOmc().NOQQ(new PackageStore.Keys.KeyData(JOtS.NOtZ.qOdc(array)), null);
            }
          }
        }
      }

      /// <summary>
      /// Reports whether the entry's key path starts with every segment of prefix, using ordinal
      /// string equality. An empty prefix matches any entry, and a key path shorter than prefix
      /// makes array[i] throw IndexOutOfRangeException.
      /// </summary>
      private bool m10z(EntryInfo item, string[] prefix) {
        var key = item.Key;
        var array = key.Path;
        for (var i = 0; i < prefix.Length; i++) {
          if (array[i] != prefix[i]) {
            return false;
          }
        }

        return true;
      }

      /// <summary>
      /// For each id passing IsOtherId whose storage path kIxK(array, false) finds, hands that key
      /// and the owner's NOwT() target to BIxu with true. package may be null when the document
      /// lacks the id. QyhT runs once at the end, even when no id qualified.
      /// </summary>
      public void u1Wx(IEnumerable<System.Guid> packageIds) {
        A10A(lLQ0.ELQe.ULf1(371110) + packageIds.Count());
        foreach (var packageId in packageIds.Where(IsOtherId)) {
          var package = this.owner.gyor().gODS(packageId);
          var array = X1Wn(packageId, package);
          if (M1XG().kIxK(array, false)) {
            M1XG().BIxu(new PackageStore.Keys.KeyData(array), this.owner.GyhJ().NOwT(), true);
          }
        }

        this.owner.QyhT();
      }

      /// <summary>
      /// n1Wg deletes owner files before i1WN copies storage into them, then the owner is notified
      /// with action; both steps receive the same keepContainers.
      /// </summary>
      public void E1Wr(bool keepContainers, DocumentChangeAction action) {
        A10A(lLQ0.ELQe.ULf1(371182));
        n1Wg(M1XG(), keepContainers);
        i1WN(M1XG(), keepContainers);
        this.owner.Eyh1(action, true, false);
      }

      /// <summary>
      /// Deletes each owner file whose path kIxK(array, true) does not find in storage; with
      /// keepContainers true, files whose last path segment equals N1X8 are kept as well.
      /// </summary>
      private void n1Wg(WIxj.HIxT storage, bool keepContainers) {
        foreach (var f in this.owner.yyhw()) {
          var array = JOtS.NOtZ.aOdy(f.ToPath().Path);
          if ((keepContainers && array.Last() == N1X8) || storage.kIxK(array, true)) {
            continue;
          }

          this.owner.GyhJ().Delete(f);
        }
      }

      /// <summary>
      /// Copies the storage items selected by y5jr to the owner's files in reverse of their listed
      /// order, after wVDf(uOdz) is applied when keepContainers is true. Package roots go through
      /// BIxu with false; other items are streamed to the path built by qOdc, and both streams are
      /// disposed after each copy.
      /// </summary>
      public void i1WN(WIxj.HIxT storage, bool keepContainers) {
        var collection = storage.Items.Where(y5jr).Select(aOdv).lVD1();
        if (keepContainers) {
          collection.wVDf(uOdz);
        }

        collection.Reverse();
        foreach (var array in collection) {
          var targetPath = JOtS.NOtZ.qOdc(array);
          if (PackageStore.Extensions.KeyHelper.IsPackageRoot(array)) {
            storage.BIxu(new PackageStore.Keys.KeyData(array), this.owner.GyhJ().NOwT(), false);
          }
          else {
            using (var stream = storage.gLD9(array)) {
              using (var stream2 = this.owner.GyhJ().NOwT().nIxn(targetPath, null)) {
                stream.CopyTo(stream2);
              }
            }
          }
        }
      }
    }
  }
}
