/*
 * Draws a framed tooltip-style text box, and lets the user edit an image box's preserved-corners
 * rectangle directly on the canvas. R8a registers four guide lines and four triangular handles
 * with the owning GQI. It repositions them from PreserveCornersRect when the image data changes or
 * UOvK is called, and hides the handles when the feature is off or there is no display image. A
 * handle drag goes through qFjv, which records the start center and rect. EFjY then rewrites
 * PreserveCornersRect live with guides visible, and Moved commits a PreserveCornersEdit holding
 * both the new and the starting rect. Edges are stored as fractions of the display image size, and
 * ComputeRect keeps each dragged edge at least one pixel from its opposite edge and at most ten
 * pixels outside the image.
 */
using System;
using Quaratia.DocumentModel.Objects;

namespace PQD
{
    public partial class GQI : E0G.Q0q
    {
        public partial class n8Z : s02.u0C
        {
            public override void Render(lrbk.FrbA a)
            {
                DrxM.prxs freeRect, textRect;
                orKY.DrKi font;

                // Get the rectangle where we can draw the annotation
                freeRect = oOSw(a);

                var bounds = freeRect.Vcjt(0);
                // The text sits 7 units right of and 3 below the box's corner and is 4 shorter,
                // e.g. bounds at (100, 50) with height 20 give a text rect at (107, 53) with
                // height 16; the width comes from lOvQ, not from bounds.
                textRect = new DrxM.prxs(bounds.Location.X + 7, bounds.Location.Y + 3, lOvQ, bounds.Height - 4);

                // Draw the annotation
                using (lrVk.hrVA.vnvN(a, default(irxv.srxh)))
                {
                    var shape = ShapeGeometry.ShapePath.Rectangle(bounds, null, Quaratia.Platform.BoxModel.BorderBox, 0d);
                    // The fill is drawn before the stroke so the emphasis-colored outline stays
                    // visible on top of the background.
                    a.kFQ9(hOX.TOf.Uqam().TooltipBackgroundColor.mnQn(), shape);
                    a.yF5q(hOX.TOf.Uqam().CanvasEmphasisColor.cnQc(1d), shape);

                    // The font is rebuilt on every Render call at size 9.
                    font = new orKY.DrKi(
                        B7o.O78.cq50().kqah(),
                        9d);

                    a.FFQe(
                        cOvL,
                        font,
                        hOX.TOf.Uqam().TooltipTextColor.mnQn(),
                        textRect);
                }
            }
        }

        private partial class R8a
        {
            #region Data Members

            /// <summary>
            /// The box whose PreserveCornersRect the guides and handles show and edit.
            /// </summary>
            private readonly ImageBox image;
            private readonly GQI owner;
            /// <summary>
            /// Guides are one-unit-wide lines spanning the image plus a 5-unit overhang at each
            /// end; they have no drag behaviour of their own.
            /// </summary>
            private readonly aov topGuide;
            private readonly aov leftGuide;
            private readonly aov bottomGuide;
            private readonly aov rightGuide;
            /// <summary>
            /// Handles are the draggable triangles, one per edge; each moves only its own edge of
            /// PreserveCornersRect.
            /// </summary>
            private readonly soh topHandle;
            private readonly soh leftHandle;
            private readonly soh bottomHandle;
            private readonly soh rightHandle;

            #endregion

            #region Construction and Finalization

            public R8a(ImageBox imageBox, GQI owner)
            {
                this.owner = owner;
                image = imageBox;
                // Any data change on the image re-runs the layout, so the handles follow the image
                // without the caller asking.
                image.DataChanged += new EventHandler<C5a.j5B<object>>(OnImageChanged);

                topGuide = new aov(image, Quaratia.Platform.Orientation.Horizontal, owner);
                AddHandle(topGuide);
                bottomGuide = new aov(image, Quaratia.Platform.Orientation.Horizontal, owner);
                AddHandle(bottomGuide);
                leftGuide = new aov(image, Quaratia.Platform.Orientation.Vertical, owner);
                AddHandle(leftGuide);
                rightGuide = new aov(image, Quaratia.Platform.Orientation.Vertical, owner);
                AddHandle(rightGuide);

                // The third argument is the side: R8a passes 0 for top and left and 1 for bottom
                // and right, and ComputeRect uses it to choose which edge moves.
                topHandle = new soh(this, Quaratia.Platform.Orientation.Horizontal, 0, owner);
                AddHandle(topHandle);
                bottomHandle = new soh(this, Quaratia.Platform.Orientation.Horizontal, 1, owner);
                AddHandle(bottomHandle);
                leftHandle = new soh(this, Quaratia.Platform.Orientation.Vertical, 0, owner);
                AddHandle(leftHandle);
                rightHandle = new soh(this, Quaratia.Platform.Orientation.Vertical, 1, owner);
                AddHandle(rightHandle);

                // The initial layout runs with guides hidden; they appear only while a handle is
                // being dragged.
                UpdateHandles(false);
            }

