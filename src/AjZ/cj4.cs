// Build C's adaptive views list (add, edit, move up, move down and delete of the project's
// adaptive view sets), ported from build B's twin Xv4.gvE (build A's: MelsaVan.AdaptiveViewsPanel).
// Neither twin keeps its constructor; C's caller (iHx.QHs, "new AjZ.cj4(Client).Khp2()") passes
// only the client. The dialog title is left unset: no file holds its hidden string.
//
// Hidden string ids inferred from B's ids (B id -> C id, offset, pairs that pin it):
//   37520 -> 37884  (+364) add label/tooltip: same text in C's ojl.Mjr and SpecView (B twin BTm.OTp).
//   37396 -> 37760  (+364) move up tooltip, 37414 -> 37778 (+364) move down tooltip: C's oLB.PLY
//          uses 37760/37778 as its move up/down tooltips; B ids 37396, 37414, 37436, 37520, 37530,
//          37546 and C ids 37760, 37778, 37800, 37884, 37894, 37910 have the same gaps.
//   37436 -> 37800  (+364) delete label/tooltip: C's ojl.Mjr and SpecView (B: BTm.OTp 37436).
//   99912 -> 100262 (+350) up label, 99920 -> 100270 (+350) down label: C's ojl.Mjr.
//   83564 -> 83952  (+388) edit label: C's SpecView (B twin BTm.OTp 83564).
//   99932 -> 100282 (+350) edit tooltip: C's SpecView (B twin BTm.OTp 99932).
// The delete confirmation (B 99972) is a hidden string whose build C id is not known, so the
// question is asked without text.
namespace AjZ
{
    using System;

    public class cj4 : H4h.k4c
    {
        private readonly VJc.ProjectDocument viewModel;
        private readonly Ppf.opO client;

        private Eff.wfO editButton;
        private Eff.wfO moveUpButton;
        private Eff.wfO moveDownButton;
        private Eff.wfO deleteButton;
        private k0J.s0k listBox;

