using System;

namespace YAR
{
    /// <summary>
    /// Grid of cells with dividers between them; it sends divider hits and drags to the right
    /// divider and resizes the cells next to it.
    /// </summary>
    public class GridSplitter : fAW.TAe<qAZ.GridSplitterDivider>
    {
        private bool cursorOverridden;

        public GridSplitter(bool isVertical) : base(isVertical)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Both factories make dividers that start hidden, run across this splitter's axis and have
        /// no dock.
        /// </summary>
        public override UAM.sAi aC2f()
        {
            return new qAZ.GridSplitterDivider(!Vertical, false, Quaratia.Platform.DockStyle.None);
        }

        public override UAM.sAi KC2L()
        {
            return new qAZ.GridSplitterDivider(!Vertical, false, Quaratia.Platform.DockStyle.None);
        }

        public void AddCell(global::MelsaVan.Models.Grid.GridTrackSize gridSize, GnV.JnP target, Quaratia.Platform.DockStyle dockStyle = Quaratia.Platform.DockStyle.None)
        {
            // Inserts before the last entry, so new cells stay ahead of whatever sits at the end.
            InsertCell(Wgh.zgc.Count(this) - 1, gridSize, target, dockStyle);
        }

        public void InsertCell(int index, global::MelsaVan.Models.Grid.GridTrackSize gridSize, GnV.JnP target, Quaratia.Platform.DockStyle dockStyle = Quaratia.Platform.DockStyle.None)
        {
            // Each inserted cell gets a visible divider carrying the given dock style.
            eov(index, gridSize, target, new qAZ.GridSplitterDivider(!Vertical, true, dockStyle), true);
        }

        public override void uC2K(QvZ.Sv4 e)
        {
            foreach (qAZ.GridSplitterDivider cell in Wgh.zgc.ATu5<qAZ.GridSplitterDivider>(rs7e()))
            {
                if (!cell.HitTest(e.Location))
                {
                    continue;
                }

                if (!cell.IC2u())
                {
                    cell.SetFocused(true);
                    AppRuntime.AppHost.Services.pCtH(cell.Cursor, false);
                    e.evkM(true);
                    return;
                }
            }
            base.uC2K(e);
        }

        public override void QCMc(QvZ.Sv4 e)
        {
            foreach (qAZ.GridSplitterDivider item in Wgh.zgc.ATu5<qAZ.GridSplitterDivider>(rs7e()))
            {
                if (item.HitTest(e.Location) && !item.IC2u())
                {
                    AppRuntime.AppHost.Services.ActivateForm(item.Cursor);
                    // Tracked so the host cursor is put back only once, after the pointer leaves
                    // every divider.
                    cursorOverridden = true;
                    e.evkM(true);
                    return;
                }
            }

            if (cursorOverridden)
            {
                Host.BsFS();
                cursorOverridden = false;
            }
            base.QCMc(e);
        }

        public virtual void OnSplit(e0V.k0l<GnV.JnP>.zxCr left, e0V.k0l<GnV.JnP>.zxCr right)
        {
        }

