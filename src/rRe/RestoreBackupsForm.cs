using System;
using System.Collections.Generic;
using Quaratia.Platform;
using System.IO;
using System.Text.RegularExpressions;
using Common.Main;
using StringUtil = global::MelsaVan.StringExtensions;
using GridLayout = global::Quaratia.Platform.GridPanel;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;

namespace rRe
{
    public partial class RestoreBackupsForm : ScreenForm
    {
        private NumericTextBox maxDaysBox;
        private Grid backupGrid;

        private string restoredPath;

        private readonly SafeDictionary<BoxContainer, string> rowPaths;

        /// <summary>
        /// Lists the recent backups at once; column widths are fitted when the window is shown,
        /// and closing with OK saves the chosen copy. message is the pending-restore text the
        /// caller read; the list itself is not filtered by it.
        /// </summary>
        public RestoreBackupsForm(string message)
        {
            rowPaths = new SafeDictionary<BoxContainer, string>();
            InitializeComponent();
            GetWindow().Shown += OnGridSizeChanged;
            GetWindow().Closing += OnClosing;
            RefreshBackups();
        }

        #region Component Define

        private void InitializeComponent()
        {
            //  - Layout
            GridLayout mainLayout = new GridLayout();
            mainLayout.SetRows(new SizeMode[] { SizeMode.Auto, SizeMode.Fill });
            mainLayout.SetColumns(new SizeMode[] { SizeMode.Fill });
            mainLayout.SetSpacing(10d);

            GridLayout topLayout = new GridLayout();
            topLayout.SetRows(new SizeMode[] { SizeMode.Auto });
            topLayout.SetColumns(new SizeMode[] { SizeMode.Auto, SizeMode.Fill, SizeMode.Auto });
            topLayout.SetSpacing(10d);

            AlignmentContainer alignmentContainer = new AlignmentContainer(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
            alignmentContainer.VerticalAlignment = LayoutAlignment.Near;
            alignmentContainer.HorizontalAlignment = LayoutAlignment.Fit;

            BoxContainer hBoxContainer = new BoxContainer(true, 0d, true, (IEnumerable<Control>)null);
            hBoxContainer.Vertical = false;
            hBoxContainer.SetSpacing(5d);

            //  - Controls
            Label label1 = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label1.Text = LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(167922));

            maxDaysBox = new NumericTextBox(true);
            maxDaysBox.SetMinimum(1d);
            maxDaysBox.SetMaximum(30d);
            maxDaysBox.Width = 30d;
            maxDaysBox.Value = 5d;
            this.maxDaysBox.ValueChanged += new EventHandler(this.OnMaxDaysChanged);

            Label label2 = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label2.Text = LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(167966));

            Control spacer = new Control();

            Label label3 = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label3.Text = LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(167978));

