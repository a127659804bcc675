/*
 * A three-step dialog that creates a remote project for a local project file, then saves a
 * shortcut file for it. The main button handler bLac moves the private State through Create, Save
 * and Finished. Create runs StartCreate, which hands an operation to the base class; WLuP then
 * fetches or reads a folder id, creates the project and writes a shortcut into a private temp
 * directory, and MLaV picks the next state from the created flag. Save copies that temp file to a
 * chosen path, and closing the dialog may delete the temp file and directory.
 */
using AIVB;
using Quaratia.Client;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.WindowlessControls;
using B12G;
using b14t;
using EVXj;
using JOtS;
using Jymw;
using kNoh;
using kym9;
using lLQ0;
using LNQe;
using O155;
using or4w;
using rrJ3;
using rVnT;
using System;
using System.Linq;
using UNhG;
using uNQD;
using XOFN;

namespace eNoc
{
    public class HNoN : sNQ7
    {
        /// <summary>
        /// The button step the dialog is on; only the State setter should change it, because it
        /// also swaps the panel and button.
        /// </summary>
        private enum CreateDialogState
        {
            Create,
            Save,
            Finished
        }

        private readonly IymE projectFile;

        private readonly XNh3 createPanel;

        private readonly ONQn progressPanel;

        private readonly XNom resultPanel;

        /// <summary>
        /// Chosen once in the constructor: Folder when file.gyor().CODD() is true, otherwise Zip;
        /// it sets the extension and is passed to project creation, shortcut writing and the save
        /// path.
        /// </summary>
        private readonly ShortcutFileType shortcutFileType;

        private string savedFilePath;

        private CreateDialogState state;

        /// <summary>
        /// Written by WLuP and read by MLaV; true only when every step of project creation
        /// succeeded.
        /// </summary>
        private bool created;

        private readonly string tempDirectory;

        /// <summary>
        /// Path of the shortcut written into tempDirectory; SaveProjectFile copies from it and
        /// Cleanup deletes it.
        /// </summary>
        private string tempFilePath;

        /// <summary>
        /// Starts in the Create layout with the create panel shown; the temp directory is fixed
        /// here for the dialog's lifetime.
        /// </summary>
        public HNoN(IymE file, aVnH owner)
            : base(owner)
        {
            tempDirectory = C123.s12f(null);
            shortcutFileType = ((!file.gyor().CODD()) ? ShortcutFileType.Zip : ShortcutFileType.Folder);
            projectFile = file;
            TNUd().Title = uNQD.sNQ7.ANf3;
            VNfA(TeamButtonState.Create);
            HNfL(uNQD.sNQ7.ANf3);
            createPanel = new XNh3();
            createPanel.CNhR(OnCreatePanelAction);
            progressPanel = new ONQn(initCreateNewProject: true);
            resultPanel = new XNom();
            RNf1(createPanel);
            fNfj(true);
            TNUd().CNAt(OnDialogClosed);
        }

        private void OnCreatePanelAction(object sender, EventArgs e)
        {
            MNQP(true, (YOFg)sender);
        }

        public string YNoF()
        {
            return savedFilePath;
        }

        private void SetSavedFilePath(string path)
        {
            savedFilePath = path;
        }

        private string Extension => NOtZ.nOd2(shortcutFileType);

        protected override double QLag()
        {
            return 25.0;
        }

        protected override string qLaN()
        {
            return sIVi.UIVh(ELQe.ULf1(166014));
        }

