/*
 * Builds a filterable pick list in which a label, a search box and a bordered panel holding the
 * item list are stacked in one grid. Each change to the search text reruns the list's search with
 * a case-insensitive substring test. Choosing an item confirms through D7NI().Ok(). A static
 * instance field is exposed through GetInstance and HasNoInstance.
 */
using System;
using System.Linq;
using mEc;
using nCs;
using GridDefinitions;
using kWb;
using eCr;
using GSV;
using Quaratia.Platform;
using jVJ;
using Qw3;
using GridSizing;
using NrVy;
using B5z;
using FHt;
using DfF;
using fraD;

namespace EQb
{
    public class bQV : hEL
    {
        void InitializeComponents()
        {
            this.searchBox = new HCP();
            this.searchBox.nqCh(nf1.i2JE(xraI.qESJ(35752)));
            this.searchBox.PYL2(new prKz(20, 5, 10, 0));
            this.searchBox.uq8N(OnSearchTextChanged);
            var dElement = new MCy("", null,
                AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            dElement.Text = nf1.i2JE(xraI.qESJ(185334));

            var panel = new uWV();
            panel.YY3C(false);
            panel.iYQg(BorderStyle.FixedSingle);
            panel.PYL2(new prKz(20, 5, 10, 0));
            panel.xFEv(xraI.qESJ(31478));

            var dPanel = new GridDefinitions.GridDefinition();

            // Three rows: the first two size to their content and the star row takes the remaining
            // height, so the list's panel grows with the dialog.
            dPanel.qYrN(
                new GridSizing.GridSize[]
                {
                    GridSizing.GridSize.Fit,
                    GridSizing.GridSize.Fit,
                    GridSizing.GridSize.Star,
                }
            );
            // One star column, so every child spans the full width.
            dPanel.CYrC(
                new GridSizing.GridSize[]
                {
                    GridSizing.GridSize.Star,
                }
            );
            dPanel.eYjO(5);

            this.itemList = new ESK();
            this.itemList.VYLW(false);
            this.itemList.DTb(false);
            this.itemList.UPn(OnItemChosen);
            panel.Content = this.itemList;

            // Children are given in the same order as the three row sizes, with the label first
            // and the list's panel last.
            dPanel.LYU6(
                new kwG[]
                {
                    dElement,
                    this.searchBox,
                    panel
                }
            );

            this.Content = dPanel;
        }

        private void OnSearchTextChanged(object sender, System.EventArgs e)
        {
            // The predicate runs again on every text change; an empty search box matches every
            // item, because any string contains "".
            this.itemList.Search(MatchesSearchText, "", false);
        }

        private void OnItemChosen(object sender, g5l e)
        {
            // Choosing an item goes straight to the D7NI().Ok() call, with no further check of
            // the item.
            this.D7NI().Ok();
        }

        private void SelectItem(Guid id)
        {
            this.itemList.TjhM(id);
        }

        private bool MatchesSearchText(OVo item)
        {
            // Both sides are lowercased, so an item "Report A" matches the search text "rT a".
            return item.Text.ToLower().Contains(this.searchBox.Text.ToLower());
        }

        internal static bQV GetInstance()
        {
            return bQV.instance;
        }

        internal static bool HasNoInstance()
        {
            return bQV.instance == null;
        }

        private HCP searchBox;
        private ESK itemList;
        private static bQV instance;
    }
}
