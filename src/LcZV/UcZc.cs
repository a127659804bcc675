/*
 * Provides an on-canvas tool that either crops the editor's content to a draggable rectangle or
 * slices it along guide lines that follow the pointer. The constructor builds a toolbar, a crop
 * frame (OV3P), a vertical and a horizontal line (pV37), three thin border shapes and a size
 * label, registers each through fcSK, and wires the toolbar buttons to handlers. GcZ9 activates
 * the tool, and SetSliceType derives what is visible from the current sliceType. The pointer
 * overrides OLam, eLao, DLah and DLkE drive the frame's move and resize state. Every finished
 * crop, slice, close or exit request ends by calling toolHost.TcuS.
 */
using System;
using Quaratia.Client.DiagramEditing;

namespace LcZV
{
    public class UcZc : VcnM.NcnA
    {
        /// <summary>
        /// Its TcuS is called after each crop, slice, close button click and editor exit request.
        /// </summary>
        readonly ecZ0.XcZe toolHost;
        readonly OV3P cropFrame;
        readonly pV37 verticalSliceLine;
        readonly pV37 horizontalSliceLine;

        readonly LcXC.GcXD toolbar;
        readonly ocnt.NamePage leftBorder;
        readonly ocnt.NamePage rightBorder;
        readonly ocnt.NamePage bottomBorder;

        readonly Mcac.YcaN.yVEl sizeLabel;

        /// <summary>
        /// Written only by SetSliceType; Copy, Cut, HoverCursor, UpdateSliceLines, UpdateBorders
        /// and DLah all read it to decide what they do.
        /// </summary>
        SliceType sliceType;

        /// <summary>
        /// Two-way map, so keys D1 to D3 can be looked up from a slice type and the reverse; crop
        /// mode has no key here.
        /// </summary>
        internal static global::TwoWayCollections.TwoWayDictionary<Quaratia.Constants.AxKeys, SliceType> KeySliceMap = new global::TwoWayCollections.TwoWayDictionary<Quaratia.Constants.AxKeys, SliceType>
        {
            { Quaratia.Constants.AxKeys.D1, SliceType.BothSlices },
            { Quaratia.Constants.AxKeys.D2, SliceType.Horizontal },
            { Quaratia.Constants.AxKeys.D3, SliceType.Vertical },
        };

        /// <summary>
        /// Shared by the slice lines and the crop frame: each draws a solid stroke first and then a
        /// black dashed stroke of the same width on top of it.
        /// </summary>
        static readonly double[] DashPattern = new double[] { 4f, 5f };

        /// <summary>
        /// Each child is created, stored and then registered with fcSK; the final RcZL call hides
        /// the hot zones and toolbar, so nothing shows until GcZ9 runs.
        /// </summary>
        public UcZc(Lc1K.Mc1u canvas, ecZ0.XcZe host) : base(canvas)
        {
            toolHost = host;
            toolbar = new LcXC.GcXD(canvas);
            // The toolbar's ScX6 member is what gets registered, not the toolbar object itself.
            fcSK(toolbar.ScX6);

            var frame = new OV3P(this);
            cropFrame = frame;
            fcSK(frame);

            var verticalLine = new pV37(this, Quaratia.Platform.Orientation.Vertical);
            verticalSliceLine = verticalLine;
            fcSK(verticalLine);

            var horizontalLine = new pV37(this, Quaratia.Platform.Orientation.Horizontal);
            horizontalSliceLine = horizontalLine;
            fcSK(horizontalLine);

            var format = "Helper Shape";
            this.leftBorder = new ocnt.NamePage(this, format);
            this.rightBorder = new ocnt.NamePage(this, format);
            this.bottomBorder = new ocnt.NamePage(this, format);
            this.fcSK(this.leftBorder);
            this.fcSK(this.rightBorder);
            this.fcSK(this.bottomBorder);

            // Three buttons map to Crop variants (plain, cut, copy), three to the slice modes, and
            // one closes the tool.
            this.toolbar.ycXJ.GOLJ(new EventHandler<b14t.c14w>(this.OnCropClicked));
            this.toolbar.McXp.GOLJ(new EventHandler<b14t.c14w>(this.OnCropCutClicked));
            this.toolbar.icX2.GOLJ(new EventHandler<b14t.c14w>(this.OnCropCopyClicked));
            this.toolbar.ocX5.GOLJ(new EventHandler<b14t.c14w>(this.OnBothSlicesClicked));
            this.toolbar.wcX4.GOLJ(new EventHandler<b14t.c14w>(this.OnHorizontalSliceClicked));
            this.toolbar.YcX8.GOLJ(new EventHandler<b14t.c14w>(this.OnVerticalSliceClicked));
            this.toolbar.TcXz.GOLJ(new EventHandler<b14t.c14w>(this.OnCloseClicked));

            // Starts hidden; it is shown only during a move or resize or while a crop handle is
            // hovered.
            var label = new Mcac.YcaN.yVEl(this);
            label.Visible = false;
            this.sizeLabel = label;
            this.fcSK(label);

            this.RcZL();
        }

