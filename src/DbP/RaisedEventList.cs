using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace DbP
{
    /// <summary>
    /// The raised-event list of the fire-events page (DbP.fbl): the events the target's master
    /// raises, one check box each, ticked for the events the action fires, with up and down
    /// buttons that reorder them; each change is saved through the master's tCaO(true).
    /// Build C's port of the raised mode of A's xNdn.uNdv (made there as uNdv(client, true)):
    /// A's base kgcm.lgct&lt;rgHl.ngHK&gt; is jGp.oGD&lt;PTR.lT6&gt; (Wgce is Itpl, tLKO is jC6O,
    /// CgHJ is MyMaster, ygHa/PgH7/MgHC are ContainsFiredEvent/AddFiredEvent/RemoveFiredEvent,
    /// Ggca().FORD() is ntp7().Vmsi(), as A's ENds.lNdF and C's T63.G6V show), A's
    /// MasterRootObject is xFg.gFU (GetRaisedEvents is r0O0, RL6h is tCaO), the check list Xl8 is
    /// uQ8.YQa (Aa9 is Efu, eaG is rfP, mai is SelectedEntry, FUPi is SelectedItem, qUPc/oUPV
    /// are MoveUp/MoveDown, iU5O/GU5q and uU5S/pU5l are CanMoveUp/CanMoveDown and their Changed
    /// events), an entry SOPd.IOPt wrapping an aAHd.DAHt is a Bxsc.sxsB wrapping a
    /// DocumentNames.DocumentNameProperty, and the icon button iOII.mOIV with pU1q.HU1M is
    /// gfv.Wf2 with uvO.Hv0 (GOLJ is osDP, nO94 is SetActive), as A's WidgetManageControl and
    /// C's ejI.rj1 build the same toolbar.
    /// The up and down tool tips are pinned at matched sites of those two files: A's 99346 and
    /// 99354 are C's 100262 and 100270.
    /// Left out: A's add button, delete button and rename (the new-event name 158332, the delete
    /// question 158352, and the name checks 157830, 157956, the name pattern 158060 and 158118
    /// have no C ids: no C file uses them, C's twin of the card beside them (T63.G6V) holds
    /// plain texts, and the pinned pairs around them disagree, A's 157096..157122 at C + 1972
    /// (C6r.y6I) against A's 158532/158726 at C + 2942 (ServerSelection.ServerSelectionDialog));
    /// without them the list is not editable in place (A's TUPu(true)). Also left out: A's
    /// event-type mode (uNdv(client, false)) and its owner-bound constructor, which no C file
    /// makes; A's client argument served only the add button, so the constructor takes none.
    /// </summary>
    public class RaisedEventList : jGp.oGD<PTR.lT6>
    {
        private Tto.JnPProvider rootPanel;
        private global::MelsaVan.Models.Grid.GridTrackSizeList mainGrid;
        private global::MelsaVan.Models.Grid.GridTrackSizeList buttonGrid;
        private gfv.Wf2 upButton;
        private gfv.Wf2 downButton;
        private uQ8.YQa eventList;
        private xFg.gFU owner;

        public RaisedEventList()
        {
            VxDz.txDm.oWct5B();
            VerticalAlignment = LayoutAlignment.Fill;
            BuildLayout();
        }

        private void BuildLayout()
        {
            rootPanel = new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Far, default(global::Quaratia.RectD));
            rootPanel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
            mainGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            mainGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
            });
            mainGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
            });
            mainGrid.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 0.0);
            buttonGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            buttonGrid.Margin = norratra.HtN.Current.yvSU();
            buttonGrid.cshi(10.0);
            buttonGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            // A's toolbar has four columns (add, up, down, and delete filling the rest); with add
            // and delete left out, up and down remain.
            buttonGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            upButton = new gfv.Wf2(uvO.Hv0.up, hVv.VV2.DT1g(wxDc.FxDB.bJku(100262)), 5.0);
            upButton.osDP(new EventHandler<C20.a2t>(OnUpClick));
            downButton = new gfv.Wf2(uvO.Hv0.down, hVv.VV2.DT1g(wxDc.FxDB.bJku(100270)), 5.0);
            downButton.osDP(new EventHandler<C20.a2t>(OnDownClick));
            eventList = new uQ8.YQa();
            eventList.rfP(OnItemCheckedChanged);
            upButton.SetActive(eventList.CanMoveUp);
            downButton.SetActive(eventList.CanMoveDown);
            eventList.CanMoveUpChanged += OnCanMoveUpChanged;
            eventList.CanMoveDownChanged += OnCanMoveDownChanged;
            buttonGrid.AddControls(new GnV.JnP[] { upButton, downButton });
            mainGrid.AddControls(new GnV.JnP[] { buttonGrid, eventList });
            rootPanel.AddControl(mainGrid, true);
            Content = rootPanel;
        }

        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            upButton.SetActive(eventList.CanMoveUp);
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            downButton.SetActive(eventList.CanMoveDown);
        }

        /// <summary>
        /// With no target there is nothing to list, so the refresh is skipped.
        /// </summary>
        protected override void jC6O()
        {
            if (Itpl() == null)
            {
                return;
            }

            owner = Itpl().MyMaster;
            RefreshItems();
        }

        private void RefreshItems()
        {
            List<Bxsc.sxsB> items = new List<Bxsc.sxsB>();
            foreach (IxRaisedEventInfo info in owner.r0O0())
            {
                items.Add(CreateRaisedEventItem(info));
            }

            // A null list is passed when there are no items, rather than an empty one.
            eventList.Efu(items.Count > 0 ? items : null);
        }

        private Bxsc.sxsB CreateRaisedEventItem(IxRaisedEventInfo info)
        {
            gzw.qzn document = Itpl().ntp7().Vmsi();
            DocumentNames.DocumentNameProperty property = new DocumentNames.DocumentNameProperty(document, info.Name, info.RaisedEventInfoId);
            bool selected = Itpl().ContainsFiredEvent(info.RaisedEventInfoId);
            return new Bxsc.sxsB(document, property, selected);
        }

        private Guid GetSelectedEventId()
        {
            // Every entry is built by CreateRaisedEventItem, so it wraps a name property.
            return ((DocumentNames.DocumentNameProperty)eventList.SelectedEntry.jmmE()).PropertyNameId;
        }

        /// <summary>
        /// The stored order is moved first, then the list moves by one, keeping both in the same
        /// order.
        /// </summary>
        private void OnUpClick(object sender, C20.a2t e)
        {
            owner.MoveRaisedEvent(GetSelectedEventId(), -1);
            eventList.MoveUp();
            owner.tCaO(true);
        }

        private void OnDownClick(object sender, C20.a2t e)
        {
            owner.MoveRaisedEvent(GetSelectedEventId(), 1);
            eventList.MoveDown();
            owner.tCaO(true);
        }

        /// <summary>
        /// The box that changed is the selected one; its state adds or removes the event on the
        /// action, and the change is saved.
        /// </summary>
        private void OnItemCheckedChanged(object sender, EventArgs e)
        {
            Guid eventId = GetSelectedEventId();
            if (eventList.SelectedItem.Selected)
            {
                Itpl().AddFiredEvent(eventId);
            }
            else
            {
                Itpl().RemoveFiredEvent(eventId);
            }

            owner.tCaO(true);
        }
    }
}
