/*
 * Runs the in-app update dialog, which is kept as a single static instance that Show creates or
 * reuses on the UI thread through App.Invoke. The dialog shows one of two views: a status view for
 * checking, downloading, errors and relaunch, and a message view built from key=value text
 * returned by UpdateService.GetUpdateInfo. The DialogState field decides what Enter, the action
 * button and the secondary button do. Installer downloads run on a thread-pool worker in
 * InstallerDownloader, and every progress, status and finish event is passed back to the UI thread
 * through App.Invoke before controls are touched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.UI;
using Quaratia.Utility;

namespace Quaratia.Updates {
	using Localization = global::Quaratia.Localization.Localizer;

	public class UpdateWindow : AxDialogWindow {
		/// <summary>
		/// The open dialog, or null. It is set in Show and cleared in OnClosing, so PerformAction
		/// and OnBetaChannelChanged test it to see whether the dialog is still open.
		/// </summary>
		private static UpdateWindow instance;
		/// <summary>
		/// Build number read from the update info; it is saved both as the last build shown and as
		/// the skipped build.
		/// </summary>
		private int updateBuild;
		private UpdateWindow.DialogState state;
		/// <summary>
		/// The two content views that ShowPanel swaps between: messagePanel for the update notes,
		/// and statusPanel, which is paired with the host footer.
		/// </summary>
		private readonly AxControl messagePanel;
		private readonly AxGridPanel statusPanel;
		private readonly AxFooter footer;
		private readonly AxLabel titleLabel;
		private readonly AxLabel messageLabel;
		private readonly AxNotice relaunchNotice;
		private readonly AxButton secondaryButton;
		private readonly AxPrimaryButton actionButton;
		private readonly AxProgressBar progressBar;
		private UpdateCheckOperation checkOperation;
		private Uri downloadUri;
		/// <summary>
		/// Second '|' field of the download line; it is passed with installerPath to RunInstaller.
		/// </summary>
		private string installerChecksum;
		private string downloadPage;
		private string headline;
		private string subheadline;
		/// <summary>
		/// Set in OnClosing so a download that finishes after the window closed does not change any
		/// controls.
		/// </summary>
		private bool closing;
		private bool stateChanged;
		/// <summary>
		/// Installer file ready to run, taken from a pending installer or a finished download;
		/// OnDownloadFinished clears it first.
		/// </summary>
		private string installerPath;
		/// <summary>
		/// Active download, or null; OnDownloadFinished and OnClosing reset it to null.
		/// </summary>
		private UpdateWindow.InstallerDownloader downloader;
		private AxLabel versionLabel;
		private AxLabel headlineLabel;
		private AxLabel subheadlineLabel;
		private AxRichTextBox changelogBox;
		private AxCheckBox notifyCheckBox;
		private AxCheckBox betaCheckBox;
		private AxGridPanel buttonPanel;
		private AxButton skipButton;
		private AxButton closeButton;
		private AxPrimaryButton downloadButton;

		/// <summary>
		/// The argument is cast to UpdateCheckOperation, so null passes and a non-null value of
		/// another type throws. Nothing is shown until localization is loaded. A null operation
		/// means the update message is shown instead of the checking view.
		/// </summary>
		public static void Show(object checkOperation, bool focusDialog = false) {
			UpdateCheckOperation operation = (UpdateCheckOperation)checkOperation;
			if (!Localization.IsLoaded()) {
				return;
			}
			if (instance == null) {
				App.Instance().Invoke(() => {
					UpdateWindow window = new UpdateWindow();
					// instance must be set before CheckOperation, because the setter calls methods
					// that update this window's controls.
					instance = window;
					instance.CheckOperation = operation;
					// A new window already holds a null operation, so setting null returns early
					// in the setter; the message is loaded here instead.
					if (operation == null) {
						instance.LoadUpdateMessage();
					}
					window.Open();
					window.Focus();
				}, true);
			} else {
				App.Instance().Invoke(() => {
					// Focus is taken only when asked, so a background re-check does not pull an
					// open dialog to the front.
					if (focusDialog) {
						instance.Focus();
					}
					instance.CheckOperation = operation;
					// Same early return as above: if the operation was already null, the message
					// is reloaded here so fresh update info is shown.
					if (operation == null) {
						instance.LoadUpdateMessage();
					}
				}, true);
			}
		}

		protected UpdateCheckOperation CheckOperation {
			get {
				return checkOperation;
			}
			set {
				// Assigning the same operation again leaves the view unchanged.
				if (ReferenceEquals(checkOperation, value)) {
					return;
				}
				checkOperation = value;
				if (CheckOperation == null) {
					LoadUpdateMessage();
				} else {
					ShowCheckingForUpdate();
				}
			}
		}

		/// <summary>
		/// If the resource is not an AxBitmap it is drawn into a 58x58 box. Otherwise the drawing
		/// is scaled so the bitmap fills 55x55: a 110x110 bitmap gets a scale of 0.5 on each axis.
		/// The transform is then reset so later drawing is not scaled.
		/// </summary>
		private void OnLogoPaint(object sender, AxPaintEventArgs e) {
			AxGraphics graphics = e.GetGraphics();
			AxBitmap logo = (object)AppResources.rp_logo as AxBitmap;
			if (logo == null) {
				graphics.DrawImage(AppResources.rp_logo, new AxRectangleF(0d, 0d, 58d, 58d));
				return;
			}
			graphics.Scale(55d / logo.Width, 55d / logo.Height);
			graphics.DrawImage((AxImage)logo, new AxPointF(0d, 0d));
			graphics.ResetTransform();
		}

		/// <summary>
		/// Reactivation refreshes the checking view and shows the footer again, because the footer
		/// belongs to the host, not to the content.
		/// </summary>
		private void OnActivated(object sender, EventArgs e) {
			if (state == DialogState.CheckingForUpdate) {
				ShowCheckingForUpdate();
			}
			if (ReferenceEquals(Content, statusPanel)) {
				GetHost().ShowFooter(footer, true);
			}
		}

		/// <summary>
		/// Clearing instance makes the next Show build a new window, and any download still running
		/// is cancelled.
		/// </summary>
		private void OnClosing(object sender, AxClosingEventArgs e) {
			closing = true;
			instance = null;
			if (downloader != null) {
				downloader.Cancel();
			}
			downloader = null;
			progressBar.Stop();
		}

		protected internal override void OnKeyDown(AxKeyEventArgs e) {
			// Only a plain Enter is handled. In the message view it starts the download when the
			// download button is usable and closes otherwise. In the other views it runs the
			// visible, enabled action, or else cancels or closes. The base handler still runs
			// afterwards.
			if (e.GetKey() == Quaratia.Constants.AxKeys.Enter && !e.HasModifiers()) {
				if (state == DialogState.UpdateMessage) {
					if (downloadButton.IsEnabled() && downloadButton.Visible) {
						StartDownload();
					} else {
						GetHost().Close();
					}
				} else if (actionButton.Visible && actionButton.IsEnabled()) {
					PerformAction();
				} else {
					CancelOrClose();
				}
				e.SetHandled(true);
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// A check is cancelled and the message view returns at once. A download is only cancelled
		/// here; the view changes later, when the worker ends and OnDownloadFinished runs. Every
		/// other state closes the host.
		/// </summary>
		private void CancelOrClose() {
			relaunchNotice.Visible = false;
			switch (state) {
				case DialogState.CheckingForUpdate:
					UpdateCheckOperation operation = CheckOperation;
					if (operation != null) {
						operation.Cancel();
					}
					LoadUpdateMessage();
					break;
				case DialogState.Downloading:
					UpdateWindow.InstallerDownloader current = downloader;
					if (current != null) {
						current.Cancel();
					}
					break;
				default:
					GetHost().Close();
					break;
			}
		}

		private void OnSecondaryButtonClick(object sender, AxClickEventArgs e) {
			CancelOrClose();
		}

		private void PerformAction() {
			// The relaunch notice stays visible only in the relaunch state.
			relaunchNotice.Visible = state == DialogState.InstallRelaunch;
			switch (state) {
				case DialogState.ErrorCheckingForUpdate:
					// A null instance means the dialog has closed, so no new check is started.
					if (instance != null) {
						UpdateService.CheckForUpdates(true);
					}
					break;
				case DialogState.ErrorDownloading:
					StartDownload();
					break;
				case DialogState.InstallRelaunch:
					// With no installer file on record, the download-error view is shown so the
					// user can retry.
					if (string.IsNullOrEmpty(installerPath)) {
						ShowDownloadError();
						break;
					}
					try {
						// If RunInstaller returns false or throws, the install-error view is
						// shown; its action opens the download page.
						if (!UpdateInstaller.Current().RunInstaller(installerPath, installerChecksum)) {
							ShowInstallError();
						}
					} catch (Exception ex) {
						Log.Exception(ex);
						ShowInstallError();
					}
					break;
				case DialogState.InstallError:
					OpenDownloadPage();
					break;
				default:
					// Checking, downloading and the message view have no action; reaching them
					// here throws.
					throw new ArgumentOutOfRangeException();
			}
		}

		private void OnActionButtonClick(object sender, AxClickEventArgs e) {
			PerformAction();
		}

		/// <summary>
		/// The footer is shown or hidden only when the content actually changes, and it goes with
		/// statusPanel only.
		/// </summary>
		private void ShowPanel(AxControl panel) {
			if (!ReferenceEquals(Content, panel)) {
				if (ReferenceEquals(panel, statusPanel)) {
					GetHost().ShowFooter(footer, true);
				} else {
					GetHost().HideFooter();
				}
			}
			Content = panel;
		}

		/// <summary>
		/// The action button is hidden here, so Enter falls through to CancelOrClose, which cancels
		/// the check.
		/// </summary>
		private void ShowCheckingForUpdate() {
			state = DialogState.CheckingForUpdate;
			titleLabel.Text = Localization.Get(EncryptedStrings.Get(100040));
			messageLabel.Text = "";
			secondaryButton.Text = Localization.Get(EncryptedStrings.Get(67902));
			actionButton.Visible = false;
			progressBar.Visible = true;
			ShowPanel(statusPanel);
		}

		private void ShowCheckError() {
			state = DialogState.ErrorCheckingForUpdate;
			titleLabel.Text = Localization.Get(EncryptedStrings.Get(100084));
			messageLabel.Text = Localization.Get(EncryptedStrings.Get(100140));
			secondaryButton.Text = Localization.Get(EncryptedStrings.Get(56218));
			actionButton.Visible = true;
			actionButton.Text = Localization.Get(EncryptedStrings.Get(100392));
			progressBar.Visible = false;
			ShowPanel(statusPanel);
		}

		/// <summary>
		/// The progress bar switches to determinate mode and starts at 0; UpdateDownloadProgress
		/// fills it on a 0 to 1 scale.
		/// </summary>
		private void ShowDownloading() {
			state = DialogState.Downloading;
			titleLabel.Text = Localization.Get(EncryptedStrings.Get(100414));
			messageLabel.Text = Localization.Get(EncryptedStrings.Get(100468));
			secondaryButton.Text = Localization.Get(EncryptedStrings.Get(67902));
			actionButton.Visible = false;
			progressBar.Visible = true;
			progressBar.SetIndeterminate(false);
			progressBar.Value = 0d;
			ShowPanel(statusPanel);
		}

		/// <summary>
		/// Action retries through StartDownload; the secondary button closes the dialog.
		/// </summary>
		private void ShowDownloadError() {
			state = DialogState.ErrorDownloading;
			titleLabel.Text = Localization.Get(EncryptedStrings.Get(100590));
			messageLabel.Text = Localization.Get(EncryptedStrings.Get(100642));
			secondaryButton.Text = Localization.Get(EncryptedStrings.Get(56218));
			actionButton.Visible = true;
			actionButton.Text = Localization.Get(EncryptedStrings.Get(100392));
			progressBar.Visible = false;
			relaunchNotice.Visible = false;
			ShowPanel(statusPanel);
		}

		/// <summary>
		/// Action runs the installer at installerPath; the secondary button goes through
		/// CancelOrClose, which closes in this state.
		/// </summary>
		private void ShowRestartRequired() {
			state = DialogState.InstallRelaunch;
			titleLabel.Text = Localization.Get(EncryptedStrings.Get(100898));
			messageLabel.Text = Localization.Get(EncryptedStrings.Get(100948));
			secondaryButton.Text = Localization.Get(EncryptedStrings.Get(67902));
			actionButton.Visible = true;
			actionButton.Text = Localization.Get(EncryptedStrings.Get(101072));
			relaunchNotice.Visible = true;
			progressBar.Visible = false;
			ShowPanel(statusPanel);
		}

		/// <summary>
		/// Action opens the download page so the update can be installed by hand.
		/// </summary>
		private void ShowInstallError() {
			state = DialogState.InstallError;
			titleLabel.Text = Localization.Get(EncryptedStrings.Get(101116));
			messageLabel.Text = Localization.Get(EncryptedStrings.Get(101166));
			secondaryButton.Text = Localization.Get(EncryptedStrings.Get(67902));
			actionButton.Visible = true;
			actionButton.Text = Localization.Get(EncryptedStrings.Get(101364));
			progressBar.Visible = false;
			relaunchNotice.Visible = false;
			ShowPanel(statusPanel);
		}

		/// <summary>
		/// Queues ShowUpdateMessage through App.Invoke, like the other UI updates in this class,
		/// instead of building the view directly.
		/// </summary>
		private void LoadUpdateMessage() {
			App.Instance().Invoke(ShowUpdateMessage, true);
		}

		/// <summary>
		/// Returns the trimmed text after the first '=': "a = b " gives "b". With no '=', IndexOf
		/// returns -1, start becomes 0, and the result is "".
		/// </summary>
		private static string GetValue(string line) {
			int start = line.IndexOf('=') + 1;
			return start != 0 ? line.Substring(start).Trim() : "";
		}

		/// <summary>
		/// Blank info shows the no-update view with the version headline, and one specific value
		/// shows the check-error view. Any other info is read line by line: each line is trimmed at
		/// the start and matched against prefixes in order, and the first match wins. Lines that
		/// match no prefix are ignored.
		/// </summary>
		private void ShowUpdateMessage() {
			if (!Localization.IsLoaded()) {
				return;
			}
			state = DialogState.UpdateMessage;
			ShowPanel(messagePanel);
			string updateInfo = UpdateService.GetUpdateInfo();
			StringBuilder changelog = new StringBuilder();
			versionLabel.Text = Localization.Format(EncryptedStrings.Get(101406), new object[] { ProductInfo.Version });
			// Reset so a URI from earlier info is not reused; while it is null, StartDownload
			// opens the download page instead.
			downloadUri = null;
			downloadButton.Text = Localization.Get(EncryptedStrings.Get(101450));
			if (StringUtil.IsBlank(updateInfo)) {
				SetChangelogVisible(false);
				headlineLabel.Text = Localization.Format(EncryptedStrings.Get(101470), new object[] { Configurations.AppendVersion(true, false) });
				return;
			}
			if (updateInfo == EncryptedStrings.Get(7704)) {
				ShowCheckError();
				return;
			}
			string[] lines = updateInfo.Split(new[] { '\n' }, StringSplitOptions.None);
			for (int index = 0; index < lines.Length; index++) {
				string line = lines[index].TrimStart();
				if (line.StartsWith(EncryptedStrings.Get(52506))) {
					string[] parts = line.Split(new[] { '=' }, StringSplitOptions.None);
					// The build value is the text after the first '=' only, and int.Parse throws
					// if it is not an integer.
					updateBuild = int.Parse(parts[1]);
				} else if (line.StartsWith(EncryptedStrings.Get(101510))) {
					downloadPage = GetValue(line);
				} else if (line.StartsWith(EncryptedStrings.Get(101546))) {
					// The value has the form url|checksum. The button label changes only when the
					// installer can install on this system.
					string[] parts = GetValue(line).Split(new[] { '|' }, StringSplitOptions.None);
					downloadUri = new Uri(parts[0]);
					installerChecksum = parts[1];
					if (UpdateInstaller.Current().CanInstall()) {
						downloadButton.Text = Localization.Get(EncryptedStrings.Get(101586));
					}
				} else if (line.StartsWith(EncryptedStrings.Get(101602))) {
					headline = GetValue(line);
				} else if (line.StartsWith(EncryptedStrings.Get(101618))) {
					subheadline = GetValue(line);
				} else if (line.StartsWith(EncryptedStrings.Get(101640))) {
					// The changelog starts with the untrimmed rest of this line, then takes the
					// following lines as they are until a terminator line (compared after
					// trimming). index advances, so the outer loop resumes after the terminator.
					// For example, a marker line followed by A, B and the terminator collects the
					// marker's value, then A and B.
					int start = line.IndexOf('=') + 1;
					changelog.AppendLine(start != 0 ? line.Substring(start) : "");
					for (index++; index < lines.Length; index++) {
						if (lines[index].Trim() == EncryptedStrings.Get(101660)) {
							break;
						}
						changelog.AppendLine(lines[index]);
					}
				}
			}
			SetChangelogVisible(true);
			string changelogText = changelog.ToString();
			// When the notes begin with the heading marker, FormatChangelog renders that heading,
			// so both headline labels are hidden.
			if (changelogText.StartsWith(EncryptedStrings.Get(101688))) {
				subheadlineLabel.Visible = false;
				headlineLabel.Visible = false;
			} else {
				subheadlineLabel.Visible = true;
				headlineLabel.Visible = true;
				// headline and subheadline keep values from earlier info, so a label is
				// overwritten only when its value is non-empty.
				if (!string.IsNullOrEmpty(headline)) {
					headlineLabel.Text = headline;
				}
				if (!string.IsNullOrEmpty(subheadline)) {
					subheadlineLabel.Text = subheadline;
				}
			}
			changelogBox.AttributedString = FormatChangelog(changelogText);
			// Records the shown build and the UTC tick count of when it was shown.
			AppSettings.Current.LastUpdateShown = updateBuild;
			AppSettings.Current.LastUpdateShownTime = DateTime.UtcNow.Ticks;
		}

		/// <summary>
		/// The headline labels are shown exactly when the changelog is hidden; the old notes are
		/// cleared when it is hidden.
		/// </summary>
		private void SetChangelogVisible(bool visible) {
			subheadlineLabel.Visible = !visible;
			headlineLabel.Visible = !visible;
			changelogBox.SetDisplayed(visible);
			skipButton.SetDisplayed(visible);
			downloadButton.SetDisplayed(visible);
			if (!visible) {
				changelogBox.Text = "";
			}
		}

		/// <summary>
		/// Parses the text into runs. Each run that starts with the heading marker loses its first
		/// seven characters and becomes heading-size text at weight 700. A second pass over the
		/// runs then sets every run to the theme's primary text color.
		/// </summary>
		private static AxAttributedString FormatChangelog(string text) {
			AxAttributedString attributed = AxAttributedString.Parse(text, null);
			List<AxTextRun> runs = attributed.GetRuns().ToList();
			foreach (AxTextRun run in runs.Where(run => run.Text.StartsWith(EncryptedStrings.Get(101688)))) {
				run.Text = run.Text.Substring(7);
				run.Size = App.Fonts().HeadingSize();
				run.Weight = 700;
			}
			foreach (AxTextRun run in attributed.GetRuns().ToList()) {
				run.Color = Theme.GetPalette().PrimaryTextColor;
			}
			return attributed;
		}

		/// <summary>
		/// Records the build and the UTC time it was skipped, then closes the dialog.
		/// </summary>
		private void OnSkipClick(object sender, AxClickEventArgs e) {
			AppSettings.Current.LastUpdateSkipped = updateBuild;
			DateTime now = DateTime.UtcNow;
			AppSettings.Current.SetLastUpdateSkippedTime(now.Ticks);
			GetHost().Close();
		}

		private void OnCloseClick(object sender, AxClickEventArgs e) {
			GetHost().Close();
		}

		private void OnDownloadClick(object sender, AxClickEventArgs e) {
			StartDownload();
		}

		/// <summary>
		/// Builds the beta or regular download URL from downloadPage, opens it, records the time
		/// and closes the dialog.
		/// </summary>
		private void OpenDownloadPage() {
			string url;
			if (Configurations.IsBeta) {
				url = ProductInfo.GetBetaDownloadUrl(downloadPage);
			} else {
				url = ProductInfo.GetDownloadUrl(downloadPage);
			}
			Log.Info(EncryptedStrings.Get(101706) + url);
			App.Instance().Open(url);
			AppSettings.Current.DownloadUpdateTime = DateTime.UtcNow.Ticks;
			GetHost().Close();
		}

		private void StartDownload() {
			// Without a URI, or when the installer cannot install, the download page is opened
			// instead.
			if (downloadUri == null || !UpdateInstaller.Current().CanInstall()) {
				OpenDownloadPage();
				return;
			}
			App.Instance().Invoke(ShowDownloading, true);
			// An installer already waiting on disk is reused, and the dialog goes straight to the
			// relaunch view without downloading again.
			if (StringUtil.IsNotBlank(PendingInstaller.GetPath())) {
				installerPath = PendingInstaller.GetPath();
				ShowRestartRequired();
				return;
			}
			downloader = new UpdateWindow.InstallerDownloader(downloadUri);
			Log.Info(string.Format(EncryptedStrings.Get(101736), downloadUri));
			// These handlers fire on the worker thread, and each one passes its work to the UI
			// thread.
			downloader.AddStatusChangedHandler(new EventHandler(OnDownloadStatusChanged));
			downloader.AddProgressChangedHandler(new EventHandler(OnDownloadProgressChanged));
			downloader.Finished += new EventHandler(OnDownloadCompleted);
			downloader.Start();
		}

		/// <summary>
		/// Runs on the UI thread after the worker finishes. An error shows the download-error view
		/// and a cancellation returns to the message view. Success shows the relaunch view and then
		/// records the file; ShowRestartRequired does not read installerPath, so this order holds.
		/// </summary>
		private void OnDownloadFinished() {
			if (closing) {
				return;
			}
			installerPath = null;
			if (downloader == null) {
				LoadUpdateMessage();
			} else {
				progressBar.SetIndeterminate(true);
				if (downloader.Error != null) {
					SetChangelogVisible(false);
					ShowDownloadError();
					Log.Error(EncryptedStrings.Get(101770));
					Log.Exception(downloader.Error);
				} else if (downloader.WasCancelled) {
					LoadUpdateMessage();
				} else {
					SetChangelogVisible(false);
					Log.Info(EncryptedStrings.Get(101820) + downloader.DownloadedFile);
					ShowRestartRequired();
					installerPath = downloader.DownloadedFile;
				}
			}
			downloader = null;
		}

		/// <summary>
		/// Saves the beta-channel choice and, if the dialog is still open, forces a new check.
		/// </summary>
		private void OnBetaChannelChanged(object sender, EventArgs e) {
			AppSettings.Current.IncludeBetaChannelUpdates = betaCheckBox.Selected;
			if (instance == null) {
				return;
			}
			UpdateService.CheckForUpdates(true);
		}

		/// <summary>
		/// Seven rows, with the changelog in the only star row, so it takes the remaining height.
		/// In the button row the star spacer pushes Close and Download to the right, away from
		/// Skip.
		/// </summary>
		private void BuildMessagePanel() {
			AxGridPanel panel = new AxGridPanel();
			panel.SetColumns(new AxGridSize[] { AxGridSize.Star });
			panel.SetRows(new AxGridSize[] { AxGridSize.Auto, AxGridSize.Auto, AxGridSize.Auto, AxGridSize.Star, AxGridSize.Auto, AxGridSize.Auto, AxGridSize.Auto });
			panel.SetPadding(DefaultPadding);

			versionLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			versionLabel.SetControlSize(ControlSize.Micro);

			headlineLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			headlineLabel.SetControlSize(ControlSize.RegularDoubleTall);
			headlineLabel.SetMargin(new AxThickness(0d, 0d, 0d, 0d));
			headlineLabel.Font = Theme.Current.GetFonts().GetTitleFont();

			subheadlineLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			subheadlineLabel.SetControlSize(ControlSize.RegularDoubleTall);

			changelogBox = new AxRichTextBox();
			changelogBox.SetMargin(new AxThickness(0d, 5d, 0d, 0d));
			changelogBox.ReadOnly = true;

			notifyCheckBox = new AxCheckBox("", ControlSize.Regular, true, false, false, true);
			notifyCheckBox.SetMargin(new AxThickness(0d, 5d, 0d, 0d));
			notifyCheckBox.Text = Localization.Get(EncryptedStrings.Get(101852));

			betaCheckBox = new AxCheckBox("", ControlSize.Regular, true, false, false, true);
			betaCheckBox.Text = Localization.Get(EncryptedStrings.Get(101932));

			// In beta configurations the notify and beta options are hidden.
			if (Configurations.IsBeta) {
				notifyCheckBox.Visible = false;
				betaCheckBox.Visible = false;
			}
			betaCheckBox.AddSelectionChangedHandler(new EventHandler(OnBetaChannelChanged));

			buttonPanel = new AxGridPanel();
			buttonPanel.SetColumns(new AxGridSize[] { AxGridSize.Auto, AxGridSize.Star, AxGridSize.Auto, AxGridSize.Auto });
			buttonPanel.SetRows(new AxGridSize[] { AxGridSize.Auto });
			buttonPanel.SetMargin(new AxThickness(0d, 5d, 0d, 0d));

			skipButton = new AxButton();
			skipButton.Text = Localization.Get(EncryptedStrings.Get(101990));
			skipButton.SetAutoSize(true);
			skipButton.AddClickHandler(new EventHandler<AxClickEventArgs>(OnSkipClick));

			AxControl spacer = new AxControl();

			closeButton = new AxButton();
			closeButton.SetMargin(new AxThickness(0d, 0d, 10d, 0d));
			closeButton.Text = Localization.Get(EncryptedStrings.Get(56218));
			closeButton.SetAutoSize(true);
			closeButton.AddClickHandler(new EventHandler<AxClickEventArgs>(OnCloseClick));

			downloadButton = new AxPrimaryButton();
			downloadButton.Text = Localization.Get(EncryptedStrings.Get(101450));
			downloadButton.SetAutoSize(true);
			downloadButton.AddClickHandler(new EventHandler<AxClickEventArgs>(OnDownloadClick));

			// Selections are loaded from settings before the notify handler is attached.
			notifyCheckBox.Selected = AppSettings.Current.CheckForUpdate;
			betaCheckBox.Selected = AppSettings.Current.IncludeBetaChannelUpdates;
			notifyCheckBox.AddSelectionChangedHandler(new EventHandler(OnNotifyChanged));
			betaCheckBox.AddSelectionChangedHandler(new EventHandler(OnBetaSelectionChanged));

			buttonPanel.AddChildren(new AxControl[] { skipButton, spacer, closeButton, downloadButton });
			panel.AddChildren(new AxControl[] { versionLabel, headlineLabel, subheadlineLabel, changelogBox, notifyCheckBox, betaCheckBox, buttonPanel });
			Content = panel;
		}

		private void OnNotifyChanged(object sender, EventArgs e) {
			AppSettings.Current.CheckForUpdate = notifyCheckBox.Selected;
		}

		private void OnBetaSelectionChanged(object sender, EventArgs e) {
			AppSettings.Current.IncludeBetaChannelUpdates = betaCheckBox.Selected;
		}

		/// <summary>
		/// Called from the download worker; the label is updated through App.Invoke.
		/// </summary>
		private void OnDownloadStatusChanged(object sender, EventArgs e) {
			App.Instance().Invoke(UpdateDownloadStatus, true);
		}

		private void UpdateDownloadStatus() {
			if (downloader != null) {
				messageLabel.Text = downloader.GetStatusText();
			}
		}

		private void OnDownloadProgressChanged(object sender, EventArgs e) {
			App.Instance().Invoke(UpdateDownloadProgress, true);
		}

		/// <summary>
		/// Progress is reported from 0 to 100 and the bar runs from 0 to 1, so 45 becomes 0.45.
		/// </summary>
		private void UpdateDownloadProgress() {
			if (downloader != null) {
				progressBar.Value = downloader.GetProgress() / 100d;
			}
		}

		private void OnDownloadCompleted(object sender, EventArgs e) {
			// The time is recorded on the worker thread before the finish handling is queued to
			// the UI thread.
			AppSettings.Current.DownloadUpdateTime = DateTime.UtcNow.Ticks;
			App.Instance().Invoke(OnDownloadFinished, true);
		}

		/// <summary>
		/// Start marks the operation as running and queues RunWorker on the thread pool. Run wraps
		/// Download in a GC scope, stores any exception in Error, and raises Finished in a finally
		/// block, so the window gets the finish callback even when Download throws.
		/// </summary>
		private class InstallerDownloader : BackgroundOperation {
			private readonly Uri url;

			public InstallerDownloader(Uri url) {
				this.url = url;
			}

			private Uri Url {
				get {
					return url;
				}
			}

			public Exception Error { get; private set; }

			public string DownloadedFile { get; private set; }

			public bool WasCancelled { get; set; }

			public override void Start() {
				SetRunning(true);
				ThreadPool.QueueUserWorkItem(new WaitCallback(RunWorker));
			}

			protected override void Run() {
				using (App.Instance().EnterGCScope(GCLevel.Normal)) {
					try {
						try {
							Download();
						} catch (Exception ex) {
							Error = ex;
						}
					} finally {
						OnFinished(EventArgs.Empty);
					}
				}
			}

			/// <summary>
			/// Each subfolder name is parsed as a UTC timestamp, using the same format Download
			/// uses when naming folders. Folders older than five minutes are deleted, and names
			/// that do not parse are left alone. An error on one folder is logged and the loop goes
			/// on; an error listing the folders is logged as well.
			/// </summary>
			private static void DeleteOldInstallers() {
				try {
					string[] directories = Directory.GetDirectories(UpdateService.GetInstallerDirectory());
					foreach (string directory in directories) {
						try {
							DirectoryInfo info = new DirectoryInfo(directory);
							TimeSpan maxAge = new TimeSpan(0, 0, 5, 0);
							DateTime created;
							if (DateTime.TryParseExact(info.Name, EncryptedStrings.Get(212286), null, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out created)) {
								if (DateTime.UtcNow - created > maxAge) {
									FileSystemHelpers.DeleteDirectory(directory);
								}
							}
						} catch (Exception ex) {
							Log.Exception(ex);
						}
					}
				} catch (Exception ex) {
					Log.Exception(ex);
				}
			}

			/// <summary>
			/// Creates a folder named for the current UTC time and names the file after the URI's
			/// last segment, so .../files/setup.exe becomes setup.exe. The response is read in 32
			/// KB chunks with 60-second timeouts.
			/// </summary>
			private void Download() {
				DeleteOldInstallers();
				string installerDir = Path.Combine(UpdateService.GetInstallerDirectory(), DateTime.UtcNow.ToString(EncryptedStrings.Get(212286)));
				if (!Directory.Exists(installerDir)) {
					Directory.CreateDirectory(installerDir);
				}
				string installerFile = Path.Combine(installerDir, Url.Segments.Last());
				FileStream fsOut = new FileStream(installerFile, FileMode.Create);
				try {
					WebRequests.Send(Url.AbsoluteUri, new Action<HttpWebRequest>(request => {
						request.Method = EncryptedStrings.Get(68390);
						request.Timeout = 60000;
						request.ReadWriteTimeout = 60000;
						WebResponse response = request.GetResponse();
						Stream responseStream = response.GetResponseStream();
						int bufferSize = 32768;
						byte[] buffer = new byte[bufferSize];
						int totalRead = 0;
						while (true) {
							int read = responseStream.Read(buffer, 0, bufferSize);
							// The loop ends at end of stream or when cancellation is requested.
							if (read <= 0 || IsCancellationRequested()) {
								break;
							}
							fsOut.Write(buffer, 0, read);
							totalRead = totalRead + read;
							// Percent of ContentLength: 16384 of 65536 bytes gives 25.
							SetProgress(100d * totalRead / response.ContentLength);
						}
						fsOut.Flush();
						fsOut.Close();
						// A cancelled download deletes its whole timestamped folder, so no partial
						// file remains; only a complete read sets DownloadedFile.
						if (IsCancellationRequested()) {
							WasCancelled = true;
							FileSystemHelpers.DeleteDirectory(installerDir);
						} else {
							DownloadedFile = installerFile;
						}
					}), true);
				} finally {
					// Also closes the file if the request throws before the lambda closes it.
					fsOut.Close();
				}
			}

			/// <summary>
			/// Adapts Run to the WaitCallback signature that the thread pool needs.
			/// </summary>
			private void RunWorker(object state) {
				Run();
			}
		}

		private enum DialogState : int {
			CheckingForUpdate = 0,
			ErrorCheckingForUpdate = 1,
			Downloading = 2,
			ErrorDownloading = 3,
			InstallRelaunch = 4,
			InstallError = 5,
			UpdateMessage = 6,
		}
	}
}
