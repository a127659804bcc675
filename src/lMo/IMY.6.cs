using System;
using Quaratia.Diagram;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System.Linq;

namespace lMo
{
    public partial class IMY : cSr.DiagramMode
    {
        /// <summary>
        /// Guides and handles of an image's preserved corners: one dashed guide and one handle per
        /// edge (build B's twin is GQI.R8a).
        /// </summary>
        private partial class dWp
        {
            private readonly ImageBox image;
            private readonly IMY owner;
            private readonly Up4 topGuide, bottomGuide, leftGuide, rightGuide;
            private readonly UpL topHandle, bottomHandle, leftHandle, rightHandle;

            public dWp(ImageBox imageBox, IMY owner)
            {
                this.owner = owner;
                image = imageBox;
                image.DataChanged += OnImageChanged;
                topGuide = AddHandle(new Up4(image, Orientation.Horizontal, owner));
                bottomGuide = AddHandle(new Up4(image, Orientation.Horizontal, owner));
                leftGuide = AddHandle(new Up4(image, Orientation.Vertical, owner));
                rightGuide = AddHandle(new Up4(image, Orientation.Vertical, owner));
                topHandle = AddHandle(new UpL(this, Orientation.Horizontal, 0, owner));
                bottomHandle = AddHandle(new UpL(this, Orientation.Horizontal, 1, owner));
                leftHandle = AddHandle(new UpL(this, Orientation.Vertical, 0, owner));
                rightHandle = AddHandle(new UpL(this, Orientation.Vertical, 1, owner));
                // Handles stay hidden until preserve corners is on and an image is present.
                JyYe(false);
            }

            internal void eyYf() => JyYe(false);

            private T AddHandle<T>(T handle) where T : mpj
            {
                owner.AddHotZone(handle);
                return handle;
            }

            private void OnImageChanged(object sender, S2p.ValueEventArgs<object> e) => JyYe(false);

            /// <summary>
            /// Guides and handles are placed in unrotated widget coordinates, then turned with the
            /// widget around its center. Guides are shown only while a handle is dragged.
            /// </summary>
            private void JyYe(bool showGuides)
            {
                if (image.PreserveCornersEnabled && image.DisplayImage != null)
                {
                    var size = image.Size;
                    var imageSize = image.DisplayImage.Size;
                    var bounds = image.Rect + owner.Origin;
                    var offset = bounds.Location;
                    var center = bounds.Center;
                    var corners = image.PreserveCornersRect;
                    var rotation = image.Rotation;
                    // Corner fractions are scaled by the display image size; a guide reaches 5
                    // units past each end. Right and bottom are placed from the widget's far edge.
                    var left = corners.X * imageSize.Width;
                    var right = size.Width - (1d - corners.Right) * imageSize.Width;
                    var top = corners.Y * imageSize.Height;
                    var bottom = size.Height - (1d - corners.Bottom) * imageSize.Height;
                    Place(leftGuide, new gxqi.Qxqy(left, -5d, 1d, size.Height + 10d), offset, center, rotation);
                    Place(leftHandle, new gxqi.Qxqy(left - 3d, -11d, 6d, 6d), offset, center, rotation);
                    Place(rightGuide, new gxqi.Qxqy(right, -5d, 1d, size.Height + 10d), offset, center, rotation);
                    Place(rightHandle, new gxqi.Qxqy(right - 3d, -11d, 6d, 6d), offset, center, rotation);
                    Place(topGuide, new gxqi.Qxqy(-5d, top, size.Width + 10d, 1d), offset, center, rotation);
                    Place(topHandle, new gxqi.Qxqy(-11d, top - 3d, 6d, 6d), offset, center, rotation);
                    Place(bottomGuide, new gxqi.Qxqy(-5d, bottom, size.Width + 10d, 1d), offset, center, rotation);
                    Place(bottomHandle, new gxqi.Qxqy(-11d, bottom - 3d, 6d, 6d), offset, center, rotation);
                    // Handle positions are compared along the image's own axes; when the stretched
                    // area has inverted, a pair would cross over, and is hidden instead.
                    var angle = rotation * Math.PI / 180d;
                    var sin = Math.Sin(angle);
                    var cos = Math.Cos(angle);
                    var rightPosition = rightHandle.GetBounds().wChI();
                    var leftPosition = leftHandle.GetBounds().wChI();
                    var pairShown = rightPosition.X * cos + rightPosition.Y * sin >= leftPosition.X * cos + leftPosition.Y * sin;
                    leftHandle.SetShown(pairShown);
                    rightHandle.SetShown(pairShown);
                    var bottomPosition = bottomHandle.GetBounds().wChI();
                    var topPosition = topHandle.GetBounds().wChI();
                    pairShown = bottomPosition.Y * cos - bottomPosition.X * sin >= topPosition.Y * cos - topPosition.X * sin;
                    topHandle.SetShown(pairShown);
                    bottomHandle.SetShown(pairShown);
                }
                else
                {
                    leftHandle.SetShown(false);
                    rightHandle.SetShown(false);
                    topHandle.SetShown(false);
                    bottomHandle.SetShown(false);
                }
                leftGuide.SetShown(showGuides, true);
                rightGuide.SetShown(showGuides, true);
                topGuide.SetShown(showGuides, true);
                bottomGuide.SetShown(showGuides, true);
            }

