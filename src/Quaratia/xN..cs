using System;
using System.Collections.Generic;
using Quaratia.Client;
using Quaratia.Platform;
using Quaratia.Platform.CommandLine;
using Quaratia.Platform.Desktop;
using Quaratia.Platform.WindowlessControls;
using System.IO;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Description;
using Quaratia.Localization;

namespace Quaratia {
	/// <summary>
	/// Static entry points that map operation type names to concrete operations, run their setup
	/// dialogs and drive generation or publishing.
	/// </summary>
	public abstract class TestTeam {

		/// <summary>
		/// Names that can be listed as operation types; the navigate name accepted by
		/// CreateOperation is not among them.
		/// </summary>
		public static IEnumerable<string> OperationTypeNames() {
			yield return EncodedStrings.Get(29542);
			yield return EncodedStrings.Get(29354);
			yield return EncodedStrings.Get(29256);
			yield return EncodedStrings.Get(29644);
		}
		
		public static IOperation GetOperation(object client, Guid id) {
			return FindOperation(((IDocument)client).GetProject(), id);
		}

		/// <summary>
		/// Throws when the project or its command list is null, returns null when no command has
		/// this id, and otherwise returns the project's operation or a freshly created and
		/// provisioned one.
		/// </summary>
		public static IOperation FindOperation(object project, Guid id) {
			if (project == null) throw new Exception(string.Format(EncodedStrings.Get(28930), id));
			var commands = ((Project)project).GetCommands();
			if (commands == null) throw new Exception(string.Format(EncodedStrings.Get(29006), ((Project)project).FileName, id));
			var command = commands.Find(id);
			if (command == null) return null;
			var operation = (IOperation)((Project)project).FindOperation(command.PackageId, command.GetFullName());
			if (operation != null) return operation;
			// The command list is passed as the host, so it must implement IOperationHost or the
			// cast inside CreateOperation throws.
			operation = CreateOperation(command.GetFullName(), commands);
			if (operation == null) {
				throw new Exception(EncodedStrings.Get(29106) + command.GetFullName() + EncodedStrings.Get(29210));
			}
			// Provisioning ties a newly created operation to the command id; an operation the
			// project already holds is returned without it.
			operation.Provision(id);
			return operation;
		}

		/// <summary>
		/// Compares by string equality; an unrecognised name yields null rather than an exception.
		/// </summary>
		public static IOperation CreateOperation(object name, object host) {
			if ((string)name == EncodedStrings.Get(29256)) return new PathModel((IOperationHost)host);
			if ((string)name == EncodedStrings.Get(29354)) return new FeedOperation((IOperationHost)host);
			if ((string)name == EncodedStrings.Get(29440)) return new NavigateOperation((IOperationHost)host);
			if ((string)name == EncodedStrings.Get(29542)) return new InvokeScriptlet((IOperationHost)host);
			if ((string)name == EncodedStrings.Get(29644)) return new GenerateZipFile((IOperationHost)host);
			return null;
		}

