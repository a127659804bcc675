/*
 * Runs team operations on a project file: creating, saving and exporting team copies, checking
 * packages in and out, sending changes, undoing checkouts, updating, and turning repository and
 * connection exceptions into messages for the user. RunTeamOperation is the work handler of a
 * TaskProgressForm and dispatches on the job type to CheckIn, CheckOut, UndoCheckout or the team
 * controller's update calls. Each of these first narrows the requested package IDs with
 * FilterPackages against the team controller's per-package state. It then marks the packages
 * pending and walks the user through merge, difference and selection dialogs before committing or
 * registering check-ins. The static commitMessage carries the user's text between
 * ShowCheckInDifferences and CheckIn, and failures go through HandleTeamException, which asks the
 * team controller to recover before the error is shown.
 */
namespace TeamControl
{
	using Quaratia;
	using Quaratia.Client;
	using Quaratia.Client.Operations;
	using Quaratia.Exceptions;
	using Quaratia.International;
	using Localizer = Quaratia.Localization.Localizer;
	using Quaratia.IO;
	using Quaratia.Platform;
	using Quaratia.Platform.Client;
	using Quaratia.Platform.Configuration;
	using Quaratia.Platform.ObjectPersistanceContext;
	using Quaratia.Platform.Storage.RevisionTracking;
	using Quaratia.Utils;
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using TextHelper = global::MelsaVan.StringExtensions;

	public abstract partial class ValderoCtrl
	{
		/// <summary>
		/// Sentinel for "no error code could be read" in HandleConnectionException; if the code is
		/// still this value after extraction, the exception is returned as unhandled.
		/// </summary>
		private const int NoErrorCode = -123;

		/// <summary>
		/// Shared by every caller in the process: ShowCheckInDifferences uses it to pre-fill the
		/// dialog and stores what the user typed, CheckIn passes it to the commit calls, and
		/// CheckIn clears it after a confirmed check-in.
		/// </summary>
		private static string commitMessage;

		/// <summary>
		/// Builds a new, empty file of the requested kind and passes it to SaveCopyOnPublicServer,
		/// returning the chosen path or null when that dialog is not confirmed. Any file type other
		/// than TeamRp or TeamLib throws ArgumentOutOfRangeException before a dialog is shown.
		/// </summary>
		public static string SaveCopyOnTeam(object client, ShortcutFileType fileType)
		{
			ProjectFile file;
			if (fileType == ShortcutFileType.TeamRp)
			{
				file = new ProjectFile();
				DesignDocument.Initialize(file, DesignDocumentType.Standard, null);
			}
			else if (fileType == ShortcutFileType.TeamLib)
			{
				file = TeamLibrary.CreateFile(null);
			}
			else
			{
				throw new ArgumentOutOfRangeException(StringTable.Get(206014));
			}
			return SaveCopyOnPublicServer(file, client);
		}

		/// <summary>
		/// The arguments must be a ProjectFile and an AxClient, or the casts throw; any dialog
		/// result other than OK yields null.
		/// </summary>
		public static string SaveCopyOnPublicServer(object file, object client)
		{
			CreateArchiveMetaData dialog = new CreateArchiveMetaData((ProjectFile)file, (AxClient)client);
			if (dialog.ShowDialog() == AxDialogResult.OK)
			{
				return dialog.GetFilePath();
			}
			return null;
		}

		/// <summary>
		/// Returns the selected shortcut path, or null when the selection dialog is not confirmed.
		/// </summary>
		public static string GetTeamProject(object client)
		{
			TeamProjectShortcutSelectionMetaData dialog = new TeamProjectShortcutSelectionMetaData((AxClient)client);
			if (dialog.ShowDialog() == AxDialogResult.OK)
			{
				return dialog.GetSelectionPath();
			}
			return null;
		}

		/// <summary>
		/// Recovery on the team controller runs before the error is shown, so the controller state
		/// is reset even while the user is still looking at the message.
		/// </summary>
		public static void HandleTeamException(object team, object operation, object exception)
		{
			((ProjectFile.TeamController)team).RecoverFromFailure();
			HandleException(operation, exception);
		}

