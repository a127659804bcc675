using System;
using System.Collections.Generic;

namespace GradientEditing {
    public partial class GradientEditor : global::MelsaVan.Models.Grid.GridTrackSizeList {
        private List<QxQ9.WxQE> stops = new List<QxQ9.WxQE>();
        private List<StopHandle> stopButtons = new List<StopHandle>();
        private StopHandle selectedButton;
        private static readonly bxT8.rxTa AddCursor = bxT8.rxTa.Add;
        private static readonly bxT8.rxTa RemoveCursor = bxT8.rxTa.Remove;
        private Gnl.Unr gradientBar;
        private Eff.wfO rotateButton;
        internal nxqb.IPointQuad TargetBounds;
        private readonly t78.U7a owner;
        private global::Geometry.Vector2D[] points;
        private double radiusRatio = double.NaN;

        public GradientEditor(t78.U7a owner) {
            this.owner = owner;
            InitializeLayout();
            InitializeStops();
        }

        private void InitializeLayout() {
            Size = new global::Quaratia.SizeD(199d, 14d);
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            cshi(6d);
            gradientBar = new Gnl.Unr();
            Eff.wfO button = new Eff.wfO();
            button.Image = uvO.Hv0.rotate;
            global::Quaratia.SizeD buttonSize = new global::Quaratia.SizeD(14d, 14d);
            Size = buttonSize;
            button.MinimumSize = buttonSize;
            button.esGr(false);
            button.vsGA(false);
            button.Margin = new global::Quaratia.RectD(0d, 0d, 4d, 0d);
            rotateButton = button;
            rotateButton.osDP(new EventHandler<C20.a2t>(RotateButton_Click));
            AddControls(new GnV.JnP[] { gradientBar, rotateButton });
        }

        private void RotateButton_Click(object sender, C20.a2t e) {
            // Turns the gradient axis a quarter turn about its midpoint while keeping its center
            // and length. For example, points (0,0) and (10,0) give center (5,0) and half axis
            // (5,0), so the ends become (5,-5) and (5,5) in an order set by Perpendicular(true).
            // Both points[0] and points[1] must already exist.
            global::Geometry.Vector2D center = (points[0] + points[1]) * 0.5;
            global::Geometry.Vector2D halfAxis = center - points[0];
            global::Geometry.Vector2D rotated = halfAxis.Perpendicular(true);
            points[0] = center - rotated;
            points[1] = center + rotated;
            // The owner receives a linear gradient rebuilt from the rotated points and the current
            // stops. Only the first two points feed it.
            owner.tpT(LinearGradient);
            owner.EpM();
        }

        private void InitializeStops() {
            // Creates two real stops, at offsets 1 and 0, through AddStop so that each one gets a
            // handle. The second call leaves the offset-0 handle selected.
            AddStop(1d, nxAg.NxAU.Black);
            AddStop(0d, nxAg.NxAU.gmHA());
            // The two sentinels are added straight to the list with no handle. SortStops then
            // moves them to the ends and copies the colors of their neighbours onto them.
            stops.Add(new QxQ9.WxQE(-0.1, nxAg.NxAU.gmHA()));
            stops.Add(new QxQ9.WxQE(1.1, nxAg.NxAU.Black));
            SortStops();
            gradientBar.KeyPress += new EventHandler<rvy.pvb>(GradientBar_Paint);
            gradientBar.osDP(new EventHandler<C20.a2t>(GradientBar_MouseDown));
        }

