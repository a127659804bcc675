/*
 * Runs the team (shared repository) workflows for a client's design document: creating a team
 * project through dialogs, committing or checking in packages, checking out, undoing checkouts,
 * exporting a revision, and checking the repository provider's state and the project version.
 * RunTeamOperation dispatches on the operation type to CommitPackages, iO6H and UndoCheckout. Each
 * of these calls Kqq9 on the team object, keeps only the requested ids whose status passes a
 * predicate through FilterPackages, runs the repository calls inside SuspendChangeTracking, and
 * asks the user through dialogs which packages to include. The static lastCommitComment carries
 * the text typed into the commit dialog from one attempt to the next. Failures go through TO6Q and
 * fO60, and rOs2 maps connection errors onto CheckProviderState messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Client.Operations;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage.RevisionTracking;
using BGc;
using BP1;
using doC;
using EPw;
using Esw;
using FPO;
using gD8;
using hdO;
using is2;
using KMy;
using MzC;
using otd;
using Usl;
using DesignDocumentType = Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType;

namespace wZK
{
    public abstract partial class cZN
    {
        /// <summary>
        /// Comment text from the last commit dialog. ShowCommitDialog sets it, team.oqYm reads it
        /// when building the commit comment, and CommitPackages clears it once the dialog has been
        /// accepted. Because it is static, every client in the process shares one value.
        /// </summary>
        private static string lastCommitComment;

        /// <summary>
        /// Builds a document for the shortcut type and hands it to pO6U. TeamRp gets a new Standard
        /// design document, TeamLib gets one from Jb5.qbF.nj2y, and any other value throws
        /// ArgumentOutOfRangeException before a dialog opens. The result is the dialog's string, or
        /// null when it is cancelled.
        /// </summary>
        public static string sO6m(object owner, ShortcutFileType fileType)
        {
            eDa document;
            switch (fileType)
            {
                case ShortcutFileType.TeamRp:
                    document = new eDa();
                    CRD.DesignDocument.CreateNew(
                        document,
                        DesignDocumentType.Standard,
                        null
                    );
                    break;
                case ShortcutFileType.TeamLib:
                    document = Jb5.qbF.nj2y(null);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(199736));
            }

            return pO6U(document, owner);
        }

        /// <summary>
        /// Shows the vP7 dialog for the document and client and returns UGus only when the dialog
        /// ends with OK. Any other result returns null. The casts throw InvalidCastException if the
        /// arguments are not an eDa and a coO.
        /// </summary>
        public static string pO6U(object document, object client)
        {
            var dialog = new vP7((eDa)document, (coO)client);
            if (dialog.J7Nn() == AxDialogResult.OK) return dialog.UGus();

            return null;
        }

        /// <summary>
        /// Follows the same pattern as pO6U, using the vPW dialog: it returns the DGl2 string on OK
        /// and null for any other dialog result.
        /// </summary>
        public static string GetTeamProject(object client)
        {
            var dialog = new vPW((coO)client);
            if (dialog.J7Nn() == AxDialogResult.OK) return dialog.DGl2();

            return null;
        }

        /// <summary>
        /// Shared error path for the team operations. It calls Gqqm on the team object first, then
        /// shows the error through fO60. fO60 uses source, which must be a string, as the caption.
        /// </summary>
        public static void TO6Q(object team, object source, object error)
        {
            ((eDa.tFx)team).Gqqm();
            fO60(source, error);
        }

        /// <summary>
        /// Shows the NotATeamProject message through B7o.O78.bq5P, passing empty strings for both
        /// message arguments.
        /// </summary>
        private static void ShowNotTeamProjectError()
        {
            B7o.O78.bq5P(
                global::Quaratia.International.MessageText.GetValderoErrorMessage(
                    ValderoErrorType.NotATeamProject,
                    "",
                    ""
                )
            );
        }

        /// <summary>
        /// Shared body for commit (releaseLocks false) and check-in (releaseLocks true). It filters
        /// the ids to those whose status allows the mode and updates them with eqqC. It then lets
        /// the user settle conflicts in OO6B, collects pending changes with XqY9, and shows the
        /// commit dialog. Last, it commits and, when checking in, releases locks on packages that
        /// had nothing to commit. The return value is true when the commit dialog ended with OK,
        /// even if a later step throws and is reported. A cancel at the conflict dialog leaves the
        /// result at Cancel.
        /// </summary>
        private static bool CommitPackages(object client, IEnumerable<Guid> packageIds, object operation, bool releaseLocks)
        {
            var result = AxDialogResult.Cancel;
            ((coO)client).MF3x().Team.Kqq9();
            var team = ((coO)client).MF3x().Team;
            foreach (var id in packageIds)
            {
                team.pqqo(id);
                var package = ((coO)client).MF3x().agK7().UnOh(id);
                if (package != null)
                {
                    var name = package.jnjj();
                }
            }

            // Keeps only the ids whose status passes the mode's test: rgPr for check-in, MgZB for
            // commit. The result from c2ed supports Count and Contains, which the next check uses
            // to find the ids that were dropped.
            var selectedIds =
                FHt.jHD.c2ed<Guid>(
                    FilterPackages(
                        team,
                        packageIds,
                        x => releaseLocks ? x.rgPr() : x.MgZB()
                    )
                );
            // When filtering removed some ids, this loop visits only the removed ones, calling
            // pqqo and looking up the package for each.
            if (selectedIds.Count != FHt.jHD.Count(packageIds))
            {
                foreach (var id in packageIds)
                    if (!selectedIds.Contains(id))
                    {
                        team.pqqo(id);
                        var package = ((coO)client).MF3x().agK7().UnOh(id);
                        if (package != null)
                        {
                            var name = package.jnjj();
                        }
                    }
            }

            // BqYe receives the selected ids before any repository work starts. The same call
            // follows later for deleted ids and for pending ids, so every id this method handles
            // passes through BqYe.
            team.BqYe(selectedIds, false);
            try
            {
                // Change tracking stays suspended for the whole sequence of update, conflict
                // dialog and commit. The using statement disposes the returned object on exit,
                // including when a step throws and control moves to the catch.
                using (((coO)client).MF3x().SuspendChangeTracking())
                {
                    // The second out value of eqqC is discarded. The third lists packages reported
                    // as deleted: their ids go to BqYe, and CqY7 receives the selected ids plus
                    // the F2en value for that list to produce the conflicted ids.
                    team.eqqC(
                        selectedIds,
                        out _,
                        out var deletedPackages
                    );
                    team.BqYe(FHt.jHD.Select<xzO, Guid>(deletedPackages, x => x.PackageId), false);
                    var conflictedIds = team.CqY7(selectedIds, FHt.jHD.F2en<xzO>(deletedPackages));
                    // OO6B opens a dialog only when there is at least one conflicted id. With
                    // none, it returns OK and two empty lists, so the commit continues without a
                    // prompt.
                    if (OO6B(
                            client,
                            conflictedIds,
                            out var resolvedIds,
                            out var keptIds
                        ) == AxDialogResult.OK)
                    {
                        // XqY9 produces the change set for the selected ids. Its pgTM ids are then
                        // filtered again: commit mode keeps ids passing MgZB or JgZD, and check-in
                        // mode keeps ids passing rgPr.
                        team.XqY9(
                            selectedIds,
                            out Otu.jt6 changes
                        );
                        IEnumerable<Guid> pendingIds = changes.pgTM();
                        pendingIds = FilterPackages(
                            team,
                            pendingIds,
                            x => !releaseLocks ? x.MgZB() | x.JgZD() : x.rgPr()
                        );
                        // ShowCommitDialog divides the selected ids into commitIds and
                        // unlockOnlyIds and sets nothingToDo. The pending ids are appended to
                        // commitIds and passed to BqYe afterwards, whichever button the user
                        // pressed.
                        result = ShowCommitDialog(
                            client,
                            releaseLocks,
                            selectedIds,
                            keptIds,
                            resolvedIds,
                            changes,
                            out var unlockOnlyIds,
                            out var commitIds,
                            out var nothingToDo
                        );
                        commitIds.AddRange(pendingIds);
                        team.BqYe(pendingIds, false);
                        // The following steps run only after OK: tqYG receives the resolved ids,
                        // KqY2 receives the kept ids, and the commit itself runs unless
                        // nothingToDo is set.
                        if (result == AxDialogResult.OK)
                        {
                            team.tqYG(resolvedIds);
                            team.KqY2(keptIds);
                            if (!nothingToDo)
                            {
                                // ResolvePackagesToCommit can open another dialog for modified
                                // packages that are held externally. It returns the final,
                                // reordered list that Commit receives.
                                var idsToCommit =
                                    ResolvePackagesToCommit(client, team, commitIds);
                                // oqYm builds the comment from the stored text, the mode, the
                                // final ids and the change set. Next, the operation's step total
                                // is set to commitIds.Count + 3, so 4 ids give 7 steps, even when
                                // the final list is shorter.
                                var comment =
                                    team.oqYm(
                                        lastCommitComment,
                                        releaseLocks,
                                        idsToCommit,
                                        changes
                                    );
                                ((igU.RgJ)operation).rjV1(commitIds.Count + 3);
                                team.Commit(
                                    idsToCommit,
                                    comment,
                                    changes,
                                    releaseLocks
                                );
                            }

                            // Packages in unlockOnlyIds go to aqYq only in check-in mode. In
                            // commit mode they are left untouched.
                            if (!FHt.jHD.g21B(unlockOnlyIds) && releaseLocks) team.aqYq(unlockOnlyIds);

                            // Clearing the stored comment means the next commit dialog opens
                            // empty. The commit ids and unlock-only ids are then passed to
                            // RemovePackageIds. If Commit throws, none of this runs and the
                            // comment is kept.
                            lastCommitComment = null;
                            ((coO)client).MF3x().RemovePackageIds(commitIds.Concat(unlockOnlyIds));
                        }
                    }

                    // qqqU(false) runs whether or not the conflict dialog was accepted, and it
                    // runs while change tracking is still suspended.
                    team.qqqU(false);
                }
            }
            catch (Exception ex)
            {
                // The failure text depends on the mode, with "check in" used when locks are
                // released. The exception is shown through TO6Q and is not rethrown.
                TO6Q(
                    team,
                    !releaseLocks
                        ? "Unable to complete the commit."
                        : "Unable to complete the check in.",
                    ex
                );
            }

            return result == AxDialogResult.OK;
        }

        /// <summary>
        /// Chooses which packages will be committed and which will only be unlocked, then shows the
        /// nPc dialog. allIds combines the selected, resolved and kept ids. Those ids, together
        /// with the kept, resolved and pending groups, are turned into package objects for the
        /// dialog. nothingToDo is true when pqo holds for commitIds and the change set's ugTI is
        /// false.
        /// </summary>
        private static AxDialogResult ShowCommitDialog(
            object client,
            bool releaseLocks,
            IEnumerable<Guid> packageIds,
            IEnumerable<Guid> keptIds,
            IEnumerable<Guid> resolvedIds,
            object changes,
            out List<Guid> unlockOnlyIds,
            out List<Guid> commitIds,
            out bool nothingToDo)
        {
            var team = ((coO)client).MF3x().Team;
            unlockOnlyIds = new List<Guid>();
            commitIds = new List<Guid>();
            var allIds =
                FHt.jHD.H2ey<Guid>(
                    new IGt<Guid>(packageIds).V2uc(new IGt<Guid>(resolvedIds)),
                    new IGt<Guid>(keptIds)
                );
            var pendingIds =
                FHt.jHD.c2ed<Guid>(
                    FilterPackages(
                        team,
                        ((Otu.jt6)changes).pgTM(),
                        x => !releaseLocks ? x.MgZB() | x.JgZD() : x.rgPr()
                    )
                );
            // GetPackageInfos is an iterator, so each UnOh lookup runs only when the dialog
            // enumerates that sequence, not at this point.
            var allInfos = GetPackageInfos(allIds, ((coO)client).bF35());
            var keptInfos = GetPackageInfos(keptIds, ((coO)client).bF35());
            var resolvedInfos = GetPackageInfos(resolvedIds, ((coO)client).bF35());
            var pendingInfos = GetPackageInfos(pendingIds, ((coO)client).bF35());
            if (!((Otu.jt6)changes).ugTI() && FHt.jHD.pqo(pendingIds))
            {
                // The per-package split happens only when ugTI is false and pqo holds for the
                // pending ids. A package goes to commitIds if it is modified, passes JgZD, or is
                // among the kept ids; otherwise it goes to unlockOnlyIds. For example, an
                // unmodified, non-kept package that is checked in only has its lock released. In
                // every other case, all selected ids are committed.
                foreach (var info in team.PqYW(packageIds))
                    if (info.IsModified || info.JgZD() || FHt.jHD.D21i<Guid>(keptIds, info.PackageId))
                        commitIds.Add(info.PackageId);
                    else
                        unlockOnlyIds.Add(info.PackageId);
            }
            else
            {
                commitIds.AddRange(packageIds);
            }

            nothingToDo = FHt.jHD.pqo(commitIds) && !((Otu.jt6)changes).ugTI();
            string lastEnteredComment;
            // The stored comment is pre-filled only when something will be committed. A dialog
            // with nothing to do opens with no text.
            if (!nothingToDo)
                lastEnteredComment = lastCommitComment;
            else
                lastEnteredComment = null;
            // The arguments are, in order: the pre-filled comment, whether this is a commit rather
            // than a check-in, whether anything will be committed, the four package groups, and
            // the change set.
            var dialog = new nPc(
                lastEnteredComment,
                !releaseLocks,
                !nothingToDo,
                allInfos,
                resolvedInfos,
                keptInfos,
                pendingInfos,
                (Otu.jt6)changes
            );
            var result = dialog.J7Nn();
            // After OK, the entered comment is always stored. After any other result it is stored
            // only when there was something to commit, so cancelling a dialog with nothing to do
            // keeps the previous comment.
            if (result == AxDialogResult.OK)
            {
                lastCommitComment = dialog.DG1J();
                return result;
            }

            if (!nothingToDo)
                lastCommitComment = dialog.DG1J();
            return result;
        }

        /// <summary>
        /// Produces the ids to commit in a set order. Packages passing JgZD go to the end. Packages
        /// whose zgPI().qYDz() is IsExternal are kept only if they are modified and the user
        /// confirms them in ConfirmLockedChanges. All other packages pass straight through.
        /// Example: A (plain), B (JgZD) and C (external, modified) give [A, C if confirmed, B]. An
        /// external package that is not modified is dropped.
        /// </summary>
        private static List<Guid> ResolvePackagesToCommit(object client, object team, List<Guid> packageIds)
        {
            var addedIds = new List<Guid>();
            var infos = ((eDa.tFx)team).PqYW(packageIds);
            var lockedModifiedIds = new List<Guid>();
            var result = new List<Guid>();
            foreach (var info in infos)
            {
                var packageId = info.PackageId;
                if (info.JgZD())
                {
                    addedIds.Add(packageId);
                }
                else if (info.zgPI().qYDz().IsExternal)
                {
                    if (info.IsModified) lockedModifiedIds.Add(packageId);
                }
                else
                {
                    result.Add(packageId);
                }
            }

            if (lockedModifiedIds.Count > 0)
            {
                var confirmedIds = ConfirmLockedChanges(client, lockedModifiedIds);
                result.AddRange(confirmedIds);
            }

            result.AddRange(addedIds);
            return result;
        }

        /// <summary>
        /// An iterator that yields UnOh for each id, in order and with no filtering. Because
        /// execution is deferred, the cast and the lookups happen on the first enumeration, and
        /// each new enumeration repeats them.
        /// </summary>
        private static IEnumerable<xzO> GetPackageInfos(
            IEnumerable<Guid> packageIds,
            object document)
        {
            var packages = (CRD.DesignDocument)document;
            foreach (var id in packageIds)
                yield return packages.UnOh(id);
        }

        /// <summary>
        /// Worker for one team operation. It runs between tXp.aXM.A26q and G26n and holds the
        /// team's SqYk scope during the switch. Only in LeaveToUser mode does pFI5 fill connected
        /// and confirmed; in every other mode both flags stay false. That blocks CheckOutAll and
        /// Update, sends CheckOut down iO6H's offline path, and lets UpdateAll run only in Skip
        /// mode.
        /// </summary>
        private static void RunTeamOperation(object state, object args)
        {
            tXp.aXM.A26q();
            var operation = (igU.RgJ)state;
            var client = operation.Client;
            var team = client.MF3x().Team;
            using (team.SqYk())
            {
                var confirmed = false;
                var connected = false;
                if (operation.cjVl() == igU.RgJ.CheckProviderMode.LeaveToUser)
                    operation.pFI5(client, out connected, out confirmed, true);
                switch (operation.MjVd)
                {
                    // CheckIn and SendChanges differ only in the releaseLocks flag. Their result
                    // is stored in operation.Success.
                    case TeamOperationTypes.CheckIn:
                        operation.Success = CommitPackages(client, operation.KjV9, operation, true);
                        break;
                    // Each "All" case builds its list from every package in bF35().qnOK() whose
                    // status passes the matching test: rgPr for check-in, MgZB for send, sgZt for
                    // undo. None of them sets Success.
                    case TeamOperationTypes.CheckInAll:
                    {
                        var checkInList = new List<Guid>();
                        foreach (var id in FHt.jHD.Select<xzO, Guid>(client.bF35().qnOK(), x => x.PackageId))
                            if (client.MF3x().Team.pqqo(id).rgPr())
                                checkInList.Add(id);

                        CommitPackages(client, checkInList, operation, true);
                        break;
                    }
                    case TeamOperationTypes.SendChanges:
                        operation.Success = CommitPackages(client, operation.KjV9, operation, false);
                        break;
                    case TeamOperationTypes.SendAllChanges:
                    {
                        var sendList = new List<Guid>();
                        foreach (var id in FHt.jHD.Select<xzO, Guid>(client.bF35().qnOK(), x => x.PackageId))
                            if (client.MF3x().Team.pqqo(id).MgZB())
                                sendList.Add(id);
                        CommitPackages(client, sendList, operation, false);
                        break;
                    }
                    // If the provider is connected but the user did not confirm, the checkout
                    // stops with Success false. If it is not connected, iO6H takes its offline
                    // path.
                    case TeamOperationTypes.CheckOut:
                        if (connected && !confirmed)
                        {
                            operation.Success = false;
                            break;
                        }

                        operation.Success = iO6H(client, operation.KjV9, connected);
                        break;
                    // Check out all runs only when pFI5 reported confirmation, using every package
                    // id in the document.
                    case TeamOperationTypes.CheckOutAll:
                        if (confirmed)
                        {
                            var allIds = FHt.jHD.Select<xzO, Guid>(client.bF35().qnOK(), x => x.PackageId);
                            iO6H(client, allIds, connected);
                        }

                        break;
                    // Update needs both flags. The design document is saved before eqqC, and both
                    // out lists from eqqC are stored on the operation.
                    case TeamOperationTypes.Update:
                        if (connected & confirmed)
                        {
                            team.Kqq9();
                            team.SaveDesignDocument();
                            operation.Success = team.eqqC(operation.KjV9, out operation.BjVU, out operation.bjVm);
                        }

                        break;
                    case TeamOperationTypes.UpdateAll:
                        // UpdateAll continues in Skip mode whatever the flags are. In any other
                        // mode it needs both connected and confirmed.
                        if (operation.cjVl() != igU.RgJ.CheckProviderMode.Skip && !(connected & confirmed)) break;
                        team.Kqq9();
                        team.Gqqz();
                        team.qqqU(false);
                        break;
                    case TeamOperationTypes.UndoCheckout:
                        operation.Success = UndoCheckout(client, operation.KjV9);
                        break;
                    case TeamOperationTypes.UndoCheckoutAll:
                    {
                        var undoCheckoutList = new List<Guid>();
                        foreach (var id in FHt.jHD.Select<xzO, Guid>(client.bF35().qnOK(), x => x.PackageId))
                            if (client.MF3x().Team.pqqo(id).sgZt())
                                undoCheckoutList.Add(id);
                        UndoCheckout(client, undoCheckoutList);
                        break;
                    }
                }
            }

            tXp.aXM.G26n();
        }

        /// <summary>
        /// Checks out the ids that pass ggZC. When connected, it updates them, reports deleted
        /// packages, and sorts each remaining item. RgZW items count as conflicted. OgZN items
        /// passing PgZM are named as checked out by others, and the other OgZN items are offered
        /// for locking. Conflicted and plain items get nqYc. When offline, QqYw supplies the ids to
        /// offer for locking. The method returns false after any exception and true otherwise.
        /// </summary>
        public static bool iO6H(object client, IEnumerable<Guid> packageIds, bool connected)
        {
            ((coO)client).MF3x().Team.Kqq9();
            ((coO)client).CommitOuterObject(true);
            var team = ((coO)client).MF3x().Team;
            packageIds = FilterPackages(
                team,
                packageIds,
                x => x.ggZC()
            );
            var conflictedIds = new List<Guid>();
            var packageFilter = new IGt<Guid>();
            var lockedPackageIds = new List<Guid>();
            try
            {
                if (connected)
                {
                    team.BqYe(packageIds, false);
                    using (((coO)client).MF3x().SuspendChangeTracking())
                    {
                        team.eqqC(
                            packageIds,
                            out _,
                            out var deletedPackages
                        );
                        // ShowDeletedFiles shows nothing for an empty list. Deleted ids are taken
                        // out of packageFilter so that the later steps skip them.
                        ShowDeletedFiles(deletedPackages);
                        packageFilter.Add(packageIds);
                        packageFilter.Remove(
                            FHt.jHD.Select<xzO, Guid>(
                                deletedPackages,
                                x => x.PackageId
                            )
                        );
                        var ownNames = new List<string>();
                        foreach (var item in team.PqYW(packageIds))
                        {
                            var packageId = item.PackageId;
                            if (item.RgZW())
                            {
                                team.nqYc(item.PackageId);
                                conflictedIds.Add(packageId);
                            }
                            else if (item.OgZN())
                            {
                                if (item.PgZM())
                                    ownNames.Add(((coO)client).bF35().UnOh(packageId).jnjj());
                                else
                                    lockedPackageIds.Add(packageId);
                            }
                            else
                            {
                                team.nqYc(item.PackageId);
                            }
                        }

                        // Conflicted ids are removed as well, so AqYg and AqYu run only on ids
                        // that were neither deleted nor conflicted.
                        packageFilter.Remove(conflictedIds);
                        team.AqYg(
                            packageFilter,
                            DfF.nf1.i2JE("Verifying files to checkout"),
                            false
                        );
                        team.AqYu(packageFilter);
                        // When F2en holds for the names, they are joined with a newline after each
                        // (two names give "A\nB\n") for the FilesCheckedOutByOthers message.
                        if (FHt.jHD.F2en<string>(ownNames))
                        {
                            var str = "";
                            foreach (var name in ownNames) str = string.Concat(str, name, "\n");
                            B7o.O78.bq5P(
                                global::Quaratia.International.MessageText.GetValderoErrorMessage(
                                    ValderoErrorType.FilesCheckedOutByOthers,
                                    str,
                                    ""
                                )
                            );
                        }

                        // Locking comes last: ConfirmLockedPackages shows the owners and lets the
                        // user choose which packages QqYn locks.
                        ConfirmLockedPackages(client, true, lockedPackageIds);
                        team.qqqU(false);
                    }
                }
                else
                {
                    // With no connection, QqYw supplies the ids to offer, and the dialog is shown
                    // without owners.
                    lockedPackageIds = new List<Guid>(
                        team.QqYw(
                            packageIds,
                            out _
                        )
                    );
                    ConfirmLockedPackages(client, false, lockedPackageIds);
                    team.qqqU(false);
                }
            }
            catch (Exception ex)
            {
                // A server error of kind InReadonlyMode is reported through fO60 and then falls
                // back to the offline locking path; the method still returns false. Any other
                // exception goes through TO6Q.
                if (ex is uUv.SUh serverError && serverError.P2q1 == ValderoErrorType.InReadonlyMode)
                {
                    fO60("Undo checkout", ex);
                    lockedPackageIds = new List<Guid>(
                        team.QqYw(
                            packageIds,
                            out _
                        )
                    );
                    ConfirmLockedPackages(client, false, lockedPackageIds);
                    team.qqqU(false);
                }
                else
                {
                    TO6Q(team, "Undo checkout", ex);
                }

                return false;
            }

            // Conflicted ids are collected only on the connected path, so after an offline
            // checkout this shows nothing.
            ShowConflicts(client, conflictedIds);
            return true;
        }

        /// <summary>
        /// Locks, through QqYn, the ids the user picks in SelectLockedPackages. An empty choice or
        /// a cancel leads to no call.
        /// </summary>
        private static void ConfirmLockedPackages(object client, bool showOwners, List<Guid> packageIds)
        {
            var selectedIds = SelectLockedPackages(client, packageIds, showOwners);
            if (selectedIds.Count > 0) ((coO)client).MF3x().Team.QqYn(selectedIds);
        }

        /// <summary>
        /// Asks for confirmation first and returns false only when the user declines. After that it
        /// returns true even if a repository step fails and is reported through TO6Q. The ids are
        /// filtered with sgZt. Then lqYO, eqqC, aqYq, AqYu and qqqU run in that order with change
        /// tracking suspended. RemovePackageIds is reached only if none of these throws.
        /// </summary>
        private static bool UndoCheckout(object client, IEnumerable<Guid> packageIds)
        {
            if (!B7o.O78.Pq5o(DfF.nf1.i2JE("Are you sure you want to cancel what you've done?"), null)) return false;
            ((coO)client).MF3x().Team.Kqq9();
            var team = ((coO)client).MF3x().Team;
            packageIds = FilterPackages(
                team,
                packageIds,
                x => x.sgZt()
            );
            ((coO)client).CommitOuterObject(true);
            team.BqYe(packageIds, false);
            try
            {
                // Copying the filtered ids into fileList gives every following step the same fixed
                // list.
                var fileList = new List<Guid>(packageIds);
                using (((coO)client).MF3x().SuspendChangeTracking())
                {
                    team.lqYO(fileList);
                    team.eqqC(
                        fileList,
                        out _,
                        out _
                    );
                    team.aqYq(fileList);
                    team.AqYu(fileList);
                    team.qqqU(false);
                }

                ((coO)client).MF3x().RemovePackageIds(fileList);
            }
            catch (Exception ex)
            {
                TO6Q(team, "Cancel Checkout failed.", ex);
            }

            return true;
        }

        /// <summary>
        /// Returns at once on null. Otherwise it joins the package names with a newline after each
        /// and shows HaveConflicts under the Conflict Resolution caption, but only if at least one
        /// id was seen.
        /// </summary>
        private static void ShowConflicts(object client, IEnumerable<Guid> packageIds)
        {
            if (packageIds == null) return;
            var text = "";
            var found = false;
            foreach (var id in packageIds)
            {
                found = true;
                var package = ((coO)client).bF35().UnOh(id);
                text += package.jnjj() + '\n';
            }

            if (found)
                B7o.O78.fq5Z(
                    global::Quaratia.International.MessageText.GetValderoErrorMessage(
                        ValderoErrorType.HaveConflicts,
                        text,
                        ""
                    ),
                    DfF.nf1.i2JE("Conflict Resolution")
                );
        }

        /// <summary>
        /// Maps each conflicted package to zgPI().NYDh() and shows the Fsj dialog, returning that
        /// dialog's result. Null lists from the dialog are replaced with empty ones, so callers can
        /// enumerate resolvedIds and keptIds directly. With no ids, the dialog is skipped and OK is
        /// returned with two empty lists.
        /// </summary>
        public static AxDialogResult OO6B(
            object client,
            IEnumerable<Guid> packageIds,
            out IEnumerable<Guid> resolvedIds,
            out IEnumerable<Guid> keptIds)
        {
            var found = false;
            var result = AxDialogResult.OK;
            var dictionary = new ydF<xzO, string>();
            foreach (var id in packageIds)
            {
                found = true;
                var info = ((coO)client).MF3x().Team.pqqo(id);
                var package = ((coO)client).bF35().UnOh(id);
                dictionary[package] = info.zgPI().NYDh();
            }

            if (found)
            {
                var dialog = new Fsj(dictionary);
                result = dialog.J7Nn();
                var resolved = dialog.zG4D();
                if (resolved == null) resolved = new List<Guid>();
                resolvedIds = resolved;
                var kept = dialog.xG4a();
                if (kept == null) kept = new List<Guid>();
                keptIds = kept;
            }
            else
            {
                resolvedIds = new List<Guid>();
                keptIds = new List<Guid>();
            }

            return result;
        }

        /// <summary>
        /// Maps each package to its owner, or to null when showOwners is false, and shows DsW with
        /// !showOwners as its first argument. Only OK returns the dialog's ids. A cancel, an empty
        /// input, or a null from HG4s gives an empty list, which is passed through c2ed either way.
        /// </summary>
        private static List<Guid> SelectLockedPackages(
            object client,
            IEnumerable<Guid> packageIds,
            bool showOwners)
        {
            var found = false;
            IEnumerable<Guid> selectedIds = new List<Guid>();
            var dictionary = new ydF<xzO, string>();
            foreach (var id in packageIds)
            {
                found = true;
                var package = ((coO)client).bF35().UnOh(id);
                var info = ((coO)client).MF3x().Team.pqqo(id);
                string owner;
                if (!showOwners)
                    owner = null;
                else
                    owner = info.zgPI().qYDz().wYp4();
                dictionary[package] = owner;
            }

            if (found)
            {
                var dialog = new DsW(!showOwners, dictionary);
                if (dialog.J7Nn() == AxDialogResult.OK)
                {
                    var values = dialog.HG4s();
                    if (values == null) values = new List<Guid>();
                    selectedIds = values;
                }
            }

            return FHt.jHD.c2ed<Guid>(selectedIds);
        }

        /// <summary>
        /// Follows the same pattern for modified packages that are held externally: each one is
        /// mapped to its owner from zgPI().qYDz().wYp4() and Bsz is shown. On OK, the ids from tGd2
        /// are returned. The final null check replaces a null from tGd2 with an empty list.
        /// </summary>
        private static IEnumerable<Guid> ConfirmLockedChanges(object client, IEnumerable<Guid> packageIds)
        {
            var found = false;
            var dictionary = new ydF<xzO, string>();
            IEnumerable<Guid> list = new List<Guid>();
            foreach (var id in packageIds)
            {
                found = true;
                var package = ((coO)client).bF35().UnOh(id);
                var info = ((coO)client).MF3x().Team.pqqo(id);
                dictionary[package] = info.zgPI().qYDz().wYp4();
            }

            if (found)
            {
                var dialog = new Bsz(dictionary);
                if (dialog.J7Nn() == AxDialogResult.OK) list = dialog.tGd2();
            }

            return list ?? new List<Guid>();
        }

        /// <summary>
        /// Shows an error in a dialog. A hjY.Gji whose tYpz() equals 155004, or any exception whose
        /// type name is FileLockedException, gets the WorkingCopyLocked text and is wrapped in
        /// KUn.xUx, the type rOs2 treats as handled. A uUv.SUh shows its own message and returns
        /// early, after first going to i7U.c7J.Dqyw when r2qE holds. Anything else gets the
        /// missing-cache text formatted with source.
        /// </summary>
        public static void fO60(object source, object error)
        {
            string text;
            var svnError = error as hjY.Gji;
            if ((svnError != null && svnError.tYpz() == 155004) ||
                ((Exception)error).GetType().Name == "FileLockedException")
            {
                text = global::Quaratia.International.MessageText.GetValderoErrorMessage(
                    ValderoErrorType.WorkingCopyLocked,
                    (string)source,
                    ""
                );
                error = new KUn.xUx((Exception)error);
            }
            else
            {
                var serverError = error as uUv.SUh;
                if (serverError != null)
                {
                    if (serverError.r2qE())
                        i7U.c7J.Dqyw(error);
                    B7o.O78.fq5Z(
                        serverError.Message,
                        "Repository Client Error"
                    );
                    return;
                }

                text = DfF.nf1.K2JI(
                    "Your local repository has the decompressed files, but the cache is missing{0}. This occurred because the cache is emptied when the {0} package is committed. When this occurs, you will need to change the file status from \"Checked In and Unlocked\" to \"Checked Out and Locked\", then back to \"Checked In and Unlocked\". Note that changes made to the {0} will not appear in the history, and may be lost from the repository.",
                    source
                );
            }

            // The caption is source followed by a localised colon. In the locked case, the
            // exception shown is the KUn.xUx wrapper, not the original.
            new OPD.oPI(
                string.Concat((string)source, DfF.nf1.i2JE(":")),
                text,
                (Exception)error
            ).J7Nn();
        }

        /// <summary>
        /// Shows FilesDeleted with each package name on its own line. An empty sequence shows
        /// nothing.
        /// </summary>
        private static void ShowDeletedFiles(IEnumerable<xzO> packages)
        {
            var text = "";
            var found = false;
            foreach (var item in packages)
            {
                found = true;
                text = text + item.jnjj() + '\n';
            }

            if (!found) return;
            B7o.O78.bq5P(
                global::Quaratia.International.MessageText.GetValderoErrorMessage(
                    ValderoErrorType.FilesDeleted,
                    text,
                    ""
                )
            );
        }

        /// <summary>
        /// Splits the ids into two groups. Those passing ngP7 are included directly, the others are
        /// offered in the JsC dialog, and ids with no status from pqqo are skipped. A cancel in
        /// that dialog, or FO6M rejecting the choice, returns Cancel, and selectedIds then holds
        /// only the directly included ids. Example: A (ngP7), B and C, with C chosen and approved
        /// by FO6M, give [A, C].
        /// </summary>
        public static AxDialogResult OO68(
            object client,
            IEnumerable<Guid> packageIds,
            bool option,
            out IEnumerable<Guid> selectedIds)
        {
            var packages = new List<xzO>();
            var candidateIds = new List<Guid>();
            var resultIds = new List<Guid>();
            var team = ((coO)client).MF3x().Team;
            foreach (var id in packageIds)
            {
                var info = team.pqqo(id);
                if (info == null) continue;

                if (info.ngP7())
                {
                    resultIds.Add(id);
                }
                else
                {
                    packages.Add(((coO)client).bF35().UnOh(id));
                    candidateIds.Add(id);
                }
            }

            selectedIds = resultIds;
            if (candidateIds.Count > 0)
            {
                var dialog = new JsC(option, packages);
                if (dialog.J7Nn() != AxDialogResult.OK) return AxDialogResult.Cancel;

                var chosenIds = FHt.jHD.c2ed<Guid>(dialog.nG41());
                if (chosenIds.Count == 0) return AxDialogResult.OK;

                if (!FO6M(client, chosenIds)) return AxDialogResult.Cancel;

                resultIds.AddRange(chosenIds);
                selectedIds = resultIds;
                return AxDialogResult.OK;
            }

            return AxDialogResult.OK;
        }

        /// <summary>
        /// Exports a revision of a team shortcut to a file the user picks. The extension,
        /// description and filter depend on the file type, and the title names the revision. After
        /// OK, bYa receives the folder of the chosen file. An existing target for which
        /// i7U.c7J.LqyM holds stops the export with ExportPathReadOnly and returns null. A
        /// cancelled dialog also returns null.
        /// </summary>
        public static string VO6t(object client, object shortCutId, object revisionTag, ShortcutFileType fileType)
        {
            var appClient = (coO)client;
            var shortCut = (string)shortCutId;
            var revision = (string)revisionTag;
            string exportPath = null;
            string extension;
            string description;
            if (fileType == ShortcutFileType.TeamLib)
            {
                extension = fraD.xraI.qESJ(24116);
                description = fraD.xraI.qESJ(200610);
            }
            else
            {
                extension = fraD.xraI.qESJ(24142);
                description = fraD.xraI.qESJ(68154);
            }

            var saveDialog = new prhM.Yrhs();
            saveDialog.lcNE(Gei.deX.FYM(DesignDocumentType.TeamProjectExport));
            saveDialog.LcNR(extension);
            saveDialog.gcbb(new string[]
            {
                DfF.nf1.K2JI(
                    "{0} team files (*.rp)",
                    description
                ),
                string.Concat("All files (*.*)", extension)
            });
            // Exporting "Latest" first commits pending edits and calls MarkClean, so the export
            // reflects the current state.
            if (revision == "Latest")
            {
                saveDialog.Title = DfF.nf1.K2JI(
                    "Export Latest{0}",
                    description
                );
                appClient.CommitOuterObject(true);
                appClient.MF3x().MarkClean();
            }
            else
            {
                saveDialog.Title = DfF.nf1.K2JI(
                    "Export {0}{1}",
                    revision,
                    description
                );
            }

            if (saveDialog.ucbC() != AxDialogResult.OK) return exportPath;

            Gei.deX.bYa(DesignDocumentType.TeamProjectExport, Gfg.FileHelper.Folder(saveDialog.FileName));
            var fileInfo = new System.IO.FileInfo(saveDialog.FileName);
            if (fileInfo.Exists && i7U.c7J.LqyM(fileInfo))
            {
                B7o.O78.bq5P(
                    global::Quaratia.International.MessageText.GetValderoErrorMessage(
                        ValderoErrorType.ExportPathReadOnly,
                        "",
                        ""
                    )
                );
                return null;
            }

            // The fetch runs as an operation in Skip mode, and its callback stores the path
            // returned by TqYH. exportPath stays null unless that callback runs, and the method
            // returns whatever it holds once mFEN returns.
            var operation = new igU.RgJ();
            operation.bjVR(igU.RgJ.CheckProviderMode.Skip);
            operation.File = appClient.MF3x();
            operation.PjVI(DfF.nf1.K2JI(
                "Fetching {0}...",
                description
            ));
            operation.hjVy(
                (sender, e) =>
                {
                    exportPath = appClient.MF3x()
                        .Team.TqYH(
                            shortCut,
                            revision,
                            saveDialog.FileName,
                            fileType
                        );
                }
            );
            var runner = new r4n.s4x(null, false);
            runner.i78E(false);
            runner.d78S(operation);
            runner.H78u(false);
            runner.n78J(true);
            runner.mFEN();
            return exportPath;
        }

        /// <summary>
        /// Keeps the ids for which test, called with pqqo's value for that id, returns true. G2Em
        /// does the filtering and c2ed wraps the result, and the order of the input ids is passed
        /// through to both.
        /// </summary>
        private static IEnumerable<Guid> FilterPackages(object team, IEnumerable<Guid> packageIds, Predicate<Pt3> test)
        {
            var teamCtrl = (eDa.tFx)team;
            return FHt.jHD.c2ed<Guid>(
                FHt.jHD.G2Em<Guid>(
                    packageIds,
                    id => test(
                        teamCtrl.pqqo(id)
                    )
                )
            );
        }

        /// <summary>
        /// Maps a package's status to a number by checking in a fixed order: MgZB gives 1, RgZW
        /// gives 5, PgZM gives 3, JgZD gives 6, and none of them gives 0. The first match wins, so
        /// a package passing both MgZB and RgZW yields 1.
        /// </summary>
        public static int SOsr(object client, Guid packageId)
        {
            var info = ((coO)client).MF3x().Team.pqqo(packageId);
            var num = 0;
            if (info.MgZB())
                num = 1;
            else if (info.RgZW())
                num = 5;
            else if (info.PgZM())
                num = 3;
            else if (info.JgZD())
                num = 6;

            return num;
        }

        /// <summary>
        /// zOsO calls this in its last version branch. It asks the user whether to go on. If yes,
        /// the provider must pass bOs7. Then every distinct owner from cqYN is listed, and if any
        /// exist the user is asked a second time. It returns true only after dqYP and qqqU. A
        /// decline, an Offline, PartiallyOnline or ReadOnly provider, or an exception (reported
        /// through TO6Q) returns false.
        /// </summary>
        private static bool ConfirmNewerFileVersion(object client, object appVersion, object fileVersion)
        {
            var team = ((coO)client).MF3x().Team;
            try
            {
                var items = team.xqqy();
                var providerCasing = items.Item1;
                var scheme = items.Item2;
                // The third placeholder uses scheme when Y2qf holds for it, and providerCasing
                // otherwise.
                var str =
                    DfF.nf1.K2JI(
                        "It appears that this version of {0} ({1}) is older than the file's last saved application revision ({2} {3}). You may experience difficulty opening the file, or it will appear damaged. It is recommended that you upgrade to the latest version of {0}.",
                        Configurations.AppendVersion(false, false),
                        appVersion,
                        hUM.aUs.Y2qf(scheme)
                            ? scheme
                            : providerCasing,
                        fileVersion
                    );
                if (B7o.O78.Pq5o(str, null))
                {
                    if (!bOs7(
                            ((coO)client).MF3x().FileName,
                            ((coO)client).MF3x().Team.HqnK(),
                            false
                        )) return false;

                    team.Kqq9();
                    ((coO)client).CommitOuterObject(true);
                    var message = DfF.nf1.i2JE("You cannot use this version of ");
                    var owners = new IGt<string>();
                    var found = false;
                    // owners skips repeated names, so each owner appears once, one per line.
                    foreach (var item in team.cqYN())
                    {
                        found = true;
                        var owner = item.zgPI().qYDz().wYp4();
                        if (owners.Contains(owner))
                            continue;
                        owners.Add(owner);
                        message = string.Concat(message, owner, "\n");
                    }

                    message = string.Concat(
                        message,
                        DfF.nf1.i2JE(
                            ".\n To open this file, do you still want to continue? Any changes that you make in this file might cause problems for other users on your team."
                        )
                    );
                    if (found && !B7o.O78.Pq5o(message, null)) return false;

                    team.dqYP(false);
                    team.qqqU(false);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TO6Q(
                    team,
                    "Update team project",
                    ex
                );
            }

            return false;
        }

        /// <summary>
        /// Reads the provider's state through nYHH and lets CheckProviderState report any problem.
        /// Because allowReadOnly defaults to false, a read-only provider counts as unusable unless
        /// the caller says otherwise.
        /// </summary>
        public static bool bOs7(object fileName, object provider, bool allowReadOnly = false)
        {
            return CheckProviderState(
                ((Aj8.tja)provider).nYHH(),
                fileName,
                allowReadOnly
            );
        }

        /// <summary>
        /// Shows a message and returns false for Offline, PartiallyOnline and, unless allowReadOnly
        /// is set, ReadOnly. Online and any other value return true without a message. fileName is
        /// cast to string for the message text.
        /// </summary>
        private static bool CheckProviderState(
            RevisionProviderState state,
            object fileName,
            bool allowReadOnly = false)
        {
            switch (state)
            {
                case RevisionProviderState.Offline:
                    B7o.O78.bq5P(
                        global::Quaratia.International.MessageText.GetValderoErrorMessage(
                            ValderoErrorType.ConnectionErrorOffline,
                            (string)fileName,
                            ""
                        )
                    );
                    return false;
                case RevisionProviderState.PartiallyOnline:
                    B7o.O78.bq5P(
                        global::Quaratia.International.MessageText.GetValderoErrorMessage(
                            ValderoErrorType.SVNCannotFindTeamDirectory,
                            (string)fileName,
                            ""
                        )
                    );
                    return false;
                case RevisionProviderState.ReadOnly:
                    if (allowReadOnly) return true;
                    B7o.O78.bq5P(
                        global::Quaratia.International.MessageText.GetValderoErrorMessage(
                            ValderoErrorType.InReadonlyMode,
                            "",
                            ""
                        )
                    );
                    return false;
                case RevisionProviderState.Online:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Compares the team project version from NqYV with xiV.HiK.c2mf and F290. A version above
        /// c2mf is checked by reading its ".svnVersion" data from the provider and passing it to
        /// ParseInfoXML. A version at or above F290, or at or above c2mf when F290 is higher than
        /// c2mf, counts as compatible. Otherwise ConfirmNewerFileVersion asks the user. completed
        /// is set only when one branch finishes.
        /// </summary>
        public static void zOsO(
            object client,
            out bool completed,
            out bool compatible,
            bool syncOnly = false)
        {
            completed = false;
            compatible = false;
            var team = ((coO)client).MF3x().Team;
            try
            {
                var version = team.NqYV();
                if (xiV.HiK.c2mf < version)
                {
                    using (var stream = team.HqnK()
                               .uYH0(string.Concat(version.ToString(), ".svnVersion"), Xj0.RequestGetIterationDataEventArgs.RYaA))
                    {
                        // A null or empty stream means the version data is missing. The method
                        // shows TeamDirectoryNotFound and returns with both outs false.
                        if (stream == null || stream.Length == 0)
                        {
                            B7o.O78.fq5Z(
                                global::Quaratia.International.MessageText.GetValderoErrorMessage(
                                    ValderoErrorType.TeamDirectoryNotFound,
                                    team.HqnK().eYVq().Shortcut,
                                    ""
                                ),
                                null
                            );
                            return;
                        }

                        compatible = mjn.CaptureExtensionClass.ParseInfoXML(
                            stream,
                            true,
                            out string error,
                            out _
                        );
                        if (!compatible)
                            B7o.O78.fq5Z(error, null);
                    }
                }
                else if (version >= xiV.HiK.F290() ||
                         (xiV.HiK.F290() > xiV.HiK.c2mf && version >= xiV.HiK.c2mf))
                {
                    compatible = true;
                }
                else
                {
                    compatible = ConfirmNewerFileVersion(
                        client,
                        xiV.HiK.c2mf,
                        version
                    );
                }

                completed = true;
            }
            catch (Exception exception)
            {
                // rOs2 gets scheme when Y2qf holds for it and the provider item otherwise.
                // Exceptions it does not handle are rethrown with a bare throw, which keeps the
                // original stack trace.
                var items = team.xqqy();
                var provider = items.Item1;
                var scheme = items.Item2;
                if (!rOs2(exception, hUM.aUs.Y2qf(scheme) ? scheme : provider))
                    throw;
            }
        }

        /// <summary>
        /// Returns true when the error has been dealt with, usually by a message, and false when
        /// the caller should treat it as unhandled. KUn.xUx counts as handled with no message. A
        /// type named NoResponseTimeoutException shows the offline message. An AggregateException
        /// is unwrapped one level before the checks that follow.
        /// </summary>
        public static bool rOs2(object error, object fileName)
        {
            if (error is KUn.xUx) return true;

            if (((Exception)error).GetType().Name.Equals("NoResponseTimeoutException"))
            {
                CheckProviderState(RevisionProviderState.Offline, fileName);
                return true;
            }

            if (error is AggregateException)
                error = ((Exception)error).InnerException;

            // For server errors, ValdeRoException stays unhandled, ServerNoResponse shows the
            // offline message, and every other kind shows the server's own text.
            var serverError = error as uUv.SUh;
            if (serverError != null)
            {
                switch (serverError.P2q1)
                {
                    case ValderoErrorType.ValdeRoException:
                        return false;
                    case ValderoErrorType.ServerNoResponse:
                        CheckProviderState(RevisionProviderState.Offline, fileName);
                        return true;
                    default:
                        B7o.O78.bq5P(serverError.Message);
                        return true;
                }
            }

            // The value -123 means no error id was found. A hjY.Gji supplies tYpz(). Any exception
            // whose type name contains ServerUnavailableException, since Regex.IsMatch matches
            // anywhere in the name, supplies its ErrorId property through reflection.
            var errorId = -123;
            var svnError = error as hjY.Gji;
            if (svnError != null)
            {
                errorId = svnError.tYpz();
            }
            else
            {
                var errorType = ((Exception)error).GetType();
                if (Regex.IsMatch(errorType.Name, "ServerUnavailableException"))
                    errorId = (int)errorType.GetProperty("ErrorId").GetValue(error, null);
            }

            if (errorId == -123)
                return false;

            // These four ids lead to the PartiallyOnline message, and any other id that was found
            // leads to the offline message. Both outcomes count as handled.
            if (errorId == 175002 ||
                errorId == 175013 ||
                errorId == 160013 ||
                errorId == 210005)
            {
                CheckProviderState(RevisionProviderState.PartiallyOnline, fileName);
                return true;
            }

            CheckProviderState(RevisionProviderState.Offline, fileName);
            return true;
        }

        /// <summary>
        /// Opens the file at path for reading, wraps the stream in UfB.If0, and lets eDa.tFx.zqYs
        /// read the version and name from it. The using statement disposes the wrapper afterwards,
        /// and OpenRead throws if the path cannot be opened.
        /// </summary>
        public static bool nOsg(object path, out string name, out Platform.Versioning.VersionNumber version)
        {
            using (var file = new UfB.If0(System.IO.File.OpenRead((string)path), Quaratia.IO.AccessMode.Read, true))
                return eDa.tFx.zqYs(file, out version, out name);
        }
    }
}
