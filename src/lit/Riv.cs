/*
 * Edits a SetRepeaterToPageActionViewModel with a list of page types from SetPageTypeFunctions
 * and, below it, a caption with a text box and edit button. Only page type index 0 shows the text
 * row and uses a value with a scope. jC6O loads the model into the controls. List, text and edit
 * changes write back through SetSetPageTypeIndex and SetPageValue.
 */
namespace lit {
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Platform;
    using System;

    public class Riv : jGp.oGD<RepeaterPageActionViewModels.SetRepeaterToPageActionViewModel> {
        private readonly hdw.Xdn target;
        /// <summary>
        /// Scope paired with the text on each SetPageValue call; it comes from GetPageValueScope or
        /// the edit callback.
        /// </summary>
        private lFX.aFp label;
        private Qf6.QfZ typeList;

        private global::MelsaVan.Models.Grid.GridTrackSizeList textRow;
        private P0y.H0b textBox;
        private Kfp.bfW editButton;

        public Riv(hdw.Xdn a) {
            target = a;
            BuildLayout();
        }

        private void BuildLayout() {
            Content = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(36712)), null, true);

            Qf6.QfZ list = new Qf6.QfZ();
            list.zskA(false);
            list.ys3i(true);
            list.Ms3A(SetPageTypeFunctions.ToStringList());
            typeList = list;
            typeList.Bs1I(new EventHandler<tvx.evs>(OnTypeChanged));

            // Track lists are one Fit track, then Fit and OneProportion, with a gap of 5. The
            // caption and editor are added in that order below.
            global::MelsaVan.Models.Grid.GridTrackSizeList row = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            row.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            row.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            row.eshP(5d);
            textRow = row;

            global::MelsaVan.Models.Grid.GridTrackSizeList editor = JbL.sbj.bMGB("", out textBox, out editButton, double.MaxValue);
            textBox.qvzJ(new EventHandler(OnTextChanged));
            editButton.osDP(new EventHandler<C20.a2t>(OnEditClicked));

            V0H.TextLabel caption = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            caption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(185032));

            textRow.AddControls(new GnV.JnP[] { caption, editor });
            Content.AddControls(new GnV.JnP[] { typeList, textRow });
        }

        /// <summary>
        /// The index is written to the list and then read back with sskJ to pick the layout. For
        /// index 0 the scope and text are loaded. For any other index the row is hidden and the
        /// text box keeps its old contents.
        /// </summary>
        protected override void jC6O() {
            if (Itpl() == null) {
                return;
            }

            typeList.Fsku(Itpl().GetSetPageTypeIndex());

            if (typeList.sskJ() == 0) {
                SetTextVisible(true);
                label = Itpl().GetPageValueScope();
                textBox.Text = Itpl().GetPageValueText();
            }
            else {
                SetTextVisible(false);
            }
        }

        private void SetTextVisible(bool a) {
            textRow.Visible = a;
        }

		/// <summary>
		/// Runs inside the GtpQ scope, which is disposed in finally. Index 0 only shows the row and
		/// keeps the current value. Any other index hides the row and, when btpb is false, resets
		/// the value to the model default and reloads the text, then the scope.
		/// </summary>
		private void OnTypeChanged(object a, tvx.evs b)
		{
			IDisposable disposable = GtpQ(default(bool?));

			try
			{
				Itpl().SetSetPageTypeIndex(typeList.sskJ());

				if (typeList.sskJ() == 0)
				{
					SetTextVisible(true);
					return;
				}

				SetTextVisible(false);

				if (!btpb)
				{
					Itpl().SetPageValueDefault();
					textBox.Text = Itpl().GetPageValueText();
					label = Itpl().GetPageValueScope();
				}
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Writes on every text change with no btpb check, pairing the text with the current label.
		/// </summary>
		private void OnTextChanged(object a, EventArgs b) {
			Itpl().SetPageValue(textBox.Text, label);
		}

		private void OnEditClicked(object a, C20.a2t b) {
			utpE(target, label, textBox.Text, false, new Action<lFX.aFp, string>(OnEdited));
		}

		/// <summary>
		/// Stores the edited scope and text, then writes them to the model.
		/// </summary>
		private void OnEdited(lFX.aFp a, string b) {
			label = a;
			textBox.Text = b;
			Itpl().SetPageValue(textBox.Text, label);
		}
    }

}
