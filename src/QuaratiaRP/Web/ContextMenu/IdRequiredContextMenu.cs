/*
 * Builds a context-menu panel around a tree bound to the id value, and keeps the user's choices
 * from its controls in private fields that the public getters and properties expose. BuildContent
 * lays out several parts: a scope label, the tree with four selection buttons, two option groups
 * shown only when GetIsInternal is true, and a closing label. It then assigns the result to
 * Content. Each control is first loaded from its backing field and only afterwards wired to a
 * handler. That handler writes the control's new value back through the private setter, so these
 * fields are the state shared between the layout code and callers reading the results.
 */
using System;
using Quaratia.Platform;

namespace QuaratiaRP.Web.ContextMenu
{
	public class IdRequiredContextMenu : CNUY.lNUB
	{
		public cy9b.uy9j GetId()
		{
			return id;
		}

		/// <summary>
		/// Readonly, so it can be set only in a constructor or initializer. BuildContent passes it
		/// to the tree twice: through rFrX into vrKX, and as tree.Document.
		/// </summary>
		private readonly cy9b.uy9j id;

		public string GetScope()
		{
			return scope;
		}

		/// <summary>
		/// Used as the text of the top label in BuildContent.
		/// </summary>
		private readonly string scope;

		public bool GetIsInternal()
		{
			return isInternal;
		}

		/// <summary>
		/// Sets the Visible flag of both option groups, e and n, when BuildContent runs.
		/// </summary>
		private readonly bool isInternal;

		/// <summary>
		/// Gets the ids of the items that are selected in this context menu.
		/// </summary>
		public System.Collections.Generic.IEnumerable<System.Guid> GetSelectedIds()
		{
			return selectedIds;
		}

		private void SetSelectedIds(System.Collections.Generic.IEnumerable<System.Guid> a)
		{
			selectedIds = a;
		}

		/// <summary>
		/// Has no initializer, so GetSelectedIds returns null until SetSelectedIds has run. It then
		/// holds whatever tree.krSj returned.
		/// </summary>
		private System.Collections.Generic.IEnumerable<System.Guid> selectedIds;

		public bool GetAddComment()
		{
			return addComment;
		}

		private void SetAddComment(bool a)
		{
			addComment = a;
		}

		private bool addComment;

		/// <summary>
		/// Gets a value indicating whether to place in background.
		/// </summary>
		public bool PlaceInBackground
		{
			get { return placeInBackground; }
			private set { placeInBackground = value; }
		}

		private bool placeInBackground;

		/// <summary>
		/// Gets a value indicating whether [send to back].
		/// </summary>
		/// <value>
		///   <c>true</c> if [send to back]; otherwise, <c>false</c>.
		/// </value>
		public bool SendToBack
		{
			get { return sendToBack; }
			private set { sendToBack = value; }
		}

		private bool sendToBack;

		public double GetWidth()
		{
			return width;
		}

		private void SetWidth(double a)
		{
			width = a;
		}

		/// <summary>
		/// Loaded into widthInput at build time and replaced from widthInput.Value on each text
		/// edit.
		/// </summary>
		private double width;

		public double GetOpacity()
		{
			return opacity;
		}

		private void SetOpacity(double a)
		{
			opacity = a;
		}

		/// <summary>
		/// Follows the same load-then-write-back cycle as width, through opacityInput.
		/// </summary>
		private double opacity;

		private WUWq.GridDefinition treePanel;
		private urKz.OrKp tree;
		private oOIL.zOIq selectAllButton;
		private oOIL.zOIq selectNoneButton;
		private oOIL.zOIq selectAllChildrenButton;
		private oOIL.zOIq deselectAllChildrenButton;
		private AUwd.kUwt placeInBackgroundCheck;
		private AUwd.kUwt valuesCheck;
		private hOM0.wOMe valuesPanel;
		private mUmu.NumericTextBox widthInput;
		private mUmu.NumericTextBox opacityInput;
		private HUwh.IUwm sendToBackCheck;
		private HUwh.IUwm addCommentCheck;

