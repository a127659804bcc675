/*
 * Lets the user choose a backup from the session's backup directory and save a copy of it to a
 * location they pick. PromptForRecovery checks whether recovery is disabled and whether a recovery
 * path exists, asks for confirmation, and then calls PickFile. PickFile shows the dialog modally
 * and returns the picked name only on an OK result. RefreshFileList and AddFiles fill the grid and
 * the rowPaths map, which links each row to its full path, and every change to the day count
 * rebuilds the list. On an OK close, OnDialogClosing calls SaveSelectedFile, which copies the
 * backup and cancels the close when no path comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Quaratia.Extensions;
using Quaratia.Framework.Localize;
using Quaratia.Platform;
using Quaratia.UI;
using Quaratia.UI.Controls;
using Quaratia.Localization;
using StringHelper = global::MelsaVan.StringExtensions;
using Label = global::V0H.TextLabel;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Recovery
{
	public partial class RecoveryFileDialog : DialogView
	{
		/// <summary>
		/// The outer grid has an auto-sized header row and a grid that fills the rest. The spacer
		/// in the header's Fill column pushes the hint label to the far side, away from the filter
		/// controls.
		/// </summary>
		private void BuildLayout()
		{
			GridPanel layout = new GridPanel();
			layout.SetRows(new SizeMode[] { SizeMode.Auto, SizeMode.Fill });
			layout.SetColumns(new SizeMode[] { SizeMode.Fill });
			layout.SetSpacing(10.0);
			GridPanel header = new GridPanel();
			header.SetRows(new SizeMode[] { SizeMode.Auto });
			header.SetColumns(new SizeMode[] { SizeMode.Auto, SizeMode.Fill, SizeMode.Auto });
			header.SetSpacing(10.0);
			FlowPanel filterPanel = new FlowPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
			filterPanel.VerticalAlignment = LayoutAlignment.Near;
			filterPanel.HorizontalAlignment = LayoutAlignment.Fit;
			StackPanel filterRow = new StackPanel(true, 0.0, true, (IEnumerable<Widget>)null);
			filterRow.Vertical = false;
			filterRow.SetSpacing(5.0);
			Label showLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			showLabel.Text = Localizer.Translate(StringTable.Get(167572));
			// AddFiles reads this value as the maximum file age in days, so the list shows files
			// from the last 1 to 30 days, starting at 5.
			this.daysTextBox = new NumericTextBox(true);
			this.daysTextBox.SetMinimum(1.0);
			this.daysTextBox.SetMaximum(30.0);
			this.daysTextBox.Width = 30.0;
			this.daysTextBox.Value = 5.0;
			// Each change to the value rebuilds the whole list through RefreshFileList.
			this.daysTextBox.ValueChanged += this.OnDaysChanged;
			Label daysLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			daysLabel.Text = Localizer.Translate(StringTable.Get(167616));
			Widget spacer = new Widget();
			Label hintLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			hintLabel.Text = Localizer.Translate(StringTable.Get(167628));
			this.fileGrid = new FileGridView();
			// The header order must match the cell order AddFiles passes to AddRow: the creation
			// time first, then the display name.
			this.fileGrid.Header = new string[]
			{
				Localizer.Translate(StringTable.Get(167868)),
				Localizer.Translate(StringTable.Get(167908))
			};
			this.fileGrid.SetShowGridLines(true);
			// A double-click accepts the dialog, which runs the same OK path in OnDialogClosing as
			// the default button.
			this.fileGrid.ItemDoubleClick += this.OnFileDoubleClick;
			filterRow.SetChildren(new Widget[]
			{
				showLabel,
				this.daysTextBox,
				daysLabel
			});
			filterPanel.AddWidget(filterRow, true);
			header.SetChildren(new Widget[]
			{
				filterPanel,
				spacer,
				hintLabel
			});
			layout.SetChildren(new Widget[]
			{
				header,
				this.fileGrid
			});
			this.Content = layout;
		}

		public static string PromptForRecovery()
		{
			// When recovery is disabled, the last-check value is reset and no prompt appears.
			if (AppStartup.IsRecoveryDisabled())
			{
				RecoveryState.SetLastCheck(double.MinValue);
				return "";
			}
			string result = "";
			string recoveryPath = RecoveryState.GetRecoveryPath();
			// With no recovery path, the method returns empty and leaves the last-check value as
			// it is.
			if (!StringHelper.HasValue(recoveryPath))
			{
				return result;
			}
			// The reset happens before the question, so it applies whether the user agrees or
			// declines.
			RecoveryState.SetLastCheck(double.MinValue);
			if (!AppShell.Confirm(Localizer.Translate(StringTable.Get(167930)), null))
			{
				return result;
			}
			result = RecoveryFileDialog.PickFile(recoveryPath);
			return result;
		}

		/// <summary>
		/// The method returns the saved copy's path only when the dialog closes with OK. It returns
		/// empty otherwise, including when the user cancels the save step.
		/// </summary>
		public static string PickFile(string recoveryPath = "")
		{
			RecoveryFileDialog dialog = new RecoveryFileDialog(recoveryPath);
			dialog.ShowModal();
			if (DialogResults.IsOk(dialog.GetDialog().GetResult()))
			{
				return dialog.PickedFileName;
			}
			return "";
		}

		private string PickedFileName
		{
			get
			{
				return this.pickedFileName;
			}
			set
			{
				this.pickedFileName = value;
			}
		}

		private void OnDefaultActionClick(object sender, EventArgs e)
		{
			this.fileGrid.PerformDefaultAction();
		}

		private void OnDialogClosing(object sender, DialogClosingEventArgs e)
		{
			// Only an OK close saves. A blank result cancels the close, so a cancelled or refused
			// save leaves the dialog open for another try.
			if (!DialogResults.IsOk(this.GetDialog().GetResult()))
			{
				return;
			}
			this.PickedFileName = this.SaveSelectedFile();
			e.SetCancel(StringHelper.IsBlank(this.PickedFileName));
		}

		private void RefreshFileList()
		{
			// The selected path is read before the rows are cleared, because the row objects are
			// recreated. The reverse lookup in rowPaths then finds the new row for the same path.
			string selectedPath;
			if (this.fileGrid.GetSelectedIndex() == -1)
			{
				selectedPath = null;
			}
			else
			{
				selectedPath = this.rowPaths[this.fileGrid.GetSelectedRow()];
			}
			// BeginUpdate and EndUpdate bracket the rebuild, and the selection is cleared so it
			// never points at a removed row.
			this.fileGrid.BeginUpdate();
			this.fileGrid.ClearRows();
			this.fileGrid.SetSelectedIndex(-1);
			DirectoryInfo backupDirectory = new DirectoryInfo(AppShell.GetSession().GetPaths().GetBackupDirectory());
			// The map is cleared together with the rows, so it only ever holds the rows currently
			// in the grid.
			this.rowPaths.Clear();
			// The list is built in two passes, one per backup format. Each pass's string-table
			// entry is both the search pattern and the suffix added to display names.
			this.AddFiles(FileHelper.GetFiles(backupDirectory, StringTable.Get(8480), false), new Regex(StringTable.Get(168354), RegexOptions.IgnoreCase), StringTable.Get(8480));
			this.AddFiles(FileHelper.GetFiles(backupDirectory, StringTable.Get(10384), false), new Regex(StringTable.Get(168394), RegexOptions.IgnoreCase), StringTable.Get(10384));
			this.fileGrid.SortByColumn(0, true);
			if (selectedPath != null)
			{
				this.fileGrid.SelectRow(this.rowPaths.GetKeyFromValue(selectedPath));
			}
			this.fileGrid.EndUpdate();
		}

		private void AddFiles(IEnumerable<FileInfo> files, Regex dateMatch, string displayNameSuffix)
		{
			// A file is listed only if it is strictly younger than the limit. With a limit of 5, a
			// file created 4.9 days ago is shown and one created 5.0 days ago is not.
			double maxAgeDays = this.daysTextBox.Value;
			DateTime now = DateTime.Now;
			using (IEnumerator<FileInfo> enumerator = files.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FileInfo fileInfo = enumerator.Current;
					TimeSpan timeSpan = now - fileInfo.CreationTime;
					if (timeSpan.TotalDays < maxAgeDays)
					{
						Match match = dateMatch.Match(fileInfo.Name);
						string displayName;
						DateTime created;
						try
						{
							// Group 1 of the pattern gives the display name and group 2 a tick
							// count, which is added to default(DateTime). For example, 10000000
							// ticks is one second.
							displayName = match.Groups[1] + displayNameSuffix;
							DateTime epoch = default(DateTime);
							created = epoch.AddTicks(long.Parse(match.Groups[2].ToString()));
						}
						catch
						{
							displayName = fileInfo.FullName;
							created = DateTime.MinValue;
						}
						StackPanel row = this.fileGrid.AddRow(new string[]
						{
							created.ToString(),
							displayName
						});
						// Each row is mapped to its file's full path. SaveSelectedFile and the
						// selection restore depend on this map.
						this.rowPaths[row] = fileInfo.FullName;
					}
				}
			}
		}

		/// <summary>
		/// Returns empty when nothing is selected, when the save dialog is cancelled or when the
		/// destination is refused. Otherwise it copies the backup and returns the destination path.
		/// </summary>
		private string SaveSelectedFile()
		{
			StackPanel selectedRow = this.fileGrid.GetSelectedRow();
			if (selectedRow == null)
			{
				return "";
			}
			string sourcePath = this.rowPaths[selectedRow];
			bool isSecondaryFormat = FileHelper.IsSecondaryFormat(sourcePath);
			string suggestedName = FileHelper.FileName(sourcePath, false);
			int dashIndex = suggestedName.LastIndexOf('-');
			if (dashIndex > 0)
			{
				suggestedName = suggestedName.Remove(dashIndex - 1);
			}
			FileSaveDialog saveDialog = new FileSaveDialog();
			saveDialog.FileName = suggestedName + StringTable.Get(168440);
			// The save filter follows the source's format, so the copy keeps the same type.
			if (!isSecondaryFormat)
			{
				saveDialog.SetFilter(new string[]
				{
					Localizer.Translate(StringTable.Get(9026)),
					StringTable.Get(24130)
				});
			}
			else
			{
				saveDialog.SetFilter(new string[]
				{
					Localizer.Translate(StringTable.Get(24050)),
					StringTable.Get(24098)
				});
			}
			if (saveDialog.ShowDialog() != AxDialogResult.OK)
			{
				return "";
			}
			string targetPath = saveDialog.FileName;
			// If the chosen name lacks the extension for the source's format, the same
			// string-table entry used as the search pattern in RefreshFileList is appended.
			if (!isSecondaryFormat)
			{
				if (!FileHelper.IsPrimaryFormat(targetPath))
				{
					targetPath = targetPath + StringTable.Get(8480);
				}
			}
			else if (!FileHelper.IsSecondaryFormat(targetPath))
			{
				targetPath = targetPath + StringTable.Get(10384);
			}
			string problem = RecoveryFileDialog.CheckDestination(targetPath);
			if (!string.IsNullOrEmpty(problem))
			{
				AppShell.ShowWarning(problem, null);
				return "";
			}
			// Overwriting is allowed here because CheckDestination has already refused read-only
			// targets and targets the session may not overwrite.
			File.Copy(sourcePath, targetPath, true);
			return targetPath;
		}

		/// <summary>
		/// Returns null when the target doesn't exist or may be replaced. Otherwise it returns a
		/// translated message explaining why the target is refused.
		/// </summary>
		private static string CheckDestination(object dstFilePath)
		{
			FileInfo fileInfo = new FileInfo((string)dstFilePath);
			if (!fileInfo.Exists)
			{
				return null;
			}
			if (fileInfo.IsReadOnly)
			{
				return Localizer.Translate(StringTable.Get(23890));
			}
			if (!AppShell.GetSession().CanOverwrite((string)dstFilePath))
			{
				return Localizer.Translate(StringTable.Get(168464));
			}
			return null;
		}

		private void OnDaysChanged(object sender, EventArgs e)
		{
			this.RefreshFileList();
		}

		private void OnFileDoubleClick(object sender, ItemEventArgs<Widget> e)
		{
			e.SetHandled(true);
			this.GetDialog().Accept();
		}

		private NumericTextBox daysTextBox;

		private FileGridView fileGrid;

		private string pickedFileName;

		/// <summary>
		/// Links grid rows and full paths in both directions. Forward lookups find a row's file,
		/// and reverse lookups restore the selection after a rebuild.
		/// </summary>
		private readonly BidirectionalMap<StackPanel, string> rowPaths = new BidirectionalMap<StackPanel, string>();
	}
}