        private void OnBothSlicesClicked(object sender, EventArgs e)
        {
            this.SetSliceType(SliceType.BothSlices);
        }

        private void OnHorizontalSliceClicked(object sender, EventArgs e)
        {
            this.SetSliceType(SliceType.Horizontal);
        }

        private void OnVerticalSliceClicked(object sender, EventArgs e)
        {
            this.SetSliceType(SliceType.Vertical);
        }

        /// <summary>
        /// Crop takes copy first and cut second, so plain crop is (false, false), cut is (false,
        /// true) and copy is (true, false).
        /// </summary>
        private void OnCropClicked(object sender, EventArgs e)
        {
            this.Crop(false, false);
        }

        private void OnCropCutClicked(object sender, EventArgs e)
        {
            this.Crop(false, true);
        }

        private void OnCropCopyClicked(object sender, EventArgs e)
        {
            this.Crop(true, false);
        }

        private void OnCloseClicked(object sender, EventArgs e)
        {
            this.toolHost.TcuS();
        }

        private Mcac.YcaN.yVEl SizeLabel
        {
            get { return sizeLabel; }
        }

        /// <summary>
        /// Only non-crop types are stored in ClientSettings.SliceType, so GcZ9(false) restores the
        /// last slice mode and never starts in crop mode.
        /// </summary>
        private void SetSliceType(SliceType type)
        {
            this.sliceType = type;
            if (!JcXk.pcXa.Crop(this.sliceType))
            {
                Quaratia.Client.ClientSettings.SliceType = this.sliceType;
            }

            this.horizontalSliceLine.Visible = JcXk.pcXa.Horizontal(this.sliceType);
            this.verticalSliceLine.Visible = JcXk.pcXa.Vertical(this.sliceType);

            // Repositions the newly visible line at the pointer right away, so it does not appear
            // at an old position.
            this.UpdateSliceLines();

            // The frame stays visible unless pcXa.Slice reports a slicing mode; in crop mode it is
            // also refitted to the current selection by MVGx.
            this.cropFrame.Visible = !JcXk.pcXa.Slice(this.sliceType);
            if (JcXk.pcXa.Crop(this.sliceType))
            {
                this.cropFrame.MVGx();
            }

            // A mode change drops any size readout, and UpdateBorders passes the new type to the
            // toolbar.
            this.SizeLabel.Visible = false;
            this.UpdateBorders();
        }

        /// <summary>
        /// The counterpart of ShowHotZones; it hides the hot zones and the toolbar but leaves the
        /// frame and slice lines as they are.
        /// </summary>
        public void RcZL()
        {
            foreach (var hotZone in this.HotZones)
            {
                hotZone.Visible = false;
            }

            this.toolbar.Visible = false;
        }

        private void ShowHotZones()
        {
            foreach (var hotZone in this.HotZones)
            {
                hotZone.Visible = true;
            }

            this.toolbar.Visible = true;
        }

        /// <summary>
        /// This hides the crop frame as well as the lines; SetSliceType then shows again only what
        /// the chosen mode needs.
        /// </summary>
        private void HideSliceLines()
        {
            this.cropFrame.Visible = false;
            this.verticalSliceLine.Visible = false;
            this.horizontalSliceLine.Visible = false;
        }