        public IEnumerable<QxQ9.WxQE> Stops {
            get {
                // Index 0 and the last index are skipped because they hold the sentinels. Each
                // yielded item is the ImAK result with its umAQ value clamped to [0, 1], so 1.05
                // is yielded as 1. The clamp is applied to that result, not to stops[i] by name.
                for (int i = 1; i < stops.Count - 1; i++) {
                    QxQ9.WxQE stop = stops[i].ImAK();
                    if (stop.umAQ() < 0d) {
                        stop.QmAG(0d);
                    } else if (stop.umAQ() > 1d) {
                        stop.QmAG(1d);
                    }
                    yield return stop;
                }
            }
            set {
                // Rebuilds everything from value: the sentinels, the sorted real stops and a fresh
                // handle for each one. The selection is cleared first so that the old handle's
                // Selected flag is reset through SelectedButton.
                stops.Clear();
                stopButtons.Clear();
                SelectedButton = null;
                stops.Add(new QxQ9.WxQE(-0.1, nxAg.NxAU.gmHA()));
                foreach (QxQ9.WxQE stop in value) {
                    stops.Add(stop.ImAK());
                }
                stops.Add(new QxQ9.WxQE(1.1, nxAg.NxAU.Black));
                SortStops();
                // Handles are made only for indices 1 to Count - 2 and only after sorting, so at
                // this point stopButtons follows offset order.
                gradientBar.ClearControls();
                for (int i = 1; i < stops.Count - 1; i++) {
                    StopHandle button = new StopHandle(this, stops[i]);
                    gradientBar.AddControl(button, true);
                    stopButtons.Add(button);
                    button.LocationChanged += new EventHandler(StopHandle_Changed);
                }
                stops[0].QmAG(-0.1);
                stops[stops.Count - 1].QmAG(1.1);
                InvalidateBar();
            }
        }

        private void InvalidateBar() {
            gradientBar.Invalidate(false, false);
        }

        internal QxQ9.WxQE GetLastStop() {
            // Returns null when stops is null or PTqx reports false. Otherwise it returns the
            // final entry, which after SortStops is the 1.1 sentinel rather than a real stop.
            if (stops == null || !Wgh.zgc.PTqx<QxQ9.WxQE>(stops)) {
                return null;
            }
            return Wgh.zgc.Last<QxQ9.WxQE>((IList<QxQ9.WxQE>)stops);
        }

        internal void SetRotateButtonHidden(bool hidden) {
            rotateButton.SetActive(!hidden);
        }

        public global::Geometry.Vector2D[] Points {
            get {
                return points;
            }
            set {
                points = Wgh.zgc.vTqL<global::Geometry.Vector2D>(value);
            }
        }

        public int SelectedIndex {
            get {
                StopHandle button = SelectedButton;
                // Subtracts 1 to skip the leading sentinel, so the lowest real stop reports 0.
                // With nothing selected, IndexOf(null) gives -1 for a list without null entries,
                // and the result is -2.
                return stops.IndexOf(button != null ? button.Stop : null) - 1;
            }
            set {
                // A value in the range of stopButtons is read as a sorted position: stops[value +
                // 1] is taken, and then its handle is found by reference. Any out-of-range value
                // clears the selection.
                if (value >= 0 && value < stopButtons.Count) {
                    QxQ9.WxQE stop = stops[value + 1];
                    SelectedButton = FindButton(stop);
                } else {
                    SelectedButton = null;
                }
                Invalidate(true, false);
            }
        }

        private StopHandle FindButton(QxQ9.WxQE stop) {
            // Matches on reference equality with Stop. A stop whose handle was given a detached
            // Stop therefore finds no handle and yields whatever dTqq returns for no match.
            return Wgh.zgc.dTqq<StopHandle>(stopButtons, button => button.Stop == stop);
        }

        internal QxQ9.WxQE SelectedStop {
            get {
                StopHandle button = SelectedButton;
                if (button == null) {
                    return null;
                }
                return button.Stop;
            }
        }

        private StopHandle SelectedButton {
            get {
                return selectedButton;
            }
            set {
                // The early return skips the deselect and reselect steps. Otherwise the old handle
                // is turned off before the field changes, and the new one is turned on after it.
                if (selectedButton == value) {
                    return;
                }
                SetSelectedState(false);
                selectedButton = value;
                SetSelectedState(true);
            }
        }

