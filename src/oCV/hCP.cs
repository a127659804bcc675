/*
 * Lists every adaptive view set from the controller in a two-column grid, a marker cell followed
 * by the set's name, and lets the user flip markers by clicking rows or using four bulk buttons.
 * The marker text is the only selection state: a row counts as chosen while its first cell holds
 * ST1F. rowViewSetIds ties each row object back to its Guid, so GC46 can hand the chosen Guids to
 * YhiG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Client.Import;
using Quaratia.Platform;
using GnV;
using k2n;
using V0H;
using VnM;
using yfM;
using yV0;

namespace oCV
{
	/// <summary>
	/// Page for selecting the viewset environments to be imported.
	/// </summary>
	public class hCP : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
		private k0J.s0k viewSetGrid;
		private readonly bC0.jCt importController;

		/// <summary>
		/// Keyed by row instance and filled once in InitializeLayout; a row missing here makes
		/// GetViewSetId throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<jni, Guid> rowViewSetIds = new Dictionary<jni, Guid>();

		/// <summary>
		/// Initializes a new instance
		/// </summary>
		public hCP(bC0.jCt controller)
		{
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			eshP(15.0);

			importController = controller;

			InitializeLayout();
		}

		public bC0.jCt EC4R()
		{
			return importController;
		}

		public string Title => hVv.VV2.DT1g(wxDc.FxDB.bJku(93582));

		public string Description => hVv.VV2.DT1g(wxDc.FxDB.bJku(93636));

		public void GC46()
		{
			// Example: with markers ST1F, qT1V, ST1F in three rows, the Guids of the first and
			// third rows are passed. The LINQ query is lazy, so the markers are read when YhiG
			// enumerates it.
			EC4R().YhiG(viewSetGrid.Items.Where(row => ((TextLabel)row.GetControl(0)).Text == hVt.ST1F).Select(GetViewSetId));
		}

		private void InitializeLayout()
		{
			tfi checkSelectedButton = new tfi(hVv.VV2.DT1g(wxDc.FxDB.bJku(93746)));
			tfi checkAllButton = new tfi(hVv.VV2.DT1g(wxDc.FxDB.bJku(93762)));
			tfi uncheckAllButton = new tfi(hVv.VV2.DT1g(wxDc.FxDB.bJku(93786)));
			tfi uncheckSelectedButton = new tfi(hVv.VV2.DT1g(wxDc.FxDB.bJku(93824)));
			k0J.s0k gridControl = new k0J.s0k();
			gridControl.Header = new string[2]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(93746)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(74476))
			};
			gridControl.Margin = new global::Quaratia.RectD(1.0, 0.0, 0.0, 0.0);
			viewSetGrid = gridControl;
			viewSetGrid.js0C += OnGridRowClicked;
			checkSelectedButton.osDP(OnCheckSelectedClicked);
			checkAllButton.osDP(OnCheckAllClicked);
			uncheckAllButton.osDP(OnUncheckAllClicked);
			uncheckSelectedButton.osDP(OnUncheckSelectedClicked);
			jni buttonRow = new jni(true, 0.0, true, (IEnumerable<JnP>)null);
			buttonRow.MinimumWidth = 140.0;
			buttonRow.zsCZ(15.0);
			buttonRow.AddControls(checkSelectedButton, checkAllButton, uncheckSelectedButton, uncheckAllButton);
			AddControl(gridControl, true);
			AddControl(buttonRow, true);
			// Guids chosen earlier, so earlier choices reappear as ST1F markers.
			IEnumerable<Guid> selectedViewSets = EC4R().ahiQ();
			foreach (gmu.Cmq viewSet in EC4R().Rhi8().Q09P()
				.AdaptiveViewSets)
			{
				Guid viewSetId = viewSet.Id;
				viewSetGrid.MsMu(selectedViewSets.Contains(viewSetId) ? yV0.hVt.ST1F : yV0.hVt.qT1V, viewSet.zspp());
				// Tsyt() - 1 is the index of the row MsMu just added; after the third view set,
				// Tsyt() is 3 and index 2 is mapped to its Guid.
				rowViewSetIds[viewSetGrid.msyh(viewSetGrid.Tsyt() - 1)] = viewSetId;
			}
			EC4R().ihiN(ImportSteps.ImportGeneratorConfig);
		}

		private void OnGridRowClicked(object sender, VariableEventArgs<JnP> e)
		{
			TextLabel cell = (TextLabel)e.nvgd().GetControl(0);
			// Flips the marker: qT1V becomes ST1F, and any other text, ST1F included, becomes
			// qT1V.
			cell.Text = ((!(cell.Text == hVt.qT1V)) ? hVt.qT1V : hVt.ST1F);
		}

		private void OnCheckSelectedClicked(object sender, EventArgs e)
		{
			// Acts only on the rows jsTY() returns; the All handlers below walk every row in
			// Items.
			foreach (jni row in viewSetGrid.jsTY())
			{
				((TextLabel)row.GetControl(0)).Text = hVt.ST1F;
			}
		}

		private void OnCheckAllClicked(object sender, EventArgs e)
		{
			foreach (jni row in viewSetGrid.Items)
			{
				((TextLabel)row.GetControl(0)).Text = hVt.ST1F;
			}
		}

		private void OnUncheckSelectedClicked(object sender, EventArgs e)
		{
			foreach (jni row in viewSetGrid.jsTY())
			{
				((TextLabel)row.GetControl(0)).Text = hVt.qT1V;
			}
		}

		private void OnUncheckAllClicked(object sender, EventArgs e)
		{
			foreach (jni row in viewSetGrid.Items)
			{
				((TextLabel)row.GetControl(0)).Text = hVt.qT1V;
			}
		}

		private Guid GetViewSetId(jni row)
		{
			return rowViewSetIds[row];
		}
	}
}
