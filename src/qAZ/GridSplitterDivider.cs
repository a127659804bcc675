using System;

namespace qAZ
{
    /// <summary>
    /// Divider placed between grid cells; when hidden it takes no space and ignores mouse input,
    /// otherwise it paints a centre line and offers a resize cursor.
    /// </summary>
    public class GridSplitterDivider : FAK.GridDividerBase
    {
        private readonly bool vertical;

        private Quaratia.Platform.DockStyle dockStyle;

        private bool hidden;

        private string displayName;

        public override global::MelsaVan.Models.Grid.GridTrackSize GridSize
        {
            get
            {
                // Size 0 when hidden and 1 when shown, so a hidden divider takes no room in the
                // grid.
                return global::MelsaVan.Models.Grid.GridTrackSize.Fixed(IC2u() ? 0 : 1, double.MinValue);
            }
        }

        public override ValueTuple<gxqi.Qxqy, Quaratia.Platform.DockStyle> OC2Z()
        {
            int num = 2;
            global::Geometry.Vector2D location;
            global::Quaratia.SizeD size;
            if (Vertical)
            {
                // Right-docked dividers get a 24-wide rectangle reaching 22 before the divider;
                // left-docked ones reach 22 past it; undocked ones are 4 wide, centred 2 to either
                // side.
                if (GetDockStyle() == Quaratia.Platform.DockStyle.Right)
                {
                    location = Bounds.Location - new global::Geometry.Vector2D(24 - num, 0.0);
                    size = new global::Quaratia.SizeD(24.0, Bounds.Height);
                }
                else if (GetDockStyle() == Quaratia.Platform.DockStyle.Left)
                {
                    location = Bounds.Location - new global::Geometry.Vector2D(num, 0.0);
                    size = new global::Quaratia.SizeD(24.0, Bounds.Height);
                }
                else
                {
                    location = Bounds.Location - new global::Geometry.Vector2D(num, 0.0);
                    size = new global::Quaratia.SizeD(4.0, Bounds.Height);
                }
            }
            else
            {
                // Horizontal dividers get a 4-high rectangle starting 2 above the divider.
                location = Bounds.Location - new global::Geometry.Vector2D(0.0, num);
                size = new global::Quaratia.SizeD(Bounds.Width, 4.0);
            }
            // The rectangle goes through the parent's transform first, so it is returned in the
            // parent's coordinates.
            return new ValueTuple<gxqi.Qxqy, Quaratia.Platform.DockStyle>(new gxqi.Qxqy(Parent.PointToScreen(location), size), GetDockStyle());
        }

        private bool Vertical => vertical;

        public Quaratia.Platform.DockStyle GetDockStyle()
        {
            return dockStyle;
        }

        public void SetDockStyle(Quaratia.Platform.DockStyle value)
        {
            dockStyle = value;
        }

        public GridSplitterDivider(bool isVertical, bool isVisible = true, Quaratia.Platform.DockStyle dock = Quaratia.Platform.DockStyle.None)
        {
            VxDz.txDm.oWct5B();
            displayName = wxDc.FxDB.bJku(32264);
            vertical = isVertical;
            // The visibility flag is stored inverted as the hidden state; it must be set before
            // sizing below, which reads it.
            wC2I(!isVisible);
            // Only the thickness across the split axis is set: 0 when hidden, 1 when shown.
            if (Vertical)
            {
                Width = (IC2u() ? 0 : 1);
            }
            else
            {
                Height = (IC2u() ? 0 : 1);
            }
            SetDockStyle(dock);
        }

        public sealed override bool IC2u()
        {
            return hidden;
        }

        public sealed override void wC2I(bool value)
        {
            // The cursor is refreshed on every change so a hidden divider never shows a resize
            // cursor.
            hidden = value;
            tCsB(wxDc.FxDB.bJku(32304));
            if (IC2u())
            {
                Cursor = bxT8.rxTa.Default;
            }
            else
            {
                Cursor = (Vertical ? bxT8.rxTa.mWbh() : bxT8.rxTa.uWCL());
            }
        }

        public override string rC29()
        {
            return displayName;
        }

        public override void OnPaint(rvy.pvb e)
        {
            if (IC2u())
            {
                return;
            }
            global::Strokes.StrokePen color = new global::Strokes.StrokePen(BackgroundColor, 1.0);
            Ix7j.jx7C g = e.uvkq();
            if (Vertical)
            {
                double x = global::Shared.Numerics.NumberExtensions.Floor(Width / 2.0);
                g.oCyy(color, x, 0.0, x, Bottom);
            }
            else
            {
                double y = global::Shared.Numerics.NumberExtensions.Floor(Height / 2.0);
                g.oCyy(color, 0.0, y, Right, y);
            }
        }

        public bool HitTest(global::Geometry.Vector2D location)
        {
            if (IC2u())
            {
                return false;
            }
            // The hit area is the bounds scaled by 3, so the 1-pixel line can still be grabbed by
            // the mouse.
            gxqi.Qxqy value = Bounds;
            value = value.Scale(3.0);
            return value.Contains(location);
        }

        public override void qC2J(QvZ.Sv4 e)
        {
            if (IC2u())
            {
                return;
            }
            // On release the cursor goes back to the default and the event is marked handled.
            SetFocused(false);
            AppRuntime.AppHost.Services.MCtb(bxT8.rxTa.Default);
            tn0.Vnt host = Host;
            if (host != null)
            {
                host.msFc();
            }
            e.evkM(true);
        }

        public override void QCMc(QvZ.Sv4 e)
        {
            // A drag only acts for the left button, and only while csoO() holds; that state is set
            // when the press lands on this divider.
            if (IC2u() || e.HvP5() != Quaratia.Platform.AxMouseButtons.Left || !csoO())
            {
                return;
            }

            // Resizing is done by the parent; nothing happens if the parent is not a GridSplitter.
            YAR.GridSplitter r = Parent as YAR.GridSplitter;
            if (r != null)
            {
                r.DragDivider(this, e);
            }
        }
    }
}
