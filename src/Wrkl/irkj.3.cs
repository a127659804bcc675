using DrkD;

namespace Wrkl
{
    /// <summary>
    /// The view commands: toolboxes, editors, zoom, layout, guides and grid, masks and the
    /// toolbar's own options. The view toggles are static, so every window's command set shares
    /// one toggle and its value.
    /// </summary>
    public partial class irkj
    {
        /// <summary>
        /// Separator entry of the command lists.
        /// </summary>
        public static irkI Tcav { get; private set; }

        public static irkI ShowRulers { get; private set; }
        public static irkI ShowGrid { get; private set; }
        public static irkI SnapToGrid { get; private set; }
        public static irkI ShowGlobalGuides { get; private set; }
        public static irkI ShowPageGuides { get; private set; }
        public static irkI ShowAdaptiveGuides { get; private set; }
        public static irkI ShowPrintGuides { get; private set; }
        public static irkI SnapToGuides { get; private set; }
        public static irkI RenderGuidesInBack { get; private set; }
        public static irkI LockGuides { get; private set; }
        public static irkI ShowGuideLocations { get; private set; }
        public static irkI SnapToObjects { get; private set; }

        public static irkI MaskHiddenObjects { get; private set; }
        public static irkI MaskMasters { get; private set; }
        public static irkI MaskDynamicPanels { get; private set; }
        public static irkI MaskRepeaters { get; private set; }
        public static irkI MaskImageMaps { get; private set; }
        public static irkI MaskHyperlinks { get; private set; }
        public static irkI ShowFootnotes { get; private set; }
        public static irkI ShowHalo { get; private set; }
        public static irkI ShowLocSizeTooltip { get; private set; }
        public static irkI ShowBackgroundStyles { get; private set; }

        public static irkI SignOutValdeRo { get; private set; }

        public irkI ToggleLeftToolboxes { get; private set; }
        public irkI ToggleRightToolboxes { get; private set; }
        public irkI ViewOptions { get; private set; }
        public irkI ShowAnnotationsEditor { get; private set; }
        public irkI ShowPageNotesEditor { get; private set; }
        public irkI ShowPageStyleEditor { get; private set; }
        public irkI EditNotes { get; private set; }

        public irkI ZoomList { get; private set; }
        public irkI ResetZoom { get; private set; }
        public irkI ZoomToSelection { get; private set; }
        public irkI CenterCanvas { get; private set; }
        public irkI CenterSelection { get; private set; }
        public irkI MoveToOrigin { get; private set; }
        public irkI ResetView { get; private set; }
        public irkI Hidden { get; private set; }
        public irkI LimboObjects { get; private set; }
        public irkI WebLayout { get; private set; }
        public irkI PrintLayout { get; private set; }

        public irkI GridSettings { get; private set; }
        public irkI CreateGuides { get; private set; }
        public irkI DeleteAllGuides { get; private set; }
        public irkI GuideSettings { get; private set; }
        public irkI ObjectSnapSettings { get; private set; }

        /// <summary>
        /// The grid and guides menu: rulers, grid, guides and object snap, in four groups.
        /// </summary>
        private erkJ.MenuItem gridAndGuidesMenu;

        public erkJ.MenuItem Icwr() => gridAndGuidesMenu;

        /// <summary>
        /// The toolbar's options: whether it shows, its labels (shared by every window), its
        /// customizing and its layout.
        /// </summary>
        private irkI toolbarVisibility;
        private irkI showToolbar;
        private irkI toolbarLayout;

        public irkI Ecf5() => toolbarVisibility;
        public irkI JcfA() => showToolbar;
        public irkI ycf4() => toolbarLayout;

        private static irkI toolbarShowLabels;

        public static irkI bcfx() => toolbarShowLabels;

        /// <summary>
        /// The command of the geometry editor for each selected item.
        /// </summary>
        private static irkI eachSelectedItem;

        public static irkI mcw1() => eachSelectedItem;
    }
}
