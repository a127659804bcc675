/*
 * Implements a stage tool with two modes: slicing, shown with a slice cursor, and point editing of
 * a selected vector shape through a VectorEditor held on the shared Editors object. SwitchMode
 * shows the points tab info and adjusts the selection for the chosen mode. It then activates the
 * tool, sets the cursor and registers the tool on the stage. Activate starts a vector edit when
 * the primary selection is a VectorShape, and otherwise opens the diagram of a selected
 * DynamicPanel. Deactivate ends that edit. Mouse releases go to the pointer tool before the tool
 * reactivates, while rubber bands, keys 1 and 2, cancel and confirm act on the current edit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Client;
using Quaratia.Client.DiagramEditing;
using Quaratia.Client.DiagramEditing.Behaviors;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Localization;
using Quaratia.Platform;
using Quaratia.Rendering;
using Quaratia.Serialization;
using AxGraphics = global::lrbk.FrbA;
using AxCursor = global::srkn.frkx;

namespace Quaratia.StageController.Objects
{
	public class SliceTool : VectorShapeEditor
	{
		private static readonly AxCursor sliceCursor = new AxCursor(StringTable.Get(196822));

		private static readonly AxCursor pointCursor = new AxCursor(StringTable.Get(196860));

		private static readonly AxCursor addPointCursor = new AxCursor(StringTable.Get(196906));

		private static readonly AxCursor removePointCursor = new AxCursor(StringTable.Get(196944));

		private static readonly AxCursor movePointCursor = new AxCursor(StringTable.Get(196984));

		/// <summary>
		/// Set by KeepSelection and consumed on the next handled release, where it stops the
		/// pointer tool from updating the selection; it is then reset.
		/// </summary>
		internal bool keepSelection;

		/// <summary>
		/// True between a press and the following release; a release with no recorded press is not
		/// handled here.
		/// </summary>
		private bool pressed;

		private AxCursor cursor;

		public static AxCursor SliceCursor => sliceCursor;

		public static AxCursor PointCursor => pointCursor;

		public static AxCursor AddPointCursor => addPointCursor;

		public static AxCursor RemovePointCursor => removePointCursor;

		public static AxCursor MovePointCursor => movePointCursor;

		internal SliceTool(DiagramView stage)
			: base(stage)
		{
		}

		public override AxCursor Cursor => cursor;

		public override void OnToolSwitched(VectorShapeEditor previousTool)
		{
			// When switching from the same tool kind, the base switch handling is skipped.
			if (ToolKinds.IsSameTool(previousTool))
				return;
			base.OnToolSwitched(previousTool);
		}

        public void SwitchMode(bool forEditPoints, DiagramView stage)
        {
            stage.Client.MainWindow.PointsTabLabel.Info.Show(true);
            if (forEditPoints)
            {
                // In point-edit mode the primary DiagramObject is selected again so that Activate
                // finds it.
                var selection = stage.Selection.Primary<DiagramObject>();
                if (selection != null)
                    stage.SelectObject(selection, false, true);
            }
            else if (!stage.Selection.Is<DynamicPanel>())
            {
                // Slice mode clears the selection unless it is a DynamicPanel, which Activate then
                // opens.
                stage.ClearSelection(false, false);
            }
            // Activate must run before UpdateCursor, since the cursor depends on IsItemSelected,
            // which reads the VectorEdit that Activate creates.
            Activate(stage);
            UpdateCursor();
            stage.SetTool(this, true, false);
        }

		public override void Activate(DiagramView stage)
		{
			base.Activate(stage);
			if (Selection.TryGetPrimary<VectorShape>(out var shape))
			{
				VectorEdit = Editors.CreateVectorEdit(shape);
				VectorEdit.BeginEdit();
				return;
			}
			// This must happen before VectorEdit is nulled, because the setter ignores writes once
			// no edit exists.
			IsItemSelected = false;
			VectorEdit = null;
			if (Selection.TryGetPrimary<DynamicPanel>(out var dp))
				Stage.OpenDiagram(dp.CurrentPanelDiagram, null);
		}

		public override void Deactivate(DiagramView stage, VectorShapeEditor nextTool)
		{
			stage.Client.MainWindow.PointsTabLabel.Info.Show(false);
			if (VectorEdit == null)
				return;
			VectorEdit.EndEdit();
			VectorEdit = null;
		}

        /// <summary>
        /// Mirrors VectorEdit.IsSelectedItem; it reads false and drops writes when no edit is
        /// active.
        /// </summary>
        internal bool IsItemSelected
        {
            get
            {
                if (VectorEdit != null)
                    return VectorEdit.IsSelectedItem;
                return false;
            }
            set
            {
                if (VectorEdit == null)
                    return;
                VectorEdit.IsSelectedItem = value;
            }
        }

		public void ToggleItemSelected()
		{
			IsItemSelected = !IsItemSelected;
			UpdateCursor();
		}

		private void UpdateCursor()
		{
			// Null while an item is selected, so the stage cursor is cleared; otherwise the slice
			// cursor is used.
			cursor = IsItemSelected ? null : SliceCursor;
			Stage.SetCursor(cursor);
		}

		public void KeepSelection()
		{
			keepSelection = true;
		}

		public override bool OnMouseButton(AxMouseButtons button, bool released = false, bool shift = false, bool control = false)
		{
			if (released && pressed)
			{
				// The pointer tool handles the release first; reactivating afterwards gives a
				// newly selected shape a fresh VectorEdit.
				Tools.Pointer.UpdateSelection = !keepSelection;
				keepSelection = false;
				Tools.Pointer.OnMouseButton(button, true, false, false);
				Activate(Stage);
				pressed = false;
				return true;
			}
			pressed = !released;
			return false;
		}

		public override bool OnRubberBandEnd()
		{
			if (VectorEdit == null)
				return false;
			var rect = SelectionRect;
			// The band is shifted into shape coordinates by the shape offset before it is compared
			// with the frame.
			rect = rect - VectorEdit.Shape.Offset;
			// A band that reaches outside the shape frame ends editing instead of selecting
			// points.
			if (!VectorEdit.Frame.SizingRect.Contains(rect))
			{
				VectorEdit.ExitEdit(false);
				return true;
			}
			if (rect.IsEmpty(true))
				return false;
			VectorEdit.SelectPoints(rect, KeyState.GetModifiers());
			return true;
		}

		public override void Draw(AxGraphics graphics)
		{
			if (IsRubberBanding)
				DrawSelectionRect(graphics, SelectionRect);
			base.Draw(graphics);
		}

		/// <summary>
		/// Stored on the shared Editors object, so anything reading Editors.VectorEdit sees the
		/// same editor; only this class can set it through the property.
		/// </summary>
		public VectorEditor VectorEdit
		{
			get => Editors.VectorEdit;
			private set => Editors.VectorEdit = value;
		}

		public override void DrawContent(DiagramView view, AxGraphics graphics)
		{
			var vectorEdit = VectorEdit;
			if (vectorEdit != null)
				vectorEdit.DrawContent(graphics);
		}

		public override bool OnCancel(DiagramView stage)
		{
			return ExitEdit(false);
		}

        public bool ExitEdit(bool forSelectItems = false)
        {
            if (VectorEdit != null)
            {
                VectorEdit.ExitEdit(forSelectItems);
                return true;
            }
            // With no active edit, the stage falls back to the default tool and false reports the
            // key as unhandled.
            Stage.SelectDefaultTool();
            return false;
        }

		public override bool OnConfirm(DiagramView stage)
		{
			return ExitEdit(false);
		}

		public override bool OnKeyDown(DiagramView stage, AxKeys key)
		{
			// Key 2 rounds the selected points and key 1 sharpens them; both keys are consumed
			// even when no edit is active.
			if (key == AxKeys.D2)
            {
                var vectorEdit = VectorEdit;
                if (vectorEdit == null)
					return true;
				vectorEdit.RoundSelectedPoints(false, 3);
				return true;
			}
			if (key == AxKeys.D1)
			{
                var vectorEdit2 = VectorEdit;
                if (vectorEdit2 == null)
					return true;
                vectorEdit2.SharpenSelectedPoints(false);
				return true;
			}
			return base.OnKeyDown(stage, key);
		}
	}
}