            private static void Place(mpj zone, gxqi.Qxqy rect, global::Geometry.Vector2D offset, global::Geometry.Vector2D center, double rotation)
            {
                rect.Location = rect.Location + offset;
                zone.SetBounds(new SxqS.SxqM(rect, center, rotation));
            }

            /// <summary>A guide or handle along one orientation, shown only when SetShown last set it on (build B's twin is GQI.R8a.Mok).</summary>
            private abstract class mpj : tMk.YMN
            {
                private readonly Orientation orientation;
                private bool shown;

                protected mpj(ImageBox imageBox, IMY owner, Orientation orientation) : base(imageBox, owner)
                {
                    this.orientation = orientation;
                }

                protected Orientation Orientation => orientation;

                public override bool SCUa() => base.SCUa() && shown;

                internal void SetShown(bool value, bool update = false)
                {
                    shown = value;
                    if (update)
                    {
                        Update();
                    }
                }
            }

            private partial class UpL : mpj
            {
                private readonly dWp Lyz0;
                private readonly ImageBox Oyzv;
                private readonly int side;
                /// <summary>The handle center and the corner rect at press time; every drag step is measured from these.</summary>
                private global::Geometry.Vector2D yyzm;
                private gxqi.Qxqy WyzW;

                public UpL(dWp owner, Orientation orientation, int side, IMY tool) : base(owner.image, tool, orientation)
                {
                    Lyz0 = owner;
                    Oyzv = owner.image;
                    this.side = side;
                    // A handle on a vertical guide moves sideways, one on a horizontal guide up and down.
                    SetMovementFreedom(G2e.a2K.Vertical(orientation) ? MovementFreedom.Horizontal : MovementFreedom.Vertical);
                }

                private int eyzy() => side;

                protected override void pCUc()
                {
                }

                /// <summary>The cursor follows the handle's freedom turned by the widget rotation.</summary>
                public override bxT8.rxTa GetStyle() => G2e.a2K.Rotated(GetMovementFreedom(), Rotation) == MovementFreedom.Horizontal ? bxT8.rxTa.gWbs() : bxT8.rxTa.DWb0();

                public override bool xCUT(global::Geometry.Vector2D p)
                {
                    yyzm = GetBounds().Center;
                    WyzW = Oyzv.PreserveCornersRect;
                    return base.xCUT(p);
                }

                /// <summary>
                /// An orange triangle of constant screen size (border width too), centred on the
                /// handle's rotated bounds; vertical handles are turned 180 degrees and horizontal
                /// ones 90, so each faces its guide.
                /// </summary>
                public override void Render(Ix7j.jx7C canvas)
                {
                    var bounds = GetBounds();
                    var rect = bounds.pWTJ();
                    var center = bounds.BoundingRect.Center;
                    var scale = 1d / Editor.BMAA();
                    var handleRect = new gxqi.Qxqy(center.X - rect.Width * scale / 2d, center.Y - rect.Height * scale / 2d, rect.Width * scale, rect.Height * scale);
                    var path = rxAc.PathData.FromTriangle(new SxqS.SxqM(handleRect, bounds.Rotation + (G2e.a2K.Vertical(Orientation) ? 180d : 90d)), 0d, new global::Quaratia.RectD(scale));
                    canvas.gCy3(nxAg.NxAU.Um7F(255, 102, 0).Pm7S(), path);
                    canvas.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.Black, 1d), path);
                }

                public override void Scaled(double dx, double dy, global::Geometry.Vector2D point)
                {
                    // While dragging, the model is written directly for live feedback. The
                    // undoable edit is recorded only in Moved.
                    Oyzv.PreserveCornersRect = CyzM(new global::Geometry.Vector2D(dx, dy), Orientation, eyzy());
                    Oyvo();
                    Lyz0.JyYe(true);
                    base.Scaled(dx, dy, point);
                }

