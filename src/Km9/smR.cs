/*
 * Edits a value held by BjNc() through two radio options: a preset option, and a custom option
 * whose content is a text box with a popup button. QFwD copies the source's state into the
 * controls. The radio handler writes the preset choice back to the source. Typed or picked text is
 * sent to BjNc().w7eH together with the stored reference.
 */
using System;
using B5z;
using ghh;
using iej;
using lCS;
using Q98;
using Qw3;
using wOW;
using xAo;

namespace Km9
{
	public class smR : HAa<bhk>
	{
		private readonly eew editorContext;

		/// <summary>
		/// Reference read from BjNc().u7eb() or returned by the popup; both calls to w7eH pass it,
		/// so text and reference are written together.
		/// </summary>
		private Q9a reference;

		private RadioButtonSet panel;

		private HO2 presetOption;

		private HO2 customOption;

		private GridDefinitions.GridDefinition valueEditor;

		private nCs.HCP valueTextBox;

		private QuaratiaRPHelper.RPComponents.Contexts.FunctionButton valuePopup;

		public smR()
			: base(FormatPanels.FormatPanel.sx6V(DfF.nf1.i2JE(parD.parD.LGxf(172)), null, new IMG.o2xm(284.0, -1.0, 100.0, 0.0), false, true, false, false, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5))
		{
			InitializeControls();
		}

		private void InitializeControls()
		{
			panel = new RadioButtonSet();
			presetOption = new HO2(DfF.nf1.i2JE(fraD.xraI.qESJ(184384)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			valueEditor = FormatPanels.FormatPanel.CreateCheckBoxRow("", out valueTextBox, out valuePopup, double.MaxValue);
			valueTextBox.uq8N(new EventHandler(OnValueTextChanged));
			valuePopup.eYmH(new EventHandler<P57.H55>(OnPopupClosed));
			HO2 val = new HO2("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			val.Content = valueEditor;
			customOption = val;
			cwp.AwM header = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(184416)), null, true);
			header.LYU6(new kwG[2]
			{
				presetOption,
				customOption
			});
			panel.lYUx(header, true);
			Content = panel;
			// Subscribed only after both options are in the set and Content is assigned.
			panel.SelectedButtonChanged += new EventHandler<g5l>(OnPanelChanged);
		}

		private void OnPanelChanged(object sender, g5l e)
		{
			SetUsesPreset(presetOption.Selected);
			valueEditor.VYLW(customOption.Selected);
		}

		/// <summary>
		/// Does nothing when BjNc() is null. A preset source selects the preset option and returns,
		/// leaving reference and text unchanged; otherwise the custom option is selected and the
		/// reference and text are loaded from the source.
		/// </summary>
		protected override void QFwD()
		{
			if (BjNc() != null)
			{
				if (BjNc().k7eD())
				{
					presetOption.Selected = true;
					return;
				}
				customOption.Selected = true;
				reference = BjNc().u7eb();
				valueTextBox.Text = BjNc().A7eX();
			}
		}

		private bool GetUsesPreset()
		{
			if (BjNc() != null)
			{
				return BjNc().k7eD();
			}
			return false;
		}

		private void SetUsesPreset(bool value)
		{
			using (UjNg(default(bool?)))
			{
				BjNc().t7ep(value);
				// Only when tjNe is false and the source no longer reports a preset does it call
				// T7eV and reload the text box from A7eX.
				if (!tjNe && !GetUsesPreset())
				{
					BjNc().T7eV();
					valueTextBox.Text = BjNc().A7eX();
				}
			}
		}

		private void OnValueTextChanged(object sender, EventArgs e)
		{
			// Typed text reaches the source only while tjNe is false.
			if (!tjNe)
			{
				BjNc().w7eH(valueTextBox.Text, reference);
			}
		}

		private void OnPopupClosed(object sender, P57.H55 e)
		{
			// Passes the current reference and text to ejNY, with OnValuePicked as the callback
			// for the result.
			ejNY(editorContext, reference, valueTextBox.Text, false, OnValuePicked);
		}

		private void OnValuePicked(Q9a pickedReference, string text)
		{
			// The reference is stored before the text is set, and w7eH is called directly, so the
			// pick is written even while tjNe is true.
			reference = pickedReference;
			valueTextBox.Text = text;
			BjNc().w7eH(valueTextBox.Text, reference);
		}
	}
}
