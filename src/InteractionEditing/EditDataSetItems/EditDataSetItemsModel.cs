namespace InteractionEditing.EditDataSetItems
{
    /// <summary>
    /// The data model underlying the viewmodel for showing and editing the properties of
    /// an 'Edit dataset items' action.
    /// </summary>
    public class EditDataSetItemsModel : qgcH.dgcs<xgH0.dgHe>
    {
        #region Constructor

        /// <summary>
        /// Create a new instance of <see cref="EditDataSetItemsModel"/>.
        /// </summary>
        public EditDataSetItemsModel(SIDp.xID2 caller, Quaratia.DocumentModel.Interaction.IxAction viewModel,
            qsM.MsA dataContext)
            : base(caller, viewModel, dataContext)
        {
            dLvA.DLvO.MTTr();

            // The dialog title is a fixed localized string for this action type.
            QNDV(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189522)));
        }

        #endregion
        #region dgcs overrides

        /// <summary>
        /// Builds the module that edits the action's dataset and loads it with a copy taken from
        /// the action's current settings, so the module works on that copy.
        /// </summary>
        protected override kgcm.lgct<xgH0.dgHe> BLK1(qsM.MsA dataContext)
        {
            acgt.tcgw module = new acgt.tcgw(dataContext, this.JNDL.DataSet);
            module.Rgc0((xgH0.dgHe)this.fNDg().Sus());
            return module;
        }

        #endregion
    }
}
