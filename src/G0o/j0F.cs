/*
 * Keeps a header row, and optionally a second row, of column controls in line with a scrolled item
 * list and with the column list. The Header setter rebuilds Columns and both rows from a list of
 * strings, and OshL places one header per column. HsMT carries each width change from a header
 * into its column, the second row and the list, and PsMy routes absolute widths through it. Scroll
 * events realign the rows by the list's negated offset. Sort and Sshp reorder items while keeping
 * the selection.
 */
using System;
using System.Collections.Generic;
namespace G0o
{
    public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
    {
        private void Sort (IComparer<VnM.jni> comparer)
        {
            // A null comparer leaves the order unchanged and skips the update bracket.
            if (comparer == null)
                return;
            this.Hsyk().BeginUpdate();

            // The selection is read before the items are removed and set again after they are
            // re-added, so it comes back even though each item left the list.
            var savedItem = this.Hsyk().SelectedItem;
            var items = Wgh.zgc.ITqD<VnM.jni>(this.Items);
            foreach (var item in items)
                this.Hsyk().RemoveItem(item);
            
           // Items go back in the order this call leaves them, so the list shows the comparer's
           // order.
           Wgh.zgc.iTq9(items, comparer);
            
            foreach (var item in items)
            {
                this.Hsyk().AddItem(item);
            }

            this.Hsyk().SelectedItem = savedItem;
            this.Hsyk().UpdateItems(false, false);
            this.Hsyk().EndUpdate();

        }

        public void Sshp()
        {
            // rsvs must be a valid column index: with rsvs = 2 and Tsyt() = 2, the test 2 < 3
            // returns.
            if (this.rsvs < 0)
                return;
            if (this.Tsyt() < this.rsvs + 1)
                return;
            var column = Wgh.zgc.uT4I(this.Columns, this.rsvs);
			if (!column.IsSortable)
			{
                return;
            }

			// Each call flips the column's direction, so repeated calls alternate between
			// ascending and descending.
			this.Tshr(this.rsvs, !column.Descending);
        }

        private void eshX(object sender, EventArgs e)
        {
            global::Geometry.Vector2D offset = this.Hsyk().Isg3();
            // The rows move opposite to the list offset: an offset of (30, 10) puts the header
            // rows at X = -30 and ls0A at Y = -10.
            double x = -offset.X;
            offset = this.Hsyk().Isg3();
            double y = -offset.Y;

            // Rows are moved and invalidated only when their position actually changes.
            if (this.Gs0U != null && this.Gs0U.X != x)
            {
                this.Gs0U.X = x;
                this.Gs0U.Invalidate(false, false);
            }

            if (this.fC43() && this.Bs0Y.X != x)
            {
                this.Bs0Y.X = x;
                this.Bs0Y.Invalidate(false, false);
            }

            if (NsyZ() && this.ls0A.Y != y)
            {
                this.ls0A.Y = y;
                this.Ds0X.Invalidate(false, false);
            }

            this.Hsyk().Content.Invalidate(false, false);
        }

        private void FshA(object sender, rvy.pvb e)
        {
            if (!FsyE())
            {
                return;
            }

            Ix7j.jx7C point = e.uvkq();
            GnV.JnP lastItem = Wgh.zgc.RTqu<GnV.JnP>(Hsyk().Items);
            // With no last item, zC4t() supplies the row height instead of a parent's height.
            double itemHeight = (lastItem == null) ? zC4t() : lastItem.Parent.Height;
            // The bounds start at the origin and take their size from Hsyk().Tsgl().
            var bounds = new gxqi.Qxqy(global::Geometry.Vector2D.Zero, Hsyk().Tsgl());
            AppRuntime.AppHost.Assets.mvcy(point, bounds, itemHeight, TC4d());
            // The second call runs only for a positive XC4G(), the same value that decides whether
            // zshj is attached.
            if (this.XC4G() > 0.0)
            {
                AppRuntime.AppHost.Assets.tvcT(point, bounds, this.zsy6(), this.XC4G());
            }
        }

        protected void zshj(object sender, rvy.pvb e)
        {
            // zshj is attached only when XC4G() is positive, and this check repeats that rule for
            // any other caller.
            if (XC4G() <= 0d)
            {
                return;
            }

            // The sender's own client rectangle is the bounds here, not the list's.
            AppRuntime.AppHost.Assets.tvcT(e.uvkq(), (sender as GnV.JnP).ClientRectangle, zsy6(), XC4G());
        }


        public IEnumerable<string> Header
        {
            set
            {
                // AsM7(-1, -1) runs only when an earlier header row exists.
                if (Gs0U != null)
                    this.AsM7(-1, -1);
                var headers = Wgh.zgc.ITqD<string>(value);
                // When Vsy2() is true, one extra column titled GsvM is appended after the given
                // headers.
                if (Vsy2())
                    headers.Add(GsvM);
                int count = headers.Count;
                // Every column starts unchecked, at width SC41(), with the sortability held in
                // zs0L.
                List<xxCP> columns = new List<xxCP>(count);
                for (int i = 0; i < count; i++)
                {
                    var column = new xxCP
                    {
                        Width = this.SC41()
                    };
                    column.IsChecked = false;
                    column.ColumnIndex = i;
                    column.IsSortable = this.zs0L;
                    columns.Add(column);
                }

                this.esyw();
                Columns = columns;
                if (Cs06 != null)
                {
                    // The handler comes off the old container before it is disposed and replaced
                    // below.
                    Cs06.KeyPress -= gC4b;
                }

                // Qs0p is built once, in grid cell (0, 0), so its handler is not attached twice on
                // later calls.
                if (Qs0p == null)
                {
                    Qs0p = new Gnl.Unr();
                    Qs0p.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(185188));
                    Qs0p.KeyPress += gC4b;
                    fnN.xn3.TsF3<int>(Qs0p, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, 0);
                    fnN.xn3.TsF3<int>(Qs0p, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 0);
                    AddControl(Qs0p, true);
                }

                Cs06?.Dispose();
                Cs06 = new GnV.JnP();
                Cs06.bs7o(true);
                Cs06.MinimumHeight = GC4l();
                fnN.xn3.TsF3<int>(Cs06, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, 1);
                fnN.xn3.TsF3<int>(Cs06, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 0);
                Cs06.KeyPress += gC4b;
                // The new header row starts at the list's current negated horizontal offset, so a
                // rebuild keeps it in line with a scrolled list.
                Gs0U = new VnM.jni(true, 0d, true, null);
                Gs0U.Vertical = false;
                Gs0U.Height = GC4l();
                global::Geometry.Vector2D offset = Hsyk().Isg3();
                Gs0U.X = -offset.X;
				Gs0U.zsCZ(this.XC4G());
                if (this.XC4G() > 0.0)
				{
					this.Gs0U.KeyPress += this.zshj;
				}
                Cs06.AddControl(Gs0U, true);
                if (fC43())
                {
                    mshz();
                }

                int lastIndex = headers.Count - 1;
                for (int i = 0; i < headers.Count; i++)
                {
                    string header = headers[i];
                    // Only the appended GsvM column is flagged as last, and only when Vsy2() is
                    // true.
                    OshL(i, header, Vsy2() && i == lastIndex);
                }

                // The control and the list both take the header row's minimum width, so the list
                // is never narrower than its headers.
                this.MinimumWidth = Gs0U.MinimumWidth;
                Hsyk().MinimumWidth = Gs0U.MinimumWidth;
                AddControl(Cs06, true);
            }
        }

