/*
 * Overlay adorner for the panels chooser that can be moved in any direction but not resized; each
 * drag step first selects the chooser's current panel in the editor and then hands the movement to
 * the base adorner handling.
 */
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia
{
    public class DynamicPanelsChooserGrip : DiagramAdorner
    {
        private readonly DynamicPanelsChooser chooser;

        public override bool IsOverlay
        {
            get { return true; }
        }

        public DynamicPanelsChooserGrip(IEditor editor, DynamicPanelsChooser chooser) : base(editor, chooser)
        {
            this.chooser = chooser;
            SetMovementFreedom(MovementFreedom.All);
        }

        public override void OnDrag(double deltaX, double deltaY, PointD location)
        {
            Editor.SelectWidget(chooser.Panel);
            base.OnDrag(deltaX, deltaY, location);
        }

        public override bool IsResizable
        {
            get { return false; }
        }
    }
}
