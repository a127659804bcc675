/*
 * Builds lists of path items (straight lines, cubic Bézier curves, arcs, close markers and
 * transforms) for rectangles, rounded rectangles, ellipses, triangles, diamonds, folded
 * rectangles, arrow heads and free curves, nudging coordinates by half pixels according to the
 * border width. Each instance holds an ordered item list and two settings, StandardSize and
 * BoxModel. StandardSize.Left is read as the border width, and StandardSize.Bottom switches some
 * extra adjustments. Both settings are read when an Add method runs, so they must be set before
 * items are added. The static From methods create an instance, call one Add method and append a
 * CloseData. Most shape adders first pass their box through ImportRect, which shifts and resizes
 * it by the parities of width, height and border, by rotation and by box model, then read the
 * corner points of the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using gxqi;
using nxqb;
using SxQx = global::Quaratia.RectD;

namespace rxAc
{
    public partial class PathData
    {
        /// <summary>
        /// Backing value for StandardSize. Left is used as the border width by every snapping step,
        /// and Bottom being exactly zero or positive turns on extra steps in ImportRect and
        /// AddRoundedRectanglePath. It keeps its default until a size is given.
        /// </summary>
        private SxQx stdSize = default;

        /// <summary>
        /// Read through G2e.a2K.TvRF in ImportRect and through G2e.a2K.wvRH in AdjustRadius and
        /// AddCurvePath, so changing it alters later shapes, not ones already added.
        /// </summary>
        private BoxModel boxModel;

        /// <summary>
        /// Fallback size built from 1.0 that the factory methods use when no standard size is
        /// passed.
        /// </summary>
        public static readonly SxQx StdSize = new SxQx(1.0);

        /// <summary>
        /// Items in insertion order. Every Add method appends here, and nothing else reorders or
        /// removes items.
        /// </summary>
        private List<PathData.PathDataItem> paths = new List<PathData.PathDataItem>();

        /// <summary>
        /// Changing the size after items were added does not touch those items. Only later Add
        /// calls see the new value.
        /// </summary>
        public SxQx StandardSize
        {
            get
            {
                return stdSize;
            }
            set
            {
                stdSize = value;
            }
        }

        public BoxModel BoxModel
        {
            get
            {
                return boxModel;
            }
            set
            {
                boxModel = value;
            }
        }

        /// <summary>
        /// A null standardSize leaves StandardSize at its default. Callers that pass null must set
        /// it, through StandardSize or VmNu, before adding anything that reads the border width.
        /// </summary>
        public PathData(SxQx? standardSize = default, BoxModel boxModel = BoxModel.BorderBox)
        {
            if (standardSize.HasValue)
            {
                StandardSize = standardSize.Value;
            }
            BoxModel = boxModel;
        }

        /// <summary>
        /// A path of straight lines through the points, in order, with the standard size left
        /// unset (build B's ShapePath does the same); FromPoints closes it afterwards.
        /// </summary>
        public PathData(params global::Geometry.Vector2D[] points) : this((SxQx?)null, BoxModel.BorderBox)
        {
            // Snapping here uses whatever StandardSize holds after the null-size constructor, and
            // no rotation.
            AddLines(points);
        }

        /// <summary>
        /// A path along the four edges of the rectangle (turned as it is), with the standard size
        /// left unset; callers close it afterwards.
        /// </summary>
        public PathData(IPointQuad rect) : this((SxQx?)null, BoxModel.BorderBox)
        {
            // The rectangle goes through ImportRect with the default StandardSize, because no size
            // was given.
            AddRectangle(rect);
        }

        public static PathData FromRoundedRectangle(object rectData, SxQx? standardSize = default, BoxModel boxModel = BoxModel.BorderBox, double radius = 0.0)
        {
            // Uses StdSize when no size is given. Position.All makes AddRoundedRectangle clamp the
            // radius to half of the shorter side of the imported box. For example, radius 20 on a
            // 30 by 100 box becomes 15.
            PathData pathData = new PathData(standardSize ?? PathData.StdSize, boxModel);
            pathData.AddRoundedRectangle((IPointQuad)rectData, radius, Position.All);
            pathData.ClosePath();
            return pathData;
        }

        public static PathData FromRectangle(object rectData, double borderWidth, BoxModel boxModel = BoxModel.BorderBox)
        {
            // The border width is passed as the standard size, so it drives the parity checks in
            // ImportRect.
            PathData pathData = new PathData(borderWidth, boxModel);
            pathData.AddRectangle((IPointQuad)rectData);
            pathData.ClosePath();
            return pathData;
        }

        /// <summary>
        /// When position is not All, the radius goes through AdjustRadius rather than LimitRadius.
        /// It is then shifted by the border instead of being clamped to the box.
        /// </summary>
        public static PathData FromRoundedCorners(object rectData, double radius, SxQx? standardSize = default, BoxModel boxModel = BoxModel.BorderBox, Position position = Position.All)
        {
            PathData pathData = new PathData(standardSize ?? PathData.StdSize, boxModel);
            pathData.AddRoundedRectangle((IPointQuad)rectData, radius, position);
            pathData.ClosePath();
            return pathData;
        }

        /// <summary>
        /// The rotation is applied to the box itself before import. The triangle is always built
        /// with TurnDirection.None, so its apex is taken from the top corners of the turned box.
        /// </summary>
        public static PathData FromTriangle(object triangleData, double rotation = 0.0, SxQx? standardSize = default)
        {
            PathData pathData = new PathData(standardSize ?? PathData.StdSize, BoxModel.BorderBox);
            pathData.AddTriangle((IPointQuad)triangleData, rotation, TurnDirection.None);
            pathData.ClosePath();
            return pathData;
        }

        /// <summary>
        /// The same flow as FromRectangle, but the closing segment joins the fourth diamond point
        /// back to the first.
        /// </summary>
        public static PathData FromDiamond(object diamondData, double borderWidth, BoxModel boxModel = BoxModel.BorderBox)
        {
            PathData pathData = new PathData(borderWidth, boxModel);
            pathData.AddDiamond((IPointQuad)diamondData);
            pathData.ClosePath();
            return pathData;
        }

        /// <summary>
        /// The ellipse is built from four Bézier quarters, each already flagged EndsFigure, and a
        /// CloseData is added after them.
        /// </summary>
        public static PathData FromEllipse(object ellipseData, double borderWidth, BoxModel boxModel = BoxModel.BorderBox)
        {
            PathData pathData = new PathData(borderWidth, boxModel);
            pathData.AddEllipse((IPointQuad)ellipseData);
            pathData.ClosePath();
            return pathData;
        }

        /// <summary>
        /// The points are joined by lines that AddLines lengthens and snaps with the default size,
        /// then closed.
        /// </summary>
        public static PathData FromPoints(params global::Geometry.Vector2D[] points)
        {
            PathData list = new PathData(points);
            list.ClosePath();
            return list;
        }

        /// <summary>
        /// The bounds path is built first, but the result holds the rectData path at index 0 and
        /// the bounds path at index 1. Both paths keep their standard size unset.
        /// </summary>
        public static List<PathData> FromTwoRectangles(object rectData, object bounds)
        {
            PathData path2 = new PathData((IPointQuad)bounds);
            path2.ClosePath();
            PathData path = new PathData((IPointQuad)rectData);
            path.ClosePath();
            return new List<PathData>
            {
                path,
                path2
            };
        }

        /// <summary>
        /// Returns start, two control points and end for one cubic Bézier following a circular arc
        /// around (centerX, centerY). k is the cross product of the two radius vectors, n is the
        /// squared start radius and m is n plus their dot product. The control distance t =
        /// 4/3·(√(2nm) − m)/k places the controls along the tangents. For example, center (0,0),
        /// start (1,0) and end (0,1) give k = 1, n = 1, m = 1 and t ≈ 0.5523, so the controls are
        /// (1, 0.5523) and (0.5523, 1).
        /// </summary>
        public static global::Geometry.Vector2D[] GetArcControlPoints(global::Geometry.Vector2D startPoint, global::Geometry.Vector2D endPoint, double centerX, double centerY, bool direction)
        {
            double startVectorX = startPoint.X - centerX;
            double startVectorY = startPoint.Y - centerY;
            double endVectorX = endPoint.X - centerX;
            double endVectorY = endPoint.Y - centerY;
            double k = startVectorX * endVectorY - startVectorY * endVectorX;
            if (!global::Shared.Numerics.NumberExtensions.IsZero(k, 1e-05) || startPoint == endPoint)
            {
                double n = startVectorX * startVectorX + startVectorY * startVectorY;
                double m = n + startVectorX * endVectorX + startVectorY * endVectorY;
                double t = 1.3333333333333333 * (Math.Sqrt(2.0 * n * m) - m) / k;
                return new global::Geometry.Vector2D[]
                {
                    startPoint,
                    new global::Geometry.Vector2D(startPoint.X - t * startVectorY, startPoint.Y + t * startVectorX),
                    new global::Geometry.Vector2D(endPoint.X + t * endVectorY, endPoint.Y - t * endVectorX),
                    endPoint
                };
            }
            // Fallback for radius vectors that are collinear with the center, such as a half turn.
            // Each radius vector is turned a quarter and scaled by 0.56, and direction picks the
            // side the curve bulges to. For example, center (0,0), start (1,0) and end (−1,0) give
            // both tangents (0, −0.56), so direction true yields controls (1, −0.56) and (−1,
            // −0.56).
            global::Geometry.Vector2D startTangent = new global::Geometry.Vector2D(startVectorY * 0.56, -startVectorX * 0.56);
            global::Geometry.Vector2D endTangent = new global::Geometry.Vector2D(-endVectorY * 0.56, endVectorX * 0.56);
            global::Geometry.Vector2D controlPoint1 = direction ? startPoint + startTangent : startPoint - startTangent;
            global::Geometry.Vector2D controlPoint2 = direction ? endPoint + endTangent : endPoint - endTangent;
            return new global::Geometry.Vector2D[]
            {
                startPoint,
                controlPoint1,
                controlPoint2,
                endPoint
            };
        }

        /// <summary>
        /// The getter returns the live list, not a copy. The setter copies the given sequence into
        /// a new list, so later changes to the source do not show here.
        /// </summary>
        public IEnumerable<PathData.PathDataItem> Paths
        {
            get
            {
                return paths;
            }
            set
            {
                paths = new List<PathData.PathDataItem>(value);
            }
        }

        /// <summary>
        /// Stored exactly as given, without the border snapping that AddLine applies.
        /// </summary>
        public void AddArc(double x, double y, double width, double height, double startAngle, double arcAngle)
        {
            paths.Add(new PathData.ArcData(x, y, width, height, startAngle, arcAngle));
        }

        /// <summary>
        /// Appends whatever HCxc returns for the item, with no snapping or conversion here.
        /// </summary>
        public void AddData(Kxq3.kxqV data)
        {
            paths.Add(data.HCxc());
        }

        public void AddEllipse(double x, double y, double width, double height)
        {
            // The plain coordinates are wrapped in a Qxqy, which ImportRect then converts like any
            // other unrotated box.
            AddEllipse((IPointQuad)new Qxqy(x, y, width, height));
        }

        public void AddEllipse(IPointQuad rectData)
        {
            // Only the outer rectangle from ImportRect is used. The four quarters run kChp → eChK
            // → hCho → yChj → kChp. Each control point is hmr4 of an end point and the corner
            // between the two ends (LChf, wChI, dCh9, QChL) at 0.56, and each quarter is added
            // with EndsFigure true.
            SxqS.SxqM rect = ImportRect(rectData, out _, true, TurnDirection.None);
            AddBezier(paths, new global::Geometry.Vector2D[]
            {
                rect.kChp(),
                exQj.dxQC.hmr4(rect.kChp(), rect.LChf(), 0.56),
                exQj.dxQC.hmr4(rect.eChK(), rect.LChf(), 0.56),
                rect.eChK()
            }, true);
            AddBezier(paths, new global::Geometry.Vector2D[]
            {
                rect.eChK(),
                exQj.dxQC.hmr4(rect.eChK(), rect.wChI(), 0.56),
                exQj.dxQC.hmr4(rect.hCho(), rect.wChI(), 0.56),
                rect.hCho()
            }, true);
            AddBezier(paths, new global::Geometry.Vector2D[]
            {
                rect.hCho(),
                exQj.dxQC.hmr4(rect.hCho(), rect.dCh9(), 0.56),
                exQj.dxQC.hmr4(rect.yChj(), rect.dCh9(), 0.56),
                rect.yChj()
            }, true);
            AddBezier(paths, new global::Geometry.Vector2D[]
            {
                rect.yChj(),
                exQj.dxQC.hmr4(rect.yChj(), rect.QChL(), 0.56),
                exQj.dxQC.hmr4(rect.kChp(), rect.QChL(), 0.56),
                rect.kChp()
            }, true);
        }

        public void AddLine(double startX, double startY, double endX, double endY)
        {
            AddLine(new global::Geometry.Vector2D(startX, startY), new global::Geometry.Vector2D(endX, endY));
        }

        /// <summary>
        /// Snaps with the current StandardSize.Left, so the same call gives different lines before
        /// and after the size is set.
        /// </summary>
        public void AddLine(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
        {
            double borderWidth = StandardSize.Left;
            GetLineFromBorderWidth(start, end, borderWidth, out var offsetStart, out var offsetEnd);
            paths.Add(new PathData.LineData(offsetStart, offsetEnd));
        }

        public static void GetLineFromBorderWidth(global::Geometry.Vector2D start, global::Geometry.Vector2D end, double borderWidth, out global::Geometry.Vector2D newStart, out global::Geometry.Vector2D newEnd)
        {
            // Line snapping applies only when IsOdd holds for the border width. In every other case
            // the endpoints are returned unchanged.
            if (!global::Shared.Numerics.NumberExtensions.IsOdd(borderWidth))
            {
                newStart = start;
                newEnd = end;
                return;
            }
            // Horizontal lines move down by d and vertical lines move right by d. Any other line
            // has d added to both points. For example, width 1 turns (0,5)→(10,5) into
            // (0,5.5)→(10,5.5).
            double d = 0.5;
            if (start.YEquals(end))
            {
                // Both ends take start.Y + d, so a line judged horizontal by YEquals ends up
                // exactly level even if the two Y values differed slightly.
                newStart = new global::Geometry.Vector2D(start.X, start.Y + d);
                newEnd = new global::Geometry.Vector2D(end.X, start.Y + d);
                return;
            }
            if (start.XEquals(end))
            {
                newStart = new global::Geometry.Vector2D(start.X + d, start.Y);
                newEnd = new global::Geometry.Vector2D(end.X + d, end.Y);
                return;
            }
            newStart = start + d;
            newEnd = end + d;
        }

        /// <summary>
        /// Returns at once unless Wgh.zgc.PTqx holds for the array. Otherwise it joins the snapped
        /// border points in order with plain LineData items, so n points give n − 1 lines.
        /// </summary>
        public void AddPath(global::Geometry.Vector2D[] points)
        {
            if (!Wgh.zgc.PTqx<global::Geometry.Vector2D>(points))
            {
                return;
            }
            SxQx borderWidth = StandardSize;
            // The border points are put in a list first, so the lazy GetBorderPoints runs once and
            // list[0] can be read as the first start.
            List<global::Geometry.Vector2D> list = Wgh.zgc.ITqD<global::Geometry.Vector2D>(GetBorderPoints(points, borderWidth.Left));
            global::Geometry.Vector2D startPoint = list[0];
            foreach (global::Geometry.Vector2D point in Wgh.zgc.fTqz<global::Geometry.Vector2D>(list, 1))
            {
                paths.Add(new PathData.LineData(startPoint, point));
                startPoint = point;
            }
        }

        /// <summary>
        /// Lazy iterator. The cast and the reads happen only when the result is enumerated. Each
        /// kept segment yields its snapped start, and its snapped end becomes the start of the next
        /// segment. The final end is yielded after the loop.
        /// </summary>
        public static IEnumerable<global::Geometry.Vector2D> GetBorderPoints(object points, double borderWidth)
        {
            // Throws if "points" is not a global::Geometry.Vector2D[], or if it is empty, because element 0 is
            // read at once.
            var pointArray = (global::Geometry.Vector2D[])points;
            global::Geometry.Vector2D startPoint = pointArray[0];
            for (int i = 1; i < pointArray.Length; i++)
            {
                global::Geometry.Vector2D point = pointArray[i];
                // Compares raw inputs. A point equal to its predecessor is skipped, and startPoint
                // carries over unchanged to the next distinct point.
                if (pointArray[i - 1] == point)
                {
                    continue;
                }
                GetLineFromBorderWidth(startPoint, point, borderWidth, out var newStart, out var newEnd);
                yield return newStart;
                startPoint = newEnd;
            }
            // A one-point array yields only that point.
            yield return startPoint;
        }

        /// <summary>
        /// offset is 0 when StandardSize.Left is even within 1e-5 and 0.5 otherwise. Every segment
        /// except the last has its end pushed by offset along its own axis before AddLine snaps it.
        /// For example, width 1 and points (0,0), (10,0), (10,10) give (0,0.5)→(10.5,0.5), then
        /// (10.5,0)→(10.5,10) for the last, unextended segment.
        /// </summary>
        public void AddLines(global::Geometry.Vector2D[] points, double rotation = 0.0)
        {
            SxQx size = StandardSize;
            double offset = global::Shared.Numerics.NumberExtensions.IsZero(size.Left % 2.0, 1e-05) ? 0.0 : 0.5;
            bool forward = global::Shared.Numerics.NumberExtensions.IsAngle180(rotation);
            for (int i = 1; i < points.Length; i++)
            {
                // start is always the raw previous point, so an extension applied to one segment's
                // end does not carry into the next segment's start.
                global::Geometry.Vector2D start = points[i - 1];
                global::Geometry.Vector2D end = points[i];
                // The last segment keeps its end unextended, so the path stops exactly at the
                // final point before snapping.
                if (i != points.Length - 1)
                {
                    if (start.YEquals(end))
                    {
                        end = end + new global::Geometry.Vector2D(offset, 0.0);
                    }
                    else if (start.XEquals(end))
                    {
                        // Vertical segments normally extend in the direction they travel. When
                        // IsAngle180 holds for the rotation they always extend downward.
                        if (end.Y > start.Y || forward)
                        {
                            end = end + new global::Geometry.Vector2D(0.0, offset);
                        }
                        else
                        {
                            end = end - new global::Geometry.Vector2D(0.0, offset);
                        }
                    }
                }
                AddLine(start, end);
            }
        }

        /// <summary>
        /// Adds a raw line, with none of the border snapping that AddLine applies.
        /// </summary>
        private void AddLineSegment(List<PathData.PathDataItem> pathList, global::Geometry.Vector2D start, global::Geometry.Vector2D end)
        {
            pathList.Add(new PathData.LineData(start, end));
        }

        /// <summary>
        /// Joins consecutive points with raw lines. n points give n − 1 lines, and fewer than two
        /// points add nothing.
        /// </summary>
        private void AddPolyline(List<PathData.PathDataItem> pathList, params global::Geometry.Vector2D[] points)
        {
            for (int i = 1; i < points.Length; i++)
            {
                AddLineSegment(pathList, points[i - 1], points[i]);
            }
        }

        /// <summary>
        /// Appends a CloseData marker. Shapes built as open polylines, such as triangles and
        /// diamonds, rely on it for their last side.
        /// </summary>
        public void ClosePath()
        {
            paths.Add(new PathData.CloseData());
        }

        public void EndFigure()
        {
        }

        /// <summary>
        /// Sets the stroke size the following items are snapped with; paths built with a null
        /// size get theirs this way.
        /// </summary>
        public void VmNu(SxQx standardSize)
        {
            StandardSize = standardSize;
        }

        /// <summary>
        /// The items added so far, in order (a rectangle's edges come out top, right, bottom, left).
        /// </summary>
        public IEnumerable<PathData.PathDataItem> qmNR()
        {
            return paths;
        }

        /// <summary>
        /// Queued in order, so it sits between the items added before it and those added after it.
        /// </summary>
        public void AddTransform(global::Transforms.TransformMatrix matrix)
        {
            paths.Add(new PathData.TransformData(matrix));
        }

        /// <summary>
        /// With the default closed = true, the curve is added with EndsFigure set.
        /// </summary>
        public void AddCurve(global::Geometry.Vector2D[] points, bool closed = true)
        {
            AddBezier(paths, points, closed);
        }

        /// <summary>
        /// The array itself becomes ControlPoints, not a copy, and its length is not checked.
        /// </summary>
        private void AddBezier(List<PathData.PathDataItem> pathList, global::Geometry.Vector2D[] points, bool closed = true)
        {
            PathData.BezierData bezier = new PathData.BezierData();
            bezier.ControlPoints = points;
            bezier.EndsFigure = closed;
            pathList.Add(bezier);
        }

        /// <summary>
        /// Turns the input box into an SxqS.SxqM and returns an outer box shifted and resized by
        /// half-pixel amounts. The amounts depend on the parities of width, height and border, on
        /// the rotation, on the box model and on the turn direction. An inner box built the same
        /// way but pulled in by the border is returned through innerRect. Both results keep the
        /// input's rotation.
        /// </summary>
        private SxqS.SxqM ImportRect(IPointQuad rect, out SxqS.SxqM innerRect, bool adjustInner = true, TurnDirection direction = TurnDirection.None)
        {
            SxqS.SxqM rectData;
            if (rect is SxqS.SxqM)
            {
                rectData = (SxqS.SxqM)rect;
            }
            else
            {
                rectData = new SxqS.SxqM((Qxqy)rect, 0.0);
            }
            double borderWidth = StandardSize.Left;
            // % keeps the sign of the rotation. For example, 450 becomes 90, while −90 stays −90.
            double angle = rectData.Rotation % 360.0;
            // A side counts as odd when its length mod 2 is not within 1e-5 of zero. Lengths 7 and
            // 7.5 are odd, 8 is not.
            bool oddHeight = !global::Shared.Numerics.NumberExtensions.IsZero(rectData.Height % 2.0, 1e-05);
            bool heightTurned = oddHeight && global::Shared.Numerics.NumberExtensions.IsAngle90(angle);
            bool heightTurnedBack = oddHeight && global::Shared.Numerics.NumberExtensions.IsAngle270(angle);
            bool oddWidth = !global::Shared.Numerics.NumberExtensions.IsZero(rectData.Width % 2.0, 1e-05);
            bool widthTurned = oddWidth && global::Shared.Numerics.NumberExtensions.IsAngle90(angle);
            bool widthTurnedBack = oddWidth && global::Shared.Numerics.NumberExtensions.IsAngle270(angle);
            // A negative border counts as even, like one whose width mod 2 is zero.
            bool evenBorder = global::Shared.Numerics.NumberExtensions.IsZero(borderWidth % 2.0, 1e-05) || borderWidth < 0.0;

            // The first matching case wins. An odd height turned to 90 or 270 together with an odd
            // width uses the same values as the unturned case. In every case the odd-border value
            // is the even-border value plus 0.5. For example, an unrotated box with border 1 gets
            // 0.5, and with border 2 gets 0.
            double outerOffset;
            if ((heightTurned || heightTurnedBack) && oddWidth)
            {
                outerOffset = evenBorder ? 0.0 : 0.5;
            }
            else if (heightTurned)
            {
                outerOffset = evenBorder ? 0.5 : 1.0;
            }
            else if (heightTurnedBack)
            {
                outerOffset = evenBorder ? -0.5 : 0.0;
            }
            else if (widthTurned)
            {
                outerOffset = evenBorder ? -0.5 : 0.0;
            }
            else if (widthTurnedBack)
            {
                outerOffset = evenBorder ? 0.5 : 1.0;
            }
            else
            {
                outerOffset = evenBorder ? 0.0 : 0.5;
            }

            // Even borders grow the outer box by one pixel on each axis. Odd borders use the
            // growth from global::Quaratia.SizeD.Zero instead.
            global::Quaratia.SizeD outerGrowth = evenBorder ? new global::Quaratia.SizeD(1.0, 1.0) : global::Quaratia.SizeD.Zero;
            // The extra growth applies only with a positive border and StandardSize.Bottom exactly
            // zero. A turned direction grows the width by outerOffset, the default grows the
            // height, and Clockwise also moves the box left by outerOffset.
            double outerShiftX = 0.0;
            if (borderWidth > 0.0 && StandardSize.Bottom == 0.0)
            {
                outerGrowth = outerGrowth + (direction != TurnDirection.None ? new global::Quaratia.SizeD(outerOffset, 0.0) : new global::Quaratia.SizeD(0.0, outerOffset));
                if (direction == TurnDirection.Clockwise)
                {
                    outerShiftX = -outerOffset;
                }
            }

            // Rotations of 180 or more pull both location coordinates back by 1 through flip.
            // shiftY is −1 for angles above 45 and below 180, +1 above 225, and 0 otherwise. For
            // example, 90 gives flip 0 and shiftY −1, while 270 gives flip 1 and shiftY +1.
            double flip = angle >= 180.0 ? 1.0 : 0.0;
            double shiftY;
            if (angle > 225.0)
            {
                shiftY = 1.0;
            }
            else if (angle >= 180.0)
            {
                shiftY = 0.0;
            }
            else if (angle > 45.0)
            {
                shiftY = -1.0;
            }
            else
            {
                shiftY = 0.0;
            }
            global::Geometry.Vector2D outerLocation = rectData.Location + outerOffset - flip;
            outerLocation = new global::Geometry.Vector2D(outerLocation.X + outerShiftX, outerLocation.Y + shiftY);

            // The same case order as outerOffset but without the border term, so for an even
            // border it equals outerOffset. For example, a turned odd height gives 0.5.
            double innerOffset;
            if ((heightTurned || heightTurnedBack) && oddWidth)
            {
                innerOffset = 0.0;
            }
            else if (heightTurned)
            {
                innerOffset = 0.5;
            }
            else if (heightTurnedBack)
            {
                innerOffset = -0.5;
            }
            else if (widthTurned)
            {
                innerOffset = -0.5;
            }
            else if (widthTurnedBack)
            {
                innerOffset = 0.5;
            }
            else
            {
                innerOffset = 0.0;
            }

            // The inner box starts one pixel larger on each axis than the input, before any
            // box-model adjustment.
            global::Quaratia.SizeD innerGrowth = new global::Quaratia.SizeD(1.0, 1.0);
            global::Geometry.Vector2D innerLocation = rectData.Location + innerOffset - flip;
            innerLocation = new global::Geometry.Vector2D(innerLocation.X, innerLocation.Y + shiftY);

            // Box-model adjustment: the outer box is pulled in by half the border, rounded by
            // Ceiling, so the stroke lies within the shape. For example, a border of 3 gives
            // halfBorder 1 and shrink 3. A width of 1 always shrinks by exactly 1.
            if (G2e.a2K.TvRF(BoxModel))
            {
                // A zero or negative border leaves the inner box at the raw input size.
                if (borderWidth <= 0.0)
                {
                    innerGrowth = global::Quaratia.SizeD.Zero;
                }
                global::Quaratia.SizeD size = rect.Size;
                // sign follows a negative rect.Size.Width, so horizontal shifts and shrinks keep
                // their direction for mirrored boxes. In that case mirrored adds one more pixel of
                // shift.
                double sign = size.Width < 0.0 ? -1.0 : 1.0;
                double mirrored = sign >= 0.0 ? 0.0 : 1.0;
                double halfBorder = global::Shared.Numerics.NumberExtensions.Ceiling((borderWidth - 1.0) / 2.0);
                // For example, border 4 gives halfBorder Ceiling(1.5) = 2, moves the outer box by
                // (2, 2) on an unmirrored box and shrinks it by 5 on each axis.
                outerLocation = outerLocation + new global::Geometry.Vector2D(halfBorder * sign - mirrored, halfBorder);
                double shrink = borderWidth != 1.0 ? 2.0 * halfBorder + 1.0 : 1.0;
                outerGrowth = outerGrowth - new global::Quaratia.SizeD(shrink * sign, shrink);
                // With adjustInner, the inner box is first grown by one pixel on each side, then
                // the next step pulls it in by the border and one more pixel. For example, border
                // 2 on an unmirrored box gives growth (1,1) + (2,2) − (5,5) = (−2,−2) and a
                // location change of −1 + 2 = +1 on each axis.
                if (adjustInner && borderWidth > 0.0)
                {
                    innerLocation = innerLocation - new global::Geometry.Vector2D(sign + (evenBorder ? mirrored : 0.0), 1.0);
                    innerGrowth = innerGrowth + new global::Quaratia.SizeD(2.0 * sign - (evenBorder ? 0.0 : 2.0 * mirrored), 2.0);
                }
                if (borderWidth > 0.0)
                {
                    innerLocation = innerLocation + new global::Geometry.Vector2D(borderWidth * sign, borderWidth);
                    innerGrowth = innerGrowth - new global::Quaratia.SizeD((2.0 * borderWidth + 1.0) * sign, 2.0 * borderWidth + 1.0);
                }
                // With Bottom exactly zero, the outer box grows by Floor(border/2) and the inner
                // box by border − 1, along the height for TurnDirection.None or along the width
                // when turned. Clockwise moves both boxes left by the same amounts. For example,
                // border 3 gives 1 and 2.
                if (borderWidth > 0.0 && StandardSize.Bottom == 0.0)
                {
                    double halfWidth = global::Shared.Numerics.NumberExtensions.Floor(borderWidth / 2.0);
                    outerGrowth = outerGrowth + (direction == TurnDirection.None ? new global::Quaratia.SizeD(0.0, halfWidth) : new global::Quaratia.SizeD(halfWidth, 0.0));
                    innerGrowth = innerGrowth + (direction == TurnDirection.None ? new global::Quaratia.SizeD(0.0, borderWidth - 1.0) : new global::Quaratia.SizeD(borderWidth - 1.0, 0.0));
                    if (direction == TurnDirection.Clockwise)
                    {
                        outerLocation = outerLocation - new global::Geometry.Vector2D(halfWidth, 0.0);
                        innerLocation = innerLocation - new global::Geometry.Vector2D(borderWidth - 1.0, 0.0);
                    }
                }
            }

            // Only location and size change. The rotation and pChV of the imported box are kept
            // for both results.
            SxqS.SxqM outerRect = new SxqS.SxqM(new Qxqy(outerLocation, rectData.Size + outerGrowth), rectData.pChV(), rectData.Rotation);
            innerRect = new SxqS.SxqM(new Qxqy(innerLocation, rectData.Size + innerGrowth), rectData.pChV(), rectData.Rotation);
            return outerRect;
        }

        /// <summary>
        /// adjustInner is false. The closed polyline visits the four corners and returns to wChI,
        /// giving four raw edges in the order top, right, bottom, left, because ImportRect has
        /// already placed the box.
        /// </summary>
        public void AddRectangle(IPointQuad rectData)
        {
            SxqS.SxqM rect = ImportRect(rectData, out _, false, TurnDirection.None);
            AddPolyline(paths, new global::Geometry.Vector2D[]
            {
                rect.wChI(),
                rect.dCh9(),
                rect.QChL(),
                rect.LChf(),
                rect.wChI()
            });
        }

        public void AddTriangle(IPointQuad rect, double rotation = 0.0, TurnDirection direction = TurnDirection.None)
        {
            // Only a rotation further than 1e-5 from zero is applied to the box through gChW.
            if (!global::Shared.Numerics.NumberExtensions.IsZero(rotation, 1e-05))
            {
                rect = rect.gChW(rotation);
            }
            SxqS.SxqM rectRound = ImportRect(rect, out _, true, TurnDirection.None);
            AddTrianglePath(paths, rectRound, direction);
        }

        private void AddTrianglePath(List<PathData.PathDataItem> pathList, IPointQuad rect, TurnDirection direction = TurnDirection.None)
        {
            GetCorners(rect, direction, out var leftTop, out var rightTop, out var rightBottom, out var leftBottom);
            // The apex is hmr4 of the two top corners at 0.5. The polyline has just two edges, and
            // the base between the bottom corners comes only from a later ClosePath.
            global::Geometry.Vector2D apex = exQj.dxQC.hmr4(leftTop, rightTop, 0.5);
            AddPolyline(pathList, new global::Geometry.Vector2D[]
            {
                leftBottom,
                apex,
                rightBottom
            });
        }

        /// <summary>
        /// Relabels the corners for a turn. Clockwise treats the points the default case calls
        /// rightTop and rightBottom as the top edge, and CounterClockwise uses leftBottom and
        /// leftTop. The shape code then always draws relative to its own top edge.
        /// </summary>
        private static void GetCorners(object rect, TurnDirection direction, out global::Geometry.Vector2D leftTop, out global::Geometry.Vector2D rightTop, out global::Geometry.Vector2D rightBottom, out global::Geometry.Vector2D leftBottom)
        {
            IPointQuad bounds = (IPointQuad)rect;
            if (direction == TurnDirection.Clockwise)
            {
                leftTop = bounds.dCh9();
                rightTop = bounds.QChL();
                rightBottom = bounds.LChf();
                leftBottom = bounds.wChI();
            }
            else if (direction == TurnDirection.CounterClockwise)
            {
                leftTop = bounds.LChf();
                rightTop = bounds.wChI();
                rightBottom = bounds.dCh9();
                leftBottom = bounds.QChL();
            }
            else
            {
                leftTop = bounds.wChI();
                rightTop = bounds.dCh9();
                rightBottom = bounds.QChL();
                leftBottom = bounds.LChf();
            }
        }

        private static double SnapRatios(object rect, double ratioX, ref double ratioY)
        {
            SxqS.SxqM rotatedRect = (SxqS.SxqM)rect;
            global::Geometry.Vector2D topLeft = rotatedRect.wChI();
            global::Geometry.Vector2D point;
            // For rotated rectangles, the fold ratios are re-derived from pixel-snapped points on
            // the edges, so the fold corner lands on whole pixels. The Floor/Ceiling rounding
            // direction depends on the quadrant of the rotation.
            if (global::Shared.Numerics.NumberExtensions.IsAngle180(rotatedRect.Rotation))
            {
                double offsetX = topLeft.X - global::Shared.Numerics.NumberExtensions.Floor(topLeft.X);
                double offsetY = topLeft.Y - global::Shared.Numerics.NumberExtensions.Floor(topLeft.Y);
                if (!global::Shared.Numerics.NumberExtensions.IsAngle0(rotatedRect.Rotation))
                {
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.dCh9(), ratioX);
                    ratioX = (global::Shared.Numerics.NumberExtensions.Floor(point.X) + offsetX - topLeft.X) / rotatedRect.Width;
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.QChL(), ratioY);
                    ratioY = (global::Shared.Numerics.NumberExtensions.Floor(point.Y) + offsetY - topLeft.Y) / rotatedRect.Height;
                }
                else
                {
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.dCh9(), ratioX);
                    ratioX = (global::Shared.Numerics.NumberExtensions.Ceiling(point.X) - offsetX - topLeft.X) / rotatedRect.Width;
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.QChL(), ratioY);
                    ratioY = (global::Shared.Numerics.NumberExtensions.Ceiling(point.Y) - offsetY - topLeft.Y) / rotatedRect.Height;
                }
            }
            else if (global::Shared.Numerics.NumberExtensions.IsAngle90(rotatedRect.Rotation))
            {
                double offsetY = Math.Abs(topLeft.Y - global::Shared.Numerics.NumberExtensions.Floor(topLeft.Y));
                double offsetX = Math.Abs(topLeft.X - global::Shared.Numerics.NumberExtensions.Floor(topLeft.X));
                if (!global::Shared.Numerics.NumberExtensions.IsAngle270(rotatedRect.Rotation))
                {
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.dCh9(), ratioX);
                    ratioX = (global::Shared.Numerics.NumberExtensions.Ceiling(point.Y) - offsetY - topLeft.Y) / rotatedRect.Width;
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.QChL(), ratioY);
                    ratioY = (global::Shared.Numerics.NumberExtensions.Ceiling(point.X) + offsetX - topLeft.X) / rotatedRect.Height;
                }
                else
                {
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.dCh9(), ratioX);
                    ratioX = (global::Shared.Numerics.NumberExtensions.Floor(point.Y) + offsetY - topLeft.Y) / rotatedRect.Width;
                    point = exQj.dxQC.hmr4(topLeft, rotatedRect.QChL(), ratioY);
                    ratioY = (global::Shared.Numerics.NumberExtensions.Floor(point.X) - offsetX - topLeft.X) / rotatedRect.Height;
                }
            }
            else
            {
                return ratioX;
            }
            ratioX = Math.Abs(ratioX);
            ratioY = Math.Abs(ratioY);
            return ratioX;
        }

        /// <summary>
        /// Returns the imported box that the path was built from.
        /// </summary>
        public SxqS.SxqM AddFoldedRectangle(IPointQuad rect, double foldSize)
        {
            SxqS.SxqM rectRound = ImportRect(rect, out _, true, TurnDirection.None);
            AddFoldedRectanglePath(paths, rectRound, foldSize);
            return rectRound;
        }

        private void AddFoldedRectanglePath(List<PathData.PathDataItem> pathList, SxqS.SxqM rect, double foldSize)
        {
            // The fold size becomes ratios of the imported width and height. For example, a 100 by
            // 50 box with fold 10 gives 0.1 and 0.2. The corner dCh9 is replaced by two points,
            // hmr4 of dCh9 toward wChI and toward QChL at those ratios, and the polyline returns
            // to wChI.
            double ratioX = foldSize / rect.Width;
            double ratioY = foldSize / rect.Height;
            AddPolyline(pathList, new global::Geometry.Vector2D[]
            {
                rect.wChI(),
                exQj.dxQC.hmr4(rect.dCh9(), rect.wChI(), ratioX),
                exQj.dxQC.hmr4(rect.dCh9(), rect.QChL(), ratioY),
                rect.QChL(),
                rect.LChf(),
                rect.wChI()
            });
        }

        public SxqS.SxqM AddRoundedRectangle(IPointQuad rect, double radius, Position position = Position.All)
        {
            SxqS.SxqM rectRound = ImportRect(rect, out _, false, TurnDirection.None);
            // Both values are computed every time, but only one is used. Position.All takes
            // limitedRadius, the minimum of the radius and half of each absolute side. Any other
            // position passes the unclamped adjustedRadius to Um6L.
            double limitedRadius = LimitRadius(radius, rectRound, 0.5, 0.5);
            double adjustedRadius = AdjustRadius(radius);
            SxQx radii;
            if (position == Position.All)
            {
                radii = new SxQx(limitedRadius);
            }
            else
            {
                radii = exQj.dxQC.Um6L(position, adjustedRadius);
            }
            AddRoundedRectanglePath(paths, rectRound, radii, TurnDirection.None);
            return rectRound;
        }

        private double LimitRadius(double radius, SxqS.SxqM rect, double heightFactor = 0.5, double widthFactor = 0.5)
        {
            // For example, radius 20 on a 30 by 100 box with factors 0.5 gives 15. AddRoundedTop's
            // height factor of 1 keeps it at 20.
            return Math.Min(radius, Math.Min(Math.Abs(rect.Height) * heightFactor, Math.Abs(rect.Width) * widthFactor));
        }

        /// <summary>
        /// Zero stays zero. When wvRH holds, the radius grows by max(2.25 − border/2, 0); for
        /// example, border 1 turns 4 into 5.75, and border 5 or more adds nothing. Otherwise the
        /// border is subtracted; for example, radius 4 with border 1 gives 3. The result never goes
        /// below 0.
        /// </summary>
        private double AdjustRadius(double radius)
        {
            if (radius == 0.0)
            {
                return 0.0;
            }
            double offset;
            if (G2e.a2K.wvRH(BoxModel))
            {
                offset = Math.Max(2.25 - StandardSize.Left / 2.0, 0.0);
            }
            else
            {
                offset = -StandardSize.Left;
            }
            return Math.Max(radius + offset, 0.0);
        }

        /// <summary>
        /// Only normalized angles within 1e-5 of 90 or 270 count as turns. Every other angle,
        /// including 0 and 180, gives None.
        /// </summary>
        private static TurnDirection getDirectionByRotation(double rotation)
        {
            double angle = global::Shared.Numerics.NumberExtensions.NormalizeAngle(rotation);
            if (global::Shared.Numerics.NumberExtensions.IsNear(angle, 90.0, 1e-05))
            {
                return TurnDirection.Clockwise;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNear(angle, 270.0, 1e-05))
            {
                return TurnDirection.CounterClockwise;
            }
            return TurnDirection.None;
        }

        public void AddRoundedTop(IPointQuad rect, double radius, double rotation = 0.0)
        {
            // A 90 or 270 rotation is handled by relabeling corners instead of rotating the box.
            // Any other non-zero rotation rotates the box through gChW and keeps direction None.
            TurnDirection direction = getDirectionByRotation(rotation);
            if (!global::Shared.Numerics.NumberExtensions.IsZero(rotation, 1e-05) && direction == TurnDirection.None)
            {
                rect = rect.gChW(rotation);
            }
            SxqS.SxqM rectRound = ImportRect(rect, out _, true, direction);
            // The radius may use the whole height but only half the width. It fills the first two
            // values of the radii, and the last two are 0.
            radius = LimitRadius(radius, rectRound, 1.0, 0.5);
            AddRoundedRectanglePath(paths, rectRound, new SxQx(radius, radius, 0.0, 0.0), direction);
        }

        private void AddRoundedCorner(List<PathData.PathDataItem> pathList, global::Geometry.Vector2D corner, global::Geometry.Vector2D towardsStart, global::Geometry.Vector2D towardsEnd, double startRatio, double endRatio)
        {
            // A zero or IsNaNOrInfinity ratio means a square corner, so no curve is emitted and the adjoining
            // edges meet at the corner.
            if (global::Shared.Numerics.NumberExtensions.IsZero(startRatio, 1e-05) || global::Shared.Numerics.NumberExtensions.IsNaNOrInfinity(startRatio))
            {
                return;
            }
            // Both end points sit at the given ratios from the corner toward its neighbours. The
            // controls use 0.445 of those ratios, so they lie nearer the corner. For example,
            // ratio 0.1 gives controls at 0.0445.
            AddBezier(pathList, new global::Geometry.Vector2D[]
            {
                exQj.dxQC.hmr4(corner, towardsStart, startRatio),
                exQj.dxQC.hmr4(corner, towardsStart, startRatio * 0.445),
                exQj.dxQC.hmr4(corner, towardsEnd, endRatio * 0.445),
                exQj.dxQC.hmr4(corner, towardsEnd, endRatio)
            }, true);
        }

        private void AddEdge(List<PathData.PathDataItem> pathList, global::Geometry.Vector2D start, global::Geometry.Vector2D end, double startRatio, double endRatio)
        {
            // IsNaNOrInfinity ratios are treated as 0, so the edge runs to the corner itself. This matches
            // AddRoundedCorner skipping that corner.
            startRatio = global::Shared.Numerics.NumberExtensions.IsNaNOrInfinity(startRatio) ? 0.0 : startRatio;
            endRatio = global::Shared.Numerics.NumberExtensions.IsNaNOrInfinity(endRatio) ? 0.0 : endRatio;
            // The line runs from start moved toward end by startRatio to end moved toward start by
            // endRatio, which leaves room for the rounded corners.
            AddLineSegment(pathList, exQj.dxQC.hmr4(start, end, startRatio), exQj.dxQC.hmr4(end, start, endRatio));
        }

        private void AddRoundedRectanglePath(List<PathData.PathDataItem> pathList, SxqS.SxqM rectRound, SxQx radii, TurnDirection direction)
        {
            double rectWidth = rectRound.Width;
            double rectHeight = rectRound.Height;
            // A turned direction swaps width and height, because GetCorners has relabeled the
            // sides.
            if (direction != TurnDirection.None)
            {
                rectWidth = rectRound.Height;
                rectHeight = rectRound.Width;
            }
            GetCorners(rectRound, direction, out var leftTopPoint, out var rightTopPoint, out var rightBottomPoint, out var leftBottomPoint);
            // Each radius becomes a ratio of the width for offsets along the top and bottom edges
            // and of the height for offsets along the sides. For example, on a 100 by 50 box, Top
            // 10 gives 0.1 and 0.2.
            double leftMarginMapX = radii.Left / rectWidth;
            double leftMarginMapY = radii.Left / rectHeight;
            double topMarginMapX = radii.Top / rectWidth;
            double topMarginMapY = radii.Top / rectHeight;
            double rightMarginMapX = radii.Right / rectWidth;
            double rightMarginMapY = radii.Right / rectHeight;
            double bottomMarginMapX = radii.Bottom / rectWidth;
            double bottomMarginMapY = radii.Bottom / rectHeight;

            // The path goes counter to reading order: corner at leftBottom, left edge, corner at
            // leftTop, top edge, corner at rightTop, right edge, corner at rightBottom. Those
            // corners take radii.Bottom, Left, Top and Right respectively.
            AddRoundedCorner(pathList, leftBottomPoint, rightBottomPoint, leftTopPoint, bottomMarginMapX, bottomMarginMapY);
            AddEdge(pathList, leftBottomPoint, leftTopPoint, bottomMarginMapY, leftMarginMapY);

            AddRoundedCorner(pathList, leftTopPoint, leftBottomPoint, rightTopPoint, leftMarginMapY, leftMarginMapX);
            AddEdge(pathList, leftTopPoint, rightTopPoint, leftMarginMapX, topMarginMapX);

            AddRoundedCorner(pathList, rightTopPoint, leftTopPoint, rightBottomPoint, topMarginMapX, topMarginMapY);
            AddEdge(pathList, rightTopPoint, rightBottomPoint, topMarginMapY, rightMarginMapY);

            AddRoundedCorner(pathList, rightBottomPoint, rightTopPoint, leftBottomPoint, rightMarginMapY, rightMarginMapX);
            // The bottom edge is added only when StandardSize.Bottom is positive. Otherwise the
            // items end with the right-bottom corner.
            if (StandardSize.Bottom > 0.0)
            {
                AddEdge(pathList, rightBottomPoint, leftBottomPoint, rightMarginMapX, bottomMarginMapX);
            }
        }

        /// <summary>
        /// The box does not go through ImportRect, so it gets no border snapping. A plain box is
        /// wrapped as an SxqS.SxqM with 0.0.
        /// </summary>
        public void AddCurvePoints(IPointQuad rect, List<CxA6.lxAZ> points, double borderWidth)
        {
            SxqS.SxqM rectData;
            if (!(rect is SxqS.SxqM))
            {
                rectData = new SxqS.SxqM((Qxqy)rect, 0.0);
            }
            else
            {
                rectData = (SxqS.SxqM)rect;
            }
            AddCurvePath(paths, rectData, points);
        }

        public void AddScaled(IPointQuad rect, List<PathData.PathDataItem> items)
        {
            SxqS.SxqM bounds = ImportRect(rect, out _, true, TurnDirection.None);
            // Converts the rotation from degrees to radians for the TrueArc start and end angles.
            double angle = bounds.Rotation * 0.017453292519943295;
            // The matrix is built around wChI from the calls Translate, Rotate, Scale of Y by
            // height/width, Rotate back and Translate back. The same TransformData object is
            // shared by every TrueArc added here.
            global::Transforms.TransformMatrix matrix = new global::Transforms.TransformMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            matrix.Translate(bounds.wChI().X, bounds.wChI().Y);
            matrix.Rotate(bounds.Rotation);
            matrix.Scale(1.0, bounds.Height / bounds.Width);
            matrix.Rotate(-bounds.Rotation);
            matrix.Translate(-bounds.wChI().X, -bounds.wChI().Y);
            PathData.TransformData transform = new PathData.TransformData(matrix);
            foreach (PathData.PathDataItem item in items)
            {
                // Only Arc, Line and TrueArc items are mapped into the box through Jmrh. Other
                // kinds are skipped without error. Lines go through AddLine, so they are also
                // snapped with the current border width.
                switch (item.PathType)
                {
                    case PathDataType.Arc:
                        {
                            PathData.ArcData arc = (PathData.ArcData)item;
                            global::Geometry.Vector2D location = exQj.dxQC.Jmrh(bounds, new global::Geometry.Vector2D(arc.X, arc.Y));
                            AddArc(location.X, location.Y, arc.Width * bounds.Width, arc.Height * bounds.Height, arc.StartAngle, arc.SweepAngle);
                            break;
                        }
                    case PathDataType.Line:
                        {
                            PathData.LineData line = (PathData.LineData)item;
                            AddLine(exQj.dxQC.Jmrh(bounds, line.Start), exQj.dxQC.Jmrh(bounds, line.End));
                            break;
                        }
                    case PathDataType.TrueArc:
                        {
                            PathData.TrueArcData trueArc = (PathData.TrueArcData)item;
                            global::Geometry.Vector2D from = exQj.dxQC.Jmrh(bounds, new global::Geometry.Vector2D(trueArc.FromX, trueArc.FromY));
                            global::Geometry.Vector2D to = exQj.dxQC.Jmrh(bounds, new global::Geometry.Vector2D(trueArc.ToX, trueArc.ToY));
                            // The center Y is scaled by width/height before mapping, while the end
                            // points are mapped unscaled.
                            global::Geometry.Vector2D center = exQj.dxQC.Jmrh(bounds, new global::Geometry.Vector2D(trueArc.CenterX, trueArc.CenterY * bounds.Width / bounds.Height));
                            PathData.TrueArcData scaled = new PathData.TrueArcData(from.X, from.Y, to.X, to.Y, trueArc.Width * bounds.Width, trueArc.Height * bounds.Height, trueArc.IsLarge, trueArc.Rotation);
                            scaled.Transform = transform;
                            scaled.StartAngle = trueArc.StartAngle + angle;
                            scaled.EndAngle = trueArc.EndAngle + angle;
                            scaled.CenterX = center.X;
                            scaled.CenterY = center.Y;
                            paths.Add(scaled);
                            break;
                        }
                }
            }
        }

        public void AppendItems(List<PathData.PathDataItem> items)
        {
            // Arcs are re-added as new ArcData with the same values. TrueArc, Bezier and Line
            // items are added by reference, so later changes to them, such as EndsFigure, show in
            // both lists. Close, Transform, Ellipse and PolyBezier items are dropped.
            foreach (PathData.PathDataItem item in items)
            {
                if (item.PathType == PathDataType.Arc)
                {
                    PathData.ArcData arc = (PathData.ArcData)item;
                    global::Geometry.Vector2D location = new global::Geometry.Vector2D(arc.X, arc.Y);
                    AddArc(location.X, location.Y, arc.Width, arc.Height, arc.StartAngle, arc.SweepAngle);
                }
                else if (item.PathType == PathDataType.TrueArc || item.PathType == PathDataType.Bezier || item.PathType == PathDataType.Line)
                {
                    paths.Add(item);
                }
            }
        }

        /// <summary>
        /// Adds every item by reference, whatever its kind, then optionally one CloseData.
        /// </summary>
        public void AddItems(List<PathData.PathDataItem> items, bool close)
        {
            foreach (PathData.PathDataItem item in items)
            {
                paths.Add(item);
            }
            if (close)
            {
                ClosePath();
            }
        }

        public static PathData FromItems(double borderWidth, bool close, List<PathData.PathDataItem> items)
        {
            // The size is set after construction and the box model stays BorderBox. The items are
            // taken as they are, so the border width does not change them.
            PathData pathData = new PathData(default(SxQx?), BoxModel.BorderBox);
            pathData.StandardSize = new SxQx(borderWidth);
            pathData.AddItems(items, close);
            return pathData;
        }

        public static List<PathData> FromCurves(IEnumerable<List<LxAn.xxAf>> curveLists, double borderWidth, BoxModel boxModel)
        {
            List<PathData> result = new List<PathData>();
            foreach (List<LxAn.xxAf> curves in curveLists)
            {
                PathData pathData = new PathData(default(SxQx?), BoxModel.BorderBox);
                pathData.StandardSize = new SxQx(borderWidth);
                pathData.BoxModel = boxModel;
                // A list whose last entry is null is taken as closed. Its null entries are
                // filtered out before HCxc runs, and a CloseData is appended. Otherwise the
                // converted items are added without a close.
                if (Wgh.zgc.Last<LxAn.xxAf>(curves) == null)
                {
                    IEnumerable<LxAn.xxAf> existing = Wgh.zgc.bTuF<LxAn.xxAf>(curves, curve => curve != null);
                    pathData.AddItems(Wgh.zgc.ITqD<PathData.PathDataItem>(Wgh.zgc.Select<LxAn.xxAf, PathData.PathDataItem>(existing, curve => curve.HCxc())), true);
                }
                else
                {
                    pathData.AddItems(Wgh.zgc.ITqD<PathData.PathDataItem>(Wgh.zgc.Select<LxAn.xxAf, PathData.PathDataItem>(curves, curve => curve.HCxc())), false);
                }
                result.Add(pathData);
            }
            return result;
        }

        /// <summary>
        /// Walks every point once, including a wrap from the last point back to the first, and
        /// emits a Bézier for each pair unless xmDj holds for it. A pair whose previous point has
        /// no HigherSegmentExists leaves a gap: the path is no longer closed and the last item so
        /// far gets EndsFigure. The last item always ends the figure, and a CloseData follows only
        /// when no gap occurred.
        /// </summary>
        private void AddCurvePath(List<PathData.PathDataItem> pathList, SxqS.SxqM rect, List<CxA6.lxAZ> points)
        {
            CxA6.lxAZ.cm7y(points);
            CxA6.lxAZ previous = Wgh.zgc.First<CxA6.lxAZ>(points);
            bool close = true;
            // When wvRH holds for BoxModel, every mapped point and handle moves by 1.
            double offset = G2e.a2K.wvRH(BoxModel) ? 1.0 : 0.0;
            for (int i = 1; i <= points.Count; i++)
            {
                // Index Count wraps to points[0], so the last point is joined to the first.
                CxA6.lxAZ current = i >= points.Count ? points[0] : points[i];
                if (CxA6.lxAZ.xmDj(previous, current))
                {
                    previous = current;
                    continue;
                }
                global::Geometry.Vector2D start = exQj.dxQC.Jmrh(rect, previous.Mm7B);
                global::Geometry.Vector2D end = exQj.dxQC.Jmrh(rect, current.Mm7B);
                start = start + offset;
                end = end + offset;
                // A missing handle (IsNaN) makes the control point collapse onto its endpoint,
                // which turns that end of the segment straight.
                global::Geometry.Vector2D controlPoint1 = !previous.Gm7u.IsNaN() ? exQj.dxQC.Jmrh(rect, previous.Gm7u) + offset : start;
                global::Geometry.Vector2D controlPoint2 = !current.ym7J.IsNaN() ? exQj.dxQC.Jmrh(rect, current.ym7J) + offset : end;
                // Curves inside a run are added with EndsFigure false, so consecutive segments
                // stay one figure until a gap or the end.
                if (previous.HigherSegmentExists)
                {
                    AddBezier(pathList, new global::Geometry.Vector2D[] { start, controlPoint1, controlPoint2, end }, false);
                }
                else
                {
                    close = false;
                    if (Wgh.zgc.PTqx<PathData.PathDataItem>(pathList))
                    {
                        ((PathData.BezierData)Wgh.zgc.Last<PathData.PathDataItem>(pathList)).EndsFigure = true;
                    }
                }
                previous = current;
            }
            if (Wgh.zgc.PTqx<PathData.PathDataItem>(pathList))
            {
                ((PathData.BezierData)Wgh.zgc.Last<PathData.PathDataItem>(pathList)).EndsFigure = true;
            }
            if (close)
            {
                ClosePath();
            }
        }

        /// <summary>
        /// Snaps radius − border to a whole number. Fractions under 0.1 round down and fractions
        /// over 0.9 round up. For example, radius 5.05 with border 1 gives 5, and 5.95 gives 6.
        /// </summary>
        public static double SnapRadius(double radius, double height, double borderWidth, bool allowZero = true)
        {
            double distance = radius - borderWidth;
            double floor = global::Shared.Numerics.NumberExtensions.Floor(distance);
            double fraction = distance - floor;
            if (fraction < 0.1)
            {
                return floor + borderWidth;
            }
            if (fraction > 0.9)
            {
                return floor + borderWidth + 1.0;
            }
            // For fractions in between, the result rounds up only when reachesLimit differs from
            // allowZero. For example, radius 5.5, height 10 and border 1 give floor 4 against the
            // limit Floor(9) = 9, so reachesLimit is false. With allowZero true the result is 6;
            // with allowZero false it is 5.
            double halfOfHeight = global::Shared.Numerics.NumberExtensions.Floor(height - borderWidth);
            bool reachesLimit = floor > halfOfHeight || global::Shared.Numerics.NumberExtensions.IsNear(floor, halfOfHeight, 1e-05);
            if ((reachesLimit ^ allowZero) && !global::Shared.Numerics.NumberExtensions.IsNear(distance, floor, 1e-05))
            {
                return floor + borderWidth + 1.0;
            }
            return floor + borderWidth;
        }

        public void AddDiamond(IPointQuad rect)
        {
            SxqS.SxqM rectRound = ImportRect(rect, out _, true, TurnDirection.None);
            AddDiamondPath(paths, rectRound);
        }

        private void AddDiamondPath(List<PathData.PathDataItem> pathList, SxqS.SxqM rectData)
        {
            // An open polyline through the four points gives three edges. The fourth side comes
            // from a later ClosePath.
            AddPolyline(pathList, new global::Geometry.Vector2D[]
            {
                rectData.hCho(),
                rectData.yChj(),
                rectData.kChp(),
                rectData.eChK()
            });
        }

        public void AddArrowHead(IPointQuad bounds, ArrowStyle arrowStyle)
        {
            SxqS.SxqM rect = ImportRect(bounds, out _, true, TurnDirection.None);
            AddArrowHeadPath(paths, rect, arrowStyle);
        }

        private void AddArrowHeadPath(List<PathData.PathDataItem> pathList, SxqS.SxqM rectData, ArrowStyle arrowStyle)
        {
            // Offsets are fixed numbers divided by rectData.Width for both Imrt arguments, so the
            // height is not used. For example, a width of 12 turns (1, 11) into 1/12 and 11/12.
            // Styles 2 and 3 share one shape, and any other style adds nothing.
            switch ((int)arrowStyle)
            {
                case 2:
                case 3:
                    AddPolyline(pathList, new global::Geometry.Vector2D[]
                    {
                        exQj.dxQC.Imrt(rectData, 1.0 / rectData.Width, 11.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 6.0 / rectData.Width, 6.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 11.0 / rectData.Width, 11.0 / rectData.Width)
                    });
                    break;
                case 4:
                    AddPolyline(pathList, new global::Geometry.Vector2D[]
                    {
                        exQj.dxQC.Imrt(rectData, 6.0 / rectData.Width, 6.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 2.0 / rectData.Width, 11.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 6.0 / rectData.Width, 9.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 10.0 / rectData.Width, 11.0 / rectData.Width)
                    });
                    break;
                case 5:
                    AddPolyline(pathList, new global::Geometry.Vector2D[]
                    {
                        exQj.dxQC.Imrt(rectData, 6.0 / rectData.Width, 6.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 3.0 / rectData.Width, 9.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 6.0 / rectData.Width, 12.0 / rectData.Width),
                        exQj.dxQC.Imrt(rectData, 9.0 / rectData.Width, 9.0 / rectData.Width)
                    });
                    break;
                case 6:
                    {
                        global::Geometry.Vector2D leftBoundary = exQj.dxQC.Imrt(rectData, 1.0 / rectData.Width, 12.0 / rectData.Width);
                        global::Geometry.Vector2D rightBoundary = exQj.dxQC.Imrt(rectData, 11.0 / rectData.Width, 12.0 / rectData.Width);
                        SxQx size = StandardSize;
                        // With an odd border, the single line is lengthened by 0.5 at each end
                        // along its own axis: in Y when XEquals holds, in X when YEquals holds.
                        if (global::Shared.Numerics.NumberExtensions.IsOdd(size.Left))
                        {
                            if (leftBoundary.XEquals(rightBoundary))
                            {
                                leftBoundary = leftBoundary + new global::Geometry.Vector2D(0.0, -0.5);
                                rightBoundary = rightBoundary + new global::Geometry.Vector2D(0.0, 0.5);
                            }
                            else if (leftBoundary.YEquals(rightBoundary))
                            {
                                leftBoundary = leftBoundary + new global::Geometry.Vector2D(-0.5, 0.0);
                                rightBoundary = rightBoundary + new global::Geometry.Vector2D(0.5, 0.0);
                            }
                        }
                        AddPolyline(pathList, new global::Geometry.Vector2D[] { leftBoundary, rightBoundary });
                        break;
                    }
            }
        }

        /// <summary>
        /// Base for every path item. Each item reports its kind, a start point and points that
        /// bound it. CloseData, TransformData and PolyBezierData throw NotSupportedException from
        /// GetStartPoint.
        /// </summary>
        public abstract class PathDataItem
        {
            public abstract PathDataType PathType { get; }

            public abstract global::Geometry.Vector2D GetStartPoint();

            public abstract IEnumerable<global::Geometry.Vector2D> GetBoundingPoints();

            /// <summary>Build C's callers' name for GetStartPoint.</summary>
            public global::Geometry.Vector2D BCdZ()
            {
                return GetStartPoint();
            }
        }

        /// <summary>
        /// Immutable arc given by its box (x, y, width, height) and by start and sweep angles in
        /// degrees.
        /// </summary>
        public class ArcData : PathDataItem
        {
            private readonly double x;

            private readonly double y;

            private readonly double width;

            private readonly double height;

            private readonly double startAngle;

            private readonly double arcAngle;

            public double X
            {
                get
                {
                    return x;
                }
            }

            public double Y
            {
                get
                {
                    return y;
                }
            }

            public double Width
            {
                get
                {
                    return width;
                }
            }

            public double Height
            {
                get
                {
                    return height;
                }
            }

            public double StartAngle
            {
                get
                {
                    return startAngle;
                }
            }

            public double SweepAngle
            {
                get
                {
                    return arcAngle;
                }
            }

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.Arc;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                return PointAt(StartAngle);
            }

            public global::Geometry.Vector2D GetEndPoint()
            {
                return PointAt(StartAngle + SweepAngle);
            }

            /// <summary>Build C's callers' name for GetEndPoint.</summary>
            public global::Geometry.Vector2D fByQ()
            {
                return GetEndPoint();
            }

            /// <summary>Build C's callers' name for StartAngle.</summary>
            public double yByC()
            {
                return StartAngle;
            }

            /// <summary>Build C's callers' name for SweepAngle.</summary>
            public double hByD()
            {
                return SweepAngle;
            }

            /// <summary>
            /// Angles go in as radians, a negative sweep is passed as the isLarge flag, and the
            /// center is the middle of the box.
            /// </summary>
            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return PathData.TrueArcData.GetBoundingPoints(global::Shared.Numerics.NumberExtensions.ToRadians(StartAngle), global::Shared.Numerics.NumberExtensions.ToRadians(StartAngle + SweepAngle), SweepAngle < 0.0, new global::Geometry.Vector2D(X + Width * 0.5, Y + Height * 0.5), new global::Quaratia.SizeD(Width, Height));
            }

            /// <summary>
            /// Uses half the width as the radius and (X + r, Y + r) as the center. For example, X
            /// 0, Y 0, width 10 and angle 90 give about (5, 10).
            /// </summary>
            private global::Geometry.Vector2D PointAt(double angle)
            {
                double radius = Width * 0.5;
                double centerX = X + radius;
                double centerY = Y + radius;
                double radians = global::Shared.Numerics.NumberExtensions.ToRadians(angle);
                double pointX = radius * Math.Cos(radians) + centerX;
                double pointY = radius * Math.Sin(radians) + centerY;
                return new global::Geometry.Vector2D(pointX, pointY);
            }

            public ArcData(double x, double y, double width, double height, double startAngle, double arcAngle)
            {
                this.x = x;
                this.y = y;
                this.width = width;
                this.height = height;
                this.startAngle = startAngle;
                this.arcAngle = arcAngle;
            }
        }

        /// <summary>
        /// Endpoints, radii, flag and rotation are fixed at construction. Start and end angles,
        /// center and transform default to zero or null until set through their setters, as
        /// AddScaled does.
        /// </summary>
        public class TrueArcData : PathDataItem
        {
            private readonly double fromX;

            private readonly double fromY;

            private readonly double toX;

            private readonly double toY;

            private readonly double width;

            private readonly double height;

            private readonly bool isLarge;

            private readonly double rotation;

            private double angleStart;

            private double angleEnd;

            private double centerX;

            private double centerY;

            private PathData.TransformData transform;

            public double FromX
            {
                get
                {
                    return fromX;
                }
            }

            public double FromY
            {
                get
                {
                    return fromY;
                }
            }

            public double ToX
            {
                get
                {
                    return toX;
                }
            }

            public double ToY
            {
                get
                {
                    return toY;
                }
            }

            public double Width
            {
                get
                {
                    return width;
                }
            }

            public double Height
            {
                get
                {
                    return height;
                }
            }

            public bool IsLarge
            {
                get
                {
                    return isLarge;
                }
            }

            public double Rotation
            {
                get
                {
                    return rotation;
                }
            }

            public double StartAngle
            {
                get
                {
                    return angleStart;
                }
                set
                {
                    angleStart = value;
                }
            }

            public double EndAngle
            {
                get
                {
                    return angleEnd;
                }
                set
                {
                    angleEnd = value;
                }
            }

            public double CenterX
            {
                get
                {
                    return centerX;
                }
                set
                {
                    centerX = value;
                }
            }

            public double CenterY
            {
                get
                {
                    return centerY;
                }
                set
                {
                    centerY = value;
                }
            }

            public PathData.TransformData Transform
            {
                get
                {
                    return transform;
                }
                set
                {
                    transform = value;
                }
            }

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.TrueArc;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                return new global::Geometry.Vector2D(FromX, FromY);
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return GetBoundingPoints(StartAngle, EndAngle, IsLarge, new global::Geometry.Vector2D(CenterX, CenterY), new global::Quaratia.SizeD(Width, Height));
            }

            /// <summary>
            /// Finds the quadrants the arc passes through and returns the four corners of its box.
            /// Each side reaches the ellipse only if a quadrant on that side is touched; otherwise
            /// it stays at the center. The corners come back as (left, top), (left, bottom),
            /// (right, top), (right, bottom).
            /// </summary>
            internal static IEnumerable<global::Geometry.Vector2D> GetBoundingPoints(double angleStart, double angleEnd, bool isLarge, global::Geometry.Vector2D center, global::Quaratia.SizeD size)
            {
                double start = Kxq3.kxqV.eW0E(angleStart);
                double end = Kxq3.kxqV.eW0E(angleEnd);
                int startQuadrant = GetQuadrant(start);
                int endQuadrant = GetQuadrant(end);
                bool[] quadrants = new bool[4];
                quadrants[startQuadrant] = true;
                quadrants[endQuadrant] = true;
                // When start and end share a quadrant, the whole ellipse is counted if (start >
                // end) XOR isLarge holds. Otherwise only that quadrant is counted.
                if (startQuadrant == endQuadrant)
                {
                    if ((start > end) ^ isLarge)
                    {
                        quadrants[0] = true;
                        quadrants[1] = true;
                        quadrants[2] = true;
                        quadrants[3] = true;
                    }
                }
                else
                {
                    // Walks from the start quadrant to the end quadrant, downward with wrap when
                    // isLarge and upward otherwise. For example, start 0.1 and end 2.0 without
                    // isLarge mark quadrants 0 and 1. Left and right then reach the edge, top
                    // stays at the center and bottom reaches center.Y + h/2.
                    int i = startQuadrant;
                    while (i != endQuadrant)
                    {
                        quadrants[i] = true;
                        if (isLarge)
                        {
                            global::Shared.Numerics.NumberExtensions.DecrementWrap(4, ref i);
                        }
                        else
                        {
                            global::Shared.Numerics.NumberExtensions.IncrementWrap(4, ref i);
                        }
                    }
                }
                double left = (!quadrants[1] && !quadrants[2]) ? center.X : center.X - size.Width * 0.5;
                double right = (!quadrants[0] && !quadrants[3]) ? center.X : center.X + size.Width * 0.5;
                double top = (!quadrants[2] && !quadrants[3]) ? center.Y : center.Y - size.Height * 0.5;
                double bottom = (!quadrants[0] && !quadrants[1]) ? center.Y : center.Y + size.Height * 0.5;
                return new global::Geometry.Vector2D[4]
                {
                    new global::Geometry.Vector2D(left, top),
                    new global::Geometry.Vector2D(left, bottom),
                    new global::Geometry.Vector2D(right, top),
                    new global::Geometry.Vector2D(right, bottom)
                };
            }

            /// <summary>
            /// Quadrant 0 covers (0, π/2], quadrant 1 covers angles above π/2 plus exactly −π,
            /// quadrant 3 covers (−π/2, 0], and quadrant 2 covers the rest. Angle 0 therefore falls
            /// in quadrant 3.
            /// </summary>
            private static int GetQuadrant(double angle)
            {
                if (angle > 0.0)
                {
                    return angle > 1.5707963267948966 ? 1 : 0;
                }
                if (angle == -3.141592653589793)
                {
                    return 1;
                }
                if (angle > -1.5707963267948966)
                {
                    return 3;
                }
                return 2;
            }

            public TrueArcData(double fromX, double fromY, double toX, double toY, double width, double height, bool isLarge, double rotation)
            {
                this.fromX = fromX;
                this.fromY = fromY;
                this.toX = toX;
                this.toY = toY;
                this.width = width;
                this.height = height;
                this.isLarge = isLarge;
                this.rotation = rotation;
            }

            /// <summary>Build C's callers' name for StartAngle.</summary>
            public double GByA() => StartAngle;

            /// <summary>Build C's callers' name for EndAngle.</summary>
            public double qByz() => EndAngle;

            /// <summary>
            /// Build C's callers' name for the arc's one flag (IsLarge), which they read as the
            /// arc running counter-clockwise.
            /// </summary>
            public bool EByr() => IsLarge;

            /// <summary>Build C's callers' name for FromX.</summary>
            public double WByf() => FromX;

            /// <summary>Build C's callers' name for FromY.</summary>
            public double XBye() => FromY;

            /// <summary>Build C's callers' name for ToX.</summary>
            public double yByN() => ToX;

            /// <summary>Build C's callers' name for ToY.</summary>
            public double LByn() => ToY;

            /// <summary>Build C's callers' name for CenterX.</summary>
            public double SBTh() => CenterX;

            /// <summary>Build C's callers' name for CenterY.</summary>
            public double kBTT() => CenterY;
        }

        /// <summary>
        /// Marks the end of a figure. It has no geometry: the bounding points are empty and asking
        /// for a start point throws.
        /// </summary>
        public class CloseData : PathDataItem
        {
            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.Close;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                throw new NotSupportedException();
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return new List<global::Geometry.Vector2D>();
            }
        }

        /// <summary>
        /// GetStartPoint returns the center of the box, not a point on the outline. The bounding
        /// points are the four box corners.
        /// </summary>
        public class EllipseData : PathDataItem
        {
            private readonly double x;

            private readonly double y;

            private readonly double width;

            private readonly double height;

            public double X
            {
                get
                {
                    return x;
                }
            }

            public double Y
            {
                get
                {
                    return y;
                }
            }

            public double Width
            {
                get
                {
                    return width;
                }
            }

            public double Height
            {
                get
                {
                    return height;
                }
            }

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.Ellipse;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                return new global::Geometry.Vector2D(X + Width / 2.0, Y + Height / 2.0);
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return new global::Geometry.Vector2D[4]
                {
                    new global::Geometry.Vector2D(X, Y),
                    new global::Geometry.Vector2D(X + Width, Y),
                    new global::Geometry.Vector2D(X, Y + Height),
                    new global::Geometry.Vector2D(X + Width, Y + Height)
                };
            }

            public EllipseData(double x, double y, double width, double height)
            {
                this.x = x;
                this.y = y;
                this.width = width;
                this.height = height;
            }
        }

        /// <summary>
        /// Immutable straight segment. Its bounding points are just its two ends.
        /// </summary>
        [DebuggerDisplay("LineData S:{Start} E:{End}")]
        public class LineData : PathDataItem
        {
            private readonly global::Geometry.Vector2D start;

            private readonly global::Geometry.Vector2D end;

            public global::Geometry.Vector2D Start
            {
                get
                {
                    return start;
                }
            }

            public global::Geometry.Vector2D End
            {
                get
                {
                    return end;
                }
            }

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.Line;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                return Start;
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return new global::Geometry.Vector2D[2] { Start, End };
            }

            public LineData(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
            {
                this.start = start;
                this.end = end;
            }
        }

        /// <summary>
        /// Holds the matrix reference it was given. It has no geometry, so the bounding points are
        /// empty and asking for a start point throws.
        /// </summary>
        public class TransformData : PathDataItem
        {
            private readonly global::Transforms.TransformMatrix matrix;

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.Transform;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                throw new NotSupportedException();
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return new List<global::Geometry.Vector2D>();
            }

            public global::Transforms.TransformMatrix Matrix
            {
                get
                {
                    return matrix;
                }
            }

            public TransformData(global::Transforms.TransformMatrix matrix)
            {
                this.matrix = matrix;
            }
        }

        /// <summary>
        /// Cubic curve whose control points also serve as its bounding points, since the curve lies
        /// within their convex hull. GetStartPoint reads element 0, so it throws on an empty array.
        /// </summary>
        [DebuggerDisplay("{DebugString}")]
        public class BezierData : PathDataItem
        {
            private global::Geometry.Vector2D[] controlPoints;

            /// <summary>
            /// Public, mutable and true by default. AddCurvePath sets and clears it after items are
            /// added, so shared items see every change.
            /// </summary>
            public bool EndsFigure;

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.Bezier;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                return controlPoints[0];
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return controlPoints;
            }

            public global::Geometry.Vector2D[] ControlPoints
            {
                get
                {
                    return controlPoints;
                }
                set
                {
                    controlPoints = value;
                }
            }

            /// <summary>
            /// Used only by the debugger display. It joins each point's jWhL text behind a prefix,
            /// using a separator from bJku.
            /// </summary>
            private string DebugString
            {
                get
                {
                    return wxDc.FxDB.bJku(558882) + string.Join(wxDc.FxDB.bJku(3172), Wgh.zgc.Select<global::Geometry.Vector2D, string>(controlPoints, point => point.jWhL()));
                }
            }

            public BezierData()
            {
                EndsFigure = true;
            }
        }

        /// <summary>
        /// Multi-segment curve with no start point of its own. Its control points stay null until
        /// set, and its bounding points are the control points themselves.
        /// </summary>
        public class PolyBezierData : PathDataItem
        {
            private global::Geometry.Vector2D[] controlPoints;

            public override PathDataType PathType
            {
                get
                {
                    return PathDataType.PolyBezier;
                }
            }

            public override global::Geometry.Vector2D GetStartPoint()
            {
                throw new NotSupportedException();
            }

            public override IEnumerable<global::Geometry.Vector2D> GetBoundingPoints()
            {
                return ControlPoints;
            }

            public global::Geometry.Vector2D[] ControlPoints
            {
                get
                {
                    return controlPoints;
                }
                set
                {
                    controlPoints = value;
                }
            }
        }
    }
}