        protected void OshL (int index, string header, bool isLast)
        {
            var item = Columns[index];
            var headerItem = eC4c(header, item.Width, index, this, FsyE());
            if (fC43())
            {
                // Inserting at the same index keeps second-row cells in line with their headers.
                Bs0Y.InsertControl(index, xC4m(item.Width, index), true);
            }

            if (isLast)
            {
                headerItem.Font = headerItem.Font.gm5Q();
                (headerItem as Q0N.D03).DC1N(false);
            }

            RsMP(headerItem);
            Gs0U.InsertControl(index, headerItem, true);
            Wgh.zgc.uT4I(Columns, index).Header = headerItem;
        }

        
        /// <summary>
        /// Builds row 1 of the grid: a spacer in column 0 and a disposed and replaced container in
        /// column 1. Its row is set up like the header row, with the same height, offset and XC4G()
        /// handling.
        /// </summary>
        private void mshz()
        {
            var spacer = new GnV.JnP();
            spacer.KeyPress += IC48;
            fnN.xn3.TsF3<int>(spacer, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, 0);
            fnN.xn3.TsF3<int>(spacer, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 1);
            AddControl(spacer, true);
            Us0r?.Dispose();
            Us0r = new GnV.JnP();
            Us0r.bs7o(true);
            Us0r.MinimumHeight = GC4l();
            Us0r.KeyPress += IC48;
            fnN.xn3.TsF3<int>(Us0r, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, 1);
            fnN.xn3.TsF3<int>(Us0r, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 1);
            Bs0Y = new VnM.jni(true, 0d, true, null);
            Bs0Y.Vertical = false;
            Bs0Y.Height = GC4l();
            global::Geometry.Vector2D offset = Hsyk().Isg3();
            Bs0Y.X = -offset.X;
			Bs0Y.zsCZ(this.XC4G());
            if (XC4G() > 0.0)
			{
				Bs0Y.KeyPress += zshj;
            }

            Us0r.AddControl(Bs0Y, true);
            AddControl(Us0r, true);
        }

