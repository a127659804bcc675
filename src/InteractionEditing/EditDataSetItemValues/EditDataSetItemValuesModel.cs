namespace InteractionEditing.EditDataSetItemValues
{
    /// <summary>
    /// The data model underlying the viewmodel for showing and editing the properties of
    /// an action that adds items to a dataset or edits their values.
    /// </summary>
    public class EditDataSetItemValuesModel : qgcH.dgcs<FgYs.IxModifyDataSetEditItemsAction>
    {
        #region Constructor

        /// <summary>
        /// Create a new instance of <see cref="EditDataSetItemValuesModel"/>.
        /// </summary>
        public EditDataSetItemValuesModel(SIDp.xID2 caller, Quaratia.DocumentModel.Interaction.IxAction viewModel, qsM.MsA dataContext)
            : base(caller, viewModel, dataContext)
        {
            dLvA.DLvO.MTTr();

            // The cast assumes this model is only created for modify-dataset edit-items actions.
            var action = (Quaratia.DocumentModel.Interaction.IxModifyDataSetEditItemsAction)this.JNDL;
            string title;
            // The title depends on whether the action adds new items or edits existing ones, so
            // one model serves both action kinds.
            if (!action.Add)
                title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189622));
            else
                title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189696));

            QNDV(title);
        }

        #endregion
        #region dgcs overrides

        /// <summary>
        /// Creates the module for the action's dataset and loads it with a copy taken from the
        /// action's current settings; the cast assumes that value is a kgYF.
        /// </summary>
        protected override kgcm.lgct<FgYs.IxModifyDataSetEditItemsAction> BLK1(qsM.MsA dataContext)
        {
            tcgm.ucgd module = new tcgm.ucgd(dataContext, this.JNDL.DataSet);
            module.Rgc0((FgYs.IxModifyDataSetEditItemsAction)this.fNDg().Sus());
            return module;
        }

        #endregion
    }
}