        /// <summary>
        /// Activates the tool. A true argument forces crop mode; false reuses the slice type saved
        /// in ClientSettings.
        /// </summary>
        public void GcZ9(bool crop)
        {
            base.FL0X();
            this.ShowHotZones();
            this.HideSliceLines();

            SliceType type;
            if (crop)
            {
                type = SliceType.Crop;
            }
            else
            {
                type = Quaratia.Client.ClientSettings.SliceType;
            }
            this.SetSliceType(type);

            this.UpdateBorders();
        }

        /// <summary>
        /// Subscribes the same three handlers that ILat removes; new delegates wrapping the same
        /// method on the same instance compare equal, so that removal matches these subscriptions.
        /// </summary>
        public override void QLaw()
        {
            this.Editor.tci1(new EventHandler(this.OnEditorUpdated));
            this.Editor.aciV(new EventHandler(this.OnEditorUpdated));
            this.Editor.hcbz(new EventHandler(this.OnExitRequested));
            base.QLaw();
        }

        public override void ILat()
        {
            this.Editor.mciU(new EventHandler(this.OnEditorUpdated));
            this.Editor.SciI(new EventHandler(this.OnEditorUpdated));
            this.Editor.qcix(new EventHandler(this.OnExitRequested));
            base.ILat();
        }

        private void OnExitRequested(object sender, EventArgs e)
        {
            this.toolHost.TcuS();
        }

        /// <summary>
        /// Both editor events subscribed in QLaw lead here, so the borders and toolbar are rebuilt
        /// from fresh editor bounds.
        /// </summary>
        private void OnEditorUpdated(object sender, EventArgs e)
        {
            this.UpdateBorders();
        }

        /// <summary>
        /// Builds three strips, each 3 wide, from the editor's ncTE bounds. The left strip starts
        /// at Location, the right strip starts 3 units left of lFNJ, and the bottom strip starts 3
        /// units above SFN2. Each rect is divided by Zoom before jclM receives it.
        /// </summary>
        private void UpdateBorders()
        {
            var bounds = this.Editor.ncTE();
            this.leftBorder.jclM(new global::Geometry.Rect(bounds.Location, new global::Geometry.Size2D(3.0, bounds.Height)) / this.Editor.Zoom);
            this.rightBorder.jclM(new global::Geometry.Rect(bounds.lFNJ() - new global::Quaratia.Geometry.Vector2D(3.0, 0.0), new global::Geometry.Size2D(3.0, bounds.Height)) / this.Editor.Zoom);
            this.bottomBorder.jclM(new global::Geometry.Rect(bounds.SFN2() - new global::Quaratia.Geometry.Vector2D(0.0, 3.0), new global::Geometry.Size2D(bounds.Width, 3.0)) / this.Editor.Zoom);
            this.toolbar.Update(this.sliceType, bounds);
        }

        public override bool cLaD()
        {
            return true;
        }

        /// <summary>
        /// Copy and Cut act only in crop mode; in the other modes they return false and do nothing.
        /// </summary>
        public override bool Copy()
        {
            if (!JcXk.pcXa.Crop(this.sliceType))
            {
                return false;
            }

            this.Crop(true, false);
            return true;
        }

        public override bool Cut()
        {
            if (!JcXk.pcXa.Crop(this.sliceType))
            {
                return false;
            }

            this.Crop(false, true);
            return true;
        }

        /// <summary>
        /// Hands the frame's inner rectangle (IVGy) and both flags to the editor's XcA8, then ends
        /// the tool.
        /// </summary>
        private void Crop(bool copy = false, bool cut = false)
        {
            this.Editor.XcA8(this.cropFrame.IVGy(), copy, cut);
            this.toolHost.TcuS();
        }

        /// <summary>
        /// The editor gets one flag for each axis, taken from the type, so BothSlices can request
        /// both cuts in one call.
        /// </summary>
        private void Slice(SliceType type)
        {
            this.Editor.WcAJ(JcXk.pcXa.Vertical(type), JcXk.pcXa.Horizontal(type));
            this.toolHost.TcuS();
        }

