/*
 * Keeps one checkbox and two check lists of style entries in step with each other in both
 * directions. The lists load their entries from the settings object through r73N and y738.
 * Checking or unchecking the box selects or deselects every entry in both lists. Any selection
 * change in either list recomputes the box, and the updating flag stops that recomputation from
 * feeding back into the lists. The constructor builds the controls, sets the box once from the
 * loaded entries, then calls V7FA with ImportSteps.ImportStyles. CFwU is empty, so nothing here
 * writes to the settings.
 */
using Ahc;
using DfF;
using eCr;
using GridSizing;
using ihC;
using llg;
using mEc;
using NrVy;
using System;
using GridDefinitions;
using DVg;
using LOj;
using Quaratia.Platform;
using Quaratia.Client.Import;

namespace Qht
{
    public class UhD : GridDefinitions.GridDefinition, IhL
    {
        private CheckItemList sharedStylesSelector;
        private CheckItemList pageStylesSelector;
        private XOw preserveModificationsCheckBox;
        private readonly rhO settings;
        /// <summary>
        /// Set while UpdatePreserveModifications assigns the checkbox. This keeps the change
        /// handler from pushing SelectAll/DeselectAll back into the selectors that caused the update.
        /// </summary>
        private bool updating;

        /// <summary>
        /// UpdatePreserveModifications runs after InitializeControls. The selection handlers are
        /// attached only after the entries load, so no event has set the box yet, and running it
        /// any earlier would reach controls that do not exist.
        /// </summary>
        public UhD(rhO settings)
        {
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            eYjO(hEL.L7Nx);
            this.settings = settings;
            InitializeControls();
            UpdatePreserveModifications();
            fFwi().V7FA(ImportSteps.ImportStyles);
        }

        private void InitializeControls()
        {
            // The two text items get no handlers; they only display their text inside the styles
            // panel.
            MCy overrideAllOption = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            overrideAllOption.fqBU(ControlSize.Small);
            overrideAllOption.Text = nf1.i2JE("Override all shared styles everywhere in the Quaratia RP project with shared styles in the import");
            MCy overridePagesOption = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            overridePagesOption.fqBU(ControlSize.Small);
            overridePagesOption.Text = nf1.i2JE("Override shared styles on pages and in shared libraries with shared styles in the import");
            this.pageStylesSelector = new CheckItemList();
            this.pageStylesSelector.Entries = this.fFwi().r73N();
            // The handler is attached after Entries loads the stored value. If loading raised the
            // event first, UpdatePreserveModifications would run before
            // preserveModificationsCheckBox exists.
            this.pageStylesSelector.SelectionChanged += new EventHandler(OnPageStylesChanged);
            this.sharedStylesSelector = new CheckItemList();
            this.sharedStylesSelector.Entries = this.fFwi().y738();
            this.sharedStylesSelector.SelectionChanged += new EventHandler(OnSharedStylesChanged);
            // The checkbox is created after both lists, so OnPreserveModificationsChanged can only
            // be raised once the lists it acts on exist.
            this.preserveModificationsCheckBox = new XOw("", ControlSize.Regular, true, false, false, true);
            this.preserveModificationsCheckBox.Text = nf1.i2JE("Preserve local modifications");
            this.preserveModificationsCheckBox.eqvX(new EventHandler(OnPreserveModificationsChanged));
            // The nested panel has two Star columns and two rows. Its four children are added in a
            // fixed order: the two text items first, then the page list and then the shared list.
            GridDefinitions.GridDefinition stylesPanel = new GridDefinitions.GridDefinition();
            stylesPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            stylesPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Star });
            stylesPanel.tYj7(15.0);
            stylesPanel.vYrz(5.0);
            stylesPanel.PYL2(new prKz(1.0, 0.0, 1.0, 0.0));
            stylesPanel.lYUx(overrideAllOption, true);
            stylesPanel.lYUx(overridePagesOption, true);
            stylesPanel.lYUx(pageStylesSelector, true);
            stylesPanel.lYUx(sharedStylesSelector, true);
            this.lYUx(preserveModificationsCheckBox, true);
            this.lYUx(stylesPanel, true);
        }

        public rhO fFwi()
        {
            return this.settings;
        }

        public string Title
        {
            get
            {
                return nf1.i2JE("Preserve local modifications");
            }
        }

        public string Description
        {
            get
            {
                return nf1.i2JE("Preserving local modifications allows you to rename a style without overwriting the original shared style in Quaratia RP. It also helps with pages redesigned and exported from Quaratia RP and imported back into an Quaratia RP project.");
            }
        }

        public void CFwU()
        {
        }

        /// <summary>
        /// Example: the page list is fully selected and the shared list only in part. Checking the
        /// box selects all entries of both lists. Unchecking it deselects all entries of both, so
        /// any partial selection made earlier in either list is lost.
        /// </summary>
        private void OnPreserveModificationsChanged(object sender, EventArgs e)
        {
            if (this.updating)
            {
                return;
            }
            if (this.preserveModificationsCheckBox.Selected)
            {
                this.pageStylesSelector.SelectAll();
                this.sharedStylesSelector.SelectAll();
            }
            else
            {
                this.pageStylesSelector.DeselectAll();
                this.sharedStylesSelector.DeselectAll();
            }
        }

        private void UpdatePreserveModifications()
        {
            this.updating = true;
            // Selected only when both selectors report AreAllSelected. If either one is off, the box is
            // cleared, and the guard keeps that clear from resetting the other selector.
            this.preserveModificationsCheckBox.Selected = (this.pageStylesSelector.AreAllSelected() && this.sharedStylesSelector.AreAllSelected());
            this.updating = false;
        }

        /// <summary>
        /// Both list handlers do the same work, so a change in either list gives the same result
        /// for the box.
        /// </summary>
        private void OnPageStylesChanged(object sender, EventArgs e)
        {
            this.UpdatePreserveModifications();
        }

        private void OnSharedStylesChanged(object sender, EventArgs e)
        {
            this.UpdatePreserveModifications();
        }
    }
}
