/*
 * Builds a settings tab with six pages: general, grid, guides, object snap, masters and backup.
 * Each control change is written straight into the shared editor, backup or theme settings.
 * BuildContent creates the pages and places them in a paged layout in the same order as the title
 * array. CreateGridPage builds the grid, guides and object-snap pages in one pass, returning the
 * guides page through an out parameter and storing the object-snap table in a field. Most controls
 * get their current value from the settings before their handler is attached, and grid and guide
 * handlers walk every open document view to refresh its diagram editor.
 */
using Quaratia.Components.Form;
using Quaratia.Components.Form.Tabs;
using Quaratia.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AxColor = global::XrKJ.WrKo;
using AxSize = global::Geometry.Size2D;
using Thickness = global::Quaratia.Platform.Thickness;
using YStackLayout = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Main.Settings.Form.Tabs
{
    public class PreferencesTab : YSettingsFormTab
    {
        /// <summary>
        /// The titles are read once from the string table. The same strings label the pages and are
        /// the keys that SelectPage and OnPageChanged compare against, so a page is matched by its
        /// title text.
        /// </summary>
        public static readonly string BackupPageTitle = LocalText(131846);
        public static readonly string GeneralPageTitle = LocalText(131864);
        public static readonly string GridPageTitle = LocalText(131880);
        public static readonly string GuidesPageTitle = LocalText(131892);
        public static readonly string ObjectSnapPageTitle = LocalText(131908);
        public static readonly string MastersPageTitle = LocalText(33620);

        /// <summary>
        /// Assigned only in BuildContent, so SelectPage and OnPageChanged need BuildContent to have
        /// run first.
        /// </summary>
        private YPagedLayout pagedLayout;
        private YDropDown gridSizeComboBox;
        private YRadioButton gridLinesRadio;
        /// <summary>
        /// Color hosts are created empty while the layout is built, and each one later receives the
        /// host of the color picker that matches it.
        /// </summary>
        private YContentHost gridColorHost;
        private YCheckBox renderGuidesInBackCheckBox;
        private YCheckBox showGuideLocationsCheckBox;
        private YContentHost globalGuideColorHost;
        private YContentHost pageGuideColorHost;
        private YContentHost adaptiveGuideColorHost;
        private YContentHost printGuideColorHost;
        /// <summary>
        /// Holds the object-snap page, which CreateGridPage fills and BuildContent reads back from
        /// this field when it assembles the pages.
        /// </summary>
        private YTable objectSnapLayout;
        private YCheckBox snapToMarginsCheckBox;
        /// <summary>
        /// Table holding the horizontal and vertical margin steppers; it is enabled only while
        /// snap-to-margins is checked.
        /// </summary>
        private YTable marginsLayout;
        private YNumericStepper horizontalMarginStepper;
        private YNumericStepper verticalMarginStepper;
        private YContentHost objectSnapLineColorHost;
        /// <summary>
        /// Pickers are kept as fields so their changed handlers can read the brush color back.
        /// gridColorPicker edits either the dot color or the line color, depending on the current
        /// grid style.
        /// </summary>
        private YColorPicker gridColorPicker;
        private YColorPicker globalGuideColorPicker;
        private YColorPicker pageGuideColorPicker;
        private YColorPicker adaptiveGuideColorPicker;
        private YColorPicker printGuideColorPicker;
        private YColorPicker objectSnapLineColorPicker;
        private YCheckBox backupEnabledCheckBox;
        private YNumericStepper backupIntervalStepper;
        private YDropDown colorModeComboBox;

        /// <summary>
        /// The page argument is expected to be one of the static page titles above, since the
        /// layout uses those titles.
        /// </summary>
        public void SelectPage(string page)
        {
            pagedLayout.SelectPage(page);
        }

        private void OnPageChanged(object sender, EventArgs e)
        {
            // When the backup page becomes the selected page, focus moves to the interval stepper.
            // The match is a plain string comparison with BackupPageTitle.
            if (pagedLayout.GetSelectedPage() == BackupPageTitle)
            {
                backupIntervalStepper.Focus();
            }
        }

        private void BuildContent()
        {
            // CreateGridPage fills guidesPage through its out parameter and objectSnapLayout
            // through the field, so it must run before the pages list is assembled.
            YStackLayout guidesPage;
            YStackLayout gridPage = CreateGridPage(out guidesPage);
            YControl generalPage = CreateGeneralPage();
            YControl backupPage = CreateBackupPage();
            YControl mastersPage = CreateMastersPage();

            pagedLayout = new YPagedLayout(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Near);
            // Titles and pages are paired by position, so this array and the pages list below must
            // keep the same order, from general to backup.
            pagedLayout.SetPageTitles(new[] { GeneralPageTitle, GridPageTitle, GuidesPageTitle, ObjectSnapPageTitle, MastersPageTitle, BackupPageTitle });

            var pages = new List<YControl>();
            pages.Add(generalPage);
            pages.Add(gridPage);
            pages.Add(guidesPage);
            pages.Add(objectSnapLayout);
            pages.Add(mastersPage);
            pages.Add(backupPage);
            pagedLayout.Pages = pages;

            // The tab shows the paged layout only after every page has been added to it.
            Content = pagedLayout;
        }

        /// <summary>
        /// Builds three pages in one method. It returns the grid page, hands back the guides page
        /// through guidesPage and stores the object-snap page in objectSnapLayout. Controls are
        /// created first and nested innermost-first with AddControls; stored values are then loaded
        /// and the changed handlers attached.
        /// </summary>
        private YStackLayout CreateGridPage(out YStackLayout guidesPage)
        {
            var gridPage = new YStackLayout(true, 0d, true, null);
            gridPage.SetSpacing(SectionSpacing);
            gridPage.SetMargin(SectionPadding);

            var gridSizeRow = new YStackLayout(true, 0d, true, null);
            gridSizeRow.Vertical = false;

            var snapToGridCheckBox = CreateCheckBox(LocalText(130760));
            snapToGridCheckBox.Selected = EditorSettings.SnapToGrid;

            var gridSizeLabel = CreateLabel(LocalText(130788));

            gridSizeComboBox = new YDropDown();
            gridSizeComboBox.Width = 50d;
            gridSizeComboBox.SetFlat(true);
            // The preset grid sizes come from the string table. Because the drop-down is editable,
            // any typed text also reaches OnGridSizeChanged, which parses it.
            gridSizeComboBox.SetItems(new[] { LocalText(130808), LocalText(130816), LocalText(130824), LocalText(130832), LocalText(130840), LocalText(45340) });
            gridSizeComboBox.SetEditable(true);
            gridSizeComboBox.SetSelectAllOnFocus(true);
            gridSizeComboBox.SetCommitOnEnter(true);
            gridSizeComboBox.SetItemHeight(24d);
            gridSizeComboBox.SetMargin(new Thickness(5d, 0d, 5d, 0d));

            var gridSizeUnitLabel = CreateLabel(LocalText(100310));

            var gridStyleGroup = CreateGroupBox(LocalText(35428));

            var gridStyleStack = new YStackLayout(true, 0d, true, null);
            gridStyleStack.SetSpacing(SectionSpacing);

            var gridStylePanel = new YPanel();

            var gridStyleRadios = new YStackLayout(true, 0d, true, null);
            gridStyleRadios.SetSpacing(SectionSpacing);

            // Only the lines radio is kept as a field. OnGridStyleChanged treats every state where
            // it is not selected as the dots style.
            gridLinesRadio = new YRadioButton("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            gridLinesRadio.Text = LocalText(130848);

            var gridDotsRadio = new YRadioButton("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            gridDotsRadio.Text = LocalText(130860);
            // Dots starts selected here. Later in this method the lines radio is set from the
            // stored GridStyle.
            gridDotsRadio.Selected = true;

            var gridColorTable = new YTable();
            // One row and two columns: the color label beside its picker host.
            gridColorTable.SetRows(new[] { GridSizing.GridSize.Auto });
            gridColorTable.SetColumns(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            gridColorTable.SetSpacing(10d);

            var gridColorLabel = CreateLabel(LocalText(130888));
            gridColorHost = CreateColorHost();

            // The guides page is built inside this method and returned to the caller through the
            // out parameter.
            guidesPage = new YStackLayout(true, 0d, true, null);
            guidesPage.SetSpacing(SectionSpacing);
            guidesPage.SetMargin(SectionPadding);

            var snapToGuidesCheckBox = CreateCheckBox(LocalText(130906));
            snapToGuidesCheckBox.Selected = EditorSettings.SnapToGuides;

            renderGuidesInBackCheckBox = CreateCheckBox(LocalText(130938));
            showGuideLocationsCheckBox = CreateCheckBox(LocalText(130984));

            var guideColorGroup = CreateGroupBox(LocalText(35428));

            var guideColorStack = new YStackLayout(true, 0d, true, null);
            guideColorStack.SetSpacing(5d);

            var guideColorTable = new YTable();
            // Four rows of label and color host, one row per guide kind, filled in order below.
            guideColorTable.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            guideColorTable.SetColumns(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            guideColorTable.SetSpacing(10d);

            var globalGuideLabel = CreateLabel(LocalText(131048));
            globalGuideColorHost = CreateColorHost();
            var pageGuideLabel = CreateLabel(LocalText(131092));
            pageGuideColorHost = CreateColorHost();
            var adaptiveGuideLabel = CreateLabel(LocalText(131132));
            adaptiveGuideColorHost = CreateColorHost();
            var printGuideLabel = CreateLabel(LocalText(131194));
            printGuideColorHost = CreateColorHost();

            objectSnapLayout = new YTable();
            // Four auto rows in one star column, one row each for snap-to-objects,
            // snap-to-margins, the margins table and the snap-line color row.
            objectSnapLayout.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            objectSnapLayout.SetColumns(new[] { GridSizing.GridSize.Star });
            objectSnapLayout.SetSpacing(SectionSpacing);
            objectSnapLayout.SetMargin(SectionPadding);

            var snapToObjectsCheckBox = CreateCheckBox(LocalText(131236));
            snapToObjectsCheckBox.Selected = EditorSettings.SnapToObjects;

            snapToMarginsCheckBox = CreateCheckBox(LocalText(131270));

            marginsLayout = new YTable();
            marginsLayout.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            // Three columns per row: label, a fixed 45-wide stepper column, and unit label. The
            // six margin controls fill the two rows in reading order.
            marginsLayout.SetColumns(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fixed(45d, double.MinValue), GridSizing.GridSize.Auto });
            // Left indent places the margin steppers visually under the snap-to-margins checkbox.
            marginsLayout.SetMargin(new Thickness(13d, 0d, 0d, 0d));
            marginsLayout.SetRowSpacing(SectionSpacing);

            var horizontalMarginLabel = CreateLabel(LocalText(54752));

            horizontalMarginStepper = new YNumericStepper(true);
            horizontalMarginStepper.Width = 30d;
            horizontalMarginStepper.SetMargin(new Thickness(10d, 0d, 5d, 0d));

            var horizontalMarginUnitLabel = CreateLabel(LocalText(100310));
            var verticalMarginLabel = CreateLabel(LocalText(54772));

            verticalMarginStepper = new YNumericStepper(true);
            verticalMarginStepper.Width = 30d;
            verticalMarginStepper.SetMargin(new Thickness(10d, 0d, 5d, 0d));

            var verticalMarginUnitLabel = CreateLabel(LocalText(100310));

            var snapLineColorTable = new YTable();
            snapLineColorTable.SetRows(new[] { GridSizing.GridSize.Auto });
            snapLineColorTable.SetColumns(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
            snapLineColorTable.SetSpacing(10d);

            var snapLineColorLabel = CreateLabel(LocalText(131302));
            objectSnapLineColorHost = CreateColorHost();

            // Ties the margins table's enabled state to the checkbox. OnSnapToMarginsChanged,
            // attached next, keeps it in step whenever the checkbox changes.
            marginsLayout.SetEnabled(snapToMarginsCheckBox.Selected);
            snapToObjectsCheckBox.AddCheckedChanged(OnSnapToObjectsChanged);
            snapToMarginsCheckBox.AddCheckedChanged(OnSnapToMarginsChanged);

            // Containers are filled innermost first, so every table and stack already holds its
            // children before it is placed in its parent.
            snapLineColorTable.AddControls(new YControl[] { snapLineColorLabel, objectSnapLineColorHost });
            marginsLayout.AddControls(new YControl[] { horizontalMarginLabel, horizontalMarginStepper, horizontalMarginUnitLabel, verticalMarginLabel, verticalMarginStepper, verticalMarginUnitLabel });
            objectSnapLayout.AddControls(new YControl[] { snapToObjectsCheckBox, snapToMarginsCheckBox, marginsLayout, snapLineColorTable });
            // Eight controls fill the four rows of two columns as label and host pairs, in the
            // order global, page, adaptive and print.
            guideColorTable.AddControls(new YControl[] { globalGuideLabel, globalGuideColorHost, pageGuideLabel, pageGuideColorHost, adaptiveGuideLabel, adaptiveGuideColorHost, printGuideLabel, printGuideColorHost });
            guideColorStack.SetContent(guideColorTable, true);
            guideColorGroup.SetContent(guideColorStack, true);
            guidesPage.AddControls(new YControl[] { snapToGuidesCheckBox, renderGuidesInBackCheckBox, showGuideLocationsCheckBox, guideColorGroup });
            gridColorTable.AddControls(new YControl[] { gridColorLabel, gridColorHost });
            gridStyleRadios.AddControls(new YControl[] { gridLinesRadio, gridDotsRadio });
            gridStylePanel.SetContent(gridStyleRadios, true);
            gridStyleStack.AddControls(new YControl[] { gridStylePanel, gridColorTable });
            gridStyleGroup.SetContent(gridStyleStack, true);
            gridSizeRow.AddControls(new YControl[] { gridSizeLabel, gridSizeComboBox, gridSizeUnitLabel });
            gridPage.AddControls(new YControl[] { snapToGridCheckBox, gridSizeRow, gridStyleGroup });

            // The lines radio is set from the stored style before OnGridStyleChanged is attached.
            gridLinesRadio.Selected = GridStyle == Quaratia.Platform.GridStyle.Lines;
            gridLinesRadio.AddCheckedChanged(OnGridStyleChanged);

            // The picker starts with the dot color unless the stored style is Lines.
            // OnGridStyleChanged switches it the same way later.
            gridColorPicker = CreateColorPicker(GridStyle != Quaratia.Platform.GridStyle.Lines ? GridDotColor : GridLineColor);
            gridColorPicker.AddColorChanged(OnGridColorChanged);
            gridColorHost.Content = gridColorPicker.GetHost();

            // Shows the grid width as a whole number in invariant culture; a width of 12.0
            // displays as "12". The handler is attached afterwards.
            gridSizeComboBox.Text = UiText.From(((int)GridSize.Width).ToString(CultureInfo.InvariantCulture));
            gridSizeComboBox.AddTextChanged(OnGridSizeChanged);

            // Re-applies the stored snap-to-guides value just before attaching its handler.
            snapToGuidesCheckBox.Selected = EditorSettings.SnapToGuides;
            snapToGuidesCheckBox.AddCheckedChanged(OnSnapToGuidesChanged);

            renderGuidesInBackCheckBox.Selected = EditorSettings.RenderGuidesInBack;
            renderGuidesInBackCheckBox.AddCheckedChanged(OnRenderGuidesInBackChanged);

            showGuideLocationsCheckBox.Selected = EditorSettings.ShowGuideLocations;
            showGuideLocationsCheckBox.AddCheckedChanged(OnShowGuideLocationsChanged);

            // Each guide picker follows the same order: create it with the stored color, put its
            // host into the matching content host, then attach the handler.
            globalGuideColorPicker = CreateColorPicker(EditorSettings.GlobalGuideColor);
            globalGuideColorHost.Content = globalGuideColorPicker.GetHost();
            globalGuideColorPicker.AddColorChanged(OnGlobalGuideColorChanged);

            pageGuideColorPicker = CreateColorPicker(EditorSettings.PageGuideColor);
            pageGuideColorHost.Content = pageGuideColorPicker.GetHost();
            pageGuideColorPicker.AddColorChanged(OnPageGuideColorChanged);

            adaptiveGuideColorPicker = CreateColorPicker(EditorSettings.AdaptiveGuideColor);
            adaptiveGuideColorHost.Content = adaptiveGuideColorPicker.GetHost();
            adaptiveGuideColorPicker.AddColorChanged(OnAdaptiveGuideColorChanged);

            printGuideColorPicker = CreateColorPicker(EditorSettings.PrintGuideColor);
            printGuideColorHost.Content = printGuideColorPicker.GetHost();
            printGuideColorPicker.AddColorChanged(OnPrintGuideColorChanged);

            snapToGridCheckBox.AddCheckedChanged(OnSnapToGridChanged);

            // Loaded after its changed handler was attached earlier in this method.
            snapToMarginsCheckBox.Selected = EditorSettings.SnapToMargins;

            // Margin steppers start at the stored object-snap margins; their handlers copy edits
            // back to EditorSettings and ObjectSnapDefaults.
            horizontalMarginStepper.Value = EditorSettings.ObjectSnapMarginHorizontal;
            horizontalMarginStepper.AddValueChanged(OnHorizontalMarginChanged);

            verticalMarginStepper.Value = EditorSettings.ObjectSnapMarginVertical;
            verticalMarginStepper.AddValueChanged(OnVerticalMarginChanged);

            objectSnapLineColorPicker = CreateColorPicker(EditorSettings.ObjectSnapLineColor);
            objectSnapLineColorHost.Content = objectSnapLineColorPicker.GetHost();
            objectSnapLineColorPicker.AddColorChanged(OnObjectSnapLineColorChanged);

            return gridPage;
        }

        /// <summary>
        /// Stores the checkbox state in both EditorSettings and the SettingInfo for the SnapToGrid
        /// key. Snap-to-guides and snap-to-objects follow the same pattern.
        /// </summary>
        private void OnSnapToGridChanged(object sender, EventArgs e)
        {
            var checkBox = (YCheckBox)sender;
            SettingInfo info = SettingKeys.SnapToGrid.Info;
            bool selected = checkBox.Selected;
            EditorSettings.SnapToGrid = selected;
            info.Value = selected;
        }

        private void OnObjectSnapLineColorChanged(object sender, EventArgs e)
        {
            // Stores the snap-line color without refreshing any open view.
            EditorSettings.ObjectSnapLineColor = objectSnapLineColorPicker.GetBrush().Color;
        }

        private void OnVerticalMarginChanged(object sender, EventArgs e)
        {
            // Writes to EditorSettings first, then copies the stored value into
            // ObjectSnapDefaults, so the two keep the same margin.
            EditorSettings.ObjectSnapMarginVertical = verticalMarginStepper.Value;
            ObjectSnapDefaults.MarginVertical = EditorSettings.ObjectSnapMarginVertical;
        }

        private void OnHorizontalMarginChanged(object sender, EventArgs e)
        {
            // Same two-step write as the vertical margin, for the horizontal side.
            EditorSettings.ObjectSnapMarginHorizontal = horizontalMarginStepper.Value;
            ObjectSnapDefaults.MarginHorizontal = EditorSettings.ObjectSnapMarginHorizontal;
        }

        private void OnPrintGuideColorChanged(object sender, EventArgs e)
        {
            // Each guide color handler stores the picker's brush color, then RefreshGuides redraws
            // guides in every open document view.
            EditorSettings.PrintGuideColor = printGuideColorPicker.GetBrush().Color;
            RefreshGuides();
        }

        private void OnAdaptiveGuideColorChanged(object sender, EventArgs e)
        {
            EditorSettings.AdaptiveGuideColor = adaptiveGuideColorPicker.GetBrush().Color;
            RefreshGuides();
        }

        private void OnPageGuideColorChanged(object sender, EventArgs e)
        {
            EditorSettings.PageGuideColor = pageGuideColorPicker.GetBrush().Color;
            RefreshGuides();
        }

        private void OnGlobalGuideColorChanged(object sender, EventArgs e)
        {
            EditorSettings.GlobalGuideColor = globalGuideColorPicker.GetBrush().Color;
            RefreshGuides();
        }

        private void OnShowGuideLocationsChanged(object sender, EventArgs e)
        {
            // Visibility of guide locations is stored and then pushed to every open view through
            // RefreshGuides.
            EditorSettings.ShowGuideLocations = showGuideLocationsCheckBox.Selected;
            RefreshGuides();
        }

        private void OnSnapToGuidesChanged(object sender, EventArgs e)
        {
            var checkBox = (YCheckBox)sender;
            SettingInfo info = SettingKeys.SnapToGuides.Info;
            bool selected = checkBox.Selected;
            EditorSettings.SnapToGuides = selected;
            info.Value = selected;
        }

        private void OnRenderGuidesInBackChanged(object sender, EventArgs e)
        {
            // Changing the guide layering needs a guide refresh in every open view, just as a
            // guide color change does.
            EditorSettings.RenderGuidesInBack = renderGuidesInBackCheckBox.Selected;
            RefreshGuides();
        }

        private void OnGridSizeChanged(object sender, EventArgs e)
        {
            double size;
            double value;
            // Text is parsed with the current culture, as double.TryParse does without a provider.
            if (double.TryParse(gridSizeComboBox.Text, out value))
            {
                // Rounds half away from zero, raises the result to at least 5 and truncates it to
                // a whole number. "7.5" gives 8, "3" gives 5 and "-2" gives 5.
                size = (int)Math.Max(Quaratia.Platform.MathUtil.Round(value, 0, MidpointRounding.AwayFromZero), 5d);
            }
            else
            {
                // Unparseable text keeps the current width, so GridSize is still reassigned and
                // the grids are still refreshed.
                size = GridSize.Width;
            }
            // The grid is always square: width and height get the same size.
            GridSize = new AxSize(size, size);
        }

        private void OnSnapToObjectsChanged(object sender, EventArgs e)
        {
            var checkBox = (YCheckBox)sender;
            SettingInfo info = SettingKeys.SnapToObjects.Info;
            bool selected = checkBox.Selected;
            EditorSettings.SnapToObjects = selected;
            info.Value = selected;
        }

        private void OnSnapToMarginsChanged(object sender, EventArgs e)
        {
            EditorSettings.SnapToMargins = snapToMarginsCheckBox.Selected;
            // Besides storing the value, it sets the ObjectSnapDefaults flag and enables or
            // disables the margin steppers.
            ObjectSnapDefaults.MarginsEnabled = snapToMarginsCheckBox.Selected;
            marginsLayout.SetEnabled(snapToMarginsCheckBox.Selected);
        }

        /// <summary>
        /// These wrapper properties read from EditorSettings, and each setter calls RefreshGrids,
        /// so any assignment through them redraws the grid in every open view.
        /// </summary>
        private Quaratia.Platform.GridStyle GridStyle
        {
            get
            {
                return EditorSettings.GridStyle;
            }
            set
            {
                EditorSettings.GridStyle = value;
                RefreshGrids();
            }
        }

        private AxSize GridSize
        {
            get
            {
                return EditorSettings.GridSize;
            }
            set
            {
                EditorSettings.GridSize = value;
                RefreshGrids();
            }
        }

        private AxColor GridDotColor
        {
            get
            {
                return EditorSettings.GridDotColor;
            }
            set
            {
                EditorSettings.GridDotColor = value;
                RefreshGrids();
            }
        }

        private AxColor GridLineColor
        {
            get
            {
                return EditorSettings.GridLineColor;
            }
            set
            {
                EditorSettings.GridLineColor = value;
                RefreshGrids();
            }
        }

        private void OnGridStyleChanged(object sender, EventArgs e)
        {
            // The style is derived from the lines radio alone. The picker is then reset to the
            // color for the new style, read back through GridStyle after the assignment.
            GridStyle = gridLinesRadio.Selected ? Quaratia.Platform.GridStyle.Lines : Quaratia.Platform.GridStyle.Dots;
            gridColorPicker.SetBrush(new YSolidBrush(GridStyle != Quaratia.Platform.GridStyle.Lines ? GridDotColor : GridLineColor));
        }

        private void OnGridColorChanged(object sender, EventArgs e)
        {
            // The picker's color goes to the line color or the dot color, according to the current
            // style, so switching style never overwrites the other color.
            if (GridStyle == Quaratia.Platform.GridStyle.Lines)
            {
                GridLineColor = ((YColorPicker)sender).GetBrush().Color;
            }
            else
            {
                GridDotColor = ((YColorPicker)sender).GetBrush().Color;
            }
        }

        private void OnRefreshCanvases(object sender, EventArgs e)
        {
            // Invalidates the canvas of each open document view so it repaints.
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                document.GetCanvas().Invalidate();
            }
        }

        private void RefreshGrids()
        {
            // Each view's DiagramEditor is cast to DiagramEditorView before its grid is refreshed.
            // A view whose editor has another type makes the cast throw InvalidCastException.
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                ((DiagramEditorView)document.DiagramEditor).RefreshGrid();
            }
        }

        private void RefreshGuides()
        {
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                ((DiagramEditorView)document.DiagramEditor).RefreshGuides();
            }
        }

        /// <summary>
        /// Forwards to BackupSettings. Reading is public, while only this tab can write through the
        /// private setter.
        /// </summary>
        public bool BackupEnabled
        {
            get
            {
                return BackupSettings.IsEnabled();
            }
            private set
            {
                BackupSettings.SetEnabled(value);
            }
        }

        /// <summary>
        /// The interval is held in minutes, as the BackupSettings accessor names show.
        /// </summary>
        public int BackupInterval
        {
            get
            {
                return BackupSettings.GetIntervalMinutes();
            }
            private set
            {
                BackupSettings.SetIntervalMinutes(value);
            }
        }

        private YControl CreateBackupPage()
        {
            // Writes the current backup values back through the setters before the page is built.
            BackupEnabled = BackupSettings.IsEnabled();
            BackupInterval = BackupSettings.GetIntervalMinutes();

            var backupPage = new YStackLayout(true, 0d, true, null);
            backupPage.SetSpacing(SectionSpacing);
            backupPage.SetMargin(SectionPadding);

            var backupStack = new YStackLayout(true, 0d, true, null);
            backupStack.SetSpacing(SectionSpacing);

            backupEnabledCheckBox = CreateCheckBox(LocalText(131342));

            var intervalRow = new YStackLayout(true, 0d, true, null);
            intervalRow.Vertical = false;
            intervalRow.SetSpacing(5d);

            backupIntervalStepper = new YNumericStepper(true);
            // The stepper limits the interval to between 5 and 60.
            backupIntervalStepper.SetMinimum(5d);
            backupIntervalStepper.SetMaximum(60d);
            backupIntervalStepper.Width = 30d;

            // Stored values are applied before the handlers are attached.
            backupEnabledCheckBox.Selected = BackupEnabled;
            backupIntervalStepper.Value = BackupInterval;
            backupEnabledCheckBox.AddCheckedChanged(OnBackupEnabledChanged);
            backupIntervalStepper.AddValueChanged(OnBackupIntervalChanged);

            intervalRow.AddControls(new YControl[] { CreateLabel(LocalText(131374)), backupIntervalStepper, CreateLabel(LocalText(131408)) });
            backupStack.AddControls(new YControl[] { backupEnabledCheckBox, intervalRow });
            backupPage.SetContent(backupStack, true);

            return backupPage;
        }

        private YControl CreateMastersPage()
        {
            var mastersPage = new YStackLayout(true, 0d, true, null);
            mastersPage.SetSpacing(SectionSpacing);
            mastersPage.SetMargin(SectionPadding);

            // Single checkbox bound to EditorSettings.AutoNameMasters through
            // OnAutoNameMastersChanged.
            var autoNameMastersCheckBox = CreateCheckBox(LocalText(131418));
            autoNameMastersCheckBox.Selected = EditorSettings.AutoNameMasters;
            autoNameMastersCheckBox.AddCheckedChanged(OnAutoNameMastersChanged);

            mastersPage.AddControls(new YControl[] { autoNameMastersCheckBox });

            return mastersPage;
        }

        private void OnBackupIntervalChanged(object sender, EventArgs e)
        {
            // The stepper value is truncated to an int; 12.7 is stored as 12.
            BackupInterval = (int)backupIntervalStepper.Value;
        }

        private void OnBackupEnabledChanged(object sender, EventArgs e)
        {
            BackupEnabled = backupEnabledCheckBox.Selected;
        }

        private void OnColorModeChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected index is cast directly to UiColorMode, so the order of the drop-down
            // items must match the enum order. MarkChanged is called after the mode is applied.
            global::hOX.TOf.Current.YqwD((Quaratia.Platform.UiColorMode)colorModeComboBox.GetSelectedIndex(), true);
            MarkChanged(true, false);
        }

        private YControl CreateGeneralPage()
        {
            var generalPage = new YStackLayout(true, 0d, true, null);
            // Subtracts a thickness of (0, 0, 0, 2) from SectionPadding, so this page's margin
            // differs from the other pages' margins.
            generalPage.SetMargin(SectionPadding - new Thickness(0d, 0d, 0d, 2d));
            generalPage.SetSpacing(SectionSpacing);

            var documentWindowCheckBox = CreateCheckBox(LocalText(131516));
            documentWindowCheckBox.Selected = EditorSettings.DocumentWindowOption;
            documentWindowCheckBox.AddCheckedChanged(OnDocumentWindowOptionChanged);

            var canvasRenderCheckBox = CreateCheckBox(LocalText(131574));
            canvasRenderCheckBox.Selected = EditorSettings.CanvasRenderOption;

            var editorInteractionCheckBox = CreateCheckBox(LocalText(131622));
            editorInteractionCheckBox.Selected = EditorSettings.EditorInteractionOption;

            var panelsGroup = CreateGroupBox(LocalText(131672));

            var pagesPanelCheckBox = CreateCheckBox(LocalText(37086));
            // The panel checkboxes are indented by 10 inside their group box.
            pagesPanelCheckBox.SetMargin(new Thickness(10d, 0d, 0d, 0d));
            pagesPanelCheckBox.Selected = EditorSettings.PagesPanelOption;

            var mastersPanelCheckBox = CreateCheckBox(LocalText(33620));
            mastersPanelCheckBox.SetMargin(new Thickness(10d, 0d, 0d, 0d));
            mastersPanelCheckBox.Selected = EditorSettings.MastersPanelOption;

            var outlinePanelCheckBox = CreateCheckBox(LocalText(37546));
            outlinePanelCheckBox.SetMargin(new Thickness(10d, 0d, 0d, 0d));
            outlinePanelCheckBox.Selected = EditorSettings.OutlinePanelOption;

            var panelsStack = new YStackLayout(true, 0d, true, null);
            panelsStack.SetSpacing(SectionSpacing);
            panelsStack.AddControls(new YControl[] { pagesPanelCheckBox, mastersPanelCheckBox, outlinePanelCheckBox });
            panelsGroup.SetContent(panelsStack, true);

            var colorModeGroup = CreateGroupBox(LocalText(131736));

            colorModeComboBox = new YDropDown();
            colorModeComboBox.SetAllowTyping(false);
            colorModeComboBox.Width = 140d;
            colorModeComboBox.SetFlat(true);
            string[] colorModes;
            // The third color mode item is offered only when the platform reports support for a
            // system color mode, so the index range depends on the platform.
            if (!PlatformInfo.Information.SupportsSystemColorMode())
            {
                colorModes = new[] { LocalText(131760), LocalText(131784) };
            }
            else
            {
                colorModes = new[] { LocalText(131760), LocalText(131784), LocalText(131806) };
            }
            colorModeComboBox.SetItems(colorModes);
            // The stored mode, cast to int, picks the item, which again relies on items and enum
            // values sharing an order.
            colorModeComboBox.SetSelectedIndex((int)ThemeSettings.GetColorMode());
            colorModeComboBox.AddSelectionChanged(OnColorModeChanged);

            var colorModeHost = new YContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(Thickness));
            colorModeHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            colorModeHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            colorModeHost.Content = colorModeComboBox;
            colorModeGroup.SetContent(colorModeHost, true);

            canvasRenderCheckBox.AddCheckedChanged(OnCanvasRenderOptionChanged);
            editorInteractionCheckBox.AddCheckedChanged(OnEditorInteractionOptionChanged);
            pagesPanelCheckBox.AddCheckedChanged(OnPagesPanelOptionChanged);
            mastersPanelCheckBox.AddCheckedChanged(OnMastersPanelOptionChanged);
            outlinePanelCheckBox.AddCheckedChanged(OnOutlinePanelOptionChanged);

            generalPage.AddControls(new YControl[] { documentWindowCheckBox, canvasRenderCheckBox, editorInteractionCheckBox, panelsGroup, colorModeGroup });

            return generalPage;
        }

        private void OnDocumentWindowOptionChanged(object sender, EventArgs e)
        {
            var checkBox = (YCheckBox)sender;
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                document.ApplyDocumentWindowOption(checkBox.Selected);
            }
        }

        private void OnCanvasRenderOptionChanged(object sender, EventArgs e)
        {
            // Stores the option first, then asks every open diagram editor to refresh its
            // rendering.
            EditorSettings.CanvasRenderOption = ((YCheckBox)sender).Selected;
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                ((DiagramEditorView)document.DiagramEditor).RefreshRendering();
            }
        }

        private void OnEditorInteractionOptionChanged(object sender, EventArgs e)
        {
            // Passes the checkbox state to each open diagram editor; this handler writes nothing
            // to EditorSettings.
            bool selected = ((YCheckBox)sender).Selected;
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                ((DiagramEditorView)document.DiagramEditor).SetInteractionOption(selected);
            }
        }

        private void OnAutoNameMastersChanged(object sender, EventArgs e)
        {
            EditorSettings.AutoNameMasters = ((YCheckBox)sender).Selected;
        }

        private void OnPagesPanelOptionChanged(object sender, EventArgs e)
        {
            // Stores the option, then the first PagesPanel of each open view re-applies its
            // display setting. The masters and outline handlers below do the same with their own
            // panel types.
            EditorSettings.PagesPanelOption = ((YCheckBox)sender).Selected;
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                document.GetPanels().OfType<PagesPanel>().FirstOrDefault().ApplyDisplaySetting();
            }
        }

        private void OnMastersPanelOptionChanged(object sender, EventArgs e)
        {
            EditorSettings.MastersPanelOption = ((YCheckBox)sender).Selected;
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                document.GetPanels().OfType<MastersPanel>().FirstOrDefault().ApplyDisplaySetting();
            }
        }

        private void OnOutlinePanelOptionChanged(object sender, EventArgs e)
        {
            EditorSettings.OutlinePanelOption = ((YCheckBox)sender).Selected;
            foreach (DocumentView document in Workspace.GetInstance().GetDocumentViews())
            {
                document.GetPanels().OfType<OutlinePanel>().FirstOrDefault().ApplyDisplaySetting();
            }
        }

        /// <summary>
        /// Looks the id up in StringTable and passes the result through UiText.From.
        /// </summary>
        private static string LocalText(int id)
        {
            return UiText.From(StringTable.Get(id));
        }

        private static YLabel CreateLabel(string text)
        {
            // Labels are aligned near horizontally and centered vertically; the text is set after
            // construction.
            return new YLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) { Text = text };
        }

        private static YCheckBox CreateCheckBox(string text)
        {
            return new YCheckBox("", Quaratia.Platform.ControlSize.Regular, true, false, false, true) { Text = text };
        }

        private static YGroupBox CreateGroupBox(string text)
        {
            var groupBox = new YGroupBox { Text = text };
            // Every group box gets a top margin of GroupIndent.
            groupBox.SetMargin(new Thickness(0d, GroupIndent, 0d, 0d));
            return groupBox;
        }

        private static YContentHost CreateColorHost()
        {
            // The content fits the host in both directions, so a picker placed inside fills it.
            var host = new YContentHost(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(Thickness));
            host.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            host.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            return host;
        }

        private static YColorPicker CreateColorPicker(AxColor color)
        {
            // Each picker starts with a solid brush of the given color, and the handlers read that
            // color back through GetBrush().Color.
            var picker = new YColorPicker(new YSolidBrush(color), Images.pencil_with_knockout, Quaratia.Platform.ControlSize.Regular, false);
            picker.SetBorderColorKey(Quaratia.Constants.PName.BORDER_FILL);
            return picker;
        }
    }
}
