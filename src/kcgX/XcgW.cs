/*
 * Presents two radio options, a default one and one holding a drop-down of strings, and writes the
 * user's choice into the model attached through LcgD. LcgD loads the model's option list into the
 * combo box, selects a radio from eg3y and then syncs the combo box to the model's stored value.
 * Radio changes send defaultRadio.Selected to jg31, and combo selections send the chosen string to
 * ug3A. InitializeControls must run before LcgD, which dereferences the controls.
 */
using System;
using System.Collections.Generic;
using AUwd;
using FUoH;
using ug3N;
using vUEa;
using eVaz;
using EVXj;
using FNaU;
using hOM0;
using XOFN;
using B148;

namespace kcgX
{
	public class XcgW : oUEl
	{
		private WUo9 radioPanel;
		private kUwt defaultRadio;
		private kUwt listRadio;
		private Quaratia.Components.ComboBox valueComboBox;
		private IEnumerable<string> options;
		private ag3g model;

		private void InitializeControls()
		{
			radioPanel = new WUo9();
			radioPanel.IUoh(new EventHandler<r144>(OnRadioChanged));

			wOMe line = aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36748)), null, true);

			defaultRadio = new kUwt(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31266)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);

			Quaratia.Components.ComboBox comboBox = new Quaratia.Components.ComboBox();
			comboBox.IsEditable = false;
			comboBox.OpenOnClick = true;
			comboBox.gOgH(false);
			comboBox.AutoSizeDropDownWidth = true;
			valueComboBox = comboBox;
			valueComboBox.nON7(new EventHandler<r144>(OnValueSelected));

			// The list radio has no text; its content is the combo box.
			kUwt radio = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, false);
			radio.Content = valueComboBox;
			listRadio = radio;

			line.WOFX(new YOFg[] { defaultRadio, listRadio });
			radioPanel.vOFS(line, true);
			Content = radioPanel;
		}

		private void OnValueSelected(object sender, r144 e)
		{
			// Maps the selected index back through Options, which lines up because the combo box
			// was filled from the same sequence.
			ccg7().ug3A(mVap.yVRs<string>(Options, valueComboBox.cOrm()));
		}

		private void OnRadioChanged(object sender, r144 e)
		{
			ccg7().jg31(defaultRadio.Selected);
			valueComboBox.nO94(listRadio.Selected);
		}

		private void UpdateSelection()
		{
			valueComboBox.lOxR();
			valueComboBox.Text = string.Empty;
			if (!StringExtensions.IsNullOrEmpty(ccg7().Cg3O()))
			{
				// The first Equals match wins, so duplicate options resolve to the earliest index.
				for (int i = 0; i < mVap.Count(Options); i++)
				{
					if (mVap.yVRs<string>(Options, i).Equals(ccg7().Cg3O()))
					{
						valueComboBox.MOrh(i);
						break;
					}
				}
			}
			// With no match, options ["a","b"] select index 0 and store "a"; with no options an
			// empty string is stored.
			if (valueComboBox.cOrm() < 0)
			{
				if (mVap.yV7Q<string>(Options))
				{
					valueComboBox.MOrh(0);
					ccg7().ug3A(mVap.First<string>(Options));
				}
				else
				{
					ccg7().ug3A(string.Empty);
				}
			}
		}

		private IEnumerable<string> Options
		{
			get { return options; }
			set { options = value; }
		}

		public ag3g ccg7()
		{
			return model;
		}

		public void LcgD(ag3g value)
		{
			model = value;
			// A null model passes false to nO94 and returns before Options or the controls are
			// touched.
			if (ccg7() == null)
			{
				nO94(false);
				return;
			}
			Options = ccg7().yg3c();
			valueComboBox.PONF(Options);
			nO94(true);
			if (ccg7().eg3y())
			{
				defaultRadio.Selected = true;
			}
			else
			{
				listRadio.Selected = true;
			}
			UpdateSelection();
		}
	}
}
