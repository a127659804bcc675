/*
 * TreeNodeItem wraps one rDe node for a tree and offers empty virtual hooks for mouse, key, drag
 * and selection events for subclasses to override. Its only shared logic is SelectAndStartDrag,
 * which works through the node's nCS() object.
 */
using System.Collections.Generic;
using System.Linq;
using fD0;

namespace TreeNodes {
	public class TreeNodeItem : XOFN.YOFg {
		readonly rDe node;

		public rDe Node {
			get {
				return node;
			}
		}

		public bool IsNodeActive {
			get {
				return Node.bLX2();
			}
		}

		public TreeNodeItem(rDe node) {
			this.node = node;
		}

		internal virtual void OnMouseDown(global::Quaratia.Geometry.Vector2D e) {
		}

		internal virtual void OnMouseUp(global::Quaratia.Geometry.Vector2D e) {
		}

		public virtual void OnMouseClick(global::Quaratia.Geometry.Vector2D e) {
		}

		protected void SelectAndStartDrag(global::Quaratia.Geometry.Vector2D e) {
			IEnumerable<rDe> selectedNodes = Node.nCS().FuT();
			// A press inside a multi-selection that includes this node keeps it, so several nodes
			// can be dragged; otherwise Cu9 is called with this node alone.
			if (selectedNodes.Count<rDe>() <= 1 || !selectedNodes.Contains(Node)) {
				Node.nCS().Cu9(Node);
			}
			// A drag starts only when RS8 allows it and rLXT returns a non-null source.
			if (Node.nCS().RS8()) {
				lMoT.MMoH dragSource = Node.nCS().rLXT(Node);
				if (dragSource != null) {
					Node.nCS().RSB(Node, e, dragSource);
				}
			}
		}

		internal virtual void OnMouseMove(global::Quaratia.Geometry.Vector2D e) {
		}

		internal virtual void OnDoubleClick(global::Quaratia.Geometry.Vector2D e) {
		}

		internal virtual void OnMouseLeave() {
		}

		public virtual void OnSelected() {
		}

		public virtual void OnKeyDown(xAkU.PAk1 e) {
		}

		/// <summary>
		/// By default the cursor rectangle is Rect.Empty.
		/// </summary>
		public virtual global::Geometry.Rect GetCursor() {
			return global::Geometry.Rect.Empty;
		}

		public virtual void OnDragOver(S18i.p18b e) {
		}

		internal virtual void OnMouseEnter() {
		}

		public virtual void OnDeselected() {
		}
	}
}
