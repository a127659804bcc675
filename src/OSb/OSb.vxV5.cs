/*
 * Edits a vector shape's control points and supplies two kinds of on-canvas handle for it.
 * UpdateControlPoints groups every handle's point under the handle's integer key, may remove or
 * append a point in one group, and writes all groups back to the shape in one call. aWh is a small
 * round button at a corner of the bounds; clicking it opens a popup, and it repaints when hovered.
 * TWE is a handle for one smart-shape parameter: pCUc places it from the shape's relative
 * coordinates, and Scaled first caches anchor data when gyvd() is true, then constrains each
 * dragged location and writes it back to the shape.
 */
using System;
using System.Collections.Generic;

namespace OSb
{
    public partial class VSR : fM3.UMV
    {
        private void UpdateControlPoints(bool appendPending)
        {
            if (wyRl())
            {
                yyRL = false;
            }
            // Points are grouped by handle.IyXY in the order dyRb() yields the handles, so a later
            // handle with a key already seen goes to the end of that key's list.
            Dictionary<int, List<CxA6.lxAZ>> groups = new Dictionary<int, List<CxA6.lxAZ>>();
            foreach (VSR.cWv handle in dyRb())
            {
                int key = handle.IyXY;
                if (!groups.ContainsKey(key))
                {
                    groups[key] = new List<CxA6.lxAZ>();
                }
                groups[key].Add(handle.pyXS);
            }
            if (Wgh.zgc.PTqx<KeyValuePair<int, List<CxA6.lxAZ>>>(groups))
            {
                // groups[PyR2()] throws KeyNotFoundException if no handle had that key, in either
                // branch.
                if (!appendPending)
                {
                    CxA6.lxAZ.Pm7M(groups[PyR2()]);
                }
                else if (SyOo())
                {
                    groups[PyR2()].Add(ayR3());
                }
                kyR5.SetLocSizeAndControlPoints(Wgh.zgc.ITqD<List<CxA6.lxAZ>>(groups.Values), false);
            }
        }

        internal void MoveHandle(VSR.cWv handle, global::Geometry.Vector2D location, bool shift, bool control, bool alt)
        {
            // The snap is worked out from the raw location, the three modifier flags and the
            // handle's current point, and only the snapped point's two components are passed to
            // the handle.
            CxA6.lxAZ point = Quaratia.DocumentModel.Objects.VectorShape.SnapPoint(location, shift, control, alt, handle.pyXS);
            handle.kyXo(point.ym7J, point.Gm7u);
        }

        public class aWh : tMk.YMN
        {
            private readonly nfA.afH popup;

            private bool hovered;

