/*
 * Builds one handler per tree node, which adds hot zones to the object returned by hOgf() and
 * mirrors the node's children with nested handlers of the same type. A root node gets four vQd.FQ3
 * hot zones, one per side. Any other node gets a PlusMinusHotZone that toggles expansion through a
 * TreeNodeObjectEdit. The constructor subscribes to child additions and expansion changes and
 * builds child handlers recursively. Clear undoes those subscriptions down the whole subtree.
 */
using System;
using System.Collections.Generic;

namespace L0P
{
	public partial class P04 : LQX.cQf
	{
		private readonly Quaratia.DocumentModel.Objects.TreeNodeObject treeNode;

		/// <summary>
		/// One handler per child node, each built with the same hOgf() value. Clear empties this
		/// list after clearing each child.
		/// </summary>
		private readonly List<P04> childNodeHandlers;

		private void AddHotZone(BQY.HQi hotZone)
		{
			hOgf().dO3m(hotZone);
		}

		public P04(Quaratia.DocumentModel.Objects.TreeNodeObject node, PQD.GQI host)
			: base(node, host)
		{
			Lraj.eraw.uYtZJ6();
			childNodeHandlers = new List<P04>();
			treeNode = node;
			if (treeNode.IsTreeRoot)
			{
				AddHotZone(new vQd.FQ3(this, Quaratia.Platform.Position.Left));
				AddHotZone(new vQd.FQ3(this, Quaratia.Platform.Position.Top));
				AddHotZone(new vQd.FQ3(this, Quaratia.Platform.Position.Right));
				AddHotZone(new vQd.FQ3(this, Quaratia.Platform.Position.Bottom));
			}
			else
			{
				AddHotZone(new PlusMinusHotZone(this));
			}
			// Children added to the node later also get handlers, so the handler tree keeps up
			// with the node tree.
			treeNode.DiagramObjects.wgnW(OnDiagramObjectAdded);
			treeNode.IsExpandedChanged += OnIsExpandedChanged;
			AddChildNodes();
		}

		public override void Clear()
		{
			base.Clear();
			// Removes every hot zone of type s02.u0C from hOgf(), not only the ones this handler
			// added.
			foreach (s02.u0C hotZone in FHt.jHD.c2ed<s02.u0C>(hOgf().HotZones))
			{
				hOgf().MO3U(hotZone);
			}
			treeNode.DiagramObjects.Lgnw(OnDiagramObjectAdded);
			treeNode.IsExpandedChanged -= OnIsExpandedChanged;
			foreach (P04 childHandler in childNodeHandlers)
			{
				childHandler.Clear();
			}
			childNodeHandlers.Clear();
		}

		private void AddChildNodes()
		{
			foreach (Quaratia.DocumentModel.Objects.TreeNodeObject childNode in treeNode.ChildNodes)
			{
				AddChild(childNode);
			}
		}

		private void AddChild(Quaratia.DocumentModel.Objects.TreeNodeObject childNode)
		{
			childNodeHandlers.Add(new P04(childNode, hOgf()));
		}

		private void OnDiagramObjectAdded(object sender, KJL.UJD<FRF.sR1> e)
		{
			Quaratia.DocumentModel.Objects.TreeNodeObject treeNodeObject;
			// Only tree nodes get a handler; any other diagram object that is added is ignored.
			if ((object)(treeNodeObject = (object)e.Value as Quaratia.DocumentModel.Objects.TreeNodeObject) != null)
			{
				AddChild(treeNodeObject);
			}
		}

		private void OnIsExpandedChanged(object sender, EventArgs e)
		{
			foreach (Quaratia.DocumentModel.Objects.TreeNodeObject childNode in treeNode.ChildNodes)
			{
				// Only direct children are updated, and each child's Visible is set to the
				// parent's expanded state.
				childNode.Visible = treeNode.IsExpanded;
			}
		}

