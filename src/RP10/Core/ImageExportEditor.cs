/*
 * Lets the user pick an export folder and an image format, and hands them back only after the
 * dialog closes with OK. The constructor builds the controls, can fill the folder box from the
 * saved last export folder, and subscribes OnClosing to the dialog's closing event. OnClosing
 * checks the format first and the folder second. If a check fails, it shows a localized message
 * and sets the event's Value to true; otherwise it copies both values into Extension and
 * FolderPath. The browse button only writes into the folder box, so a browsed folder goes through
 * the same check as a typed one.
 */
using System;
using Quaratia.Platform;
using AlignedCell = Tto.JnPProvider;
using BrowseButton = QfU.efX;
using CellMargin = global::Quaratia.RectD;
using ClickArgs = C20.a2t;
using ClosingArgs = h2J.VariableEventArgs;
using EditorPanel = H4h.k4c;
using FolderDialog = vxCe.XxCK;
using FormatComboBox = Qf6.QfZ;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using LabelControl = V0H.TextLabel;
using LayoutChild = GnV.JnP;
using LocalizedStrings = hVv.VV2;
using MessageDialog = AppRuntime.AppHost;
using TextField = P0y.H0b;
using UnitSize = global::MelsaVan.Models.Grid.GridTrackSize;

namespace RP10.Core
{
    using StringTable = wxDc.FxDB;
    public class ImageExportEditor : EditorPanel
    {
        private GridLayout layout;
        private TextField folderTextBox;
        private FormatComboBox formatComboBox;
        /// <summary>
        /// Together with extension, this is set only by OnClosing after both checks pass; until
        /// then it keeps its previous value, which is null before the first accepted close.
        /// </summary>
        private string folderPath;
        private string extension;

        private void BuildLayout()
        {
            layout = new GridLayout();
            layout.nshJ(new UnitSize[] { UnitSize.Fit, UnitSize.Fit });
            layout.Oshq(new UnitSize[] { UnitSize.Fit, UnitSize.OneProportion });
            layout.eshP(5d);

            LabelControl folderLabel = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            folderLabel.Text = LocalizedStrings.DT1g(StringTable.bJku(170952));
            folderLabel.VerticalAlignment = AxStringAlignment.Center;

            // This row lists one entry for nshJ and two for Oshq, matching its two children: the
            // text cell takes the proportional track and the browse button keeps its fitted size.
            GridLayout folderRow = new GridLayout();
            folderRow.nshJ(new UnitSize[] { UnitSize.Fit });
            folderRow.cshi(10d);
            folderRow.Oshq(new UnitSize[] { UnitSize.OneProportion, UnitSize.Fit });

            AlignedCell folderCell = new AlignedCell(LayoutAlignment.Fit, LayoutAlignment.Fit, default(CellMargin));
            folderCell.VerticalAlignment = LayoutAlignment.Center;

            folderTextBox = new TextField();
            folderTextBox.Width = 30d;

            BrowseButton browseButton = new BrowseButton();
            browseButton.osDP(new EventHandler<ClickArgs>(OnBrowseClick));

            LabelControl formatLabel = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            formatLabel.Text = LocalizedStrings.DT1g(StringTable.bJku(170982));
            formatLabel.VerticalAlignment = AxStringAlignment.Center;

            AlignedCell formatCell = new AlignedCell(LayoutAlignment.Fit, LayoutAlignment.Fit, default(CellMargin));
            formatCell.HorizontalAlignment = LayoutAlignment.Near;
            formatCell.VerticalAlignment = LayoutAlignment.Fit;

            formatComboBox = new FormatComboBox();
            formatComboBox.Width = 130d;
            formatComboBox.Cs1s(true);
            formatComboBox.zskA(false);
            formatComboBox.Ms3A(new string[] {
                LocalizedStrings.DT1g(StringTable.bJku(171010)),
                LocalizedStrings.DT1g(StringTable.bJku(171036)),
                LocalizedStrings.DT1g(StringTable.bJku(171062)),
                LocalizedStrings.DT1g(StringTable.bJku(171088)) });
            formatComboBox.Fsku(0);
            formatComboBox.ys3i(true);

            formatCell.AddControl(formatComboBox, true);
            folderCell.AddControl(folderTextBox, true);
            folderRow.AddControls(new LayoutChild[] { folderCell, browseButton });
            // The four children go in reading order, so in the outer grid each label sits beside
            // the control it names.
            layout.AddControls(new LayoutChild[] { folderLabel, folderRow, formatLabel, formatCell });
            Content = layout;
        }

        /// <summary>
        /// Builds the panel and checks the choice when its dialog closes with OK. With
        /// useLastFolder, the folder box starts on the last export folder (the one the export
        /// stores after each run).
        /// </summary>
        public ImageExportEditor(bool useLastFolder)
        {
            Margin = ehXM;
            // This must run before the folder box is filled below, because folderTextBox is
            // created inside BuildLayout.
            BuildLayout();
            if (useLastFolder)
            {
                folderTextBox.Text = ets.AppSettings.LastExportFolder;
            }
            // Without this subscription, FolderPath and Extension would never be set.
            qhp5().VhA8(new EventHandler<ClosingArgs>(OnClosing));
        }

        /// <summary>The chosen folder (FolderPath).</summary>
        public string PMgi()
        {
            return FolderPath;
        }

        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
            }
        }

        public string Extension
        {
            get
            {
                return extension;
            }
            set
            {
                extension = value;
            }
        }

        private void OnClosing(object sender, ClosingArgs e)
        {
            // Any result other than OK returns at once and leaves FolderPath and Extension as they
            // were.
            if (qhp5().DialogResult != AxDialogResult.OK)
            {
                return;
            }
            // The format is checked before the folder, so if both are missing only the format
            // message appears.
            if (GetSelectedExtension().Length == 0)
            {
                MessageDialog.ShowInformationMessage(LocalizedStrings.DT1g(StringTable.bJku(171178)));
                e.Value = true;
                return;
            }
            // The folder text is checked only for being non-empty.
            string path = folderTextBox.Text;
            if (path.Length == 0)
            {
                MessageDialog.ShowInformationMessage(LocalizedStrings.DT1g(StringTable.bJku(171278)));
                e.Value = true;
                return;
            }
            // Both properties are written together after both checks pass, so neither changes
            // without the other.
            Extension = GetSelectedExtension();
            FolderPath = path;
        }

        /// <summary>
        /// Returns the selected item's text cut down to the extension part, or the empty text
        /// unchanged, which OnClosing treats as no format chosen.
        /// </summary>
        private string GetSelectedExtension()
        {
            string text = formatComboBox.Text;
            if (text.Length <= 0)
            {
                return text;
            }
            // Takes the three characters after the last dot. For example, "Name (*.abc)" gives
            // "abc". With no dot, LastIndexOf returns -1, so the cut starts at index 0.
            return text.Substring(text.LastIndexOf('.') + 1, 3);
        }

        public void OnBrowseClick(object sender, ClickArgs e)
        {
            FolderDialog dialog = new FolderDialog();
            dialog.Description = LocalizedStrings.DT1g(StringTable.bJku(171378));
            // Only an OK result replaces the box text; cancelling keeps whatever was typed or
            // loaded before.
            if (dialog.gWXf() == AxDialogResult.OK)
            {
                folderTextBox.Text = dialog.gWAI();
            }
        }
    }
}
