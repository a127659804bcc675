/*
 * Overlays two draggable thumbs on an item, one per axis, sized and placed from the editor bounds
 * relative to the page. The constructor adds both u8f children and subscribes OnItemChanged to two
 * item events, each of which calls KOeN to hide or reposition the thumbs. yFjf shows the thumbs
 * and pFjZ hides them, but they stay hidden whenever Gei.deX.qcP is true. Dragging a thumb sends a
 * new position through Editor.WGb9().XFxe, and TOeC reports the bounds of whichever thumbs are
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using System.ComponentModel;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace r0e
{
    public class Q0r : E0G.Q0q
    {
        /// <summary>
        /// A single thumb bar restricted to its own axis. It tracks hover and drag state to draw
        /// itself thicker, and converts pointer movement back into a position.
        /// </summary>
        public class u8f : x0X.p0f
        {
            readonly Q0r owner;

            readonly Orientation orientation;

            /// <summary>
            /// dragOffset is the press point's distance from the thumb centre, scaled by xGCy.
            /// dragStartBounds holds the bounds from Editor.KGCZ() and is refreshed after each move
            /// step.
            /// </summary>
            irxv.srxh dragOffset;
            DrxM.prxs dragStartBounds;
            bool hovered;
            bool dragging;

            public u8f(Q0r parent, Orientation orientation) : base(parent)
            {
                this.orientation = orientation;
                SF8B(orientation == Orientation.Horizontal ? MovementFreedom.Horizontal : MovementFreedom.Vertical);
                vOSX(16);
            }

            protected override ScalingMode qFj3()
            {
                return ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;
            }

            public override int qFjB()
            {
                return 0;
            }

            protected override void Render(lrbk.FrbA canvas, DrxM.prxs bounds)
            {
                bool highlighted = hovered || dragging;
                // A normal bar is 9 units thick and a highlighted one uses yF7S(). The offset
                // places the bar so it ends one unit short of the far edge of the XF7x()-wide
                // strip.
                double size = highlighted ? B7o.O78.cq50().yF7S() : 9;
                var offset = B7o.O78.cq50().XF7x() - size - 1;

                if (orientation == Orientation.Horizontal)
                {
                    bounds = new DrxM.prxs(bounds.X, bounds.Y + offset, bounds.Width, size);
                }
                else
                {
                    bounds = new DrxM.prxs(bounds.X + offset, bounds.Y, size, bounds.Height);
                }

                B7o.O78.cq50().EqaI(canvas, bounds, highlighted ? B7o.O78.cq50().MF7V() : 0, true);
            }

            public void bObn(DrxM.prxs bounds)
            {
                var lineWidth = B7o.O78.cq50().XF7x();

                if (orientation == Orientation.Horizontal)
                {
                    var trackBounds = new DrxM.prxs(bounds.X, bounds.Bottom - lineWidth, bounds.Width, lineWidth);
                    var pageSize = Editor.WGb9().NYZZ() - sQP.HQ4.IGby() * Editor.xGCy();
                    // The ratio of the bounds to the page extent sets both the thumb's length
                    // along the track, never under 80, and its position. For example, bounds 800
                    // wide on a 3200-wide page give a ratio of 0.25, so a 400-wide track gets a
                    // 100-wide thumb.
                    var size = bounds.Size / pageSize;
                    var thumbSize = new xrnm.wrnp(Math.Max(trackBounds.Width * size.Width, 80), lineWidth);

                    // The scaled offset is centred on the thumb and then clamped so the thumb
                    // stays inside the track; continuing the example, an offset of 400 gives 400 ×
                    // 0.25 − 50 = 50.
                    var thumbX = (bounds.X - sQP.HQ4.sGb1().X * Editor.xGCy()) * size.Width - thumbSize.Width / 2;
                    thumbX = global::MathUtilities.MathExtensions.Clamp(thumbX, 0, trackBounds.Width - thumbSize.Width);
                    var thumbLocation = new irxv.srxh(trackBounds.X + thumbX, trackBounds.Y);
                    var thumbPosition = new DrxM.prxs(thumbLocation, thumbSize);
                    LOSZ(thumbPosition);
                }
                else
                {
                    // Mirrors the horizontal branch, with X and width swapped for Y and height.
                    var trackBounds = new DrxM.prxs(bounds.Right - lineWidth, bounds.Y, lineWidth, bounds.Height);
                    var pageSize = Editor.WGb9().NYZZ() - sQP.HQ4.IGby() * Editor.xGCy();
                    var size = bounds.Size / pageSize;
                    var thumbSize = new xrnm.wrnp(lineWidth, Math.Max(trackBounds.Height * size.Height, 80));

                    var thumbY = (bounds.Y - sQP.HQ4.sGb1().Y * Editor.xGCy()) * size.Height - thumbSize.Height / 2;
                    thumbY = global::MathUtilities.MathExtensions.Clamp(thumbY, 0, trackBounds.Height - thumbSize.Height);
                    var thumbLocation = new irxv.srxh(trackBounds.X, trackBounds.Y + thumbY);
                    var thumbPosition = new DrxM.prxs(thumbLocation, thumbSize);
                    LOSZ(thumbPosition);
                }
            }

            public override bool qFjv(irxv.srxh location)
            {
                // jYZM(true) here is paired with jYZM(false) in Moved, bracketing the whole drag.
                Editor.WGb9().jYZM(true);
                dragStartBounds = Editor.KGCZ();
                dragOffset = (location - fOSb().Center) * Editor.xGCy();

                return base.qFjv(location);
            }

            public override void EFjY(double dx, double dy, irxv.srxh mouseMoveBase)
            {
                dragging = true;
                var pageSize = Editor.WGb9().NYZZ() / Editor.xGCy() - sQP.HQ4.IGby();
                var thumbSize = dragStartBounds.Size / pageSize;

                if (orientation == Orientation.Horizontal)
                {
                    // Inverts the thumb mapping: the pointer minus the press offset and the start
                    // bounds is divided by the bounds-to-page ratio and shifted by the page
                    // origin. The result is clamped to the page range and rescaled by xGCy, and
                    // XFxe then moves only this axis.
                    var moveNewX = (Editor.HOjf.X - dragOffset.X - dragStartBounds.X) / thumbSize.Width + sQP.HQ4.sGb1().X;
                    var newX = global::MathUtilities.MathExtensions.Clamp(moveNewX, sQP.HQ4.sGb1().X, pageSize.Width + sQP.HQ4.sGb1().X) * Editor.xGCy();
                    Editor.WGb9().XFxe(new irxv.srxh(newX, dragStartBounds.Y));
                }
                else
                {
                    var moveNewY = (Editor.HOjf.Y - dragOffset.Y - dragStartBounds.Y) / thumbSize.Height + sQP.HQ4.sGb1().Y;
                    var newY = global::MathUtilities.MathExtensions.Clamp(moveNewY, sQP.HQ4.sGb1().Y, pageSize.Height + sQP.HQ4.sGb1().Y) * Editor.xGCy();
                    Editor.WGb9().XFxe(new irxv.srxh(dragStartBounds.X, newY));
                }

                // Refreshing the start bounds makes the next move step measure from where this one
                // left the view.
                dragStartBounds = Editor.KGCZ();
                base.EFjY(dx, dy, mouseMoveBase);
            }

            public override void Moved(double dx, double dy)
            {
                // Clears the drag flag and the editor mode set on press, so Render falls back to
                // the hover state alone.
                dragging = false;
                Editor.WGb9().jYZM(false);
                base.Moved(dx, dy);
            }

            public override bool fF8Y()
            {
                hovered = true;
                return base.fF8Y();
            }

            public override bool qF8v()
            {
                hovered = false;
                return base.qF8v();
            }
        }

        private readonly u8f verticalThumb;
        private readonly u8f horizontalThumb;

        public Q0r(sQP.HQ4 item) : base(item, true)
        {
            verticalThumb = new u8f(this, Orientation.Vertical);
            dO3m(verticalThumb);
            horizontalThumb = new u8f(this, Orientation.Horizontal);
            dO3m(horizontalThumb);

            item.yGzu(OnItemChanged);
            item.cGzE(OnItemChanged);
        }

        void OnItemChanged(object sender, EventArgs e)
        {
            KOeN();
        }

        public void KOeN()
        {
            // While Gei.deX.qcP is true, both thumbs are hidden and no repositioning is done.
            horizontalThumb.Visible = !Gei.deX.qcP;
            verticalThumb.Visible = !Gei.deX.qcP;

            if (Gei.deX.qcP)
                return;

            var parentBounds = Editor.KGCZ();
            horizontalThumb.bObn(parentBounds);
            verticalThumb.bObn(parentBounds);
        }

        public override void yFjf()
        {
            SetThumbsVisible(true);
            base.yFjf();
        }

        public override void pFjZ()
        {
            SetThumbsVisible(false);
            base.pFjZ();
        }

        void SetThumbsVisible(bool show)
        {
            // A show request is still overridden while Gei.deX.qcP is true.
            horizontalThumb.Visible = show && !Gei.deX.qcP;
            verticalThumb.Visible = show && !Gei.deX.qcP;
        }

        public IEnumerable<DrxM.prxs> TOeC()
        {
            // Yields nothing when neither thumb is visible, otherwise one rectangle per visible
            // thumb, horizontal first.
            if (horizontalThumb.Visible)
            {
                yield return horizontalThumb.vOS0();
            }

            if (verticalThumb.Visible)
            {
                yield return verticalThumb.vOS0();
            }
        }
    }
}
