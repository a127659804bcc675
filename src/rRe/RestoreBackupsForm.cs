/*
 * Lets the user pick a recent backup file from two file sets in one directory and save a copy of
 * it under a chosen name. Show decides whether to offer the dialog, ShowRestoreDialog runs the
 * form, and OnClosing copies the selected file when the form ends with OK, leaving the new path in
 * RestoredPath for the caller. RefreshBackups rebuilds the grid whenever the day limit changes.
 * rowPaths, filled by AddBackupRows, is the only link from a grid row back to its file, so the
 * constructor creates it and runs InitializeComponent before RefreshBackups.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using System.IO;
using System.Text.RegularExpressions;
using StringUtil = global::MelsaVan.StringExtensions;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using Label = global::V0H.TextLabel;
using Grid = global::k0J.s0k;
using ScreenForm = global::H4h.k4c;
using NumericTextBox = global::R0q.G07;
using BoxContainer = global::VnM.jni;
using SafeDictionary = global::sPO.LPv<global::VnM.jni, string>;
using SizeMode = global::MelsaVan.Models.Grid.GridTrackSize;
using AlignmentContainer = global::Tto.JnPProvider;
using Thickness = global::Quaratia.RectD;
using Control = global::GnV.JnP;
using LanguageStringUtility = global::hVv.VV2;
using StartupOptions = global::a3j.f3C;
using BackupSettings = global::UVR.EV6;
using MainApplication = global::AppRuntime.AppHost;
using IOUtility = global::IVT.HVG;
using SaveFileDialog = global::JxCi.txCy;
using DialogResultCheck = global::Quaratia.Platform.PlatformEnumExtensions;
using ClosingEventArgs = global::h2J.VariableEventArgs;
using ItemEventArgs = global::k2n.VariableEventArgs<global::GnV.JnP>;

namespace rRe
{
    public partial class RestoreBackupsForm : ScreenForm
    {
        private NumericTextBox maxDaysBox;
        private Grid backupGrid;

        private string restoredPath;

        /// <summary>
        /// Maps each grid row container to the full path of its backup file. It is rebuilt on every
        /// refresh and read when the selection is saved.
        /// </summary>
        private readonly SafeDictionary rowPaths;

        /// <summary>
        /// Lists the recent backups at once; column widths are fitted when the window is shown,
        /// and closing with OK saves the chosen copy. message is the pending-restore text the
        /// caller read; the list itself is not filtered by it.
        /// </summary>
        public RestoreBackupsForm(string message)
        {
            rowPaths = new SafeDictionary();
            InitializeComponent();
            qhp5().Shown += OnGridSizeChanged;
            qhp5().VhA8(OnClosing);
            RefreshBackups();
        }

        #region Component Define

        private void InitializeComponent()
        {
            //  - Layout
            GridLayout mainLayout = new GridLayout();
            mainLayout.nshJ(new SizeMode[] { SizeMode.Fit, SizeMode.OneProportion });
            mainLayout.Oshq(new SizeMode[] { SizeMode.OneProportion });
            mainLayout.eshP(10d);

            GridLayout topLayout = new GridLayout();
            topLayout.nshJ(new SizeMode[] { SizeMode.Fit });
            topLayout.Oshq(new SizeMode[] { SizeMode.Fit, SizeMode.OneProportion, SizeMode.Fit });
            topLayout.eshP(10d);

            AlignmentContainer alignmentContainer = new AlignmentContainer(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
            alignmentContainer.VerticalAlignment = LayoutAlignment.Near;
            alignmentContainer.HorizontalAlignment = LayoutAlignment.Fit;

            BoxContainer hBoxContainer = new BoxContainer(true, 0d, true, (IEnumerable<Control>)null);
            hBoxContainer.Vertical = false;
            hBoxContainer.zsCZ(5d);

            //  - Controls
            Label label1 = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label1.Text = LanguageStringUtility.DT1g(EncryptedStrings.Get(167922));

            maxDaysBox = new NumericTextBox(true);
            maxDaysBox.jvpI(1d);
            maxDaysBox.gvpC(30d);
            maxDaysBox.Width = 30d;
            maxDaysBox.Value = 5d;
            this.maxDaysBox.pvXv(new EventHandler(this.OnMaxDaysChanged));

            Label label2 = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label2.Text = LanguageStringUtility.DT1g(EncryptedStrings.Get(167966));

            Control spacer = new Control();

            Label label3 = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label3.Text = LanguageStringUtility.DT1g(EncryptedStrings.Get(167978));

            backupGrid = new Grid();
            backupGrid.Header = new string[]
            {
                LanguageStringUtility.DT1g(EncryptedStrings.Get(168218)),
                LanguageStringUtility.DT1g(EncryptedStrings.Get(168258))
            };
            backupGrid.vsy1(true);
            this.backupGrid.js0C += new EventHandler<ItemEventArgs>(this.OnRowActivated);

            hBoxContainer.AddControls(new Control[] { label1, maxDaysBox, label2 });
            alignmentContainer.AddControl(hBoxContainer, true);
            topLayout.AddControls(new Control[] { alignmentContainer, spacer, label3 });
            mainLayout.AddControls(new Control[] { topLayout, backupGrid });

            Content = mainLayout;
        }

        #endregion

        public static string Show()
        {
            // In this branch xTil is still called with double.MinValue, but no dialog is shown and
            // the result is empty.
            if (StartupOptions.zTGu())
            {
                BackupSettings.xTil(double.MinValue);
                return "";
            }

            string one = "";

            string message = BackupSettings.cTiE();

            if (StringUtil.HasText(message))
            {
                // xTil is called before the question is asked, so it happens whether the user
                // answers yes or no.
                BackupSettings.xTil(double.MinValue);
                if (MainApplication.AskYesQuestion(LanguageStringUtility.DT1g(EncryptedStrings.Get(168280)), null))
                    one = ShowRestoreDialog(message);
            }

            return one;
        }


        public static string ShowRestoreDialog(string Message = "")
        {
            RestoreBackupsForm one = new RestoreBackupsForm(Message);

            one.Khp2();

            if (!DialogResultCheck.OK(one.qhp5().DialogResult))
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
            if (!DialogResultCheck.OK(qhp5().DialogResult))
                return;

            RestoredPath = SaveSelectedBackup();
            // Value becomes true only when SaveSelectedBackup returned an empty path, meaning
            // nothing was copied.
            e.Value = StringUtil.IsNullOrEmpty(RestoredPath);
        }

        #region MyRegion

        private void RefreshBackups()
        {
            // The selected file's path is captured before the rows and rowPaths are cleared, so it
            // can be reselected afterwards. The -1 check avoids a lookup when no row is selected.
            string selectedPath = backupGrid.YsTi() != -1 ? rowPaths[backupGrid.usTS()] : null;

            backupGrid.isML();
            backupGrid.esyw();
            backupGrid.LsTg(-1);

            DirectoryInfo directory = new System.IO.DirectoryInfo(MainApplication.Services.eCt4().yCY5());

            rowPaths.Clear();

            // The same string serves as the XTxY argument and as the suffix appended to the
            // project name. SaveSelectedBackup appends it again to chosen paths.
            this.AddBackupRows(IOUtility.XTxY(directory, EncryptedStrings.Get(8480), false), new System.Text.RegularExpressions.Regex(EncryptedStrings.Get(168704), System.Text.RegularExpressions.RegexOptions.IgnoreCase), EncryptedStrings.Get(8480));
            this.AddBackupRows(IOUtility.XTxY(directory, EncryptedStrings.Get(10384), false), new System.Text.RegularExpressions.Regex(EncryptedStrings.Get(168744), System.Text.RegularExpressions.RegexOptions.IgnoreCase), EncryptedStrings.Get(10384));

            backupGrid.Tshr(0, true);

            // Selection is restored by file path, because the row objects from the previous pass
            // are gone.
            if (selectedPath != null)
                backupGrid.osTn(rowPaths.GetKeyFromValue(selectedPath));

            backupGrid.YsMz();
        }
        private void AddBackupRows(IEnumerable<FileInfo> file_infos, Regex regex, string suffix)
        {
            // The limit is read once per call. Only files created less than this many days ago are
            // listed: with the default 5, a file 4.5 days old passes and one exactly 5 days old
            // does not.
            double maxbackups = maxDaysBox.Value;

            DateTime currentTime = DateTime.Now;

            foreach (FileInfo current in file_infos)
            {
                TimeSpan thenowtimespan = currentTime - current.CreationTime;

                if (thenowtimespan.TotalDays < maxbackups)
                {
                    Match m = regex.Match(current.Name);
                    string projectPath;
                    DateTime realLastWriteTime;
                    try
                    {
                        // Group 1 plus the suffix becomes the shown name. Group 2 is read as a
                        // tick count from DateTime.FromBinary(0L), so 864000000000 gives one day
                        // after year 1.
                        projectPath = m.Groups[1]?.ToString() + suffix;
                        realLastWriteTime = DateTime.FromBinary(0L).AddTicks(long.Parse(m.Groups[2].ToString()));
                    }
                    catch
                    {
                        // A failed match leaves group 2 empty, which makes long.Parse throw. Such
                        // files are shown by full path with DateTime.MinValue as the date.
                        projectPath = current.FullName;
                        realLastWriteTime = DateTime.MinValue;
                    }

                    BoxContainer one = backupGrid.MsMu(new string[] { realLastWriteTime.ToString(), projectPath });

                    // Two files that yield the same name and date still get separate rows, because
                    // the key is the row container.
                    rowPaths[one] = current.FullName;
                }
            }
        }
        private string SaveSelectedBackup()
        {
            BoxContainer gridRow = backupGrid.usTS();

            if (gridRow == null)
                return "";

            string selection_fileName = rowPaths[gridRow];

            bool autoSaveSelected = IOUtility.DetectAutoSaveFile(selection_fileName);

            string output_fileName = IOUtility.FileName(selection_fileName, false);

            // Remove(dashIndex - 1) also drops the character just before the last dash: "proj_-12"
            // becomes "proj". A dash at index 0 or no dash leaves the name unchanged.
            int dashIndex = output_fileName.LastIndexOf('-');
            if (dashIndex > 0)
                output_fileName = output_fileName.Remove(dashIndex - 1);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = output_fileName + EncryptedStrings.Get(168790);

            if (autoSaveSelected)
                saveFileDialog.xWXF(new string[] { LanguageStringUtility.DT1g(EncryptedStrings.Get(24050)), EncryptedStrings.Get(24098) });
            else
                saveFileDialog.xWXF(new string[] { LanguageStringUtility.DT1g(EncryptedStrings.Get(9026)), EncryptedStrings.Get(24130) });

            if (MainApplication.Services.VCtd(saveFileDialog) != Quaratia.Platform.AxDialogResult.OK)
                return "";

            string output_choice = saveFileDialog.FileName;

            // The extension check follows the kind of file that was selected, so an autosave copy
            // keeps the autosave extension and any other copy the project one.
            if (autoSaveSelected)
            {
                if (!IOUtility.DetectAutoSaveFile(output_choice))
                    output_choice = output_choice + EncryptedStrings.Get(10384);
            }
            else if (!IOUtility.DetectProjectRtpFile(output_choice))
            {
                output_choice = output_choice + EncryptedStrings.Get(8480);
            }

            // A null or empty result means the target may be written. Otherwise the text is shown
            // as a warning and nothing is copied.
            string error = CheckWritable(output_choice);

            if (!string.IsNullOrEmpty(error))
            {
                MainApplication.ShowWarningMessage(error, null);
                return "";
            }

            // An existing target is overwritten. It has already passed CheckWritable.
            File.Copy(selection_fileName, output_choice, true);

            return output_choice;
        }

        private static string CheckWritable(object path)
        {
            FileInfo fileInfo = new FileInfo((string)path);

            // A target that does not exist yet is accepted without further checks.
            if (!fileInfo.Exists)
                return null;

            if (fileInfo.IsReadOnly)
                return LanguageStringUtility.DT1g(EncryptedStrings.Get(23890));

            // If iCt8 returns false, the second message is returned.
            if (MainApplication.Services.iCt8((string)path))
                return null;

            return LanguageStringUtility.DT1g(EncryptedStrings.Get(168814));
        }

        private void OnMaxDaysChanged(object sender, EventArgs e)
        {
            RefreshBackups();
        }

        private void OnRowActivated(object sender, ItemEventArgs e)
        {
            // Accept is called right after IvgF, so activating a row ends the form as well as
            // selecting it.
            e.IvgF(true);
            qhp5().Accept();
        } 
        #endregion
    }
}
