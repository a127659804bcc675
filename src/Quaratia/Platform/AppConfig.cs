/*
 * Holds application-wide settings as static state: window and panel layouts, view, grid and guide
 * options, print preferences, collapsed library and team-project lists, recent fills, and
 * free-form string values. The static constructor seeds defaults first, then reads a saved
 * settings file if one is found, then migrates the default folders. Save snapshots the settings
 * with CreateSaveData and writes them through WriteConfig. LoadConfig and ReadConfig read a file
 * back through NodeSerializer. Loading, saving and recent-fill access all lock SyncRoot, and
 * failures during loading or startup are swallowed, so the defaults stay in effect.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Resources;
using System.Globalization;
using Quaratia.Platform;
using Quaratia.Client.DiagramEditing;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Scopes;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Dimensions;
using Quaratia.DocumentModel.Style;
using Quaratia.DocumentModel.Adaptive;
using Quaratia.DocumentModel.ProtoAccess;
using Quaratia.Client.Format;
using Quaratia.Attributes;
using Quaratia.Utilities;
using Quaratia.Library;
using DrawingColor = Quaratia.Drawing.DrawingColor;
using DrawingFont = Quaratia.Drawing.DrawingFont;
using DrawingFontStyle = Quaratia.Drawing.DrawingFontStyle;
using PageOrientation = Quaratia.Platform.PageOrientation;
using DataObject = Quaratia.Platform.DataObject;
using Quaratia.Client.MasterScripting;
using System.Windows.Forms;
using System.ServiceModel;
using System.ComponentModel;
using
Microsoft.Win32;
using
ICSharpCode.SharpZipLib.Zip;
using
Quaratia.Serialization;
using Quaratia.DocumentModel.ProtoAccess.ExternalWrappers;
using Quaratia.Platform.Rulers;
using Quaratia.Localization;
using XmlPersistAttribute = global::SdV.ValueAttribute;

#pragma warning disable 1591 // To turn off missing XML comment warnings
#pragma warning disable 1572 // To turn off error for XML comment has param tag for X but there is no parameter named X
#pragma warning disable 1573 // To turn off error for parameter missing <param...>

namespace Quaratia.Platform
{
    #pragma warning disable 8625
    public abstract partial class AppConfig
    {
        /// <summary>
        /// Full path of the settings file in the application data folder, named from the product's
        /// major and minor version; for version 9.1 the file name is RPApp_9.1.xml.
        /// </summary>
        private static readonly string newApp = Path.Combine(PlatformHost.ApplicationData.ApplicationDataPath, String.Format("RPApp_{0}.{1}.xml", AppInfo.ProductVersion.Major, AppInfo.ProductVersion.Minor));

		/// <summary>
		/// Settings file names from earlier releases, listed newest first so the lookup in the
		/// static constructor tries them in that order.
		/// </summary>
		private static readonly string[] _oldAppNames = {
            "RPApp_8.0.xml",
			"RPApp_7.0.xml",
            "RPApp_6.0.3.xml",
            "RPApp_6.0.2.xml",
            "RPApp_6.0.1.xml",
            "RPApp_6.0.0.xml"
        };

        /// <summary>
        /// Target path used by WriteConfig for every save.
        /// </summary>
        private static readonly string newAppName = String.Format(newApp, _oldAppNames[0]);

        /// <summary>
        /// Shared lock for loading, saving and recent-fill access; exposed through SyncRoot so
        /// other code can take the same lock.
        /// </summary>
        private static readonly object syncRoot = new object();

        private static readonly string[] reservedFileNames = { "" };

        private static readonly string[] reservedFolderNames = { "" };

        /// <summary>
        /// Lookups keyed by string names. Each public accessor casts its object key to string, so a
        /// non-string key throws InvalidCastException and a null key makes the dictionary throw.
        /// </summary>
        private static readonly Dictionary<string, WindowLayout> layouts = new Dictionary<string, WindowLayout>();
        private static readonly Dictionary<string, bool> panelStates = new Dictionary<string, bool>();
        private static readonly Dictionary<string, bool> sectionStates = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Never left null: the private setters of LibrariesCollapsed and TeamProjectsCollapsed
        /// replace null with an empty list.
        /// </summary>
        private static List<string> librariesCollapsed = new List<string>();
        private static List<string> teamProjectsCollapsed = new List<string>();

        /// <summary>
        /// InitializeDefaults only scans public static properties, so its loop does not apply this
        /// attribute to this private field; the field stays null until the CollapsedDefaults getter
        /// creates it.
        /// </summary>
        [XmlPersist(null)]
        private static Dictionary<string, double> collapsedDefaultHeights;

        /// <summary>
        /// Serialized fill entries; SetRecentFills and GetRecentFills only touch this list while
        /// holding SyncRoot.
        /// </summary>
        public static List<PersistNode> RecentFillNodes = new List<PersistNode>();

        public static object SyncRoot => syncRoot;

        /// <summary>
        /// Static field initializers, including the settings path, have already run when this body
        /// starts.
        /// </summary>
        static AppConfig()
        {
            // Runs before any file is read, so values loaded afterwards override these defaults.
            InitializeDefaults();
            try
            {
                // Takes the first candidate path whose file exists, or null when none does.
                string existing = _oldAppNames.Select(name => String.Format(newApp, name)).FirstOrDefault(File.Exists);
                if (existing != null)
                {
                    // Monitor locks are reentrant, so LoadConfig can take SyncRoot again while
                    // this lock is held.
                    lock (SyncRoot)
                    {
                        LoadConfig(existing);
                    }
                }
                else
                {
                    // Used when no saved settings file was found.
                    LoadDefaultConfig();
                }
                // Runs after loading, so it sees the prototype and team paths in their final
                // state, whether defaults or loaded values.
                PathMigration.MigrateDefaultFolders(PlatformManager.DefaultPrototypePath, PlatformManager.DefaultTeamPath);
            }
            catch
            {
            }
        }

        public static WindowLayout GetLayout(object key)
        {
            // Returns the default WindowLayout value when no layout was stored under the key.
            return (layouts.TryGetValue((string)key, out var found143) ? found143 : default(WindowLayout));
        }

        public static void SetLayout(object key, WindowLayout layout)
        {
            layouts[(string)key] = layout;
        }

        public static bool IsPanelOpen(object key, bool defaultValue = true)
        {
            // Panels with no recorded state use defaultValue, which is open unless the caller says
            // otherwise.
            if (!panelStates.ContainsKey((string)key))
                return defaultValue;
            return panelStates[(string)key];
        }

        public static void SetPanelOpen(object key, bool open)
        {
            panelStates[(string)key] = open;
        }

        public static bool IsSectionExpanded(object key, bool defaultValue = true)
        {
            // Same rule as IsPanelOpen: a section with no stored entry reports defaultValue.
            if (!sectionStates.ContainsKey((string)key))
                return defaultValue;
            return sectionStates[(string)key];
        }

        public static void SetSectionExpanded(object key, bool expanded)
        {
            sectionStates[(string)key] = expanded;
        }

        public static string GetValue(object key, string defaultValue = "")
        {
            // A missing key returns defaultValue, which is an empty string unless the caller gives
            // one.
            if (!values.ContainsKey((string)key))
                return defaultValue;
            return values[(string)key];
        }

        public static void SetValue(object key, object value)
        {
            // Only strings can be stored; any other value type throws InvalidCastException.
            values[(string)key] = (string)value;
        }

        public static WindowLayout MainLayout { get; set; }

        [XmlPersist(false)]
        public static bool ReportSendAnonymousStats { get; set; }
		public static bool PublishDialogExpanded { get; set; }
        public static bool AutoNameMasters { get; set; }

        /// <summary>
        /// Adapts the collapsed-library list to a JsonArray for persistence.
        /// </summary>
        public static JsonArray LibrariesCollapsedStates
        {
            get
            {
                // Builds a new array on every read, so changing the returned array does not change
                // the stored list.
                JsonArray ret = new JsonArray();
                foreach(string value in LibrariesCollapsed)
                {
                    ret.Add(value);
                }
                return ret;
            }
            set
            {
                // A null array is ignored and the current list is kept. Every element is cast to
                // string, so an element of any other type throws.
                if(value != null)
                {
                    List<string> list = new List<string>();
                    foreach (string val in value)
                    {
                        list.Add(val);
                    }
                    LibrariesCollapsed = list;
                }
            }
        }

        public static List<string> LibrariesCollapsed
        {
            get { return librariesCollapsed; }
            private set { librariesCollapsed = value ?? new List<string>(); }
        }

        public static void RemoveCollapsedLibrary(object name)
        {
            LibrariesCollapsed.Remove((string)name);
        }

        /// <summary>
        /// Checked first so that a name is stored at most once; RemoveCollapsedLibrary removes its
        /// first match and does nothing when the name is absent.
        /// </summary>
        public static void AddCollapsedLibrary(object name)
        {
            if (!LibrariesCollapsed.Contains((string)name))
                LibrariesCollapsed.Add((string)name);
        }

        /// <summary>
        /// Same JSON adapter as LibrariesCollapsedStates, applied to the team-project list.
        /// </summary>
        public static JsonArray TeamProjectsCollapsedStates
        {
            get
            {
                JsonArray ret = new JsonArray();
                foreach (string value in TeamProjectsCollapsed)
                {
                    ret.Add(value);
                }
                return ret;
            }
            set
            {
                if (value != null)
                {
                    List<string> list = new List<string>();
                    foreach (string val in value)
                    {
                        list.Add(val);
                    }
                    TeamProjectsCollapsed = list;
                }
            }
        }

        public static List<string> TeamProjectsCollapsed
        {
            get { return teamProjectsCollapsed; }
            private set { teamProjectsCollapsed = value ?? new List<string>(); }
        }

        public static void RemoveCollapsedTeamProject(object name)
        {
            TeamProjectsCollapsed.Remove((string)name);
        }

        public static void AddCollapsedTeamProject(object name)
        {
            // Keeps the team-project list free of duplicates, in the same way as
            // AddCollapsedLibrary.
            if (!TeamProjectsCollapsed.Contains((string)name))
                TeamProjectsCollapsed.Add((string)name);
        }

        public static string RecordedScript { get; set; }

        public static string RecordedManifest { get; set; }

        [XmlPersist(false)]
		public static bool CanDownLevelRead { get; set; }

        /// <summary>
        /// Main window bounds. Each defaults to 0 until a saved configuration supplies a value.
        /// </summary>
        [XmlPersist(0)]
        public static int X { get; set; }
        [XmlPersist(0)]
        public static int Y { get; set; }
        [XmlPersist(0)]
        public static int Width { get; set; }
        [XmlPersist(0)]
        public static int Height { get; set; }

        [XmlPersist(true)]
        public static bool IsMaximized { get; set; }
        [XmlPersist(true)]
		public static bool InsertAreaExpanded { get; set; }
        /// <summary>
        /// The double literal matches the property's double type, because InitializeDefaults
        /// assigns the attribute value directly through reflection.
        /// </summary>
        [XmlPersist(260d)]
		public static double InsertAreaHeight { get; set; }
        [XmlPersist(true)]
		public static bool OutlineExpanded { get; set; }
        [XmlPersist(260d)]
		public static double OutlineHeight { get; set; }

        [XmlPersist(false)]
		public static bool VerifyOnBrowse { get; set; }
        [XmlPersist(false)]
		public static bool VerifyHighContrastColors { get; set; }

        public static WidgetFilter OutlineWidgetFilter { get; set; }

        public static VisibilityFilter OutlineVisibilityFilter { get; set; }

        public static String ProjectFolder { get; set; }

        public static string PropToolbarBounds { get; set; }

        public static string LastOpenedFile { get; set; }

        [XmlPersist(true)]
		public static bool VerifyAutoUpdate { get; set; }
        [XmlPersist(false)]
        public static bool UseLegacyPrinting { get; set; }
        [XmlPersist(true)]
		public static bool VerifyAutoUpdateOrdering { get; set; }
        [XmlPersist(true)]
		public static bool ShowFreeformObjectBorders { get; set; }
        [XmlPersist(false)]
		public static bool UniformBorder { get; set; }
        [XmlPersist(false)]
        public static bool ShowNameOnPages { get; set; }

		public static bool IsMetric { get; set; }
        public static XSize PrintSize { get; set; }
        public static Thickness PrintMargins { get; set; }
        public static double PrintResolution { get; set; }
        [XmlPersist(true)]
        public static bool IsPrintPortrait { get; set; }

		public static PrintScaling DefaultPrintScaling { get; set; }

		/// <summary>
		/// Assigns all of the current print preferences to a DesignBoard
		/// </summary>
		public static void AssignPrintPreviewOptions(object designBoard)
		{
			// Throws InvalidCastException when the argument is not a DesignBoard.
			DesignBoard board = (DesignBoard)designBoard;
			// A board with its own print settings keeps them and is not refreshed.
			if (board.HasCustomPrintSettings()) return;

			board.IsMetric = IsMetric;
			board.PrintSize = PrintSize;
            board.PrintMargins = PrintMargins;
            board.PrintResolution = PrintResolution;
			board.IsPrintPortrait = IsPrintPortrait;
            // Called after all five values are assigned, so the layout is recomputed from the
            // complete set.
            board.RefreshPrintLayout();
		}

        public static Dictionary<string, double> CollapsedDefaults
        {
            get
            {
                // Creates the dictionary lazily, so callers never receive null; on first use it is
                // empty.
                if (collapsedDefaultHeights == null)
                    collapsedDefaultHeights = new Dictionary<string, double>();
                return collapsedDefaultHeights;
            }
            private set
            {
                collapsedDefaultHeights = value;
            }
        }

        public static string GetInitialSaveDirectoryInformation(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType xmlFileType)
        {
            // For each document type, the last directory used for that type is returned when it is
            // set. If it is null or empty, a default folder is returned instead.
            switch (xmlFileType)
            {
                case ObjectPersistanceContext.DesignDocumentType.Prototype:
                    if (string.IsNullOrEmpty(LastPrototypeDirectory))
                        return PlatformManager.DefaultPrototypePath;
                    else
                        return LastPrototypeDirectory;
                case ObjectPersistanceContext.DesignDocumentType.Library:
                    if (string.IsNullOrEmpty(LastLibraryDirectory))
                        return PlatformManager.DefaultLibraryPath;
                    else
                        return LastLibraryDirectory;
                // Imports fall back to the user's My Documents folder rather than a
                // PlatformManager path.
                case ObjectPersistanceContext.DesignDocumentType.Import:
                    if (string.IsNullOrEmpty(LastImportDirectory))
                        return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    else
                        return LastImportDirectory;
                // Any other document type always gets My Documents.
                default:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
        }

        public static void SetInitialSaveDirectoryInformation(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType _platformDocType, object dir)
        {
            // Document types other than Prototype, Library and Import are ignored. The cast throws
            // if dir is not a string; a null dir is stored and later reads as unset.
            switch (_platformDocType)
            {
                case ObjectPersistanceContext.DesignDocumentType.Prototype:
                    LastPrototypeDirectory = (string)dir;
                    break;
                case ObjectPersistanceContext.DesignDocumentType.Library:
                    LastLibraryDirectory = (string)dir;
                    break;
                case ObjectPersistanceContext.DesignDocumentType.Import:
                    LastImportDirectory = (string)dir;
                    break;
            }
        }

        [XmlPersist(true)]
		public static bool ShowOnStart { get; set; }

        [XmlPersist(false)]
		public static bool ShowPropToolbar { get; set; }

        [XmlPersist(false)]
		public static bool ShowRecordingControls { get; set; }

		/// <summary>
		/// Gets or sets the widget manager filter.
		/// </summary>
		/// <value>The widget manager filter.</value>
		public static WidgetFilter WidgetManagerWidgetFilter { get; set; }

		public static VisibilityFilter WidgetManagerVisibilityFilter { get; set; }

		public static OrderSort WidgetManagerOrderSort { get; set; }

        [XmlPersist(false)]
		public static bool ShowAllPages { get; set; }

        [XmlPersist(false)]
		public static bool ShowPendingPackages { get; set; }

		public static TeamPackageFilter TeamPackageFilter { get; set; }

        [XmlPersist(true)]
		public static bool HighlightWidgetsMissingNotesOn { get; set; }

        [XmlPersist(true)]
        public static bool ShowFootnotes { get; set; }

        public static bool ShowHalo
        {
            get
            {
                // Always reads false; assigned values are discarded.
                return false;
            }
            set
            {
            }
        }

        [XmlPersist(true)]
        public static bool ShowLocSizeTooltip { get; set; }
        [XmlPersist(true)]
        public static bool MaskHiddenObjects { get; set; }
        [XmlPersist(true)]
        public static bool MaskMasters { get; set; }
        [XmlPersist(true)]
        public static bool MaskDynamicPanels { get; set; }
        [XmlPersist(true)]
        public static bool MaskRepeaters { get; set; }
        [XmlPersist(true)]
        public static bool MaskHyperlinks { get; set; }
        [XmlPersist(true)]
        public static bool MaskImageMaps { get; set; }
        [XmlPersist(true)]
        public static bool ShowBackgroundStyles { get; set; }
        public static XSize GridSize { get; set; }
        public static GridStyle GridStyle { get; set; }

		/// <summary>
		/// Determines the point color of the grid
		/// </summary>
        public static DrawingColor GridDotColor { get; set; }

        /// <summary>
        /// Determines the color of the grid lines
        /// </summary>
        public static DrawingColor GridLineColor { get; set; }

        [XmlPersist(true)]
        public static bool ShowRulers { get; set; }
        [XmlPersist(false)]
        public static bool ShowGrid { get; set; }
        [XmlPersist(false)]
        public static bool SnapToGrid { get; set; }
        [XmlPersist(false)]
        public static bool HyperlinksReadOnly { get; set; }
        [XmlPersist(false)]
        public static bool EnableRPPreview { get; set; }

		/// <summary>
		/// Determines the color of the adaptive guide indicator
		/// </summary>
        public static DrawingColor AdaptiveGuideColor { get; set; }

		/// <summary>
		/// Determines the color of the print guide indicator
		/// </summary>
        public static DrawingColor PrintGuideColor { get; set; }

        [XmlPersist(true)]
        public static bool ShowAdaptiveGuides { get; set; }
        [XmlPersist(false)]
        public static bool ShowPrintGuides { get; set; }
        [XmlPersist(true)]
        public static bool ShowGlobalGuides { get; set; }
        [XmlPersist(true)]
        public static bool ShowPageGuides { get; set; }
        [XmlPersist(false)]
        public static bool LockGuides { get; set; }
        [XmlPersist(false)]
        public static bool RenderGuidesInBack { get; set; }
        [XmlPersist(true)]
        public static bool SnapToGuides { get; set; }
        [XmlPersist(false)]
        public static bool ShowGuideLocations { get; set; }

		/// <summary>
		/// Determines the point color of the global guide
		/// </summary>
        public static DrawingColor GlobalGuideColor { get; set; }

		/// <summary>
		/// Determines the color of the page guide indicator
		/// </summary>
        public static DrawingColor PageGuideColor { get; set; }

		/// <summary>
		/// Determines the point color of the selected guide
		/// </summary>
        public static DrawingColor SelectedGuideColor { get; set; }

        [XmlPersist(true)]
        public static bool SnapToObjects { get; set; }
        [XmlPersist(false)]
        public static bool AlwaysShowAllStates { get; set; }
        [XmlPersist(20d)]
        public static double ObjectSnapDistance { get; set; }
        [XmlPersist(20d)]
        public static double SelectionDragSnapDistance { get; set; }

        public static DrawingColor ObjectSnapLineColor { get; set; }

		/// <summary>
		/// Determines the level of detail to include when slicing/splitting images
		/// </summary>
		public static SliceType SliceType { get; set; }

        [XmlPersist(false)]
		public static bool GenerateColorStyleInfo { get; set; }

        [XmlPersist(true)]
        public static bool DisplayExtendedHelpTips
        {
            get
            {
                // Always reads true regardless of the XmlPersist default or any assigned value;
                // assignments are discarded.
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Status bar in Style Library should be visible or not
        /// </summary>
		public static bool ShowStylePreview { get; set; }

        /// <summary>
        /// Determines if Style Library tab is displayed
        /// </summary>
		public static bool ShowStyleLibrary { get; set; }

        /// <summary>
        /// Enumerates by reflection on each access, returning the same property set that
        /// InitializeDefaults scans.
        /// </summary>
        private static IEnumerable<PropertyInfo> Props => typeof(AppConfig).GetProperties(BindingFlags.Static | BindingFlags.Public);

		/// <summary>
		/// Replaced with a new empty dictionary each time InitializeDefaults runs.
		/// </summary>
		public static Dictionary<string, IDirectoryItem<string>> DirectoryLibCollapsed { get; private set; }

        [XmlPersist(false)]
		public static bool LeftToRightBorders { get; set; }

		private static void InitializeDefaults()
		{
			Version = AppInfo.GetVersion();

			// Initialize all the default values for properties defined with the XmlPersist attribute
            foreach(PropertyInfo info in typeof(AppConfig).GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                XmlPersistAttribute xmlpersist = info.GetCustomAttributes(false).OfType<XmlPersistAttribute>().FirstOrDefault();

                // Skip property defaults if there is no attribute
                if (xmlpersist == null) continue;

                SetInitAppValue(info, xmlpersist);
            }

            // Seeds platform-wide defaults on PlatformManager before any saved settings are
            // applied.
            PlatformManager.ConnectorType = ConnectorType.RoundedTurn;
            PlatformManager.ConnectorStyle = new TextStyle(null, "Connector", false);
            PlatformManager.VectorStyle = new TextStyle(null, "Vector", false);
            PlatformManager.RectStyle = new TextStyle(null, "Rectangle", false);
            PlatformManager.ShapeStyle = new TextStyle(null, "Shape", false);
            PlatformManager.TextStyle = new TextStyle(null, "Text", false);
            PlatformManager.SetDefaultUiColorMode(UiColorMode.Auto);
            // The default folders are localized names under the device's documents path.
            string documentsPath = PlatformHost.DeviceData.MyDocumentsPath;
			PlatformManager.DefaultSpecificationPath = Path.Combine(documentsPath, Localizer.Localize("Specifications"));
			PlatformManager.DefaultPrototypePath = Path.Combine(documentsPath, Localizer.Localize("Prototypes"));
            PlatformManager.DefaultLibraryPath = Path.Combine(documentsPath, Localizer.Localize("Libraries"));
            PlatformManager.DefaultReportPath = Path.Combine(documentsPath, Localizer.Localize("Reports"));
            PlatformManager.DefaultTeamPath = Path.Combine(documentsPath, Localizer.Localize("Team Projects"));
			PlatformManager.CurrentLibraryName = RM.StandardLibrary;
            PlatformManager.SetDefaultImportPath(Path.Combine(documentsPath, Localizer.Localize("Import")));
            PlatformManager.ProxyEnabled = false;
            PlatformManager.ProxyServer = "";
            PlatformManager.ProxyUser = "";
            WidgetManagerWidgetFilter = WidgetFilter.All;
            WidgetManagerVisibilityFilter = VisibilityFilter.Both;
            WidgetManagerOrderSort = OrderSort.FrontToBack;

            TeamPackageFilter = TeamPackageFilter.All;

            GridSize = new XSize(10, 10);
            GridStyle = GridStyle.Dots;
            GridDotColor = DrawingColor.SteelBlue;
            GridLineColor = DrawingColor.FromArgb(219, 240, 249);
            SelectedGuideColor = DrawingColor.Blue;
            GlobalGuideColor = DrawingColor.RoyalBlue;
            PageGuideColor = DrawingColor.FromArgb(17, 205, 205);
            AdaptiveGuideColor = DrawingColor.MediumSeaGreen;
            PrintGuideColor = DrawingColor.MediumOrchid;

            SliceType = SliceType.BothSlices;

            // The RegionInfo constructor throws ArgumentException for an LCID it does not accept.
            // In that case the error is logged and metric is turned off.
            try
            {
                IsMetric = new RegionInfo(CultureInfo.CurrentCulture.LCID).IsMetric;
            }
            catch (ArgumentException e)
            {
                Log.Error("Failed to determine metric status from current info {0} (LCID {1}).  {2}", CultureInfo.CurrentCulture, CultureInfo.CurrentCulture.LCID, e);
                IsMetric = false;
            }
            
            // Depends on IsMetric, which is assigned just above: metric regions get A4 with
            // margins of 10, others get Letter with margins of 0.5.
            PrintSize = IsMetric ? PrintInfo.Size(PaperSize.A4) : PrintInfo.Size(PaperSize.Letter);
            PrintMargins = new Thickness(IsMetric ? 10 : 0.5);
            // Must follow the size and margins. The printable height, paper height minus the
            // margins' height, multiplied by this resolution equals 1000.
            PrintResolution = 1000 / (PrintSize.Height - PrintMargins.Height);
            DefaultPrintScaling = new PrintScaling();
            ObjectSnapLineColor = DrawingColor.Magenta;
			FadeWidgetInfo.DefaultLightboxColor = DrawingColor.FromArgb(155, DrawingColor.Black);

			DirectoryLibCollapsed = new Dictionary<string, IDirectoryItem<string>>();
			// On first initialization the getter has just created an empty dictionary, so all
			// eight library names get a default height of 500.
			if (CollapsedDefaults.Count == 0)
			{
				Dictionary<string, double> collapsedDefaults = new Dictionary<string, double>();
				collapsedDefaults["Form and Interaction"] = 500.0;
				collapsedDefaults["Navigation"] = 500.0;
				collapsedDefaults["Content"] = 500.0;
				collapsedDefaults["Icon Library"] = 500.0;
				collapsedDefaults["Template"] = 500.0;
				collapsedDefaults["Richtext Styles"] = 500.0;
				collapsedDefaults["Healthcare Form"] = 500.0;
				collapsedDefaults["Financial Sites"] = 500.0;
				CollapsedDefaults = collapsedDefaults;
			}

			// The property toolbar starts shown unless the host reports MinimizeAnimation.
			ShowPropToolbar = !PlatformHost.MinimizeAnimation();
            ShowStylePreview = true;
            ShowStyleLibrary = false;

			PublishDialogExpanded = false;

            AutoNameMasters = false;

            // Derived from the default printer at startup, overriding the false value the
            // attribute loop assigned.
            UseLegacyPrinting = PrintInfo.RequiresLegacyPrinting(PlatformHost.GetDefaultPrinterName());
        }
		
		private static void SetInitAppValue(object info, object xmlpersist)
        {
            ((PropertyInfo)info).SetValue(null, ((XmlPersistAttribute)xmlpersist).Value, BindingFlags.Static, null, null, null);
        }

        public static GuideLayer CurrentGuide { get; private set; }

        public static bool EnsureFolderExists(object folder)
        {
            // Throws InvalidCastException when the argument is not a StorageFolder.
            StorageFolder target = (StorageFolder)folder;
            if (target.Exists())
                return true;
            // When creating the folder does not make it exist, access is requested. The final
            // check then reports whether the folder exists, so false means every attempt failed.
            target.Create();
            if (!target.Exists())
                FolderAccess.RequestAccess(target, false, false, false);
            return target.Exists();
        }

        public static void Save()
        {
            lock (SyncRoot)
            {
                // The snapshot is built while the lock is held, so it cannot interleave with a
                // load or a recent-fills update.
                WriteConfig(CreateSaveData());
            }
        }

        private static void WriteConfig(object data)
        {
            lock (SyncRoot)
            {
                FileInfo file = null;
                try
                {
                    // Always writes to the current version's path, creating its directory when
                    // missing. FileInfo.Create overwrites an existing file.
                    file = new FileInfo(newAppName);
                    if (!file.Directory.Exists)
                        file.Directory.Create();
                    FileStream stream = file.Create();
                    NodeSerializer.Save(data, stream, AppInfo.GetVersion());
                    stream.Close();
                }
                catch (Exception ex)
                {
                    string fileState = file != null
                        ? String.Format("exists: {0}, read-only: {1}, attributes: {2}", file.Exists, file.IsReadOnly, file.Attributes)
                        : "no file information";
                    string directoryState;
                    if (file == null)
                        directoryState = "no file information";
                    else if (file.Directory == null)
                        directoryState = "no directory information";
                    else
                        directoryState = String.Format("exists: {0}, attributes: {1}", file.Directory.Exists, file.Directory.Attributes);
                    Log.Exception(ex, "Failed to save the application settings to " + newAppName + ". File " + fileState + ". Directory " + directoryState);
                }
            }
        }

        [Obsolete("This method should not be necessary anymore, the app should handle this globally on a timer and on closing")]
        public static void SaveInBackground()
        {
            // The snapshot is taken on the calling thread. Changes made after this call are not
            // part of the background write.
            PersistNode saveData = CreateSaveData();
            // WriteConfig takes SyncRoot on the pool thread, so this write waits for any save or
            // load that is running.
            ThreadPool.QueueUserWorkItem(state => WriteConfig(saveData));
        }

        /// <summary>
        /// Synchronized on a static method locks on the type object, in addition to the SyncRoot
        /// lock taken inside.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void LoadConfig(object path)
        {
            try
            {
                lock (SyncRoot)
                {
                    FileInfo file = new FileInfo((string)path);
                    // A missing file leaves the settings unchanged without error.
                    if (file.Exists)
                    {
                        FileStream stream = file.OpenRead();
                        // The parsed root node is handed to ApplySaveData. Any parse or apply
                        // failure is swallowed by the outer catch, leaving the current values.
                        PersistNode data = (PersistNode)NodeSerializer.Load(stream, 96d, false);
                        stream.Close();
                        ApplySaveData(data);
                    }
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private static PersistNode ReadConfig(object path)
        {
            try
            {
                lock (SyncRoot)
                {
                    FileInfo file = new FileInfo((string)path);
                    if (file.Exists)
                    {
                        FileStream stream = file.OpenRead();
                        PersistNode data = (PersistNode)NodeSerializer.Load(stream, 96d, false);
                        stream.Close();
                        return data;
                    }
                }
            }
            catch
            {
            }
            // Reached when the file does not exist or loading failed.
            return null;
        }

        public static void SetRecentFills(List<FillEntry> fills)
        {
            lock (SyncRoot)
            {
                // Replaces the stored list completely, so after the call it contains exactly one
                // node per entry in fills, in the same order.
                RecentFillNodes.Clear();
                foreach (FillEntry fill in fills)
                {
                    RecentFillNodes.Add(fill.ToNode());
                }
            }
        }

        public static List<FillEntry> GetRecentFills()
        {
            lock (SyncRoot)
            {
                // ToList runs inside the lock, so the caller gets a separate list of entries
                // converted back from the stored nodes.
                return RecentFillNodes.Select(FillEntry.FromNode).ToList();
            }
        }
	}

}
#pragma warning restore 8625
