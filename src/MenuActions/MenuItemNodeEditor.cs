namespace MenuActions
{
    using dLvA;

    using Gg3h;

    using MenuActions.Details;

    using kgcm;

    using lLQ0;

    using SIDp;

    using vUEa;

    using YAA2;

    using qia4;


    using AIVB;

    /// <summary>
    /// Represents the function editor.
    /// </summary>
    public class MenuItemNodeEditor : qgcH.dgcs<cg3m>
    {
        /// <summary>
        /// Initializes a new instance of the menu node editor class.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="action">The action.</param>
        /// <param name="uiObject">The ui object.</param>
        public MenuItemNodeEditor(xID2 page, Quaratia.DocumentModel.Interaction.IxAction action, qsM.MsA uiObject)
            : base(page, action, uiObject)
        {
            // The editor title comes from a localized string resource.
            this.QNDV(sIVi.UIVh(ELQe.ULf1(188712)));
        }

        /// <summary>
        /// Performs actions after the delegate is initialized.
        /// </summary>
        /// <param name="factory">The factory.</param>
        protected override lgct<cg3m> BLK1(qsM.MsA factory)
        {
            MenuItemNodeDetailsPanel panel = new MenuItemNodeDetailsPanel(factory);
            // The panel is given the editor's current node before it is returned, so the first
            // display shows the existing state.
            panel.Rgc0((cg3m)this.fNDg().Sus());
            return panel;
        }
    }
}
