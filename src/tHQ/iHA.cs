/*
 * Builds the menus, toolbars and command bindings for one client window and keeps their labels and
 * enabled states in step with the open document, the selected page and the document's team state.
 * OnClientAttached subscribes to client, document and team events and then calls BuildToolbars.
 * BuildToolbars binds the handlers, builds the menus, registers the toolbars, sets the initial
 * command states and last of all creates the autosave and heartbeat timers. The new,
 * get-team-project, open, open-recent and exit handlers first raise their own queue and skip their
 * default action when a subscriber sets the event's Value to true; most then check through
 * CanCloseDocument or fCQ1 before replacing the document. A static list of up to ten recent paths
 * is shared by every window, stored in application settings and pushed into each window's
 * recent-file list by LKg. Autosave runs a BackupWorker that writes timestamped copies, and each
 * window trims its own list of backups once it holds more than three.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace tHQ
{
    public partial class iHA : Layout.ClientBoundBase, kXC.dXT
    {
        /// <summary>
        /// Shared by every instance, newest first, and never longer than ten entries. The static
        /// constructor loads it from settings, and every change is written back with
        /// SvFf(recentFiles, 10) before LKg refreshes the menus.
        /// </summary>
        private static readonly List<string> recentFiles;
        /// <summary>
        /// The recent-file list command of every attached window. xKM adds a window's command only
        /// when its Info is a ListControl, which is what LKg casts to. OnClientClosed and
        /// OnRecentCommandRemoved take commands out again so closed windows stop receiving updates.
        /// </summary>
        private static readonly List<jxTc.fxTB> recentFileCommands;

        /// <summary>
        /// Paths of the backup copies made for this window, in the order they were made, so index 0
        /// is the oldest. TrimBackups deletes the file at index 0 once the count passes three.
        /// ClearBackups only empties the list and deletes no file on disk.
        /// </summary>
        private readonly List<string> backupFiles;

        /// <summary>
        /// Created in CreateTimers with an interval of UvFj() minutes converted to milliseconds,
        /// and reset to the current setting by SCQy. OnClientClosed disposes it and sets it to
        /// null, so StopTimers, StartTimers and SCQy may only run between attach and close.
        /// </summary>
        private LO1.jO5 autoSaveTimer;
        /// <summary>
        /// Fires OnHeartbeat every 300000 ms, which is five minutes. It is started on every
        /// StartTimers call, whatever the autosave setting is.
        /// </summary>
        private LO1.jO5 heartbeatTimer;

        /// <summary>
        /// The file that backup names are built from. UpdateCurrentFile sets it from the document's
        /// file name, or from the Client.RCAc() path when that name is empty or is one of the
        /// client's two special paths. SaveDocumentAs also sets it after a successful save.
        /// </summary>
        private FileInfo currentFile;

        /// <summary>
        /// The most recent autosave worker. It is kept only so that OnClientBeforeClose can cancel
        /// it when the window is allowed to close.
        /// </summary>
        private iHA.BackupWorker backupWorker;

        /// <summary>
        /// Built in BuildMenus and shown by OnShowContextMenu. Its sibling below holds the two
        /// toolbox toggle commands and is shown by OnShowToolboxContextMenu.
        /// </summary>
        private yxTX.GxTp contextMenu;
        private yxTX.GxTp toolboxContextMenu;

        /// <summary>
        /// Created in BuildMenus and placed in the help menu. UpdateProductName writes its Text, so
        /// UpdateProductName must not run before BuildMenus has assigned this field.
        /// </summary>
        private mxTP.VxTl aboutMenuItem;
        /// <summary>
        /// Each queue belongs to one command handler, which raises it with a VariableEventArgs
        /// whose Value starts false. A subscriber that sets Value to true takes over the request,
        /// and the handler then returns without its default action. Subscribers join and leave
        /// through the public method pairs such as WGq and wG4.
        /// </summary>
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> newDocumentQueue;
        /// <summary>
        /// Raised by both OnNewTeamProject and OnNewTeamLibrary. A subscriber cannot tell those two
        /// requests apart from the event arguments alone.
        /// </summary>
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> newTeamDocumentQueue;
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> getTeamProjectQueue;
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> openDocumentQueue;
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> openRecentQueue;
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> exitQueue;

        public static vLj.KLC PGc;
        /// <summary>
        /// OnShowStartWindow focuses this window when it is set and visible, instead of showing the
        /// start screen again.
        /// </summary>
        public static VjU.BjX OGN;

        /// <summary>
        /// The team menu is created with this title and later found again by lW7x using the same
        /// string. Because the value is computed once during type initialisation, creation and
        /// lookup always agree.
        /// </summary>
        private static readonly string TeamMenuTitle;
        /// <summary>
        /// Supplies the commands for the shared context menu and for a menu that BuildMenus adds at
        /// position 7.
        /// </summary>
        private List<jxTc.fxTB> sharedCommands;
        private List<jxTc.fxTB> windowCommands;
        private static readonly string FileMenuTitle;
        private static readonly string HelpMenuTitle;
        private static readonly string EditMenuTitle;
        /// <summary>
        /// The toolbar arrays work in parallel: entry i of the texts, keys and icons arrays
        /// together describe button i. Separator slots have a null icon, and their text is the same
        /// bJku(19750) value used between groups.
        /// </summary>
        private static readonly string[] FileToolbarTexts;
        private static readonly string[] FileToolbarKeys;
        private static readonly ox7b.IImage[] FileToolbarIcons;
        private static readonly string[] EditToolbarTexts;
        private static readonly string[] EditToolbarKeys;
        private static readonly ox7b.IImage[] EditToolbarIcons;
        private static readonly string[] ViewToolbarTexts;
        private static readonly string[] ViewToolbarKeys;
        private static readonly string[] ViewToolbarExtraKeys;
        private static readonly string[] TeamToolbarTexts;
        private static readonly string[] TeamToolbarKeys;
        private static readonly ox7b.IImage[] TeamToolbarIcons;

        /// <summary>
        /// Only a wrapper around currentFile. BackupWorker and BackupDocument read it through this
        /// property, and GetBackupPath takes its name from it.
        /// </summary>
        private FileInfo CurrentFile
        {
            get { return this.currentFile; }
            set { this.currentFile = value; }
        }

        /// <summary>
        /// Runs once for the type, before any window is attached. It fills the menu titles and
        /// toolbar tables from localized strings and then seeds the shared recent list from
        /// application settings.
        /// </summary>
        static iHA()
        {
            VxDz.txDm.oWct5B();
            // The capacity of 10 matches the limit that AddRecentFile enforces and the count
            // passed to KvF2 and SvFf.
            recentFiles = new List<string>(10);
            recentFileCommands = new List<jxTc.fxTB>();
            // The team title is the localized text followed by the value ymZz() returns at
            // type-initialisation time. OnProductNameChanged does not rebuild it.
            TeamMenuTitle = string.Concat(hVv.VV2.DT1g(wxDc.FxDB.bJku(20882)), dxAu.IxAq.ymZz());
            FileMenuTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(20896));
            HelpMenuTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(20910));
            EditMenuTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(20924));
            // The File toolbar has two bJku(19750) entries that split it into three groups of
            // buttons.
            FileToolbarTexts = new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(20938)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20948)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20960)), wxDc.FxDB.bJku(19750), hVv.VV2.DT1g(wxDc.FxDB.bJku(20972)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20982)), hVv.VV2.DT1g(wxDc.FxDB.bJku(20994)), wxDc.FxDB.bJku(19750), hVv.VV2.DT1g(wxDc.FxDB.bJku(21008)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21020)) };
            FileToolbarKeys = new string[] { wxDc.FxDB.bJku(21032), wxDc.FxDB.bJku(21050), wxDc.FxDB.bJku(21070), "", wxDc.FxDB.bJku(20972), wxDc.FxDB.bJku(20982), wxDc.FxDB.bJku(20994), wxDc.FxDB.bJku(19750), wxDc.FxDB.bJku(21008), wxDc.FxDB.bJku(21020) };
            FileToolbarIcons = new ox7b.IImage[] { uvO.Hv0.new_16, uvO.Hv0.open_16, uvO.Hv0.save_16, null, uvO.Hv0.cut_16, uvO.Hv0.copy_16, uvO.Hv0.paste_16, null, uvO.Hv0.undo_16, uvO.Hv0.redo_16, null };
            EditToolbarTexts = new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(21090)), wxDc.FxDB.bJku(19750), hVv.VV2.DT1g(wxDc.FxDB.bJku(21102)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21142)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21178)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21210)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21230)) };
            EditToolbarKeys = new string[] { wxDc.FxDB.bJku(21254), "", wxDc.FxDB.bJku(21274), wxDc.FxDB.bJku(21318), wxDc.FxDB.bJku(21360), wxDc.FxDB.bJku(21390), wxDc.FxDB.bJku(21414) };
            EditToolbarIcons = new ox7b.IImage[] { null, null, uvO.Hv0.svHO(), uvO.Hv0.xvHx(), uvO.Hv0.wvHi(), uvO.Hv0.wvHi(), null };
            ViewToolbarTexts = new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(21436)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21460)) };
            ViewToolbarKeys = new string[] { wxDc.FxDB.bJku(21488), wxDc.FxDB.bJku(21510) };
            ViewToolbarExtraKeys = new string[] { wxDc.FxDB.bJku(21536), wxDc.FxDB.bJku(21588) };
            TeamToolbarTexts = new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(21636)), hVv.VV2.DT1g(wxDc.FxDB.bJku(21710)) };
            TeamToolbarKeys = new string[] { wxDc.FxDB.bJku(21752), wxDc.FxDB.bJku(21790) };
            TeamToolbarIcons = new ox7b.IImage[] { uvO.Hv0.gvHP(), uvO.Hv0.team_check_in_everything };
            // KvF2(10) reads the saved recent list. AddRange puts it in the order it is returned,
            // and AddRecentFile later treats index 0 as the newest entry.
            recentFiles.AddRange(ets.AppSettings.KvF2(10));
        }

        /// <summary>
        /// Creates only the per-window backup list and the six request queues. Menus, toolbars and
        /// timers wait until OnClientAttached, because they need Client and its command set.
        /// </summary>
        public iHA()
        {
            VxDz.txDm.oWct5B();
            this.backupFiles = new List<string>();
            this.newDocumentQueue = new global::Events.WeakEvent<h2J.VariableEventArgs>();
            this.newTeamDocumentQueue = new global::Events.WeakEvent<h2J.VariableEventArgs>();
            this.getTeamProjectQueue = new global::Events.WeakEvent<h2J.VariableEventArgs>();
            this.openDocumentQueue = new global::Events.WeakEvent<h2J.VariableEventArgs>();
            this.openRecentQueue = new global::Events.WeakEvent<h2J.VariableEventArgs>();
            this.exitQueue = new global::Events.WeakEvent<h2J.VariableEventArgs>();
        }

        private void BuildToolbars()
        {
            nxTk.KxTN fileToolbar, editToolbar, teamToolbar;
            mxTP.VxTl spellCheckItem;
            List<jxTc.fxTB> publishCommands;
            // Handlers are bound before anything is built. BuildMenus then builds the menus, and
            // AddPanelToolbar registers the panel toolbar.
            this.xKM();
            this.BuildMenus();
            this.AddPanelToolbar();
            // Each command is registered with RW7P before the toolbar that lists it is built from
            // the key arrays.
            JCQv().RW7P(Client.DCA6().FileNew);
            JCQv().RW7P(Client.DCA6().FileNewWidgetLibrary);
            JCQv().RW7P(Client.DCA6().FileOpen);
            JCQv().RW7P(Client.DCA6().FileSave);
            JCQv().RW7P(Client.DCA6().Cut);
            JCQv().RW7P(Client.DCA6().Copy);
            JCQv().RW7P(Client.DCA6().Paste);
            JCQv().RW7P(Client.DCA6().Undo);
            JCQv().RW7P(Client.DCA6().Redo);
            // The File toolbar is built from the static parallel arrays. The two calls that follow
            // set its position values before oW7E adds it.
            fileToolbar = nxTk.KxTN.MW8D(hVv.VV2.DT1g(wxDc.FxDB.bJku(21830)), FileToolbarTexts, JCQv().pW7Z(), FileToolbarKeys, FileToolbarIcons, null);
            fileToolbar.KW8U(1);
            fileToolbar.AW8r(0);
            JCQv().oW7E(fileToolbar);
            editToolbar = nxTk.KxTN.MW8D(hVv.VV2.DT1g(wxDc.FxDB.bJku(21842)), EditToolbarTexts, JCQv().pW7Z(), EditToolbarKeys, EditToolbarIcons, null);
            // Without a dictionary file for the current culture, the spell check button on the
            // Edit toolbar is hidden. BuildMenus leaves the matching menu entry out in the same
            // case.
            if (!SpellCheckDictionaryExists)
            {
                spellCheckItem = editToolbar.OWoi(wxDc.FxDB.bJku(21858));
                // OWoi may find no item with this key, so the button is hidden only when it
                // exists.
                if (spellCheckItem != null)
                {
                    spellCheckItem.Visible = false;
                }
            }
            editToolbar.KW8U(1);
            editToolbar.AW8r(1);
            JCQv().oW7E(editToolbar);
            // The team toolbar uses these two project-wide commands. Whether they are enabled is
            // set later by UpdateTeamProjectCommands.
            JCQv().RW7P(Client.DCA6().CheckInTeamProject);
            JCQv().RW7P(Client.DCA6().UpdateTeamProject);
            teamToolbar = nxTk.KxTN.MW8D(hVv.VV2.DT1g(wxDc.FxDB.bJku(21882)), TeamToolbarTexts, JCQv().pW7Z(), TeamToolbarKeys, TeamToolbarIcons, null);
            teamToolbar.KW8U(1);
            teamToolbar.AW8r(6);
            JCQv().oW7E(teamToolbar);
            // The publish toolbar is built from a command list rather than the parallel arrays. It
            // holds the preview, publish and publish options commands.
            publishCommands = new List<jxTc.fxTB>();
            publishCommands.Add(Client.DCA6().PreviewPrototype);
            publishCommands.Add(Client.DCA6().ValdeRo);
            publishCommands.Add(Client.DCA6().PublishOptions);
            JCQv().oW7E(nxTk.KxTN.HW87(hVv.VV2.DT1g(wxDc.FxDB.bJku(21894)), publishCommands, 1, 3));
            // Edit commands start disabled, and the team page commands start disabled here too.
            Client.DCA6().Cut.eWdI(false);
            Client.DCA6().Copy.eWdI(false);
            Client.DCA6().Paste.eWdI(false);
            Client.DCA6().Delete.eWdI(false);
            Client.DCA6().SelectAll.eWdI(false);
            Client.DCA6().Undo.eWdI(false);
            Client.DCA6().Redo.eWdI(false);
            Client.DCA6().TeamProjectManager.eWdI(false);
            Client.DCA6().TeamGetHistoryBrowser.eWdI(false);
            // Invite users and repoint start enabled, but UpdateProductName runs next. Through
            // UpdateTeamMenuVisibility and UpdateTeamProjectCommands it sets these, the check-out
            // pair, the manager and the history browser to whether the document is a team project.
            Client.DCA6().TeamInviteUsers.eWdI(true);
            Client.DCA6().TeamRepointProject.eWdI(true);
            Client.DCA6().CheckOutTeamProject.eWdI(false);
            Client.DCA6().UndoCheckOutTeamProject.eWdI(false);
            // Must follow BuildMenus because it writes aboutMenuItem and looks up the team menu by
            // title.
            this.UpdateProductName();
            // The handler is removed again in OnClientClosed with CmbD. Without that, a closed
            // window would keep receiving product name changes.
            dxAu.IxAq.wmbb(new EventHandler(this.OnProductNameChanged));
            // Timers are created last. Their handlers use the document, the command set and the
            // recent list, and all of these are ready at this point.
            this.CreateTimers();
        }

        /// <summary>
        /// Attaches this component's handlers to the client's commands and registers the client's
        /// recent-file list, which OnClientClosed unregisters again (the binding method of builds A
        /// and B, P36.N32 and hNK.TdG, is lost in both). Each pairing follows the command's name and
        /// what its handler does; handlers whose command the tree does not show stay unattached.
        /// </summary>
        private void xKM()
        {
            // The command set is read once. Every binding below goes to this window's own
            // commands, except the static sign-out command.
            uxCs.jxTz commands = Client.DCA6();
            commands.FileNew.hWds(new EventHandler(this.OnNewDocument));
            commands.FileNewWidgetLibrary.hWds(new EventHandler(this.OnNewWidgetLibrary));
            commands.FileNewTeamProject.hWds(new EventHandler(this.OnNewTeamProject));
            commands.FileNewTeamLibrary.hWds(new EventHandler(this.OnNewTeamLibrary));
            commands.FileGetTeamProject.hWds(new EventHandler(this.OnGetTeamProject));
            commands.FileOpen.hWds(new EventHandler(this.OnOpenDocument));
            commands.FileSave.hWds(new EventHandler(this.OnSave));
            commands.FileSaveAs.hWds(new EventHandler(this.OnSaveAs));
            commands.FileConvertToCurrentVersion.hWds(new EventHandler(this.OnConvertDocument));
            commands.FileImport.hWds(new EventHandler(this.OnImportFromFile));
            // The autosave entry opens the preferences on their autosave page; recover opens the
            // restore-backups dialog.
            commands.FileAutoSave.hWds(new EventHandler(this.OnShowPreferencesPage));
            commands.FileRecover.hWds(new EventHandler(this.OnOpenPickedFile));
            commands.FileClearRecent.hWds(new EventHandler(this.OnClearRecentFiles));
            commands.FileExit.hWds(new EventHandler(this.OnExit));
            commands.Preferences.hWds(new EventHandler(this.OnShowPreferences));
            commands.Undo.hWds(new EventHandler(this.OnUndo));
            commands.Redo.hWds(new EventHandler(this.OnRedo));
            commands.Cut.hWds(new EventHandler(this.OnCut));
            commands.Copy.hWds(new EventHandler(this.OnCopy));
            commands.Paste.hWds(new EventHandler(this.OnPaste));
            commands.SelectAll.hWds(new EventHandler(this.OnSelectAll));
            commands.Delete.hWds(new EventHandler(this.OnDelete));
            commands.Find.hWds(new EventHandler(this.OnFind));
            commands.Replace.hWds(new EventHandler(this.OnReplace));
            commands.SpellCheck.hWds(new EventHandler(this.OnSpellCheck));
            commands.WidgetStyleDialog.hWds(new EventHandler(this.OnShowClientOptions));
            commands.PreviewPrototype.hWds(new EventHandler(this.OnGenerate));
            commands.PreviewPrototypeOptions.hWds(new EventHandler(this.OnGenerateWithOptions));
            // One-page prototype is the command whose enable state tracks the page type that
            // OnRepublish requires (see OnSelectionChanged).
            commands.PrototypeOnePage.hWds(new EventHandler(this.OnRepublish));
            commands.Specification.hWds(new EventHandler(this.OnGenerateOutput));
            commands.ValdeRo.hWds(new EventHandler(this.OnPublishTo));
            commands.PublishOptions.hWds(new EventHandler(this.OnPublish));
            commands.SignInValdeRo.hWds(new EventHandler(this.OnShowAccountDialog));
            // The sign-out command is a static member of the command type, not of this client's
            // command set, so all windows share it and each attached window binds another handler
            // to it.
            uxCs.jxTz.SignOutValdeRo.hWds(new EventHandler(this.OnAccountAction));
            // hQO is static and takes (object, object). It still converts to EventHandler because
            // EventArgs is assignable to object.
            commands.ProxySettings.hWds(new EventHandler(hQO));
            commands.ManageServers.hWds(new EventHandler(this.OnShowInfoDialog));
            commands.AboutUbiquity.hWds(new EventHandler(this.OnShowClientSettings));
            commands.Help.hWds(new EventHandler(this.OnOpenHelpLink));
            commands.Search.hWds(new EventHandler(this.OnOpenSearchLink));
            commands.Forum.hWds(new EventHandler(this.OnOpenForumLink));
            commands.SubmitFeedback.hWds(new EventHandler(this.OnOpenFeedbackLink));
            commands.StartDialog.hWds(new EventHandler(this.OnShowStartWindow));
            commands.CheckForUpdate.hWds(new EventHandler(this.OnCheckForUpdate));
            // The team menu's commands: the project-wide ones and the per-page ones.
            commands.AddTeamProject.hWds(new EventHandler(this.OnShareAsTeamProject));
            commands.GetTeamProject.hWds(new EventHandler(this.OnGetTeamProjectDirect));
            commands.UpdateTeamProject.hWds(new EventHandler(this.OnUpdateTeamProject));
            commands.CommitTeamProject.hWds(new EventHandler(this.OnCommitTeamProject));
            commands.CheckOutTeamProject.hWds(new EventHandler(this.OnCheckOutTeamProject));
            commands.CheckInTeamProject.hWds(new EventHandler(this.OnCheckInTeamProject));
            commands.UndoCheckOutTeamProject.hWds(new EventHandler(this.OnUndoCheckOutTeamProject));
            // The per-page handlers pair with these commands by the team call each makes (get
            // changes WyIA, send changes vyIe false, check in vyIe true, undo gyIp), as the
            // item actions of CeA.eeH use them, not by the handlers' names.
            commands.UpdateOuterObject.hWds(new EventHandler(this.OnCommitSelection));
            commands.CommitOuterObject.hWds(new EventHandler(this.OnUpdateSelection));
            commands.CheckOutOuterObject.hWds(new EventHandler(this.OnCheckOutSelection));
            commands.CheckInOuterObject.hWds(new EventHandler(this.OnUpdateSelectionForced));
            commands.UndoCheckOutOuterObject.hWds(new EventHandler(this.OnCheckInSelection));
            // The three team pages follow build A's handlers in the same order (history, project
            // page, invite users): the history browser opens the first page and invite users the
            // third.
            commands.TeamGetHistoryBrowser.hWds(new EventHandler(this.OnOpenTeamProjectPage));
            commands.TeamInviteUsers.hWds(new EventHandler(this.OnOpenTeamManagerPage));
            commands.TeamRepointProject.hWds(new EventHandler(this.OnRepointTeamProject));
            // The recent-file list of every window shows the same entries; LKg fills them all.
            // OnOpenRecent and LKg read the command as a list, so a recent-file command made
            // without one is left out rather than failing on every document load.
            if (commands.FileRecent.Info is ListControls.ListControl)
            {
                commands.FileRecent.hWds(new EventHandler(this.OnOpenRecent));
                recentFileCommands.Add(commands.FileRecent);
                LKg(recentFiles);
            }
        }

        /// <summary>
        /// Shows the start screen for the given client window while a document is open (build A's
        /// P36.wEj, called the same way from its client's new-document path).
        /// </summary>
        private void wQQ(hdw.Xdn a)
        {
            TdI.AppEngine.esm().tCsR(a);
        }

        private void OnProductNameChanged(object a, EventArgs b)
        {
            // Product name changes only refresh the about text and the team menu visibility; the
            // menu titles fixed during type initialisation stay as they are.
            this.UpdateProductName();
        }

        private void UpdateProductName()
        {
            // The about text is built from the configured version string and passed through lT1b.
            // BuildMenus uses the same expression when it creates the item.
            aboutMenuItem.Text = yV0.hVt.lT1b(Quaratia.Platform.Configuration.Configurations.AppendVersion(false, false));
            // Team menu visibility is checked again on each product name change, so a change to
            // AllowTeamProjects shows or hides the team items and refreshes the team command
            // states.
            this.UpdateTeamMenuVisibility();
        }

        private void AddPanelToolbar()
        {
            // The panel is created with an empty title and the value 175, and it draws a border.
            XxC6.HxCZ panel = new XxC6.HxCZ("", 175);
            panel.ShowBorder = true;
            // The same key, bJku(21912), names both the command and the toolbar that hosts it. The
            // command must be registered before dW8G builds the toolbar.
            jxTc.fxTB command = new jxTc.fxTB(wxDc.FxDB.bJku(21912), panel, null, null, null, null);
            JCQv().RW7P(command);
            PxT3.AxTV toolbar = PxT3.AxTV.dW8G(wxDc.FxDB.bJku(21912), command, 1);
            JCQv().qW7l(toolbar);
        }

        private void OnShowClientOptions(object a, EventArgs b)
        {
            TdI.AppEngine.esm().bCs2(this.Client);
        }

        private void OnAccountStatusChanged(object a, Qvm.Rvw b)
        {
            // The status is read twice. The sign-out command is updated only when there is no
            // status or the status is zero, and then it follows HvQv() of the stored account.
            int? status = b.GetValue();
            if (!status.HasValue || b.GetValue() == 0)
            {
                uxCs.jxTz.SignOutValdeRo.eWdI(ets.AppSettings.Tv2y().HvQv());
            }
        }

        private void OnRecentCommandRemoved(object a, S2p.ValueEventArgs<jxTc.fxTB> b)
        {
            // Removes one command from the shared list, so LKg stops writing items into it.
            recentFileCommands.Remove(b.Value);
        }

        private qoX.Dop CurrentDocument
        {
            // PCAU() is called on every access, so each use sees whatever document the client
            // holds at that moment.
            get { return Client.PCAU(); }
        }

        private qoX.Dop.Y9a Team
        {
            // Evaluated on every access like CurrentDocument. OnClientClosed checks it for null
            // before it calls Mvmw.
            get { return Client.PCAU().Team; }
        }

        protected override void OnClientAttached(EventArgs a)
        {
            // The event handlers are attached before BuildToolbars, and the base class is notified
            // last, after the menus, toolbars and timers exist.
            Client.Load += new EventHandler(this.OnClientLoad);
            Client.BeforeClose += new EventHandler<h2J.VariableEventArgs>(this.OnClientBeforeClose);
            Client.Closed += new EventHandler(this.OnClientClosed);
            Client.gCvO(new EventHandler(this.OnClientStateChanged));
            // The three document events are attached to the document object current at attach
            // time.
            CurrentDocument.F09N(new EventHandler(this.OnDocumentLoaded));
            CurrentDocument.X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
            CurrentDocument.U09r(new EventHandler(this.OnDocumentFileChanged));
            // Team state changes refresh the project-wide command states and restart the timers
            // through SCQy.
            Team.UvB4(new EventHandler(this.OnTeamStateChanged));
            // Selection changes come through the Info of SyncOuterObject. They drive the one-page
            // prototype command, the print and export labels and the per-page team items.
            Client.DCA6().SyncOuterObject.Info.uW9Q(new EventHandler(this.OnSelectionChanged));
            Client.fCvl(new EventHandler(this.OnActivePageChanged));
            this.BuildToolbars();
            base.OnClientAttached(a);
        }

        private void OnDocumentFileChanged(object a, EventArgs b)
        {
            this.UpdateCurrentFile();
        }

        private void UpdateCurrentFile()
        {
            // A non-empty name that differs from both client paths is added to the recent list and
            // becomes the backup name source. Any other name, including an empty one, sends
            // backups to the RCAc() path.
            string fileName = this.CurrentDocument.FileName;
            if (global::MelsaVan.StringExtensions.IsNotEmpty(fileName) && fileName != this.Client.RCAc() && fileName != this.Client.FCAa())
            {
                this.AddRecentFile(fileName);
                this.CurrentFile = new FileInfo(fileName);
            }
            else
            {
                this.CurrentFile = new FileInfo(this.Client.RCAc());
            }
        }

        private void OnTeamStateChanged(object a, EventArgs b)
        {
            this.UpdateTeamProjectCommands();
            this.SCQy();
        }

        private void OnSelectionChanged(object a, EventArgs b)
        {
            jxTc.fxTB onePage = this.Client.DCA6().PrototypeOnePage;
            // The command is enabled only when a page is selected and the gmh8() value of its item
            // equals bJku(13500). OnRepublish checks the same condition before it does any work.
            onePage.eWdI(this.Client.cCAx() != null && this.Client.rCA5().Wm04(this.Client.cCAx().WCEd()).gmh8() == wxDc.FxDB.bJku(13500));
            this.UpdatePrintAndExportItems();
            this.UpdateTeamItems();
        }

        /// <summary>
        /// Page changes only relabel print and export. Team item states wait for the next selection
        /// change.
        /// </summary>
        private void OnActivePageChanged(object a, EventArgs b)
        {
            this.UpdatePrintAndExportItems();
        }

        private void UpdatePrintAndExportItems()
        {
            // Both items are looked up by key in entry 0 of uW77(), which is the first menu
            // BuildMenus passes to AW7G.
            mxTP.VxTl printItem = this.JCQv().uW77()[0].OWoi(wxDc.FxDB.bJku(21974));
            mxTP.VxTl exportItem = this.JCQv().uW77()[0].OWoi(wxDc.FxDB.bJku(22010));
            // With nothing selected, the two selection commands are disabled and their labels
            // reset to the generic texts BuildMenus first gave them.
            if (Client.cCAx() == null)
            {
                this.Client.DCA6().PrintOuterObject.eWdI(false);
                this.Client.DCA6().ExportToImageOuterObject.eWdI(false);
                printItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(22152));
                exportItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(22172));
            }
            else
            {
                this.Client.DCA6().PrintOuterObject.eWdI(true);
                this.Client.DCA6().ExportToImageOuterObject.eWdI(true);
                string name = "";
                // A page supplies its own name. A master supplies its name joined by two bJku
                // strings to the rmhH() name of the item its Vmsi() points to. Any other object
                // leaves the name empty.
                yFn.SFf page = this.Client.cCAx() as yFn.SFf;
                if (page != null)
                {
                    name = page.Name;
                }
                else
                {
                    OYs.oFz master = this.Client.cCAx() as OYs.oFz;
                    if (master != null)
                    {
                        name = string.Concat(master.Name, wxDc.FxDB.bJku(22062), this.Client.rCA5().Wm04(master.Vmsi().WCEd()).rmhH(), wxDc.FxDB.bJku(22070));
                    }
                }
                // The name goes through StringExtensions.First with 50 before it is placed into
                // both labels, which keeps the menu text bounded.
                name = global::MelsaVan.StringExtensions.First(name, 50);
                printItem.Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22076), new object[] { name });
                exportItem.Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22104), new object[] { name });
            }
        }

        private void UpdateTeamItems()
        {
            jxTc.fxTB update = Client.DCA6().UpdateOuterObject;
            jxTc.fxTB commit = Client.DCA6().CommitOuterObject;
            jxTc.fxTB checkIn = Client.DCA6().CheckInOuterObject;
            jxTc.fxTB checkOut = Client.DCA6().CheckOutOuterObject;
            jxTc.fxTB undoCheckOut = Client.DCA6().UndoCheckOutOuterObject;
            // The per-page items work on the page that fTTA finds for the client. They are enabled
            // only when the document is a team project, something is selected and fTTA returned a
            // page.
            yFn.SFf page = ipv.sp2.fTTA(Client);
            if (this.Team.FvBh() && Client.cCAx() != null && page != null)
            {
                // Entry 4 of uW77() has to be the team menu. It is the fifth menu that BuildMenus
                // passes to AW7G.
                SxTg.ExTU teamMenu = this.JCQv().uW77()[4];
                Quaratia.Platform.TeamStatus.TeamItemStatus state = this.Team.BvsA(page.WCEd());
                // Truncate is called with 13 and false on the page's display name, so long page
                // names keep the menu labels short.
                string pageName = global::MelsaVan.StringExtensions.Truncate(Client.rCA5().Wm04(page.WCEd()).rmhH(), 13, false);
                // Item positions 9 to 13 are the five per-page entries, in the order BuildMenus
                // lists them after the first separator group. Adding or removing an earlier item
                // in the team menu shifts these positions.
                teamMenu.UWoc()[9].Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22212), new object[] { pageName });
                teamMenu.UWoc()[10].Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22288), new object[] { pageName });
                teamMenu.UWoc()[12].Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22362), new object[] { pageName });
                teamMenu.UWoc()[11].Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22392), new object[] { pageName });
                teamMenu.UWoc()[13].Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(22424), new object[] { pageName });
                // Each command's enabled state comes from one flag of the page's team status, as
                // returned by BvsA for the page id.
                update.eWdI(state.IsCheckedIn);
                checkOut.eWdI(state.CanGetLatest);
                undoCheckOut.eWdI(state.CanUndoCheckOut);
                checkIn.eWdI(state.CanCheckIn);
                commit.eWdI(state.IsCheckedOut);
            }
            else
            {
                update.eWdI(false);
                commit.eWdI(false);
                checkIn.eWdI(false);
                checkOut.eWdI(false);
                undoCheckOut.eWdI(false);
            }
        }

        private void UpdateTeamProjectCommands()
        {
            // Every project-wide team command follows this one flag.
            bool konc = this.Team.FvBh();
            Client.DCA6().UpdateTeamProject.eWdI(konc);
            Client.DCA6().CommitTeamProject.eWdI(konc);
            Client.DCA6().CheckInTeamProject.eWdI(konc);
            Client.DCA6().CheckOutTeamProject.eWdI(konc);
            Client.DCA6().UndoCheckOutTeamProject.eWdI(konc);
            Client.DCA6().FileExportTeamProject.eWdI(konc);
            // Sharing as a team project and Save As are allowed only for a document that is not a
            // team project and only while RCAD() returns a value. Converting is allowed for any
            // document that is not a team project.
            Client.DCA6().AddTeamProject.eWdI(!konc && (Client.RCAD() != null));
            Client.DCA6().TeamProjectManager.eWdI(konc);
            Client.DCA6().TeamGetHistoryBrowser.eWdI(konc);
            Client.DCA6().TeamInviteUsers.eWdI(konc);
            Client.DCA6().TeamRepointProject.eWdI(konc);
            Client.DCA6().FileSaveAs.eWdI(!konc && (Client.RCAD() != null));
            Client.DCA6().FileConvertToCurrentVersion.eWdI(!konc);
        }

        private void OnClientLoad(object a, EventArgs b)
        {
            // On load the autosave interval is reread from settings and both timers are restarted.
            this.SCQy();
        }

        private void OnClientBeforeClose(object a, h2J.VariableEventArgs b)
        {
            // Both timers stop before the save question is asked, so neither can fire while the
            // dialog is open. Pending edits are committed first so the changed state is accurate.
            this.StopTimers();
            Client.CommitOuterObject(true);
            // When closing is allowed, the timers stay stopped and any running backup is
            // cancelled. When the user cancels, b.Value is set to true and the timers started
            // again.
            if (fCQ1())
            {
                if (backupWorker != null)
                {
                    backupWorker.Cancel();
                }
                return;
            }
            b.Value = true;
            this.StartTimers();
        }

        private void OnClientClosed(object a, EventArgs b)
        {
            // The product name handler attached in BuildToolbars is removed again here.
            dxAu.IxAq.CmbD(new EventHandler(this.OnProductNameChanged));
            qoX.Dop.Y9a team = this.Team;
            if (team != null)
            {
                // Mvmw is called on the team object only when the document still has one.
                team.Mvmw();
            }
            // After these lines both timer fields are null. Any later StopTimers, StartTimers or
            // SCQy call on this instance would dereference null.
            this.autoSaveTimer.Dispose();
            this.autoSaveTimer = null;
            this.heartbeatTimer.Dispose();
            this.heartbeatTimer = null;
            // The window's recent-file command leaves the shared list, so LKg no longer writes
            // into a closed window.
            if (Client.DCA6() != null)
            {
                recentFileCommands.Remove(Client.DCA6().FileRecent);
            }
        }

        private void OnClientStateChanged(object a, EventArgs b)
        {
        }

        private void OnClearRecentFiles(object a, EventArgs b)
        {
            // The shared list is emptied and the empty list saved, and every window's menu is then
            // refilled.
            recentFiles.Clear();
            ets.AppSettings.SvFf(recentFiles, 10);
            IEnumerable<string> items;
            // When iTGt() is false, the menus show one entry built by OTqY from the localized
            // bJku(16122) text. OnOpenRecent ignores that same text, so choosing the entry does
            // nothing. The shared recentFiles list stays empty either way.
            if (!a3j.f3C.iTGt())
            {
                items = Wgh.zgc.OTqY<string>(hVv.VV2.DT1g(wxDc.FxDB.bJku(16122)));
            }
            else
            {
                // When iTGt() is true, the menus are refilled from what the settings now return
                // for ten entries.
                items = ets.AppSettings.KvF2(10);
            }
            LKg(items);
        }

        private void AddRecentFile(string a)
        {
            // Blank or whitespace-only paths are ignored. A null argument would throw at Trim.
            if (a.Trim().Length == 0)
            {
                return;
            }
            // These two checks look at the document's current file name, not at the argument a.
            // They skip the update when that name equals the client's RCAc() path or the VCYn()
            // path of the services object.
            if (this.Client.PCAU().FileName.Equals(this.Client.RCAc()))
            {
                return;
            }
            if (this.Client.PCAU().FileName.Equals(AppRuntime.AppHost.Services.eCt4().VCYn()))
            {
                return;
            }
            string path;
            // rClu converts the path to the form that is stored. If it throws, the raw argument is
            // stored as given.
            try
            {
                path = AppRuntime.AppHost.Services.rClu(a);
            }
            catch
            {
                path = a;
            }
            string filenameToLower = path.ToLower();
            // Entries are compared after ToLower on both sides, so paths that differ only in case
            // count as the same entry.
            int index = recentFiles.FindIndex(0, delegate(string name) { return filenameToLower.Equals(name.ToLower()); });
            // Example with a full list of ten: if the path is already at index 4, it is removed
            // and reinserted at 0, and the count stays ten. If it is not in the list, the entry at
            // index 9 is dropped first so the insert brings the count back to ten.
            if (index >= 0)
            {
                recentFiles.RemoveAt(index);
            }
            else if (recentFiles.Count == 10)
            {
                recentFiles.RemoveAt(9);
            }
            recentFiles.Insert(0, path);
            // The list is stored before the menus are refreshed, so a new window attached after
            // this reads the same order from settings.
            ets.AppSettings.SvFf(recentFiles, 10);
            LKg(recentFiles);
        }

        public static void LKg(IEnumerable<string> a)
        {
            // vTqL turns the sequence into an array, and that one array is assigned to every
            // registered recent-file list.
            string[] items = Wgh.zgc.vTqL<string>(a);
            foreach (jxTc.fxTB command in recentFileCommands)
            {
                ((ListControls.ListControl)command.Info).Items = items;
            }
        }

        private void OnDocumentLoaded(object a, EventArgs b)
        {
            // FullName of the RCAc() path is compared with the document name. Loading that path
            // itself does not add a recent entry, and AddRecentFile repeats the check against the
            // unexpanded path.
            if (new FileInfo(Client.RCAc()).FullName != Client.PCAU().FileName)
            {
                this.AddRecentFile(Client.PCAU().FileName);
            }
        }

        private void OnDocumentChanged(object a, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> b)
        {
            // Every document change refreshes the backup name source, whatever the change action
            // is.
            this.UpdateCurrentFile();
            // A Refresh change keeps the current backup list. Any other change forgets the tracked
            // backups and then tries to copy the file as it now stands on disk.
            if (b.Value != Quaratia.DocumentModel.Saving.DocumentChangeAction.Refresh)
            {
                this.ClearBackups();
                this.BackupDocument();
            }
            // The team command states and the print and export labels are refreshed after the
            // backup step.
            this.UpdateTeamProjectCommands();
            this.UpdateNewDocumentItems();
        }

        private void UpdateNewDocumentItems()
        {
            // Only the standard and widget library document types relabel the document-wide print
            // and export items. Any other type leaves them unchanged.
            Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType = this.GetDocumentType();
            if (documentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard)
            {
                mxTP.VxTl printItem = this.JCQv().RW7i(wxDc.FxDB.bJku(22466));
                // EnsureNotNull stops here when the menu has no item with this key, so the key
                // must match the one BuildMenus registers.
                Errors.ExceptionExtensions.EnsureNotNull(printItem, wxDc.FxDB.bJku(22496));
                printItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(22526));
                mxTP.VxTl exportItem = this.JCQv().RW7i(wxDc.FxDB.bJku(22548));
                Errors.ExceptionExtensions.EnsureNotNull(exportItem, wxDc.FxDB.bJku(22594));
                exportItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(22636));
                // The page style dialog is available for standard documents and turned off for
                // widget libraries.
                this.Client.DCA6().PageStyleDialog.eWdI(true);
            }
            else if (documentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                mxTP.VxTl printItem = this.JCQv().RW7i(wxDc.FxDB.bJku(22466));
                Errors.ExceptionExtensions.EnsureNotNull(printItem, wxDc.FxDB.bJku(22496));
                printItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(22698));
                mxTP.VxTl exportItem = this.JCQv().RW7i(wxDc.FxDB.bJku(22548));
                Errors.ExceptionExtensions.EnsureNotNull(exportItem, wxDc.FxDB.bJku(22594));
                exportItem.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(22744));
                this.Client.DCA6().PageStyleDialog.eWdI(false);
            }
        }

        private void OnShowInfoDialog(object a, EventArgs b)
        {
            TdI.AppEngine.esm().ACs4(new BZA.ConnectToServerWindow());
        }

        private void OnShowAccountDialogAlternate(object a, EventArgs b)
        {
            HMu.TMq.kMfY(ets.AppSettings.Tv2y(), false, true, false);
        }

        private void OnReservedCommand(object a, EventArgs b)
        {
        }

        /// <summary>
        /// Returns the id of the selected page, or Guid.Empty when nothing is selected. The
        /// per-page team handlers pass this value as a one-element array.
        /// </summary>
        public Guid VGv()
        {
            pxsC.gxsT page = Client.cCAx();
            return page?.WCEd() ?? Guid.Empty;
        }

        public bool fCQ1()
        {
            // When gCAB() reports false, no question is asked and closing is allowed.
            if (!Client.gCAB())
            {
                return true;
            }
            ((EO3.kOV)Client.RCAD()).BringToFront();
            string message;
            // If the document's file exists, the message names that file. Otherwise a fixed
            // message is used.
            if (File.Exists(Client.PCAU().FileName))
            {
                message = string.Concat(wxDc.FxDB.bJku(22902), Path.GetFileName(Client.PCAU().FileName), wxDc.FxDB.bJku(22952));
            }
            else
            {
                message = wxDc.FxDB.bJku(22810);
            }
            Quaratia.Platform.AxDialogResult result = AppRuntime.AppHost.AskYesNoCancelQuestion(hVv.VV2.DT1g(message), null);
            // Cancel blocks the close. Yes allows it only when SaveDocument returns true. No
            // allows it without saving.
            if (result == Quaratia.Platform.AxDialogResult.Cancel)
            {
                return false;
            }
            if (result == Quaratia.Platform.AxDialogResult.Yes)
            {
                return this.SaveDocument();
            }
            return true;
        }

        private iHx.QHs PrimaryView
        {
            get { return Client.hCAt()[0] as iHx.QHs; }
        }

        private PM6.RMZ Editor
        {
            get { return (PM6.RMZ)Client.DiagramEditor; }
        }

        private static bool SpellCheckDictionaryExists
        {
            get
            {
                return File.Exists(Path.Combine(AppRuntime.AppHost.Storage.SCYc(), wxDc.FxDB.bJku(22958), Thread.CurrentThread.CurrentCulture.Name + wxDc.FxDB.bJku(22970)));
            }
        }

        public static bool AKG(object client, object caption, string fileName = null, Quaratia.Platform.ShortcutFileType fileType = Quaratia.Platform.ShortcutFileType.Unknown)
        {
            // Wyly chooses the path to open from the client, file name, caption and shortcut type.
            // A null path means there is nothing to open.
            string path = le7.feQ.Wyly(client, fileName, caption, fileType);
            bool canClose;
            // canClose is worked out before the path is checked. A client with a DCAW() window is
            // asked its save question even when Wyly then returns null.
            if (((Ppf.opO)client).DCAW() == null)
            {
                canClose = true;
            }
            else
            {
                canClose = ((Ppf.opO)client).DCAW().fCQ1();
            }
            if (path == null)
            {
                return false;
            }
            // The user must confirm opening the chosen path. Declining returns false and leaves
            // the current document open.
            if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.IT1i(wxDc.FxDB.bJku(22982), new object[] { path }), hVv.VV2.DT1g(wxDc.FxDB.bJku(23072))))
            {
                return false;
            }
            // The non-short-circuit | makes no difference here, because canClose was already
            // computed. The path opens when Options.bCn9() is true or the current document may be
            // closed.
            if (AppRuntime.AppHost.Options.bCn9() | canClose)
            {
                ((Ppf.opO)client).OpenDocument(path, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The document opens only when CanCloseDocument allows it. The return value tells the
        /// caller whether it opened.
        /// </summary>
        public bool TCQG(string a)
        {
            if (this.CanCloseDocument())
            {
                this.OpenDocument(a);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as TCQG, but it creates a new document of the given type through QCA8 with
        /// false.
        /// </summary>
        public bool ICQE(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType a)
        {
            if (this.CanCloseDocument())
            {
                Client.QCA8(a, false);
                return true;
            }
            return false;
        }

        public void WGq(EventHandler<h2J.VariableEventArgs> a)
        {
            newDocumentQueue.Add(a, true);
        }

        public void wG4(EventHandler<h2J.VariableEventArgs> a)
        {
            newDocumentQueue.Remove(a);
        }

        private void RaiseNewDocumentRequested(h2J.VariableEventArgs a)
        {
            newDocumentQueue.Raise(this, a);
        }

        private void OnNewDocument(object a, EventArgs b)
        {
            // Value starts false. If a queue subscriber sets it to true, the request counts as
            // handled and the default new-document path is skipped.
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseNewDocumentRequested(args);
            if (args.Value)
            {
                return;
            }
            // CanCloseDocument commits pending edits and may show the save question. A cancel
            // there leaves the current document open.
            if (!this.CanCloseDocument())
            {
                return;
            }
            Client.QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
        }

        private void OnNewWidgetLibrary(object a, EventArgs b)
        {
            // Shares the new-document queue with OnNewDocument. Only the document type passed to
            // QCA8 differs.
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseNewDocumentRequested(args);
            if (args.Value)
            {
                return;
            }
            if (!this.CanCloseDocument())
            {
                return;
            }
            Client.QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, false);
        }

        public void VGR(EventHandler<h2J.VariableEventArgs> a)
        {
            newTeamDocumentQueue.Add(a, true);
        }

        public void rGx(EventHandler<h2J.VariableEventArgs> a)
        {
            newTeamDocumentQueue.Remove(a);
        }

        private void RaiseNewTeamDocumentRequested(h2J.VariableEventArgs a)
        {
            newTeamDocumentQueue.Raise(this, a);
        }

        private void OnNewTeamProject(object a, EventArgs b)
        {
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseNewTeamDocumentRequested(args);
            if (args.Value)
            {
                return;
            }
            if (!this.CanCloseDocument())
            {
                return;
            }
            // YyId asks for a new team project location of the given shortcut type. An empty or
            // null result means the user cancelled, so nothing is opened.
            string path = le7.feQ.YyId(Client, Quaratia.Platform.ShortcutFileType.TeamRp);
            if (!string.IsNullOrEmpty(path))
            {
                Client.OpenDocument(path, false);
            }
        }

        private void OnNewTeamLibrary(object a, EventArgs b)
        {
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseNewTeamDocumentRequested(args);
            if (args.Value)
            {
                return;
            }
            if (!this.CanCloseDocument())
            {
                return;
            }
            string path = le7.feQ.YyId(Client, Quaratia.Platform.ShortcutFileType.TeamLib);
            if (!string.IsNullOrEmpty(path))
            {
                Client.OpenDocument(path, false);
            }
        }

        public void wGi(EventHandler<h2J.VariableEventArgs> a)
        {
            getTeamProjectQueue.Add(a, true);
        }

        public void qGg(EventHandler<h2J.VariableEventArgs> a)
        {
            getTeamProjectQueue.Remove(a);
        }

        private void RaiseGetTeamProjectRequested(h2J.VariableEventArgs a)
        {
            getTeamProjectQueue.Raise(this, a);
        }

        private void OnGetTeamProject(object a, EventArgs b)
        {
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseGetTeamProjectRequested(args);
            if (args.Value)
            {
                return;
            }
            // Commits edits first. The save question is asked only when SitePageFileLookup.bCn9()
            // is false.
            Client.CommitOuterObject(true);
            if (!AppRuntime.AppHost.SitePageFileLookup.bCn9() && !this.fCQ1())
            {
                return;
            }
            // GetTeamProject returns the path of the fetched project, or empty when nothing was
            // fetched. Only a non-empty path is opened.
            string path = le7.feQ.GetTeamProject(Client);
            if (!string.IsNullOrEmpty(path))
            {
                Client.OpenDocument(path, true);
            }
        }

        private void OnGetTeamProjectShortcut(object a, EventArgs b)
        {
            // The shortcut type comes from the team settings when the document has them. Otherwise
            // Unknown is passed, and AKG handles the rest.
            qoX.Dop.Y9a team = Client.PCAU().Team;
            qBP.SBl settings = team.JvWY();
            Quaratia.Platform.ShortcutFileType fileType;
            if (settings == null)
            {
                fileType = Quaratia.Platform.ShortcutFileType.Unknown;
            }
            else
            {
                fileType = settings.p0VV();
            }
            AKG(Client, wxDc.FxDB.bJku(23094), null, fileType);
        }

        public void sGk(EventHandler<h2J.VariableEventArgs> a)
        {
            openDocumentQueue.Add(a, true);
        }

        public void IG3(EventHandler<h2J.VariableEventArgs> a)
        {
            openDocumentQueue.Remove(a);
        }

        private void RaiseOpenDocumentRequested(h2J.VariableEventArgs a)
        {
            openDocumentQueue.Raise(this, a);
        }

        private void OnOpenDocument(object a, EventArgs b)
        {
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseOpenDocumentRequested(args);
            if (args.Value)
            {
                return;
            }
            if (this.CanCloseDocument())
            {
                this.OpenDocument();
            }
        }

        private void OnOpenDocumentValue(object a, EventArgs b)
        {
            if (!this.CanCloseDocument())
            {
                return;
            }
            // The sender must be a Command whose Value is the path string. Any other sender makes
            // the casts throw.
            this.OpenDocument((string)((MelsaVan.Commands.Command)a).Value);
        }

        private bool CanCloseDocument()
        {
            // Pending edits are committed before the decision, whatever it turns out to be.
            Client.CommitOuterObject(true);
            // When Options.bCn9() is true, the document may be replaced without asking.
            if (AppRuntime.AppHost.Options.bCn9())
            {
                return true;
            }
            return this.fCQ1();
        }

        private void OpenDocument()
        {
            DxCS.ixCM dialog = new DxCS.ixCM();
            // The filter list pairs each localized caption with a pattern. When team projects are
            // allowed, a fourth pair is added and two patterns are swapped for team-aware ones.
            if (Quaratia.Platform.Configuration.Configurations.AllowTeamProjects)
            {
                dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(23112)), IVT.HVG.XTah, hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)), IVT.HVG.PTaM, hVv.VV2.DT1g(wxDc.FxDB.bJku(23152)), IVT.HVG.TTaT, hVv.VV2.DT1g(wxDc.FxDB.bJku(23192)), IVT.HVG.ATa0, hVv.VV2.DT1g(wxDc.FxDB.bJku(23240)), IVT.HVG.NTav });
            }
            else
            {
                dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(23112)), IVT.HVG.GTat, hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)), IVT.HVG.PTaM, hVv.VV2.DT1g(wxDc.FxDB.bJku(23152)), IVT.HVG.tTay, hVv.VV2.DT1g(wxDc.FxDB.bJku(23240)), IVT.HVG.NTav });
            }
            // Anything other than OK ends the open without touching the current document.
            if (AppRuntime.AppHost.Services.VCtd(dialog) != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }
            this.OpenDocument(dialog.FileName);
        }

        private void OpenDocument(string filename)
        {
            this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(23280)));
            Client.OpenDocument(filename, false);
            this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(23304)));
        }

        private void OnSave(object a, EventArgs b)
        {
            this.SaveDocument();
        }

        private bool SaveDocument()
        {
            // A document with no stored version is treated as the current version. With no version
            // on record, the check below has nothing to compare against the current one.
            fXY.SXF currentVersion = iNq.lN7.TTb0();
            fXY.SXF documentVersion = Client.PCAU().Q09Q() ?? iNq.lN7.TTb0();
            // When KTvH rates the difference at 3 or more, an error is shown and Save As opens
            // without the current name prefilled.
            if (currentVersion.KTvH(documentVersion) >= 3)
            {
                AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(23340), new object[] { iNq.lN7.TTb0().Major }), hVv.VV2.DT1g(wxDc.FxDB.bJku(23540)));
                return this.SaveDocumentAs(false);
            }
            // A document without a file name, or one flagged by IsModified, goes straight to Save As
            // with the name prefilled.
            if (Client.PCAU().FileName.Length <= 0 || Client.PCAU().IsModified)
            {
                return this.SaveDocumentAs(true);
            }
            Client.CommitOuterObject(true);
            FileInfo file = new FileInfo(Client.PCAU().FileName);
            // A file name that lTx7 rejects cannot be saved in place, so the user is told and sent
            // to Save As.
            if (IVT.HVG.lTx7(file.Name))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(23586)));
                return this.SaveDocumentAs(true);
            }
            this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(23752)));
            // Form state lWCU() is active while saving, and the default state is restored at the
            // end.
            AppRuntime.AppHost.Services.ActivateForm(bxT8.rxTa.lWCU());
            // A file that has vanished, or one that AppHostExtensions.Exists reports, is saved
            // through Save As after an information message. In these branches the method returns
            // true whatever the dialog result was.
            if (!file.Exists)
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(23774)));
                this.SaveDocumentAs(true);
            }
            else if (AppExtensions.AppHostExtensions.Exists(file))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(23890)));
                this.SaveDocumentAs(true);
            }
            else
            {
                // Only here is the document written back to its own file.
                Client.PCAU().Save();
            }
            this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(24016)));
            AppRuntime.AppHost.Services.ActivateForm(bxT8.rxTa.Default);
            return true;
        }

        private void SetStatus(string a)
        {
        }

        private bool SaveDocumentAs(bool a = true)
        {
            JxCi.txCy dialog = new JxCi.txCy();
            Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType = Client.rCA5().sm03();
            qoX.Dop document = Client.PCAU();
            string libraryPath, error;
            try
            {
                // The dialog starts in the document's folder, with the name filled in when a is
                // true. A document with no name, or one marked IsModified, starts in the folder
                // stored for its document type.
                if (document.FileName.Length > 0 && !document.IsModified)
                {
                    FileInfo file = new FileInfo(document.FileName);
                    dialog.rWXz(file.Directory.FullName);
                    if (a)
                    {
                        dialog.FileName = file.Name;
                    }
                }
                else
                {
                    // cs5 returns the folder that Kse stored for this document type after the last
                    // successful Save As dialog.
                    dialog.rWXz(pdN.Yd3.cs5(documentType));
                }
            }
            catch
            {
            }
            // Widget libraries always start in the default library folder, which is created first
            // if it is missing. They get their own filter and default extension.
            if (documentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                libraryPath = DvI.Yv1.DefaultLibraryPath;
                if (!Directory.Exists(libraryPath))
                {
                    Directory.CreateDirectory(libraryPath);
                }
                dialog.rWXz(libraryPath);
                dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(24050)), wxDc.FxDB.bJku(24098) });
                dialog.rWAy(wxDc.FxDB.bJku(24116));
            }
            else
            {
                dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)), wxDc.FxDB.bJku(24130) });
                dialog.rWAy(wxDc.FxDB.bJku(24142));
            }
            // Returns false only when the dialog is dismissed. After OK it returns true even if
            // the save itself fails and a warning is shown.
            if (AppRuntime.AppHost.Services.VCtd(dialog) == Quaratia.Platform.AxDialogResult.OK)
            {
                // The chosen folder is remembered for this document type, so the next dialog for
                // the same type starts there.
                pdN.Yd3.Kse(Client.rCA5().sm03(), IVT.HVG.Folder(dialog.FileName));
                Client.CommitOuterObject(true);
                // Timers stop and the tracked backups are forgotten before the save, so no backup
                // is made of the old file while it is being renamed.
                this.StopTimers();
                this.ClearBackups();
                this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(23752)));
                if (document.SaveAs(dialog.FileName, out error))
                {
                    this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(24016)));
                    // After a successful save the new file becomes the backup name source, and a
                    // first backup of it is taken.
                    this.CurrentFile = new FileInfo(document.FileName);
                    this.BackupDocument();
                }
                else
                {
                    this.SetStatus("");
                    AppRuntime.AppHost.ShowWarningMessage(error, null);
                }
                // Timers restart on both the success and the failure path.
                this.StartTimers();
                return true;
            }
            return false;
        }

        private void OnSaveAs(object a, EventArgs b)
        {
            Client.CommitOuterObject(true);
            this.SaveDocumentAs(true);
            // SCQy rereads the autosave interval and restarts the timers that SaveDocumentAs just
            // restarted.
            this.SCQy();
        }

        private void OnConvertDocument(object a, EventArgs b)
        {
            Client.pCv5(Client.PCAU());
        }

        private void OnImportFromFile(object a, EventArgs b)
        {
            // The current document is committed and flushed before another document is merged into
            // it.
            Client.CommitOuterObject(true);
            Client.PCAU().FlushPending();
            qoX.Dop source;
            fXY.SXF version;
            string error;
            DxCS.ixCM dialog = new DxCS.ixCM();
            dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(23112)), IVT.HVG.XTah, hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)), IVT.HVG.PTaM, hVv.VV2.DT1g(wxDc.FxDB.bJku(23152)), IVT.HVG.TTaT, hVv.VV2.DT1g(wxDc.FxDB.bJku(23192)), IVT.HVG.ATa0 });
            if (dialog.gWXf() != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }
            // Importing a document into itself is refused with a message. Only an exact,
            // case-sensitive match of the two file names is caught.
            if (dialog.FileName.Equals(Client.PCAU().FileName))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(24150)));
                return;
            }
            try
            {
                // The first version check uses c086, which reads only the chosen file. If that
                // check throws, the error is ignored and the full load below makes the decision.
                if (!CheckVersionCompatible(qoX.Dop.c086(dialog.FileName)))
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
            try
            {
                source = new qoX.Dop();
                source.v09l(false);
                // Team files are opened through the team object, and any other file through a
                // plain Load with read-write access.
                if (IVT.HVG.kTxC(dialog.FileName))
                {
                    source.Team.GvmN(dialog.FileName, out error, false);
                }
                else
                {
                    source.Load(dialog.FileName, out error, true, Quaratia.IO.AccessMode.ReadWrite);
                }
                // A load error message is shown as a warning, but the import goes on with whatever
                // was loaded.
                if (!string.IsNullOrEmpty(error))
                {
                    AppRuntime.AppHost.ShowWarningMessage(error, null);
                }
                version = source.Q09Q();
                if (!CheckVersionCompatible(version))
                {
                    return;
                }
                // The document has passed the major version check, but if it is still older than
                // lN7.jTbi it is converted with pCv5 before the import.
                if (version < iNq.lN7.jTbi)
                {
                    Client.pCv5(source);
                }
            }
            catch
            {
                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(24262)), hVv.VV2.DT1g(wxDc.FxDB.bJku(24622)));
                return;
            }
            // The import dialog takes the loaded document as its source and the client's document
            // as its target, and bC3 shows it.
            bC0.jCt import = new bC0.jCt();
            import.Client = Client;
            import.Shid(source);
            import.vhiF(Client.PCAU());
            new zCN.bC3(import, false).Khp2();
        }

        private static bool CheckVersionCompatible(object a)
        {
            fXY.SXF version = (fXY.SXF)a;
            // Only major versions are compared. With a current major of 10, a file of major 9
            // gives -1 and the too-old warning, 11 gives 1 and the too-new warning, and 10 passes.
            int difference = version.Major - iNq.lN7.TTb0().Major;
            if (difference < 0)
            {
                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(24650), new object[] { version.iTvd(3), iNq.lN7.TTb0().iTvd(3) }), hVv.VV2.DT1g(wxDc.FxDB.bJku(24910)));
                return false;
            }
            if (difference <= 0)
            {
                return true;
            }
            AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(24938), new object[] { version.iTvd(3), iNq.lN7.TTb0().iTvd(3) }), hVv.VV2.DT1g(wxDc.FxDB.bJku(24622)));
            return false;
        }

        private void OnReservedFileCommand(object a, EventArgs b)
        {
        }

        private void OnShowPreferencesPage(object a, EventArgs b)
        {
            // Opens the preferences on the page named by RLM.QhVA, while OnShowPreferences opens
            // them with an empty page name.
            TdI.AppEngine.esm().dCsD(mLS.RLM.QhVA);
        }

        private void OnOpenPickedFile(object a, EventArgs b)
        {
            // ShowRestoreDialog returns an empty value when nothing was picked. The picked path
            // opens only when it is non-empty and the current document may be closed.
            string path = rRe.RestoreBackupsForm.ShowRestoreDialog("");
            if (global::MelsaVan.StringExtensions.IsNotEmpty(path) && this.CanCloseDocument())
            {
                this.OpenDocument(path);
            }
        }

        public void mGK(EventHandler<h2J.VariableEventArgs> a)
        {
            openRecentQueue.Add(a, true);
        }

        public void VGQ(EventHandler<h2J.VariableEventArgs> a)
        {
            openRecentQueue.Remove(a);
        }

        private void RaiseOpenRecentRequested(h2J.VariableEventArgs a)
        {
            openRecentQueue.Raise(this, a);
        }

        private void OnOpenRecent(object a, EventArgs b)
        {
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseOpenRecentRequested(args);
            if (args.Value)
            {
                return;
            }
            // The sender is the recent-file list itself, and its Value is the chosen entry.
            ListControls.ListControl item = (ListControls.ListControl)a;
            // The placeholder entry that OnClearRecentFiles shows carries this same localized text
            // and is not a path, so it is skipped.
            if (item.Value.Equals(hVv.VV2.DT1g(wxDc.FxDB.bJku(16122))))
            {
                return;
            }
            if (!this.CanCloseDocument())
            {
                return;
            }
            this.OpenDocument(item.Value.ToString());
        }

        public void iGE(EventHandler<h2J.VariableEventArgs> a)
        {
            exitQueue.Add(a, true);
        }

        public void XGI(EventHandler<h2J.VariableEventArgs> a)
        {
            exitQueue.Remove(a);
        }

        private void RaiseExitRequested(h2J.VariableEventArgs a)
        {
            exitQueue.Raise(this, a);
        }

        private void OnExit(object a, EventArgs b)
        {
            // When a subscriber handles the exit request, the window stays open and nothing is
            // committed.
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            this.RaiseExitRequested(args);
            if (args.Value)
            {
                return;
            }
            // Edits are committed before CloseClient. The save question comes from the close
            // sequence, through OnClientBeforeClose.
            Client.CommitOuterObject(true);
            Client.CloseClient();
        }

        private void OnShowPreferences(object a, EventArgs b)
        {
            TdI.AppEngine.esm().dCsD("");
        }

        private void OnUndo(object a, EventArgs b)
        {
            Client.Undo();
        }

        private void OnRedo(object a, EventArgs b)
        {
            Client.Redo();
        }

        private void OnCut(object a, EventArgs b)
        {
            Client.Cut();
        }

        private void OnCopy(object a, EventArgs b)
        {
            Client.Copy();
        }

        private void OnPaste(object a, EventArgs b)
        {
            Client.Paste();
        }

        private void OnSelectAll(object a, EventArgs b)
        {
            Client.SelectAll();
        }

        private void OnDelete(object a, EventArgs b)
        {
            Client.Delete();
        }

        private void OnFind(object a, EventArgs b)
        {
            // Find and Replace open the same dialog for this client and differ only in the mode
            // passed.
            TdI.AppEngine.esm().YCsM(Client, Quaratia.Platform.FindReplaceMode.Search);
        }

        private void OnReplace(object a, EventArgs b)
        {
            TdI.AppEngine.esm().YCsM(Client, Quaratia.Platform.FindReplaceMode.Replace);
        }

        private void OnSpellCheck(object a, EventArgs b)
        {
            // Without a diagram there is nothing to check, and no message is shown.
            if (Editor.Diagram == null)
            {
                return;
            }
            if (!SpellCheckDictionaryExists)
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(25100)));
                return;
            }
            // ECA2 runs before the checker is created, and FCAk with the primary view follows a
            // completed check.
            Client.ECA2();
            uaI.ia1 spellChecker = new uaI.ia1();
            // PrimaryView is the first view of hCAt() cast with as, so it is null when that view
            // is of another type.
            spellChecker.jt2q(this.PrimaryView);
            // When Gt2W() reports true, the dialog is not shown and FCAk is not called.
            if (spellChecker.Gt2W())
            {
                return;
            }
            spellChecker.Khp2();
            Client.FCAk(this.PrimaryView);
        }

        private void OnShowProjectDialog(object a, EventArgs b)
        {
            Client.CommitOuterObject(true);
            new Quaratia.ProjectManagerViewer.SpecManager.SpecView(Client).Khp2();
        }

        private void OnRunUtility(object a, EventArgs b)
        {
            Ecx.Rcs.N0nx();
        }

        private async void OnGenerate(object a, EventArgs b)
        {
            // When prs is true for the sitemap's top-level children, an information message is
            // shown instead of generating.
            if (Wgh.zgc.prs(this.Client.rCA5().Sitemap.Tree.Children))
            {
                AppRuntime.AppHost.ShowInformationMessage(yV0.hVt.VTKv);
                return;
            }
            // async void: an exception thrown by FCA7 after the first await does not reach the
            // command that fired this handler.
            await this.Client.FCA7();
        }

        private void OnGenerateWithOptions(object a, EventArgs b)
        {
            // Generation starts only after the options dialog closes with OK. The same path as the
            // plain command then runs, including its sitemap check.
            if (new mZ4.OZL(Client).Khp2() == Quaratia.Platform.AxDialogResult.OK)
            {
                this.OnGenerate(null, null);
            }
        }

        private void OnShowContextMenu(object a, EventArgs b)
        {
            Client.ShowContextMenu(contextMenu, ((MelsaVan.Commands.Controls.CommandCheckbox)a).Text);
        }

        private void OnShowToolboxContextMenu(object a, EventArgs b)
        {
            Client.ShowContextMenu(toolboxContextMenu, ((MelsaVan.Commands.Controls.CommandCheckbox)a).Text);
        }

        private void OnPublishTo(object a, EventArgs b)
        {
            // Both publish handlers go through PQa. This one passes true for selectLocation, and
            // OnPublish passes false.
            PQa(Client, true);
        }

        private void OnGenerateOutput(object a, EventArgs b)
        {
            Icq.SpecSettings settings;
            Client.CommitOuterObject(true);
            // Generation runs only when rl3 returns true and hands back settings. VTK5 runs
            // afterwards in either case.
            if (DHZ.nH4.rl3(Client, Client.rCA5().StickyIconLibraryFolderId, out settings, false, null))
            {
                DHZ.nH4.Generate(Client.PCAU(), settings, Client);
            }
            UVw.iVn.VTK5();
        }

        private void OnShowAccountDialog(object a, EventArgs b)
        {
            HMu.TMq.kMfY(ets.AppSettings.Tv2y(), false, false, false);
        }

        private void OnAccountAction(object a, EventArgs b)
        {
            ets.AppSettings.Tv2y().HvKK();
        }

        public static void hQO(object sender, object e)
        {
            new IRS.YRM().Khp2();
        }

        private void OnShowSecondaryDialog(object a, EventArgs b)
        {
            new cjE.pjh().Khp2();
        }

        private void OnPublish(object a, EventArgs b)
        {
            PQa(Client, false);
        }

        public static void PQa(object client, bool selectLocation)
        {
            // The publish dialog is opened with Guid.Empty. Any result other than OK ends the
            // call.
            sZ2.nZ9 dialog = new sZ2.nZ9((Ppf.opO)client, Guid.Empty, selectLocation, false);
            if (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK)
            {
                return;
            }
            // A team publish fires the client's CommitTeamProject command and skips the ql1
            // publish path.
            if (dialog.OMT2() == Quaratia.Platform.WindowlessControls.PublishType.Team)
            {
                ((Ppf.opO)client).DCA6().CommitTeamProject.Fire();
                return;
            }
            DHZ.nH4.ql1(dialog, client);
        }

        private void OnRepublish(object a, EventArgs b)
        {
            if (Client.cCAx() == null)
            {
                return;
            }
            // The same guard as OnSelectionChanged. Only a selected item whose gmh8() equals
            // bJku(13500) is published.
            var page = Client.rCA5().Wm04(Client.cCAx().WCEd());
            if (page.gmh8() != wxDc.FxDB.bJku(13500))
            {
                return;
            }
            Client.CommitOuterObject(true);
            // The package is fetched by the page's PackageId and type, and is cast to oFv. It is
            // finalized with g0x2 and disposed after the publish below.
            dFt.oFv package = (dFt.oFv)Client.PCAU().a0d8(page.PackageId, page.gmh8());
            qca.fcu settings = (qca.fcu)DHZ.nH4.Ilg(Client, Client.rCA5().LibrarySourcePackageId);
            // The target folder defaults to i0Yg() of the library settings. For team projects the
            // two team values are copied into the settings before the status check.
            string folder = settings.i0Yg();
            qoX.Dop.Y9a team = Client.PCAU().Team;
            if (team.FvBh())
            {
                settings.x0YG(team.JvWY().d0Vl());
                settings.Y0Y1(team.JvWY().G0Vb());
                Quaratia.Platform.TeamStatus.TeamItemStatus state = team.BvsA(settings.PackageId);
                // A team project that the state does not mark with IsCheckedOut or IsUnsafeOrConflicted, and whose
                // settings report e0Y3, publishes to the f0YQ folder.
                if (!state.IsCheckedOut && !state.IsUnsafeOrConflicted && settings.e0Y3())
                {
                    folder = settings.f0YQ();
                    settings.b0Yl(true);
                }
            }
            // When the folder is empty or missing, or f0YH() does not contain this package's id,
            // the full publish dialog opens instead, with the location selectable.
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder) || !Wgh.zgc.zT4Q<Guid>(settings.f0YH(), package.PackageId))
            {
                this.OnPublishTo(a, b);
                return;
            }
            string author;
            // The author written into the settings is the settings user's name for ordinary
            // documents and the H0VK() value of the team settings for team projects.
            if (!team.FvBh())
            {
                author = settings.uCEn().Name;
            }
            else
            {
                author = team.JvWY().H0VK();
            }
            settings.T0Yt(author);
            AppRuntime.AppHost.Services.ActivateForm(bxT8.rxTa.lWCU());
            // The publish runs between the lWCU() and Default form states. The package is then
            // finalized and disposed, so it must not be used after this call.
            HNo.hNY.fT89(settings, Client.PCAU(), package, true, null, null);
            package.g0x2();
            package.Dispose();
            AppRuntime.AppHost.Services.ActivateForm(bxT8.rxTa.Default);
        }

        private void OnOpenEditionLink(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(AppRuntime.AppHost.Services.xClA(wxDc.FxDB.bJku(25228) + G2e.a2K.wviu(Quaratia.Platform.Configuration.Configurations.Active.Edition)));
        }

        private void OnOpenHelpLink(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(AppRuntime.AppHost.Services.lClR());
        }

        private void OnOpenSearchLink(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(AppRuntime.AppHost.Services.mClQ());
        }

        private void OnOpenForumLink(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(AppRuntime.AppHost.Services.rClM());
        }

        private void OnOpenFeedbackLink(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(AppRuntime.AppHost.Services.fCl2());
        }

        private void OnShowStartWindow(object a, EventArgs b)
        {
            // An already visible window from OGN is focused rather than opened again.
            if (OGN != null && OGN.Visible)
            {
                OGN.Focus();
                return;
            }
            // With a document present, the start screen is shown over it through wQQ. Without one,
            // a new standard document is created with true once CanCloseDocument allows it.
            if (Client.rCA5() != null)
            {
                this.wQQ((hdw.Xdn)Client);
                return;
            }
            if (!this.CanCloseDocument())
            {
                return;
            }
            Client.QCA8(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, true);
        }

        private void OnShowClientTools(object a, EventArgs b)
        {
            TdI.AppEngine.esm().tCsR(Client);
        }

        private void OnOpenProductLink(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(yV0.hVt.IT1e);
        }

        private void OnShowClientSettings(object a, EventArgs b)
        {
            TdI.AppEngine.esm().cCsA(Client);
        }

        private void OnCheckForUpdate(object a, EventArgs b)
        {
            ydJ.rdk.EqS(true);
        }

        private void OnShareAsTeamProject(object a, EventArgs b)
        {
            Client.CommitOuterObject(true);
            Client.PCAU().FlushPending();
            // When SitePageFileLookup.bCn9() is true, no save question is asked, but a document
            // that is already a team project is refused with a message. When it is false, the save
            // question decides.
            if (AppRuntime.AppHost.SitePageFileLookup.bCn9())
            {
                if (Client.PCAU().Team.FvBh())
                {
                    AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(25250)));
                    return;
                }
            }
            else if (!this.fCQ1())
            {
                return;
            }
            // KyI9 shares the document and returns the path of the resulting project. Only a
            // non-empty path is opened.
            string path = le7.feQ.KyI9(Client.PCAU(), Client);
            if (!string.IsNullOrEmpty(path))
            {
                Client.OpenDocument(path, false);
            }
        }

        private void OnGetTeamProjectDirect(object a, EventArgs b)
        {
            Client.CommitOuterObject(true);
            if (!AppRuntime.AppHost.SitePageFileLookup.bCn9() && !this.fCQ1())
            {
                return;
            }
            string path = le7.feQ.GetTeamProject(Client);
            if (!string.IsNullOrEmpty(path))
            {
                Client.OpenDocument(path, true);
            }
        }

        private void OnUpdateTeamProject(object a, EventArgs b)
        {
            // Updates the whole project with false. The per-page handlers below pass the selected
            // page's id.
            le7.feQ.UpdateTeamProject(Client, false);
        }

        private void OnCommitTeamProject(object a, EventArgs b)
        {
            le7.feQ.xyIV(Client);
        }

        private void OnUpdateSelection(object a, EventArgs b)
        {
            le7.feQ.vyIe(Client, new Guid[] { this.VGv() }, false);
        }

        private void OnCheckOutTeamProject(object a, EventArgs b)
        {
            le7.feQ.ByIF(Client);
        }

        private void OnCheckInTeamProject(object a, EventArgs b)
        {
            le7.feQ.KyIf(Client);
        }

        private void OnUndoCheckOutTeamProject(object a, EventArgs b)
        {
            le7.feQ.hyI5(Client);
        }

        private void OnCommitSelection(object a, EventArgs b)
        {
            le7.feQ.WyIA(Client, new Guid[] { this.VGv() });
        }

        private void OnUpdateSelectionForced(object a, EventArgs b)
        {
            le7.feQ.vyIe(Client, new Guid[] { this.VGv() }, true);
        }

        private void OnCheckOutSelection(object a, EventArgs b)
        {
            le7.feQ.yyIU(Client, new Guid[] { this.VGv() });
        }

        private void OnCheckInSelection(object a, EventArgs b)
        {
            le7.feQ.gyIp(Client, new Guid[] { this.VGv() });
        }

        private void OnOpenTeamProjectPage(object a, EventArgs b)
        {
            // Each team page handler opens a web page from the team object's cvWj() value. The
            // three handlers differ in which of its addresses they pass to dClV.
            AppRuntime.AppHost.Services.dClV(Client.PCAU().Team.cvWj().PsSN());
        }

        private void OnOpenTeamInvitePage(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(Client.PCAU().Team.cvWj().fsSY());
        }

        private void OnRepointTeamProject(object a, EventArgs b)
        {
            // After the server selection dialog closes with OK, a fixed localized message is shown
            // with ShowErrorMessage.
            if (new ServerSelection.ServerSelectionDialog(Client.PCAU().Team.cvWj()).Khp2() == Quaratia.Platform.AxDialogResult.OK)
            {
                AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(25408)), hVv.VV2.DT1g(wxDc.FxDB.bJku(25528)));
            }
        }

        private void OnOpenTeamManagerPage(object a, EventArgs b)
        {
            AppRuntime.AppHost.Services.dClV(Client.PCAU().Team.cvWj().HsSn());
        }

        private void OnReservedTeamCommand(object a, EventArgs b)
        {
        }

        private void BuildMenus()
        {
            SxTg.ExTU fileMenu, editMenu, toolsMenu, menu;
            int menuIndex;

            // The recent submenu holds the list command, a separator and the clear command. It
            // sits inside the file menu after Open.
            menu = new SxTg.ExTU(FileMenuTitle, 0);
            SxTg.ExTU recentMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(25626)), 0);
            recentMenu.aWoN(new mxTP.VxTl[] { new mxTP.VxTl(Client.DCA6().FileRecent, hVv.VV2.DT1g(wxDc.FxDB.bJku(25654)), null), mxTP.VxTl.PW8R, new mxTP.VxTl(Client.DCA6().FileClearRecent, hVv.VV2.DT1g(wxDc.FxDB.bJku(25670)), null) });
            string exitText;
            // The exit item's text depends on SitePageFileLookup.bCn9().
            if (!AppRuntime.AppHost.SitePageFileLookup.bCn9())
            {
                exitText = hVv.VV2.DT1g(wxDc.FxDB.bJku(26224));
            }
            else
            {
                exitText = hVv.VV2.DT1g(wxDc.FxDB.bJku(26238));
            }
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().FileNew, hVv.VV2.DT1g(wxDc.FxDB.bJku(25566)), uvO.Hv0.new_16),
                new mxTP.VxTl(Client.DCA6().FileNewWidgetLibrary, hVv.VV2.DT1g(wxDc.FxDB.bJku(25578)), uvO.Hv0.new_16),
                new mxTP.VxTl(Client.DCA6().FileOpen, hVv.VV2.DT1g(wxDc.FxDB.bJku(25606)), uvO.Hv0.open_16),
                recentMenu,
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FileSave, hVv.VV2.DT1g(wxDc.FxDB.bJku(25712)), uvO.Hv0.save_16),
                new mxTP.VxTl(Client.DCA6().FileSaveAs, hVv.VV2.DT1g(wxDc.FxDB.bJku(25726)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FileImport, hVv.VV2.DT1g(wxDc.FxDB.bJku(25752)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FileNewTeamProject, hVv.VV2.IT1i(wxDc.FxDB.bJku(25802), new object[] { dxAu.IxAq.ymZz() }), null),
                new mxTP.VxTl(Client.DCA6().FileNewTeamLibrary, hVv.VV2.IT1i(wxDc.FxDB.bJku(25852), new object[] { dxAu.IxAq.ymZz() }), null),
                new mxTP.VxTl(Client.DCA6().FileGetTeamProject, hVv.VV2.IT1i(wxDc.FxDB.bJku(25902), new object[] { dxAu.IxAq.ymZz() }), null),
                new mxTP.VxTl(Client.DCA6().FileExportTeamProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(25970)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().PrintSetup, hVv.VV2.DT1g(wxDc.FxDB.bJku(26036)), null),
                new mxTP.VxTl(Client.DCA6().PrintDocument, hVv.VV2.DT1g(wxDc.FxDB.bJku(22526)), uvO.Hv0.print_16),
                new mxTP.VxTl(Client.DCA6().PrintOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(22152)), null),
                new mxTP.VxTl(Client.DCA6().ExportToImageOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(22172)), null),
                new mxTP.VxTl(Client.DCA6().ExportToImageDocument, hVv.VV2.DT1g(wxDc.FxDB.bJku(22636)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FileAutoSave, hVv.VV2.DT1g(wxDc.FxDB.bJku(26094)), null),
                new mxTP.VxTl(Client.DCA6().FileRecover, hVv.VV2.DT1g(wxDc.FxDB.bJku(26136)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().Preferences, wxDc.FxDB.bJku(26196), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().FileExit, exitText, null)
            });
            fileMenu = menu;
            // When OvxN is true for Options.wCns(), the file menu item with key bJku(26254) is
            // hidden. It stays in the menu, so index-based lookups are not shifted.
            if (G2e.a2K.OvxN(AppRuntime.AppHost.Options.wCns()))
            {
                fileMenu.OWoi(wxDc.FxDB.bJku(26254)).Visible = false;
            }
            JCQv().AW7G(fileMenu);
            // In debug runs the convert command is inserted right after Save As. Its position is
            // found with IsSaveAsItem, so it follows Save As wherever that entry sits.
            if (a3j.f3C.RunDebug)
            {
                SxTg.ExTU debugFileMenu = JCQv().lW7x(FileMenuTitle);
                debugFileMenu.CWo3(Wgh.zgc.fTq4<mxTP.VxTl>(debugFileMenu.UWoc(), new HgT.ag8<mxTP.VxTl>(this.IsSaveAsItem)) + 1, new mxTP.VxTl(Client.DCA6().FileConvertToCurrentVersion, hVv.VV2.DT1g(wxDc.FxDB.bJku(26280)), null));
            }

            menu = new SxTg.ExTU(EditMenuTitle, 0);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().Undo, hVv.VV2.DT1g(wxDc.FxDB.bJku(26368)), uvO.Hv0.undo_16),
                new mxTP.VxTl(Client.DCA6().Redo, hVv.VV2.DT1g(wxDc.FxDB.bJku(26382)), uvO.Hv0.redo_16),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().Cut, hVv.VV2.DT1g(wxDc.FxDB.bJku(19934)), uvO.Hv0.cut_16),
                new mxTP.VxTl(Client.DCA6().Copy, hVv.VV2.DT1g(wxDc.FxDB.bJku(19946)), uvO.Hv0.copy_16),
                new mxTP.VxTl(Client.DCA6().Paste, hVv.VV2.DT1g(wxDc.FxDB.bJku(19960)), uvO.Hv0.paste_16),
                new mxTP.VxTl(Client.DCA6().sW2J(), hVv.VV2.DT1g(wxDc.FxDB.bJku(26396)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().Find, hVv.VV2.DT1g(wxDc.FxDB.bJku(26428)), null),
                new mxTP.VxTl(Client.DCA6().Replace, hVv.VV2.DT1g(wxDc.FxDB.bJku(26442)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().SelectAll, hVv.VV2.DT1g(wxDc.FxDB.bJku(26462)), null),
                new mxTP.VxTl(Client.DCA6().Delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), null)
            });
            editMenu = menu;
            // The spell check entry is added only when the culture's dictionary exists, and it
            // starts disabled. The toolbar button is hidden in the opposite case.
            if (SpellCheckDictionaryExists)
            {
                Client.DCA6().SpellCheck.eWdI(false);
                editMenu.mWoP(mxTP.VxTl.PW8R);
                editMenu.mWoP(new mxTP.VxTl(Client.DCA6().SpellCheck, hVv.VV2.DT1g(wxDc.FxDB.bJku(26488)), null));
            }
            JCQv().AW7G(editMenu);

            // The tools menu is created with 4 where the other menus pass 0. Its items are added
            // one by one with SWog and mWoP.
            toolsMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(26522)), 4);
            toolsMenu.SWog(Client.DCA6().WidgetStyleDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(26542)), null);
            toolsMenu.SWog(Client.DCA6().PageStyleDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(26594)), null);
            toolsMenu.mWoP(mxTP.VxTl.PW8R);
            toolsMenu.SWog(Client.DCA6().CustomFieldsDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(26642)), null);
            toolsMenu.mWoP(mxTP.VxTl.PW8R);
            toolsMenu.SWog(Client.DCA6().GlobalVariablesDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(26696)), null);
            toolsMenu.mWoP(mxTP.VxTl.PW8R);
            toolsMenu.SWog(Client.DCA6().QWfN(), hVv.VV2.DT1g(wxDc.FxDB.bJku(26740)), null);
            // The item with key bJku(26788) is hidden, not removed, when the active configuration
            // disallows annotations.
            if (!Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
            {
                toolsMenu.OWoi(wxDc.FxDB.bJku(26788)).Visible = false;
            }
            JCQv().AW7G(toolsMenu);

            this.contextMenu = yxTX.GxTp.cW7X(hVv.VV2.DT1g(wxDc.FxDB.bJku(26828)), sharedCommands, 0);
            List<jxTc.fxTB> toolboxCommands = new List<jxTc.fxTB>();
            toolboxCommands.Add(Client.DCA6().ToggleLeftToolboxes);
            toolboxCommands.Add(Client.DCA6().ToggleRightToolboxes);
            this.toolboxContextMenu = yxTX.GxTp.cW7X(hVv.VV2.DT1g(wxDc.FxDB.bJku(26860)), toolboxCommands, 0);
            List<jxTc.fxTB> accountCommands = new List<jxTc.fxTB>();
            accountCommands.Add(Client.DCA6().SignInValdeRo);
            accountCommands.Add(uxCs.jxTz.SignOutValdeRo);
            yxTX.GxTp.cW7X(hVv.VV2.DT1g(wxDc.FxDB.bJku(26886)), accountCommands, 0);
            JCQv().AW7G(SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(26916)), sharedCommands, 7));
            // Menus created from here on get consecutive positions: the team menu 9, the window
            // menu 10 and help 11.
            menuIndex = 9;

            menu = new SxTg.ExTU(TeamMenuTitle, 0);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().AddTeamProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(26936)), null),
                new mxTP.VxTl(Client.DCA6().GetTeamProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27022)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().UpdateTeamProject, hVv.VV2.IT1i(wxDc.FxDB.bJku(27084), new object[] { uvO.Hv0.gvHP() }), null),
                new mxTP.VxTl(Client.DCA6().CommitTeamProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27160)), uvO.Hv0.team_send_all_changes),
                new mxTP.VxTl(Client.DCA6().CheckOutTeamProject, hVv.VV2.IT1i(wxDc.FxDB.bJku(27234), new object[] { uvO.Hv0.KvH3() }), null),
                new mxTP.VxTl(Client.DCA6().CheckInTeamProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27280)), uvO.Hv0.team_check_in_everything),
                new mxTP.VxTl(Client.DCA6().UndoCheckOutTeamProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27324)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().UpdateOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27368)), uvO.Hv0.team_get_changes_directory),
                new mxTP.VxTl(Client.DCA6().CommitOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27436)), uvO.Hv0.team_send_changes_directory),
                new mxTP.VxTl(Client.DCA6().CheckOutOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27502)), uvO.Hv0.team_check_out),
                new mxTP.VxTl(Client.DCA6().CheckInOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27526)), uvO.Hv0.team_check_in),
                new mxTP.VxTl(Client.DCA6().UndoCheckOutOuterObject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27548)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().TeamGetHistoryBrowser, hVv.VV2.DT1g(wxDc.FxDB.bJku(27582)), uvO.Hv0.team_browse_project_history),
                new mxTP.VxTl(Client.DCA6().TeamInviteUsers, hVv.VV2.DT1g(wxDc.FxDB.bJku(27648)), null),
                new mxTP.VxTl(Client.DCA6().TeamRepointProject, hVv.VV2.DT1g(wxDc.FxDB.bJku(27684)), null)
            });
            menu.IWoT(menuIndex++);
            JCQv().AW7G(menu);
            JCQv().AW7G(SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(27736)), windowCommands, menuIndex++));

            // The about item is kept in a field so UpdateProductName can rewrite its text later.
            aboutMenuItem = new mxTP.VxTl(Client.DCA6().AboutUbiquity, yV0.hVt.lT1b(Quaratia.Platform.Configuration.Configurations.AppendVersion(false, false)), null);
            menu = new SxTg.ExTU(HelpMenuTitle, 0);
            menu.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.DCA6().Help, hVv.VV2.DT1g(wxDc.FxDB.bJku(27756)), null),
                new mxTP.VxTl(Client.DCA6().Search, hVv.VV2.DT1g(wxDc.FxDB.bJku(27798)), null),
                new mxTP.VxTl(Client.DCA6().Forum, hVv.VV2.DT1g(wxDc.FxDB.bJku(27846)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().SubmitFeedback, hVv.VV2.DT1g(wxDc.FxDB.bJku(27912)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().StartDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(27952)), null),
                new mxTP.VxTl(Client.DCA6().ManageLicenseKey, hVv.VV2.DT1g(wxDc.FxDB.bJku(27992)), null),
                new mxTP.VxTl(Client.DCA6().StartEnterpriseTrial, hVv.VV2.DT1g(wxDc.FxDB.bJku(28032)), null),
                mxTP.VxTl.PW8R,
                new mxTP.VxTl(Client.DCA6().CheckForUpdate, hVv.VV2.DT1g(wxDc.FxDB.bJku(28080)), null),
                aboutMenuItem,
                new mxTP.VxTl(Client.DCA6().ThanksDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(28126)), null)
            });
            menu.IWoT(menuIndex);
            JCQv().AW7G(menu);

            // When gCnI() is true, the two commands with keys bJku(28150) and bJku(28162) are
            // disabled and their menu items hidden.
            if (AppRuntime.AppHost.SitePageFileLookup.gCnI())
            {
                JCQv().YW7K(wxDc.FxDB.bJku(28150)).eWdI(false);
                JCQv().YW7K(wxDc.FxDB.bJku(28162)).eWdI(false);
                JCQv().RW7i(wxDc.FxDB.bJku(28150)).Visible = false;
                JCQv().RW7i(wxDc.FxDB.bJku(28162)).Visible = false;
            }
            // Runs after the team menu exists, because it finds the menu by TeamMenuTitle and then
            // sets the team command states.
            this.UpdateTeamMenuVisibility();
            // The shared sign-out command starts with its enabled state taken from HvQv() of the
            // stored account.
            uxCs.jxTz.SignOutValdeRo.eWdI(ets.AppSettings.Tv2y().HvQv());
        }

        private void UpdateTeamMenuVisibility()
        {
            // AllowTeamProjects controls whether the team file commands and the whole team menu
            // are visible, and whether three of those commands are enabled.
            bool allowTeamProjects = Quaratia.Platform.Configuration.Configurations.AllowTeamProjects;
            SxTg.ExTU teamMenu = JCQv().lW7x(TeamMenuTitle);
            Client.DCA6().FileExportTeamProject.Visible = allowTeamProjects;
            Client.DCA6().FileGetTeamProject.Visible = allowTeamProjects;
            Client.DCA6().FileGetTeamProject.eWdI(allowTeamProjects);
            Client.DCA6().FileNewTeamLibrary.Visible = allowTeamProjects;
            Client.DCA6().FileNewTeamLibrary.eWdI(allowTeamProjects);
            Client.DCA6().FileNewTeamProject.Visible = allowTeamProjects;
            Client.DCA6().FileNewTeamProject.eWdI(allowTeamProjects);
            teamMenu.Visible = allowTeamProjects;
            // The per-command states follow afterwards, so a visible team menu still shows its
            // project commands disabled for a document that is not a team project.
            this.UpdateTeamProjectCommands();
            Client.DCA6().ManageServers.Visible = Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers;
            // The enterprise trial entry is always hidden, whatever the configuration says.
            Client.DCA6().StartEnterpriseTrial.Visible = false;
        }

        private void CreateTimers()
        {
            // The setting is in minutes: a value of 5 becomes 5 × 60000 = 300000 ms, the same
            // interval the heartbeat uses.
            autoSaveTimer = AppRuntime.AppHost.TimeoutInvoke(ets.AppSettings.UvFj() * 60000, true, new EventHandler(this.OnAutoSave), wxDc.FxDB.bJku(28180), false);
            heartbeatTimer = AppRuntime.AppHost.TimeoutInvoke(300000d, true, new EventHandler(this.OnHeartbeat), wxDc.FxDB.bJku(28200), false);
            // The timers are started at once, under the conditions StartTimers applies.
            this.StartTimers();
        }

        private void OnHeartbeat(object a, EventArgs b)
        {
            Hvl.kvr account = ets.AppSettings.Tv2m();
            // The stored login info is looked up by the user id of the stored account. When no
            // info exists, null is passed as the last access time.
            TtF.CommunityLoginForQuaratia info = DvI.Yv1.Xv14(ets.AppSettings.Tv2m().UserId);
            DateTime? lastAccess = null;
            if (info != null)
            {
                lastAccess = info.lastCheckedDate;
            }
            TtF.CommunityLoginForQuaratia.GetLoginDetails(account, false, lastAccess, default(Guid), null);
        }

        public void SCQy()
        {
            this.StopTimers();
            // SCQy stops both timers, applies the current autosave setting and starts them again.
            // It must not run after OnClientClosed has disposed the timers.
            autoSaveTimer.hCG7(ets.AppSettings.UvFj() * 60000);
            this.StartTimers();
        }

        private void StopTimers()
        {
            autoSaveTimer.Stop();
            heartbeatTimer.Stop();
        }

        private void StartTimers()
        {
            // Autosave runs only while the ShowHiddenViewsMasters setting is on and the client has
            // a document from rCA5(). The heartbeat runs regardless.
            if (ets.AppSettings.ShowHiddenViewsMasters && Client.rCA5() != null)
            {
                autoSaveTimer.Start();
            }
            heartbeatTimer.Start();
        }

        private void OnAutoSave(object a, EventArgs b)
        {
            this.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(28230)));
            // Passing false here differs from the true that the save and close paths pass.
            Client.CommitOuterObject(false);
            Client.PCAU().FlushPending();
            // dTiG receives the document's file name before the backup worker starts.
            UVR.EV6.dTiG(Client.PCAU().FileName);
            // The worker is kept in backupWorker so a close can cancel it. Its backup name is
            // based on CurrentFile, not on the document's name.
            backupWorker = new iHA.BackupWorker(this.CurrentFile, this);
            backupWorker.JC6U();
            ((hdw.Xdn)Client).fxV().c4B();
            pdN.Yd3.hsr();
        }

        public void VQX()
        {
            // A manual trigger for an autosave cycle that does nothing outside debug runs.
            if (!a3j.f3C.RunDebug)
            {
                return;
            }
            this.OnAutoSave(null, EventArgs.Empty);
        }

        private static string GetBackupPath(FileInfo a)
        {
            string name = a.Name;
            // The extension is lowercased before comparison. Two specific extensions are mapped to
            // other extensions, and any other extension is kept as it is.
            string extension = a.Extension.ToLower();
            string backupExtension;
            if (extension == wxDc.FxDB.bJku(10366))
            {
                backupExtension = wxDc.FxDB.bJku(8480);
            }
            else if (extension == wxDc.FxDB.bJku(10400))
            {
                backupExtension = wxDc.FxDB.bJku(10384);
            }
            else
            {
                backupExtension = extension;
            }
            // The base name is the file name minus as many trailing characters as the extension is
            // long. For report.xyz with an unmapped extension, it is report and the backup keeps
            // .xyz.
            string baseName = name.Substring(0, name.Length - extension.Length);
            // DateTime.Now.Ticks makes each backup name distinct, so repeated backups of one file
            // do not overwrite each other.
            string fileName = string.Format(wxDc.FxDB.bJku(14038), baseName, DateTime.Now.Ticks, backupExtension);
            // Backups go into the yCY5() folder of the services object, not next to the document.
            return Path.Combine(AppRuntime.AppHost.Services.eCt4().yCY5(), fileName);
        }

        private void BackupDocument()
        {
            // Only a document already on disk is copied. This backup reflects the saved file, not
            // unsaved edits.
            if (!File.Exists(Client.PCAU().FileName))
            {
                return;
            }
            FileInfo file = new FileInfo(Client.PCAU().FileName);
            string prefix = hVv.VV2.DT1g(wxDc.FxDB.bJku(8460));
            // Team files are never copied by this method.
            if (IVT.HVG.kTxC(file.Name))
            {
                return;
            }
            // Files named with the default prefix and either document extension are not backed up.
            // The same applies to team files and documents flagged by IsModified.
            if (file.Name.Equals(string.Concat(prefix, wxDc.FxDB.bJku(8480))))
            {
                return;
            }
            if (file.Name.Equals(string.Concat(prefix, wxDc.FxDB.bJku(10384))))
            {
                return;
            }
            if (Client.PCAU().IsModified)
            {
                return;
            }
            // The backup name comes from CurrentFile, while the copy is read from the document's
            // own file name.
            string backupPath = GetBackupPath(this.CurrentFile);
            // File.Copy without the overwrite flag throws if the target exists. The tick-based
            // name makes a clash unlikely, and a throw here is not caught.
            File.Copy(Client.PCAU().FileName, backupPath);
            FileInfo backup = new FileInfo(backupPath);
            // The read-only flag is cleared so TrimBackups can later delete the copy, because
            // File.Delete fails on read-only files.
            if (backup.IsReadOnly)
            {
                backup.IsReadOnly = false;
            }
            backup.LastWriteTime = DateTime.Now;
            // The new path is appended at the end, so the oldest backup stays at index 0 for
            // TrimBackups.
            backupFiles.Add(backupPath);
            // A failed trim is ignored. The backup just made is kept, and the list keeps the path
            // whose deletion failed.
            try
            {
                this.TrimBackups();
            }
            catch (Exception)
            {
            }
        }

        private void TrimBackups()
        {
            // The lock is taken on the list itself. At most one file is removed per call, so four
            // entries drop back to three.
            lock (backupFiles)
            {
                if (backupFiles.Count > 3)
                {
                    File.Delete(backupFiles[0]);
                    backupFiles.RemoveAt(0);
                }
            }
        }

        private void ClearBackups()
        {
            // Only the tracked paths are forgotten. Files already written stay on disk and are no
            // longer trimmed by this window.
            backupFiles.Clear();
        }

        private bool IsSaveAsItem(mxTP.VxTl a)
        {
            // Reference equality identifies the Save As entry by its command rather than its text,
            // which changes with the language.
            return ReferenceEquals(a.SWoF(), Client.DCA6().FileSaveAs);
        }

        /// <summary>
        /// Runs the autosave copy as a background operation. It works on the owner's document and
        /// backup list, so the owner must outlive it or cancel it, as OnClientBeforeClose does.
        /// </summary>
        private class BackupWorker : H85.BackgroundOperation
        {
            private readonly FileInfo file;
            private readonly iHA owner;

            public BackupWorker(FileInfo a, iHA b)
            {
                VxDz.txDm.oWct5B();
                this.file = a;
                this.owner = b;
            }

            /// <summary>
            /// SaveCopy writes the document's current in-memory state to a new tick-named file
            /// without changing the document's own file name. Unlike BackupDocument, this includes
            /// unsaved edits.
            /// </summary>
            protected override void fC6F()
            {
                try
                {
                    string backupPath = iHA.GetBackupPath(this.file);
                    this.owner.Client.PCAU().SaveCopy(backupPath, false);
                    // Like BackupDocument, it appends and then trims, so this window's list stays
                    // at or below three entries after each backup.
                    this.owner.backupFiles.Add(backupPath);
                    this.owner.TrimBackups();
                }
                catch (Exception)
                {
                }
            }

            protected override void UC6i(EventArgs a)
            {
                // The owner's status is set when the operation completes, and then the base
                // completion logic runs.
                this.owner.SetStatus(hVv.VV2.DT1g(wxDc.FxDB.bJku(202872)));
                base.UC6i(a);
            }
        }
    }
}
