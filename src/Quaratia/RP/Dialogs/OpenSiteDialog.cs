/*
 * A dialog for choosing a library by typing a link or by browsing with a picker, tied to the login
 * selected in the cloud chooser. Editing the link clears the parsed result and enables OK only
 * while the box holds text. Closing with OK requires a login, then runs a connect task whose
 * completion handler parses and checks the link. If that check fails, the close is cancelled. A
 * successful close leaves the outcome in SiteUrl, FileType and the selected team library name and
 * path.
 */
using System;
using Quaratia.Core.Controls;
using Quaratia.Dialogs;
using Quaratia.Dialogs.Cloud;
using Quaratia.Editor.Resources;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.RP.Controls;
using Quaratia.RP.Core;
using Quaratia.RP.Core.Navigation;
using Quaratia.Localization;
using TextUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;

namespace Quaratia.RP.Dialogs
{
	public class OpenSiteDialog : StandardDialog
	{
		private RadLabel _lblMessage;
		/// <summary>
		/// Holds the parsed link from the last ValidateLink run, including a failed one, and is
		/// reset to null whenever the link text changes.
		/// </summary>
		public string SiteUrl;
		private RadTextBox _txbxUrlSite;
		private RadMultiButton _btnBrowse;
		protected readonly LibraryPicker Picker;
		private CloudProjectChooseControl _chooseControl;
		private readonly OpenTeamLibraryAction openTeamLibraryAction;
		private AccountBar _accountBar;
		private ShortcutFileType _fileType;
		private string _selectedTeamLibraryName;
		private string _selectedTeamLibraryPath;
		/// <summary>
		/// Set by CheckTaskCompleted and read by WindowClosing after the task runner returns, to
		/// decide whether to cancel the close.
		/// </summary>
		private bool _validationFailed;

		public ShortcutFileType FileType
		{
			get => _fileType;
			private set
			{
				_fileType = value;
			}
		}

		public string SelectedTeamLibraryName
		{
			get => _selectedTeamLibraryName;
			private set
			{
				_selectedTeamLibraryName = value;
			}
		}

		public string SelectedTeamLibraryPath
		{
			get => _selectedTeamLibraryPath;
			private set
			{
				_selectedTeamLibraryPath = value;
			}
		}

		public bool ValidationFailed
		{
			get => _validationFailed;
			set
			{
				_validationFailed = value;
			}
		}

		/// <summary>
		/// Detaches the closing and item-chosen handlers before disposing the picker and then the
		/// base dialog.
		/// </summary>
		public override void Dispose()
		{
			Window.Closing -= WindowClosing;
			Picker.ItemChosen -= PickerItemChosen;
			Picker.Dispose();
			base.Dispose();
		}

		protected LoginDetails CurrentLogin => _chooseControl.SelectedDetails;

		private void ChooseControlLoginChanged(object sender, EventArgs e)
		{
			UpdateLoginState();
		}

		private void ProjectControlReLoggedIn(object sender, EventArgs e)
		{
			// The chooser is shown only when several servers are allowed and more than one is
			// registered; with AllowMultipleServers true but a count of 1 it stays hidden.
			_chooseControl.Visible = Configurations.Active.AllowMultipleServers && ServerRegistry.Count() > 1;
		}

		/// <summary>
		/// Pushes the chooser's current login into the picker, then refreshes the chooser's
		/// visibility and the account button text, which falls back to the log-in prompt when there
		/// is no login or it is not logged in.
		/// </summary>
		private void UpdateLoginState()
		{
			Picker.SetLogin(_chooseControl.SelectedDetails);
			_chooseControl.Visible = Configurations.Active.AllowMultipleServers && ServerRegistry.Count() > 1;
			string accountText;
			if (CurrentLogin == null || !CurrentLogin.IsLoggedIn)
				accountText = RP10Strings.Account.LogIn;
			else
				accountText = CurrentLogin.Email;
			_accountBar.AccountButton.Text = accountText;
		}

		private void WindowClosing(object sender, WindowClosingEventArgs e)
		{
			// Only an OK close is checked; any other result closes without validation.
			if (Window.Result != AxDialogResult.OK)
				return;
			if (!LoginCheck.EnsureLoggedIn(CurrentLogin))
			{
				e.Cancel = true;
				return;
			}
			// Reset first so that a failure from an earlier OK attempt cannot cancel this one.
			ValidationFailed = false;
			var task = new ConnectTask();
			task.SetCheckProviderMode(ConnectTask.CheckProviderMode.Skip);
			task.File = openTeamLibraryAction.File;
			task.SetTimeout(3d);
			task.Completed += CheckTaskCompleted;
			var runner = new ProgressRunner(null, false);
			runner.SetCancelable(false);
			runner.SetTask(task);
			runner.SetShowErrors(false);
			runner.Run();
			if (ValidationFailed)
				e.Cancel = true;
		}