        private void SetSelectedState(bool selected) {
            if (selectedButton != null) {
                selectedButton.Selected = selected;
            }
        }

        public void UpdateFocusPoint(bool refresh, bool measureRatio) {
            if (TargetBounds == null) {
                return;
            }
            // In measuring mode, every point is mapped through TargetBounds' transform and
            // radiusRatio is stored as |p2 - p0| / |p1 - p0|. For example, a third point 30 units
            // from p0 with an axis 60 units long gives 0.5. This mode needs points to hold at
            // least three entries.
            if (measureRatio) {
                global::Geometry.AffineTransform matrix = TargetBounds.RChr();
                global::Geometry.Vector2D[] transformed = Wgh.zgc.vTqL<global::Geometry.Vector2D>(Wgh.zgc.Select<global::Geometry.Vector2D, global::Geometry.Vector2D>((IEnumerable<global::Geometry.Vector2D>)points, point => matrix * point));
                global::Geometry.Vector2D radius = transformed[2] - transformed[0];
                double radiusLength = radius.Length();
                global::Geometry.Vector2D axis = transformed[1] - transformed[0];
                radiusRatio = radiusLength / axis.Length();
                return;
            }
            if (points == null || points.Length < 2) {
                return;
            }
            // A ratio that was never measured (NaN) or that is near zero (tolerance 1e-05) falls
            // back to 1. This keeps the rebuilt third point from collapsing onto p0.
            if (global::Shared.Numerics.NumberExtensions.IsNaN(radiusRatio) || global::Shared.Numerics.NumberExtensions.IsZero(radiusRatio, 1e-05)) {
                radiusRatio = 1d;
            }
            global::Geometry.AffineTransform transform = TargetBounds.RChr();
            global::Geometry.Vector2D[] mapped = Wgh.zgc.vTqL<global::Geometry.Vector2D>(Wgh.zgc.Select<global::Geometry.Vector2D, global::Geometry.Vector2D>((IEnumerable<global::Geometry.Vector2D>)points, point => transform * point));
            global::Geometry.Vector2D mappedAxis = mapped[1] - mapped[0];
            // Rebuilds the third point in mapped space as p0 plus the axis's perpendicular scaled
            // by radiusRatio. It is then mapped back with the inverse transform. The first two
            // points are kept unchanged, and the array always ends with three entries.
            global::Geometry.Vector2D offsetVector = mappedAxis.Perpendicular(true) * radiusRatio;
            global::Geometry.Vector2D focus = transform.Invert() * (mapped[0] + offsetVector);
            points = new global::Geometry.Vector2D[] { points[0], points[1], focus };
        }

        public Gx7D.LinearGradient LinearGradient {
            get {
                // Two or three points are accepted, since three is what UpdateFocusPoint produces.
                // A null array or any other count is replaced by the linear defaults, and only the
                // first two points are passed on.
                if (points == null
                    || (Wgh.zgc.Count<global::Geometry.Vector2D>((ICollection<global::Geometry.Vector2D>)points) != 2
                        && Wgh.zgc.Count<global::Geometry.Vector2D>((ICollection<global::Geometry.Vector2D>)points) != 3)) {
                    points = Wgh.zgc.vTqL<global::Geometry.Vector2D>(Gx7D.LinearGradient.DefaultPoints);
                }
                Gx7D.LinearGradient gradient = new Gx7D.LinearGradient(new global::Geometry.Vector2D[] { points[0], points[1] });
                gradient.cmAO(new List<QxQ9.WxQE>(Stops));
                return gradient;
            }
        }

        public Jx7p.ThreePointGradient RadialGradient {
            get {
                // Needs exactly three points. A two-point linear set is therefore replaced by the
                // three-point defaults before the gradient is built.
                if (points == null || Wgh.zgc.Count<global::Geometry.Vector2D>((ICollection<global::Geometry.Vector2D>)points) != 3) {
                    points = Wgh.zgc.vTqL<global::Geometry.Vector2D>(Jx7p.ThreePointGradient.DefaultPoints);
                }
                Jx7p.ThreePointGradient gradient = new Jx7p.ThreePointGradient(points);
                gradient.cmAO(new List<QxQ9.WxQE>(Stops));
                return gradient;
            }
        }

