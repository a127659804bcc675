/*
 * A UI element that draws nothing and mirrors its bounds into a layout model. The constructor
 * registers that model with the editor's model registry. Assigning ScreenBounds updates the model
 * and the element's own bounds together.
 */
using Quaratia.Platform;

namespace Quaratia.Interaction.UIElements {
    /// <summary>
    /// Element without own rendering that writes its bounds back to a layout model.
    /// </summary>
    public class ModelBoundElement : UIElement {
        private readonly LayoutModel model;

        private bool selectable = true;

        public ModelBoundElement(Editor editor, LayoutModel model) : base(editor) {
            this.model = model;
            Editor.ModelRegistry.Register(this.model, true);
        }

        public DrawingRect ScreenBounds {
            set {
                // Origin is multiplied by Scale before it is subtracted, so the model gets the
                // screen rect shifted by the origin in screen units; the element itself stores the
                // rect divided by Scale.
                model.SetBounds(value - Editor.Origin * Editor.Scale);
                SetBounds(value / Editor.Scale);
            }
        }

        public override void Render(Graphics graphics) {
        }

        public override bool Selectable {
            get { return selectable; }
        }

        public void SetSelectable(bool value) {
            selectable = value;
        }

        /// <summary>
        /// Returning true reports every mouse move as handled.
        /// </summary>
        public override bool HandleMouseMove(Point point) {
            return true;
        }

        public override bool IsMouseHitTestBounds() {
            return true;
        }
    }
}
