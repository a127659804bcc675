/*
 * Runs a tree panel of masters. It subscribes its handlers to shared AppCommands events and builds
 * one context menu whose visibility, labels and check marks are refreshed from the current
 * selection each time the menu is requested. The apply and remove handlers show a page-picking
 * dialog, optionally narrow the choice through a team package selector, then walk the chosen pages
 * adding or removing reference objects that point at the master, marking touched packages dirty
 * and notifying the client once at the end. Deletion is blocked while masters are referenced by
 * pages or by masters outside the deleted set. Expansion state goes to document settings while a
 * client is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Rp2;
using Quaratia.Rp2.Forms;
using Quaratia.Rp2.Plugins;
using MelsaVan.Properties;
using TextUtil = global::MelsaVan.StringExtensions;
using AxControl = global::Qw3.kwG;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxCursor = global::srkn.frkx;

namespace MelsaVan.UI.Commands
{
	public partial class MastermapCommands : global::Quaratia.Rp2.Plugins.PluginCommands
	{
		private CommandContextMenu contextMenu;
		/// <summary>
		/// Menu items kept as fields because UpdatePresences toggles their visibility or text; the
		/// other items are only reachable through contextMenu.
		/// </summary>
		private CommandMenuItem renameItem;
		private CommandSubMenu duplicateMenu;
		private CommandMenuItem duplicateItem;
		private CommandSubMenu dropBehaviorMenu;
		private CommandMenuItem usageReportItem;
		private CommandMenuItem applyToPagesItem;
		private CommandMenuItem removeFromPagesItem;

		/// <summary>
		/// Handlers are subscribed before the menu is built, so the items bound to these
		/// AppCommands reach this instance's handlers.
		/// </summary>
		public MastermapCommands()
		{
			RegisterCommandHandlers();
			BuildContextMenu();
		}

		protected override global::Quaratia.Rp2.CommandHandler CreateCommandHandler()
		{
			return new MastermapCommandHandler();
		}

		/// <summary>
		/// The old overlay is always removed first, so a message left over from an earlier empty
		/// state disappears once items exist; only an empty tree gets a new one, either a single
		/// centered text when no filter is typed or a three-run sentence around the filter.
		/// </summary>
		protected override void UpdateEmptyMessage(string filterText)
		{
			bool noFilter = TextUtil.IsBlank(filterText);
			bool hasItems = GetItemCount() != 0;
			RemoveOverlay(emptyMessageLabel);
			if (hasItems)
				return;

			if (noFilter)
			{
				emptyMessageLabel.Y = 20d;
				emptyMessageLabel.SetText(StringTable.Get(64682), null, null);
				emptyMessageLabel.AttributedString.FirstParagraph().HorizontalAlignment = AxStringAlignment.Center;
				emptyMessageLabel.Width = Width;
				AddOverlay(emptyMessageLabel, true);
				return;
			}

			emptyMessageLabel.Y = 20d;
			AxTextRun prefix = new AxTextRun(AxLoc.Get(StringTable.Get(65074)), null);
			prefix.Typeface = emptyMessageLabel.Font.ToTypeface();
			prefix.Color = AxTheme.Current.MediumTextColor;
			// The filter text is shown in bold primary color between two medium-colored runs; the
			// null guard keeps the run's text non-null.
			AxTextRun filterRun = new AxTextRun(filterText ?? "", null);
			filterRun.Typeface = emptyMessageLabel.Font.ToBold().ToTypeface();
			filterRun.Color = AxTheme.Current.PrimaryTextColor;
			AxTextRun suffix = new AxTextRun(AxLoc.Get(StringTable.Get(38276)), null);
			suffix.Typeface = emptyMessageLabel.Font.ToTypeface();
			suffix.Color = AxTheme.Current.MediumTextColor;
			AxParagraph paragraph = new AxParagraph(new AxRun[] { prefix, filterRun, suffix }, AxStringAlignment.Center, 0d, default(AxParagraphSpacing));
			emptyMessageLabel.AttributedString = new AxAttributedString(new AxParagraph[] { paragraph });
			emptyMessageLabel.Width = Width;
			AddOverlay(emptyMessageLabel, true);
		}

		/// <summary>
		/// Yields null when no client is attached; the editor is read as object and cast, so a
		/// client editor of another type would throw here.
		/// </summary>
		public global::Quaratia.Rp2.Diagram.DiagramEditor DiagramEditor
		{
			get
			{
				global::Quaratia.Rp2.Client client = this.Client;
				object diagramEditor = client == null ? null : client.DiagramEditor;
				return (global::Quaratia.Rp2.Diagram.DiagramEditor)diagramEditor;
			}
		}

		/// <summary>
		/// A detached editor always counts as not to the right. Otherwise screen center X values
		/// are compared: a panel centered at X 1500 beside an editor centered at 800 gives true.
		/// </summary>
		protected override bool IsRightOfEditor
		{
			get
			{
				if (this.Client != null && this.Client.IsEditorDetached())
					return false;
				return GetScreenCenter(this).X > GetScreenCenter(DiagramEditor).X;
			}
		}

		/// <summary>
		/// Builds the master object, then registers a separate MasterPackageInfo carrying the same
		/// package id, the master type string and the given name, so the document lists the new
		/// package under that name.
		/// </summary>
		protected override IPackage CreateNewMaster(string name)
		{
			Master master = new Master(GetDocument(), Client.GetCacheService());
			Document document = GetDocument();
			MasterPackageInfo info = new MasterPackageInfo(GetDocument());
			info.PackageId = master.PackageId;
			info.SetType(StringTable.Get(2338));
			info.SetName(name);
			document.AddPackage(info);
			return master;
		}

		public override TreeModel TreeModel
		{
			get
			{
				return base.TreeModel;
			}
			set
			{
				base.TreeModel = value;
			}
		}

		public override global::Quaratia.Platform.CommandContext CommandContext
		{
			get
			{
				return global::Quaratia.Platform.CommandContext.Mastermap;
			}
		}

		private void RegisterCommandHandlers()
		{
			AppCommands.SetMasterAsNormal.Executed += new System.EventHandler(this.SetMasterAsNormal);
			AppCommands.SetMasterAsBackground.Executed += new System.EventHandler(this.SetMasterAsBackground);
			AppCommands.SetMasterAsCustomWidget.Executed += new System.EventHandler(this.SetMasterAsCustomWidget);
			AppCommands.ApplyMasterToPages.Executed += new System.EventHandler(this.ApplyMasterToPages);
			AppCommands.RemoveMasterFromPages.Executed += new System.EventHandler(this.RemoveMasterFromPages);
			AppCommands.MasterUsageReport.Executed += new System.EventHandler(this.MasterUsageReport);
		}

		/// <summary>
		/// The three mode handlers share one pattern: do nothing on an empty selection, otherwise
		/// build one SetMode edit command covering every selected node and run it through
		/// ExecuteCommand.
		/// </summary>
		private void SetMasterAsNormal(object sender, System.EventArgs e)
		{
			List<INode> projectNodes = GetSelectedNodes();
			if (projectNodes.Count > 0)
			{
				MasterTreeEditCommand command = new MasterTreeEditCommand((MastersTree)this.TreeModel, projectNodes, MasterTreeMapEditType.SetMode);
				command.SetMasterMode(global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal);
				ExecuteCommand(new CommandEnvelope<ITreeCommand>(command));
			}
		}

		private void SetMasterAsBackground(object sender, System.EventArgs e)
		{
			List<INode> projectNodes = GetSelectedNodes();
			if (projectNodes.Count > 0)
			{
				MasterTreeEditCommand command = new MasterTreeEditCommand((MastersTree)this.TreeModel, projectNodes, MasterTreeMapEditType.SetMode);
				command.SetMasterMode(global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background);
				ExecuteCommand(new CommandEnvelope<ITreeCommand>(command));
			}
		}

		private void SetMasterAsCustomWidget(object sender, System.EventArgs e)
		{
			List<INode> projectNodes = GetSelectedNodes();
			if (projectNodes.Count > 0)
			{
				MasterTreeEditCommand command = new MasterTreeEditCommand((MastersTree)this.TreeModel, projectNodes, MasterTreeMapEditType.SetMode);
				command.SetMasterMode(global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget);
				ExecuteCommand(new CommandEnvelope<ITreeCommand>(command));
			}
		}

		/// <summary>
		/// Guid.Empty from the selection helper means no master is selected, and the handler does
		/// nothing.
		/// </summary>
		private void ApplyMasterToPages(object sender, System.EventArgs e)
		{
			System.Guid masterId = getMastersGuidFromSelectedNode();
			if (masterId != System.Guid.Empty)
			{
				string str = AxLoc.Format(StringTable.Get(65140), GetDocument().GetPackage(masterId).RefName);
				UI.Dialogs.AddMasterToPagesDialog dlg = new UI.Dialogs.AddMasterToPagesDialog(
					GetDocument().Sitemap,
					str,
					AxLoc.Get(StringTable.Get(65166)),
					true);
				if (dlg.ShowDialog() == AxDialogResult.OK)
				{
					List<System.Guid> selectedList = dlg.SelectedPackages.ToList();
					// Called before any page is changed, as in the other handlers here that read
					// or change packages.
					Client.CommitOuterObject(true);

					if (Client.ProjectWorkspace.Team.IsTeamProject())
					{
						IEnumerable<System.Guid> teamPkgs;
						// Cancelling the team selector leaves every page untouched; the cursor has
						// not been changed yet at this point.
						if (TeamPackageSelector.ShowTeamPackageSelector(Client, dlg.SelectedPackages, true, out teamPkgs) != AxDialogResult.OK)
							return;
						IdSet<System.Guid> teamPkgsSet = new IdSet<System.Guid>(teamPkgs);
						// Keeps the dialog's order but drops pages the team selector did not
						// return; for example, a dialog choice of P1,P2,P3 with team result P3,P1
						// becomes P1,P3.
						selectedList = dlg.SelectedPackages.Where(teamPkgsSet.Contains).ToList();
					}

					AppHost.Current.SetCursor(AxCursor.Ac9q());
					// Each page is processed inside its own deferred garbage collection scope,
					// which ends with that page's using block.
					foreach (PackageEntry item in new PackageEnumerable(Client.ProjectWorkspace, selectedList))
					{
						using (AppHost.Current.DeferGarbageCollection(GCLevel.Normal))
						{
							bool operationThisPage = true;

							// With OnlyInNormal set, a page that already contains the master is
							// skipped.
							if (dlg.OnlyInNormal && GetDocument().GetPackage(item.PackageId).Contains(masterId))
							{
								operationThisPage = false;
							}

							if (operationThisPage)
							{
								// A page not yet loaded in the workspace gets a fresh empty Page
								// with that id from AssurePackage; the cast throws if the entry
								// holds a package that is not a Page.
								Page projectPackage = (Page)(item.ReturnProjectPackage() ?? AssurePackage(item.PackageId, StringTable.Get(13500)));
								// A new Master that holds only the master id serves as the
								// reference target; it is created without a cache service, which
								// is set on the reference instead.
								Master master = new Master(GetDocument(), null);
								master.SetPackageId(masterId);
								global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo = new global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject(projectPackage.GetOwnerPackage(), master);
								rdo.CacheService = Client.GetCacheService();
								projectPackage.Diagram.DiagramObjects.Add(rdo);
								// Background placement and an explicit position are exclusive: the
								// dialog's X and Y are used only when PlaceInBackground is off.
								if (dlg.PlaceInBackground)
									rdo.IsBackground = true;
								else
									rdo.SetLocation(new AxPoint(dlg.X, dlg.Y), true, true);

								if (dlg.SendToBack)
								{
									projectPackage.Diagram.DiagramObjects.SendToBack(rdo);
								}
								// Each changed page is marked dirty with its own saver right away,
								// while NotifyUpdatePackages runs once after the loop.
								Client.ProjectWorkspace.SetPackageDirty(projectPackage, projectPackage.GetSaver());
							}
						}
					}
					AppHost.Current.SetCursor(AxCursor.Default);
					Client.NotifyUpdatePackages();
				}
			}
		}

		/// <summary>
		/// Maps a type string to a new empty package with the given id: the page string gives a
		/// Page, the master string a Master, and any other string throws.
		/// </summary>
		private PackageObject AssurePackage(System.Guid pkgid, string str)
		{
			PackageObject resultNode;
			if (str == StringTable.Get(13500))
			{
				resultNode = new Page(GetDocument(), null);
			}
			else
			if (str == StringTable.Get(2338))
			{
				resultNode = new Master(GetDocument(), null);
			}
			else
			{
				throw new Exception(AxLoc.Get(StringTable.Get(13524)));
			}
			resultNode.SetPackageId(pkgid);
			return resultNode;
		}

		/// <summary>
		/// Uses the same dialog as applying, with the last argument false. Unlike applying, pages
		/// not loaded in the workspace are skipped instead of created, as are pages that do not
		/// contain the master.
		/// </summary>
		private void RemoveMasterFromPages(object sender, System.EventArgs e)
		{
			System.Guid masterId = getMastersGuidFromSelectedNode();
			if (masterId == System.Guid.Empty)
				return;
			string str = AxLoc.Format(StringTable.Get(65214), GetDocument().GetPackage(masterId).RefName);

			UI.Dialogs.AddMasterToPagesDialog dlg = new UI.Dialogs.AddMasterToPagesDialog(
				GetDocument().Sitemap,
				str,
				AxLoc.Get(StringTable.Get(65250)),
				false);
			if (dlg.ShowDialog() == AxDialogResult.OK)
			{
				List<System.Guid> deletionPackages = dlg.SelectedPackages.ToList();
				Client.CommitOuterObject(true);

				if (Client.ProjectWorkspace.Team.IsTeamProject())
				{
					IEnumerable<System.Guid> pkgEnum;
					if (TeamPackageSelector.ShowTeamPackageSelector(Client, dlg.SelectedPackages, true, out pkgEnum) != AxDialogResult.OK)
						return;
					IdSet<System.Guid> checker = new IdSet<System.Guid>(pkgEnum);
					deletionPackages = dlg.SelectedPackages.Where(checker.Contains).ToList();
				}

				AppHost.Current.SetCursor(AxCursor.Ac9q());
				foreach (PackageEntry item in new PackageEnumerable(Client.ProjectWorkspace, deletionPackages))
				{
					using (AppHost.Current.DeferGarbageCollection(GCLevel.Normal))
					{
						if (item.ReturnProjectPackage() == null)
							continue;
						Page projectPackage = (Page)item.ReturnProjectPackage();
						if (!GetDocument().GetPackage(item.PackageId).Contains(masterId))
							continue;

						List<PackageObject> changedPackages = new List<PackageObject>();
						// Matches are copied into a list before removal, so the diagram
						// collections are not changed while the descendant query is enumerated.
						List<global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = projectPackage.Diagram
							.GetDescendants<global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(true, false, true)
							.Where(rdo => rdo.ReferredPackageId == masterId)
							.ToList();
						foreach (global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo in references)
						{
							rdo.GetContainingCollection().Remove(rdo);
							// Each reference is removed from whichever collection holds it, and
							// its owner package is recorded; the list can name the same package
							// more than once.
							changedPackages.Add(rdo.GetOwnerPackage());
						}
						Client.ProjectWorkspace.SetPackagesDirty(changedPackages, projectPackage.GetSaver());
					}
				}
				AppHost.Current.SetCursor(AxCursor.Default);
				Client.NotifyUpdatePackages();
			}
		}

		/// <summary>
		/// Only selected nodes whose storage object is a Guid are reported; other nodes, such as
		/// folders, are skipped. If the user picks a package in the report, it is opened after the
		/// dialog closes.
		/// </summary>
		private void MasterUsageReport(object sender, System.EventArgs e)
		{
			Client.CommitOuterObject(true);
			List<INode> nodes = GetSelectedNodes();
			List<System.Guid> masters = new List<System.Guid>();
			foreach (INode item in nodes)
			{
				object o = this.TreeModel.GetStorageObject(item);
				if (!(o is System.Guid)) continue;
				masters.Add((System.Guid)o);
			}
			string caption = AxLoc.Get(StringTable.Get(65308));

			UI.Dialogs.MasterUsageReportDialog dlg = new UI.Dialogs.MasterUsageReportDialog(GetDocument(), masters, caption, false);
			dlg.ShowDialog();

			if (dlg.SelectedPackageId != System.Guid.Empty)
			{
				Client.OpenPackage(dlg.SelectedPackageId, default(System.Guid), false);
			}
		}

		/// <summary>
		/// duplicateItem is built separately so UpdatePresences can relabel it; the four mode and
		/// page items are bound to the commands whose handlers this class registered.
		/// </summary>
		private void BuildContextMenu()
		{
			CommandSubMenu addMenu = new CommandSubMenu(AxLoc.Get(StringTable.Get(65356)), 0);
			addMenu.AddRange(new CommandMenuItem[]
			{
				new CommandMenuItem(AppCommands.AddFolder, AxLoc.Get(StringTable.Get(65368)), Resources.add_folder),
				new CommandMenuItem(AppCommands.AddMasterBefore, AxLoc.Get(StringTable.Get(65386)), Resources.add_before),
				new CommandMenuItem(AppCommands.AddMasterAfter, AxLoc.Get(StringTable.Get(65424)), Resources.add_after),
				new CommandMenuItem(AppCommands.AddChildMaster, AxLoc.Get(StringTable.Get(65460)), Resources.add_child)
			});

			CommandSubMenu moveMenu = new CommandSubMenu(AxLoc.Get(StringTable.Get(65496)), 0);
			moveMenu.AddRange(new CommandMenuItem[]
			{
				new CommandMenuItem(AppCommands.MoveUp, AxLoc.Get(StringTable.Get(65510)), Resources.move_dynamic_panel_state_up),
				new CommandMenuItem(AppCommands.MoveDown, AxLoc.Get(StringTable.Get(65530)), Resources.move_dynamic_panel_state_down),
				new CommandMenuItem(AppCommands.Indent, AxLoc.Get(StringTable.Get(65554)), Resources.indent_16),
				new CommandMenuItem(AppCommands.Outdent, AxLoc.Get(StringTable.Get(65572)), Resources.outdent_16)
			});

			duplicateItem = new CommandMenuItem(AppCommands.Duplicate, AxLoc.Get(StringTable.Get(65592)), null);
			duplicateMenu = new CommandSubMenu(AxLoc.Get(StringTable.Get(65616)), 0);
			duplicateMenu.AddRange(new CommandMenuItem[]
			{
				duplicateItem,
				new CommandMenuItem(AppCommands.DuplicateBranch, AxLoc.Get(StringTable.Get(65640)), null)
			});

			dropBehaviorMenu = new CommandSubMenu(AxLoc.Get(StringTable.Get(65658)), 0);
			dropBehaviorMenu.AddRange(new CommandMenuItem[]
			{
				new CommandMenuItem(AppCommands.SetMasterAsNormal, AxLoc.Get(StringTable.Get(65690)), null),
				new CommandMenuItem(AppCommands.SetMasterAsBackground, AxLoc.Get(StringTable.Get(65724)), null),
				new CommandMenuItem(AppCommands.SetMasterAsCustomWidget, AxLoc.Get(StringTable.Get(65782)), null)
			});

			renameItem = new CommandMenuItem(AppCommands.Rename, AxLoc.Get(StringTable.Get(65808)), null);
			usageReportItem = new CommandMenuItem(AppCommands.MasterUsageReport, AxLoc.Get(StringTable.Get(65826)), null);
			applyToPagesItem = new CommandMenuItem(AppCommands.ApplyMasterToPages, AxLoc.Get(StringTable.Get(65862)), null);
			removeFromPagesItem = new CommandMenuItem(AppCommands.RemoveMasterFromPages, AxLoc.Get(StringTable.Get(65898)), null);

			contextMenu = new CommandContextMenu(null);
			contextMenu.AddRange(new CommandMenuItem[]
			{
				addMenu,
				moveMenu,
				new CommandMenuItem(AppCommands.Delete, AxLoc.Get(StringTable.Get(17524)), Resources.delete_16),
				new CommandMenuItem(AppCommands.Cut, AxLoc.Get(StringTable.Get(65944)), Resources.cut_16),
				new CommandMenuItem(AppCommands.Copy, AxLoc.Get(StringTable.Get(19946)), Resources.copy_16),
				new CommandMenuItem(AppCommands.Paste, AxLoc.Get(StringTable.Get(19960)), Resources.paste_16),
				renameItem,
				duplicateMenu,
				CommandMenuItem.Separator,
				dropBehaviorMenu,
				CommandMenuItem.Separator,
				applyToPagesItem,
				removeFromPagesItem,
				CommandMenuItem.Separator,
				usageReportItem,
				CommandMenuItem.Separator,
				ExpandAllMenuItem(),
				CollapseAllMenuItem(),
				ExpandSelectedMenuItem(),
				CollapseSelectedMenuItem(),
				FindMenuItem(),
				SettingsMenuItem()
			});
		}

		public override void UpdatePresences()
		{
			// flag is true only when exactly one tree item is selected; flag1 when the selection
			// holds at least one master id.
			bool flag = GetSelectedTreeItems().Cast<object>().Count() == 1;
			List<System.Guid> foldersNprojectNodeGuids = GetSelectedMasterNodeIds().ToList();
			bool flag1 = foldersNprojectNodeGuids.Count > 0;

			renameItem.Visible = flag;
			duplicateMenu.Visible = flag;
			dropBehaviorMenu.Visible = flag1;
			usageReportItem.Visible = flag1;
			// Apply and remove need a single selected item that is a master; rename and duplicate
			// need only the single selection.
			applyToPagesItem.Visible = flag & flag1;
			removeFromPagesItem.Visible = flag & flag1;
			// With no master selected, the duplicate item takes the same string key as the Add
			// Folder item.
			duplicateItem.Text = flag1 ? AxLoc.Get(StringTable.Get(65956)) : AxLoc.Get(StringTable.Get(65368));

			// The first master found sets eobj, and any later master with another mode clears
			// flag2. For example, modes Normal then Background leave all three checks off. With no
			// masters, eobj stays Normal and flag2 stays true, so Normal is checked.
			global::Quaratia.Platform.ObjectPersistanceContext.MasterMode eobj = global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal;
			bool checkComplete = false;
			bool flag2 = true;
			foreach (System.Guid item in foldersNprojectNodeGuids)
			{
				MasterPackageInfo item3 = GetDocument().GetPackage(item) as MasterPackageInfo;
				if (item3 == null)
					continue;
				if (!checkComplete)
				{
					eobj = item3.GetMode();
					checkComplete = true;
					continue;
				}
				if (eobj != item3.GetMode())
				{
					flag2 = false;
					break;
				}
			}

			AppCommands.SetMasterAsNormal.Info.Checked = flag2 && eobj == global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal;
			AppCommands.SetMasterAsBackground.Info.Checked = flag2 && eobj == global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
			AppCommands.SetMasterAsCustomWidget.Info.Checked = flag2 && eobj == global::Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget;

			base.UpdatePresences();
		}

		/// <summary>
		/// The same shared menu is returned for every item, after its state is refreshed from the
		/// current selection.
		/// </summary>
		public override CommandContextMenu GetContextMenu(TreeItem item)
		{
			UpdatePresences();
			return contextMenu;
		}

		protected override TreeModel SourceTreeModel
		{
			get
			{
				return Client.GetProject().GetMasterTree();
			}
		}

		/// <summary>
		/// While a client is attached, expansion state is read from and written to document
		/// settings, so it follows the document; otherwise the base class handles it.
		/// </summary>
		public override IdSet<System.Guid> GetExpandedIds()
		{
			if (Client != null)
				return DocumentSettings.GetExpandedMasters();
			return base.GetExpandedIds();
		}

		public override void OnItemExpanded(TreeItem item)
		{
			if (Client != null)
				DocumentSettings.AddExpandedMaster(item.GetId());
			else
				base.OnItemExpanded(item);
		}

		public override void OnItemCollapsed(TreeItem item)
		{
			if (Client != null)
				DocumentSettings.RemoveExpandedMaster(item.GetId());
			else
				base.OnItemCollapsed(item);
		}

		public override bool Delete()
		{
			return Delete(false);
		}

		/// <summary>
		/// When the tree selection is not active, deletion goes straight to the base class with no
		/// usage check.
		/// </summary>
		protected override bool Delete(bool skipConfirmation)
		{
			if (!IsTreeSelectionActive())
				return base.Delete();

			List<INode> nodes = GetSelectedNodes();
			// Collects the selected nodes and their descendants, keeping only Guid storage
			// objects. The query is lazy and runs again each time it is enumerated, including each
			// Contains call inside ConfirmMastersNotInUse.
			IEnumerable<System.Guid> masterIds = TreeEnumerable.Flatten(nodes, node => node.GetChildren(), false)
				.Select(this.TreeModel.GetStorageObject)
				.OfType<System.Guid>();
			if (!ConfirmMastersNotInUse(masterIds))
				return false;

			// The usage check runs first; the extra confirmation is asked only when a selected
			// node has children and skipConfirmation is false.
			if (nodes.Any(node => !node.IsLeaf()) && !skipConfirmation)
			{
				if (!AppHost.Confirm(AxLoc.Get(StringTable.Get(65980)), null))
					return false;
			}
			return base.Delete();
		}

		/// <summary>
		/// A master counts as in use if any page contains it, or any master outside the checked set
		/// contains it, so masters deleted together may refer to each other. The search stops at
		/// the first hit. An empty set returns true without a dialog.
		/// </summary>
		private bool ConfirmMastersNotInUse(IEnumerable<System.Guid> masterIds)
		{
			Client.CommitOuterObject(true);
			bool inUse = false;
			foreach (System.Guid masterId in masterIds)
			{
				foreach (System.Guid pageId in GetDocument().GetPageIds())
				{
					if (GetDocument().GetPackage(pageId).Contains(masterId))
					{
						inUse = true;
						break;
					}
				}
				if (inUse)
					break;

				foreach (System.Guid otherMasterId in GetDocument().GetMasterIds())
				{
					if (!masterIds.Contains(otherMasterId) && GetDocument().GetPackage(otherMasterId).Contains(masterId))
					{
						inUse = true;
						break;
					}
				}
				if (inUse)
					break;
			}

			if (inUse)
			{
				string caption = AxLoc.Get(StringTable.Get(65308));
				// The report lists every checked master, not only the one found in use, and passes
				// true as its last argument, unlike the plain usage report.
				UI.Dialogs.MasterUsageReportDialog dlg = new UI.Dialogs.MasterUsageReportDialog(GetDocument(), masterIds.ToList(), caption, true);
				dlg.ShowDialog();
				if (dlg.SelectedPackageId != System.Guid.Empty)
				{
					Client.OpenPackage(dlg.SelectedPackageId, default(System.Guid), false);
				}
			}
			return !inUse;
		}

		protected override void OnNodesDeleting(object sender, NodesDeletingEventArgs e)
		{
			IEnumerable<object> storageObjects = Client.GetProject().GetMasterTree().GetStorageObjects(e.GetNodes());
			// Cancels only when every deleted node maps to a Guid and a master is still in use; an
			// earlier Cancel is kept by the OR. Since | does not short-circuit, the check and its
			// dialog run even when Cancel is already true.
			e.Cancel = e.Cancel | (storageObjects.All(x => x is System.Guid) && !ConfirmMastersNotInUse(storageObjects.OfType<System.Guid>()));
		}

		/// <summary>
		/// Only a single dragged master produces data; a multi-selection or a node whose storage
		/// object is not a Guid adds nothing to the drag data.
		/// </summary>
		protected override void FillDragData(List<TreeItem> items, DragData data)
		{
			if (items.Count == 1)
			{
				INode node = ((NodeTreeItem)items[0]).GetNode();
				object storageObject = Client.GetProject().GetMasterTree().GetStorageObject(node);
				if (storageObject is System.Guid)
				{
					System.Guid masterId = (System.Guid)storageObject;
					PackageDragPayload payload = new PackageDragPayload((IClientContext)Client, data, masterId, StringTable.Get(2338));
					data.SetData(typeof(PackageDragPayload), payload);
				}
			}
		}

		/// <summary>
		/// The argument must be an AxControl or the cast throws. The control's Location is
		/// converted with its own PointToScreen, then half the size is added: a converted point of
		/// (100,50) with size 200 by 80 gives (200,90).
		/// </summary>
		internal static AxPoint GetScreenCenter(object control)
		{
			AxPoint location = ((AxControl)control).PointToScreen(((AxControl)control).Location);
			AxSize size = ((AxControl)control).Size;
			return location + size.ToPoint() * 0.5;
		}
	}
}