        private bool CanRemoveStop {
            get {
                // More than four entries means two sentinels plus at least three real stops. A
                // removal allowed by this check therefore always leaves at least two real stops.
                return stops.Count > 4;
            }
        }

        public bool RemoveSelectedStop() {
            StopHandle button = SelectedButton;
            if (!CanRemoveStop || button == null) {
                return false;
            }
            // The handle takes the ImAK result as its Stop and is flagged Removed before cC2p is
            // called on it. The original stop leaves the list, and the selection moves to a
            // remaining stop at or below the removed offset.
            QxQ9.WxQE removed = button.Stop.ImAK();
            stops.Remove(button.Stop);
            button.Stop = removed;
            button.Removed = true;
            gradientBar.cC2p(button);
            SelectStopAtOrBefore(removed.umAQ());
            InvalidateBar();
            Invalidate(false, false);
            return true;
        }

        private void SelectStopAtOrBefore(double offset) {
            SortStops();
            // Sorts first, then takes the last stop whose value lies in [0, offset]; the lower
            // sentinel at -0.1 is excluded by the >= 0 test. With no candidate, stops[1], the
            // lowest real stop, is used. For example, with real stops at 0.2, 0.5 and 0.8, an
            // offset of 0.6 picks 0.5 and an offset of 0.1 picks 0.2.
            List<QxQ9.WxQE> candidates = Wgh.zgc.ITqD<QxQ9.WxQE>(Wgh.zgc.bTuF<QxQ9.WxQE>(stops, stop => stop.umAQ() >= 0d && stop.umAQ() <= offset));
            QxQ9.WxQE target;
            if (Wgh.zgc.Count<QxQ9.WxQE>((ICollection<QxQ9.WxQE>)candidates) > 0) {
                target = Wgh.zgc.Last<QxQ9.WxQE>((IList<QxQ9.WxQE>)candidates);
            } else {
                target = stops[1];
            }
            SelectedButton = FindButton(target);
            owner.eph(true);
        }

        public void SetSelectedStopColor(nxAg.NxAU color, bool commit) {
            StopHandle button = SelectedButton;
            if (button == null) {
                // With no selection, the color goes to the handle with the lowest offset.
                button = FindLeftmostButton();
            }
            button.Stop.Color = color;
            // Recopies the outermost real colors onto the sentinels so that the ends of the list
            // match the new color.
            SyncEdgeColors();
            button.Invalidate(false, false);
            InvalidateBar();
        }

        private void SyncEdgeColors() {
            // Assumes both sentinels and at least one real stop are present. SortStops only calls
            // it once the count reaches 4.
            stops[0].Color = stops[1].Color;
            stops[stops.Count - 1].Color = stops[stops.Count - 2].Color;
        }

        private StopHandle FindLeftmostButton() {
            StopHandle leftmost = null;
            foreach (StopHandle button in stopButtons) {
                // Uses a strict comparison, so among handles with equal offsets the one earlier in
                // stopButtons is kept.
                if (leftmost == null || leftmost.Stop.umAQ() > button.Stop.umAQ()) {
                    leftmost = button;
                }
            }
            return leftmost;
        }

        private void AddStop(double offset, nxAg.NxAU color) {
            QxQ9.WxQE stop = new QxQ9.WxQE(offset, color);
            stops.Add(stop);
            SortStops();
            // The new handle is selected at once, which deselects the previous one. It is added to
            // the bar and to stopButtons, and its LocationChanged event is wired to
            // StopHandle_Changed.
            SelectedButton = new StopHandle(this, stop);
            gradientBar.AddControl(SelectedButton, true);
            stopButtons.Add(SelectedButton);
            SelectedButton.LocationChanged += new EventHandler(StopHandle_Changed);
            InvalidateBar();
            owner.eph(true);
        }