                /// <summary>
                /// Calculate the new size for the preserved corners rect.
                /// </summary>
                private gxqi.Qxqy CyzM(global::Geometry.Vector2D dragVec, Orientation orientation, int edge)
                {
                    // The drag is measured from the grab origin, less an offset, in editor
                    // coordinates.
                    var drag = yyzm + dragVec - qyvn();
                    var rect = Oyzv.PreserveCornersRect;

                    // convert the mouse movement into change in x, y, width, height
                    var imageSize = Oyzv.DisplayImage?.Size ?? Oyzv.Size;
                    var sizingRect = Oyzv.SizingRect;
                    // The image-to-sizing-rect mapping is inverted here, so the drag is expressed
                    // in image space, where the preserved-corners rect is held as fractions of the
                    // image size.
                    var mapping = new SxqS.SxqM(new gxqi.Qxqy(global::Geometry.Vector2D.Zero, imageSize), sizingRect.aChq(), sizingRect.kChT()).RChr();
                    var imageDrag = mapping.Invert() * drag;

                    if (G2e.a2K.Vertical(orientation))
                    {
                        // The rect is in normalized units, so a pixel is 1 divided by the image
                        // size; for example, with a 200-pixel wide image, ten pixels is 0.05.
                        var tenPixelsX = 10d / imageSize.Width;
                        var onePixelX = 1d / imageSize.Width;
                        if (edge == 0)
                        {
                            // The left edge stops one pixel before the right edge, and may go at
                            // most ten pixels beyond the image's left side.
                            var left = global::Shared.Numerics.NumberExtensions.Max(global::Shared.Numerics.NumberExtensions.Min(imageDrag.X, rect.Right - onePixelX), -tenPixelsX);
                            // The right edge stays fixed while the left edge moves, so the width
                            // absorbs the change.
                            var width = rect.Width - left + rect.X;
                            return new gxqi.Qxqy(left, rect.Y, width, rect.Height);
                        }

                        // When the sizing rect is narrower than the image, the drag is shifted by
                        // the missing fraction, so that the right edge measures from the image's
                        // right side.
                        var offsetX = global::Shared.Numerics.NumberExtensions.IsNear(imageSize.Width, sizingRect.Width, 1e-05)
                            ? 0d
                            : 1d - sizingRect.Width / imageSize.Width;
                        var right = imageDrag.X + offsetX;
                        // The right margin is clamped the same way: the edge stays at least one
                        // pixel right of the left edge and at most ten pixels past the image edge.
                        var marginX = global::Shared.Numerics.NumberExtensions.Max(global::Shared.Numerics.NumberExtensions.Min(1d - right, 1d - rect.X - onePixelX), -tenPixelsX);
                        rect.Width = 1d - marginX - rect.X;
                        return rect;
                    }

                    var tenPixelsY = 10d / imageSize.Height;
                    var onePixelY = 1d / imageSize.Height;
                    if (edge == 0)
                    {
                        var top = global::Shared.Numerics.NumberExtensions.Max(global::Shared.Numerics.NumberExtensions.Min(imageDrag.Y, rect.Bottom - onePixelY), -tenPixelsY);
                        var height = rect.Height - top + rect.Y;
                        return new gxqi.Qxqy(rect.X, top, rect.Width, height);
                    }

                    var offsetY = global::Shared.Numerics.NumberExtensions.IsNear(imageSize.Height, sizingRect.Height, 1e-05)
                        ? 0d
                        : 1d - sizingRect.Height / imageSize.Height;
                    var bottom = imageDrag.Y + offsetY;
                    var marginY = global::Shared.Numerics.NumberExtensions.Max(global::Shared.Numerics.NumberExtensions.Min(1d - bottom, 1d - rect.Y - onePixelY), -tenPixelsY);
                    rect.Height = 1d - marginY - rect.Y;
                    return rect;
                }

                public override void Moved(double dx, double dy)
                {
                    gxqi.Qxqy c = CyzM(new global::Geometry.Vector2D(dx, dy), Orientation, eyzy());
                    // The final rect goes through an edit object, so the whole drag becomes a
                    // single undoable change.
                    Tyv8(new PreserveCornersEdit(Oyzv, c, WyzW));
                    Oyvo();
                    base.Moved(dx, dy);
                }
            }

            private class Up4 : mpj
            {
                public Up4(ImageBox imageBox, Orientation orientation, IMY owner) : base(imageBox, owner, orientation)
                {
                    SetActive(true);
                }

                protected override void pCUc()
                {
                }

