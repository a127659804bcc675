/*
 * A popup that lets the user turn single-key shortcuts on or off. It draws two choice cards, yes
 * and no, on one clickable canvas, with a title, a hint and an OK button in a four-row grid. A
 * click inside a card's rectangle sends that choice to every editor client and repaints the
 * canvas. Each card is highlighted when its value matches ClientSettings.AllowSingleKeyShortcuts.
 * In dark mode the background and the card fills use dark colours, and OK closes the popup host.
 */
using System;
using Quaratia.Client;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Saving;
using Quaratia.LayoutEngine;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Graphics;
using Quaratia.Platform.Reactive;
using Quaratia.Platform.WindowlessControls;
using Rect = global::Geometry.Rect;
using UIElement = global::Qw3.kwG;
using GridLength = global::GridSizing.GridSize;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using ClickEventArgs = global::P57.H55;
using AxColor = global::XrKJ.WrKo;

namespace Quaratia.UI.Panels
{
    /// <summary>
    ///    A panel that lets the user choose whether single-key shortcuts are enabled.
    /// </summary>
    public class UIStickyButtonsPanel : UIControl
    {
        private UIButton m_okButton;
        /// <summary>
        /// The same rectangles are used to paint the cards in PaintChoices and to hit-test clicks
        /// in ChoicesClicked, so drawing and clicking stay aligned.
        /// </summary>
        private Rect m_yesArea;
        private Rect m_noArea;

