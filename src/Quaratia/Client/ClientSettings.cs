/*
 * Holds the client's user preferences as process-wide static state: typed backing fields behind
 * static properties, plus several string-keyed dictionaries and lists that callers read and write
 * by key. The static constructor builds the settings path, applies defaults in InitializeDefaults
 * (first from xA9 attributes found by reflection, then by explicit assignments), and only then
 * reads the first candidate settings file that exists, so loaded values land on top of the
 * defaults. When no candidate file exists it calls CAi instead. Saving takes a snapshot from sAD
 * and writes it to the first candidate path, either on the caller's thread (XA6) or on the thread
 * pool (vA5). Loading, writing and the fLI conversions hold SyncBlock, while the property and
 * dictionary accessors do not lock.
 */
namespace Quaratia.Client {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Globalization;
    using System.Reflection;
    using System.Threading;
    using BAW8;
    using jO6I;
    using Size2D = global::Geometry.Size2D;
    using zVPW;
    using EyLl;
    using pA5n = global::Geometry.Rect;
    using KABK;
    using qOZB;
    using ValueModel;
    using qAH;
    using ErVo;
    
    public abstract partial class ClientSettings {
        /// <summary>
        /// Composite format string built once in the static constructor; string.Format fills it
        /// with one entry of settingsFileNames to give a full settings file path.
        /// </summary>
        private static readonly string settingsPathFormat;
        /// <summary>
        /// Candidate settings file names, tried in array order when loading; only entry 0 is ever
        /// written, through settingsFilePath.
        /// </summary>
        private static readonly string[] settingsFileNames;
        /// <summary>
        /// Full path that WriteSettings always writes, even when the static constructor loaded from
        /// a later candidate name.
        /// </summary>
        private static readonly string settingsFilePath;
        /// <summary>
        /// Shared lock for loading, writing and the fLI list; exposed through SyncBlock so outside
        /// code can serialize with those operations.
        /// </summary>
        private static readonly object syncBlock;
        private static readonly string[] extraNamesPrimary;
        private static readonly string[] extraNamesSecondary;
        /// <summary>
        /// Rectangles keyed by string, read through FAY and written through nA3; keys are passed as
        /// object and cast to string.
        /// </summary>
        private static readonly Dictionary<string/*!*/, global::Geometry.Rect/*!*/>/*!*/ namedPositions;
        /// <summary>
        /// Boolean flags keyed by string for kAG and VAE; a missing key reads as the caller's
        /// default, which is true unless one is given.
        /// </summary>
        private static readonly Dictionary<string/*!*/, bool>/*!*/ flagSettings;
        /// <summary>
        /// A second, independent flag store used only by uAf and pAv, so the same key can hold
        /// different values here and in flagSettings.
        /// </summary>
        private static readonly Dictionary<string/*!*/, bool>/*!*/ secondaryFlagSettings;
        /// <summary>
        /// String settings for LAn and WAe; a missing key reads as the caller's default, which is
        /// "" unless one is given.
        /// </summary>
        private static readonly Dictionary<string/*!*/, string/*!*/>/*!*/ stringSettings;
        /// <summary>
        /// String store for JMj and VMb; unlike stringSettings, a missing key reads as null.
        /// </summary>
        private static readonly Dictionary<string/*!*/, string/*!*/>/*!*/ stringValues;
        /// <summary>
        /// String store for mMY and QM3 that also allows removal through gMG; a missing key reads
        /// as null.
        /// </summary>
        private static readonly Dictionary<string/*!*/, string/*!*/>/*!*/ removableStringValues;
        private static global::Geometry.Rect clientWindowPosition;
        private static bool clientWindowMaximized;
        private static bool publishDialogExpanded;
        private static bool autoNameMasters;
        /// <summary>
        /// Keys kept by VAW and XA0 and swapped out wholesale by the
        /// SaveableCollapseInteractionListKeys setter; the private property setter replaces null
        /// with a fresh list.
        /// </summary>
        private static List<string/*!*/>/*!*/ collapseInteractionListKeys;
        /// <summary>
        /// Same arrangement as collapseInteractionListKeys, used by UAZ, tAX and
        /// SaveableCollapseVarAndFuncListKeys.
        /// </summary>
        private static List<string/*!*/>/*!*/ collapseVarAndFuncListKeys;
        private static string email;
        private static string feedback;
        private static bool copyToSubmitter;
        private static int widgetInteractionsNotesSelectedTab;
        private static int widgetPropertiesSelectedTab;
        private static int pagePropertiesSelectedTab;
        private static int widgetStyleEditorSelectedTab;
        private static bool showTeamBanner;
        private static bool mainLeftSplitterExpanded;
        private static double mainLeftPanelWidth;
        private static bool mainRightSplitterExpanded;
        private static double mainRightPanelWidth;
        private static bool showMastersInDynamicPanelManager;
        private static bool ixBuilderNamedOnlyFilter;
        private static Quaratia.Platform.WidgetFilter ixBuilderWidgetFilter;
        private static Quaratia.Platform.VisibilityFilter ixBuilderVisFilter;
        private static string lastPrototypeSaveFolder;
        private static string lastLibrarySaveFolder;
        private static string lastTeamProjectExportSaveFolder;
        private static bool allowSingleKeyShortcuts;
        private static bool hideScrollbarsOnCanvas;
        private static bool showNegativeCanvas;
        private static bool showOutlineToolboxPreview;
        private static bool showMastersToolboxPreview;
        private static bool showPagesToolboxPreview;
        private static bool isMetric;
        private static Size2D printSize;
        private static BoundingBox printMargins;
        private static double printResolution;
        private static bool isPrintPortrait;
        private static LyLK defaultPrintScaling;
        /// <summary>
        /// The xA9 attribute sits on a field here, while InitializeDefaults scans properties only,
        /// so this attribute is never applied; the field starts null and the ActionDurations getter
        /// creates the dictionary when it is first read.
        /// </summary>
        [xA9(null)]
        private static Dictionary<string, double>/*!*/ actionDurations;
        private static bool showIconToolbar;
        private static bool showPropToolbar;
        private static bool showTextForIconToolbar;
        private static Quaratia.Platform.WidgetFilter widgetManagerWidgetFilter;
        private static Quaratia.Platform.VisibilityFilter widgetManagerVisibilityFilter;
        private static Quaratia.Platform.OrderSort widgetManagerOrderSort;
        private static bool widgetManagerNamedOnlyFilter;
        private static bool widgetManagerFootnotesOnlyFilter;
        private static Quaratia.Platform.TeamPackageFilter teamPackageFilter;
        private static bool lastSelectMode;
        private static bool showFootnotes;
        private static bool showLocSizeTooltip;
        private static bool maskHiddenObjects;
        private static bool maskMasters;
        private static bool maskDynamicPanels;
        private static bool maskRepeaters;
        private static bool maskHyperlinks;
        private static bool maskImageMaps;
        private static bool showBackgroundStyles;
        private static Size2D gridSize;
        private static Quaratia.Platform.GridStyle gridStyle;
        private static fABu gridDotColor;
        private static fABu gridLineColor;
        private static bool showRulers;
        private static bool showGrid;
        private static bool snapToGrid;
        private static bool entireSelectionKeepSizeRatio;
        private static bool eachSelectionKeepSizeRatio;
        private static fABu adaptiveGuideColor;
        private static fABu printGuideColor;
        private static bool showAdaptiveGuides;
        private static bool showPrintGuides;
        private static bool showGlobalGuides;
        private static bool showPageGuides;
        private static bool lockGuides;
        private static bool renderGuidesInBack;
        private static bool snapToGuides;
        private static bool showGuideLocations;
        private static fABu globalGuideColor;
        private static fABu pageGuideColor;
        private static fABu selectedGuideColor;
        private static bool snapToObjects;
        private static bool snapToPadding;
        private static double objectSnapVerticalPadding;
        private static double objectSnapHorizontalPadding;
        private static fABu objectSnapLineColor;
        private static Quaratia.Client.DiagramEditing.SliceType sliceType;
        private static bool isolateActiveDiagram;
        private static bool showStylePreview;
        private static bool showStyleLibrary;
        /// <summary>
        /// Replaced with an empty dictionary by InitializeDefaults and otherwise exposed only
        /// through the DirectoryLibCollapsed getter.
        /// </summary>
        private static Dictionary<string/*!*/, PVPe<string>/*!*/>/*!*/ directoryLibCollapsed;
        private static bool showColorGrid;
        private static tV0a.TV0l version;
        /// <summary>
        /// Holds iOZi snapshots produced by mAp and turned back into DataDocker objects by mAz;
        /// both methods touch it under SyncBlock.
        /// </summary>
        public static List<qOZB.iOZi> fLI;
        
