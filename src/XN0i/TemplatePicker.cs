/*
 * Shows a title, a search box and a scrolling template tree in a one-column grid. Editing the
 * search text re-runs the tree's Search with the box's predicate. When singleSelection is set and
 * a node becomes selected, every other node returned by num() is set Unselected. SubmitButton
 * reads OcJ9() from the first node num() returns, and setting it selects the matching node. A
 * static constructor fills KnownTypeNames, which IsKnownType tests values against.
 */
using Quaratia.Platform;
using BAW8;
using CNUY;
using fD0;
using Jc8D;
using lLQ0;
using System;
using System.Linq;
using V15o;
using XOFN;

namespace XN0i
{
	public class TemplatePicker : CNUY.lNUB
	{
		#region Layout

		private void InitializeLayout()
		{
			this.layoutGrid = new WUWq.GridDefinition();
			this.layoutGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			this.layoutGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });

			this.titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			this.titleLabel.Text = AIVB.sIVi.UIVh(ELQe.ULf1(174898));
			this.titleLabel.UO9S(true);

			this.searchBox = new fgJB.FgJi(null, true, false, true, Quaratia.Platform.ControlSize.Small, true);
			this.searchBox.ygJ7(new LVaf.gVah<rDe, string>(kcJS.mcJZ.FcJu));
			this.searchBox.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
			this.searchBox.sgJP(new EventHandler<N15m<bool>>(this.OnSearchTextChanged));

			YUp2.JUpJ treeScroller = new YUp2.JUpJ();
			treeScroller.NUzB(false);
			treeScroller.KO99(new BoundingBox(0.0, 5.0, 0.0, 0.0));

			this.templateTree = new kcJS.mcJZ();
			this.templateTree.VKU(new EventHandler<SZF.TZL.BVxn>(this.OnNodeChecked));

			treeScroller.Content = this.templateTree;

			this.layoutGrid.WOFX(new YOFg[] { this.titleLabel, this.searchBox, treeScroller });
			Content = this.layoutGrid;
		}

		#endregion

		#region Event handlers

		private void FocusSearchBox(object sender, System.EventArgs args)
		{
			this.searchBox.Focus();
		}

		private void OnSearchTextChanged(object sender, EventArgs e)
		{
			this.templateTree.Search(this.searchBox.GgJe(null), "", false);
		}

		private void OnNodeChecked(object sender, SZF.TZL.BVxn args)
		{
			Jc8D.kc87 node = (Jc8D.kc87)args.MVxe();
			// The other nodes are cleared only when singleSelection is set and the changed node's
			// kCH() state counts as Selected. Unchecking a node never touches the others.
			if (global::Quaratia.Platform.PlatformEnumExtensions.Selected(node.kCH()) && this.singleSelection)
			{
				// The changed node is left out by reference, so it keeps its selected state while
				// every other node is reset.
				foreach (rDe other in this.templateTree.num().Where(n => !ReferenceEquals(n, node)))
					other.YCT(ButtonState.Unselected);
			}
		}

		#endregion

		public static readonly string[] KnownTypeNames;
		public iygO.AygU SubmitButton
		{
			// This yields null when num() returns no nodes, and otherwise the OcJ9() of the first
			// one.
			get => templateTree.num().Select(checkedNode => ((Jc8D.kc87)checkedNode).OcJ9()).FirstOrDefault();
			set
			{
				if (value != null)
				{
					// FindNode can return null. In that case nothing is selected, but FZY and USr
					// still run for any non-null value.
					Jc8D.kc87 node = this.templateTree.FindNode(value);
					if (node != null)
						node.YCT(ButtonState.Selected);
					this.templateTree.FZY();
					this.templateTree.USr();
				}
			}
		}
		protected WUWq.GridDefinition layoutGrid;
		protected nUd5.yUdP titleLabel;
		private fgJB.FgJi searchBox;
		public kcJS.mcJZ templateTree;
		protected readonly bool singleSelection;

		static TemplatePicker()
		{
			dLvA.DLvO.MTTr();
			// Five names are loaded through ELQe.ULf1 once for the class, before IsKnownType can
			// use them.
			KnownTypeNames = new string[] { ELQe.ULf1(16776), ELQe.ULf1(16710), ELQe.ULf1(15342), ELQe.ULf1(16894), ELQe.ULf1(15540) };
		}

		protected static bool IsKnownType(object value) => qIpQ.WidgetTreeExtensions.IsOfAnyType(value, KnownTypeNames);
	}
}
