using System;
using System.Collections.Generic;
using System.Globalization;
using Quaratia.Client.DiagramEditing;
using Quaratia.Platform;

namespace Gei
{
    /// <summary>
    /// Build B's client settings: the user's choices for guides, grid, snapping, masks, print
    /// setup, panels and filters, each starting from its default. Build C holds the same
    /// settings as pdN.Yd3, build A as Quaratia.Client.ClientSettings.
    /// </summary>
    public static partial class deX
    {
        private static readonly Dictionary<string, bool> collapsedSections = new Dictionary<string, bool>();
        private static readonly Dictionary<string, bool> shownItems = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string> selectedCommands = new Dictionary<string, string>();
        private static List<string> collapsedMenuKeys;
        private static string lastPrototypeSaveFolder;
        private static string lastLibrarySaveFolder;
        private static string lastTeamProjectExportSaveFolder;
        private static WidgetFilter outlineWidgetFilter;
        private static VisibilityFilter outlineVisibilityFilter;
        private static Dictionary<string, double> moveDurations;

        static deX()
        {
            Lraj.eraw.uYtZJ6();
            ShowGuideLocations = false;
            ShowFootnotes = true;
            RenderGuidesInBack = false;
            MaskHiddenObjects = true;
            MaskMasters = true;
            MaskDynamicPanels = true;
            MaskRepeaters = true;
            MaskHyperlinks = true;
            MaskImageMaps = true;
            PublishDialogExpanded = false;
            AutoNameMasters = false;
            LockGuides = false;
            SnapToObjects = true;
            SnapToGuides = true;
            ShowLocSizeTooltip = true;
            ShowRulers = true;
            ShowGrid = false;
            ShowBackgroundStyles = true;
            ShowAdaptiveGuides = true;
            ShowPrintGuides = false;
            ShowGlobalGuides = true;
            ShowPageGuides = true;
            IsPrintPortrait = true;
            Bcf = true;
            IcM = true;
            nEI = false;
            rIl = false;
            VII = true;
            MIm = true;
            NEZ = false;
            VEb = false;
            Fc5 = false;
            wEH = 20.0;
            BEw = 20.0;
            WidgetManagerOrderSort = OrderSort.FrontToBack;
            GridSize = new xrnm.wrnp(10.0, 10.0);
            GridStyle = GridStyle.Dots;
            GridDotColor = XrKJ.WrKo.QnQG(0xFF0000FFu);
            GridLineColor = XrKJ.WrKo.snU8(255, 219, 240, 249);
            SelectedGuideColor = XrKJ.WrKo.QnQG(0xFF00FF00u);
            GlobalGuideColor = XrKJ.WrKo.QnQG(0xFFFF00FFu);
            PageGuideColor = XrKJ.WrKo.snU8(255, 17, 205, 205);
            AdaptiveGuideColor = XrKJ.WrKo.QnQG(0xFF800080u);
            PrintGuideColor = XrKJ.WrKo.QnQG(0xFFA9A9A9u);
            ObjectSnapLineColor = XrKJ.WrKo.QnQG(0xFFEB2385u);
            // A culture whose name maps to no region counts as non-metric.
            try
            {
                IsMetric = new RegionInfo(CultureInfo.CurrentCulture.Name).IsMetric;
            }
            catch (ArgumentException)
            {
                IsMetric = false;
            }
            // Metric regions get A4 in millimetres with 10 margins, others Letter in inches with
            // 0.5 margins; the resolution then fits 1000 units into the printable height.
            PrintSize = IsMetric ? new xrnm.wrnp(210.0, 297.0) : new xrnm.wrnp(8.5, 11.0);
            PrintMargins = new NrVy.prKz(IsMetric ? 10.0 : 0.5);
            PrintResolution = 1000.0 / (PrintSize.Height - PrintMargins.Height);
            DefaultPrintScaling = new zIv.ScalingConfig();
            // Every category of the function menu starts collapsed.
            collapsedMenuKeys = HAs.HAP.DjBb();
            DirectoryLibCollapsed = new Dictionary<string, BGc.IGt<string>>();
            // Each timed action type (fade, move, rotate, resize, opacity and the others keyed
            // here by their stored type names) starts with a duration of 500; durations
            // already present are not overwritten. The first three keys of the other builds' list
            // are hidden strings whose build B ids are not known, so they are left out.
            if (FIg().Count == 0)
            {
                Dictionary<string, double> durations = FIg();
                durations[fraD.xraI.qESJ(4638)] = 500.0;
                durations[fraD.xraI.qESJ(4708)] = 500.0;
                durations[fraD.xraI.qESJ(4778)] = 500.0;
                durations[fraD.xraI.qESJ(4852)] = 500.0;
                durations[fraD.xraI.qESJ(4928)] = 500.0;
            }
            // The overlay scroll bars are hidden by default on Windows.
            qcP = AppRuntime.AppHost.OperatingSystem == OS.PC;
        }

