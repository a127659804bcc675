using System;
using System.Collections.Generic;

namespace G0o
{
    /// <summary>
    /// The declaring half of the list with column headers: the parts each subclass supplies, the
    /// constructor that lays out the header, side column and rows, the look settings and the sizes
    /// (build A: hUXG.TUXY in TUXY.cs; build B: NC9.ACY).
    /// </summary>
    public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
    {
        /// <summary>Grid mode (FsyE): cells are edited in place and grid lines are painted.</summary>
        private bool gridMode;
        /// <summary>Whether clicks on header items select and edit cells (msyD).</summary>
        private bool cellClicks;
        /// <summary>Whether Shift+click extends the selection (Jsy8).</summary>
        private bool shiftSelect;
        /// <summary>Whether italic cell text is a placeholder that reads as empty (isyH).</summary>
        private bool italicIsEmpty;
        /// <summary>Whether a trailing extra column is added after the headers (Vsy2).</summary>
        private bool trailingColumn;

        /// <summary>The cell for row index in the side column, or null for none.</summary>
        protected abstract GnV.JnP cC4O(double size, int index);

        /// <summary>Paints the corner and the container of the second header row.</summary>
        protected abstract void IC48(object sender, rvy.pvb e);

        /// <summary>The header item for one column.</summary>
        protected abstract j0Y eC4c(string text, double width, int index, j0F<j0Y> owner, bool gridMode);

        /// <summary>Whether the second header row (the filter row) is shown.</summary>
        protected abstract bool fC43();

        /// <summary>The cell of the second header row for one column.</summary>
        protected abstract GnV.JnP xC4m(double size, int column);

        protected j0F()
        {
            VxDz.txDm.oWct5B();
            PsT4(true);
            ys0n.SelectionChanged += new EventHandler(oshU);
            Hsyk().tCsB(wxDc.FxDB.bJku(31478));
            Hsyk().Margin = new global::Quaratia.RectD(0d, -1d, 0d, 0d);
            Hsyk().ListPadding = new global::Quaratia.RectD(0d, 5d, 0d, 5d);
            // Typed text reaches the current cell only where the platform check passes.
            if (AppRuntime.AppHost.IsMac)
            {
                Hsyk().TextInput += new EventHandler<UvM.vvi>(psMQ);
            }
            isML();
            // The side column is 30 wide; the header rows fit their content and the rows take the
            // rest, so the rows are grid cell (1, 2) and the side column (0, 2).
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            Ds0X = new GnV.JnP();
            Ds0X.bs7o(true);
            Ds0X.Margin = global::Quaratia.RectD.Zero;
            ls0A = new VnM.jni(true, 0d, true, null);
            ls0A.Margin = global::Quaratia.RectD.Zero;
            ls0A.Width = 30d;
            ls0A.KeyPress += FshA;
            Ds0X.AddControl(ls0A, true);
            fnN.xn3.TsF3<int>(Ds0X, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, 0);
            fnN.xn3.TsF3<int>(Ds0X, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 2);
            AddControl(Ds0X, true);
            fnN.xn3.TsF3<int>(Hsyk(), global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, 1);
            fnN.xn3.TsF3<int>(Hsyk(), global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 2);
            AddControl(Hsyk(), true);
            Hsyk().ps8j(new EventHandler(OnRowsSizeChanged));
            Hsyk().Content.KeyPress += FshA;
            Hsyk().Scrolled += new EventHandler(eshX);
            Hsyk().SelectionChanged += new EventHandler(nsMX);
            Hsyk().ItemRemoving += new EventHandler<k2n.VariableEventArgs<GnV.JnP>>(nsMj);
            Hsyk().ItemActivated += new EventHandler<QvZ.Sv4>(Content_Shown);
            Hsyk().CanMoveUpChanged += new EventHandler(Content_Loaded);
            Hsyk().CanMoveDownChanged += new EventHandler(Content_ActiveChanged);
            Hsyk().CanRemoveChanged += new EventHandler(Content_Showing);
            Hsyk().CanEditChanged += new EventHandler(Content_NotShowing);
            TextValidating += new EventHandler<tvx.evs>(SsMA);
            // The side column starts hidden.
            Wgh.zgc.First(base.Columns).SetVisible(false);
            BorderFillWidget = wxDc.FxDB.bJku(145828);
            YsMz();
        }

        /// <summary>
        /// Keeps the list as high as the rows plus the header, and the side column as high as the
        /// rows.
        /// </summary>
        private void OnRowsSizeChanged(object sender, EventArgs e)
        {
            MinimumHeight = Hsyk().MinimumHeight + GC4l();
            Ds0X.MinimumHeight = Hsyk().MinimumHeight;
        }

        protected void oshU(object sender, EventArgs e)
        {
            RC4n();
        }

        /// <summary>Runs when the selection asks for the focus; subclasses may do more.</summary>
        protected virtual void RC4n()
        {
            csh2();
        }

        /// <summary>Opens the context menu for a cell; the list itself has none.</summary>
        public virtual void ShowContextMenu(global::Geometry.Vector2D location, GnV.JnP cell)
        {
        }

        /// <summary>
        /// Sorts by one column; Tshr leaves the column's flag inverted, so repeated calls
        /// alternate the order.
        /// </summary>
        public void Sort(int column)
        {
            Tshr(column, Wgh.zgc.uT4I(Columns, column).Descending);
        }

        /// <summary>
        /// Sorts by one column. The column's stored flag becomes the opposite of descending, so the
        /// next call with that flag flips the order; every other column is cleared first.
        /// </summary>
        public void Tshr(int column, bool descending)
        {
            xxCP sortColumn = Wgh.zgc.uT4I(Columns, column);
            foreach (xxCP other in Columns)
            {
                other.Descending = false;
            }
            sortColumn.Descending = !descending;
            Sort(sortColumn.SortComparer);
            // Stored only after the sort, so Sshp can sort again by the same column.
            rsvs = column;
        }

        /// <summary>Whether the rows allow editing the selection (see gs0F).</summary>
        public bool Ks0B()
        {
            return Hsyk().CanEdit;
        }

        /// <summary>Sets the fewest rows the list shows.</summary>
        public void Asyg(int value)
        {
            Hsyk().MinimumItemCount = value;
        }

        /// <summary>
        /// Moves the focus to the rows, unless focus requests are suppressed or the list is
        /// already active.
        /// </summary>
        public void csh2()
        {
            if (Asvv)
            {
                return;
            }
            if (!IsActive)
            {
                Hsyk().Focus();
            }
        }

        /// <summary>Sets whether the cells of one column keep their full text (see msMR).</summary>
        public void fsh5(int index, bool value)
        {
            Columns[index].IsChecked = value;
        }

        public bool FsyE()
        {
            return gridMode;
        }

        /// <summary>Whether the side column (the first grid column) is shown.</summary>
        public bool NsyZ()
        {
            return Wgh.zgc.First(base.Columns).XWjb();
        }

        public bool msyD()
        {
            return cellClicks;
        }

        public bool Jsy8()
        {
            return shiftSelect;
        }

        public bool isyH()
        {
            return italicIsEmpty;
        }

        public bool Vsy2()
        {
            return trailingColumn;
        }

        /// <summary>
        /// Sets whether the columns sort by their text when their header is clicked, for the
        /// columns there are and those a later Header makes (build A: hUXG.TUXY.mUSy).
        /// </summary>
        public void vsy1(bool value)
        {
            if (zs0L == value)
            {
                return;
            }
            zs0L = value;
            if (Columns == null)
            {
                return;
            }
            foreach (xxCP column in Columns)
            {
                column.IsSortable = value;
            }
        }

        public global::Geometry.Vector2D osyp()
        {
            return Hsyk().Isg3();
        }

        public void GsyX(global::Geometry.Vector2D offset)
        {
            Hsyk().fsg1(offset);
        }

        public pxAF.gxAJ Wsye()
        {
            return norratra.HtN.Current.BvNx();
        }

        /// <summary>
        /// The row height: one line of sample text in the list font, measured unwrapped.
        /// </summary>
        public virtual double zC4t()
        {
            global::Quaratia.SizeD size = GnV.JnP.AsDf(wxDc.FxDB.bJku(33518), Wsye(), 10000d, true);
            return size.Height;
        }

        /// <summary>The header row height: 21 in grid mode, 26 otherwise.</summary>
        public virtual double GC4l()
        {
            if (FsyE())
            {
                return 21d;
            }
            return 26d;
        }

        /// <summary>The width new columns start with.</summary>
        public virtual double SC41()
        {
            return 100d;
        }

        /// <summary>The width of the grid lines between columns; 0 paints none.</summary>
        public virtual double XC4G()
        {
            return 0d;
        }

        /// <summary>
        /// The theme colours the empty rows are striped with, in turn (build B: NC9.ACY's list,
        /// the theme's VqD8).
        /// </summary>
        protected virtual List<string> TC4d()
        {
            return norratra.HtN.Current.XvU4;
        }

        /// <summary>The style of selected cells.</summary>
        protected virtual string GC4h()
        {
            return wxDc.FxDB.bJku(32850);
        }

        /// <summary>The style of cells in a partly selected row or column.</summary>
        protected virtual string vC4y()
        {
            return GC4h();
        }

        /// <summary>The style of cells in a fully selected row or column.</summary>
        protected virtual string GC4x()
        {
            return GC4h();
        }

        public partial class UxCo
        {
            /// <summary>The state of the enumeration of the selected ranges (see j0F.6.cs).</summary>
            internal sealed partial class bgl
            {
                private int mhr;
                private ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> mhs;
                private readonly int mht;
                public UxCo mhu;
                private int mhv;

                [System.Diagnostics.DebuggerHidden]
                public bgl(int initialState)
                {
                    mhr = initialState;
                    mht = Environment.CurrentManagedThreadId;
                }

                [System.Diagnostics.DebuggerHidden]
                void IDisposable.Dispose()
                {
                }
            }
        }
    }
}