        private void RemoveStop(StopHandle button) {
            // Returns early only when removal is not allowed and the stop is still in stops. A
            // stop that was already detached by dragging out passes this check, and its handle is
            // taken off the bar and out of stopButtons.
            if (!CanRemoveStop && stops.Contains(button.Stop)) {
                return;
            }
            stops.Remove(button.Stop);
            gradientBar.cC2p(button);
            stopButtons.Remove(button);
            Host.BsFS();
            Host.QCE2();
            SortStops();
            // button.Stop still carries the removed stop's offset, so the selection moves to the
            // nearest remaining stop at or below it.
            SelectStopAtOrBefore(button.Stop.umAQ());
            InvalidateBar();
        }

        private void StopHandle_Changed(object sender, EventArgs e) {
            owner.ipy(true);
        }

        private void GradientBar_MouseDown(object sender, C20.a2t e) {
            if (e.lvgI() != Quaratia.Platform.AxMouseButtons.Left) {
                return;
            }
            global::Geometry.Vector2D location = e.yvgG();
            // Converts the click's x to an offset with the same mapping the handles use, clamped
            // to [0, 1]. The new stop takes the color already shown at that point.
            double offset = global::Shared.Numerics.NumberExtensions.Clamp(StopHandle.OffsetFromPosition(location.X, gradientBar.Width), 0d, 1d);
            nxAg.NxAU color = ColorAt(offset);
            AddStop(offset, color);
            SortStops();
        }

        private nxAg.NxAU ColorAt(double offset) {
            // Works on the clamped real stops from Stops, in sorted order. An offset below the
            // first stop or above the last one takes that stop's color unchanged.
            List<QxQ9.WxQE> list = Wgh.zgc.ITqD<QxQ9.WxQE>(Stops);
            QxQ9.WxQE before = list[0];
            if (offset < before.umAQ()) {
                return before.Color;
            }
            QxQ9.WxQE after = list[list.Count - 1];
            if (offset > after.umAQ()) {
                return after.Color;
            }
            foreach (QxQ9.WxQE stop in list) {
                if (stop.umAQ() < offset) {
                    before = stop;
                } else if (stop.umAQ() == offset) {
                    return stop.Color;
                } else {
                    after = stop;
                    break;
                }
            }
            nxAg.NxAU startColor = before.Color;
            nxAg.NxAU endColor = after.Color;
            double start = before.umAQ();
            double end = after.umAQ();
            double span = end - start;
            // Linear weights that sum to 1. For example, with before at 0.2 and after at 0.6, an
            // offset of 0.3 gives a span of 0.4, a startWeight of 0.75 and an endWeight of 0.25.
            // Reds of 100 and 200 then blend to 125.
            double startWeight = (span - (offset - start)) / span;
            double endWeight = (span - (end - offset)) / span;
            double red = startColor.R * startWeight + endColor.R * endWeight;
            double green = startColor.OmoQ() * startWeight + endColor.OmoQ() * endWeight;
            double blue = startColor.B * startWeight + endColor.B * endWeight;
            // Each channel is truncated toward zero by the int cast, not rounded.
            return nxAg.NxAU.zm78((int)(startColor.A * startWeight + endColor.A * endWeight), (int)red, (int)green, (int)blue);
        }

        private void SortStops() {
            // Reassigns stops to a new list ordered by the umAQ value. Edge colors are synced only
            // at four or more entries: two sentinels plus two real stops.
            stops = Wgh.zgc.ITqD<QxQ9.WxQE>(Wgh.zgc.XTqv<QxQ9.WxQE, double>(stops, stop => stop.umAQ()));
            if (stops.Count >= 4) {
                SyncEdgeColors();
            }
        }

