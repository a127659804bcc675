/*
 * Edits a configuration through an all-pages check box above a scrollable page tree, which is
 * loaded from the design document's Sitemap. Assigning Configuration fills both controls from the
 * value. After that, both event handlers write user changes straight back into Configuration, so
 * it must be assigned before any event fires.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using CRD;
using cwp;
using D4M;
using eVe.AVr;
using GSV;
using jVJ;
using JnC;
using kWb;
using LOj;
using oLN;
using Qw3;
using sO9;
using WPv;

namespace IPm
{
	public class GPp : APh
	{
		private ESK pageTree;

		private XOw allPagesCheckBox;

		private static GPp instance;

		public GPp()
		{
			Lraj.eraw.uYtZJ6();
			ESK tree = new ESK();
			tree.DTb(false);
			tree.uTC(true);
			tree.MZB(false);
			tree.BjhV(false);
			tree.QTV(false);
			pageTree = tree;
			pageTree.PPr(new EventHandler<NZ0>(OnPageTreeChanged));
			XOw allPages = new XOw("", ControlSize.Regular, true, false, false, true);
			allPages.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(153344));
			allPagesCheckBox = allPages;
			allPagesCheckBox.eqvX(new EventHandler(OnAllPagesChanged));
			uWV scroller = new uWV();
			scroller.Content = pageTree;
			scroller.LYL7(v4s.iGrq);
			UIBase treeHolder = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			treeHolder.VerticalAlignment = LayoutAlignment.Fit;
			treeHolder.HorizontalAlignment = LayoutAlignment.Fit;
			treeHolder.Padding = new NrVy.prKz(10d, 5d, 0d, 10d);
			treeHolder.Content = scroller;
			AwM panel = new AwM(true, 0d, true, (IEnumerable<kwG>)null);
			panel.NYxC(mEc.hEL.L7Nx);
			panel.LYU6(new kwG[] { allPagesCheckBox, treeHolder });
			UIBase outer = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			outer.VerticalAlignment = LayoutAlignment.FitCenter;
			outer.HorizontalAlignment = LayoutAlignment.Fill;
			outer.Padding = mEc.hEL.s7Ns + new NrVy.prKz(-5d, 0d, 0d, 0d);
			outer.Content = panel;
			Content = outer;
		}

		/// <summary>
		/// The tree gets the opposite of the check box, so checking all pages passes false to VYLW
		/// while tgDs records the choice.
		/// </summary>
		private void OnAllPagesChanged(object sender, EventArgs e)
		{
			Configuration.tgDs(allPagesCheckBox.Selected);
			pageTree.VYLW(!allPagesCheckBox.Selected);
		}

		/// <summary>
		/// Checking a node also checks an ancestor, and unchecking hands the node to tFr4. The save
		/// runs on every event, even one with no node.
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
		/// Skips NamedItemNode parents by recursion and checks the first other ancestor. For
		/// example, page A under a NamedItemNode under unchecked page P causes P to be checked. It
		/// stops at the root or at an ancestor that is already selected.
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
			Configuration.BgDm(pageTree.RjQT());
		}

		/// <summary>
		/// The configuration object to be edited
		/// </summary>
		public override jLe Configuration
		{
			set
			{
				base.Configuration = value;
				// The cast throws InvalidCastException if pFVH() returns anything other than a
				// DesignDocument.
				pageTree.Jjhv((DesignDocument)value.pFVH());
				pageTree.dFIp(((DesignDocument)value.pFVH()).Sitemap);
				pageTree.jjQZ(value.LgD9());
				bool enabled;
				// The tree flag is true only when yYLP() is true and AgD6() is false. If AgD6() is
				// true, the flag is false whatever yYLP() returns.
				if (yYLP())
				{
					enabled = !value.AgD6();
				}
				else
				{
					enabled = false;
				}
				pageTree.VYLW(enabled);
				allPagesCheckBox.Selected = value.AgD6();
			}
		}

		internal static bool HasNoInstance()
		{
			return instance == null;
		}

		internal static GPp GetInstance()
		{
			return instance;
		}
	}
}