		/// <summary>
		/// Returns true only when a dialog was confirmed, its package id still resolves and, for
		/// path models, every used output directory exists or was created. The out value may be set
		/// even when false is returned.
		/// </summary>
		public static bool ConfigureOperation(object client, Guid id, out IOperation configuration, bool suppressInteractiveDialogs = false, WindowlessTask wt = null) {
			var document = (IDocument)client;
			// Throws if no command has this id, because Find's result is used without a null
			// check.
			string t = document.GetCommands().Find(id).GetFullName();
			bool retval = false;
			var team = document.GetProject().Team;
			var tc = team.GetTestConfiguration();

			// In test mode the stored configuration is cleared first, so values written below are
			// always fresh.
			if (team.IsInTestMode()) {
				tc.Clear();
			}
			AxDialogResult r;

			if (t == EncodedStrings.Get(29440)) {
				UiServices.ShowInfo(Localizer.GetString(EncodedStrings.Get(29682)));
				configuration = null;
			} else if (t == EncodedStrings.Get(29542)) {
				// Committed before the dialog opens so it starts from the current outer object.
				document.CommitOuterObject(true);
				string testScriptlet = "";
				bool testScriptletBlocking = false;
				if (team.IsInTestMode()) {
					testScriptlet = tc.GetInvokeScriptletScriptlet();
					testScriptletBlocking = tc.GetInvokeScriptletBlocking();
				}
				var scriptletCoordinator = new ScriptletDialog(document, id, testScriptletBlocking, testScriptlet);
				r = scriptletCoordinator.DisplayDialog();
				var scriptletConfig = (InvokeScriptlet)scriptletCoordinator.Configuration;
				configuration = scriptletConfig;
				if (r == AxDialogResult.OK) {
					// A confirmed dialog still fails if its package was removed from the project
					// meanwhile.
					if (document.GetProject().GetCommands().Find(scriptletConfig.PackageId) == null) {
						return false;
					}
					retval = true;
				}
				// Written back even on cancel so a scripted test can continue with what the dialog
				// held.
				if (team.IsInTestMode()) {
					tc.SetInvokeScriptletScriptlet(scriptletConfig.GetInvokeScriptlet());
					tc.SetInvokeScriptletBlocking(scriptletConfig.GetSuspendProcessing());
					team.SetContinueTestScript(true);
				}
			} else if (t == EncodedStrings.Get(29354)) {
				configuration = null;
				FeedRunner.Run(client, true);
			} else if (t == EncodedStrings.Get(29256)) {
				// Path models need an active license; without one only an info message is shown.
				if (UiServices.GetLicense().IsActive()) {
					document.CommitOuterObject(true);
					var pathCoordinator = new PathModelDialog(document, id);
					r = pathCoordinator.DisplayDialog();
					var pathModel = (PathModel)pathCoordinator.Configuration;
					configuration = pathModel;
					if (r != AxDialogResult.OK) {
						return retval;
					}
					if (document.GetProject().GetCommands().Find(pathModel.PackageId) == null) {
						return false;
					}
					char separator = Path.DirectorySeparatorChar;
					string primaryPath = pathModel.GetPrimaryPath();
					// Both replacements together turn either marker into the platform separator
					// before searching for the last one.
					primaryPath = primaryPath.Replace(EncodedStrings.Get(29808), EncodedStrings.Get(29814));
					primaryPath = primaryPath.Replace(EncodedStrings.Get(29814), separator.ToString());
					int lastSeparator = primaryPath.LastIndexOf(separator);
					string absolutePath = "";
					if (pathModel.UsesPrimaryPath()) {
						// A separator at index 0 or none at all leaves the directory empty, which
						// is reported as an error; for "out/a.txt" the directory is "out/".
						if (lastSeparator > 0) {
							absolutePath = primaryPath.Substring(0, lastSeparator + 1);
						}
						if (absolutePath.Length <= 0) {
							UiServices.ShowError(Localizer.GetString(EncodedStrings.Get(30126)), null);
							return retval;
						}
						if (!Directory.Exists(absolutePath)) {
							// The user must agree before a missing directory is created; declining
							// returns false.
							if (!UiServices.Confirm(Localizer.Format(EncodedStrings.Get(29820), new object[] { absolutePath }), UiServices.YesNo)) {
								return retval;
							}
							try {
								Directory.CreateDirectory(absolutePath);
							} catch {
								UiServices.ShowError(Localizer.Format(EncodedStrings.Get(29966), new object[] { absolutePath }), null);
								return retval;
							}
						}
					}
					// Same checks as the primary path, with its own error message.
					string secondaryPath = pathModel.GetSecondaryPath();
					secondaryPath = secondaryPath.Replace(EncodedStrings.Get(29808), EncodedStrings.Get(29814));
					secondaryPath = secondaryPath.Replace(EncodedStrings.Get(29814), separator.ToString());
					lastSeparator = secondaryPath.LastIndexOf(separator);
					absolutePath = "";
					if (pathModel.UsesSecondaryPath()) {
						if (lastSeparator > 0) {
							absolutePath = secondaryPath.Substring(0, lastSeparator + 1);
						}
						if (absolutePath.Length <= 0) {
							UiServices.ShowError(Localizer.GetString(EncodedStrings.Get(30234)), null);
							return retval;
						}
						if (!Directory.Exists(absolutePath)) {
							if (!UiServices.Confirm(Localizer.Format(EncodedStrings.Get(29820), new object[] { absolutePath }), UiServices.YesNo)) {
								return retval;
							}
							try {
								Directory.CreateDirectory(absolutePath);
							} catch {
								UiServices.ShowError(Localizer.Format(EncodedStrings.Get(29966), new object[] { absolutePath }), null);
								return retval;
							}
						}
					}
					retval = true;
				} else {
					configuration = null;
					UiServices.ShowInfo(Localizer.GetString(EncodedStrings.Get(30350)));
				}
			} else if (t == EncodedStrings.Get(29644)) {
				// The progress meter is paused while the modal dialog is up, but only when
				// printing is enabled.
				if (wt != null && AppServices.GetSettings().Print.IsEnabled()) {
					wt.PauseProgressMeter();
					wt.RestoreProgressMeter(EncodedStrings.Get(30464), false);
				}
				var zipFileCoordinator = new ZipFileDialog(document, false);
				r = zipFileCoordinator.DisplayDialog();
				GenerateZipFile zipFileConfig = zipFileCoordinator.Configuration;
				configuration = zipFileConfig;
				if (r == AxDialogResult.OK) {
					if (document.GetProject().GetCommands().Find(zipFileConfig.PackageId) == null) {
						return false;
					}
					retval = true;
				}

				if (team.IsInTestMode()) {
					team.SetContinueTestScript(true);
				}
			} else {
				configuration = null;
			}
			return retval;
		}

