/*
 * Shows a list of items with buttons to select all or none, and on acceptance collects the items'
 * ids into SelectedIds. With _useSelection set, only the items whose Selected flag is on are
 * mapped through _itemIds to their ids. Otherwise every id held in _itemIds is taken, regardless
 * of the checks in the list.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Quaratia.Platform;

#endregion

namespace is2
{
    public class FilterForReqView : mEc.hEL
    {
        private eCr.MCy lblTitle;
        private GridDefinitions.GridDefinition contentLayout;
        private H29.T2R itemsList;
        private cwp.AwM buttonsLayout;
        private readonly bool _useSelection;
        private readonly hdO.ydF<Qw3.kwG, Guid> _itemIds;
        private IEnumerable<Guid> _selectedIds;

        private void InitializeComponent()
        {
            var layout = new GridDefinitions.GridDefinition();
            layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            layout.eYjO(10d);

            lblTitle = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            lblTitle.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173656));

            contentLayout = new GridDefinitions.GridDefinition();
            contentLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            contentLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            contentLayout.eYjO(5d);

            itemsList = new H29.T2R();

            buttonsLayout = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            buttonsLayout.NYxC(5d);

            var selectNoneButton = new sWC.MWO();
            selectNoneButton.bYLx(true);
            selectNoneButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173814));
            selectNoneButton.eYmH(btnSelectNone_Click);

            var selectAllButton = new sWC.MWO();
            selectAllButton.bYLx(true);
            selectAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(100128));
            selectAllButton.eYmH(btnSelectAll_Click);

            buttonsLayout.LYU6(new Qw3.kwG[] { selectNoneButton, selectAllButton });
            contentLayout.LYU6(new Qw3.kwG[] { itemsList, buttonsLayout });
            layout.LYU6(new Qw3.kwG[] { lblTitle, contentLayout });

            Content = layout;
        }

        public IEnumerable<Guid> SelectedIds
        {
            get { return _selectedIds; }
            private set { _selectedIds = value; }
        }

        private void OnAccepted(object sender, f5i.F5X e)
        {
            if (_useSelection)
            {
                // Here each item is cast to LOj.XOw without a check, unlike in the button
                // handlers, so every item in the list must be of that kind.
                IEnumerable<Guid> ids = FHt.jHD.Select<Qw3.kwG, Guid>(
                    FHt.jHD.G2Em<Qw3.kwG>(itemsList.Items, control => ((LOj.XOw)control).Selected),
                    GetItemId);
                SelectedIds = new List<Guid>(ids);
            }
            else
            {
                SelectedIds = _itemIds.Values;
            }
        }

        private void btnSelectNone_Click(object sender, P57.H55 e)
        {
            // Controls that are not LOj.XOw are skipped rather than treated as an error.
            foreach (Qw3.kwG control in itemsList.Items)
            {
                var item = control as LOj.XOw;
                if (item != null)
                    item.Selected = false;
            }
        }

        private void btnSelectAll_Click(object sender, P57.H55 e)
        {
            foreach (Qw3.kwG control in itemsList.Items)
            {
                var item = control as LOj.XOw;
                if (item != null)
                    item.Selected = true;
            }
        }

        private Guid GetItemId(Qw3.kwG control)
        {
            // Each selected control must have an entry in _itemIds to be mapped to its id.
            return _itemIds[control];
        }
    }
}