        protected void RsMw (EventHandler handler)
        {
            // Only children of type j0Y are visited, and each gets TC1Z with the handler.
            foreach (var item in Wgh.zgc.dTqw<j0Y>(this.Gs0U))
            {
                (item as Q0N.D03).TC1Z(handler);
            }
        }

        protected void NsMt(EventHandler handler, int index)
        {
            (Gs0U.GetControl(index) as Q0N.D03).TC1Z(handler);
        }

        protected void lsMh(EventHandler handler)
        {
            // Visits the same j0Y children as RsMw but calls rC1u.
            foreach (var item in Wgh.zgc.dTqw<j0Y>(this.Gs0U))
            {
                (item as Q0N.D03).rC1u(handler);
            }
        }

        protected void vsMM(EventHandler handler, int index)
        {
            (Gs0U.GetControl(index) as Q0N.D03).rC1u(handler);
        }

        public void PsMy(IEnumerable<double> widths)
        {
            int index = 0;
            foreach (double width in widths)
            {
                // A width of -1.0 leaves that column unchanged. An index still counts it, so later
                // widths keep their positions.
                if (width != -1.0)
                {
                    // Widths are absolute: 120 for a header now 100 wide gives a delta of 20.
                    double deltaWidth = width - Gs0U.GetControl(index).Width;
                    HsMT(index, deltaWidth, false);
                }

                index++;
            }
        }

        public void HsMT(int index, double deltaWidth, bool headerAlreadyResized)
        {
            // A zero delta returns before anything is invalidated.
            if (deltaWidth == 0.0)
                return;
            // Callers whose header control was already resized pass true, so the header and column
            // width are not grown twice.
            if (!headerAlreadyResized)
            {
                GnV.JnP headerItem = Gs0U.GetControl(index);
                headerItem.MinimumWidth = headerItem.MinimumWidth + deltaWidth;
                Wgh.zgc.uT4I(Columns, index).Width += deltaWidth;
            }

            if (fC43())
            {
                GnV.JnP subHeaderItem = Bs0Y.GetControl(index);
                subHeaderItem.MinimumWidth = subHeaderItem.MinimumWidth + deltaWidth;
            }

            this.MinimumWidth = Gs0U.MinimumWidth;
            // A change to the appended GsvM column, the last control when Vsy2() is true, leaves
            // the list and its parent widths alone.
            if (!(Vsy2() && index == Gs0U.GetControlCount() - 1))
            {
                if (Vsy2())
                {
                    GnV.JnP row = Hsyk().Parent;
                    row.MinimumWidth = row.MinimumWidth + deltaWidth;
                }

                QOo.LOY list = Hsyk();
                double height = Hsyk().Height;
                list.MinimumHeight = height + Hsyk().Margin.Height;
                // The two steps add deltaWidth in total, so with a delta of 20 the minimum width
                // grows by 20.
                list.MinimumWidth = list.MinimumWidth + (deltaWidth - 1.0);
                list.MinimumWidth = list.MinimumWidth + 1.0;
                // The list width is set to its new minimum width, so it takes up the change at
                // once.
                Hsyk().Width = Hsyk().MinimumWidth;
            }

            Invalidate(false, false);
            HsMH();
        }

        protected internal override void OnKeyStroke(Cvq.gv7 a)
        {
            if (FsyE())
            {
                psM0(a);
            }

            // When rvPx() is true, the base handler is skipped.
            if (a.rvPx())
            {
                return;
            }

            base.OnKeyStroke(a);
        }

        
    }
}
