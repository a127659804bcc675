/*
 * Builds the panel's file, edit, style, team and help menus and its toolbars, then handles their
 * commands: new, open, save, save-as, compare, publish, quick publish, team operations and
 * editing. vFY2 subscribes to client, document and team events and then calls CreateToolbars,
 * which builds the menus, sets initial command states and starts two repeating timers. Timers,
 * context menus and aboutMenuItem exist only after that call. A recent-files list shared by all
 * instances holds at most ten paths, newest first, is persisted through n7l.f7j and is pushed to
 * every registered recent-file command by JdS. Paired public methods register weak handlers that
 * run before several built-in commands and can stop them. The auto-save timer writes timestamped
 * copies and deletes the oldest tracked copy once more than three are tracked.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace INV
{
	public partial class hNK : Doc.DocumentPanelBase, EJA.iJg
	{
		/// <summary>
		/// Auto-save job started by OnAutoSaveTimer and bk0. bFIV writes a copy of the client's
		/// document next to earlier copies and records its path. wFIH reports status and then
		/// defers to the base.
		/// </summary>
		private class AutoSaveTask : ag6.sgH
		{
			/// <summary>
			/// The CurrentFile value at the moment the task was created, so the copy's name follows
			/// the file name as it was on that timer tick.
			/// </summary>
			private readonly FileInfo file;

			/// <summary>
			/// Gives access to the owner's Client and to its shared autoSaveFiles list.
			/// </summary>
			private readonly hNK owner;

			public AutoSaveTask(FileInfo file, hNK owner)
			{
				Lraj.eraw.uYtZJ6();
				this.file = file;
				this.owner = owner;
			}

			protected override void bFIV()
			{
				// Any exception from building the path, saving or trimming is swallowed, so a
				// failed auto-save leaves the list untouched and shows nothing to the user.
				try
				{
					// If file is null, reading its Name inside GetAutoSavePath throws and the
					// catch below absorbs it.
					string path = GetAutoSavePath(file);
					owner.Client.MF3x().SaveCopy(path, false);
					// The path is recorded only after SaveCopy returns without throwing, so a
					// failed write never becomes a trim candidate.
					owner.autoSaveFiles.Add(path);
					// Keeps at most three tracked copies by deleting the oldest once a fourth is
					// added.
					owner.TrimAutoSaveFiles();
				}
				catch (Exception)
				{
				}
			}

			protected override void wFIH(EventArgs e)
			{
				// Passes the status text to ShowStatus before the base handling runs.
				owner.ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(202522)));
				base.wFIH(e);
			}
		}

		/// <summary>
		/// Shared across all panels. Index 0 is the newest entry. AddRecentFile caps the list at
		/// ten by dropping index 9 when it is full.
		/// </summary>
		private static readonly List<string> recentFiles;

		/// <summary>
		/// Commands whose drop-down items JdS replaces with the recent list. Entries leave through
		/// OnRecentFileCommandRemoved and OnClientClosed.
		/// </summary>
		private static readonly List<DrkD.irkI> recentFileCommands;

		/// <summary>
		/// Paths of auto-save and backup copies written for the current document, oldest first. The
		/// list also serves as the lock object in TrimAutoSaveFiles.
		/// </summary>
		private readonly List<string> autoSaveFiles;

		/// <summary>
		/// Created in StartTimers with an interval of n7l.f7j.EqTZ() minutes. OnClientClosed
		/// disposes it and sets it to null, so StopTimers, ResumeTimers and fFYz must not run after
		/// close.
		/// </summary>
		private I2H.M2U autoSaveTimer;

		/// <summary>
		/// Fires every 300000 ms, that is five minutes, regardless of settings.
		/// </summary>
		private I2H.M2U activityTimer;

		/// <summary>
		/// Most recently started auto-save task. OnClientBeforeClose cancels it once closing is
		/// confirmed.
		/// </summary>
		private AutoSaveTask autoSaveTask;

		/// <summary>
		/// Built in CreateMenus from designCommands and shown by OnShowDesignContextMenu.
		/// </summary>
		private Vrk8.mrka designContextMenu;

		private Vrk8.mrka toolboxContextMenu;

		/// <summary>
		/// Created in CreateMenus. UpdateAboutItem rewrites its text, so CreateMenus must run
		/// before UpdateAboutItem is first called.
		/// </summary>
		private urkG.hrkq aboutMenuItem;

		/// <summary>
		/// Each weak event pairs with a public add method and a remove method. The matching command
		/// handler raises it with a fresh F5X(false) and returns without its built-in work when
		/// Xq3W() is true afterwards.
		/// </summary>
		private readonly WeakEvents.WeakEvent<f5i.F5X> newDocumentHandlers;

		/// <summary>
		/// Raised by both the new team project command and the new team library command.
		/// </summary>
		private readonly WeakEvents.WeakEvent<f5i.F5X> newTeamDocumentHandlers;

		private readonly WeakEvents.WeakEvent<f5i.F5X> getTeamProjectHandlers;

		/// <summary>
		/// Raised only by the File Open command. Recent files, open-from-location and
		/// OnOpenFileCommand do not raise it.
		/// </summary>
		private readonly WeakEvents.WeakEvent<f5i.F5X> openDocumentHandlers;

		/// <summary>
		/// Raised before a recent-file entry is opened.
		/// </summary>
		private readonly WeakEvents.WeakEvent<f5i.F5X> openRecentHandlers;

		/// <summary>
		/// Raised before the client is asked to close.
		/// </summary>
		private readonly WeakEvents.WeakEvent<f5i.F5X> exitHandlers;

		public static mTv.YTh DAH;

		/// <summary>
		/// When set and visible, OnShowStart only focuses it instead of opening a start page or a
		/// new document.
		/// </summary>
		public static kvU.qvJ jAV;

		/// <summary>
		/// Computed once per process. UpdateTeamMenuVisibility finds the team menu by this name, so
		/// it must stay equal to the name passed when CreateMenus builds that menu.
		/// </summary>
		private static readonly string teamMenuName;

		/// <summary>
		/// Feeds both the design context menu and the menu that CreateMenus builds with 7 as its
		/// last argument.
		/// </summary>
		private List<DrkD.irkI> designCommands;

		/// <summary>
		/// Listed in the menu that CreateMenus adds right after the team menu.
		/// </summary>
		private List<DrkD.irkI> extraMenuCommands;

		private static readonly string fileMenuName;

		private static readonly string helpMenuName;

		private static readonly string editMenuName;

		/// <summary>
		/// Parallel to standardToolbarKeys and standardToolbarIcons by position. Positions 3 and 7
		/// reuse one shared string.
		/// </summary>
		private static readonly string[] standardToolbarTexts;

		/// <summary>
		/// Position 3 is an empty key and position 7 reuses the shared string from the texts array.
		/// The other positions name the toolbar commands.
		/// </summary>
		private static readonly string[] standardToolbarKeys;

		/// <summary>
		/// Holds eleven entries against ten texts and keys. The null entries at 3 and 7 fall on the
		/// positions that use the shared string.
		/// </summary>
		private static readonly BrbP.Jrb4[] standardToolbarIcons;

		/// <summary>
		/// Seven positions, matched by index with secondaryToolbarKeys and secondaryToolbarIcons.
		/// Position 1 uses the shared string.
		/// </summary>
		private static readonly string[] secondaryToolbarTexts;

		private static readonly string[] secondaryToolbarKeys;

		/// <summary>
		/// Positions 0, 1 and 6 have no icon. Positions 4 and 5 get the same icon.
		/// </summary>
		private static readonly BrbP.Jrb4[] secondaryToolbarIcons;

		/// <summary>
		/// Two entries, paired by position with spareToolbarKeys and spareToolbarCommands.
		/// </summary>
		private static readonly string[] spareToolbarTexts;

		private static readonly string[] spareToolbarKeys;

		private static readonly string[] spareToolbarCommands;

		/// <summary>
		/// Two entries paired with teamToolbarKeys and teamToolbarIcons for the team toolbar built
		/// in CreateToolbars.
		/// </summary>
		private static readonly string[] teamToolbarTexts;

		private static readonly string[] teamToolbarKeys;

		private static readonly BrbP.Jrb4[] teamToolbarIcons;

		/// <summary>
		/// Set by UpdateCurrentFile and after a successful Save As. GetAutoSavePath derives copy
		/// names from it, so it falls back to Client.RF3W() rather than staying null when the
		/// document has no usable name.
		/// </summary>
		private FileInfo CurrentFile { get; set; }

		/// <summary>
		/// Runs once per process. It resolves localized menu names and toolbar arrays and seeds the
		/// recent list, so every later panel shares these values.
		/// </summary>
		static hNK()
		{
			Lraj.eraw.uYtZJ6();
			// The capacity matches the ten-entry cap kept by AddRecentFile.
			recentFiles = new List<string>(10);
			recentFileCommands = new List<DrkD.irkI>();
			// The team menu name is a localized prefix followed by arKb.wrKV.pnxF().
			teamMenuName = string.Concat(DfF.nf1.i2JE(fraD.xraI.qESJ(20882)), arKb.wrKV.pnxF());
			fileMenuName = DfF.nf1.i2JE(fraD.xraI.qESJ(20896));
			helpMenuName = DfF.nf1.i2JE(fraD.xraI.qESJ(20910));
			editMenuName = DfF.nf1.i2JE(fraD.xraI.qESJ(20924));
			standardToolbarTexts = new string[10]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(20938)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(20948)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(20960)),
				fraD.xraI.qESJ(19750),
				DfF.nf1.i2JE(fraD.xraI.qESJ(20972)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(20982)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(20994)),
				fraD.xraI.qESJ(19750),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21008)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21020))
			};
			standardToolbarKeys = new string[10]
			{
				fraD.xraI.qESJ(21032),
				fraD.xraI.qESJ(21050),
				fraD.xraI.qESJ(21070),
				"",
				fraD.xraI.qESJ(20972),
				fraD.xraI.qESJ(20982),
				fraD.xraI.qESJ(20994),
				fraD.xraI.qESJ(19750),
				fraD.xraI.qESJ(21008),
				fraD.xraI.qESJ(21020)
			};
			standardToolbarIcons = new BrbP.Jrb4[11]
			{
				t7O.c77.new_16,
				t7O.c77.open_16,
				t7O.c77.save_16,
				null,
				t7O.c77.cut_16,
				t7O.c77.copy_16,
				t7O.c77.paste_16,
				null,
				t7O.c77.undo_16,
				t7O.c77.redo_16,
				null
			};
			secondaryToolbarTexts = new string[7]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(21090)),
				fraD.xraI.qESJ(19750),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21102)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21142)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21178)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21210)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21230))
			};
			secondaryToolbarKeys = new string[7]
			{
				fraD.xraI.qESJ(21254),
				"",
				fraD.xraI.qESJ(21274),
				fraD.xraI.qESJ(21318),
				fraD.xraI.qESJ(21360),
				fraD.xraI.qESJ(21390),
				fraD.xraI.qESJ(21414)
			};
			secondaryToolbarIcons = new BrbP.Jrb4[7]
			{
				null,
				null,
				t7O.c77.AqKz(),
				t7O.c77.Lqfj(),
				t7O.c77.TqfG(),
				t7O.c77.TqfG(),
				null
			};
			spareToolbarTexts = new string[2]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(21436)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21460))
			};
			spareToolbarKeys = new string[2]
			{
				fraD.xraI.qESJ(21488),
				fraD.xraI.qESJ(21510)
			};
			spareToolbarCommands = new string[2]
			{
				fraD.xraI.qESJ(21536),
				fraD.xraI.qESJ(21588)
			};
			teamToolbarTexts = new string[2]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(21636)),
				DfF.nf1.i2JE(fraD.xraI.qESJ(21710))
			};
			teamToolbarKeys = new string[2]
			{
				fraD.xraI.qESJ(21752),
				fraD.xraI.qESJ(21790)
			};
			teamToolbarIcons = new BrbP.Jrb4[2]
			{
				t7O.c77.oqf2(),
				t7O.c77.team_check_in_everything
			};
			// Seeds the list from the same store that AddRecentFile and ClearRecentFiles write
			// with a limit of ten.
			recentFiles.AddRange(n7l.f7j.wqTk(10));
		}

		/// <summary>
		/// Called once from vFY2. The order matters: CreateMenus must create aboutMenuItem before
		/// UpdateAboutItem runs, each command is passed to mcUQ before a toolbar listing it is
		/// built, and timers start last.
		/// </summary>
		private void CreateToolbars()
		{
			TdG();
			CreateMenus();
			AddToolbarTextBox();
			EFY6().mcUQ(Client.KF3R().FileNew);
			EFY6().mcUQ(Client.KF3R().FileNewWidgetLibrary);
			EFY6().mcUQ(Client.KF3R().FileOpen);
			EFY6().mcUQ(Client.KF3R().FileSave);
			EFY6().mcUQ(Client.KF3R().Cut);
			EFY6().mcUQ(Client.KF3R().Copy);
			EFY6().mcUQ(Client.KF3R().Paste);
			EFY6().mcUQ(Client.KF3R().Undo);
			EFY6().mcUQ(Client.KF3R().Redo);
			// Texts, keys and icons are matched by position against the commands available from
			// jcUw().
			irkX.erkf standardToolbar = irkX.erkf.lcLH(DfF.nf1.i2JE(fraD.xraI.qESJ(21830)), standardToolbarTexts, EFY6().jcUw(), standardToolbarKeys, standardToolbarIcons, null);
			standardToolbar.GchG(1);
			// Nchg receives 0 here, 1 for the secondary toolbar and 6 for the team toolbar.
			standardToolbar.Nchg(0);
			EFY6().ncUZ(standardToolbar);
			irkX.erkf secondaryToolbar = irkX.erkf.lcLH(DfF.nf1.i2JE(fraD.xraI.qESJ(21842)), secondaryToolbarTexts, EFY6().jcUw(), secondaryToolbarKeys, secondaryToolbarIcons, null);
			// Without a culture file for the current thread culture, the keyed item is hidden.
			// DcQm can return null, hence the guard.
			if (!CultureFileExists)
			{
				urkG.hrkq item = secondaryToolbar.DcQm(fraD.xraI.qESJ(21858));
				if (item != null)
				{
					item.Visible = false;
				}
			}
			secondaryToolbar.GchG(1);
			secondaryToolbar.Nchg(1);
			EFY6().ncUZ(secondaryToolbar);
			EFY6().mcUQ(Client.KF3R().CheckInTeamProject);
			EFY6().mcUQ(Client.KF3R().UpdateTeamProject);
			irkX.erkf teamToolbar = irkX.erkf.lcLH(DfF.nf1.i2JE(fraD.xraI.qESJ(21882)), teamToolbarTexts, EFY6().jcUw(), teamToolbarKeys, teamToolbarIcons, null);
			teamToolbar.GchG(1);
			teamToolbar.Nchg(6);
			EFY6().ncUZ(teamToolbar);
			// The share toolbar comes from a command list through tcLV rather than from parallel
			// text, key and icon arrays.
			List<DrkD.irkI> shareCommands = new List<DrkD.irkI>();
			shareCommands.Add(Client.KF3R().PreviewPrototype);
			shareCommands.Add(Client.KF3R().ValdeRo);
			shareCommands.Add(Client.KF3R().PublishOptions);
			EFY6().ncUZ(irkX.erkf.tcLV(DfF.nf1.i2JE(fraD.xraI.qESJ(21894)), shareCommands, 1, 3));
			// Edit commands start with fchP(false). They are not revisited here, so later
			// selection or clipboard handling elsewhere must change them.
			Client.KF3R().Cut.fchP(false);
			Client.KF3R().Copy.fchP(false);
			Client.KF3R().Paste.fchP(false);
			Client.KF3R().Delete.fchP(false);
			Client.KF3R().SelectAll.fchP(false);
			Client.KF3R().Undo.fchP(false);
			Client.KF3R().Redo.fchP(false);
			// UpdateAboutItem below reaches UpdateTeamCommands, which passes Team.NqnW() to fchP
			// for these six team commands, so the values set here last only until that call.
			Client.KF3R().TeamProjectManager.fchP(false);
			Client.KF3R().TeamGetHistoryBrowser.fchP(false);
			Client.KF3R().TeamInviteUsers.fchP(true);
			Client.KF3R().TeamRepointProject.fchP(true);
			Client.KF3R().CheckOutTeamProject.fchP(false);
			Client.KF3R().UndoCheckOutTeamProject.fchP(false);
			UpdateAboutItem();
			// OnClientClosed unsubscribes the same method through sn9N.
			arKb.wrKV.dn9b(new EventHandler(OnProductInfoChanged));
			StartTimers();
		}

		private void OnProductInfoChanged(object sender, EventArgs e)
		{
			UpdateAboutItem();
		}

		/// <summary>
		/// Refreshes the about text and also reruns the team menu visibility rules, so a product
		/// info change reaches both.
		/// </summary>
		private void UpdateAboutItem()
		{
			aboutMenuItem.Text = Sf7.Kf5.m2J4(Quaratia.Platform.Configuration.Configurations.AppendVersion(false, false));
			UpdateTeamMenuVisibility();
		}

		private void AddToolbarTextBox()
		{
			// A text box wrapped in a command, registered through mcUQ and then added as a
			// separator item carrying the same key.
			BrhE.prhT textBox = new BrhE.prhT("", 175);
			textBox.ShowBorder = true;
			DrkD.irkI command = new DrkD.irkI(fraD.xraI.qESJ(21912), textBox, null, null, null, null);
			EFY6().mcUQ(command);
			zrkd.Separator item = zrkd.Separator.Create(fraD.xraI.qESJ(21912), command, 1);
			EFY6().gcUW(item);
		}

		private void OnShowPanel(object sender, EventArgs e)
		{
			xeq.peu.gYn().QFEZ(Client);
		}

		private void OnSignInStateChanged(object sender, T7w.F7W e)
		{
			// Null or 0 refreshes the sign-out command. Any other state value leaves it as is.
			int? state = e.NqT2();
			if (state.HasValue && state.Value != 0)
			{
				return;
			}
			// The shared sign-out command gets fchP with the current logged-in state.
			Wrkl.irkj.SignOutValdeRo.fchP(n7l.f7j.OqZV().IsLoggedIn());
		}

		/// <summary>
		/// Keeps JdS from writing items into a command that has been removed.
		/// </summary>
		private void OnRecentFileCommandRemoved(object sender, C5a.j5B<DrkD.irkI> e)
		{
			recentFileCommands.Remove(e.Value);
		}

		/// <summary>
		/// Each access calls Client.MF3x() again, so it follows whatever document the client
		/// currently holds.
		/// </summary>
		private gD8.eDa Document
		{
			get
			{
				return Client.MF3x();
			}
		}

		private gD8.eDa.tFx Team
		{
			get
			{
				return Client.MF3x().Team;
			}
		}

		/// <summary>
		/// Subscriptions are made before CreateToolbars and before the base call. They bind to the
		/// document and team objects current at this moment.
		/// </summary>
		protected override void vFY2(EventArgs e)
		{
			Client.Load += new EventHandler(OnClientLoad);
			Client.BeforeClose += new EventHandler<f5i.F5X>(OnClientBeforeClose);
			Client.Closed += new EventHandler(OnClientClosed);
			Client.pF31(new EventHandler(OnClientNotification));
			Document.NgK6(new EventHandler(OnDocumentSaved));
			Document.DocumentChanged += new EventHandler<C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(OnDocumentChanged);
			Document.agKQ(new EventHandler(OnDocumentFileNameChanged));
			Team.Aqn0(new EventHandler(OnTeamStateChanged));
			Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(OnSyncOuterObject));
			Client.MFK2(new EventHandler(OnSelectedObjectChanged));
			CreateToolbars();
			base.vFY2(e);
		}

		private void OnDocumentFileNameChanged(object sender, EventArgs e)
		{
			UpdateCurrentFile();
		}

		/// <summary>
		/// Decides which file copies are named after and feeds the recent list.
		/// </summary>
		private void UpdateCurrentFile()
		{
			string fileName = Document.FileName;
			// If Y2qf rejects the name, or the name equals Client.RF3W() or Client.iF3H(),
			// CurrentFile falls back to RF3W() and nothing is added to the recent list.
			if (!hUM.aUs.Y2qf(fileName) || !(fileName != Client.RF3W()) || !(fileName != Client.iF3H()))
			{
				CurrentFile = new FileInfo(Client.RF3W());
				return;
			}
			AddRecentFile(fileName);
			CurrentFile = new FileInfo(fileName);
		}

		/// <summary>
		/// Refreshes team command states, then restarts the timers with the current auto-save
		/// interval through fFYz.
		/// </summary>
		private void OnTeamStateChanged(object sender, EventArgs e)
		{
			UpdateTeamCommands();
			fFYz();
		}

		private void OnSyncOuterObject(object sender, EventArgs e)
		{
			// PrototypeOnePage gets true only when an object is selected and its node's fnrt()
			// equals the same string that OnQuickPublish requires.
			DrkD.irkI prototypeOnePage = Client.KF3R().PrototypeOnePage;
			bool enabled;
			if (MryA.pryg.op_Inequality((object)Client.sFYo(), (object)null))
			{
				enabled = Client.bF35().UnOh(Client.sFYo().PFVq()).fnrt() == fraD.xraI.qESJ(13500);
			}
			else
			{
				enabled = false;
			}
			prototypeOnePage.fchP(enabled);
			UpdateOuterObjectMenuTexts();
			UpdateTeamOuterObjectCommands();
		}

		private void OnSelectedObjectChanged(object sender, EventArgs e)
		{
			UpdateOuterObjectMenuTexts();
		}

		/// <summary>
		/// Both items are looked up by key in UcUV()[0]. File menu is the first menu CreateMenus
		/// passes to VcUT.
		/// </summary>
		private void UpdateOuterObjectMenuTexts()
		{
			urkG.hrkq printItem = EFY6().UcUV()[0].DcQm(fraD.xraI.qESJ(21974));
			urkG.hrkq exportItem = EFY6().UcUV()[0].DcQm(fraD.xraI.qESJ(22010));
			// With no selection, both object commands get fchP(false) and revert to generic texts.
			if (!MryA.pryg.op_Inequality((object)Client.sFYo(), (object)null))
			{
				Client.KF3R().PrintOuterObject.fchP(false);
				Client.KF3R().ExportToImageOuterObject.fchP(false);
				printItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(22152));
				exportItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(22172));
				return;
			}
			Client.KF3R().PrintOuterObject.fchP(true);
			Client.KF3R().ExportToImageOuterObject.fchP(true);
			string text = "";
			// A page contributes its own name. A master contributes its name plus the jnjj() of
			// its node between two fixed strings. Any other selected type leaves the text empty.
			E92.f9C page = (object)Client.sFYo() as E92.f9C;
			if ((object)page != null)
			{
				text = page.Name;
			}
			else
			{
				E9l.U9j master = (object)Client.sFYo() as E9l.U9j;
				if ((object)master != null)
				{
					text = string.Concat(master.Name, fraD.xraI.qESJ(22062), Client.bF35().UnOh(master.TngZ().PFVq()).jnjj(), fraD.xraI.qESJ(22070));
				}
			}
			// The text passes through hUM.aUs.First with 50 before it is formatted into both item
			// labels.
			text = hUM.aUs.First(text, 50);
			printItem.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22076), new object[1] { text });
			exportItem.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22104), new object[1] { text });
		}

		/// <summary>
		/// Updates labels and states of the five selection-level team commands from the team status
		/// of the page returned by l2OV.
		/// </summary>
		private void UpdateTeamOuterObjectCommands()
		{
			DrkD.irkI updateOuterObject = Client.KF3R().UpdateOuterObject;
			DrkD.irkI commitOuterObject = Client.KF3R().CommitOuterObject;
			DrkD.irkI checkInOuterObject = Client.KF3R().CheckInOuterObject;
			DrkD.irkI checkOutOuterObject = Client.KF3R().CheckOutOuterObject;
			DrkD.irkI undoCheckOutOuterObject = Client.KF3R().UndoCheckOutOuterObject;
			E92.f9C page = SoF.ClientModelExtensions.l2OV(Client);
			// All three must hold: the document is a team project, something is selected and a
			// page is found. Otherwise all five commands get false below.
			if (Client.MF3x().Team.NqnW() && !MryA.pryg.op_Equality((object)Client.sFYo(), (object)null) && !SzW.rz2.op_Equality((object)page, (object)null))
			{
				// Index 4 must keep pointing at the team menu. In CreateMenus it is the fifth menu
				// passed to VcUT.
				erkJ.MenuItem teamMenu = EFY6().UcUV()[4];
				otd.Pt3 status = Client.MF3x().Team.pqqo(page.PFVq());
				string text = hUM.aUs.e2qh(Client.bF35().UnOh(page.PFVq()).jnjj(), 13, false);
				// Items 9 to 13 are UpdateOuterObject, CommitOuterObject, CheckOutOuterObject,
				// CheckInOuterObject and UndoCheckOutOuterObject in the team menu array.
				// Reordering that array sends these labels to the wrong items.
				teamMenu.WcQz()[9].Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22212), new object[1] { text });
				teamMenu.WcQz()[10].Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22288), new object[1] { text });
				teamMenu.WcQz()[12].Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22362), new object[1] { text });
				teamMenu.WcQz()[11].Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22392), new object[1] { text });
				teamMenu.WcQz()[13].Text = DfF.nf1.K2JI(fraD.xraI.qESJ(22424), new object[1] { text });
				// Each command's value comes from its own status flag for the page's id.
				updateOuterObject.fchP(status.ogPO());
				checkOutOuterObject.fchP(status.ggZC());
				undoCheckOutOuterObject.fchP(status.sgZt());
				checkInOuterObject.fchP(status.rgPr());
				commitOuterObject.fchP(status.MgZB());
				return;
			}
			updateOuterObject.fchP(false);
			commitOuterObject.fchP(false);
			checkInOuterObject.fchP(false);
			checkOutOuterObject.fchP(false);
			undoCheckOutOuterObject.fchP(false);
		}

		private void UpdateTeamCommands()
		{
			// Everything below derives from whether the document is a team project.
			bool flag = Client.MF3x().Team.NqnW();
			Client.KF3R().UpdateTeamProject.fchP(flag);
			Client.KF3R().CommitTeamProject.fchP(flag);
			Client.KF3R().CheckInTeamProject.fchP(flag);
			Client.KF3R().CheckOutTeamProject.fchP(flag);
			Client.KF3R().UndoCheckOutTeamProject.fchP(flag);
			Client.KF3R().FileExportTeamProject.fchP(flag);
			// Add-to-team and Save As get true only outside team projects and when CF3A() is
			// non-null. For an open team project both get false and convert-to-current-version
			// also gets false.
			Client.KF3R().AddTeamProject.fchP(!flag && Client.CF3A() != null);
			Client.KF3R().TeamProjectManager.fchP(flag);
			Client.KF3R().TeamGetHistoryBrowser.fchP(flag);
			Client.KF3R().TeamInviteUsers.fchP(flag);
			Client.KF3R().TeamRepointProject.fchP(flag);
			Client.KF3R().FileSaveAs.fchP(!flag && Client.CF3A() != null);
			Client.KF3R().FileConvertToCurrentVersion.fchP(!flag);
		}

		private void OnClientLoad(object sender, EventArgs e)
		{
			fFYz();
		}

		/// <summary>
		/// Timers stop first so no auto-save tick fires during the save prompt.
		/// </summary>
		private void OnClientBeforeClose(object sender, f5i.F5X e)
		{
			StopTimers();
			Client.CommitOuterObject(true);
			// yFYt returns false on Cancel or when the Yes path's save fails. The close is then
			// vetoed through nq3w(true) and the timers resume.
			if (!yFYt())
			{
				e.nq3w(true);
				ResumeTimers();
				return;
			}
			// Copied to a local before the null check so the same instance is both checked and
			// cancelled.
			AutoSaveTask task = autoSaveTask;
			if (task != null)
			{
				task.Cancel();
			}
		}

		/// <summary>
		/// Tears down what vFY2 and CreateToolbars set up. After this the timer fields are null.
		/// </summary>
		private void OnClientClosed(object sender, EventArgs e)
		{
			arKb.wrKV.sn9N(new EventHandler(OnProductInfoChanged));
			gD8.eDa.tFx team = Team;
			if (team != null)
			{
				team.XqqZ();
			}
			autoSaveTimer.Dispose();
			autoSaveTimer = null;
			activityTimer.Dispose();
			activityTimer = null;
			if (Client.KF3R() != null)
			{
				// Drops this client's recent-file command from the shared list so JdS stops
				// writing to it.
				recentFileCommands.Remove(Client.KF3R().FileRecent);
			}
		}

		private void OnClientNotification(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empties the shared list and persists the empty state. It then fills the recent menu
		/// either by reading the store back in debug mode or with a placeholder built from a
		/// localized string, which OnOpenRecentFile refuses to open.
		/// </summary>
		private void ClearRecentFiles(object sender, EventArgs e)
		{
			IEnumerable<string> items;
			recentFiles.Clear();
			n7l.f7j.fqTA(recentFiles, 10);
			if (OXk.DebugSettings.N2dB())
			{
				items = n7l.f7j.wqTk(10);
			}
			else
			{
				items = FHt.jHD.r2eW<string>(DfF.nf1.i2JE(fraD.xraI.qESJ(16122)));
			}
			JdS(items);
		}

		/// <summary>
		/// Moves or inserts a path at the front of the shared recent list, persists it and
		/// refreshes every recent-file command.
		/// </summary>
		private void AddRecentFile(string path)
		{
			if (path.Trim().Length == 0)
			{
				return;
			}
			// The guards test the document's own file name, not path. A document named RF3W() or
			// the CFRU().SFsy() path is never recorded.
			if (Client.MF3x().FileName.Equals(Client.RF3W()))
			{
				return;
			}
			if (Client.MF3x().FileName.Equals(B7o.O78.jq5V().CFRU().SFsy()))
			{
				return;
			}
			string fullPath;
			try
			{
				// CF7M resolves the path. If it throws, the raw path is stored.
				fullPath = B7o.O78.jq5V().CF7M(path);
			}
			catch
			{
				fullPath = path;
			}
			string filenameToLower = fullPath.ToLower();
			// The match ignores case. With the list [a, b, c], adding B removes b at index 1 and
			// yields [B, a, c].
			int index = recentFiles.FindIndex(0, name => filenameToLower.Equals(name.ToLower()));
			if (index >= 0)
			{
				recentFiles.RemoveAt(index);
			}
			else if (recentFiles.Count == 10)
			{
				recentFiles.RemoveAt(9);
			}
			recentFiles.Insert(0, fullPath);
			n7l.f7j.fqTA(recentFiles, 10);
			JdS(recentFiles);
		}

		/// <summary>
		/// One array is built and assigned to every registered command. Each command's Info must be
		/// a drhn.Xrhx or the cast throws.
		/// </summary>
		public static void JdS(IEnumerable<string> files)
		{
			string[] items = FHt.jHD.T2ep<string>(files);
			foreach (DrkD.irkI command in recentFileCommands)
			{
				((drhn.Xrhx)(object)command.Info).Items = items;
			}
		}

		private void OnDocumentSaved(object sender, EventArgs e)
		{
			// Saves that land on the RF3W() file are kept out of the recent list.
			if (new FileInfo(Client.RF3W()).FullName != Client.MF3x().FileName)
			{
				AddRecentFile(Client.MF3x().FileName);
			}
		}

		/// <summary>
		/// UpdateCurrentFile runs first so the backup below is named after the new file.
		/// </summary>
		private void OnDocumentChanged(object sender, C5a.j5B<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
		{
			UpdateCurrentFile();
			// For any change except New, tracking of earlier copies is dropped (the files stay on
			// disk) and a backup of the file is taken. A new document gets no backup.
			if (e.Value != Quaratia.DocumentModel.Saving.DocumentChangeAction.New)
			{
				ClearAutoSaveFiles();
				CreateBackup();
			}
			UpdateTeamCommands();
			UpdateStyleMenus();
		}

		/// <summary>
		/// Sets print and export item texts and the page style command for standard documents and
		/// widget libraries. Other document types leave them unchanged.
		/// </summary>
		private void UpdateStyleMenus()
		{
			Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType = R2Ow();
			if (documentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard)
			{
				urkG.hrkq printItem = EFY6().GcUm(fraD.xraI.qESJ(22466));
				zXg.RXS.o2du(printItem, fraD.xraI.qESJ(22496));
				printItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(22526));
				urkG.hrkq exportItem = EFY6().GcUm(fraD.xraI.qESJ(22548));
				zXg.RXS.o2du(exportItem, fraD.xraI.qESJ(22594));
				exportItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(22636));
				Client.KF3R().PageStyleDialog.fchP(true);
			}
			else if (documentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				urkG.hrkq printItem = EFY6().GcUm(fraD.xraI.qESJ(22466));
				zXg.RXS.o2du(printItem, fraD.xraI.qESJ(22496));
				printItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(22698));
				urkG.hrkq exportItem = EFY6().GcUm(fraD.xraI.qESJ(22548));
				zXg.RXS.o2du(exportItem, fraD.xraI.qESJ(22594));
				exportItem.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(22744));
				Client.KF3R().PageStyleDialog.fchP(false);
			}
		}

		private void OnShowToolWindow(object sender, EventArgs e)
		{
			xeq.peu.gYn().GFEU(new O4K.f4N());
		}

		private void OnShowAccountPage(object sender, EventArgs e)
		{
			aQn.sQx.kGwi(n7l.f7j.OqZV(), false, true, false);
		}

		private void OnReservedCommand(object sender, EventArgs e)
		{
		}

		public Guid NAq()
		{
			// Guid.Empty when nothing is selected. The selection-based team handlers pass this
			// value as they get it.
			MryA.pryg selected = Client.sFYo();
			if ((object)selected != null)
			{
				return selected.PFVq();
			}
			return Guid.Empty;
		}

		/// <summary>
		/// Returns true when closing may proceed. When oF3m() is false there is nothing to ask.
		/// </summary>
		public bool yFYt()
		{
			if (!Client.oF3m())
			{
				return true;
			}
			((s2d.o23)Client.CF3A()).BringToFront();
			string message;
			// The prompt names the file only when it already exists on disk. Otherwise a generic
			// message is used.
			if (File.Exists(Client.MF3x().FileName))
			{
				message = string.Concat(fraD.xraI.qESJ(22902), Path.GetFileName(Client.MF3x().FileName), fraD.xraI.qESJ(22952));
			}
			else
			{
				message = fraD.xraI.qESJ(22810);
			}
			Quaratia.Platform.AxDialogResult result = B7o.O78.pq5K(DfF.nf1.i2JE(message), null);
			if (result == Quaratia.Platform.AxDialogResult.Cancel)
			{
				return false;
			}
			// Yes returns the result of SaveDocument. Any answer other than Cancel or Yes returns
			// true without saving.
			if (result == Quaratia.Platform.AxDialogResult.Yes)
			{
				return SaveDocument();
			}
			return true;
		}

		private BNr.nNy FirstPlugin
		{
			get
			{
				// Uses as, so a first plugin of another type gives null.
				return (object)Client.hF34()[0] as BNr.nNy;
			}
		}

		private sQP.HQ4 Editor
		{
			get
			{
				return (sQP.HQ4)Client.DiagramEditor;
			}
		}

		private static bool CultureFileExists
		{
			get
			{
				// The path is aFs5() joined with a fixed folder and a file named after the current
				// thread culture, such as one starting with en-US. It is re-checked on every
				// access.
				return File.Exists(Path.Combine(B7o.O78.Dq5B().aFs5(), fraD.xraI.qESJ(22958), System.Threading.Thread.CurrentThread.CurrentCulture.Name + fraD.xraI.qESJ(22970)));
			}
		}

		/// <summary>
		/// Picks a file through VO6t, asks for confirmation, then opens it through the given
		/// client.
		/// </summary>
		public static bool ldA(object client, object key, string path = null, Quaratia.Platform.ShortcutFileType type = Quaratia.Platform.ShortcutFileType.Unknown)
		{
			string fileName = wZK.cZN.VO6t(client, path, key, type);
			// Evaluated before the null check, so the save prompt from yFYt can appear even when
			// no file name comes back.
			bool canClose = ((doC.coO)client).mF3E() == null || ((doC.coO)client).mF3E().yFYt();
			if (fileName == null)
			{
				return false;
			}
			if (!B7o.O78.Pq5o(DfF.nf1.K2JI(fraD.xraI.qESJ(22982), new object[1] { fileName }), DfF.nf1.i2JE(fraD.xraI.qESJ(23072))))
			{
				return false;
			}
			// The non-short-circuit OR evaluates cFAh() unconditionally. The method returns false
			// only when both cFAh() and canClose are false.
			if (!(B7o.O78.Information.cFAh() | canClose))
			{
				return false;
			}
			((doC.coO)client).OpenDocument(fileName, false);
			return true;
		}

		/// <summary>
		/// Public entry point that runs the same close confirmation as the menu commands before
		/// opening.
		/// </summary>
		public bool XFYG(string fileName)
		{
			if (ConfirmCloseDocument())
			{
				OpenDocument(fileName);
				return true;
			}
			return false;
		}

		public bool XFYq(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType)
		{
			if (ConfirmCloseDocument())
			{
				Client.hFYu(documentType, false);
				return true;
			}
			return false;
		}

		public void wA1(EventHandler<f5i.F5X> handler)
		{
			newDocumentHandlers.Add(handler, true);
		}

		public void SAu(EventHandler<f5i.F5X> handler)
		{
			newDocumentHandlers.Remove(handler);
		}

		private void RaiseNewDocument(f5i.F5X e)
		{
			newDocumentHandlers.Raise(this, e);
		}

		/// <summary>
		/// Handlers raised first can stop the command through the F5X flag. Otherwise the current
		/// document must be released before a standard document is created.
		/// </summary>
		private void OnFileNew(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseNewDocument(args);
			if (args.Xq3W())
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				Client.hFYu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
			}
		}

		private void OnFileNewWidgetLibrary(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseNewDocument(args);
			if (args.Xq3W())
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				Client.hFYu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, false);
			}
		}

		public void rAR(EventHandler<f5i.F5X> handler)
		{
			newTeamDocumentHandlers.Add(handler, true);
		}

		public void QAi(EventHandler<f5i.F5X> handler)
		{
			newTeamDocumentHandlers.Remove(handler);
		}

		private void RaiseNewTeamDocument(f5i.F5X e)
		{
			newTeamDocumentHandlers.Raise(this, e);
		}

		private void OnFileNewTeamProject(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseNewTeamDocument(args);
			if (args.Xq3W())
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				// sO6m produces the path of the new team project. Null or empty means nothing to
				// open.
				string text = wZK.cZN.sO6m(Client, Quaratia.Platform.ShortcutFileType.TeamRp);
				if (!string.IsNullOrEmpty(text))
				{
					Client.OpenDocument(text, false);
				}
			}
		}

		private void OnFileNewTeamLibrary(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseNewTeamDocument(args);
			if (args.Xq3W())
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				string text = wZK.cZN.sO6m(Client, Quaratia.Platform.ShortcutFileType.TeamLib);
				if (!string.IsNullOrEmpty(text))
				{
					Client.OpenDocument(text, false);
				}
			}
		}

		public void PAF(EventHandler<f5i.F5X> handler)
		{
			getTeamProjectHandlers.Add(handler, true);
		}

		public void TAS(EventHandler<f5i.F5X> handler)
		{
			getTeamProjectHandlers.Remove(handler);
		}

		private void RaiseGetTeamProject(f5i.F5X e)
		{
			getTeamProjectHandlers.Raise(this, e);
		}

		/// <summary>
		/// Same flow as OnGetTeamProject, preceded by the get-team-project handlers. The prompt is
		/// skipped when tqy7().cFAh() is true.
		/// </summary>
		private void OnFileGetTeamProject(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseGetTeamProject(args);
			if (args.Xq3W())
			{
				return;
			}
			Client.CommitOuterObject(true);
			if (!B7o.O78.tqy7().cFAh() && !yFYt())
			{
				return;
			}
			string text = wZK.cZN.GetTeamProject(Client);
			if (!string.IsNullOrEmpty(text))
			{
				// Passes true where the other open paths in this file pass false.
				Client.OpenDocument(text, true);
			}
		}

		private void OnOpenTeamShortcut(object sender, EventArgs e)
		{
			gD8.eDa.tFx team = Client.MF3x().Team;
			doC.coO client = Client;
			string key = fraD.xraI.qESJ(23094);
			// With no team project, the shortcut type is Unknown.
			ttG.qtq project = team.Dqnm();
			Quaratia.Platform.ShortcutFileType type;
			if ((object)project == null)
			{
				type = Quaratia.Platform.ShortcutFileType.Unknown;
			}
			else
			{
				type = project.MgZy();
			}
			ldA(client, key, null, type);
		}

		public void fAy(EventHandler<f5i.F5X> handler)
		{
			openDocumentHandlers.Add(handler, true);
		}

		public void xAJ(EventHandler<f5i.F5X> handler)
		{
			openDocumentHandlers.Remove(handler);
		}

		private void RaiseOpenDocument(f5i.F5X e)
		{
			openDocumentHandlers.Raise(this, e);
		}

		private void OnFileOpen(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseOpenDocument(args);
			if (args.Xq3W())
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				OpenDocument();
			}
		}

		/// <summary>
		/// Opens the file held in the sender command's Value, which must be a string. The
		/// open-document handlers are not raised.
		/// </summary>
		private void OnOpenFileCommand(object sender, EventArgs e)
		{
			if (ConfirmCloseDocument())
			{
				OpenDocument((string)((Quaratia.Commands.Command)sender).Value);
			}
		}

		/// <summary>
		/// Commits pending edits. When Information.cFAh() is true no prompt is shown and true is
		/// returned.
		/// </summary>
		private bool ConfirmCloseDocument()
		{
			Client.CommitOuterObject(true);
			if (!B7o.O78.Information.cFAh())
			{
				return yFYt();
			}
			return true;
		}

		private void OpenDocument()
		{
			Wrhm.Brhp dialog = new Wrhm.Brhp();
			// The filter array holds label and pattern pairs: five pairs with team projects
			// allowed, otherwise four with different patterns.
			if (Quaratia.Platform.Configuration.Configurations.AllowTeamProjects)
			{
				dialog.gcbb(new string[10]
				{
					DfF.nf1.i2JE(fraD.xraI.qESJ(23112)),
					Gfg.FileHelper.y2Rb,
					DfF.nf1.i2JE(fraD.xraI.qESJ(9026)),
					Gfg.FileHelper.J2RN,
					DfF.nf1.i2JE(fraD.xraI.qESJ(23152)),
					Gfg.FileHelper.p2RC,
					DfF.nf1.i2JE(fraD.xraI.qESJ(23192)),
					Gfg.FileHelper.L2R8,
					DfF.nf1.i2JE(fraD.xraI.qESJ(23240)),
					Gfg.FileHelper.N2Rt
				});
			}
			else
			{
				dialog.gcbb(new string[8]
				{
					DfF.nf1.i2JE(fraD.xraI.qESJ(23112)),
					Gfg.FileHelper.O2RB,
					DfF.nf1.i2JE(fraD.xraI.qESJ(9026)),
					Gfg.FileHelper.J2RN,
					DfF.nf1.i2JE(fraD.xraI.qESJ(23152)),
					Gfg.FileHelper.J2R0,
					DfF.nf1.i2JE(fraD.xraI.qESJ(23240)),
					Gfg.FileHelper.N2Rt
				});
			}
			if (B7o.O78.jq5V().oFRz(dialog) == Quaratia.Platform.AxDialogResult.OK)
			{
				OpenDocument(dialog.FileName);
			}
		}

		private void OpenDocument(string filename)
		{
			// Status messages bracket the open.
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(23280)));
			Client.OpenDocument(filename, false);
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(23304)));
		}

		private void OnFileSave(object sender, EventArgs e)
		{
			SaveDocument();
		}

		/// <summary>
		/// Returns true when the save path completes and false only when a Save As dialog on the
		/// first two paths is cancelled.
		/// </summary>
		private bool SaveDocument()
		{
			Platform.Versioning.VersionNumber currentVersion = xiV.HiK.V29b();
			Platform.Versioning.VersionNumber documentVersion = Client.MF3x().CurrentSaveVersion;
			// A null document version is replaced by the current one before comparing.
			if ((object)documentVersion == null)
			{
				documentVersion = xiV.HiK.V29b();
			}
			// When q2g9 gives 3 or more, the user is told the current major version and Save As
			// opens without the old file name.
			if (currentVersion.q2g9(documentVersion) >= 3)
			{
				B7o.O78.oq5W(DfF.nf1.K2JI(fraD.xraI.qESJ(23340), new object[1] { (object)xiV.HiK.V29b().Major }), DfF.nf1.i2JE(fraD.xraI.qESJ(23540)));
				return SaveDocumentAs(false);
			}
			// An unnamed or temporary document always goes to Save As with the name kept.
			if (Client.MF3x().FileName.Length <= 0 || Client.MF3x().IsTemporary)
			{
				return SaveDocumentAs(true);
			}
			Client.CommitOuterObject(true);
			FileInfo file = new FileInfo(Client.MF3x().FileName);
			// File names accepted by h2Rk are refused for direct save and redirected to Save As.
			if (Gfg.FileHelper.h2Rk(file.Name))
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(23586)));
				return SaveDocumentAs(true);
			}
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(23752)));
			// A cursor is set through AFRi for the save and reset to Default at the end.
			B7o.O78.jq5V().AFRi(srkn.frkx.Ac9q());
			// A vanished file or one flagged by LqyM gets a message and Save As. The Save As
			// result is ignored here and the method still returns true.
			if (!file.Exists)
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(23774)));
				SaveDocumentAs(true);
			}
			else if (i7U.c7J.LqyM(file))
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(23890)));
				SaveDocumentAs(true);
			}
			else
			{
				Client.MF3x().Save();
			}
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(24016)));
			B7o.O78.jq5V().AFRi(srkn.frkx.Default);
			return true;
		}

		private void ShowStatus(string message)
		{
		}

		/// <summary>
		/// Returns false only when the dialog is cancelled. After the dialog is accepted it returns
		/// true even if the write fails.
		/// </summary>
		private bool SaveDocumentAs(bool keepFileName = true)
		{
			prhM.Yrhs dialog = new prhM.Yrhs();
			Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType = Client.bF35().DocumentType;
			gD8.eDa document = Client.MF3x();
			// Exceptions while seeding the dialog, such as a path without a directory, are ignored
			// and the dialog opens with its defaults.
			try
			{
				if (document.FileName.Length > 0 && !document.IsTemporary)
				{
					FileInfo file = new FileInfo(document.FileName);
					dialog.lcNE(file.Directory.FullName);
					if (keepFileName)
					{
						dialog.FileName = file.Name;
					}
				}
				else
				{
					dialog.lcNE(Gei.deX.FYM(documentType));
				}
			}
			catch
			{
			}
			// Widget libraries always start in the default library folder, which is created if
			// missing. This overrides any folder chosen above.
			if (documentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
			{
				string libraryPath = B76.u7H.DefaultLibraryPath;
				if (!Directory.Exists(libraryPath))
				{
					Directory.CreateDirectory(libraryPath);
				}
				dialog.lcNE(libraryPath);
				dialog.gcbb(new string[2]
				{
					DfF.nf1.i2JE(fraD.xraI.qESJ(24050)),
					fraD.xraI.qESJ(24098)
				});
				dialog.LcNR(fraD.xraI.qESJ(24116));
			}
			else
			{
				dialog.gcbb(new string[2]
				{
					DfF.nf1.i2JE(fraD.xraI.qESJ(9026)),
					fraD.xraI.qESJ(24130)
				});
				dialog.LcNR(fraD.xraI.qESJ(24142));
			}
			if (B7o.O78.jq5V().oFRz(dialog) != Quaratia.Platform.AxDialogResult.OK)
			{
				return false;
			}
			// Stores the chosen folder per document type, the same store that seeds the dialog for
			// unnamed documents.
			Gei.deX.bYa(Client.bF35().DocumentType, Gfg.FileHelper.Folder(dialog.FileName));
			Client.CommitOuterObject(true);
			// Timers stop and copy tracking is reset so no auto-save runs against the old name
			// during the write.
			StopTimers();
			ClearAutoSaveFiles();
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(23752)));
			// On success CurrentFile follows the new name and a first backup is taken under it.
			if (document.SaveAs(dialog.FileName, out string error))
			{
				ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(24016)));
				CurrentFile = new FileInfo(document.FileName);
				CreateBackup();
			}
			else
			{
				ShowStatus("");
				B7o.O78.fq5Z(error, null);
			}
			ResumeTimers();
			return true;
		}

		private void OnFileSaveAs(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			SaveDocumentAs(true);
			// Restarts the timers with the current interval.
			fFYz();
		}

		private void OnFileConvertToCurrentVersion(object sender, EventArgs e)
		{
			Client.qFK5(Client.MF3x());
		}

		/// <summary>
		/// Loads a second document from disk and opens a comparison between it and the current one.
		/// </summary>
		private void OnCompareWithFile(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			// The current document is marked clean after committing pending edits and before the
			// file dialog opens.
			Client.MF3x().MarkClean();
			Wrhm.Brhp dialog = new Wrhm.Brhp();
			dialog.gcbb(new string[8]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(23112)),
				Gfg.FileHelper.y2Rb,
				DfF.nf1.i2JE(fraD.xraI.qESJ(9026)),
				Gfg.FileHelper.J2RN,
				DfF.nf1.i2JE(fraD.xraI.qESJ(23152)),
				Gfg.FileHelper.p2RC,
				DfF.nf1.i2JE(fraD.xraI.qESJ(23192)),
				Gfg.FileHelper.L2R8
			});
			if (dialog.ucbC() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			// Comparing a document with its own file is refused with a message.
			if (dialog.FileName.Equals(Client.MF3x().FileName))
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(24150)));
				return;
			}
			try
			{
				// A version check on the file header runs first. If reading the header throws, the
				// check is skipped and the full load below decides.
				if (!CheckVersionCompatible(gD8.eDa.ighU(dialog.FileName)))
				{
					return;
				}
			}
			catch (Exception)
			{
			}
			gD8.eDa other;
			try
			{
				other = new gD8.eDa();
				// The comparison copy is loaded without a file lock. Team files load through sqY6
				// and others through Load.
				other.UseFileLock = false;
				string error;
				if (Gfg.FileHelper.K2RJ(dialog.FileName))
				{
					other.Team.sqY6(dialog.FileName, out error, false);
				}
				else
				{
					other.Load(dialog.FileName, out error, true, Quaratia.IO.AccessMode.ReadWrite);
				}
				// A load error is shown, but the comparison goes on with whatever was loaded.
				if (!string.IsNullOrEmpty(error))
				{
					B7o.O78.fq5Z(error, null);
				}
				Platform.Versioning.VersionNumber version = other.CurrentSaveVersion;
				if (!CheckVersionCompatible(version))
				{
					return;
				}
				// A file older than U2mq is converted with qFK5 before comparing.
				if (Platform.Versioning.VersionNumber.op_LessThan((object)version, (object)xiV.HiK.U2mq))
				{
					Client.qFK5(other);
				}
			}
			catch
			{
				B7o.O78.fq5Z(DfF.nf1.i2JE(fraD.xraI.qESJ(24262)), DfF.nf1.i2JE(fraD.xraI.qESJ(24622)));
				return;
			}
			ihC.rhO compare = new ihC.rhO();
			compare.Client = Client;
			compare.Y7Fi(other);
			compare.R7FS(Client.MF3x());
			new uhi.dhX(compare, false).J7Nn();
		}

		/// <summary>
		/// Accepts only a file whose major version equals the current major. Older and newer files
		/// each get their own message.
		/// </summary>
		private static bool CheckVersionCompatible(object version)
		{
			// For example, a file at major 7 with the current at 8 gives -1 and the older message.
			// Major 9 gives 1 and the newer message. Only 0 passes.
			int difference = ((Platform.Versioning.VersionNumber)version).Major - xiV.HiK.V29b().Major;
			if (difference < 0)
			{
				B7o.O78.fq5Z(DfF.nf1.K2JI(fraD.xraI.qESJ(24650), new object[2]
				{
					((Platform.Versioning.VersionNumber)version).S2gs(3),
					xiV.HiK.V29b().S2gs(3)
				}), DfF.nf1.i2JE(fraD.xraI.qESJ(24910)));
				return false;
			}
			if (difference <= 0)
			{
				return true;
			}
			B7o.O78.fq5Z(DfF.nf1.K2JI(fraD.xraI.qESJ(24938), new object[2]
			{
				((Platform.Versioning.VersionNumber)version).S2gs(3),
				xiV.HiK.V29b().S2gs(3)
			}), DfF.nf1.i2JE(fraD.xraI.qESJ(24622)));
			return false;
		}

		private void OnReservedDocumentCommand(object sender, EventArgs e)
		{
		}

		private void OnShowHelpTopic(object sender, EventArgs e)
		{
			xeq.peu.gYn().JFEs(BT0.dTQ.Y7Py);
		}

		private void OnOpenFromLocation(object sender, EventArgs e)
		{
			// Y2qf must accept the returned name, otherwise nothing happens.
			string fileName = KsZ.MsB.UG3W("");
			if (!hUM.aUs.Y2qf(fileName))
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				OpenDocument(fileName);
			}
		}

		public void bAd(EventHandler<f5i.F5X> handler)
		{
			openRecentHandlers.Add(handler, true);
		}

		public void XAk(EventHandler<f5i.F5X> handler)
		{
			openRecentHandlers.Remove(handler);
		}

		private void RaiseOpenRecent(f5i.F5X e)
		{
			openRecentHandlers.Raise(this, e);
		}

		private void OnOpenRecentFile(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseOpenRecent(args);
			if (args.Xq3W())
			{
				return;
			}
			drhn.Xrhx item = (drhn.Xrhx)sender;
			// Refuses the placeholder entry that ClearRecentFiles puts into the menu.
			if (item.Value.Equals((object)DfF.nf1.i2JE(fraD.xraI.qESJ(16122))))
			{
				return;
			}
			if (ConfirmCloseDocument())
			{
				OpenDocument(item.Value.ToString());
			}
		}

		public void SA6(EventHandler<f5i.F5X> handler)
		{
			exitHandlers.Add(handler, true);
		}

		public void uAs(EventHandler<f5i.F5X> handler)
		{
			exitHandlers.Remove(handler);
		}

		private void RaiseExit(f5i.F5X e)
		{
			exitHandlers.Raise(this, e);
		}

		private void OnFileExit(object sender, EventArgs e)
		{
			f5i.F5X args = new f5i.F5X(false);
			RaiseExit(args);
			if (args.Xq3W())
			{
				return;
			}
			// Pending edits are committed before CloseClient, whose close handling runs
			// OnClientBeforeClose.
			Client.CommitOuterObject(true);
			Client.CloseClient();
		}

		private void OnShowHelp(object sender, EventArgs e)
		{
			xeq.peu.gYn().JFEs("");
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
			xeq.peu.gYn().OFE6(Client, Quaratia.Platform.FindReplaceMode.Search);
		}

		private void OnReplace(object sender, EventArgs e)
		{
			xeq.peu.gYn().OFE6(Client, Quaratia.Platform.FindReplaceMode.Replace);
		}

		private void OnSpellCheck(object sender, EventArgs e)
		{
			// Requires a diagram in the editor and a culture file. The spell check menu item is
			// created only when that file exists.
			if (!MryA.pryg.op_Inequality((object)Editor.Diagram, (object)null))
			{
				return;
			}
			if (!CultureFileExists)
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(25100)));
				return;
			}
			Client.DF3s();
			RSq.YSu dialog = new RSq.YSu();
			dialog.fjPb(FirstPlugin);
			// When DjPp() returns true, the dialog is not shown and UFYC is not called.
			if (dialog.DjPp())
			{
				return;
			}
			dialog.J7Nn();
			Client.UFYC(FirstPlugin);
		}

		private void OnShowDocumentDialog(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			new BTm.OTp(Client).J7Nn();
		}

		private void OnUtilityCommand(object sender, EventArgs e)
		{
			Vtz.utl.ygVt();
		}

		/// <summary>
		/// Async void: callers, including OnGenerateWithOptions, do not wait for VF3v, and its
		/// exceptions do not return to them.
		/// </summary>
		private async void OnGenerate(object sender, EventArgs e)
		{
			// When pqo reports on the sitemap's top-level children, a message is shown instead of
			// generating.
			if (FHt.jHD.pqo((object)Client.bF35().Sitemap.Tree.Children))
			{
				B7o.O78.bq5P(Sf7.Kf5.P2Jt);
				return;
			}
			await Client.VF3v();
		}

		private void OnGenerateWithOptions(object sender, EventArgs e)
		{
			if (new o4E.i4T(Client).J7Nn() == Quaratia.Platform.AxDialogResult.OK)
			{
				OnGenerate(null, null);
			}
		}

		private void OnShowDesignContextMenu(object sender, EventArgs e)
		{
			Client.ShowContextMenu(designContextMenu, ((qrk7.Erk5)sender).kcoq());
		}

		private void OnShowToolboxContextMenu(object sender, EventArgs e)
		{
			Client.ShowContextMenu(toolboxContextMenu, ((qrk7.Erk5)sender).kcoq());
		}

		private void OnPublish(object sender, EventArgs e)
		{
			vk3(Client, true);
		}

		/// <summary>
		/// Commits edits, then asks lxJ for options for the low-fidelity master. Generation runs
		/// only when lxJ returns true, and memory is force-collected either way.
		/// </summary>
		private void OnGenerateSpecification(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			if (yN4.LNE.lxJ(Client, Client.bF35().LoFidelityMasterId, out JLV.oLK options, false, null))
			{
				yN4.LNE.Generate(Client.MF3x(), options, Client);
			}
			MemoryManagement.MemoryCollector.ForceCollect();
		}

		private void OnShowAccountSettings(object sender, EventArgs e)
		{
			aQn.sQx.kGwi(n7l.f7j.OqZV(), false, false, false);
		}

		private void OnAccountAction(object sender, EventArgs e)
		{
			n7l.f7j.OqZV().ClearCredentials();
		}

		public static void Gkl(object sender, object e)
		{
			new xs0.EsQ().J7Nn();
		}

		private void OnShowSettingsDialog(object sender, EventArgs e)
		{
			new Ev1.Gvc().J7Nn();
		}

		private void OnPublishAlternate(object sender, EventArgs e)
		{
			vk3(Client, false);
		}

		/// <summary>
		/// A cancelled dialog does nothing. A Team publish type fires the commit-team-project
		/// command, and every other type goes to Yx4.
		/// </summary>
		public static void vk3(object client, bool option)
		{
			I45.V4F dialog = new I45.V4F((doC.coO)client, Guid.Empty, option, false);
			if (dialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if (dialog.AG2n() != Quaratia.Platform.WindowlessControls.PublishType.Team)
			{
				yN4.LNE.Yx4(dialog, client);
			}
			else
			{
				((doC.coO)client).KF3R().CommitTeamProject.Fire();
			}
		}

		/// <summary>
		/// Republishes the selected item to its last publish folder without a dialog. It falls back
		/// to the full publish dialog when that folder cannot be used.
		/// </summary>
		private void OnQuickPublish(object sender, EventArgs e)
		{
			if (MryA.pryg.op_Equality((object)Client.sFYo(), (object)null))
			{
				return;
			}
			MzC.xzO node = Client.bF35().UnOh(Client.sFYo().PFVq());
			// Same node-kind test that OnSyncOuterObject uses for PrototypeOnePage.
			if (node.fnrt() != fraD.xraI.qESJ(13500))
			{
				return;
			}
			Client.CommitOuterObject(true);
			K95.f9F package = (K95.f9F)(object)Client.MF3x().OpenDocument(node.PackageId, node.fnrt());
			XLx.eLb settings = (XLx.eLb)(object)yN4.LNE.pxS(Client, Client.bF35().HiFidelityMasterId);
			string folder = settings.dgvj();
			gD8.eDa.tFx team = Client.MF3x().Team;
			// Team projects copy two values from the team project into the settings. When the
			// package's status is neither MgZB nor PgZM and RgvO() holds, the alternate folder
			// from wgvq is used and JgvI(true) is recorded.
			if (team.NqnW())
			{
				settings.sgvY(team.Dqnm().wgZI());
				settings.dgv2(team.Dqnm().igZ1());
				otd.Pt3 status = team.pqqo(settings.PackageId);
				if (!status.MgZB() && !status.PgZM() && settings.RgvO())
				{
					folder = settings.wgvq();
					settings.JgvI(true);
				}
			}
			// An empty or missing folder, or a package id that D21i does not find in cgvS(), opens
			// the normal publish dialog instead.
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder) || !FHt.jHD.D21i<Guid>(settings.cgvS(), package.PackageId))
			{
				OnPublish(sender, e);
				return;
			}
			string name;
			// The output name comes from the settings' own object outside team projects and from
			// the team project otherwise.
			if (!team.NqnW())
			{
				name = settings.pFVH().Name;
			}
			else
			{
				name = team.Dqnm().YgZg();
			}
			settings.AgpP(name);
			B7o.O78.jq5V().AFRi(srkn.frkx.Ac9q());
			// Publishes with the busy cursor set. The package is then processed through YgR9 and
			// disposed before the cursor is reset.
			Ni9.ViR.B2hk(settings, Client.MF3x(), package, true, null, null);
			package.YgR9();
			package.Dispose();
			B7o.O78.jq5V().AFRi(srkn.frkx.Default);
		}

		private void OnShowEditionInfo(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(B7o.O78.jq5V().XF7j(fraD.xraI.qESJ(25228) + l50.i5Q.Kqib(Quaratia.Platform.Configuration.Configurations.Active.Edition)));
		}

		private void OnOpenHelpLink(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(B7o.O78.jq5V().uF7b());
		}

		private void OnOpenForumLink(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(B7o.O78.jq5V().VF78());
		}

		private void OnOpenFeedbackLink(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(B7o.O78.jq5V().kF76());
		}

		private void OnOpenUpdatesLink(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(B7o.O78.jq5V().IF7Z());
		}

		/// <summary>
		/// Focuses an existing start form. Otherwise it shows the start page when a document is
		/// loaded, or creates a standard document with true as the second argument after confirming
		/// close.
		/// </summary>
		private void OnShowStart(object sender, EventArgs e)
		{
			if (jAV != null && jAV.Visible)
			{
				jAV.Focus();
				return;
			}
			if (SzW.rz2.op_Inequality((object)Client.bF35(), (object)null))
			{
				kkk((iej.eew)(object)Client);
				return;
			}
			if (ConfirmCloseDocument())
			{
				Client.hFYu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, true);
			}
		}

		private void OnShowManager(object sender, EventArgs e)
		{
			xeq.peu.gYn().BFEb(Client);
		}

		private void OnSearchHelp(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(Sf7.Kf5.s2Jo);
		}

		private void OnShowInformation(object sender, EventArgs e)
		{
			xeq.peu.gYn().IFEj(Client);
		}

		private void OnCheckForUpdate(object sender, EventArgs e)
		{
			TeR.ScriptDataUpdater.c1D(true);
		}

		/// <summary>
		/// The document is marked clean first. When tqy7().cFAh() holds, a team project gets a
		/// message instead. Otherwise the save prompt must succeed before pO6U adds the project.
		/// </summary>
		private void OnAddTeamProject(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			Client.MF3x().MarkClean();
			if (B7o.O78.tqy7().cFAh())
			{
				if (Client.MF3x().Team.NqnW())
				{
					B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(25250)));
					return;
				}
			}
			else if (!yFYt())
			{
				return;
			}
			string text = wZK.cZN.pO6U(Client.MF3x(), Client);
			if (!string.IsNullOrEmpty(text))
			{
				Client.OpenDocument(text, false);
			}
		}

		private void OnGetTeamProject(object sender, EventArgs e)
		{
			Client.CommitOuterObject(true);
			if (!B7o.O78.tqy7().cFAh() && !yFYt())
			{
				return;
			}
			string text = wZK.cZN.GetTeamProject(Client);
			if (!string.IsNullOrEmpty(text))
			{
				Client.OpenDocument(text, true);
			}
		}

		private void OnUpdateTeamProject(object sender, EventArgs e)
		{
			wZK.cZN.UpdateTeamProject(Client, false);
		}

		private void OnCommitTeamProject(object sender, EventArgs e)
		{
			wZK.cZN.OO6h(Client);
		}

		/// <summary>
		/// Selection-based team commands pass a one-element array with NAq(), which is Guid.Empty
		/// when nothing is selected.
		/// </summary>
		private void OnUpdateSelection(object sender, EventArgs e)
		{
			wZK.cZN.eO6T(Client, new Guid[1] { NAq() }, false);
		}

		private void OnCheckOutTeamProject(object sender, EventArgs e)
		{
			wZK.cZN.tO6L(Client);
		}

		private void OnCheckInTeamProject(object sender, EventArgs e)
		{
			wZK.cZN.YO6K(Client);
		}

		private void OnUndoCheckOutTeamProject(object sender, EventArgs e)
		{
			wZK.cZN.hO6f(Client);
		}

		private void OnCommitSelection(object sender, EventArgs e)
		{
			wZK.cZN.AO6v(Client, new Guid[1] { NAq() });
		}

		private void OnUpdateSelectionForced(object sender, EventArgs e)
		{
			wZK.cZN.eO6T(Client, new Guid[1] { NAq() }, true);
		}

		private void OnCheckOutSelection(object sender, EventArgs e)
		{
			wZK.cZN.FO6M(Client, new Guid[1] { NAq() });
		}

		private void OnCheckInSelection(object sender, EventArgs e)
		{
			wZK.cZN.oO6D(Client, new Guid[1] { NAq() });
		}

		private void OnOpenServerPage(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(Client.MF3x().Team.HqnK().fYVn());
		}

		private void OnOpenServerAccountPage(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(Client.MF3x().Team.HqnK().AYVe());
		}

		private void OnManageServers(object sender, EventArgs e)
		{
			// The message follows only an OK result from the server dialog.
			if (new PPL.SPt(Client.MF3x().Team.HqnK()).J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			B7o.O78.oq5W(DfF.nf1.i2JE(fraD.xraI.qESJ(25408)), DfF.nf1.i2JE(fraD.xraI.qESJ(25528)));
		}

		private void OnOpenServerHelpPage(object sender, EventArgs e)
		{
			B7o.O78.jq5V().HF7B(Client.MF3x().Team.HqnK().QYVI());
		}

		private void OnReservedTeamCommand(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds all menus in a fixed order. UpdateOuterObjectMenuTexts depends on the file menu
		/// being added first and UpdateTeamOuterObjectCommands on the team menu being fifth and on
		/// its item positions.
		/// </summary>
		private void CreateMenus()
		{
			erkJ.MenuItem fileMenu = new erkJ.MenuItem(fileMenuName, 0);
			// Twenty-seven fixed slots. Separator entries reuse the shared urkG.hrkq.ycLs item.
			urkG.hrkq[] fileItems = new urkG.hrkq[27];
			fileItems[0] = new urkG.hrkq(Client.KF3R().FileNew, DfF.nf1.i2JE(fraD.xraI.qESJ(25566)), t7O.c77.new_16);
			fileItems[1] = new urkG.hrkq(Client.KF3R().FileNewWidgetLibrary, DfF.nf1.i2JE(fraD.xraI.qESJ(25578)), t7O.c77.new_16);
			fileItems[2] = new urkG.hrkq(Client.KF3R().FileOpen, DfF.nf1.i2JE(fraD.xraI.qESJ(25606)), t7O.c77.open_16);
			erkJ.MenuItem recentMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(25626)), 0);
			recentMenu.dcLr(new urkG.hrkq[3]
			{
				new urkG.hrkq(Client.KF3R().FileRecent, DfF.nf1.i2JE(fraD.xraI.qESJ(25654)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().FileClearRecent, DfF.nf1.i2JE(fraD.xraI.qESJ(25670)), null)
			});
			fileItems[3] = recentMenu;
			fileItems[4] = urkG.hrkq.ycLs;
			fileItems[5] = new urkG.hrkq(Client.KF3R().FileSave, DfF.nf1.i2JE(fraD.xraI.qESJ(25712)), t7O.c77.save_16);
			fileItems[6] = new urkG.hrkq(Client.KF3R().FileSaveAs, DfF.nf1.i2JE(fraD.xraI.qESJ(25726)), null);
			fileItems[7] = urkG.hrkq.ycLs;
			fileItems[8] = new urkG.hrkq(Client.KF3R().FileImport, DfF.nf1.i2JE(fraD.xraI.qESJ(25752)), null);
			fileItems[9] = urkG.hrkq.ycLs;
			fileItems[10] = new urkG.hrkq(Client.KF3R().FileNewTeamProject, DfF.nf1.K2JI(fraD.xraI.qESJ(25802), new object[1] { arKb.wrKV.pnxF() }), null);
			fileItems[11] = new urkG.hrkq(Client.KF3R().FileNewTeamLibrary, DfF.nf1.K2JI(fraD.xraI.qESJ(25852), new object[1] { arKb.wrKV.pnxF() }), null);
			fileItems[12] = new urkG.hrkq(Client.KF3R().FileGetTeamProject, DfF.nf1.K2JI(fraD.xraI.qESJ(25902), new object[1] { arKb.wrKV.pnxF() }), null);
			fileItems[13] = new urkG.hrkq(Client.KF3R().FileExportTeamProject, DfF.nf1.i2JE(fraD.xraI.qESJ(25970)), null);
			fileItems[14] = urkG.hrkq.ycLs;
			fileItems[15] = new urkG.hrkq(Client.KF3R().PrintSetup, DfF.nf1.i2JE(fraD.xraI.qESJ(26036)), null);
			fileItems[16] = new urkG.hrkq(Client.KF3R().PrintDocument, DfF.nf1.i2JE(fraD.xraI.qESJ(22526)), t7O.c77.print_16);
			fileItems[17] = new urkG.hrkq(Client.KF3R().PrintOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(22152)), null);
			fileItems[18] = new urkG.hrkq(Client.KF3R().ExportToImageOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(22172)), null);
			fileItems[19] = new urkG.hrkq(Client.KF3R().ExportToImageDocument, DfF.nf1.i2JE(fraD.xraI.qESJ(22636)), null);
			fileItems[20] = urkG.hrkq.ycLs;
			fileItems[21] = new urkG.hrkq(Client.KF3R().FileAutoSave, DfF.nf1.i2JE(fraD.xraI.qESJ(26094)), null);
			fileItems[22] = new urkG.hrkq(Client.KF3R().FileRecover, DfF.nf1.i2JE(fraD.xraI.qESJ(26136)), null);
			fileItems[23] = urkG.hrkq.ycLs;
			fileItems[24] = new urkG.hrkq(Client.KF3R().Preferences, fraD.xraI.qESJ(26196), null);
			fileItems[25] = urkG.hrkq.ycLs;
			string exitText;
			// The exit label depends on tqy7().cFAh().
			if (B7o.O78.tqy7().cFAh())
			{
				exitText = DfF.nf1.i2JE(fraD.xraI.qESJ(26238));
			}
			else
			{
				exitText = DfF.nf1.i2JE(fraD.xraI.qESJ(26224));
			}
			fileItems[26] = new urkG.hrkq(Client.KF3R().FileExit, exitText, null);
			fileMenu.dcLr(fileItems);
			if (l50.i5Q.YqR6(B7o.O78.Information.MFAA()))
			{
				fileMenu.DcQm(fraD.xraI.qESJ(26254)).Visible = false;
			}
			EFY6().VcUT(fileMenu);
			// Debug builds insert the convert-to-current-version item right after the item
			// IsSaveAsItem matches, found with l2eg.
			if (OXk.DebugSettings.RunDebug)
			{
				erkJ.MenuItem menu = EFY6().IcUx(fileMenuName);
				menu.wcQh(FHt.jHD.l2eg<urkG.hrkq>(menu.WcQz(), new rHg.wHn<urkG.hrkq>(IsSaveAsItem)) + 1, new urkG.hrkq(Client.KF3R().FileConvertToCurrentVersion, DfF.nf1.i2JE(fraD.xraI.qESJ(26280)), null));
			}
			erkJ.MenuItem editMenu = new erkJ.MenuItem(editMenuName, 0);
			editMenu.dcLr(new urkG.hrkq[13]
			{
				new urkG.hrkq(Client.KF3R().Undo, DfF.nf1.i2JE(fraD.xraI.qESJ(26368)), t7O.c77.undo_16),
				new urkG.hrkq(Client.KF3R().Redo, DfF.nf1.i2JE(fraD.xraI.qESJ(26382)), t7O.c77.redo_16),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().Cut, DfF.nf1.i2JE(fraD.xraI.qESJ(19934)), t7O.c77.cut_16),
				new urkG.hrkq(Client.KF3R().Copy, DfF.nf1.i2JE(fraD.xraI.qESJ(19946)), t7O.c77.copy_16),
				new urkG.hrkq(Client.KF3R().Paste, DfF.nf1.i2JE(fraD.xraI.qESJ(19960)), t7O.c77.paste_16),
				new urkG.hrkq(Client.KF3R().acZ4(), DfF.nf1.i2JE(fraD.xraI.qESJ(26396)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().Find, DfF.nf1.i2JE(fraD.xraI.qESJ(26428)), null),
				new urkG.hrkq(Client.KF3R().Replace, DfF.nf1.i2JE(fraD.xraI.qESJ(26442)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().SelectAll, DfF.nf1.i2JE(fraD.xraI.qESJ(26462)), null),
				new urkG.hrkq(Client.KF3R().Delete, DfF.nf1.i2JE(fraD.xraI.qESJ(17524)), null)
			});
			// With a culture file present, the spell check command first gets fchP(false) and is
			// then appended after a separator.
			if (CultureFileExists)
			{
				Client.KF3R().SpellCheck.fchP(false);
				editMenu.lcQQ(urkG.hrkq.ycLs);
				editMenu.lcQQ(new urkG.hrkq(Client.KF3R().SpellCheck, DfF.nf1.i2JE(fraD.xraI.qESJ(26488)), null));
			}
			EFY6().VcUT(editMenu);
			erkJ.MenuItem styleMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(26522)), 4);
			styleMenu.ucQU(Client.KF3R().WidgetStyleDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(26542)), null);
			styleMenu.ucQU(Client.KF3R().PageStyleDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(26594)), null);
			styleMenu.lcQQ(urkG.hrkq.ycLs);
			styleMenu.ucQU(Client.KF3R().CustomFieldsDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(26642)), null);
			styleMenu.lcQQ(urkG.hrkq.ycLs);
			styleMenu.ucQU(Client.KF3R().GlobalVariablesDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(26696)), null);
			styleMenu.lcQQ(urkG.hrkq.ycLs);
			styleMenu.ucQU(Client.KF3R().jcWr(), DfF.nf1.i2JE(fraD.xraI.qESJ(26740)), null);
			// Hides the keyed style menu item when the active configuration disallows annotations.
			if (!Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
			{
				styleMenu.DcQm(fraD.xraI.qESJ(26788)).Visible = false;
			}
			EFY6().VcUT(styleMenu);
			designContextMenu = Vrk8.mrka.BcQY(DfF.nf1.i2JE(fraD.xraI.qESJ(26828)), designCommands, 0);
			List<DrkD.irkI> toolboxCommands = new List<DrkD.irkI>();
			toolboxCommands.Add(Client.KF3R().ToggleLeftToolboxes);
			toolboxCommands.Add(Client.KF3R().ToggleRightToolboxes);
			toolboxContextMenu = Vrk8.mrka.BcQY(DfF.nf1.i2JE(fraD.xraI.qESJ(26860)), toolboxCommands, 0);
			List<DrkD.irkI> accountCommands = new List<DrkD.irkI>();
			accountCommands.Add(Client.KF3R().SignInValdeRo);
			accountCommands.Add(Wrkl.irkj.SignOutValdeRo);
			Vrk8.mrka.BcQY(DfF.nf1.i2JE(fraD.xraI.qESJ(26886)), accountCommands, 0);
			EFY6().VcUT(erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(26916)), designCommands, 7));
			// Team menu gets ZIndex 9, the extra-commands menu 10 and the help menu 11 through the
			// post-increments.
			int menuIndex = 9;
			erkJ.MenuItem teamMenu = new erkJ.MenuItem(teamMenuName, 0);
			// Eighteen items. Positions 9 to 13 are relabelled by UpdateTeamOuterObjectCommands,
			// so keep that order.
			teamMenu.dcLr(new urkG.hrkq[18]
			{
				new urkG.hrkq(Client.KF3R().AddTeamProject, DfF.nf1.i2JE(fraD.xraI.qESJ(26936)), null),
				new urkG.hrkq(Client.KF3R().GetTeamProject, DfF.nf1.i2JE(fraD.xraI.qESJ(27022)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().UpdateTeamProject, DfF.nf1.K2JI(fraD.xraI.qESJ(27084), new object[1] { t7O.c77.oqf2() }), null),
				new urkG.hrkq(Client.KF3R().CommitTeamProject, DfF.nf1.i2JE(fraD.xraI.qESJ(27160)), t7O.c77.team_send_all_changes),
				new urkG.hrkq(Client.KF3R().CheckOutTeamProject, DfF.nf1.K2JI(fraD.xraI.qESJ(27234), new object[1] { t7O.c77.Vqfq() }), null),
				new urkG.hrkq(Client.KF3R().CheckInTeamProject, DfF.nf1.i2JE(fraD.xraI.qESJ(27280)), t7O.c77.team_check_in_everything),
				new urkG.hrkq(Client.KF3R().UndoCheckOutTeamProject, DfF.nf1.i2JE(fraD.xraI.qESJ(27324)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().UpdateOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(27368)), t7O.c77.team_get_changes_directory),
				new urkG.hrkq(Client.KF3R().CommitOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(27436)), t7O.c77.team_send_changes_directory),
				new urkG.hrkq(Client.KF3R().CheckOutOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(27502)), t7O.c77.team_check_out),
				new urkG.hrkq(Client.KF3R().CheckInOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(27526)), t7O.c77.team_check_in),
				new urkG.hrkq(Client.KF3R().UndoCheckOutOuterObject, DfF.nf1.i2JE(fraD.xraI.qESJ(27548)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().TeamGetHistoryBrowser, DfF.nf1.i2JE(fraD.xraI.qESJ(27582)), t7O.c77.team_browse_project_history),
				new urkG.hrkq(Client.KF3R().TeamInviteUsers, DfF.nf1.i2JE(fraD.xraI.qESJ(27648)), null),
				new urkG.hrkq(Client.KF3R().TeamRepointProject, DfF.nf1.i2JE(fraD.xraI.qESJ(27684)), null)
			});
			teamMenu.ZIndex = menuIndex++;
			EFY6().VcUT(teamMenu);
			EFY6().VcUT(erkJ.MenuItem.FromCommands(DfF.nf1.i2JE(fraD.xraI.qESJ(27736)), extraMenuCommands, menuIndex++));
			aboutMenuItem = new urkG.hrkq(Client.KF3R().AboutUbiquity, Sf7.Kf5.m2J4(Quaratia.Platform.Configuration.Configurations.AppendVersion(false, false)), null);
			erkJ.MenuItem helpMenu = new erkJ.MenuItem(helpMenuName, 0);
			helpMenu.dcLr(new urkG.hrkq[13]
			{
				new urkG.hrkq(Client.KF3R().Help, DfF.nf1.i2JE(fraD.xraI.qESJ(27756)), null),
				new urkG.hrkq(Client.KF3R().Search, DfF.nf1.i2JE(fraD.xraI.qESJ(27798)), null),
				new urkG.hrkq(Client.KF3R().Forum, DfF.nf1.i2JE(fraD.xraI.qESJ(27846)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().SubmitFeedback, DfF.nf1.i2JE(fraD.xraI.qESJ(27912)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().StartDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(27952)), null),
				new urkG.hrkq(Client.KF3R().ManageLicenseKey, DfF.nf1.i2JE(fraD.xraI.qESJ(27992)), null),
				new urkG.hrkq(Client.KF3R().StartEnterpriseTrial, DfF.nf1.i2JE(fraD.xraI.qESJ(28032)), null),
				urkG.hrkq.ycLs,
				new urkG.hrkq(Client.KF3R().CheckForUpdate, DfF.nf1.i2JE(fraD.xraI.qESJ(28080)), null),
				aboutMenuItem,
				new urkG.hrkq(Client.KF3R().ThanksDialog, DfF.nf1.i2JE(fraD.xraI.qESJ(28126)), null)
			});
			helpMenu.ZIndex = menuIndex;
			EFY6().VcUT(helpMenu);
			// When tFAF() is false, two keyed commands get fchP(false) and their menu items are
			// hidden.
			if (!B7o.O78.tqy7().tFAF())
			{
				EFY6().bcUK(fraD.xraI.qESJ(28150)).fchP(false);
				EFY6().bcUK(fraD.xraI.qESJ(28162)).fchP(false);
				EFY6().GcUm(fraD.xraI.qESJ(28150)).Visible = false;
				EFY6().GcUm(fraD.xraI.qESJ(28162)).Visible = false;
			}
			UpdateTeamMenuVisibility();
			Wrkl.irkj.SignOutValdeRo.fchP(n7l.f7j.OqZV().IsLoggedIn());
		}

		/// <summary>
		/// Re-run from UpdateAboutItem. The configuration flag decides visibility of the team file
		/// commands and of the team menu, and the team command states are then refreshed.
		/// </summary>
		private void UpdateTeamMenuVisibility()
		{
			bool allowTeamProjects = Quaratia.Platform.Configuration.Configurations.AllowTeamProjects;
			erkJ.MenuItem teamMenu = EFY6().IcUx(teamMenuName);
			Client.KF3R().FileExportTeamProject.Visible = allowTeamProjects;
			Client.KF3R().FileGetTeamProject.Visible = allowTeamProjects;
			Client.KF3R().FileGetTeamProject.fchP(allowTeamProjects);
			Client.KF3R().FileNewTeamLibrary.Visible = allowTeamProjects;
			Client.KF3R().FileNewTeamLibrary.fchP(allowTeamProjects);
			Client.KF3R().FileNewTeamProject.Visible = allowTeamProjects;
			Client.KF3R().FileNewTeamProject.fchP(allowTeamProjects);
			// IcUx finds the menu by the static teamMenuName.
			teamMenu.Visible = allowTeamProjects;
			UpdateTeamCommands();
			Client.KF3R().ManageServers.Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
			// The enterprise trial command is hidden on every call regardless of configuration.
			Client.KF3R().StartEnterpriseTrial.Visible = false;
		}

		private void StartTimers()
		{
			// Interval in milliseconds: an EqTZ() of 5 gives 300000, matching the activity timer.
			autoSaveTimer = B7o.O78.pq5x(n7l.f7j.EqTZ() * 60000, true, new EventHandler(OnAutoSaveTimer), fraD.xraI.qESJ(28180), false);
			activityTimer = B7o.O78.pq5x(300000.0, true, new EventHandler(OnActivityTimer), fraD.xraI.qESJ(28200), false);
			// Both timers are created first and then started according to the ResumeTimers rules.
			ResumeTimers();
		}

		private void OnActivityTimer(object sender, EventArgs e)
		{
			Quaratia.User user = n7l.f7j.QqZB();
			zOY.UserLoginInfo account = B76.u7H.tqy0(n7l.f7j.QqZB().UserId);
			DateTime? lastActivity;
			if (account == null)
			{
				lastActivity = null;
			}
			else
			{
				// A missing login record sends a null last-activity time.
				lastActivity = account.modifiedOn;
			}
			zOY.UserLoginInfo.SwitchTeammateAsync(user, false, lastActivity, default(Guid), null);
		}

		/// <summary>
		/// Stops the timers, applies the current auto-save interval setting and restarts them.
		/// Valid only between StartTimers and OnClientClosed.
		/// </summary>
		public void fFYz()
		{
			StopTimers();
			autoSaveTimer.YFxK(n7l.f7j.EqTZ() * 60000);
			ResumeTimers();
		}

		private void StopTimers()
		{
			autoSaveTimer.Stop();
			activityTimer.Stop();
		}

		private void ResumeTimers()
		{
			// Auto-save runs only when lqTK() allows it and a document is loaded. The activity
			// timer always restarts.
			if (n7l.f7j.lqTK() && SzW.rz2.op_Inequality((object)Client.bF35(), (object)null))
			{
				autoSaveTimer.Start();
			}
			activityTimer.Start();
		}

		/// <summary>
		/// Commits edits without the flag that other paths pass, marks the document clean and
		/// starts a new task. The previous task reference is replaced without being cancelled.
		/// </summary>
		private void OnAutoSaveTimer(object sender, EventArgs e)
		{
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(28230)));
			Client.CommitOuterObject(false);
			Client.MF3x().MarkClean();
			Rf4.Logger.RegisterInstance(Client.MF3x().FileName);
			autoSaveTask = new AutoSaveTask(CurrentFile, this);
			autoSaveTask.uFI7();
			((iej.eew)(object)Client).siP().UuI();
			Gei.deX.PYb();
		}

		/// <summary>
		/// Same sequence as OnAutoSaveTimer, run on demand and only in debug runs.
		/// </summary>
		public void bk0()
		{
			if (!OXk.DebugSettings.RunDebug)
			{
				return;
			}
			ShowStatus(DfF.nf1.i2JE(fraD.xraI.qESJ(28230)));
			Client.CommitOuterObject(false);
			Client.MF3x().MarkClean();
			Rf4.Logger.RegisterInstance(Client.MF3x().FileName);
			autoSaveTask = new AutoSaveTask(CurrentFile, this);
			autoSaveTask.uFI7();
			((iej.eew)(object)Client).siP().UuI();
			Gei.deX.PYb();
		}

		/// <summary>
		/// Builds a copy path in the CFRU().AFsx() folder from the file's base name, the current
		/// tick count and an extension.
		/// </summary>
		private static string GetAutoSavePath(object file)
		{
			string name = ((FileSystemInfo)file).Name;
			string extension = ((FileSystemInfo)file).Extension.ToLower();
			string backupExtension;
			// Two specific extensions are mapped to other extensions. Any other extension,
			// including an empty one, is kept in lower case.
			if (extension == fraD.xraI.qESJ(10366))
			{
				backupExtension = fraD.xraI.qESJ(8480);
			}
			else if (extension == fraD.xraI.qESJ(10400))
			{
				backupExtension = fraD.xraI.qESJ(10384);
			}
			else
			{
				backupExtension = extension;
			}
			// The base name strips as many characters as the extension has. For Plan.xyz that is
			// 4, leaving Plan.
			string baseName = name.Substring(0, name.Length - extension.Length);
			// DateTime.Now.Ticks makes names differ between calls unless two fall in the same
			// tick.
			string fileName = string.Format(fraD.xraI.qESJ(14038), (object)baseName, (object)DateTime.Now.Ticks, (object)backupExtension);
			return Path.Combine(B7o.O78.jq5V().CFRU().AFsx(), fileName);
		}

		/// <summary>
		/// Copies the saved file into the copy folder as a tracked backup. Missing, team, temporary
		/// and the two specially named files are skipped.
		/// </summary>
		private void CreateBackup()
		{
			if (!File.Exists(Client.MF3x().FileName))
			{
				return;
			}
			FileInfo file = new FileInfo(Client.MF3x().FileName);
			string prefix = DfF.nf1.i2JE(fraD.xraI.qESJ(8460));
			if (Gfg.FileHelper.K2RJ(file.Name))
			{
				return;
			}
			if (file.Name.Equals(string.Concat(prefix, fraD.xraI.qESJ(8480))))
			{
				return;
			}
			if (file.Name.Equals(string.Concat(prefix, fraD.xraI.qESJ(10384))))
			{
				return;
			}
			if (Client.MF3x().IsTemporary)
			{
				return;
			}
			string backupPath = GetAutoSavePath(CurrentFile);
			// File.Copy throws if the target already exists. This call sits outside any try.
			File.Copy(Client.MF3x().FileName, backupPath);
			FileInfo backup = new FileInfo(backupPath);
			// A copy of a read-only source can be read-only, which would make the later
			// File.Delete in TrimAutoSaveFiles throw.
			if (backup.IsReadOnly)
			{
				backup.IsReadOnly = false;
			}
			// The write time is stamped as now so the copy's timestamp reflects when the backup
			// was taken, not the source's last save.
			backup.LastWriteTime = DateTime.Now;
			autoSaveFiles.Add(backupPath);
			try
			{
				TrimAutoSaveFiles();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes at most one copy per call, the oldest at index 0, when more than three are
		/// tracked. Four tracked paths become three.
		/// </summary>
		private void TrimAutoSaveFiles()
		{
			lock (autoSaveFiles)
			{
				if (autoSaveFiles.Count > 3)
				{
					// If File.Delete throws, RemoveAt is skipped, so the path stays first and is
					// retried on the next call. Both callers catch the exception.
					File.Delete(autoSaveFiles[0]);
					autoSaveFiles.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Forgets the tracked paths without deleting them. Earlier copies stay on disk and are no
		/// longer trimmed.
		/// </summary>
		private void ClearAutoSaveFiles()
		{
			autoSaveFiles.Clear();
		}

		/// <summary>
		/// Creates the per-panel copy list and the six weak handler lists.
		/// </summary>
		public hNK()
		{
			Lraj.eraw.uYtZJ6();
			autoSaveFiles = new List<string>();
			newDocumentHandlers = new WeakEvents.WeakEvent<f5i.F5X>();
			newTeamDocumentHandlers = new WeakEvents.WeakEvent<f5i.F5X>();
			getTeamProjectHandlers = new WeakEvents.WeakEvent<f5i.F5X>();
			openDocumentHandlers = new WeakEvents.WeakEvent<f5i.F5X>();
			openRecentHandlers = new WeakEvents.WeakEvent<f5i.F5X>();
			exitHandlers = new WeakEvents.WeakEvent<f5i.F5X>();
		}

		private bool IsSaveAsItem(urkG.hrkq item)
		{
			// Reference comparison between the item's acQb() and the Save As command, used to find
			// the insertion point in the file menu.
			return (object)item.acQb() == (object)Client.KF3R().FileSaveAs;
		}
	}
}
