namespace MenuActions.Details
{
    using Quaratia.DocumentModel;

    using B148;

    using dLvA;

    using Gg3h;
    
    using kgcm;

    using lLQ0;

    using lyIT;

    using qsM;

    using FUoH;

    using hOM0;

    using KUQl;

    using XOFN;

    using WUWq;

    using EOVT;

    using b14t;

    using AIVB;

    using AUwd;

    /// <summary>
    /// Provides a common base class for menu item node details panel objects.
    /// </summary>
    public class MenuItemNodeDetailsPanel : lgct<cg3m>
    {
        /// <summary>
        /// The page.
        /// </summary>
        private readonly MsA page;

        /// <summary>
        /// The type of menu item.
        /// </summary>
        private IyIH itemType;

        /// <summary>
        /// The main radio flow layout panel.
        /// </summary>
        private WUo9 panel;

        /// <summary>
        /// The separator menu item radio button.
        /// </summary>
        private kUwt separatorRadioButton;

        /// <summary>
        /// The function menu item radio button.
        /// </summary>
        private kUwt functionRadioButton;

        /// <summary>
        /// The function table layout panel.
        /// </summary>
        private GridDefinition functionTable;

        /// <summary>
        /// The function name text box.
        /// </summary>
        private PUQK functionNameTextBox;

        /// <summary>
        /// The limited text change handler.
        /// </summary>
        private MOVH limitedTextChangeHandler;

        /// <summary>
        /// Initializes a new instance of the menu item node details panel class.
        /// </summary>
        /// <param name="page">The page.</param>
        public MenuItemNodeDetailsPanel(MsA page)
        {
            this.page = page;

            this.Initialize();
        }

        /// <summary>
        /// Gets a value indicating whether the menu item is a separator.
        /// </summary>
        /// <value><c>true</c> if separator; otherwise, <c>false</c>.</value>
        private bool IsSeparator
        {
            get
            {
                // Returns false while no node is bound, so callers can read this before a node is
                // set.
                if (this.Wgce() != null)
                {
                    return this.Wgce().cg3f();
                }

                return false;
            }
        }

        /// <summary>
        /// Sets whether the separator is selected.
        /// </summary>
        private bool SeparatorSelected
        {
            set
            {
                // Changes are grouped in one scope, so switching to a function and resetting its
                // name count as a single change.
                using (this.sgcQ(null))
                {
                    this.Wgce().ug3v(value);
                    // Skipped while egcZ is set, which the display refresh also checks, so it does
                    // not overwrite the node while values are being loaded. When the item is no
                    // longer a separator, its function is reset and the box shows the new name.
                    if (!this.egcZ && !this.IsSeparator)
                    {
                        this.Wgce().wg3Q();
                        this.functionNameTextBox.Text = this.Wgce().dg3e();
                    }
                }
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            wOMe layout;

            this.panel = new WUo9();

            this.separatorRadioButton = new kUwt(sIVi.UIVh(ELQe.ULf1(188800)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.functionRadioButton = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            
            // double.MaxValue is passed as the limit argument; the out parameters supply the name
            // text box and its change handler.
            this.functionTable = FNaU.aNa1.jNaL("", out this.functionNameTextBox, out this.limitedTextChangeHandler, double.MaxValue);
            this.functionRadioButton.Content = this.functionTable;

            this.functionNameTextBox.FUv8(this.OnFunctionNameTextChanged);

            this.panel.IUoh(this.OnTypeRadioButtonChanged);

            // This handler runs on the change handler's event, separate from the per-keystroke
            // text change handler hooked up above.
            this.limitedTextChangeHandler.GOLJ(this.OnLimitedTextChanged);

            layout = FNaU.aNa1.zNaO(sIVi.UIVh(ELQe.ULf1(188832)), null, true);
            layout.WOFX(new YOFg[] { this.separatorRadioButton, this.functionRadioButton });
            this.panel.vOFS(layout, true);
            this.Content = this.panel;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the type radio buttons.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnTypeRadioButtonChanged(object sender, r144 e)
        {
            // Writes to the model first, then enables the function fields only while the function
            // option is chosen.
            this.SeparatorSelected = this.separatorRadioButton.Selected;

            this.functionTable.nO94(this.functionRadioButton.Selected);
        }

        /// <summary>
        /// Updates the display.
        /// </summary>
        protected override void tLKO()
        {
            if (this.Wgce() != null)
            {
                if (this.Wgce().cg3f())
                {
                    this.separatorRadioButton.Selected = true;
                }
                else
                {
                    // The item type and name are read only for function items; for separators,
                    // itemType keeps whatever value it had before.
                    this.functionRadioButton.Selected = true;

                    this.itemType = this.Wgce().Xg3W();
                    this.functionNameTextBox.Text = this.Wgce().dg3e();
                }
            }
        }

        /// <summary>
        /// Handles the text changed event of the function name text box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnFunctionNameTextChanged(object sender, System.EventArgs e)
        {
            // Text set during a display refresh must not be written back to the node.
            if (this.egcZ)
            {
                return;
            }

            this.Wgce().pg3o(this.functionNameTextBox.Text, this.itemType);
        }

        /// <summary>
        /// Handles the limited text changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnLimitedTextChanged(object sender, c14w e)
        {
            // The callback may replace both the type and the name. The text box is set before the
            // write, so the node receives the name returned by the callback.
            Qgcv(this.page, this.itemType, this.functionNameTextBox.Text, false, (newType, newName) =>
                {
                    this.itemType = newType;
                    this.functionNameTextBox.Text = newName;
                    this.Wgce().pg3o(this.functionNameTextBox.Text, this.itemType);
                });
        }
    }
}