        private void InitializeComponent()
        {
            GridLayout grid = new GridLayout();
            grid.SetRowLengths(new GridLength[] { GridLength.Auto, GridLength.Star, GridLength.Auto, GridLength.Auto });
            grid.SetColumnLengths(new GridLength[] { GridLength.Star });
            grid.Margin = new Margins(0, 0, 0, 0);
            grid.AddPaintHandler(new EventHandler<UIPaintEventArgs>(PaintBackground));

            var title = new UILabel(Localize.G(LocalizationKeys.SingleKeyShortcuts_Title), new PlatformFont(Theme.Current.GetFontFamily(), 21), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.HorizontalAlignment = AxStringAlignment.Center;
            title.Margin = new Margins(0, 20, 0, 0);

            var choices = new UIClickable();
            choices.AddPaintHandler(new EventHandler<UIPaintEventArgs>(PaintChoices));
            choices.AddClickHandler(new EventHandler<ClickEventArgs>(ChoicesClicked));

            var hint = new UILabel(Localize.G(LocalizationKeys.SingleKeyShortcuts_Hint), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hint.HorizontalAlignment = AxStringAlignment.Center;
            hint.Margin = new Margins(0, 0, 0, 21);

            m_okButton = new UIButton();
            m_okButton.AutoSize = false;
            m_okButton.Height = 32;
            m_okButton.ShowFocus = false;
            m_okButton.Text = Localize.G(LocalizationKeys.SingleKeyShortcuts_Ok);
            m_okButton.SetCustomDrawing(CustomDrawType.OK);
            m_okButton.Margin = new Margins(228, 0, 228, 20);
            m_okButton.AddClickHandler(new EventHandler<ClickEventArgs>(OkClicked));

            var singleKeyToggle = new ToggleButton("", ControlSize.Regular, true, false, false, true);
            singleKeyToggle.Text = Localize.G(LocalizationKeys.SingleKeyShortcuts_Toggle);
            singleKeyToggle.Selected = ClientSettings.AllowSingleKeyShortcuts;
            singleKeyToggle.AddClickedHandler(new EventHandler(SingleKeyToggleClicked));

            grid.AddChildren(new UIElement[] { title, choices, hint, m_okButton });
            Content = grid;
        }

        private void PaintBackground(object sender, UIPaintEventArgs e)
        {
            // In light mode nothing is painted, which leaves the grid's normal background.
            if (!UserPreferences.Instance().IsDarkMode())
            {
                return;
            }

            DrawingContext graphics = e.GetGraphics();
            AxColor background = AxColor.FromArgb(0xFF3F3F3Fu);
            // Fills the sender's own bounds, so the colour covers the whole grid.
            graphics.FillRectangle(background.ToBrush(), ((UIElement)sender).GetBounds());
        }

        private void ChoicesClicked(object sender, ClickEventArgs e)
        {
            var canvas = (UIClickable)sender;
            Point point = e.GqFY();
            bool clickedYes = m_yesArea.Contains(point);
            // A point inside both rectangles counts as yes, because no is tested only when yes
            // missed.
            bool clickedNo = !clickedYes && m_noArea.Contains(point);

            if (clickedYes || clickedNo)
            {
                foreach (IEditorClient client in EditorApplication.Instance().GetClients())
                {
                    client.SetAllowSingleKeyShortcuts(clickedYes);
                }
            }

            // The canvas repaints even when the click was outside both cards. DrawChoice then
            // reads the current setting again.
            canvas.Invalidate(false, false);
        }

        private void PaintChoices(object sender, UIPaintEventArgs e)
        {
            DrawingContext graphics = e.GetGraphics();
            DrawChoice(graphics, m_yesArea, true, AxImageResources.single_key_yes, Localize.G(LocalizationKeys.SingleKeyShortcuts_YesDescription));
            DrawChoice(graphics, m_noArea, false, AxImageResources.single_key_no, Localize.G(LocalizationKeys.SingleKeyShortcuts_NoDescription));
        }

        private void DrawChoice(DrawingContext graphics, Rect bounds, bool value, PlatformImage image, string description)
        {
            // For example, when the setting is true, the yes card (value true) is drawn as
            // selected and the no card is not.
            bool selected = value == ClientSettings.AllowSingleKeyShortcuts;
            RoundedRectangle shape = RoundedRectangle.Create(bounds, 30, null, BoxModel.BorderBox, Position.All);

            AxColor shadowColor;
            if (UserPreferences.Instance().IsDarkMode())
            {
                // Selected cards get the same grey shadow in both themes; only the unselected
                // shadow colour depends on the theme.
                shadowColor = selected ? AxColor.FromArgb(150, 119, 119, 119) : AxColor.FromArgb(150, 0, 0, 0);
            }
            else
            {
                shadowColor = selected ? AxColor.FromArgb(150, 119, 119, 119) : AxColor.FromArgb(150, 219, 219, 219);
            }

            // The shadow offset is mirrored for right-to-left languages: -7 instead of 7.
            int shadowOffset = Languages.IsRightToLeft(UserPreferences.GetLanguage()) ? -7 : 7;
            var shadow = new DropShadow(true, 3, shadowOffset, 15, 0, shadowColor);

            // Save and Restore wrap the shadow push, so only the fill gets a shadow. The border
            // and text drawn after Restore do not.
            DrawingState state = graphics.Save();
            using (DrawingHelpers.PushShadow(graphics, shadow, bounds))
            {
                AxColor fill = UserPreferences.Instance().IsDarkMode() ? AxColor.FromArgb(0xFF282828u) : AxColor.White();
                graphics.FillGeometry(fill.ToBrush(), shape);
            }
            graphics.Restore(state);

            // A selected card gets a 3-wide accent border; any other card gets a 1-wide light grey
            // one.
            AxPen border = selected
                ? new AxPen(AxColor.FromArgb(0xFF179AD7u), 3)
                : new AxPen(AxColor.FromArgb(0xFFDEDEDEu), 1);
            graphics.DrawGeometry(border, shape);

            // Offsets are measured from the card top: heading at +12 (50 high), image strip at +46
            // (128 high), description at +183 (100 high).
            var headingArea = new Rect(bounds.X, bounds.Y + 12, bounds.Width, 50);
            AxColor headingColor = selected ? AxColor.FromArgb(0xFF179AD7u) : Theme.GetColors().GetSecondaryTextColor();
            string heading = value
                ? Localize.G(LocalizationKeys.SingleKeyShortcuts_Yes)
                : Localize.G(LocalizationKeys.SingleKeyShortcuts_No);
            graphics.DrawString(heading, new PlatformFont(Theme.Current.GetFontFamily(), 24), headingColor.ToBrush(), headingArea, TextFormat.Centered());

            var imageArea = new Rect(bounds.X, bounds.Y + 46, bounds.Width, 128);
            // The image keeps its natural size, is centred in the 128-high strip and is rounded to
            // whole pixels.
            imageArea = DrawingHelpers.Center(new Rect(Point.Zero, image.Size), imageArea).Round(0);
            graphics.DrawImage(image, imageArea);

            var descriptionArea = new Rect(bounds.X, bounds.Y + 183, bounds.Width, 100);
            AxColor textColor = Theme.GetColors().PrimaryTextColor;
            graphics.DrawString(description, new PlatformFont(Theme.Current.GetFontFamily(), 9), textColor.ToBrush(), descriptionArea, TextFormat.Centered());
        }

        private void OkClicked(object sender, ClickEventArgs e)
        {
            // OK only closes the popup, because the choice was already applied when a card was
            // clicked.
            GetPopupHost().Close();
        }

        private void SingleKeyToggleClicked(object sender, EventArgs e)
        {
            // Sends the toggle's new state to every client, the same way a card click does.
            var toggle = (ToggleButton)sender;
            foreach (IEditorClient client in EditorApplication.Instance().GetClients())
            {
                client.SetAllowSingleKeyShortcuts(toggle.Selected);
            }
        }
    }
}
