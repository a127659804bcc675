/*
 * A three-step dialog page fetches a team project into a temporary file and then copies it to a
 * path the user picks. The action button does something different on each panel. On the file panel
 * it makes a temp file path and starts background work; on the ready panel it saves; on the info
 * panel it closes the window. DoWork downloads into m_TempFilePath using the file panel's
 * selection and records the outcome in m_Succeeded. OnWorkCompleted reads that flag to show the
 * ready panel or reset. Closing the dialog deletes the temp file and directory.
 */
using System;
using System.IO;
using Quaratia.Localization;
using StringUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;

namespace MelsaVan
{
	public class GetTeamProjectPage : TeamOperationPage
	{
		/// <summary>
		/// The first panel shown, and the source of the file name, path, workspace and shortcut
		/// type that DoWork and the info panel read.
		/// </summary>
		private readonly TeamFileSelectPanel m_FilePanel;

		private readonly TeamProjectReadyPanel m_ReadyPanel;

		private readonly TeamProjectInfoPanel m_InfoPanel;

		/// <summary>
		/// Created once here and removed by CleanUpTempFiles when the dialog closes.
		/// </summary>
		private readonly string m_TempDirectory;

		/// <summary>
		/// Null until the first download starts, then replaced on every download attempt;
		/// ResetState and CleanUpTempFiles check it before deleting.
		/// </summary>
		private string m_TempFilePath;

		/// <summary>
		/// Set by DoWork and read by OnWorkCompleted to choose between the ready panel and a reset.
		/// </summary>
		private bool m_Succeeded;

