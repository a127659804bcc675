/*
 * Interactive editing mode for a gradient fill. It shows three control points (Center and Axis1,
 * plus Axis2 for three-point gradients), one numbered hot zone per intermediate color stop, and a
 * color bar, and registers all of them as hot zones of the mode. TyMm reads the fill from the host
 * and lays out these zones. The mouse handlers route a press to the zone under the cursor or to
 * the color bar. EditedFill turns the current zones back into a new gradient, which CommitFill and
 * its sibling methods push to the host. Selection is shared state: hyy4 names a selected control
 * point, and otherwise selectedIndex gives the number of a stop zone.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace eMb
{
    
    
    public class qMR : cSr.DiagramMode
    {
        
        /// <summary>
        /// Supplies the fill being edited (wyyz), the edited object (Syyj), and receives every
        /// rebuilt fill and the selected stop index.
        /// </summary>
        private readonly gMX.BMp gradientHost;
        
        private readonly gMW.NMD colorBar;
        
        /// <summary>
        /// Always holds exactly three points, one each for Center, Axis1 and Axis2, created in the
        /// constructor and never replaced.
        /// </summary>
        private readonly System.Collections.Generic.List<kMS.HMM> controlPoints;
        
        /// <summary>
        /// Grows but never shrinks. Removed stops are only hidden and have their stop cleared, and
        /// vyMF reuses the first hidden zone before creating a new one.
        /// </summary>
        private readonly System.Collections.Generic.List<nMe.HMK> stopZones;
        
        /// <summary>
        /// Snapping helper built by MyMI at the start of a drag and reset in IyME. myMZ uses it
        /// without a null check, so MyMI must run first.
        /// </summary>
        internal Resizing.ResizePrep MyyW;
        
        /// <summary>
        /// Frame of the edited object in editor coordinates, set by TyMm. Its RChr transform maps
        /// the fill's points into this frame.
        /// </summary>
        public nxqb.IPointQuad xyyB;
        
        /// <summary>
        /// Last finite height/width ratio of Xyyu. MoveRadialPoint falls back to it when the ratio
        /// comes out NaN.
        /// </summary>
        private double aspectRatio = 1;
        
        /// <summary>
        /// Frame of a three-point gradient: its centre is the Center point, and PlaceControlPoint
        /// uses its RChr transform to position all three points.
        /// </summary>
        internal SxqS.SxqM Xyyu;
        
        /// <summary>
        /// Unit coordinates of each control point inside Xyyu. For example, Axis1 at (0, 0.5) lands
        /// on the middle of the frame's left edge.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.GradientPointType, global::Geometry.Vector2D> controlPointPositions;
        
        /// <summary>
        /// Type of the selected control point, or Nada when a stop zone or nothing is selected.
        /// byyy checks this before it looks at selectedIndex.
        /// </summary>
        public Quaratia.Platform.Drawing.GradientPointType hyy4;
        
        /// <summary>
        /// Selection number: 0 is Center, 1..n are the active stop zones by their number, n+1 is
        /// Axis1 or Axis2, and -1 is Nada (see GetIndexOf).
        /// </summary>
        private int selectedIndex;
        
        /// <summary>
        /// Set while a press that hit a zone or the color bar is in progress. ByMH skips rebuilding
        /// during that time, and MouseMove only scales the selection while it is set.
        /// </summary>
        private bool mouseIsDown;
        
        /// <summary>
        /// Records that the press began on the color bar, so that MouseUp only forwards the release
        /// when both ends are on the bar.
        /// </summary>
        private bool colorBarPressed;
        
        internal LxQh.JxQc Fill
        {
            get
            {
                return gradientHost.wyyz();
            }
        }

        /// <summary>
        /// True when the fill is a three-point gradient. Every branch between radial and linear
        /// behaviour in this class depends on this check.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public bool myMr()
        {
            return Fill is Jx7p.ThreePointGradient;
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public YJv.oJ2 DyMX()
        {
            return gradientHost.Syyj();
        }

        /// <summary>
        /// The lookup for Axis2 starts at (0.5, 0), the middle of the top edge. All three points
        /// start with no stop attached; KyMW attaches the stops later.
        /// </summary>
        public qMR(gMX.BMp host, PM6.RMZ owner) : 
                base(owner, true)
        {
            this.stopZones = new System.Collections.Generic.List<nMe.HMK>();
            this.xyyB = (nxqb.IPointQuad)gxqi.Qxqy.PWyV;
            System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.GradientPointType, global::Geometry.Vector2D> positions = new System.Collections.Generic.Dictionary<Quaratia.Platform.Drawing.GradientPointType, global::Geometry.Vector2D>();
            positions[Quaratia.Platform.Drawing.GradientPointType.Center] = new global::Geometry.Vector2D(0.5, 0.5);
            positions[Quaratia.Platform.Drawing.GradientPointType.Axis1] = new global::Geometry.Vector2D(0, 0.5);
            positions[Quaratia.Platform.Drawing.GradientPointType.Axis2] = new global::Geometry.Vector2D(0.5, 0);
            this.controlPointPositions = positions;
            this.hyy4 = Quaratia.Platform.Drawing.GradientPointType.Nada;
            this.gradientHost = host;
            this.colorBar = new gMW.NMD(this);
            System.Collections.Generic.List<kMS.HMM> points = new System.Collections.Generic.List<kMS.HMM>();
            points.Add(new kMS.HMM(this, Quaratia.Platform.Drawing.GradientPointType.Center, null));
            points.Add(new kMS.HMM(this, Quaratia.Platform.Drawing.GradientPointType.Axis1, null));
            points.Add(new kMS.HMM(this, Quaratia.Platform.Drawing.GradientPointType.Axis2, null));
            this.controlPoints = points;
        }

        /// <summary>
        /// Rebuilds the whole editing layout for the current object. The selection is reset to
        /// Center first. The frame comes from the button rect when the object is a SelectionButton
        /// and from its sizing rect otherwise, and in both cases it is shifted by Origin.
        /// </summary>
        public void TyMm()
        {
            this.ClearSelection();
            Quaratia.DocumentModel.Objects.SelectionButton selectionButton = this.DyMX() as Quaratia.DocumentModel.Objects.SelectionButton;
            if (selectionButton != null)
            {
                this.xyyB = ((nxqb.IPointQuad)((selectionButton.GetButtonRect() + this.Origin)));
            }
            else
            {
                this.xyyB = this.DyMX().SizingRect.Translate(this.Origin);
            }
            // Axes are normalized before KyMW reads the fill's points, so the points it places
            // already use the adjusted axes.
            if (this.myMr())
            {
                this.NormalizeRadialAxes();
            }
            this.KyMW();
            this.ShowZone(this.colorBar);
            this.colorBar.byyV();
            // Axis2 is only meaningful for three-point gradients, so it is hidden for linear ones
            // even though KyMW showed it.
            this.qyM1(Quaratia.Platform.Drawing.GradientPointType.Axis2).Visible = this.myMr();
        }

        /// <summary>
        /// Maps the fill's stops onto zones. The lowest offset goes to Center and the highest to
        /// Axis1. Offsets at or beyond 0 and 1 are dropped from the list, and every remaining stop,
        /// including a lowest or highest stop strictly inside (0, 1), gets a stop zone.
        /// </summary>
        public void KyMW()
        {
            System.Collections.Generic.List<QxQ9.WxQE> stops = System.Linq.Enumerable.ToList<QxQ9.WxQE>(this.Fill.DmA4());
            // Throws if the fill has no stops. With a single stop, lowest and highest are the same
            // object.
            QxQ9.WxQE first = stops[0];
            QxQ9.WxQE lowest = first;
            QxQ9.WxQE highest = first;
            foreach (QxQ9.WxQE stop in System.Linq.Enumerable.Skip<QxQ9.WxQE>(stops, 1))
            {
                // Using >= here and < below means ties go to the last stop for the highest and to
                // the first stop for the lowest.
                if (stop.umAQ() >= highest.umAQ())
                {
                    highest = stop;
                }
                if (stop.umAQ() < lowest.umAQ())
                {
                    lowest = stop;
                }
            }
            this.kyMB(this.Fill.Center, Quaratia.Platform.Drawing.GradientPointType.Center, lowest);
            this.kyMB(this.Fill.ImAi(), Quaratia.Platform.Drawing.GradientPointType.Axis1, highest);
            if (this.myMr())
            {
                this.kyMB(((Jx7p.ThreePointGradient)(this.Fill)).ThirdPoint, Quaratia.Platform.Drawing.GradientPointType.Axis2, null);
            }
            // Example: stops at 0, 0.4 and 1 leave only 0.4, which becomes zone 1. Stops at 0.1
            // and 0.9 both stay as zones while also being attached to Center and Axis1.
            if (((lowest.umAQ() < 0) 
                        || global::Shared.Numerics.NumberExtensions.IsZero(lowest.umAQ(), 0.00001)))
            {
                stops.Remove(lowest);
            }
            if (((highest.umAQ() > 1) 
                        || global::Shared.Numerics.NumberExtensions.IsOne(highest.umAQ(), 0.00001)))
            {
                stops.Remove(highest);
            }
            // Existing zones are reused in list order before new ones are made. Zones beyond the
            // stop count are left as they are; ByMH hides them beforehand through NyM2.
            int reused = System.Math.Min(this.stopZones.Count, stops.Count);
            for (int index = 0; index < reused; index++)
            {
                this.ryMJ(stops[index], this.stopZones[index], index);
            }
            for (int index = reused; index < stops.Count; index++)
            {
                this.ryMJ(stops[index], null, index);
            }
        }

        /// <summary>
        /// Shows the point, moves it to the given position, and attaches the stop it represents.
        /// Axis2 always gets null.
        /// </summary>
        public void kyMB(global::Geometry.Vector2D position, Quaratia.Platform.Drawing.GradientPointType pointType, QxQ9.WxQE stop)
        {
            kMS.HMM point = this.qyM1(pointType);
            this.ShowZone(point);
            point.myyG(position);
            point.xyy3 = stop;
        }

        /// <summary>
        /// Creates a zone when none is passed in, and otherwise gives the existing zone the result
        /// of stop.ImAK(). The zone is then shown, updated through Uyyd, and numbered index+1, so
        /// stop zones are numbered from 1.
        /// </summary>
        public void ryMJ(QxQ9.WxQE stop, nMe.HMK zone, int index)
        {
            if (zone == null)
            {
                zone = new nMe.HMK(this, stop);
                this.stopZones.Add(zone);
            }
            else
            {
                zone.xyy3 = stop.ImAK();
            }
            this.ShowZone(zone);
            zone.Uyyd();
            zone.zyyF = (index + 1);
        }

        /// <summary>
        /// Visibility and hot-zone registration always change together. ActiveStopZones relies on
        /// Visible to tell live zones from parked ones.
        /// </summary>
        private void ShowZone(ISP.ModeHotZone zone)
        {
            zone.Visible = true;
            this.AddHotZone(zone);
        }

        private void HideZone(ISP.ModeHotZone zone)
        {
            zone.Visible = false;
            this.RemoveHotZone(zone);
        }

        internal void vyM4()
        {
            this.gradientHost.lyye(this.EditedFill);
        }

        internal void lyMO()
        {
            this.gradientHost.Wyyc(this.EditedFill);
        }

        internal void WyMR()
        {
            this.gradientHost.fyyN(this.EditedFill);
        }

        /// <summary>
        /// Builds a new gradient of the same kind from the current point positions, then adds the
        /// stops of Center and Axis1 and of every active zone. It makes sure that an end stop
        /// exists at 1 and a start stop at 0.
        /// </summary>
        private LxQh.JxQc EditedFill
        {
            get
            {
                global::Geometry.Vector2D center = this.GetControlPointPosition(Quaratia.Platform.Drawing.GradientPointType.Center);
                global::Geometry.Vector2D axis1 = this.GetControlPointPosition(Quaratia.Platform.Drawing.GradientPointType.Axis1);
                LxQh.JxQc fill;
                if (this.myMr())
                {
                    fill = new Jx7p.ThreePointGradient(new global::Geometry.Vector2D[] {
                                center,
                                axis1,
                                this.GetControlPointPosition(Quaratia.Platform.Drawing.GradientPointType.Axis2)});
                }
                else
                {
                    fill = new Gx7D.LinearGradient(new global::Geometry.Vector2D[] {
                                center,
                                axis1});
                }
                QxQ9.WxQE startStop = null;
                QxQ9.WxQE endStop = null;
                foreach (kMS.HMM point in this.controlPoints)
                {
                    if (point.xyy3 == null)
                    {
                        continue;
                    }
                    fill.KmAB(point.xyy3);
                    if (point.eyyD == Quaratia.Platform.Drawing.GradientPointType.Center)
                    {
                        startStop = point.xyy3;
                    }
                    else if (point.eyyD == Quaratia.Platform.Drawing.GradientPointType.Axis1)
                    {
                        endStop = point.xyy3;
                    }
                }
                foreach (nMe.HMK zone in this.ActiveStopZones)
                {
                    fill.KmAB(zone.xyy3);
                }
                // A missing end gets a black stop at 1. An end stop below 1, for example at 0.8,
                // is moved to 1 in place, which changes the stop object shared with Axis1. An end
                // stop above 1 is left alone.
                if (endStop == null)
                {
                    fill.KmAB(new QxQ9.WxQE(1, nxAg.NxAU.Black));
                }
                else if (!global::Shared.Numerics.NumberExtensions.IsOne(endStop.umAQ(), 0.00001) && endStop.umAQ() < 1)
                {
                    endStop.QmAG(1);
                }
                // The start case mirrors the end case but uses the same IsOne test and < 1
                // condition. For example, a start stop at 0.3 is set to 0, while one at 1 or above
                // is left as is.
                if (startStop == null)
                {
                    fill.KmAB(new QxQ9.WxQE(0, nxAg.NxAU.gmHA()));
                }
                else if (!global::Shared.Numerics.NumberExtensions.IsOne(startStop.umAQ(), 0.00001) && startStop.umAQ() < 1)
                {
                    startStop.QmAG(0);
                }
                return fill;
            }
        }

        /// <summary>
        /// Zones that are visible and still hold a stop. Hidden or cleared zones stay in stopZones
        /// but are ignored by all numbering and counting.
        /// </summary>
        private System.Collections.Generic.IEnumerable<nMe.HMK> ActiveStopZones
        {
            get
            {
                return System.Linq.Enumerable.Where<nMe.HMK>(this.stopZones, zone => zone.Visible && zone.xyy3 != null);
            }
        }

        /// <summary>
        /// Renumbers every active zone whose number is above index by one step up or down, to open
        /// or close a gap. Zones numbered index or below keep their numbers.
        /// </summary>
        private void ShiftStopNumbers(int index, bool increase)
        {
            foreach (nMe.HMK zone in System.Linq.Enumerable.Where<nMe.HMK>(this.ActiveStopZones, stopZone => stopZone.zyyF > index))
            {
                if (increase)
                {
                    zone.zyyF = (zone.zyyF + 1);
                    continue;
                }
                zone.zyyF = (zone.zyyF - 1);
            }
        }

        /// <summary>
        /// Gives the 0-based position a new stop at this fraction would take among the active
        /// zones. For example, stops at 0.2 and 0.6 with fraction 0.4 give 1.
        /// </summary>
        private int CountStopsBefore(double fraction)
        {
            return System.Linq.Enumerable.Count<nMe.HMK>(this.ActiveStopZones, zone => zone.xyy3.umAQ() < fraction);
        }

        private nMe.HMK FindStopZone(int index)
        {
            return System.Linq.Enumerable.FirstOrDefault<nMe.HMK>(this.ActiveStopZones, zone => zone.zyyF == index);
        }

        /// <summary>
        /// Renumbers the active zones 1..n in ascending offset order. Equal offsets keep their
        /// relative list order.
        /// </summary>
        internal void gyMg()
        {
            int number = 1;
            foreach (nMe.HMK zone in System.Linq.Enumerable.OrderBy<nMe.HMK, double>(this.ActiveStopZones, stopZone => stopZone.xyy3.umAQ()))
            {
                zone.zyyF = number;
                number = (number + 1);
            }
        }

        /// <summary>
        /// Selects by number. With 2 active zones, 0 selects Center, 1 and 2 select zones, 3
        /// selects Axis1, and 4 or -1 are ignored. A zone number that is missing yields null and
        /// nothing happens.
        /// </summary>
        internal void myMP(int stop)
        {
            int count = System.Linq.Enumerable.ToList<nMe.HMK>(System.Linq.Enumerable.OrderBy<nMe.HMK, double>(this.ActiveStopZones, zone => zone.xyy3.umAQ())).Count;
            if (stop < 0 || stop > (count + 1))
            {
                return;
            }
            FMi.OMy target;
            if (stop == 0)
            {
                target = this.qyM1(Quaratia.Platform.Drawing.GradientPointType.Center);
            }
            else if (stop == (count + 1))
            {
                target = this.qyM1(Quaratia.Platform.Drawing.GradientPointType.Axis1);
            }
            else
            {
                target = System.Linq.Enumerable.FirstOrDefault<nMe.HMK>(this.ActiveStopZones, zone => zone.zyyF == stop);
            }
            if (target != null && !target.Oyya())
            {
                this.nyMN(target, false);
            }
        }

        private global::Geometry.Vector2D GetControlPointPosition(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            return this.qyM1(pointType).Yyy8;
        }

        internal global::Geometry.Vector2D JyM3(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            return this.qyM1(pointType).GetCenter();
        }

        /// <summary>
        /// Returns null for Nada, because no control point has that type.
        /// </summary>
        public kMS.HMM qyM1(Quaratia.Platform.Drawing.GradientPointType controlPoint)
        {
            return System.Linq.Enumerable.FirstOrDefault<kMS.HMM>(this.controlPoints, point => point.eyyD == controlPoint);
        }

        public void qyMK(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            if (this.myMr())
            {
                this.MoveRadialPoint(pointType);
            }
            else
            {
                this.MoveLinearPoint(pointType);
            }
        }

        /// <summary>
        /// Rebuilds Xyyu from the dragged point's current centre, then repositions the other two
        /// points from it.
        /// </summary>
        private void MoveRadialPoint(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            global::Geometry.Vector2D position = this.JyM3(pointType);
            global::Geometry.Vector2D center = this.Xyyu.Center;
            switch (pointType)
            {
                case Quaratia.Platform.Drawing.GradientPointType.Center:
                    this.Xyyu = this.Xyyu + (position - center);
                    break;
                case Quaratia.Platform.Drawing.GradientPointType.Axis1:
                {
                    // Keeps the frame's proportions while Axis1 is dragged. For example, with
                    // width 10, height 5 and Axis1 dragged to distance 10, the other axis gets
                    // length 5. A 0/0 ratio falls back to the stored one.
                    double ratio = (this.Xyyu.Height / this.Xyyu.Width);
                    if (global::Shared.Numerics.NumberExtensions.IsNaN(ratio))
                    {
                        ratio = this.aspectRatio;
                    }
                    else
                    {
                        this.aspectRatio = ratio;
                    }
                    global::Geometry.Vector2D offset = (position - center);
                    this.Xyyu = SxqS.SxqM.wWyY(center, position, offset.Length() * ratio);
                    break;
                }
                case Quaratia.Platform.Drawing.GradientPointType.Axis2:
                {
                    // Axis1 keeps its length but is turned perpendicular to the new Axis2 offset.
                    // For example, with |axis1| = 10 and offset (0, 4), scale is 100/16 and the
                    // root is 2.5. A zero offset would divide by zero, so it is skipped.
                    global::Geometry.Vector2D offset = (position - center);
                    if (offset != global::Geometry.Vector2D.Zero)
                    {
                        global::Geometry.Vector2D axis1Offset = (this.Xyyu.eChK() - center);
                        double scale = (axis1Offset.LengthSquared() / offset.LengthSquared());
                        global::Geometry.Vector2D axis1 = ((offset.Perpendicular(false) * System.Math.Sqrt(scale)) + center);
                        this.Xyyu = SxqS.SxqM.wWyY(center, axis1, offset.Length());
                    }
                    break;
                }
            }
            this.UpdateControlPoints(pointType);
        }

        /// <summary>
        /// With Shift held, the other end of the line moves by the same delta as the dragged point,
        /// so the gradient is translated rather than reshaped. Dragging Center moves Axis1, and
        /// dragging any other point moves Center.
        /// </summary>
        private void MoveLinearPoint(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            if (IsShiftDown())
            {
                Quaratia.Platform.Drawing.GradientPointType otherType = (pointType == Quaratia.Platform.Drawing.GradientPointType.Axis1) ? Quaratia.Platform.Drawing.GradientPointType.Center : Quaratia.Platform.Drawing.GradientPointType.Axis1;
                kMS.HMM other = this.qyM1(otherType);
                kMS.HMM moved = this.qyM1(pointType);
                global::Geometry.Vector2D delta = (moved.GetCenter() - moved.yyyo);
                other.cyyl(other.yyyo + delta);
            }
            this.gyM7();
        }

        /// <summary>
        /// Ends a control-point drag: it clears the snapper's state, commits the fill with that
        /// point's selection number, and keeps the point selected.
        /// </summary>
        internal void IyME(kMS.HMM point)
        {
            if (this.MyyW != null)
            {
                this.MyyW.Reset();
            }
            this.CommitFill(this.GetIndexOf(point.eyyD));
            this.SelectControlPoint(point.eyyD);
        }

        /// <summary>
        /// Prepares snapping for a drag. The dragged position is always at index 0 and is the only
        /// index listed. Radial drags of an axis also pass Center as a reference, and linear drags
        /// without Shift pass the opposite end.
        /// </summary>
        internal global::Quaratia.SizeD MyMI(global::Geometry.Vector2D position, Quaratia.Platform.Drawing.GradientPointType pointType, Ix7j.jx7C context)
        {
            System.Collections.Generic.List<int> indices = new System.Collections.Generic.List<int>();
            indices.Add(0);
            System.Collections.Generic.List<global::Geometry.Vector2D> points = new System.Collections.Generic.List<global::Geometry.Vector2D>();
            points.Add(position);
            bool isCenter = (pointType == Quaratia.Platform.Drawing.GradientPointType.Center);
            if (this.myMr() && !isCenter)
            {
                points.Add(this.JyM3(Quaratia.Platform.Drawing.GradientPointType.Center));
            }
            if (!this.myMr() && !IsShiftDown())
            {
                points.Add(this.JyM3(isCenter ? Quaratia.Platform.Drawing.GradientPointType.Axis1 : Quaratia.Platform.Drawing.GradientPointType.Center));
            }
            this.MyyW = new Resizing.ResizePrep(this.xyyB, points, indices);
            return this.MyyW.GetSnapOffset(global::Geometry.Vector2D.Zero, this.xyyB.Location, context, false);
        }

        private static bool IsShiftDown()
        {
            return AppRuntime.AppHost.Services.eCtG(Quaratia.Constants.AxKeys.Shift);
        }

        internal global::Quaratia.SizeD myMZ(Ix7j.jx7C context, global::Geometry.Vector2D offset)
        {
            return this.MyyW.GetSnapOffset(offset, this.xyyB.Location, context, false);
        }

        internal void AyMC(Ix7j.jx7C context)
        {
            Resizing.ResizePrep snapper = this.MyyW;
            if (snapper == null)
            {
                return;
            }
            snapper.DrawGuides(context, this.xyyB, pdN.Yd3.ObjectSnapLineColor, false, this.Editor.BMAA());
        }

        /// <summary>
        /// The dragged point is skipped so that its drag position is not overwritten by the value
        /// computed from the frame.
        /// </summary>
        private void UpdateControlPoints(Quaratia.Platform.Drawing.GradientPointType movedType)
        {
            this.PlaceControlPoint(Quaratia.Platform.Drawing.GradientPointType.Center, movedType);
            this.PlaceControlPoint(Quaratia.Platform.Drawing.GradientPointType.Axis1, movedType);
            this.PlaceControlPoint(Quaratia.Platform.Drawing.GradientPointType.Axis2, movedType);
            this.gyM7();
        }

        private void PlaceControlPoint(Quaratia.Platform.Drawing.GradientPointType pointType, Quaratia.Platform.Drawing.GradientPointType movedType)
        {
            if (pointType == movedType)
            {
                return;
            }
            global::Geometry.Vector2D position = (this.Xyyu.RChr() * this.controlPointPositions[pointType]);
            this.qyM1(pointType).cyyl(position);
        }

        internal void gyM7()
        {
            foreach (nMe.HMK zone in this.ActiveStopZones)
            {
                zone.Uyyd();
            }
            this.colorBar.byyV();
        }

        /// <summary>
        /// Expects a three-point fill, because the cast result is not checked. The axes are worked
        /// out in the frame's coordinates. Only when jm7C reports an adjustment are Axis1 and the
        /// third point written back to the fill, mapped with the inverse transform. Xyyu is rebuilt
        /// either way.
        /// </summary>
        private void NormalizeRadialAxes()
        {
            global::Geometry.AffineTransform transform = this.xyyB.RChr();
            Jx7p.ThreePointGradient fill = this.Fill as Jx7p.ThreePointGradient;
            global::Geometry.Vector2D center = (transform * fill.Center);
            global::Geometry.Vector2D axis1 = (transform * fill.ImAi());
            global::Geometry.Vector2D axis2 = (transform * fill.ThirdPoint);
            global::Geometry.Vector2D axis1Offset;
            global::Geometry.Vector2D axis2Offset;
            bool adjusted = FxAX.TxAp.jm7C((axis1 - center), (axis2 - center), out axis1Offset, out axis2Offset);
            global::Geometry.Vector2D newAxis1 = (axis1Offset + center);
            if (adjusted)
            {
                global::Geometry.AffineTransform inverse = transform.Invert();
                fill.GmAg((inverse * newAxis1));
                fill.ThirdPoint = (inverse * (axis2Offset + center));
            }
            this.Xyyu = SxqS.SxqM.wWyY(center, newAxis1, axis2Offset.Length());
        }

        /// <summary>
        /// Gives Center and Axis1 in the frame's coordinates, the common base for DyMd and byM9.
        /// </summary>
        public void NyM8(out global::Geometry.Vector2D center, out global::Geometry.Vector2D axis1)
        {
            global::Geometry.AffineTransform transform = this.xyyB.RChr();
            center = (transform * this.GetControlPointPosition(Quaratia.Platform.Drawing.GradientPointType.Center));
            axis1 = (transform * this.GetControlPointPosition(Quaratia.Platform.Drawing.GradientPointType.Axis1));
        }

        public global::Geometry.Vector2D DyMd(double fraction)
        {
            global::Geometry.Vector2D center;
            global::Geometry.Vector2D axis1;
            this.NyM8(out center, out axis1);
            return exQj.dxQC.hmr4(center, axis1, fraction);
        }

        /// <summary>
        /// Projects the point onto the segment between Axis1 and Center, clamps the parameter to
        /// 0..1, and returns one minus it. A point at the midpoint of the segment gives 0.5.
        /// </summary>
        public double byM9(global::Geometry.Vector2D point)
        {
            global::Geometry.Vector2D center;
            global::Geometry.Vector2D axis1;
            this.NyM8(out center, out axis1);
            hxAP.LineSegment line = new hxAP.LineSegment(axis1, center);
            line.Point = point;
            double fraction = global::Shared.Numerics.NumberExtensions.Clamp(line.GetProjectionParameter(), 0, 1);
            return (1 - fraction);
        }

        /// <summary>
        /// Ignored while a press is active, so that the zones the user is dragging are not hidden
        /// and rebuilt. Otherwise it hides everything and lays it out again.
        /// </summary>
        public void ByMH()
        {
            if (this.mouseIsDown)
            {
                return;
            }
            this.NyM2();
            this.TyMm();
        }

        /// <summary>
        /// Inserts a stop at the fraction, using the color the current fill has there. For example,
        /// with zones 1 at 0.2 and 2 at 0.6, inserting 0.4 gives index 1, renumbers the 0.6 zone to
        /// 3, and makes the new zone 2, which is then committed and selected.
        /// </summary>
        public void vyMF(double fraction)
        {
            nxAg.NxAU color = this.Fill.AmAJ(fraction);
            QxQ9.WxQE stop = new QxQ9.WxQE(fraction, color);
            int index = this.CountStopsBefore(fraction);
            this.ShiftStopNumbers(index, true);
            nMe.HMK hiddenZone = System.Linq.Enumerable.FirstOrDefault<nMe.HMK>(this.stopZones, zone => zone.Visible == false);
            this.ryMJ(stop, hiddenZone, index);
            this.CommitFill((index + 1));
            this.SetSelectedIndex((index + 1));
        }

        /// <summary>
        /// Deletes the selected stop zone and returns false when the selection is not a stop zone,
        /// such as Center or Axis1. The zones above it are renumbered down before it is hidden, and
        /// the selection moves to the previous number, or to 0 at the lowest.
        /// </summary>
        public bool WyMV()
        {
            nMe.HMK zone = this.FindStopZone(this.uyyt());
            if (zone == null)
            {
                return false;
            }
            this.ShiftStopNumbers(this.uyyt(), false);
            int newIndex = Math.Max(0, (this.uyyt() - 1));
            this.HideZone(zone);
            zone.xyy3 = null;
            zone.OnChanged();
            this.CommitFill(newIndex);
            this.SetSelectedIndex(newIndex);
            return true;
        }

        /// <summary>
        /// Hides every zone but keeps them all in their lists, so KyMW and vyMF can reuse them.
        /// </summary>
        public void NyM2()
        {
            foreach (kMS.HMM point in this.controlPoints)
            {
                this.HideZone(point);
            }
            foreach (nMe.HMK zone in this.stopZones)
            {
                this.HideZone(zone);
            }
            if (this.colorBar == null)
            {
                return;
            }
            this.HideZone(this.colorBar);
        }

        private void SelectControlPoint(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            this.Syyh(this.GetIndexOf(pointType));
            this.hyy4 = pointType;
        }

        [System.Runtime.CompilerServices.SpecialName()]
        public int uyyt()
        {
            return this.selectedIndex;
        }

        [System.Runtime.CompilerServices.SpecialName()]
        internal void Syyh(int index)
        {
            this.selectedIndex = index;
        }

        /// <summary>
        /// hyy4 is cleared only when the index names an existing stop zone. Index 0 or count+1
        /// leaves the control-point selection as it was.
        /// </summary>
        private void SetSelectedIndex(int index)
        {
            this.Syyh(index);
            if (index != 0 && index <= System.Linq.Enumerable.Count<nMe.HMK>(this.ActiveStopZones))
            {
                this.hyy4 = Quaratia.Platform.Drawing.GradientPointType.Nada;
            }
        }

        /// <summary>
        /// Axis1 and Axis2 share the number count+1. The value depends on how many zones are active
        /// at the time of the call.
        /// </summary>
        private int GetIndexOf(Quaratia.Platform.Drawing.GradientPointType pointType)
        {
            if (pointType == Quaratia.Platform.Drawing.GradientPointType.Center)
            {
                return 0;
            }
            if (pointType == Quaratia.Platform.Drawing.GradientPointType.Nada)
            {
                return -1;
            }
            return (System.Linq.Enumerable.Count<nMe.HMK>(this.ActiveStopZones) + 1);
        }

        /// <summary>
        /// The old selection is read before the index and type are reset, because byyy depends on
        /// them. It is then unmarked and notified, and Center becomes selected.
        /// </summary>
        private void ClearSelection()
        {
            FMi.OMy selection = this.byyy();
            this.SetSelectedIndex(0);
            this.hyy4 = Quaratia.Platform.Drawing.GradientPointType.Center;
            if (selection != null)
            {
                selection.Xyyi(false);
                selection.OnChanged();
            }
        }

        [System.Runtime.CompilerServices.SpecialName()]
        internal FMi.OMy byyy()
        {
            if (this.hyy4 != Quaratia.Platform.Drawing.GradientPointType.Nada)
            {
                return this.qyM1(this.hyy4);
            }
            if (this.uyyt() < 1)
            {
                return null;
            }
            return this.FindStopZone(this.uyyt());
        }

        internal void nyMN(FMi.OMy zone, bool commit)
        {
            this.ClearSelection();
            this.OyMn(zone);
            if (commit)
            {
                this.CommitFill(this.uyyt());
            }
        }

        /// <summary>
        /// Sends the rebuilt fill to the host first and then tells the host which stop number is
        /// selected.
        /// </summary>
        private void CommitFill(int index)
        {
            this.vyM4();
            this.gradientHost.SyyU(index);
        }

        /// <summary>
        /// Control points are selected by type and stop zones by their number. Any other zone kind
        /// only gets the change notification.
        /// </summary>
        internal void OyMn(FMi.OMy zone)
        {
            kMS.HMM point = zone as kMS.HMM;
            if (point != null)
            {
                this.SelectControlPoint(point.eyyD);
            }
            else
            {
                nMe.HMK stopZone = zone as nMe.HMK;
                if (stopZone != null)
                {
                    this.SetSelectedIndex(stopZone.zyyF);
                }
            }
            zone.OnChanged();
        }

        /// <summary>
        /// A press on a hot zone takes priority over the color bar. A press that hits neither, or
        /// hits the bar with a button other than left or right, is passed to the host as an Escape
        /// key and clears the pressed flag.
        /// </summary>
        public override bool MouseDown(QvZ.Sv4 mouse, Ix7j.jx7C context)
        {
            this.mouseIsDown = true;
            FMi.OMy zone = this.FindZoneUnderMouse();
            if (zone != null)
            {
                zone.xCUT(this.Editor.DMLM());
                zone.Xyyi(true);
                this.OyMn(zone);
                return true;
            }
            global::Geometry.Vector2D mouseDown = this.Editor.DMLM();
            if (this.colorBar.Contains(mouseDown))
            {
                this.colorBarPressed = true;
                if (G2e.a2K.Left(mouse.HvP5()))
                {
                    return this.colorBar.xCUT(mouseDown);
                }
                if (G2e.a2K.Right(mouse.HvP5()))
                {
                    return this.colorBar.fCUq(mouseDown);
                }
            }
            this.gradientHost.Pyy6(this, new Cvq.gv7(Quaratia.Constants.AxKeys.Escape, null));
            this.mouseIsDown = false;
            return false;
        }

        /// <summary>
        /// The selection is unmarked and given the total movement between the two mouse positions.
        /// A release is sent to the color bar only when the press also started there.
        /// </summary>
        public override bool MouseUp(QvZ.Sv4 mouse, Ix7j.jx7C context)
        {
            FMi.OMy selection = this.byyy();
            if (selection != null)
            {
                selection.Xyyi(false);
                global::Geometry.Vector2D delta = (this.Editor.dMLn() - this.Editor.DMLM());
                selection.Moved(delta.X, delta.Y);
            }
            this.mouseIsDown = false;
            if (this.colorBarPressed && this.colorBar.Contains(this.Editor.dMLn()))
            {
                this.colorBarPressed = false;
                if (G2e.a2K.Left(mouse.HvP5()))
                {
                    return this.colorBar.vCUg();
                }
                if (G2e.a2K.Right(mouse.HvP5()))
                {
                    return this.colorBar.CCUr();
                }
            }
            this.colorBarPressed = false;
            return base.MouseUp(mouse, context);
        }

        /// <summary>
        /// The selection is scaled by the offset from the press point only while a press is active
        /// and the selection accepts it through Oyya(). Hover positions over the bar are forwarded
        /// regardless of the button state.
        /// </summary>
        public override bool MouseMove(QvZ.Sv4 mouse, Ix7j.jx7C context)
        {
            FMi.OMy selection = this.byyy();
            if (this.mouseIsDown && selection != null && selection.Oyya())
            {
                global::Geometry.Vector2D delta = (this.Editor.mMzT() - this.Editor.DMLM());
                selection.Scaled(delta.X, delta.Y, this.Editor.mMzT(), context);
            }
            if (this.colorBar.Contains(this.Editor.mMzT()))
            {
                this.colorBar.KCUW(this.Editor.mMzT());
            }
            return base.MouseMove(mouse, context);
        }

        /// <summary>
        /// When zones overlap, the first match in HotZones order wins.
        /// </summary>
        private FMi.OMy FindZoneUnderMouse()
        {
            return System.Linq.Enumerable.FirstOrDefault<FMi.OMy>(System.Linq.Enumerable.OfType<FMi.OMy>(this.HotZones), new System.Func<FMi.OMy, bool>(this.ContainsMouseDownPoint));
        }

        /// <summary>
        /// The selection is cleared and the zones are hidden while Editor is still set. Editor is
        /// cleared only after that.
        /// </summary>
        public void Exit()
        {
            this.ClearSelection();
            this.NyM2();
            this.Editor = null;
            this.MouseLeave();
        }

        private bool ContainsMouseDownPoint(FMi.OMy zone)
        {
            return zone.Contains(this.Editor.DMLM());
        }
    }
}