		private static void ShowNotATeamProjectError()
		{
			MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.NotATeamProject, "", ""));
		}

		/// <summary>
		/// With releaseLocks true this is a check-in that gives up locks; with false it sends
		/// changes and keeps them. The return value reflects only whether the check-in differences
		/// dialog ended with OK, because result starts as Cancel and is set nowhere else.
		/// </summary>
		private static bool CheckIn(object client, IEnumerable<Guid> packageIds, object progress, bool releaseLocks)
		{
			AxClient axClient = (AxClient)client;
			AxDialogResult result = AxDialogResult.Cancel;
			// The connection is asserted before any per-package lookup, so an offline repository
			// fails here rather than partway through the loops.
			axClient.GetProjectFile().Team.AssertConnection();
			ProjectFile.TeamController team = axClient.GetProjectFile().Team;
			// The results of both lookups are discarded; they are made only for whatever the team
			// controller and the artifactory agent do when asked.
			foreach (Guid id in packageIds)
			{
				team.GetTeamPackageInformation(id);
				axClient.GetProjectFile().ArtifactoryAgent().GetProjectPackageXml(id);
			}
			// Keeps packages the current user has checked out when releasing locks, or packages
			// modified locally when sending changes. For example, with IDs A, B and C where only A
			// and C are checked out by the user, toCheckIn is [A, C].
			List<Guid> toCheckIn = FilterPackages(team, packageIds, info => releaseLocks ? info.IsCheckedOutByCurrentUser() : info.IsModifiedLocally()).ToList();
			// The lookups are repeated for each requested ID that the filter dropped.
			if (toCheckIn.Count != packageIds.Count())
			{
				foreach (Guid id in packageIds)
				{
					if (!toCheckIn.Contains(id))
					{
						team.GetTeamPackageInformation(id);
						axClient.GetProjectFile().ArtifactoryAgent().GetProjectPackageXml(id);
					}
				}
			}
			// Marking the packages pending before fetching server changes ties the following steps
			// to this batch.
			team.MarkPackagesPending(toCheckIn, false);
			try
			{
				using (axClient.GetProjectFile().GetFileContentsOptions(false))
				{
					IEnumerable<Guid> changedIds;
					IEnumerable<ProjectPackageInformation> changedPackages;
					// The IDs of the changed packages reported by the server are also marked
					// pending, and whether there were any decides how the common revision is
					// updated.
					team.GetChangedProjectPackages(toCheckIn, out changedIds, out changedPackages);
					team.MarkPackagesPending(changedPackages.Select(info => info.PackageId), false);
					IEnumerable<Guid> toMerge = team.UpdateCommonRevisionForToBeCheckedInPackages(toCheckIn, changedPackages.Any());
					IEnumerable<Guid> mergedIds, cancelledIds;
					// MergePackages returns OK without a dialog when toMerge is empty. If the user
					// cancels the merge, nothing is committed but InhibitCacheClear still runs
					// below.
					if (MergePackages(client, toMerge, out mergedIds, out cancelledIds) == AxDialogResult.OK)
					{
						ProjectPackageCollection commitInfo;
						team.GetCommitCandidates(toCheckIn, out commitInfo);
						IEnumerable<Guid> outdatedIds = commitInfo.Items();
						// When sending changes, packages pending deletion count as outdated too,
						// so deletions travel with the commit.
						outdatedIds = FilterPackages(team, outdatedIds, info => releaseLocks ? info.IsCheckedOutByCurrentUser() : (info.IsModifiedLocally() | info.PendingDelete()));
						List<Guid> unchangedIds, changedPackageIds;
						bool differencesFound;
						// Splits the packages into changed and unchanged and shows them; the
						// outdated IDs are then added to the changed list so they are committed
						// and refreshed along with the rest.
						result = ShowCheckInDifferences(client, releaseLocks, toCheckIn, cancelledIds, mergedIds, commitInfo, out unchangedIds, out changedPackageIds, out differencesFound);
						changedPackageIds.AddRange(outdatedIds);
						team.MarkPackagesPending(outdatedIds, false);
						if (result == AxDialogResult.OK)
						{
							// After confirmation, merged packages leave the check-in list and
							// packages whose deletion was cancelled leave the pending-deletion
							// list.
							team.RemovePackagesToBeCheckedIn(mergedIds);
							team.RemovePackagesFromPendingDeletion(cancelledIds);
							// A commit happens only when no differences were found; when
							// differences were found the dialog only displays them and nothing is
							// sent.
							if (!differencesFound)
							{
								// The commit list comes from GetPackagesToCommit, which can ask
								// the user about out-of-date packages, while the progress maximum
								// is based on all changed IDs: with 4 changed packages it is set
								// to 7.
								List<Guid> commitIds = GetPackagesToCommit(client, team, changedPackageIds);
								string message = team.SetCommitMessage(commitMessage, releaseLocks, commitIds, commitInfo, false);
								((TaskProgressForm)progress).SetProgressMax(changedPackageIds.Count + 3);
								CommitOptionsData options = team.GetCommitOptions(commitMessage, commitIds, commitInfo);
								team.Commit(commitIds, message, commitInfo, releaseLocks, options);
							}
							// Unchanged packages are unregistered only when locks are released;
							// when sending changes they stay registered.
							if (unchangedIds.Count > 0 && releaseLocks)
							{
								team.UnRegisterCheckedIn(unchangedIds);
							}
							// Cleared only after a confirmed dialog, so the next check-in starts
							// with an empty message.
							commitMessage = null;
							axClient.GetProjectFile().RefreshPackages(changedPackageIds.Concat(unchangedIds));
						}
					}
					// Runs whether or not the merge dialog was confirmed, but is skipped when an
					// exception is thrown before it.
					team.InhibitCacheClear(false);
				}
			}
			catch (Exception ex)
			{
				// The operation name shown with the error depends on whether this was a check-in
				// or a send.
				string operation;
				if (!releaseLocks)
				{
					operation = StringTable.Get(139332);
				}
				else
				{
					operation = StringTable.Get(139382);
				}
				HandleTeamException(team, operation, ex);
			}
			return result == AxDialogResult.OK;
		}

		/// <summary>
		/// The sent set is packageIds plus mergedIds minus cancelledIds: with packageIds {A, B},
		/// merged {C} and cancelled {B} it is {A, C}. The four information sequences come from lazy
		/// LINQ queries and a yield iterator, so the artifactory lookups happen when the dialog
		/// enumerates them. Returns the dialog result and fills the changed and unchanged lists
		/// that CheckIn commits and refreshes.
		/// </summary>
		private static AxDialogResult ShowCheckInDifferences(object client, bool releaseLocks, IEnumerable<Guid> packageIds, IEnumerable<Guid> cancelledIds, IEnumerable<Guid> mergedIds, object commitInfo, out List<Guid> unchangedIds, out List<Guid> changedIds, out bool differencesFound)
		{
			AxClient axClient = (AxClient)client;
			ProjectPackageCollection packages = (ProjectPackageCollection)commitInfo;
			ProjectFile.TeamController team = axClient.GetProjectFile().Team;
			unchangedIds = new List<Guid>();
			changedIds = new List<Guid>();
			IEnumerable<Guid> sentIds = packageIds.Union(mergedIds).Except(cancelledIds);
			List<Guid> outdatedIds = FilterPackages(team, packages.Items(), info => releaseLocks ? info.IsCheckedOutByCurrentUser() : (info.IsModifiedLocally() | info.PendingDelete())).ToList();
			IEnumerable<ProjectPackageInformation> sentPackages = GetPackageInformation(sentIds, axClient.ArtifactoryAgent());
			IEnumerable<ProjectPackageInformation> cancelledPackages = GetPackageInformation(cancelledIds, axClient.ArtifactoryAgent());
			IEnumerable<ProjectPackageInformation> mergedPackages = GetPackageInformation(mergedIds, axClient.ArtifactoryAgent());
			IEnumerable<ProjectPackageInformation> outdatedPackages = GetPackageInformation(outdatedIds, axClient.ArtifactoryAgent());
			// Packages are split only when the server reported no merge error and something is
			// outdated; a package is changed if modified, pending delete or in the cancelled set.
			// Otherwise every requested package counts as changed.
			if (!packages.HasServerMergeError() && outdatedIds.Any())
			{
				foreach (TeamPackageInformation info in team.GetAssociatedTeamPackages(packageIds))
				{
					if (info.IsModified || info.PendingDelete() || cancelledIds.Contains(info.PackageId))
					{
						changedIds.Add(info.PackageId);
					}
					else
					{
						unchangedIds.Add(info.PackageId);
					}
				}
			}
			else
			{
				changedIds.AddRange(packageIds);
			}
			// Differences are reported only when something changed and there is no server merge
			// error; with no changed packages the flag is false even if the server did report an
			// error.
			if (changedIds.Any())
			{
				differencesFound = !packages.HasServerMergeError();
			}
			else
			{
				differencesFound = false;
			}
			bool keepLocks = !releaseLocks;
			string message;
			// In commit mode, the case with no differences, the dialog starts with the stored
			// message; in differences mode it starts empty.
			if (!differencesFound)
			{
				message = commitMessage;
			}
			else
			{
				message = null;
			}
			CheckInDifferencesMetaData dialog = new CheckInDifferencesMetaData(message, keepLocks, !differencesFound, sentPackages, mergedPackages, cancelledPackages, outdatedPackages, packages);
			AxDialogResult result = dialog.ShowDialog();
			// On OK the typed message is always kept; on any other result it is kept only in
			// commit mode, so text typed into a cancelled commit is offered again next time.
			if (result == AxDialogResult.OK)
			{
				commitMessage = dialog.GetMessage();
				return result;
			}
			if (!differencesFound)
			{
				commitMessage = dialog.GetMessage();
			}
			return result;
		}

		/// <summary>
		/// Sorts packages into three groups: pending deletion, out of date, and the rest.
		/// Out-of-date packages that are not modified are dropped; modified ones are offered to the
		/// user, and only the chosen ones are kept. The result lists ordinary packages first, then
		/// the chosen out-of-date ones, then deletions.
		/// </summary>
		private static List<Guid> GetPackagesToCommit(object client, object team, List<Guid> packageIds)
		{
			List<Guid> deletedIds = new List<Guid>();
			IEnumerable<TeamPackageInformation> packages = ((ProjectFile.TeamController)team).GetAssociatedTeamPackages(packageIds);
			List<Guid> outOfDateIds = new List<Guid>();
			List<Guid> result = new List<Guid>();
			foreach (TeamPackageInformation info in packages)
			{
				Guid id = info.PackageId;
				if (info.PendingDelete())
				{
					deletedIds.Add(id);
				}
				else if (info.PackageInfo().ConflictStatus().IsOutOfDate())
				{
					if (info.IsModified)
					{
						outOfDateIds.Add(id);
					}
				}
				else
				{
					result.Add(id);
				}
			}
			if (outOfDateIds.Count > 0)
			{
				IEnumerable<Guid> selectedIds = SelectOutOfDatePackages(client, outOfDateIds);
				result.AddRange(selectedIds);
			}
			result.AddRange(deletedIds);
			return result;
		}

		/// <summary>
		/// Lazy: each ID is looked up only when the caller enumerates, and the document argument
		/// must be a DesignDocument or the cast throws on the first item.
		/// </summary>
		private static IEnumerable<ProjectPackageInformation> GetPackageInformation(IEnumerable<Guid> packageIds, object document)
		{
			foreach (Guid id in packageIds)
			{
				yield return ((DesignDocument)document).GetProjectPackageXml(id);
			}
		}

		/// <summary>
		/// Work handler for a TaskProgressForm, so sender must be one. Everything runs inside the
		/// team controller's file-contents options scope, and the log form is set up before the
		/// switch and disposed after it.
		/// </summary>
		private static void RunTeamOperation(object sender, object args)
		{
			svnLogForm.InitializeLogForm();
			TaskProgressForm task = (TaskProgressForm)sender;
			AxClient client = task.Client;
			ProjectFile.TeamController team = client.GetProjectFile().Team;
			using (team.GetFileContentsOptions())
			{
				bool canProceed = false;
				bool online = false;
				// The provider state is checked only in LeaveToUser mode. In other modes online
				// and canProceed stay false, so CheckOut runs without merging, CheckOutAll and
				// Update do nothing, and UpdateAll proceeds only in Skip mode.
				if (task.MergeMode() == TaskProgressForm.CheckProviderMode.LeaveToUser)
				{
					task.CheckProviderState(client, out online, out canProceed, true);
				}
				switch (task.TeamJobType)
				{
					case TeamOperationTypes.CheckIn:
						task.Success = CheckIn(client, task.PackageIds, task, true);
						break;
					// The "All" cases build their ID list from every project package and leave
					// task.Success as it was.
					case TeamOperationTypes.CheckInAll:
						List<Guid> checkInIds = new List<Guid>();
						foreach (Guid id in client.ArtifactoryAgent().GetProjectPackages().Select(info => info.PackageId))
						{
							TeamPackageInformation info = client.GetProjectFile().Team.GetTeamPackageInformation(id);
							if (info.IsCheckedOutByCurrentUser())
							{
								checkInIds.Add(id);
							}
						}
						CheckIn(client, checkInIds, task, true);
						break;
					case TeamOperationTypes.SendChanges:
						task.Success = CheckIn(client, task.PackageIds, task, false);
						break;
					case TeamOperationTypes.SendAllChanges:
						List<Guid> sendIds = new List<Guid>();
						foreach (Guid id in client.ArtifactoryAgent().GetProjectPackages().Select(info => info.PackageId))
						{
							if (client.GetProjectFile().Team.GetTeamPackageInformation(id).IsModifiedLocally())
							{
								sendIds.Add(id);
							}
						}
						CheckIn(client, sendIds, task, false);
						break;
					case TeamOperationTypes.CheckOut:
						// An online repository that does not allow proceeding fails the job; when
						// offline, online is false and CheckOut takes its path without merging.
						if (online && !canProceed)
						{
							task.Success = false;
							break;
						}
						task.Success = CheckOut(client, task.PackageIds, online);
						break;
					case TeamOperationTypes.CheckOutAll:
						if (!canProceed)
						{
							break;
						}
						IEnumerable<Guid> allIds = client.ArtifactoryAgent().GetProjectPackages().Select(info => info.PackageId);
						CheckOut(client, allIds, online);
						break;
					case TeamOperationTypes.Update:
						// Both operands are plain booleans, so & behaves like &&; the design
						// document is saved before the server changes are fetched into the task's
						// output fields.
						if (online & canProceed)
						{
							team.AssertConnection();
							team.SaveDesignDocument();
							task.Success = team.GetChangedProjectPackages(task.PackageIds, out task.ChangedIds, out task.ChangedProjectInfo);
						}
						break;
					case TeamOperationTypes.UpdateAll:
						// & binds tighter than ||, so this reads Skip || (online & canProceed): in
						// Skip mode the update runs without any provider check.
						if (task.MergeMode() == TaskProgressForm.CheckProviderMode.Skip || online & canProceed)
						{
							team.AssertConnection();
							team.UpdateAll(false);
							team.InhibitCacheClear(false);
						}
						break;
					case TeamOperationTypes.UndoCheckout:
						task.Success = UndoCheckout(client, task.PackageIds);
						break;
					case TeamOperationTypes.UndoCheckoutAll:
						List<Guid> undoIds = new List<Guid>();
						foreach (Guid id in client.ArtifactoryAgent().GetProjectPackages().Select(info => info.PackageId))
						{
							if (client.GetProjectFile().Team.GetTeamPackageInformation(id).CanUndoCheckout())
							{
								undoIds.Add(id);
							}
						}
						UndoCheckout(client, undoIds);
						break;
				}
			}
			svnLogForm.DisposeLogForm();
		}

		/// <summary>
		/// The requested IDs are first narrowed to those that can be checked out; FilterPackages
		/// returns a list, so the later enumerations see the same IDs. With merge true, server
		/// changes are fetched and applied before checking out; with merge false the packages are
		/// checked out directly. Returns false after any exception, even when the read-only
		/// fallback below succeeds, and true otherwise, after warning about packages needing a
		/// merge.
		/// </summary>
		public static bool CheckOut(object client, IEnumerable<Guid> packageIds, bool merge)
		{
			AxClient axClient = (AxClient)client;
			axClient.GetProjectFile().Team.AssertConnection();
			axClient.CommitOuterObject(true);
			ProjectFile.TeamController team = axClient.GetProjectFile().Team;
			packageIds = FilterPackages(team, packageIds, info => info.CanCheckOut());
			List<Guid> needsMergeIds = new List<Guid>();
			HashSet<Guid> pendingIds = new HashSet<Guid>();
			List<Guid> checkedOutIds = new List<Guid>();
			try
			{
				if (merge)
				{
					team.MarkPackagesPending(packageIds, false);
					using (axClient.GetProjectFile().GetFileContentsOptions(false))
					{
						IEnumerable<Guid> changedIds;
						IEnumerable<ProjectPackageInformation> deletedPackages;
						team.GetChangedProjectPackages(packageIds, out changedIds, out deletedPackages);
						ShowDeletedPackagesError(deletedPackages);
						// Pending IDs are the requested ones minus those deleted on the server,
						// and later minus those needing a merge.
						pendingIds.UnionWith(packageIds);
						pendingIds.ExceptWith(deletedPackages.Select(info => info.PackageId));
						List<string> lockedNames = new List<string>();
						// Packages needing a merge are left out of the check-in list and set aside
						// for the conflict warning. Packages with changes are checked out unless
						// another user holds them, in which case only their name is collected.
						// Packages without changes are also removed from the check-in list.
						foreach (TeamPackageInformation info in team.GetAssociatedTeamPackages(packageIds))
						{
							Guid id = info.PackageId;
							if (info.NeedsMerge())
							{
								team.RemoveFromCheckins(info.PackageId);
								needsMergeIds.Add(id);
							}
							else if (info.HaveChanges())
							{
								if (info.IsCheckedOutByAnotherUser())
								{
									lockedNames.Add(axClient.ArtifactoryAgent().GetProjectPackageXml(id).DisplayName());
								}
								else
								{
									checkedOutIds.Add(id);
								}
							}
							else
							{
								team.RemoveFromCheckins(info.PackageId);
							}
						}
						pendingIds.ExceptWith(needsMergeIds);
						// Only the remaining pending packages have their designer state committed
						// and their local history cleared.
						team.CommitDesigner(pendingIds, Quaratia.Localization.Localizer.GetString(StringTable.Get(206342)), false);
						team.ClearLocalHistoryFolder(pendingIds);
						if (lockedNames.Any())
						{
							string names = "";
							foreach (string name in lockedNames)
							{
								// Each name is followed by the separator, so the list ends with a
								// trailing separator.
								names = names + name + StringTable.Get(76304);
							}
							MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.FilesCheckedOutByOthers, names, ""));
						}
						RegisterCheckouts(client, true, checkedOutIds);
						team.InhibitCacheClear(false);
					}
				}
				else
				{
					IEnumerable<Guid> checkoutResult;
					checkedOutIds = new List<Guid>(team.CheckoutPackages(packageIds, out checkoutResult));
					RegisterCheckouts(client, false, checkedOutIds);
					team.InhibitCacheClear(false);
				}
			}
			catch (Exception ex)
			{
				ValderoException valderoError = ex as ValderoException;
				// In read-only mode the error is shown, then the packages are checked out without
				// merging as a fallback; the method still returns false.
				if (valderoError != null && valderoError.IgnorableError == ValderoErrorType.InReadonlyMode)
				{
					HandleException(StringTable.Get(139360), ex);
					IEnumerable<Guid> checkoutResult;
					checkedOutIds = new List<Guid>(team.CheckoutPackages(packageIds, out checkoutResult));
					RegisterCheckouts(client, false, checkedOutIds);
					team.InhibitCacheClear(false);
				}
				else
				{
					HandleTeamException(team, StringTable.Get(139360), ex);
				}
				return false;
			}
			ShowConflictWarning(client, needsMergeIds);
			return true;
		}

		/// <summary>
		/// The user picks which of the given packages to register; with merged true the dialog also
		/// shows each package's outdated reason. Nothing is registered when the selection is empty
		/// or the dialog is cancelled.
		/// </summary>
		private static void RegisterCheckouts(object client, bool merged, List<Guid> packageIds)
		{
			List<Guid> selectedIds = SelectPackages(client, packageIds, merged);
			if (selectedIds.Count > 0)
			{
				((AxClient)client).GetProjectFile().Team.RegisterCheckin(selectedIds);
			}
		}

		/// <summary>
		/// Returns false only when the user declines the confirmation; an exception during the undo
		/// is handled and the result is still true.
		/// </summary>
		private static bool UndoCheckout(object client, IEnumerable<Guid> packageIds)
		{
			if (!MessageBoxes.Confirm(Quaratia.Localization.Localizer.GetString(StringTable.Get(206382)), null))
			{
				return false;
			}
			AxClient axClient = (AxClient)client;
			axClient.GetProjectFile().Team.AssertConnection();
			ProjectFile.TeamController team = axClient.GetProjectFile().Team;
			packageIds = FilterPackages(team, packageIds, info => info.CanUndoCheckout());
			axClient.CommitOuterObject(true);
			team.MarkPackagesPending(packageIds, false);
			try
			{
				// The order matters: pending check-ins are cancelled, server versions are fetched
				// with their outputs unused, then registration and local history are cleared. The
				// packages are refreshed only after the file-contents scope ends.
				List<Guid> ids = new List<Guid>(packageIds);
				using (axClient.GetProjectFile().GetFileContentsOptions(false))
				{
					team.CancelCheckins(ids);
					IEnumerable<Guid> changedIds;
					IEnumerable<ProjectPackageInformation> deletedPackages;
					team.GetChangedProjectPackages(ids, out changedIds, out deletedPackages);
					team.UnRegisterCheckedIn(ids);
					team.ClearLocalHistoryFolder(ids);
					team.InhibitCacheClear(false);
				}
				axClient.GetProjectFile().RefreshPackages(ids);
			}
			catch (Exception ex)
			{
				HandleTeamException(team, StringTable.Get(206532), ex);
			}
			return true;
		}

		/// <summary>
		/// Accepts null; the warning is shown only when at least one ID is given, and every name is
		/// followed by the separator.
		/// </summary>
		private static void ShowConflictWarning(object client, IEnumerable<Guid> packageIds)
		{
			if (packageIds == null)
			{
				return;
			}
			string names = "";
			bool any = false;
			foreach (Guid id in packageIds)
			{
				any = true;
				ProjectPackageInformation info = ((AxClient)client).ArtifactoryAgent().GetProjectPackageXml(id);
				names = names + info.DisplayName() + StringTable.Get(2700);
			}
			if (any)
			{
				MessageBoxes.ShowWarning(ValderoErrorMessages.Get(ValderoErrorType.HaveConflicts, names, ""), Quaratia.Localization.Localizer.GetString(StringTable.Get(206564)));
			}
		}

		/// <summary>
		/// Maps each package to its newest revision and shows the merge dialog only when at least
		/// one ID was given; with none it returns OK and two empty lists. The merged and cancelled
		/// lists are read whatever the dialog result, and null lists from the dialog become empty
		/// lists.
		/// </summary>
		public static AxDialogResult MergePackages(object client, IEnumerable<Guid> packageIds, out IEnumerable<Guid> mergedIds, out IEnumerable<Guid> cancelledIds)
		{
			AxClient axClient = (AxClient)client;
			bool any = false;
			AxDialogResult result = AxDialogResult.OK;
			Dictionary<ProjectPackageInformation, string> revisions = new Dictionary<ProjectPackageInformation, string>();
			foreach (Guid id in packageIds)
			{
				any = true;
				TeamPackageInformation teamInfo = axClient.GetProjectFile().Team.GetTeamPackageInformation(id);
				ProjectPackageInformation info = axClient.ArtifactoryAgent().GetProjectPackageXml(id);
				revisions[info] = teamInfo.PackageInfo().NewestRevision();
			}
			if (any)
			{
				MergeMetaData dialog = new MergeMetaData(revisions);
				result = dialog.ShowDialog();
				ICollection<Guid> merged = dialog.MergedResourceIds();
				if (merged == null)
				{
					merged = new List<Guid>();
				}
				mergedIds = merged;
				List<Guid> cancelled = dialog.CancelList();
				if (cancelled == null)
				{
					cancelled = new List<Guid>();
				}
				cancelledIds = cancelled;
			}
			else
			{
				mergedIds = new List<Guid>();
				cancelledIds = new List<Guid>();
			}
			return result;
		}

		/// <summary>
		/// Reasons are null unless merged is true, and the dialog flag is the inverse of merged.
		/// Returns an empty list when no IDs are given, when the dialog is not confirmed, or when
		/// it returns no selection.
		/// </summary>
		private static List<Guid> SelectPackages(object client, IEnumerable<Guid> packageIds, bool merged)
		{
			AxClient axClient = (AxClient)client;
			bool any = false;
			IEnumerable<Guid> selectedIds = new List<Guid>();
			Dictionary<ProjectPackageInformation, string> reasons = new Dictionary<ProjectPackageInformation, string>();
			foreach (Guid id in packageIds)
			{
				any = true;
				ProjectPackageInformation info = axClient.ArtifactoryAgent().GetProjectPackageXml(id);
				TeamPackageInformation teamInfo = axClient.GetProjectFile().Team.GetTeamPackageInformation(id);
				string reason;
				if (!merged)
				{
					reason = null;
				}
				else
				{
					reason = teamInfo.PackageInfo().ConflictStatus().OutdatedReason();
				}
				reasons[info] = reason;
			}
			if (any)
			{
				PackageSelectionMetaData dialog = new PackageSelectionMetaData(!merged, reasons);
				if (dialog.ShowDialog() == AxDialogResult.OK)
				{
					IEnumerable<Guid> selected = dialog.SelectedResourceIds();
					if (selected == null)
					{
						selected = new List<Guid>();
					}
					selectedIds = selected;
				}
			}
			return selectedIds.ToList();
		}

		/// <summary>
		/// Every package is shown with its outdated reason. Returns an empty sequence when no IDs
		/// are given, when the dialog is cancelled, or when it yields null.
		/// </summary>
		private static IEnumerable<Guid> SelectOutOfDatePackages(object client, IEnumerable<Guid> packageIds)
		{
			AxClient axClient = (AxClient)client;
			bool any = false;
			Dictionary<ProjectPackageInformation, string> reasons = new Dictionary<ProjectPackageInformation, string>();
			IEnumerable<Guid> selectedIds = new List<Guid>();
			foreach (Guid id in packageIds)
			{
				any = true;
				ProjectPackageInformation info = axClient.ArtifactoryAgent().GetProjectPackageXml(id);
				TeamPackageInformation teamInfo = axClient.GetProjectFile().Team.GetTeamPackageInformation(id);
				reasons[info] = teamInfo.PackageInfo().ConflictStatus().OutdatedReason();
			}
			if (any)
			{
				OutOfDateMetaData dialog = new OutOfDateMetaData(reasons);
				if (dialog.ShowDialog() == AxDialogResult.OK)
				{
					selectedIds = dialog.OutOfDateResourceIds();
				}
			}
			IEnumerable<Guid> result = selectedIds;
			if (selectedIds == null)
			{
				result = new List<Guid>();
			}
			return result;
		}

		/// <summary>
		/// Handles three cases in order. A locked working copy, detected by the Subversion error
		/// code or by the exception's type name, is wrapped in a GeneralException and shown in the
		/// exception dialog. A Valdero exception is shown as a warning. Anything else gets the
		/// exception dialog with a message formatted from the operation name, which must be a
		/// string.
		/// </summary>
		public static void HandleException(object operation, object exception)
		{
			string message;
			SvnException svnError = exception as SvnException;
			bool workingCopyLocked = svnError != null && svnError.ErrorCode() == 155004;
			if (workingCopyLocked || ((Exception)exception).GetType().Name == StringTable.Get(206584))
			{
				message = ValderoErrorMessages.Get(ValderoErrorType.WorkingCopyLocked, (string)operation, "");
				exception = new GeneralException((Exception)exception);
				new ValderoExceptionMetaData((string)operation + Quaratia.Localization.Localizer.GetString(StringTable.Get(206870)), message, (Exception)exception).ShowDialog();
				return;
			}
			ValderoException valderoError = exception as ValderoException;
			if (valderoError != null)
			{
				// Recoverable Valdero errors are reported as well as shown; all Valdero errors are
				// shown as a warning.
				if (valderoError.Recoverable())
				{
					ErrorHelper.Report(exception);
				}
				MessageBoxes.ShowWarning(valderoError.Message, StringTable.Get(206640));
				return;
			}
			message = Quaratia.Localization.Localizer.Format(StringTable.Get(206686), new object[] { operation });
			new ValderoExceptionMetaData((string)operation + Quaratia.Localization.Localizer.GetString(StringTable.Get(206870)), message, (Exception)exception).ShowDialog();
		}

		/// <summary>
		/// No message is shown for an empty sequence; otherwise every name, each followed by the
		/// separator, goes into one error.
		/// </summary>
		private static void ShowDeletedPackagesError(IEnumerable<ProjectPackageInformation> packages)
		{
			string names = "";
			bool any = false;
			foreach (ProjectPackageInformation info in packages)
			{
				any = true;
				names = names + info.DisplayName() + StringTable.Get(2700);
			}
			if (!any)
			{
				return;
			}
			MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.FilesDeleted, names, ""));
		}

		/// <summary>
		/// IDs without team information are skipped. Deleted packages are always selected without
		/// asking, and the dialog appears only when at least one package still exists. A cancelled
		/// dialog or a false result from Kc83 returns Cancel with only the deleted IDs selected; an
		/// empty check-in list returns OK with only the deleted IDs; otherwise the chosen IDs are
		/// appended after the deleted ones.
		/// </summary>
		public static AxDialogResult SelectCheckinPackages(object client, IEnumerable<Guid> packageIds, bool showOptions, out IEnumerable<Guid> selectedIds)
		{
			AxClient axClient = (AxClient)client;
			List<ProjectPackageInformation> packages = new List<ProjectPackageInformation>();
			List<Guid> existingIds = new List<Guid>();
			List<Guid> deletedIds = new List<Guid>();
			ProjectFile.TeamController team = axClient.GetProjectFile().Team;
			foreach (Guid id in packageIds)
			{
				TeamPackageInformation info = team.GetTeamPackageInformation(id);
				if (info != null)
				{
					if (info.IsDeleted())
					{
						deletedIds.Add(id);
					}
					else
					{
						packages.Add(axClient.ArtifactoryAgent().GetProjectPackageXml(id));
						existingIds.Add(id);
					}
				}
			}
			selectedIds = deletedIds;
			if (existingIds.Count > 0)
			{
				CheckinListMetaData dialog = new CheckinListMetaData(showOptions, packages);
				if (dialog.ShowDialog() != AxDialogResult.OK)
				{
					return AxDialogResult.Cancel;
				}
				List<Guid> checkinIds = dialog.CheckinList().ToList();
				if (checkinIds.Count == 0)
				{
					return AxDialogResult.OK;
				}
				if (!Kc83(client, checkinIds))
				{
					return AxDialogResult.Cancel;
				}
				deletedIds.AddRange(checkinIds);
				selectedIds = deletedIds;
				return AxDialogResult.OK;
			}
			return AxDialogResult.OK;
		}

		/// <summary>
		/// Extension and type name depend on whether a team library or a project is exported.
		/// Returns null when the save dialog is cancelled or the target is read-only; otherwise it
		/// returns whatever the work handler stored in exportPath by the time Run returns.
		/// </summary>
		public static string ExportTeamProject(object client, object shortcutId, object revisionTag, ShortcutFileType fileType)
		{
			AxClient axClient = (AxClient)client;
			string shortcut = (string)shortcutId;
			string revision = (string)revisionTag;
			string exportPath = null;
			string extension;
			string typeName;
			if (fileType == ShortcutFileType.TeamLib)
			{
				extension = StringTable.Get(23154);
				typeName = StringTable.Get(206888);
			}
			else
			{
				extension = StringTable.Get(23180);
				typeName = StringTable.Get(67458);
			}
			FileMetaData saveDialog = new FileMetaData();
			saveDialog.SetInitialDirectory(ClientSettings.GetLastFolder(DesignDocumentType.TeamProjectExport));
			saveDialog.SetDefaultExtension(extension);
			saveDialog.SetFilter(new string[] { Quaratia.Localization.Localizer.Format(StringTable.Get(206912), new object[] { typeName }), StringTable.Get(206946) + extension });
			// For one particular revision value the title differs and the open project is
			// committed and saved before the user picks a path; other revisions are named in the
			// title.
			if (revision == StringTable.Get(22132))
			{
				saveDialog.Title = Quaratia.Localization.Localizer.Format(StringTable.Get(206954), new object[] { typeName });
				axClient.CommitOuterObject(true);
				axClient.GetProjectFile().Save();
			}
			else
			{
				saveDialog.Title = Quaratia.Localization.Localizer.Format(StringTable.Get(207048), new object[] { revision, typeName });
			}
			if (saveDialog.ShowDialog() != AxDialogResult.OK)
			{
				return exportPath;
			}
			// The folder is remembered before the read-only check, so it is stored even when the
			// export is refused.
			ClientSettings.SetLastFolder(DesignDocumentType.TeamProjectExport, PathHelper.Folder(saveDialog.FileName));
			FileInfo file = new FileInfo(saveDialog.FileName);
			if (file.Exists && ErrorHelper.IsReadOnly(file))
			{
				MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.ExportPathReadOnly, "", ""));
				return null;
			}
			TaskProgressForm task = new TaskProgressForm();
			// Skip mode leaves the provider check out of the export task.
			task.SetMergeMode(TaskProgressForm.CheckProviderMode.Skip);
			task.File = axClient.GetProjectFile();
			task.SetTitle(Quaratia.Localization.Localizer.Format(StringTable.Get(207126), new object[] { typeName }));
			task.AddWorkHandler((sender, args) =>
			{
				exportPath = axClient.GetProjectFile().Team.ExportProject(shortcut, revision, saveDialog.FileName, fileType);
			});
			TaskRunnerDialog runner = new TaskRunnerDialog(null, false);
			runner.SetCancelable(false);
			runner.SetTask(task);
			runner.SetShowDetails(false);
			runner.SetCloseOnComplete(true);
			runner.Run();
			return exportPath;
		}

		/// <summary>
		/// Works on a copy in the temp folder whose name includes a new GUID, so the original stays
		/// untouched until the upgrade succeeds. The copy is loaded in upgrade mode, and the method
		/// returns false when loading fails, when the team is read-only, or when the merge dialog
		/// is not confirmed; error is empty unless SwitchToFile sets it. The team is disconnected
		/// in every case, and the project file is disposed before any file is replaced.
		/// </summary>
		public static bool UpgradeTeamLibraryCopy(object filePath, object shortcut, object version, out string error)
		{
			error = "";
			string path = (string)filePath;
			string tempPath = Path.Combine(MessageBoxes.GetTempFolder(null), string.Format(StringTable.Get(207200), Guid.NewGuid()));
			File.Copy(path, tempPath);
			ProjectFile file = new ProjectFile();
			file.AddClientTypeAccessories(false);
			using (file)
			{
				ProjectFile.TeamController team = file.Team;
				try
				{
					if (!team.SwitchToFile(tempPath, out error, ProjectFile.TeamController.TeamLoadType.Upgrade))
					{
						return false;
					}
					if (Configurations.AreEqual(team.IsReadOnly(), true))
					{
						return false;
					}
					if (new TeamOfflineMergeMetaData(file, (TeamVersion)version).ShowDialog() != AxDialogResult.OK)
					{
						return false;
					}
				}
				finally
				{
					team.Disconnect();
				}
			}
			// On success the original is first copied to a backup beside it, named with a suffix
			// before the extension, then overwritten by the upgraded copy, and the temporary copy
			// is deleted.
			string backupPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + StringTable.Get(207228) + Path.GetExtension(path));
			File.Copy(path, backupPath, true);
			File.Copy(tempPath, path, true);
			File.Delete(tempPath);
			return true;
		}

		/// <summary>
		/// The result is materialized with ToList, so the predicate runs once per ID during this
		/// call and callers can enumerate the result repeatedly.
		/// </summary>
		private static IEnumerable<Guid> FilterPackages(object team, IEnumerable<Guid> packageIds, Predicate<TeamPackageInformation> predicate)
		{
			ProjectFile.TeamController teamCtrl = (ProjectFile.TeamController)team;
			return packageIds.Where(id => predicate.Invoke(teamCtrl.GetTeamPackageInformation(id))).ToList();
		}

		/// <summary>
		/// The checks run in a fixed order, so the first match wins: a package that is both
		/// modified locally and needing a merge returns 1. A package matching none of the checks
		/// returns 0.
		/// </summary>
		public static int GetPackageStatus(object client, Guid packageId)
		{
			TeamPackageInformation info = ((AxClient)client).GetProjectFile().Team.GetTeamPackageInformation(packageId);
			if (info.IsModifiedLocally())
			{
				return 1;
			}
			if (info.NeedsMerge())
			{
				return 5;
			}
			if (info.IsCheckedOutByAnotherUser())
			{
				return 3;
			}
			if (info.PendingDelete())
			{
				return 6;
			}
			return 0;
		}

		/// <summary>
		/// The repository must be an SvnRepository; its current provider state is passed to
		/// HandleRevisionProviderState.
		/// </summary>
		public static bool CheckRevisionProviderState(object target, object repository, bool allowReadOnly = false)
		{
			return HandleRevisionProviderState(((SvnRepository)repository).GetCurrentRevisionProviderState(), target, allowReadOnly);
		}

		/// <summary>
		/// Online and any state not listed return true, and ReadOnly returns true only when
		/// allowReadOnly is set. Offline, PartiallyOnline and a disallowed ReadOnly show an error
		/// naming target, which must be a string, and return false.
		/// </summary>
		private static bool HandleRevisionProviderState(RevisionProviderState state, object target, bool allowReadOnly = false)
		{
			switch (state)
			{
				case RevisionProviderState.Offline:
					MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.ConnectionErrorOffline, (string)target, ""));
					return false;
				case RevisionProviderState.Online:
					return true;
				case RevisionProviderState.PartiallyOnline:
					MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.SVNCannotFindTeamDirectory, (string)target, ""));
					return false;
				case RevisionProviderState.ReadOnly:
					if (allowReadOnly)
					{
						return true;
					}
					MessageBoxes.ShowError(ValderoErrorMessages.Get(ValderoErrorType.InReadonlyMode, "", ""));
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// completed becomes true only when the version check finishes without throwing or
		/// returning early. If the application is older than the team's minimum version, a file
		/// named after that version is read at head to decide validity, and a missing or empty file
		/// gives a warning with isValid false. If the application's major version is higher than
		/// the minimum's, the project needs an upgrade: for example, app 10.2 against minimum 9.0
		/// warns, while 9.5 against 9.0 is valid.
		/// </summary>
		public static void CheckTeamDirectory(object client, out bool completed, out bool isValid, bool quiet = false)
		{
			completed = false;
			isValid = false;
			ProjectFile.TeamController team = ((AxClient)client).GetProjectFile().Team;
			try
			{
				TeamVersion minimumVersion = team.GetRpMinimumAcceptableVersion();
				if (AppInfo.Version < minimumVersion)
				{
					using (Stream stream = team.GetRepository().OpenFile(minimumVersion.ToString() + StringTable.Get(207240), RevisionTag.Head))
					{
						if (stream == null || stream.Length == 0L)
						{
							MessageBoxes.ShowWarning(ValderoErrorMessages.Get(ValderoErrorType.TeamDirectoryNotFound, team.GetRepository().GetShortcut().Shortcut, ""), null);
							return;
						}
						string message;
						TeamVersion directoryVersion;
						isValid = TeamDirectoryReader.Read(stream, true, out message, out directoryVersion);
						if (!isValid)
						{
							MessageBoxes.ShowWarning(message, null);
						}
					}
				}
				else if (AppInfo.Version.Major > minimumVersion.Major)
				{
					isValid = false;
					MessageBoxes.ShowWarning(ValderoErrorMessages.Get(ValderoErrorType.TeamProjectRequiresUpgrade, minimumVersion.Major.ToString(), team.GetRepository().GetShortcut().Shortcut), null);
				}
				else
				{
					isValid = true;
				}
				completed = true;
			}
			catch (Exception ex)
			{
				// The message names the connection path when it has text and the name otherwise;
				// exceptions that HandleConnectionException does not handle are rethrown with
				// their original stack.
				ValueTuple<string, string, bool> assets = team.InitialConnectionAssets();
				string name = assets.Item1;
				string path = assets.Item2;
				string target;
				if (TextHelper.HasText(path))
				{
					target = path;
				}
				else
				{
					target = name;
				}
				if (!HandleConnectionException(ex, target, false))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns true when the exception was handled here and false when the caller must deal
		/// with it. GeneralException is accepted silently. An AggregateException is unwrapped one
		/// level before the Valdero and error-code checks. The warnOnly flag suppresses only the
		/// offline messages in the type-name and no-response branches; errors with a code always
		/// show a message.
		/// </summary>
		public static bool HandleConnectionException(object exception, object target, bool warnOnly = false)
		{
			if (exception is GeneralException)
			{
				return true;
			}
			if (((Exception)exception).GetType().Name.Equals(StringTable.Get(207260)))
			{
				if (!warnOnly)
				{
					HandleRevisionProviderState(RevisionProviderState.Offline, target, false);
				}
				return true;
			}
			if (exception is AggregateException)
			{
				exception = ((Exception)exception).InnerException;
			}
			ValderoException valderoError = exception as ValderoException;
			if (valderoError != null)
			{
				ValderoErrorType errorType = valderoError.IgnorableError;
				// This error type is the only Valdero error handed back to the caller as
				// unhandled; every other Valdero error is shown here and reported as handled.
				if (errorType == ValderoErrorType.ValdeRoException)
				{
					return false;
				}
				if (errorType != ValderoErrorType.ServerNoResponse)
				{
					MessageBoxes.ShowError(valderoError.Message);
					return true;
				}
				if (!warnOnly)
				{
					HandleRevisionProviderState(RevisionProviderState.Offline, target, false);
				}
				return true;
			}
			// The code comes from an SvnException directly, or by reflection from a property of an
			// exception whose type name matches a pattern; without a code the exception is
			// returned as unhandled.
			int errorCode = NoErrorCode;
			SvnException svnError = exception as SvnException;
			if (svnError != null)
			{
				errorCode = svnError.ErrorCode();
			}
			else
			{
				Type type = ((Exception)exception).GetType();
				if (Regex.IsMatch(type.Name, StringTable.Get(103838)))
				{
					errorCode = (int)type.GetProperty(StringTable.Get(103902)).GetValue(exception, null);
				}
			}
			if (errorCode == NoErrorCode)
			{
				return false;
			}
			// These four codes get the partially-online message; every other code is shown as
			// offline.
			if (errorCode == 160013 || errorCode == 175002 || errorCode == 175013 || errorCode == 210005)
			{
				HandleRevisionProviderState(RevisionProviderState.PartiallyOnline, target, false);
			}
			else
			{
				HandleRevisionProviderState(RevisionProviderState.Offline, target, false);
			}
			return true;
		}

		/// <summary>
		/// The file is opened read-only and wrapped in a StorageStream that is disposed when the
		/// read finishes; a missing path makes File.OpenRead throw before anything is read.
		/// </summary>
		public static bool ReadTeamRevision(object path, out string error, out TeamVersion version)
		{
			using (StorageStream stream = new StorageStream(File.OpenRead((string)path), AccessMode.Read, true))
			{
				return ProjectFile.TeamController.ReadTeamRevision(stream, out version, out error);
			}
		}
	}
}
