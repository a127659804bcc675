/*
 * Adds two icon buttons at the right edge of a multi-line text box. The reported right padding
 * grows by the buttons' width so text stays clear of them. On resize both buttons are
 * repositioned, and on text change the clear button's visibility and the action button's active
 * state follow whether text is empty.
 */
using System;
using Eff_Platform_Public;
using Quaratia_Platform;
using Quaratia_Platform_Public;
using Quaratia_Platform_Public_View;
using Quaratia_Platform_Public_View_Drawing;

namespace Quaratia.Interactive.Controls
{
    /// <summary>
    /// A text box with a clear button and an action button placed at its right edge.
    /// </summary>
    public class SearchTextBox : RMultiLineTextBox
    {
        private readonly RIconButton _clearButton;

        private readonly RIconButton _actionButton;

        private readonly double _buttonsWidth;

        /// <summary>
        /// The getter adds the buttons' width to the stored padding, but the setter stores only the
        /// caller's value, so reading back returns more than was written.
        /// </summary>
        public override double RightPadding
        {
            get
            {
                return base.RightPadding + _buttonsWidth;
            }
            set
            {
                base.RightPadding = value;
            }
        }

        protected override void OnResize(RResizeEventArgs e)
        {
            base.OnResize(e);
            double offset = 0;
            if (_actionButton != null)
            {
                _actionButton.Location = new RPointD(Width - _actionButton.Width - 4, Height / 2 - _actionButton.Height / 2 + 1);
                // Offset runs from the action button's left edge to the right edge, so the clear
                // button sits 4 units left of it; for example, Width 200 and button width 16 give
                // X 180 and offset 20.
                offset = Width - _actionButton.X;
            }
            if (_clearButton != null)
            {
                _clearButton.Location = new RPointD(Width - offset - _clearButton.Width - 4, Height / 2 - _clearButton.Height / 2);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_clearButton != null)
            {
                _clearButton.Visible = Text != "";
            }
            if (_actionButton != null)
            {
                _actionButton.SetActive(Text != "");
            }
        }

        /// <summary>
        /// Marks any input event as handled.
        /// </summary>
        private static void SuppressMouseEvent(object sender, object e)
        {
            ((RInputEventArgs)e).Handled = true;
        }

        private void HandleClearButtonMouseDown(object sender, MouseEventArgs e)
        {
            Clear();
        }
    }
}
