/*
 * Gives a tree-like pane in-place editing of node text, hover and preview popups, and
 * drag-and-drop reordering of its nodes. Editing starts in AHP, which places the edit host E2k
 * over the node's row and remembers the node in o2P. Each text change is then written back to that
 * node, and the editor's position is refreshed. Drags carry the selected nodes under one data key.
 * NCRP checks that data while the drag hovers, and yCRA either passes outside data to
 * OnExternalDrop or turns the nodes into a command built by GCRQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;

namespace fQd
{
	public partial class wQx : Gnl.Unr
	{
		public override void Dispose()
		{
			// The base is disposed first, then every row in cVd, then the edit host, which is also
			// cleared so later calls see no editor.
			base.Dispose();
			foreach (var row in cVd)
				row.Dispose();
			GOm.vOw editHost = E2k;
			if (editHost != null)
				editHost.Dispose();
			E2k = null;
		}

		public virtual bool oCRB()
		{
			return IsEditorAttached;
		}

		/// <summary>
		/// True only when E2k is among the items rs7e returns, so a created but unplaced editor
		/// counts as detached.
		/// </summary>
		public bool IsEditorAttached => rs7e().Contains<GnV.JnP>(E2k);

		private void zHg(object sender, Cvq.gv7 e)
		{
			// Enter and Escape are both passed to RvPa; Escape also puts the node's current edit
			// text back into the text box.
			e.RvPa(e.ivPu() == AxKeys.Enter || e.ivPu() == AxKeys.Escape);
			if (e.ivPu() == AxKeys.Escape)
				o23.Text = o2P.GetEditText();
			if (e.rvPx())
				Focus();
		}

		public void AHP(tQX.ElementBase node)
		{
			if (!node.CanEdit())
				return;
			if (ReadOnly)
				return;
			// Editing needs a row for the node that is effectively active; nodes scrolled or
			// collapsed out of view with no row are ignored.
			nQS.jQM row = q9i(node);
			if (row == null || !row.IsEffectivelyActive())
				return;
			node.SetEditing(true);
			EHm(node, -1);
			InvokeNodeEditCell(node, node.GetEditText(), row.tCRO());
		}

		private void InvokeNodeEditCell(tQX.ElementBase node, string initialVal, gxqi.Qxqy bounds)
		{
			// The row bounds are shifted down by the row's vertical offset and made 3 units
			// narrower, so a 200-wide cell gets a 197-wide editor.
			E2k.Bounds = bounds + new global::Geometry.Vector2D(0.0, V9c(m9P(node))) + new global::Quaratia.SizeD(-3.0, 0.0);
			o23.Text = initialVal;
			o23.Font = AppRuntime.AppHost.Assets.BvNx();
			o23.wC1b(norratra.HtN.avcn().NodeTextColor);
			o23.SelectAll();
			o23.gC1k();
			o23.kC1x(false, true, false, true);
			AddControl(E2k, true);
			E2k.Focus();
			// o2P is assigned only after the editor is added and focused, so anything reading o2P
			// during those calls still sees the previous node.
			o2P = node;
		}

		private void OnCellEditTextChanged(object sender, EventArgs e)
		{
			tQX.ElementBase node = o2P;
			// Each text change is committed at once, not only when editing ends.
			if (node != null)
				node.CommitEdit(o23.Text);
			UpdateEditingPosition();
		}

		public void OnRowsHeaderScroll()
		{
			UpdateEditingPosition();
		}

		private void UpdateEditingPosition()
		{
			if (oCRB())
				cC2p(E2k);
			EHm(GetSelectedItem(), -1);
		}

		public virtual void OnRowNodeEditComplete(tQX.ElementBase node, string newCommentText)
		{
		}

		// A node hands its committed name here; panes whose nodes can be renamed override it.
		public virtual void uCRT(tQX.ElementBase node, string name)
		{
		}

		public void OnCommentHover(tQX.ElementBase node, global::Geometry.Vector2D commentCellPoint, yxTX.GxTp commentTextSize)
		{
			if (!XHz())
				return;
			// The same row offset used for the editor is added, so the hover point lines up with
			// the shifted rows.
			commentCellPoint.Y = commentCellPoint.Y + V9c(m9P(node));
			Host.BsFp(this, commentCellPoint, commentTextSize);
		}

		/// <summary>
		/// Public setter but private getter; outside code can switch previews on or off but cannot
		/// read the flag.
		/// </summary>
		public bool ShowNodePreview
		{
			private get
			{
				return h2K;
			}
			set
			{
				h2K = value;
			}
		}

		protected virtual bool ShowPopupLeftSide => false;

		protected virtual GnV.JnP NodePreview(tQX.ElementBase node)
		{
			return null;
		}

		public virtual void WCRW(tQX.ElementBase node)
		{
			// Any previous preview is hidden and dropped first, so this method keeps at most one
			// preview in n2Q.
			if (n2Q != null)
			{
				n2Q.Visible = false;
				n2Q = null;
			}
			if (node == null || !ShowNodePreview || !S2h)
				return;
			GnV.JnP preview = NodePreview(node);
			// The base NodePreview returns null, so a pane shows previews only if it overrides
			// that method.
			if (preview == null)
				return;
			var container = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit)
			{
				VerticalAlignment = LayoutAlignment.Fit,
				HorizontalAlignment = LayoutAlignment.Fit,
				Content = preview
			};
			var popup = new nfA.afH(false);
			popup.fsxn(container);
			double left;
			if (!ShowPopupLeftSide)
			{
				gxqi.Qxqy qy = Host.ss2q();
				left = qy.Right;
			}
			else
			{
				gxqi.Qxqy qy = Host.ss2q();
				// With host bounds Left 100 and a container 250 wide, the popup starts at x =
				// -150, ending at the host's left edge.
				left = qy.Left - container.Width;
			}
			popup.ssxQ(new global::Geometry.Vector2D(left, 0.0));
			popup.dsRp(true);
			popup.Psax(false);
			n2Q = popup;
			ShowPopupControl(node, popup);
		}

		private void ShowPopupControl(tQX.ElementBase node, nfA.afH popUp)
		{
			global::Geometry.Vector2D location = popUp.ysxK();
			// The popup's Y, which starts at 0, is moved down by the node's row offset.
			location.Y = location.Y + V9c(m9P(node));
			popUp.ssxQ(location);
			popUp.qsxc(this);
			Host.vsF2(popUp);
		}

		internal void kHE(tQX.ElementBase node, string text, bool alignToRow = false)
		{
			int rowIndex = m9P(node);
			EQe.wQK row = q9i(node) as EQe.wQK;
			// Text sits 5 units below the row offset plus UC2H for the node.
			int y = V9c(rowIndex) + UC2H(node) + 5;
			double x;
			if (alignToRow && row != null)
			{
				gxqi.Qxqy rowBounds = row.Pef;
				x = rowBounds.Right;
			}
			else
			{
				global::Quaratia.SizeD spaceSize = Host.SCGZ();
				// Without row alignment, x is 15 short of the host width: 800 gives 785.
				x = spaceSize.Width - 15.0;
			}
			Host.HCEr(this, new global::Geometry.Vector2D(x, y), text);
		}

		internal void cHI()
		{
			Host.qCEv();
		}

		public static bool DHl(object possibleAncestor, object node)
		{
			// A node is never its own ancestor. Node must be a tQX.ElementBase, otherwise the cast throws.
			if (possibleAncestor.Equals(node))
				return false;
			tQX.ElementBase parent = ((tQX.ElementBase) node).GetParent();
			while (parent != null)
			{
				if (parent.Equals(possibleAncestor))
					return true;
				parent = parent.GetParent();
			}
			return false;
		}

		public static bool OHZ(object node, object possibleAncestor)
		{
			// Same test as DHl with the arguments swapped: true only when possibleAncestor is a
			// strict ancestor of node.
			if (node.Equals(possibleAncestor))
				return false;
			tQX.ElementBase parent = ((tQX.ElementBase) node).GetParent();
			while (parent != null)
			{
				if (parent.Equals(possibleAncestor))
					return true;
				parent = parent.GetParent();
			}
			return false;
		}

		protected override I2Z.b24 GetDragData()
		{
			if (!ms71())
				return base.GetDragData();
			tQX.ElementBase hitNode = k9e(mouseDownLocation.Y);
			if (hitNode == null)
				return base.GetDragData();
			// Dragging an unselected node passes it to NFg first, then the list is taken from nFk
			// again.
			if (!nFk().Contains<tQX.ElementBase>(hitNode))
				NFg(hitNode);
			List<tQX.ElementBase> result = nFk().ToList<tQX.ElementBase>();
			// FilterNodes can veto the drag, falling back to the base drag data.
			if (!FilterNodes(result))
				return base.GetDragData();
			var data = new I2Z.b24(true);
			data.gvR4(wxDc.FxDB.bJku(32882), result);
			CheckFilters(result, data);
			UpdateEditingPosition();
			return data;
		}

		protected virtual bool FilterNodes(IEnumerable<tQX.ElementBase> nodes)
		{
			return true;
		}

		protected virtual void CheckFilters(List<tQX.ElementBase> nodes, I2Z.b24 metrics)
		{
		}

		protected internal override void yCRA(pvQ.DragDropEventArgs e)
		{
			if (sVD)
			{
				// sVD is set by NCRP when the hovered data passed its checks; KHd is called on
				// both the SVC and RVb indexes before the flag is cleared.
				KHd(SVC);
				KHd(RVb);
			}
			sVD = false;
			if (!Qs7I())
				return;
			// An RVb of -1 gives a null target.
			tQX.ElementBase target = RVb == -1 ? null : F91(RVb);
			if (dFh() && XCR2(e.Data))
			{
				OnExternalDrop(e.Data, target, GetDropIndex(target));
				return;
			}
			List<tQX.ElementBase> data = e.Data.wvRJ<List<tQX.ElementBase>>(wxDc.FxDB.bJku(32882));
			if (data == null)
				return;
			// Only the first node's controller is checked, so lists dragged from another pane are
			// ignored.
			if (data.Count > 0 && data[0].GetController() != this)
				return;
			if (!BCR6(data, target))
			{
				e.DropEffect = AxDragDropEffects.None;
				return;
			}
			// The first node's id is captured before the command runs so its row can be found
			// again afterwards; -1 from X9k means none was found.
			Guid guid = data.First<tQX.ElementBase>().GetId();
			DropNodes(data, target, GetDropIndex(target));
			int index = X9k(guid);
			if (index == -1)
				return;
			TH0(F91(index));
		}

		private int GetDropIndex(tQX.ElementBase target)
		{
			int result = 0;
			// No drop row gives index 0, the first slot under the target.
			if (SVC == -1)
				return result;
			tQX.ElementBase dropRow = F91(SVC);
			if (dropRow.GetParent() == target)
				return dropRow.GetIndex() + 1;
			// Scans upward from the row above SVC to the target's row for the nearest child of
			// target. Target at row 2, SVC 6, row 4 a child with index 1: the result is 2.
			int start = RVb == -1 ? 0 : m9P(target);
			for (int i = SVC - 1; i >= start; i--)
			{
				tQX.ElementBase candidate = F91(i);
				if (candidate.GetParent() == target)
					return candidate.GetIndex() + 1;
			}
			return result;
		}

		protected virtual global::MelsaVanLib.Edits.CommandEditBase GCRQ(List<tQX.ElementBase> nodes, tQX.ElementBase target, int index)
		{
			return null;
		}

		public virtual void ExecuteDropCommand(global::MelsaVanLib.Edits.CommandEditBase command)
		{
		}

		private void DropNodes(List<tQX.ElementBase> nodes, tQX.ElementBase target, int index)
		{
			if (nodes == null)
				return;
			global::MelsaVanLib.Edits.CommandEditBase command = GCRQ(nodes, target, index);
			if (NcI.Tc1.IsValid(command))
			{
				// Selection ids are saved before the command and handed to bC25 afterwards, so the
				// selection is kept by id.
				List<Guid> selection = xFQ().ToList<Guid>();
				ExecuteDropCommand(command);
				bC25(selection);
			}
			Focus();
		}

		protected virtual bool XCR2(I2Z.b24 data)
		{
			return false;
		}

		protected virtual void OnExternalDrop(I2Z.b24 data, tQX.ElementBase target, int index)
		{
		}

		protected internal override void NCRP(pvQ.DragDropEventArgs e)
		{
			e.ShowIndicator = true;
			if (Qs7I())
			{
				sVD = false;
				if (dFh() && XCR2(e.Data))
				{
					sVD = true;
					e.DropEffect = AxDragDropEffects.Copy;
				}
				List<tQX.ElementBase> data = e.Data.wvRJ<List<tQX.ElementBase>>(wxDc.FxDB.bJku(32882));
				if (data != null)
				{
					// Data from another controller sets the effect to None and returns at once.
					if (data.Count > 0 && data[0].GetController() != this)
					{
						e.DropEffect = AxDragDropEffects.None;
						return;
					}
					sVD = true;
					e.DropEffect = AxDragDropEffects.Move;
				}
			}
			e.DropEffect = AxDragDropEffects.None;
		}
	}
}