            backupGrid = new Grid();
            backupGrid.Header = new string[]
            {
                LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(168218)),
                LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(168258))
            };
            backupGrid.SetFullRowSelect(true);
            this.backupGrid.RowActivated += new EventHandler<ItemEventArgs<Control>>(this.OnRowActivated);

            hBoxContainer.AddChildren(new Control[] { label1, maxDaysBox, label2 });
            alignmentContainer.SetChild(hBoxContainer, true);
            topLayout.AddChildren(new Control[] { alignmentContainer, spacer, label3 });
            mainLayout.AddChildren(new Control[] { topLayout, backupGrid });

            Content = mainLayout;
        }

        #endregion

        public static string Show()
        {
            // With restore disabled at startup, the last-check marker is still reset so the
            // pending restore is not offered again.
            if (StartupOptions.IsRestoreDisabled())
            {
                BackupSettings.SetLastRestoreCheck(double.MinValue);
                return "";
            }

            string one = "";

            string message = BackupSettings.GetPendingRestoreMessage();

            if (StringUtil.HasText(message))
            {
                // The marker is reset before asking, so the prompt appears once whether the user
                // accepts or declines.
                BackupSettings.SetLastRestoreCheck(double.MinValue);
                if (MainApplication.AskYesNo(LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(168280)), null))
                    one = ShowRestoreDialog(message);
            }

            return one;
        }


        /// <summary>
        /// Returns the path of the saved copy, or an empty string when the dialog is not closed
        /// with OK.
        /// </summary>
        public static string ShowRestoreDialog(string Message = "")
        {
            RestoreBackupsForm one = new RestoreBackupsForm(Message);

            one.ShowModal();

            if (!DialogResultCheck.OK(one.GetWindow().GetDialogResult()))
                return "";

            return one.RestoredPath;
        }

        private string RestoredPath
        {
            get { return restoredPath; }
            set { restoredPath = value; }
        }


        private void OnGridSizeChanged(object sender, EventArgs e)
        {
            backupGrid.UpdateColumnSizes();
        }


        private void OnClosing(object sender, ClosingEventArgs e)
        {
            if (!DialogResultCheck.OK(GetWindow().GetDialogResult()))
                return;

            // Closing with OK is cancelled when no copy was saved (no selection, dialog cancelled
            // or target not writable), keeping the form open.
            RestoredPath = SaveSelectedBackup();
            e.SetCancel(StringUtil.IsNullOrEmpty(RestoredPath));
        }

        #region MyRegion

        private void RefreshBackups()
        {
            // The selected row's file path is captured before the rows are cleared, so the same
            // backup can be reselected after the refresh.
            string selectedPath = backupGrid.GetSelectedIndex() != -1 ? rowPaths[backupGrid.GetSelectedRow()] : null;

            backupGrid.BeginUpdate();
            backupGrid.ClearRows();
            backupGrid.SetSelectedIndex(-1);

            DirectoryInfo directory = new System.IO.DirectoryInfo(MainApplication.Current().GetPreferences().GetBackupDirectory());

            // rowPaths must be emptied together with the grid rows, or it would keep entries for
            // rows that no longer exist.
            rowPaths.Clear();

            this.AddBackupRows(IOUtility.GetFilesWithExtension(directory, EncryptedStrings.Get(8480), false), new System.Text.RegularExpressions.Regex(EncryptedStrings.Get(168704), System.Text.RegularExpressions.RegexOptions.IgnoreCase), EncryptedStrings.Get(8480));
            this.AddBackupRows(IOUtility.GetFilesWithExtension(directory, EncryptedStrings.Get(10384), false), new System.Text.RegularExpressions.Regex(EncryptedStrings.Get(168744), System.Text.RegularExpressions.RegexOptions.IgnoreCase), EncryptedStrings.Get(10384));

            backupGrid.SortByColumn(0, true);

            // Rows are new objects after the refresh, so the old selection is found again through
            // its path in rowPaths.
            if (selectedPath != null)
                backupGrid.SelectRow(rowPaths.GetKeyFromValue(selectedPath));

            backupGrid.EndUpdate();
        }
        private void AddBackupRows(IEnumerable<FileInfo> file_infos, Regex regex, string suffix)
        {
            double maxbackups = maxDaysBox.Value;

            DateTime currentTime = DateTime.Now;

            foreach (FileInfo current in file_infos)
            {
                // Age is measured from the backup file's creation time, so a file created within
                // maxDaysBox days is kept even when its encoded write time is older.
                TimeSpan thenowtimespan = currentTime - current.CreationTime;

                if (thenowtimespan.TotalDays < maxbackups)
                {
                    Match m = regex.Match(current.Name);
                    string projectPath;
                    DateTime realLastWriteTime;
                    try
                    {
                        projectPath = m.Groups[1]?.ToString() + suffix;
                        // Group 2 holds a tick count added to the zero DateTime, giving the saved
                        // project's real last-write time rather than the backup file's own time.
                        realLastWriteTime = DateTime.FromBinary(0L).AddTicks(long.Parse(m.Groups[2].ToString()));
                    }
                    catch
                    {
                        projectPath = current.FullName;
                        realLastWriteTime = DateTime.MinValue;
                    }

                    BoxContainer one = backupGrid.AddRow(new string[] { realLastWriteTime.ToString(), projectPath });

                    rowPaths[one] = current.FullName;
                }
            }
        }
        private string SaveSelectedBackup()
        {
            BoxContainer gridRow = backupGrid.GetSelectedRow();

            if (gridRow == null)
                return "";

            string selection_fileName = rowPaths[gridRow];

            bool autoSaveSelected = IOUtility.DetectAutoSaveFile(selection_fileName);

            string output_fileName = IOUtility.FileName(selection_fileName, false);

            // Strips the trailing timestamp suffix; Remove(dashIndex - 1) also drops the character
            // just before the last dash, so a name whose only dash is at index 0 is left whole.
            int dashIndex = output_fileName.LastIndexOf('-');
            if (dashIndex > 0)
                output_fileName = output_fileName.Remove(dashIndex - 1);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = output_fileName + EncryptedStrings.Get(168790);

            if (autoSaveSelected)
                saveFileDialog.SetFilter(new string[] { LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(24050)), EncryptedStrings.Get(24098) });
            else
                saveFileDialog.SetFilter(new string[] { LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(9026)), EncryptedStrings.Get(24130) });

            if (saveFileDialog.ShowDialog() != Quaratia.Platform.AxDialogResult.OK)
                return "";

            string output_choice = saveFileDialog.FileName;

            // Appends the matching extension when the chosen name lacks it, so an autosave stays
            // an autosave and a backup stays a project file.
            if (autoSaveSelected)
            {
                if (!IOUtility.DetectAutoSaveFile(output_choice))
                    output_choice = output_choice + EncryptedStrings.Get(10384);
            }
            else if (!IOUtility.DetectProjectRtpFile(output_choice))
            {
                output_choice = output_choice + EncryptedStrings.Get(8480);
            }

            string error = CheckWritable(output_choice);

            if (!string.IsNullOrEmpty(error))
            {
                MainApplication.ShowMessage(error, null);
                return "";
            }

            // Overwrite is allowed here because CheckWritable has already rejected a read-only
            // target or one the application cannot overwrite.
            File.Copy(selection_fileName, output_choice, true);

            return output_choice;
        }

        /// <summary>
        /// Returns null when the target is missing or can be overwritten, otherwise a localized
        /// message explaining why it cannot be written.
        /// </summary>
        private static string CheckWritable(object path)
        {
            FileInfo fileInfo = new FileInfo((string)path);

            if (!fileInfo.Exists)
                return null;

            if (fileInfo.IsReadOnly)
                return LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(23890));

            if (MainApplication.Current().CanOverwrite((string)path))
                return null;

            return LanguageStringUtility.GetDefaultLanguageString(EncryptedStrings.Get(168814));
        }

        private void OnMaxDaysChanged(object sender, EventArgs e)
        {
            RefreshBackups();
        }

        /// <summary>
        /// Activating a row accepts the dialog, which runs the same save path as the OK button
        /// through OnClosing.
        /// </summary>
        private void OnRowActivated(object sender, ItemEventArgs<Control> e)
        {
            e.AllowDrilldownEvent(true);
            GetWindow().Accept();
        } 
        #endregion
    }
}
