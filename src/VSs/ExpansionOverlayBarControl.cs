/*
 * Draws scrollbar-style overlay thumbs over a diagram view and lets the user drag them to scroll.
 * wMz is a hot zone that looks up a resource entry by its key on each render and draws that
 * entry's content into its bounds. NSx owns one horizontal and one vertical fWN bar and shows or
 * hides them on pointer entry, pointer exit and owner view changes. When the view changes and
 * Yd3.BWV is false, NSx places each bar with Nyp4. A drag runs xCUT first, which snapshots the
 * viewport and grab offset, then Scaled for each move, which scrolls the editor, then Moved, which
 * ends the drag.
 */
namespace VSs
{
    using cSr;
    using gxqi;
    using Ix7j;
    using MS3;

    public class wMz : DrawingHotZone
    {
        /// <summary>
        /// Lookup key for the drawn content; it is resolved on every render, so no content is
        /// cached here.
        /// </summary>
        private readonly string _resourceKey;

        private yxAb.GxAR GetContent()
        {
            nxAg.NxAU entry = norratra.HtN.avcn().CvQn(_resourceKey);
            return entry.Pm7S();
        }

        public wMz(DiagramMode owner, string resourceKey)
            : base(owner)
        {
            VxDz.txDm.oWct5B();
            _resourceKey = resourceKey;
        }

        /// <summary>
        /// Draws the resolved content into the full bounds of the hot zone.
        /// </summary>
        protected override void Render(jx7C context, Qxqy bounds)
        {
            context.tCym(GetContent(), bounds);
        }
    }
}