                public override void Render(Ix7j.jx7C canvas)
                {
                    var thumb = GetBounds();
                    var pen = new global::Strokes.StrokePen(nxAg.NxAU.ImHq(), 1d);
                    pen.jmNj(AxDashStyle.Dash);

                    if (G2e.a2K.Vertical(Orientation))
                    {
                        // Dividing by the editor factor keeps the dashed line a constant on-screen
                        // width at any zoom.
                        pen.Width = thumb.Width / (2d * Editor.BMAA());
                        canvas.oCyy(pen, thumb.wChI(), thumb.LChf());
                    }
                    else
                    {
                        pen.Width = thumb.Height / (2d * Editor.BMAA());
                        canvas.oCyy(pen, thumb.wChI(), thumb.dCh9());
                    }
                }

                public override bool lCSo() => false;
            }
        }

        public class EWX : tMk.YMN
        {
            #region Data members

            /// <summary>
            /// Data model
            /// </summary>
            private readonly DynamicPanel dynamicPanel;

            #endregion

            #region Construction

            public EWX(DynamicPanel panel, IMY owner) : base(panel, owner)
            {
                dynamicPanel = panel;
                SetActive(true);
                SetOrder(16);
                Update();
            }

            #endregion

            public override bool lCSo() => false;

            public override void Render(Ix7j.jx7C canvas)
            {
                norratra.HtN.uvcs(canvas, GetBounds().pWTJ());
            }

            protected override void pCUc()
            {
                SetRectangle(Lyvp.ToRect(dynamicPanel.LocationInDiagram));
            }

            /// <summary>
            /// The pin keeps a fixed size and stays anchored at its upper-left corner regardless of
            /// zoom.
            /// </summary>
            protected override ScalingMode GetScalingMode() => ScalingMode.FixedSize | ScalingMode.FixedUpperLeft;

            public override bool SCUa()
            {
                // The handle is shown only when the base allows it and the panel is fixed.
                if (base.SCUa())
                    return dynamicPanel.IsFixed;
                return false;
            }

            public override bxT8.rxTa GetStyle() => bxT8.rxTa.Default;
        }

        private partial class yWU : tMk.YMN
        {
            #region Data members

            /// <summary>
            /// Data model.
            /// </summary>
            private readonly Screenshot Dy6s;

            private bool Ty6m;

            /// <summary>
            /// The location of the down click.
            /// </summary>
            private global::Geometry.Vector2D yy6W;

            private bool Wy6B;

            private bool vy6J;

            private bool Vy6u;

            /// <summary>
            /// The zoom and pan at the moment panning was switched on.
            /// </summary>
            private double Ly6q;

            private global::Geometry.Vector2D ay64;
            #endregion

            /// <summary>
            /// True if the cursor is down.
            /// </summary>
            private bool MouseDown
            {
                get
                {
                    return Ty6m;
                }
                set
                {
                    Ty6m = value;
                }
            }

            private global::Geometry.Vector2D vy6h()
            {
                return yy6W;
            }

            private void By6M(global::Geometry.Vector2D location)
            {
                yy6W = location;
            }

            public override bxT8.rxTa GetStyle() => MouseDown ? bxT8.rxTa.aWbx() : bxT8.rxTa.IWbO();

            public override bool xCUT(global::Geometry.Vector2D clickLocation)
            {
                MouseDown = true;
                By6M(clickLocation);
                Wy6B = true;
                // A press and hover share one registration with the editor. It is taken only if
                // hover has not already taken it, and released only when neither needs it.
                if (!vy6J)
                {
                    Editor.JMSe(this);
                }
                return true;
            }

            public override bool vCUg()
            {
                MouseDown = false;
                Wy6B = false;
                if (!vy6J)
                {
                    Editor.GMSc(this);
                }
                return true;
            }

            public override bool jCSB()
            {
                vy6J = true;
                if (!Wy6B)
                {
                    Editor.JMSe(this);
                }
                return false;
            }

            public override bool HCSq(QvZ.Sv4 wheel)
            {
                // A wheel delta of zero is not consumed, so it can reach other handlers.
                if (wheel.IvPU() == 0)
                {
                    return false;
                }

                var zoomingOut = wheel.IvPU() < 0;
                double zoom = Dy6s.Zoom;
                double step;
                // The step grows with the zoom. At an exact band boundary, zooming out uses the
                // finer step of the band below, so that out and in retrace the same values; for
                // example, out from 1.0 goes to 0.9 rather than 0.75.
                if (zoom < 0.3 || zoom == 0.3 && zoomingOut)
                {
                    step = 0.01;
                }
                else if (zoom < 1.0 || zoom == 1.0 && zoomingOut)
                {
                    step = 0.1;
                }
                else if (zoom < 4.0 || zoom == 4.0 && zoomingOut)
                {
                    step = 0.25;
                }
                else if (zoom < 8.0 || zoom == 8.0 && zoomingOut)
                {
                    step = 0.75;
                }
                else if (zoom < 20.0 || zoom == 20.0 && zoomingOut)
                {
                    step = 1.0;
                }
                else
                {
                    step = 5.0;
                }

                if (zoomingOut)
                {
                    // Round the zoom down to a multiple of the step, then go one step lower; for
                    // example 0.47 with step 0.1 gives (4 - 1) * 0.1 = 0.3, so zooming always
                    // lands on the step grid.
                    var smaller = (global::Shared.Numerics.NumberExtensions.Floor(zoom / step) - 1.0) * step;
                    // A zoom-out result of 0.01 or less is rejected, and the zoom is left
                    // unchanged while the wheel is still reported as handled.
                    if (smaller <= 0.01)
                    {
                        return true;
                    }
                    Dy6s.Zoom = smaller;
                }
                else
                {
                    // Round up to the step grid, then go one step higher; for example 2.1 with
                    // step 0.25 gives (9 + 1) * 0.25 = 2.5.
                    var larger = (global::Shared.Numerics.NumberExtensions.Ceiling(zoom / step) + 1.0) * step;
                    // A zoom-in result of 100 or more is rejected in the same way, so the zoom
                    // never reaches 100.
                    if (larger >= 100.0)
                    {
                        return true;
                    }
                    Dy6s.Zoom = larger;
                }

                Oyvo();
                return true;
            }

            /// <summary>
            /// True if dragging. Otherwise, returns false, meaning dragging was canceled.
            /// </summary>
            public override bool KCUW(global::Geometry.Vector2D dragLocation)
            {
                // Hover mode ends once the drag leaves the sizing rect. The editor registration is
                // released only if no button press is still holding it.
                if (vy6J && !Dy6s.SizingRectInEditorDiagram.Contains(dragLocation))
                {
                    vy6J = false;
                    if (!Wy6B)
                    {
                        Editor.GMSc(this);
                    }
                }

                if (!MouseDown)
                {
                    return false;
                }

                // The delta is the last location minus the current one; it is subtracted from the
                // pan, so the page follows the cursor.
                global::Geometry.Vector2D delta = vy6h() - dragLocation;
                double scale;
                // When the page is zoomed and not scaled to fit, the screen delta is divided by
                // the zoom to give page units; for example, 20 pixels at zoom 2 pans by 10.
                if (!Dy6s.ScaleToFit)
                {
                    scale = Dy6s.Zoom;
                }
                else
                {
                    scale = 1.0;
                }
                ryYj(delta / scale);
                // The anchor moves to the current point each time, so each call pans only by the
                // movement since the previous call.
                By6M(dragLocation);
                return base.KCUW(dragLocation);
            }

            private void ryYj(global::Geometry.Vector2D delta)
            {
                var screenshot = Dy6s;
                screenshot.Pan = screenshot.Pan - delta;
                Oyvo();
            }

            #region Construction

            public yWU(Screenshot screenshot, IMY owner) : base(screenshot, owner)
            {
                Dy6s = screenshot;
            }

            #endregion Construction

            #region Visible
            public override bool Visible
            {
                get
                {
                    return base.Visible;
                }
                set
                {
                    // When the handle is hidden, all press and hover state is cleared and the
                    // registration released, so a hidden handle never keeps receiving input.
                    base.Visible = value;
                    if (Visible)
                    {
                        return;
                    }

                    MouseDown = false;
                    vy6J = false;
                    Wy6B = false;
                    var editor = Editor;
                    if (editor != null)
                    {
                        editor.GMSc(this);
                    }
                }
            }
            #endregion Visible

            public bool Jy6T() => Vy6u;

            public void vy60(bool value)
            {
                // The pan mode is entered or left only on an actual change, so the zoom and pan
                // snapshot is not overwritten by a repeated call.
                if (Vy6u != value)
                {
                    Vy6u = value;
                    if (Vy6u)
                    {
                        jyYL();
                    }
                    else
                    {
                        yyYz();
                    }
                }
            }

            private void jyYL()
            {
                // The zoom and pan are recorded at the moment panning mode is switched on.
                Ly6q = Dy6s.Zoom;
                ay64 = new global::Geometry.Vector2D(Dy6s.PanX, Dy6s.PanY);
                SetRectangle(VyvN());
                Visible = true;
            }
        }
    }
}
