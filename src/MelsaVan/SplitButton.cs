/*
 * Combines a main button and a narrow drop-down button in a two-column grid, with a hidden popup
 * menu underneath. Clicking the drop-down button focuses and shows the menu, and the menu's Opened
 * and Closed events keep that button's pressed look in step. The main part's text, enabled state
 * and click subscriptions pass through to the left button, while the item list and item-click
 * subscriptions pass through to the menu. On each resize the grid is sized to the control, the
 * menu is moved below it and the label is re-centred.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Platform;
using Quaratia.Visual.Drawing;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.FontAbstraction;
using ClickEventArgs = global::C20.a2t;
using Grid = global::Quaratia.Platform.GridPanel;

namespace MelsaVan
{
    public class SplitButton : global::Quaratia.Platform.WindowlessControls.Control
    {
        private readonly Button m_LeftButton;
        private readonly Button m_RightButton;
        protected readonly SplitButtonMenu m_menu;
        private readonly Grid m_grid;

        public SplitButton()
        {
            m_grid = new Grid();
            // The first column takes whatever width is left, and the second is fixed at 26 units
            // for the drop-down button.
            m_grid.Columns = new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(26d, double.MinValue) };
            m_grid.Spacing = 1d;
            m_grid.Rows = new[] { GridSizing.GridSize.Star };

            m_LeftButton = new Button();
            m_LeftButton.SetCustomDrawType(CustomDrawType.SplitButtonLeft);

            m_RightButton = new DropDownButton();
            m_RightButton.SetCustomDrawType(CustomDrawType.SplitButtonRight);
            m_RightButton.Click += RightButton_Click;

            m_menu = new SplitButtonMenu();
            m_menu.Visible = false;
            // The menu starts hidden with zero size, and AdjustLayout later gives it a minimum
            // width and a position.
            m_menu.Size = new global::Geometry.Size2D(0d, 0d);
            m_menu.Opened += Menu_Opened;
            m_menu.Closed += Menu_Closed;

            m_grid.Controls(m_LeftButton, m_RightButton);
            this.Controls(m_grid, m_menu);
        }

        private void Menu_Closed(object sender, EventArgs e)
        {
            m_RightButton.Pressed = false;
            // Clearing the mouse state as well keeps the button from still being drawn as hovered
            // or pressed once the menu has closed.
            m_RightButton.SetMouseState(false, false);
        }

        private void Menu_Opened(object sender, MenuItemEventArgs e)
        {
            m_RightButton.Pressed = true;
        }

        private void RightButton_Click(object sender, ClickEventArgs e)
        {
            m_menu.Focus();
            m_menu.Show();
        }

        public override string Text
        {
            set
            {
                m_LeftButton.Text = value;
                // The label width may change with the text, so its centred offset is worked out
                // again.
                CalcDefaultTextLocation();
            }
            get
            {
                return m_LeftButton.Text;
            }
        }

        public IEnumerable<string> Items
        {
            get
            {
                return m_menu.MenuItems;
            }
            set
            {
                m_menu.MenuItems = value;
            }
        }

        public bool ButtonEnabled
        {
            get
            {
                return m_LeftButton.Enabled;
            }
            set
            {
                m_LeftButton.Enabled = value;
            }
        }

        public event EventHandler<ClickEventArgs> ButtonClick
        {
            add
            {
                m_LeftButton.Click += value;
            }
            remove
            {
                m_LeftButton.Click -= value;
            }
        }

        public event EventHandler<MenuItemEventArgs> MenuItemClick
        {
            add
            {
                m_menu.MenuItemClicked += value;
            }
            remove
            {
                m_menu.MenuItemClicked -= value;
            }
        }

        protected override void OnResize(SizeEventArgs e)
        {
            base.OnResize(e);
            // Layout is updated before the text is re-centred, because centring reads the new
            // Width.
            AdjustLayout();
            CalcDefaultTextLocation();
        }

        private void CalcDefaultTextLocation()
        {
            var textSize = MeasureText(Text, m_LeftButton.Font, 10000d, true);
            var textWidth = textSize.Width;
            // Centres the label across the whole control width rather than just the left button.
            // For example, with Width 120 and text 40 wide, the offset is (120 - 40) / 2 = 40.
            m_LeftButton.TextLocation = new global::Geometry.Size2D((Width - textWidth) / 2d, 0d);
        }

        private void AdjustLayout()
        {
            m_grid.Size = Size;
            // The menu is at least as wide as the control and is placed at the grid's bottom edge,
            // so it opens directly below the buttons.
            m_menu.MinWidth = Width;
            m_menu.Y = m_grid.Bottom;
        }
    }
}