        /// <summary>
        /// Setting the value also applies the layout: button state, header text, the fNfj flag
        /// (true only in Create) and the shown panel.
        /// </summary>
        private CreateDialogState State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                switch (state)
                {
                    case CreateDialogState.Create:
                        VNfA(TeamButtonState.Create);
                        HNfL(uNQD.sNQ7.ANf3);
                        fNfj(true);
                        RNf1(createPanel);
                        break;
                    case CreateDialogState.Save:
                        VNfA(TeamButtonState.Save);
                        HNfL(uNQD.sNQ7.rNfG);
                        fNfj(false);
                        RNf1(progressPanel);
                        break;
                    case CreateDialogState.Finished:
                        VNfA(TeamButtonState.Finished);
                        HNfL(uNQD.sNQ7.nNfE);
                        fNfj(false);
                        // The result panel gets the name from the create panel and the host from
                        // QNfV before it is shown.
                        resultPanel.PNon(createPanel.YNhv());
                        resultPanel.aNoS(QNfV().Host);
                        RNf1(resultPanel);
                        break;
                }
            }
        }

        /// <summary>
        /// Main button handler; what the button does depends on the current step.
        /// </summary>
        protected override void bLac(object o, c14w e)
        {
            switch (State)
            {
                case CreateDialogState.Create:
                    StartCreate();
                    break;
                case CreateDialogState.Save:
                    // A failed save keeps the dialog on Save, so the user can press the button and
                    // try again.
                    State = (SaveProjectFile() ? CreateDialogState.Finished : CreateDialogState.Save);
                    break;
                case CreateDialogState.Finished:
                    TNUd().Accept();
                    break;
            }
        }

        private void ShowError(Exception exception)
        {
            MNfN(exception.Message, true, exception);
        }

        private void TeamMessage(string message)
        {
            zyms teamMessage = new zyms(sIVi.UIVh(message));
            nNfm.QLna().Team.X10O(teamMessage);
        }

        private void StartCreate()
        {
            HNfL(uNQD.sNQ7.eNfd);
            // If the settings check fails, nothing is started and the Create layout is restored.
            if (!ClientSettings.WAR(QNfV(), true))
            {
                State = CreateDialogState.Create;
                return;
            }
            mr4E operation = new mr4E();
            operation.GrJn(nrJY.CheckProviderMode.LeaveToUser);
            operation.File = projectFile;
            // Sets the operation's count to twice the number of packages plus four; for 3 packages
            // that is 3 * 2 + 4 = 10.
            operation.frJQ(projectFile.gyor().GetPackageInfos().Count() * 2 + 4);
            JNf9(operation);
            DNfr();
        }

        /// <summary>
        /// The steps run in order, and each one runs only if the one before it succeeded; b holds
        /// the project id from CreateProject for CreateTeamFile.
        /// </summary>
        protected override void WLuP()
        {
            bool flag = true;
            string b = "";
            C123.n12l();
            try
            {
                string a;
                // When pNhD is true, the folder id comes from the server's root folder; otherwise
                // it is the value typed or picked in the panel.
                if (createPanel.pNhD())
                {
                    TeamMessage(ELQe.ULf1(166036));
                    flag = GetRootFolderId(out a);
                }
                else
                {
                    a = createPanel.wNh0();
                }
                if (flag)
                {
                    TeamMessage(ELQe.ULf1(166076));
                    flag = CreateProject(a, out b);
                }
                if (flag)
                {
                    TeamMessage(ELQe.ULf1(166118));
                    flag = CreateTeamFile(b);
                }
                created = flag;
                if (created)
                {
                    resultPanel.kNoW(b);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
                created = false;
            }
            C123.A12k();
        }

        /// <summary>
        /// Reads the flag that WLuP set: success moves on to Save, failure goes back to Create.
        /// </summary>
        protected override void MLaV()
        {
            State = (created ? CreateDialogState.Save : CreateDialogState.Create);
        }

        /// <summary>
        /// Returns false with folderId null and shows a message when the request fails; a
        /// permission error shows a fixed localized text instead of the server's message.
        /// </summary>
        private bool GetRootFolderId(out string folderId)
        {
            folderId = null;
            RpResponseObject<FilesystemFolderInfo> rpResponseObject = NOtZ.OOdJ(QNfV(), createPanel.sNhZ());
            if (!rpResponseObject.success)
            {
                string item;
                if (rpResponseObject.ErrorType != ValderoErrorType.NoPermissionToAccess)
                {
                    item = rpResponseObject.LocalMessage;
                }
                else
                {
                    item = sIVi.UIVh(ELQe.ULf1(166164));
                }
                MNfN(item, true, null);
                return false;
            }
            Guid rootFolderId = rpResponseObject.Payload.rootFolderId;
            folderId = rootFolderId.ToString();
            return true;
        }

        /// <summary>
        /// Any non-blank error is shown even when the call reports success; the returned flag alone
        /// decides whether WLuP goes on.
        /// </summary>
        private bool CreateProject(string folderId, out string item)
        {
            string error;
            bool result = NOtZ.OOd5(QNfV(), createPanel.YNhv(), folderId, shortcutFileType, null, out item, out error);
            if (StringExtensions.IsNotBlank(error))
            {
                MNfN(error, true, null);
            }
            return result;
        }

        /// <summary>
        /// Success means only that a non-empty temp path came back.
        /// </summary>
        private bool CreateTeamFile(string projectId)
        {
            tempFilePath = projectFile.Team.S10o(createPanel.YNhv(), createPanel.fNhK(), tempDirectory, shortcutFileType, QNfV(), projectId);
            return !StringExtensions.IsNullOrEmpty(tempFilePath);
        }

        private bool CopyToTarget(string targetPath)
        {
            try
            {
                // Overwrites an existing file at the target; failures are shown to the user
                // instead of being thrown.
                System.IO.File.Copy(tempFilePath, targetPath, overwrite: true);
                return true;
            }
            catch (Exception ex)
            {
                MNfN(ex.Message, true, ex);
                return false;
            }
        }

        private bool SaveProjectFile()
        {
            // A null path ends the save with no change and no file work.
            string text = nNfg(createPanel.YNhv(), shortcutFileType);
            if (text == null)
            {
                return false;
            }
            // Noted before copying so that a failed copy deletes only a file it created itself,
            // never one that was already there.
            bool existed = System.IO.File.Exists(text);
            // Changes are locked while copying; tNQ5 and xNQ4 bracket the copy, and changes are
            // allowed again afterwards whether or not it worked.
            VNfA(TeamButtonState.Operation);
            eNfB(isAllowChange: false);
            tNQ5();
            HNfL(sIVi.UIVh(ELQe.ULf1(166288)));
            bool copied = CopyToTarget(text);
            xNQ4();
            eNfB(isAllowChange: true);
            if (copied)
            {
                SetSavedFilePath(text);
                return copied;
            }
            if (!existed)
            {
                System.IO.File.Delete(text);
            }
            return copied;
        }

        private void OnDialogClosed(object o, J15P e)
        {
            // Temp files are removed only when uNfi is true; otherwise they stay.
            if (uNfi())
            {
                Cleanup();
            }
        }

        /// <summary>
        /// Removes the temp shortcut and the temp directory; errors are ignored so closing the
        /// dialog never fails on cleanup.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                if (!StringExtensions.IsNullOrEmpty(tempFilePath) && System.IO.File.Exists(tempFilePath))
                {
                    System.IO.File.Delete(tempFilePath);
                }
                FileHelpers.FileUtils.DeleteDirectory(tempDirectory);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Calls INho on the create panel first, then lets the base class finish.
        /// </summary>
        protected override void LLaI()
        {
            XNh3 panel = createPanel;
            if (panel != null)
            {
                panel.INho();
            }
            base.LLaI();
        }
    }
}