        public static bool ShowGuideLocations { get; set; }

        /// <summary>Always reads false; the setter discards the value.</summary>
        public static bool ShowHalo
        {
            get { return false; }
            set { }
        }

        public static bool ShowFootnotes { get; set; }

        public static bool RenderGuidesInBack { get; set; }

        public static bool MaskHiddenObjects { get; set; }

        public static bool MaskMasters { get; set; }

        public static bool MaskDynamicPanels { get; set; }

        public static bool MaskRepeaters { get; set; }

        public static bool MaskHyperlinks { get; set; }

        public static bool MaskImageMaps { get; set; }

        public static bool PublishDialogExpanded { get; set; }

        public static bool AutoNameMasters { get; set; }

        public static bool LockGuides { get; set; }

        public static bool SnapToObjects { get; set; }

        public static bool SnapToGuides { get; set; }

        public static bool ShowLocSizeTooltip { get; set; }

        public static bool ShowRulers { get; set; }

        public static bool ShowGrid { get; set; }

        /// <summary>
        /// Whether dragging and resizing snap to the grid; off until set, as in build C's
        /// pdN.Yd3.SnapToGrid. The editor's SnapToGrid (sQP.HQ4) reads and writes it.
        /// </summary>
        public static bool SnapToGrid { get; set; }

        public static bool ShowBackgroundStyles { get; set; }

        public static bool ShowAdaptiveGuides { get; set; }

        public static bool ShowPrintGuides { get; set; }

        public static bool ShowGlobalGuides { get; set; }

        public static bool ShowPageGuides { get; set; }

        /// <summary>Whether single-key shortcuts are allowed.</summary>
        public static bool Bcf { get; set; }

        /// <summary>Whether the canvas reaches into negative coordinates.</summary>
        public static bool IcM { get; set; }

        /// <summary>Whether resizing each selected item keeps its size ratio.</summary>
        public static bool nEI { get; set; }

        /// <summary>Whether toolbar items show their labels.</summary>
        public static bool rIl { get; set; }

        /// <summary>Whether the toolbar is shown.</summary>
        public static bool VII { get; set; }

        /// <summary>Whether the selection tool starts in its first (intersect) mode.</summary>
        public static bool MIm { get; set; }

        /// <summary>Whether the overlay scroll bars are hidden.</summary>
        public static bool qcP { get; set; }

        /// <summary>Always reads true: the header bar follows the selection.</summary>
        public static bool hEC
        {
            get { return true; }
        }

        public static bool NEZ { get; set; }

        public static bool VEb { get; set; }

        /// <summary>Whether the outline shows named widgets only.</summary>
        public static bool Fc5 { get; set; }

        /// <summary>Snap sensitivity, in pixels.</summary>
        public static double wEH { get; set; }

        /// <summary>Object snap sensitivity, in pixels.</summary>
        public static double BEw { get; set; }

        public static OrderSort WidgetManagerOrderSort { get; set; }

        public static xrnm.wrnp GridSize { get; set; }

        public static GridStyle GridStyle { get; set; }

        public static XrKJ.WrKo GridDotColor { get; set; }

        public static XrKJ.WrKo GridLineColor { get; set; }

        public static XrKJ.WrKo SelectedGuideColor { get; set; }

        public static XrKJ.WrKo GlobalGuideColor { get; set; }

