/*
 * Resize handles for a panel component that forward each gesture to its PanelComponentState. A
 * resize scales the state by the ratio to the size at gesture start, a move marks the state as
 * moved, and mouse-up and release notify the state. ScaleBy goes the other way, resizing the
 * handles from given factors without touching the state.
 */
using AxCanvas.Controls;
using AxCanvas.UI.Canvas.Components;
using AxCanvas.UI.Canvas.Interactions;
using AxCanvas.UI.Canvas.States.Panel;
using AxCanvas.UI.Canvas.Support;
using Quaratia.MVC.Editor.UI.ViewModels.Editors.CanvasEditor;
using Quaratia.Types.Document.ModelObjects;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AxCanvas.UI.Canvas.Resizing.Panel
{
    public class ResizingPanelComponentHandler : CanvasComponent.HandlesModel
    {
        /// <summary>
        /// Both properties use an as-cast of Owner, so if Owner is not a CanvasPanelComponent,
        /// Component and State access fail on null.
        /// </summary>
        private PanelComponentState State => Component.State;

        private CanvasPanelComponent Component => Owner as CanvasPanelComponent;

        public CanvasDiagram Diagram => Owner.Diagram;

        public bool HasTargets => CollectionsExtensions.Any<PageObject>(Targets);

        protected override InteractionTarget Targets => Component.InteractionTarget();

        public ResizingPanelComponentHandler(CanvasPanelComponent component, Quaratia.Platform.Position exceptPosition)
            : base(component, exceptPosition)
        {
        }

        public override bool MouseUp(PointD point)
        {
            State.MouseUp(Component, Position, point);
            return base.MouseUp(point);
        }

        public override void Resize(double width, double height, PointD anchor)
        {
            // Ratios are taken against StartSize, not the previous step, e.g. a start width of 200
            // resized to 300 gives scaleX 1.5; a zero start dimension gives infinity or NaN.
            double scaleX = width / StartSize.Width;
            double scaleY = height / StartSize.Height;
            base.Resize(width, height, anchor);
            State.Scale(scaleX, scaleY, anchor);
        }

        public void ScaleBy(double scaleX, double scaleY, PointD anchor)
        {
            double width = scaleX * StartSize.Width;
            double height = scaleY * StartSize.Height;
            base.Resize(width, height, anchor);
        }

        public override void Moved(double dx, double dy)
        {
            State.SetMoved(true);
        }

        public override void Release(bool cancel = false)
        {
            // The base release always receives false, whatever cancel was, and only then does the
            // state end its resize.
            base.Release(false);
            State.EndResize();
        }
    }
}
