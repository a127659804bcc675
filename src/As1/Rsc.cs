/*
 * Builds a three-tab panel of grid, guide and snapping options, and copies the chosen values into
 * a settings object and into static option holders. BuildLayout creates every control first, then
 * nests them from the inside out into three pages and sets the tab host as Content. When gG5w
 * runs, guide flags and snap values are read from their controls and guide colors from color
 * holder objects. Grid style, visibility, snapping, size and colors come instead from backing
 * fields, which change only through their setters. Two checkbox handlers keep the nested snap
 * panels in step with the checkbox above each.
 */
using System;

namespace As1
{
    public class Rsc : mEc.hEL
    {
        /// <summary>
        /// Tab host whose titles come from the three static strings below; it becomes the panel's
        /// Content at the end of BuildLayout.
        /// </summary>
        private CwZ.OwB tabs;

        private LOj.XOw showGridCheckBox;
        private LOj.XOw snapToGridCheckBox;
        private wWE.mWT gridSizeCombo;
        private wOW.HO2 gridLinesRadio;
        private sO9.UIBase gridColorHost;

        private LOj.XOw showGlobalGuidesCheckBox;
        private LOj.XOw showPageGuidesCheckBox;
        private LOj.XOw showAdaptiveGuidesCheckBox;
        private LOj.XOw showPrintGuidesCheckBox;
        private LOj.XOw snapToGuidesCheckBox;
        private LOj.XOw lockGuidesCheckBox;
        private LOj.XOw renderGuidesInBackCheckBox;
        private LOj.XOw showGuideLocationsCheckBox;
        private sO9.UIBase globalGuideColorHost;
        private sO9.UIBase pageGuideColorHost;
        private sO9.UIBase adaptiveGuideColorHost;
        private sO9.UIBase printGuideColorHost;
        private LOj.XOw snapToObjectsCheckBox;
        private GridDefinitions.GridDefinition objectSnapPanel;
        private LOj.XOw snapLinesCheckBox;
        private GridDefinitions.GridDefinition snapDistancePanel;
        private Quaratia.NumericSpinBox snapDistanceNumeric;
        private Quaratia.NumericSpinBox snapMarginNumeric;
        private sO9.UIBase snapLineColorHost;
        /// <summary>
        /// The three tab titles, passed to the tab host in this order; the page list built later
        /// must follow the same order, so a reorder here needs a matching reorder there.
        /// </summary>
        public static readonly string BGyb = DfF.nf1.i2JE(fraD.xraI.qESJ(131880));
        public static readonly string HGyN = DfF.nf1.i2JE(fraD.xraI.qESJ(131892));
	    public static readonly string LGy0 = DfF.nf1.i2JE(fraD.xraI.qESJ(131908));

        /// <summary>
        /// Starts as Dots, which matches the dots radio being pre-selected in BuildLayout.
        /// </summary>
        private Quaratia.Platform.GridStyle gridStyle = Quaratia.Platform.GridStyle.Dots;
        /// <summary>
        /// Backing value for the grid size. It is changed only through SetGridSize, and is read
        /// back as the fallback width when the combo text does not parse.
        /// </summary>
        private xrnm.wrnp gridSize;
        private XrKJ.WrKo gridDotColor;
        private XrKJ.WrKo gridLineColor;
        /// <summary>
        /// Both flags start false and change only through their setters.
        /// </summary>
        private bool showGrid = false;
        private bool snapToGrid = false;
	    /// <summary>
	    /// Color holders. The four guide holders and the snap line holder are read through
	    /// rv2().Color in the getters below; gridColor is only written, by OnGridStyleChanged.
	    /// </summary>
	    private readonly gVO.rV7 gridColor = new gVO.rV7();
        private readonly gVO.rV7 globalGuideColor = new gVO.rV7();
        private readonly gVO.rV7 pageGuideColor = new gVO.rV7();
        private readonly gVO.rV7 adaptiveGuideColor = new gVO.rV7();
        private readonly gVO.rV7 printGuideColor = new gVO.rV7();
        private readonly gVO.rV7 snapLineColor = new gVO.rV7();

