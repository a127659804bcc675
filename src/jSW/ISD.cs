/*
 * Implements a diagram mode that either crops a rectangle out of the editor or slices it along a
 * vertical line, a horizontal line or both, with a toolbar offering crop, cut, copy, the three
 * slice types and cancel. vyxj shows the mode and picks crop or the stored slice type.
 * SetSliceType then decides which overlay hot zones are visible, and Kyxp hides them all again.
 * Mouse overrides in ISD drive the nested IWO crop box, which keeps hover, move and resize state
 * between events, and the two cW0 lines, which follow the pointer. Crop, cut, copy, slice, cancel
 * and editor closing all finish by calling host.iygm().
 */
using System;
using AxKeys = Quaratia.Constants.AxKeys;
using Quaratia.Client.DiagramEditing;

namespace jSW
{
    public partial class ISD : cSr.DiagramMode
    {
        private readonly BRISANEX.ESp host;

        /// <summary>
        /// Overlay for the crop rectangle; visible whenever the slice type is not a slice type, and
        /// the target of every move and resize gesture.
        /// </summary>
        private readonly IWO cropBox;

        /// <summary>
        /// Pointer-following guide shown when SliceTypeExtensions.Vertical is true for the current
        /// type; cW0 renders it as a vertical segment.
        /// </summary>
        private readonly cW0 verticalSliceLine;

        private readonly cW0 horizontalSliceLine;

        private readonly nSe.qSK toolbar;

        /// <summary>
        /// The three edge strips are 3-unit-thick zones along the left, right and bottom of the
        /// editor bounds, repositioned by UpdateLayout.
        /// </summary>
        private readonly VSs.wMz leftEdge;

        private readonly VSs.wMz rightEdge;

        private readonly VSs.wMz bottomEdge;

        private readonly UKd.SKx.dWw sizeLabel;

        /// <summary>
        /// Current mode of the tool. Set only through SetSliceType, and read by the mouse handlers,
        /// Copy, Cut and the hover cursor.
        /// </summary>
        private Quaratia.Client.DiagramEditing.SliceType sliceType;

        /// <summary>
        /// Two-way map from number keys to slice types, so a key can be looked up from a type as
        /// well as a type from a key.
        /// </summary>
        internal static global::TwoWayCollections.TwoWayDictionary<AxKeys, Quaratia.Client.DiagramEditing.SliceType> EyaO;

        /// <summary>
        /// Dash and gap lengths shared by the dashed pens of both cW0 and IWO rendering.
        /// </summary>
        private static readonly double[] DashPattern;

        static ISD()
        {
            var keys = new global::TwoWayCollections.TwoWayDictionary<AxKeys, Quaratia.Client.DiagramEditing.SliceType>();
            // D1, D2 and D3 map to BothSlices, Horizontal and Vertical; Crop has no key entry
            // here.
            keys.Add(AxKeys.D1, Quaratia.Client.DiagramEditing.SliceType.BothSlices);
            keys.Add(AxKeys.D2, Quaratia.Client.DiagramEditing.SliceType.Horizontal);
            keys.Add(AxKeys.D3, Quaratia.Client.DiagramEditing.SliceType.Vertical);
            EyaO = keys;
            DashPattern = new double[] { 4d, 5d };
        }

