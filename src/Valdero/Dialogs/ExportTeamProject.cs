/*
 * Runs a three-stage dialog that downloads a team project from the server into a temporary .rp
 * file and then lets the user save a copy of it. The primary button moves through the stages by
 * checking CurrentWidget. On the export control it picks a temp path and starts the export. On the
 * ready panel it copies the file to a path the user chooses and shows the summary, and on the
 * summary it closes the window. PerformPassiveTask records the download result in a flag that
 * PerformActiveTask reads to advance or reset, and closing the window removes the temp files.
 */
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using Quaratia.ModeProviders;
using Quaratia.Platform;
using Quaratia.Resources.Text;
using Valdero.Native;
using System;
using System.IO;

namespace Valdero.Dialogs {
  public class ExportTeamProject : BaseWindowlessDialog {
    private readonly ShareExportControl _exportControl;
    private readonly ExportReadyPanel _readyPanel;
    private readonly ExportSummaryPanel _summaryPanel;
    private readonly string _tempFolder;
    /// <summary>
    /// Null until the first export starts and replaced on every attempt, hence the IsNullOrEmpty
    /// checks before deleting it.
    /// </summary>
    private string _tempFile;
    /// <summary>
    /// Written by PerformPassiveTask and read by PerformActiveTask to decide whether to show the
    /// ready panel.
    /// </summary>
    private bool _shareExportOperationSuccessful;