        public static object SyncBlock {
            get {
                return syncBlock;
            }
        }
        
        /// <summary>
        /// Sets every static in a fixed order: paths, the lock, empty collections, then defaults,
        /// then file contents. A failure anywhere after InitializeDefaults is caught, so the type
        /// still initializes with whatever state was reached.
        /// </summary>
        static ClientSettings() {
            // The version's Major and Minor are formatted into the base path, and the result is
            // itself used below as a format string that takes a file name.
            settingsPathFormat = Path.Combine(B12G.C123.n12P().VL50(), string.Format(lLQ0.ELQe.ULf1(3698), xIFu.xIFS.cIsQ.Major, xIFu.xIFS.cIsQ.Minor));
            settingsFileNames = new string[] {
                    lLQ0.ELQe.ULf1(3746),
                    lLQ0.ELQe.ULf1(3756),
                    lLQ0.ELQe.ULf1(3780),
                    lLQ0.ELQe.ULf1(3802),
                    lLQ0.ELQe.ULf1(3824),
                    lLQ0.ELQe.ULf1(3846)};
            // Writes always target the first candidate name, so settings loaded from another name
            // are saved back under this one.
            settingsFilePath = string.Format(ClientSettings.settingsPathFormat, ClientSettings.settingsFileNames[0]);
            syncBlock = new object();
            extraNamesPrimary = new string[] {
                    lLQ0.ELQe.ULf1(3872)};
            extraNamesSecondary = new string[] {
                    lLQ0.ELQe.ULf1(3908)};
            // All collections exist before InitializeDefaults and loading run, because either step
            // may read or fill them.
            namedPositions = new Dictionary<string, global::Geometry.Rect>();
            flagSettings = new Dictionary<string, bool>();
            secondaryFlagSettings = new Dictionary<string, bool>();
            stringSettings = new Dictionary<string, string>();
            stringValues = new Dictionary<string, string>();
            removableStringValues = new Dictionary<string, string>();
            collapseInteractionListKeys = Rgsq.MgsM.ngsb();
            collapseVarAndFuncListKeys = ugNN.MgNg.rgNU();
            fLI = new List<qOZB.iOZi>();
            // Must run before the file is read: loaded values then override defaults, and the
            // default paths used by ResolvePaths below are set here.
            ClientSettings.InitializeDefaults();
            // Any exception from the file search, CAi or ResolvePaths is swallowed, so type
            // initialization does not fail and the defaults already applied stay in effect.
            try {
                // Each candidate name is formatted into a full path and tested with File.Exists;
                // the null check below treats null as "no candidate file found".
                string existingFile = eVaz.mVap.vV7G<string>(
                    eVaz.mVap.Select<string, string>(ClientSettings.settingsFileNames, new LVaf.gVah<string, string>(suffix => string.Format(ClientSettings.settingsPathFormat, suffix))),
                    new pVaY.jVai<string>(File.Exists));
                if (existingFile != null) {
                    // LoadSettings takes the same lock again; Monitor locks are re-entrant on one
                    // thread, so the nested lock does not block.
                    lock (ClientSettings.SyncBlock) {
                        ClientSettings.LoadSettings(existingFile);
                    }
                } else {
                    ClientSettings.CAi();
                }
                // Uses DefaultPrototypePath and DefaultTeamPath as InitializeDefaults set them, or
                // as loading changed them.
                DebugTools.DebugSettings.ResolvePaths(Y1pD.T1p7.DefaultPrototypePath, Y1pD.T1p7.DefaultTeamPath);
            } catch {
            }
        }

        public static void CAB() { }

        /// <summary>
        /// Returns default(Rect) for a key with no stored rectangle; a key that is not a string
        /// throws InvalidCastException.
        /// </summary>
        public static global::Geometry.Rect FAY(object key) {
            return eVaz.mVap.bV6M<string, global::Geometry.Rect>(ClientSettings.namedPositions, (string)key, default(global::Geometry.Rect));
        }

        /// <summary>
        /// The indexer adds a new key or replaces the existing value; a null key makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public static void nA3(object key, global::Geometry.Rect value) {
            ClientSettings.namedPositions[(string)key] = value;
        }

        /// <summary>
        /// Checks the key first and only then indexes, so a missing key never throws and returns
        /// defaultValue; e.g. kAG("x") with no entry gives true, and kAG("x", false) gives false.
        /// </summary>
        public static bool kAG(object key, bool defaultValue = true) {
            return ClientSettings.flagSettings.ContainsKey((string)key) ? ClientSettings.flagSettings[(string)key] : defaultValue;
        }

        /// <summary>
        /// Adds or overwrites the flag; later kAG calls return this value and ignore their default.
        /// </summary>
        public static void VAE(object key, bool value) {
            ClientSettings.flagSettings[(string)key] = value;
        }

        public static void OAw() { }

        public static void mAd(object key, global::Geometry.Rect value) { }

        public static void RAQ(object key, Quaratia.Platform.ToolBoxLayoutState value) { }

        /// <summary>
        /// Same lookup as kAG, but over secondaryFlagSettings.
        /// </summary>
        public static bool uAf(object key, bool defaultValue = true) {
            return ClientSettings.secondaryFlagSettings.ContainsKey((string)key) ? ClientSettings.secondaryFlagSettings[(string)key] : defaultValue;
        }

        public static void pAv(object key, bool value) {
            ClientSettings.secondaryFlagSettings[(string)key] = value;
        }

        /// <summary>
        /// A missing key gives defaultValue, which is "" unless the caller passes one.
        /// </summary>
        public static string LAn(object key, string defaultValue = "") {
            return ClientSettings.stringSettings.ContainsKey((string)key) ? ClientSettings.stringSettings[(string)key] : defaultValue;
        }

