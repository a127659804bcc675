/*
 * Runs a three-step dialog that creates a project from the given file, saves a local copy of it
 * and then shows a finished page. The State setter changes the button state, message, shown panel
 * and the zMRp flag together, and lCsy moves State forward on each button press. In Create,
 * CreateProject checks dMRH with pdN.Yd3.Ns6 and passes step settings to the base class. fC6F does
 * the creation and sets created, and FCsx reads created to choose Save or to go back to Create.
 * Save copies the temporary file built in tempFolder to a chosen path, and closing deletes that
 * file and folder.
 */
using System;
using System.Linq;

namespace j6t
{
    public class T6v : gR7.lRQ
    {
        private enum CreateDialogState
        {
            Create,
            Save,
            Finished
        }

        private readonly Quaratia.Platform.ShortcutFileType fileType;

        private readonly j62.W69 createPanel;

        private readonly b6O.a60 finishedPanel;

        private readonly lRs.m6z savePanel;

        /// <summary>
        /// A per-instance folder made in the constructor. It holds the file built by
        /// TryCreateLocalFile and is removed by CleanUp.
        /// </summary>
        private readonly string tempFolder;

        private readonly qoX.Dop file;

        /// <summary>
        /// Set only after a copy succeeds, so sMOM returns null until the Save step has worked
        /// once.
        /// </summary>
        private string localPath;

        /// <summary>
        /// Starts as Create, the enum's zero value. This matches the setup the constructor does
        /// directly without going through the setter.
        /// </summary>
        private CreateDialogState state;

        /// <summary>
        /// Written by fC6F and read by FCsx to choose the next state.
        /// </summary>
        private bool created;

        /// <summary>
        /// Empty until TryCreateLocalFile runs. CopyTempFile copies from it and CleanUp deletes it.
        /// </summary>
        private string tempFilePath;

        private string Extension => AwX.Lwp.psS9(fileType);

        protected override double uCsG()
        {
            return 25d;
        }

