/*
 * Builds a panel holding a text label, a search box and a bordered object list, refilters the list
 * through Matches whenever the search text changes, and calls Accept on qhp5() when a list cell is
 * clicked. InitializeLayout creates both fields, so it has to run before any handler or
 * SelectObject uses them.
 */
using System;
using Quaratia.Platform;

namespace oM7
{
    /// <summary>
    /// The dialog used to search for an object inside the document.
    /// </summary>
    public class cMQ : H4h.k4c
    {
        private P0y.H0b searchBox;
        private QaQ.maA objectList;

        private void InitializeLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // One track in one direction and three in the other: two sized to their content and a
            // last one taking the remaining space, matching the three controls added below.
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.eshP(5d);

            V0H.TextLabel preamble = new V0H.TextLabel("", null,
                AxStringAlignment.Near,
                AxStringAlignment.Center,
                ControlSize.Regular,
                true);
            preamble.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(185684));

            this.searchBox = new P0y.H0b();
            this.searchBox.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(36116)));
            this.searchBox.Margin = new global::Quaratia.RectD(20d, 5d, 10d, 0d);
            this.searchBox.qvzJ(new EventHandler(OnSearchTextChanged));

            wfu.Ofq listBorder = new wfu.Ofq();
            listBorder.psgq(false);
            listBorder.hs7F(BorderStyle.FixedSingle);
            listBorder.Margin = new global::Quaratia.RectD(20d, 5d, 10d, 0d);
            listBorder.tCsB(wxDc.FxDB.bJku(31478));

            this.objectList = new QaQ.maA();
            this.objectList.SetActive(false);
            this.objectList.XF0(false);
            this.objectList.TVP(new EventHandler<tvx.evs>(OnObjectListCellClick));

            // The list sits inside the bordered frame, so the panel lays out the frame rather than
            // the list itself.
            listBorder.Content = this.objectList;

            panel.AddControls(new GnV.JnP[]
            {
                preamble,
                this.searchBox,
                listBorder
            });

            Content = panel;
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Reruns the search on each text change, so the list follows every keystroke.
            this.objectList.Search(new Predicate<tQX.ElementBase>(Matches), "", false);
        }

        private void OnObjectListCellClick(object sender, tvx.evs e)
        {
            qhp5().Accept();
        }

        private void SelectObject(Guid id)
        {
            this.objectList.kt8T(id);
        }

        private bool Matches(tQX.ElementBase node)
        {
            // Lowering both sides makes the match ignore case: a node "Report" matches search text
            // "rep", and an empty search text matches every node.
            return node.Text.ToLower().Contains(
                this.searchBox.Text.ToLower()
            );
        }
    }
}
