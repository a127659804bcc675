/*
 * Builds a QueryGroup panel whose content is one grid holding a localized label, a link-style
 * button and a second localized label, in that order. ShowPanel casts its argument to string,
 * passes it to the constructor and calls cNUw on the new instance. CreateContent adds the children
 * to the grid and only then hands the grid to vOFS.
 */
using System;
using Quaratia.Platform;
using WUWq;
using XOFN;
using nUd5;
using iU02;
using BAW8;
using oOIL;
using b14t;

namespace Apps.Simple.SampleComponents
{
    public partial class QueryGroup : CNUY.lNUB
    {
        public static void ShowPanel(object a)
        {
            // The cast throws InvalidCastException for a non-string argument, while null passes
            // through to the constructor unchanged.
            new QueryGroup((string)a).cNUw();
        }
        private string Url { get; }
        private void CreateContent()
        {
            // Grid
            var grid = new GridDefinition();
            grid.KO99(new BoundingBox(10d, 10d, 10d, 10d));
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            grid.pUWp(10d);

            // Labels
            var label1 = new yUdP(AIVB.sIVi.UIVh("SampleComponents.QueryGroup.WrapTextDirectionAlignmentButtons"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            var label2 = new yUdP(AIVB.sIVi.UIVh("SampleComponents.QueryGroup.Text1"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            // Buttons
            var addPointButton = new zOIq();
            addPointButton.Text = AIVB.sIVi.UIVh("SampleComponents.QueryGroup.Add");
            addPointButton.Link = true;
            addPointButton.UO9S(true);

            addPointButton.GOLJ(new EventHandler<c14w>(JgKd));

            grid.WOFX(new YOFg[] { label1, addPointButton, label2 });

            vOFS(grid, true);
        }
    }
}
