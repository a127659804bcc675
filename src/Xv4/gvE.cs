/*
 * Shows an editable list of the view model's AdaptiveViewSets with a toolbar of add, edit, move
 * up, move down and delete buttons. The list box is filled in AdaptiveViewSets order, one zYbl()
 * string per entry, so a list position doubles as an index into that collection. Add and delete
 * change the data first and then rebuild the list. Move up and move down reorder through
 * viewModel.onOU and then call the list's own jY7D or XY7p instead of rebuilding. Each button's
 * VYLW state follows a matching list query, set once at build time and again whenever the list
 * raises the related event.
 */
namespace Xv4
{
    using System;

    public class gvE : mEc.hEL
    {
        private readonly mryS.bryn viewModel;
        private readonly doC.coO client;

        private sWC.MWO editButton;
        private sWC.MWO moveUpButton;
        private sWC.MWO moveDownButton;
        private sWC.MWO deleteButton;
        private rCi.QCX listBox;
        /// <summary>
        /// Holds the last value of listBox.EYO7() seen by SelectionChanged; v7JL returns it.
        /// </summary>
        private int selectedIndex;

        public doC.coO Client
        {
            get { return client; }
        }

        private void InitContainerControls()
        {
            var main = new GridDefinitions.GridDefinition();
            main.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            main.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            main.eYjO(5d);

            var window = new GridDefinitions.GridDefinition();
            window.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            window.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            window.PYL2(new NrVy.prKz(0d, 5d, 0d, 0d));

            var toolbar = new GridDefinitions.GridDefinition();
            toolbar.PYL2(hOX.TOf.Current.rqVU());
            toolbar.tYj7(10d);
            toolbar.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            toolbar.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });

            var addButton = new aWF.aW1(t7O.c77.@add, DfF.nf1.i2JE(fraD.xraI.qESJ(37520)), 5d);
            addButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37520));
            addButton.eYmH(new EventHandler<P57.H55>(AddViewButton_onClick));

            var upButton = new aWF.aW1(t7O.c77.up, DfF.nf1.i2JE(fraD.xraI.qESJ(99912)), 5d);
            upButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37396));
            moveUpButton = upButton;
            moveUpButton.eYmH(new EventHandler<P57.H55>(MoveUpButton_onClick));

            var downButton = new aWF.aW1(t7O.c77.down, DfF.nf1.i2JE(fraD.xraI.qESJ(99920)), 5d);
            downButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37414));
            moveDownButton = downButton;
            moveDownButton.eYmH(new EventHandler<P57.H55>(MoveDownButton_onClick));

            var removeButton = new aWF.aW1(t7O.c77.delete, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), 5d);
            removeButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(37436));
            deleteButton = removeButton;

            // The delete button sits inside this holder, aligned Far. The holder is the fifth
            // toolbar child, and the toolbar's sizing list has five entries, of which only the
            // last is Star.
            var deleteHolder = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(NrVy.prKz));
            deleteHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteHolder.Content = deleteButton;

            deleteButton.eYmH(new EventHandler<P57.H55>(DeleteViewButton_onClick));

            var changeButton = new aWF.aW1(t7O.c77.edit_state, DfF.nf1.i2JE(fraD.xraI.qESJ(83564)), 5d);
            changeButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(99932));
            editButton = changeButton;
            editButton.eYmH(new EventHandler<P57.H55>(EditViewButton_onClick));

            listBox = new rCi.QCX();
            listBox.zY2u(new EventHandler<M52.L5O<Qw3.kwG>>(ItemActivated));
            listBox.LY2E(new EventHandler(SelectionChanged));

            // Initial states come straight from the list, and the Can*Changed handlers below
            // refresh them later. The edit button starts with false and only gets UYOb() once the
            // event registered through oY2J fires.
            moveUpButton.VYLW(listBox.KYOP());
            moveDownButton.VYLW(listBox.KYOM());
            deleteButton.VYLW(listBox.lYOV());
            editButton.VYLW(false);

            listBox.fY2s(new EventHandler(CanMoveUpChanged));
            listBox.kY2k(new EventHandler(CanMoveDownChanged));
            listBox.AY2S(new EventHandler(CanDeleteChanged));
            listBox.oY2J(new EventHandler(CanEditChanged));

            toolbar.LYU6(new Qw3.kwG[] { addButton, editButton, moveUpButton, moveDownButton, deleteHolder });
            window.LYU6(new Qw3.kwG[] { toolbar, listBox });
            main.lYUx(window, true);

            Content = main;
        }

        private void CanMoveUpChanged(object sender, EventArgs e)
        {
            moveUpButton.VYLW(listBox.KYOP());
        }

        private void CanMoveDownChanged(object sender, EventArgs e)
        {
            moveDownButton.VYLW(listBox.KYOM());
        }

        private void CanDeleteChanged(object sender, EventArgs e)
        {
            deleteButton.VYLW(listBox.lYOV());
        }

        private void CanEditChanged(object sender, EventArgs e)
        {
            editButton.VYLW(listBox.UYOb());
        }

        /// <summary>
        /// Calls OYUP and hands the list's HFdY() result to the closing arguments through nq3w.
        /// Only after that does it call Client.BF3d and viewModel.PnOL.
        /// </summary>
        private void DialogClosing(object sender, f5i.F5X e)
        {
            OYUP();
            e.nq3w(listBox.HFdY());
            
            Client.BF3d();
            viewModel.PnOL();
        }

        private void UpdateContainerControlViews()
        {
            // The count is read once, so the loop calls hYjB(0) exactly that many times, whatever
            // FY7w would return midway; a list of 3 items gets three hYjB(0) calls.
            int count = listBox.FY7w();
            for (int i = 0; i < count; i++)
            {
                listBox.hYjB(0);
            }

            // Rows are added in AdaptiveViewSets order, which keeps list positions aligned with
            // the indexes that EditView and the view model methods receive.
            foreach (olb.ElV viewSet in viewModel.AdaptiveViewSets)
            {
                listBox.mYj0(new string[] { viewSet.zYbl() });
            }
        }

        public int v7JL()
        {
            return selectedIndex;
        }

        private void SetSelectedIndex(int index)
        {
            selectedIndex = index;
        }

        private void AddViewButton_onClick(object sender, P57.H55 e)
        {
            // The new view set is created through tvT.zvv.X7ym with the client. The whole list is
            // then rebuilt from the view model before dY7H is called.
            tvT.zvv.X7ym(Client, null);
            UpdateContainerControlViews();
            listBox.dY7H();
        }

        private void MoveUpButton_onClick(object sender, P57.H55 e)
        {
            // Passes the current list position and a delta of -1; with the third row selected this
            // is onOU(2, -1). The list is not rebuilt, so jY7D must mirror the same move to keep
            // rows and AdaptiveViewSets aligned.
            viewModel.onOU(listBox.EYO7(), -1);
            listBox.jY7D();
        }

        private void MoveDownButton_onClick(object sender, P57.H55 e)
        {
            // Same as moving up but with a delta of +1, for example onOU(2, 1), followed by the
            // list's own XY7p.
            viewModel.onOU(listBox.EYO7(), 1);
            listBox.XY7p();
        }

        private void DeleteViewButton_onClick(object sender, P57.H55 e)
        {
            // If Pq5o returns false, nothing is removed and the list is left as it is.
            if (!B7o.O78.Pq5o(DfF.nf1.i2JE(fraD.xraI.qESJ(99972)), null))
            {
                return;
            }

            // Removes by list position, then rebuilds so the remaining rows match the view model
            // again.
            viewModel.BnOQ(listBox.EYO7());
            UpdateContainerControlViews();
            listBox.dY7H();
        }

        private void SelectionChanged(object sender, EventArgs e)
        {
            SetSelectedIndex(listBox.EYO7());
        }

        private void EditViewButton_onClick(object sender, EventArgs e)
        {
            EditView(listBox.EYO7());
        }

        private void EditView(int index)
        {
            // The list position picks the entry from AdaptiveViewSets through S21S, which relies
            // on the list having been built in that collection's order.
            tvT.zvv.b7y9(Client, FHt.jHD.S21S<olb.ElV>(viewModel.AdaptiveViewSets, index), null);
        }

        private void ItemActivated(object sender, M52.L5O<Qw3.kwG> e)
        {
            // IqF5(true) is called on the event arguments before the edit path runs, using the
            // list's current EYO7() position.
            e.IqF5(true);
            EditView(listBox.EYO7());
        }
    }
}