		private void CheckTaskCompleted(object sender, EventArgs e)
		{
			openTeamLibraryAction.File.Team.SetStatus(new StatusText(Localizer.Translate(StringTable.Get(117668))));
			ValidationFailed = !ValidateLink();
			if (ValidationFailed)
				return;
			// The name is built as the login host, a fixed separator string, then the raw link
			// text stored by ValidateLink.
			if (!TextUtil.IsBlank(SiteUrl))
				SelectedTeamLibraryName = string.Concat(CurrentLogin.Host, StringTable.Get(29808), SelectedTeamLibraryPath);
		}

		/// <summary>
		/// Parses the typed text against the current login. A parser error takes precedence over
		/// the type check, and only Lib and TeamLib links pass; each failure writes its reason to
		/// the message label.
		/// </summary>
		private bool ValidateLink()
		{
			string error;
			(string, ShortcutFileType) result = LinkParser.Parse(CurrentLogin, _txbxUrlSite.Text, out error);
			SiteUrl = result.Item1;
			FileType = result.Item2;
			if (TextUtil.HasText(error))
			{
				_lblMessage.Text = error;
				return false;
			}
			if (FileType != ShortcutFileType.Lib && FileType != ShortcutFileType.TeamLib)
			{
				_lblMessage.Text = LinkMessages.NotALibrary(_txbxUrlSite.Text);
				return false;
			}
			// Stores the text exactly as typed, not the parsed SiteUrl.
			SelectedTeamLibraryPath = _txbxUrlSite.Text;
			return true;
		}

		private void BrowseButtonClicked(object sender, ClickEventArgs e)
		{
			if (!LoginCheck.EnsureLoggedIn(CurrentLogin))
				return;
			string message;
			// The picker is limited to Lib and TeamLib items; if it cannot be opened, its message
			// is shown in the label.
			if (!Picker.TryChoose(false, _btnBrowse, out message, true, new[] { ShortcutFileType.Lib, ShortcutFileType.TeamLib }))
				_lblMessage.Text = message;
		}

		private void UrlTextChanged(object sender, EventArgs e)
		{
			SiteUrl = null;
			_lblMessage.Text = "";
			Window.SetOkEnabled(TextUtil.HasText(_txbxUrlSite.Text));
		}

		private void ServerButtonClicked(object sender, ClickEventArgs e)
		{
			_chooseControl.ShowServerMenu();
		}

		private void AccountButtonClicked(object sender, ClickEventArgs e)
		{
			AccountDialog.Show(CurrentLogin, false, false, false);
		}

		private void PickerItemChosen(object sender, LibraryPickerItemEventArgs e)
		{
			// Items that are not library items are ignored, leaving the link text unchanged.
			var item = e.Item as LibraryPicker.LibraryItem;
			if (item == null)
				return;
			_txbxUrlSite.Text = item.Url;
		}

		private void BuildLayout()
		{
			// The root holds the account bar at its natural height above the group box, which
			// takes the remaining space.
			var root = new Stack();
			root.SetColumns(new[] { SizeMode.Fill });
			root.SetRows(new[] { SizeMode.Auto, SizeMode.Fill });
			root.SetSpacing(10d);

			_accountBar = new AccountBar();
			_accountBar.SetMargin(new Thickness(5d, 0d, 5d, 0d));
			_accountBar.AccountButton.Click += AccountButtonClicked;
			_accountBar.ServerButton.Click += ServerButtonClicked;

			var group = new RadGroupBox();
			group.Text = Localizer.Translate(StringTable.Get(117712));

			var body = new Stack();
			body.SetColumns(new[] { SizeMode.Fill });
			body.SetRows(new[] { SizeMode.Auto, SizeMode.Auto, SizeMode.Auto });
			body.SetSpacing(5d);

			_chooseControl = new CloudProjectChooseControl();
			_chooseControl.SetMargin(new Thickness(5d, 5d, 5d, 0d));

			// The text box fills the row and the browse button keeps its natural width.
			var urlRow = new Stack();
			urlRow.SetColumns(new[] { SizeMode.Fill, SizeMode.Auto });
			urlRow.SetRows(new[] { SizeMode.Auto });
			urlRow.SetMargin(new Thickness(5d, 0d, 5d, 0d));

			_txbxUrlSite = new RadTextBox();
			_txbxUrlSite.SetMargin(new Thickness(0d, 0d, 5d, 0d));
			_txbxUrlSite.TextChanged += UrlTextChanged;

			_btnBrowse = new RadMultiButton();
			_btnBrowse.Click += BrowseButtonClicked;

			_lblMessage = new RadLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			_lblMessage.VerticalAlignment = AxStringAlignment.Near;
			_lblMessage.SetMargin(new Thickness(0d, 10d, 0d, 0d));
			_lblMessage.Text = Localizer.Translate("");
			_lblMessage.SetAccessibleName(StringTable.Get(94314));

			urlRow.SetContent(new Widget[] { _txbxUrlSite, _btnBrowse });
			body.SetContent(new Widget[] { _chooseControl, urlRow, _lblMessage });
			group.SetContent(body, true);
			root.SetContent(new Widget[] { _accountBar, group });
			Content = root;
		}
	}
}
