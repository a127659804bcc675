using System;
using System.Collections.Generic;

namespace Qw3 {
	public partial class kwG : IDisposable {
		/// <summary>The child list under the name the other halves of this class use.</summary>
		protected List<kwG> qYKA => children;

		/// <summary>The child elements, in order.</summary>
		public IEnumerable<kwG> FYQI() {
			return children;
		}

		/// <summary>True once the element has been disposed; callers then skip layout and reuse.</summary>
		public bool CYQ4() {
			return IsDisposed();
		}

		/// <summary>Adds several children at once (the same as AddControls).</summary>
		public void LYU6(params kwG[] controls) {
			AddControls(controls);
		}

		/// <summary>Adds one child at the end (the same as AddControl).</summary>
		public void lYUx(kwG control, bool refresh = true) {
			AddControl(control, refresh);
		}

		/// <summary>Removes one child; containers override this to drop what belongs to it.</summary>
		public virtual void nFrK(kwG control) {
			RemoveControl(control);
		}

		/// <summary>Starts a batch of changes; the layout is applied when the batch ends.</summary>
		public void QYUJ(bool refresh) {
			BeginUpdate(refresh);
		}

		/// <summary>
		/// False when this element is turned off; otherwise true when it has no parent, when the
		/// parent passes this test, or when LYLf says so (as GetShown).
		/// </summary>
		public bool yYLP() {
			if (!BYfA) {
				return false;
			}
			kwG parent = xYQN();
			return parent == null || parent.yYLP() || LYLf();
		}

		/// <summary>
		/// Turns the element on or off: the first-commit SetShown (kwG.4), which raises the change
		/// only where the parent is on and passes it down to the children, as C's JnP.SetActive and
		/// A's nO94 do.
		/// </summary>
		public void VYLW(bool value) {
			SetShown(value);
		}

		/// <summary>Hides the tooltip that is showing, if any.</summary>
		private static void kYUG() {
			HideToolTip();
		}

		/// <summary>Shows the tooltip of the current tooltip owner.</summary>
		private static void uYU7() {
			ShowToolTip();
		}

		/// <summary>The element whose tooltip is pending or showing.</summary>
		private static kwG cYKf => toolTipOwner;

		/// <summary>When a tooltip was last hidden; a new one shortly after shows at once.</summary>
		private static DateTime zYKT {
			get {
				return lastToolTipTime;
			}
			set {
				lastToolTipTime = value;
			}
		}

		private static void BYQQ(object owner) {
			SetToolTipOwner(owner);
		}

		/// <summary>How long a shown tooltip stays, in milliseconds.</summary>
		public double TYQx() {
			return GetToolTipDuration();
		}
	}
}