        public static XrKJ.WrKo PageGuideColor { get; set; }

        public static XrKJ.WrKo AdaptiveGuideColor { get; set; }

        public static XrKJ.WrKo PrintGuideColor { get; set; }

        public static XrKJ.WrKo ObjectSnapLineColor { get; set; }

        public static bool IsMetric { get; set; }

        public static xrnm.wrnp PrintSize { get; set; }

        public static NrVy.prKz PrintMargins { get; set; }

        public static double PrintResolution { get; set; }

        public static bool IsPrintPortrait { get; set; }

        public static zIv.ScalingConfig DefaultPrintScaling { get; set; }

        /// <summary>The collapsed groups of each library directory, by directory.</summary>
        public static Dictionary<string, BGc.IGt<string>> DirectoryLibCollapsed { get; private set; }

        /// <summary>The e-mail address last given with feedback.</summary>
        public static string Email { get; set; }

        /// <summary>The feedback message kept while it is not yet sent.</summary>
        public static string QnH { get; set; }

        /// <summary>Whether the user agreed to be contacted about feedback.</summary>
        public static bool tnp { get; set; }

        /// <summary>
        /// The durations of the timed actions by action type name: the live
        /// table, created on first use, that new actions take their durations from.
        /// </summary>
        public static Dictionary<string, double> FIg()
        {
            if (moveDurations == null)
            {
                moveDurations = new Dictionary<string, double>();
            }

            return moveDurations;
        }

        /// <summary>The widget filter of the outline.</summary>
        public static WidgetFilter jcy()
        {
            return outlineWidgetFilter;
        }

        public static void KcJ(WidgetFilter value)
        {
            outlineWidgetFilter = value;
        }

        /// <summary>The visibility filter of the outline.</summary>
        public static VisibilityFilter Lcd()
        {
            return outlineVisibilityFilter;
        }

        public static void sck(VisibilityFilter value)
        {
            outlineVisibilityFilter = value;
        }

        /// <summary>
        /// The keys of the collapsed categories of the function menu. This is the live list, so
        /// tYP and JYW change the stored setting directly.
        /// </summary>
        public static List<string> YnT()
        {
            return collapsedMenuKeys;
        }

        /// <summary>Records a category as collapsed; a key already recorded is kept once.</summary>
        public static void tYP(object key)
        {
            if (!YnT().Contains((string)key))
            {
                YnT().Add((string)key);
            }
        }

        /// <summary>Records a category as expanded again; only the first match is removed.</summary>
        public static void JYW(object key)
        {
            YnT().Remove((string)key);
        }

        /// <summary>
        /// Remembers the folder last used to save a document of the type; types other than
        /// prototype, library and team project export are not stored.
        /// </summary>
        public static void bYa(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, object folder)
        {
            switch (type)
            {
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Prototype:
                    lastPrototypeSaveFolder = (string)folder;
                    return;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Library:
                    lastLibrarySaveFolder = (string)folder;
                    return;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.TeamProjectExport:
                    lastTeamProjectExportSaveFolder = (string)folder;
                    return;
            }
        }

        /// <summary>
        /// Whether the section of that name is collapsed; collapsedByDefault when it was never
        /// set. The key must be a non-null string.
        /// </summary>
        public static bool IYA(object key, bool collapsedByDefault = true)
        {
            bool collapsed;
            if (collapsedSections.TryGetValue((string)key, out collapsed))
            {
                return collapsed;
            }

            return collapsedByDefault;
        }

        public static void fY6(object key, bool collapsed)
        {
            collapsedSections[(string)key] = collapsed;
        }

        /// <summary>Records whether the toolbar item of that name is shown.</summary>
        public static void VYo(object key, bool shown)
        {
            shownItems[(string)key] = shown;
        }

        /// <summary>
        /// The command last chosen for that widget type; defaultCommand when none was stored.
        /// </summary>
        public static string cYK(object key, string defaultCommand = "")
        {
            string command;
            if (selectedCommands.TryGetValue((string)key, out command))
            {
                return command;
            }

            return defaultCommand;
        }

        public static void CYf(object key, object command)
        {
            selectedCommands[(string)key] = (string)command;
        }
    }
}