        /// <summary>
        /// Lists the view sets of the client's project. The list is checked against the project
        /// when the dialog closes (DialogClosing).
        /// </summary>
        public cj4(Ppf.opO client)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
            viewModel = client.rCA5();
            InitContainerControls();
            UpdateContainerControlViews();
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(DialogClosing));
        }

        public Ppf.opO Client
        {
            get { return client; }
        }

        private void InitContainerControls()
        {
            var main = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            main.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            main.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            main.eshP(5d);

            var window = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            window.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            window.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            window.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 0d);

            var toolbar = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            toolbar.Margin = norratra.HtN.Current.yvSU();
            toolbar.cshi(10d);
            toolbar.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // One column per toolbar item in the AddControls call below; the last, stretched one
            // belongs to deleteHolder.
            toolbar.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            var addButton = new gfv.Wf2(uvO.Hv0.@add, hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), 5d);
            addButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
            addButton.osDP(new EventHandler<C20.a2t>(AddViewButton_onClick));

            var upButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5d);
            upButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37760));
            moveUpButton = upButton;
            moveUpButton.osDP(new EventHandler<C20.a2t>(MoveUpButton_onClick));

            var downButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5d);
            downButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37778));
            moveDownButton = downButton;
            moveDownButton.osDP(new EventHandler<C20.a2t>(MoveDownButton_onClick));

            var removeButton = new gfv.Wf2(uvO.Hv0.delete, hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), 5d);
            removeButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37800));
            deleteButton = removeButton;

            // The holder stretches over the last column and aligns the delete button to the far
            // side.
            var deleteHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            deleteHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteHolder.Content = deleteButton;

            deleteButton.osDP(new EventHandler<C20.a2t>(DeleteViewButton_onClick));

            var changeButton = new gfv.Wf2(uvO.Hv0.edit_state, hVv.VV2.DT1g(wxDc.FxDB.bJku(83952)), 5d);
            changeButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(100282));
            editButton = changeButton;
            editButton.osDP(new EventHandler<C20.a2t>(EditViewButton_onClick));

            listBox = new k0J.s0k();
            listBox.js0C += new EventHandler<k2n.VariableEventArgs<GnV.JnP>>(ItemActivated);

            // Initial enabled states are read from the list before the change events are
            // subscribed. Edit starts disabled until CanEditChanged reports otherwise.
            moveUpButton.SetActive(listBox.CanMoveUp);
            moveDownButton.SetActive(listBox.CanMoveDown);
            deleteButton.SetActive(listBox.CanRemove);
            editButton.SetActive(false);

            listBox.Ms0c(new EventHandler(CanMoveUpChanged));
            listBox.qs0f(new EventHandler(CanMoveDownChanged));
            listBox.ls0d(new EventHandler(CanDeleteChanged));
            listBox.gs0F(new EventHandler(CanEditChanged));

            toolbar.AddControls(new GnV.JnP[] { addButton, editButton, moveUpButton, moveDownButton, deleteHolder });
            window.AddControls(new GnV.JnP[] { toolbar, listBox });
            main.AddControl(window, true);

            Content = main;
        }

        private void CanMoveUpChanged(object sender, EventArgs e)
        {
            moveUpButton.SetActive(listBox.CanMoveUp);
        }

        private void CanMoveDownChanged(object sender, EventArgs e)
        {
            moveDownButton.SetActive(listBox.CanMoveDown);
        }

        private void CanDeleteChanged(object sender, EventArgs e)
        {
            deleteButton.SetActive(listBox.CanRemove);
        }

        private void CanEditChanged(object sender, EventArgs e)
        {
            editButton.SetActive(listBox.Ks0B());
        }

        /// <summary>
        /// Blur runs and the close is held while the list is still active, before the client and
        /// view model calls.
        /// </summary>
        private void DialogClosing(object sender, h2J.VariableEventArgs e)
        {
            Blur();
            e.Value = listBox.IsActive;

            Client.UCAX();
            viewModel.ValidateAdaptiveViewSet();
        }

        private void UpdateContainerControlViews()
        {
            // The count is read once and index 0 is removed that many times. Removing at a rising
            // index would skip every other item as the rest shift down.
            int count = listBox.Tsyt();
            for (int i = 0; i < count; i++)
            {
                listBox.SsMW(0);
            }

            // Rebuilt in view-model order, so a list index also indexes AdaptiveViewSets, as
            // EditView and the move and delete calls rely on.
            foreach (gmu.Cmq viewSet in viewModel.AdaptiveViewSets)
            {
                listBox.MsMu(new string[] { viewSet.zspp() });
            }
        }

        private void AddViewButton_onClick(object sender, C20.a2t e)
        {
            sjL.Djj.lhk6(Client, null);
            // The add call changes the view sets outside this dialog, so the list is rebuilt from
            // the view model afterwards.
            UpdateContainerControlViews();
            listBox.Isyy();
        }

        private void MoveUpButton_onClick(object sender, C20.a2t e)
        {
            // The view model moves the item by -1 first. Then only the list box selection and row
            // are shifted to match, without rebuilding the list.
            viewModel.MoveAdaptiveViewSet(listBox.YsTi(), -1);
            listBox.Lsy0();
        }

        private void MoveDownButton_onClick(object sender, C20.a2t e)
        {
            // Same as moving up, with a direction of +1.
            viewModel.MoveAdaptiveViewSet(listBox.YsTi(), 1);
            listBox.osyv();
        }

        private void DeleteViewButton_onClick(object sender, C20.a2t e)
        {
            // If the confirmation is not accepted, the method returns and nothing is deleted.
            if (!AppRuntime.AppHost.AskYesQuestion(string.Empty, null))
            {
                return;
            }

            viewModel.RemoveAdaptiveViewSetAt(listBox.YsTi());
            UpdateContainerControlViews();
            listBox.Isyy();
        }

        private void EditViewButton_onClick(object sender, EventArgs e)
        {
            EditView(listBox.YsTi());
        }

        /// <summary>
        /// The index comes straight from the list box, so it depends on the list order matching
        /// AdaptiveViewSets.
        /// </summary>
        private void EditView(int index)
        {
            sjL.Djj.XhkY(Client, Wgh.zgc.uT4I<gmu.Cmq>(viewModel.AdaptiveViewSets, index), null);
        }

        private void ItemActivated(object sender, k2n.VariableEventArgs<GnV.JnP> e)
        {
            e.IvgF(true);
            // A double-click or activation opens the same editor as the edit button, for the
            // selected row.
            EditView(listBox.YsTi());
        }
    }
}