		private bool MoveSelection(Quaratia.Platform.Direction direction)
		{
			// Needs exactly one selected object on a non-root node. With two objects selected it
			// returns false and leaves the editor untouched.
			if (Selection.Count != 1 || treeNode.IsTreeRoot)
			{
				return false;
			}
			// Runs before the target is looked up, so it still runs when no target is found and
			// false is returned.
			Editor.xGX5(true);
			Quaratia.DocumentModel.Objects.TreeNodeObject target;
			if (l50.i5Q.Up(direction))
			{
				target = treeNode.SelectPreviousVisible();
			}
			else
			{
				target = treeNode.SelectNextVisible();
			}
			if (target == null)
			{
				return false;
			}
			Editor.PGv3(target, false, true);
			Editor.Focus();
			return true;
		}

		private bool SetExpanded(bool expanded)
		{
			// Returns false, and makes no edit, when SG89() is non-null, on the root, or when the
			// node is already in the requested state.
			if (Editor.SG89() != null)
			{
				return false;
			}
			if (treeNode.IsTreeRoot)
			{
				return false;
			}
			if (treeNode.IsExpanded == expanded)
			{
				return false;
			}
			sQP.HQ4 editor = Editor;
			Quaratia.DocumentModel.Objects.TreeNodeObjectEdit edit = new Quaratia.DocumentModel.Objects.TreeNodeObjectEdit(FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.TreeNodeObject>(treeNode), Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.Expanded);
			edit.NewExpanded = !treeNode.IsExpanded;
			editor.SGpA(edit, true);
			return true;
		}

		/// <summary>
		/// Tab and Down move the selection down, and Up and the combined flag value move it up.
		/// Left collapses and Right expands. Any other key returns false.
		/// </summary>
		public bool OOuF(Quaratia.Constants.AxKeys key)
		{
			switch (key)
			{
			case Quaratia.Constants.AxKeys.Tab:
				return MoveSelection(Quaratia.Platform.Direction.Down);
			case Quaratia.Constants.AxKeys.Left:
				return SetExpanded(false);
			case Quaratia.Constants.AxKeys.Up:
				return MoveSelection(Quaratia.Platform.Direction.Up);
			case Quaratia.Constants.AxKeys.Right:
				return SetExpanded(true);
			case Quaratia.Constants.AxKeys.Down:
				return MoveSelection(Quaratia.Platform.Direction.Down);
			case Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift:
				return MoveSelection(Quaratia.Platform.Direction.Up);
			default:
				return false;
			}
		}

		internal partial class PlusMinusHotZone : BQY.HQi
		{
			internal readonly P04 owner;

			internal readonly Quaratia.DocumentModel.Objects.TreeNodeObject node;

			public override bool CFjV()
			{
				// Shown only when the node has children and RootShowPlusMinus is set.
				if (!node.HasChildNodes)
				{
					return false;
				}
				return node.RootShowPlusMinus;
			}

			protected override void RFjx()
			{
				// Uses the node's expand-icon rectangle, translated by SOqj().
				mOSP(node.BoundingRectangle_ExpandIcon().Translate(SOqj()));
			}

			public override srkn.frkx RFjd()
			{
				if (Visible)
				{
					return srkn.frkx.Oc9I();
				}
				return base.RFjd();
			}

			public override void qFj5(srkn.frkx value)
			{
				base.qFj5(value);
			}

			public override bool MFjQ(Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left)
			{
				// A click with any mouse button toggles, just as CF83 does.
				return ToggleExpanded();
			}

			public override bool CF83()
			{
				return ToggleExpanded();
			}

			private bool ToggleExpanded()
			{
				// A hidden zone ignores the toggle and returns false.
				if (!Visible)
				{
					return false;
				}
				Quaratia.DocumentModel.Objects.TreeNodeObjectEdit edit = new Quaratia.DocumentModel.Objects.TreeNodeObjectEdit(FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.TreeNodeObject>(node), Quaratia.DocumentModel.Objects.TreeNodeObjectEditType.Expanded);
				edit.NewExpanded = !node.IsExpanded;
				zOgB(edit);
				return true;
			}

			public override void Render(lrbk.FrbA graphics)
			{
			}
		}
	}
}
