/*
 * Builds the diagram preferences page, with six sub-pages (canvas, grid, guides, snapping,
 * masters, backup) shown one at a time through a PageSwitcher, and applies each change as soon as
 * the user makes it. BuildPages creates the sub-pages. CreateGridPage also builds the guides and
 * snapping pages, handing the guides page back through an out parameter and the snapping page
 * through the _snappingPage field. Most controls are seeded from DiagramSettings, BackupSettings
 * or ColorModePreference before their change handlers are attached. Handlers write the new value
 * to settings and then, where the change is visible, refresh grids, guides, overlays or command
 * state in every document open in Workspace.Instance().
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Localization;
using Quaratia.Model;
using Quaratia.Platform;
using Quaratia.Platform.Diagram;
using Quaratia.Platform.GraphicsExtentions;
using Quaratia.Platform.UserInterface.Controls;
using Quaratia.Services;
using V0H;
using AxColor = global::XrKJ.WrKo;
using StackPanel = global::Quaratia.Platform.StackPanel;
using Icons = global::t7O.c77;
using AlignmentBox = global::sO9.UIBase;

namespace Quaratia.UI.Forms.PreferencesForm.GenericPages.Diagram
{
	/// <summary>
	/// Preferences page control for diagram editing; all controls are created in code and held in
	/// fields only when a handler or a later step needs to reach them again.
	/// </summary>
	public class DiagramPageControl : PlatformPageControl
	{
		public static readonly string BackupPageName;
		public static readonly string CanvasPageName;
		public static readonly string GridPageName;
		public static readonly string GuidesPageName;
		public static readonly string SnappingPageName;
		public static readonly string MastersPageName;

		/// <summary>
		/// Stays null until BuildPages runs, so SelectPage and OnPageShown must only be called
		/// after the pages are built.
		/// </summary>
		private PageSwitcher _pageSwitcher;
		private ComboBox _gridSizeComboBox;
		private CheckBox _gridLinesRadio;
		private AlignmentBox _gridColorHost;
		private CheckBox _renderGuidesInBackCheckBox;
		private CheckBox _showGuideLocationsCheckBox;
		private AlignmentBox _globalGuideColorHost;
		private AlignmentBox _pageGuideColorHost;
		private AlignmentBox _adaptiveGuideColorHost;
		private AlignmentBox _printGuideColorHost;
		/// <summary>
		/// Kept as a field because CreateGridPage builds it but BuildPages is the one that adds it
		/// to the page list.
		/// </summary>
		private ContainerTable _snappingPage;
		private CheckBox _snapToMarginCheckBox;
		private ContainerTable _snapMarginTable;
		private NumericBox _horizontalMarginBox;
		private NumericBox _verticalMarginBox;
		private AlignmentBox _objectSnapLineColorHost;
		/// <summary>
		/// One picker serves both grid styles: it shows and edits the dot colour in Intersections
		/// mode and the line colour in Lines mode, and OnGridStyleChanged swaps its fill when the
		/// style changes.
		/// </summary>
		private ColorPickerButton _gridColorPicker;
		private ColorPickerButton _globalGuideColorPicker;
		private ColorPickerButton _pageGuideColorPicker;
		private ColorPickerButton _adaptiveGuideColorPicker;
		private ColorPickerButton _printGuideColorPicker;
		private ColorPickerButton _objectSnapLineColorPicker;
		private CheckBox _backupEnabledCheckBox;
		private NumericBox _backupIntervalBox;
		private ComboBox _colorModeComboBox;

		/// <summary>
		/// Delegates to the switcher, so pageName should be one of the static page names registered
		/// in BuildPages.
		/// </summary>
		public void SelectPage(string pageName)
		{
			_pageSwitcher.SelectPage(pageName);
		}

		/// <summary>
		/// Moves keyboard focus to the interval box only when the backup page is the one shown; for
		/// every other page focus is left as it was.
		/// </summary>
		private void OnPageShown(object? sender, EventArgs e)
		{
			if (_pageSwitcher.GetSelectedPageName() == BackupPageName)
			{
				_backupIntervalBox.Focus();
			}
		}

		/// <summary>
		/// CreateGridPage must run before the page list is assembled, because it is the call that
		/// fills _snappingPage; if the order were reversed, a null entry would be added in the
		/// snapping slot.
		/// </summary>
		private void BuildPages()
		{
			var gridPage = CreateGridPage(out var guidesPage);
			var canvasPage = CreateCanvasPage();
			var backupPage = CreateBackupPage();
			var mastersPage = CreateMastersPage();

			_pageSwitcher = new PageSwitcher(double.MinValue, true, LayoutAlignment.Near);
			// The names here and the controls added below are listed in the same order, canvas
			// first and backup last, so any new page must be inserted at the same position in both
			// lists.
			_pageSwitcher.SetPageNames(new[] { CanvasPageName, GridPageName, GuidesPageName, SnappingPageName, MastersPageName, BackupPageName });

			var pages = new List<PlatformControl>();
			pages.Add(canvasPage);
			pages.Add(gridPage);
			pages.Add(guidesPage);
			pages.Add(_snappingPage);
			pages.Add(mastersPage);
			pages.Add(backupPage);
			_pageSwitcher.Pages = pages;
			Content = _pageSwitcher;
		}

		/// <summary>
		/// Builds all controls for three pages in one pass: first the grid, guides and snapping
		/// controls, then the layout tree, then seeding from settings and handler wiring. Returns
		/// the grid page and sets the guides page through the out parameter.
		/// </summary>
		private StackPanel CreateGridPage(out StackPanel guidesPage)
		{
			//grid page
			var gridPage = new StackPanel(true, 0d, true, null);
			gridPage.SetSpacing(Spacing);
			gridPage.SetMargin(PagePadding);

			var gridSizeRow = new StackPanel(true, 0d, true, null) { Vertical = false };

			// Snap-to-grid is seeded here but gets its handler only near the end of the method, so
			// seeding does not write back to settings.
			var snapToGrid = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131110)),
			};
			snapToGrid.Selected = DiagramSettings.SnapToGrid;

			var gridSizeLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131138)),
			};

			// The preset list gives quick choices, while numeric-only input and commit-on-Enter
			// let the user type any size, which OnGridSizeTextChanged then rounds and clamps.
			_gridSizeComboBox = new ComboBox { Width = 50d };
			_gridSizeComboBox.SetAutoComplete(true);
			_gridSizeComboBox.SetItems(new[]
			{
				Localizer.Translate(StringTable.Get(131158)),
				Localizer.Translate(StringTable.Get(131166)),
				Localizer.Translate(StringTable.Get(131174)),
				Localizer.Translate(StringTable.Get(131182)),
				Localizer.Translate(StringTable.Get(131190)),
				Localizer.Translate(StringTable.Get(45704)),
			});
			_gridSizeComboBox.SetNumericOnly(true);
			_gridSizeComboBox.SetSelectOnFocus(true);
			_gridSizeComboBox.SetCommitOnEnter(true);
			_gridSizeComboBox.SetDropDownItemHeight(24d);
			_gridSizeComboBox.SetMargin(new Thickness(5d, 0d, 5d, 0d));

			var gridSizeUnit = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(100660)),
			};

			var gridAppearanceGroup = new GroupBox { Text = Localizer.Translate(StringTable.Get(35792)) };
			gridAppearanceGroup.SetMargin(new Thickness(0d, GroupTopMargin, 0d, 0d));

			var gridAppearancePanel = new StackPanel(true, 0d, true, null);
			gridAppearancePanel.SetSpacing(Spacing);

			// The two grid style check boxes sit inside this group, which gives them radio-button
			// behaviour; only _gridLinesRadio has a handler, and its state alone decides the
			// style.
			var gridStyleRadioGroup = new RadioGroup();

			var gridStylePanel = new StackPanel(true, 0d, true, null);
			gridStylePanel.SetSpacing(Spacing);

			_gridLinesRadio = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131198)),
			};

			// Starts selected; the real style is applied later by seeding _gridLinesRadio from
			// GridStyle.
			var gridIntersectionsRadio = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131210)),
				Selected = true,
			};

			var gridColorTable = new ContainerTable();
			gridColorTable.SetRows(new[] { CellSize.Auto });
			gridColorTable.SetColumns(new[] { CellSize.Auto, CellSize.Auto });
			gridColorTable.SetSpacing(10d);

			var gridColorLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131238)),
			};

			// Empty host that later receives the grid colour picker's control; the picker is
			// created only after the grid style is known, because its first fill depends on that
			// style.
			_gridColorHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit,
			};

			//guides page
			guidesPage = new StackPanel(true, 0d, true, null);
			guidesPage.SetSpacing(Spacing);
			guidesPage.SetMargin(PagePadding);

			var snapToGuides = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131256)),
			};
			snapToGuides.Selected = DiagramSettings.SnapToGuides;

			_renderGuidesInBackCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131288)),
			};

			_showGuideLocationsCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131334)),
			};

			var guideColorsGroup = new GroupBox { Text = Localizer.Translate(StringTable.Get(35792)) };
			guideColorsGroup.SetMargin(new Thickness(0d, GroupTopMargin, 0d, 0d));

			var guideColorsPanel = new StackPanel(true, 0d, true, null);
			guideColorsPanel.SetSpacing(5d);

			var guideColorsTable = new ContainerTable();
			guideColorsTable.SetRows(new[] { CellSize.Auto, CellSize.Auto, CellSize.Auto, CellSize.Auto });
			guideColorsTable.SetColumns(new[] { CellSize.Auto, CellSize.Auto });
			guideColorsTable.SetSpacing(10d);

			var globalGuideColorLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131398)),
			};

			_globalGuideColorHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit,
			};

			var pageGuideColorLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131442)),
			};

			_pageGuideColorHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit,
			};

			var adaptiveGuideColorLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131482)),
			};

			_adaptiveGuideColorHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit,
			};

			var printGuideColorLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131544)),
			};

			_printGuideColorHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit,
			};

			//snapping page
			_snappingPage = new ContainerTable();
			_snappingPage.SetRows(new[] { CellSize.Auto, CellSize.Auto, CellSize.Auto, CellSize.Auto });
			_snappingPage.SetColumns(new[] { CellSize.Star });
			_snappingPage.SetSpacing(Spacing);
			_snappingPage.SetMargin(PagePadding);

			var snapToObjects = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131586)),
			};
			snapToObjects.Selected = DiagramSettings.SnapToObjects;

			_snapToMarginCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131620)),
			};

			// Two rows of label, number box and unit (horizontal then vertical), with the middle
			// column fixed at 45 so both number boxes line up; the 13-unit left margin indents the
			// rows under the snap-to-margin check box.
			_snapMarginTable = new ContainerTable();
			_snapMarginTable.SetRows(new[] { CellSize.Auto, CellSize.Auto });
			_snapMarginTable.SetColumns(new[] { CellSize.Auto, CellSize.Fixed(45d, double.MinValue), CellSize.Auto });
			_snapMarginTable.SetMargin(new Thickness(13d, 0d, 0d, 0d));
			_snapMarginTable.SetColumnSpacing(Spacing);

			var horizontalMarginLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(55116)),
			};

			_horizontalMarginBox = new NumericBox(true) { Width = 30d };
			_horizontalMarginBox.SetMargin(new Thickness(10d, 0d, 5d, 0d));

			var horizontalMarginUnit = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(100660)),
			};

			var verticalMarginLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(55136)),
			};

			_verticalMarginBox = new NumericBox(true) { Width = 30d };
			_verticalMarginBox.SetMargin(new Thickness(10d, 0d, 5d, 0d));

			var verticalMarginUnit = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(100660)),
			};

			var objectSnapLineColorTable = new ContainerTable();
			objectSnapLineColorTable.SetRows(new[] { CellSize.Auto });
			objectSnapLineColorTable.SetColumns(new[] { CellSize.Auto, CellSize.Auto });
			objectSnapLineColorTable.SetSpacing(10d);

			var objectSnapLineColorLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131652)),
			};

			_objectSnapLineColorHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit,
			};

			// Enables or disables the margin rows to match the check box; OnSnapToMarginChanged
			// keeps them in step after any later change.
			_snapMarginTable.SetEnabled(_snapToMarginCheckBox.Selected);
			snapToObjects.AddCheckedChangedHandler(new EventHandler(OnSnapToObjectsChanged));
			_snapToMarginCheckBox.AddCheckedChangedHandler(new EventHandler(OnSnapToMarginChanged));

			//layout
			objectSnapLineColorTable.AddRange(new PlatformControl[] { objectSnapLineColorLabel, _objectSnapLineColorHost });
			_snapMarginTable.AddRange(new PlatformControl[] { horizontalMarginLabel, _horizontalMarginBox, horizontalMarginUnit, verticalMarginLabel, _verticalMarginBox, verticalMarginUnit });
			_snappingPage.AddRange(new PlatformControl[] { snapToObjects, _snapToMarginCheckBox, _snapMarginTable, objectSnapLineColorTable });
			guideColorsTable.AddRange(new PlatformControl[]
			{
				globalGuideColorLabel, _globalGuideColorHost,
				pageGuideColorLabel, _pageGuideColorHost,
				adaptiveGuideColorLabel, _adaptiveGuideColorHost,
				printGuideColorLabel, _printGuideColorHost
			});
			guideColorsPanel.Add(guideColorsTable, true);
			guideColorsGroup.Add(guideColorsPanel, true);
			guidesPage.AddRange(new PlatformControl[] { snapToGuides, _renderGuidesInBackCheckBox, _showGuideLocationsCheckBox, guideColorsGroup });
			gridColorTable.AddRange(new PlatformControl[] { gridColorLabel, _gridColorHost });
			gridStylePanel.AddRange(new PlatformControl[] { _gridLinesRadio, gridIntersectionsRadio });
			gridStyleRadioGroup.Add(gridStylePanel, true);
			gridAppearancePanel.AddRange(new PlatformControl[] { gridStyleRadioGroup, gridColorTable });
			gridAppearanceGroup.Add(gridAppearancePanel, true);
			gridSizeRow.AddRange(new PlatformControl[] { gridSizeLabel, _gridSizeComboBox, gridSizeUnit });
			gridPage.AddRange(new PlatformControl[] { snapToGrid, gridSizeRow, gridAppearanceGroup });

			//grid values and events
			_gridLinesRadio.Selected = GridStyle == GridStyle.Lines;
			_gridLinesRadio.AddCheckedChangedHandler(new EventHandler(OnGridStyleChanged));

			// Picks the dot colour unless the style is Lines, in line with how OnGridColorChanged
			// routes edits back.
			_gridColorPicker = new ColorPickerButton(new SolidFill(GridStyle != GridStyle.Lines ? GridDotColor : GridLineColor), Icons.pencil_with_knockout, ControlSize.Regular, false);
			_gridColorPicker.SetPropertyName(PName.BORDER_FILL);
			_gridColorPicker.AddFillChangedHandler(new EventHandler(OnGridColorChanged));
			_gridColorHost.Content = _gridColorPicker.GetControl();

			// The width is cast to int and written in invariant culture, so a stored size such as
			// 10.0 shows as "10".
			_gridSizeComboBox.Text = Localizer.Translate(((int)GridSize.Width).ToString(CultureInfo.InvariantCulture));
			_gridSizeComboBox.AddTextChangedHandler(new EventHandler(OnGridSizeTextChanged));

			//guide values and events
			snapToGuides.Selected = DiagramSettings.SnapToGuides;
			snapToGuides.AddCheckedChangedHandler(new EventHandler(OnSnapToGuidesChanged));

			_renderGuidesInBackCheckBox.Selected = DiagramSettings.RenderGuidesInBack;
			_renderGuidesInBackCheckBox.AddCheckedChangedHandler(new EventHandler(OnRenderGuidesInBackChanged));

			_showGuideLocationsCheckBox.Selected = DiagramSettings.ShowGuideLocations;
			_showGuideLocationsCheckBox.AddCheckedChangedHandler(new EventHandler(OnShowGuideLocationsChanged));

			_globalGuideColorPicker = new ColorPickerButton(new SolidFill(DiagramSettings.GlobalGuideColor), Icons.pencil_with_knockout, ControlSize.Regular, false);
			_globalGuideColorPicker.SetPropertyName(PName.BORDER_FILL);
			_globalGuideColorHost.Content = _globalGuideColorPicker.GetControl();
			_globalGuideColorPicker.AddFillChangedHandler(new EventHandler(OnGlobalGuideColorChanged));

			_pageGuideColorPicker = new ColorPickerButton(new SolidFill(DiagramSettings.PageGuideColor), Icons.pencil_with_knockout, ControlSize.Regular, false);
			_pageGuideColorPicker.SetPropertyName(PName.BORDER_FILL);
			_pageGuideColorHost.Content = _pageGuideColorPicker.GetControl();
			_pageGuideColorPicker.AddFillChangedHandler(new EventHandler(OnPageGuideColorChanged));

			_adaptiveGuideColorPicker = new ColorPickerButton(new SolidFill(DiagramSettings.AdaptiveGuideColor), Icons.pencil_with_knockout, ControlSize.Regular, false);
			_adaptiveGuideColorPicker.SetPropertyName(PName.BORDER_FILL);
			_adaptiveGuideColorHost.Content = _adaptiveGuideColorPicker.GetControl();
			_adaptiveGuideColorPicker.AddFillChangedHandler(new EventHandler(OnAdaptiveGuideColorChanged));

			_printGuideColorPicker = new ColorPickerButton(new SolidFill(DiagramSettings.PrintGuideColor), Icons.pencil_with_knockout, ControlSize.Regular, false);
			_printGuideColorPicker.SetPropertyName(PName.BORDER_FILL);
			_printGuideColorHost.Content = _printGuideColorPicker.GetControl();
			_printGuideColorPicker.AddFillChangedHandler(new EventHandler(OnPrintGuideColorChanged));

			snapToGrid.AddCheckedChangedHandler(new EventHandler(OnSnapToGridChanged));

			//snapping values and events
			_snapToMarginCheckBox.Selected = DiagramSettings.SnapToMargin;

			// Values are assigned before the value-changed handlers are added, so seeding does not
			// copy them into SnapSettings.
			_horizontalMarginBox.Value = DiagramSettings.HorizontalSnapMargin;
			_horizontalMarginBox.AddValueChangedHandler(new EventHandler(OnHorizontalMarginChanged));

			_verticalMarginBox.Value = DiagramSettings.VerticalSnapMargin;
			_verticalMarginBox.AddValueChangedHandler(new EventHandler(OnVerticalMarginChanged));

			_objectSnapLineColorPicker = new ColorPickerButton(new SolidFill(DiagramSettings.ObjectSnapLineColor), Icons.pencil_with_knockout, ControlSize.Regular, false);
			_objectSnapLineColorPicker.SetPropertyName(PName.BORDER_FILL);
			_objectSnapLineColorHost.Content = _objectSnapLineColorPicker.GetControl();
			_objectSnapLineColorPicker.AddFillChangedHandler(new EventHandler(OnObjectSnapLineColorChanged));

			return gridPage;
		}

		/// <summary>
		/// Updates both the stored setting and the view command's Info.Value, so the matching menu
		/// or toolbar toggle shows the same state. The cast needs the sender to be a CheckBox.
		/// </summary>
		private void OnSnapToGridChanged(object? sender, EventArgs e)
		{
			var checkBox = (CheckBox)sender;
			var info = ViewCommands.SnapToGrid.Info;
			bool selected = checkBox.Selected;
			DiagramSettings.SnapToGrid = selected;
			info.Value = selected;
		}

		/// <summary>
		/// Takes only the Color of the picker's fill; the fill type is not stored.
		/// </summary>
		private void OnObjectSnapLineColorChanged(object? sender, EventArgs e)
		{
			DiagramSettings.ObjectSnapLineColor = _objectSnapLineColorPicker.GetFill().Color;
		}

		/// <summary>
		/// DiagramSettings is written first and SnapSettings is then copied from it, so both hold
		/// the same value even if the setting's setter adjusts what it stores.
		/// </summary>
		private void OnVerticalMarginChanged(object? sender, EventArgs e)
		{
			DiagramSettings.VerticalSnapMargin = _verticalMarginBox.Value;
			SnapSettings.VerticalMargin = DiagramSettings.VerticalSnapMargin;
		}

		/// <summary>
		/// Same two-step update as the vertical margin, writing the settings value first and then
		/// copying it into SnapSettings.HorizontalMargin.
		/// </summary>
		private void OnHorizontalMarginChanged(object? sender, EventArgs e)
		{
			DiagramSettings.HorizontalSnapMargin = _horizontalMarginBox.Value;
			SnapSettings.HorizontalMargin = DiagramSettings.HorizontalSnapMargin;
		}

		/// <summary>
		/// Each guide colour handler stores the picked colour and then redraws the guides in all
		/// open editors so the new colour appears at once.
		/// </summary>
		private void OnPrintGuideColorChanged(object? sender, EventArgs e)
		{
			DiagramSettings.PrintGuideColor = _printGuideColorPicker.GetFill().Color;
			RefreshGuides();
		}

		private void OnAdaptiveGuideColorChanged(object? sender, EventArgs e)
		{
			DiagramSettings.AdaptiveGuideColor = _adaptiveGuideColorPicker.GetFill().Color;
			RefreshGuides();
		}

		private void OnPageGuideColorChanged(object? sender, EventArgs e)
		{
			DiagramSettings.PageGuideColor = _pageGuideColorPicker.GetFill().Color;
			RefreshGuides();
		}

		private void OnGlobalGuideColorChanged(object? sender, EventArgs e)
		{
			DiagramSettings.GlobalGuideColor = _globalGuideColorPicker.GetFill().Color;
			RefreshGuides();
		}

		/// <summary>
		/// Guide-location display is stored and then redrawn, like the guide colour options.
		/// </summary>
		private void OnShowGuideLocationsChanged(object? sender, EventArgs e)
		{
			DiagramSettings.ShowGuideLocations = _showGuideLocationsCheckBox.Selected;
			RefreshGuides();
		}

		/// <summary>
		/// Same pattern as snap-to-grid: the setting and the SnapToGuides command's Info.Value are
		/// both set from the sender's state.
		/// </summary>
		private void OnSnapToGuidesChanged(object? sender, EventArgs e)
		{
			var checkBox = (CheckBox)sender;
			var info = ViewCommands.SnapToGuides.Info;
			bool selected = checkBox.Selected;
			DiagramSettings.SnapToGuides = selected;
			info.Value = selected;
		}

		/// <summary>
		/// Drawing order of guides is a render-time choice, so a guide refresh is enough for it to
		/// take effect.
		/// </summary>
		private void OnRenderGuidesInBackChanged(object? sender, EventArgs e)
		{
			DiagramSettings.RenderGuidesInBack = _renderGuidesInBackCheckBox.Selected;
			RefreshGuides();
		}

		/// <summary>
		/// Text that cannot be parsed (parsing uses the current culture) leaves the size at the
		/// current width. Parsed text is rounded half away from zero and held to at least 5.
		/// Examples: "7.5" becomes 8, "3" becomes 5, "abc" keeps the existing size.
		/// </summary>
		private void OnGridSizeTextChanged(object? sender, EventArgs e)
		{
			double size;
			if (!double.TryParse(_gridSizeComboBox.Text, out double value))
			{
				size = GridSize.Width;
			}
			else
			{
				size = (int)Math.Max(MathUtil.Round(value, 0, MidpointRounding.AwayFromZero), 5d);
			}
			// The grid is always square; the setter stores the size and refreshes the grids of all
			// open documents.
			GridSize = new SizeD(size, size);
		}

		/// <summary>
		/// Mirrors the state into DiagramSettings and the SnapToObjects command's Info.Value.
		/// </summary>
		private void OnSnapToObjectsChanged(object? sender, EventArgs e)
		{
			var checkBox = (CheckBox)sender;
			var info = ViewCommands.SnapToObjects.Info;
			bool selected = checkBox.Selected;
			DiagramSettings.SnapToObjects = selected;
			info.Value = selected;
		}

		/// <summary>
		/// Stores the flag in both DiagramSettings and SnapSettings, then enables or disables the
		/// margin rows so they can only be edited while snapping to the margin is on.
		/// </summary>
		private void OnSnapToMarginChanged(object? sender, EventArgs e)
		{
			DiagramSettings.SnapToMargin = _snapToMarginCheckBox.Selected;
			SnapSettings.SnapToMargin = _snapToMarginCheckBox.Selected;
			_snapMarginTable.SetEnabled(_snapToMarginCheckBox.Selected);
		}

		/// <summary>
		/// Wrappers over DiagramSettings whose setters also redraw the grid in every open document,
		/// so each assignment here has an immediate visible effect.
		/// </summary>
		private GridStyle GridStyle
		{
			get
			{
				return DiagramSettings.GridStyle;
			}
			set
			{
				DiagramSettings.GridStyle = value;
				RefreshGrids();
			}
		}

		private SizeD GridSize
		{
			get
			{
				return DiagramSettings.GridSize;
			}
			set
			{
				DiagramSettings.GridSize = value;
				RefreshGrids();
			}
		}

		private AxColor GridDotColor
		{
			get
			{
				return DiagramSettings.GridDotColor;
			}
			set
			{
				DiagramSettings.GridDotColor = value;
				RefreshGrids();
			}
		}

		private AxColor GridLineColor
		{
			get
			{
				return DiagramSettings.GridLineColor;
			}
			set
			{
				DiagramSettings.GridLineColor = value;
				RefreshGrids();
			}
		}

		/// <summary>
		/// The style is updated before the picker's fill is reset, because the ternary reads the
		/// new GridStyle to choose between dot and line colour.
		/// </summary>
		private void OnGridStyleChanged(object? sender, EventArgs e)
		{
			GridStyle = _gridLinesRadio.Selected ? GridStyle.Lines : GridStyle.Intersections;
			_gridColorPicker.SetFill(new SolidFill(GridStyle != GridStyle.Lines ? GridDotColor : GridLineColor));
		}

		/// <summary>
		/// Routes the picked colour by the current style: Lines stores it as the line colour, any
		/// other style stores it as the dot colour. The sender must be the ColorPickerButton.
		/// </summary>
		private void OnGridColorChanged(object? sender, EventArgs e)
		{
			if (GridStyle != GridStyle.Lines)
			{
				GridDotColor = ((ColorPickerButton)sender).GetFill().Color;
			}
			else
			{
				GridLineColor = ((ColorPickerButton)sender).GetFill().Color;
			}
		}

		private void OnRefreshDocuments(object? sender, EventArgs e)
		{
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				document.GetCanvas().Refresh();
			}
		}

		/// <summary>
		/// Casts each document's DiagramEditor to DiagramEditorControl, so every open document is
		/// expected to have an editor of that type.
		/// </summary>
		private void RefreshGrids()
		{
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				((DiagramEditorControl)document.DiagramEditor).RefreshGrid();
			}
		}

		/// <summary>
		/// Same loop as RefreshGrids, calling RefreshGuides on each open document's editor.
		/// </summary>
		private void RefreshGuides()
		{
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				((DiagramEditorControl)document.DiagramEditor).RefreshGuides();
			}
		}

		/// <summary>
		/// Reads and writes BackupSettings directly, with no cached copy, so the value is always
		/// current; only this class can set it.
		/// </summary>
		public bool BackupEnabled
		{
			get
			{
				return BackupSettings.GetEnabled();
			}
			private set
			{
				BackupSettings.SetEnabled(value);
			}
		}

		public int BackupInterval
		{
			get
			{
				return BackupSettings.GetInterval();
			}
			private set
			{
				BackupSettings.SetInterval(value);
			}
		}

		/// <summary>
		/// The interval box is limited to 5 to 60 and is seeded from BackupSettings before either
		/// handler is attached. The page shows the enable check box above one row of prefix label,
		/// number box and suffix label.
		/// </summary>
		private PlatformControl CreateBackupPage()
		{
			BackupEnabled = BackupSettings.GetEnabled();
			BackupInterval = BackupSettings.GetInterval();

			var backupPage = new StackPanel(true, 0d, true, null);
			backupPage.SetSpacing(Spacing);
			backupPage.SetMargin(PagePadding);

			var backupPanel = new StackPanel(true, 0d, true, null);
			backupPanel.SetSpacing(Spacing);

			_backupEnabledCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131692)),
			};

			var intervalRow = new StackPanel(true, 0d, true, null) { Vertical = false };
			intervalRow.SetSpacing(5d);

			// The minimum and maximum are set before Value is assigned, so the seeded interval
			// falls within the 5 to 60 limits.
			_backupIntervalBox = new NumericBox(true);
			_backupIntervalBox.SetMinimum(5d);
			_backupIntervalBox.SetMaximum(60d);
			_backupIntervalBox.Width = 30d;

			_backupEnabledCheckBox.Selected = BackupEnabled;
			_backupIntervalBox.Value = BackupInterval;
			_backupEnabledCheckBox.AddCheckedChangedHandler(new EventHandler(OnBackupEnabledChanged));
			_backupIntervalBox.AddValueChangedHandler(new EventHandler(OnBackupIntervalChanged));

			var intervalPrefix = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131724)),
			};

			var intervalSuffix = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = Localizer.Translate(StringTable.Get(131758)),
			};

			intervalRow.AddRange(new PlatformControl[] { intervalPrefix, _backupIntervalBox, intervalSuffix });
			backupPanel.AddRange(new PlatformControl[] { _backupEnabledCheckBox, intervalRow });
			backupPage.Add(backupPanel, true);
			return backupPage;
		}

		private PlatformControl CreateMastersPage()
		{
			var mastersPage = new StackPanel(true, 0d, true, null);
			mastersPage.SetSpacing(Spacing);
			mastersPage.SetMargin(PagePadding);

			var autoNameMasters = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131768)),
				Selected = DiagramSettings.AutoNameMasters,
			};
			autoNameMasters.AddCheckedChangedHandler(new EventHandler(OnAutoNameMastersChanged));

			mastersPage.AddRange(new PlatformControl[] { autoNameMasters });
			return mastersPage;
		}

		/// <summary>
		/// The box value is cast to int, which drops any fraction; for example 12.7 is stored as
		/// 12.
		/// </summary>
		private void OnBackupIntervalChanged(object? sender, EventArgs e)
		{
			BackupInterval = (int)_backupIntervalBox.Value;
		}

		private void OnBackupEnabledChanged(object? sender, EventArgs e)
		{
			BackupEnabled = _backupEnabledCheckBox.Selected;
		}

		/// <summary>
		/// The selected index is cast to UiColorMode, so the combo items must stay in the same
		/// order as that enum's values. After it is applied, Rebuild(true, false) is called.
		/// </summary>
		private void OnColorModeChanged(object? sender, SelectionChangedEventArgs e)
		{
			global::hOX.TOf.Current.YqwD((UiColorMode)_colorModeComboBox.GetSelectedIndex(), true);
			Rebuild(true, false);
		}

		/// <summary>
		/// Builds the canvas options, the badge group and the appearance group. Only the
		/// page-boundary box gets its handler right away; the others are wired just before the page
		/// is returned, after all are seeded.
		/// </summary>
		private PlatformControl CreateCanvasPage()
		{
			var canvasPage = new StackPanel(true, 0d, true, null);
			// Uses the shared padding with 2 units removed at the bottom.
			canvasPage.SetMargin(PagePadding - new Thickness(0d, 0d, 0d, 2d));
			canvasPage.SetSpacing(Spacing);

			var showPageBoundaries = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131866)),
			};
			showPageBoundaries.Selected = DiagramSettings.ShowPageBoundaries;
			showPageBoundaries.AddCheckedChangedHandler(new EventHandler(OnShowPageBoundariesChanged));

			var showHiddenWidgets = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131924)),
				Selected = DiagramSettings.ShowHiddenWidgets,
			};

			var highlightSelection = new CheckBox("", ControlSize.Regular, true, false, false, true)
			{
				Text = Localizer.Translate(StringTable.Get(131972)),
				Selected = DiagramSettings.HighlightSelection,
			};

			var badgesGroup = new GroupBox { Text = Localizer.Translate(StringTable.Get(132022)) };
			badgesGroup.SetMargin(new Thickness(0d, GroupTopMargin, 0d, 0d));

			var showNoteBadges = new CheckBox("", ControlSize.Regular, true, false, false, true);
			showNoteBadges.SetMargin(new Thickness(10d, 0d, 0d, 0d));
			showNoteBadges.Text = Localizer.Translate(StringTable.Get(37450));
			showNoteBadges.Selected = DiagramSettings.ShowNoteBadges;

			var showInteractionBadges = new CheckBox("", ControlSize.Regular, true, false, false, true);
			showInteractionBadges.SetMargin(new Thickness(10d, 0d, 0d, 0d));
			showInteractionBadges.Text = Localizer.Translate(StringTable.Get(33984));
			showInteractionBadges.Selected = DiagramSettings.ShowInteractionBadges;

			var showReferenceBadges = new CheckBox("", ControlSize.Regular, true, false, false, true);
			showReferenceBadges.SetMargin(new Thickness(10d, 0d, 0d, 0d));
			showReferenceBadges.Text = Localizer.Translate(StringTable.Get(37910));
			showReferenceBadges.Selected = DiagramSettings.ShowReferenceBadges;

			var badgesPanel = new StackPanel(true, 0d, true, null);
			badgesPanel.SetSpacing(Spacing);
			badgesPanel.AddRange(new PlatformControl[] { showNoteBadges, showInteractionBadges, showReferenceBadges });
			badgesGroup.Add(badgesPanel, true);

			var appearanceGroup = new GroupBox { Text = Localizer.Translate(StringTable.Get(132086)) };
			appearanceGroup.SetMargin(new Thickness(0d, GroupTopMargin, 0d, 0d));

			_colorModeComboBox = new ComboBox();
			_colorModeComboBox.SetEditable(false);
			_colorModeComboBox.Width = 140d;
			_colorModeComboBox.SetAutoComplete(true);
			string[] colorModes;
			// Where the system colour mode is supported, a third entry is added after the two
			// fixed ones; the index mapping used by OnColorModeChanged depends on this order.
			if (!SystemInfo.Information.SupportsSystemColorMode())
			{
				colorModes = new[] { Localizer.Translate(StringTable.Get(132110)), Localizer.Translate(StringTable.Get(132134)) };
			}
			else
			{
				colorModes = new[] { Localizer.Translate(StringTable.Get(132110)), Localizer.Translate(StringTable.Get(132134)), Localizer.Translate(StringTable.Get(132156)) };
			}
			_colorModeComboBox.SetItems(colorModes);
			// The stored preference is cast to an int index, which works because the items follow
			// the preference's value order.
			_colorModeComboBox.SetSelectedIndex((int)ColorModePreference.Get());
			_colorModeComboBox.AddSelectionChangedHandler(new EventHandler<SelectionChangedEventArgs>(OnColorModeChanged));

			var colorModeHost = new AlignmentBox(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
			{
				VerticalAlignment = LayoutAlignment.FitCenter,
				HorizontalAlignment = LayoutAlignment.Fit,
				Content = _colorModeComboBox,
			};
			appearanceGroup.Add(colorModeHost, true);

			showHiddenWidgets.AddCheckedChangedHandler(new EventHandler(OnShowHiddenWidgetsChanged));
			highlightSelection.AddCheckedChangedHandler(new EventHandler(OnHighlightSelectionChanged));
			showNoteBadges.AddCheckedChangedHandler(new EventHandler(OnShowNoteBadgesChanged));
			showInteractionBadges.AddCheckedChangedHandler(new EventHandler(OnShowInteractionBadgesChanged));
			showReferenceBadges.AddCheckedChangedHandler(new EventHandler(OnShowReferenceBadgesChanged));

			canvasPage.AddRange(new PlatformControl[] { showPageBoundaries, showHiddenWidgets, highlightSelection, badgesGroup, appearanceGroup });
			return canvasPage;
		}

		/// <summary>
		/// Applies the choice directly to each open document through SetShowPageBoundaries.
		/// </summary>
		private void OnShowPageBoundariesChanged(object? sender, EventArgs e)
		{
			var checkBox = (CheckBox)sender;
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				document.SetShowPageBoundaries(checkBox.Selected);
			}
		}

		/// <summary>
		/// Stores the flag, then asks each open editor to redraw its hidden widgets.
		/// </summary>
		private void OnShowHiddenWidgetsChanged(object? sender, EventArgs e)
		{
			DiagramSettings.ShowHiddenWidgets = ((CheckBox)sender).Selected;
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				((DiagramEditorControl)document.DiagramEditor).RefreshHiddenWidgets();
			}
		}

		/// <summary>
		/// Pushes the state to each open editor through SetHighlightSelection.
		/// </summary>
		private void OnHighlightSelectionChanged(object? sender, EventArgs e)
		{
			bool selected = ((CheckBox)sender).Selected;
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				((DiagramEditorControl)document.DiagramEditor).SetHighlightSelection(selected);
			}
		}

		/// <summary>
		/// Only the setting is stored; no open document is refreshed.
		/// </summary>
		private void OnAutoNameMastersChanged(object? sender, EventArgs e)
		{
			DiagramSettings.AutoNameMasters = ((CheckBox)sender).Selected;
		}

		/// <summary>
		/// Each badge handler stores its flag and then refreshes the first overlay of the matching
		/// layer type in every open document, so a document is expected to hold such a layer.
		/// </summary>
		private void OnShowNoteBadgesChanged(object? sender, EventArgs e)
		{
			DiagramSettings.ShowNoteBadges = ((CheckBox)sender).Selected;
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				document.GetOverlays().OfType<NoteBadgeLayer>().FirstOrDefault().Refresh();
			}
		}

		private void OnShowInteractionBadgesChanged(object? sender, EventArgs e)
		{
			DiagramSettings.ShowInteractionBadges = ((CheckBox)sender).Selected;
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				document.GetOverlays().OfType<InteractionBadgeLayer>().FirstOrDefault().Refresh();
			}
		}

		private void OnShowReferenceBadgesChanged(object? sender, EventArgs e)
		{
			DiagramSettings.ShowReferenceBadges = ((CheckBox)sender).Selected;
			foreach (Document document in Workspace.Instance().GetOpenDocuments())
			{
				document.GetOverlays().OfType<ReferenceBadgeLayer>().FirstOrDefault().Refresh();
			}
		}
	}
}