        /// <summary>
        /// The value is cast to string, so any other type throws InvalidCastException, while null
        /// is stored as a null entry.
        /// </summary>
        public static void WAe(object key, object value) {
            ClientSettings.stringSettings[(string)key] = (string)value;
        }

        /// <summary>
        /// Has no xA9 attribute, so it starts as default(Rect) unless the settings file supplies a
        /// value.
        /// </summary>
        public static global::Geometry.Rect ClientWindowPosition {
            get {
                return ClientSettings.clientWindowPosition;
            }
            set {
                ClientSettings.clientWindowPosition = value;
            }
        }
        
        /// <summary>
        /// Every xA9 value on a public static property is passed to that property's setter by
        /// InitializeDefaults through reflection before the settings file is read.
        /// </summary>
        [xA9(false)]
        public static bool ClientWindowMaximized {
            get {
                return ClientSettings.clientWindowMaximized;
            }
            set {
                ClientSettings.clientWindowMaximized = value;
            }
        }
        
        /// <summary>
        /// Starts false from an explicit assignment near the end of InitializeDefaults.
        /// </summary>
        public static bool PublishDialogExpanded {
            get {
                return ClientSettings.publishDialogExpanded;
            }
            set {
                ClientSettings.publishDialogExpanded = value;
            }
        }
        
        public static bool AutoNameMasters {
            get {
                return ClientSettings.autoNameMasters;
            }
            set {
                ClientSettings.autoNameMasters = value;
            }
        }
        