		public GetTeamProjectPage(TeamModule module) : base(module)
		{
			ThreadGuard.EnsureMainThread();
			m_TempDirectory = TempDirectory.Create(null);
			GetHostWindow().Title = Localizer.Translate(StringTable.Get(166746));
			SetButtonState(global::Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
			SetActionText(TeamOperationPage.CreateButtonText);
			m_InfoPanel = new TeamProjectInfoPanel();
			m_ReadyPanel = new TeamProjectReadyPanel(false);
			m_FilePanel = new TeamFileSelectPanel();
			// Browse clicks on the file panel are routed to BrowseForFile.
			m_FilePanel.BrowseClicked += new EventHandler(OnBrowseClicked);
			ShowPanel(m_FilePanel);
			SetCancelVisible(true);
			// Hooked so temporary files are removed when the host window closes.
			GetHostWindow().AddClosingHandler(new EventHandler<DialogClosingEventArgs>(OnDialogClosing));
		}

		private void OnBrowseClicked(object sender, EventArgs e)
		{
			// The sender is the link label, passed through unchanged by the file panel's event.
			BrowseForFile(false, (Component)sender);
		}

		protected override double HeaderHeight
		{
			get
			{
				return 43d;
			}
		}

		protected override string HeaderText
		{
			get
			{
				return Localizer.Translate(StringTable.Get(166782));
			}
		}

		public string TargetPath { get; private set; }

		/// <summary>
		/// The panel shown decides the action; any other panel makes the click do nothing.
		/// </summary>
		protected override void OnActionClick(object sender, ClickEventArgs e)
		{
			if (GetCurrentPanel() == m_FilePanel)
			{
				SetActionText(TeamOperationPage.WorkingButtonText);
				string tempDirectory = TempDirectory.Create(null);
				// A new GUID-based name per attempt keeps each download from reusing an earlier
				// file.
				m_TempFilePath = Path.Combine(tempDirectory, string.Concat(Guid.NewGuid().ToString(StringTable.Get(48948)), StringTable.Get(10448)));
				StartDownload();
				return;
			}
			if (GetCurrentPanel() == m_ReadyPanel)
			{
				TargetPath = ChooseSavePath(SelectedFileName, SelectedShortcutFileType);
				// An empty or null choice returns with the ready panel still shown, so the user
				// can click Save again.
				if (StringUtil.IsNullOrEmpty(TargetPath))
					return;
				// CopyToTarget reports its own failures through an error message.
				CopyToTarget();
				SetButtonState(global::Quaratia.Platform.WindowlessControls.TeamButtonState.Finished);
				SetActionText(TeamOperationPage.DoneButtonText);
				SetCancelVisible(false);
				m_InfoPanel.SetFileName(m_FilePanel.FileName);
				m_InfoPanel.SetFilePath(m_FilePanel.FilePath);
				m_InfoPanel.SetHost(GetClientContext().Host);
				ShowPanel(m_InfoPanel);
				return;
			}
			if (GetCurrentPanel() != m_InfoPanel)
				return;
			GetHostWindow().Close();
		}

		/// <summary>
		/// Overwrites an existing file at TargetPath; any exception is shown by message and gives
		/// false.
		/// </summary>
		private bool CopyToTarget()
		{
			try
			{
				File.Copy(m_TempFilePath, TargetPath, true);
				return true;
			}
			catch (Exception ex)
			{
				ShowErrorMessage(ex.Message, false, null);
				return false;
			}
		}

		private void StartDownload()
		{
			// Without a connection the page goes back to its Create state and no work is run.
			if (!global::Quaratia.Client.ClientSettings.EnsureConnected(GetClientContext(), true))
			{
				ResetState();
				return;
			}
			// The work targets the current document, with a delay of 3 and the check mode left to
			// the user.
			WorkOptions options = new WorkOptions();
			options.SetCheckMode(WorkProvider.CheckProviderMode.LeaveToUser);
			options.File = DocumentHost.GetDocument();
			options.SetDelay(3d);
			RunWork(options);
			StartProgress();
		}

		private string SelectedFilePath
		{
			get
			{
				return m_FilePanel.FilePath;
			}
		}

		public string SelectedFileName
		{
			get
			{
				return m_FilePanel.FileName;
			}
		}

		public string WorkspaceName
		{
			get
			{
				return m_FilePanel.WorkspaceName;
			}
		}

		private global::Quaratia.Platform.ShortcutFileType SelectedShortcutFileType
		{
			get
			{
				return m_FilePanel.ShortcutFileType;
			}
		}

		/// <summary>
		/// Errors map to messages in this order: access denied, path too long, an offline
		/// ShareException, then the raw exception message; only the last two pass the exception
		/// along.
		/// </summary>
		protected override void DoWork()
		{
			try
			{
				DocumentHost.GetDocument().Team.SetOperation(new TeamOperation(Localizer.Translate("")));
				TeamServices.Provider.GetTeamProject(SelectedFileName, WorkspaceName, m_TempFilePath, GetClientContext(), SelectedFilePath, SelectedShortcutFileType);
				m_Succeeded = true;
			}
			catch (Exception ex)
			{
				m_Succeeded = false;
				if (ex is UnauthorizedAccessException)
				{
					ShowErrorMessage(StringTable.Get(166802), false, null);
				}
				else if (ex is PathTooLongException)
				{
					ShowErrorMessage(StringTable.Get(166972), false, null);
				}
				else
				{
					ShareException shareException = ex as ShareException;
					if (shareException != null && shareException.ErrorType == global::Quaratia.International.ValderoErrorType.ConnectionErrorOffline)
						ShowErrorMessage(StringTable.Get(167122), false, ex);
					else
						ShowErrorMessage(ex.Message, false, ex);
				}
			}
		}

		protected override void OnWorkCompleted()
		{
			// A failed download returns the page to its start state instead of showing the ready
			// panel.
			if (!m_Succeeded)
			{
				ResetState();
				return;
			}
			SetButtonState(global::Quaratia.Platform.WindowlessControls.TeamButtonState.Save);
			SetActionText(TeamOperationPage.SaveButtonText);
			SetCancelVisible(false);
			ShowPanel(m_ReadyPanel);
		}

		/// <summary>
		/// Deletes any partial download and restores the Create button so the user can retry from
		/// the file panel.
		/// </summary>
		private void ResetState()
		{
			m_Succeeded = false;
			if (!StringUtil.IsNullOrEmpty(m_TempFilePath) && File.Exists(m_TempFilePath))
				File.Delete(m_TempFilePath);
			SetButtonState(global::Quaratia.Platform.WindowlessControls.TeamButtonState.Create);
			SetActionText(TeamOperationPage.CreateButtonText);
		}

		protected override void OnReset()
		{
			// Clears the chosen file before the base reset runs.
			if (m_FilePanel != null)
				m_FilePanel.ResetSelection();
			base.OnReset();
		}

		private void OnDialogClosing(object sender, DialogClosingEventArgs e)
		{
			// Temp files are deleted only when CanClose allows the close.
			if (CanClose())
				CleanUpTempFiles();
		}

		private void CleanUpTempFiles()
		{
			// Cleanup errors are swallowed so closing goes on.
			try
			{
				if (!StringUtil.IsNullOrEmpty(m_TempFilePath) && File.Exists(m_TempFilePath))
					File.Delete(m_TempFilePath);
				DirectoryUtil.DeleteDirectory(m_TempDirectory);
			}
			catch (Exception)
			{
			}
		}
	}
}
