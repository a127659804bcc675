using System;
using System.Collections.Generic;
using AIVB;
using Quaratia.Platform;
using CNUY;
using Fyv4;
using iU02;
using jUo0;
using nUd5;
using O155;
using uOlo;
using VUXB;
using WUWq;
using XOFN;

namespace gNhx
{
	public class FNmz : lNUB
	{
		private readonly IEnumerable<mOlh> primaryItems;

		private readonly IEnumerable<mOlh> identifierItems;

		private readonly IEnumerable<mOlh> commentItems;

		private readonly IEnumerable<mOlh> secondaryItems;

		private readonly byv5 source;

		/// <summary>
		/// Holds the text last copied from inputBox by OnInputChanged or set through XNhI; QNhV
		/// returns it.
		/// </summary>
		private string inputText;

		/// <summary>
		/// Chooses which description text labels the rows PopulateTable adds from source's checks
		/// and primaryItems, and whether the extra label after the secondary rows is added.
		/// </summary>
		private readonly bool isLong;

		private readonly bool option;

		private GridDefinition layout;

		private yUdP headerLabel;

		private cUXi table;

		private yUdP noteLabel;

		private bUoe inputBox;

		/// <summary>
		/// Event handler that moves focus to the input box; inputBox must already exist, so
		/// BuildLayout has to run first.
		/// </summary>
		private void OnFocusRequested(object a, EventArgs b)
		{
			inputBox.Focus();
		}

		/// <summary>
		/// Needs BuildLayout to have run, because it writes to table and layout. Rows are added in
		/// a fixed order: source's flag checks, then primaryItems, identifierItems, commentItems,
		/// secondaryItems, and finally source.kyno().
		/// </summary>
		private void PopulateTable()
		{
			// For example, when isLong is true every flag row and primary row gets the "long
			// description" text in its first column; otherwise it gets "short description".
			string text = ((!pNh1()) ? sIVi.UIVh("short description") : sIVi.UIVh("long description"));
			if (source.fynx())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-state") });
			}
			if (source.lynN())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-message") });
			}
			if (source.JynI())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-caseColor") });
			}
			if (source.vynU())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-featureControlType") });
			}
			if (source.aynM())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-rtf-icon") });
			}
			if (source.FynF())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-rtf-iconColor") });
			}
			if (source.Yyv2())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("x-request") });
			}
			if (source.YynH())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("defaultLink") });
			}
			if (source.Uynb())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("linkTarget") });
			}
			if (source.YynY())
			{
				table.CUXJ(new string[] { text, sIVi.UIVh("selectedLink") });
			}
			foreach (mOlh current in primaryItems)
			{
				table.CUXJ(new string[] { text, current.SOlJ() });
			}
			foreach (mOlh current2 in identifierItems)
			{
				table.CUXJ(new string[] { sIVi.UIVh("identifier"), current2.SOlJ() });
			}
			foreach (mOlh current3 in commentItems)
			{
				table.CUXJ(new string[] { sIVi.UIVh("comment"), current3.SOlJ() });
			}
			// Tracks whether secondaryItems produced any row, so the extra label below is added
			// once, not once per item.
			bool flag = false;
			foreach (mOlh current4 in secondaryItems)
			{
				table.CUXJ(new string[] { sIVi.UIVh("short description"), current4.SOlJ() });
				flag = true;
			}
			// With no secondary items, or with isLong false, no label is added.
			if (flag && pNh1())
			{
				layout.vOFS(new yUdP(sIVi.UIVh("MD:hidden"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), true);
			}
			foreach (mOlh current5 in source.kyno())
			{
				table.CUXJ(new string[] { sIVi.UIVh("h-legacyProps"), current5.SOlJ() });
			}
		}

		/// <summary>
		/// Runs on every change, so inputText always follows the box's current text.
		/// </summary>
		private void OnInputChanged(object a, J15P b)
		{
			XNhI(inputBox.Text);
		}

		public string QNhV()
		{
			return inputText;
		}

		public void XNhI(string a)
		{
			inputText = a;
		}

		public bool pNh1()
		{
			return isLong;
		}

		public bool fNhO()
		{
			return option;
		}

		private void BuildLayout()
		{
			// The grid has a single column and five row entries; four controls are placed into it
			// below.
			GridDefinition fUWM = new GridDefinition();
			fUWM.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			fUWM.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			fUWM.pUWp(5.0);
			layout = fUWM;
			headerLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			headerLabel.Text = sIVi.UIVh("X:%s | Y:%s | W:%s | H:%s");
			cUXi cUXi = new cUXi();
			cUXi.Header = new string[2]
			{
				sIVi.UIVh("name"),
				sIVi.UIVh("m-details")
			};
			table = cUXi;
			noteLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			noteLabel.Text = sIVi.UIVh("m-note");
			bUoe bUoe = new bUoe();
			bUoe.dUoa(false);
			inputBox = bUoe;
			layout.WOFX(new YOFg[] { headerLabel, table, noteLabel, inputBox });
			// Makes the grid the view's content, which it stays from then on.
			Content = layout;
		}
	}
}
