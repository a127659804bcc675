/*
 * Lets the button be dragged by pressing on the control held in path and then moving the mouse
 * over contentPanel. A press records the screen cursor position and its offset from AxLocation, a
 * move of more than one unit clears ContainerInfo.IsClick and repositions the button, and a
 * mouse-up ends the drag.
 */
using System.Windows.Forms;
using AxDrawing;
using QuaratiaProWinForms;
using AxPoint = global::Quaratia.Geometry.Vector2D;

namespace QuaratiaPlayer
{
    public class TouchFriendlyToggleButton : TouchFriendlyButton
    {
        private AxReplacableUserControl _path;
        public AxReplacableUserControl path
        {
            get
            {
                return _path;
            }
            set
            {
                // Assigning the same control again is skipped so the handler is not attached
                // twice, and the old control is detached so it no longer starts drags.
                if (_path != value)
                {
                    if (_path != null)
                        _path.MouseDown -= TouchFriendlyToggleButton_MouseDown;
                    _path = value;
                    if (_path != null)
                        _path.MouseDown += TouchFriendlyToggleButton_MouseDown;
                }
            }
        }
        private bool pathMouseDown=false;
        private AxPoint lastMousePosition;
        private AxPoint dragOffset;

        protected override void Dispose(bool dispose)
        {
            if (dispose)
            {
                if (path != null)
                    path.MouseDown -= TouchFriendlyToggleButton_MouseDown;
                contentPanel.MouseMove -= contentPanel_MouseMove;
                contentPanel.MouseUp -= contentPanel_MouseUp;
            }
            base.Dispose(dispose);
        }
        private void TouchFriendlyToggleButton_MouseDown(object sender, MouseEventArgs e)
        {
            pathMouseDown = true;
            lastMousePosition = Control.MousePosition.ToAxPoint();
            // Example: cursor (150,80) with AxLocation (100,50) gives offset (50,30), so a later
            // cursor at (160,90) places the button at (110,60).
            dragOffset = lastMousePosition - AxLocation;
        }
        private void contentPanel_MouseUp(object sender, MouseEventArgs e)
        {
            pathMouseDown = false;
        }
        private void contentPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (!pathMouseDown)
                return;
            AxPoint position = Control.MousePosition.ToAxPoint();
            // Moves of one unit or less are ignored, so slight jitter neither clears IsClick nor
            // shifts the button.
            if (AxMath.Distance(position, lastMousePosition) > 1d)
            {
                ContainerInfo.IsClick = false;
                lastMousePosition = position;
                position = position - dragOffset;
                AxLocation = position;
            }
        }
    }
}