            public aWh(Quaratia.DocumentModel.Objects.VectorShape shape, lMo.IMY view)
                : base(shape, view)
            {
                // SetActive, the popup, the draw order and hiding are all set before base.Update()
                // runs, so the update sees the finished state.
                VxDz.txDm.oWct5B();
                SetActive(true);
                popup = new JA1.aA5(base.Mode.Client, false, true);
                SetOrder(256);
                base.Visible = false;
                base.Update();
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected override Quaratia.Platform.ScalingMode GetScalingMode()
            {
                // The two enum flags are combined with bitwise OR, so both apply at once.
                return Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedCenter;
            }

            /// <summary>
            /// The menu button is hidden unless the base check passes, the editor allows it, and
            /// IsLargeSelection() is false.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            public override bool SCUa()
            {
                if (!base.SCUa())
                {
                    return false;
                }
                if (!Editor.IsEditable())
                {
                    return false;
                }
                if (Editor.IsLargeSelection())
                {
                    return false;
                }
                // Last gate: the button is also hidden while the context's diagram mode satisfies
                // the Pen extension check.
                return !jSk.DiagramModeExtMethods.Pen(GetContext());
            }

            protected override void pCUc()
            {
                gxqi.Qxqy bounds = VyvN();
                // The 8-unit square is anchored by its BottomRight at the bounds corner from
                // dCh9(), using the spacing value tMk.YMN.VyvX.
                global::Geometry.Vector2D corner = bounds.dCh9();
                gxqi.Qxqy rect = corner.SquareAt(8d, tMk.YMN.VyvX, Quaratia.Platform.Position.BottomRight);
                SxqS.SxqM placement = GetBounds();
                // Bounds are read again after GetBounds(), and the new placement keeps the current
                // rotation with that centre as its pivot.
                bounds = VyvN();
                SetBounds(new SxqS.SxqM(rect, bounds.Center, placement.Rotation));
            }

            public override bool xCUT(global::Geometry.Vector2D location)
            {
                // Accepts every location without looking at it.
                return true;
            }

            public override bool jCSB()
            {
                // The hover flag selects the fill colour in Render, and OnChanged triggers the
                // repaint; the base result is returned unchanged.
                hovered = true;
                OnChanged();
                return base.jCSB();
            }

            public override bool OCST()
            {
                hovered = false;
                OnChanged();
                return base.OCST();
            }

            public override bool HandlesButton(Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left)
            {
                gxqi.Qxqy bounds = base.GetBounds().BoundingRect;
                // Any mouse button opens the popup at the LChf() point of the bounding rect,
                // offset by (0, 3), and the click is always reported as handled.
                base.Editor.VM64(popup, bounds.LChf() + new global::Geometry.Vector2D(0d, 3d));
                return true;
            }

            public override void Render(Ix7j.jx7C graphics)
            {
                SxqS.SxqM placement = GetBounds();
                gxqi.Qxqy rect = placement.pWTJ();
                // Subtracting half the size from the rotated centre gives the top-left corner, so
                // the ellipse keeps the size of the pWTJ() rect and is centred on the placement.
                rxAc.PathData box = rxAc.PathData.FromEllipse((object)new gxqi.Qxqy(new SxqS.SxqM(rect, placement.pChV(), placement.Rotation).Center -
                                                                     rect.Size / 2d, rect.Size), 1d,
                    Quaratia.Platform.BoxModel.BorderBox);
                nxAg.NxAU fill;
                if (hovered)
                {
                    fill = norratra.HtN.avcn().PrimaryBackgroundColor;
                }
                else
                {
                    fill = norratra.HtN.avcn().SoftContrastUiColor;
                }
                graphics.gCy3(fill.Pm7S(), box);
                // The 1-unit width is divided by Editor.BMAA(), so a value of 2 gives a 0.5-wide
                // outline.
                global::Strokes.StrokePen pen = new global::Strokes.StrokePen(nxAg.NxAU.Black, 1d / Editor.BMAA());
                graphics.tCyd(pen, box);
            }
        }

        public partial class TWE : tMk.YMN
        {
            /// <summary>
            /// Taken from the owner's kyR5; every geometry read and point update in this handle
            /// goes through it.
            /// </summary>
            private readonly Quaratia.DocumentModel.Objects.VectorShape shape;

            public Quaratia.Platform.Drawing.SmartPoint oyXq;

            /// <summary>
            /// Limits for the dragged point, worked out by Info.lWB3 in Scaled and used by
            /// ConstrainPoint and SnapAnchorToEdge.
            /// </summary>
            private gxqi.Qxqy anchorBounds;

            /// <summary>
            /// Set only when a speech anchor is dragged; for other points it keeps its default or
            /// its last value.
            /// </summary>
            private Quaratia.Platform.Direction anchorSide;

            /// <summary>
            /// Absolute positions of the two speech anchors, saved when a notch drag starts so the
            /// anchors can be restored after each resize step.
            /// </summary>
            private global::Geometry.Vector2D anchor1Location;

            private global::Geometry.Vector2D anchor2Location;

            public TWE(VSR owner, Quaratia.Platform.Drawing.SmartPoint point)
                : base(owner.kyR5, owner.Wyv3())
            {
                shape = owner.kyR5;
                oyXq = point;
            }

