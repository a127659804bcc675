/*
 * Wraps a DocButton as a control that takes its initial size from the button and paints it through
 * the theme renderer, centered in its local bounds.
 */
using Quaratia.Core;
using Quaratia.Platform;
using RectangleD = global::Geometry.Rect;
using AxControl = global::Qw3.kwG;

namespace Quaratia.Components.Primitives
{
    public class DocButtonControl : AxControl {

        private DocButton _button;
        private SizeD _drawSize;

        public SizeD DrawSize {
            get { return _drawSize; }
            set {
                if (_drawSize != value) {
                    _drawSize = value;
                }
            }
        }

        public DocButton Button {
            get { return _button; }
            set { _button = value; }
        }

        /// <summary>
        /// The button's size is read at once, so a button is required here; assigning Button later
        /// does not resize the control.
        /// </summary>
        public DocButtonControl(DocButton Button) {
            _drawSize = SizeD.Empty;
            _button = Button;
            SetSize(_button.Size);
        }

        public override void OnPaint(IRenderContext RC) {
            if (_button != null) {
                IRenderer renderer = RC.GetRenderer();
                DocButton button = _button;
                RectangleD bounds;
                // An empty DrawSize, which is the default, centers the button's own size; any
                // other value replaces it.
                if (DrawSize.IsEmpty()) {
                    bounds = GeometryExtensions.Center(_button.Size, GetLocalBounds());
                } else {
                    bounds = GeometryExtensions.Center(DrawSize, GetLocalBounds());
                }
                // Always drawn in the default render state.
                ThemeRenderer.DrawButton(renderer, button, bounds, Quaratia.Platform.ButtonRenderState.Default);
            }
        }
    }
}