    public ExportTeamProject(ISiteProvider siteProvider) : base(siteProvider) {
      _tempFolder = TempFileLocations.GetFolder(null);
      MainWindow.Title = RM_Common.SR_CreateTeamProject;
      SetupPrimaryButton(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
      SetDialogSize(LargeDialogSize);

      _summaryPanel = new ExportSummaryPanel();
      _readyPanel = new ExportReadyPanel(false);

      _exportControl = new ShareExportControl();
      // Fires when a project is activated in the browser inside the export control.
      _exportControl.ShareDataChanged += OnShareDataChanged;
      AddWidget(_exportControl);
      SetCancelButtonVisible(true);

      MainWindow.Closed += OnMainWindowClosed;
    }

    private void OnShareDataChanged(object sender, EventArgs e) {
      // sender is the project browser that ShareExportControl forwards, not the export control
      // itself.
      ResetWidgetStatuses(false, (Panel)sender);
    }

    protected override double DefaultDialogHeight => 43d;

    protected override string ButtonCancel => RM_Valdero.SR_Button_CloseWindow;

    public string SavedFilePath { get; private set; }

    protected override void OnPrimaryAction(object sender, ActivationEventArgs e) {
      if (CurrentWidget == _exportControl) {
        SetDialogSize(ProgressDialogSize);
        // A fresh name per attempt: Guid format "N" gives 32 hex digits without hyphens, so each
        // name is 32 characters plus ".rp".
        _tempFile = Path.Combine(TempFileLocations.GetFolder(null), Guid.NewGuid().ToString("N") + ".rp");
        StartExport();
        return;
      }

      if (CurrentWidget == _readyPanel) {
        SavedFilePath = PromptForSavePath(ProjectName, DestinationType);
        // An empty result, such as a cancelled prompt, keeps the dialog on the ready panel so Save
        // can be pressed again.
        if (string.IsNullOrEmpty(SavedFilePath)) {
          return;
        }

        // Overwrites any existing file at the chosen path; a failure is reported by
        // CopyToSavedFile itself.
        CopyToSavedFile();
        SetupPrimaryButton(Quaratia.Platform.WindowlessControls.TeamButtonState.Finished);
        SetDialogSize(FinishedDialogSize);
        SetCancelButtonVisible(false);
        _summaryPanel.SetProjectName(_exportControl.ProjectName);
        _summaryPanel.SetProjectId(_exportControl.ProjectId);
        _summaryPanel.SetHost(GetServerUri().Host);
        AddWidget(_summaryPanel);
        return;
      }

      if (CurrentWidget == _summaryPanel) {
        MainWindow.Close();
      }
    }

    private bool CopyToSavedFile() {
      try {
        File.Copy(_tempFile, SavedFilePath, true);
        return true;
      }
      catch (Exception ex) {
        ShowErrorMessage(ex.Message, false, null);
        return false;
      }
    }

    private void StartExport() {
      // Without a login for this server the export is not started and the dialog goes back to the
      // Create stage.
      if (!LoginHelper.IsUserLoggedIn(GetServerUri())) {
        ResetValuesToPromptUserAgain();
        return;
      }

      var options = new BackgroundTaskOptions();
      options.CheckProviderMode = ModeProvider.CheckProviderMode.LeaveToUser;
      options.File = ActiveProject.Get();
      options.ProgressDelay = 3d;
      RunInBackground(options);
      ShowProgress();
    }

    private string ProjectId => _exportControl.ProjectId;

    public string ProjectName => _exportControl.ProjectName;

    public string WorkspaceName => _exportControl.WorkspaceName;

    private Quaratia.Platform.ShortcutFileType DestinationType => _exportControl.DestinationType;

    protected override void PerformPassiveTask() {
      try {
        ActiveProject.Get().Team.ReportProgress(new ProgressMessage(Localizer.Get("")));
        // Writes the downloaded project to _tempFile; the flag becomes true only if this call
        // returns without throwing.
        TeamProjectClient.Default.GetTeamProject(ProjectName, WorkspaceName, _tempFile, GetServerUri(), ProjectId, DestinationType);
        _shareExportOperationSuccessful = true;
      }
      catch (Exception ex) {
        _shareExportOperationSuccessful = false;
        // Access and path-length errors get fixed resource messages; client errors other than
        // being offline fall through to the raw message with the exception attached.
        if (ex is UnauthorizedAccessException) {
          ShowErrorMessage(RM_Common.SS10016, false, null);
        }
        else if (ex is PathTooLongException) {
          ShowErrorMessage(RM_Valdero.SR_CompressionTooLongPath, false, null);
        }
        else if (ex is ValdeRoClientException valdeRoClientEx && valdeRoClientEx.ErrorType == ValderoErrorType.ConnectionErrorOffline) {
          ShowErrorMessage(RM_Valdero.SR_ResolveISEOffline, false, ex);
        }
        else {
          ShowErrorMessage(ex.Message, false, ex);
        }
      }
    }

    protected override void PerformActiveTask() {
      // On success the Save stage shows the ready panel and hides Cancel.
      if (_shareExportOperationSuccessful) {
        SetupPrimaryButton(Quaratia.Platform.WindowlessControls.TeamButtonState.Save);
        SetDialogSize(RegularDialogSize);
        SetCancelButtonVisible(false);
        AddWidget(_readyPanel);
      }
      else {
        ResetValuesToPromptUserAgain();
      }
    }

    /// <summary>
    /// Deletes any partly written temp file so a failed attempt leaves nothing behind, then
    /// restores the Create button and the large size.
    /// </summary>
    private void ResetValuesToPromptUserAgain() {
      _shareExportOperationSuccessful = false;
      if (!string.IsNullOrEmpty(_tempFile) && File.Exists(_tempFile)) {
        File.Delete(_tempFile);
      }

      SetupPrimaryButton(Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
      SetDialogSize(LargeDialogSize);
    }

    protected override void ResetDialog() {
      // Clears the selected project, which also reports the control as invalid, before the base
      // reset.
      _exportControl?.Reset();
      base.ResetDialog();
    }

    private void OnMainWindowClosed(object sender, WindowClosedEventArgs e) {
      // Temp files are removed only once the dialog reports that it is closed.
      if (IsClosed()) {
        DeleteTemporaryFiles();
      }
    }

    private void DeleteTemporaryFiles() {
      try {
        if (!string.IsNullOrEmpty(_tempFile) && File.Exists(_tempFile)) {
          File.Delete(_tempFile);
        }
        TempFileLocations.Clear(_tempFolder);
      }
      catch (Exception) {
        // Do not stop the app from closing if there some file system issue/permissions.
      }
    }
  }
}
