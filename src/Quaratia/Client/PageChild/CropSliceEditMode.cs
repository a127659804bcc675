/*
 * Edit mode for cropping and slicing a selected vector shape through a CropSliceController that is
 * kept on UiModel. Start adjusts the selection, binds the controller in SetInitialSelection, sets
 * the cursor from the controller's slicing state and only then installs the mode. Clicks inside
 * the controller's feedback sizing rectangle add slices, while clicks outside it, Escape and
 * Cancel finish without applying. A double click is handed to Select mode and then rebinds the
 * controller to the new selection. Deactivate clears the toolbar Info flag and releases the
 * controller.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Client.PageChild.DrawingCanvas;
using Quaratia.Client.Global;
using Quaratia.Client.Properties;
using Quaratia;
using Quaratia.Client.DiagramEditing;
using Quaratia.Client;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Client.PageChild.Diagram;
using Quaratia.Client.Object.Feedback;
using Diagram = Quaratia.Client.PageChild.Diagram.DiagramController;

namespace Quaratia.Client.PageChild
{
    public class CropSliceEditMode : EditMode
    {
        #region Static Cursors
        /// <summary>
        /// Created once in the static constructor and shared by every instance of this mode.
        /// </summary>
        private static readonly Cursor _nowSlicingCursor, _yesSliceCursor, _noSliceCursor, _cropCursor, _overrideCursor;

        public static Cursor NowSlicingCursor { get { return _nowSlicingCursor; } }
        public static Cursor CanSliceCursor { get { return _yesSliceCursor; } }
        public static Cursor CannotSliceCursor { get { return _noSliceCursor; } }
        public static Cursor CropCursor { get { return _cropCursor; } }
        public static Cursor CropOverrideCursor { get { return _overrideCursor; } }
        #endregion

        /// <summary>
        /// Set by StartSlicing and cleared on a handled double click, where it decides whether
        /// Select mode keeps its selection.
        /// </summary>
        internal bool _isNowSlicing;
        /// <summary>
        /// Becomes true after a plain press, so that only a double-click press following one is
        /// handled as a double click.
        /// </summary>
        private bool _awaitingDoubleClick;

        /// <summary>
        /// Null while slicing is on (see UpdateCursor).
        /// </summary>
        private Cursor _currCrsr;

        static CropSliceEditMode()
        {
            _nowSlicingCursor = new Cursor("NowSlicingCursor");
            _yesSliceCursor = new Cursor("CanSliceCursor");
            _noSliceCursor = new Cursor("CannotSliceCursor");
            _cropCursor = new Cursor("CropCursor");
            _overrideCursor = new Cursor("CropOverrideCursor");
        }

        internal CropSliceEditMode(DiagramController controller) : base(controller) { }

        public override Cursor MouseCursor
        {
            get
            {
                return _currCrsr;
            }
        }

        public override void OnEnter(EditMode previousMode)
        {
            // Entering from a transient mode skips the base entry logic.
            if (!EditModeUtil.IsTransient(previousMode))
                base.OnEnter(previousMode);
        }

        public void Start(bool selectImage, Quaratia.DocumentModel.Objects.Diagram controller)
        {
            controller.Client.GetMainWindow().GetToolbar().Info.SetValue(true);
            // Without selectImage the selection is cleared unless a DynamicPanel is selected,
            // because SetInitialSelection opens that panel's diagram.
            if (selectImage)
            {
                var image = controller.Selection.GetFirstOfTypeFromSelection<ImageWidget>();
                if (image != null)
                    controller.SelectWidget(image, false, true);
            }
            else if (!controller.Selection.HasTypeInSelection<DynamicPanel>())
            {
                controller.DeselectAll(false, false);
            }

            // The controller must be bound before UpdateCursor, which reads HasSlicing from it.
            SetInitialSelection(controller);
            UpdateCursor();
            controller.SetEditMode(this, true, false);
        }

        public override void SetInitialSelection(Quaratia.DocumentModel.Objects.Diagram controller)
        {
            base.SetInitialSelection(controller);

            VectorShape chart;
            // A selected VectorShape takes precedence, and the early return skips the reset and
            // DynamicPanel handling below.
            if (Selection.GetFirstOfTypeFromSelection<VectorShape>(out chart))
            {
                CropSliceController = UiModel.MatchVectorShape(chart);
                CropSliceController.Activate();
                return;
            }

            // Runs while CropSliceController still holds the earlier controller, so that
            // controller's slicing is switched off before it is dropped.
            HasSlicing = false;
            CropSliceController = null;

            DynamicPanel dp;
            if (Selection.GetFirstOfTypeFromSelection<DynamicPanel>(out dp))
                Controller.OpenDiagram(dp.CurrentPanelDiagram, null);
        }

        public override void Deactivate(Quaratia.DocumentModel.Objects.Diagram controller, EditMode nextMode)
        {
            controller.Client.GetMainWindow().GetToolbar().Info.SetValue(false);
            if (CropSliceController != null)
            {
                CropSliceController.Deactivate();
                CropSliceController = null;
            }
        }

        internal bool HasSlicing
        {
            // Reads false with no controller, and the setter does nothing in that case.
            get { return CropSliceController != null && CropSliceController.HasSlicing(); }
            set
            {
                if (CropSliceController != null)
                    CropSliceController.SetHasSlicing(value);
            }
        }

        public void ToggleSlice()
        {
            HasSlicing = !HasSlicing;
            UpdateCursor();
        }

        private void UpdateCursor()
        {
            // Slicing on passes null to SetCursor; slicing off shows NowSlicingCursor.
            _currCrsr = HasSlicing ? null : NowSlicingCursor;
            Controller.SetCursor(_currCrsr);
        }

        public void StartSlicing()
        {
            _isNowSlicing = true;
        }

        public override bool OnMouseDown(AxMouseButtons button, bool doubleClick = false, bool control = false, bool alt = false)
        {
            if (doubleClick && _awaitingDoubleClick)
            {
                // Select mode keeps its selection only if StartSlicing was not called; the
                // forwarded press is flagged as a double click, and the controller is then
                // rebound.
                EditModes.Select.KeepSelection = !_isNowSlicing;
                _isNowSlicing = false;
                EditModes.Select.OnMouseDown(button, true, false, false);
                SetInitialSelection(Controller);
                _awaitingDoubleClick = false;
                return true;
            }

            // A plain press arms the flag and a double press without one disarms it; either way
            // the press is left to other handlers.
            _awaitingDoubleClick = !doubleClick;
            return false;
        }

        public override bool OnMouseClick()
        {
            if (CropSliceController == null)
                return false;

            var point = GetMousePoint();
            // Subtracting the target's location makes the point relative to the target, the frame
            // used by SizingRect and AddSlice.
            point = point - CropSliceController.GetTarget().GetLocation();
            if (!CropSliceController.Feedback.SizingRect.Contains(point))
            {
                // A click outside the sizing rectangle ends cropping without applying and is
                // consumed.
                CropSliceController.Finish(false);
                return true;
            }

            // A point that IsEmpty(true) reports as empty adds no slice and leaves the click
            // unhandled.
            if (point.IsEmpty(true))
                return false;

            // The slice type is read from SliceSettings at click time.
            CropSliceController.AddSlice(point, SliceSettings.CurrentSliceType());
            return true;
        }

        public override void Paint(GraphicsData graphics)
        {
            if (IsMouseOver())
                DrawMousePosition(graphics, GetMousePoint());

            base.Paint(graphics);
        }

        public CropSliceController CropSliceController
        {
            // Held on UiModel rather than in this mode, so anything reading
            // UiModel.CropSliceController sees the same instance.
            get { return UiModel.CropSliceController; }
            private set { UiModel.CropSliceController = value; }
        }

        public override void Drive(Quaratia.DocumentModel.Objects.Diagram controller, GraphicsData graphics)
        {
            var cropSliceController = CropSliceController;
            if (cropSliceController != null)
                cropSliceController.DrawFeedback(graphics);
        }

        public override bool OnEscapeKey(Quaratia.DocumentModel.Objects.Diagram controller)
        {
            return Finish(false);
        }

        /// <summary>
        /// With a controller this only asks it to finish and returns true, leaving the mode active;
        /// without one it exits the edit mode and returns false.
        /// </summary>
        public bool Finish(bool apply = false)
        {
            if (CropSliceController != null)
            {
                CropSliceController.Finish(apply);
                return true;
            }

            Controller.ExitEditMode();
            return false;
        }

        public override bool Cancel(Quaratia.DocumentModel.Objects.Diagram controller)
        {
            return Finish(false);
        }

        public override bool OnKeyDown(Quaratia.DocumentModel.Objects.Diagram controller, AxKeys key)
        {
            // D1 sharpens and D2 rounds the selected points, passing 3 to RoundSelectedPoints;
            // both keys are consumed even with no controller, so base handling never sees them.
            if (key == AxKeys.D1)
            {
                var cropSliceController = CropSliceController;
                if (cropSliceController != null)
                    cropSliceController.SharpenSelectedPoints(false);
                return true;
            }

            if (key == AxKeys.D2)
            {
                var cropSliceController = CropSliceController;
                if (cropSliceController != null)
                    cropSliceController.RoundSelectedPoints(false, 3);
                return true;
            }

            return base.OnKeyDown(controller, key);
        }
    }
}
