/*
 * A settings view for a C# publish target, letting the user choose where the published output is
 * written. It runs in two modes, fixed at construction: normal mode shows a main path row with a
 * browse button and a default-location link, while simulate mode hides that row and adds an
 * alternate-path section toggled by a checkbox. Assigning Configuration loads the text boxes from
 * CurrentSettings, and the change handlers write user edits back into it. Folder reads and writes
 * whichever box is active, and IsRemoteOutput hides the main-path controls listed in _controlList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Quaratia;
using Quaratia.Data;
using Quaratia.Interfaces;
using Quaratia.Io;
using Quaratia.Platform;
using Quaratia.Model;
using StringUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;
using Label = global::V0H.TextLabel;

namespace MelsaVan.QuaratiaPlugin.CSharpPublish
{
    /// <summary>
    /// Simulate-only controls (_chbAlternate, _txtAlternate, _btnAlternateBrowse, _sglOutput) stay
    /// null in normal mode, so every member that touches them first checks _isSimulate.
    /// </summary>
    class CSharpPublishView : ConfigurationView
    {
        private TextBox _txtFolder;
        private Button _btnBrowse;
        private Label _lblFolder;
        private bool _isSimulate;
        private CheckBox _chbAlternate;
        private TextBox _txtAlternate;
        private Button _btnAlternateBrowse;
        private ScrollableGroupLayout _sglOutput;
        /// <summary>
        /// Holds ParameterChanged subscribers in place of a plain delegate field.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent _eventHandlerList = new global::pIyO.SimpleWeakEvent();
        /// <summary>
        /// Holds the main path row and the default link, the controls that IsRemoteOutput shows or
        /// hides together.
        /// </summary>
        private readonly List<ILayout> _controlList;
        private bool _isRemoteOutput;

        /// <summary>
        /// Both fields are set before initialize runs because it reads _isSimulate and adds to
        /// _controlList.
        /// </summary>
        public CSharpPublishView(bool isSimulate)
        {
            _controlList = new List<ILayout>();
            _isSimulate = isSimulate;
            initialize();
        }

        #region Initialization

        private void initialize()
        {
            // Top-level vertical stack of the label, the main path row, the default link and, in
            // simulate mode only, the alternate section.
            ScrollableGroupLayout content = new ScrollableGroupLayout(true, 0, true, null);
            content.Spacing = WidgetUtil.SectionSpacing;

            _lblFolder = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            ScrollableGroupLayout folderRow = new ScrollableGroupLayout(true, 0, true, null);
            folderRow.Spacing = 10;
            folderRow.Vertical = false;
            // In simulate mode the main path row starts hidden; only IsRemoteOutput can show it
            // again.
            folderRow.Visible = !_isSimulate;

            _txtFolder = new TextBox();
            _txtFolder.Width = 450;
            _txtFolder.TextChanged += this.txtFolder_TextChanged;

            _btnBrowse = new Button();
            _btnBrowse.Click += this.btnBrowse_ButtonClicked;

            folderRow.AddChildren(new ILayout[] { _txtFolder, _btnBrowse });

            LinkButton lnkDefault = new LinkButton(Strings.ParameterView_UseDefaultLocation);
            lnkDefault.Click += this.lnkDefault_Click;

            content.AddChildren(new ILayout[] { _lblFolder, folderRow, lnkDefault });
            _controlList.AddRange(new ILayout[] { folderRow, lnkDefault });

            if (_isSimulate)
            {
                content.AddChild(createAlternateSection(), true);
            }

            AlignmentLayout container = new AlignmentLayout(LayoutAlignment.Fill, LayoutAlignment.Fill, default(ThicknessLayoutSpec));
            container.VerticalAlignment = LayoutAlignment.FitCenter;
            container.HorizontalAlignment = LayoutAlignment.Fill;
            // Base spacing with the left edge pulled in by 5.
            container.Padding = WidgetUtil.BaseSpacing + new ThicknessLayoutSpec(-5, 0, 0, 0);
            container.Content = content;
            Content = container;
        }

        private ILayout createAlternateSection()
        {
            ScrollableGroupLayout section = new ScrollableGroupLayout(true, 0, true, null);
            section.PaddingLayout = new ThicknessLayoutSpec(0, WidgetUtil.GroupSpacing, 0, 0);

            Label lblAlternate = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            lblAlternate.Text = Strings.ParameterView_AlternateLocation;

            // The alternate path row starts hidden and is shown only while the checkbox is
            // selected.
            _sglOutput = new ScrollableGroupLayout(true, 0, true, null);
            _sglOutput.Spacing = 8;
            _sglOutput.Vertical = false;
            _sglOutput.PaddingLayout = new ThicknessLayoutSpec(0, 10, 0, 0);
            _sglOutput.Visible = false;

            _txtAlternate = new TextBox();
            _txtAlternate.Width = 450;
            _txtAlternate.TextChanged += this.txtAlternate_TextChanged;

            _btnAlternateBrowse = new Button();
            _btnAlternateBrowse.Click += this.btnAlternateBrowse_ButtonClicked;

            _chbAlternate = new CheckBox("", ControlSize.Regular, true, false, false, true);
            _chbAlternate.Text = Strings.ParameterView_chbAlternate;
            _chbAlternate.PaddingLayout = new ThicknessLayoutSpec(0, 10, 0, 0);
            _chbAlternate.CheckChanged += this.chbAlternate_CheckChanged;

            _sglOutput.AddChildren(new ILayout[] { _txtAlternate, _btnAlternateBrowse });
            section.AddChildren(new ILayout[] { lblAlternate, _sglOutput, _chbAlternate });
            return section;
        }
        #endregion

        #region Method
        /// <summary>
        /// When simulating with UseAlternatePath on, both get and set go to the alternate box;
        /// otherwise they use the main box.
        /// </summary>
        public string Folder
        {
            get
            {
                if (_isSimulate && CurrentSettings.UseAlternatePath)
                {
                    return _txtAlternate.Text;
                }
                return _txtFolder.Text;
            }
            set
            {
                if (_isSimulate && CurrentSettings.UseAlternatePath)
                {
                    _txtAlternate.Text = value;
                    return;
                }
                _txtFolder.Text = value;
            }
        }

        public event EventHandler ParameterChanged
        {
            add { _eventHandlerList.Add(value, true); }
            remove { _eventHandlerList.Remove(value); }
        }

        /// <summary>
        /// The setter does nothing outside simulate mode. Otherwise it makes the view visible and
        /// hides the main row and default link when true, or shows them when false.
        /// </summary>
        public bool IsRemoteOutput
        {
            get
            {
                return _isRemoteOutput;
            }
            set
            {
                if (!_isSimulate)
                {
                    return;
                }
                _isRemoteOutput = value;
                Visible = true;
                _controlList.ForEach(control => control.Visible = !value);
            }
        }

        /// <summary>
        /// base.Configuration is assigned first because the lines below read CurrentSettings, and
        /// DefaultFilePath reads Configuration.Name.
        /// </summary>
        public override SpecConfiguration Configuration
        {
            set
            {
                base.Configuration = value;
                _lblFolder.Text = _isSimulate
                    ? Strings.ParameterView_Label1
                    : string.Concat(Strings.ParameterView_LabelPrefix, CurrentSettings.Name, Strings.ParameterView_LabelSuffix);
                // A blank stored path is replaced with DefaultFilePath.
                _txtFolder.Text = StringUtil.IsBlank(CurrentSettings.OutputFilePath) ? DefaultFilePath : CurrentSettings.OutputFilePath;
                if (_isSimulate)
                {
                    _txtAlternate.Text = CurrentSettings.AlternatePath;
                    _chbAlternate.Selected = CurrentSettings.UseAlternatePath;
                }
            }
        }

        /// <summary>
        /// Builds the configuration name plus the specification extension inside the default
        /// specification folder. The documents folder is used instead only when the default folder
        /// is missing and the documents folder exists; if both are missing, the default folder is
        /// kept. For example, with the name "Report", a missing default folder and an existing
        /// documents folder D:\Docs, the result is D:\Docs\Report followed by the extension.
        /// </summary>
        private string DefaultFilePath
        {
            get
            {
                string folder = EnvSettings.DefaultSpecificationPath;
                if (!Directory.Exists(folder) && Directory.Exists(EnvSettings.GetDocumentsFolder()))
                {
                    folder = EnvSettings.GetDocumentsFolder();
                }
                return Path.Combine(folder, Configuration.Name + EnvSettings.Default.SpecificationExtension);
            }
        }

        private void lnkDefault_Click(object sender, ClickEventArgs e)
        {
            _txtFolder.Text = DefaultFilePath;
        }

        /// <summary>
        /// Only a dialog result of OK replaces the text; cancelling leaves the current path
        /// unchanged.
        /// </summary>
        private void btnBrowse_ButtonClicked(object sender, ClickEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.SetFilter(new string[] { Strings.Publish_All, Strings.Publish_HtmlFile });

            if (fileDialog.ShowDialog() == AxDialogResult.OK)
            {
                _txtFolder.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Same as btnBrowse_ButtonClicked, but it fills the alternate box.
        /// </summary>
        private void btnAlternateBrowse_ButtonClicked(object sender, ClickEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.SetFilter(new string[] { Strings.Publish_All, Strings.Publish_HtmlFile });

            if (fileDialog.ShowDialog() == AxDialogResult.OK)
            {
                _txtAlternate.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Writes each edit straight into the output settings, so the stored path follows every
        /// keystroke.
        /// </summary>
        private void txtFolder_TextChanged(object sender, EventArgs e)
        {
            CurrentSettings.Output.FilePath = _txtFolder.Text;
        }

        private void txtAlternate_TextChanged(object sender, EventArgs e)
        {
            CurrentSettings.AlternatePath = _txtAlternate.Text;
        }

        /// <summary>
        /// Stores the flag that also switches Folder between the two boxes, and shows or hides the
        /// alternate path row to match.
        /// </summary>
        private void chbAlternate_CheckChanged(object sender, EventArgs e)
        {
            CurrentSettings.UseAlternatePath = _chbAlternate.Selected;
            _sglOutput.Visible = _chbAlternate.Selected;
        }
        #endregion
    }
}
