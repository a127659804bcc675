/*
 * Builds a configuration editor panel that shows a label above a fixed-size check-item list. The
 * constructor only lays out the controls, so the list stays empty until the Configuration setter
 * runs. That setter stores the value in the base class first and then replaces the list's entries
 * with value.KgDa().
 */
using System.Collections.Generic;
using Quaratia.Platform;
using cwp;
using DVg;
using eCr;
using oLN;
using Qw3;
using sO9;
using WPv;

namespace FPM
{
	public class nPs : APh
	{
		/// <summary>
		/// Kept after construction so the Configuration setter can swap in new entries without
		/// rebuilding the layout.
		/// </summary>
		private CheckItemList listView;

		private static nPs instance;

		public nPs()
		{
			Lraj.eraw.uYtZJ6();
			AwM panel = new AwM(true, 0d, true, (IEnumerable<kwG>)null);
			panel.NYxC(mEc.hEL.L7Nx);
			MCy label = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			label.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157676));
			CheckItemList list = new CheckItemList();
			list.eYL5(250d);
			list.uYL4(163d);
			list.iYUB(true);
			list.ItemSize = ControlSize.Small;
			listView = list;
			UIBase listHolder = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			listHolder.VerticalAlignment = LayoutAlignment.Fit;
			listHolder.HorizontalAlignment = LayoutAlignment.Fit;
			listHolder.Content = listView;
			panel.LYU6(new kwG[] { label, listHolder });
			UIBase outer = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			outer.VerticalAlignment = LayoutAlignment.FitCenter;
			outer.HorizontalAlignment = LayoutAlignment.Fill;
			// Adds an offset of -5 in the first component to the shared padding value; the other
			// two editors in this document use the same padding.
			outer.Padding = mEc.hEL.s7Ns + new NrVy.prKz(-5d, 0d, 0d, 0d);
			outer.Content = panel;
			Content = outer;
		}

		/// <summary>
		/// The configuration object to be edited
		/// </summary>
		public override jLe Configuration
		{
			set
			{
				base.Configuration = value;
				listView.Entries = value.KgDa();
			}
		}

		internal static bool HasNoInstance()
		{
			return instance == null;
		}

		internal static nPs GetInstance()
		{
			return instance;
		}
	}
}
