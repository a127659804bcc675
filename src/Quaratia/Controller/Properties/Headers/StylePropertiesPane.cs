/*
 * Builds the header sections of the style properties pane: alignment toggles, padding fields, a
 * base-style picker, a fill colour with an image-fill popup, and outer and inner shadow editors.
 * The instance Create methods make the controls and bind them by writing entries into the
 * toggleGroupProperties, controlProperties and controlValues maps. The static Build methods only
 * arrange controls they are given; they take those controls as object and cast them to Element or
 * string. A few methods also store controls in fields (imagePreview, imagePreviewControl,
 * imageFillButton, fjxL) that the click and change handlers later read.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Resources;
using Quaratia.Localization;
using AxColor = global::XrKJ.WrKo;
using ClickEventArgs = global::C20.a2t;
using Size = global::Geometry.Size2D;
using IconButton = global::sWC.MWO;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;
using Theme = global::Quaratia.RP.Core.Theme;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Controller.Properties.Headers
{
  public partial class StylePropertiesPane : PropertiesPaneBase
  {
	/// <summary>
	/// Puts a horizontal and a vertical toggle group in one non-vertical row with 11 units between
	/// them and a 15-unit bottom margin. Each group is keyed to its alignment property before its
	/// buttons are added.
	/// </summary>
	private PaneSection CreateAlignmentSection()
	{
		PaneSection section = new PaneSection(Localizer.Translate(StringTable.Get(63400)), StringTable.Get(63422), false, false, -1d, false);
		StackPanel row = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		row.Vertical = false;
		row.Height = PropertiesPaneBase.RowHeight;
		row.SetSpacing(11d);
		row.SetMargin(new Thickness(0d, 0d, 0d, 15d));
		ToggleButtonGroup horizontalGroup = new ToggleButtonGroup(true, Array.Empty<IconButton>());
		PropertiesPaneBase.StyleToggleGroup(horizontalGroup);
		// The map entry keys this group to HORIZONTAL_ALIGNMENT; the vertical group gets its own
		// entry below.
		toggleGroupProperties[horizontalGroup] = PName.HORIZONTAL_ALIGNMENT;
		ToggleButtonGroup verticalGroup = new ToggleButtonGroup(true, Array.Empty<IconButton>());
		PropertiesPaneBase.StyleToggleGroup(verticalGroup);
		toggleGroupProperties[verticalGroup] = PName.VERTICAL_ALIGNMENT;
		// The order of the array is the order of the buttons in the group: four horizontal buttons
		// (left, center, right, then align_center_12) and three vertical ones (top, middle,
		// bottom).
		horizontalGroup.SetButtons(new IconButton[]
		{
			CreateToggleButton(Icons.left_align, false, false, default(Offset), StringTable.Get(56400)),
			CreateToggleButton(Icons.center_align, false, false, default(Offset), StringTable.Get(56424)),
			CreateToggleButton(Icons.right_align, false, false, default(Offset), StringTable.Get(56452)),
			CreateToggleButton(Icons.align_center_12, false, false, default(Offset), StringTable.Get(36666))
		});
		verticalGroup.SetButtons(new IconButton[]
		{
			CreateToggleButton(Icons.top, false, false, default(Offset), StringTable.Get(36684)),
			CreateToggleButton(Icons.middle, false, false, default(Offset), StringTable.Get(36706)),
			CreateToggleButton(Icons.bottom, false, false, default(Offset), StringTable.Get(36734))
		});
		row.AddChildren(new Element[] { horizontalGroup, verticalGroup });
		section.SetContent(row);
		return section;
	}

	/// <summary>
	/// Takes four ready-made controls and wraps each in an icon field with a caption and a tooltip.
	/// The fields are created left, right, top, bottom, but the AddChildren call sets the row order
	/// to left, top, right, bottom. The row sits in a 260-wide container, and the AlignBox
	/// stretches it across and pins it to the top.
	/// </summary>
	public static PaneSection BuildPaddingSection(object left, object top, object right, object bottom)
	{
		PaneSection section = new PaneSection(Localizer.Translate(StringTable.Get(63444)), StringTable.Get(63318), false, false, -1d, false);
		StackPanel row = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		row.Vertical = false;
		row.SetSpacing(22d);
		row.SetMargin(new Thickness(0d, 5d, 15d, 20d));
		Grid leftField = PropertiesPaneBase.CreateIconField(StringTable.Get(63260), left, 2, ControlSize.Micro);
		leftField.ToolTip = Localizer.Translate(StringTable.Get(62696));
		Grid rightField = PropertiesPaneBase.CreateIconField(StringTable.Get(63268), right, 2, ControlSize.Micro);
		rightField.ToolTip = Localizer.Translate(StringTable.Get(62666));
		Grid topField = PropertiesPaneBase.CreateIconField(StringTable.Get(63276), top, 2, ControlSize.Micro);
		topField.ToolTip = Localizer.Translate(StringTable.Get(63284));
		Grid bottomField = PropertiesPaneBase.CreateIconField(StringTable.Get(63294), bottom, 2, ControlSize.Micro);
		bottomField.ToolTip = Localizer.Translate(StringTable.Get(63302));
		row.AddChildren(new Element[] { leftField, topField, rightField, bottomField });
		StackPanel container = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		container.Width = 260d;
		container.AddChild(row, true);
		AlignBox box = new AlignBox(LayoutAlignment.Stretch, LayoutAlignment.Start, default(Thickness));
		box.Content = container;
		section.SetBody(box);
		return section;
	}

	/// <summary>
	/// Each input accepts 0 to 10000 at width 29. The arguments must follow BuildPaddingSection's
	/// parameter order (left, top, right, bottom), because that method pairs each one with a
	/// caption by position.
	/// </summary>
	private PaneSection CreatePaddingSection()
	{
		return BuildPaddingSection(
			CreateNumericInput(0L, 10000L, 29d, PName.PADDING_LEFT, null, ControlSize.Regular, false, null),
			CreateNumericInput(0L, 10000L, 29d, PName.PADDING_TOP, null, ControlSize.Regular, false, null),
			CreateNumericInput(0L, 10000L, 29d, PName.PADDING_RIGHT, null, ControlSize.Regular, false, null),
			CreateNumericInput(0L, 10000L, 29d, PName.PADDING_BOTTOM, null, ControlSize.Regular, false, null));
	}

	/// <summary>
	/// Returns only the label and hands the input back through the out parameter, so the caller has
	/// to add both. The input here is 24 wide, narrower than the padding inputs; its right margin
	/// of 8 against the label's 4 keeps one pair apart from the next.
	/// </summary>
	private Label CreateLabeledInput(string text, string tooltip, PName property, out NumericInput input)
	{
		Label label = new Label(Localizer.Translate(text), ThemeFonts.Get().Regular(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		label.SetMargin(new Thickness(0d, 0d, 4d, 0d));
		input = CreateNumericInput(0L, 10000L, 24d, property, Localizer.Translate(tooltip), ControlSize.Regular, false, null);
		input.SetMargin(new Thickness(0d, 0d, 8d, 0d));
		return label;
	}

	/// <summary>
	/// The combo is editable and filterable, starts with a single translated default style name,
	/// and is bound to BASE_STYLE through controlProperties.
	/// </summary>
	private PaneSection CreateBaseStyleSection()
	{
		StackPanel row = new StackPanel(false, 0d, true, (IEnumerable<Element>)null);
		row.Width = 230d;
		row.SetMargin(new Thickness(15d, 0d, 0d, 16d));
		row.SetSpacing(8d);
		ComboBox styleComboBox = new ComboBox();
		styleComboBox.SetEditable(true);
		styleComboBox.AddItems(new string[] { Localizer.Translate(StyleNames.Default) });
		styleComboBox.SetFilterable(true);
		styleComboBox.ToolTip = Localizer.Translate(StringTable.Get(63462));
		styleComboBox.Width = 164d;
		controlProperties[styleComboBox] = PName.BASE_STYLE;
		// SetStyleToolbar has to run before GetStyleToolbar on the next line, so the row receives
		// this new toolbar wired to the new, update and manage handlers.
		SetStyleToolbar(new StyleToolbar(new EventHandler<ClickEventArgs>(OnNewStyle), new EventHandler<ClickEventArgs>(OnUpdateStyle), new EventHandler<ClickEventArgs>(OnManageStyles), false, ControlSize.Regular));
		row.AddChildren(new Element[] { styleComboBox, GetStyleToolbar() });
		PaneSection section = new PaneSection(Localizer.Translate(StringTable.Get(63490)), null, false, false, -1d, false);
		AlignBox box = new AlignBox(LayoutAlignment.Stretch, LayoutAlignment.Start, default(Thickness));
		box.Content = row;
		section.SetBody(box);
		return section;
	}

	public static Thickness SectionMargin
	{
		// Each read returns a new Thickness with 13 above and 10 below.
		get { return new Thickness(0d, 13d, 0d, 10d); }
	}

	public static double LabelColumnWidth
	{
		get { return 145d; }
	}

	/// <summary>
	/// Lays the section out as a 230-wide grid with one star row and four columns: fixed 37, auto,
	/// star, star. Children go in as control, an empty Element spacer, then the optional extra and
	/// the optional label, each added only when not null. Title and key are cast to string, so any
	/// other type throws InvalidCastException.
	/// </summary>
	public static PaneSection BuildGridSection(object title, object key, object control, Element extra = null, Label label = null)
	{
		PaneSection section = new PaneSection((string)title, (string)key, false, false, -1d, false);
		Grid grid = new Grid();
		grid.Width = 230d;
		grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
		grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(37d, double.MinValue), GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Star });
		grid.SetMargin(new Thickness(0d, 0d, 15d, 14d));
		grid.AddChild((Element)control, true);
		grid.AddChild(new Element(), true);
		if (extra != null)
		{
			grid.AddChild(extra, true);
		}
		if (label != null)
		{
			// The label's top margin of -1 pulls it up by one unit.
			label.SetMargin(new Thickness(0d, -1d, 9d, 8d));
			grid.AddChild(label, true);
		}
		AlignBox box = new AlignBox(LayoutAlignment.Stretch, LayoutAlignment.Start, default(Thickness));
		box.Content = grid;
		section.SetBody(box);
		return section;
	}

	private Element CreateFillSection()
	{
		// No label is passed, so the grid holds the colour button bound to FILL, the spacer and
		// the image-fill popup button.
		return BuildGridSection(Localizer.Translate(StringTable.Get(54674)), StringTable.Get(36786), CreateColorButton(Icons.fill_color_12, ColorPalettes.Default(), PName.FILL, ControlSize.RegularWide, ControlContext.Panel, ""), CreateImageFillButton(), null);
	}

	/// <summary>
	/// Changes the controls it is given. The header gets a margin, and the preview is fixed at
	/// 29x29 by setting both Size and its minimum size. The repeat selector is pinned to 144 wide
	/// and placed before the preview in the row. The whole column is fixed at 222x182.
	/// </summary>
	public static StackPanel BuildImageFillLayout(object header, object preview, object repeatSelector)
	{
		((Element)header).SetMargin(new Thickness(16d, 13d, 16d, 0d));
		StackPanel row = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		row.Vertical = false;
		row.SetMargin(new Thickness(16d, 16d, 16d, 19d));
		row.SetSpacing(18d);
		Size previewSize = new Size(29d, 29d);
		((Element)preview).Size = previewSize;
		((Element)preview).SetMinSize(previewSize);
		AlignBox previewBox = new AlignBox(LayoutAlignment.Start, LayoutAlignment.Start, default(Thickness));
		previewBox.Content = (Element)preview;
		((Element)repeatSelector).SetMinWidth(144d);
		((Element)repeatSelector).Width = 144d;
		row.AddChildren(new Element[] { (Element)repeatSelector, previewBox });
		StackPanel layout = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		layout.Vertical = true;
		layout.AddChildren(new Element[] { (Element)header, row });
		layout.Size = new Size(222d, 182d);
		return layout;
	}

	/// <summary>
	/// Places the image to the left of a column holding the header row, the labelled control and a
	/// 125-wide footer, inside a 292x131 box.
	/// </summary>
	public static StackPanel BuildImageLayout(object image, object header, object control, object footer)
	{
		((Element)image).SetMargin(new Thickness(13d, 13d, 0d, 13d));
		StackPanel headerRow = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		headerRow.Vertical = false;
		((Element)header).SetMargin(new Thickness(15d, 13d, 0d, 0d));
		headerRow.AddChild((Element)header, true);
		StackPanel controlRow = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		controlRow.Vertical = false;
		// The control's width is set to its minimum width only when that minimum is positive. With
		// a minimum of 0 the control keeps its current width.
		if (((Element)control).GetMinWidth() > 0d)
		{
			((Element)control).Width = ((Element)control).GetMinWidth();
		}
		StackPanel labeledControl = PropertiesPaneBase.CreateLabeledControl(control, Localizer.Translate(StringTable.Get(63422)));
		labeledControl.SetMargin(new Thickness(15d, 3d, 0d, 0d));
		controlRow.AddChild(labeledControl, true);
		StackPanel column = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		column.Vertical = true;
		((Element)footer).SetMinWidth(125d);
		((Element)footer).Width = 125d;
		((Element)footer).SetMargin(new Thickness(15d, 28d, 13d, 13d));
		column.AddChildren(new Element[] { headerRow, controlRow, (Element)footer });
		StackPanel layout = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		layout.Vertical = false;
		layout.AddChildren(new Element[] { (Element)image, column });
		layout.Size = new Size(292d, 131d);
		return layout;
	}

	/// <summary>
	/// Assigns imagePreview, imagePreviewControl and imageFillButton as side effects and returns
	/// the button. The 190x108 preview is built first because the header, the click and change
	/// handlers, and the popup stored in its Info all depend on it.
	/// </summary>
	private IconButton CreateImageFillButton()
	{
		imagePreview = ImagePreview.Create(new Size(190d, 108d), true);
		ImageFillHeader header = new ImageFillHeader(imagePreview);
		imagePreview.Button.AddClick(new EventHandler<ClickEventArgs>(OnImagePreviewClicked));
		imagePreview.ImageChanged.Add(new EventHandler(OnImagePreviewChanged));
		ImageRepeatPicker repeatPicker = new ImageRepeatPicker();
		// The repeat combo is bound to IMAGE_REPEAT, and each of its items is mapped to its
		// ImageRepeat value in controlValues.
		controlProperties[repeatPicker.RepeatComboBox] = PName.IMAGE_REPEAT;
		foreach (KeyValuePair<Element, ImageRepeat> entry in repeatPicker.RepeatItems)
		{
			// Indexer assignment overwrites the value, so a repeated key keeps the last
			// ImageRepeat seen.
			controlValues[entry.Key] = entry.Value;
		}
		imagePreviewControl = repeatPicker.PreviewControl;
		StackPanel layout = BuildImageFillLayout(header, imagePreviewControl, repeatPicker.RepeatComboBox);
		Popup popup = new Popup(true);
		popup.SetContent(layout);
		popup.SetCloseOnOutsideClick(true);
		imagePreview.Info = popup;
		imageFillButton = new PopupIconButton(Icons.image_fill, popup, ControlSize.RegularWide, ControlContext.Panel, "", false);
		return imageFillButton;
	}

	/// <summary>
	/// Puts the control in a non-wrapping row with 15 units on each side, inside a 230-wide
	/// container aligned to the top. Title and key are cast to string, as in BuildGridSection.
	/// </summary>
	public static PaneSection BuildRowSection(object title, object key, object control, Element extra = null)
	{
		PaneSection section = new PaneSection((string)title, (string)key, false, false, -1d, false);
		StackPanel row = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		row.Vertical = false;
		row.SetWrap(false);
		row.SetMargin(new Thickness(15d, 0d, 15d, 14d));
		row.AddChild((Element)control, true);
		StackPanel container = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		container.Width = 230d;
		container.AddChild(row, true);
		AlignBox box = new AlignBox(LayoutAlignment.Stretch, LayoutAlignment.Start, default(Thickness));
		box.Content = container;
		section.SetBody(box);
		return section;
	}

	/// <summary>
	/// Calls Show only when the popup reports it is closed, so a click while it is already open
	/// does nothing. fjxL is assigned in CreateShadowSection.
	/// </summary>
	private void OnShadowOptionsClicked(object sender, EventArgs e)
	{
		if (fjxL.IsClosed())
		{
			fjxL.Show();
		}
	}

	/// <summary>
	/// Creates a 20x20 options button that opens a popup. The popup holds a headerless INNER_SHADOW
	/// editor under an upper-case label. The section row itself shows the OUTER_SHADOW editor,
	/// which is the only editor given the options button.
	/// </summary>
	private Element CreateShadowSection()
	{
		IconButton optionsButton = new IconButton(Icons.overflow_icon, Size.Default, false, false, (Func<AxColor, AxColor>)null);
		optionsButton.SetToggleable(false);
		optionsButton.SetMinSize(new Size(20d, 20d));
		optionsButton.ToolTip = Localizer.Translate(StringTable.Get(63518));
		optionsButton.AddClick(new EventHandler<ClickEventArgs>(OnShadowOptionsClicked));
		StackPanel content = new StackPanel(true, 0d, true, (IEnumerable<Element>)null);
		content.SetSpacing(5d);
		// The text is translated first and only then changed to upper case.
		Label innerShadowLabel = new Label(Localizer.Translate(StringTable.Get(63562)).ToUpper(), global::hOX.TOf.Current.IqHu(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		innerShadowLabel.SetMargin(new Thickness(10d, 12d, 0d, 0d));
		Element innerShadowEditor = CreateShadowEditor(PName.INNER_SHADOW, false, null).Editor;
		innerShadowEditor.SetShowHeader(false);
		content.AddChildren(new Element[] { innerShadowLabel, innerShadowEditor });
		AlignBox box = new AlignBox(LayoutAlignment.Center, LayoutAlignment.Center, default(Thickness));
		box.HorizontalAlignment = LayoutAlignment.Fit;
		box.VerticalAlignment = LayoutAlignment.Fit;
		box.AddChild(content, true);
		Popup popup = new Popup(true);
		popup.SetCloseOnOutsideClick(true);
		popup.SetAnchor(optionsButton);
		// The vertical offset is the button's Height as read at this moment. For example, a Height
		// of 20 places the popup 20 units below its anchor.
		popup.SetOffset(new Offset(0d, optionsButton.Height));
		popup.SetContent(box);
		// Storing the popup in the field is what lets OnShadowOptionsClicked find and show it
		// later.
		this.fjxL = popup;
		// CreateShadowEditor is called a second time here, so the inner and outer shadows have
		// separate editors.
		return BuildRowSection(Localizer.Translate(StringTable.Get(63590)), StringTable.Get(36826), CreateShadowEditor(PName.OUTER_SHADOW, true, optionsButton).Editor, null);
	}
  }
}
