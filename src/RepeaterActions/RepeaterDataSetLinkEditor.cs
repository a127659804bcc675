namespace RepeaterActions
{
    using RepeaterActions.Controls;

    using dLvA;

    using Gg3h;

    using naTZ;

    using NNRb;

    using sg3L;

    using tdqG;


    using WcV1;

    using vg3a;

    using fD0;

    using FNa7;

    using kcJS;

    using YAA2;

    /// <summary>
    /// Represents the repeater data set link editor control.
    /// </summary>
    public class RepeaterDataSetLinkEditor : ucVy
    {
        #region Instance Fields

        /// <summary>
        /// The UI
        /// </summary>
        private readonly RepeaterDataSetLinkControl linkControl;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the ValueChanged event of the dropDown control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnDropDownValueChanged(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the given source in the UI when it is selected.
        /// </summary>
        /// <param name="source">The source.</param>
        private void ShowSource(pg3l source)
        {
            // A source is shown only when its state is Selected; any other state, or null, clears
            // the control and disables it.
            if (source != null &&
                source.kCH() == Quaratia.Platform.ButtonState.Selected)
            {
                this.linkControl.Source = source;
            }
            else
            {
                this.linkControl.Source = null;
            }
        }

        /// <summary>
        /// Creates the model for the given diagram object and action.
        /// </summary>
        /// <param name="target">The diagram object.</param>
        /// <param name="state">The state.</param>
        /// <param name="context">The context.</param>
        /// <returns>The model.</returns>
        public static rDe CreateModel(object target, object state, object context)
        {
            pg3l model = new pg3l();
            // context is cast to two different types, so it must implement both HNaa<mcJZ> and
            // uNRj; otherwise a cast exception is thrown.
            model.ycJF(((HNaa<mcJZ>)context).uNa6().ic2c());
            model.DiagramObject = (NAAJ)target;
            // The action is cast to the set-repeater-to-data-set interface; any other action type
            // throws.
            model.yg3C((Quaratia.DocumentModel.Interaction.IxSetRepeaterToDataSetAction)((uNRj)context).VNRY());
            model.tCu(((HNaa<mcJZ>)context).uNa6());
            return model;
        }

        #endregion
    }
}
