/*
 * Edits a SetItemsPerPageActionModel with two options in one group: no page limit, or a text value
 * with an edit button. jC6O copies the model into the controls. Selecting an option, typing and
 * the edit callback write back to the model. The label field travels with the text on every
 * SetItemsPerPage call.
 */
namespace PiF {
	using System;
	using Quaratia.Platform;

	public class CiJ : jGp.oGD<Models.Interactions.Repeaters.SetItemsPerPageActionModel> {

		private readonly hdw.Xdn target;
		/// <summary>
		/// Holds the lFX.aFp read by jC6O from GetItemsPerPage or returned by the edit callback.
		/// </summary>
		private lFX.aFp label;
		private x0G.g08 panel;
		private ctw.ltn firstOption;
		private ctw.ltn secondOption;
		private global::MelsaVan.Models.Grid.GridTrackSizeList textRow;
		private P0y.H0b textBox;
		private Kfp.bfW editButton;

		public CiJ(hdw.Xdn a) {
			target = a;
			BuildLayout();
		}

		void BuildLayout() {
			panel = new x0G.g08();
			firstOption = new ctw.ltn(hVv.VV2.DT1g(wxDc.FxDB.bJku(184734)), ControlSize.Regular, true, false, false, true);

			textRow = JbL.sbj.bMGB("", out textBox, out editButton, double.MaxValue);
			textBox.qvzJ(new EventHandler(OnTextChanged));
			editButton.osDP(new EventHandler<C20.a2t>(OnEditClicked));

			ctw.ltn option = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
			option.Content = textRow;
			secondOption = option;

			VnM.jni group = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(184766)), null, true);
			group.AddControls(new GnV.JnP[] { firstOption, secondOption });
			panel.AddControl(group, true);

			Content = panel;
			// One handler on the panel serves both options: each change writes the no-limit flag
			// and enables the text row only while the second option is selected.
			panel.cvXz(new EventHandler<tvx.evs>(OnSelectionChanged));
		}

		private void OnSelectionChanged(object a, tvx.evs b) {
			FirstOptionSelected = firstOption.Selected;
			textRow.SetActive(secondOption.Selected);
		}

		/// <summary>
		/// With no limit only the first option is selected and the text box keeps its old contents;
		/// otherwise the second option is selected and the label and text come from the model.
		/// </summary>
		protected override void jC6O() {
			if (Itpl() == null) {
				return;
			}

			if (Itpl().GetNoLimit()) {
				firstOption.Selected = true;
				return;
			}

			secondOption.Selected = true;
			label = Itpl().GetItemsPerPage();
			textBox.Text = Itpl().GetItemsPerPageText();
		}

		bool FirstOptionSelected {
			get {
				if (Itpl() == null) {
					return false;
				}

				return Itpl().GetNoLimit();
			}
			// The write runs inside the GtpQ scope, which is disposed in finally even if the model
			// throws.
			set {
				IDisposable p = GtpQ(default(bool?));

				try {
					Itpl().SetNoLimit(value);
					if (!btpb) {
						// This goes through the getter, so it checks the model flag just written.
						// Turning no-limit off while btpb is false resets the value to the model
						// default and shows its text.
						if (!FirstOptionSelected)
						{
							Itpl().SetItemsPerPageDefault();
							textBox.Text = Itpl().GetItemsPerPageText();
						}
					}
				}
				finally {
					if (p != null) {
						p.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Skipped while btpb is true.
		/// </summary>
		private void OnTextChanged(object a, EventArgs b) {
			if (!btpb) {
				Itpl().SetItemsPerPage(textBox.Text, label);
			}
		}

		private void OnEditClicked(object a, C20.a2t b) {
			utpE(target, label, textBox.Text, false, new Action<lFX.aFp, string>(OnEdited));
		}

		/// <summary>
		/// Stores both results and writes them to the model without checking btpb.
		/// </summary>
		private void OnEdited(lFX.aFp a, string b) {
			label = a;
			textBox.Text = b;
			Itpl().SetItemsPerPage(textBox.Text, label);
		}
	}
}
