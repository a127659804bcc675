/*
 * Handles drag-and-drop and mouse input for the guides layer. A guide dragged in from a ruler is
 * tracked by the placeholder NewGuideLine, which follows the editor's drag location and becomes a
 * real guide on drop. Mouse moves over existing guide zones update drag feedback and decide which
 * zones show their location text. IsDraggingFromRuler, LocationLabel and IsOutsideView are shared
 * with the main part of the class, and the drag methods rely on DragEnter having set
 * IsDraggingFromRuler first.
 */
using System.Linq;
using System.Collections.Generic;
using Quaratia.Client;
using Quaratia.Client.Diagram;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace MelsaVan.Pages.PageGuidesLayer {
	partial class GuidesLayerView {
		/// <summary>
		/// Acts only when the editor reports a guide being dragged from a ruler. Selection is
		/// cleared with an event, and setting IsDraggingFromRuler also tells the editor that a
		/// ruler drag is active.
		/// </summary>
		public override void DragEnter(PlatformDragEventArgs e) {
			if(Editor.GetDraggedRulerGuide() != null) {
				DeselectGuides(true);
				NewGuideLine.Orientation = Editor.GetDraggedRulerGuide().Orientation;
				NewGuideLine.Visible = true;
				NewGuideLine.UpdateLocationText();
				LocationLabel.MoveTo(e.Location);
				LocationLabel.Visible = true;
				IsDraggingFromRuler = true;
				// The deltas are zero because the placeholder has no guide, so Drag takes its
				// value straight from the location coordinate.
				NewGuideLine.Drag(0d, 0d, Editor.GetDragLocation());
			}
			base.DragEnter(e);
		}

		public override void DragOver(PlatformDragEventArgs e) {
			if(IsDraggingFromRuler) {
				e.SetHandled(true);
				e.SetEffect(AxDragDropEffects.Copy);
				// Skips relayout when DragOver fires again without the drag location changing.
				if(Editor.GetPreviousDragLocation() != Editor.GetDragLocation()) {
					NewGuideLine.Drag(0d, 0d, Editor.GetDragLocation());
				}
			}
			base.DragOver(e);
		}

		public override void DragDrop(PlatformDragEventArgs e) {
			if(IsDraggingFromRuler) {
				// On the placeholder, Moved calls CreateGuide with its current Value, and a global
				// guide results if Control is held.
				NewGuideLine.Moved(0d, 0d);
				NewGuideLine.Visible = false;
				LocationLabel.Visible = false;
				IsDraggingFromRuler = false;
			}
			base.DragDrop(e);
		}

		public override void DragLeave() {
			if(IsDraggingFromRuler) {
				NewGuideLine.Visible = false;
				// Leaving cancels the drag: unlike a drop, nothing is created and IsDragging is
				// cleared directly.
				NewGuideLine.IsDragging = false;
				LocationLabel.Visible = false;
				IsDraggingFromRuler = false;
			}
			base.DragLeave();
		}

		public override bool OnMouseMove(PlatformMouseEventArgs e, IRenderContext context) {
			// The input is swallowed while a ruler drag is in progress, so zones underneath do not
			// react.
			if(IsDraggingFromRuler) {
				return true;
			}
			if(Editor.IsPanning()) {
				return false;
			}

			// Only the first visible zone under the mouse gets drag feedback. The loop still
			// continues so that every zone has its location visibility recomputed when guide
			// locations are not always shown.
			bool found = false;
			foreach(var zone in GetRulerGuideLineZones()) {
				if(!found && zone.Visible && zone.HitTest(Editor.GetMouseLocation())) {
					if(zone.IsDragging) {
						UpdateDragFeedback(zone, e.Location);
					}
					found = true;
				}
				if(!Editor.ShowGuideLocations) {
					UpdateLocationVisibility(zone, false);
				}
			}
			return base.OnMouseMove(e, context);
		}

		public override void OnMouseLeave() {
			UpdateLocationVisibility(true);
			base.OnMouseLeave();
		}

		void UpdateLocationVisibility(bool mouseLeft) {
			foreach(var zone in GetRulerGuideLineZones()) {
				UpdateLocationVisibility(zone, mouseLeft);
			}
		}

		/// <summary>
		/// Compares the pointer with the viewport along the axis the guide moves on. For example, a
		/// horizontal guide with Y above Top or below Bottom counts as outside. The cursor, label
		/// and IsOutsideView change only on a transition, and IsOutsideView later makes Moved
		/// delete the selected guides.
		/// </summary>
		void UpdateDragFeedback(RulerGuideLineZone zone, PointD location) {
			bool outside = false;
			Editor.UpdateCursor();
			if(zone.Guide.Orientation == Orientation.Horizontal) {
				outside = location.Y < Editor.GetViewportBounds().Top || location.Y > Editor.GetViewportBounds().Bottom;
			}
			if(zone.Guide.Orientation == Orientation.Vertical) {
				outside = location.X < Editor.GetViewportBounds().Left || location.X > Editor.GetViewportBounds().Right;
			}

			if(LocationLabel.Visible & outside) {
				//Dropping outside the view removes the guide.
				Editor.SetCursor(Cursor.Remove);
				LocationLabel.Visible = false;
				IsOutsideView = true;
			}
			if(!LocationLabel.Visible && !outside) {
				Editor.ResetCursor();
				LocationLabel.Visible = true;
				IsOutsideView = false;
			}
		}

		public override bool OnMouseDown(PlatformMouseEventArgs e, IRenderContext context) {
			if(IsDraggingFromRuler) {
				return true;
			}
			return base.OnMouseDown(e, context);
		}

		/// <summary>
		/// A selected zone always shows its location. A hovered zone shows it only while the mouse
		/// is still in the view, and it is hidden otherwise.
		/// </summary>
		void UpdateLocationVisibility(RulerGuideLineZone zone, bool mouseLeft) {
			bool show;
			if(zone.IsSelected) {
				show = true;
			} else if(!mouseLeft && zone.HitTest(Editor.GetMouseLocation())) {
				// Hover text is suppressed while any zone is being dragged, which leaves the drag
				// label as the only location shown.
				show = !GetRulerGuideLineZones().Any(other => other.IsDragging);
			} else {
				show = false;
			}
			zone.ShowLocation = show;
		}
	}
}