            #endregion

            #region Public Methods

            internal void UOvK()
            {
                UpdateHandles(false);
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// R8a keeps no list of its own: every guide and handle is handed to the owner, and
            /// only the owner holds them for drawing and hit-testing.
            /// </summary>
            private void AddHandle(BQY.HQi handle)
            {
                owner.dO3m(handle);
            }

            private void OnImageChanged(object sender, EventArgs e)
            {
                UpdateHandles(false);
            }

            /// <summary>
            /// Recomputes all eight pieces in the image's coordinates, each placed with the image's
            /// rotation about its center; EFjY passes true so the guides appear during a drag.
            /// </summary>
            private void UpdateHandles(bool showGuides = false)
            {
                // Without a display image there is no image size to scale the normalized corners
                // by, so the handles stay hidden.
                if (image.PreserveCornersEnabled && image.DisplayImage != null)
                {
                    leftHandle.SetShown(true);
                    rightHandle.SetShown(true);
                    topHandle.SetShown(true);
                    bottomHandle.SetShown(true);

                    // size is the box on the canvas and imageSize is the display image; they can
                    // differ, which is why the right and bottom edges are measured back from the
                    // box's far side.
                    xrnm.wrnp size = image.Size;
                    xrnm.wrnp imageSize = image.DisplayImage.Size;
                    DrxM.prxs bounds = image.Rect + owner.nO3P();
                    irxv.srxh offset = bounds.Location;
                    irxv.srxh center = bounds.Center;
                    DrxM.prxs corners = image.PreserveCornersRect;
                    DrxM.prxs rect;
                    double rotation;

                    // Left guide: e.g. corners.X 0.25 on a 400-wide image puts it at x 100,
                    // running from 5 above the box to 5 below it.
                    rect = new DrxM.prxs(corners.X * imageSize.Width, -5d, 1d, image.Size.Height + 10d);
                    rect.Location = rect.Location + offset;
                    rotation = image.Rotation;
                    leftGuide.nOST(new qrxm.Irxp(rect, center, rotation));

                    // The 6 by 6 handle is centered on the guide (x minus 3) and sits from -11 to
                    // -5, just outside the guide's top overhang.
                    rect = new DrxM.prxs(corners.X * imageSize.Width - 3d, -11d, 6d, 6d);
                    rect.Location = rect.Location + offset;
                    leftHandle.nOST(new qrxm.Irxp(rect, center, rotation));

                    // Right guide is inset from the box's right edge by the unused fraction of
                    // image width, e.g. box width 200, image width 100 and corners.Right 0.8 give
                    // 200 - 0.2 * 100 = 180.
                    rect = new DrxM.prxs(size.Width - (1d - corners.Right) * imageSize.Width, -5d, 1d, image.Size.Height + 10d);
                    rect.Location = rect.Location + offset;
                    rightGuide.nOST(new qrxm.Irxp(rect, center, rotation));

                    rect = new DrxM.prxs(size.Width - (1d - corners.Right) * imageSize.Width - 3d, -11d, 6d, 6d);
                    rect.Location = rect.Location + offset;
                    rightHandle.nOST(new qrxm.Irxp(rect, center, rotation));

                    double angle = global::MathUtilities.MathExtensions.ToRadians(image.Rotation);
                    double sin = Math.Sin(angle);
                    double cos = Math.Cos(angle);
                    // Handle positions are passed through a transform built from the box size and
                    // the sine and cosine of the rotation before they are compared, so the
                    // comparison does not use raw rotated canvas coordinates.
                    NU7.LU5 transform = irxv.srxh.Gcj4(size.zcIi(), -sin, cos);

                    irxv.srxh rightPosition = transform * rightHandle.fOSb().OFWM();
                    irxv.srxh leftPosition = transform * leftHandle.fOSb().OFWM();
                    // When the right handle would land left of the left one, the pair is hidden
                    // rather than drawn crossed.
                    if (rightPosition.X < leftPosition.X)
                    {
                        leftHandle.SetShown(false);
                        rightHandle.SetShown(false);
                    }

                    // Top and bottom mirror the left and right pieces: the guides run horizontally
                    // across the width plus 5 each side, and the handles sit at x -11 to -5, left
                    // of the image.
                    rect = new DrxM.prxs(-5d, corners.Y * imageSize.Height, image.Size.Width + 10d, 1d);
                    rect.Location = rect.Location + offset;
                    topGuide.nOST(new qrxm.Irxp(rect, center, rotation));

                    rect = new DrxM.prxs(-11d, corners.Y * imageSize.Height - 3d, 6d, 6d);
                    rect.Location = rect.Location + offset;
                    topHandle.nOST(new qrxm.Irxp(rect, center, rotation));

                    rect = new DrxM.prxs(-5d, size.Height - (1d - corners.Bottom) * imageSize.Height, image.Size.Width + 10d, 1d);
                    rect.Location = rect.Location + offset;
                    bottomGuide.nOST(new qrxm.Irxp(rect, center, rotation));

                    rect = new DrxM.prxs(-11d, size.Height - (1d - corners.Bottom) * imageSize.Height - 3d, 6d, 6d);
                    rect.Location = rect.Location + offset;
                    bottomHandle.nOST(new qrxm.Irxp(rect, center, rotation));

                    irxv.srxh bottomPosition = transform * bottomHandle.fOSb().OFWM();
                    irxv.srxh topPosition = transform * topHandle.fOSb().OFWM();
                    // Same crossing rule as for left and right, tested on Y.
                    if (bottomPosition.Y < topPosition.Y)
                    {
                        topHandle.SetShown(false);
                        bottomHandle.SetShown(false);
                    }
                }
                else
                {
                    // Guides are not hidden in this branch; they still follow showGuides below.
                    leftHandle.SetShown(false);
                    rightHandle.SetShown(false);
                    topHandle.SetShown(false);
                    bottomHandle.SetShown(false);
                }

                // Guides pass update true so their visibility change is redrawn at once; the
                // handles' SetShown calls above do not request an update.
                leftGuide.SetShown(showGuides, true);
                rightGuide.SetShown(showGuides, true);
                topGuide.SetShown(showGuides, true);
                bottomGuide.SetShown(showGuides, true);
            }

            #endregion

            #region Types

            private abstract partial class Mok : BQY.HQi
            {
                #region Data Members

                /// <summary>
                /// Orientation is fixed at construction and is exposed read-only to subclasses.
                /// </summary>
                private readonly Quaratia.Platform.Orientation hO8B;
                /// <summary>
                /// Starts false, so nothing is visible until UpdateHandles shows it.
                /// </summary>
                private bool shown;

                #endregion

                #region Properties

                protected Quaratia.Platform.Orientation Orientation => hO8B;

                /// <summary>
                /// Visible only when both the base check and the shown flag agree; the flag can
                /// hide a piece but never forces one visible.
                /// </summary>
                public override bool CFjV()
                {
                    if (base.CFjV())
                    {
                        return shown;
                    }
                    return false;
                }

                #endregion

                #region Public Methods

                /// <summary>
                /// Callers choose whether to trigger Update; UpdateHandles does so for guides only.
                /// </summary>
                internal void SetShown(bool value, bool update = false)
                {
                    shown = value;
                    if (update)
                    {
                        Update();
                    }
                }

                #endregion
            }

            private partial class soh : Mok
            {
                /// <summary>
                /// NO88 is the owning R8a, re-laid out during a drag; vO8t is the image box being
                /// edited; GO8z is the side index.
                /// </summary>
                private readonly R8a NO88;
                private readonly ImageBox vO8t;
                private readonly int GO8z;

                /// <summary>
                /// Both are captured in qFjv at drag start, so every later delta is applied to the
                /// same starting point rather than accumulated.
                /// </summary>
                private irxv.srxh dragStartCenter;
                private DrxM.prxs dragStartRect;

                public override srkn.frkx RFjd()
                {
                    // The handle's movement freedom is first rotated by its rotation, then mapped
                    // to one of two results; any other freedom value throws.
                    switch (l50.i5Q.Rotated(MF8J(), Rotation))
                    {
                        case Quaratia.Platform.MovementFreedom.Horizontal:
                            return srkn.frkx.dc94();
                        case Quaratia.Platform.MovementFreedom.Vertical:
                            return srkn.frkx.Pc9y();
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                private int Side => GO8z;

                protected override void RFjx()
                {
                }

                #region Public Methods

                /// <summary>
                /// Draws an orange triangle with a black outline, oriented by which edge the handle
                /// belongs to.
                /// </summary>
                public override void Render(lrbk.FrbA a)
                {
                    double scale;
                    qrxm.Irxp handleRect;
                    qrxm.Irxp centeredRect;
                    ShapeGeometry.ShapePath path;

                    // The scale is the reciprocal of the editor's xGCy value, e.g. 2 gives 0.5; it
                    // is used both to resize the rect and, through Snas, on the path.
                    scale = 1d / Editor.xGCy();
                    // The rect is resized by its size times (scale - 1), anchored at the center,
                    // e.g. with scale 0.5 a 6-unit handle changes by -3.
                    handleRect = fOSb().icGE(fOSb().Size * (scale - 1d), Quaratia.Platform.Position.Center, default(xrnm.wrnp));
                    centeredRect = new qrxm.Irxp(handleRect.pcG6() + (handleRect.BoundingRect.Center - handleRect.pcG6().Center), handleRect.Rotation);

                    // Handles of vertical orientation keep their rect and turn it 180 degrees; the
                    // others first swap width and height, then turn 90 degrees more than the
                    // current rotation.
                    if (l50.i5Q.Vertical(Orientation))
                    {
                        handleRect = new qrxm.Irxp(centeredRect.pcG6(), centeredRect.Rotation + 180d);
                    }
                    else
                    {
                        double rotation = centeredRect.Rotation;
                        handleRect = new qrxm.Irxp(centeredRect.pcG6(), 90d);
                        handleRect = new qrxm.Irxp(new DrxM.prxs(handleRect.GFWh(), new xrnm.wrnp(handleRect.Height, handleRect.Width)), rotation + 90d);
                    }

                    path = new ShapeGeometry.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                    path.Snas(new NrVy.prKz(scale));
                    path.Triangle(handleRect, 0d, Quaratia.Platform.Drawing.TurnDirection.None);
                    path.ClosePath();

                    a.kFQ9(new FrKM.ErKs(XrKJ.WrKo.inQj(255, 102, 0)), path);
                    a.yF5q(XrKJ.WrKo.Black.cnQc(1d), path);
                }

                /// <summary>
                /// Snapshotting here is required: ComputeRect works from dragStartCenter plus the
                /// delta, and Moved needs dragStartRect as the value before the drag.
                /// </summary>
                public override bool qFjv(irxv.srxh point)
                {
                    dragStartCenter = fOSb().Center;
                    dragStartRect = vO8t.PreserveCornersRect;
                    return base.qFjv(point);
                }

                /// <summary>
                /// Live drag step: the image's rect is written directly, and the layout is re-run
                /// with guides shown.
                /// </summary>
                public override void EFjY(double dx, double dy, irxv.srxh position)
                {
                    vO8t.PreserveCornersRect = ComputeRect(new irxv.srxh(dx, dy), Orientation, Side);
                    sOgX();
                    NO88.UpdateHandles(true);
                    base.EFjY(dx, dy, position);
                }

                /// <summary>
                /// End of the drag: the final rect goes into a PreserveCornersEdit holding both the
                /// new rect and the one captured in qFjv, instead of being written directly.
                /// </summary>
                public override void Moved(double dx, double dy)
                {
                    DrxM.prxs newRect;
                    newRect = ComputeRect(new irxv.srxh(dx, dy), Orientation, Side);
                    zOgB(new PreserveCornersEdit(vO8t, newRect, dragStartRect));
                    sOgX();
                    base.Moved(dx, dy);
                }
                #endregion

                #region Private Methods

                private DrxM.prxs ComputeRect(irxv.srxh delta, Quaratia.Platform.Orientation orientation, int side)
                {
                    // The handle's intended position is its start center moved by the total delta,
                    // less the IOq2 offset.
                    var position = dragStartCenter + delta - IOq2();

                    DrxM.prxs rect = vO8t.PreserveCornersRect;
                    xrnm.wrnp imageSize = vO8t.DisplayImage?.Size ?? vO8t.Size;
                    zrxP.Erx4 sizingRect = vO8t.SizingRect;

                    // local is built from a rect of the display image's size placed by the sizing
                    // rect; the clamps below compare it directly with the normalized rect, so they
                    // treat it as fractions of the image.
                    NU7.LU5 transform = new qrxm.Irxp(new DrxM.prxs(irxv.srxh.BcjK, imageSize), sizingRect.dFWr(), sizingRect.nFWv()).qFWI();
                    irxv.srxh local = transform.D2c8() * position;

                    if (l50.i5Q.Vertical(orientation))
                    {
                        // With image width 200, marginX is 0.05 (10 pixels) and pixelX 0.005 (1
                        // pixel).
                        var marginX = 10d / imageSize.Width;
                        var pixelX = 1d / imageSize.Width;

                        if (side == 0)
                        {
                            // Left is capped one pixel short of the right edge and floored 10
                            // pixels outside the image, e.g. local.X 0.95 with Right 0.9 on width
                            // 200 gives 0.895.
                            var left = global::MathUtilities.MathExtensions.Max(global::MathUtilities.MathExtensions.Min(local.X, rect.Right - pixelX), -marginX);
                            // Width is adjusted by the same amount X moved, so the right edge
                            // stays fixed: 0.8 - 0.895 + 0.1 leaves width 0.005 and Right 0.9.
                            return new DrxM.prxs(left, rect.Y, rect.Width - left + rect.X, rect.Height);
                        }

                        double offsetX;
                        // When the sizing rect and the image have the same width, no correction is
                        // applied; otherwise the difference as a fraction of the image shifts the
                        // position, e.g. sizing 300 over image 200 gives -0.5.
                        if (global::MathUtilities.MathExtensions.IsClose(imageSize.Width, sizingRect.Width, 1e-05))
                        {
                            offsetX = 0d;
                        }
                        else
                        {
                            offsetX = 1d - sizingRect.Width / imageSize.Width;
                        }

                        var rightX = local.X + offsetX;
                        // right is the inset from the image's right edge: with local.X 0.7, X 0.1
                        // and no offset it is min(0.3, 0.895) = 0.3, so the width becomes 1 - 0.3
                        // - 0.1 = 0.6.
                        var right = global::MathUtilities.MathExtensions.Max(global::MathUtilities.MathExtensions.Min(1d - rightX, 1d - rect.X - pixelX), -marginX);
                        {
                            rect.Width = 1d - right - rect.X;
                            return rect;
                        }
                    }

                    // Same rules on Y for top and bottom handles, using image height for the
                    // one-pixel gap and the 10-pixel margin.
                    var marginY = 10d / imageSize.Height;
                    var pixelY = 1d / imageSize.Height;

                    if (side == 0)
                    {
                        // Top keeps at least one pixel above Bottom, and Height changes by the
                        // same amount so Bottom stays where it was.
                        var top = global::MathUtilities.MathExtensions.Max(global::MathUtilities.MathExtensions.Min(local.Y, rect.Bottom - pixelY), -marginY);
                        return new DrxM.prxs(rect.X, top, rect.Width, rect.Height - top + rect.Y);
                    }

                    double offsetY;
                    if (global::MathUtilities.MathExtensions.IsClose(imageSize.Height, sizingRect.Height, 1e-05))
                    {
                        offsetY = 0d;
                    }
                    else
                    {
                        offsetY = 1d - sizingRect.Height / imageSize.Height;
                    }

                    var bottomY = local.Y + offsetY;
                    // bottom is the inset from the lower edge, clamped so the height is at least
                    // one pixel and the edge lies at most 10 pixels below the image.
                    var bottom = global::MathUtilities.MathExtensions.Max(global::MathUtilities.MathExtensions.Min(1d - bottomY, 1d - rect.Y - pixelY), -marginY);
                    {
                        rect.Height = 1d - bottom - rect.Y;
                        return rect;
                    }
                }

                #endregion
            }

            private partial class aov : Mok
            {
                /// <summary>
                /// Guides are built from the image box and never from R8a; UpdateHandles is what
                /// gives them their geometry.
                /// </summary>
                public aov(ImageBox imageBox, Quaratia.Platform.Orientation orientation, GQI owner)
                    : base(imageBox, owner, orientation)
                {
                    COSD(true);
                }

                /// <summary>
                /// Every guide returns false here regardless of its state.
                /// </summary>
                public override bool xF80()
                {
                    return false;
                }
            }
            #endregion
        }
    }
}