        /// <summary>
        /// Each overlay is registered with AddHotZone right after it is created; the constructor ends
        /// with Kyxp, so toolbar and hot zones start hidden until vyxj is called.
        /// </summary>
        public ISD(PM6.RMZ editor, BRISANEX.ESp host) : base(editor)
        {
            this.host = host;
            this.toolbar = new nSe.qSK(editor);
            AddHotZone(this.toolbar.pyxD);
            this.cropBox = new ISD.IWO(this);
            AddHotZone(this.cropBox);
            this.verticalSliceLine = new ISD.cW0(this, Quaratia.Platform.Orientation.Vertical);
            AddHotZone(this.verticalSliceLine);
            this.horizontalSliceLine = new ISD.cW0(this, Quaratia.Platform.Orientation.Horizontal);
            AddHotZone(this.horizontalSliceLine);
            // One style string is fetched once and shared by all three edge zones.
            string edgeStyle = wxDc.FxDB.bJku(197026);
            this.leftEdge = new VSs.wMz(this, edgeStyle);
            this.rightEdge = new VSs.wMz(this, edgeStyle);
            this.bottomEdge = new VSs.wMz(this, edgeStyle);
            AddHotZone(this.leftEdge);
            AddHotZone(this.rightEdge);
            AddHotZone(this.bottomEdge);
            // Crop, Cut and Copy differ only in the flags passed to Crop: (false,false),
            // (false,true) and (true,false).
            this.toolbar.oyx9.osDP(new EventHandler<C20.a2t>(this.OnCropClicked));
            this.toolbar.kyxF.osDP(new EventHandler<C20.a2t>(this.OnCutClicked));
            this.toolbar.FyxH.osDP(new EventHandler<C20.a2t>(this.OnCopyClicked));
            this.toolbar.eyxo.osDP(new EventHandler<C20.a2t>(this.OnBothSlicesClicked));
            this.toolbar.Uyx8.osDP(new EventHandler<C20.a2t>(this.OnHorizontalSliceClicked));
            this.toolbar.uyxd.osDP(new EventHandler<C20.a2t>(this.OnVerticalSliceClicked));
            this.toolbar.nyxV.osDP(new EventHandler<C20.a2t>(this.OnCancelClicked));
            // The size label starts hidden; only resize, move and edge hover in IWO and MouseMove
            // make it visible.
            UKd.SKx.dWw label = new UKd.SKx.dWw(this);
            label.Visible = false;
            this.sizeLabel = label;
            AddHotZone(label);
            this.Kyxp();
        }

        private void OnBothSlicesClicked(object sender, EventArgs e)
        {
            this.SetSliceType(Quaratia.Client.DiagramEditing.SliceType.BothSlices);
        }

        private void OnHorizontalSliceClicked(object sender, EventArgs e)
        {
            this.SetSliceType(Quaratia.Client.DiagramEditing.SliceType.Horizontal);
        }

        private void OnVerticalSliceClicked(object sender, EventArgs e)
        {
            this.SetSliceType(Quaratia.Client.DiagramEditing.SliceType.Vertical);
        }

        private void OnCropClicked(object sender, EventArgs e)
        {
            this.Crop(false, false);
        }

        private void OnCutClicked(object sender, EventArgs e)
        {
            this.Crop(false, true);
        }