        /// <summary>
        /// Persistence view of CollapseInteractionListKeys: the getter copies each key into a new
        /// ValueList through the explicit xO6V conversion, and the setter converts the items back.
        /// </summary>
        public static ValueModel.ValueList SaveableCollapseInteractionListKeys {
            get {
                ValueModel.ValueList saveable = new ValueModel.ValueList();
                foreach (string key in ClientSettings.CollapseInteractionListKeys) {
                    saveable.Add((xO6V)key);
                }
                return saveable;
            }
            set {
                // A null list leaves the current keys untouched rather than clearing them.
                if (value == null) {
                    return;
                }
                List<string> keys = new List<string>();
                // Walks the ValueList with an explicit enumerator and disposes it in finally, the
                // same as a foreach loop would.
                IEnumerator<xO6V> enumerator = value.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        xO6V item = enumerator.Current;
                        keys.Add((string)item);
                    }
                } finally {
                    if (enumerator != null) {
                        enumerator.Dispose();
                    }
                }
                // Replaces the list instance, so callers that kept a reference to the old list
                // will not see the new keys.
                ClientSettings.CollapseInteractionListKeys = keys;
            }
        }
        
        /// <summary>
        /// The private setter substitutes a fresh list from ngsb for null, so readers can use the
        /// result without a null check once the static constructor has run.
        /// </summary>
        public static List<string/*!*/>/*!*/ CollapseInteractionListKeys {
            get {
                return ClientSettings.collapseInteractionListKeys;
            }
            private set {
                ClientSettings.collapseInteractionListKeys = value ?? Rgsq.MgsM.ngsb();
            }
        }
        
        /// <summary>
        /// List.Remove drops only the first match and does nothing when the key is absent.
        /// </summary>
        public static void XA0(object key) {
            ClientSettings.CollapseInteractionListKeys.Remove((string)key);
        }
        
        /// <summary>
        /// The Contains check keeps additions made here free of duplicates; the Saveable setter can
        /// still bring in duplicates that already exist in the saved list.
        /// </summary>
        public static void VAW(object key) {
            if (ClientSettings.CollapseInteractionListKeys.Contains((string)key)) {
                return;
            }
            ClientSettings.CollapseInteractionListKeys.Add((string)key);
        }
        
        /// <summary>
        /// Mirrors SaveableCollapseInteractionListKeys for the var-and-func keys, with the same
        /// null handling and the same replacement of the whole list.
        /// </summary>
        public static ValueModel.ValueList SaveableCollapseVarAndFuncListKeys {
            get {
                ValueModel.ValueList saveable = new ValueModel.ValueList();
                foreach (string key in ClientSettings.CollapseVarAndFuncListKeys) {
                    saveable.Add((xO6V)key);
                }
                return saveable;
            }
            set {
                if (value == null) {
                    return;
                }
                List<string> keys = new List<string>();
                IEnumerator<xO6V> enumerator = value.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        xO6V item = enumerator.Current;
                        keys.Add((string)item);
                    }
                } finally {
                    if (enumerator != null) {
                        enumerator.Dispose();
                    }
                }
                ClientSettings.CollapseVarAndFuncListKeys = keys;
            }
        }
        
        /// <summary>
        /// The private setter falls back to rgNU for null, keeping this getter non-null.
        /// </summary>
        public static List<string/*!*/>/*!*/ CollapseVarAndFuncListKeys {
            get {
                return ClientSettings.collapseVarAndFuncListKeys;
            }
            private set {
                ClientSettings.collapseVarAndFuncListKeys = value ?? ugNN.MgNg.rgNU();
            }
        }
        
        /// <summary>
        /// Does nothing when the key is absent.
        /// </summary>
        public static void tAX(object key) {
            ClientSettings.CollapseVarAndFuncListKeys.Remove((string)key);
        }
        
        /// <summary>
        /// Adds the key only when it is not already present.
        /// </summary>
        public static void UAZ(object key) {
            if (ClientSettings.CollapseVarAndFuncListKeys.Contains((string)key)) {
                return;
            }
            ClientSettings.CollapseVarAndFuncListKeys.Add((string)key);
        }
        
        /// <summary>
        /// Has no default, so it stays null until assigned or loaded from the file.
        /// </summary>
        public static string Email {
            get {
                return ClientSettings.email;
            }
            set {
                ClientSettings.email = value;
            }
        }
        
        public static string Feedback {
            get {
                return ClientSettings.feedback;
            }
            set {
                ClientSettings.feedback = value;
            }
        }
        
        /// <summary>
        /// Defaults to false through its xA9 attribute.
        /// </summary>
        [xA9(false)]
        public static bool CopyToSubmitter {
            get {
                return ClientSettings.copyToSubmitter;
            }
            set {
                ClientSettings.copyToSubmitter = value;
            }
        }
        
        /// <summary>
        /// Tab indices default to 0 through xA9; this class does not check their range.
        /// </summary>
        [xA9(0)]
        public static int WidgetInteractionsNotesSelectedTab {
            get {
                return ClientSettings.widgetInteractionsNotesSelectedTab;
            }
            set {
                ClientSettings.widgetInteractionsNotesSelectedTab = value;
            }
        }
        
        [xA9(0)]
        public static int WidgetPropertiesSelectedTab {
            get {
                return ClientSettings.widgetPropertiesSelectedTab;
            }
            set {
                ClientSettings.widgetPropertiesSelectedTab = value;
            }
        }
        
        [xA9(0)]
        public static int PagePropertiesSelectedTab {
            get {
                return ClientSettings.pagePropertiesSelectedTab;
            }
            set {
                ClientSettings.pagePropertiesSelectedTab = value;
            }
        }
        
        [xA9(0)]
        public static int WidgetStyleEditorSelectedTab {
            get {
                return ClientSettings.widgetStyleEditorSelectedTab;
            }
            set {
                ClientSettings.widgetStyleEditorSelectedTab = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowTeamBanner {
            get {
                return ClientSettings.showTeamBanner;
            }
            set {
                ClientSettings.showTeamBanner = value;
            }
        }
        
        [xA9(true)]
        public static bool MainLeftSplitterExpanded {
            get {
                return ClientSettings.mainLeftSplitterExpanded;
            }
            set {
                ClientSettings.mainLeftSplitterExpanded = value;
            }
        }
        
        /// <summary>
        /// The attribute value is a double literal because it is passed through
        /// PropertyInfo.SetValue to a double property.
        /// </summary>
        [xA9(260.0)]
        public static double MainLeftPanelWidth {
            get {
                return ClientSettings.mainLeftPanelWidth;
            }
            set {
                ClientSettings.mainLeftPanelWidth = value;
            }
        }
        
        [xA9(true)]
        public static bool MainRightSplitterExpanded {
            get {
                return ClientSettings.mainRightSplitterExpanded;
            }
            set {
                ClientSettings.mainRightSplitterExpanded = value;
            }
        }
        
        [xA9(260.0)]
        public static double MainRightPanelWidth {
            get {
                return ClientSettings.mainRightPanelWidth;
            }
            set {
                ClientSettings.mainRightPanelWidth = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowMastersInDynamicPanelManager {
            get {
                return ClientSettings.showMastersInDynamicPanelManager;
            }
            set {
                ClientSettings.showMastersInDynamicPanelManager = value;
            }
        }
        
        [xA9(false)]
        public static bool IxBuilderNamedOnlyFilter {
            get {
                return ClientSettings.ixBuilderNamedOnlyFilter;
            }
            set {
                ClientSettings.ixBuilderNamedOnlyFilter = value;
            }
        }
        
        /// <summary>
        /// InitializeDefaults sets no value here, so it starts at the enum's zero value unless the
        /// file supplies one; WidgetManagerWidgetFilter, by contrast, is set explicitly.
        /// </summary>
        public static Quaratia.Platform.WidgetFilter IxBuilderWidgetFilter {
            get {
                return ClientSettings.ixBuilderWidgetFilter;
            }
            set {
                ClientSettings.ixBuilderWidgetFilter = value;
            }
        }
        
        public static Quaratia.Platform.VisibilityFilter IxBuilderVisFilter {
            get {
                return ClientSettings.ixBuilderVisFilter;
            }
            set {
                ClientSettings.ixBuilderVisFilter = value;
            }
        }
        
        /// <summary>
        /// Read by hAu; a null or empty value makes hAu fall back to DefaultPrototypePath.
        /// </summary>
        public static string LastPrototypeSaveFolder {
            get {
                return ClientSettings.lastPrototypeSaveFolder;
            }
            set {
                ClientSettings.lastPrototypeSaveFolder = value;
            }
        }
        
        public static string LastLibrarySaveFolder {
            get {
                return ClientSettings.lastLibrarySaveFolder;
            }
            set {
                ClientSettings.lastLibrarySaveFolder = value;
            }
        }
        
        public static string LastTeamProjectExportSaveFolder {
            get {
                return ClientSettings.lastTeamProjectExportSaveFolder;
            }
            set {
                ClientSettings.lastTeamProjectExportSaveFolder = value;
            }
        }
        
        [xA9(true)]
        public static bool AllowSingleKeyShortcuts {
            get {
                return ClientSettings.allowSingleKeyShortcuts;
            }
            set {
                ClientSettings.allowSingleKeyShortcuts = value;
            }
        }
        
        [xA9(false)]
        public static bool HideScrollbarsOnCanvas {
            get {
                return ClientSettings.hideScrollbarsOnCanvas;
            }
            set {
                ClientSettings.hideScrollbarsOnCanvas = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowNegativeCanvas {
            get {
                return ClientSettings.showNegativeCanvas;
            }
            set {
                ClientSettings.showNegativeCanvas = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowOutlineToolboxPreview {
            get {
                return ClientSettings.showOutlineToolboxPreview;
            }
            set {
                ClientSettings.showOutlineToolboxPreview = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowMastersToolboxPreview {
            get {
                return ClientSettings.showMastersToolboxPreview;
            }
            set {
                ClientSettings.showMastersToolboxPreview = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowPagesToolboxPreview {
            get {
                return ClientSettings.showPagesToolboxPreview;
            }
            set {
                ClientSettings.showPagesToolboxPreview = value;
            }
        }
        
        /// <summary>
        /// Starts from the current culture's region in InitializeDefaults and then decides the
        /// default paper size and margins.
        /// </summary>
        public static bool IsMetric {
            get {
                return ClientSettings.isMetric;
            }
            set {
                ClientSettings.isMetric = value;
            }
        }
        
        /// <summary>
        /// Defaults to A4 or Letter depending on IsMetric; copied to print targets by MAS.
        /// </summary>
        public static Size2D PrintSize {
            get {
                return ClientSettings.printSize;
            }
            set {
                ClientSettings.printSize = value;
            }
        }
        
        public static BoundingBox PrintMargins {
            get {
                return ClientSettings.printMargins;
            }
            set {
                ClientSettings.printMargins = value;
            }
        }
        
        /// <summary>
        /// Defaults to a value derived from PrintSize and PrintMargins in InitializeDefaults; it is
        /// not recalculated when either of them changes later.
        /// </summary>
        public static double PrintResolution {
            get {
                return ClientSettings.printResolution;
            }
            set {
                ClientSettings.printResolution = value;
            }
        }
        
        [xA9(true)]
        public static bool IsPrintPortrait {
            get {
                return ClientSettings.isPrintPortrait;
            }
            set {
                ClientSettings.isPrintPortrait = value;
            }
        }
        
        public static LyLK DefaultPrintScaling {
            get {
                return ClientSettings.defaultPrintScaling;
            }
            set {
                ClientSettings.defaultPrintScaling = value;
            }
        }
        
        /// <summary>
        /// Casts target to cywb.aywj, so other types throw InvalidCastException. When LytZ()
        /// returns false it copies the five stored print settings onto the target and then calls
        /// cyw6; when LytZ() returns true the target is left as it is.
        /// </summary>
        public static void MAS(object target) {
            cywb.aywj printTarget = (cywb.aywj)target;
            if (!printTarget.LytZ()) {
                printTarget.IsMetric = ClientSettings.IsMetric;
                printTarget.PrintSize = ClientSettings.PrintSize;
                printTarget.PrintMargins = ClientSettings.PrintMargins;
                printTarget.PrintResolution = ClientSettings.PrintResolution;
                printTarget.IsPrintPortrait = ClientSettings.IsPrintPortrait;
                // Called only after all five assignments, so it works with the full set of copied
                // values.
                printTarget.cyw6();
            }
        }
        
        /// <summary>
        /// Created lazily, so the getter never returns null: the first read stores and returns an
        /// empty dictionary, and the setter is private.
        /// </summary>
        public static Dictionary<string, double>/*!*/ ActionDurations {
            get {
                Dictionary<string, double> durations = ClientSettings.actionDurations;
                return durations ?? (ClientSettings.actionDurations = new Dictionary<string, double>());
            }
            private set {
                ClientSettings.actionDurations = value;
            }
        }
        
        /// <summary>
        /// Returns the folder last stored by WAK for the given document type, falling back when it
        /// is null or empty. For example, Library with LastLibrarySaveFolder equal to "" gives
        /// DefaultLibraryPath, and TeamProject with no stored folder gives My Documents.
        /// </summary>
        public static string hAu(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type) {
            switch (type) {
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Prototype:
                    if (!string.IsNullOrEmpty(ClientSettings.LastPrototypeSaveFolder)) {
                        return ClientSettings.LastPrototypeSaveFolder;
                    }
                    return Y1pD.T1p7.DefaultPrototypePath;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Library:
                    if (!string.IsNullOrEmpty(ClientSettings.LastLibrarySaveFolder)) {
                        return ClientSettings.LastLibrarySaveFolder;
                    }
                    return Y1pD.T1p7.DefaultLibraryPath;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.TeamProject:
                    if (!string.IsNullOrEmpty(ClientSettings.LastTeamProjectExportSaveFolder)) {
                        return ClientSettings.LastTeamProjectExportSaveFolder;
                    }
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                // Any other document type always gets My Documents, because WAK stores no folder
                // for it.
                default:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
        }
        
        /// <summary>
        /// Stores the folder for Prototype, Library and TeamProject only; other types are ignored.
        /// The folder is cast to string, so a non-string throws InvalidCastException.
        /// </summary>
        public static void WAK(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type, object folder) {
            switch (type) {
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Prototype:
                    ClientSettings.LastPrototypeSaveFolder = (string)folder;
                    return;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Library:
                    ClientSettings.LastLibrarySaveFolder = (string)folder;
                    return;
                case Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.TeamProject:
                    ClientSettings.LastTeamProjectExportSaveFolder = (string)folder;
                    return;
            }
        }
        
        [xA9(true)]
        public static bool ShowIconToolbar {
            get {
                return ClientSettings.showIconToolbar;
            }
            set {
                ClientSettings.showIconToolbar = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowPropToolbar {
            get {
                return ClientSettings.showPropToolbar;
            }
            set {
                ClientSettings.showPropToolbar = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowTextForIconToolbar {
            get {
                return ClientSettings.showTextForIconToolbar;
            }
            set {
                ClientSettings.showTextForIconToolbar = value;
            }
        }
        
        public static Quaratia.Platform.WidgetFilter WidgetManagerWidgetFilter {
            get {
                return ClientSettings.widgetManagerWidgetFilter;
            }
            set {
                ClientSettings.widgetManagerWidgetFilter = value;
            }
        }
        
        public static Quaratia.Platform.VisibilityFilter WidgetManagerVisibilityFilter {
            get {
                return ClientSettings.widgetManagerVisibilityFilter;
            }
            set {
                ClientSettings.widgetManagerVisibilityFilter = value;
            }
        }
        
        public static Quaratia.Platform.OrderSort WidgetManagerOrderSort {
            get {
                return ClientSettings.widgetManagerOrderSort;
            }
            set {
                ClientSettings.widgetManagerOrderSort = value;
            }
        }
        
        [xA9(false)]
        public static bool WidgetManagerNamedOnlyFilter {
            get {
                return ClientSettings.widgetManagerNamedOnlyFilter;
            }
            set {
                ClientSettings.widgetManagerNamedOnlyFilter = value;
            }
        }
        
        [xA9(false)]
        public static bool WidgetManagerFootnotesOnlyFilter {
            get {
                return ClientSettings.widgetManagerFootnotesOnlyFilter;
            }
            set {
                ClientSettings.widgetManagerFootnotesOnlyFilter = value;
            }
        }
        
        public static Quaratia.Platform.TeamPackageFilter TeamPackageFilter {
            get {
                return ClientSettings.teamPackageFilter;
            }
            set {
                ClientSettings.teamPackageFilter = value;
            }
        }
        
        /// <summary>
        /// Defaults to true through xA9, like the mask and footnote settings below.
        /// </summary>
        [xA9(true)]
        public static bool LastSelectMode {
            get {
                return ClientSettings.lastSelectMode;
            }
            set {
                ClientSettings.lastSelectMode = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowFootnotes {
            get {
                return ClientSettings.showFootnotes;
            }
            set {
                ClientSettings.showFootnotes = value;
            }
        }
        
        /// <summary>
        /// Fixed at false: the setter ignores its value, so nothing assigned or loaded changes the
        /// getter.
        /// </summary>
        public static bool ShowHalo {
            get {
                return false;
            }
            set {
            }
        }
        
        [xA9(true)]
        public static bool ShowLocSizeTooltip {
            get {
                return ClientSettings.showLocSizeTooltip;
            }
            set {
                ClientSettings.showLocSizeTooltip = value;
            }
        }
        
        [xA9(true)]
        public static bool MaskHiddenObjects {
            get {
                return ClientSettings.maskHiddenObjects;
            }
            set {
                ClientSettings.maskHiddenObjects = value;
            }
        }
        
        [xA9(true)]
        public static bool MaskMasters {
            get {
                return ClientSettings.maskMasters;
            }
            set {
                ClientSettings.maskMasters = value;
            }
        }
        
        [xA9(true)]
        public static bool MaskDynamicPanels {
            get {
                return ClientSettings.maskDynamicPanels;
            }
            set {
                ClientSettings.maskDynamicPanels = value;
            }
        }
        
        [xA9(true)]
        public static bool MaskRepeaters {
            get {
                return ClientSettings.maskRepeaters;
            }
            set {
                ClientSettings.maskRepeaters = value;
            }
        }
        
        [xA9(true)]
        public static bool MaskHyperlinks {
            get {
                return ClientSettings.maskHyperlinks;
            }
            set {
                ClientSettings.maskHyperlinks = value;
            }
        }
        
        [xA9(true)]
        public static bool MaskImageMaps {
            get {
                return ClientSettings.maskImageMaps;
            }
            set {
                ClientSettings.maskImageMaps = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowBackgroundStyles {
            get {
                return ClientSettings.showBackgroundStyles;
            }
            set {
                ClientSettings.showBackgroundStyles = value;
            }
        }
        
        /// <summary>
        /// Starts at 10 by 10 from InitializeDefaults.
        /// </summary>
        public static Size2D GridSize {
            get {
                return ClientSettings.gridSize;
            }
            set {
                ClientSettings.gridSize = value;
            }
        }
        
        public static Quaratia.Platform.GridStyle GridStyle {
            get {
                return ClientSettings.gridStyle;
            }
            set {
                ClientSettings.gridStyle = value;
            }
        }
        
        public static fABu GridDotColor {
            get {
                return ClientSettings.gridDotColor;
            }
            set {
                ClientSettings.gridDotColor = value;
            }
        }
        
        public static fABu GridLineColor {
            get {
                return ClientSettings.gridLineColor;
            }
            set {
                ClientSettings.gridLineColor = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowRulers {
            get {
                return ClientSettings.showRulers;
            }
            set {
                ClientSettings.showRulers = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowGrid {
            get {
                return ClientSettings.showGrid;
            }
            set {
                ClientSettings.showGrid = value;
            }
        }
        
        [xA9(false)]
        public static bool SnapToGrid {
            get {
                return ClientSettings.snapToGrid;
            }
            set {
                ClientSettings.snapToGrid = value;
            }
        }
        
        /// <summary>
        /// The entire-selection and each-selection keep-ratio flags are stored separately; this
        /// class does not keep them consistent with each other.
        /// </summary>
        [xA9(false)]
        public static bool Entire_Selection_KeepSizeRatio {
            get {
                return ClientSettings.entireSelectionKeepSizeRatio;
            }
            set {
                ClientSettings.entireSelectionKeepSizeRatio = value;
            }
        }
        
        [xA9(false)]
        public static bool Each_Selection_KeepSizeRatio {
            get {
                return ClientSettings.eachSelectionKeepSizeRatio;
            }
            set {
                ClientSettings.eachSelectionKeepSizeRatio = value;
            }
        }
        
        public static fABu AdaptiveGuideColor {
            get {
                return ClientSettings.adaptiveGuideColor;
            }
            set {
                ClientSettings.adaptiveGuideColor = value;
            }
        }
        
        public static fABu PrintGuideColor {
            get {
                return ClientSettings.printGuideColor;
            }
            set {
                ClientSettings.printGuideColor = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowAdaptiveGuides {
            get {
                return ClientSettings.showAdaptiveGuides;
            }
            set {
                ClientSettings.showAdaptiveGuides = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowPrintGuides {
            get {
                return ClientSettings.showPrintGuides;
            }
            set {
                ClientSettings.showPrintGuides = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowGlobalGuides {
            get {
                return ClientSettings.showGlobalGuides;
            }
            set {
                ClientSettings.showGlobalGuides = value;
            }
        }
        
        [xA9(true)]
        public static bool ShowPageGuides {
            get {
                return ClientSettings.showPageGuides;
            }
            set {
                ClientSettings.showPageGuides = value;
            }
        }
        
        [xA9(false)]
        public static bool LockGuides {
            get {
                return ClientSettings.lockGuides;
            }
            set {
                ClientSettings.lockGuides = value;
            }
        }
        
        [xA9(false)]
        public static bool RenderGuidesInBack {
            get {
                return ClientSettings.renderGuidesInBack;
            }
            set {
                ClientSettings.renderGuidesInBack = value;
            }
        }
        
        [xA9(true)]
        public static bool SnapToGuides {
            get {
                return ClientSettings.snapToGuides;
            }
            set {
                ClientSettings.snapToGuides = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowGuideLocations {
            get {
                return ClientSettings.showGuideLocations;
            }
            set {
                ClientSettings.showGuideLocations = value;
            }
        }
        
        public static fABu GlobalGuideColor {
            get {
                return ClientSettings.globalGuideColor;
            }
            set {
                ClientSettings.globalGuideColor = value;
            }
        }
        
        public static fABu PageGuideColor {
            get {
                return ClientSettings.pageGuideColor;
            }
            set {
                ClientSettings.pageGuideColor = value;
            }
        }
        
        public static fABu SelectedGuideColor {
            get {
                return ClientSettings.selectedGuideColor;
            }
            set {
                ClientSettings.selectedGuideColor = value;
            }
        }
        
        [xA9(true)]
        public static bool SnapToObjects {
            get {
                return ClientSettings.snapToObjects;
            }
            set {
                ClientSettings.snapToObjects = value;
            }
        }
        
        [xA9(false)]
        public static bool SnapToPadding {
            get {
                return ClientSettings.snapToPadding;
            }
            set {
                ClientSettings.snapToPadding = value;
            }
        }
        
        /// <summary>
        /// Vertical and horizontal snap padding are independent doubles, both defaulting to 20.0.
        /// </summary>
        [xA9(20.0)]
        public static double ObjectSnapVerticalPadding {
            get {
                return ClientSettings.objectSnapVerticalPadding;
            }
            set {
                ClientSettings.objectSnapVerticalPadding = value;
            }
        }
        
        [xA9(20.0)]
        public static double ObjectSnapHorizontalPadding {
            get {
                return ClientSettings.objectSnapHorizontalPadding;
            }
            set {
                ClientSettings.objectSnapHorizontalPadding = value;
            }
        }
        
        public static fABu ObjectSnapLineColor {
            get {
                return ClientSettings.objectSnapLineColor;
            }
            set {
                ClientSettings.objectSnapLineColor = value;
            }
        }
        
        /// <summary>
        /// Starts as BothSlices from InitializeDefaults.
        /// </summary>
        public static Quaratia.Client.DiagramEditing.SliceType SliceType {
            get {
                return ClientSettings.sliceType;
            }
            set {
                ClientSettings.sliceType = value;
            }
        }
        
        [xA9(false)]
        public static bool IsolateActiveDiagram {
            get {
                return ClientSettings.isolateActiveDiagram;
            }
            set {
                ClientSettings.isolateActiveDiagram = value;
            }
        }
        
        /// <summary>
        /// Fixed at true: the xA9(true) default and any later assignment go to an empty setter, and
        /// the getter ignores them.
        /// </summary>
        [xA9(true)]
        public static bool FilterWidgetAnn {
            get {
                return true;
            }
            set {
            }
        }
        
        public static bool ShowStylePreview {
            get {
                return ClientSettings.showStylePreview;
            }
            set {
                ClientSettings.showStylePreview = value;
            }
        }
        
        public static bool ShowStyleLibrary {
            get {
                return ClientSettings.showStyleLibrary;
            }
            set {
                ClientSettings.showStyleLibrary = value;
            }
        }
        
        /// <summary>
        /// Runs the same reflection query as InitializeDefaults and returns a new array on each
        /// read.
        /// </summary>
        private static IEnumerable<System.Reflection.PropertyInfo>/*!*/ Props {
            get {
                return typeof (ClientSettings).GetProperties(BindingFlags.Public | BindingFlags.Static);
            }
        }
        
        /// <summary>
        /// InitializeDefaults replaces this with an empty dictionary; outside callers can change
        /// entries but cannot swap the dictionary itself.
        /// </summary>
        public static Dictionary<string/*!*/, PVPe<string>/*!*/>/*!*/ DirectoryLibCollapsed {
            get {
                return ClientSettings.directoryLibCollapsed;
            }
            private set {
                ClientSettings.directoryLibCollapsed = value;
            }
        }
        
        [xA9(false)]
        public static bool ShowColorGrid {
            get {
                return ClientSettings.showColorGrid;
            }
            set {
                ClientSettings.showColorGrid = value;
            }
        }
        
        /// <summary>
        /// First applies xA9 attribute defaults to every public static property, then makes
        /// explicit assignments, which win over the attributes when both set the same property. For
        /// example, ShowPropToolbar first gets false from its attribute and is then set to !j1p9().
        /// </summary>
        private static void InitializeDefaults() {
            // Version has a private setter and no xA9 attribute, so the reflection loop below
            // leaves it alone and only this line sets it.
            Version = xIFu.xIFS.rIFl();
            System.Reflection.PropertyInfo[] properties = typeof (ClientSettings).GetProperties(BindingFlags.Public | BindingFlags.Static);
            for (int index = 0; index < properties.Length; index++) {
                System.Reflection.PropertyInfo property = properties[index];
                // Looks for an xA9 attribute among the property's attributes; properties without
                // one, such as GridSize, are left for the explicit assignments below.
                xA9 defaultValue = eVaz.mVap.WV7Y<xA9>(eVaz.mVap.qVk1<xA9>(property.GetCustomAttributes(false)));
                if (defaultValue != null) {
                    ApplyDefaultValue(property, defaultValue);
                }
            }
            // Connector, style, colour-mode, path and proxy defaults are written into Y1pD.T1p7
            // rather than into this class's own fields.
            Y1pD.T1p7.ConnectorType = Quaratia.Platform.ConnectorType.RoundedTurn;
            Y1pD.T1p7.ConnectorStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(3984), false);
            Y1pD.T1p7.VectorStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(4016), false);
            Y1pD.T1p7.RectStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(4042), false);
            Y1pD.T1p7.ShapeStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(4064), false);
            Y1pD.T1p7.TextStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(4088), false);
            Y1pD.T1p7.w1zL(Quaratia.Platform.UiColorMode.Auto);
            // Every default folder below is a subfolder of this one base folder.
            string documentsFolder = B12G.C123.O127().oLpq();
            Y1pD.T1p7.DefaultSpecificationPath = Path.Combine(documentsFolder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(4110)));
            Y1pD.T1p7.DefaultPrototypePath = Path.Combine(documentsFolder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(4142)));
            Y1pD.T1p7.DefaultLibraryPath = Path.Combine(documentsFolder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(4154)));
            Y1pD.T1p7.DefaultReportPath = Path.Combine(documentsFolder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(4176)));
            Y1pD.T1p7.DefaultTeamPath = Path.Combine(documentsFolder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(4194)));
            Y1pD.T1p7.CurrentLibraryName = IrMg.srMr.irqw;
            Y1pD.T1p7.t1zd(Path.Combine(documentsFolder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(4224))));
            Y1pD.T1p7.ProxyEnabled = false;
            Y1pD.T1p7.ProxyServer = "";
            Y1pD.T1p7.ProxyUser = "";
            // Properties without an xA9 attribute get their starting values here.
            WidgetManagerWidgetFilter = Quaratia.Platform.WidgetFilter.All;
            WidgetManagerVisibilityFilter = Quaratia.Platform.VisibilityFilter.Both;
            WidgetManagerOrderSort = Quaratia.Platform.OrderSort.FrontToBack;
            TeamPackageFilter = Quaratia.Platform.TeamPackageFilter.All;
            GridSize = new Size2D(10.0, 10.0);
            GridStyle = Quaratia.Platform.GridStyle.Dots;
            GridDotColor = fABu.KA3L();
            GridLineColor = fABu.iABR(219, 240, 249);
            SelectedGuideColor = fABu.qAEM();
            GlobalGuideColor = fABu.uAGH();
            PageGuideColor = fABu.iABR(17, 205, 205);
            AdaptiveGuideColor = fABu.KAwi();
            PrintGuideColor = fABu.tAtj();
            SliceType = Quaratia.Client.DiagramEditing.SliceType.BothSlices;
            // RegionInfo throws ArgumentException for culture names it cannot map to a region,
            // such as neutral cultures; that case is logged with the culture and its LCID, and
            // imperial units are used.
            try {
                IsMetric = new RegionInfo(CultureInfo.CurrentCulture.Name).IsMetric;
            } catch (ArgumentException ex) {
                global::Logging.Logger.YVzs(lLQ0.ELQe.ULf1(4254), new object[] { CultureInfo.CurrentCulture, CultureInfo.CurrentCulture.LCID, ex });
                IsMetric = false;
            }
            // Metric regions get A4 paper and a uniform margin of 10.0, others get Letter and 0.5.
            PrintSize = IsMetric ? global::Quaratia.Platform.PlatformEnumExtensions.Size(Quaratia.Platform.PaperSize.A4) : global::Quaratia.Platform.PlatformEnumExtensions.Size(Quaratia.Platform.PaperSize.Letter);
            PrintMargins = new BoundingBox(IsMetric ? 10.0 : 0.5);
            // Depends on PrintSize and PrintMargins having just been set, so these three lines
            // must stay in this order. The resolution is 1000 divided by the printable height, so
            // a difference of 250 gives 4.0 and a difference of 500 gives 2.0.
            PrintResolution = 1000.0 / (PrintSize.Height - PrintMargins.Height);
            DefaultPrintScaling = new LyLK();
            ObjectSnapLineColor = fABu.PAdY();
            Quaratia.DocumentModel.Interaction.FadeWidgetInfo.s11N = fABu.HABD(155, fABu.jAth());
            DirectoryLibCollapsed = new Dictionary<string, PVPe<string>>();
            // Fills eight entries, each set to 500.0, only when the dictionary has no keys; the
            // ActionDurations getter creates the empty dictionary on this first read.
            if (eVaz.mVap.IsEmpty(ClientSettings.ActionDurations.Keys)) {
                Dictionary<string, double> durations = new Dictionary<string, double>();
                durations[lLQ0.ELQe.ULf1(4390)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4470)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4552)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4638)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4708)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4778)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4852)] = 500.0;
                durations[lLQ0.ELQe.ULf1(4928)] = 500.0;
                // Goes through the private setter, replacing the lazily created empty dictionary
                // with the filled one.
                ClientSettings.ActionDurations = durations;
            }
            // Overrides the xA9(false) applied by the reflection loop above.
            ShowPropToolbar = !B12G.C123.j1p9();
            ShowStylePreview = true;
            ShowStyleLibrary = false;
            PublishDialogExpanded = false;
            AutoNameMasters = false;
            // Also overrides the xA9(false) default applied earlier; the value comes from U16i of
            // G1pF().
            HideScrollbarsOnCanvas = global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.G1pF());
        }
        
        /// <summary>
        /// Sets a static property, so the target is null, and the value comes from the attribute's
        /// lAT(); a null property is ignored.
        /// </summary>
        private static void ApplyDefaultValue(object property, object defaultValue) {
            if (property == null) {
                return;
            }
            ((System.Reflection.PropertyInfo)property).SetValue(null, ((xA9)defaultValue).lAT(), BindingFlags.Static, null, null, null);
        }
        
        /// <summary>
        /// Set from rIFl() in InitializeDefaults, the same call WriteSettings uses for the version
        /// it saves with.
        /// </summary>
        public static tV0a.TV0l Version {
            get {
                return ClientSettings.version;
            }
            private set {
                ClientSettings.version = value;
            }
        }
        
        /// <summary>
        /// With checkConfiguration set, returns false at once when bMmQ returns true. Otherwise
        /// returns true when HasCredentials already holds; if not, calls Login once and, if HasCredentials is still
        /// false, calls PcV3 before returning HasCredentials's final result.
        /// </summary>
        public static bool WAR(object target, bool checkConfiguration = false) {
            // The cast runs before the configuration check, so a target that is not a LoginAccount
            // throws InvalidCastException even when checkConfiguration is set.
            Accounts.LoginAccount item = (Accounts.LoginAccount)target;
            if (checkConfiguration && Quaratia.Platform.Configuration.Configurations.IsActive(target, true)) {
                return false;
            }
            if (item.HasCredentials()) {
                return true;
            }
            // HasCredentials can be called up to three times; the last call decides the result,
            // even after PcV3 has run.
            item.Login();
            if (!item.HasCredentials()) {
                WcVB.ncVi.PcV3(target, false, false, false);
            }
            return item.HasCredentials();
        }
        
        /// <summary>
        /// Takes the snapshot and writes it on the caller's thread while holding SyncBlock, so no
        /// load or other write can run in between.
        /// </summary>
        public static void XA6() {
            lock (ClientSettings.SyncBlock) {
                ClientSettings.WriteSettings(ClientSettings.sAD());
            }
        }
        
        /// <summary>
        /// Creates the settings directory when it is missing, then FileInfo.Create creates or
        /// truncates the file before saving with the current version. Any failure is logged with
        /// the state of the file and its directory and is not rethrown, so callers cannot tell
        /// whether the save worked.
        /// </summary>
        private static void WriteSettings(object saveData) {
            lock (ClientSettings.SyncBlock) {
                FileInfo file = null;
                try {
                    file = new FileInfo(ClientSettings.settingsFilePath);
                    if (!file.Directory.Exists) {
                        file.Directory.Create();
                    }
                    Stream stream = file.Create();
                    fO0g.YO0r.Save(saveData, stream, xIFu.xIFS.rIFl());
                    stream.Close();
                } catch (Exception ex) {
                    string fileState;
                    // file stays null when constructing the FileInfo itself threw, for example
                    // because of an invalid path.
                    if (file != null) {
                        fileState = string.Format(lLQ0.ELQe.ULf1(6184), file.Exists, file.IsReadOnly, file.Attributes);
                    } else {
                        fileState = lLQ0.ELQe.ULf1(6268);
                    }
                    string directoryState;
                    // FileInfo.Directory is null when the path has no parent directory, so that
                    // case gets its own message.
                    if (file == null) {
                        directoryState = lLQ0.ELQe.ULf1(6384);
                    } else if (file.Directory != null) {
                        directoryState = string.Format(lLQ0.ELQe.ULf1(6296), file.Directory.Exists, file.Directory.Attributes);
                    } else {
                        directoryState = lLQ0.ELQe.ULf1(6352);
                    }
                    global::Logging.Logger.JVzT(ex, lLQ0.ELQe.ULf1(6402) + ClientSettings.settingsFilePath + lLQ0.ELQe.ULf1(6456) + fileState + lLQ0.ELQe.ULf1(6476) + directoryState, Array.Empty<object>());
                }
            }
        }
        
        [System.ObsoleteAttribute("This method should not be necessary anymore, the app should handle this globally on a timer and on closing")]
        public static void vA5() {
            // The snapshot is taken on the calling thread before the work is queued, so the write
            // reflects state at call time; the lock in WriteSettings keeps concurrent writes in
            // order.
            qOZB.iOZi saveData = ClientSettings.sAD();
            ThreadPool.QueueUserWorkItem(state => ClientSettings.WriteSettings(saveData));
        }
        
        /// <summary>
        /// Synchronized on a static method locks the type object, and the body also takes
        /// SyncBlock. A missing file returns quietly, and any exception is swallowed, leaving the
        /// current values in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void LoadSettings(object path) {
            try {
                lock (ClientSettings.SyncBlock) {
                    FileInfo file = new FileInfo((string)path);
                    if (!file.Exists) {
                        return;
                    }
                    Stream stream = file.OpenRead();
                    qOZB.iOZi data = (qOZB.iOZi)fO0g.YO0r.Load(stream, 96.0, false);
                    stream.Close();
                    // AAC applies the loaded data to the settings only after the stream has been
                    // closed.
                    ClientSettings.AAC(data);
                }
            } catch {
            }
        }
        
        /// <summary>
        /// Reads the file the same way as LoadSettings but returns the data without applying it;
        /// the result is null when the file is missing or reading fails for any reason.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static qOZB.iOZi ReadSettingsFile(object path) {
            try {
                lock (ClientSettings.SyncBlock) {
                    FileInfo file = new FileInfo((string)path);
                    if (!file.Exists) {
                        return null;
                    }
                    Stream stream = file.OpenRead();
                    qOZB.iOZi data = (qOZB.iOZi)fO0g.YO0r.Load(stream, 96.0, false);
                    stream.Close();
                    return data;
                }
            } catch {
            }
            return null;
        }
        
        /// <summary>
        /// Clears fLI first, so afterwards it holds exactly one prVS() snapshot per input item, in
        /// input order; a null item throws inside the lock, after the list has been cleared.
        /// </summary>
        public static void mAp(List<ErVo.DataDocker/*!*/>/*!*/ items) {
            lock (ClientSettings.SyncBlock) {
                ClientSettings.fLI.Clear();
                foreach (DataDocker item in items) {
                    ClientSettings.fLI.Add(item.prVS());
                }
            }
        }
        
        /// <summary>
        /// Builds the converted list while holding the lock and returns it after release, so the
        /// caller gets a list that later mAp calls do not change.
        /// </summary>
        public static List<DataDocker/*!*/>/*!*/ mAz() {
            List<ErVo.DataDocker> result;
            lock (ClientSettings.SyncBlock) {
                result = eVaz.mVap.lVD1<ErVo.DataDocker>(eVaz.mVap.Select<qOZB.iOZi, ErVo.DataDocker>(ClientSettings.fLI, new LVaf.gVah<qOZB.iOZi, ErVo.DataDocker>(ErVo.DataDocker.LrVu)));
            }
            return result;
        }
        
        /// <summary>
        /// Returns null for a missing key rather than taking a default argument as LAn does.
        /// </summary>
        public static string JMj(object key) {
            if (ClientSettings.stringValues.ContainsKey((string)key)) {
                return ClientSettings.stringValues[(string)key];
            }
            return null;
        }
        
        /// <summary>
        /// Adds or replaces the entry; the value is cast to string.
        /// </summary>
        public static void VMb(object key, object value) {
            ClientSettings.stringValues[(string)key] = (string)value;
        }
        
        /// <summary>
        /// Returns null for a missing key and for a key stored with a null value alike.
        /// </summary>
        public static string mMY(object key) {
            if (ClientSettings.removableStringValues.ContainsKey((string)key)) {
                return ClientSettings.removableStringValues[(string)key];
            }
            return null;
        }
        
        /// <summary>
        /// Adds or replaces the entry, which gMG can remove later.
        /// </summary>
        public static void QM3(object key, object value) {
            ClientSettings.removableStringValues[(string)key] = (string)value;
        }
        
        /// <summary>
        /// Dictionary.Remove does nothing when the key is absent; later mMY calls for that key
        /// return null.
        /// </summary>
        public static void gMG(object key) {
            ClientSettings.removableStringValues.Remove((string)key);
        }
    }
}
