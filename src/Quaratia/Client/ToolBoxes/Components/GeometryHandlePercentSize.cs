/*
 * Treats the selection as one combined block in the X, Y, Width and Height editors. RedoMove shows
 * the rounded combined bounds of all objects, then refreshes the editors and defers to the base
 * class. Changing X or Y moves the whole selection by the gap between the combined bounds and the
 * editor value, so objects keep their relative positions. Changing Width or Height resizes the
 * group as one box through a bottom-right resize operation. A lone Layer and the table or menu
 * case are resized object by object instead.
 */
using System;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;
using Bounds = global::Geometry.Rect;

namespace Quaratia.Client.ToolBoxes.Components
{

    public class GeometryHandlePercentSize : AbsoluteHandle
    {
        public GeometryHandlePercentSize(GeometryEditor owner, GeometryEditorMode mode, string toolTip = "", RuleDialogAction toolTipDialogAction = null) : base(owner, mode, toolTip, toolTipDialogAction)
        {
        }

        protected override bool HandleInNudgeMode
        {
            get { return NudgeSettings.RightBottomInNudgeMode; }
            set { NudgeSettings.RightBottomInNudgeMode = value; }
        }

        protected override HandleImage Image
        {
            get { return HandleImages.PercentSize(); }
        }

        protected override bool SnapEnabled
        {
            // Snapping applies in right-bottom nudge mode even when the editor-wide snap setting
            // is off.
            get { return NudgeSettings.RightBottomInNudgeMode || EditorSettings.SnapEnabled; }
        }

        private bool IsTableOrMenu
        {
            get
            {
                // First() throws on an empty selection, so the width and height handlers check
                // that Objects is not empty before reading this. A TableCell first object counts
                // however many objects are selected. A Table or MenuObject counts only when it is
                // the sole object and its R0Tc() result is a MenuObject.
                DiagramObject first = Objects.First();
                if (first is TableCell)
                {
                    return true;
                }
                if (Objects.Count != 1)
                {
                    return false;
                }
                if (first is Table || first is MenuObject)
                {
                    return first.R0Tc() is MenuObject;
                }
                return false;
            }
        }

        protected override void RedoMove()
        {
            if (Objects.Any())
            {
                // The displayed values are the rounded combined bounds, not any single object's
                // geometry.
                Bounds bounds = GeometryUtil.Combine(Objects).GetBounds().Rounded(false);
                XEditor().setValue(bounds.X, false);
                YEditor().setValue(bounds.Y, false);
                WidthEditor().setValue(bounds.Width, false);
                HeightEditor().setValue(bounds.Height, false);
                RefreshEditors();
            }

            base.RedoMove();
        }

        protected override void OnXChanged(object sender, EventArgs e)
        {
            if (!IsEditable() || IsUpdating || CollectionUtil.IsEmpty(SelectedObjects()))
            {
                return;
            }

            Bounds bounds = GeometryUtil.Combine(Objects).GetBounds();
            // Example: a combined X of 40 and an editor value of 55 give deltaX -15, so the
            // selection moves by +15 along X. Differences within 1e-05 move nothing.
            double deltaX = bounds.X - XEditor().Value;
            if (!MathUtil.IsZero(deltaX, 1e-05))
            {
                Editor.MoveObjects(CollectionUtil.ToArray(SelectedObjects()), new PointD(-deltaX, 0d), true, true);
            }
        }

        protected override void OnYChanged(object sender, EventArgs e)
        {
            if (!IsEditable() || IsUpdating || CollectionUtil.IsEmpty(SelectedObjects()))
            {
                return;
            }

            Bounds bounds = GeometryUtil.Combine(Objects).GetBounds();
            // The sign is flipped as for X, so the offset runs from the combined bounds' Y to the
            // editor value.
            double deltaY = bounds.Y - YEditor().Value;
            if (!MathUtil.IsZero(deltaY, 1e-05))
            {
                Editor.MoveObjects(CollectionUtil.ToArray(SelectedObjects()), new PointD(0d, -deltaY), true, true);
            }
        }

        protected override void OnWidthChanged(object sender, EventArgs e)
        {
            if (!IsEditable() || IsUpdating || CollectionUtil.IsNullOrEmpty(Objects))
            {
                return;
            }

            // A single Layer or the table or menu case skips the group resize and is resized per
            // object, with only the width flag set.
            if ((Objects.Count == 1 && Objects.First() is Layer) || IsTableOrMenu)
            {
                ResizeObjects(ResizeWidth, true, false);
                return;
            }

            double width = WidthEditor().Value;
            Bounds bounds = GeometryUtil.Combine(Objects).GetBounds();
            // Example: a combined width of 100 and an editor value of 130 give deltaWidth 30. It
            // is applied horizontally through one resize operation that is started at the origin,
            // updated once and finished, so the selection is resized as a single box.
            double deltaWidth = width - bounds.Width;
            if (!MathUtil.IsZero(deltaWidth, 1e-05))
            {
                ResizeOperation resize = Surface().Interaction().BeginResize(Position.BottomRight);
                resize.Start(PointD.Zero, false);
                resize.Update(deltaWidth, 0d, PointD.Zero, true, SnapEnabled, Orientation.Horizontal, true);
                resize.Finish(false);
            }
        }

        protected override void OnHeightChanged(object sender, EventArgs e)
        {
            if (!IsEditable() || IsUpdating || CollectionUtil.IsNullOrEmpty(Objects))
            {
                return;
            }

            // Mirrors the width path, passing only the height flag to ResizeObjects.
            if ((Objects.Count == 1 && Objects.First() is Layer) || IsTableOrMenu)
            {
                ResizeObjects(ResizeHeight, false, true);
                return;
            }

            double height = HeightEditor().Value;
            Bounds bounds = GeometryUtil.Combine(Objects).GetBounds();
            // A positive delta grows the combined height and a negative one shrinks it, and the
            // update is limited to the vertical orientation.
            double deltaHeight = height - bounds.Height;
            if (!MathUtil.IsZero(deltaHeight, 1e-05))
            {
                ResizeOperation resize = Surface().Interaction().BeginResize(Position.BottomRight);
                resize.Start(PointD.Zero, false);
                resize.Update(0d, deltaHeight, PointD.Zero, true, SnapEnabled, Orientation.Vertical, true);
                resize.Finish(false);
            }
        }

        private Bounds ResizeWidth(DiagramObject obj)
        {
            return ResizedBounds(obj, true);
        }

        private Bounds ResizeHeight(DiagramObject obj)
        {
            return ResizedBounds(obj, false);
        }
    }
}
