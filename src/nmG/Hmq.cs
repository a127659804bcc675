/*
 * Lets the user choose, for the Rhb given to VGPS, between a list mode and a text mode that shows
 * a label selector. VGPS fills the selector from a7e4, selects the mode reported by U7eA and then
 * looks up the stored label. The radio handler then sends the mode through J7e6, and the selector
 * handler sends the chosen label through U7e9. A null action returns early after passing false to
 * VYLW.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using B5z;
using FHt;
using hUM;
using lCS;
using Qw3;
using sO9;
using wOW;
using wWE;
using yhx;

namespace nmG
{
	public class Hmq : UIBase
	{
		private RadioButtonSet panel;

		/// <summary>
		/// Cached result of a7e4; selector index i stands for element i of this sequence.
		/// </summary>
		private IEnumerable<string> labels;

		private HO2 listOption;

		private Rhb action;

		private HO2 textOption;

		private mWT labelSelector;

		public Hmq()
		{
			InitializeControls();
		}

		private void InitializeControls()
		{
			panel = new RadioButtonSet();
			panel.SelectedButtonChanged += new EventHandler<g5l>(OnPanelChanged);
			cwp.AwM header = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(37530)), null, true);
			listOption = new HO2(DfF.nf1.i2JE(fraD.xraI.qESJ(32146)), ControlSize.Regular, true, false, false, true);
			mWT val = new mWT();
			val.iY5f(false);
			val.tYy7(true);
			val.YY5P(false);
			val.OYyv(true);
			labelSelector = val;
			labelSelector.WYJE(new EventHandler<g5l>(OnLabelSelectorChanged));
			HO2 val2 = new HO2("", ControlSize.Regular, true, false, false, false);
			val2.Content = labelSelector;
			textOption = val2;
			header.LYU6(new kwG[2]
			{
				listOption,
				textOption
			});
			panel.lYUx(header, true);
			Content = panel;
		}

		private void OnLabelSelectorChanged(object sender, g5l e)
		{
			// Looks up the cached label at the selector's index, so the selector items must mirror
			// the cached list in order.
			FGPF().U7e9(jHD.S21S<string>(GetLabels(), labelSelector.sYSN()));
		}

		private void OnPanelChanged(object sender, g5l e)
		{
			FGPF().J7e6(listOption.Selected);
			labelSelector.VYLW(textOption.Selected);
		}

		private IEnumerable<string> GetLabels()
		{
			return labels;
		}

		private void SetLabels(IEnumerable<string> value)
		{
			labels = value;
		}

		public Rhb FGPF()
		{
			return action;
		}

		public void VGPS(Rhb value)
		{
			action = value;
			if (FGPF() == null)
			{
				VYLW(false);
				return;
			}
			SetLabels(FGPF().a7e4());
			labelSelector.bYyf(GetLabels());
			VYLW(true);
			if (FGPF().U7eA())
			{
				listOption.Selected = true;
			}
			else
			{
				textOption.Selected = true;
			}
			// Runs last, after the labels are loaded and the mode is chosen.
			SelectCurrentLabel();
		}

		/// <summary>
		/// The label from e7ex is matched against the list, and the first equal entry is selected.
		/// If none matches, U7e9 receives an empty string when jHD.F2en is false for the list;
		/// otherwise it receives the first entry. For example, list X, Y with stored label Z ends
		/// with X selected and stored.
		/// </summary>
		private void SelectCurrentLabel()
		{
			labelSelector.VYSu();
			labelSelector.Text = string.Empty;
			if (!aUs.D2qK(FGPF().e7ex()))
			{
				for (int i = 0; i < jHD.Count(GetLabels()); i++)
				{
					if (jHD.S21S<string>(GetLabels(), i).Equals(FGPF().e7ex()))
					{
						labelSelector.fYS0(i);
						break;
					}
				}
			}
			if (labelSelector.sYSN() < 0)
			{
				if (!jHD.F2en<string>(GetLabels()))
				{
					FGPF().U7e9(string.Empty);
					return;
				}
				labelSelector.fYS0(0);
				FGPF().U7e9(jHD.First<string>(GetLabels()));
			}
		}
	}
}