            private qxu8.vxua Info
            {
                get { return shape.SmartInfo; }
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected override Quaratia.Platform.ScalingMode GetScalingMode()
            {
                return Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedCenter;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override bool SCUa()
            {
                if (!base.SCUa())
                {
                    return false;
                }
                if (!jSk.DiagramModeExtMethods.Select(Editor.cMjt()))
                {
                    return false;
                }
                if (Info == null)
                {
                    return false;
                }
                // Shown only in Select mode, and only when the shape has smart info whose JWBG map
                // has an entry for this point.
                return Info.JWBG.ContainsKey(oyXq);
            }

            protected override void pCUc()
            {
                global::Geometry.Vector2D relative = Info.JWBG[oyXq];
                global::Geometry.Vector2D location = exQj.dxQC.Jmrh(kyvY(), relative);
                double offset;
                // Only the speech notch handle is pushed 3 units away from its point along the
                // arrow direction.
                if (oyXq == Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint)
                {
                    offset = 3d;
                }
                else
                {
                    offset = 0d;
                }
                gxqi.Qxqy rect = new gxqi.Qxqy(location.X, location.Y, 8d, 8d);
                switch (ArrowDirection())
                {
                    case Quaratia.Platform.Direction.None:
                        // Info must be an ArcShape here, or the cast throws InvalidCastException;
                        // the drawing angle plus the shape rotation is turned into radians.
                        double angle = (Shapes.Arcs.ArcShape.ToDrawingAngle(((Shapes.Arcs.ArcShape)Info).GetAngle(oyXq, false)) + shape.Rotation) *
                                       Math.PI / 180d;
                        // At angle 0, sin is 0 and cos is 1, so X moves by -4 and Y is unchanged;
                        // at 90°, X moves by -8 and Y by -4.
                        rect.X = rect.X - (1d + Math.Sin(angle)) * 0.5 * 8d;
                        rect.Y = rect.Y + -(1d - Math.Cos(angle)) * 0.5 * 8d;
                        break;
                    case Quaratia.Platform.Direction.Left:
                        // For the four directions, the axis across the arrow is centred with -4,
                        // and Right and Down also move back by the full 4 plus the offset; any
                        // other direction leaves the rect where it was.
                        rect.Y = rect.Y - 4d;
                        rect.X = rect.X + offset;
                        break;
                    case Quaratia.Platform.Direction.Up:
                        rect.X = rect.X - 4d;
                        rect.Y = rect.Y + offset;
                        break;
                    case Quaratia.Platform.Direction.Right:
                        rect.Y = rect.Y - 4d;
                        rect.X = rect.X - (4d + offset);
                        break;
                    case Quaratia.Platform.Direction.Down:
                        rect.X = rect.X - 4d;
                        rect.Y = rect.Y - (4d + offset);
                        break;
                }
                SetBounds(new SxqS.SxqM(rect, shape.Rotation));
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override bxT8.rxTa GetStyle()
            {
                switch (oyXq)
                {
                    case Quaratia.Platform.Drawing.SmartPoint.RightArrow:
                    case Quaratia.Platform.Drawing.SmartPoint.LeftArrow:
                    case Quaratia.Platform.Drawing.SmartPoint.LeftDoubleArrow:
                    case Quaratia.Platform.Drawing.SmartPoint.RightDoubleArrow:
                        return bxT8.rxTa.gWbs();
                    case Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1:
                    case Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2:
                        // A speech anchor gets the gWbs style when its anchor side passes
                        // a2K.Vertical, and DWb0 otherwise.
                        if (G2e.a2K.Vertical(((Shapes.Speech.SpeechBubble)Info).GetAnchorSide(oyXq == Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1)))
                        {
                            return bxT8.rxTa.gWbs();
                        }
                        return bxT8.rxTa.DWb0();
                    case Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint:
                    case Quaratia.Platform.Drawing.SmartPoint.Angle1:
                    case Quaratia.Platform.Drawing.SmartPoint.Angle2:
                        return bxT8.rxTa.gWbs();
                    default:
                        return bxT8.rxTa.DWb0();
                }
            }

            public override global::MelsaVanLib.Edits.CommandEditBase fCUt()
            {
                // The shape is cast to YJv.oJ2 for the edit; a shape of another type throws
                // InvalidCastException.
                return new Quaratia.DocumentModel.Objects.VectorShapeEdit((YJv.oJ2)shape);
            }

            public override void Scaled(double dx, double dy, global::Geometry.Vector2D location)
            {
                if (gyvd())
                {
                    if (oyXq == Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint)
                    {
                        // Relative anchor coordinates are mapped through the sizing rect's RChr()
                        // transform and saved as absolute positions.
                        global::Geometry.AffineTransform toAbsolute = shape.SizingRect.RChr();
                        anchor1Location = toAbsolute * Info.JWBG[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1];
                        anchor2Location = toAbsolute * Info.JWBG[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2];
                    }
                    else
                    {
                        if (oyXq == Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1 ||
                            oyXq == Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2)
                        {
                            // Dragging a speech anchor first takes the bubble's notch side, and
                            // lWB3 uses it to compute the allowed bounds.
                            anchorSide = ((Shapes.Speech.SpeechBubble)Info).GetNotchSide();
                        }
                        anchorBounds = Info.lWB3(oyXq, anchorSide,
                            shape.Rect,
                            shape.CornerRadius);
                    }
                }
                if (oyXq == Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint)
                {
                    // On every notch step the bounds are worked out again, and both anchors are
                    // mapped back into relative space through the inverted transform of the
                    // current sizing rect. This keeps them at their saved absolute positions while
                    // the rect changes.
                    anchorBounds = Info.lWB3(oyXq, anchorSide,
                        shape.Rect,
                        shape.CornerRadius);
                    global::Geometry.AffineTransform transform = shape.SizingRect.RChr();
                    global::Geometry.AffineTransform toRelative = transform.Invert();
                    Info.JWBG[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1] = toRelative * anchor1Location;
                    Info.JWBG[Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2] = toRelative * anchor2Location;
                }
                // qyvn() is taken from the pointer location before constraining, and
                // ConstrainPoint returns the point in shape-relative units.
                shape.UpdatePoint(oyXq, ConstrainPoint(location - qyvn()), null);
                Oyvo();
                base.Scaled(dx, dy, location);
            }

            public override void Moved(double dx, double dy)
            {
                shape.ResetAnchor(oyXq);
                ECUl(true);
                base.Moved(dx, dy);
            }

            private global::Geometry.Vector2D ConstrainPoint(global::Geometry.Vector2D location)
            {
                gxqi.Qxqy rect = SyvF().Rect;
                rect = rect.WWyQ();
                // The location is rotated about the centre of the WWyQ() rect by the negative of
                // SyvF().Rotation before any limits are applied.
                global::Geometry.Vector2D point = exQj.dxQC.CmrH(location, rect.Center,
                    -SyvF().Rotation);
                switch (oyXq)
                {
                    case Quaratia.Platform.Drawing.SmartPoint.RightArrow:
                    case Quaratia.Platform.Drawing.SmartPoint.LeftArrow:
                    case Quaratia.Platform.Drawing.SmartPoint.LeftDoubleArrow:
                    case Quaratia.Platform.Drawing.SmartPoint.RightDoubleArrow:
                        point = point.Clamp(anchorBounds);
                        break;
                    case Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor1:
                    case Quaratia.Platform.Drawing.SmartPoint.SpeechAnchor2:
                        point = SnapAnchorToEdge(point);
                        break;
                    case Quaratia.Platform.Drawing.SmartPoint.SpeechNotchPoint:
                    {
                        double toLeft = Math.Abs(point.X - anchorBounds.Left);
                        double toRight = Math.Abs(point.X - anchorBounds.Right);
                        double toTop = Math.Abs(point.Y - anchorBounds.Top);
                        double toBottom = Math.Abs(point.Y - anchorBounds.Bottom);
                        // A notch point outside anchorBounds is left alone; inside, it is pushed
                        // to the nearest edge. With bounds 0..10 by 0..20, the point (2, 9) has a
                        // horizontal minimum of 2 and a vertical minimum of 9, so X becomes 0.
                        if (point.X <= anchorBounds.Right && point.X >= anchorBounds.Left &&
                            point.Y <= anchorBounds.Bottom && point.Y >= anchorBounds.Top)
                        {
                            // On a tie the vertical branch wins, and when toLeft equals toRight
                            // the Right edge is chosen.
                            if (global::Shared.Numerics.NumberExtensions.Min(toLeft, toRight) < global::Shared.Numerics.NumberExtensions.Min(toTop, toBottom))
                            {
                                point.X = toLeft < toRight ? anchorBounds.Left : anchorBounds.Right;
                            }
                            else
                            {
                                point.Y = toTop < toBottom ? anchorBounds.Top : anchorBounds.Bottom;
                            }
                        }
                        break;
                    }
                    case Quaratia.Platform.Drawing.SmartPoint.Angle1:
                    case Quaratia.Platform.Drawing.SmartPoint.Angle2:
                    {
                        // The point is normalised by the size and projected onto the circle of
                        // radius 0.5 around (0.5, 0.5). With a size of 100×50, the point (100, 25)
                        // becomes (1, 0.5), its offset has length 0.5, and it stays put.
                        point = point / shape.Size;
                        global::Geometry.Vector2D center = new global::Geometry.Vector2D(0.5, 0.5);
                        global::Geometry.Vector2D offset = point - center;
                        double length = offset.Length();
                        point = center + offset * (0.5 / length);
                        point = point * shape.Size;
                        break;
                    }
                    default:
                        // Any smart point without a case here throws ArgumentOutOfRangeException.
                        throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(96274), oyXq, string.Format(wxDc.FxDB.bJku(209136), oyXq));
                }
                return point / shape.Size;
            }

            private global::Geometry.Vector2D SnapAnchorToEdge(global::Geometry.Vector2D point)
            {
                // An X snap is possible only when the anchor side passes dvxw or Bvxh; dvxw picks
                // the Left edge and cvxt picks the Top edge, otherwise Right and Bottom are used.
                bool snapX = G2e.a2K.dvxw(anchorSide) || G2e.a2K.Bvxh(anchorSide);
                double edgeX = G2e.a2K.dvxw(anchorSide) ? anchorBounds.Left : anchorBounds.Right;
                double edgeY = G2e.a2K.cvxt(anchorSide) ? anchorBounds.Top : anchorBounds.Bottom;
                if (snapX)
                {
                    double distanceX = Math.Abs(point.X - edgeX) * shape.Width;
                    double distanceY = Math.Abs(point.Y - edgeY) * shape.Height;
                    // The distances are scaled by shape width and height before comparing. For
                    // example, distances of 3 across X and 5 across Y snap X. X is also chosen
                    // when the bounds have almost no width (Left and Right within 1e-05).
                    snapX = distanceX < distanceY || global::Shared.Numerics.NumberExtensions.IsNear(anchorBounds.Left, anchorBounds.Right, 1e-05);
                }
                // The point is clamped first, so the snap below moves only one coordinate onto an
                // edge; if the matching side test fails, the point stays just clamped.
                point = point.Clamp(anchorBounds);
                if (snapX)
                {
                    if (G2e.a2K.dvxw(anchorSide))
                    {
                        point.X = anchorBounds.Left;
                    }
                    else if (G2e.a2K.Bvxh(anchorSide))
                    {
                        point.X = anchorBounds.Right;
                    }
                }
                else
                {
                    if (G2e.a2K.cvxt(anchorSide))
                    {
                        point.Y = anchorBounds.Top;
                    }
                    else if (G2e.a2K.fvxM(anchorSide))
                    {
                        point.Y = anchorBounds.Bottom;
                    }
                }
                return point;
            }
        }
    }
}
