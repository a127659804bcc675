/*
 * Shows two checkable lists of variables, one filled from ImportState.M73D and one from x73X,
 * under a checkbox that selects or clears both lists together. The constructor builds the lists
 * and the checkbox, then SetConflictOptions sets the checkbox from the lists' current selection,
 * and finally the import step is set to ImportVariables. Changes in either list feed back through
 * SetConflictOptions, and the _isUpdating flag keeps that feedback from re-entering
 * override_CheckedChanged.
 */
using Ahc;
using Quaratia.Client.Import;
using Quaratia.Platform;
using DfF;
using DVg;
using eCr;
using fraD;
using GridSizing;
using ihC;
using LOj;
using mEc;
using NrVy;
using System;
using GridDefinitions;

namespace zvV
{
    public class lvK : GridDefinitions.GridDefinition, IhL
    {
        public lvK(rhO importState)
        {
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            eYjO(hEL.L7Nx);
            _importState = importState;

            // CreateVariablesView must run first, because SetConflictOptions reads _destination
            // and _source, which are created there.
            CreateVariablesView();
            SetConflictOptions();

            ImportState.V7FA(ImportSteps.ImportVariables);
        }

        private void CreateVariablesView()
        {
            _destination = new CheckItemList();
            _destination.Entries = ImportState.M73D();

            // Each list's SelectionChanged recomputes the checkbox state, so the checkbox follows
            // manual checking in either list.
            _destination.SelectionChanged += _destination_CheckedChanged;

            _source = new CheckItemList();
            _source.Entries = ImportState.x73X();

            _source.SelectionChanged += _source_CheckedChanged;

            //override checkbox related
            _cbOverride = new XOw("", ControlSize.Regular, true, false, false, true);
            _cbOverride.Text = nf1.i2JE(xraI.qESJ(94778)); 
            _cbOverride.eqvX(override_CheckedChanged);

            // This nested grid takes one Fit and one Star size plus two equal Star sizes, and
            // holds two header labels followed by the destination and source lists; it is added to
            // the page after the checkbox.
            GridDefinitions.GridDefinition mainSecondaryLayoutItem = new GridDefinitions.GridDefinition();
            mainSecondaryLayoutItem.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            mainSecondaryLayoutItem.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Star });
            mainSecondaryLayoutItem.tYj7(15d);
            mainSecondaryLayoutItem.vYrz(5d);
            mainSecondaryLayoutItem.PYL2(new prKz(1d, 0d, 1d, 0d));
            mainSecondaryLayoutItem.lYUx(new MCy(nf1.i2JE(xraI.qESJ(96876)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
            mainSecondaryLayoutItem.lYUx(new MCy(nf1.i2JE(xraI.qESJ(96966)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true), true);
            mainSecondaryLayoutItem.lYUx(_destination, true);
            mainSecondaryLayoutItem.lYUx(_source, true);
            lYUx(_cbOverride, true);
            lYUx(mainSecondaryLayoutItem, true);
        }
        
        /// <summary>
        /// Checkbox is selected only when AreAllSelected() holds for both lists. _isUpdating stops this
        /// assignment from triggering override_CheckedChanged, which would otherwise select or
        /// clear every item again.
        /// </summary>
        private void SetConflictOptions()
        {
            _isUpdating = true;
            // Example: if destination has all items selected but source has one of three cleared,
            // the result is false, so the checkbox is cleared and neither list changes.
            _cbOverride.Selected = _destination.AreAllSelected() && _source.AreAllSelected();
            _isUpdating = false;
        }

        #region Accessors / Mutators

        public rhO ImportState
        {
            get { return _importState; }
        }

        public string Title
        {
            get { return nf1.i2JE(xraI.qESJ(97054)); }
        }

        public string Description
        {
            get { return nf1.i2JE(xraI.qESJ(97098)); }
        }

        #endregion Accessors / Mutators

        #region Methods

        public void CFwU()
        {
            //nothing to do in here
        }

        void override_CheckedChanged(object sender, EventArgs e)
        {
            if (_isUpdating)
                return;
            // Acts on both lists together: SelectAll when selected, DeselectAll when cleared.
            if (_cbOverride.Selected)
            {
                // If SelectAll raises SelectionChanged, SetConflictOptions runs between these two
                // calls and may briefly clear the checkbox while _source is still partly selected.
                // The guard keeps that from re-entering this handler, and the second call sets the
                // checkbox back.
                _destination.SelectAll();
                _source.SelectAll();
            }
            else
            {
                _destination.DeselectAll();
                _source.DeselectAll();
            }
        }

        void _source_CheckedChanged(object sender, EventArgs e)
        {
            SetConflictOptions();
        }

        void _destination_CheckedChanged(object sender, EventArgs e)
        {
            SetConflictOptions();
        }
        #endregion Methods

        #region Backing fields

        private CheckItemList _source;
        private CheckItemList _destination;
        private XOw _cbOverride;
        private readonly rhO _importState;
        private bool _isUpdating;

        #endregion Backing fields
    }
}