        private void OnCopyClicked(object sender, EventArgs e)
        {
            this.Crop(true, false);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Cancel only closes through the host; no crop or slice is applied.
            this.host.iygm();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private UKd.SKx.dWw GetSizeLabel() => this.sizeLabel;

        /// <summary>
        /// Applies a new mode and rebuilds overlay visibility from it. Non-crop types are written
        /// to pdN.Yd3.SliceType, so a later vyxj(false) reopens on the last slice type chosen,
        /// while choosing Crop leaves that stored value alone.
        /// </summary>
        private void SetSliceType(Quaratia.Client.DiagramEditing.SliceType type)
        {
            this.sliceType = type;
            if (!SliceTypeExtensions.Crop(this.sliceType))
            {
                pdN.Yd3.SliceType = this.sliceType;
            }
            // Line visibility follows the type's flags, so BothSlices shows both lines and Crop
            // shows neither when those predicates are false for it.
            this.horizontalSliceLine.Visible = SliceTypeExtensions.Horizontal(this.sliceType);
            this.verticalSliceLine.Visible = SliceTypeExtensions.Vertical(this.sliceType);
            // Positions the newly shown lines at the current pointer at once instead of waiting
            // for the next MouseMove.
            this.UpdateSliceLines();
            this.cropBox.Visible = !SliceTypeExtensions.Slice(this.sliceType);
            if (SliceTypeExtensions.Crop(this.sliceType))
            {
                // Entering crop mode reinitialises the box from the editor selection, so any
                // earlier move or resize is discarded.
                this.cropBox.KyAg();
            }
            this.GetSizeLabel().Visible = false;
            this.UpdateLayout();
        }

        /// <summary>
        /// Hides every registered hot zone, which includes the crop box, both lines, the edge
        /// strips, the label and the toolbar's zone.
        /// </summary>
        public void Kyxp()
        {
            foreach (LSO.Zone hotZone in this.HotZones)
            {
                hotZone.Visible = false;
            }
            this.toolbar.Visible = false;
        }

        /// <summary>
        /// Makes every hot zone visible at once; vyxj relies on HideOverlays and SetSliceType
        /// running afterwards to hide the ones the mode does not use.
        /// </summary>
        private void ShowToolbar()
        {
            foreach (LSO.Zone hotZone in this.HotZones)
            {
                hotZone.Visible = true;
            }
            this.toolbar.Visible = true;
        }

        private void HideOverlays()
        {
            this.cropBox.Visible = false;
            this.verticalSliceLine.Visible = false;
            this.horizontalSliceLine.Visible = false;
        }

        /// <summary>
        /// Order matters here. base.uCMR runs first, then everything is shown, then the crop box
        /// and lines are hidden, and SetSliceType re-enables only what the chosen type needs. With
        /// crop false, the type comes from pdN.Yd3.SliceType.
        /// </summary>
        public void vyxj(bool crop)
        {
            base.uCMR();
            this.ShowToolbar();
            this.HideOverlays();
            if (crop)
            {
                this.SetSliceType(Quaratia.Client.DiagramEditing.SliceType.Crop);
            }
            else
            {
                this.SetSliceType(pdN.Yd3.SliceType);
            }
            this.UpdateLayout();
        }

        /// <summary>
        /// Subscribes on activation; Leave removes the same three handlers, so the two must stay
        /// paired or the tool keeps reacting after deactivation.
        /// </summary>
        public override void Enter()
        {
            this.Editor.AddHandlerFour(new EventHandler(this.OnEditorChanged));
            this.Editor.AddHandlerThree(new EventHandler(this.OnEditorChanged));
            this.Editor.hMzf(new EventHandler(this.OnEditorClosing));
            base.Enter();
        }

        public override void Leave()
        {
            this.Editor.RemoveHandlerFour(new EventHandler(this.OnEditorChanged));
            this.Editor.RemoveHandlerThree(new EventHandler(this.OnEditorChanged));
            this.Editor.RemoveHandlerOne(new EventHandler(this.OnEditorClosing));
            base.Leave();
        }

        private void OnEditorClosing(object sender, EventArgs e)
        {
            this.host.iygm();
        }

        private void OnEditorChanged(object sender, EventArgs e)
        {
            this.UpdateLayout();
        }

        /// <summary>
        /// Lays out the edge strips from the editor bounds. Left spans x from Location for 3 units
        /// at full height. Right starts 3 units left of dCh9(). Bottom starts 3 units above LChf()
        /// at full width. Each rectangle is divided by BMAA(), the same factor IyAi divides its hit
        /// tolerance by, and the toolbar is then updated with the type and bounds.
        /// </summary>
        private void UpdateLayout()
        {
            gxqi.Qxqy bounds = this.Editor.OMjx();
            this.leftEdge.SetRectangle(new gxqi.Qxqy(bounds.Location, new global::Quaratia.SizeD(3d, bounds.Height)) / this.Editor.BMAA());
            this.rightEdge.SetRectangle(new gxqi.Qxqy(bounds.dCh9() - new global::Geometry.Vector2D(3d, 0d), new global::Quaratia.SizeD(3d, bounds.Height)) / this.Editor.BMAA());
            this.bottomEdge.SetRectangle(new gxqi.Qxqy(bounds.LChf() - new global::Geometry.Vector2D(0d, 3d), new global::Quaratia.SizeD(bounds.Width, 3d)) / this.Editor.BMAA());
            this.toolbar.Update(this.sliceType, bounds);
        }

        public override bool CapturesInput => true;

        /// <summary>
        /// Only in crop mode does the tool take over Copy, copying the crop rectangle and closing.
        /// Otherwise it returns false and leaves the command unhandled.
        /// </summary>
        public override bool Copy()
        {
            if (!SliceTypeExtensions.Crop(this.sliceType))
            {
                return false;
            }
            this.Crop(true, false);
            return true;
        }

        public override bool Cut()
        {
            if (!SliceTypeExtensions.Crop(this.sliceType))
            {
                return false;
            }
            this.Crop(false, true);
            return true;
        }

        /// <summary>
        /// Passes the crop rectangle in crop coordinates (AyAG, not the padded zone bounds) with
        /// the copy and cut flags to the editor, then closes the tool through the host.
        /// </summary>
        private void Crop(bool copy = false, bool cut = false)
        {
            this.Editor.xMnn(this.cropBox.AyAG(), copy, cut);
            this.host.iygm();
        }

        /// <summary>
        /// Slicing needs no rectangle. The editor gets one flag per line direction, for example
        /// BothSlices passes whatever Vertical and Horizontal report for it.
        /// </summary>
        private void Slice(Quaratia.Client.DiagramEditing.SliceType type)
        {
            this.Editor.RMnU(SliceTypeExtensions.Vertical(type), SliceTypeExtensions.Horizontal(type));
            this.host.iygm();
        }

        /// <summary>
        /// Hover state comes from the last IyAi call in MouseMove. A hovered edge or corner starts
        /// a resize anchored at the pointer; otherwise a hover inside the box starts a move and
        /// sets the box cursor. A resize takes priority over a move.
        /// </summary>
        public override bool MouseDown(QvZ.Sv4 e, Ix7j.jx7C context)
        {
            global::Geometry.Vector2D point = this.Editor.TML0();
            Quaratia.Platform.Position edge = this.cropBox.gyAb();
            if (!G2e.a2K.None(edge))
            {
                this.cropBox.byAO(edge, point);
            }
            else if (this.cropBox.TyAl())
            {
                this.cropBox.byAq(point);
                this.Editor.HMzM(this.cropBox.GetStyle());
            }
            return base.MouseDown(e, context);
        }

        /// <summary>
        /// While the box is hovered, this ends any move at the current pointer and immediately
        /// applies a plain crop, which also closes the tool.
        /// </summary>
        public override bool aCSL(QvZ.Sv4 e, Ix7j.jx7C context)
        {
            if (this.cropBox.TyAl())
            {
                this.cropBox.jyA4(this.Editor.TML0());
                this.Crop(false, false);
            }
            return base.aCSL(e, context);
        }

        /// <summary>
        /// The hover test runs first so the resize, move and label branches below see fresh hover
        /// state; when nothing is hovered the mode's own cursor is set. An active resize wins over
        /// an active move. With neither, the size label shows only while an edge or corner is under
        /// the pointer.
        /// </summary>
        public override bool MouseMove(QvZ.Sv4 e, Ix7j.jx7C context)
        {
            if (this.Editor == null)
            {
                return base.MouseMove(e, context);
            }
            if (!this.cropBox.IyAi())
            {
                this.Editor.HMzM(this.GetHoverCursor());
            }
            global::Geometry.Vector2D point = this.Editor.OMzs();
            if (this.cropBox.ByA1())
            {
                this.cropBox.vyAR(point);
            }
            else if (this.cropBox.VyAP())
            {
                this.cropBox.Move(point);
            }
            else if (!G2e.a2K.None(this.cropBox.gyAb()))
            {
                this.GetSizeLabel().Visible = true;
            }
            else
            {
                this.GetSizeLabel().Visible = false;
            }
            // Runs on every move so the visible guide lines track the pointer.
            this.UpdateSliceLines();
            return base.MouseMove(e, context);
        }

        private void UpdateSliceLines()
        {
            if (SliceTypeExtensions.Vertical(this.sliceType))
            {
                this.verticalSliceLine.WyAW();
            }
            if (SliceTypeExtensions.Horizontal(this.sliceType))
            {
                this.horizontalSliceLine.WyAW();
            }
        }

        /// <summary>
        /// A finished resize is consumed here and returns true without calling the base handler.
        /// Otherwise, in a slice mode the release performs the slice, and in crop mode a hovered
        /// box ends its move at the release point.
        /// </summary>
        public override bool MouseUp(QvZ.Sv4 e, Ix7j.jx7C context)
        {
            global::Geometry.Vector2D point = this.Editor.fML6();
            if (this.cropBox.ByA1())
            {
                this.cropBox.AyAa(point);
                return true;
            }
            Quaratia.Client.DiagramEditing.SliceType type = this.sliceType;
            if (SliceTypeExtensions.Slice(type))
            {
                this.Slice(type);
            }
            else if (this.cropBox.TyAl())
            {
                this.cropBox.jyA4(point);
            }
            return base.MouseUp(e, context);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bxT8.rxTa GetHoverCursor()
        {
            if (!SliceTypeExtensions.Crop(this.sliceType))
            {
                return bxT8.rxTa.Slice;
            }
            return bxT8.rxTa.sWCc();
        }

        /// <summary>
        /// A 1-unit guide line that WyAW moves to the pointer on each update. Render draws it along
        /// the left or top of its device rectangle.
        /// </summary>
        public class cW0 : ISP.ModeHotZone
        {
            private readonly ISD owner;

            private readonly Quaratia.Platform.Orientation orientation;

            public cW0(ISD owner, Quaratia.Platform.Orientation orientation) : base(owner)
            {
                this.owner = owner;
                this.orientation = orientation;
                // Sets 4096 through SetOrder when the line is created.
                this.SetOrder(4096);
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedUpperLeft;

            private Quaratia.Platform.Orientation Orientation => this.orientation;

            public override void Render(Ix7j.jx7C context)
            {
                // A solid line in the gmHA() color is drawn first and a black dashed line over the
                // same segment, so the gaps in the dashes show the solid color beneath.
                gxqi.Qxqy bounds = this.GetDeviceRect(context);
                global::Strokes.StrokePen solidPen = new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 2d);
                solidPen.jmNj(Quaratia.Platform.AxDashStyle.Solid);
                global::Strokes.StrokePen dashedPen = new global::Strokes.StrokePen(nxAg.NxAU.Black, 2d);
                dashedPen.fmSM(ISD.DashPattern);
                dashedPen.jmNj(Quaratia.Platform.AxDashStyle.Custom);
                using (IDisposable disposable = exQj.dxQC.fm6d(context, default(global::Geometry.Vector2D)))
                {
                    // A vertical line runs at the rectangle's X from Y to Bottom; a horizontal one
                    // runs at its Y from X to Right.
                    if (G2e.a2K.Vertical(this.Orientation))
                    {
                        context.oCyy(solidPen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                        context.oCyy(dashedPen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                    }
                    else
                    {
                        context.oCyy(solidPen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                        context.oCyy(dashedPen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                    }
                }
            }

            /// <summary>
            /// Builds a rectangle 1 unit thick through the pointer position from OMzs(), spanning
            /// the full extent given by GMrN() and iMrz(). Example: pointer at x=120 gives a
            /// vertical rectangle at x=120 with width 1 and height iMrz().Height.
            /// </summary>
            public void WyAW()
            {
                if (G2e.a2K.Vertical(this.Orientation))
                {
                    this.SetRectangle(new gxqi.Qxqy(this.owner.Editor.OMzs().X, PM6.RMZ.GMrN().Y, 1d, PM6.RMZ.iMrz().Height));
                }
                else
                {
                    this.SetRectangle(new gxqi.Qxqy(PM6.RMZ.GMrN().X, this.owner.Editor.OMzs().Y, PM6.RMZ.iMrz().Width, 1d));
                }
            }
        }

        public partial class IWO : ISP.ModeHotZone
        {
            private readonly ISD owner;

            /// <summary>
            /// Edge or corner grabbed when the current resize began; it drives sign flips and axis
            /// locking in ResizeTo.
            /// </summary>
            private Quaratia.Platform.Position resizeEdge;

            /// <summary>
            /// Last pointer position already applied to the box. Move, vyAR and the end-of-gesture
            /// methods measure the next change from here.
            /// </summary>
            private global::Geometry.Vector2D dragStart;

            private bool moving;

            private bool resizing;

            /// <summary>
            /// True when the pointer is inside the box or on one of its eight handles, as computed
            /// by IyAi.
            /// </summary>
            private bool hovered;

            private Quaratia.Platform.Position hoverEdge;

            public IWO(ISD owner) : base(owner)
            {
                this.owner = owner;
                this.SetOrder(4096);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public bool VyAP() => this.moving;

            [System.Runtime.CompilerServices.SpecialName]
            private void SetMoving(bool value)
            {
                this.moving = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public bool ByA1() => this.resizing;

            [System.Runtime.CompilerServices.SpecialName]
            private void SetResizing(bool value)
            {
                this.resizing = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override bxT8.rxTa GetStyle()
            {
                if (G2e.a2K.None(this.gyAb()))
                {
                    return bxT8.rxTa.hWby();
                }
                return G2e.a2K.Cursor(this.gyAb());
            }

            public void byAq(global::Geometry.Vector2D point)
            {
                this.dragStart = point;
                this.SetMoving(true);
            }

            /// <summary>
            /// Every read of the crop rectangle applies pWTJ to the zone bounds and then subtracts
            /// 10, matching the +10 that SetCropBounds applies on write.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            public gxqi.Qxqy AyAG() => this.GetBounds().pWTJ() - 10d;

            [System.Runtime.CompilerServices.SpecialName]
            private void SetCropBounds(gxqi.Qxqy bounds)
            {
                this.SetRectangle(bounds + 10d);
            }

            /// <summary>
            /// Moves by the offset since the last event and then advances dragStart, so each call
            /// applies only the new step. Example: dragStart (100,50) and point (110,45) shift the
            /// box by (10,-5), and dragStart becomes (110,45).
            /// </summary>
            public void Move(global::Geometry.Vector2D point)
            {
                gxqi.Qxqy bounds = this.AyAG() + point - this.dragStart;
                this.SetCropBounds(bounds);
                this.dragStart = point;
                this.owner.GetSizeLabel().Qyj8(bounds);
                this.owner.GetSizeLabel().Visible = true;
            }

            /// <summary>
            /// Ends a move with one last shift from dragStart to point; after Move has advanced
            /// dragStart, this covers only the final step.
            /// </summary>
            public void jyA4(global::Geometry.Vector2D point)
            {
                this.SetMoving(false);
                this.SetCropBounds(this.AyAG() + point - this.dragStart);
                this.owner.GetSizeLabel().Visible = false;
            }

            public void byAO(Quaratia.Platform.Position edge, global::Geometry.Vector2D point)
            {
                this.dragStart = point;
                this.SetResizing(true);
                this.resizeEdge = edge;
            }

            /// <summary>
            /// ResizeTo returns its change with the signs flipped for Top and Left grabs. Those
            /// flips are undone here so the delta is back in pointer space before advancing
            /// dragStart. dragStart thus moves only as far as the box actually changed, which keeps
            /// the anchor in step when the minimum size clamps.
            /// </summary>
            public void vyAR(global::Geometry.Vector2D point)
            {
                global::Geometry.Vector2D delta = this.ResizeTo(point);
                if (this.resizeEdge.HasFlag(Quaratia.Platform.Position.Top))
                {
                    delta.Y *= -1d;
                }
                if (this.resizeEdge.HasFlag(Quaratia.Platform.Position.Left))
                {
                    delta.X *= -1d;
                }
                this.dragStart += delta;
                gxqi.Qxqy bounds = this.AyAG();
                this.owner.GetSizeLabel().Qyj8(bounds);
                this.owner.GetSizeLabel().Visible = true;
            }

            /// <summary>
            /// Turns the pointer offset into a size change. Grabbing the top or left edge inverts
            /// that axis, so dragging outward grows the box. A pure Top or Bottom grab zeroes X and
            /// a pure Left or Right grab zeroes Y, while corners keep both axes. Example: a Left
            /// grab with dragStart.X=100 and point.X=90 gives -10, flipped to +10, meaning 10
            /// wider.
            /// </summary>
            private global::Geometry.Vector2D ResizeTo(global::Geometry.Vector2D point)
            {
                global::Geometry.Vector2D result = point - this.dragStart;
                if (this.resizeEdge.HasFlag(Quaratia.Platform.Position.Top))
                {
                    result.Y *= -1d;
                }
                if (this.resizeEdge.HasFlag(Quaratia.Platform.Position.Left))
                {
                    result.X *= -1d;
                }
                if (this.resizeEdge == Quaratia.Platform.Position.Top || this.resizeEdge == Quaratia.Platform.Position.Bottom)
                {
                    result.X = 0d;
                }
                if (this.resizeEdge == Quaratia.Platform.Position.Left || this.resizeEdge == Quaratia.Platform.Position.Right)
                {
                    result.Y = 0d;
                }
                gxqi.Qxqy bounds = this.AyAG();
                gxqi.Qxqy resized = bounds.tWM5(new global::Quaratia.SizeD(result.X, result.Y), G2e.a2K.Ivay(this.resizeEdge));
                // Clamps the change so that, added to the current size, it leaves width and height
                // at 1. Example: width 5 with a requested change of -10 becomes 1-5 = -4.
                if (resized.Width < 1d)
                {
                    result.X = 1d - bounds.Width;
                }
                if (resized.Height < 1d)
                {
                    result.Y = 1d - bounds.Height;
                }
                gxqi.Qxqy final = bounds.tWM5(new global::Quaratia.SizeD(result.X, result.Y), G2e.a2K.Ivay(this.resizeEdge));
                this.SetCropBounds(final.MWMV(0));
                return result;
            }

            /// <summary>
            /// Ends a resize by applying the final pointer position once more; the returned delta
            /// is not needed because the gesture is over.
            /// </summary>
            public void AyAa(global::Geometry.Vector2D point)
            {
                this.SetResizing(false);
                this.ResizeTo(point);
                this.owner.GetSizeLabel().Visible = false;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public bool TyAl() => this.hovered;

            [System.Runtime.CompilerServices.SpecialName]
            private void SetHovered(bool value)
            {
                this.hovered = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public Quaratia.Platform.Position gyAb() => this.hoverEdge;

            [System.Runtime.CompilerServices.SpecialName]
            private void SetHoverEdge(Quaratia.Platform.Position edge)
            {
                this.hoverEdge = edge;
            }

            /// <summary>
            /// Recomputes the hover handle and hover flag from the pointer. The hit tolerance is 3
            /// divided by BMAA(), matching the edge strips in UpdateLayout. The eight handles are
            /// tested in a fixed order and the first match wins, so when a small box makes handle
            /// squares overlap, the earlier position in the list is chosen.
            /// </summary>
            public bool IyAi()
            {
                if (!this.Visible)
                {
                    // A hidden box reports no handle and returns false, but the hovered flag keeps
                    // its last value.
                    this.SetHoverEdge(Quaratia.Platform.Position.None);
                    return false;
                }
                global::Geometry.Vector2D point = this.Editor.mMzT();
                bool overBox = this.Visible && this.Contains(point);
                double tolerance = 3d / this.Editor.BMAA();
                gxqi.Qxqy bounds = this.AyAG();
                if (bounds.wChI().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.TopLeft);
                }
                else if (bounds.hCho().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.Top);
                }
                else if (bounds.dCh9().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.TopRight);
                }
                else if (bounds.eChK().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.Left);
                }
                else if (bounds.yChj().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.Right);
                }
                else if (bounds.LChf().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.BottomLeft);
                }
                else if (bounds.kChp().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.Bottom);
                }
                else if (bounds.QChL().SquareAround(tolerance).Contains(point))
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.BottomRight);
                }
                else
                {
                    this.SetHoverEdge(Quaratia.Platform.Position.None);
                }
                // A handle square can extend past the box, so the pointer counts as hovering if it
                // is on a handle even when the box itself does not contain it.
                this.SetHovered(overBox || !G2e.a2K.None(this.gyAb()));
                if (this.TyAl())
                {
                    this.Editor.HMzM(this.GetStyle());
                }
                return this.TyAl();
            }

            public override void Render(Ix7j.jx7C context)
            {
                // Drawn from the crop rectangle (AyAG) rather than the padded zone bounds,
                // converted for the context by Cmr0.
                gxqi.Qxqy bounds = exQj.dxQC.Cmr0(this.AyAG(), context);
                System.Nullable<global::Quaratia.RectD> noRadius = null;
                rxAc.PathData box = new rxAc.PathData(noRadius, Quaratia.Platform.BoxModel.BorderBox);
                box.VmNu(new global::Quaratia.RectD(2d));
                global::Strokes.StrokePen solidPen = new global::Strokes.StrokePen(nxAg.NxAU.gmHA(), 2d);
                solidPen.jmNj(Quaratia.Platform.AxDashStyle.Solid);
                global::Strokes.StrokePen dashedPen = new global::Strokes.StrokePen(nxAg.NxAU.Black, 2d);
                dashedPen.jmNj(Quaratia.Platform.AxDashStyle.Custom);
                dashedPen.fmSM(ISD.DashPattern);
                box.AddRectangle(bounds.MWMV(0));
                using (IDisposable disposable = exQj.dxQC.fm6d(context, default(global::Geometry.Vector2D)))
                {
                    context.tCyd(solidPen, box);
                    context.tCyd(dashedPen, box);
                }
                // Handles use a fixed 3-unit square here, while IyAi hit-tests with 3 divided by
                // BMAA(), and the eight points match IyAi's handle list.
                exQj.dxQC.hmrG(context, bounds.wChI().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.hCho().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.dCh9().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.eChK().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.yChj().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.LChf().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.kChp().SquareAround(3d).MWMV(0), false, false, false);
                exQj.dxQC.hmrG(context, bounds.QChL().SquareAround(3d).MWMV(0), false, false, false);
            }

            /// <summary>
            /// Resets the box to the editor selection's bounds, clears any move in progress and
            /// refreshes the size label with the new rectangle.
            /// </summary>
            public void KyAg()
            {
                this.SetMoving(false);
                gxqi.Qxqy bounds = this.owner.Editor.Selection.g0W5();
                this.SetCropBounds(bounds);
                this.owner.GetSizeLabel().Qyj8(bounds);
            }
        }
    }
}
