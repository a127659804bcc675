/*
 * Draws a small icon button that opens a popup list of dynamic panels and passes the user's choice
 * on to subscribers. The PanelChosen event forwards subscriptions straight to the inner list,
 * while the button's own handler only hides the popup after a choice. The popup opens above the
 * button, shifted left by an amount that grows with the list's indent level. Painting tints shared
 * images by temporarily swapping their color transform.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;
using PointD = global::Quaratia.Geometry.Vector2D;
using S2p;
using Theme = global::Quaratia.RP.Core.Theme;
using ThemeColor = global::XrKJ.WrKo;

namespace Quaratia
{
    using Rect = global::Geometry.Rect;
    public class ParentPanelsButton : CanvasControl
    {
        private readonly Popup popup;
        private readonly DynamicPanelList panelList;
        private readonly IEditor editor;

        public ParentPanelsButton(IEditor editor)
        {
            this.editor = editor;
            SizeD size = new SizeD(20d, 20d);
            SetMinimumSize(size);
            Size = size;

            DynamicPanelList list = new DynamicPanelList();
            list.SetBorderStyle(BorderStyle.None);
            panelList = list;

            // The popup is owned by this button and closes on its own, and HidePopup lets the
            // chooser close it on scroll.
            Popup panelPopup = new Popup(true);
            panelPopup.SetAutoClose(true);
            panelPopup.SetOwner(this);
            panelPopup.SetContent(panelList);
            popup = panelPopup;

            panelList.PanelChosen += OnPanelChosen;
        }

        public event EventHandler<ValueEventArgs<DynamicPanel>> PanelChosen
        {
            // Handlers attach to the list itself, so the sender they receive is the list and not
            // this button.
            add { panelList.PanelChosen += value; }
            remove { panelList.PanelChosen -= value; }
        }

        public void HidePopup()
        {
            popup.Hide();
        }

        private void OnPanelChosen(object sender, ValueEventArgs<DynamicPanel> args)
        {
            popup.Hide();
        }

        public void SetPanels(IEnumerable<DynamicPanel> panels)
        {
            panelList.SetItems(panels);
        }

        protected override void OnClick(ClickArgs args)
        {
            base.OnClick(args);
            // A click while the popup is open does nothing here, so it is not shown a second time.
            if (!popup.IsHidden())
            {
                return;
            }
            // Example: indent level 2 gives 30, so the popup moves 30 left and up by its full
            // height, opening above the button.
            int offsetX = (panelList.GetIndentLevel() + 1) * 10;
            SizeD popupSize = popup.GetSize();
            popup.SetOffset(new PointD(-offsetX, -popupSize.Height));
            popup.Show();
        }

        public override void OnPaint(PaintArgs args)
        {
            // The accent color marks hover; both icons use the same color.
            ThemeColor color = IsMouseOver() ? Theme.Current.AccentColor : Theme.Current.StrongContrastUiColor;

            DrawingContext graphics = args.Graphics;
            Rect bounds = GetContentBounds();

            RecolorableImage turnUp = (RecolorableImage)Images.turn_up;
            // The images are shared, so each original transform is saved and restored after
            // drawing; meanwhile every pixel is mapped to the single chosen color.
            Func<PixelColor, PixelColor> turnUpTransform = turnUp.GetColorTransform();
            turnUp.SetColorTransform(pixel => color.ToPixelColor());
            Rect turnUpBounds = new Rect(bounds.Location + new PointD(0d, 6d), Images.turn_up.Size);
            graphics.DrawImage(turnUp, turnUpBounds);
            turnUp.SetColorTransform(turnUpTransform);

            RecolorableImage panelIcon = (RecolorableImage)Images.dynamic_panel_icon;
            Func<PixelColor, PixelColor> panelIconTransform = panelIcon.GetColorTransform();
            panelIcon.SetColorTransform(pixel => color.ToPixelColor());
            // The panel icon overlaps the turn-up icon by 1 and sits 2 higher.
            Rect panelIconBounds = new Rect(turnUpBounds.Right - 1d, turnUpBounds.Y - 2d, Images.dynamic_panel_icon.Size);
            graphics.DrawImage(Images.dynamic_panel_icon, panelIconBounds);
            panelIcon.SetColorTransform(panelIconTransform);

            ThemeColor arrowColor = ThemeColors.DropDownArrow();
            // The 4 by 4 arrow is centered in an 11 wide strip just right of the panel icon.
            graphics.DrawDropDownArrow(arrowColor.ToPixelColor(), RectLayout.Center(new SizeD(4d, 4d), new Rect(panelIconBounds.Right + 1d, bounds.Y - 1d, 11d, bounds.Height)));
        }
    }
}
