using System;
using MelsaVan.Models.Grid;

namespace VQs
{
	/// <summary>
	/// Row of four buttons above a page tree: tick all pages, untick all, tick the selected row and
	/// the rows under it, untick the rows under it (build B: uVy.DKz, made by Ehz.Ihl where MCz.zCm
	/// makes this). The two child buttons are on only while the row bar is on and a row is selected
	/// that has rows under it.
	/// </summary>
	public class tAz : GridTrackSizeList
	{
		private readonly dax.tas model;
		private readonly Eff.wfO firstButton;
		private readonly Eff.wfO secondButton;
		private readonly Eff.wfO thirdButton;
		private readonly Eff.wfO fourthButton;

		/// <summary>
		/// spacing goes between the buttons, buttonSpacing between each button's image and text.
		/// </summary>
		public tAz(dax.tas model, double spacing, double buttonSpacing)
		{
			VxDz.txDm.oWct5B();
			this.model = model;
			nshJ(new GridTrackSize[] { GridTrackSize.Fit });
			// One column per button, in the order the buttons are added below.
			Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit });
			// The spacing between the buttons: build C's button rows (ojl.Mjr, sjL.Djj) set it
			// through cshi where build B's (Ev3.JvG) use tYj7.
			cshi(spacing);
			// Build B's DKz holds no texts. The four texts are the ones the readable
			// Quaratia/Pages/Dialogs/AddToPagesPanel.cs (build C's ids) gives the same four icons in
			// the same order: 100478 (also hx4L.Dx4j's "select all"), 100502, 32532, 32566. The
			// distances confirm them: build B's Fvs.PagePlacementPanel pairs select_all/select_none
			// with 100128/100152, and B + 350 holds from 99912 ... 100128 to 100310 (QEN.JEe,
			// BTm.OTp, Xv4.gvE, As1.Rsc against AjZ.cj4, PercentOptionDialog); build A's
			// IdRequiredContextMenu gives the four 99562, 99586, 31288, 31322, and A + 1244 holds
			// from 31266, 31276 to 31572, 31606 (against Lir.NamedItemScopeEditor, Jqt.Jqv, Hbg.AbU,
			// ObjectListboxItem).
			this.firstButton = new gfv.Wf2(uvO.Hv0.select_all, hVv.VV2.DT1g(wxDc.FxDB.bJku(100478)), buttonSpacing);
			this.firstButton.osDP(OnFirstButtonClick);
			this.secondButton = new gfv.Wf2(uvO.Hv0.select_none, hVv.VV2.DT1g(wxDc.FxDB.bJku(100502)), buttonSpacing);
			this.secondButton.osDP(OnSecondButtonClick);
			this.thirdButton = new gfv.Wf2(uvO.Hv0.select_all_children, hVv.VV2.DT1g(wxDc.FxDB.bJku(32532)), buttonSpacing);
			this.thirdButton.osDP(OnThirdButtonClick);
			this.fourthButton = new gfv.Wf2(uvO.Hv0.deselect_all_children, hVv.VV2.DT1g(wxDc.FxDB.bJku(32566)), buttonSpacing);
			this.fourthButton.osDP(OnFourthButtonClick);
			AddControls(new GnV.JnP[] { this.firstButton, this.secondButton, this.thirdButton, this.fourthButton });
			SetActive(model.IsEffectivelyActive());
			OnSelectionChanged(this, EventArgs.Empty);
			model.AddActiveChangedHandler(OnModelEnabledChanged);
			model.nVv(OnSelectionChanged);
		}

		private void OnModelEnabledChanged(object a, EventArgs b)
		{
			SetActive(this.model.IsEffectivelyActive());
		}

		private void OnSelectionChanged(object a, EventArgs b)
		{
			tQX.ElementBase node = this.model.GetSelectedItem();
			// The third and fourth buttons act on the selection, so they are enabled only while the
			// bar is enabled and the selected row has rows under it.
			bool flag = IsEffectivelyActive() && node != null && node.IsAllowedByController();
			this.thirdButton.SetActive(flag);
			this.fourthButton.SetActive(flag);
		}

		private void OnFirstButtonClick(object a, C20.a2t b)
		{
			this.model.SelectAllPages();
		}

		private void OnSecondButtonClick(object a, C20.a2t b)
		{
			this.model.DeselectAll();
		}

		/// <summary>
		/// The button can still be clicked after the selection clears, so a null selection is ignored.
		/// </summary>
		private void OnThirdButtonClick(object a, C20.a2t b)
		{
			tQX.ElementBase node = this.model.GetSelectedItem();
			if (node == null)
			{
				return;
			}
			this.model.SelectDescendants(node);
		}

		private void OnFourthButtonClick(object a, C20.a2t b)
		{
			tQX.ElementBase node = this.model.GetSelectedItem();
			if (node == null)
			{
				return;
			}
			this.model.jC2G(node);
		}
	}
}
