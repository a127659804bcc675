/*
 * Runs team-project work for a design-document client: choosing and downloading team project
 * files, checkout, commit (check-in or send changes only), undo-checkout, update and export, plus
 * checks of the revision provider and of the project's version. Each per-package entry point
 * builds an N8U.TeamOperation in RunWithProgress, and the progress window calls RunTeamOperation,
 * which switches on the operation type and calls CommitPackages, byI6 or UndoCheckout. Those
 * methods reach the team controller through client.PCAU().Team, narrow the ids by team status with
 * FilterPackages, and hold the write lock from PCAU().Y0ds() while they fetch and change packages.
 * Failures go through AyIH or oylt to the user. The static savedRevisionComment carries the commit
 * dialog's text from one commit attempt to the next. rylW, Fyls, CheckProviderState and cylB turn
 * provider state, version comparisons and caught exceptions into messages and flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Storage.RevisionTracking;
using wxDc;

namespace le7
{
    // Team project operations.
    public abstract partial class feQ
    {
        /// <summary>
        /// Shared by every commit in the process. ShowCommitDialog seeds the commit dialog with it
        /// when the dialog is editable. It stores the dialog's text back after OK, and after a
        /// cancel when the dialog is editable, so a comment typed before a cancel reappears on the
        /// next attempt. CommitPackages sets it to null once its OK branch has run.
        /// </summary>
        private static string savedRevisionComment;

        // Get the Team Project filename for a shortcut.
        public static string YyId(object a, Quaratia.Platform.ShortcutFileType b)
        {
            // Only TeamRp and TeamLib are handled. Any other shortcut type throws
            // ArgumentOutOfRangeException before a document is built or a dialog opens.
            qoX.Dop document;
            switch (b)
            {
                case Quaratia.Platform.ShortcutFileType.TeamRp:
                    // TeamRp starts from a new empty document and adds a Standard library to it
                    // through VJc.ProjectDocument.AddLibrary. The null third argument is passed as
                    // it stands.
                    document = new qoX.Dop();
                    VJc.ProjectDocument.AddLibrary(document, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, null);
                    break;
                case Quaratia.Platform.ShortcutFileType.TeamLib:
                    // TeamLib takes its document from H72.E79.etTd(null) instead of building one
                    // here.
                    document = H72.E79.etTd(null);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(FxDB.bJku(200086));
            }
            // The document built above and the caller's client object go to KyI9 in that order,
            // which opens the download dialog for them.
            return KyI9(document, a);
        }

        // Download a file from a team project and return the file path.
        public static string KyI9(object a, object b)
        {
            // a must be the document and b the client. The casts throw InvalidCastException for
            // anything else, before any dialog is shown.
            j6t.T6v dialog = new j6t.T6v((qoX.Dop)a, (Ppf.opO)b);
            // The path comes from sMOM only when the dialog's Khp2 returns OK. Any other result
            // gives null, so callers must handle null as "nothing downloaded".
            return (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK) ? null : dialog.sMOM();
        }

        // Let the user pick a team project.
        public static string GetTeamProject(object client)
        {
            h6n.G6f dialog = new h6n.G6f((Ppf.opO)client);
            // Same pattern as KyI9: null unless the picker returns OK, otherwise the project from
            // IMO9.
            return (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK) ? null : dialog.IMO9();
        }

        // Report an exception to the user.
        public static void AyIH(object a, object b, object c)
        {
            ((qoX.Dop.Y9a)a).hvsY();
            // a is cast to the team controller and hvsY runs on it before anything is shown. Then
            // oylt displays message b for exception c. Callers therefore pass the controller
            // first, the text second and the exception third.
            feQ.oylt(b, c);
        }

        // Warn that the file is not a team project.
        private static void ShowNotATeamProject()
        {
            AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.NotATeamProject, "", ""));
        }

        // Execute commit of the requested values.
        private static bool CommitPackages(object client, IEnumerable<System.Guid> packageIds, object operation, bool releaseLocks)
        {
            // result starts as Cancel and changes only through ShowCommitDialog. An exception
            // before that dialog, or a cancel in the conflict dialog, therefore makes the method
            // return false.
            Quaratia.Platform.AxDialogResult result = Quaratia.Platform.AxDialogResult.Cancel;
            ((Ppf.opO)client).PCAU().Team.nvsU();
            qoX.Dop.Y9a teamController = ((Ppf.opO)client).PCAU().Team;
            foreach (System.Guid current in packageIds)
            {
                teamController.BvsA(current);
                _ = ((Ppf.opO)client).PCAU().Q09P().Wm04(current)?.rmhH();
            }

            // The status test depends on the mode. On check-in (releaseLocks true) a package must
            // pass CanCheckIn; when only sending changes it must pass IsCheckedOut. Example:
            // requested {A, B} in send mode, where only A is checked out, gives commitIds = [A].
            List<System.Guid> commitIds = Wgh.zgc.ITqD<System.Guid>(FilterPackages(teamController, packageIds, (Quaratia.Platform.TeamStatus.TeamItemStatus info) => releaseLocks ? info.CanCheckIn : info.IsCheckedOut));
            // The counts differ only when the filter dropped ids, and then the loop below calls
            // BvsA and Wm04 again for each dropped id.
            if (commitIds.Count != Wgh.zgc.Count(packageIds))
            {
                foreach (System.Guid current in packageIds)
                {
                    if (!commitIds.Contains(current))
                    {
                        teamController.BvsA(current);
                        _ = ((Ppf.opO)client).PCAU().Q09P().Wm04(current)?.rmhH();
                    }
                }
            }

            // jvmC is called with the filtered ids before the write lock is taken. The same call
            // follows inside the lock for the packages returned by the fetch and for the filtered
            // change set.
            teamController.jvmC(commitIds, false);
            try
            {
                IEnumerable<vzf.wzO> files;
                // The design-document write lock is held through the fetch, both dialogs, the
                // commit and ovs6. The using block releases it even when an exception is thrown,
                // so the catch below reports the error after the lock is gone.
                using (Disposables.DisposableAction designDocWriteLock = ((Ppf.opO)client).PCAU().Y0ds())
                {
                    IEnumerable<System.Guid> ignoredIds;
                    // gvmO fetches commitIds and fills files with the file info of the packages it
                    // returned. That list drives the next jvmC call and the conflict lookup.
                    teamController.gvmO(commitIds, out ignoredIds, out files);
                    teamController.jvmC(Wgh.zgc.Select<vzf.wzO, System.Guid>(files, (vzf.wzO info) => info.PackageId), false);
                    // nvmP receives commitIds and a flag from Wgh.zgc.PTqx over files. It returns
                    // the ids that LyIL lists as conflicts.
                    IEnumerable<System.Guid> conflictIds = teamController.nvmP(commitIds, Wgh.zgc.PTqx<vzf.wzO>(files));
                    IEnumerable<System.Guid> localIds;
                    IEnumerable<System.Guid> purgeIds;
                    // LyIL opens its dialog only when conflictIds has entries. With none it
                    // returns OK and two empty lists, so the commit dialog still opens. Any other
                    // result skips the commit and leaves result at Cancel.
                    if (feQ.LyIL(client, conflictIds, out localIds, out purgeIds) == Quaratia.Platform.AxDialogResult.OK)
                    {
                        OBr.ChangeSet changes;
                        // The same changes object goes to ShowCommitDialog, TvmY and Commit, so
                        // all three work from one change set built by DvmU for commitIds.
                        teamController.DvmU(commitIds, out changes);
                        IEnumerable<System.Guid> source = changes.ChangedIds;
                        // When changes are only being sent, packages marked by IsNew are kept as
                        // well as those passing IsCheckedOut. In both cases they are added to the changed
                        // set below, so they go out with this commit.
                        source = FilterPackages(teamController, source, (Quaratia.Platform.TeamStatus.TeamItemStatus info) => releaseLocks ? info.CanCheckIn : info.IsCheckedOut | info.IsNew);
                        List<System.Guid> unchangedIds;
                        List<System.Guid> changedIds;
                        bool isInReadOnlyMode;
                        // ShowCommitDialog always assigns new lists to unchangedIds and
                        // changedIds, so the AddRange and Concat calls below never see null.
                        result = ShowCommitDialog(client, releaseLocks, commitIds, purgeIds, localIds, changes, out unchangedIds, out changedIds, out isInReadOnlyMode);
                        changedIds.AddRange(source);
                        // jvmC runs for the filtered change set whatever the dialog returned,
                        // before result is checked.
                        teamController.jvmC(source, false);
                        if (result == Quaratia.Platform.AxDialogResult.OK)
                        {
                            // localIds are the packages selected in the conflict dialog and go to
                            // qvmk. purgeIds are the deselected ones and go to Ivm1. Both calls
                            // run before anything is committed.
                            teamController.qvmk(localIds);
                            teamController.Ivm1(purgeIds);
                            // In read-only mode nothing is committed. Unchanged locks can still be
                            // released, and the listed packages are still passed to RefreshPackages.
                            if (!isInReadOnlyMode)
                            {
                                // GetPackagesToCommit may open a dialog asking which external
                                // modified packages to include, so the committed list can be
                                // shorter than changedIds.
                                List<System.Guid> list = GetPackagesToCommit(client, teamController, changedIds);
                                // TvmY receives savedRevisionComment, which ShowCommitDialog has
                                // just set from the dialog after OK, together with the mode, the
                                // list and the change set. It returns the revision comment handed
                                // to Commit.
                                string revisionComment = teamController.TvmY(savedRevisionComment, releaseLocks, list, changes);
                                ((N8U.TeamOperation)operation).SetStepCount(changedIds.Count + 3);
                                // The step count set just before is changedIds.Count + 3. For
                                // example, 4 changed packages give 7 progress steps, even if
                                // GetPackagesToCommit kept fewer packages.
                                teamController.Commit(list, revisionComment, changes, releaseLocks);
                            }
                            // Only on check-in (releaseLocks true), and subject to Wgh.zgc.qTOt
                            // over unchangedIds, do the unchanged packages go to BvmQ.
                            if (!Wgh.zgc.qTOt(unchangedIds) && releaseLocks)
                            {
                                teamController.BvmQ(unchangedIds);
                            }
                            // The saved comment is cleared before RefreshPackages, which receives
                            // the changed ids followed by the unchanged ones.
                            savedRevisionComment = null;
                            ((Ppf.opO)client).PCAU().RefreshPackages(changedIds.Concat(unchangedIds).ToList());
                        }
                    }
                    // ovs6(false) runs inside the lock after both OK and cancelled dialogs. An
                    // exception thrown earlier in the block skips it.
                    teamController.ovs6(false);
                }
            }
            catch (Exception ex)
            {
                string message;
                if (!releaseLocks)
                {
                    // The error text differs by mode: one resource message for sending changes,
                    // another for check-in.
                    message = FxDB.bJku(140614);
                }
                else
                {
                    message = FxDB.bJku(140664);
                }
                // AyIH runs hvsY on the controller and then shows the message. The method then
                // returns whatever result was last set, because the catch does not change it.
                feQ.AyIH(teamController, message, ex);
            }
            // Returns true only when the commit dialog returned OK.
            return result == Quaratia.Platform.AxDialogResult.OK;
        }

        // Get the final settings for a commit.
        private static Quaratia.Platform.AxDialogResult ShowCommitDialog(object client, bool releaseLocks, IEnumerable<System.Guid> packageIds, IEnumerable<System.Guid> purgeIds, IEnumerable<System.Guid> localIds, object changes, out List<System.Guid> unchangedIds, out List<System.Guid> changedIds, out bool readOnly)
        {
            qoX.Dop.Y9a teamController = ((Ppf.opO)client).PCAU().Team;
            unchangedIds = new List<System.Guid>();
            changedIds = new List<System.Guid>();
            // allIds is built by joining packageIds and localIds as brh sets with JTOa, then
            // combining the result with purgeIds through Wgh.zgc.OTqZ. It feeds the first file
            // list passed to the dialog.
            IEnumerable<System.Guid> allIds = Wgh.zgc.OTqZ<System.Guid>(new Jr9.brh<System.Guid>(packageIds).JTOa(new Jr9.brh<System.Guid>(localIds)), new Jr9.brh<System.Guid>(purgeIds));
            // This uses the same status test as the source filter in CommitPackages: CanCheckIn on
            // check-in, otherwise IsCheckedOut or IsNew.
            List<System.Guid> input = Wgh.zgc.ITqD<System.Guid>(FilterPackages(teamController, ((OBr.ChangeSet)changes).ChangedIds, (Quaratia.Platform.TeamStatus.TeamItemStatus info) => releaseLocks ? info.CanCheckIn : info.IsCheckedOut | info.IsNew));
            // GetFileInfos is an iterator method, so none of these four lookups runs until the
            // dialog enumerates the sequence. Each enumeration repeats the Wm04 calls.
            IEnumerable<vzf.wzO> fileInfo = GetFileInfos(allIds, ((Ppf.opO)client).rCA5());
            IEnumerable<vzf.wzO> fileInfo2 = GetFileInfos(purgeIds, ((Ppf.opO)client).rCA5());
            IEnumerable<vzf.wzO> fileInfo3 = GetFileInfos(localIds, ((Ppf.opO)client).rCA5());
            IEnumerable<vzf.wzO> fileInfo4 = GetFileInfos(input, ((Ppf.opO)client).rCA5());
            // The changed and unchanged split is made only when changes.HasChanges is false and the
            // filtered change list is empty. Otherwise every requested package is treated as
            // changed.
            if (!((OBr.ChangeSet)changes).HasChanges && Wgh.zgc.prs(input))
            {
                // evWh yields one status per requested package. Each status is sorted into changed
                // or unchanged below by its own flags and by membership in purgeIds.
                foreach (Quaratia.Platform.TeamStatus.TeamItemStatus current in teamController.evWh(packageIds))
                {
                    // A package counts as changed if it is modified, is marked by IsNew, or is
                    // about to be purged. Otherwise committing it would only release its lock.
                    if (current.IsModified || current.IsNew || Wgh.zgc.zT4Q<System.Guid>(purgeIds, current.PackageId))
                    {
                        changedIds.Add(current.PackageId);
                    }
                    else
                    {
                        unchangedIds.Add(current.PackageId);
                    }
                }
            }
            else
            {
                // When the change set has changes, or the filtered list has entries, every
                // requested id is treated as changed and unchangedIds stays empty.
                changedIds.AddRange(packageIds);
            }
            // Read-only means there is nothing to commit and changes.HasChanges is false. In that case
            // the dialog gets no comment and is told it cannot edit one.
            readOnly = (Wgh.zgc.prs(changedIds) && !((OBr.ChangeSet)changes).HasChanges);
            // The dialog's second argument is true when only sending changes, that is, when locks
            // are kept.
            bool returnPackages = !releaseLocks;
            string revisionComment;
            if (!readOnly)
            {
                revisionComment = feQ.savedRevisionComment;
            }
            else
            {
                revisionComment = null;
            }
            // The constructor receives, in order, the comment, returnPackages, the editable flag
            // (!readOnly), then the file infos for allIds, localIds, purgeIds and the filtered
            // changes, and finally the change set.
            R6E.t6h t6h = new R6E.t6h(revisionComment, returnPackages, !readOnly, fileInfo, fileInfo3, fileInfo2, fileInfo4, (OBr.ChangeSet)changes);
            Quaratia.Platform.AxDialogResult axDialogResult = t6h.Khp2();
            // After OK the dialog's text is saved even in read-only mode. After a cancel it is
            // saved only when the dialog was editable, so a read-only dialog does not overwrite
            // the saved comment.
            if (axDialogResult == Quaratia.Platform.AxDialogResult.OK)
            {
                feQ.savedRevisionComment = t6h.eMqj();
                return axDialogResult;
            }
            if (!readOnly)
            {
                feQ.savedRevisionComment = t6h.eMqj();
            }
            return axDialogResult;
        }

        // Get the packages that need to be committed.
        private static List<System.Guid> GetPackagesToCommit(object client, object team, List<System.Guid> packageIds)
        {
            // The ids are sorted into three lists: list gets packages marked IsNew, list2 gets
            // external packages that are modified, and list3 gets every other non-new,
            // non-external package.
            List<System.Guid> list = new List<System.Guid>();
            IEnumerable<Quaratia.Platform.TeamStatus.TeamItemStatus> enumerable = ((qoX.Dop.Y9a)team).evWh(packageIds);
            List<System.Guid> list2 = new List<System.Guid>();
            List<System.Guid> list3 = new List<System.Guid>();
            foreach (Quaratia.Platform.TeamStatus.TeamItemStatus current in enumerable)
            {
                System.Guid packageId = current.PackageId;
                // Packages marked by IsNew are always included and are appended last.
                if (current.IsNew)
                {
                    list.Add(packageId);
                }
                else if (current.Status.esUd().IsExternal)
                {
                    // An external package that is not modified is left out of all three lists, so
                    // it is never committed by this call.
                    if (current.IsModified)
                    {
                        list2.Add(packageId);
                    }
                }
                else
                {
                    // Non-new, non-external packages are committed without a prompt.
                    list3.Add(packageId);
                }
            }

            if (list2.Count > 0)
            {
                // SelectPackagesToInclude lists each external modified package with its owner's
                // username. Only the ids the user picks are added, and a cancel adds none.
                IEnumerable<System.Guid> collection = SelectPackagesToInclude(client, list2);
                list3.AddRange(collection);
            }
            // Order of the result: packages with no prompt, then the ones the user chose, then the
            // ones marked by IsNew.
            list3.AddRange(list);
            // Example: A new, B external and modified, C external and unmodified, D neither. If
            // the user picks B, the result is [D, B, A], and C is dropped.
            return list3;
        }

        // Look up the file info for each of the given package ids.
        private static IEnumerable<vzf.wzO> GetFileInfos(IEnumerable<System.Guid> pkgIds, object document)
        {
            // The document cast runs on first enumeration, not at the call. Each id yields
            // whatever Wm04 returns for it, in input order.
            VJc.ProjectDocument doc = (VJc.ProjectDocument)document;
            foreach (System.Guid current in pkgIds)
            {
                yield return doc.Wm04(current);
            }
        }

        // Run the requested team operation.
        private static void RunTeamOperation(object operationArg, object unused)
        {
            // VTIi runs before the provider lock and iTIP after it. iTIP sits after the using
            // block without a finally, so it runs only when the body completes without throwing.
            d3M.d3i.VTIi();
            N8U.TeamOperation operation = (N8U.TeamOperation)operationArg;
            Ppf.opO client = operation.Client;
            qoX.Dop.Y9a teamController = client.PCAU().Team;
            // The lock from evme covers the whole dispatch, including every dialog the chosen
            // operation opens, and is disposed when the switch ends.
            using (Disposables.DisposableAction providerLock = teamController.evme())
            {
                bool flag = false;
                bool flag2 = false;
                // flag and flag2 stay false unless CheckProvider runs, which happens only in
                // LeaveToUser mode. In Skip mode, CheckOut therefore calls byI6 with c false,
                // CheckOutAll and Update do nothing, and UpdateAll runs because of its explicit
                // Skip test.
                if (operation.GetCheckProviderMode() == N8U.TeamOperation.CheckProviderMode.LeaveToUser)
                {
                    operation.CheckProvider(client, out flag, out flag2, true);
                }
                switch (operation.OperationType)
                {
                    case Quaratia.Client.Operations.TeamOperationTypes.CheckIn:
                        // CheckIn passes releaseLocks true. SendChanges below passes false. The
                        // result becomes operation.Success.
                        operation.Success = CommitPackages(client, operation.TargetIds, operation, true);
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.CheckInAll:
                        {
                            List<System.Guid> list = new List<System.Guid>();
                            // CheckInAll gathers every package id of the document from
                            // rCA5().Dm0R() and keeps those whose status passes CanCheckIn.
                            // operation.Success is not assigned in this case.
                            foreach (System.Guid current in Wgh.zgc.Select<vzf.wzO, System.Guid>(client.rCA5().Dm0R(), (vzf.wzO info) => info.PackageId))
                            {
                                Quaratia.Platform.TeamStatus.TeamItemStatus eBV = client.PCAU().Team.BvsA(current);
                                if (eBV.CanCheckIn)
                                {
                                    list.Add(current);
                                }
                            }
                            CommitPackages(client, list, operation, true);
                            break;
                        }
                    case Quaratia.Client.Operations.TeamOperationTypes.SendChanges:
                        operation.Success = CommitPackages(client, operation.TargetIds, operation, false);
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.SendAllChanges:
                        {
                            List<System.Guid> list2 = new List<System.Guid>();
                            // SendAllChanges keeps the document's packages that pass IsCheckedOut.
                            // CommitPackages then filters them again by the same test.
                            foreach (System.Guid current in Wgh.zgc.Select<vzf.wzO, System.Guid>(client.rCA5().Dm0R(), (vzf.wzO info) => info.PackageId))
                            {
                                if (client.PCAU().Team.BvsA(current).IsCheckedOut)
                                {
                                    list2.Add(current);
                                }
                            }
                            CommitPackages(client, list2, operation, false);
                            break;
                        }
                    case Quaratia.Client.Operations.TeamOperationTypes.CheckOut:
                        // CheckOut outcomes: flag true and flag2 false gives Success false without
                        // contacting the server. Otherwise byI6 runs with c = flag, so flag false
                        // takes the xvWM-only path.
                        if (flag)
                        {
                            if (flag2)
                            {
                                operation.Success = feQ.byI6(client, operation.TargetIds, flag);
                            }
                            else
                            {
                                operation.Success = false;
                            }
                        }
                        else
                        {
                            operation.Success = feQ.byI6(client, operation.TargetIds, flag);
                        }
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.CheckOutAll:
                        // CheckOutAll proceeds only when flag2 is true. It passes every document
                        // id, and byI6 then keeps only those passing CanGetLatest.
                        if (flag2)
                        {
                            IEnumerable<System.Guid> allIds = Wgh.zgc.Select<vzf.wzO, System.Guid>(client.rCA5().Dm0R(), (vzf.wzO info) => info.PackageId);
                            feQ.byI6(client, allIds, flag);
                        }
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.Update:
                        // Update needs both flags. nvsU and SaveDesignDocument run before gvmO,
                        // which writes its outputs straight into the operation's RelatedIds and
                        // TargetItems fields.
                        if (flag & flag2)
                        {
                            teamController.nvsU();
                            teamController.SaveDesignDocument();
                            operation.Success = teamController.gvmO(operation.TargetIds, out operation.RelatedIds, out operation.TargetItems);
                        }
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.UpdateAll:
                        // UpdateAll runs when the mode is Skip or both flags are true. Its
                        // sequence is nvsU, Xvma, then ovs6(false).
                        if (operation.GetCheckProviderMode() == N8U.TeamOperation.CheckProviderMode.Skip || (flag & flag2))
                        {
                            teamController.nvsU();
                            teamController.Xvma();
                            teamController.ovs6(false);
                        }
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.UndoCheckout:
                        operation.Success = UndoCheckout(client, operation.TargetIds);
                        break;
                    case Quaratia.Client.Operations.TeamOperationTypes.UndoCheckoutAll:
                        {
                            // UndoCheckoutAll keeps the document's packages passing
                            // CanUndoCheckOut. UndoCheckout filters again and still asks for
                            // confirmation first.
                            List<System.Guid> list3 = new List<System.Guid>();
                            foreach (System.Guid current in Wgh.zgc.Select<vzf.wzO, System.Guid>(client.rCA5().Dm0R(), (vzf.wzO info) => info.PackageId))
                            {
                                if (client.PCAU().Team.BvsA(current).CanUndoCheckOut)
                                {
                                    list3.Add(current);
                                }
                            }
                            UndoCheckout(client, list3);
                            break;
                        }
                }
            }
            d3M.d3i.iTIP();
        }

        // Check out the given packages as a team operation under the progress window; true when
        // the checkout succeeded. RunTeamOperation does the work (its CheckOut case).
        public static bool yyIU(object a, IEnumerable<System.Guid> b)
        {
            // Returns operation.Success as set by the CheckOut case, which is false when
            // CheckProvider sets flag but not flag2.
            return RunWithProgress(a, b, Quaratia.Client.Operations.TeamOperationTypes.CheckOut);
        }

        // Check in (c true) or only send the changes of (c false) the given packages.
        public static bool vyIe(object a, IEnumerable<System.Guid> b, bool c)
        {
            // c true maps to CheckIn, which releases locks; c false maps to SendChanges, which
            // keeps them.
            return RunWithProgress(a, b, c ? Quaratia.Client.Operations.TeamOperationTypes.CheckIn : Quaratia.Client.Operations.TeamOperationTypes.SendChanges);
        }

        // Undo the checkout of the given packages.
        public static bool gyIp(object a, IEnumerable<System.Guid> b)
        {
            // Returns false when the user answers no in UndoCheckout's confirmation. An undo that
            // fails after confirmation still returns true.
            return RunWithProgress(a, b, Quaratia.Client.Operations.TeamOperationTypes.UndoCheckout);
        }

        // Get the server's changes for the given packages.
        public static bool WyIA(object a, IEnumerable<System.Guid> b)
        {
            // Update runs only when CheckProvider sets both flags; otherwise Success is not
            // assigned by RunTeamOperation.
            return RunWithProgress(a, b, Quaratia.Client.Operations.TeamOperationTypes.Update);
        }

        // Get the server's changes for the whole project (UpdateAll). b skips the provider check.
        public static void UpdateTeamProject(object a, bool b)
        {
            // With b true, RunTeamOperation skips CheckProvider and always takes the UpdateAll
            // branch. With b false the branch needs both flags from CheckProvider.
            RunWithProgress(a, null, Quaratia.Client.Operations.TeamOperationTypes.UpdateAll, b ? N8U.TeamOperation.CheckProviderMode.Skip : N8U.TeamOperation.CheckProviderMode.LeaveToUser);
        }

        // Send the changes of every locally modified package (SendAllChanges).
        public static void xyIV(object a)
        {
            // The return value is dropped; the SendAllChanges case does not assign Success either.
            RunWithProgress(a, null, Quaratia.Client.Operations.TeamOperationTypes.SendAllChanges);
        }

        // Check out every package of the project (CheckOutAll).
        public static void ByIF(object a)
        {
            RunWithProgress(a, null, Quaratia.Client.Operations.TeamOperationTypes.CheckOutAll);
        }

        // Check in every package checked out by the user (CheckInAll).
        public static void KyIf(object a)
        {
            // CheckInAll passes releaseLocks true, so only packages passing CanCheckIn are
            // committed.
            RunWithProgress(a, null, Quaratia.Client.Operations.TeamOperationTypes.CheckInAll);
        }

        // Undo the checkout of every package that can be undone (UndoCheckoutAll).
        public static void hyI5(object a)
        {
            RunWithProgress(a, null, Quaratia.Client.Operations.TeamOperationTypes.UndoCheckoutAll);
        }

        // The "all" variants pass no ids: RunTeamOperation collects them from the document.
        private static bool RunWithProgress(object a, IEnumerable<System.Guid> b, Quaratia.Client.Operations.TeamOperationTypes type, N8U.TeamOperation.CheckProviderMode mode = N8U.TeamOperation.CheckProviderMode.LeaveToUser)
        {
            // RunTeamOperation casts its first argument to N8U.TeamOperation, so whatever invokes
            // the work handler must pass this operation as the sender.
            N8U.TeamOperation operation = new N8U.TeamOperation();
            operation.OperationType = type;
            operation.SetCheckProviderMode(mode);
            operation.Client = (Ppf.opO)a;
            operation.File = ((Ppf.opO)a).PCAU();
            operation.TargetIds = b;
            operation.AddWorkHandler(new EventHandler(RunTeamOperation));

            // The progress window is configured with the operation and then ShowDialog blocks
            // until the work finishes, so Success is read only after RunTeamOperation has run.
            eZu.PasswordLinkWindow progress = new eZu.PasswordLinkWindow(null, false);
            progress.Uhje(false);
            progress.Chjp(operation);
            progress.AhjS(false);
            progress.Jhjj(true);
            progress.ShowDialog();
            // Cases that never assign Success leave the operation's existing value, which is
            // returned as it stands.
            return operation.Success;
        }

        // Check out the given packages.
        public static bool byI6(object a, IEnumerable<System.Guid> b, bool c)
        {
            ((Ppf.opO)a).PCAU().Team.nvsU();
            ((Ppf.opO)a).CommitOuterObject(true);
            // nvsU and CommitOuterObject(true) run first, so the status filter below reads the
            // state left after them.
            qoX.Dop.Y9a teamController = ((Ppf.opO)a).PCAU().Team;
            // Only packages that pass CanGetLatest are checked out. The rest of b are dropped before any
            // server work.
            b = FilterPackages(teamController, b, (Quaratia.Platform.TeamStatus.TeamItemStatus t) => t.CanGetLatest);
            // checkedOutList collects packages that turned out conflicted, for ShowConflicts at
            // the end. unmodifiedPackages is a set of packages the fetch did not touch.
            // forceLockBreakPackages holds packages locked by others that can be offered for a
            // forced break.
            List<System.Guid> checkedOutList = new List<System.Guid>();
            Jr9.brh<System.Guid> unmodifiedPackages = new Jr9.brh<System.Guid>();
            List<System.Guid> forceLockBreakPackages = new List<System.Guid>();

            try
            {
                // c true does the full fetch and per-package checkout inside the write lock. c
                // false only asks xvWM for packages to offer for a lock break.
                if (c)
                {
                    teamController.jvmC(b, false);
                    using (Disposables.DisposableAction designDocWriteLock = ((Ppf.opO)a).PCAU().Y0ds())
                    {
                        IEnumerable<System.Guid> ignoreConflictsPackageIds;
                        IEnumerable<vzf.wzO> packageInfo;
                        // gvmO fetches b and reports the returned packages in packageInfo.
                        // ShowDeletedFiles then lists their names in a FilesDeleted message when
                        // there are any.
                        teamController.gvmO(b, out ignoreConflictsPackageIds, out packageInfo);
                        ShowDeletedFiles(packageInfo);
                        unmodifiedPackages.UnionWith(b);
                        // unmodifiedPackages becomes b minus the fetched packages. Example: b {A,
                        // B, C} with B fetched leaves {A, C}.
                        unmodifiedPackages.ExceptWith(Wgh.zgc.Select<vzf.wzO, System.Guid>(packageInfo, (vzf.wzO info) => info.PackageId));
                        IEnumerable<Quaratia.Platform.TeamStatus.TeamItemStatus> tInfos = teamController.evWh(b);
                        List<string> locked = new List<string>();
                        foreach (Quaratia.Platform.TeamStatus.TeamItemStatus current in tInfos)
                        {
                            System.Guid packageId = current.PackageId;
                            // IsConflicted packages are checked out and also listed as conflicts to
                            // report. Packages that pass neither IsConflicted nor IsCheckedOutByOther are checked out
                            // without a report.
                            if (current.IsConflicted)
                            {
                                // A conflicted package is checked out with pvmI and also
                                // remembered for the conflict report.
                                teamController.pvmI(current.PackageId);
                                checkedOutList.Add(packageId);
                            }
                            else
                            {
                                if (current.IsCheckedOutByOther)
                                {
                                    // Locks held by others go into a single message. Locks failing
                                    // IsUnsafeOrConflicted are offered for a forced break.
                                    if (current.IsUnsafeOrConflicted)
                                    {
                                        // The display name from rmhH goes into locked, so one
                                        // message lists every package held by others.
                                        locked.Add(((Ppf.opO)a).rCA5().Wm04(packageId).rmhH());
                                    }
                                    else
                                    {
                                        forceLockBreakPackages.Add(packageId);
                                    }
                                }
                                else
                                {
                                    teamController.pvmI(current.PackageId);
                                }
                            }
                        }
                        // Conflicted packages are taken out of the set before XvmK and SvmD run on
                        // it. Continuing the example, if A was conflicted, {C} remains.
                        unmodifiedPackages.ExceptWith(checkedOutList);
                        teamController.XvmK(unmodifiedPackages, hVv.VV2.DT1g(FxDB.bJku(200414)), false);
                        teamController.SvmD(unmodifiedPackages);
                        if (Wgh.zgc.PTqx<string>(locked))
                        {
                            string text = "";
                            using (List<string>.Enumerator enumerator2 = locked.GetEnumerator())
                            {
                                while (enumerator2.MoveNext())
                                {
                                    string current2 = enumerator2.Current;
                                    // Each name is followed by the separator text from resource
                                    // 77220, including the last one.
                                    text = text + current2 + FxDB.bJku(77220);
                                }
                            }
                            AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.FilesCheckedOutByOthers, text, ""));
                        }
                        // showOwners is true here, so the lock-break dialog lists each package's
                        // owner username.
                        HandleLockedPackages(a, true, forceLockBreakPackages);
                        teamController.ovs6(false);
                    }
                }
                else
                {
                    IEnumerable<System.Guid> failedPackages;
                    // xvWM returns the ids to offer for a lock break. The failedPackages output is
                    // not read here.
                    forceLockBreakPackages = new List<System.Guid>(teamController.xvWM(b, out failedPackages));
                    HandleLockedPackages(a, false, forceLockBreakPackages);
                    teamController.ovs6(false);
                }
            }
            catch (Exception exception)
            {
                // A read-only-mode server error is shown through oylt without AyIH's hvsY call,
                // then the c-false path is retried. Every exception still makes the method return
                // false, and ShowConflicts is skipped.
                if (exception is global::MelsaVan.Valdero.ValderoException && ((global::MelsaVan.Valdero.ValderoException)exception).ErrorType == Quaratia.International.ValderoErrorType.InReadonlyMode)
                {
                    feQ.oylt(FxDB.bJku(140642), exception);
                    IEnumerable<System.Guid> failedPackages;
                    forceLockBreakPackages = new List<System.Guid>(teamController.xvWM(b, out failedPackages));
                    HandleLockedPackages(a, false, forceLockBreakPackages);
                    teamController.ovs6(false);
                }
                else
                {
                    feQ.AyIH(teamController, FxDB.bJku(140642), exception);
                }

                return false;
            }

            // Reached only when no exception was thrown. The conflicted packages are listed, and
            // an empty list shows nothing.
            ShowConflicts(a, checkedOutList);
            return true;
        }

        // Handle packages that are locked by someone else.
        private static void HandleLockedPackages(object client, bool showOwners, List<System.Guid> packageIds)
        {
            // SelectLockedPackages shows no dialog for an empty list and returns an empty list on
            // cancel, so wvmE runs only for a non-empty choice.
            List<System.Guid> failedPackages = SelectLockedPackages(client, packageIds, showOwners);
            if (failedPackages.Count > 0)
            {
                ((Ppf.opO)client).PCAU().Team.wvmE(failedPackages);
            }
        }

        // Undo checkout operations.
        private static bool UndoCheckout(object client, IEnumerable<System.Guid> packageIds)
        {
            // The confirmation comes first. Answering no returns false before any status is read
            // or anything is committed.
            if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(FxDB.bJku(200454)), null))
            {
                return false;
            }
            ((Ppf.opO)client).PCAU().Team.nvsU();
            qoX.Dop.Y9a teamController = ((Ppf.opO)client).PCAU().Team;
            // Only packages that pass CanUndoCheckOut are kept, so the undo list can end up empty.
            packageIds = FilterPackages(teamController, packageIds, (Quaratia.Platform.TeamStatus.TeamItemStatus t) => t.CanUndoCheckOut);
            ((Ppf.opO)client).CommitOuterObject(true);
            // jvmC runs before the write lock, as in CommitPackages and byI6.
            teamController.jvmC(packageIds, false);
            try
            {
                // One list is built from the filtered ids and used for every step inside the lock
                // and for RefreshPackages after it.
                List<System.Guid> list = new List<System.Guid>(packageIds);
                using (Disposables.DisposableAction designDocWriteLock = ((Ppf.opO)client).PCAU().Y0ds())
                {
                    // Order matters: ovm3, then fetch, then BvmQ, then SvmD, and only then ovs6.
                    // RefreshPackages runs after the lock is released.
                    teamController.ovm3(list);
                    IEnumerable<System.Guid> ignoredIds;
                    IEnumerable<vzf.wzO> files;
                    teamController.gvmO(list, out ignoredIds, out files);
                    teamController.BvmQ(list);
                    teamController.SvmD(list);
                    teamController.ovs6(false);
                }
                ((Ppf.opO)client).PCAU().RefreshPackages(list);
            }
            catch (Exception ex)
            {
                // Errors are shown through AyIH but the method still returns true, so the return
                // value means "confirmed" rather than "completed".
                feQ.AyIH(teamController, FxDB.bJku(200604), ex);
            }
            return true;
        }

        // Notify the user that there are conflicts to be resolved.
        private static void ShowConflicts(object client, IEnumerable<System.Guid> checkedOutList)
        {
            // Nothing is shown for a null list, and flag stays false for an empty one, so no
            // warning is shown then either.
            if (checkedOutList != null)
            {
                string text = "";
                bool flag = false;
                using (IEnumerator<System.Guid> enumerator = checkedOutList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        System.Guid current = enumerator.Current;
                        flag = true;
                        vzf.wzO fileInfo = ((Ppf.opO)client).rCA5().Wm04(current);
                        // Each package's display name is followed by the separator text from
                        // resource 2700.
                        text = text + fileInfo.rmhH() + FxDB.bJku(2700);
                    }
                }
                if (flag)
                {
                    AppRuntime.AppHost.ShowWarningMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.HaveConflicts, text, ""), hVv.VV2.DT1g(FxDB.bJku(200636)));
                }
            }
        }

        // Show dialog for choosing local version on conflict resolution.
        public static Quaratia.Platform.AxDialogResult LyIL(object a, IEnumerable<System.Guid> b, out IEnumerable<System.Guid> c, out IEnumerable<System.Guid> d)
        {
            // flag records whether b yielded any id; with none, no dialog opens.
            bool flag = false;
            Quaratia.Platform.AxDialogResult axDialogResult = Quaratia.Platform.AxDialogResult.OK;
            sPO.LPv<vzf.wzO, string> optionals = new sPO.LPv<vzf.wzO, string>();
            using (IEnumerator<System.Guid> enumerator = b.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    System.Guid current = enumerator.Current;
                    flag = true;
                    Quaratia.Platform.TeamStatus.TeamItemStatus eBV = ((Ppf.opO)a).PCAU().Team.BvsA(current);
                    vzf.wzO fileInfo = ((Ppf.opO)a).rCA5().Wm04(current);
                    // optionals maps each package's file info to the text from its status's fsU4,
                    // which the selection panel lists.
                    optionals[fileInfo] = eBV.Status.fsU4();
                }
            }
            if (flag)
            {
                RRm.RSelectableAdaptivePanel cRw = new RRm.RSelectableAdaptivePanel(optionals);
                axDialogResult = cRw.Khp2();
                // Selected ids come back through c and deselected ids through d. CommitPackages
                // passes them on to qvmk and Ivm1. A null from the panel becomes an empty list.
                c = (cRw.SelectedPanelIds ?? new List<System.Guid>());
                d = (cRw.DeselectedPanelIds ?? new List<System.Guid>());
            }
            else
            {
                // With no conflicts the method returns OK and two empty lists, so callers proceed
                // as if the user had confirmed.
                c = new List<System.Guid>();
                d = new List<System.Guid>();
            }
            return axDialogResult;
        }

        // Select packages for a forced checkin or lock break.
        private static List<System.Guid> SelectLockedPackages(object client, IEnumerable<System.Guid> packageIds, bool showOwners)
        {
            bool flag = false;
            // The result starts as an empty list, so a cancelled dialog or an empty input gives an
            // empty list rather than null.
            IEnumerable<System.Guid> enumerable = new List<System.Guid>();
            sPO.LPv<vzf.wzO, string> optionals = new sPO.LPv<vzf.wzO, string>();
            using (IEnumerator<System.Guid> enumerator = packageIds.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    System.Guid current = enumerator.Current;
                    flag = true;
                    vzf.wzO fileInfo = ((Ppf.opO)client).rCA5().Wm04(current);
                    Quaratia.Platform.TeamStatus.TeamItemStatus eBV = ((Ppf.opO)client).PCAU().Team.BvsA(current);
                    vzf.wzO key = fileInfo;
                    string owner;
                    if (!showOwners)
                    {
                        // Without showOwners the value is null, and the dialog's first argument
                        // (!showOwners) is true.
                        owner = null;
                    }
                    else
                    {
                        owner = eBV.Status.esUd().Username;
                    }
                    optionals[key] = owner;
                }
            }
            if (flag)
            {
                nRn.RAdaptivePanel dialog = new nRn.RAdaptivePanel(!showOwners, optionals);
                if (dialog.Khp2() == Quaratia.Platform.AxDialogResult.OK)
                {
                    enumerable = (dialog.SelectedPanelIds ?? new List<System.Guid>());
                }
            }
            // The choice is returned through Wgh.zgc.ITqD, as a List<Guid>.
            return Wgh.zgc.ITqD<System.Guid>(enumerable);
        }

        // Ask the user which of the given packages to include.
        private static IEnumerable<System.Guid> SelectPackagesToInclude(object client, IEnumerable<System.Guid> packageIds)
        {
            bool flag = false;
            sPO.LPv<vzf.wzO, string> optionals = new sPO.LPv<vzf.wzO, string>();
            IEnumerable<System.Guid> enumerable = new List<System.Guid>();
            using (IEnumerator<System.Guid> enumerator = packageIds.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    System.Guid current = enumerator.Current;
                    flag = true;
                    vzf.wzO fileInfo = ((Ppf.opO)client).rCA5().Wm04(current);
                    // Each file info is mapped to the username from its status's esUd, shown so
                    // the user can decide per package.
                    optionals[fileInfo] = ((Ppf.opO)client).PCAU().Team.BvsA(current).Status.esUd().Username;
                }
            }
            if (flag)
            {
                qbs.GRz gRz = new qbs.GRz(optionals);
                if (gRz.Khp2() == Quaratia.Platform.AxDialogResult.OK)
                {
                    // yMK9 may return null; the final return replaces null with an empty list.
                    enumerable = gRz.yMK9();
                }
            }
            return enumerable ?? new List<System.Guid>();
        }

        // Show an error to the user.
        public static void oylt(object a, object b)
        {
            string details;
            // b is cast to Exception further down, so it must be an exception. kwF.awJ errors are
            // the ones that carry a numeric code through KsYd.
            kwF.awJ providerError = b as kwF.awJ;
            bool workingCopyLocked = providerError != null && providerError.KsYd() == 155004;
            // A code of 155004, or a type name equal to the resource string, gives the
            // WorkingCopyLocked message. In that case the exception is wrapped in RU8.iUa before
            // being shown.
            if (workingCopyLocked || ((Exception)b).GetType().Name == FxDB.bJku(200656))
            {
                details = global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.WorkingCopyLocked, (string)a, "");
                b = new RU8.iUa((Exception)b);
            }
            else
            {
                global::MelsaVan.Valdero.ValderoException serverError = b as global::MelsaVan.Valdero.ValderoException;
                if (serverError != null)
                {
                    // When KTsg is true the exception is also reported through ReportException.
                    // Either way the user sees only the server message as a warning, and the
                    // details dialog below is skipped.
                    if (serverError.KTsg())
                    {
                        AppExtensions.AppHostExtensions.ReportException(b);
                    }
                    AppRuntime.AppHost.ShowWarningMessage(serverError.Message, FxDB.bJku(200712));
                    return;
                }
                // Any other exception gets details formatted from a resource string with a as the
                // argument.
                details = hVv.VV2.IT1i(FxDB.bJku(200758), new object[]
                {
                    a
                });
            }
            // The dialog title is a followed by a resource text. The details and the exception,
            // wrapped or not, complete it.
            new V6o.H6Y(string.Concat((string)a, hVv.VV2.DT1g(FxDB.bJku(200942))), details, (Exception)b).Khp2();
        }

        // Tell the user which files were deleted.
        private static void ShowDeletedFiles(IEnumerable<vzf.wzO> p)
        {
            string text = "";
            bool flag = false;
            using (IEnumerator<vzf.wzO> enumerator = p.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    vzf.wzO current = enumerator.Current;
                    flag = true;
                    // Names are joined with the resource 2700 separator; the early return below
                    // means an empty sequence shows no message.
                    text = text + current.rmhH() + FxDB.bJku(2700);
                }
            }
            if (!flag)
            {
                return;
            }
            AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.FilesDeleted, text, ""));
        }

        // Confirm overwrites by the user.
        public static Quaratia.Platform.AxDialogResult OylM(object a, IEnumerable<System.Guid> b, bool c, out IEnumerable<System.Guid> d)
        {
            // list holds file infos for the dialog, list2 the matching ids, and list3 the ids
            // returned through d.
            System.Collections.Generic.List<vzf.wzO> list = new System.Collections.Generic.List<vzf.wzO>();
            System.Collections.Generic.List<System.Guid> list2 = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> list3 = new System.Collections.Generic.List<System.Guid>();
            qoX.Dop.Y9a teamController = ((Ppf.opO)a).PCAU().Team;
            foreach (System.Guid current in b)
            {
                Quaratia.Platform.TeamStatus.TeamItemStatus eBV = teamController.BvsA(current);
                // Ids whose status lookup returns null are skipped entirely: they are neither
                // returned nor listed in the dialog.
                if (eBV != null)
                {
                    // Packages that pass CanSubmit go to the output without asking. The rest are listed
                    // in the overwrite dialog.
                    if (eBV.CanSubmit)
                    {
                        list3.Add(current);
                    }
                    else
                    {
                        list.Add(((Ppf.opO)a).rCA5().Wm04(current));
                        list2.Add(current);
                    }
                }
            }
            // d is set before the dialog, so after a cancel it still holds the CanSubmit packages.
            d = list3;
            if (list2.Count > 0)
            {
                // c is passed to the overwrite dialog unchanged, with the file infos of the
                // packages that fail CanSubmit.
                zRO.sR0 dialog = new zRO.sR0(c, list);
                if (dialog.Khp2() == Quaratia.Platform.AxDialogResult.OK)
                {
                    // FM1N gives the ids the user picked. These are checked out through yyIU,
                    // which opens its own progress window, before they are added to d.
                    List<System.Guid> ignorePkgIds = Wgh.zgc.ITqD<System.Guid>(dialog.FM1N());
                    // If the dialog selects nothing, OK is returned and d keeps only the CanSubmit
                    // packages.
                    if (ignorePkgIds.Count == 0)
                    {
                        return Quaratia.Platform.AxDialogResult.OK;
                    }
                    if (!feQ.yyIU(a, ignorePkgIds))
                    {
                        // A failed checkout returns Cancel, but d still holds the CanSubmit
                        // packages assigned earlier.
                        return Quaratia.Platform.AxDialogResult.Cancel;
                    }
                    list3.AddRange(ignorePkgIds);
                    d = list3;
                    // Example: b {A passes CanSubmit, B does not}. The user picks B and the
                    // checkout succeeds, so d = [A, B] and OK is returned.
                    return Quaratia.Platform.AxDialogResult.OK;
                }
                else
                {
                    return Quaratia.Platform.AxDialogResult.Cancel;
                }
            }
            return Quaratia.Platform.AxDialogResult.OK;
        }

        // Export the Team Project.
        public static string Wyly(object a, object b, object c, Quaratia.Platform.ShortcutFileType d)
        {
            Ppf.opO client = (Ppf.opO)a;
            string shortCutId = (string)b;
            string revisionTag = (string)c;
            Quaratia.Platform.ShortcutFileType fileType = d;
            string exportPath = null;

            // Team projects use the default filter and type name; TeamLib switches both to another
            // pair of resource strings.
            string fileFilter = FxDB.bJku(24142);
            string fileTypeName = FxDB.bJku(68542);
            if (fileType == Quaratia.Platform.ShortcutFileType.TeamLib)
            {
                fileFilter = FxDB.bJku(24116);
                fileTypeName = FxDB.bJku(200960);
            }

            JxCi.txCy saveDialog = new JxCi.txCy();
            // The save dialog's start value comes from pdN.Yd3.cs5 for TeamProjectExport. After
            // OK, Kse receives the chosen file's folder under the same key.
            saveDialog.rWXz(pdN.Yd3.cs5(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.TeamProjectExport));
            saveDialog.rWAy(fileFilter);
            // Two filter entries are set: one formatted with the type name, and one made of a
            // resource text followed by the filter.
            saveDialog.xWXF(new string[]
            {
                hVv.VV2.IT1i(FxDB.bJku(200984), new object[]
                {
                    fileTypeName
                }),
                string.Concat(FxDB.bJku(201018), fileFilter)
            });

            // This revision tag gets a different title. The current state is also committed and
            // flushed with FlushPending before the export.
            if (revisionTag == FxDB.bJku(23094))
            {
                saveDialog.Title = hVv.VV2.IT1i(FxDB.bJku(201026), new object[]
                {
                    fileTypeName
                });
                client.CommitOuterObject(true);
                client.PCAU().FlushPending();
            }
            else
            {
                saveDialog.Title = hVv.VV2.IT1i(FxDB.bJku(201120), new object[]
                {
                    revisionTag,
                    fileTypeName
                });
            }

            exportPath = null;
            // Anything but OK returns null before any stored folder, file check or server work.
            if (saveDialog.gWXf() != Quaratia.Platform.AxDialogResult.OK)
            {
                return exportPath;
            }

            pdN.Yd3.Kse(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.TeamProjectExport, IVT.HVG.Folder(saveDialog.FileName));
            FileInfo file = new FileInfo(saveDialog.FileName);
            // When the chosen file already exists and AppHostExtensions.Exists also holds for it,
            // the ExportPathReadOnly message is shown and null is returned without exporting.
            if (file.Exists && AppExtensions.AppHostExtensions.Exists(file))
            {
                AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ExportPathReadOnly, "", ""));
                return null;
            }

            // This operation has Skip mode, no client and no target ids, and its only work handler
            // is the lambda below, so none of RunTeamOperation's cases run for an export.
            N8U.TeamOperation operation = new N8U.TeamOperation();
            operation.SetCheckProviderMode(N8U.TeamOperation.CheckProviderMode.Skip);
            operation.File = client.PCAU();
            operation.SetStatusText(hVv.VV2.IT1i(FxDB.bJku(201198), new object[]
            {
                fileTypeName
            }));
            operation.AddWorkHandler(new EventHandler((sender, args) =>
            {
                // exportPath is set inside the callback. The method returns it only after ShowDialog has
                // run the progress, and it stays null if the callback never runs.
                exportPath = client.PCAU().Team.gvW0(shortCutId, revisionTag, saveDialog.FileName, fileType);
            }));

            // The progress window is set up exactly as in RunWithProgress; ShowDialog blocks until
            // the export callback has finished.
            eZu.PasswordLinkWindow progress = new eZu.PasswordLinkWindow(null, false);
            progress.Uhje(false);
            progress.Chjp(operation);
            progress.AhjS(false);
            progress.Jhjj(true);
            progress.ShowDialog();
            return exportPath;
        }

        // Keep the packages whose team status passes the test.
        private static IEnumerable<System.Guid> FilterPackages(object team, IEnumerable<System.Guid> packageIds, Predicate<Quaratia.Platform.TeamStatus.TeamItemStatus> test)
        {
            qoX.Dop.Y9a teamController = (qoX.Dop.Y9a)team;
            // Each id's status is fetched with BvsA and handed to test. The ids for which test
            // returns true are returned as a list from Wgh.zgc.ITqD.
            return Wgh.zgc.ITqD<System.Guid>(Wgh.zgc.bTuF<System.Guid>(packageIds, new YgM.igb<System.Guid, bool>((System.Guid id) => test(teamController.BvsA(id)))));
        }

        // Convert the package's team status to a state number.
        public static int zyl0(object a, System.Guid b)
        {
            // Example: a status that is both IsConflicted and IsNew but not IsCheckedOut gives 5,
            // because IsConflicted is checked before IsNew.
            Quaratia.Platform.TeamStatus.TeamItemStatus teamStatus = ((Ppf.opO)a).PCAU().Team.BvsA(b);
            // Checks are made in order, and the first that passes decides: IsCheckedOut gives 1, IsConflicted
            // gives 5, IsUnsafeOrConflicted gives 3, IsNew gives 6, anything else 0. A status that passes both IsCheckedOut
            // and IsConflicted gives 1.
            return (teamStatus.IsCheckedOut ? 1 :
                (teamStatus.IsConflicted ? 5 :
                (teamStatus.IsUnsafeOrConflicted ? 3 :
                (teamStatus.IsNew ? 6 :
                0))));
        }

        // Confirm and prepare an upgrade of the team project.
        private static bool ConfirmUpgrade(object client, object requiredVersion, object currentVersion)
        {
            qoX.Dop.Y9a teamController = ((Ppf.opO)client).PCAU().Team;
            try
            {
                // dvsV returns two strings and a flag. The question uses Item2 when it is
                // non-empty, otherwise Item1.
                ValueTuple<string, string, bool> valueTuple = teamController.dvsV();
                string item = valueTuple.Item1;
                string item2 = valueTuple.Item2;
                // The question is formatted with the application version, requiredVersion, that
                // name and currentVersion, in that order.
                string text = hVv.VV2.IT1i(FxDB.bJku(201272), new object[]
                {
                    Quaratia.Platform.Configuration.Configurations.AppendVersion(false, false),
                    requiredVersion,
                    (global::MelsaVan.StringExtensions.IsNotEmpty(item2) ? item2 : item),
                    currentVersion
                });
                // A "no" falls through to the final return false without changing anything.
                if (AppRuntime.AppHost.AskYesQuestion(text, null))
                {
                    // allowReadOnly is false, so the provider must be Online (or in a state
                    // CheckProviderState does not list). Otherwise a message is shown and the
                    // upgrade stops.
                    if (!feQ.Fyls(((Ppf.opO)client).PCAU().FileName, ((Ppf.opO)client).PCAU().Team.cvWj(), false))
                    {
                        return false;
                    }
                    teamController.nvsU();
                    ((Ppf.opO)client).CommitOuterObject(true);
                    text = hVv.VV2.DT1g(FxDB.bJku(201998));
                    Jr9.brh<string> brh = new Jr9.brh<string>();
                    bool flag = false;
                    // Each username from svWq's statuses is added once through the brh set.
                    // Example: two statuses owned by one user and one by another list two names,
                    // each followed by the separator.
                    using (IEnumerator<Quaratia.Platform.TeamStatus.TeamItemStatus> enumerator = teamController.svWq().GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            Quaratia.Platform.TeamStatus.TeamItemStatus current = enumerator.Current;
                            flag = true;
                            string text2 = current.Status.esUd().Username;
                            if (!brh.Contains(text2))
                            {
                                brh.Add(text2);
                                text = text + text2 + FxDB.bJku(2700);
                            }
                        }
                    }
                    text += hVv.VV2.DT1g(FxDB.bJku(202112));
                    // The second question is asked only when svWq returned at least one status.
                    // With none, vvWt and ovs6 run without asking.
                    if (flag && !AppRuntime.AppHost.AskYesQuestion(text, null))
                    {
                        return false;
                    }
                    teamController.vvWt(false);
                    teamController.ovs6(false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported through AyIH and the method returns false.
                feQ.AyIH(teamController, FxDB.bJku(202352), ex);
            }
            return false;
        }

        // Check that the revision provider is usable.
        public static bool Fyls(object a, object b, bool c = false)
        {
            // b is cast to AwX.Lwp and its state comes from BsSK. a is only the file name inserted
            // into messages, and c permits ReadOnly.
            return CheckProviderState((
                (AwX.Lwp)b
            ).BsSK(), a, c);
        }

        // Verify the state of the server.
        private static bool CheckProviderState(Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState state, object fileName, bool allowReadOnly = false)
        {
            // Online always passes. ReadOnly passes only with allowReadOnly. Offline and
            // PartiallyOnline show a message naming fileName and fail. Any other state passes
            // silently.
            bool result;
            switch (state)
            {
                case Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.Online:
                    result = true;
                    break;
                case Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.ReadOnly:
                    if (allowReadOnly)
                    {
                        result = true;
                    }
                    else
                    {
                        AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.InReadonlyMode, "", ""));
                        result = false;
                    }
                    break;
                case Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.Offline:
                    AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ConnectionErrorOffline, (string)fileName, ""));
                    result = false;
                    break;
                case Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.PartiallyOnline:
                    AppRuntime.AppHost.ShowInformationMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.SVNCannotFindTeamDirectory, (string)fileName, ""));
                    result = false;
                    break;
                default:
                    result = true;
                    break;
            }
            return result;
        }

        // Check that the team project's version can be used by this client.
        public static void rylW(object a, out bool b, out bool c, bool d = false)
        {
            // b becomes true only when the checks below finish without an exception. c becomes
            // true when the project may be used.
            b = false;
            c = false;
            qoX.Dop.Y9a teamController = ((Ppf.opO)a).PCAU().Team;
            try
            {
                // a2 is the project's version as reported by MvWv, compared below with the
                // versions from iNq.lN7.
                fXY.SXF a2 = teamController.MvWv();
                // If the project's version is newer than PTbY, the stream read from the provider
                // decides, through Hwj.EwC.Gseb, whether it can be used.
                if (iNq.lN7.PTbY < a2)
                {
                    // The stream is fetched from the provider at Head under a name built from a2's
                    // text plus a resource suffix, and it is disposed after Gseb has read it.
                    using (System.IO.Stream stream = teamController.cvWj().wsSD(a2.ToString() + FxDB.bJku(202394), RevisionTag.Head))
                    {
                        // A missing or empty stream shows TeamDirectoryNotFound with the
                        // provider's shortcut and returns early, leaving both b and c false.
                        if (stream == null || stream.Length == 0L)
                        {
                            AppRuntime.AppHost.ShowWarningMessage(global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.TeamDirectoryNotFound, teamController.cvWj().GreetingResponse.Shortcut, ""), null);
                            return;
                        }
                        else
                        {
                            string responseStr;
                            fXY.SXF sXF;
                            // Gseb reads the stream and decides c. On false, its responseStr is
                            // shown as a warning.
                            c = Hwj.EwC.Gseb(stream, true, out responseStr, out sXF);
                            if (!c)
                            {
                                AppRuntime.AppHost.ShowWarningMessage(responseStr, null);
                            }
                        }
                    }
                }
                else
                {
                    // Here a2 is at most PTbY. Writing versions as numbers, with PTbY 5 and eTbs()
                    // 4: a2 of 4 or more passes; a2 of 3 goes to ConfirmUpgrade(5, 3). If eTbs()
                    // were 6, only a2 of 5 would pass without asking.
                    if (!(a2 >= iNq.lN7.eTbs()))
                    {
                        if (iNq.lN7.eTbs() > iNq.lN7.PTbY &&
                            a2 >= iNq.lN7.PTbY)
                        {
                            // No upgrade needed.
                            c = true;
                        }
                        else
                        {
                            c = ConfirmUpgrade(a, iNq.lN7.PTbY, a2);
                        }
                    }
                    else
                    {
                        // No upgrade needed
                        c = true;
                    }
                }
                b = true;
            }
            catch (Exception ex)
            {
                // Unhandled exceptions are rethrown with their original stack, leaving b false.
                // cylB receives Item2 of dvsV when it is non-empty, otherwise Item1, as the name
                // used in messages.
                ValueTuple<string, string, bool> valueTuple = teamController.dvsV();
                string item = valueTuple.Item1;
                string item2 = valueTuple.Item2;
                if (!feQ.cylB(ex, global::MelsaVan.StringExtensions.IsNotEmpty(item2) ? item2 : item))
                {
                    throw;
                }
            }
        }

        // Show the right message for an exception; returns false when it was not handled.
        public static bool cylB(object a, object b)
        {
            // An RU8.iUa counts as handled with no further message.
            if (a is RU8.iUa)
            {
                return true;
            }
            // An exception whose type name equals the resource string is shown as the provider
            // being offline.
            if (((Exception)a).GetType().Name.Equals(FxDB.bJku(202414)))
            {
                CheckProviderState(Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.Offline, b, false);
                return true;
            }
            if (a is System.AggregateException)
            {
                // An AggregateException is unwrapped one level: InnerException yields only its
                // first inner exception.
                a = ((Exception)a).InnerException;
            }

            global::MelsaVan.Valdero.ValderoException serverError = a as global::MelsaVan.Valdero.ValderoException;
            if (serverError != null)
            {
                Quaratia.International.ValderoErrorType valderoErrorType = serverError.ErrorType;
                // This error type is reported as not handled, so rylW rethrows it.
                if (valderoErrorType == Quaratia.International.ValderoErrorType.ValdeRoException)
                {
                    return false;
                }
                if (valderoErrorType == Quaratia.International.ValderoErrorType.ServerNoResponse)
                {
                    CheckProviderState(Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.Offline, b, false);
                }
                else
                {
                    AppRuntime.AppHost.ShowInformationMessage(serverError.Message);
                }
                return true;
            }

            // -123 marks "no code found". The method returns false when neither a provider error
            // nor a type matching the pattern supplies one.
            int num = -123;
            kwF.awJ providerError = a as kwF.awJ;
            if (providerError != null)
            {
                num = providerError.KsYd();
            }
            else
            {
                Type type = ((Exception)a).GetType();
                if (Regex.IsMatch(type.Name, FxDB.bJku(104754)))
                {
                    // For other types whose name matches the resource pattern, the code is read by
                    // reflection from a property named by another resource. The cast to int throws
                    // if that property is missing or not an int.
                    num = (int)type.GetProperty(FxDB.bJku(104818)).GetValue(a, null);
                }
            }

            if (num == -123)
            {
                return false;
            }
            // These four codes give the PartiallyOnline message; every other code found gives the
            // Offline message. Both are reported as handled.
            if (num == 160013 || num == 175002 || num == 175013 || num == 210005)
            {
                CheckProviderState(Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.PartiallyOnline, b, false);
            }
            else
            {
                CheckProviderState(Quaratia.Platform.Storage.RevisionTracking.RevisionProviderState.Offline, b, false);
            }
            return true;
        }

        // Read the version information stored in a team project file.
        public static bool lylJ(object a, out string b, out fXY.SXF c)
        {
            bool flag = false;
            // File.OpenRead throws when the file cannot be opened; nothing here catches it. The
            // wrapped stream is disposed once RvmS has read the version into c and the text into
            // b.
            using (GVD.dVe stream = new GVD.dVe(System.IO.File.OpenRead((string)a), Quaratia.IO.AccessMode.Read, true))
            {
                flag = qoX.Dop.Y9a.RvmS(stream, out c, out b);
            }
            return flag;
        }
    }
}