        public void DragDivider(object originalSender, QvZ.Sv4 e)
        {
            qAZ.GridSplitterDivider divider = (qAZ.GridSplitterDivider)originalSender;
            global::Geometry.Vector2D vxqL = divider.PointToHost(e.Location, true);
            global::Geometry.Vector2D p = PointToHost(divider.Location, true);
            double num = (!Vertical) ? (vxqL.X - p.X) : (vxqL.Y - p.Y);
            int num2 = fnN.xn3.AsF1<int>(divider, Nom());
            e0V.k0l<GnV.JnP>.zxCr zxCr;
            e0V.k0l<GnV.JnP>.zxCr zxCr2;
            // Left dock pairs the cell just before the divider with the first cell of the given
            // kind after it; right dock does the reverse; with no dock, both sides search outward
            // for that kind.
            switch (divider.GetDockStyle())
            {
                case Quaratia.Platform.DockStyle.Left:
                    zxCr = WoB()[num2 - 1];
                    zxCr2 = Wgh.zgc.dTqq<e0V.k0l<GnV.JnP>.zxCr>(Wgh.zgc.fTqz<e0V.k0l<GnV.JnP>.zxCr>(WoB(), num2 + 1), cell => cell.XWjb());
                    break;
                case Quaratia.Platform.DockStyle.Right:
                    zxCr = Wgh.zgc.STqQ<e0V.k0l<GnV.JnP>.zxCr>(Wgh.zgc.YT4w<e0V.k0l<GnV.JnP>.zxCr>(WoB(), num2), cell => cell.XWjb());
                    zxCr2 = WoB()[num2 + 1];
                    break;
                default:
                    zxCr = Wgh.zgc.STqQ<e0V.k0l<GnV.JnP>.zxCr>(Wgh.zgc.YT4w<e0V.k0l<GnV.JnP>.zxCr>(WoB(), num2), cell => cell.XWjb());
                    zxCr2 = Wgh.zgc.dTqq<e0V.k0l<GnV.JnP>.zxCr>(Wgh.zgc.fTqz<e0V.k0l<GnV.JnP>.zxCr>(WoB(), num2 + 1), cell => cell.XWjb());
                    break;
            }

            if (zxCr == null || zxCr2 == null)
            {
                return;
            }

            // Both cells are proportional. The change is clamped first to the left cell's limits,
            // then to the right cell's. If the right cell's clamp pushes the left cell out of
            // range, the drag is dropped.
            if (zxCr.XWjb() && zxCr2.XWjb())
            {
                double num4 = zxCr.Size;
                double num3 = num4 + num;
                if (!zxCr.BWjg(num3))
                {
                    num3 = global::Shared.Numerics.NumberExtensions.Clamp(num3, zxCr.SWj2(), zxCr.mWjF());
                    num = num3 - zxCr.Size;
                }
                double num5 = zxCr2.Size;
                double num6 = num5 - num;
                if (!zxCr2.BWjg(num6))
                {
                    num6 = global::Shared.Numerics.NumberExtensions.Clamp(num6, zxCr2.SWj2(), zxCr2.mWjF());
                    num = zxCr2.Size - num6;
                    num3 = num4 + num;
                    if (!zxCr.BWjg(num3))
                    {
                        return;
                    }
                }
                using (BeginUpdateScope(true))
                {
                    double num7 = zxCr.GridSize.Size;
                    double num8 = zxCr2.GridSize.Size;
                    // Each weight scales with its pixel size: 100 px at weight 2 growing to 150 px
                    // gives weight 3.
                    double num9 = num3 / num4 * num7;
                    double num10 = num6 / num5 * num8;
                    zxCr.GridSize = global::MelsaVan.Models.Grid.GridTrackSize.Proportional(num9, zxCr.SWj2(), zxCr.mWjF());
                    zxCr2.GridSize = global::MelsaVan.Models.Grid.GridTrackSize.Proportional(num10, zxCr2.SWj2(), zxCr2.mWjF());
                }
            }
            else if (zxCr.jWj8())
            {
                double num11 = zxCr.Size + num;
                // Snaps to a preferred width of 260 within 8 px, so 254 becomes 260.
                if (Math.Abs(num11 - 260.0) < 8.0)
                {
                    num11 = 260.0;
                }
                if (!zxCr.BWjg(num11))
                {
                    num11 = global::Shared.Numerics.NumberExtensions.Clamp(num11, zxCr.SWj2(), zxCr.mWjF());
                    num = num11 - zxCr.Size;
                }
                // The other cell must fit the leftover size, or the drag is dropped; only the
                // fixed cell's size is set.
                if (!zxCr2.BWjg(zxCr2.Size - num))
                {
                    return;
                }
                using (BeginUpdateScope(true))
                {
                    zxCr.GridSize = global::MelsaVan.Models.Grid.GridTrackSize.Fixed(num11, zxCr.SWj2());
                }
            }
            else if (zxCr2.jWj8())
            {
                double num12 = zxCr2.Size - num;
                if (Math.Abs(num12 - 260.0) < 8.0)
                {
                    num12 = 260.0;
                }
                if (!zxCr2.BWjg(num12))
                {
                    num12 = global::Shared.Numerics.NumberExtensions.Clamp(num12, zxCr2.SWj2(), zxCr2.mWjF());
                    num = zxCr2.Size - num12;
                }
                if (!zxCr.BWjg(zxCr.Size + num))
                {
                    return;
                }
                using (BeginUpdateScope(true))
                {
                    zxCr2.GridSize = global::MelsaVan.Models.Grid.GridTrackSize.Fixed(num12, zxCr2.SWj2());
                }
            }

            // Also runs when neither cell was resized.
            OnSplit(zxCr, zxCr2);
        }
    }
}
