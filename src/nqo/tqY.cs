using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.WindowlessControls;
using global::MelsaVan.Models.Grid;
using KLs;

namespace nqo
{
    /// <summary>
    /// Table editor of a repeater (build C; build B's yxD.axI, the readable BuilderDataGridControl
    /// and RepeaterAddCommand): the data grid plus add-column and add-row buttons in a panel that
    /// reserves 32 units on the right and 28 at the bottom for those buttons and the borders.
    /// </summary>
    public class tqY : GridTrackSizeList
    {
        private readonly Eff.wfO addColumnButton;
        private readonly Eff.wfO addRowButton;
        private readonly Ojz grid;
        private readonly GridTrackSizeList layoutPanel;
        private Repeater repeater;
        private bool isResizeEnabled;

        /// <summary>
        /// Height the editor needs for the button row, the header row and one row of the grid.
        /// </summary>
        public double utah()
        {
            return 28d + grid.GC4l() + grid.zC4t();
        }

        public Repeater ctay()
        {
            return repeater;
        }

        public void ptaT(Repeater value)
        {
            repeater = value;
            if (repeater == null)
            {
                if (grid != null)
                {
                    grid.Eho0(null);
                }
                return;
            }
            if (grid == null)
            {
                return;
            }
            // The data is given its owner before it is bound, even when the grid already shows
            // this data, so the grid never sees data without an owner.
            repeater.Data.SetOwner(repeater);
            // Rebinding the same data is skipped; a new source is set with the repaint deferred.
            if (grid.qhoT() == repeater.Data)
            {
                return;
            }
            using (grid.lsM9())
            {
                grid.Eho0(repeater.Data);
            }
        }

        public tqY(hdw.Xdn client)
        {
            VxDz.txDm.oWct5B();
            isResizeEnabled = true;
            nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            Oshq(new GridTrackSize[] { GridTrackSize.Fit });

            Ojz newGrid = new Ojz();
            newGrid.Client = client;
            grid = newGrid;

            Resize += OnPanelResized;
            grid.Resize += OnGridResized;

            // The fixed 28 row holds the add-row button and the fixed 32 column the add-column
            // button; the fitting cells hold the grid.
            GridTrackSizeList panel = new GridTrackSizeList();
            panel.nshJ(new GridTrackSize[]
            {
                GridTrackSize.Fit,
                GridTrackSize.Fixed(28d, double.MinValue)
            });
            panel.Oshq(new GridTrackSize[]
            {
                GridTrackSize.Fit,
                GridTrackSize.Fixed(32d, double.MinValue)
            });
            panel.tCsB(wxDc.FxDB.bJku(31478));
            layoutPanel = panel;

            Eff.wfO columnButton = new Eff.wfO();
            columnButton.EsQz(CustomDrawType.RepeaterAddCol);
            columnButton.esGr(false);
            addColumnButton = columnButton;
            addColumnButton.osDP(OnAddColumnClicked);

            Eff.wfO rowButton = new Eff.wfO();
            rowButton.EsQz(CustomDrawType.RepeaterAddRow);
            rowButton.esGr(false);
            addRowButton = rowButton;
            addRowButton.osDP(OnAddRowClicked);

            layoutPanel.AddControls(new GnV.JnP[] { grid, addColumnButton, addRowButton });
            AddControl(layoutPanel, true);
        }

        /// <summary>
        /// Draws the border on the right and at the bottom of the button panel.
        /// </summary>
        public override void OnPaint(rvy.pvb e)
        {
            base.OnPaint(e);
            Ix7j.jx7C graphics = e.uvkq();
            gxqi.Qxqy bounds = layoutPanel.ClientRectangle;
            global::Strokes.StrokePen pen = norratra.HtN.avcn().DataGridHeaderBorderColor.lm7n(1.0);
            // Both lines end at the bottom-right corner, so the right and bottom borders meet.
            graphics.oCyy(pen, bounds.LChf(), bounds.QChL());
            graphics.oCyy(pen, bounds.dCh9(), bounds.QChL());
        }

        private void OnAddRowClicked(object sender, C20.a2t e)
        {
            grid.rhDU(true);
        }

        private void OnAddColumnClicked(object sender, C20.a2t e)
        {
            grid.xhDY();
        }

        private void OnGridResized(object sender, Uvp.DvW e)
        {
            FitGridToBounds();
        }

        private void OnPanelResized(object sender, Uvp.DvW e)
        {
            FitGridToBounds();
        }

        private void FitGridToBounds()
        {
            // Skips fitting while the control has no size yet, and while a fit is already running,
            // so the grid's own resize event cannot re-enter this method.
            if (Width == 0d || Height == 0d || !isResizeEnabled)
            {
                return;
            }
            using (Disposables.DisposableAction.Swap<bool>(new ugr.Callback<bool>(SetResizeEnabled), isResizeEnabled, false))
            {
                global::Quaratia.SizeD size = default(global::Quaratia.SizeD);
                double gridWidth = grid.ps0q();
                double gridHeight = grid.As0O();
                // Space left for the grid after the button strips; for a 300 by 200 control the
                // grid is capped at 268 by 172.
                double width = Width - 32d;
                double height = Height - 28d;
                // The grid keeps its natural size when it fits and is clamped to the free space
                // otherwise.
                size.Width = gridWidth >= width ? width : gridWidth;
                size.Height = gridHeight >= height ? height : gridHeight;
                grid.MinimumSize = size;
            }
        }

        /// <summary>
        /// Preferred size: the grid's natural size plus the button strips, e.g. a 200 by 100 grid
        /// gives 232 by 128.
        /// </summary>
        public global::Quaratia.SizeD Vtav()
        {
            return new global::Quaratia.SizeD(grid.ps0q() + 32d, grid.As0O() + 28d);
        }

        public void EtxL()
        {
            grid.ahDw();
        }

        public void Ltxz()
        {
            grid.ohDh();
        }

        /// <summary>
        /// Scrolls the grid so its current cell is in view (build B's axI.EjiA, run after the
        /// repeater window is shown).
        /// </summary>
        public void YtxN()
        {
            grid.SsMb();
        }

        /// <summary>Cut copies the selected cells, as the grid's cut path does.</summary>
        public void stxj()
        {
            grid.JhDt();
        }

        private void SetResizeEnabled(bool value)
        {
            isResizeEnabled = value;
        }
    }
}
