/*
 * Builds a drop-down list from a text button and an arrow button placed side by side in a one-row
 * grid, with a hidden menu below them. Clicking the arrow focuses and opens the menu. The menu's
 * open and close events set and clear the arrow's pressed look. Text, items, enabled state and
 * both public events pass straight through to the inner text button or menu. Each resize stretches
 * the grid, matches the menu's width to the control, places the menu under the grid and recentres
 * the text.
 */
using System;
using System.Collections.Generic;
using Quaratia.Core;
using Quaratia.Core.Drawing;
using Quaratia.Platform.WindowlessControls;
using GridPanel = global::Quaratia.Platform.GridPanel;

namespace Quaratia.Drawing
{
    public class DropDownList : Widget
    {
        private readonly CustomDrawButton _textButton;
        private readonly CustomDrawButton _arrowButton;
        protected readonly DropDownMenu dropDown;
        private readonly GridPanel _buttonPanel;

        #region Constructors
        public DropDownList()
        {
            var buttonPanel = new GridPanel();
            // The first column stretches to the remaining width for the text button, and the
            // second column is a fixed 26-unit slot for the arrow.
            buttonPanel.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(26d, double.MinValue) });
            buttonPanel.SetSpacing(1d);
            buttonPanel.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            _buttonPanel = buttonPanel;

            var textButton = new CustomDrawButton();
            textButton.SetCustomDrawType(CustomDrawType.SplitButtonLeft);
            _textButton = textButton;

            // The field is typed as CustomDrawButton but holds an ArrowButton instance.
            var arrowButton = new ArrowButton();
            arrowButton.SetCustomDrawType(CustomDrawType.SplitButtonRight);
            _arrowButton = arrowButton;
            _arrowButton.Click += OnArrowButtonClick;

            var dropDownMenu = new DropDownMenu();
            dropDownMenu.Visible = false;
            // The menu starts hidden and zero-sized. It gets its width in LayoutChildren and
            // appears only through ShowDropDown.
            dropDownMenu.Size = new Size2D(0d, 0d);
            dropDown = dropDownMenu;
            dropDown.Opened += OnDropDownOpened;
            dropDown.Closed += OnDropDownClosed;

            _buttonPanel.AddChildren(new Widget[] { _textButton, _arrowButton });
            // The menu is a child of this control, not of the grid, so LayoutChildren can position
            // it below the button panel.
            AddChildren(new Widget[] { _buttonPanel, dropDown });
        }
        #endregion

        #region Event Handlers
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            // Releases the arrow's pressed state once the menu closes and asks the arrow to
            // repaint.
            _arrowButton.SetPressed(false);
            _arrowButton.Invalidate(false, false);
        }

        private void OnDropDownOpened(object sender, ListEventArgs e)
        {
            _arrowButton.SetPressed(true);
        }

        private void OnArrowButtonClick(object sender, ButtonClickEventArgs e)
        {
            dropDown.Focus();
            dropDown.ShowDropDown();
        }
        #endregion

        public override string Text
        {
            get { return _textButton.Text; }
            set
            {
                // Changing the text recentres it, because the offset depends on the text's
                // measured width.
                _textButton.Text = value;
                CenterText();
            }
        }

        public IEnumerable<string> Items
        {
            get { return dropDown.Items; }
            set { dropDown.Items = value; }
        }

        public bool TextButtonEnabled
        {
            get { return _textButton.Enabled; }
            set { _textButton.Enabled = value; }
        }

        public event EventHandler<ButtonClickEventArgs> TextButtonClick
        {
            add { _textButton.Click += value; }
            remove { _textButton.Click -= value; }
        }

        public event EventHandler<ListEventArgs> ItemSelected
        {
            // Handlers are attached directly to the menu's event; this control keeps no separate
            // subscriber list.
            add { dropDown.ItemSelected += value; }
            remove { dropDown.ItemSelected -= value; }
        }

        protected override void OnResize(ResizeEventArgs e)
        {
            base.OnResize(e);
            // Children are laid out for the new size first, then the text offset is recomputed
            // from the new width.
            LayoutChildren();
            CenterText();
        }

        private void CenterText()
        {
            // Measures with a 10000-unit width limit, then offsets the text by half the leftover
            // width. For example, a 200-wide control with 60-wide text gives an offset of 70, and
            // text wider than the control gives a negative offset.
            Size2D textSize = Widget.MeasureText(Text, _textButton.Font, 10000d, true);
            double textWidth = textSize.Width;
            _textButton.SetTextOffset(new Size2D((Width - textWidth) / 2d, 0d));
        }

        private void LayoutChildren()
        {
            // The panel fills the whole control, and the menu matches its width and sits at the
            // panel's bottom edge.
            _buttonPanel.Size = Size;
            dropDown.SetDropDownWidth(Width);
            dropDown.Y = _buttonPanel.Bottom;
        }
    }
}
