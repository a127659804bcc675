/*
 * Builds a three-tab preferences panel for the grid, guides and object snapping, and copies its
 * values out to a document and to settings objects. The grid values live in private fields:
 * ReadGridSettings fills them from the controls, and the color handlers swap between dot and line
 * colors depending on the selected style. The guide and snapping values are read straight from the
 * controls whenever they are needed. ANX4 writes everything in one pass, so InitializeComponent
 * must have built the controls before any accessor or ANX4 runs.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using TabView = hOq9.YOqs;
using CheckBox = HUwh.IUwm;
using RadioButton = AUwd.kUwt;
using ComboBox = Quaratia.Components.ComboBox;
using Label = nUd5.yUdP;
using PopupButton = hUl8.cUl4;
using GroupFrame = FUoH.WUo9;
using StackPanel = hOM0.wOMe;
using GridPanel = WUWq.GridDefinition;
using GridLength = iU02.GridSize;
using ColorHost = vUEa.oUEl;
using NumberBox = mUmu.NumericTextBox;
using UiElement = XOFN.YOFg;
using Thickness = BAW8.BoundingBox;
using SizeValue = global::Geometry.Size2D;
using ColorValue = KABK.fABu;
using ColorModel = UPw.ColorFillSelector;
using ColorFill = global::QuaratiaRP.QMc4;
using PreferencesPanelBase = CNUY.lNUB;

namespace INXR {
    /// <summary>
    /// Preferences panel whose Content becomes the tab view built in InitializeComponent.
    /// </summary>
    public class DNXC: PreferencesPanelBase {
        private TabView tabView;
        private CheckBox showGridCheckBox;
        private CheckBox snapToGridCheckBox;
        private ComboBox gridSizeComboBox;
        private RadioButton linesRadioButton;
        private ColorHost gridColorHost;
        private CheckBox showGlobalGuidesCheckBox;
        private CheckBox showPageGuidesCheckBox;
        private CheckBox showAdaptiveGuidesCheckBox;
        private CheckBox showPrintGuidesCheckBox;
        private CheckBox snapToGuidesCheckBox;
        private CheckBox lockGuidesCheckBox;
        private CheckBox renderGuidesInBackCheckBox;
        private CheckBox showGuideLocationsCheckBox;
        private ColorHost globalGuideColorHost;
        private ColorHost pageGuideColorHost;
        private ColorHost adaptiveGuideColorHost;
        private ColorHost printGuideColorHost;
        private CheckBox snapToObjectsCheckBox;
        private GridPanel objectSnapGrid;
        private CheckBox snapPaddingCheckBox;
        private GridPanel snapPaddingGrid;
        private NumberBox verticalPaddingBox;
        private NumberBox horizontalPaddingBox;
        private ColorHost objectSnapLineColorHost;
        /// <summary>
        /// Tab titles for the three pages. They are resolved in the static constructor, so they are
        /// ready before InitializeComponent passes them to the tab view.
        /// </summary>
        public static readonly string QNSc;
        public static readonly string LNSV;
        public static readonly string JNSI;
        /// <summary>
        /// Grid state is kept here rather than read from the controls. ReadGridSettings and
        /// GridColor_Changed write it, and ANX4 copies it to the document.
        /// </summary>
        private GridStyle gridStyle;
        private SizeValue gridSize;
        private ColorValue gridDotColor;
        private ColorValue gridLineColor;
        private bool showGrid;
        private bool snapToGrid;
        /// <summary>
        /// Color models read through H5L().Color by the color accessors below.
        /// </summary>
        private readonly ColorModel gridColor;
        private readonly ColorModel globalGuideColor;
        private readonly ColorModel pageGuideColor;
        private readonly ColorModel adaptiveGuideColor;
        private readonly ColorModel printGuideColor;
        private readonly ColorModel objectSnapLineColor;

        /// <summary>
        /// Creates every control first, then nests them bottom-up and assigns Content last.
        /// Children must be added to a container before that container is added to its own parent.
        /// </summary>
        private void InitializeComponent() {
            tabView = new TabView(double.MinValue, true, LayoutAlignment.Center);
            tabView.hOq7(new string[]{ QNSc, LNSV, JNSI });

            var gridPage = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            gridPage.IOM4(10d);
            gridPage.KO99(new Thickness(10d, 10d, 10d, 0d));
            showGridCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176972)) };
            snapToGridCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129874)) };
            var gridSizeRow = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null) { Vertical = false };
            var gridSizeLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129902)) };
            gridSizeComboBox = new ComboBox();
            gridSizeComboBox.Width = 50d;
            gridSizeComboBox.PONF(new string[]{ AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129922)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129930)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129938)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129946)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129954)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(44456)) });
            gridSizeComboBox.jOgI(true);
            gridSizeComboBox.zOgU(true);
            gridSizeComboBox.dOgv(true);
            gridSizeComboBox.EO9n(24d);
            gridSizeComboBox.KO99(new Thickness(5d, 0d, 5d, 0d));
            var gridSizeUnitLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)) };
            var gridStyleButton = new PopupButton() { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34646)) };
            var gridStylePanel = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            gridStylePanel.IOM4(5d);
            var gridStyleFrame = new GroupFrame();
            var gridStyleOptions = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            gridStyleOptions.IOM4(5d);
            linesRadioButton = new RadioButton("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129962)) };
            var dotsRadioButton = new RadioButton("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129974)), Selected = true };
            var gridColorGrid = new GridPanel();
            gridColorGrid.bUWD(new GridLength[]{ GridLength.VUWy });
            gridColorGrid.iUWR(new GridLength[]{ GridLength.VUWy, GridLength.VUWy });
            gridColorGrid.pUWp(10d);
            var gridColorLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130002)) };
            gridColorHost = new ColorHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };

            var guidesPage = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            guidesPage.IOM4(10d);
            guidesPage.KO99(new Thickness(10d, 10d, 10d, 0d));
            showGlobalGuidesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(176994)) };
            showPageGuidesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177034)) };
            showAdaptiveGuidesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177070)) };
            showPrintGuidesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177114)) };
            snapToGuidesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130020)) };
            lockGuidesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177152)) };
            renderGuidesInBackCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130052)) };
            showGuideLocationsCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130098)) };
            var guideColorsButton = new PopupButton() { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34646)) };
            var guideColorsPanel = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            guideColorsPanel.IOM4(5d);
            var guideColorsGrid = new GridPanel();
            guideColorsGrid.bUWD(new GridLength[]{ GridLength.VUWy, GridLength.VUWy, GridLength.VUWy, GridLength.VUWy });
            guideColorsGrid.iUWR(new GridLength[]{ GridLength.VUWy, GridLength.VUWy });
            guideColorsGrid.pUWp(10d);
            var globalGuideColorLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130162)) };
            globalGuideColorHost = new ColorHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };
            var pageGuideColorLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130206)) };
            pageGuideColorHost = new ColorHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };
            var adaptiveGuideColorLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177178)) };
            adaptiveGuideColorHost = new ColorHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };
            var printGuideColorLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130308)) };
            printGuideColorHost = new ColorHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };

            var objectSnapPage = new GridPanel();
            objectSnapPage.bUWD(new GridLength[]{ GridLength.VUWy, GridLength.VUWy });
            objectSnapPage.iUWR(new GridLength[]{ GridLength.PUWI });
            objectSnapPage.KO99(new Thickness(10d, 10d, 10d, 0d));
            objectSnapPage.pUWp(10d);
            snapToObjectsCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130350)) };
            objectSnapGrid = new GridPanel();
            objectSnapGrid.bUWD(new GridLength[]{ GridLength.VUWy, GridLength.VUWy, GridLength.VUWy });
            objectSnapGrid.iUWR(new GridLength[]{ GridLength.PUWI });
            objectSnapGrid.KO99(new Thickness(13d, 0d, 0d, 0d));
            objectSnapGrid.pUWp(10d);
            snapPaddingCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130384)) };
            snapPaddingGrid = new GridPanel();
            snapPaddingGrid.bUWD(new GridLength[]{ GridLength.VUWy, GridLength.VUWy });
            snapPaddingGrid.iUWR(new GridLength[]{ GridLength.VUWy, GridLength.Fixed(30d, double.MinValue), GridLength.VUWy });
            snapPaddingGrid.KO99(new Thickness(13d, 0d, 0d, 0d));
            snapPaddingGrid.pUWp(10d);
            var verticalPaddingLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54134)) };
            verticalPaddingBox = new NumberBox(true) { Width = 30d };
            var verticalPaddingUnitLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)) };
            var horizontalPaddingLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54154)) };
            horizontalPaddingBox = new NumberBox(true) { Width = 30d };
            var horizontalPaddingUnitLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744)) };
            var objectSnapColorGrid = new GridPanel();
            objectSnapColorGrid.bUWD(new GridLength[]{ GridLength.VUWy });
            objectSnapColorGrid.iUWR(new GridLength[]{ GridLength.VUWy, GridLength.VUWy });
            objectSnapColorGrid.pUWp(10d);
            var objectSnapColorLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130416)) };
            objectSnapLineColorHost = new ColorHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness)) { HorizontalAlignment = LayoutAlignment.Fit, VerticalAlignment = LayoutAlignment.Fit };

            var pages = new List<UiElement>();
            pages.Add(gridPage);
            pages.Add(guidesPage);
            pages.Add(objectSnapPage);
            tabView.Pages = pages;

            objectSnapGrid.nO94(snapToObjectsCheckBox.Selected);
            snapPaddingGrid.nO94(snapPaddingCheckBox.Selected);
            snapToObjectsCheckBox.uUtw(new System.EventHandler(SnapToObjectsCheckBox_CheckedChanged));
            snapPaddingCheckBox.uUtw(new System.EventHandler(SnapPaddingCheckBox_CheckedChanged));

            objectSnapColorGrid.WOFX(new UiElement[]{ objectSnapColorLabel, objectSnapLineColorHost });
            snapPaddingGrid.WOFX(new UiElement[]{ verticalPaddingLabel, verticalPaddingBox, verticalPaddingUnitLabel, horizontalPaddingLabel, horizontalPaddingBox, horizontalPaddingUnitLabel });
            objectSnapGrid.WOFX(new UiElement[]{ snapPaddingCheckBox, snapPaddingGrid, objectSnapColorGrid });
            objectSnapPage.WOFX(new UiElement[]{ snapToObjectsCheckBox, objectSnapGrid });
            guideColorsGrid.WOFX(new UiElement[]{ globalGuideColorLabel, globalGuideColorHost, pageGuideColorLabel, pageGuideColorHost, adaptiveGuideColorLabel, adaptiveGuideColorHost, printGuideColorLabel, printGuideColorHost });
            guideColorsPanel.vOFS(guideColorsGrid, true);
            guideColorsButton.vOFS(guideColorsPanel, true);
            guidesPage.WOFX(new UiElement[]{ showGlobalGuidesCheckBox, showPageGuidesCheckBox, showAdaptiveGuidesCheckBox, showPrintGuidesCheckBox, snapToGuidesCheckBox, lockGuidesCheckBox, renderGuidesInBackCheckBox, showGuideLocationsCheckBox, guideColorsButton });
            gridColorGrid.WOFX(new UiElement[]{ gridColorLabel, gridColorHost });
            gridStyleOptions.WOFX(new UiElement[]{ linesRadioButton, dotsRadioButton });
            gridStyleFrame.vOFS(gridStyleOptions, true);
            gridStylePanel.WOFX(new UiElement[]{ gridStyleFrame, gridColorGrid });
            gridStyleButton.vOFS(gridStylePanel, true);
            gridSizeRow.WOFX(new UiElement[]{ gridSizeLabel, gridSizeComboBox, gridSizeUnitLabel });
            gridPage.WOFX(new UiElement[]{ showGridCheckBox, snapToGridCheckBox, gridSizeRow, gridStyleButton });
            Content = tabView;
        }

        /// <summary>
        /// Re-applies the check box state to objectSnapGrid on every change, matching the call made
        /// once at build time.
        /// </summary>
        private void SnapToObjectsCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            objectSnapGrid.nO94(snapToObjectsCheckBox.Selected);
        }

        /// <summary>
        /// Same pattern for the padding grid, whose three columns are label, a fixed 30-wide cell
        /// for the 30-wide number box, and unit label.
        /// </summary>
        private void SnapPaddingCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            snapPaddingGrid.nO94(snapPaddingCheckBox.Selected);
        }

        /// <summary>
        /// Plain stores with no validation; ReadGridSettings is where the grid size gets clamped.
        /// </summary>
        private GridStyle Style {
            get {
                return gridStyle;
            }
            set {
                gridStyle = value;
            }
        }

        private SizeValue GridSize {
            get {
                return gridSize;
            }
            set {
                gridSize = value;
            }
        }

        private ColorValue GridDotColor {
            get {
                return gridDotColor;
            }
            set {
                gridDotColor = value;
            }
        }

        private ColorValue GridLineColor {
            get {
                return gridLineColor;
            }
            set {
                gridLineColor = value;
            }
        }

        private bool ShowGrid {
            get {
                return showGrid;
            }
            set {
                showGrid = value;
            }
        }

        private bool SnapToGrid {
            get {
                return snapToGrid;
            }
            set {
                snapToGrid = value;
            }
        }

        /// <summary>
        /// Each read goes to the check box itself, so ANX4 sees the current control state without a
        /// separate read step.
        /// </summary>
        private bool ShowGlobalGuides => showGlobalGuidesCheckBox.Selected;

        private bool ShowPageGuides => showPageGuidesCheckBox.Selected;

        private bool ShowAdaptiveGuides => showAdaptiveGuidesCheckBox.Selected;

        private bool ShowPrintGuides => showPrintGuidesCheckBox.Selected;

        private bool SnapToGuides => snapToGuidesCheckBox.Selected;

        private bool LockGuides => lockGuidesCheckBox.Selected;

        private bool ShowGuideLocations => showGuideLocationsCheckBox.Selected;

        private bool RenderGuidesInBack => renderGuidesInBackCheckBox.Selected;

        private ColorValue GlobalGuideColor => globalGuideColor.H5L().Color;

        private ColorValue PageGuideColor => pageGuideColor.H5L().Color;

        private ColorValue AdaptiveGuideColor => adaptiveGuideColor.H5L().Color;

        private ColorValue PrintGuideColor => printGuideColor.H5L().Color;

        private bool SnapToObjects => snapToObjectsCheckBox.Selected;

        private bool UseSnapPadding => snapPaddingCheckBox.Selected;

        private double VerticalPadding => verticalPaddingBox.Value;

        private double HorizontalPadding => horizontalPaddingBox.Value;

        private ColorValue ObjectSnapLineColor => objectSnapLineColor.H5L().Color;

        /// <summary>
        /// Returns Lines only when the lines radio is selected; any other state, including the dots
        /// radio selected at build time, yields Dots.
        /// </summary>
        private GridStyle SelectedGridStyle {
            get {
                if (linesRadioButton.Selected) {
                    return GridStyle.Lines;
                }
                return GridStyle.Dots;
            }
        }

        /// <summary>
        /// Pushes grid values from the fields, but guide, snap and color values straight from the
        /// controls and color models. Call ReadGridSettings first so the grid fields are current.
        /// </summary>
        public void ANX4(Lc1K.Mc1u document, rVnT.aVnH rulerAndGrid) {
            document.GridSize = GridSize;
            document.GridStyle = Style;
            document.GridDotColor = GridDotColor;
            document.GridLineColor = GridLineColor;
            OMn7.VMnk.ShowGrid.Info.Value = ShowGrid;
            OMn7.VMnk.SnapToGrid.Info.Value = SnapToGrid;
            OMn7.VMnk.ShowGlobalGuides.Info.Value = ShowGlobalGuides;
            OMn7.VMnk.ShowPageGuides.Info.Value = ShowPageGuides;
            OMn7.VMnk.ShowAdaptiveGuides.Info.Value = ShowAdaptiveGuides;
            OMn7.VMnk.ShowPrintGuides.Info.Value = ShowPrintGuides;
            OMn7.VMnk.ShowGuideLocations.Info.Value = ShowGuideLocations;
            OMn7.VMnk.SnapToGuides.Info.Value = SnapToGuides;
            OMn7.VMnk.LockGuides.Info.Value = LockGuides;
            OMn7.VMnk.RenderGuidesInBack.Info.Value = RenderGuidesInBack;
            document.ecH4(GlobalGuideColor);
            document.gcH2(PageGuideColor);
            document.AdaptiveGuideColor = AdaptiveGuideColor;
            document.PrintGuideColor = PrintGuideColor;
            OMn7.VMnk.SnapToObjects.Info.Value = SnapToObjects;
            document.rcTg(UseSnapPadding);
            Quaratia.Client.ClientSettings.ObjectSnapVerticalPadding = VerticalPadding;
            Quaratia.Client.ClientSettings.ObjectSnapHorizontalPadding = HorizontalPadding;
            // Reads the paddings back from ClientSettings right after writing them, so these two
            // copies match whatever ClientSettings now holds. Horizontal goes to Ly1D and vertical
            // to jy1C.
            wyy6.eyyR.Ly1D = Quaratia.Client.ClientSettings.ObjectSnapHorizontalPadding;
            wyy6.eyyR.jy1C = Quaratia.Client.ClientSettings.ObjectSnapVerticalPadding;
            Quaratia.Client.ClientSettings.ObjectSnapLineColor = ObjectSnapLineColor;
        }

        /// <summary>
        /// Shows the dot color unless the lines style is selected, in which case it shows the line
        /// color.
        /// </summary>
        private void UpdateGridColor(object sender, System.EventArgs e) {
            ColorValue color;
            if (SelectedGridStyle != GridStyle.Lines) {
                color = GridDotColor;
            } else {
                color = GridLineColor;
            }
            gridColor.b5F(new ColorFill(color));
        }

        /// <summary>
        /// Stores the picked color into whichever of the two colors the current style uses, so
        /// switching style keeps both. The sender must be a ColorModel or the cast throws.
        /// </summary>
        private void GridColor_Changed(object sender, System.EventArgs e) {
            if (SelectedGridStyle != GridStyle.Lines) {
                GridDotColor = ((ColorModel)sender).H5L().Color;
            } else {
                GridLineColor = ((ColorModel)sender).H5L().Color;
            }
        }

        /// <summary>
        /// Captures style, visibility and snapping from the controls, then derives a square grid
        /// size.
        /// </summary>
        private void ReadGridSettings(object sender, System.EventArgs e) {
            Style = SelectedGridStyle;
            ShowGrid = showGridCheckBox.Selected;
            SnapToGrid = snapToGridCheckBox.Selected;
            double size;
            // Parsed text is rounded half away from zero, raised to at least 5, then cast to int.
            // For example "7.5" becomes 8 and gives 8 by 8, while "3" becomes 5. Text that does
            // not parse keeps the current width, so the existing size is reused.
            if (double.TryParse(gridSizeComboBox.Text, out double parsed)) {
                size = (int)System.Math.Max(global::Utilities.Numerics.NumericExtensions.Round(parsed, 0, System.MidpointRounding.AwayFromZero), 5d);
            } else {
                size = GridSize.Width;
            }
            GridSize = new SizeValue(size, size);
        }

        /// <summary>
        /// Calls dLvA.DLvO.MTTr() before resolving the three tab titles.
        /// </summary>
        static DNXC() {
            dLvA.DLvO.MTTr();
            QNSc = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(130994));
            LNSV = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(131006));
            JNSI = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(131022));
        }
    }
}
