namespace RepeaterActions.Controls
{
    using System.Collections.Generic;
    
    using XOFN;

    using dLvA;

    using eVaz;

    using hOM0;

    using iygO;

    using KUQl;
    using nUd5;


    using iU02;

    using WUWq;
    
    using Quaratia.DocumentModel;

    using B148;

    using vg3a;

    using vUEa;

    using HUwh;

    using AIVB;

    using lLQ0;

    /// <summary>
    /// Represents the repeater data set link editor control.
    /// </summary>
    public class RepeaterDataSetLinkControl : oUEl
    {
        #region Instance Fields

        /// <summary>
        /// The use default check box
        /// </summary>
        private IUwm useDefaultCheckBox;

        /// <summary>
        /// The table
        /// </summary>
        private GridDefinition table;

        /// <summary>
        /// The data set drop down
        /// </summary>
        private Quaratia.Components.ComboBox dataSetDropDown;

        /// <summary>
        /// The data sets
        /// </summary>
        private readonly List<AygU> dataSets;

        /// <summary>
        /// The source
        /// </summary>
        private pg3l source;

        #endregion

        #region Instance Properties

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public pg3l Source
        {
            get
            {
                return this.source;
            }

            set
            {
                this.source = value;

                // The source is stored before this check, so a null value also clears the previous
                // model.
                if (this.Source != null)
                {
                    this.nO94(true);
                    this.useDefaultCheckBox.Selected = this.UseDefault;
                    int index = this.dataSets.IndexOf(this.Source.eg35());
                    // If the linked data set is missing from the list, or the link is null under
                    // default data, the first entry is shown instead.
                    this.dataSetDropDown.MOrh(index != -1 ? index : 0);
                }
                else
                {
                    this.nO94(false);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the repeater's default data.
        /// </summary>
        private bool UseDefault
        {
            get
            {
                if (this.Source != null)
                {
                    return this.Source.zg36();
                }
                else
                {
                    return false;
                }
            }

            set
            {
                // Default data is stored as a null link; turning default data off links the first
                // data set. An empty data set list makes the indexer throw here.
                this.Source.eg34(value ? null : this.dataSets[0]);

                // Keeps the drop down in step with the first data set that was just linked.
                if (!this.UseDefault)
                {
                    this.dataSetDropDown.MOrh(0);
                }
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
            yUdP label;

            layout = new wOMe(true, 0, true, null);
            layout.KO99(new BAW8.BoundingBox(10, 0, 10, 0));
            layout.IOM4(10);

            this.useDefaultCheckBox = new IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.useDefaultCheckBox.Text = sIVi.UIVh(ELQe.ULf1(188846));

            this.table = new GridDefinition();
            this.table.bUWD(new GridSize[] { GridSize.VUWy, GridSize.VUWy });
            this.table.iUWR(new GridSize[] { GridSize.Fixed(200, double.MinValue) });
            this.table.pUWp(10);

            label = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = sIVi.UIVh(ELQe.ULf1(188900));

            this.dataSetDropDown = new Quaratia.Components.ComboBox();
            this.dataSetDropDown.DropDownWidth = 200;
            this.dataSetDropDown.IsEditable = false;
            this.dataSetDropDown.OpenOnClick = true;
            this.dataSetDropDown.nON7(this.OnDataSetDropDownValueChanged);

            // Source is still null here, so UseDefault is false and the table starts enabled.
            this.useDefaultCheckBox.Selected = this.UseDefault;
            // The table is enabled only when default data is off.
            this.table.nO94(!this.useDefaultCheckBox.Selected);
            this.useDefaultCheckBox.uUtw(this.OnUseDefaultCheckBoxCheckedChanged);

            this.table.WOFX(new YOFg[] { label, this.dataSetDropDown });
            layout.WOFX(new YOFg[] { this.useDefaultCheckBox, this.table });
            this.Content = layout;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the UI.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnUseDefaultCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            // Writes to the model before enabling or disabling the table.
            this.UseDefault = this.useDefaultCheckBox.Selected;
            this.table.nO94(!this.useDefaultCheckBox.Selected);
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the repeater drop down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDataSetDropDownValueChanged(object sender, r144 e)
        {
            Quaratia.Components.ComboBox dropDown = sender as Quaratia.Components.ComboBox;
            // The drop down's index is used directly as a position in dataSets, so both must list
            // the data sets in the same order. An index of -1 (nothing selected) throws.
            this.Source.eg34(this.dataSets[dropDown.cOrm()]);
        }

        #endregion
    }
}