        /// <summary>
        /// Creates all controls first and assembles them only afterwards, from the innermost
        /// containers outward, so each container is filled before it is added to its parent.
        /// </summary>
        private void BuildLayout()
        {
		    tabs = new CwZ.OwB(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Center);
		    tabs.fY9P(new string[] { BGyb, HGyN, LGy0 });

		    // The grid page stacks its four children (two checkboxes, the size row and the options
		    // link) with the same spacing and margin arguments as the guides page.
		    var gridPage = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
		    gridPage.NYxC(10d);
		    gridPage.PYL2(new NrVy.prKz(10d, 10d, 10d, 0d));
		    showGridCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172514))
		    };
		    snapToGridCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130760))
		    };
		    // Setting Vertical to false makes this container lay out label, combo and unit label
		    // side by side rather than stacked.
		    var gridSizeRow = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null)
		    {
			    Vertical = false
		    };
		    var gridSizeLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130788))
		    };
		    gridSizeCombo = new wWE.mWT()
		    {
			    Width = 50.0
		    };
		    // Six preset size entries. OnGridSettingsChanged reads the combo's Text, so a typed
		    // value is handled the same way as a picked one.
		    gridSizeCombo.bYyf(new string[] {
			    DfF.nf1.i2JE(fraD.xraI.qESJ(130808)),
			    DfF.nf1.i2JE(fraD.xraI.qESJ(130816)),
			    DfF.nf1.i2JE(fraD.xraI.qESJ(130824)),
			    DfF.nf1.i2JE(fraD.xraI.qESJ(130832)),
			    DfF.nf1.i2JE(fraD.xraI.qESJ(130840)),
			    DfF.nf1.i2JE(fraD.xraI.qESJ(45340))
		    });
		    gridSizeCombo.IY5x(true);
		    gridSizeCombo.sY5U(true);
		    gridSizeCombo.sY5z(true);
		    gridSizeCombo.uYL4(24.0);
		    gridSizeCombo.PYL2(new NrVy.prKz(5d, 0d, 5d, 0d));
		    var gridSizeUnitLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100310))
		    };
		    // This link wraps gridOptionsPanel, attached near the end of this method, so the style
		    // radios and color row sit beneath it.
		    var gridOptionsLink = new hC1.YCc()
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(35428))
		    };
		    var gridOptionsPanel = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
		    gridOptionsPanel.NYxC(5d);
		    // Radio set that wraps the row holding both style radios. GetSelectedGridStyle checks
		    // only the lines radio.
		    var gridStyleFrame = new lCS.RadioButtonSet();
		    var gridStyleRow = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
		    gridStyleRow.NYxC(5d);
		    gridLinesRadio = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130848))
		    };
		    // Pre-selected so that the initial UI agrees with the Dots default of gridStyle.
		    var gridDotsRadio = new wOW.HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130860)),
			    Selected = true
		    };
		    // One row of two Fit cells: the color label followed by its color host.
		    var gridColorGrid = new GridDefinitions.GridDefinition();
		    gridColorGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
		    gridColorGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    gridColorGrid.eYjO(10d);
		    var gridColorLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130888))
		    };
		    gridColorHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz))
		    {
			    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
			    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
		    };

		    var guidesPage = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
		    guidesPage.NYxC(10d);
		    guidesPage.PYL2(new NrVy.prKz(10d, 10d, 10d, 0d));
		    showGlobalGuidesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172536))
		    };
		    showPageGuidesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172576))
		    };
		    showAdaptiveGuidesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172612))
		    };
		    showPrintGuidesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172656))
		    };
		    snapToGuidesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130906))
		    };
		    lockGuidesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172694))
		    };
		    renderGuidesInBackCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130938))
		    };
		    showGuideLocationsCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(130984))
		    };
		    var guidesOptionsLink = new hC1.YCc()
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(35428))
		    };
		    var guidesOptionsPanel = new cwp.AwM(true, 0d, true, (System.Collections.Generic.IEnumerable<Qw3.kwG>)null);
		    guidesOptionsPanel.NYxC(5d);
		    // Four Fit entries by two Fit entries, matching the eight children added later as four
		    // label/host pairs, in the order global, page, adaptive and print.
		    var guideColorsGrid = new GridDefinitions.GridDefinition();
		    guideColorsGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    guideColorsGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    guideColorsGrid.eYjO(10d);
		    var globalGuideColorLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131048))
		    };
		    globalGuideColorHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz))
		    {
			    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
			    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
		    };
		    var pageGuideColorLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131092))
		    };
		    pageGuideColorHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz))
		    {
			    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
			    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
		    };
		    var adaptiveGuideColorLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(172720))
		    };
		    adaptiveGuideColorHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz))
		    {
			    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
			    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
		    };
		    var printGuideColorLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131194))
		    };
		    printGuideColorHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz))
		    {
			    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
			    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
		    };

		    // The snap page uses two Fit entries by one Star entry, holding the snap-to-objects
		    // checkbox above objectSnapPanel.
		    var snapPage = new GridDefinitions.GridDefinition();
		    snapPage.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    snapPage.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
		    snapPage.PYL2(new NrVy.prKz(10d, 10d, 10d, 0d));
		    snapPage.eYjO(10d);
		    snapToObjectsCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131236))
		    };
		    // Panel of snap-lines options placed under snapToObjectsCheckBox. Its first margin
		    // value is 13 where the pages use 10.
		    objectSnapPanel = new GridDefinitions.GridDefinition();
		    objectSnapPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    objectSnapPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
		    objectSnapPanel.PYL2(new NrVy.prKz(13d, 0d, 0d, 0d));
		    objectSnapPanel.eYjO(10d);
		    snapLinesCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131270))
		    };
		    // Two entries by three, matching six children: two rows of label, spin box and unit
		    // label. The middle entry is fixed at 30, the same as each spin box Width.
		    snapDistancePanel = new GridDefinitions.GridDefinition();
		    snapDistancePanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    snapDistancePanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fixed(30d, double.MinValue), GridSizing.GridSize.Fit });
		    snapDistancePanel.PYL2(new NrVy.prKz(13d, 0d, 0d, 0d));
		    snapDistancePanel.eYjO(10d);
		    var snapDistanceLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(54752))
		    };
		    // Snap distance entry. Its Value is read directly by GetSnapDistance.
		    snapDistanceNumeric = new Quaratia.NumericSpinBox(true)
		    {
			    Width = 30d
		    };
		    var snapDistanceUnitLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100310))
		    };
		    var snapMarginLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(54772))
		    };
		    snapMarginNumeric = new Quaratia.NumericSpinBox(true)
		    {
			    Width = 30d
		    };
		    var snapMarginUnitLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100310))
		    };
		    var snapLineColorGrid = new GridDefinitions.GridDefinition();
		    snapLineColorGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
		    snapLineColorGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		    snapLineColorGrid.eYjO(10d);
		    var snapLineColorLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
		    {
			    Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131302))
		    };
		    snapLineColorHost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(NrVy.prKz))
		    {
			    HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
			    VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit
		    };

		    // Page order here must match the title order given to fY9P above (grid, guides, snap),
		    // or titles and pages would not pair up.
		    var pages = new System.Collections.Generic.List<Qw3.kwG>();
		    pages.Add(gridPage);
		    pages.Add(guidesPage);
		    pages.Add(snapPage);
		    tabs.Pages = pages;

		    // Pushes the current checkbox states to the panels once. The handlers subscribed next
		    // only react to later changes, so without these calls the panels could start out of
		    // step.
		    objectSnapPanel.VYLW(snapToObjectsCheckBox.Selected);
		    snapDistancePanel.VYLW(snapLinesCheckBox.Selected);
		    snapToObjectsCheckBox.eqvX(OnSnapToObjectsChanged);
		    snapLinesCheckBox.eqvX(OnSnapLinesChanged);

		    // Assembly from here on runs from the innermost containers outward: the color row and
		    // distance rows first, then objectSnapPanel, then the snap page.
		    snapLineColorGrid.LYU6(new Qw3.kwG[] { snapLineColorLabel, snapLineColorHost });
		    snapDistancePanel.LYU6(new Qw3.kwG[] { snapDistanceLabel, snapDistanceNumeric, snapDistanceUnitLabel, snapMarginLabel, snapMarginNumeric, snapMarginUnitLabel });
		    objectSnapPanel.LYU6(new Qw3.kwG[] { snapLinesCheckBox, snapDistancePanel, snapLineColorGrid });
		    snapPage.LYU6(new Qw3.kwG[] { snapToObjectsCheckBox, objectSnapPanel });

		    guideColorsGrid.LYU6(new Qw3.kwG[] {
			    globalGuideColorLabel, globalGuideColorHost,
			    pageGuideColorLabel, pageGuideColorHost,
			    adaptiveGuideColorLabel, adaptiveGuideColorHost,
			    printGuideColorLabel, printGuideColorHost
		    });
		    // The color grid goes inside the options panel, which is then attached to the link, as
		    // on the grid page below.
		    guidesOptionsPanel.lYUx(guideColorsGrid, true);
		    guidesOptionsLink.lYUx(guidesOptionsPanel, true);
		    guidesPage.LYU6(new Qw3.kwG[] {
			    showGlobalGuidesCheckBox,
			    showPageGuidesCheckBox,
			    showAdaptiveGuidesCheckBox,
			    showPrintGuidesCheckBox,
			    snapToGuidesCheckBox,
			    lockGuidesCheckBox,
			    renderGuidesInBackCheckBox,
			    showGuideLocationsCheckBox,
			    guidesOptionsLink
		    });

		    gridColorGrid.LYU6(new Qw3.kwG[] { gridColorLabel, gridColorHost });
		    gridStyleRow.LYU6(new Qw3.kwG[] { gridLinesRadio, gridDotsRadio });
		    gridStyleFrame.lYUx(gridStyleRow, true);
		    gridOptionsPanel.LYU6(new Qw3.kwG[] { gridStyleFrame, gridColorGrid });
		    gridOptionsLink.lYUx(gridOptionsPanel, true);
		    gridSizeRow.LYU6(new Qw3.kwG[] { gridSizeLabel, gridSizeCombo, gridSizeUnitLabel });
		    gridPage.LYU6(new Qw3.kwG[] { showGridCheckBox, snapToGridCheckBox, gridSizeRow, gridOptionsLink });

		    // Setting Content last means the tab host is attached only once every page is fully
		    // built.
		    Content = tabs;
	    }
        
        /// <summary>
        /// Passes the snap-lines checkbox state to snapDistancePanel through VYLW each time the
        /// checkbox changes.
        /// </summary>
        private void OnSnapLinesChanged(object sender, System.EventArgs e)
        {
            snapDistancePanel.VYLW(snapLinesCheckBox.Selected);
        }
        
        /// <summary>
        /// Passes the snap-to-objects checkbox state to objectSnapPanel through VYLW, in the same
        /// way as OnSnapLinesChanged.
        /// </summary>
        private void OnSnapToObjectsChanged(object sender, System.EventArgs e)
        {
            objectSnapPanel.VYLW(snapToObjectsCheckBox.Selected);
        }
        
        private Quaratia.Platform.GridStyle Style {
            get { return gridStyle; }
            set {
                gridStyle = value; }
        }
        /// <summary>
        /// Plain accessors over the backing fields. gG5w reads the grid values through them rather
        /// than from the grid controls.
        /// </summary>
        private xrnm.wrnp GetGridSize()
        {
            return gridSize;
        }
        private void SetGridSize(xrnm.wrnp value)
        {
            gridSize = value;
        }
        private XrKJ.WrKo GetGridDotColor() {
            return gridDotColor; }
        private void SetGridDotColor(XrKJ.WrKo value)
        {
            gridDotColor = value;
        }
        private XrKJ.WrKo GetGridLineColor() {
		    return gridLineColor; }
        private void SetGridLineColor(XrKJ.WrKo value) {
            gridLineColor = value; }
        private bool ShowGrid
        {
            get { return showGrid; }
            set { showGrid = value; }
        }
        private bool GetSnapToGrid()
        {
            return snapToGrid;
        }
        private void SetSnapToGrid(bool value)
        {
            snapToGrid = value;
        }

        /// <summary>
        /// These guide and snap getters read the controls' live state, so gG5w sees whatever is
        /// checked or typed at the moment it runs.
        /// </summary>
        private bool ShowGlobalGuides { get { return showGlobalGuidesCheckBox.Selected; } }
        private bool ShowPageGuides { get { return showPageGuidesCheckBox.Selected; } }
        private bool ShowAdaptiveGuides { get { return showAdaptiveGuidesCheckBox.Selected; } }
        private bool ShowPrintGuides { get { return showPrintGuidesCheckBox.Selected; } }
        private bool SnapToGuides { get { return snapToGuidesCheckBox.Selected; } }
        private bool LockGuides { get { return lockGuidesCheckBox.Selected; } }
        private bool ShowGuideLocations { get { return showGuideLocationsCheckBox.Selected; } }
        private bool RenderGuidesInBack { get { return renderGuidesInBackCheckBox.Selected; } }
        /// <summary>
        /// Guide colors come from the color holders' rv2().Color, not from the host controls.
        /// </summary>
        private XrKJ.WrKo GetGlobalGuideColor() { return globalGuideColor.rv2().Color; }
        private XrKJ.WrKo GetPageGuideColor() { return pageGuideColor.rv2().Color; }
        private XrKJ.WrKo GetAdaptiveGuideColor() { return adaptiveGuideColor.rv2().Color; }
        private XrKJ.WrKo GetPrintGuideColor() { return printGuideColor.rv2().Color; }
        private bool GetSnapToObjects() { return snapToObjectsCheckBox.Selected; }
        private bool GetShowSnapLines() { return snapLinesCheckBox.Selected; }
        private double GetSnapDistance() { return snapDistanceNumeric.Value;}
        private double GetSnapMargin() { return snapMarginNumeric.Value; }
        private XrKJ.WrKo ObjectSnapLineColor { get { return snapLineColor.rv2().Color; } }

        /// <summary>
        /// Returns Lines only when the lines radio is selected. Any other state, including neither
        /// radio selected, yields Dots.
        /// </summary>
        private Quaratia.Platform.GridStyle GetSelectedGridStyle() {
            if (gridLinesRadio.Selected)
                return Quaratia.Platform.GridStyle.Lines;
            return Quaratia.Platform.GridStyle.Dots;
        }
        
        /// <summary>
        /// Copies every option out in one pass. Grid size, style and colors go onto settings.
        /// Visibility, snapping and guide flags go into the static Wrkl.irkj option values. Snap
        /// distance and margin go to Gei.deX and are then mirrored to r9L.u9t.
        /// </summary>
        public void gG5w(sQP.HQ4 settings, doC.coO context)
        {
            // Grid values come from the backing fields, so they reflect the controls only after
            // OnGridSettingsChanged and OnGridColorChanged have copied them there.
            settings.GridSize = GetGridSize();
            settings.GridStyle = Style;
            settings.GridDotColor = GetGridDotColor();
            settings.GridLineColor = GetGridLineColor();
            Wrkl.irkj.ShowGrid.Info.Value = ShowGrid;
            Wrkl.irkj.SnapToGrid.Info.Value = GetSnapToGrid();
            Wrkl.irkj.ShowGlobalGuides.Info.Value = ShowGlobalGuides;
            Wrkl.irkj.ShowPageGuides.Info.Value = ShowPageGuides;
            Wrkl.irkj.ShowAdaptiveGuides.Info.Value = ShowAdaptiveGuides;
            Wrkl.irkj.ShowPrintGuides.Info.Value = ShowPrintGuides;
            Wrkl.irkj.ShowGuideLocations.Info.Value = ShowGuideLocations;
            Wrkl.irkj.SnapToGuides.Info.Value = SnapToGuides;
            Wrkl.irkj.LockGuides.Info.Value = LockGuides;
            Wrkl.irkj.RenderGuidesInBack.Info.Value = RenderGuidesInBack;
            settings.NGCc(GetGlobalGuideColor());
            settings.GGCe(GetPageGuideColor());
            settings.AdaptiveGuideColor = GetAdaptiveGuideColor();
            settings.PrintGuideColor = GetPrintGuideColor();
            Wrkl.irkj.SnapToObjects.Info.Value = GetSnapToObjects();
            settings.tGCi(GetShowSnapLines());
            // Gei.deX must be written before the next two lines, because r9L.u9t copies its values
            // back from it. Note the pairing: Hglb gets the margin (wEH) and JglN gets the
            // distance (BEw).
            Gei.deX.BEw = GetSnapDistance();
            Gei.deX.wEH = GetSnapMargin();
            r9L.u9t.Hglb = Gei.deX.wEH;
            r9L.u9t.JglN = Gei.deX.BEw;
            Gei.deX.ObjectSnapLineColor = ObjectSnapLineColor;
        }

        /// <summary>
        /// Loads the color of the selected style into gridColor. The line color is used when Lines
        /// is selected; otherwise the dot color is used.
        /// </summary>
        private void OnGridStyleChanged(object sender, System.EventArgs e)
        {
            gridColor.Rvg(new Mrn8.Xrna(GetSelectedGridStyle() == Quaratia.Platform.GridStyle.Lines ? GetGridLineColor() : GetGridDotColor()));
        }

        /// <summary>
        /// Stores the sender's color as the line color or the dot color, depending on which style
        /// radio is selected now, so each style keeps its own color. The sender is cast to gVO.rV7,
        /// so any other sender type throws InvalidCastException.
        /// </summary>
        private void OnGridColorChanged(object sender, System.EventArgs e)
        {
            if (GetSelectedGridStyle() == Quaratia.Platform.GridStyle.Lines)
                SetGridLineColor(((gVO.rV7)sender).rv2().Color);
            else
                SetGridDotColor(((gVO.rV7)sender).rv2().Color);
        }

        /// <summary>
        /// Copies style, show-grid and snap-to-grid from the controls into the backing fields, then
        /// derives a square grid size from the combo text.
        /// </summary>
        private void OnGridSettingsChanged(object sender, System.EventArgs e)
        {
            Style = GetSelectedGridStyle();
            ShowGrid = showGridCheckBox.Selected;
            SetSnapToGrid(snapToGridCheckBox.Selected);

            double d;
            int p;
            // A parsable entry is rounded to zero decimals with midpoints away from zero,
            // converted to int and raised to at least 5. For example, "3" becomes 5 and "12" stays
            // 12.
            if (double.TryParse(gridSizeCombo.Text, out var s))
            {
                p = (int)Math.Max(global::MathUtilities.MathExtensions.Round(s, 0, MidpointRounding.AwayFromZero), 5);
                d = p;
            } else
                d = GetGridSize().Width;
            SetGridSize(new xrnm.wrnp(d, d));
        }
    }
}
