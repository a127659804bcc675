namespace VariableEditors
{
    using System.Collections.Generic;
    using System.Linq;

    using AUwd;
    using B148;
    using dLvA;
    using eVaz;
    using EVXj;
    using FUoH;
    using hOM0;
    using lLQ0;
    using XOFN;

    using AIVB;

    using sg3L;


    using vUEa;

    using YAA2;

    using qia4;

    using izAo;

    /// <summary>
    /// Represents the type editor control.
    /// </summary>
    public class VariableValueTypeEditor : oUEl
    {
        #region Instance Fields

        /// <summary>
        /// The panel
        /// </summary>
        private WUo9 panel;
        
        /// <summary>
        /// The use constant radio button
        /// </summary>
        private kUwt useConstantRadioButton;

        /// <summary>
        /// The use variable radio button
        /// </summary>
        private kUwt useVariableRadioButton;

        /// <summary>
        /// The tree drop down
        /// </summary>
        private Quaratia.Components.ComboBox treeDropDown;

        /// <summary>
        /// The types
        /// </summary>
        private IEnumerable<string> types;

        /// <summary>
        /// The type
        /// </summary>
        private Pg3q type;

        #endregion

        #region Instance Properties

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public Pg3q VariableType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;

                // The field is assigned before this check, so a null value still replaces the old
                // type and only disables the editor, leaving the drop down and radio buttons as
                // they were.
                if (this.VariableType != null)
                {
                    // The option list must be loaded into the drop down before UpdateValues runs,
                    // because UpdateValues searches Types and selects by index into the same list.
                    this.Types = this.VariableType.xg3F();
                    this.treeDropDown.PONF(this.Types);
                    this.nO94(true);

                    // Choosing a radio button here can raise OnTypeSelectionChanged, which writes
                    // the choice back to VariableType; the type is already assigned, so that write
                    // goes to the new object.
                    if (this.VariableType.Cg3H())
                    {
                        this.useConstantRadioButton.Selected = true;
                    }
                    else
                    {
                        this.useVariableRadioButton.Selected = true;
                    }

                    // Runs last so the label lookup sees the new option list.
                    this.UpdateValues();
                }
                else
                {
                    this.nO94(false);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type options.
        /// </summary>
        private IEnumerable<string> Types
        {
            get
            {
                return this.types;
            }

            set
            {
                this.types = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            wOMe layout;

            this.panel = new WUo9();

            // The constant button gets a localized caption; the variable button has no text and
            // shows the tree drop down as its content.
            this.useConstantRadioButton =
                new kUwt(
                    sIVi.UIVh(ELQe.ULf1(31266)),
                    Quaratia.Platform.ControlSize.Regular,
                    true,
                    false,
                    false,
                    true);

            this.useVariableRadioButton =
                new kUwt(
                    "",
                    Quaratia.Platform.ControlSize.Regular,
                    true,
                    false,
                    false,
                    false);

            this.treeDropDown = new Quaratia.Components.ComboBox();
            this.treeDropDown.nON7(this.OnTreeDropDownValueChanged);

            this.treeDropDown.IsEditable = false;
            this.treeDropDown.OpenOnClick = true;
            this.treeDropDown.gOgH(false);
            this.treeDropDown.AutoSizeDropDownWidth = true;

            this.useVariableRadioButton.Content = this.treeDropDown;

            this.panel.IUoh(this.OnTypeSelectionChanged);
            layout = FNaU.aNa1.zNaO(sIVi.UIVh(ELQe.ULf1(188700)), null, true);
            layout.WOFX(new YOFg[] { this.useConstantRadioButton, this.useVariableRadioButton });

            this.panel.vOFS(layout, true);
            this.Content = this.panel;
        }

        /// <summary>
        /// Handles the ValueChanged event of the drop down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnTreeDropDownValueChanged(object sender, r144 e)
        {
            // Stores the text of the chosen entry as the label, not its index, so the label stays
            // valid if the list order changes.
            this.VariableType.Label = mVap.yVRs(this.Types, this.treeDropDown.cOrm());
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the type selectors.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnTypeSelectionChanged(object sender, r144 e)
        {
            // Only the constant button's state is written to the type; selecting the variable
            // button is recorded as false.
            this.VariableType.Gg3T(this.useConstantRadioButton.Selected);

            // The drop down is usable only while the variable option is chosen.
            this.treeDropDown.nO94(this.useVariableRadioButton.Selected);
        }

        /// <summary>
        /// Updates the values in the UI.
        /// </summary>
        private void UpdateValues()
        {
            int index;

            // Clears the previous selection so that a label with no match leaves the index below
            // zero and triggers the fallback below.
            this.treeDropDown.lOxR();
            this.treeDropDown.Text = string.Empty;

            if (!StringExtensions.IsNullOrEmpty(this.VariableType.Label))
            {
                // find the item in the collection
                index = 0;
                // Linear search by exact string equality; with duplicate entries the first match
                // wins.
                while (index < mVap.Count(this.Types))
                {
                    if (mVap.yVRs(this.Types, index).Equals(this.VariableType.Label))
                    {
                        this.treeDropDown.MOrh(index);
                        break;
                    }

                    index++;
                }
            }

            // if the type is not valid, select the first one
            if (this.treeDropDown.cOrm() < 0)
            {
                if (mVap.yV7Q(this.Types))
                {
                    this.treeDropDown.MOrh(0);
                    this.VariableType.Label = mVap.First(this.Types);
                }
                else
                {
                    this.VariableType.Label = string.Empty;
                }
            }
        }
        #endregion
    }
}