        private void GradientBar_Paint(object sender, rvy.pvb e) {
            Ix7j.jx7C graphics = e.uvkq();
            gxqi.Qxqy bounds = gradientBar.ClientRectangle;
            rxAc.PathData border = new rxAc.PathData(1d, Quaratia.Platform.BoxModel.BorderBox);
            border.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2d, Quaratia.Platform.Position.All);
            nxAg.NxAU background = nxAg.NxAU.kmFW();
            yxAb.GxAR backgroundBrush = background.Pm7S();
            // Fills the rounded border (radius 2) twice, first with the background brush and then
            // with a gradient built from Stops, so the sentinels never reach the brush.
            gxAW.VxAD gradientBrush = new gxAW.VxAD((nxqb.IPointQuad)bounds, 0d, Wgh.zgc.vTqL<QxQ9.WxQE>(Stops));
            graphics.gCy3(backgroundBrush, border);
            graphics.gCy3(gradientBrush, border);
        }

        private partial class StopHandle : Gnl.Unr {
            /// <summary>
            /// Replaced by a detached ImAK result when the handle is dragged off the bar.
            /// FindButton and the editor's list checks compare it by reference.
            /// </summary>
            public QxQ9.WxQE Stop;
            private readonly GradientEditor editor;
            private bool selected;
            public bool Removed;
            /// <summary>
            /// Set while the pointer is more than 10 pixels outside the handle during a drag. On
            /// release it leads to RemoveStop.
            /// </summary>
            private bool draggedOut;

            public StopHandle(GradientEditor editor, QxQ9.WxQE stop) {
                this.editor = editor;
                Stop = stop;
                Size = new global::Quaratia.SizeD(15d, 15d);
            }

            public bool Selected {
                private get {
                    return selected;
                }
                set {
                    if (selected != value) {
                        selected = value;
                        Invalidate(false, false);
                    }
                }
            }

            public override void OnGotFocus(EventArgs e) {
                base.OnGotFocus(e);
                // Giving a handle focus makes it the editor's selection, so a click both focuses
                // and selects.
                editor.SelectedButton = this;
                editor.owner.eph(true);
            }

            protected override void BCsl(EventArgs e) {
                // Only when a parent exists: the handle is placed and then kept in place whenever
                // the parent resizes or changes visibility.
                if (Parent != null) {
                    UpdatePosition();
                    Parent.Resize += new EventHandler<Uvp.DvW>(Parent_Changed);
                    Parent.VisibleChanged += new EventHandler(Parent_Changed);
                }
            }

            private void Parent_Changed(object sender, EventArgs e) {
                UpdatePosition();
            }

            private void UpdatePosition() {
                double barWidth = editor.gradientBar.Width;
                // The 15-pixel handle width is taken off the travel. Offset 0 sits at the left
                // edge and offset 1 sits flush right; for example, a bar 215 wide at offset 0.5
                // gives x = 100.
                Location = new global::Geometry.Vector2D((barWidth - 15d) * Stop.umAQ(), 0d);
            }

            public override void lCMn(QvZ.Sv4 e) {
                Focus();
                SetFocused(true);
                editor.Cursor = bxT8.rxTa.Default;
            }

            public override void qC2J(QvZ.Sv4 e) {
                Host.BsFS();
                editor.Cursor = AddCursor;
                // A release while csoO() is true and the pointer is still outside the handle
                // removes the stop for good.
                if (csoO() && draggedOut) {
                    editor.RemoveStop(this);
                }
                base.qC2J(e);
            }

            public override void OnMouseEnter(QvZ.Sv4 e) {
                Cursor = bxT8.rxTa.Default;
                base.OnMouseEnter(e);
            }

            public override void jCMY(EventArgs e) {
                Cursor = AddCursor;
                base.jCMY(e);
            }

