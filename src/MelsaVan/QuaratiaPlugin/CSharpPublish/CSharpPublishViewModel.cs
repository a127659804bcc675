/*
 * Drives a publish dialog with eight named sections, the first being the general path panel, and
 * checks the chosen output path before the dialog may close. The constructor keeps alternate-path
 * values that `OnConfigurationLoaded` writes over whatever the loaded configuration held. The
 * loaded configuration is then kept in `_configuration` and pushed into the selected section view.
 * When OK is pressed, `CanPublish` checks writability, extension and folder existence, may create
 * the folder, and cancels the close on any failure. `ResetConfiguration` swaps in a fresh
 * configuration while carrying over the name and alternate-path settings.
 */
using System;
using System.IO;

using Quaratia;
using Quaratia.Data;
using Quaratia.Interfaces;
using Quaratia.Model;
using Quaratia.Io;
using Quaratia.Platform;

namespace MelsaVan.QuaratiaPlugin.CSharpPublish
{
    public class CSharpPublishViewModel : BaseSectionParameterViewModel
    {
        private CSharpPublishView _view;
        private PagesSectionView _pagesView;
        private MastersSectionView _mastersView;
        private PropertiesSectionView _propertiesView;
        private ScreenshotSectionView _screenshotView;
        private WidgetTablesSectionView _widgetTablesView;
        private LayoutSectionView _layoutView;
        private WordTemplateSectionView _templateView;
        /// <summary>
        /// Values given at construction; they replace the alternate-path settings of each loaded
        /// configuration.
        /// </summary>
        private readonly bool _useAlternatePath;
        private readonly string _alternatePath;
        private SpecConfiguration _configuration;

        /// <summary>
        /// Sets the dialog title, button captions and allows empty input.
        /// </summary>
        public CSharpPublishViewModel(ProjectSession session, Guid viewGuid, bool useAlternatePath, string alternatePath)
            : base(session, viewGuid, false, 750)
        {
            _useAlternatePath = useAlternatePath;
            _alternatePath = alternatePath;
            Opened = true;
            ParameterView.Title = Strings.Publish_ExportLocal;
            ParameterView.AllowEmpty = true;
            ParameterView.LeftButtonText = Strings.Publish_BackMain;
            ParameterView.RightButtonText = Strings.Publish_ExportSelected;
        }

        protected override string LabelName
        {
            get { return "CSharpPublish"; }
        }

        /// <summary>
        /// Builds the general panel with the simulate flag from the base class and subscribes to
        /// its `ParameterChanged` event. It then registers all eight section views under their
        /// captions.
        /// </summary>
        protected override void InitialzeControls()
        {
            _view = new CSharpPublishView(IsSimulate);
            _view.ParameterChanged += OnParameterChanged;
            _pagesView = new PagesSectionView();
            _mastersView = new MastersSectionView();
            _propertiesView = new PropertiesSectionView();
            _screenshotView = new ScreenshotSectionView();
            _widgetTablesView = new WidgetTablesSectionView();
            _layoutView = new LayoutSectionView();
            _templateView = new WordTemplateSectionView();

            // An ordered map is used so the sections are handed to `AddParameters` in this
            // insertion order, with General first.
            OrderedMap<string, ILayout> controls = new OrderedMap<string, ILayout>();
            controls[Strings.Section_General] = _view;
            controls[Strings.Section_Pages] = _pagesView;
            controls[Strings.Section_Masters] = _mastersView;
            controls[Strings.Section_Properties] = _propertiesView;
            controls[Strings.Section_Screenshot] = _screenshotView;
            controls[Strings.Section_WidgetTables] = _widgetTablesView;
            controls[Strings.Section_Layout] = _layoutView;
            controls[Strings.Section_WordTemplate] = _templateView;

            AddParameters(controls);
        }

        /// <summary>
        /// Casts the selected view to `ConfigurationView`, so an InvalidCastException is thrown if
        /// the selected section is not one.
        /// </summary>
        protected override void UpdateControlValues()
        {
            ((ConfigurationView)SelectedView).Configuration = _configuration;
        }

        /// <summary>
        /// Base handling runs first, then the constructor's alternate-path values are applied, so
        /// the view shown next sees them rather than the loaded ones.
        /// </summary>
        protected override void OnConfigurationLoaded(IGeneratorConfiguration configuration)
        {
            base.OnConfigurationLoaded(configuration);
            _configuration = (SpecConfiguration)configuration;
            _configuration.UseAlternatePath = _useAlternatePath;
            _configuration.AlternatePath = _alternatePath;
            ((ConfigurationView)SelectedView).Configuration = _configuration;
        }