        /// <summary>
        /// A hovered handle starts a resize anchored on that handle. Otherwise, if the frame is
        /// hovered, a move starts from the pointer and the cursor switches to the frame's cursor.
        /// If neither applies, only the base class acts.
        /// </summary>
        public override bool OLam(q1JU.P1J1 input, xAkU.PAk1 context)
        {
            var point = this.Editor.ccjH();
            var handle = this.cropFrame.xVGq();

            if (!global::Quaratia.Platform.PlatformEnumExtensions.None(handle))
            {
                this.cropFrame.oV38(handle, point);
            }
            else if (this.cropFrame.HVGO())
            {
                this.cropFrame.sV35(point);
                this.Editor.jcbs(this.cropFrame.VLaW());
            }

            return base.OLam(input, context);
        }

        /// <summary>
        /// A hovered frame finishes its move at the current pointer and is then cropped at once.
        /// </summary>
        public override bool DLkE(q1JU.P1J1 input, xAkU.PAk1 context)
        {
            if (this.cropFrame.HVGO())
            {
                this.cropFrame.UV34(this.Editor.ccjH());
                this.Crop(false, false);
            }

            return base.DLkE(input, context);
        }

        /// <summary>
        /// MV3z recomputes the hover state and, when the frame is hovered, sets the cursor itself;
        /// HoverCursor applies only when it is not hovered.
        /// </summary>
        public override bool eLao(q1JU.P1J1 input, xAkU.PAk1 context)
        {
            if (this.Editor == null)
            {
                return base.eLao(input, context);
            }

            if (!this.cropFrame.MV3z())
            {
                this.Editor.jcbs(this.HoverCursor);
            }

            var point = this.Editor.gcbb();
            // Resize is checked before move; with neither active, the size label is visible only
            // while a handle is under the pointer.
            if (this.cropFrame.MVGc())
            {
                this.cropFrame.mV3J(point);
            }
            else if (this.cropFrame.nVGr())
            {
                this.cropFrame.Move(point);
            }
            else if (!global::Quaratia.Platform.PlatformEnumExtensions.None(this.cropFrame.xVGq()))
            {
                this.SizeLabel.Visible = true;
            }
            else
            {
                this.SizeLabel.Visible = false;
            }

            // Active slice lines follow the pointer on every call, whatever the frame is doing.
            this.UpdateSliceLines();
            return base.eLao(input, context);
        }

        /// <summary>
        /// Only the lines the current type enables are moved; a hidden line keeps its last
        /// position.
        /// </summary>
        private void UpdateSliceLines()
        {
            if (JcXk.pcXa.Vertical(this.sliceType))
            {
                this.verticalSliceLine.qV3D();
            }

            if (JcXk.pcXa.Horizontal(this.sliceType))
            {
                this.horizontalSliceLine.qV3D();
            }
        }

        /// <summary>
        /// An active resize is finished here and true is returned without calling the base.
        /// Otherwise a slicing mode performs the slice now, and a hovered frame finishes its move.
        /// </summary>
        public override bool DLah(q1JU.P1J1 input, xAkU.PAk1 context)
        {
            var point = this.Editor.acbN();

            if (this.cropFrame.MVGc())
            {
                this.cropFrame.QV3p(point);
                return true;
            }

            var type = this.sliceType;
            if (JcXk.pcXa.Slice(type))
            {
                this.Slice(type);
            }
            else if (this.cropFrame.HVGO())
            {
                this.cropFrame.UV34(point);
            }

            return base.DLah(input, context);
        }

        /// <summary>
        /// Crop mode uses the cursor from cMwu; every other mode uses the Slice cursor.
        /// </summary>
        private BMwZ.mMwX HoverCursor
        {
            get
            {
                if (JcXk.pcXa.Crop(this.sliceType))
                {
                    return BMwZ.mMwX.cMwu();
                }

                return BMwZ.mMwX.Slice;
            }
        }

        /// <summary>
        /// A guide line across the whole canvas along one axis, placed by qV3D at the pointer's
        /// coordinate.
        /// </summary>
        public class pV37 : IcuF.lcuL
        {
            readonly UcZc owner;
            readonly Quaratia.Platform.Orientation orientation;

            public pV37(UcZc owner, Quaratia.Platform.Orientation orientation) : base(owner)
            {
                this.owner = owner;
                this.orientation = orientation;
                this.LclB(4096);
            }

            protected override Quaratia.Platform.ScalingMode gLav()
            {
                return Quaratia.Platform.ScalingMode.FixedUpperLeft;
            }

            private Quaratia.Platform.Orientation Orientation => this.orientation;