            public override void QCMc(QvZ.Sv4 e) {
                // When csoO() is false, the cursor state from a drag-out is reset and the stop is
                // left unchanged.
                if (!csoO()) {
                    Host.BsFS();
                    draggedOut = false;
                    return;
                }
                global::Geometry.Vector2D screenPoint = PointToScreen(e.Location);
                Gnl.Unr bar = editor.gradientBar;
                global::Geometry.Vector2D barPoint = bar.PointFromScreen(screenPoint);
                // Horizontal tracking happens only while x is at most width - 11, and x is raised
                // to at least 11. Since 11 is the offset subtracted in OffsetFromPosition, x = 11
                // maps to 0.
                if (barPoint.X <= bar.Width - 11d) {
                    barPoint.X = Math.Max(barPoint.X, 11d);
                    Stop.QmAG(OffsetFromPosition(barPoint.X, bar.Width));
                    screenPoint = bar.PointToScreen(barPoint);
                    global::Geometry.Vector2D parentPoint = Parent.PointFromScreen(screenPoint);
                    // Places the handle's left edge 11 pixels left of the pointer. This matches
                    // UpdatePosition: the pointer at (width - 15) * offset + 11 puts the handle at
                    // (width - 15) * offset.
                    Location = new global::Geometry.Vector2D(parentPoint.X - 11d, Location.Y);
                    editor.SortStops();
                    editor.Invalidate(false, false);
                    editor.InvalidateBar();
                }
                // A pointer more than 10 pixels outside the handle in any direction detaches the
                // stop, if removal is allowed. The stop leaves stops, but the handle stays and
                // paints nothing while Removed is true.
                if (e.Location.Y > Height + 10d
                    || e.Location.Y < -10d
                    || e.Location.X < -10d
                    || e.Location.X > Width + 10d) {
                    if (!editor.CanRemoveStop) {
                        return;
                    }
                    Host.LsFN(RemoveCursor, false);
                    draggedOut = true;
                    QxQ9.WxQE detached = Stop.ImAK();
                    editor.stops.Remove(Stop);
                    Stop = detached;
                    Removed = true;
                    Invalidate(false, false);
                    editor.SortStops();
                    editor.InvalidateBar();
                    return;
                }
                // Back inside the margin, the detached stop is put back into the list. Dragging
                // back before release therefore cancels the removal.
                Host.BsFS();
                draggedOut = false;
                // The Contains check stops the same stop from being added twice on repeated move
                // events.
                if (editor.stops.Contains(Stop)) {
                    return;
                }
                editor.stops.Add(Stop);
                editor.SortStops();
                Removed = false;
                Invalidate(false, false);
                editor.InvalidateBar();
            }

            internal static double OffsetFromPosition(double position, double width) {
                // Maps a pointer x on a bar of the given width to an offset. For example, with
                // width 200, position 11 gives 0, 196 gives 1 and 103.5 gives 0.5.
                return (position - 11d) / (width - 15d);
            }

            protected override void OnLocationChanged(EventArgs e) {
                base.OnLocationChanged(e);
                Invalidate(false, false);
            }

            public override void OnPaint(rvy.pvb e) {
                base.OnPaint(e);
                // A detached handle draws only what the base class paints.
                if (Removed) {
                    return;
                }
                Ix7j.jx7C graphics = e.uvkq();
                gxqi.Qxqy bounds;
                // Selected handles use the full client rectangle and a 2.9 stroke. Others use the
                // rectangle minus 2 and a 2.5 stroke, so the selection reads as larger and bolder.
                if (Selected) {
                    bounds = ClientRectangle;
                } else {
                    bounds = ClientRectangle - 2d;
                }
                bounds = bounds - new global::Geometry.Vector2D(0d, 1d);
                rxAc.PathData border = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);
                border.AddEllipse((nxqb.IPointQuad)bounds);
                using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), double.NaN, double.NaN)) {
                    graphics.HCxV(0d, 0d, 4d, nxAg.NxAU.Black, true);
                    graphics.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), Selected ? 2.9 : 2.5), border);
                }
            }
        }
    }
}