        /// <summary>
        /// Validation runs only when the dialog result is OK; any other result closes without
        /// checks. A failed check sets `e.Cancel` to keep the dialog open.
        /// </summary>
        public override void OKButtonClicked(object sender, ParameterClosingEventArgs e)
        {
            base.OKButtonClicked(sender, e);
            if (ParameterView.DialogResult == AxDialogResult.OK && !CanPublish())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns false after showing a warning or error at the first failed check, in this order:
        /// main path writable, existing alternate file writable, path chosen and non-empty,
        /// extension, path parseable, folder exists or is created. Returns true only after all
        /// checks pass and `WriteToAlternatePath` is set.
        /// </summary>
        private bool CanPublish()
        {
            if (!MessageUtil.GetFileService().CanWriteFile(_configuration.Output.ResolvedPath))
            {
                MessageUtil.ShowWarning(Strings.Publish_PathNotExists);
                return false;
            }

            // The alternate file is checked only if it already exists; a missing file passes.
            if (File.Exists(_configuration.AlternateFullPath) && !MessageUtil.GetFileService().CanWriteFile(_configuration.AlternateFullPath))
            {
                MessageUtil.ShowWarning(Strings.Publish_DeletePathFailNotice);
                return false;
            }

            string specFilePath = _configuration.Output.FilePath;
            // The alternate path is checked only when both alternate use and remote output are on;
            // otherwise the main output path is validated.
            if (_configuration.UseAlternatePath && IsRemoteOutput)
            {
                specFilePath = _configuration.AlternatePath;
            }
            if (specFilePath.Length == 0)
            {
                MessageUtil.ShowWarning(Strings.Publish_NoDefaultPath);
                return false;
            }
            if (!specFilePath.EndsWith(EnvSettings.Default.SpecificationExtension))
            {
                MessageUtil.ShowWarning(Strings.Publish_ExtensionError);
                return false;
            }

            // Any exception from parsing the path is reported with the same "no default path"
            // warning as an empty path.
            SpecPathInfo pathInfo;
            try
            {
                pathInfo = new SpecPathInfo(specFilePath);
            }
            catch (Exception)
            {
                MessageUtil.ShowWarning(Strings.Publish_NoDefaultPath);
                return false;
            }

            string fullPath = pathInfo.GetFullPath();
            string specFolderPath = new FileInfo(fullPath).Directory.FullName;
            // Example: with `UseAlternatePath` true and `IsRemoteOutput` false, the main path is
            // validated but its full form is stored in `AlternatePath`. Only `UseAlternatePath`
            // false with remote output writes it back to `Output.FilePath`.
            if (!_configuration.UseAlternatePath && IsRemoteOutput)
            {
                _configuration.Output.FilePath = fullPath;
            }
            else
            {
                _configuration.AlternatePath = fullPath;
            }

            // A missing folder is created only if the user answers Yes. Declining, or a failed
            // create, ends the check with false, leaving the full path already stored from the
            // step above.
            if (!Directory.Exists(specFolderPath))
            {
                if (MessageUtil.Confirm(Strings.Publish_DoYouWantCreateFolder, MessageUtil.YesNoButtons))
                {
                    try
                    {
                        Directory.CreateDirectory(specFolderPath);
                    }
                    catch
                    {
                        MessageUtil.ShowError(Strings.Publish_FolderCreateFailed, null);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            // Set last, only after every check passed: true exactly when alternate use and remote
            // output are both on.
            _configuration.WriteToAlternatePath = _configuration.UseAlternatePath && IsRemoteOutput;

            return true;
        }

        /// <summary>
        /// Forwards each assignment to the general panel as well, which applies it only in simulate
        /// mode.
        /// </summary>
        public override bool IsRemoteOutput
        {
            get
            {
                return base.IsRemoteOutput;
            }
            set
            {
                base.IsRemoteOutput = value;
                _view.IsRemoteOutput = value;
            }
        }

        /// <summary>
        /// Reads name and the three alternate-path values from `_configuration` before the factory
        /// builds a fresh one for the same package. They are copied onto the new configuration, so
        /// only these four survive the reset.
        /// </summary>
        public override void ResetConfiguration()
        {
            string name = _configuration.Name;
            string alternatePath = _configuration.AlternatePath;
            bool useAlternatePath = _configuration.UseAlternatePath;
            bool writeToAlternatePath = _configuration.WriteToAlternatePath;
            SpecConfiguration configuration = (SpecConfiguration)ConfigurationFactory.Create(Client, Configuration.PackageId);
            configuration.AlternatePath = alternatePath;
            configuration.UseAlternatePath = useAlternatePath;
            configuration.WriteToAlternatePath = writeToAlternatePath;
            configuration.Name = name;
            Configuration = configuration;
        }
    }
}