            /// <summary>
            /// Draws the same segment twice: a solid pen, then a black dashed pen over it, both 2
            /// wide. A vertical line runs down the left edge of its bounds and a horizontal line
            /// runs along the top edge.
            /// </summary>
            public override void KLZy(xAkU.PAk1 context)
            {
                var bounds = this.CclF(context);

                var solidPen = new AxShape.AxLinePen(KABK.fABu.jAt1(), 2.0);
                solidPen.qAnw(Quaratia.Platform.AxDashStyle.Solid);

                var dashedPen = new AxShape.AxLinePen(KABK.fABu.Black, 2.0);
                dashedPen.iAnQ(DashPattern);
                dashedPen.qAnw(Quaratia.Platform.AxDashStyle.Custom);

                using (eAZd.PAZt.MAZh(context, default(global::Quaratia.Geometry.Vector2D)))
                {
                    if (global::Quaratia.Platform.PlatformEnumExtensions.Vertical(this.Orientation))
                    {
                        context.GFgX(solidPen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                        context.GFgX(dashedPen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                    }
                    else
                    {
                        context.GFgX(solidPen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                        context.GFgX(dashedPen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                    }
                }
            }

            /// <summary>
            /// Builds a 1-unit-thick rect spanning the canvas extent at the pointer. For example,
            /// with the pointer at (120, 45), a horizontal line becomes Rect(CanvasOrigin.X, 45,
            /// CanvasExtent.Width, 1).
            /// </summary>
            public void qV3D()
            {
                global::Geometry.Rect line;
                if (!global::Quaratia.Platform.PlatformEnumExtensions.Vertical(this.Orientation))
                {
                    line = new global::Geometry.Rect(Lc1K.Mc1u.CanvasOrigin.X, this.owner.Editor.gcbb().Y, Lc1K.Mc1u.CanvasExtent.Width, 1.0);
                }
                else
                {
                    line = new global::Geometry.Rect(this.owner.Editor.gcbb().X, Lc1K.Mc1u.CanvasOrigin.Y, 1.0, Lc1K.Mc1u.CanvasExtent.Height);
                }

                this.jclM(line);
            }
        }

        /// <summary>
        /// The crop rectangle with eight handles. It tracks a move or resize as a series of steps
        /// measured from dragStart and records which handle, if any, is under the pointer.
        /// </summary>
        public class OV3P : IcuF.lcuL
        {
            readonly UcZc owner;
            /// <summary>
            /// Captured once when a resize starts, whereas hoverHandle changes as the pointer
            /// moves.
            /// </summary>
            Quaratia.Platform.Position dragHandle;
            /// <summary>
            /// Advanced after each move or resize step, so each later step measures only the
            /// pointer movement since the previous one.
            /// </summary>
            global::Quaratia.Geometry.Vector2D dragStart;
            bool moving;
            bool resizing;
            bool hovered;
            Quaratia.Platform.Position hoverHandle;

            public OV3P(UcZc owner) : base(owner)
            {
                this.owner = owner;
                this.SetMoving(false);
                this.SetResizing(false);
                this.LclB(4096);
            }

            public bool nVGr()
            {
                return this.moving;
            }

            private void SetMoving(bool value)
            {
                this.moving = value;
            }

            public bool MVGc()
            {
                return this.resizing;
            }

            private void SetResizing(bool value)
            {
                this.resizing = value;
            }

            public bool HVGO()
            {
                return this.hovered;
            }

            private void SetHovered(bool value)
            {
                this.hovered = value;
            }

            public Quaratia.Platform.Position xVGq()
            {
                return this.hoverHandle;
            }

            private void SetHoverHandle(Quaratia.Platform.Position value)
            {
                this.hoverHandle = value;
            }

            /// <summary>
            /// Uses the BMtx cursor when no handle is hovered; otherwise the cursor comes from the
            /// hovered handle.
            /// </summary>
            public override BMwZ.mMwX VLaW()
            {
                if (global::Quaratia.Platform.PlatformEnumExtensions.None(this.xVGq()))
                {
                    return BMwZ.mMwX.BMtx();
                }

                return global::Quaratia.Platform.PlatformEnumExtensions.Cursor(this.xVGq());
            }

            public void sV35(global::Quaratia.Geometry.Vector2D point)
            {
                this.dragStart = point;
                this.SetMoving(true);
            }

            /// <summary>
            /// Stored bounds carry an extra 10 added by SetBounds, and this subtracts 10 again. Any
            /// code that writes the bounds must go through SetBounds to keep the two in step.
            /// </summary>
            public global::Geometry.Rect IVGy()
            {
                return this.ccl3().UA8i() - 10d;
            }

            private void SetBounds(global::Geometry.Rect bounds)
            {
                this.jclM(bounds + 10d);
            }

            /// <summary>
            /// Shifts by pointer minus dragStart. For example, with dragStart (100,100) and the
            /// pointer at (110,95), the frame moves by (10,-5) and the next step is measured from
            /// (110,95).
            /// </summary>
            public void Move(global::Quaratia.Geometry.Vector2D point)
            {
                var bounds = this.IVGy() + point - this.dragStart;
                this.SetBounds(bounds);
                this.dragStart = point;
                this.owner.SizeLabel.RVEa(bounds);
                this.owner.SizeLabel.Visible = true;
            }

            /// <summary>
            /// Applies the last offset, clears the moving flag and hides the label; dragStart is
            /// left as it is, since the move is over.
            /// </summary>
            public void UV34(global::Quaratia.Geometry.Vector2D point)
            {
                this.SetMoving(false);
                this.SetBounds(this.IVGy() + point - this.dragStart);
                this.owner.SizeLabel.Visible = false;
            }

            public void oV38(Quaratia.Platform.Position handle, global::Quaratia.Geometry.Vector2D point)
            {
                this.dragStart = point;
                this.SetResizing(true);
                this.dragHandle = handle;
            }

            /// <summary>
            /// ResizeTo returns a delta already negated for Top and Left handles. Negating it back
            /// turns it into pointer movement before it is added to dragStart. If the size was
            /// clamped, dragStart lags behind the pointer by the part that was clamped away.
            /// </summary>
            public void mV3J(global::Quaratia.Geometry.Vector2D point)
            {
                var delta = this.ResizeTo(point);
                if (this.dragHandle.HasFlag(Quaratia.Platform.Position.Top))
                {
                    delta.Y = delta.Y * -1d;
                }

                if (this.dragHandle.HasFlag(Quaratia.Platform.Position.Left))
                {
                    delta.X = delta.X * -1d;
                }

                this.dragStart = this.dragStart + delta;

                var bounds = this.IVGy();
                this.owner.SizeLabel.RVEa(bounds);
                this.owner.SizeLabel.Visible = true;
            }

            /// <summary>
            /// Dragging a Top or Left handle toward negative coordinates should grow the frame, so
            /// those components are negated. Pure edge handles lock the other axis to zero. iA57
            /// then resizes the bounds using an anchor that m160 derives from the handle.
            /// </summary>
            private global::Quaratia.Geometry.Vector2D ResizeTo(global::Quaratia.Geometry.Vector2D point)
            {
                var delta = point - this.dragStart;
                if (this.dragHandle.HasFlag(Quaratia.Platform.Position.Top))
                {
                    delta.Y = delta.Y * -1d;
                }

                if (this.dragHandle.HasFlag(Quaratia.Platform.Position.Left))
                {
                    delta.X = delta.X * -1d;
                }

                if (this.dragHandle == Quaratia.Platform.Position.Top || this.dragHandle == Quaratia.Platform.Position.Bottom)
                {
                    delta.X = 0d;
                }

                if (this.dragHandle == Quaratia.Platform.Position.Left || this.dragHandle == Quaratia.Platform.Position.Right)
                {
                    delta.Y = 0d;
                }

                var bounds = this.IVGy();
                var resized = bounds.iA57(new global::Geometry.Size2D(delta.X, delta.Y), global::Quaratia.Platform.PlatformEnumExtensions.m160(this.dragHandle));
                // Clamps the size to at least 1 on each axis. For example, with width 30 and a
                // delta of -50, the trial width is too small, so delta.X becomes 1 - 30 = -29.
                if (resized.Width < 1d)
                {
                    delta.X = 1d - bounds.Width;
                }

                if (resized.Height < 1d)
                {
                    delta.Y = 1d - bounds.Height;
                }

                var result = bounds.iA57(new global::Geometry.Size2D(delta.X, delta.Y), global::Quaratia.Platform.PlatformEnumExtensions.m160(this.dragHandle));
                this.SetBounds(result.lA5l(0));
                return delta;
            }

            /// <summary>
            /// Applies one last resize step at the release point and hides the label; the returned
            /// delta is not needed because the resize ends here.
            /// </summary>
            public void QV3p(global::Quaratia.Geometry.Vector2D point)
            {
                this.SetResizing(false);
                this.ResizeTo(point);
                this.owner.SizeLabel.Visible = false;
            }

            /// <summary>
            /// A hidden frame reports no hover and clears its handle. Each handle zone is a square
            /// of size 3/Zoom around a corner or edge point, so at zoom 2 the zone measures 1.5.
            /// The zones are tested in order and the first match wins, so on a tiny frame the
            /// corners listed first take precedence.
            /// </summary>
            public bool MV3z()
            {
                if (!this.Visible)
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.None);
                    return false;
                }

                var mouse = this.Editor.fcbH();
                var inside = this.Visible && this.KclL(mouse);
                var handleSize = 3d / this.Editor.Zoom;
                var bounds = this.IVGy();

                if (bounds.rFN8().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.TopLeft);
                }
                else if (bounds.AFcx().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.Top);
                }
                else if (bounds.lFNJ().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.TopRight);
                }
                else if (bounds.NFNz().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.Left);
                }
                else if (bounds.aFcr().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.Right);
                }
                else if (bounds.SFN2().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.BottomLeft);
                }
                else if (bounds.wFcg().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.Bottom);
                }
                else if (bounds.WFNp().EAP7(handleSize).Contains(mouse))
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.BottomRight);
                }
                else
                {
                    this.SetHoverHandle(Quaratia.Platform.Position.None);
                }

                // A handle zone can reach outside the frame, so a handle counts as hovered even
                // when KclL reports the pointer outside the frame.
                this.SetHovered(inside || !global::Quaratia.Platform.PlatformEnumExtensions.None(this.xVGq()));

                if (this.HVGO())
                {
                    this.Editor.jcbs(this.VLaW());
                }

                return this.HVGO();
            }

            /// <summary>
            /// Outlines the frame with a solid pen and then a dashed one, then marks the eight
            /// handle squares with sASb at the same points MV3z tests.
            /// </summary>
            public override void KLZy(xAkU.PAk1 context)
            {
                var bounds = eAZd.PAZt.WAZz(this.IVGy(), context);
                var padding = default(System.Nullable<BAW8.BoundingBox>);

                var box = new AAfl.ShapePath(padding, Quaratia.Platform.BoxModel.BorderBox);
                box.XAvW(new BAW8.BoundingBox(2d));

                var solidPen = new AxShape.AxLinePen(KABK.fABu.jAt1(), 2d);
                solidPen.qAnw(Quaratia.Platform.AxDashStyle.Solid);

                var dashedPen = new AxShape.AxLinePen(KABK.fABu.Black, 2d);
                dashedPen.qAnw(Quaratia.Platform.AxDashStyle.Custom);
                dashedPen.iAnQ(DashPattern);

                box.AddRectangle((NA5v.GA5f)bounds.lA5l(0));

                using (eAZd.PAZt.MAZh(context, default(global::Quaratia.Geometry.Vector2D)))
                {
                    context.nFgu(solidPen, box);
                    context.nFgu(dashedPen, box);
                }

                eAZd.PAZt.sASb(context, bounds.rFN8().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.AFcx().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.lFNJ().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.NFNz().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.aFcr().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.SFN2().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.wFcg().EAP7(3d).lA5l(0), false, false, false);
                eAZd.PAZt.sASb(context, bounds.WFNp().EAP7(3d).lA5l(0), false, false, false);
            }

            /// <summary>
            /// Fits the frame to the outline bounds of the selection and sets the label text
            /// without showing it. Moving is cleared, so a move in progress does not carry over.
            /// </summary>
            public void MVGx()
            {
                this.SetMoving(false);
                var selection = global::eIpl.DiagramObjectExtensions.OutlineBounds(this.owner.Editor.Selection);
                this.SetBounds(selection);
                this.owner.SizeLabel.RVEa(selection);
            }
        }
    }
}