		/// <summary>
		/// Test mode records the chosen generator options before anything runs. Non-local publish
		/// types are handed off and return without raising the completed event.
		/// </summary>
		public static void ClientGenerate(object response, object client) {
			var team = ((IDocument)client).GetProject().Team;
			if (team.IsInTestMode()) {
				team.GetTestConfiguration().SetGeneratorOption(((IPublishRequest)response).GetGenerator().GetOption());
				team.GetTestConfiguration().SetChangedLinesOnly(((IPublishRequest)response).GetGenerator().GetChangedLinesOnly());
				team.SetContinueTestScript(true);
			}

			if (((IPublishRequest)response).GetPublishType() != PublishType.Local) {
				RemotePublisher.Publish(client, response);
				return;
			}
			
			Generate(((IDocument)client).GetProject(), ((IPublishRequest)response).GetGenerator(), client);
			GenerationEvents.RaiseCompleted();
		}

		/// <summary>
		/// Only the scriptlet and feed generators run as modal tasks whose errors are reported
		/// here; path models run directly, so their exceptions propagate to the caller, and other
		/// names do nothing.
		/// </summary>
		public static void Generate(object file, object gc, object client) {
			GenerationTask wtHandle = null;

			var generatorName = ((NamedItem)gc).TypeName;
			if (generatorName == EncodedStrings.Get(29542)) {
				var scriptletGeneration = new ScriptletGeneration((IOperation)gc, (Project)file);
				var scriptletTask = new GenerationTask(null, false);
				scriptletTask.SetGeneration(scriptletGeneration);
				scriptletTask.SetModal(true);
				// Only the scriptlet task is given the client document.
				scriptletTask.Client = (IDocument)client;
				wtHandle = scriptletTask;
				AppServices.GetTaskRunner().Run(wtHandle);
			} else if (generatorName == EncodedStrings.Get(29354)) {
				var feedGeneration = new FeedGeneration((FeedOperation)gc, (Project)file);
				var feedTask = new GenerationTask(null, false);
				feedTask.SetGeneration(feedGeneration);
				feedTask.SetModal(true);
				wtHandle = feedTask;
				AppServices.GetTaskRunner().Run(wtHandle);
			} else if (generatorName == EncodedStrings.Get(29256)) {
				new PathModelGenerator().Generate((IOperation)gc, (Project)file);
			}

			Exception generationException = wtHandle == null ? null : wtHandle.Error;
			if (generationException != null) {
				var message = Localizer.GetString(EncodedStrings.Get(30482));
				new ErrorDialog(Localizer.GetString(EncodedStrings.Get(13144)), message, wtHandle.Error).DisplayDialog();
			}
		}
	}
}
