/*
 * Shows the adaptive view sets of mViewModel as a single-column list, with a toolbar of add, edit,
 * up, down and delete buttons above it. Each button's state is copied from a flag on the list,
 * both once at setup and again whenever that flag's change event fires. Clicks either call
 * mViewModel directly or open an AdaptiveViewsDialog for Client. After an add or delete,
 * RefreshList rebuilds every row from AdaptiveViewSets, so list row i and view set i stay aligned.
 * That alignment is what lets editing and moving pass the list's selected index straight to the
 * view model.
 */
using System;

namespace MelsaVan
{
    public class AdaptiveViewsPanel : CNUY.lNUB
    {
        private readonly uODH.DOD9 mViewModel;
        private readonly rVnT.aVnH mClient;
        private oOIL.zOIq mEditButton;
        private oOIL.zOIq mUpButton;
        private oOIL.zOIq mDownButton;
        private oOIL.zOIq mDeleteButton;
        private VUXB.cUXi mList;
        /// <summary>
        /// Written only by OnSelectionChanged, which copies mList.HUuV().
        /// </summary>
        private int mSelectedIndex;

        public rVnT.aVnH Client
        {
            get
            {
                return mClient;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return mSelectedIndex;
            }
            private set
            {
                mSelectedIndex = value;
            }
        }

        /// <summary>
        /// Every button field and mList is assigned only here, and each click and change handler
        /// below dereferences them.
        /// </summary>
        private void InitControls()
        {
            WUWq.GridDefinition root = new WUWq.GridDefinition();
            root.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            root.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
            root.pUWp(5d);

            WUWq.GridDefinition content = new WUWq.GridDefinition();
            content.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            content.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            content.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 0d));

            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10d);
            toolbar.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            // There are five columns: the first four hold add, edit, up and down, and the last,
            // sized differently, holds deleteHolder. Its Far alignment places delete at the far
            // end.
            toolbar.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });

            iOII.mOIV addButton = new iOII.mOIV(pU1q.HU1M.@add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), 5d);
            addButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
            addButton.GOLJ(OnAddClick);

            iOII.mOIV upButton = new iOII.mOIV(pU1q.HU1M.up, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99346)), 5d);
            // The tooltip key here differs from the label key. Add and delete use the same key for
            // both.
            upButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36614));
            mUpButton = upButton;
            mUpButton.GOLJ(OnMoveUpClick);

            iOII.mOIV downButton = new iOII.mOIV(pU1q.HU1M.down, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99354)), 5d);
            downButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36632));
            mDownButton = downButton;
            mDownButton.GOLJ(OnMoveDownClick);

            iOII.mOIV deleteButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5d);
            deleteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654));
            mDeleteButton = deleteButton;

            vUEa.oUEl deleteHolder = new vUEa.oUEl(global::Quaratia.Platform.LayoutAlignment.Stretch, global::Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            deleteHolder.HorizontalAlignment = global::Quaratia.Platform.LayoutAlignment.Far;
            deleteHolder.Content = mDeleteButton;
            mDeleteButton.GOLJ(OnDeleteClick);

            iOII.mOIV editButton = new iOII.mOIV(pU1q.HU1M.edit_state, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83036)), 5d);
            editButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99366));
            mEditButton = editButton;
            mEditButton.GOLJ(OnEditClick);

            mList = new VUXB.cUXi();
            mList.vUKH(OnItemActivated);
            mList.YUKF(OnSelectionChanged);

            // Initial states are read from the list before the change handlers are attached. Edit
            // starts at false instead of reading mList.AUuJ().
            mUpButton.nO94(mList.oUul());
            mDownButton.nO94(mList.jUu7());
            mDeleteButton.nO94(mList.rUuR());
            mEditButton.nO94(false);

            mList.aUKd(OnCanMoveUpChanged);
            mList.DUKE(OnCanMoveDownChanged);
            mList.KUKb(OnCanDeleteChanged);
            mList.uUKY(OnCanEditChanged);

            toolbar.WOFX(new XOFN.YOFg[] { addButton, mEditButton, mUpButton, mDownButton, deleteHolder });
            content.WOFX(new XOFN.YOFg[] { toolbar, mList });
            root.vOFS(content, true);
            Content = root;
        }

        /// <summary>
        /// Each of these four handlers re-reads one list flag and passes it to the matching button.
        /// </summary>
        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            mUpButton.nO94(mList.oUul());
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            mDownButton.nO94(mList.jUu7());
        }

        private void OnCanDeleteChanged(object sender, EventArgs e)
        {
            mDeleteButton.nO94(mList.rUuR());
        }

        private void OnCanEditChanged(object sender, EventArgs e)
        {
            mEditButton.nO94(mList.AUuJ());
        }

        /// <summary>
        /// Runs COF5, passes mList.zLXd() to e, then calls Client.DLnw and finally mViewModel.nODZ.
        /// </summary>
        private void OnPanelEvent(object sender, O155.J15P e)
        {
            COF5();
            e.d158(mList.zLXd());
            Client.DLnw();
            mViewModel.nODZ();
        }

        private void RefreshList()
        {
            // The count is read once, so the loop runs a fixed number of times even as rows
            // change, and it uses index 0 on every pass. For example, three rows mean three calls
            // to EUX5(0).
            int count = mList.iUZl();
            for (int i = 0; i < count; i++)
            {
                mList.EUX5(0);
            }

            // Adds one row per view set, in collection order, with GetViewNames as its only cell.
            foreach (iOnT.AdaptiveViewSet view in mViewModel.AdaptiveViewSets)
            {
                mList.CUXJ(new string[] { view.GetViewNames() });
            }
        }

        private void OnAddClick(object sender, b14t.c14w e)
        {
            // The dialog is opened with Client and a null second argument. The list is then
            // rebuilt so that its rows match AdaptiveViewSets.
            Hgv3.AdaptiveViewsDialog.CreateViewSet(Client, null);
            RefreshList();
            mList.BUZ7();
        }

        private void OnMoveUpClick(object sender, b14t.c14w e)
        {
            // The view model moves the item at the selected index by -1, then nUZC is called on
            // the list. The list is not rebuilt here.
            mViewModel.PODW(mList.HUuV(), -1);
            mList.nUZC();
        }

        private void OnMoveDownClick(object sender, b14t.c14w e)
        {
            // Same as moving up, but with an offset of +1 and xUZR on the list.
            mViewModel.PODW(mList.HUuV(), 1);
            mList.xUZR();
        }

        private void OnDeleteClick(object sender, b14t.c14w e)
        {
            // Returns unless S12e returns true, so nothing is removed when it does not.
            if (!B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99406)), null))
            {
                return;
            }

            mViewModel.UODX(mList.HUuV());
            RefreshList();
            mList.BUZ7();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            SelectedIndex = mList.HUuV();
        }

        private void OnEditClick(object sender, EventArgs e)
        {
            EditView(mList.HUuV());
        }

        private void EditView(int index)
        {
            // Looks up the view set by the list's index. This is only correct while RefreshList
            // keeps row order equal to AdaptiveViewSets order.
            Hgv3.AdaptiveViewsDialog.EditViewSet(Client, eVaz.mVap.yVRs<iOnT.AdaptiveViewSet>(mViewModel.AdaptiveViewSets, index), null);
        }

        private void OnItemActivated(object sender, P14K.o14S<XOFN.YOFg> e)
        {
            // Calls C14R(true) on the event arguments before opening the editor for the current
            // index.
            e.C14R(true);
            EditView(mList.HUuV());
        }
    }
}
