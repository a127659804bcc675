/*
 * Builds a popup that shows one message on a filled background and cannot be clicked or focused.
 * The label sits in a panel inside nested grids. The popup's width comes from the label's measured
 * width plus a fixed margin, and the ArrowDown shape adds extra bottom padding.
 */
using Quaratia.Platform;
using Quaratia.Platform.Interfaces;
using Quaratia.Platform.Layout;
using Quaratia.Platform.WindowlessControls;
using BR1.WindowlessControls;
using Label = global::V0H.TextLabel;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;

namespace BR1.WindowlessControls
{
    public class Popup : ItemsControl
    {
        public Popup(string message, PopupShape shape)
        {
            Grid layout = new Grid();
            layout.SetRows(new GridSizing[] {GridSizing.Auto});
            layout.SetColumns(new GridSizing[] {GridSizing.Star});
            layout.Padding = new Thickness(0, 0, 0, 0);
            Label label = new Label(message, new FontInfo(FontSettings.Instance.DefaultFontFamily, 13),
                AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Padding = new Thickness(0, 3, 0, 1)
            };
            // Read right after the label is constructed, before it joins any layout. For example,
            // a label 100 wide gives a popup Width of 124.
            double width = label.Width;
            StackPanel panel = new StackPanel(LayoutAlignment.Near, LayoutAlignment.Fit, default(Thickness));
            panel.Content = label;
            Grid popup = new Grid();
            popup.SetRows(new GridSizing[] {GridSizing.Auto});
            popup.SetColumns(new GridSizing[] {GridSizing.Star});
            popup.AddChildren(new Qw3.kwG[] {panel});
            layout.AddChild(popup, true);
            if (shape == PopupShape.ArrowDown)
            {
                // Adds 10 units below the text only for ArrowDown; other shapes keep the zero
                // padding set above.
                layout.Padding = new Thickness(0, 0, 0, 10);
            }

            Width = width + 24;
            Content = layout;
            Fill = ARGBColor.FromArgb(183, 34, 184);
            popupShape = shape;
            Appearance.Opaque = true;
            // With hit testing and focus both off, the popup never receives clicks or keyboard
            // focus.
            IsHitTestVisible = false;
            CanFocus = false;
        }
    }
}
