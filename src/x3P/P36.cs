/*
 * Connects the editor window's menus, toolbars and file commands to the open document. RLeJ
 * subscribes to client, document and team events and then calls BuildMenus, which builds the menu
 * bar and toolbars, sets the starting command states and creates the timers. The command handlers
 * pass work on to the client, to static helpers and to dialogs, and most handlers that replace the
 * document first call ConfirmCloseDocument or TLe2 to commit edits and offer to save. Shared state
 * includes a static recent-file list used by every instance, a per-window list of backup paths
 * trimmed to three, and two timers, one for periodic backups and one for account checks. Several
 * commands first raise a weak event with a J15P argument, and a listener can use it to stop the
 * built-in action.
 */
namespace x3P
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Quaratia.DocumentModel.Saving;
	using Quaratia.Platform;
	using Quaratia.Platform.Configuration;
	using Quaratia.Platform.ObjectPersistanceContext;
	using Quaratia.Platform.WindowlessControls;
	using Jymw;
	using lIy9;
	using O155;
	using V15o;

	public partial class P36 : tVny.YVnI, cVnn.aVnv
	{
		/// <summary>
		/// Static, so every window sees the same list; AddRecentFile keeps it at no more than 10
		/// paths, newest first, and compares them without regard to case.
		/// </summary>
		private static readonly List<string> recentFiles = new List<string>();

		/// <summary>
		/// Recent-file commands whose item lists bGF overwrites; because the list is static, one
		/// window's update reaches the commands of all windows. Entries leave through
		/// OnClientClosed and OnRecentCommandRemoved.
		/// </summary>
		private static readonly List<HMfC.RMfD> recentFileCommands = new List<HMfC.RMfD>();

		/// <summary>
		/// Paths of backup copies made for the current document, oldest first. TrimBackups locks
		/// this list and deletes the oldest file once it holds more than three.
		/// </summary>
		private readonly List<string> backupFiles = new List<string>();

		/// <summary>
		/// Backup timer, with an interval of EU9w() × 60000 ms, so a setting of 5 gives 300000 ms.
		/// CreateTimers creates it and OnClientClosed disposes it and sets it to null, so
		/// StopTimers, StartTimers and IL0x can only run between those two points.
		/// </summary>
		private zUR5.xURP autoSaveTimer;

		/// <summary>
		/// Runs OnStatusTimer at a fixed 300000 ms (five minutes); StartTimers restarts it without
		/// any condition.
		/// </summary>
		private zUR5.xURP statusTimer;

		/// <summary>
		/// File whose name GetBackupPath uses when it names backup copies; UpdateDocumentFile sets
		/// it, and so does a successful Save As.
		/// </summary>
		private FileInfo documentFile;

		/// <summary>
		/// Most recent backup started by a timer tick or by wEC; it is kept so OnBeforeClose can
		/// cancel it once closing is confirmed.
		/// </summary>
		private BackupTask backupTask;

		/// <summary>
		/// Context menu that OnOverflowMenuClick shows; BuildMenuBar builds it from
		/// overflowCommands.
		/// </summary>
		private lMoT.MMoH overflowMenu;

		/// <summary>
		/// Context menu that OnToolboxesMenuClick shows; it holds the two toolbox toggle commands.
		/// </summary>
		private lMoT.MMoH toolboxesMenu;

		/// <summary>
		/// Help-menu entry that shows the version text. BuildMenuBar creates it, and
		/// UpdateVersionText needs it to exist already.
		/// </summary>
		private global::Menus.MenuItem versionItem;

		/// <summary>
		/// Each weak event below serves one cancellable action. Its handlers receive a J15P before
		/// the built-in action runs, and if q154() reports true afterwards, the action is skipped.
		/// The public pairs of methods add and remove handlers.
		/// </summary>
		private readonly WeakEvent<J15P> newDocumentHandlers = new WeakEvent<J15P>();

		private readonly WeakEvent<J15P> newTeamProjectHandlers = new WeakEvent<J15P>();

		private readonly WeakEvent<J15P> getTeamProjectHandlers = new WeakEvent<J15P>();

		private readonly WeakEvent<J15P> openDocumentHandlers = new WeakEvent<J15P>();

		private readonly WeakEvent<J15P> openRecentHandlers = new WeakEvent<J15P>();

		private readonly WeakEvent<J15P> exitHandlers = new WeakEvent<J15P>();

		public static tgPu.ngPS QwZ;

		/// <summary>
		/// OnShowStartWindow brings this window to the front when it is already visible instead of
		/// opening a new one.
		/// </summary>
		public static GgX3.vgXY NwS;

		/// <summary>
		/// Key that UpdateTeamMenus passes to bMhS to find the team menu that BuildMenuBar added.
		/// </summary>
		private static readonly string TeamMenuName;

		private List<HMfC.RMfD> overflowCommands;

		private List<HMfC.RMfD> publishCommands;

		private static readonly string FileMenuName;

		private static readonly string HelpMenuName;

		private static readonly string EditMenuName;

		/// <summary>
		/// Each toolbar's keys, texts and icons are passed side by side to FromCommandMap in
		/// BuildMenus.
		/// </summary>
		private static readonly string[] mainToolbarKeys;

		private static readonly string[] mainToolbarTexts;

		private static readonly EAkj.xAkT[] mainToolbarIcons;

		private static readonly string[] editToolbarKeys;

		private static readonly string[] editToolbarTexts;

		private static readonly EAkj.xAkT[] editToolbarIcons;

		private static readonly string[] extraToolbarKeys;

		private static readonly string[] extraToolbarTexts;

		private static readonly EAkj.xAkT[] extraToolbarIcons;

		private static readonly string[] teamToolbarKeys;

		private static readonly string[] teamToolbarTexts;

		private static readonly EAkj.xAkT[] teamToolbarIcons;

		public P36()
		{
			dLvA.DLvO.MTTr();
		}

		/// <summary>
		/// Plain backing property for documentFile; no logic runs on get or set.
		/// </summary>
		private FileInfo DocumentFile
		{
			get
			{
				return documentFile;
			}

			set
			{
				documentFile = value;
			}
		}

		/// <summary>
		/// Builds the whole command surface in a fixed order: menus, search box, toolbars, starting
		/// states, version text, and timers last.
		/// </summary>
		private void BuildMenus()
		{
			N32();
			// BuildMenuBar creates versionItem and the team menu, and UpdateVersionText and
			// UpdateTeamMenus depend on both, so it has to run before them.
			BuildMenuBar();
			AddSearchBox();
			// Registers each command with hLev() on its own; the toolbars below look their keys up
			// in hLev().iMh8().
			hLev().IMha(Client.qLnu().FileNew);
			hLev().IMha(Client.qLnu().FileNewWidgetLibrary);
			hLev().IMha(Client.qLnu().FileOpen);
			hLev().IMha(Client.qLnu().FileSave);
			hLev().IMha(Client.qLnu().Cut);
			hLev().IMha(Client.qLnu().Copy);
			hLev().IMha(Client.qLnu().Paste);
			hLev().IMha(Client.qLnu().Undo);
			hLev().IMha(Client.qLnu().Redo);

			SubMenuItems.SubMenuItem mainToolbar = SubMenuItems.SubMenuItem.FromCommandMap(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20884)), mainToolbarKeys, hLev().iMh8(), mainToolbarTexts, mainToolbarIcons, null);
			mainToolbar.YMft(1);
			mainToolbar.IMfh(0);
			hLev().EMhP(mainToolbar);

			SubMenuItems.SubMenuItem editToolbar = SubMenuItems.SubMenuItem.FromCommandMap(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20896)), editToolbarKeys, hLev().iMh8(), editToolbarTexts, editToolbarIcons, null);
			// The spell-check toolbar button is hidden when no dictionary file exists for the
			// current culture. The null check covers the case where tMo5 does not find the key.
			if (!HasSpellingDictionary)
			{
				global::Menus.MenuItem spellCheckItem = editToolbar.tMo5(lLQ0.ELQe.ULf1(20912));
				if (spellCheckItem != null)
				{
					spellCheckItem.Visible = false;
				}
			}

			editToolbar.YMft(1);
			editToolbar.IMfh(1);
			hLev().EMhP(editToolbar);
			hLev().IMha(Client.qLnu().CheckInTeamProject);
			hLev().IMha(Client.qLnu().UpdateTeamProject);

			SubMenuItems.SubMenuItem teamToolbar = SubMenuItems.SubMenuItem.FromCommandMap(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20936)), teamToolbarKeys, hLev().iMh8(), teamToolbarTexts, teamToolbarIcons, null);
			teamToolbar.YMft(1);
			teamToolbar.IMfh(6);
			hLev().EMhP(teamToolbar);

			// The publish toolbar is built from an explicit list of three commands rather than a
			// key map.
			List<HMfC.RMfD> publishItems = new List<HMfC.RMfD>();
			publishItems.Add(Client.qLnu().PreviewPrototype);
			publishItems.Add(Client.qLnu().ValdeRo);
			publishItems.Add(Client.qLnu().PublishOptions);
			hLev().EMhP(SubMenuItems.SubMenuItem.FromCommands(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20948)), publishItems, 1, 3));

			// Edit and most team commands start off until selection or team events turn them on.
			// TeamInviteUsers and TeamRepointProject start true, but UpdateVersionText calls
			// UpdateTeamMenus, which calls UpdateTeamProjectItems, and that resets both from the
			// team state right away.
			Client.qLnu().Cut.oMvq(false);
			Client.qLnu().Copy.oMvq(false);
			Client.qLnu().Paste.oMvq(false);
			Client.qLnu().Delete.oMvq(false);
			Client.qLnu().SelectAll.oMvq(false);
			Client.qLnu().Undo.oMvq(false);
			Client.qLnu().Redo.oMvq(false);
			Client.qLnu().TeamProjectManager.oMvq(false);
			Client.qLnu().TeamGetHistoryBrowser.oMvq(false);
			Client.qLnu().TeamInviteUsers.oMvq(true);
			Client.qLnu().TeamRepointProject.oMvq(true);
			Client.qLnu().CheckOutTeamProject.oMvq(false);
			Client.qLnu().UndoCheckOutTeamProject.oMvq(false);
			UpdateVersionText();
			// OnClientClosed removes this same handler, so it is not left attached to the shared
			// version source.
			AATQ.QATo.KAbT(new EventHandler(OnVersionChanged));
			// The timers come last; everything above it can run without timers, but IL0x and
			// StopTimers would dereference null fields before this call.
			CreateTimers();
		}

		private void OnVersionChanged(object sender, EventArgs e)
		{
			UpdateVersionText();
		}

		/// <summary>
		/// Rewrites the help-menu version label and also re-applies team-menu visibility, which
		/// depends on configuration.
		/// </summary>
		private void UpdateVersionText()
		{
			versionItem.Text = GIVS.SharedStrings.BIVa(Configurations.AppendVersion(false, false));
			UpdateTeamMenus();
		}

		private void AddSearchBox()
		{
			// An empty search box drawn with a border, wrapped in a command so it can go both into
			// the command registry and onto a toolbar under the same key.
			WMP4.gMP5 a = new WMP4.gMP5("", 175)
			{
				ShowBorder = true
			};
			HMfC.RMfD searchCommand = new HMfC.RMfD(lLQ0.ELQe.ULf1(20966), a, null, null, null, null);
			hLev().IMha(searchCommand);
			CommandMenuItems.CommandMenuItem searchToolbar = CommandMenuItems.CommandMenuItem.Create(lLQ0.ELQe.ULf1(20966), searchCommand, 1);
			hLev().bMh4(searchToolbar);
		}

		private void OnControllerCommand(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().CLlu(Client);
		}

		/// <summary>
		/// Returns when vUsl() holds a value other than 0. When it is null or 0, the sign-out
		/// command is refreshed from whether the account still has credentials.
		/// </summary>
		private void OnAccountStateChanged(object sender, yUsK.uUsu e)
		{
			int? state = e.vUsl();
			if (state.HasValue && e.vUsl() != 0)
			{
				return;
			}

			OMn7.VMnk.SignOutValdeRo.oMvq(yUsD.YUs7.VUHm().HasCredentials());
		}

		/// <summary>
		/// Keeps the static recentFileCommands list from holding commands that are no longer in
		/// use, so bGF does not push items into them.
		/// </summary>
		private void OnRecentCommandRemoved(object sender, N15m<HMfC.RMfD> e)
		{
			recentFileCommands.Remove(e.Value);
		}

		/// <summary>
		/// Read from Client on every access, so it follows whichever document the client holds now
		/// rather than a stored one.
		/// </summary>
		private IymE Document
		{
			get
			{
				return Client.QLna();
			}
		}

		private IymE.n10V Team
		{
			get
			{
				return Client.QLna().Team;
			}
		}

		/// <summary>
		/// Attaches to client, document, team and command events before building menus, then lets
		/// the base run; the handlers use the menu items and timers that BuildMenus creates.
		/// </summary>
		protected override void RLeJ(EventArgs a)
		{
			Client.Load += OnClientLoad;
			Client.BeforeClose += OnBeforeClose;
			Client.Closed += OnClientClosed;
			Client.aLnI(new EventHandler(OnClientActivated));
			Document.Byod(new EventHandler(OnDocumentSaved));
			Document.EyoY(new EventHandler<N15m<DocumentChangeAction>>(OnDocumentChanged));
			Document.Gyo0(new EventHandler(OnFileNameChanged));
			Team.Q1X6(new EventHandler(OnTeamStateChanged));
			Client.qLnu().SyncOuterObject.Info.OnFire += new EventHandler(OnSyncCommandUpdate);
			Client.XLvJ(new EventHandler(OnSelectedObjectChanged));
			BuildMenus();
			base.RLeJ(a);
		}

		private void OnFileNameChanged(object sender, EventArgs e)
		{
			UpdateDocumentFile();
		}

		/// <summary>
		/// A real file name, meaning not empty and not either default returned by eLnC() or MLnR(),
		/// is added to the recent list and becomes DocumentFile. Otherwise DocumentFile falls back
		/// to the eLnC() path, so backups always have a file to be named after.
		/// </summary>
		private void UpdateDocumentFile()
		{
			string text = Document.FileName;
			if (EVXj.StringExtensions.IsNotNullOrEmpty(text) && text != Client.eLnC() && text != Client.MLnR())
			{
				AddRecentFile(text);
				DocumentFile = new FileInfo(text);
			}
			else
			{
				DocumentFile = new FileInfo(Client.eLnC());
			}
		}

		private void OnTeamStateChanged(object sender, EventArgs e)
		{
			UpdateTeamProjectItems();
			IL0x();
		}

		/// <summary>
		/// PrototypeOnePage is enabled only when the selected object's page entry has fOl5() equal
		/// to a fixed key; OnRegenerateCurrentPage tests the same key. With nothing selected it is
		/// disabled.
		/// </summary>
		private void OnSyncCommandUpdate(object sender, EventArgs e)
		{
			HMfC.RMfD prototypeOnePage = Client.qLnu().PrototypeOnePage;
			bool enabled;
			if (Client.fLer() != null)
			{
				enabled = Client.hLn7().gODS(Client.fLer().kFra()).fOl5() == lLQ0.ELQe.ULf1(12554);
			}
			else
			{
				enabled = false;
			}

			prototypeOnePage.oMvq(enabled);
			UpdatePrintItems();
			UpdateTeamObjectItems();
		}

		private void OnSelectedObjectChanged(object sender, EventArgs e)
		{
			UpdatePrintItems();
		}

		/// <summary>
		/// Finds the print and export items in the first menu that VMhz() returns and sets their
		/// labels to match the selection.
		/// </summary>
		private void UpdatePrintItems()
		{
			global::Menus.MenuItem printItem = hLev().VMhz()[0].tMo5(lLQ0.ELQe.ULf1(21028));
			global::Menus.MenuItem exportItem = hLev().VMhz()[0].tMo5(lLQ0.ELQe.ULf1(21064));
			// With no selection, both commands are disabled and the labels return to their generic
			// texts.
			if (Client.fLer() == null)
			{
				Client.qLnu().PrintOuterObject.oMvq(false);
				Client.qLnu().ExportToImageOuterObject.oMvq(false);
				printItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21206));
				exportItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21226));
				return;
			}

			Client.qLnu().PrintOuterObject.oMvq(true);
			Client.qLnu().ExportToImageOuterObject.oMvq(true);
			string text = "";
			// A gyUo selection is labelled with its name. A lyA4 selection is labelled with its
			// name plus SOlJ() of its FORD() page, wrapped in fixed text. Any other type leaves
			// the name empty.
			oyUQ.gyUo gyUo = (object)Client.fLer() as oyUQ.gyUo;
			if (gyUo != null)
			{
				text = gyUo.Name;
			}
			else
			{
				HyA8.lyA4 master = (object)Client.fLer() as HyA8.lyA4;
				if (master != null)
				{
					text = master.Name + lLQ0.ELQe.ULf1(21116) + Client.hLn7().gODS(master.FORD().kFra()).SOlJ() + lLQ0.ELQe.ULf1(21124);
				}
			}

			// First(text, 50) limits the name before it goes into both labels.
			text = EVXj.StringExtensions.First(text, 50);
			printItem.Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21130), new object[]
			{
				text
			});
			exportItem.Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21158), new object[]
			{
				text
			});
		}

		/// <summary>
		/// The five per-object team commands require a team project, a selection and a gyUo
		/// resolved by pVnL. If any of the three is missing, all five are disabled and the labels
		/// are left as they are.
		/// </summary>
		private void UpdateTeamObjectItems()
		{
			HMfC.RMfD updateCommand = Client.qLnu().UpdateOuterObject;
			HMfC.RMfD commitCommand = Client.qLnu().CommitOuterObject;
			HMfC.RMfD checkInCommand = Client.qLnu().CheckInOuterObject;
			HMfC.RMfD checkOutCommand = Client.qLnu().CheckOutOuterObject;
			HMfC.RMfD undoCheckOutCommand = Client.qLnu().UndoCheckOutOuterObject;
			oyUQ.gyUo gyUo = FVnq.bVnM.pVnL(Client);
			if (!Client.QLna().Team.O1XW() || Client.fLer() == null || gyUo == null)
			{
				updateCommand.oMvq(false);
				commitCommand.oMvq(false);
				checkInCommand.oMvq(false);
				checkOutCommand.oMvq(false);
				undoCheckOutCommand.oMvq(false);
				return;
			}

			// Indexes 9 to 13 match the object-level entries in the team item list that
			// BuildMenuBar builds, counting both separators. Index 11 is check-out and 12 is
			// check-in, so these indexes must change whenever that list is reordered.
			NMoE.tMoG teamMenu = hLev().VMhz()[4];
			CyeG.Rye3 rye = Client.QLna().Team.J10B(gyUo.kFra());
			// The object's display text is shortened with Ellipsize to 13 so it fits in all five
			// labels.
			string text = EVXj.StringExtensions.Ellipsize(Client.hLn7().gODS(gyUo.kFra()).SOlJ(), 13, false);
			teamMenu.OMQb()[9].Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21266), new object[]
			{
				text
			});
			teamMenu.OMQb()[10].Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21334), new object[]
			{
				text
			});
			teamMenu.OMQb()[12].Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21400), new object[]
			{
				text
			});
			teamMenu.OMQb()[11].Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21430), new object[]
			{
				text
			});
			teamMenu.OMQb()[13].Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(21462), new object[]
			{
				text
			});
			// Each command's enabled state comes from the team status that J10B returns for the
			// selected object.
			updateCommand.oMvq(rye.PyeP());
			checkOutCommand.oMvq(rye.Tyel());
			undoCheckOutCommand.oMvq(rye.ayek());
			checkInCommand.oMvq(rye.cyeD());
			commitCommand.oMvq(rye.iyeZ());
		}

		/// <summary>
		/// O1XW() makes the team-only commands and the plain-file commands mutually exclusive.
		/// AddTeamProject and FileSaveAs also need KLnS() to be non-null.
		/// </summary>
		private void UpdateTeamProjectItems()
		{
			bool flag = Client.QLna().Team.O1XW();
			Client.qLnu().UpdateTeamProject.oMvq(flag);
			Client.qLnu().CommitTeamProject.oMvq(flag);
			Client.qLnu().CheckInTeamProject.oMvq(flag);
			Client.qLnu().CheckOutTeamProject.oMvq(flag);
			Client.qLnu().UndoCheckOutTeamProject.oMvq(flag);
			Client.qLnu().FileExportTeamProject.oMvq(flag);
			Client.qLnu().AddTeamProject.oMvq(!flag && Client.KLnS() != null);
			Client.qLnu().TeamProjectManager.oMvq(flag);
			Client.qLnu().TeamGetHistoryBrowser.oMvq(flag);
			Client.qLnu().TeamInviteUsers.oMvq(flag);
			Client.qLnu().TeamRepointProject.oMvq(flag);
			Client.qLnu().FileSaveAs.oMvq(!flag && Client.KLnS() != null);
			Client.qLnu().FileConvertToCurrentVersion.oMvq(!flag);
		}

		private void OnClientLoad(object sender, EventArgs e)
		{
			IL0x();
		}

		/// <summary>
		/// Timers are stopped before the prompt so a backup cannot start while it is showing. If
		/// TLe2 returns false, close is cancelled through d158(true) and the timers restart.
		/// Otherwise a running backup is cancelled.
		/// </summary>
		private void OnBeforeClose(object sender, J15P e)
		{
			StopTimers();
			Client.CommitOuterObject(true);
			if (!TLe2())
			{
				e.d158(true);
				StartTimers();
				return;
			}

			if (backupTask != null)
			{
				backupTask.Cancel();
			}
		}

		/// <summary>
		/// Teardown: unsubscribe from version changes, release the team, dispose both timers, then
		/// remove this window's recent command from the static list.
		/// </summary>
		private void OnClientClosed(object sender, EventArgs e)
		{
			AATQ.QATo.gAbj(new EventHandler(OnVersionChanged));
			IymE.n10V team = Team;
			if (team != null)
			{
				team.T10E();
			}

			autoSaveTimer.Dispose();
			autoSaveTimer = null;
			statusTimer.Dispose();
			statusTimer = null;
			if (Client.qLnu() != null)
			{
				recentFileCommands.Remove(Client.qLnu().FileRecent);
			}
		}

		private void OnClientActivated(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Clears the shared list and passes the empty list to nU9L with a limit of 10. The command
		/// items then come from EU9q(10) when Switch4 is on, otherwise from a list nVDP builds out
		/// of one localized string. OnOpenRecent ignores a click on that same string.
		/// </summary>
		private void RefreshRecentFiles(object sender, EventArgs e)
		{
			recentFiles.Clear();
			yUsD.YUs7.nU9L(recentFiles, 10);
			IEnumerable<string> items;
			if (DebugTools.DebugSettings.Switch4)
			{
				items = yUsD.YUs7.EU9q(10);
			}
			else
			{
				items = eVaz.mVap.nVDP<string>(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(15176)));
			}

			bGF(items);
		}

		/// <summary>
		/// Moves a path to the front of the shared list. For example, a path already at index 4 is
		/// removed there and inserted at 0. A new path added to a full list of 10 first drops index
		/// 9, so the count stays 10.
		/// </summary>
		private void AddRecentFile(string fileName)
		{
			// The untitled check compares the document's current FileName with eLnC(), not the
			// fileName argument.
			if (fileName.Trim().Length == 0 || Client.QLna().FileName.Equals(Client.eLnC()))
			{
				return;
			}

			if (B12G.C123.O127().HL2Q().T1lJ(Client.QLna().FileName))
			{
				return;
			}

			string text;
			// If PLpc throws, the raw name is used, so a bad path still reaches the list instead
			// of being lost.
			try
			{
				text = B12G.C123.O127().PLpc(fileName);
			}
			catch
			{
				text = fileName;
			}

			string fileNameToLower = text.ToLower();
			// Matching lowers both strings, so "C:\A.x" and "c:\a.X" count as one entry; the
			// spelling from the newest call is kept.
			int num = recentFiles.FindIndex(0, name => fileNameToLower.Equals(name.ToLower()));
			if (num >= 0)
			{
				recentFiles.RemoveAt(num);
			}
			else if (recentFiles.Count == 10)
			{
				recentFiles.RemoveAt(9);
			}

			recentFiles.Insert(0, text);
			yUsD.YUs7.nU9L(recentFiles, 10);
			bGF(recentFiles);
		}

		/// <summary>
		/// Turns the sequence into one array once and gives that same array to every registered
		/// recent command.
		/// </summary>
		public static void bGF(IEnumerable<string> files)
		{
			string[] items = eVaz.mVap.eVCO<string>(files);
			foreach (HMfC.RMfD command in recentFileCommands)
			{
				((hM6v.JM6f)(object)command.Info).Items = items;
			}
		}

		/// <summary>
		/// A save to the default file (eLnC()) is not recorded as a recent file.
		/// </summary>
		private void OnDocumentSaved(object sender, EventArgs e)
		{
			if (new FileInfo(Client.eLnC()).FullName == Client.QLna().FileName)
			{
				return;
			}

			AddRecentFile(Client.QLna().FileName);
		}

		/// <summary>
		/// Any change other than Refresh clears the backup list and makes a fresh backup, so
		/// TrimBackups only counts copies of the current document. Command states are then
		/// refreshed for the new team and document type.
		/// </summary>
		private void OnDocumentChanged(object sender, N15m<DocumentChangeAction> e)
		{
			UpdateDocumentFile();
			if (e.Value != DocumentChangeAction.Refresh)
			{
				ClearBackups();
				CreateBackup();
			}
			UpdateTeamProjectItems();
			UpdateDocumentTypeItems();
		}

		/// <summary>
		/// Standard documents and widget libraries get different print and export labels and
		/// different PageStyleDialog availability. ThrowIfNull fails loudly if those menu items are
		/// missing. Other document types leave everything unchanged.
		/// </summary>
		private void UpdateDocumentTypeItems()
		{
			DesignDocumentType yml = YVn1();
			if (yml == DesignDocumentType.Standard)
			{
				global::Menus.MenuItem printItem = hLev().qMhK(lLQ0.ELQe.ULf1(21504));
				nIy6.ExceptionExtensions.ThrowIfNull(printItem, lLQ0.ELQe.ULf1(21534));
				printItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21564));
				global::Menus.MenuItem exportItem = hLev().qMhK(lLQ0.ELQe.ULf1(21586));
				nIy6.ExceptionExtensions.ThrowIfNull(exportItem, lLQ0.ELQe.ULf1(21632));
				exportItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21674));
				Client.qLnu().PageStyleDialog.oMvq(true);
				return;
			}

			if (yml == DesignDocumentType.WidgetLibrary)
			{
				global::Menus.MenuItem printItem = hLev().qMhK(lLQ0.ELQe.ULf1(21504));
				nIy6.ExceptionExtensions.ThrowIfNull(printItem, lLQ0.ELQe.ULf1(21534));
				printItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21736));
				global::Menus.MenuItem exportItem = hLev().qMhK(lLQ0.ELQe.ULf1(21586));
				nIy6.ExceptionExtensions.ThrowIfNull(exportItem, lLQ0.ELQe.ULf1(21632));
				exportItem.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21782));
				Client.qLnu().PageStyleDialog.oMvq(false);
			}
		}

		private void OnShowSettingsDialog(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().qLl7(new BNME.ErrorReportDialog());
		}

		private void OnManageAccount(object sender, EventArgs e)
		{
			WcVB.ncVi.PcV3(yUsD.YUs7.VUHm(), false, true, false);
		}

		/// <summary>
		/// Returns the id of the selected object, or Guid.Empty when nothing is selected; the
		/// per-object team handlers wrap it in a one-element array.
		/// </summary>
		public Guid Twr()
		{
			wORE.RORG selected = Client.fLer();
			if (selected == null)
			{
				return Guid.Empty;
			}
			return selected.kFra();
		}

		/// <summary>
		/// Returns true at once when kLnt() is false. Otherwise it brings the window forward and
		/// asks about saving, naming the file when it exists on disk. Cancel returns false. Yes
		/// returns SaveDocument's result. Any other answer returns true without saving.
		/// </summary>
		public bool TLe2()
		{
			if (!Client.kLnt())
			{
				return true;
			}

			((AppUI.IAppWindow)Client.KLnS()).BringToFront();
			string messageText;
			if (!File.Exists(Client.QLna().FileName))
			{
				messageText = lLQ0.ELQe.ULf1(21848);
			}
			else
			{
				messageText = lLQ0.ELQe.ULf1(21940) + Path.GetFileName(Client.QLna().FileName) + lLQ0.ELQe.ULf1(21990);
			}

			AxDialogResult result = B12G.C123.Q120(AIVB.sIVi.UIVh(messageText), null);
			if (result == AxDialogResult.Cancel)
			{
				return false;
			}
			if (result == AxDialogResult.Yes)
			{
				return SaveDocument();
			}
			return true;
		}

		/// <summary>
		/// The first entry of pLn8() if it is an mj5, otherwise null, because of the as-cast.
		/// </summary>
		private Aj4.mj5 FirstView
		{
			get
			{
				return (object)Client.pLn8()[0] as Aj4.mj5;
			}
		}

		private Lc1K.Mc1u Editor
		{
			get
			{
				return (Lc1K.Mc1u)Client.DiagramEditor;
			}
		}

		/// <summary>
		/// True when a dictionary file exists under yL5W(), a fixed subfolder, and the current
		/// culture name plus a fixed suffix; for culture "en-US" the file name starts with "en-US".
		/// </summary>
		private static bool HasSpellingDictionary
		{
			get
			{
				return File.Exists(Path.Combine(B12G.C123.n12P().yL5W(), lLQ0.ELQe.ULf1(21996), System.Threading.Thread.CurrentThread.CurrentCulture.Name + lLQ0.ELQe.ULf1(22008)));
			}
		}

		/// <summary>
		/// Static entry for opening a document through a shortcut. It resolves the target with Xc80
		/// and works out the save prompt (TLe2) before the confirmation. It returns false when
		/// there is no target or the user declines. It opens only when XLJc() is true or the
		/// earlier prompt allowed it.
		/// </summary>
		public static bool EGb(object owner, object source, string fileName = null, ShortcutFileType fileType = ShortcutFileType.Unknown)
		{
			string text = Lc8A.ic8O.Xc80(owner, fileName, source, fileType);
			bool flag;
			if (((rVnT.aVnH)owner).uLno() == null)
			{
				flag = true;
			}
			else
			{
				flag = ((rVnT.aVnH)owner).uLno().TLe2();
			}

			if (text == null)
			{
				return false;
			}

			if (!B12G.C123.S12e(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(22020), new object[]
			{
				text
			}), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22110))))
			{
				return false;
			}

			if (B12G.C123.Information.XLJc() | flag)
			{
				((rVnT.aVnH)owner).OpenDocument(text, false);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Both return false when the user cancels the close prompt, and true after the open or
		/// new-document call has been made.
		/// </summary>
		public bool SLep(string targetKey)
		{
			if (!ConfirmCloseDocument())
			{
				return false;
			}
			OpenDocument(targetKey);
			return true;
		}

		public bool NLez(DesignDocumentType documentType)
		{
			if (!ConfirmCloseDocument())
			{
				return false;
			}
			Client.yLeU(documentType, false);
			return true;
		}

		/// <summary>
		/// Registered through WeakEvent with true, so the event does not keep subscribers alive;
		/// the same applies to every Add call below.
		/// </summary>
		public void Pw1(EventHandler<J15P> handler)
		{
			newDocumentHandlers.Add(handler, true);
		}

		public void mwU(EventHandler<J15P> handler)
		{
			newDocumentHandlers.Remove(handler);
		}

		private void RaiseNewDocument(J15P e)
		{
			newDocumentHandlers.Raise(this, e);
		}

		/// <summary>
		/// The pattern used by most commands here: raise the event with a fresh J15P(false), return
		/// if a listener set q154(), otherwise confirm closing and act.
		/// </summary>
		private void OnNewDocument(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseNewDocument(args);
			if (args.q154())
			{
				return;
			}

			if (ConfirmCloseDocument())
			{
				Client.yLeU(DesignDocumentType.Standard, false);
			}
		}

		private void OnNewWidgetLibrary(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseNewDocument(args);
			if (args.q154())
			{
				return;
			}

			if (ConfirmCloseDocument())
			{
				Client.yLeU(DesignDocumentType.WidgetLibrary, false);
			}
		}

		public void nwA(EventHandler<J15P> handler)
		{
			newTeamProjectHandlers.Add(handler, true);
		}

		public void VwM(EventHandler<J15P> handler)
		{
			newTeamProjectHandlers.Remove(handler);
		}

		private void RaiseNewTeamProject(J15P e)
		{
			newTeamProjectHandlers.Raise(this, e);
		}

		/// <summary>
		/// Goes through the new-team-project event, then confirm, then nc8M with the TeamRp
		/// shortcut type; an empty path means the user backed out.
		/// </summary>
		private void OnNewTeamProject(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseNewTeamProject(args);
			if (args.q154())
			{
				return;
			}

			if (!ConfirmCloseDocument())
			{
				return;
			}

			string path = Lc8A.ic8O.nc8M(Client, ShortcutFileType.TeamRp);
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			Client.OpenDocument(path, false);
		}

		/// <summary>
		/// Raises the same newTeamProjectHandlers as OnNewTeamProject, so listeners cannot tell
		/// from the event which one was chosen.
		/// </summary>
		private void OnNewTeamLibrary(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseNewTeamProject(args);
			if (args.q154())
			{
				return;
			}

			if (!ConfirmCloseDocument())
			{
				return;
			}

			string path = Lc8A.ic8O.nc8M(Client, ShortcutFileType.TeamLib);
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			Client.OpenDocument(path, false);
		}

		public void LwL(EventHandler<J15P> handler)
		{
			getTeamProjectHandlers.Add(handler, true);
		}

		public void lwF(EventHandler<J15P> handler)
		{
			getTeamProjectHandlers.Remove(handler);
		}

		private void RaiseGetTeamProject(J15P e)
		{
			getTeamProjectHandlers.Raise(this, e);
		}

		/// <summary>
		/// When XLJc() is true the save prompt is skipped. Unlike the other open paths, it opens
		/// the fetched project with true as the second argument.
		/// </summary>
		private void OnGetTeamProject(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseGetTeamProject(args);
			if (args.q154())
			{
				return;
			}

			Client.CommitOuterObject(true);
			if (!B12G.C123.D1pg().XLJc() && !TLe2())
			{
				return;
			}

			string value = Lc8A.ic8O.GetTeamProject(Client);
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			Client.OpenDocument(value, true);
		}

		/// <summary>
		/// The project's shortcut type comes from the current team project, or Unknown when there
		/// is none; EGb then does the prompting and opening.
		/// </summary>
		private void OnOpenTeamShortcut(object sender, EventArgs e)
		{
			IymE.n10V team = Client.QLna().Team;
			FynD.Hyn7 project = team.e1Xt();
			ShortcutFileType fileType;
			if (project == null)
			{
				fileType = ShortcutFileType.Unknown;
			}
			else
			{
				fileType = project.gyeU();
			}

			EGb(Client, lLQ0.ELQe.ULf1(22132), null, fileType);
		}

		public void zw9(EventHandler<J15P> handler)
		{
			openDocumentHandlers.Add(handler, true);
		}

		public void NwH(EventHandler<J15P> handler)
		{
			openDocumentHandlers.Remove(handler);
		}

		private void RaiseOpenDocument(J15P e)
		{
			openDocumentHandlers.Raise(this, e);
		}

		private void OnOpenDocument(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseOpenDocument(args);
			if (args.q154())
			{
				return;
			}

			if (ConfirmCloseDocument())
			{
				OpenDocument();
			}
		}

		/// <summary>
		/// Unlike OnOpenRecent it raises no event and takes the path from the command's Value.
		/// </summary>
		private void OnOpenRecentItem(object sender, EventArgs e)
		{
			if (ConfirmCloseDocument())
			{
				OpenDocument((string)((CommandModel.Command)sender).Value);
			}
		}

		/// <summary>
		/// Commits pending edits first so the dirty check inside TLe2 sees them. When XLJc() is
		/// true the prompt is skipped and closing is allowed.
		/// </summary>
		private bool ConfirmCloseDocument()
		{
			Client.CommitOuterObject(true);
			if (B12G.C123.Information.XLJc())
			{
				return true;
			}

			return TLe2();
		}

		/// <summary>
		/// The filter list holds pairs of display text and pattern. With team projects allowed
		/// there are five pairs using Patterns 1, 3, 6, 5 and 7; without them there are four pairs
		/// using Patterns 2, 3, 4 and 7.
		/// </summary>
		private void OpenDocument()
		{
			oM5h.rM5m rM5m = new oM5h.rM5m();
			if (Configurations.AllowTeamProjects)
			{
				rM5m.mM5x(new string[]
				{
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22150)),
					FileHelpers.FileUtils.Pattern1,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(9116)),
					FileHelpers.FileUtils.Pattern3,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22190)),
					FileHelpers.FileUtils.Pattern6,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22230)),
					FileHelpers.FileUtils.Pattern5,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22278)),
					FileHelpers.FileUtils.Pattern7
				});
			}
			else
			{
				rM5m.mM5x(new string[]
				{
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22150)),
					FileHelpers.FileUtils.Pattern2,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(9116)),
					FileHelpers.FileUtils.Pattern3,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22190)),
					FileHelpers.FileUtils.Pattern4,
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22278)),
					FileHelpers.FileUtils.Pattern7
				});
			}

			if (B12G.C123.O127().KL2P(rM5m) != AxDialogResult.OK)
			{
				return;
			}

			OpenDocument(rM5m.FileName);
		}

		private void OpenDocument(string filename)
		{
			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22318)));
			Client.OpenDocument(filename, false);
			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22342)));
		}

		private void OnSave(object sender, EventArgs e)
		{
			SaveDocument();
		}

		private bool SaveDocument()
		{
			// A document with no stored version (Fyo1() is null) counts as the current version, so
			// it never takes the branch below.
			tV0a.TV0l currentVersion = xIFu.xIFS.rIFl();
			tV0a.TV0l documentVersion = Client.QLna().Fyo1() ?? xIFu.xIFS.rIFl();
			// When aV0C returns 3 or more, a notice with the current major version is shown and
			// Save As opens without the old file name.
			if (currentVersion.aV0C(documentVersion) >= 3)
			{
				B12G.C123.o12u(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(22378), new object[]
				{
					xIFu.xIFS.rIFl().Major
				}), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22578)));
				return SaveDocumentAs(false);
			}

			// A document with no file name, or one for which FyoH() is true, goes to Save As and
			// keeps its name.
			if (Client.QLna().FileName.Length == 0 || Client.QLna().FyoH())
			{
				return SaveDocumentAs(true);
			}

			Client.CommitOuterObject(true);
			FileInfo fileInfo = new FileInfo(Client.QLna().FileName);
			// Known names (IsKnownName) cannot be saved in place, so Save As is forced.
			if (FileHelpers.FileUtils.IsKnownName(fileInfo.Name))
			{
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22624)));
				return SaveDocumentAs(true);
			}

			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22790)));
			// The fL2m call with eMwk() is undone with Default after any of the three branches
			// below.
			B12G.C123.O127().fL2m(BMwZ.mMwX.eMwk());
			// A file that has gone from disk, or one for which w1pk is true, is shown a message
			// and sent to Save As. Otherwise it is saved in place. All three branches return true.
			if (!fileInfo.Exists)
			{
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22812)));
				SaveDocumentAs(true);
			}
			else if (l1pl.H1pK.w1pk(fileInfo))
			{
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22928)));
				SaveDocumentAs(true);
			}
			else
			{
				Client.QLna().Save();
			}

			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23054)));
			B12G.C123.O127().fL2m(BMwZ.mMwX.Default);
			return true;
		}

		private void WriteStatus(string message)
		{
		}

		/// <summary>
		/// Returns false only when the dialog is cancelled. If the document has a real file and
		/// FyoH() is false, the dialog starts in that file's folder and, when keepFileName is set,
		/// with its name. Otherwise it starts in the folder saved for this document type.
		/// </summary>
		private bool SaveDocumentAs(bool keepFileName = true)
		{
			RM5T.fM5H fM5H = new RM5T.fM5H();
			DesignDocumentType yml = Client.hLn7().IODR();
			IymE iymE = Client.QLna();
			// Any error while reading the current path is ignored, so the dialog still opens with
			// default settings.
			try
			{
				if (iymE.FileName.Length > 0 && !iymE.FyoH())
				{
					FileInfo fileInfo = new FileInfo(iymE.FileName);
					fM5H.OM5b(fileInfo.Directory.FullName);
					if (keepFileName)
					{
						fM5H.FileName = fileInfo.Name;
					}
				}
				else
				{
					fM5H.OM5b(Quaratia.Client.ClientSettings.hAu(yml));
				}
			}
			catch
			{
			}

			// Widget libraries always start in the default library folder, which is created if
			// needed, with their own filter and extension.
			if (yml == DesignDocumentType.WidgetLibrary)
			{
				string libraryFolder = Y1pD.T1p7.DefaultLibraryPath;
				if (!Directory.Exists(libraryFolder))
				{
					Directory.CreateDirectory(libraryFolder);
				}

				fM5H.OM5b(libraryFolder);
				fM5H.mM5x(new string[]
				{
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23088)),
					lLQ0.ELQe.ULf1(23136)
				});
				fM5H.IM5G(lLQ0.ELQe.ULf1(23154));
			}
			else
			{
				fM5H.mM5x(new string[]
				{
					AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(9116)),
					lLQ0.ELQe.ULf1(23168)
				});
				fM5H.IM5G(lLQ0.ELQe.ULf1(23180));
			}

			if (B12G.C123.O127().KL2P(fM5H) != AxDialogResult.OK)
			{
				return false;
			}

			// The chosen folder is saved per document type, and the next Save As for that type
			// starts there.
			Quaratia.Client.ClientSettings.WAK(Client.hLn7().IODR(), FileHelpers.FileUtils.Folder(fM5H.FileName));
			Client.CommitOuterObject(true);
			// Timers stop and tracked backups are forgotten before vymz writes, so a backup cannot
			// run against the old file while the save happens.
			StopTimers();
			ClearBackups();
			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22790)));
			string value;
			// On success DocumentFile points to the new file and a first backup is made for it. On
			// failure the error text from vymz is shown. Timers restart either way.
			if (iymE.vymz(fM5H.FileName, out value))
			{
				WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23054)));
				DocumentFile = new FileInfo(iymE.FileName);
				CreateBackup();
			}
			else
			{
				WriteStatus("");
				B12G.C123.X12Z(value, null);
			}

			StartTimers();
			return true;
		}

		private void OnSaveAs(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			SaveDocumentAs(true);
			// IL0x re-applies the backup interval after the save.
			IL0x();
		}

		private void OnConvertToCurrentVersion(object sender, EventArgs e)
		{
			Client.pLv7(Client.QLna());
		}

		/// <summary>
		/// Imports another file into the current document. It rejects the file that is already
		/// open, checks the version, loads the file into a separate IymE and hands both documents
		/// to the import dialog.
		/// </summary>
		private void OnImport(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			Client.QLna().Yym8();
			oM5h.rM5m rM5m = new oM5h.rM5m();
			rM5m.mM5x(new string[]
			{
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22150)),
				FileHelpers.FileUtils.Pattern1,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(9116)),
				FileHelpers.FileUtils.Pattern3,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22190)),
				FileHelpers.FileUtils.Pattern6,
				AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22230)),
				FileHelpers.FileUtils.Pattern5
			});
			if (rM5m.rM5N() != AxDialogResult.OK)
			{
				return;
			}

			if (rM5m.FileName.Equals(Client.QLna().FileName))
			{
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23188)));
				return;
			}

			try
			{
				// A quick version check before the full load. If oymm or the cast throws, the
				// error is ignored and the check runs again after loading.
				if (!CheckVersion(IymE.oymm(rM5m.FileName), Client))
				{
					return;
				}
			}
			catch (Exception)
			{
			}

			IymE iymE;
			try
			{
				iymE = new IymE();
				iymE.nyoM(false);
				string message;
				// Files that MatchesRegex5Or7 accepts are loaded as team projects in Import mode;
				// others are loaded as plain files.
				if (FileHelpers.FileUtils.MatchesRegex5Or7(rM5m.FileName))
				{
					iymE.Team.x1WF(rM5m.FileName, out message, IymE.n10V.TeamLoadType.Import);
				}
				else
				{
					iymE.Load(rM5m.FileName, out message, true, Quaratia.IO.AccessMode.ReadWrite);
				}

				if (!string.IsNullOrEmpty(message))
				{
					// Load messages containing a fixed marker open the vNvg dialog; other messages
					// are shown as an error box. The import continues after either one.
					if (message.Contains(lLQ0.ELQe.ULf1(10794)))
					{
						new kNvN.vNvg(Client, message, false).cNUw();
					}
					else
					{
						B12G.C123.X12Z(message, null);
					}
				}

				tV0a.TV0l version = iymE.Fyo1();
				if (!CheckVersion(version, Client))
				{
					return;
				}

				// A source older than QIFp goes through pLv7 before import.
				if (version < xIFu.xIFS.QIFp)
				{
					Client.pLv7(iymE);
				}
			}
			catch
			{
				B12G.C123.X12Z(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23300)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23660)));
				return;
			}

			TgmW.ygm0 importer = new TgmW.ygm0();
			importer.Client = Client;
			importer.jghR(iymE);
			importer.Ngh5(Client.QLna());
			new agdi.tgdb(importer, false).cNUw();
		}

		/// <summary>
		/// Compares only major versions. If the file is older, for example 8 against 9 (difference
		/// -1), it shows an error with both versions formatted by jV07(3) and returns false. If the
		/// file is newer, for example 10 against 9, it opens vNvg with the version text and returns
		/// false. Equal majors return true.
		/// </summary>
		private static bool CheckVersion(object version, object client)
		{
			int num = ((tV0a.TV0l)version).Major - xIFu.xIFS.rIFl().Major;
			if (num < 0)
			{
				B12G.C123.X12Z(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(23688), new object[]
				{
					((tV0a.TV0l)version).jV07(3),
					xIFu.xIFS.rIFl().jV07(3)
				}), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23948)));
				return false;
			}

			if (num > 0)
			{
				new kNvN.vNvg((rVnT.aVnH)client, version.ToString(), true).cNUw();
				return false;
			}

			return true;
		}

		private void OnIgnoredCommand(object sender, EventArgs e)
		{
		}

		private void OnShowStartPage(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().OLla(kg4G.xg43.Mg8H);
		}

		/// <summary>
		/// The backup dialog chooses the file first, so cancelling it leaves the current document
		/// untouched before any close prompt.
		/// </summary>
		private void OnOpenFromLocation(object sender, EventArgs e)
		{
			string text = TNew.BackupRecoveryDialog.RestoreBackup("");
			if (!EVXj.StringExtensions.IsNotNullOrEmpty(text))
			{
				return;
			}

			if (!ConfirmCloseDocument())
			{
				return;
			}

			OpenDocument(text);
		}

		public void vwj(EventHandler<J15P> handler)
		{
			openRecentHandlers.Add(handler, true);
		}

		public void Ywb(EventHandler<J15P> handler)
		{
			openRecentHandlers.Remove(handler);
		}

		private void RaiseOpenRecent(J15P e)
		{
			openRecentHandlers.Raise(this, e);
		}

		private void OnOpenRecent(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseOpenRecent(args);
			if (args.q154())
			{
				return;
			}

			hM6v.JM6f jM6f = (hM6v.JM6f)sender;
			// Ignores the placeholder entry that RefreshRecentFiles puts in when the list comes
			// from nVDP.
			if (jM6f.Value.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(15176))))
			{
				return;
			}

			if (ConfirmCloseDocument())
			{
				OpenDocument(jM6f.Value.ToString());
			}
		}

		public void zwB(EventHandler<J15P> handler)
		{
			exitHandlers.Add(handler, true);
		}

		public void UwY(EventHandler<J15P> handler)
		{
			exitHandlers.Remove(handler);
		}

		private void RaiseExit(J15P e)
		{
			exitHandlers.Raise(this, e);
		}

		/// <summary>
		/// Listeners can cancel exit. Otherwise edits are committed before CloseClient, and that
		/// call runs OnBeforeClose with its save prompt.
		/// </summary>
		private void OnExit(object sender, EventArgs e)
		{
			J15P args = new J15P(false);
			RaiseExit(args);
			if (args.q154())
			{
				return;
			}

			Client.CommitOuterObject(true);
			Client.CloseClient();
		}

		private void OnShowDefaultPage(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().OLla("");
		}

		private void OnUndo(object sender, EventArgs e)
		{
			Client.Undo();
		}

		private void OnRedo(object sender, EventArgs e)
		{
			Client.Redo();
		}

		private void OnCut(object sender, EventArgs e)
		{
			Client.Cut();
		}

		private void OnCopy(object sender, EventArgs e)
		{
			Client.Copy();
		}

		private void OnPaste(object sender, EventArgs e)
		{
			Client.Paste();
		}

		private void OnSelectAll(object sender, EventArgs e)
		{
			Client.SelectAll();
		}

		private void OnDelete(object sender, EventArgs e)
		{
			Client.Delete();
		}

		private void OnFind(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().PLlS(Client, FindReplaceMode.Search);
		}

		private void OnReplace(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().PLlS(Client, FindReplaceMode.Replace);
		}

		/// <summary>
		/// Does nothing without a diagram, and shows a notice when no dictionary exists. If ArRq()
		/// is true after WrR9 loads the first view, the dialog does not open. Otherwise tLeO runs
		/// on that view after the dialog.
		/// </summary>
		private void OnSpellCheck(object sender, EventArgs e)
		{
			if (Editor.Diagram == null)
			{
				return;
			}

			if (!HasSpellingDictionary)
			{
				B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23976)));
				return;
			}

			Client.JLnW();
			NrCD.WrC7 spellChecker = new NrCD.WrC7();
			spellChecker.WrR9(FirstView);
			if (spellChecker.ArRq())
			{
				return;
			}

			spellChecker.cNUw();
			Client.tLeO(FirstView);
		}

		private void OnShowDocumentProperties(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			new fg5u.Lg5S(Client).cNUw();
		}

		private void OnRunUtility(object sender, EventArgs e)
		{
			zyup.Myu2.GylN();
		}

		/// <summary>
		/// Stops with a message when owv reports true for the sitemap's top-level children. Because
		/// this is async void, an exception thrown by FLnG is raised on the synchronization
		/// context, not to a caller.
		/// </summary>
		private async void OnGenerate(object sender, EventArgs e)
		{
			if (eVaz.mVap.owv(Client.hLn7().Sitemap.Tree.Children))
			{
				B12G.C123.u12S(GIVS.SharedStrings.PIIb);
				return;
			}

			await Client.FLnG();
		}

		private void OnGenerateWithOptions(object sender, EventArgs e)
		{
			// Starts generation only when the options dialog returns OK; null arguments are fine
			// because OnGenerate does not read them.
			if (new vNL1.BNLy(Client).cNUw() == AxDialogResult.OK)
			{
				OnGenerate(null, null);
			}
		}

		private void OnOverflowMenuClick(object sender, EventArgs e)
		{
			Client.ShowContextMenu(overflowMenu, ((rMvK.xMvu)sender).zMvl());
		}

		private void OnToolboxesMenuClick(object sender, EventArgs e)
		{
			Client.ShowContextMenu(toolboxesMenu, ((rMvK.xMvu)sender).zMvl());
		}

		private void OnPublish(object sender, EventArgs e)
		{
			IEM(Client, true);
		}

		private void OnGenerateOutput(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			l1FS.R1FZ settings;
			// Output is generated only if ConfigureGeneration succeeds. The memory collection runs
			// in both cases.
			if (PublishGeneration.CtxMenuGroupsForDocOperations.ConfigureGeneration(Client, Client.hLn7().GetMastersPackageId(), out settings, false, null))
			{
				PublishGeneration.CtxMenuGroupsForDocOperations.Generate(Client.QLna(), settings, Client);
			}

			MIyr.MemoryCollector.Collect();
		}

		private void OnShowAccount(object sender, EventArgs e)
		{
			WcVB.ncVi.PcV3(yUsD.YUs7.VUHm(), false, false, false);
		}

		private void OnRefreshAccount(object sender, EventArgs e)
		{
			yUsD.YUs7.VUHm().ClearCredentials();
		}

		public static void zEU(object a, object b)
		{
			new eNeq.yNeM().cNUw();
		}

		private void OnShowInfoDialog(object sender, EventArgs e)
		{
			new wgKQ.pgKo().cNUw();
		}

		private void OnPublishOptions(object sender, EventArgs e)
		{
			IEM(Client, false);
		}

		/// <summary>
		/// publishAll is true from OnPublish and false from OnPublishOptions. A Team publish type
		/// fires CommitTeamProject instead of publishing files.
		/// </summary>
		public static void IEM(object client, bool publishAll)
		{
			aNjC.qNjD dialog = new aNjC.qNjD((rVnT.aVnH)client, Guid.Empty, publishAll, false);
			if (dialog.cNUw() != AxDialogResult.OK)
			{
				return;
			}

			if (dialog.GNbf() == PublishType.Team)
			{
				((rVnT.aVnH)client).qLnu().CommitTeamProject.Fire();
				return;
			}

			PublishGeneration.CtxMenuGroupsForDocOperations.Publish(dialog, client);
		}

		/// <summary>
		/// Regenerates only the selected page, and only when its page entry has the same fOl5() key
		/// as in OnSyncCommandUpdate. Without a selection, or for another key, it does nothing.
		/// </summary>
		private void OnRegenerateCurrentPage(object sender, EventArgs e)
		{
			if (Client.fLer() == null)
			{
				return;
			}

			uOlo.mOlh pageInfo = Client.hLn7().gODS(Client.fLer().kFra());
			if (pageInfo.fOl5() != lLQ0.ELQe.ULf1(12554))
			{
				return;
			}

			Client.CommitOuterObject(true);
			qyUr.IyUx page = (qyUr.IyUx)(object)Client.QLna().jyh9(pageInfo.PackageId, pageInfo.fOl5());
			D1Fz.b1Fp settings = (D1Fz.b1Fp)(object)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(Client, Client.hLn7().GetSitemapPackageId());
			string rootPath = settings.a1sA();
			IymE.n10V team = Client.QLna().Team;
			// In a team project the settings take the project's values. When the object is neither
			// iyeZ nor LyeQ and S1sL() is true, output goes to x1s9() and n1sb(true) is set.
			if (team.O1XW())
			{
				settings.M1sH(team.e1Xt().zyn2());
				settings.n1sF(team.e1Xt().uyex());
				CyeG.Rye3 rye = team.J10B(settings.PackageId);
				if (!rye.iyeZ() && !rye.LyeQ() && settings.S1sL())
				{
					rootPath = settings.x1s9();
					settings.n1sb(true);
				}
			}

			// If no usable output folder exists, or the page's package is not among the V1sm()
			// ids, it falls back to the full publish dialog.
			if (string.IsNullOrEmpty(rootPath) || !Directory.Exists(rootPath) || !eVaz.mVap.IVRU<Guid>(settings.V1sm(), page.PackageId))
			{
				OnPublish(sender, e);
				return;
			}

			// The output name is the team project's RynP() in a team project, otherwise the name
			// from rFrX().
			string name;
			if (team.O1XW())
			{
				name = team.e1Xt().RynP();
			}
			else
			{
				name = settings.rFrX().Name;
			}

			settings.R1FC(name);
			B12G.C123.O127().fL2m(BMwZ.mMwX.eMwk());
			cIjK.mIju.UIbx(settings, Client.QLna(), page, true, null, null);
			// The page was loaded separately through jyh9, so it is disposed here after
			// generation.
			page.jyUv();
			page.Dispose();
			B12G.C123.O127().fL2m(BMwZ.mMwX.Default);
		}

		private void OnOpenEditionPage(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(B12G.C123.O127().ILpG(lLQ0.ELQe.ULf1(24104) + global::Quaratia.Platform.PlatformEnumExtensions.V1PD(Configurations.Active.Edition)));
		}

		private void OnOpenHelpPage(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(B12G.C123.O127().PLpd());
		}

		private void OnOpenSearchPage(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(B12G.C123.O127().ALpE());
		}

		private void OnOpenForumPage(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(B12G.C123.O127().sLpw());
		}

		private void OnOpenGettingStartedPage(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(B12G.C123.O127().VLpt());
		}

		/// <summary>
		/// Focuses a visible start window. With a document open it calls wEj. With no document it
		/// confirms closing, then creates a Standard document with true as the second argument.
		/// </summary>
		private void OnShowStartWindow(object sender, EventArgs e)
		{
			if (NwS != null && NwS.Visible)
			{
				NwS.Focus();
				return;
			}

			if (Client.hLn7() != null)
			{
				wEj((qsM.MsA)(object)Client);
				return;
			}

			if (ConfirmCloseDocument())
			{
				Client.yLeU(DesignDocumentType.Standard, true);
			}
		}

		private void OnShowControllerWindow(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().qLlK(Client);
		}

		private void OnOpenPrimaryLink(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(GIVS.SharedStrings.QIVz);
		}

		private void OnOpenSecondaryLink(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(GIVS.SharedStrings.KIVp);
		}

		private void OnShowControllerDialog(object sender, EventArgs e)
		{
			ClientApp.AppHost.GetConnections().MLlX(Client);
		}

		private void OnResetLayout(object sender, EventArgs e)
		{
			zL1.aLy.xLO(true);
		}

		private void OnCreateTeamProject(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			Client.QLna().Yym8();
			// When XLJc() is true there is no save prompt, but a document that is already a team
			// project is refused with a message. Otherwise TLe2 has to approve first.
			if (B12G.C123.D1pg().XLJc())
			{
				if (Client.QLna().Team.O1XW())
				{
					B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24126)));
					return;
				}
			}
			else if (!TLe2())
			{
				return;
			}

			string path = Lc8A.ic8O.uc8q(Client.QLna(), Client);
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			Client.OpenDocument(path, false);
		}

		/// <summary>
		/// Same steps as OnGetTeamProject without raising the cancellable event.
		/// </summary>
		private void OnGetTeamProjectCommand(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			if (!B12G.C123.D1pg().XLJc() && !TLe2())
			{
				return;
			}

			string path = Lc8A.ic8O.GetTeamProject(Client);
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			Client.OpenDocument(path, true);
		}

		private void OnUpdateTeamProject(object sender, EventArgs e)
		{
			Lc8A.ic8O.UpdateTeamProject(Client, false);
		}

		private void OnCommitTeamProject(object sender, EventArgs e)
		{
			Lc8A.ic8O.ac8s(Client);
		}

		/// <summary>
		/// Per-object team actions send only the selected object's id, or Guid.Empty when nothing
		/// is selected. Commit and check-in share Pc8j, and its last argument tells them apart.
		/// </summary>
		private void OnCommitObject(object sender, EventArgs e)
		{
			Lc8A.ic8O.Pc8j(Client, new[]
			{
				Twr()
			}, false);
		}

		private void OnCheckInTeamProject(object sender, EventArgs e)
		{
			Lc8A.ic8O.jc8F(Client);
		}

		private void OnCheckOutTeamProject(object sender, EventArgs e)
		{
			Lc8A.ic8O.fc8H(Client);
		}

		private void OnUndoCheckOutTeamProject(object sender, EventArgs e)
		{
			Lc8A.ic8O.yc8T(Client);
		}

		private void OnUpdateObject(object sender, EventArgs e)
		{
			Lc8A.ic8O.Ic8m(Client, new[]
			{
				Twr()
			});
		}

		private void OnCheckInObject(object sender, EventArgs e)
		{
			Lc8A.ic8O.Pc8j(Client, new[]
			{
				Twr()
			}, true);
		}

		private void OnCheckOutObject(object sender, EventArgs e)
		{
			Lc8A.ic8O.Kc83(Client, new[]
			{
				Twr()
			});
		}

		private void OnUndoCheckOutObject(object sender, EventArgs e)
		{
			Lc8A.ic8O.yc8t(Client, new[]
			{
				Twr()
			});
		}

		private void OnOpenTeamHistory(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(Client.QLna().Team.L1Xf().nOm1());
		}

		private void OnOpenTeamProjectPage(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(Client.QLna().Team.L1Xf().FOmM());
		}

		private void OnRepointTeamProject(object sender, EventArgs e)
		{
			// The notice is shown only after the repoint dialog returns OK.
			if (new BNmL.yNmq(Client.QLna().Team.L1Xf()).cNUw() != AxDialogResult.OK)
			{
				return;
			}
			B12G.C123.o12u(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24284)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24404)));
		}

		private void OnInviteTeamUsers(object sender, EventArgs e)
		{
			B12G.C123.O127().TLpL(Client.QLna().Team.L1Xf().gOmO());
		}

		private void OnManageTeamProjects(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds and registers the File, Edit, project, overflow, Team, publish and Help menus in
		/// that order, then applies feature and team visibility.
		/// </summary>
		private void BuildMenuBar()
		{
			NMoE.tMoG fileMenu = new NMoE.tMoG(FileMenuName, 0);
			NMoE.tMoG recentMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24502)), 0);
			recentMenu.AddItems(new global::Menus.MenuItem[]
			{
				new global::Menus.MenuItem(Client.qLnu().FileRecent, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24530)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().FileClearRecent, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24546)), null)
			});
			string exitText;
			// When XLJc() is true the exit item uses a different label.
			if (B12G.C123.D1pg().XLJc())
			{
				exitText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25114));
			}
			else
			{
				exitText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25100));
			}

			fileMenu.AddItems(new global::Menus.MenuItem[]
			{
				new global::Menus.MenuItem(Client.qLnu().FileNew, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24442)), pU1q.HU1M.new_16),
				new global::Menus.MenuItem(Client.qLnu().FileNewWidgetLibrary, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24454)), pU1q.HU1M.new_16),
				new global::Menus.MenuItem(Client.qLnu().FileOpen, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24482)), pU1q.HU1M.open_16),
				recentMenu,
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().FileSave, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24588)), pU1q.HU1M.save_16),
				new global::Menus.MenuItem(Client.qLnu().FileSaveAs, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24602)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().FileImport, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24628)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().FileNewTeamProject, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(24678), new object[]
				{
					AATQ.QATo.sATW()
				}), null),
				new global::Menus.MenuItem(Client.qLnu().FileNewTeamLibrary, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(24728), new object[]
				{
					AATQ.QATo.sATW()
				}), null),
				new global::Menus.MenuItem(Client.qLnu().FileGetTeamProject, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(24778), new object[]
				{
					AATQ.QATo.sATW()
				}), null),
				new global::Menus.MenuItem(Client.qLnu().FileExportTeamProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24846)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().PrintSetup, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24912)), null),
				new global::Menus.MenuItem(Client.qLnu().PrintDocument, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21564)), pU1q.HU1M.print_16),
				new global::Menus.MenuItem(Client.qLnu().PrintOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21206)), null),
				new global::Menus.MenuItem(Client.qLnu().ExportToImageOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21226)), null),
				new global::Menus.MenuItem(Client.qLnu().ExportToImageDocument, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(21674)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().FileAutoSave, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(24970)), null),
				new global::Menus.MenuItem(Client.qLnu().FileRecover, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25012)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().Preferences, lLQ0.ELQe.ULf1(25072), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().FileExit, exitText, null)
			});
			// On platforms for which U16i is true, one fixed File item is hidden.
			if (global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.Information.oLJQ()))
			{
				fileMenu.tMo5(lLQ0.ELQe.ULf1(25130)).Visible = false;
			}

			hLev().MMh6(fileMenu);
			if (DebugTools.DebugSettings.RunDebug)
			{
				NMoE.tMoG menu = hLev().bMhS(FileMenuName);
				// In debug runs, the convert command is inserted right after the Save As entry, at
				// the index that BV7w finds with IsSaveAsItem plus one.
				menu.PMo2(eVaz.mVap.BV7w<global::Menus.MenuItem>(menu.OMQb(), new pVaY.jVai<global::Menus.MenuItem>(IsSaveAsItem)) + 1, new global::Menus.MenuItem(Client.qLnu().FileConvertToCurrentVersion, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25156)), null));
			}

			NMoE.tMoG editMenu = new NMoE.tMoG(EditMenuName, 0);
			editMenu.AddItems(new global::Menus.MenuItem[]
			{
				new global::Menus.MenuItem(Client.qLnu().Undo, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25244)), pU1q.HU1M.undo_16),
				new global::Menus.MenuItem(Client.qLnu().Redo, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25258)), pU1q.HU1M.redo_16),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().Cut, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(18988)), pU1q.HU1M.cut_16),
				new global::Menus.MenuItem(Client.qLnu().Copy, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(19000)), pU1q.HU1M.copy_16),
				new global::Menus.MenuItem(Client.qLnu().Paste, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(19014)), pU1q.HU1M.paste_16),
				new global::Menus.MenuItem(Client.qLnu().xMXU(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25272)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().Find, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25304)), null),
				new global::Menus.MenuItem(Client.qLnu().Replace, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25318)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().SelectAll, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25338)), null),
				new global::Menus.MenuItem(Client.qLnu().Delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), null)
			});
			// Spell check is added, separator first, only when a dictionary exists. It starts with
			// false passed to oMvq, like the other selection-dependent commands.
			if (HasSpellingDictionary)
			{
				Client.qLnu().SpellCheck.oMvq(false);
				editMenu.dMo8(global::Menus.MenuItem.YMQR);
				editMenu.dMo8(new global::Menus.MenuItem(Client.qLnu().SpellCheck, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25364)), null));
			}

			hLev().MMh6(editMenu);

			NMoE.tMoG projectMenu = new NMoE.tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25398)), 4);
			projectMenu.TMo4(Client.qLnu().WidgetStyleDialog, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25418)), null);
			projectMenu.TMo4(Client.qLnu().PageStyleDialog, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25470)), null);
			projectMenu.dMo8(global::Menus.MenuItem.YMQR);
			projectMenu.TMo4(Client.qLnu().CustomFieldsDialog, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25518)), null);
			projectMenu.dMo8(global::Menus.MenuItem.YMQR);
			projectMenu.TMo4(Client.qLnu().GlobalVariablesDialog, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25572)), null);
			projectMenu.dMo8(global::Menus.MenuItem.YMQR);
			projectMenu.TMo4(Client.qLnu().FMZl(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25616)), null);
			// Without annotations allowed, one fixed project-menu item is hidden.
			if (!Configurations.Active.AllowAnnotations)
			{
				projectMenu.tMo5(lLQ0.ELQe.ULf1(25664)).Visible = false;
			}

			hLev().MMh6(projectMenu);

			overflowMenu = lMoT.MMoH.LMoi(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25704)), overflowCommands, 0);
			List<HMfC.RMfD> toolboxCommands = new List<HMfC.RMfD>();
			toolboxCommands.Add(Client.qLnu().ToggleLeftToolboxes);
			toolboxCommands.Add(Client.qLnu().ToggleRightToolboxes);
			toolboxesMenu = lMoT.MMoH.LMoi(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25736)), toolboxCommands, 0);
			List<HMfC.RMfD> accountCommands = new List<HMfC.RMfD>();
			accountCommands.Add(Client.qLnu().SignInValdeRo);
			accountCommands.Add(OMn7.VMnk.SignOutValdeRo);
			lMoT.MMoH.LMoi(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25762)), accountCommands, 0);
			hLev().MMh6(NMoE.tMoG.IMot(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25792)), overflowCommands, 7));

			// Menu positions: the Team menu gets 9, and menuIndex becomes 10. The publish menu
			// gets 10 and menuIndex becomes 11. Help then gets 11.
			int menuIndex = 9;
			NMoE.tMoG teamMenu = new NMoE.tMoG(TeamMenuName, 0);
			teamMenu.AddItems(new global::Menus.MenuItem[]
			{
				new global::Menus.MenuItem(Client.qLnu().AddTeamProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25812)), null),
				new global::Menus.MenuItem(Client.qLnu().GetTeamProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25898)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().UpdateTeamProject, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(25960), new object[]
				{
					pU1q.HU1M.qUFZ()
				}), null),
				new global::Menus.MenuItem(Client.qLnu().CommitTeamProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(25996)), pU1q.HU1M.team_send_all_changes),
				new global::Menus.MenuItem(Client.qLnu().CheckOutTeamProject, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(26034), new object[]
				{
					pU1q.HU1M.FUFu()
				}), null),
				new global::Menus.MenuItem(Client.qLnu().CheckInTeamProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26080)), pU1q.HU1M.team_check_in_everything),
				new global::Menus.MenuItem(Client.qLnu().UndoCheckOutTeamProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26124)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().UpdateOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26168)), pU1q.HU1M.team_get_changes_directory),
				new global::Menus.MenuItem(Client.qLnu().CommitOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26228)), pU1q.HU1M.team_send_changes_directory),
				new global::Menus.MenuItem(Client.qLnu().CheckOutOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26286)), pU1q.HU1M.team_check_out),
				new global::Menus.MenuItem(Client.qLnu().CheckInOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26310)), pU1q.HU1M.team_check_in),
				new global::Menus.MenuItem(Client.qLnu().UndoCheckOutOuterObject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26332)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().TeamGetHistoryBrowser, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26366)), pU1q.HU1M.team_browse_project_history),
				new global::Menus.MenuItem(Client.qLnu().TeamInviteUsers, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26432)), null),
				new global::Menus.MenuItem(Client.qLnu().TeamRepointProject, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26468)), null)
			});
			teamMenu.BMoQ(menuIndex++);
			hLev().MMh6(teamMenu);
			hLev().MMh6(NMoE.tMoG.IMot(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26520)), publishCommands, menuIndex++));

			versionItem = new global::Menus.MenuItem(Client.qLnu().AboutUbiquity, GIVS.SharedStrings.BIVa(Configurations.AppendVersion(false, false)), null);
			NMoE.tMoG helpMenu = new NMoE.tMoG(HelpMenuName, 0);
			helpMenu.AddItems(new global::Menus.MenuItem[]
			{
				new global::Menus.MenuItem(Client.qLnu().Help, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26540)), null),
				new global::Menus.MenuItem(Client.qLnu().Search, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26582)), null),
				new global::Menus.MenuItem(Client.qLnu().Forum, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26630)), null),
				new global::Menus.MenuItem(Client.qLnu().GettingStarted, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26696)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().SubmitFeedback, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26748)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().StartDialog, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26788)), null),
				new global::Menus.MenuItem(Client.qLnu().KeyboardShortcuts, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26828)), null),
				new global::Menus.MenuItem(Client.qLnu().ManageLicenseKey, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26876)), null),
				global::Menus.MenuItem.YMQR,
				new global::Menus.MenuItem(Client.qLnu().CheckForUpdate, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26916)), null),
				versionItem,
				new global::Menus.MenuItem(Client.qLnu().ThanksDialog, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26962)), null)
			});
			helpMenu.BMoQ(menuIndex);
			hLev().MMh6(helpMenu);

			// When YLJN() is false, two fixed commands are both disabled and hidden.
			if (!B12G.C123.D1pg().YLJN())
			{
				hLev().MMhC(lLQ0.ELQe.ULf1(26986)).oMvq(false);
				hLev().MMhC(lLQ0.ELQe.ULf1(26998)).oMvq(false);
				hLev().qMhK(lLQ0.ELQe.ULf1(26986)).Visible = false;
				hLev().qMhK(lLQ0.ELQe.ULf1(26998)).Visible = false;
			}

			UpdateTeamMenus();
			// The sign-out state is set once here; OnAccountStateChanged keeps it current
			// afterwards.
			OMn7.VMnk.SignOutValdeRo.oMvq(yUsD.YUs7.VUHm().HasCredentials());
		}

		/// <summary>
		/// Shows or hides the whole Team menu and the File menu's team entries from
		/// AllowTeamProjects, then refreshes team command states. It needs the menu BuildMenuBar
		/// registered, because bMhS looks it up by TeamMenuName.
		/// </summary>
		private void UpdateTeamMenus()
		{
			bool allowTeamProjects = Configurations.AllowTeamProjects;
			NMoE.tMoG tMoG = hLev().bMhS(TeamMenuName);
			Client.qLnu().FileExportTeamProject.Visible = allowTeamProjects;
			Client.qLnu().FileGetTeamProject.Visible = allowTeamProjects;
			Client.qLnu().FileGetTeamProject.oMvq(allowTeamProjects);
			Client.qLnu().FileNewTeamLibrary.Visible = allowTeamProjects;
			Client.qLnu().FileNewTeamLibrary.oMvq(allowTeamProjects);
			Client.qLnu().FileNewTeamProject.Visible = allowTeamProjects;
			Client.qLnu().FileNewTeamProject.oMvq(allowTeamProjects);
			tMoG.Visible = allowTeamProjects;
			UpdateTeamProjectItems();
			Client.qLnu().ManageServers.Visible = Configurations.Active.AllowMultipleServers;
		}

		private void CreateTimers()
		{
			// Both timers are created and then started through StartTimers.
			autoSaveTimer = B12G.C123.h12m(yUsD.YUs7.EU9w() * 60000, true, new EventHandler(OnAutoSaveTimer), lLQ0.ELQe.ULf1(27016), false);
			statusTimer = B12G.C123.h12m(300000.0, true, new EventHandler(OnStatusTimer), lLQ0.ELQe.ULf1(27036), false);
			StartTimers();
		}

		private void OnStatusTimer(object sender, EventArgs e)
		{
			// Passes the user and the license check time (null when S1pz finds no license for the
			// user id) on to CUEj.
			Accounts.LoginAccount user = yUsD.YUs7.aUHv();
			yUET.bUEH license = Y1pD.T1p7.S1pz(yUsD.YUs7.aUHv().UserId);
			DateTime? lastChecked;
			if (license == null)
			{
				lastChecked = null;
			}
			else
			{
				lastChecked = license.FUEd();
			}

			yUET.bUEH.CUEj(user, false, lastChecked, default(Guid), null);
		}

		/// <summary>
		/// Reloads the backup interval from settings. The timers are stopped around the change so
		/// the new interval takes effect on restart.
		/// </summary>
		public void IL0x()
		{
			StopTimers();
			autoSaveTimer.bFxM(yUsD.YUs7.EU9w() * 60000);
			StartTimers();
		}

		private void StopTimers()
		{
			autoSaveTimer.Stop();
			statusTimer.Stop();
		}

		private void StartTimers()
		{
			// The backup timer runs only when zU93() is true and a document (hLn7()) is loaded.
			// The status timer always runs.
			if (yUsD.YUs7.zU93() && Client.hLn7() != null)
			{
				autoSaveTimer.Start();
			}
			statusTimer.Start();
		}

		/// <summary>
		/// Each tick commits edits with false, unlike the true used elsewhere, then calls Yym8. It
		/// starts a BackupTask for DocumentFile, keeps it in backupTask so closing can cancel it,
		/// and then saves client settings.
		/// </summary>
		private void OnAutoSaveTimer(object sender, EventArgs e)
		{
			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(27066)));
			Client.CommitOuterObject(false);
			Client.QLna().Yym8();
			global::Logging.Logger.nVzm(Client.QLna().FileName);
			backupTask = new BackupTask(DocumentFile, this);
			backupTask.WLuC();
			((qsM.MsA)(object)Client).zHb().tLX();
			Quaratia.Client.ClientSettings.XA6();
		}

		/// <summary>
		/// The same steps as one backup tick, run on demand only when RunDebug is set.
		/// </summary>
		public void wEC()
		{
			if (!DebugTools.DebugSettings.RunDebug)
			{
				return;
			}

			WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(27066)));
			Client.CommitOuterObject(false);
			Client.QLna().Yym8();
			global::Logging.Logger.nVzm(Client.QLna().FileName);
			backupTask = new BackupTask(DocumentFile, this);
			backupTask.WLuC();
			((qsM.MsA)(object)Client).zHb().tLX();
			Quaratia.Client.ClientSettings.XA6();
		}

		/// <summary>
		/// Builds a backup file name in the folder from oL5e(). Two fixed extensions map to other
		/// fixed ones, and any other extension is kept in lower case. The Ticks value makes each
		/// call's name different.
		/// </summary>
		private static string GetBackupPath(object file)
		{
			string name = ((FileSystemInfo)file).Name;
			string extension = ((FileSystemInfo)file).Extension.ToLower();
			string backupExtension;
			if (extension == lLQ0.ELQe.ULf1(10448))
			{
				backupExtension = lLQ0.ELQe.ULf1(8570);
			}
			else if (extension == lLQ0.ELQe.ULf1(10482))
			{
				backupExtension = lLQ0.ELQe.ULf1(10466);
			}
			else
			{
				backupExtension = extension;
			}

			// The base name drops as many trailing characters as the extension has; for "Plan.XYZ"
			// the extension is ".xyz" and the base is "Plan".
			string baseName = name.Substring(0, name.Length - extension.Length);
			string backupName = string.Format(lLQ0.ELQe.ULf1(13092), baseName, DateTime.Now.Ticks, backupExtension);
			return Path.Combine(B12G.C123.O127().HL2Q().oL5e(), backupName);
		}

		/// <summary>
		/// Copies the saved document into the backup rotation. It skips files that do not exist,
		/// names that MatchesRegex5Or7 matches, the untitled default names, and documents for which FyoH is
		/// true.
		/// </summary>
		private void CreateBackup()
		{
			if (!File.Exists(Client.QLna().FileName))
			{
				return;
			}

			FileInfo fileInfo = new FileInfo(Client.QLna().FileName);
			string untitledName = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(8550));
			if (FileHelpers.FileUtils.MatchesRegex5Or7(fileInfo.Name))
			{
				return;
			}

			if (fileInfo.Name.Equals(untitledName + lLQ0.ELQe.ULf1(8570)) || fileInfo.Name.Equals(untitledName + lLQ0.ELQe.ULf1(10466)))
			{
				return;
			}

			if (Client.QLna().FyoH())
			{
				return;
			}

			string path = GetBackupPath(DocumentFile);
			// Copies the file as saved on disk, whereas BackupTask writes the in-memory document
			// through cym4.
			File.Copy(Client.QLna().FileName, path);
			FileInfo backupInfo = new FileInfo(path);
			// The read-only flag is cleared so TrimBackups can later delete the copy; File.Delete
			// throws on read-only files.
			if (backupInfo.IsReadOnly)
			{
				backupInfo.IsReadOnly = false;
			}

			// The copy's timestamp is set to now instead of keeping the source file's time.
			backupInfo.LastWriteTime = DateTime.Now;
			backupFiles.Add(path);
			// Any error while deleting an old backup is ignored, so a backup that has been copied
			// is not reported as failed.
			try
			{
				TrimBackups();
			}
			catch (Exception)
			{
			}
		}

		private void TrimBackups()
		{
			// Locks the list because BackupTask adds to it and trims it as well. Each call deletes
			// only the oldest file; with one add before each trim, the list goes from 4 back to 3.
			lock (backupFiles)
			{
				if (backupFiles.Count > 3)
				{
					File.Delete(backupFiles[0]);
					backupFiles.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Only forgets the tracked paths. Files already written stay on disk, and TrimBackups no
		/// longer deletes them.
		/// </summary>
		private void ClearBackups()
		{
			backupFiles.Clear();
		}

		/// <summary>
		/// Matches by reference to the FileSaveAs command instance, not by label or key.
		/// </summary>
		private bool IsSaveAsItem(global::Menus.MenuItem item)
		{
			return ReferenceEquals(item.IMQF(), Client.qLnu().FileSaveAs);
		}

		/// <summary>
		/// Background backup run by the timer. It keeps the source file and the owning window so it
		/// can record the new path in the owner's list.
		/// </summary>
		private class BackupTask : srJp.VrJ2
		{
			private readonly FileInfo sourceFile;
			private readonly P36 owner;

			public BackupTask(FileInfo sourceFile, P36 owner)
			{
				dLvA.DLvO.MTTr();
				this.sourceFile = sourceFile;
				this.owner = owner;
			}

			protected override void WLuP()
			{
				// Writes a copy with cym4 to a new GetBackupPath name, records it and trims. Any
				// exception is ignored, so a failed write leaves the list as it was only if cym4
				// itself threw.
				try
				{
					string text = GetBackupPath(this.sourceFile);
					this.owner.Client.QLna().cym4(text, false);
					this.owner.backupFiles.Add(text);
					this.owner.TrimBackups();
				}
				catch (Exception)
				{
				}
			}

			protected override void tLuJ(EventArgs mLus)
			{
				// Posts a fixed status message before the base handling runs.
				this.owner.WriteStatus(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207718)));
				base.tLuJ(mLus);
			}
		}
	}
}
