/*
 * Edits each selected diagram object separately through the shared X, Y, Width and Height numeric
 * editors. RedoMove fills each editor from the selection, showing a value only when all objects
 * agree on it and blanking it otherwise, then refreshes the editors and defers to the base class.
 * When an editor changes and no update is in progress, its value is applied to every object on its
 * own. X and Y replace only that coordinate of each object's location, while Width and Height go
 * through per-object resizing.
 */
using System;
using System.Linq;
using PointD = global::Quaratia.Geometry.Vector2D;
using Bounds = global::Geometry.Rect;

namespace Quaratia.Client.ToolBoxes.Components
{

    public class GeometryHandlePercentMove : AbsoluteHandle
    {
        public GeometryHandlePercentMove(GeometryEditor owner, GeometryEditorMode mode, string toolTip = "Each Selected Item", RuleDialogAction toolTipDialogAction = null) : base(owner, mode, toolTip, toolTipDialogAction)
        {
        }

        /// <summary>
        /// Reads and writes the left-top nudge flag in NudgeSettings, so this handle's nudge state
        /// lives in that shared setting.
        /// </summary>
        protected override bool HandleInNudgeMode
        {
            get { return NudgeSettings.LeftTopInNudgeMode; }
            set { NudgeSettings.LeftTopInNudgeMode = value; }
        }

        protected override HandleImage Image
        {
            get { return HandleImages.PercentMove(); }
        }

        protected override bool SnapEnabled
        {
            // Snapping applies in left-top nudge mode even when the editor-wide snap setting is
            // off.
            get { return NudgeSettings.LeftTopInNudgeMode || EditorSettings.SnapEnabled; }
        }

        protected override void RedoMove()
        {
            // Guards setLocations, which reads Objects[0] and would fail on an empty selection.
            if (Objects.Any())
            {
                double getFirstValue(DiagramObject obj) => Quaratia.Platform.MathUtil.LocationValue(obj.Y);
                setLocations(YEditor(), getFirstValue);

                double getFirstValue1(DiagramObject obj) => Quaratia.Platform.MathUtil.LocationValue(obj.X);
                setLocations(XEditor(), getFirstValue1);

                double getFirstValue2(DiagramObject obj) => Quaratia.Platform.MathUtil.SizeValue(obj.Width);
                setLocations(WidthEditor(), getFirstValue2);

                double getFirstValue3(DiagramObject obj) => Quaratia.Platform.MathUtil.SizeValue(obj.Height);
                setLocations(HeightEditor(), getFirstValue3);

                RefreshEditors();
            }

            base.RedoMove();
        }

        public void setLocations(NumericEditor maybeEditor, Func<DiagramObject, double> getNumber)
        {
            // The first object is the reference, and every other object must lie within 1e-05 of
            // it. Example: X values 10 and 10.000001 show 10, while 10 and 25 clear the editor so
            // it reads as mixed.
            double firstValue = getNumber(Objects[0]);
            if (Objects.Skip(1).All(obj => Quaratia.Platform.MathUtil.AreClose(firstValue, getNumber(obj), 1e-05)))
            {
                // Rounds to a whole number with midpoints away from zero, so 12.5 shows as 13 and
                // -12.5 as -13.
                maybeEditor.setValue(Quaratia.Platform.MathUtil.Round(firstValue, 0, MidpointRounding.AwayFromZero), false);
            }
            else
            {
                maybeEditor.clearValue();
            }
        }

        protected override void OnXChanged(object sender, EventArgs e)
        {
            if (!IsUpdating)
            {
                ApplyToObjects(WithEditorX);
            }
        }

        protected override void OnYChanged(object sender, EventArgs e)
        {
            if (!IsUpdating)
            {
                ApplyToObjects(WithEditorY);
            }
        }

        protected override void OnWidthChanged(object sender, EventArgs e)
        {
            if (!IsUpdating)
            {
                ResizeObjects(ResizeWidth, true, false);
            }
        }

        protected override void OnHeightChanged(object sender, EventArgs e)
        {
            if (!IsUpdating)
            {
                ResizeObjects(ResizeHeight, false, true);
            }
        }

        private Bounds WithEditorX(DiagramObject obj)
        {
            // Only X comes from the editor, and each object keeps its own Y and size, so all
            // selected objects end up sharing the same X.
            double x = XEditor().Value;
            PointD location = obj.Location;
            return new Bounds(new PointD(x, location.Y), obj.Size);
        }

        private Bounds WithEditorY(DiagramObject obj)
        {
            PointD location = obj.Location;
            return new Bounds(new PointD(location.X, YEditor().Value), obj.Size);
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
