/*
 * Lets the user choose, for the Ehn given to CGPT, between a list mode and a text mode whose
 * content is a label selector. CGPT fills the selector from the action's labels, selects the mode
 * reported by n7eh and then matches the action's label in the list. After that, the radio handler
 * writes the mode back through g7eo and the selector handler writes the chosen label into Label.
 * With no action, the whole control is passed false through VYLW.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using B5z;
using FHt;
using hUM;
using IhS;
using lCS;
using Qw3;
using sO9;
using wOW;
using wWE;

namespace XmX
{
	public class Qmf : UIBase
	{
		private RadioButtonSet panel;

		/// <summary>
		/// Label list cached in CGPT; selector indices refer to positions in this sequence.
		/// </summary>
		private IEnumerable<string> labels;

		private HO2 listOption;

		private Ehn action;

		private HO2 textOption;

		private mWT labelSelector;

		public Qmf()
		{
			InitializeControls();
		}

		private void InitializeControls()
		{
			panel = new RadioButtonSet();
			panel.SelectedButtonChanged += new EventHandler<g5l>(OnPanelChanged);
			cwp.AwM header = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(184284)), null, true);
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
			// Reads the label at the selector's current index from the cached list, so the
			// selector's items must stay in the same order as that list.
			jGPf().Label = jHD.S21S<string>(GetLabels(), labelSelector.sYSN());
		}

		private void OnPanelChanged(object sender, g5l e)
		{
			jGPf().g7eo(listOption.Selected);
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

		public Ehn jGPf()
		{
			return action;
		}

		public void CGPT(Ehn value)
		{
			action = value;
			if (jGPf() != null)
			{
				SetLabels(jGPf().I7eU());
				labelSelector.bYyf(GetLabels());
				VYLW(true);
				if (jGPf().n7eh())
				{
					listOption.Selected = true;
				}
				else
				{
					textOption.Selected = true;
				}
				SelectCurrentLabel();
			}
			else
			{
				VYLW(false);
			}
		}

		/// <summary>
		/// Clears the selector, then selects the first entry equal to the action's label. For list
		/// A, B and label B, index 1 is selected. If nothing ends up selected, the label is cleared
		/// when jHD.F2en is false for the list. Otherwise the first entry is selected and becomes
		/// the label, so label C with list A, B turns into A.
		/// </summary>
		private void SelectCurrentLabel()
		{
			labelSelector.VYSu();
			labelSelector.Text = string.Empty;
			if (!aUs.D2qK(jGPf().Label))
			{
				for (int i = 0; i < jHD.Count(GetLabels()); i++)
				{
					if (jHD.S21S<string>(GetLabels(), i).Equals(jGPf().Label))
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
					jGPf().Label = string.Empty;
					return;
				}
				labelSelector.fYS0(0);
				jGPf().Label = jHD.First<string>(GetLabels());
			}
		}
	}
}