        protected override string jCsE()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(163794));
        }

        private CreateDialogState State
        {
            get
            {
                return state;
            }
            set
            {
                // Setting a state always reapplies its full UI, even if the value is unchanged.
                // lCsy relies on this to restore the Save screen after a failed save.
                state = value;
                switch (value)
                {
                    case CreateDialogState.Create:
                        NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
                        mMRS(gR7.lRQ.mMRz);
                        // zMRp is true only in the Create state.
                        zMRp(true);
                        AMR2(createPanel);
                        break;
                    case CreateDialogState.Save:
                        NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Save);
                        mMRS(gR7.lRQ.KMxw);
                        zMRp(false);
                        AMR2(savePanel);
                        break;
                    case CreateDialogState.Finished:
                        NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Finished);
                        mMRS(gR7.lRQ.zMxt);
                        zMRp(false);
                        // The finished panel gets the project name and the dMRH host before it is
                        // shown.
                        finishedPanel.jMOk(createPanel.AM4K());
                        finishedPanel.eMOE(dMRH().Host);
                        AMR2(finishedPanel);
                        break;
                }
            }
        }

        public string sMOM()
        {
            return localPath;
        }

        private void SetLocalPath(string path)
        {
            localPath = path;
        }

        public T6v(qoX.Dop file, Ppf.opO context)
            : base(context)
        {
            VxDz.txDm.oWct5B();
            tempFolder = AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
            // The file type is TeamLib when Wm0P returns true, otherwise TeamRp. Extension and every
            // create and save call depend on it.
            fileType = file.Q09P().Wm0P() ? Quaratia.Platform.ShortcutFileType.TeamLib : Quaratia.Platform.ShortcutFileType.TeamRp;
            this.file = file;
            qhp5().Title = gR7.lRQ.mMRz;
            NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
            mMRS(gR7.lRQ.mMRz);
            createPanel = new j62.W69();
            createPanel.GM4F(OnPanelChanged);
            savePanel = new lRs.m6z(true);
            finishedPanel = new b6O.a60();
            AMR2(createPanel);
            zMRp(true);
            qhp5().VhA8(OnClosing);
        }

        private void OnPanelChanged(object sender, EventArgs e)
        {
            uMRG(true, (GnV.JnP)sender);
        }

        protected override void lCsy(object sender, C20.a2t e)
        {
            switch (State)
            {
                case CreateDialogState.Create:
                    CreateProject();
                    break;
                case CreateDialogState.Save:
                    // A failed save sets Save again. This undoes the Operation button state and
                    // the disabled controls left by SaveLocalCopy.
                    State = SaveLocalCopy() ? CreateDialogState.Finished : CreateDialogState.Save;
                    break;
                case CreateDialogState.Finished:
                    qhp5().Accept();
                    break;
            }
        }

        private void ShowError(Exception ex)
        {
            dMRd(ex.Message, true, ex);
        }

        private void TeamMessage(string message)
        {
            Ooe.aoK teamMessage = new Ooe.aoK(hVv.VV2.DT1g(message));
            VMxT.PCAU().Team.Cvsf(teamMessage);
        }

        private void CreateProject()
        {
            mMRS(gR7.lRQ.zMxy);
            if (!pdN.Yd3.Ns6(dMRH()))
            {
                State = CreateDialogState.Create;
                return;
            }
            m8C.B8T settings = new m8C.B8T();
            settings.SetCheckProviderMode(N8U.TeamOperation.CheckProviderMode.LeaveToUser);
            settings.File = file;
            // The step count grows with the items in Dm0R. For example, 3 items give 3 * 2 + 4 =
            // 10 steps.
            settings.SetStepCount(file.Q09P().Dm0R().Count() * 2 + 4);
            m8C.B8T createSettings = settings;
            DMRY(createSettings);
            SMRo();
        }

        protected override void fC6F()
        {
            // The steps are chained. Each one runs only if the one before it returned true, and
            // prototypePath stays empty if creation fails.
            bool success = true;
            string prototypePath = "";
            AppRuntime.AppHost.BeginPerformanceCheck();
            try
            {
                string bizType;
                // When DM49 is true, the root folder id from the server is used as the type.
                // Otherwise the value comes straight from the panel.
                if (createPanel.DM49())
                {
                    TeamMessage(wxDc.FxDB.bJku(163816));
                    success = TryGetRootFolder(out bizType);
                }
                else
                {
                    bizType = createPanel.HM4E();
                }
                if (success)
                {
                    TeamMessage(wxDc.FxDB.bJku(163856));
                    success = TryCreateProject(bizType, out prototypePath);
                    if (success)
                    {
                        TeamMessage(wxDc.FxDB.bJku(163898));
                        success = TryCreateLocalFile(prototypePath);
                    }
                }
                // created is true only if every step succeeded. An exception caught below also
                // forces it to false.
                created = success;
                if (created)
                {
                    finishedPanel.zMOK(prototypePath);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
                created = false;
            }
            // This runs after the try and catch, so every begin has a matching end even when a
            // step throws.
            AppRuntime.AppHost.EndPerformanceCheck();
        }

        protected override void FCsx()
        {
            State = (created ? CreateDialogState.Save : CreateDialogState.Create);
        }

        private bool TryGetRootFolder(out string bizType)
        {
            bizType = null;
            Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.FilesystemFolderInfo> rpResponseObject = AwX.Lwp.wsS8(dMRH(), createPanel.HM4Z());
            if (!rpResponseObject.success)
            {
                // A permission error shows a localized message. Any other failure shows the
                // response's own LocalMessage.
                string message = rpResponseObject.ErrorType == Quaratia.International.ValderoErrorType.NoPermissionToAccess
                    ? hVv.VV2.DT1g(wxDc.FxDB.bJku(163944))
                    : rpResponseObject.LocalMessage;
                dMRd(message, true, null);
                return false;
            }
            bizType = rpResponseObject.Payload.rootFolderId.ToString();
            return true;
        }

        private bool TryCreateProject(string bizType, out string prototypePath)
        {
            prototypePath = null;
            Quaratia.Platform.Configuration.RpResponseObject<string> rpResponseObject = AwX.Lwp.PsS7(dMRH(), createPanel.AM4K(), bizType, fileType, null);
            // Success is judged by a non-empty payload, not by a success flag. The payload is the
            // prototype path that the local file needs.
            if (global::MelsaVan.StringExtensions.IsEmpty(rpResponseObject.Payload))
            {
                dMRd(rpResponseObject.LocalMessage, true, null);
                return false;
            }
            prototypePath = rpResponseObject.Payload;
            return true;
        }

        private bool TryCreateLocalFile(string prototypePath)
        {
            // Builds the local file inside tempFolder. A null or empty returned path means
            // failure.
            tempFilePath = file.Team.Fvm0(createPanel.AM4K(), createPanel.qM4D(), tempFolder, fileType, dMRH(), prototypePath);
            return !global::MelsaVan.StringExtensions.IsEmpty(tempFilePath);
        }

        private bool CopyTempFile(string path)
        {
            try
            {
                // overwrite is true, so an existing file at the target is replaced. Errors are
                // reported through dMRd, and the method returns false.
                System.IO.File.Copy(tempFilePath, path, overwrite: true);
                return true;
            }
            catch (Exception ex)
            {
                dMRd(ex.Message, true, ex);
                return false;
            }
        }

        private bool SaveLocalCopy()
        {
            // A null path from gMR8 returns false before any UI change, so the dialog stays in
            // Save.
            string text = gMR8(createPanel.AM4K(), fileType);
            if (text == null)
            {
                return false;
            }
            // This is recorded before copying so that a failed copy removes only a file it
            // created. A file that was already at the path is left alone.
            bool existed = System.IO.File.Exists(text);
            // Controls are disabled and the Operation state is shown during the copy. They are
            // turned back on before the result is handled.
            NMRe(Quaratia.Platform.WindowlessControls.TeamButtonState.Operation);
            SMRj(false);
            wMRE();
            mMRS(hVv.VV2.DT1g(wxDc.FxDB.bJku(164068)));
            bool copied = CopyTempFile(text);
            eMRI();
            SMRj(true);
            if (copied)
            {
                SetLocalPath(text);
            }
            else if (!existed)
            {
                System.IO.File.Delete(text);
            }
            return copied;
        }

        private void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            // Temporary files are removed only when FMRA returns true.
            if (FMRA())
            {
                CleanUp();
            }
        }

        private void CleanUp()
        {
            try
            {
                if (!global::MelsaVan.StringExtensions.IsEmpty(tempFilePath) && System.IO.File.Exists(tempFilePath))
                {
                    System.IO.File.Delete(tempFilePath);
                }
                // Exceptions from either delete are caught and ignored.
                IVT.HVG.VTxX(tempFolder);
            }
            catch (Exception)
            {
            }
        }

        protected override void yCsh()
        {
            // The null check lets this run even if createPanel was never assigned. The panel is
            // handled before the base class cleans up.
            createPanel?.FM4k();
            base.yCsh();
        }
    }
}
