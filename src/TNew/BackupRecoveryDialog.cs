/*
 * Shows a dialog that lists backup files from the backup folder that are newer than a chosen
 * number of days, and lets the user save a copy of one of them somewhere else. ReloadBackups
 * rebuilds the list whenever the day limit changes. Each list row is mapped to its backup's full
 * path in a two-way dictionary, so a selection can be turned into a file and a path back into a
 * row. Closing the dialog with OK runs SaveSelectedBackup, which asks for a target, copies the
 * file there and stores the target path. RestoreBackup then returns that path to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Quaratia.Platform;

namespace TNew
{
    public partial class BackupRecoveryDialog : CNUY.lNUB
    {
        /// <summary>
        /// Age limit for listed backups, from 1 to 30 days with 5 as the start value; every edit
        /// triggers ReloadBackups.
        /// </summary>
        private mUmu.NumericTextBox daysSpinner;
        private VUXB.cUXi backupList;
        private string selectedFile;
        /// <summary>
        /// Maps each list row to the full path of its backup file. It is cleared and refilled on
        /// every reload, so row keys from an earlier reload are never kept.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<hOM0.wOMe, string> backupFiles;

        /// <summary>
        /// Lists the recent backups at once; column widths are fitted when the dialog is shown,
        /// and closing with OK saves the chosen copy. currentFile is the pending-restore text the
        /// caller read; the list itself is not filtered by it.
        /// </summary>
        public BackupRecoveryDialog(string currentFile)
        {
            dLvA.DLvO.MTTr();
            this.backupFiles = new global::TwoWayCollections.TwoWayDictionary<hOM0.wOMe, string>();
            this.BuildLayout();
            base.TNUd().Shown += new EventHandler(this.OnListCommand);
            base.TNUd().CNAt(new EventHandler<O155.J15P>(this.OnClosing));
            // Must follow BuildLayout, because ReloadBackups reads daysSpinner.Value and fills
            // backupList, and both are created there.
            this.ReloadBackups();
        }

        private void BuildLayout()
        {
            WUWq.GridDefinition rootGrid = new WUWq.GridDefinition();
            // The root grid has two cells, the header grid and then the backup list; the header
            // grid below has three, for the filter host, the spacer and the hint label, in the
            // order WOFX adds them.
            rootGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            rootGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            rootGrid.pUWp(10d);

            WUWq.GridDefinition headerGrid = new WUWq.GridDefinition();
            headerGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            headerGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            headerGrid.pUWp(10d);

            vUEa.oUEl filterHost = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BAW8.BoundingBox));
            filterHost.VerticalAlignment = LayoutAlignment.Near;
            filterHost.HorizontalAlignment = LayoutAlignment.Fit;

            hOM0.wOMe filterRow = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            // Places the label, the spinner and the days label side by side in one line.
            filterRow.Vertical = false;
            filterRow.IOM4(5d);

            nUd5.yUdP showLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            showLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172042));

            this.daysSpinner = new mUmu.NumericTextBox(true);
            this.daysSpinner.SetMinimum(1d);
            this.daysSpinner.SetMaximum(30d);
            this.daysSpinner.Width = 30d;
            this.daysSpinner.Value = 5d;
            this.daysSpinner.AddTextEdited(new EventHandler(this.OnDaysChanged));

            nUd5.yUdP daysLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            daysLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172086));

            XOFN.YOFg spacer = new XOFN.YOFg();

            nUd5.yUdP hintLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172098));

            this.backupList = new VUXB.cUXi();
            this.backupList.Header = new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172338)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172378))
            };
            this.backupList.mUSy(true);
            // Activating a row accepts the dialog, so it reaches the same OK closing path as the
            // button.
            this.backupList.vUKH(new EventHandler<P14K.o14S<XOFN.YOFg>>(this.OnRowActivated));

            filterRow.WOFX(new XOFN.YOFg[] { showLabel, this.daysSpinner, daysLabel });
            filterHost.vOFS(filterRow, true);
            headerGrid.WOFX(new XOFN.YOFg[] { filterHost, spacer, hintLabel });
            rootGrid.WOFX(new XOFN.YOFg[] { headerGrid, this.backupList });
            this.Content = rootGrid;
        }

        /// <summary>
        /// Returns an empty string at once when the debug switch is on. Otherwise the dialog opens
        /// only if the logger reports a non-empty value and the user confirms the prompt. The
        /// result is the saved copy's path, or an empty string.
        /// </summary>
        public static string RestoreCurrentDocumentBackup()
        {
            if (DebugTools.DebugSettings.Switch7)
            {
                global::Logging.Logger.xVzQ(double.MinValue);
                return "";
            }

            string result = "";
            string currentFile = global::Logging.Logger.EVzh();
            if (EVXj.StringExtensions.IsNotNullOrEmpty(currentFile))
            {
                // Runs before the prompt, so it happens whether or not the user then agrees to
                // restore.
                global::Logging.Logger.xVzQ(double.MinValue);
                if (B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172400)), null))
                {
                    result = RestoreBackup(currentFile);
                }
            }

            return result;
        }

        /// <summary>
        /// Any result other than OK gives an empty string; otherwise the path that OnClosing
        /// stored.
        /// </summary>
        public static string RestoreBackup(string currentFile = "")
        {
            var dialog = new BackupRecoveryDialog(currentFile);
            dialog.cNUw();
            if (!global::Quaratia.Platform.PlatformEnumExtensions.OK(dialog.TNUd().GetDialogResult()))
            {
                return "";
            }

            return dialog.SelectedFile;
        }

        private string SelectedFile
        {
            get { return this.selectedFile; }
            set { this.selectedFile = value; }
        }

        private void OnListCommand(object sender, EventArgs e)
        {
            this.backupList.XUXE();
        }

        private void OnClosing(object sender, O155.J15P e)
        {
            // The save flow runs only when the dialog is closing with OK. d158 is given true when
            // no copy was saved, because of no selection, a cancelled save or a write error.
            if (global::Quaratia.Platform.PlatformEnumExtensions.OK(base.TNUd().GetDialogResult()))
            {
                this.SelectedFile = this.SaveSelectedBackup();
                e.d158(EVXj.StringExtensions.IsNullOrEmpty(this.SelectedFile));
            }
        }

        private void ReloadBackups()
        {
            // Remembers the selected row's path before the list is cleared, so the same backup can
            // be selected again after the reload; -1 means no row is selected.
            string selectedPath = this.backupList.HUuV() == -1 ? null : this.backupFiles[this.backupList.SelectedItem];

            this.backupList.qUZS();
            this.backupList.eUZK();
            this.backupList.WUuI(-1);
            var backupDir = new DirectoryInfo(B12G.C123.O127().HL2Q().oL5e());
            // Cleared before refilling so the dictionary holds only rows that exist in the new
            // list.
            this.backupFiles.Clear();
            // The two backup kinds are found by their own file pattern and parsed with their own
            // regex. Each passes its pattern text as the suffix shown after the name.
            this.AddBackups(FileHelpers.FileUtils.GetFileInfos(backupDir, lLQ0.ELQe.ULf1(8570), false), new Regex(lLQ0.ELQe.ULf1(172824), RegexOptions.IgnoreCase), lLQ0.ELQe.ULf1(8570));
            this.AddBackups(FileHelpers.FileUtils.GetFileInfos(backupDir, lLQ0.ELQe.ULf1(10466), false), new Regex(lLQ0.ELQe.ULf1(172864), RegexOptions.IgnoreCase), lLQ0.ELQe.ULf1(10466));
            this.backupList.fUXe(0, true);

            if (selectedPath != null)
            {
                // Maps the remembered path back to its new row through the reverse side of the
                // dictionary.
                this.backupList.QUuv(this.backupFiles.GetKeyFromValue(selectedPath));
            }

            this.backupList.LUZu();
        }

        /// <summary>
        /// Adds one row per file whose age is strictly below the spinner value. For example, with 5
        /// days a file created 4.5 days ago is listed, and one exactly 5 days old is not.
        /// </summary>
        private void AddBackups(IEnumerable<FileInfo> files, Regex regex, string suffix)
        {
            double value = this.daysSpinner.Value;
            DateTime now = DateTime.Now;
            foreach (FileInfo file in files)
            {
                if ((now - file.CreationTime).TotalDays < value)
                {
                    Match match = regex.Match(file.Name);
                    string newFormateFileName;
                    DateTime dateTime;
                    hOM0.wOMe item;
                    try
                    {
                        // Regex group 1 is the base name and group 2 a tick count, added to
                        // DateTime.FromBinary(0) to give the backup time.
                        newFormateFileName = $"{match.Groups[1]?.Value??String.Empty}{suffix}";
                        DateTime fromBinary = DateTime.FromBinary(0L);
                        dateTime = fromBinary.AddTicks(long.Parse(match.Groups[2].ToString()));
                    }
                    catch
                    {
                        newFormateFileName = file.FullName;
                        dateTime = DateTime.MinValue;
                    }
                    item = this.backupList.CUXJ(new string[2]
                        {
                        dateTime.ToString(),
                        newFormateFileName
                        });
                    this.backupFiles[item] = file.FullName;
                }
            }
        }

        /// <summary>
        /// Returns the target path after copying, or an empty string when no row is selected, the
        /// save dialog is cancelled or the target cannot be written.
        /// </summary>
        private string SaveSelectedBackup()
        {
            hOM0.wOMe row = this.backupList.SelectedItem;
            if (row == null) return "";
            string backupPath = this.backupFiles[row];

            bool alternateFormat = FileHelpers.FileUtils.MatchesRegex4Or6(backupPath);
            string fileName = FileHelpers.FileUtils.FileName(backupPath, false);
            // Cuts the name from one character before its last '-'. For example, "abc_-x" has '-'
            // at index 4, so Remove(3) leaves "abc".
            fileName = fileName.Remove(fileName.LastIndexOf('-') - 1);

            var saveFileDialog = new RM5T.fM5H();
            saveFileDialog.FileName = fileName + lLQ0.ELQe.ULf1(172910);
            if (alternateFormat)
            {
                saveFileDialog.mM5x(new string[]
                {
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(23088)),
                    lLQ0.ELQe.ULf1(23136)
                });
            }
            else
            {
                saveFileDialog.mM5x(new string[]
                {
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(9116)),
                    lLQ0.ELQe.ULf1(23168)
                });
            }

            if (saveFileDialog.rM5N() != AxDialogResult.OK)
            {
                return "";
            }

            string targetFile = saveFileDialog.FileName;
            // Adds the kind's suffix when the chosen name does not already match the kind's
            // pattern, so the copy keeps the format of its source.
            if (alternateFormat)
            {
                if (!FileHelpers.FileUtils.MatchesRegex4Or6(targetFile))
                {
                    targetFile = targetFile + lLQ0.ELQe.ULf1(10466);
                }
            }
            else
            {
                if (!FileHelpers.FileUtils.MatchesRegex3Or6(targetFile))
                {
                    targetFile = targetFile + lLQ0.ELQe.ULf1(8570);
                }
            }

            // A null or empty result means the target is new or may be overwritten; otherwise the
            // message is shown and nothing is copied.
            string error = GetWriteError(targetFile);
            if (!string.IsNullOrEmpty(error))
            {
                B12G.C123.X12Z(error, null);
                return "";
            }

            // Overwrite is allowed because GetWriteError has already accepted any existing target.
            File.Copy(backupPath, targetFile, true);
            return targetFile;
        }

        /// <summary>
        /// Returns null for a path that does not exist yet. For an existing file it returns a
        /// message when the file is read-only or when IL2p rejects the path, and null otherwise.
        /// </summary>
        private static string GetWriteError(string path)
        {
            var info = new FileInfo(path);
            if (!info.Exists)
            {
                return null;
            }

            if (info.IsReadOnly)
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(22928));
            }

            if (!B12G.C123.O127().IL2p(path))
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(172934));
            }

            return null;
        }

        /// <summary>
        /// Each text edit rebuilds the list with the new day limit and keeps the selection where
        /// the backup is still listed.
        /// </summary>
        private void OnDaysChanged(object sender, EventArgs eventArgs)
        {
            this.ReloadBackups();
        }

        private void OnRowActivated(object sender, P14K.o14S<XOFN.YOFg> e)
        {
            e.C14R(true);
            base.TNUd().Accept();
        }
    }
}
