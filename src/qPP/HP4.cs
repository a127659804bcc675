/*
 * Edits a configuration through an all-pages check box, a scrollable page tree rooted at the
 * design document's Region, and two option check boxes below them. Assigning Configuration loads
 * every control from the value. After that, each handler writes its control's state straight back
 * into Configuration. Tree edits follow the same ancestor-checking rule as the sitemap editor.
 * Each tree edit ends by storing the whole checked set.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using CRD;
using cwp;
using D4M;
using eVe.AVr;
using FHt;
using jVJ;
using JnC;
using kWb;
using LOj;
using oLN;
using Qw3;
using sO9;
using Vnj;
using WPv;

namespace qPP
{
	public class HP4 : APh
	{
		private XOw firstOptionCheckBox;

		private XOw secondOptionCheckBox;

		private unw pageTree;

		private XOw allPagesCheckBox;

		internal static HP4 instance;

		public HP4()
		{
			Lraj.eraw.uYtZJ6();
			AwM panel = new AwM(true, 0d, true, (IEnumerable<kwG>)null);
			panel.NYxC(mEc.hEL.L7Nx);
			XOw allPages = new XOw("", ControlSize.Regular, true, false, false, true);
			allPages.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(151682));
			allPagesCheckBox = allPages;
			allPagesCheckBox.eqvX(new EventHandler(OnAllPagesChanged));
			unw tree = new unw();
			tree.DTb(false);
			tree.uTC(true);
			tree.MZB(false);
			tree.BjhV(false);
			tree.QTV(false);
			pageTree = tree;
			pageTree.PPr(new EventHandler<NZ0>(OnPageTreeChanged));
			uWV scroller = new uWV();
			scroller.Content = pageTree;
			scroller.LYL7(v4s.iGrq);
			UIBase treeHolder = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			treeHolder.VerticalAlignment = LayoutAlignment.Fit;
			treeHolder.HorizontalAlignment = LayoutAlignment.Fit;
			treeHolder.Padding = new NrVy.prKz(10d, 0d, 0d, 0d);
			treeHolder.Content = scroller;
			XOw firstOption = new XOw("", ControlSize.Regular, true, false, false, true);
			firstOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(151490));
			firstOptionCheckBox = firstOption;
			firstOptionCheckBox.eqvX(new EventHandler(OnFirstOptionChanged));
			XOw secondOption = new XOw("", ControlSize.Regular, true, false, false, true);
			secondOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(151590));
			secondOptionCheckBox = secondOption;
			secondOptionCheckBox.eqvX(new EventHandler(OnSecondOptionChanged));
			panel.LYU6(new kwG[] { allPagesCheckBox, treeHolder, firstOptionCheckBox, secondOptionCheckBox });
			UIBase outer = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			outer.VerticalAlignment = LayoutAlignment.FitCenter;
			outer.HorizontalAlignment = LayoutAlignment.Fill;
			outer.Padding = mEc.hEL.s7Ns + new NrVy.prKz(-5d, 0d, 0d, 0d);
			outer.Content = panel;
			Content = outer;
		}

		/// <summary>
		/// Stores the box state as is through YgDZ; the setter loads this box from AgDT.
		/// </summary>
		private void OnFirstOptionChanged(object sender, EventArgs e)
		{
			Configuration.YgDZ(firstOptionCheckBox.Selected);
		}

		/// <summary>
		/// This box is stored inverted. For example, checking it calls WgDw(false), and the setter
		/// shows it checked only when YgDW() returns false.
		/// </summary>
		private void OnSecondOptionChanged(object sender, EventArgs e)
		{
			Configuration.WgDw(!secondOptionCheckBox.Selected);
		}

		/// <summary>
		/// Checking all pages passes false to the tree's VYLW, the same flag the setter derives
		/// from VgDQ().
		/// </summary>
		private void OnAllPagesChanged(object sender, EventArgs e)
		{
			Configuration.EgDL(allPagesCheckBox.Selected);
			pageTree.VYLW(!allPagesCheckBox.Selected);
		}

		/// <summary>
		/// Checking a node also checks a non-NamedItemNode ancestor, and unchecking passes the node
		/// to tFr4. The save runs even when the event carries no node.
		/// </summary>
		private void OnPageTreeChanged(object sender, NZ0 e)
		{
			OVo node = e.tOUo();
			if (node != null)
			{
				if (node.IsSelected())
				{
					UpdateParent(node);
				}
				else
				{
					pageTree.tFr4(node);
				}
			}
			SaveCheckedPages();
		}

		/// <summary>
		/// Climbs past NamedItemNode parents recursively and checks the first other ancestor,
		/// unless it is already selected or the root has been reached.
		/// </summary>
		private void UpdateParent(OVo node)
		{
			OVo parent = node.GetParent();
			if (parent is NamedItemNode)
			{
				UpdateParent(parent);
				return;
			}
			if (parent == null || parent.IsSelected())
			{
				return;
			}
			parent.SetSelected(true);
		}

		private void SaveCheckedPages()
		{
			// The tree's RjQT() result passes through jHD.c2ed with Guid as its type argument
			// before NgDK stores it.
			Configuration.NgDK(jHD.c2ed<Guid>(pageTree.RjQT()));
		}

		/// <summary>
		/// The configuration object to be edited
		/// </summary>
		public override jLe Configuration
		{
			set
			{
				// Stored first so that handlers fired by the control updates below already see the
				// new configuration.
				base.Configuration = value;
				firstOptionCheckBox.Selected = value.AgDT();
				secondOptionCheckBox.Selected = !value.YgDW();
				// The cast throws InvalidCastException if pFVH() returns anything other than a
				// DesignDocument.
				pageTree.Jjhv((DesignDocument)value.pFVH());
				pageTree.dFIp(((DesignDocument)value.pFVH()).Region);
				pageTree.jjQZ(value.cgDo());
				bool enabled;
				// The tree flag is true only when yYLP() is true and VgDQ() is false. For example,
				// VgDQ() true gives false and leaves the all-pages box checked.
				if (yYLP())
				{
					enabled = !value.VgDQ();
				}
				else
				{
					enabled = false;
				}
				pageTree.VYLW(enabled);
				allPagesCheckBox.Selected = value.VgDQ();
			}
		}

		internal static bool HasNoInstance()
		{
			return instance == null;
		}

		internal static HP4 GetInstance()
		{
			return instance;
		}
	}
}