namespace tSd
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Platform;
    using cSr;
    using gxqi;
    using Ix7j;
    using MS3;
    using pdN;
    using PM6;
    using vxqL = global::Geometry.Vector2D;

    /// <summary>
    /// The bars are added as hot zones in the constructor, and both owner events call Oyq9 so the
    /// thumbs follow view changes.
    /// </summary>
    public class NSx : DiagramMode
    {
        private readonly fWN _verticalBar;
        private readonly fWN _horizontalBar;

        public NSx(RMZ owner)
            : base(owner, true)
        {
            VxDz.txDm.oWct5B();
            fWN verticalBar = new fWN(this, Orientation.Vertical);
            _verticalBar = verticalBar;
            AddHotZone(verticalBar);
            fWN horizontalBar = new fWN(this, Orientation.Horizontal);
            _horizontalBar = horizontalBar;
            AddHotZone(horizontalBar);
            owner.AddHandlerFour(new EventHandler(OnViewChanged));
            owner.AddHandlerThree(new EventHandler(OnViewChanged));
        }

        private void OnViewChanged(object sender, EventArgs e)
        {
            Oyq9();
        }

        /// <summary>
        /// When Yd3.BWV is true, both bars are hidden and the method returns before positioning, so
        /// their last rectangles stay as they were.
        /// </summary>
        public void Oyq9()
        {
            _horizontalBar.Visible = !Yd3.BWV;
            _verticalBar.Visible = !Yd3.BWV;
            if (Yd3.BWV)
            {
                return;
            }
            Qxqy viewport = Editor.OMjx();
            _horizontalBar.Nyp4(viewport);
            _verticalBar.Nyp4(viewport);
        }

        public override void MouseEnter()
        {
            SetBarsVisible(true);
            base.MouseEnter();
        }

        public override void MouseLeave()
        {
            SetBarsVisible(false);
            base.MouseLeave();
        }

        /// <summary>
        /// Showing a bar still requires Yd3.BWV to be false, and hiding clears both bars whatever
        /// that flag is.
        /// </summary>
        private void SetBarsVisible(bool visible)
        {
            _horizontalBar.Visible = visible ? !Yd3.BWV : false;
            _verticalBar.Visible = visible ? !Yd3.BWV : false;
        }

        /// <summary>
        /// Yields between zero and two rectangles, horizontal first, and only for bars that are
        /// currently visible.
        /// </summary>
        public IEnumerable<Qxqy> yyqF()
        {
            if (_horizontalBar.Visible)
            {
                yield return _horizontalBar.GetBoundingRect();
            }
            if (_verticalBar.Visible)
            {
                yield return _verticalBar.GetBoundingRect();
            }
        }

        /// <summary>
        /// One draggable thumb whose track runs along the bottom edge (horizontal) or right edge
        /// (vertical) of the viewport.
        /// </summary>
        public class fWN : DrawingHotZone
        {
            private readonly Orientation _orientation;
            /// <summary>
            /// Set in xCUT and read in Scaled, so a drag must start with xCUT for these values to
            /// be current.
            /// </summary>
            private vxqL _grabOffset;
            private Qxqy _viewport;
            private bool _isPointerOver;
            private bool _isDragging;

            public fWN(NSx owner, Orientation orientation)
                : base(owner)
            {
                VxDz.txDm.oWct5B();
                _orientation = orientation;
                MovementFreedom freedom;
                // Restricts dragging to the bar's own axis, so a horizontal thumb only moves
                // sideways.
                if (orientation != Orientation.Horizontal)
                    freedom = MovementFreedom.Vertical;
                else
                    freedom = MovementFreedom.Horizontal;
                SetMovementFreedom(freedom);
                SetOrder(16);
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected override ScalingMode GetScalingMode()
            {
                return ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override int GetPriority()
            {
                return 0;
            }

            protected override void Render(jx7C context, Qxqy bounds)
            {
                bool active = _isPointerOver || _isDragging;
                // The bar is drawn thicker while hovered or dragged; 9 is the resting thickness.
                double thickness = active ? AppRuntime.AppHost.Assets.tCl5() : 9d;
                // Pushes the bar toward the outer edge of its band; for example, if mClF()
                // returned 12 and the bar is resting, the offset is 12 - 9 - 1 = 2.
                double offset = AppRuntime.AppHost.Assets.mClF() - thickness - 1d;
                Qxqy barBounds;
                if (_orientation == Orientation.Horizontal)
                    barBounds = new Qxqy(bounds.X, bounds.Y + offset, bounds.Width, thickness);
                else
                    barBounds = new Qxqy(bounds.X + offset, bounds.Y, thickness, bounds.Height);
                norratra.HtN theme = AppRuntime.AppHost.Assets;
                theme.mvcG(context, barBounds, active ? AppRuntime.AppHost.Assets.xClc() : 0d, true);
            }

            /// <summary>
            /// Computes the thumb rectangle from the viewport; both branches use the same math,
            /// mirrored across axes.
            /// </summary>
            public void Nyp4(Qxqy viewport)
            {
                if (_orientation == Orientation.Horizontal)
                {
                    // The track is a band mClF() thick along the viewport's bottom edge.
                    Qxqy track = new Qxqy(viewport.X, viewport.Bottom - AppRuntime.AppHost.Assets.mClF(), viewport.Width, AppRuntime.AppHost.Assets.mClF());
                    global::Quaratia.SizeD contentSize = Editor.OMpT().As2O() - PM6.RMZ.YMrA() * Editor.BMAA();
                    // The fraction of the content that is visible, per axis; it scales both the
                    // thumb length and its travel.
                    global::Quaratia.SizeD ratio = viewport.Size / contentSize;
                    // The thumb keeps a minimum length of 80; for example, a track 800 wide with
                    // ratio 0.5 gives a thumb of 400, and with ratio 0.05 it gives 80 instead of
                    // 40.
                    global::Quaratia.SizeD thumbSize = new global::Quaratia.SizeD(Math.Max(track.Width * ratio.Width, 80d), AppRuntime.AppHost.Assets.mClF());
                    // Maps the viewport's scrolled position onto the track and centres the thumb
                    // on that point by subtracting half its length.
                    double thumbOffset = (viewport.X - PM6.RMZ.GMrN().X * Editor.BMAA()) * ratio.Width - thumbSize.Width / 2d;
                    // Keeps the thumb inside the track, from its start up to the track length
                    // minus the thumb length.
                    thumbOffset = global::Shared.Numerics.NumberExtensions.Clamp(thumbOffset, 0d, track.Width - thumbSize.Width);
                    vxqL thumbLocation = new vxqL(track.X + thumbOffset, track.Y);
                    SetRectangle(new Qxqy(thumbLocation, thumbSize));
                }
                else
                {
                    Qxqy track = new Qxqy(viewport.Right - AppRuntime.AppHost.Assets.mClF(), viewport.Y, AppRuntime.AppHost.Assets.mClF(), viewport.Height);
                    global::Quaratia.SizeD contentSize = Editor.OMpT().As2O() - PM6.RMZ.YMrA() * Editor.BMAA();
                    global::Quaratia.SizeD ratio = viewport.Size / contentSize;
                    global::Quaratia.SizeD thumbSize = new global::Quaratia.SizeD(AppRuntime.AppHost.Assets.mClF(), Math.Max(track.Height * ratio.Height, 80d));
                    double thumbOffset = (viewport.Y - PM6.RMZ.GMrN().Y * Editor.BMAA()) * ratio.Height - thumbSize.Height / 2d;
                    thumbOffset = global::Shared.Numerics.NumberExtensions.Clamp(thumbOffset, 0d, track.Height - thumbSize.Height);
                    vxqL thumbLocation = new vxqL(track.X, track.Y + thumbOffset);
                    SetRectangle(new Qxqy(thumbLocation, thumbSize));
                }
            }

            /// <summary>
            /// Starts a drag: it passes true to os2k, and Moved later passes false. It also stores
            /// the viewport and the press point's offset from the thumb centre, scaled by BMAA().
            /// </summary>
            public override bool xCUT(vxqL point)
            {
                Editor.OMpT().os2k(true);
                _viewport = Editor.OMjx();
                _grabOffset = (point - GetBounds().Center) * Editor.BMAA();
                return base.xCUT(point);
            }

            /// <summary>
            /// Converts the pointer position back into a scroll position for each drag step,
            /// changing only the bar's axis.
            /// </summary>
            public override void Scaled(double deltaX, double deltaY, vxqL point)
            {
                _isDragging = true;
                global::Quaratia.SizeD scrollableSize = Editor.OMpT().As2O() / Editor.BMAA() - PM6.RMZ.YMrA();
                // Uses the viewport captured at the previous step, not a fresh one, to turn thumb
                // travel into content distance.
                global::Quaratia.SizeD ratio = _viewport.Size / scrollableSize;
                if (_orientation == Orientation.Horizontal)
                {
                    // Subtracts the grab offset so the point where the thumb was grabbed stays
                    // under the pointer, then divides by the ratio to move from track units to
                    // content units.
                    double position = (Editor.syhk.X - _grabOffset.X - _viewport.X) / ratio.Width + PM6.RMZ.GMrN().X;
                    // Clamps between GMrN() and GMrN() plus the scrollable size, then multiplies
                    // by BMAA() before passing the point to NCGf.
                    double x = global::Shared.Numerics.NumberExtensions.Clamp(position, PM6.RMZ.GMrN().X, scrollableSize.Width + PM6.RMZ.GMrN().X) * Editor.BMAA();
                    Editor.OMpT().NCGf(new vxqL(x, _viewport.Y));
                }
                else
                {
                    double position = (Editor.syhk.Y - _grabOffset.Y - _viewport.Y) / ratio.Height + PM6.RMZ.GMrN().Y;
                    double y = global::Shared.Numerics.NumberExtensions.Clamp(position, PM6.RMZ.GMrN().Y, scrollableSize.Height + PM6.RMZ.GMrN().Y) * Editor.BMAA();
                    Editor.OMpT().NCGf(new vxqL(_viewport.X, y));
                }
                // Re-reads the viewport after scrolling so the next drag step uses the updated
                // position.
                _viewport = Editor.OMjx();
                base.Scaled(deltaX, deltaY, point);
            }

            /// <summary>
            /// Ends the drag: the bar returns to its hover or resting thickness, and os2k receives
            /// false to match the true passed in xCUT.
            /// </summary>
            public override void Moved(double dx, double dy)
            {
                _isDragging = false;
                Editor.OMpT().os2k(false);
                base.Moved(dx, dy);
            }

            /// <summary>
            /// Records hover so Render draws the thicker active bar.
            /// </summary>
            public override bool jCSB()
            {
                _isPointerOver = true;
                return base.jCSB();
            }

            /// <summary>
            /// Clears the hover flag; while a drag is still in progress, the bar stays active.
            /// </summary>
            public override bool OCST()
            {
                _isPointerOver = false;
                return base.OCST();
            }
        }
    }
}
