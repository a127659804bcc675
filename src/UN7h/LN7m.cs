/*
 * Edits an IxOtherAction's description with a single labelled text field. The field starts with
 * the action's current description and writes every change straight back.
 */
using System;

namespace UN7h
{
    public class LN7m : FNaU.aNa1
    {
			private readonly Quaratia.DocumentModel.Interaction.IxOtherAction otherAction;

			private readonly jUo0.bUoe descriptionField;

			private static LN7m instance;

			public LN7m(Quaratia.DocumentModel.Interaction.IxOtherAction action)
			{
				dLvA.DLvO.MTTr();
				otherAction = action;
				jUo0.bUoe field = new jUo0.bUoe();
				field.dUoa(false);
				field.EO9n(50.0);
				// A null description is shown as an empty string.
				field.Text = action.ActionDescription ?? "";
				descriptionField = field;
				descriptionField.mUQc(new EventHandler(OnDescriptionChanged));
				hOM0.wOMe row = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(183448)), descriptionField, true);
				Content = row;
			}

			private void OnDescriptionChanged(object sender, EventArgs e)
			{
				// Runs on each text change with no validation, so the action always holds exactly
				// what the field shows.
				otherAction.ActionDescription = descriptionField.Text;
			}

			internal static bool MF0q()
			{
				return instance == null;
			}

			internal static LN7m GF0L()
			{
				return instance;
			}
    }
}
