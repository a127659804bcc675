/*
 * Binds a clickable tree node to a diagram object and keeps its text in sync with that object.
 * wC6C moves the shape, data, connector-point and resize handlers from the old object to the new
 * one, and each of these events recomputes Text through the overridable XC6V and reports the node
 * to the controller. The node has two icon slots: slot 0 goes to the controller's selection path,
 * and slot 1 toggles the object's VisibleFromSettings flag. Dispose unbinds by passing null to
 * wC6C, which also runs any subclass override.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using Bay;
using daG;
using fQd;
using gxqi;
using hVv;
using Ix7j;
using norratra;
using AppRuntime;
using nxAg;
using pJE;
using Ppf;
using S2p;
using tQX;
using vaq;
using wxDc;
using y2G;
using YJv;
using yYd;
using zYA;

namespace kaa {
	public class Pau : wa7 {
		private opO client;

		internal bool wtdW;

		public opO Client {
			get {
				return this.client;
			}
			set {
				this.client = value;
			}
		}

		[SpecialName]
		protected Uab FtdM() {
			return (Uab) this.GetController();
		}

		public override void OnToggle() {
			this.FtdM().Edit();
		}

		public Pau() {
			VxDz.txDm.oWct5B();
			this.SetClickable(true);
			this.SetDepth(2);
		}

		public override void Dispose() {
			base.Dispose();
			this.wC6C(null);
		}

		[SpecialName]
		public virtual oJ2 nC6p() {
			return (oJ2) this.DiagramObject;
		}

		[SpecialName]
		public virtual void wC6C(oJ2 a) {
			// Handlers are removed from the previous object before the field is reassigned, so the
			// old object can no longer update this node.
			oJ2 previous = (oJ2) this.DiagramObject;
			if (previous != null) {
				previous.y0vY(new EventHandler(this.OnShapeChanged));
				VectorShape previousShape = previous as VectorShape;
				if (previousShape != null) {
					previousShape.ShapeChanged -= new EventHandler(this.OnShapeChanged);
				}
				previous.DataChanged -= new EventHandler<ValueEventArgs<object>>(this.OnObjectChanged);
				previous.ConnectorPointsChanged -= new EventHandler(this.OnObjectChanged);
				previous.Resized -= new EventHandler(this.OnObjectChanged);
			}
			this.DiagramObject = a;
			if (this.nC6p() != null) {
				this.Mt8L();
				// wtdW records the Placed value of the object at the moment it is bound and is not
				// updated afterwards.
				this.wtdW = this.nC6p().Placed;
			}
			oJ2 current = (oJ2) this.DiagramObject;
			if (current != null) {
				current.Q0vU(new EventHandler(this.OnShapeChanged));
				VectorShape currentShape = current as VectorShape;
				if (currentShape != null) {
					// A VectorShape also raises ShapeChanged, which goes to the same handler as
					// the Q0vU subscription.
					currentShape.ShapeChanged += new EventHandler(this.OnShapeChanged);
				}
				current.DataChanged += new EventHandler<ValueEventArgs<object>>(this.OnObjectChanged);
				current.ConnectorPointsChanged += new EventHandler(this.OnObjectChanged);
				current.Resized += new EventHandler(this.OnObjectChanged);
			}
		}

		[SpecialName]
		public override Guid GetId() {
			oJ2 b = this.nC6p();
			if ((object) b != null) {
				return b.EmsJ();
			}
			// An unbound node reports Guid.Empty.
			return Guid.Empty;
		}

		private void OnShapeChanged(object a, EventArgs b) {
			if (this.nC6p() != null) {
				this.Text = this.XC6V();
				this.FtdM().qt9C(this);
			}
		}

		protected virtual string XC6V() {
			return this.nC6p().DisplayName;
		}

		protected void Mt8L() {
			if (this.nC6p() == null) {
				return;
			}
			this.Text = this.XC6V();
			wQx target = this.GetController();
			if (target != null) {
				target.EHm(this, -1);
			}
		}

		public override f28 RenderString {
			get {
				f28 a = base.RenderString;
				oJ2 b = this.nC6p();
				bool? placed;
				if ((object) b != null) {
					placed = new bool?(b.Placed);
				} else {
					placed = null;
				}
				// The color is changed only when an object is bound and it is not placed; an
				// unbound node keeps the base color.
				if (placed.HasValue && !placed.GetValueOrDefault()) {
					a.Color = NxAU.vm72(0xFFFF6666u);
				}
				if (this.IsHighlighted()) {
					a.FontWeight = AppHost.Assets.vvcj();
				}
				return a;
			}
		}

		[SpecialName]
		public override NxAU GetTextColor() {
			oJ2 b = this.nC6p();
			tJh model = null;
			if ((object) b != null) {
				model = b.M0TD();
			}
			// The type of the object's model chooses the panel color or the dvIi color, and any
			// other model, including none, falls back to the base color.
			if (model is cYx) {
				return HtN.avcn().PanelUIColor;
			}
			if (model is yYH) {
				return HtN.avcn().dvIi();
			}
			return base.GetTextColor();
		}

		private void OnObjectChanged(object a, EventArgs b) {
			if (this.nC6p() == null) {
				return;
			}
			this.Text = this.XC6V();
			this.FtdM().qt9C(this);
		}

		public bool VisibleFromSettings {
			get {
				if (this.nC6p() != null) {
					return this.nC6p().W0hk(false);
				}
				return false;
			}
			// Client is dereferenced whenever an object is bound, so it must be assigned before
			// the visibility toggle is used.
			private set {
				if (this.nC6p() != null) {
					this.nC6p().VisibleFromSettings = value;
					this.Client.UCAX();
				}
			}
		}

		/// <summary>
		/// Mark 1 is cleared only when the controller's Wt99 accepts the bound object, and mark 0
		/// only for an la8 node with an object; in every other case the mark is added.
		/// </summary>
		public void Gtdw(Uab a = null) {
			if (a == null) {
				a = this.FtdM();
			}
			if (this.nC6p() != null && a.Wt99(this.nC6p())) {
				this.RemoveLevelMark(1);
			} else {
				this.AddLevelMark(1);
			}
			if (this.nC6p() != null && this is la8) {
				this.RemoveLevelMark(0);
			} else {
				this.AddLevelMark(0);
			}
		}

		/// <summary>
		/// Slot 1 also accepts clicks while the object is hidden, so a hidden item still shows its
		/// toggle even when OCUj is false.
		/// </summary>
		public override bool AcceptsClick(int a, bool b) {
			switch (a) {
			case 0:
				return b && this.GetController().OCUj();
			case 1:
				if (b && this.GetController().OCUj()) {
					return true;
				}
				return !this.VisibleFromSettings;
			}
			return base.AcceptsClick(a, b);
		}

		public override void DrawIcon(jx7C a, int b, bool c, int d) {
			// The icon is drawn in a 13 by 13 box, and the d == b argument is true when d names
			// the slot being drawn.
			Qxqy f = new Qxqy(0.0, 0.0, 13.0, 13.0);
			if (!this.AcceptsClick(b, c)) {
				return;
			}
			if (b == 1) {
				HtN.Current.evcV(a, f, d == b, this.VisibleFromSettings);
				return;
			}
			if (b == 0) {
				HtN.Current.yvc2(a, f, d == b);
			}
		}

		public override void HandleInput(int a, Qxqy b) {
			Uab c = this.FtdM();
			switch (a) {
			case 0:
				if (!c.z9I(this.GetId())) {
					c.NFg(this);
				}
				if (this.nC6p() != null && this.FtdM().HVl.FWru().gWdE()) {
					this.FtdM().HVl.FWru().Info.Value = true;
				}
				break;
			case 1:
				if (!c.OCUj()) {
					return;
				}
				// After the flip, the object of the node just under the root is passed to the
				// diagram editor.
				this.VisibleFromSettings = !this.VisibleFromSettings;
				if (this.GetTopLevelNode().nC6p() != null) {
					c.DiagramEditor.nMSv(this.GetTopLevelNode().nC6p(), null);
				}
				break;
			}
		}

		[SpecialName]
		private Pau GetTopLevelNode() {
			ElementBase node = this;
			while (node.GetParent().GetParent() != null) {
				node = node.GetParent();
			}
			return (Pau) node;
		}

		public override string GetHoverText(int a) {
			if (a == 1) {
				// A marked slot shows no hover text.
				if (this.HasLevelMark(1)) {
					return "";
				}
				if (this.VisibleFromSettings) {
					return VV2.DT1g(FxDB.bJku(67870));
				}
				return VV2.DT1g(FxDB.bJku(67842));
			}
			if (a == 0) {
				if (this.HasLevelMark(0)) {
					return "";
				}
				return VV2.DT1g(FxDB.bJku(67902));
			}
			return "";
		}

		public override string GetEditText() {
			return this.nC6p().Name;
		}

		public override void CommitEdit(string a) {
			// SetEditing(false) runs before the rename is passed on.
			this.SetEditing(false);
			this.GetController().uCRT(this, a);
		}
	}
}
