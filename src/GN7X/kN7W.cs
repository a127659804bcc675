/*
 * Edits a target, an easing option and a numeric value on the object returned by Wgce(). Control
 * events write each change back through fgi2, wgip and bgiz. tLKO copies the stored values into
 * the controls, or blanks them when Wgce() is null. The target can be typed, or chosen through
 * Qgcv, whose callback OnTargetPicked stores the choice and writes it back.
 */
using System;
using System.Collections.Generic;

namespace GN7X
{
	public class kN7W : kgcm.lgct<qgiJ.Mgi8>
	{
		private readonly qsM.MsA mindmap;

		private lyIT.IyIH target;

		private KUQl.PUQK targetTextBox;

		private EOVT.MOVH targetPickerButton;

		private Quaratia.Components.ComboBox optionDropdown;

		private mUmu.NumericTextBox valueField;

		internal static kN7W NF0b;

		public kN7W(qsM.MsA mindmap)
		{
			dLvA.DLvO.MTTr();
			this.mindmap = mindmap;
			InitializeControls();
		}

		private void InitializeControls()
		{
			hOM0.wOMe content = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
			content.IOM4(14.0);
			Content = content;
			WUWq.GridDefinition batchField = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(18342)), out targetTextBox, out targetPickerButton, double.MaxValue);
			targetTextBox.FUv8(new EventHandler(OnTargetTextChanged));
			targetPickerButton.GOLJ(new EventHandler<b14t.c14w>(OnTargetPickerClicked));
			hOM0.wOMe label = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55604)), batchField, true);
			Content.vOFS(label, true);
			hOM0.wOMe optionRow = FNaU.aNa1.WNaT(out optionDropdown, out valueField, null, 18.0);
			optionDropdown.PONF(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
			// The dropdown lists the valid animation easings, and each selection also refreshes
			// the value field through UpdateValueEnabled.
			optionDropdown.nON7(new EventHandler<B148.r144>(OnOptionSelected));
			valueField.AddTextEdited(new EventHandler(OnValueChanged));
			Content.vOFS(optionRow, true);
		}

		private void OnTargetTextChanged(object sender, EventArgs e)
		{
			// Writes happen only while egcZ is false, so control updates made while that flag is
			// set are not sent back.
			if (!egcZ)
			{
				Wgce().fgi2(targetTextBox.Text, target);
			}
		}

		private void OnTargetPickerClicked(object sender, b14t.c14w e)
		{
			Qgcv(mindmap, target, targetTextBox.Text, false, new Action<lyIT.IyIH, string>(OnTargetPicked));
		}

		private void OnOptionSelected(object sender, B148.r144 e)
		{
			if (!egcZ)
			{
				Wgce().wgip(optionDropdown.cOrm());
				UpdateValueEnabled();
			}
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			if (!egcZ)
			{
				Wgce().bgiz(valueField.Value);
			}
		}

		protected override void tLKO()
		{
			if (Wgce() != null)
			{
				// target is cached because the picker and OnTargetPicked pass it along with the
				// typed text.
				target = Wgce().EgBN();
				targetTextBox.Text = Wgce().lgBx();
				optionDropdown.MOrh(Wgce().wgBV());
				valueField.Text = Wgce().JgBy();
				UpdateValueEnabled();
			}
			else
			{
				// UpdateValueEnabled is not called in this branch, since it reads Wgce() without a
				// null check.
				targetTextBox.Text = "";
				optionDropdown.MOrh(-1);
				valueField.Text = "";
			}
		}

		private void UpdateValueEnabled()
		{
			// Passes true only for an option index above zero. An index of 0 or -1 gives false,
			// and 2 gives true.
			valueField.nO94(Wgce().wgBV() > 0);
		}

		private void OnTargetPicked(lyIT.IyIH pickedTarget, string text)
		{
			target = pickedTarget;
			targetTextBox.Text = text;
			// Unlike the typed-text handler, this write does not check egcZ.
			Wgce().fgi2(targetTextBox.Text, target);
		}

		internal static bool eF0i()
		{
			return NF0b == null;
		}

		internal static kN7W PF0B()
		{
			return NF0b;
		}
	}
}
