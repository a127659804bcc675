/*
 * Canvas component for one panel diagram, holding its PanelComponentState and SketchPanelDiagram.
 * It builds ResizingPanelComponentHandler handles, narrows interaction targets to page objects
 * whose page is this diagram, and takes its origin from the diagram. Setting Editor moves its
 * registration from the old editor to the new one, and disposal sets Editor to null, which
 * unregisters it.
 */
using System;
using AxCanvas.UI.Canvas.Components;
using AxCanvas.UI.Canvas.Interactions;
using AxCanvas.UI.Canvas.Resizing.Panel;
using AxCanvas.UI.Canvas.States.Panel;
using AxCanvas.UI.Canvas.Support;
using Quaratia.Platform;
using AxCanvas.Controls;
using Quaratia.Types.Document.ModelObjects;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.MVC.Editor.UI.ViewModels.Editors.CanvasEditor
{
    public class CanvasPanelComponent : CanvasComponent, IDisposable
    {
        private bool isDisposed;

        public PanelComponentState State { get; private set; }
        public SketchPanelDiagram PanelDiagram { get; private set; }

        public CanvasPanelComponent(CanvasEditor canvasEditor,
            PanelComponentState state, SketchPanelDiagram panelDiagram)
            : base(canvasEditor)
        {
            State = state;
            PanelDiagram = panelDiagram;
        }

        public override InteractionTarget InteractionTarget()
        {
            // Keeps only the page objects whose Page equals PanelDiagram, as tested by
            // IsPageOwned.
            return new InteractionTarget(CollectionsExtensions.Filter<PageObject>(base.InteractionTarget(), m => IsPageOwned(m)));
        }

        protected override HandlesModel BuildHandles(Position exceptPosition)
        {
            return new ResizingPanelComponentHandler(this, exceptPosition);
        }

        /// <summary>
        /// The locked state is shown only while the editor's selection is not empty.
        /// </summary>
        protected override bool ShouldShowLockedState => !SelectionExtensions.IsEmpty(Editor.Selection);

        public override CanvasEditor Editor
        {
            get
            {
                return base.Editor;
            }
            set
            {
                // Unregisters from the old editor before switching and registers with the new one
                // afterwards; a null editor on either side skips that step.
                Editor?.RemovePanelComponent(this);
                base.Editor = value;
                Editor?.AddPanelComponent(this);
            }
        }

        internal override PointD Origin => PanelDiagram.Origin;

        public void Scale(double scaleX, double scaleY, Position position, PointD anchor)
        {
            (Handles(position) as ResizingPanelComponentHandler).ScaleBy(scaleX, scaleY, anchor);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    // Assigning null runs the Editor setter, removing this component from its
                    // editor before the other references are cleared; isDisposed makes later calls
                    // do nothing.
                    Editor = null;
                    State = null;
                    PanelDiagram = null;
                }
                isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private bool IsPageOwned(PageObject pageObject)
        {
            return object.Equals(pageObject.Page, PanelDiagram);
        }
    }
}
