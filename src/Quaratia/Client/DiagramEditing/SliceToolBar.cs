/*
 * Provides the toolbar strip for slice editing in a diagram view: a title caption, an empty
 * filler, three checkable slice-direction buttons, three text buttons and a hide button, placed in
 * a single grid row. Update is called with the current slice type and the scroll view rectangle.
 * It stores the type, sizes the repeater bar to a strip along the top of that rectangle, and shows
 * either the direction buttons or the text buttons depending on whether the type is a slice. It
 * then rearranges the grid. OnPaint adds a thin vertical separator just left of the hide button.
 */
using Quaratia.Client.DiagramEditing.Behaviors;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Client;
using Quaratia.Facade38.Client;
using Quaratia.UI;
using Quaratia.UI.Package.Boxed;
using Quaratia.Rendering;
using Quaratia.Serialization;
using WinApis;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using AxColor = global::XrKJ.WrKo;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using GridLayout = global::Quaratia.Platform.GridPanel;
using AxGraphics = global::lrbk.FrbA;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Client.DiagramEditing
{
	public class SliceToolBar : Control
	{
		/// <summary>
		/// Its bounds are set by every visible Update to a 24-unit-high strip across the full width
		/// of the scroll view rectangle.
		/// </summary>
		internal readonly SliceRepeaterBar sliceRepeaterBar;

		internal readonly TextBlock editText;

		internal readonly Button sliceBothButton;

		internal readonly Button sliceHorizontalButton;

		internal readonly Button sliceVerticalButton;

		internal readonly Button previewSlicesButton;

		internal readonly Button selectAllSlicesButton;

		internal readonly Button clearSliceButton;

		internal readonly Button hideSliceButton;

		private GridLayout layout;

		/// <summary>
		/// Last type passed to Update; it decides which button group is visible and which direction
		/// button is checked.
		/// </summary>
		private SliceType sliceType;

		public static readonly Size ToolbarSize;

		private static readonly Size buttonSize;

		public SliceToolBar(DiagramView parent)
		{
			// Receives this toolbar as owner; it is created before any of the child controls
			// below.
			sliceRepeaterBar = new SliceRepeaterBar(parent, this);
			Name = StringTable.Get(197026);
			// The three direction buttons are checkable, grouped and kept checked, so they behave
			// as one choice group; Update still sets each Checked state explicitly from the slice
			// type.
			sliceBothButton = new Button
			{
				Size = ControlSize.Micro,
				IsCheckable = true,
				CustomDrawType = CustomDrawType.SliceBoth,
				DrawFrame = false,
				IsGrouped = true,
				KeepChecked = true,
				Margin = new RectOffset(0, 0, 5, 0),
				ToolTip = GetToolTip(StringTable.Get(197064), SliceType.BothSlices)
			};
			sliceHorizontalButton = new Button
			{
				Size = ControlSize.Micro,
				IsCheckable = true,
				CustomDrawType = CustomDrawType.SliceHorizontal,
				DrawFrame = false,
				IsGrouped = true,
				KeepChecked = true,
				Margin = new RectOffset(0, 0, 5, 0),
				ToolTip = GetToolTip(StringTable.Get(197126), SliceType.Horizontal)
			};
			sliceVerticalButton = new Button
			{
				Size = ControlSize.Micro,
				IsCheckable = true,
				CustomDrawType = CustomDrawType.SliceVertical,
				DrawFrame = false,
				IsGrouped = true,
				KeepChecked = true,
				Margin = new RectOffset(0, 0, 10, 0),
				ToolTip = GetToolTip(StringTable.Get(197162), SliceType.Vertical)
			};
			// Passed ControlSize.Regular and ControlContext.Panel to the constructor, but the
			// initializer runs afterwards and replaces them with Small and PanelExt.
			previewSlicesButton = new Button(Localizer.Get(StringTable.Get(197194)), ControlSize.Regular, false, true, ControlContext.Panel)
			{
				Size = ControlSize.Small,
				DrawFrame = true,
				Margin = new RectOffset(0, 0, 5, 0),
				Context = ControlContext.PanelExt
			};
			selectAllSlicesButton = new Button(Localizer.Get(StringTable.Get(20982)), ControlSize.Regular, false, true, ControlContext.Panel)
			{
				Size = ControlSize.Small,
				DrawFrame = true,
				Margin = new RectOffset(0, 0, 5, 0),
				Context = ControlContext.PanelExt
			};
			clearSliceButton = new Button(Localizer.Get(StringTable.Get(20972)), ControlSize.Regular, false, true, ControlContext.Panel)
			{
				Size = ControlSize.Small,
				DrawFrame = true,
				Margin = new RectOffset(0, 0, 10, 0),
				Context = ControlContext.PanelExt
			};
			// Has no frame and shows its image to the right of the text; its Location is what
			// OnPaint uses to place the separator line.
			hideSliceButton = new Button(Localizer.Get(StringTable.Get(57200)), ControlSize.Regular, false, true, ControlContext.Panel)
			{
				Size = ControlSize.Small,
				DrawFrame = false,
				Image = Resources.close_panel,
				ImagePosition = Position.Right,
				ImageOffset = new Point(-7, 0),
				ImageSize = 15,
				ImageMargin = new Size(7, 0),
				Context = ControlContext.PanelExt
			};
			// Starts with empty text; Update fills it with one of two localized captions,
			// depending on the slice type.
			editText = new TextBlock("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true)
			{
				Margin = new RectOffset(5, 0, 0, 0),
				AccessibleName = StringTable.Get(197206),
				Font = Theme.Current.GetTitleFont()
			};
			// One row 20 units high and nine columns, one per control added below; only the second
			// column is Fill, so the filler takes the spare width and pushes the buttons to the
			// right edge.
			layout = new GridLayout
			{
				Rows = new[] { GridSizing.GridSize.Absolute(20, double.MinValue) },
				Columns = new[]
				{
					GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto,
					GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto
				}
			};
			// Controls fill the columns in this order, so the placeholder new Control() lands in
			// the Fill column between the caption and the buttons.
			layout.AddControls(new Control[]
			{
				editText, new Control(), sliceBothButton, sliceHorizontalButton, sliceVerticalButton,
				previewSlicesButton, selectAllSlicesButton, clearSliceButton, hideSliceButton
			});
			SetLayout(layout, true);
		}

		/// <summary>
		/// Returns the text unchanged, or an empty string when it is null.
		/// </summary>
		private string GetToolTip(string text, SliceType type)
		{
			return text ?? "";
		}

		internal void Update(SliceType type, Rect scrollViewRect)
		{
			// The type is stored before the Visible check, so a hidden toolbar still keeps the
			// latest type.
			Invalidate(false, false);
			sliceType = type;
			if (!Visible)
				return;
			// For example, a scroll view rectangle at (10, 50) that is 800 wide gives a repeater
			// strip at (10, 50) sized 800 by 24.
			var size = new Size(scrollViewRect.Width, 24d);
			sliceRepeaterBar.UpdateBounds(new Rect(scrollViewRect.Location, size));
			bool isSlice = sliceType.Slice();
			// Exactly one of the two groups is shown: the direction buttons for a slice type, the
			// preview, select-all and clear buttons otherwise; the caption and hide button are not
			// touched.
			sliceBothButton.Visible = sliceHorizontalButton.Visible = sliceVerticalButton.Visible = isSlice;
			previewSlicesButton.Visible = clearSliceButton.Visible = selectAllSlicesButton.Visible = !isSlice;
			if (isSlice)
			{
				// Both-directions uses SliceBoth(), while the single-direction buttons need an
				// exact enum match.
				sliceBothButton.Checked = sliceType.SliceBoth();
				sliceHorizontalButton.Checked = sliceType == SliceType.Horizontal;
				sliceVerticalButton.Checked = sliceType == SliceType.Vertical;
			}
			editText.Text = isSlice
				? Localizer.Get(StringTable.Get(197266))
				: Localizer.Get(StringTable.Get(197234));
			// Offsetting the grid to y = 2 inside the 24-unit size leaves a 2-unit gap above the
			// 20-unit row.
			layout.Arrange(new Rect(new Point(0d, 2d), size));
			Invalidate(false, false);
		}

		public override void OnPaint(AxPaintArgs e)
		{
			base.OnPaint(e);
			var location = hideSliceButton.Location;
			// The line sits 3 units left of the hide button and runs from the top to Height; for
			// example, a button at x = 500 gives a line at x = 497.
			double x = location.X - 3d;
			AxGraphics graphics = e.GetGraphics();
			AxColor color = Theme.Current.ExtTextColor;
			graphics.dF52(color.cnQc(1d), new Point(x, 0d), new Point(x, Height));
		}
	}
}
