/*
 * Runs an update dialog. It shows the result of an update check, lets the user skip, postpone or
 * start the update, downloads an installer on a thread-pool thread and hands the finished file to
 * an installer launcher. F74P keeps one static dialog: it reuses that dialog or creates a new one,
 * and SetCheckUpdateOperation switches between the status page (while a check runs) and the update
 * message page. DialogState records which step is shown, and Enter, the close button and the
 * action button all branch on it. The nested InstallerDownload reports progress, status and
 * completion back to the dialog, and OnDownloadFinished picks the next status page. Shown, skipped
 * and download times are stored in n7l.f7j.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace rvp
{
    /// <summary>
    /// Summary description for Update.
    /// </summary>
    public class NvM : mEc.hEL
    {
        /// <summary>
        /// Set when F74P creates a dialog and cleared in OnDialogClosed, so later F74P calls reuse
        /// the open dialog. Retry paths test it for null before asking for a new check.
        /// </summary>
        private static NvM instance;
        /// <summary>
        /// Read from the update text in ShowUpdateMessage, then stored as the last shown version,
        /// and as the last skipped version when Skip is clicked.
        /// </summary>
        private int updateVersion;
        /// <summary>
        /// Picks what Enter, the close button and the action button do. Its default value is the
        /// first member, CheckingForUpdate.
        /// </summary>
        private DialogState dialogState;
        private readonly Qw3.kwG updateMessageContent;
        private readonly GridDefinitions.GridDefinition statusContent;
        /// <summary>
        /// Pushed onto the dialog's size stack each time the status page becomes the content, and
        /// popped again by ShowContent when another page replaces it.
        /// </summary>
        private readonly xrnm.wrnp statusContentSize;
        private readonly eCr.MCy statusTitleLabel;
        private readonly eCr.MCy statusDetailLabel;
        /// <summary>
        /// Shown by ShowInstallReady, and kept shown by PerformStatusAction only in the relaunch
        /// state. CancelOrClose and both error pages hide it.
        /// </summary>
        private readonly sO9.UIBase relaunchIndicator;
        private readonly QuaratiaRPHelper.RPComponents.Views.CancelButton statusCloseButton;
        private readonly QuaratiaRPHelper.RPComponents.Views.OkButton statusActionButton;
        /// <summary>
        /// Runs without a value while checking. During a download its Value goes from 0 to 1.
        /// </summary>
        private readonly nCx.RangeSlider progressBar;
        /// <summary>
        /// Null means no check is running, so the message page is shown instead of the checking
        /// page.
        /// </summary>
        private VgR.ngY checkUpdateOperation;
        /// <summary>
        /// Cleared at the start of each ShowUpdateMessage and set only from the installer line of
        /// the update text. When it is null, StartUpdate opens the download page instead of
        /// downloading.
        /// </summary>
        private Uri installerUri;
        /// <summary>
        /// Text after '|' in the installer line, passed unchanged to TryUpdate together with
        /// installerPath.
        /// </summary>
        private string installerArguments;
        /// <summary>
        /// Passed to Sf7.Kf5 by OpenDownloadPage to build the URL that is opened.
        /// </summary>
        private string downloadPagePath;
        private string updateTitle;
        private string updateSubtitle;
        /// <summary>
        /// Set on close, so a download that finishes later does not change the pages of a closed
        /// dialog.
        /// </summary>
        private bool isClosed;
        private bool wasShown;
        /// <summary>
        /// Path of the downloaded installer, or of the debug override. When it is empty, the
        /// relaunch action shows the download error page.
        /// </summary>
        private string installerPath;
        /// <summary>
        /// Non-null only from StartUpdate until OnDownloadFinished or close. The progress and
        /// status updaters ignore events once it is null.
        /// </summary>
        private InstallerDownload downloadOperation;
        private eCr.MCy currentVersionLabel;
        private eCr.MCy titleLabel;
        private eCr.MCy subtitleLabel;
        private mCA.jCg messageBox;
        private LOj.XOw checkForUpdatesCheckBox;
        private LOj.XOw betaUpdatesCheckBox;
        private GridDefinitions.GridDefinition buttonPanel;
        private QuaratiaRPHelper.RPComponents.Views.CancelButton skipButton;
        private QuaratiaRPHelper.RPComponents.Views.CancelButton laterButton;
        private QuaratiaRPHelper.RPComponents.Views.OkButton updateButton;

        /// <summary>
        /// UpdateMessage uses the message page. The other six members all use the shared status
        /// page with different labels and buttons.
        /// </summary>
        private enum DialogState
        {
            CheckingForUpdate,
            ErrorCheckingForUpdate,
            Downloading,
            ErrorDownloading,
            InstallRelaunch,
            InstallError,
            UpdateMessage
        }

        /// <summary>
        /// Entry point. The argument is cast to VgR.ngY, so null is allowed but any other type
        /// throws. Nothing happens when DfF.nf1.j2J1() is false. The real work is handed to MF7g as
        /// a delegate, for either the existing dialog or a new one.
        /// </summary>
        public static void F74P(object operation, bool focusDialog = false)
        {
            VgR.ngY checkUpdateOperation = (VgR.ngY)operation;
            if (!DfF.nf1.j2J1())
            {
                return;
            }
            if (instance != null)
            {
                B7o.O78.jq5V().MF7g(new gHU.FHJ(delegate
                {
                    if (focusDialog)
                    {
                        instance.Focus();
                    }
                    // The explicit BeginShowUpdateMessage below covers the case where the stored
                    // operation was already null, because SetCheckUpdateOperation returns early
                    // when nothing changes.
                    instance.SetCheckUpdateOperation(checkUpdateOperation);
                    if (checkUpdateOperation == null)
                    {
                        instance.BeginShowUpdateMessage();
                    }
                }), true);
            }
            else
            {
                B7o.O78.jq5V().MF7g(new gHU.FHJ(delegate
                {
                    NvM dialog = new NvM();
                    // Assigned before SetCheckUpdateOperation, so handlers that test instance for
                    // null already see the new dialog.
                    instance = dialog;
                    instance.SetCheckUpdateOperation(checkUpdateOperation);
                    if (checkUpdateOperation == null)
                    {
                        instance.BeginShowUpdateMessage();
                    }
                    dialog.J7Nn();
                    dialog.Focus();
                }), true);
            }
        }

        protected VgR.ngY GetCheckUpdateOperation()
        {
            return checkUpdateOperation;
        }

        /// <summary>
        /// Setting a different operation switches the page: a non-null one shows the checking page
        /// and null schedules the message page. Passing the current value again returns early, so
        /// the page is not reset.
        /// </summary>
        protected void SetCheckUpdateOperation(VgR.ngY operation)
        {
            if (checkUpdateOperation == operation)
            {
                return;
            }
            checkUpdateOperation = operation;
            if (GetCheckUpdateOperation() != null)
            {
                ShowCheckingForUpdate();
            }
            else
            {
                BeginShowUpdateMessage();
            }
        }

        /// <summary>
        /// Scales the logo so it always draws 55 by 55 whatever the image size. For a 110 by 220
        /// image the factors are 0.5 and 0.25, and both give 55.
        /// </summary>
        private void OnLogoPaint(object sender, N7s.v7P e)
        {
            lrbk.FrbA graphics = e.OqSN();
            var logo = t7O.c77.rp_logo;
            graphics.NFQp(55.0 / logo.Width, 55.0 / logo.Height);
            graphics.YFQM(logo, new irxv.srxh(0.0, 0.0));
            graphics.MFQ1();
        }

        private void OnDialogShown(object sender, EventArgs e)
        {
            // Re-applies the checking page after showing, so its labels and progress bar are set
            // on the visible dialog.
            if (dialogState == DialogState.CheckingForUpdate)
            {
                ShowCheckingForUpdate();
            }
            // The size is pushed again only when the status page is the current content. The
            // message page keeps the default size.
            if (Content != statusContent)
            {
                return;
            }
            D7NI().PushDialogSize(statusContentSize, true);
        }

        /// <summary>
        /// Clears instance so the next F74P builds a fresh dialog. Cancels any running download and
        /// marks the dialog closed, so a completion queued later is ignored.
        /// </summary>
        private void OnDialogClosed(object sender, f5i.F5X e)
        {
            isClosed = true;
            instance = null;
            InstallerDownload download = downloadOperation;
            if (download != null)
            {
                download.Cancel();
            }
            // Cleared so progress and status updates already queued through MF7g find no download
            // and do nothing.
            downloadOperation = null;
            progressBar.Stop();
        }

        protected internal override void YFvo(P7V.y7K keyEvent)
        {
            // Handles Enter only when sqFt() is false. The key is marked handled with CqFz(true),
            // and base.YFvo still runs in every case.
            if (keyEvent.sqFb() == Quaratia.Constants.AxKeys.Enter && !keyEvent.sqFt())
            {
                // On the message page, Enter starts the update only if yYLP() is true and the
                // update button is visible; otherwise it closes the dialog.
                if (dialogState == DialogState.UpdateMessage)
                {
                    if (updateButton.yYLP() && updateButton.Visible)
                    {
                        StartUpdate();
                    }
                    else
                    {
                        D7NI().Cancel();
                    }
                }
                else if (statusActionButton.Visible && statusActionButton.yYLP())
                {
                    PerformStatusAction();
                }
                else
                {
                    CancelOrClose();
                }
                keyEvent.CqFz(true);
            }
            base.YFvo(keyEvent);
        }

        /// <summary>
        /// Behaviour of the close button and of Enter when there is no action. The relaunch
        /// indicator is hidden first whatever the state.
        /// </summary>
        private void CancelOrClose()
        {
            relaunchIndicator.Visible = false;
            switch (dialogState)
            {
                // Cancelling a check does not close the dialog; it goes back to the message page.
                case DialogState.CheckingForUpdate:
                {
                    VgR.ngY operation = GetCheckUpdateOperation();
                    if (operation != null)
                    {
                        operation.Cancel();
                    }
                    BeginShowUpdateMessage();
                    break;
                }
                // The page does not change here. After the worker sees the cancellation, its
                // completion reaches OnDownloadFinished, which finds IsCancelled and returns to
                // the message page.
                case DialogState.Downloading:
                {
                    InstallerDownload download = downloadOperation;
                    if (download != null)
                    {
                        download.Cancel();
                    }
                    break;
                }
                case DialogState.ErrorCheckingForUpdate:
                case DialogState.ErrorDownloading:
                case DialogState.InstallRelaunch:
                case DialogState.InstallError:
                // The error and install states, and UpdateMessage through default, close the
                // dialog.
                default:
                    D7NI().Cancel();
                    break;
            }
        }

        private void OnStatusCloseClick(object sender, P57.H55 e)
        {
            CancelOrClose();
        }

        /// <summary>
        /// Behaviour of the action button. CheckingForUpdate, Downloading and UpdateMessage fall to
        /// default and throw, so this is called only while the action button is visible, which
        /// those pages never set.
        /// </summary>
        private void PerformStatusAction()
        {
            relaunchIndicator.Visible = dialogState == DialogState.InstallRelaunch;
            switch (dialogState)
            {
                case DialogState.ErrorCheckingForUpdate:
                    // Retry after a failed check calls c1D(true), and only while a dialog instance
                    // exists.
                    if (instance != null)
                    {
                        TeR.ScriptDataUpdater.c1D(true);
                    }
                    break;
                case DialogState.ErrorDownloading:
                    StartUpdate();
                    break;
                case DialogState.InstallRelaunch:
                    // A missing path leads to the download error page. TryUpdate returning false,
                    // or throwing (the exception is logged), leads to the install error page.
                    if (!string.IsNullOrEmpty(installerPath))
                    {
                        try
                        {
                            if (!xeq.peu.AYg().TryUpdate(installerPath, installerArguments))
                            {
                                ShowInstallError();
                            }
                        }
                        catch (Exception e)
                        {
                            Rf4.Logger.LogException(e);
                            ShowInstallError();
                        }
                    }
                    else
                    {
                        ShowDownloadError();
                    }
                    break;
                case DialogState.InstallError:
                    // After a failed install, the action opens the download page so the user can
                    // install by hand.
                    OpenDownloadPage();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnStatusActionClick(object sender, P57.H55 e)
        {
            PerformStatusAction();
        }

        /// <summary>
        /// Keeps the size stack balanced. Going from the message page to the status page pushes
        /// statusContentSize, status to status changes nothing, and status back to the message page
        /// pops it. Content is assigned in every case.
        /// </summary>
        private void ShowContent(Qw3.kwG content)
        {
            if (Content != content)
            {
                if (content != statusContent)
                {
                    D7NI().PopDialogSize();
                }
                else
                {
                    D7NI().PushDialogSize(statusContentSize, true);
                }
            }
            Content = content;
        }

        private void ShowCheckingForUpdate()
        {
            // The checking page hides the action button, since a running check can only be
            // cancelled.
            dialogState = DialogState.CheckingForUpdate;
            statusTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100606));
            // Detail text is cleared so a message from an earlier step is not left behind.
            statusDetailLabel.Text = "";
            statusCloseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            statusActionButton.Visible = false;
            progressBar.Visible = true;
            ShowContent(statusContent);
        }

        private void ShowCheckError()
        {
            // A failed check offers retry through the action button; the close button gets the
            // same label as the Later button.
            dialogState = DialogState.ErrorCheckingForUpdate;
            statusTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100650));
            statusDetailLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100706));
            statusCloseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
            statusActionButton.Visible = true;
            statusActionButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100958));
            progressBar.Visible = false;
            ShowContent(statusContent);
        }

        private void ShowDownloading()
        {
            // Progress restarts at zero with animation off, so the bar shows the values sent by
            // UpdateDownloadProgress.
            dialogState = DialogState.Downloading;
            statusTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100980));
            statusDetailLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101034));
            statusCloseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            statusActionButton.Visible = false;
            progressBar.Visible = true;
            progressBar.Animating = false;
            progressBar.Value = 0.0;
            ShowContent(statusContent);
        }

        private void ShowDownloadError()
        {
            // Uses the same action label as the check error page; here the action calls
            // StartUpdate again.
            dialogState = DialogState.ErrorDownloading;
            statusTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101156));
            statusDetailLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101208));
            statusCloseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
            statusActionButton.Visible = true;
            statusActionButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100958));
            progressBar.Visible = false;
            relaunchIndicator.Visible = false;
            ShowContent(statusContent);
        }

        private void ShowInstallReady()
        {
            // The action on this page runs the installer through TryUpdate, and the relaunch
            // indicator is shown with it.
            dialogState = DialogState.InstallRelaunch;
            statusTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101464));
            statusDetailLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101514));
            statusCloseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            statusActionButton.Visible = true;
            statusActionButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101638));
            relaunchIndicator.Visible = true;
            progressBar.Visible = false;
            ShowContent(statusContent);
        }

        private void ShowInstallError()
        {
            // The action on this page opens the download page for a manual install.
            dialogState = DialogState.InstallError;
            statusTitleLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101682));
            statusDetailLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101732));
            statusCloseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            statusActionButton.Visible = true;
            statusActionButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(101930));
            progressBar.Visible = false;
            relaunchIndicator.Visible = false;
            ShowContent(statusContent);
        }

        private void BeginShowUpdateMessage()
        {
            // ShowUpdateMessage is handed to MF7g instead of being run at once.
            B7o.O78.jq5V().MF7g(new gHU.FHJ(ShowUpdateMessage), true);
        }

        /// <summary>
        /// Builds the message page from the text returned by ScriptDataUpdater.t1v(). Each
        /// recognised line fills a field, a marked block becomes the message, and the shown version
        /// and time are stored afterwards.
        /// </summary>
        private void ShowUpdateMessage()
        {
            if (!DfF.nf1.j2J1())
            {
                return;
            }
            dialogState = DialogState.UpdateMessage;
            ShowContent(updateMessageContent);
            string text = TeR.ScriptDataUpdater.t1v();
            StringBuilder message = new StringBuilder();
            currentVersionLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(101972), new object[] { Sf7.Kf5.n2JL });
            // Reset so an installer from earlier text is not reused when the new text has no
            // installer line.
            installerUri = null;
            updateButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102016));
            // When D2qK accepts the text, the message parts are hidden and the title shows the
            // formatted version string, and nothing is parsed.
            if (hUM.aUs.D2qK(text))
            {
                SetMessageVisible(false);
                titleLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(102036), new object[] { Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false) });
                return;
            }
            // Text equal to this fixed value counts as a failed check and shows the check error
            // page.
            if (text == fraD.xraI.qESJ(7614))
            {
                ShowCheckError();
                return;
            }
            // Each line is trimmed at the start and matched by prefix. A later line with the same
            // prefix overwrites the value from an earlier one.
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimStart();
                if (line.StartsWith(fraD.xraI.qESJ(53298)))
                {
                    // Takes the text after the first '=', so "key=42" gives 42.
                    updateVersion = int.Parse(line.Split('=')[1]);
                }
                else if (line.StartsWith(fraD.xraI.qESJ(102076)))
                {
                    // IndexOf returns -1 when there is no '=', which makes index 0 and an empty
                    // value. For "key= abc " the index is 4 and the value is "abc".
                    int index = line.IndexOf('=') + 1;
                    downloadPagePath = index != 0 ? line.Substring(index).Trim() : "";
                }
                else if (line.StartsWith(fraD.xraI.qESJ(102112)))
                {
                    int index = line.IndexOf('=') + 1;
                    string value = index != 0 ? line.Substring(index).Trim() : "";
                    // The value holds a URI and installer arguments separated by '|'. For "u|a",
                    // "u" becomes installerUri and "a" becomes installerArguments.
                    string[] parts = value.Split('|');
                    installerUri = new Uri(parts[0]);
                    installerArguments = parts[1];
                    // When IsInstalledOnAos() is true, the update button gets another label,
                    // because StartUpdate will download and install rather than open a page.
                    if (installerUri != null && xeq.peu.AYg().IsInstalledOnAos())
                    {
                        updateButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102152));
                    }
                }
                else if (line.StartsWith(fraD.xraI.qESJ(102168)))
                {
                    int index = line.IndexOf('=') + 1;
                    updateTitle = index != 0 ? line.Substring(index).Trim() : "";
                }
                else if (line.StartsWith(fraD.xraI.qESJ(102184)))
                {
                    int index = line.IndexOf('=') + 1;
                    updateSubtitle = index != 0 ? line.Substring(index).Trim() : "";
                }
                else if (line.StartsWith(fraD.xraI.qESJ(102206)))
                {
                    // The message is the rest of this line plus the following lines kept exactly
                    // as written, up to a line whose trimmed text is the end marker. The outer
                    // loop shares i, so it resumes after that marker.
                    int index = line.IndexOf('=') + 1;
                    message.AppendLine(index != 0 ? line.Substring(index) : "");
                    for (i++; i < lines.Length; i++)
                    {
                        if (lines[i].Trim() == fraD.xraI.qESJ(102226))
                        {
                            break;
                        }
                        message.AppendLine(lines[i]);
                    }
                }
            }
            // Shows the message parts, which also hides the title and subtitle. Their visibility
            // is then set again below.
            SetMessageVisible(true);
            string messageText = message.ToString();
            // When the message starts with the marker that FormatMessage turns into a larger bold
            // run, the title and subtitle stay hidden.
            if (messageText.StartsWith(fraD.xraI.qESJ(102254)))
            {
                titleLabel.Visible = subtitleLabel.Visible = false;
            }
            else
            {
                titleLabel.Visible = subtitleLabel.Visible = true;
                // Empty values leave whatever text the labels already hold.
                if (!string.IsNullOrEmpty(updateTitle))
                {
                    titleLabel.Text = updateTitle;
                }
                if (!string.IsNullOrEmpty(updateSubtitle))
                {
                    subtitleLabel.Text = updateSubtitle;
                }
            }
            messageBox.AttributedString = FormatMessage(messageText);
            // Stores the version and the UTC ticks at which this update was last shown.
            n7l.f7j.LastUpdateShown = updateVersion;
            n7l.f7j.LastUpdateShownTime = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// The title and subtitle take the opposite visibility to the message, skip and update
        /// controls. Hiding the message also clears its text.
        /// </summary>
        private void SetMessageVisible(bool visible)
        {
            titleLabel.Visible = subtitleLabel.Visible = !visible;
            messageBox.VYLW(visible);
            skipButton.VYLW(visible);
            updateButton.VYLW(visible);
            if (!visible)
            {
                messageBox.Text = "";
            }
        }

        /// <summary>
        /// Builds styled text from the message. Runs that begin with the marker lose their first
        /// seven characters and get size aqaP() and weight 700. Then every run, changed or not,
        /// gets the theme's primary text color.
        /// </summary>
        private static P5x.t5b FormatMessage(object text)
        {
            P5x.t5b formatted = P5x.t5b.oqeM(text, null);
            foreach (U5V.I5K run in FHt.jHD.G2Em<U5V.I5K>(FHt.jHD.c2ed<U5V.I5K>(formatted.OFkl()), item => item.Text.StartsWith(fraD.xraI.qESJ(102254))))
            {
                run.Text = run.Text.Substring(7);
                run.Size = B7o.O78.cq50().aqaP();
                run.Weight = 700;
            }
            foreach (U5V.I5K run in FHt.jHD.c2ed<U5V.I5K>(formatted.OFkl()))
            {
                run.Color = hOX.TOf.Uqam().PrimaryTextColor;
            }
            return formatted;
        }

        private void OnSkipClick(object sender, P57.H55 e)
        {
            // Skip stores the version and the time through gqPx before closing. Later only closes.
            n7l.f7j.LastUpdateSkipped = updateVersion;
            n7l.f7j.gqPx(DateTime.UtcNow.Ticks);
            D7NI().Cancel();
        }

        private void OnLaterClick(object sender, P57.H55 e)
        {
            D7NI().Cancel();
        }

        private void OnUpdateClick(object sender, P57.H55 e)
        {
            StartUpdate();
        }

        private void OpenDownloadPage()
        {
            string url;
            // Beta builds build the URL with Q2Jy and other builds with C2JJ, both from
            // downloadPagePath. The URL is logged and opened, the time is stored and the dialog
            // closes.
            if (Quaratia.Platform.Configuration.Configurations.IsBeta)
            {
                url = Sf7.Kf5.Q2Jy(downloadPagePath);
            }
            else
            {
                url = Sf7.Kf5.C2JJ(downloadPagePath);
            }
            Rf4.Logger.Write(fraD.xraI.qESJ(102272) + url);
            B7o.O78.jq5V().HF7B(url);
            n7l.f7j.DownloadUpdateTime = DateTime.UtcNow.Ticks;
            D7NI().Cancel();
        }

        /// <summary>
        /// With no installer URI, or when IsInstalledOnAos() is false, the download page is opened.
        /// Otherwise the installer is downloaded.
        /// </summary>
        private void StartUpdate()
        {
            if (installerUri == null)
            {
                OpenDownloadPage();
                return;
            }
            if (xeq.peu.AYg().IsInstalledOnAos())
            {
                // The downloading page is handed to MF7g, while the download below is set up
                // straight away.
                B7o.O78.jq5V().MF7g(new gHU.FHJ(ShowDownloading), true);
                // When Y2qf accepts the debug setting J2k5(), that path is used as the installer
                // and nothing is downloaded.
                if (hUM.aUs.Y2qf(OXk.DebugSettings.J2k5()))
                {
                    installerPath = OXk.DebugSettings.J2k5();
                    ShowInstallReady();
                    return;
                }
                downloadOperation = new InstallerDownload(installerUri);
                Rf4.Logger.Write(string.Format(fraD.xraI.qESJ(102302), installerUri));
                // All handlers are attached before uFI7 starts the worker, so no early event is
                // missed.
                downloadOperation.xjDL(new EventHandler(OnDownloadStatusChanged));
                downloadOperation.OjDm(new EventHandler(OnDownloadProgressChanged));
                downloadOperation.Finished += OnDownloadCompleted;
                downloadOperation.uFI7();
            }
            else
            {
                OpenDownloadPage();
            }
        }

        /// <summary>
        /// Reached through MF7g after the download's Finished event, and picks the next page. Order
        /// of checks: no download goes back to the message page, then error, then cancelled, then
        /// success.
        /// </summary>
        private void OnDownloadFinished()
        {
            if (isClosed)
            {
                return;
            }
            // Cleared so that only a successful download sets it again.
            installerPath = null;
            if (downloadOperation == null)
            {
                BeginShowUpdateMessage();
            }
            else
            {
                progressBar.Animating = true;
                if (downloadOperation.GetError() != null)
                {
                    SetMessageVisible(false);
                    ShowDownloadError();
                    Rf4.Logger.Write(fraD.xraI.qESJ(102336));
                    Rf4.Logger.LogException(downloadOperation.GetError());
                }
                else if (downloadOperation.IsCancelled())
                {
                    BeginShowUpdateMessage();
                }
                else
                {
                    SetMessageVisible(false);
                    Rf4.Logger.Write(fraD.xraI.qESJ(102386) + downloadOperation.GetInstallerFile());
                    ShowInstallReady();
                    installerPath = downloadOperation.GetInstallerFile();
                }
            }
            // Cleared in every case, so status and progress callbacks that arrive late do nothing.
            downloadOperation = null;
        }

        /// <summary>
        /// Both this handler and OnBetaUpdatesChanged are attached to the beta check box. Both
        /// store the setting, but only this one asks for a new check, and only while a dialog
        /// exists.
        /// </summary>
        private void OnBetaUpdatesChangedRecheck(object sender, EventArgs e)
        {
            n7l.f7j.IncludeBetaChannelUpdates = betaUpdatesCheckBox.Selected;
            if (instance != null)
            {
                TeR.ScriptDataUpdater.c1D(true);
            }
        }

        /// <summary>
        /// Builds the message page as one column of seven rows. The message row is Star, so it
        /// takes the remaining height. The update check boxes are hidden in beta builds. The page
        /// becomes the dialog content at the end.
        /// </summary>
        private void BuildUpdateMessageContent()
        {
            GridDefinitions.GridDefinition layout = new GridDefinitions.GridDefinition();
            layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            // The seven rows match the order given to LYU6 below: version, title, subtitle,
            // message, two check boxes, buttons.
            layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            layout.eYjO(mEc.hEL.L7Nx);
            currentVersionLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            currentVersionLabel.fqBU(Quaratia.Platform.ControlSize.Micro);
            titleLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.fqBU(Quaratia.Platform.ControlSize.RegularDoubleTall);
            titleLabel.PYL2(new NrVy.prKz(0.0, 0.0, 0.0, 0.0));
            titleLabel.Font = hOX.TOf.Current.BqaN().UnWP();
            subtitleLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            subtitleLabel.fqBU(Quaratia.Platform.ControlSize.RegularDoubleTall);
            messageBox = new mCA.jCg();
            messageBox.PYL2(new NrVy.prKz(0.0, 5.0, 0.0, 0.0));
            messageBox.ReadOnly = true;
            checkForUpdatesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            checkForUpdatesCheckBox.PYL2(new NrVy.prKz(0.0, 5.0, 0.0, 0.0));
            checkForUpdatesCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102418));
            betaUpdatesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            betaUpdatesCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102498));
            if (Quaratia.Platform.Configuration.Configurations.IsBeta)
            {
                checkForUpdatesCheckBox.Visible = false;
                betaUpdatesCheckBox.Visible = false;
            }
            betaUpdatesCheckBox.eqvX(new EventHandler(OnBetaUpdatesChangedRecheck));
            buttonPanel = new GridDefinitions.GridDefinition();
            // The four columns hold Skip, a spacer, Later and Update. The spacer's Star column
            // takes the free width and separates Skip from the other two.
            buttonPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            buttonPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            buttonPanel.PYL2(new NrVy.prKz(0.0, 5.0, 0.0, 0.0));
            skipButton = new QuaratiaRPHelper.RPComponents.Views.CancelButton();
            skipButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102556));
            skipButton.bYLx(true);
            skipButton.eYmH(new EventHandler<P57.H55>(OnSkipClick));
            Qw3.kwG spacer = new Qw3.kwG();
            laterButton = new QuaratiaRPHelper.RPComponents.Views.CancelButton();
            laterButton.PYL2(new NrVy.prKz(0.0, 0.0, 10.0, 0.0));
            laterButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
            laterButton.bYLx(true);
            laterButton.eYmH(new EventHandler<P57.H55>(OnLaterClick));
            updateButton = new QuaratiaRPHelper.RPComponents.Views.OkButton();
            updateButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102016));
            updateButton.bYLx(true);
            updateButton.eYmH(new EventHandler<P57.H55>(OnUpdateClick));
            // The stored values are loaded before OnCheckForUpdatesChanged and
            // OnBetaUpdatesChanged are attached.
            checkForUpdatesCheckBox.Selected = n7l.f7j.CheckForUpdate;
            betaUpdatesCheckBox.Selected = n7l.f7j.IncludeBetaChannelUpdates;
            checkForUpdatesCheckBox.eqvX(new EventHandler(OnCheckForUpdatesChanged));
            betaUpdatesCheckBox.eqvX(new EventHandler(OnBetaUpdatesChanged));
            buttonPanel.LYU6(new Qw3.kwG[] { skipButton, spacer, laterButton, updateButton });
            layout.LYU6(new Qw3.kwG[] { currentVersionLabel, titleLabel, subtitleLabel, messageBox, checkForUpdatesCheckBox, betaUpdatesCheckBox, buttonPanel });
            Content = layout;
        }

        private void OnCheckForUpdatesChanged(object sender, EventArgs e)
        {
            n7l.f7j.CheckForUpdate = checkForUpdatesCheckBox.Selected;
        }

        private void OnBetaUpdatesChanged(object sender, EventArgs e)
        {
            n7l.f7j.IncludeBetaChannelUpdates = betaUpdatesCheckBox.Selected;
        }

        /// <summary>
        /// Status events can come from the thread-pool thread that runs the download, so the label
        /// update is handed to MF7g.
        /// </summary>
        private void OnDownloadStatusChanged(object sender, EventArgs e)
        {
            B7o.O78.jq5V().MF7g(new gHU.FHJ(UpdateDownloadStatus), true);
        }

        /// <summary>
        /// Copies the download's status text kjDs() into the detail label; does nothing once the
        /// download is gone.
        /// </summary>
        private void UpdateDownloadStatus()
        {
            if (downloadOperation != null)
            {
                statusDetailLabel.Text = downloadOperation.kjDs();
            }
        }

        private void OnDownloadProgressChanged(object sender, EventArgs e)
        {
            B7o.O78.jq5V().MF7g(new gHU.FHJ(UpdateDownloadProgress), true);
        }

        /// <summary>
        /// njDk() is a percentage; dividing by 100 gives the bar's 0 to 1 range, so 25 becomes
        /// 0.25.
        /// </summary>
        private void UpdateDownloadProgress()
        {
            if (downloadOperation != null)
            {
                progressBar.Value = downloadOperation.njDk() / 100.0;
            }
        }

        /// <summary>
        /// The download time is stored on every completion, including errors and cancellations,
        /// before OnDownloadFinished is handed to MF7g.
        /// </summary>
        private void OnDownloadCompleted(object sender, EventArgs e)
        {
            n7l.f7j.DownloadUpdateTime = DateTime.UtcNow.Ticks;
            B7o.O78.jq5V().MF7g(new gHU.FHJ(OnDownloadFinished), true);
        }

        /// <summary>
        /// Downloads one installer file. It keeps the URL, the error, the saved file path and a
        /// cancelled flag, which OnDownloadFinished reads after completion.
        /// </summary>
        private class InstallerDownload : Dgq.Cgu
        {
            private readonly Uri url;
            private Exception error;
            private string installerFile;
            private bool cancelled;

            public InstallerDownload(Uri url)
            {
                this.url = url;
            }

            private Uri Url
            {
                get
                {
                    return url;
                }
            }

            public Exception GetError()
            {
                return error;
            }

            private void SetError(Exception value)
            {
                error = value;
            }

            public string GetInstallerFile()
            {
                return installerFile;
            }

            private void SetInstallerFile(string value)
            {
                installerFile = value;
            }

            public bool IsCancelled()
            {
                return cancelled;
            }

            public void SetCancelled(bool value)
            {
                cancelled = value;
            }

            /// <summary>
            /// Calls KjD3(true), then runs RunDownload, and through it bFIV, on a thread-pool
            /// thread.
            /// </summary>
            public override void uFI7()
            {
                base.KjD3(true);
                ThreadPool.QueueUserWorkItem(new WaitCallback(RunDownload));
            }

            /// <summary>
            /// Runs the download inside the uF7Y scope. Any exception is stored through SetError
            /// instead of escaping, and wFIH(EventArgs.Empty) is called in every case.
            /// </summary>
            protected override void bFIV()
            {
                using (B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    try
                    {
                        DownloadInstaller();
                    }
                    catch (Exception ex)
                    {
                        SetError(ex);
                    }
                    finally
                    {
                        wFIH(EventArgs.Empty);
                    }
                }
            }

            /// <summary>
            /// Deletes installer folders whose names parse as UTC times in the same format
            /// DownloadInstaller uses and are more than five minutes old. Names that do not parse
            /// are kept. Each failure is logged and the rest continue.
            /// </summary>
            private static void DeleteOldInstallerDirectories()
            {
                try
                {
                    string[] directories = Directory.GetDirectories(TeR.ScriptDataUpdater.c1b());
                    foreach (string directory in directories)
                    {
                        try
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                            TimeSpan timeSpan = new TimeSpan(0, 5, 0);
                            if (DateTime.TryParseExact(directoryInfo.Name, fraD.xraI.qESJ(207088), null, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime created) && DateTime.UtcNow - created > timeSpan)
                            {
                                Gfg.FileHelper.DeleteDirectory(directory);
                            }
                        }
                        catch (Exception e)
                        {
                            Rf4.Logger.LogException(e);
                        }
                    }
                }
                catch (Exception e2)
                {
                    Rf4.Logger.LogException(e2);
                }
            }

            private void DownloadInstaller()
            {
                DeleteOldInstallerDirectories();
                // Names the folder after the current UTC time in that format, so a later cleanup
                // can read its age back from the name.
                string installerDir = Path.Combine(TeR.ScriptDataUpdater.c1b(), DateTime.UtcNow.ToString(fraD.xraI.qESJ(207088)));
                if (!Directory.Exists(installerDir))
                {
                    Directory.CreateDirectory(installerDir);
                }
                // The file is named after the last URL segment, so ".../files/setup.exe" is saved
                // as "setup.exe".
                string targetFile = Path.Combine(installerDir, FHt.jHD.Last<string>(Url.Segments));
                // FileMode.Create replaces any existing file of that name.
                FileStream fsOut = new FileStream(targetFile, FileMode.Create);
                try
                {
                    // Requests the URL with 60-second timeouts and copies the response in 32 KiB
                    // blocks. The loop stops at the end of the stream or as soon as kjDJ() reports
                    // cancellation.
                    sjK.WebRequests.Request(Url.AbsoluteUri, delegate (HttpWebRequest request)
                    {
                        request.Method = fraD.xraI.qESJ(69086);
                        request.Timeout = 60000;
                        request.ReadWriteTimeout = 60000;
                        WebResponse webResponse = request.GetResponse();
                        Stream stream = webResponse.GetResponseStream();
                        int bufferSize = 32768;
                        byte[] buffer = new byte[bufferSize];
                        int bytesRead;
                        int totalRead = 0;
                        while ((bytesRead = stream.Read(buffer, 0, bufferSize)) > 0 && !kjDJ())
                        {
                            fsOut.Write(buffer, 0, bytesRead);
                            totalRead += bytesRead;
                            // Progress is a percentage of the content length: 16384 of 65536 bytes
                            // gives 25.
                            DjDl(100.0 * totalRead / webResponse.ContentLength);
                        }
                        fsOut.Flush();
                        fsOut.Close();
                        // A cancelled download marks itself cancelled, removes its whole folder
                        // and leaves the installer file unset.
                        if (kjDJ())
                        {
                            SetCancelled(kjDJ());
                            Gfg.FileHelper.DeleteDirectory(installerDir);
                            return;
                        }
                        // The file path is recorded only after the whole response has been read.
                        SetInstallerFile(targetFile);
                    }, true);
                }
                finally
                {
                    fsOut.Close();
                }
            }

            /// <summary>
            /// Thread-pool callback; the state argument is not used.
            /// </summary>
            private void RunDownload(object state)
            {
                bFIV();
            }
        }
    }
}