		private void BuildContent()
		{
			var a = new WUWq.GridDefinition();
			// The five GridSize entries pair one to one with the five children added at the end:
			// b, treePanel, e, n and o.
			a.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
			a.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			a.pUWp(CNUY.lNUB.pNU6);

			var b = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) { Text = GetScope() };

			var b2 = new WUWq.GridDefinition();
			// Two entries, one each for the button grid d and the tree host c added to treePanel
			// later.
			b2.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			b2.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			this.treePanel = b2;

			var c = new YUp2.JUpJ();
			c.NUzB(false);
			c.DLlo(lLQ0.ELQe.ULf1(30244));
			this.tree = new urKz.OrKp();
			tree.zuV(true);
			tree.vrKX(GetId().rFrX());
			tree.VKU(OnTreeEvent);
			tree.FKN(OnTreeChanged);

			var d = new WUWq.GridDefinition();
			d.KO99(gUig.yUir.Current.mU3C());
			d.PUWJ(5.0);
			d.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
			// Four entries, one per selection button placed in d later.
			d.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });

			this.selectAllButton = new iOII.mOIV(pU1q.HU1M.select_all, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99562)), 5.0);
			selectAllButton.GOLJ(OnSelectAllClick);

			this.selectNoneButton = new iOII.mOIV(pU1q.HU1M.select_none, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99586)), 5.0);
			selectNoneButton.GOLJ(OnSelectNoneClick);

			this.selectAllChildrenButton = new iOII.mOIV(pU1q.HU1M.select_all_children, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31288)), 5.0);
			selectAllChildrenButton.GOLJ(OnSelectAllChildrenClick);

			this.deselectAllChildrenButton = new iOII.mOIV(pU1q.HU1M.deselect_all_children, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31322)), 5.0);
			deselectAllChildrenButton.GOLJ(OnDeselectAllChildrenClick);

			// First option group; its Visible flag is fixed from GetIsInternal at build time and
			// is not updated afterwards.
			var e = new hUl8.cUl4
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99612)),
				Visible = GetIsInternal()
			};
			e.KO99(new BAW8.BoundingBox(0, CNUY.lNUB.YNUP, 0, 0));

			var f = new hOM0.wOMe(true, 0.0, true);
			f.IOM4(CNUY.lNUB.pNU6);

			var g = new FUoH.WUo9();

			var i = new hOM0.wOMe(true, 0.0, true);
			i.IOM4(CNUY.lNUB.pNU6);

			this.placeInBackgroundCheck = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99632))
			};

			this.valuesCheck = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99694))
			};

			// Vertical is false, so the label, input and unit-label controls added later sit in
			// one row.
			var j = new hOM0.wOMe(true, 0.0, true) { Vertical = false };
			j.IOM4(5.0);
			this.valuesPanel = j;

			var t = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99730))
			};
			t.KO99(new BAW8.BoundingBox(23.0, 0.0, 0.0, 0.0));

			this.widthInput = new mUmu.NumericTextBox(true);
			// The width input accepts values from -1000 to 10000; opacityInput below is given the
			// same limits.
			this.widthInput.SetMaximum(10000.0);
			this.widthInput.SetMinimum(-1000.0);
			this.widthInput.RO9Q(40.0);

			var k = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744))
			};

			var l = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99752))
			};
			l.KO99(new BAW8.BoundingBox(5.0, 0.0, 0.0, 0.0));

			this.opacityInput = new mUmu.NumericTextBox(true);
			this.opacityInput.SetMaximum(10000.0);
			this.opacityInput.SetMinimum(-1000.0);
			this.opacityInput.RO9Q(40.0);

			// Uses the same text key as k, so both inputs are followed by the same trailing label
			// text.
			var m = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744))
			};

			this.sendToBackCheck = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99764)) };

			var n = new hUl8.cUl4
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99792)),
				Visible = GetIsInternal()
			};
			n.KO99(new BAW8.BoundingBox(0, CNUY.lNUB.YNUP, 0, 0));

			this.addCommentCheck = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true) { Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99810)) };

			var o = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(BAW8.BoundingBox)) { HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near, VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit };
			var p = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99932))
			};
			p.KO99(new BAW8.BoundingBox(0, 5, 0, 0));

			c.Content = tree;
			tree.Document = GetId();

			// Initial values are assigned before any change handler is subscribed, so loading the
			// controls cannot run those handlers.
			placeInBackgroundCheck.Selected = PlaceInBackground;
			// valuesCheck has no backing field, so the panel state here comes from the check box's
			// own initial Selected value. OnValuesCheckChanged repeats this call whenever that
			// value changes.
			valuesPanel.nO94(valuesCheck.Selected);
			widthInput.Value = GetWidth();
			opacityInput.Value = GetOpacity();
			sendToBackCheck.Selected = SendToBack;
			addCommentCheck.Selected = GetAddComment();

			placeInBackgroundCheck.uUtw(OnPlaceInBackgroundChanged);
			valuesCheck.uUtw(OnValuesCheckChanged);
			widthInput.AddTextEdited(OnWidthValueChanged);
			opacityInput.AddTextEdited(OnOpacityValueChanged);
			sendToBackCheck.uUtw(OnSendToBackChanged);
			addCommentCheck.uUtw(OnAddCommentChanged);

			// The layout is assembled from the innermost containers outward. Each control must be
			// added to its parent before that parent is added to the outer grid.
			o.vOFS(p, true);
			n.vOFS(addCommentCheck, true);

			valuesPanel.WOFX(new XOFN.YOFg[] { t, widthInput, k, l, opacityInput, m });
			i.WOFX(new XOFN.YOFg[] { placeInBackgroundCheck, valuesCheck });
			g.vOFS(i, true);
			// f stacks g (wrapping i with the two check boxes), then valuesPanel, then
			// sendToBackCheck.
			f.WOFX(new XOFN.YOFg[] { g, valuesPanel, sendToBackCheck });
			e.vOFS(f, true);

			d.WOFX(new XOFN.YOFg[] { selectAllButton, selectNoneButton, selectAllChildrenButton, deselectAllChildrenButton });
			treePanel.WOFX(new XOFN.YOFg[] { d, c });
			a.WOFX(new XOFN.YOFg[] { b, treePanel, e, n, o });

			// Content is set only after every child has been added, so the finished layout is
			// assigned at once.
			this.Content = a;
		}

		private void OnTreeSelectionChanged(object a, O155.J15P b)
		{
			// Replaces the stored selection with the tree's current selection as returned by krSj.
			SetSelectedIds(tree.krSj());
		}

		private void OnPlaceInBackgroundChanged(object a, System.EventArgs b)
		{
			// Each check-box handler copies the control's Selected value into its backing field.
			PlaceInBackground = placeInBackgroundCheck.Selected;
		}

		private void OnValuesCheckChanged(object a, System.EventArgs b)
		{
			valuesPanel.nO94(valuesCheck.Selected);
		}

		private void OnTreeEvent(object a, System.EventArgs b)
		{
		}

		private void OnWidthValueChanged(object a, System.EventArgs b)
		{
			// Reads the value after every text edit, so the stored width tracks partial input as
			// it is typed.
			SetWidth(widthInput.Value);
		}

		private void OnOpacityValueChanged(object a, System.EventArgs b)
		{
			SetOpacity(opacityInput.Value);
		}

		private void OnTreeChanged(object a, System.EventArgs b)
		{
		}

		private void OnSelectAllClick(object a, b14t.c14w b)
		{
			tree.dLW8();
		}

		private void OnSelectNoneClick(object a, b14t.c14w b)
		{
			tree.aLWJ();
		}

		private void OnSelectAllChildrenClick(object a, b14t.c14w b)
		{
			// Sus can return null; in that case the click does nothing.
			var c = tree.Sus();
			if (c != null) tree.tLW2(c);
		}

		private void OnDeselectAllChildrenClick(object a, b14t.c14w b)
		{
			// Same null guard as OnSelectAllChildrenClick, but calls kLWp instead of tLW2.
			var c = tree.Sus();
			if (c != null) tree.kLWp(c);
		}

		private void OnSendToBackChanged(object a, System.EventArgs b)
		{
			SendToBack = sendToBackCheck.Selected;
		}

		private void OnAddCommentChanged(object a, System.EventArgs b)
		{
			SetAddComment(addCommentCheck.Selected);
		}
	}
}
