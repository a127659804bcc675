using System;
using System.Collections.Generic;
using irxv;
using kHp;
using NrVy;
using P7V;
using Quaratia.Platform;

namespace Qw3 {
	/// <summary>
	/// The names build B's callers use for members this element has under readable names (matched
	/// with the same members of build C's GnV.JnP and build A's XOFN.YOFg), and the closures the
	/// other halves of this class refer to.
	/// </summary>
	public partial class kwG : IDisposable {
		/// <summary>True when the element may start a drag: editing is on and it is editable.</summary>
		public bool sYUp() {
			return CanEdit();
		}

		/// <summary>Turns editing (and so dragging) on or off: sYUp reads it.</summary>
		public void iYUB(bool a) {
			SetEditingEnabled(a);
		}

		/// <summary>The dotted path of the element through its parents, for messages.</summary>
		public string LYQl() {
			return GetPath();
		}

		/// <summary>Whether the element can take the keyboard focus.</summary>
		public virtual bool IFjh() {
			return IsFocusable();
		}

		public virtual void yFVP(bool value) {
			SetFocusable(value);
		}

		/// <summary>Sets the foreground colour name, which is passed on to every child.</summary>
		public virtual void FF7y(string value) {
			SetStateName(value);
		}

		/// <summary>The foreground colour, looked up from the foreground colour name.</summary>
		public XrKJ.WrKo CYLN() {
			return GetStateColor();
		}

		public virtual string kFr0() {
			return GetBackgroundColorName();
		}

		public virtual void xFEv(string value) {
			SetBackgroundColorName(value);
		}

		/// <summary>Whether the background and border are painted.</summary>
		public virtual bool NFNU() {
			return IsSelectable();
		}

		/// <summary>Whether the popup border is drawn where there is no FixedSingle border.</summary>
		public bool xYhY() {
			return GetMarked();
		}

		public PrKP.xrK4 NYhj() {
			return GetBackgroundBrush();
		}

		public BorderStyle zYQ2() {
			return GetBorderStyle();
		}

		public void iYQg(BorderStyle value) {
			SetBorderStyle(value);
		}

		/// <summary>Removes every child.</summary>
		public virtual void oFSc() {
			ClearControls();
		}

		public kwG YYUQ(int index) {
			return GetControl(index);
		}

		public int SYUU() {
			return GetControlCount();
		}

		public int RYUm(kwG control) {
			return IndexOfControl(control);
		}

		public void cYU9(int index, kwG control, bool refresh = true) {
			InsertControl(index, control, refresh);
		}

		public void VYUh(kwG oldControl, kwG newControl) {
			ReplaceControl(oldControl, newControl);
		}

		public IDisposable cYUy(bool refresh = true) {
			return DeferUpdate(refresh);
		}

		/// <summary>Turns the element on or off (VYLW).</summary>
		public void SetEnabled(bool value) {
			VYLW(value);
		}

		/// <summary>Sets only the minimum (requested) height; the minimum width is kept.</summary>
		public void SetMinHeight(double height) {
			LYL7(new xrnm.wrnp(tYLj().Width, height));
		}

		public void AddChildren(params kwG[] controls) {
			AddControls(controls);
		}

		/// <summary>The space kept free around the element by the layout containers.</summary>
		public prKz Margin {
			get { return dYLO(); }
			set { PYL2(value); }
		}

		public prKz GetMargin() {
			return dYLO();
		}

		public void SetMargin(prKz value) {
			PYL2(value);
		}

		/// <summary>
		/// The direct children whose bounds contain the point (in this element's coordinates);
		/// grandchildren are not searched.
		/// </summary>
		public IEnumerable<kwG> OYUf(srxh point) {
			foreach (kwG child in FYQI()) {
				if (child.xYLk().Contains(point)) {
					yield return child;
				}
			}
		}

		public void kYKG(EventHandler<y7K> handler) {
			KeyDown += handler;
		}

		public void WYKO(EventHandler<y7K> handler) {
			KeyDown -= handler;
		}

		public void oYo8(EventHandler handler) {
			GotFocus += handler;
		}

		public void SYKr(EventHandler handler) {
			LostFocus += handler;
		}

		/// <summary>Sets the mouse-over flag read by FYQh; raises nothing.</summary>
		private void TYQo(bool value) {
			SetFlag(value);
		}

		private bool aYLv() {
			return IsUpdating();
		}

		private void FYLa(bool value) {
			SetResizePending(value);
		}

		/// <summary>
		/// Runs the layout pass owed while the element was hidden; a hidden element, or one in an
		/// update batch, keeps it owed.
		/// </summary>
		public void JYUA() {
			if (Visible && !CYQ4() && !IsUpdating()) {
				pYf9 = false;
			}
			UpdateLayout();
		}

		private static I2H.M2U jYKQ => ToolTipTimer;

		/// <summary>The lambdas without captured state that the other halves of this class use.</summary>
		[Serializable]
		private sealed class bhg {
			public static readonly bhg mkc = new bhg();

			public static VHP<KeyValuePair<Type, int>, int> mkd;

			internal int mkh(KeyValuePair<Type, int> entry) {
				return entry.Value;
			}

			internal bool mkk(kwG child) {
				return child.LYLf();
			}
		}

		/// <summary>The closure of TryRemoveControl: the control looked for in the subtree.</summary>
		private sealed class bhh {
			public kwG control;

			internal bool mkl(kwG child) {
				return child.TryRemoveControl(control);
			}
		}
	}
}
