/*
 * Builds the outline of a preset shape as points in a unit square (0 to 1 on each axis, relative
 * to the shape's bounds) and turns them into path segments, optionally pulled inward by an inset
 * given in the bounds' own units. TFc3 drives the work: it asks GetInsetSegments for the outline
 * at up to three insets, stores runs in aAzE and yAz3 and hands one to dApg. GetInsetSegments
 * picks a point builder by the shape Type, divides the inset by the bounds' width and height so
 * each axis gets its own fraction, optionally reverses the points and returns no segments when an
 * inset vertex lands outside the square widened by that fraction. Most builders return fixed
 * corners when the inset is near zero and otherwise shift one template edge with PAps, read the
 * shifted line at chosen coordinates and mirror the results; the star and cross go through YApF
 * instead.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace DMx9 {
/// <summary>
/// Derives from CA2X.YA2W, whose helpers (PAps, HApH, mAp9, YApF, VApr and the point maps) and
/// whose members reached through this (Type, the inset values, aAzE, yAz3) carry out the geometry
/// and storage; the code here chooses and assembles the points.
/// </summary>
internal class UMxs : CA2X.YA2W {

    /// <summary>
    /// Upright triangle at zero inset: apex at top center, then bottom right, then bottom left.
    /// GetTrianglePoints returns this list itself, so the instance is shared by every caller;
    /// readonly guards the field, not the list contents.
    /// </summary>
    internal static readonly List<global::Quaratia.Geometry.Vector2D> GMxo = new List<global::Quaratia.Geometry.Vector2D>() {
        new global::Quaratia.Geometry.Vector2D(0.5, 0),
        new global::Quaratia.Geometry.Vector2D(1, 1),
        new global::Quaratia.Geometry.Vector2D(0, 1),
    };

    /// <summary>
    /// Zero-inset right triangle, returned directly by GetRightTrianglePoints: bottom left, top
    /// right, bottom right, so the right angle sits at (1, 1).
    /// </summary>
    internal static readonly List<global::Quaratia.Geometry.Vector2D> eMxQ = new List<global::Quaratia.Geometry.Vector2D>() {
        new global::Quaratia.Geometry.Vector2D(0, 1),
        new global::Quaratia.Geometry.Vector2D(1, 0),
        new global::Quaratia.Geometry.Vector2D(1, 1),
    };

    /// <summary>
    /// Zero-inset diamond: the midpoints of the left, top, right and bottom sides, in that order,
    /// which GetDiamondPoints keeps when it insets.
    /// </summary>
    internal static readonly List<global::Quaratia.Geometry.Vector2D> VMxf = new List<global::Quaratia.Geometry.Vector2D>() {
        new global::Quaratia.Geometry.Vector2D(0, 0.5),
        new global::Quaratia.Geometry.Vector2D(0.5, 0),
        new global::Quaratia.Geometry.Vector2D(1, 0.5),
        new global::Quaratia.Geometry.Vector2D(0.5, 1),
    };

    /// <summary>
    /// Static field read by sHN7 and UHND; like any static reference field it starts as null.
    /// </summary>
    private static UMxs sharedInstance;

    //------------------------------------------------------------------------------
    // UMxs.UMxs
    //------------------------------------------------------------------------------
    public UMxs() {
        // The constructor's only work is this call; the CA2X.YA2W base constructor runs before it,
        // as C# requires.
        dLvA.DLvO.MTTr();
    }

    //------------------------------------------------------------------------------
    // UMxs.TFc3
    //------------------------------------------------------------------------------
    public override void TFc3() {

        // The main outline at inset iAzm, not reversed, is appended to aAzE as one run of
        // segments.
        this.aAzE.Add(eVaz.mVap.lVD1<iA8Z.nA8X>(this.GetInsetSegments(this.iAzm, false)));

        // Every run now in aAzE, not just the one just added, is converted segment by segment with
        // cFNd and appended to yAz3, so the run order in yAz3 follows aAzE.
        this.yAz3.AddRange(eVaz.mVap.Select<List<iA8Z.nA8X>, List<AAfl.ShapePath.PathSegment>>(
            (IEnumerable<List<iA8Z.nA8X>>)this.aAzE,
            (List<iA8Z.nA8X> strokeRun) => {
                return eVaz.mVap.lVD1<AAfl.ShapePath.PathSegment>(eVaz.mVap.Select<iA8Z.nA8X, AAfl.ShapePath.PathSegment>(
                    (IEnumerable<iA8Z.nA8X>)strokeRun,
                    (iA8Z.nA8X segment) => { return segment.cFNd(); }
                ));
            }
        ));

        // When aFcB() holds, a second outline at inset eAzo is built with reversed point order and
        // added to yAz3 only; it never enters aAzE. Reversing the vertices flips the outline's
        // winding direction relative to the main run.
        if (this.aFcB()) {
            IEnumerable<iA8Z.nA8X> _reversedSegments;

            _reversedSegments = this.GetInsetSegments(this.eAzo, true);

            this.yAz3.Add(eVaz.mVap.lVD1<AAfl.ShapePath.PathSegment>(eVaz.mVap.Select<iA8Z.nA8X, AAfl.ShapePath.PathSegment>(
                _reversedSegments,
                (iA8Z.nA8X segment) => { return segment.cFNd(); }
            )));
        }

        // When XAzv is set, the outline at inset EAzh goes to dApg as raw segments, without the
        // cFNd conversion.
        if (this.XAzv) {
            this.dApg(this.GetInsetSegments(this.EAzh, false));
        }

    }

    //------------------------------------------------------------------------------
    // UMxs.GetInsetSegments
    //------------------------------------------------------------------------------
    private IEnumerable<iA8Z.nA8X> GetInsetSegments(double inset, bool reverse) {
        // Returns the outline of this.Type as segments, inset by the absolute distance inset, with
        // reverse flipping the vertex order. The bounds are read from yAzV() once here and shared
        // by every builder except Cross, which reads them again.
        global::Geometry.Rect _bounds;

        _bounds = this.yAzV();

        // Per-axis fractions keep the inset even on a non-square shape: 5 units on bounds 100 wide
        // and 50 high gives 0.05 in x and 0.1 in y.
        double _insetX = inset / _bounds.Width;
        double _insetY = inset / _bounds.Height;

        IEnumerable<global::Quaratia.Geometry.Vector2D> _points;

        // Stays null for any Type not listed, since the default case does nothing; that value then
        // goes to lVD1 as it is.
        _points = null;

        // The default label sits mid-switch, but C# matches case labels by value, not position, so
        // the cases after it still apply.
        switch (this.Type) {

            // Arrow builders take the shape from XAzM() for its handle positions plus the already
            // normalized insets, while the other builders take the bounds and the raw inset and
            // normalize it themselves.
            case  Quaratia.Platform.Shape.ArrowDouble:
                _points = EMxG(this.XAzM(), _insetX, _insetY);
                break;

            case  Quaratia.Platform.Shape.RightTriangle:
                _points = GetRightTrianglePoints(_bounds, inset);
                break;

            case  Quaratia.Platform.Shape.Octagon:
                // The ratios 0.15 here and 0.3 below are fed with the bounds to EApG (and cApE for
                // the octagon) to get the corner offsets.
                _points = TMxw(_bounds, 0.15, inset);
                break;

            case  Quaratia.Platform.Shape.Diamond:
                _points = GetDiamondPoints(_bounds, inset);
                break;

            case  Quaratia.Platform.Shape.Trapezoid:
                _points = eMxd(_bounds, 0.3, inset);
                break;

            case  Quaratia.Platform.Shape.Hexagon:
                _points = jMxm(_bounds, 0.3, inset);
                break;

            case  Quaratia.Platform.Shape.Parallelogram:
                _points = kMxh(_bounds, 0.3, inset);
                break;

            default:
                break;

            // Both labels share the upright builder; the axes stay unswapped because the base is
            // horizontal.
            case  Quaratia.Platform.Shape.TriangleUp:
            case  Quaratia.Platform.Shape.Triangle:
                _points = GetTrianglePoints(_bounds, inset, false);
                break;

            case  Quaratia.Platform.Shape.TriangleRight:
                // Sideways triangles are built upright with swapAxes set, so the base inset is
                // divided by Width and the side inset by Height, and each point is then mapped by
                // FApQ here or cApf for the left case; the down case keeps the axes and maps by
                // wApm.
                _points = eVaz.mVap.Select<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(
                    GetTrianglePoints(_bounds, inset, true),
                    (global::Quaratia.Geometry.Vector2D pn) => { return CA2X.YA2W.FApQ(pn); }
                );
                break;

            case  Quaratia.Platform.Shape.TriangleDown:
                _points = eVaz.mVap.Select<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(
                    GetTrianglePoints(_bounds, inset, false),
                    (global::Quaratia.Geometry.Vector2D pn) => { return CA2X.YA2W.wApm(pn); }
                );
                break;

            case  Quaratia.Platform.Shape.TriangleLeft:
                _points = eVaz.mVap.Select<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(
                    GetTrianglePoints(_bounds, inset, true),
                    (global::Quaratia.Geometry.Vector2D pn) => { return CA2X.YA2W.cApf(pn); }
                );
                break;

            case  Quaratia.Platform.Shape.Star:
                _points = GetStarPoints(_bounds, inset);
                break;

            case  Quaratia.Platform.Shape.ArrowRight:
                _points = hMxB(this.XAzM(), _insetX, _insetY);
                break;

            case  Quaratia.Platform.Shape.ArrowLeft:
                _points = EMxY(this.XAzM(), _insetX, _insetY);
                break;

            case  Quaratia.Platform.Shape.Cross:
                // The arm fraction is adjusted only when YFcA() holds on the bounds; yAzV() is
                // read again before each use instead of reusing _current.
                global::Geometry.Rect _current = this.yAzV();

                if (_current.YFcA() == true) {
                    _current = this.yAzV();
                    global::Quaratia.Geometry.Vector2D _center = _current.Center;
                    _current = this.yAzV();
                    // _offset is the bounds' center measured from Location, handed to RoundToPixel
                    // with each arm length.
                    global::Quaratia.Geometry.Vector2D _offset = _center - _current.Location;
                    double _armRatioX = 0.37;
                    _current = this.yAzV();
                    // 0.37 of the width goes through RoundToPixel and is divided back by the
                    // width, so on a 100-unit width a rounded 37 keeps 0.37 while a rounded 38
                    // gives 0.38; the height is handled the same way.
                    double _armWidth = AAfl.ShapePath.RoundToPixel(_armRatioX * _current.Width, _offset.X, 0, true);
                    _current = this.yAzV();
                    double _armX = _armWidth / _current.Width;
                    double _armRatioY = 0.37;
                    _current = this.yAzV();
                    double _armHeight = AAfl.ShapePath.RoundToPixel(_armRatioY * _current.Height, _offset.Y, 0, true);
                    _current = this.yAzV();
                    double _armY = _armHeight / _current.Height;
                    _points = BMxi((NA5v.GA5f)_bounds, inset, _armX, _armY);
                }
                else {
                    // Otherwise BMxi runs with its default arm fraction of 0.37 on both axes.
                    _points = BMxi((NA5v.GA5f)this.yAzV(), inset);
                }

                break;
        }

        List<global::Quaratia.Geometry.Vector2D> _pointList;
        List<global::Quaratia.Geometry.Vector2D> _reversed;

        // lVD1 turns the builder's sequence into a List so it can be counted and indexed below.
        _pointList = eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(_points);

        if (reverse) {
            // Reversal writes into a new list instead of reordering _pointList in place; [A, B, C]
            // becomes [C, B, A], the same polygon traced the other way.
            _reversed = new List<global::Quaratia.Geometry.Vector2D>(_pointList.Count);
            for (int i = _pointList.Count - 1; i >= 0; i--) {
                _reversed.Add(_pointList[i]);
            }
            _pointList = _reversed;
        }

        // Only a positive inset not within 0.00001 of zero is checked: any vertex beyond the
        // square widened by one inset fraction on each side makes the method return an empty
        // segment list. With _insetX 0.1, a vertex at x 1.15 exceeds 1.1 and drops the whole
        // outline; negative insets skip the check.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001) == false && inset > 0) {
            foreach (global::Quaratia.Geometry.Vector2D _point in _pointList) {
                if (_point.X < (-_insetX) || 1 + _insetX < _point.X || _point.Y < (-_insetY) || 1 + _insetY < _point.Y) {
                    return new List<iA8Z.nA8X>();
                }
            }
        }

        // VApr turns the ordered points into the segments the callers store.
        return this.VApr(_pointList);
    }

    //------------------------------------------------------------------------------
    // UMxs.GetTrianglePoints
    //------------------------------------------------------------------------------
    private static IEnumerable<global::Quaratia.Geometry.Vector2D> GetTrianglePoints(object bounds, double inset, bool swapAxes) {
        // A zero inset returns the shared GMxo list itself.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            return GMxo;
        }

        double _baseSize;
        double _sideSize;

        // _baseSize is the dimension across the base edge (Height for an upright triangle) and
        // _sideSize the one across the slanted sides; swapAxes exchanges them for triangles that
        // are mapped sideways afterwards.
        if (swapAxes) {
            _baseSize = ((NA5v.GA5f)bounds).Width;
            _sideSize = ((NA5v.GA5f)bounds).Height;
        }
        else {
            _baseSize = ((NA5v.GA5f)bounds).Height;
            _sideSize = ((NA5v.GA5f)bounds).Width;
        }

        double _baseInset = inset / _baseSize;
        double _baseY = 1 - _baseInset;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // The right slanted edge from the apex (0.5, 0) to (1, 1) is shifted inward by
        // inset/_sideSize and _baseInset through PAps. HApH then gives the shifted line's x at the
        // inset base line _baseY and mAp9 its y at the center x 0.5, as their placement in the
        // result shows.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0.5, 0), new global::Quaratia.Geometry.Vector2D(1, 1)), inset / _sideSize, _baseInset, out _lineStart, out _lineEnd, true);

        // One minus the right edge's x is the mirrored left corner, so the result keeps GMxo's
        // order: apex, right base corner (1 - _baseX), left base corner (_baseX).
        double _baseX = 1 - CA2X.YA2W.HApH(_lineStart, _lineEnd, _baseY);
        double _apexY = CA2X.YA2W.mAp9(_lineStart, _lineEnd, 0.5);

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(0.5, _apexY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _baseX, _baseY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_baseX, _baseY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.OMxj
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> OMxj(int pointCount) {
        // Builds a regular star with pointCount tips on a circle of diameter 1 centered at (0.5,
        // 0.5), first tip at the top. Unit-circle vertex k sits at angle -π/2 + k·_step; for 5
        // points _step is 72°, so A (54°) is vertex 2, B (-18°) is vertex 1 and C (-162°) is
        // vertex 4.
        int _skip = pointCount - 3;
        double _step = 2 * System.Math.PI / pointCount;
        double _angleA = -System.Math.PI / 2 + _step * _skip;
        double _angleB = -System.Math.PI / 2 + _step * 1;
        double _angleC = _angleB - (_step * _skip);

        global::Quaratia.Geometry.Vector2D _top = new global::Quaratia.Geometry.Vector2D(
            System.Math.Cos(-System.Math.PI / 2),
            System.Math.Sin(-System.Math.PI / 2)
        );

        global::Quaratia.Geometry.Vector2D _pointA = new global::Quaratia.Geometry.Vector2D(
            System.Math.Cos(_angleA),
            System.Math.Sin(_angleA)
        );

        global::Quaratia.Geometry.Vector2D _pointB = new global::Quaratia.Geometry.Vector2D(
            System.Math.Cos(_angleB),
            System.Math.Sin(_angleB)
        );

        global::Quaratia.Geometry.Vector2D _pointC = new global::Quaratia.Geometry.Vector2D(
            System.Math.Cos(_angleC),
            System.Math.Sin(_angleC)
        );

        // The chords from the top vertex to A and from B to C are passed to YAZS, and the length
        // of the point it returns becomes the inner radius relative to an outer radius of 1; for a
        // regular five-point star those chords cross at a radius of about 0.382.
        global::Quaratia.Geometry.Vector2D _intersection = eAZd.PAZt.YAZS(
            _top, _pointA, _pointB, _pointC
        );

        double _innerRadius = System.Math.Sqrt(_intersection.X * _intersection.X + _intersection.Y * _intersection.Y);

        // Tips land on even indices and inner corners on odd ones, each half a step (π /
        // pointCount) past the previous point, so 5 gives 10 points starting at (0.5, 0).
        global::Quaratia.Geometry.Vector2D[] _result = new global::Quaratia.Geometry.Vector2D[2 * pointCount];

        double _angle = -System.Math.PI / 2;
        double _halfStep = System.Math.PI / pointCount;

        for (int i = 0; i < pointCount; i++) {
            _result[2 * i] = new global::Quaratia.Geometry.Vector2D(
                0.5 + 0.5 * System.Math.Cos(_angle),
                0.5 + 0.5 * System.Math.Sin(_angle)
            );

            _angle += _halfStep;

            _result[2 * i + 1] = new global::Quaratia.Geometry.Vector2D(
                0.5 + 0.5 * System.Math.Cos(_angle) * _innerRadius,
                0.5 + 0.5 * System.Math.Sin(_angle) * _innerRadius
            );

            _angle += _halfStep;
        }

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.GetStarPoints
    //------------------------------------------------------------------------------
    private static IEnumerable<global::Quaratia.Geometry.Vector2D> GetStarPoints(object bounds, double inset) {
        IEnumerable<global::Quaratia.Geometry.Vector2D> _starPoints;

        // The five-point star comes from OMxj, and a zero inset returns it unchanged.
        _starPoints = OMxj(5);

        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            return _starPoints;
        }

        // With a nonzero inset, YApF gets the star points, bounds and inset with its last flag
        // true, and only the Point of each returned SegmentIntersection is kept as a vertex.
        PathGeometry.Intersections.SegmentIntersection[] _junctions = CA2X.YA2W.YApF(eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(_starPoints), bounds, inset, true);

        return eVaz.mVap.Select<PathGeometry.Intersections.SegmentIntersection, global::Quaratia.Geometry.Vector2D>(
            (IEnumerable<PathGeometry.Intersections.SegmentIntersection>)_junctions,
            (PathGeometry.Intersections.SegmentIntersection junction) => { return junction.Point; }
        );
    }

    //------------------------------------------------------------------------------
    // UMxs.BMxi
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> BMxi(NA5v.GA5f bounds = null, double inset = 0, double armX = 0.37, double armY = 0.37) {
        // Arm edges default to 0.37 and 0.63; an arm fraction within 0.00001 of 0.37 keeps these
        // exact values, and any other moves both edges symmetrically, so armX 0.4 gives left 0.4
        // and right 0.6.
        double _left = 0.37;
        double _right = 0.63;
        double _top = 0.37;
        double _bottom = 0.63;

        if (global::Utilities.Numerics.NumericExtensions.IsNear(armX, 0.37, 0.00001) == false) {
            _left = armX;
            _right = 1 - armX;
        }

        if (global::Utilities.Numerics.NumericExtensions.IsNear(armY, 0.37, 0.00001) == false) {
            _top = armY;
            _bottom = 1 - armY;
        }

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        // Twelve corners trace the plus sign from the top arm's left edge downward, around the
        // left arm, the bottom arm and the right arm, and back up the top arm's right edge.
        _result.Add(new global::Quaratia.Geometry.Vector2D(_left, 0));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_left, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(0, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(0, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_left, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_left, 1));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_right, 1));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_right, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_right, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_right, 0));

        List<global::Quaratia.Geometry.Vector2D> _crossPoints = _result;

        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            return _crossPoints;
        }

        // A nonzero inset hands the outline to YApF with its last flag false, unlike the star, and
        // keeps each junction's Point.
        PathGeometry.Intersections.SegmentIntersection[] _junctions = CA2X.YA2W.YApF(eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(_crossPoints), bounds, inset, false);

        return eVaz.mVap.Select<PathGeometry.Intersections.SegmentIntersection, global::Quaratia.Geometry.Vector2D>(
            (IEnumerable<PathGeometry.Intersections.SegmentIntersection>)_junctions,
            (PathGeometry.Intersections.SegmentIntersection junction) => { return junction.Point; }
        );
    }

    //------------------------------------------------------------------------------
    // UMxs.hMxB
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> hMxB(object shape, double insetX = 0, double insetY = 0) {
        // The defaults apply only when shape is null; otherwise shape must be an NMgO.IMgU whose
        // hMgY holds the RightArrow key, or the cast or the dictionary indexer throws.
        double _arrowX = 0.3;
        double _stemY = 0.27;

        if (shape != null) {
            global::Quaratia.Geometry.Vector2D _handle = ((NMgO.IMgU)shape).hMgY[SmartPoint.RightArrow];
            _stemY = _handle.Y;
            // The handle x becomes a head width measured from the right end, 1 - x, so a handle at
            // x 0.7 gives _arrowX 0.3 and the left-arrow builder can be reused; each of its points
            // is then mapped by QAph.
            _arrowX = 1 - _handle.X;
        }

        return eVaz.mVap.Select<global::Quaratia.Geometry.Vector2D, global::Quaratia.Geometry.Vector2D>(
            UMxs.GetLeftArrowPoints(_arrowX, _stemY, insetX, insetY),
            (global::Quaratia.Geometry.Vector2D pn) => { return CA2X.YA2W.QAph(pn); }
        );
    }

    //------------------------------------------------------------------------------
    // UMxs.EMxY
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> EMxY(object shape, double insetX = 0, double insetY = 0) {
        double _arrowX = 0.3;
        double _stemY = 0.27;

        if (shape != null) {
            // Reads the LeftArrow handle instead and uses its x directly as the head width, with
            // no point mapping afterwards; a missing key or wrong type throws as in hMxB.
            global::Quaratia.Geometry.Vector2D _handle = ((NMgO.IMgU)shape).hMgY[SmartPoint.LeftArrow];
            _stemY = _handle.Y;
            _arrowX = _handle.X;
        }

        return UMxs.GetLeftArrowPoints(_arrowX, _stemY, insetX, insetY);
    }

    //------------------------------------------------------------------------------
    // UMxs.GetLeftArrowPoints
    //------------------------------------------------------------------------------
    private static IEnumerable<global::Quaratia.Geometry.Vector2D> GetLeftArrowPoints(double arrowX, double stemY, double insetX = 0.0, double insetY = 0.0) {
        // Only insetX selects the zero-inset branch, so a nonzero insetY with a zero insetX still
        // yields the plain seven-point outline: tip at (0, 0.5), upper head corner, stem top left,
        // stem top right, stem bottom right, stem bottom left, lower head corner.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(insetX, 0.00001)) {
            double _stemBottom = 1 - stemY;

            List<global::Quaratia.Geometry.Vector2D> _outline = new List<global::Quaratia.Geometry.Vector2D>();

            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, 0.5));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(arrowX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(arrowX, stemY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, stemY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, _stemBottom));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(arrowX, _stemBottom));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(arrowX, 1));

            return _outline;
        }

        // The inset stem edge is capped at the center line, so stemY 0.27 with insetY 0.3 gives
        // 0.5 instead of 0.57 and the stem thins to a line instead of crossing over itself.
        double _top = System.Math.Min(stemY + insetY, 0.5);
        double _bottom = 1 - _top;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // The upper head edge from the tip (0, 0.5) to (arrowX, 0) is shifted with PAps; the new
        // tip is its x at y 0.5, and the new upper head corner is its y at the head base, which
        // moves left by insetX.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0, 0.5), new global::Quaratia.Geometry.Vector2D(arrowX, 0)), insetX, insetY, out _lineStart, out _lineEnd, true);

        double _tipX = CA2X.YA2W.HApH(_lineStart, _lineEnd, 0.5);

        double _headX = arrowX - insetX;

        double _headY = CA2X.YA2W.mAp9(_lineStart, _lineEnd, _headX);

        double _rightX = 1 - insetX;

        // If the shifted tip passes the shifted head base, the head has no room left and the
        // outline falls back to the stem rectangle between insetX and 1 - insetX.
        if (_tipX > _headX) {
            List<global::Quaratia.Geometry.Vector2D> _stemOnly = new List<global::Quaratia.Geometry.Vector2D>();

            _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _top));
            _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _bottom));
            _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(insetX, _bottom));
            _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(insetX, _top));

            return _stemOnly;
        }

        // Otherwise seven points in the zero-inset order, with the lower head corner mirrored as 1
        // - _headY.
        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_tipX, 0.5));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_headX, _headY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_headX, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_headX, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_headX, 1 - _headY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.EMxG
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> EMxG(object shape, double insetX = 0, double insetY = 0) {
        // Default head positions 0.3 and 0.7 and stem 0.27 are replaced from the LeftDoubleArrow
        // and RightDoubleArrow handles when shape is given; the stem height comes from the left
        // handle only, and a missing key or wrong type throws as in hMxB.
        double _leftArrowX = 0.3;
        double _rightArrowX = 0.7;
        double _stemY = 0.27;

        if (shape != null) {
            Dictionary<SmartPoint, global::Quaratia.Geometry.Vector2D> _handles = ((NMgO.IMgU)shape).hMgY;
            global::Quaratia.Geometry.Vector2D _leftHandle = _handles[SmartPoint.LeftDoubleArrow];
            global::Quaratia.Geometry.Vector2D _rightHandle = _handles[SmartPoint.RightDoubleArrow];
            _leftArrowX = _leftHandle.X;
            _rightArrowX = _rightHandle.X;
            _stemY = _leftHandle.Y;
        }

        // Zero insetX gives ten points: left tip, left head top, stem top from left to right,
        // right head top, right tip, then the lower half back to the left head's bottom corner.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(insetX, 0.00001)) {
            double _stemBottom = 1 - _stemY;

            List<global::Quaratia.Geometry.Vector2D> _outline = new List<global::Quaratia.Geometry.Vector2D>();

            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, 0.5));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_leftArrowX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_leftArrowX, _stemY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_rightArrowX, _stemY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_rightArrowX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, 0.5));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_rightArrowX, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_rightArrowX, _stemBottom));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_leftArrowX, _stemBottom));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_leftArrowX, 1));

            return _outline;
        }

        // The stem cap and the left head follow GetLeftArrowPoints.
        double _top = System.Math.Min(_stemY + insetY, 0.5);
        double _bottom = 1 - _top;

        global::Quaratia.Geometry.Vector2D _leftStart;
        global::Quaratia.Geometry.Vector2D _leftEnd;

        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0, 0.5), new global::Quaratia.Geometry.Vector2D(_leftArrowX, 0)), insetX, insetY, out _leftStart, out _leftEnd, true);

        double _leftTipX = CA2X.YA2W.HApH(_leftStart, _leftEnd, 0.5);

        double _leftHeadX = _leftArrowX - insetX;

        double _leftHeadY = CA2X.YA2W.mAp9(_leftStart, _leftEnd, _leftHeadX);

        // The right head mirrors the left: its edge runs from (1, 0.5) to (_rightArrowX, 0), PAps
        // gets false for its last flag, and the head base moves right by insetX.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(1, 0.5), new global::Quaratia.Geometry.Vector2D(_rightArrowX, 0)), insetX, insetY, out global::Quaratia.Geometry.Vector2D _rightStart, out global::Quaratia.Geometry.Vector2D _rightEnd, false);

        double _rightTipX = CA2X.YA2W.HApH(_rightStart, _rightEnd, 0.5);

        double _rightHeadX = _rightArrowX + insetX;

        double _rightHeadY = CA2X.YA2W.mAp9(_rightStart, _rightEnd, _rightHeadX);

        // A head collapses when its shifted tip crosses its shifted base: for the left head the
        // tip x exceeds the base x, for the right head it falls below.
        bool _leftCollapsed = _leftTipX > _leftHeadX;
        bool _rightCollapsed = _rightTipX < _rightHeadX;

        // Each collapsed head is replaced by a flat end at insetX or 1 - insetX; with both
        // collapsed only the four-corner stem rectangle remains.
        if (_leftCollapsed) {
            if (_rightCollapsed) {
                double _rightX = 1 - insetX;

                List<global::Quaratia.Geometry.Vector2D> _stemOnly = new List<global::Quaratia.Geometry.Vector2D>();

                _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _top));
                _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _bottom));
                _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(insetX, _bottom));
                _stemOnly.Add(new global::Quaratia.Geometry.Vector2D(insetX, _top));

                return _stemOnly;
            }

            List<global::Quaratia.Geometry.Vector2D> _rightHeadOnly = new List<global::Quaratia.Geometry.Vector2D>();

            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(insetX, _top));
            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, _top));
            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, _rightHeadY));
            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightTipX, 0.5));
            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, 1 - _rightHeadY));
            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, _bottom));
            _rightHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(insetX, _bottom));

            return _rightHeadOnly;
        }
        else if (_rightCollapsed) {
            double _rightX = 1 - insetX;

            List<global::Quaratia.Geometry.Vector2D> _leftHeadOnly = new List<global::Quaratia.Geometry.Vector2D>();

            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_leftTipX, 0.5));
            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, _leftHeadY));
            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, _top));
            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _top));
            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _bottom));
            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, _bottom));
            _leftHeadOnly.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, 1 - _leftHeadY));

            return _leftHeadOnly;
        }

        // With neither head collapsed, ten points follow the zero-inset order.
        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_leftTipX, 0.5));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, _leftHeadY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, _top));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, _rightHeadY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightTipX, 0.5));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, 1 - _rightHeadY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightHeadX, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, _bottom));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_leftHeadX, 1 - _leftHeadY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.GetRightTrianglePoints
    //------------------------------------------------------------------------------
    private static IEnumerable<global::Quaratia.Geometry.Vector2D> GetRightTrianglePoints(object bounds, double inset = 0) {
        // A zero inset returns the shared eMxQ list.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            return eMxQ;
        }

        double _insetX = inset / ((NA5v.GA5f)bounds).Width;
        double _insetY = inset / ((NA5v.GA5f)bounds).Height;

        double _baseY = 1 - _insetY;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // Otherwise the diagonal from (1, 1) to (0, 0) is shifted by the per-axis fractions with
        // PAps and its last flag false; the base corner is its x at _baseY and the top corner its
        // y at x _insetX, giving a vertical side at _insetX and a base at 1 - _insetY.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(1, 1), new global::Quaratia.Geometry.Vector2D(0, 0)), _insetX, _insetY, out _lineStart, out _lineEnd, false);

        double _baseX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _baseY);
        double _topY = CA2X.YA2W.mAp9(_lineStart, _lineEnd, _insetX);

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_insetX, _topY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_insetX, _baseY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_baseX, _baseY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.TMxw
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> TMxw(object bounds, double ratio, double inset = 0) {
        // Corner offsets along x and y come separately from EApG and cApE on the bounds' mFcV()
        // value and ratio, so the cut can differ per axis.
        double _cornerX = CA2X.YA2W.EApG(((NA5v.GA5f)bounds).mFcV(), ratio);
        double _cornerY = CA2X.YA2W.cApE(((NA5v.GA5f)bounds).mFcV(), ratio);

        // Zero inset: eight corners starting at the top edge's left end and running right and
        // around.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            double _farX = 1 - _cornerX;
            double _farY = 1 - _cornerY;

            List<global::Quaratia.Geometry.Vector2D> _outline = new List<global::Quaratia.Geometry.Vector2D>();

            _outline.Add(new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_farX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, _cornerY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, _farY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_farX, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_cornerX, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, _farY));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, _cornerY));

            return _outline;
        }

        double _insetX = inset / ((NA5v.GA5f)bounds).Width;
        double _insetY = inset / ((NA5v.GA5f)bounds).Height;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // Only the top-left cut from (0, _cornerY) to (_cornerX, 0) is shifted; its crossings with
        // the inset top line (y = _insetY) and inset left line (x = _insetX) give _edgeX and
        // _edgeY, and the other three cuts come from 1 - value, which holds because the octagon is
        // symmetric about both center lines.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0, _cornerY), new global::Quaratia.Geometry.Vector2D(_cornerX, 0)), _insetX, _insetY, out _lineStart, out _lineEnd, true);

        double _edgeX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _insetY);
        double _edgeY = CA2X.YA2W.mAp9(_lineStart, _lineEnd, _insetX);

        double _farEdgeX = 1 - _edgeX;
        double _farEdgeY = 1 - _edgeY;

        double _rightX = 1 - _insetX;
        double _bottomY = 1 - _insetY;

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_edgeX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_farEdgeX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _edgeY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_rightX, _farEdgeY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_farEdgeX, _bottomY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_edgeX, _bottomY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_insetX, _farEdgeY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_insetX, _edgeY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.GetDiamondPoints
    //------------------------------------------------------------------------------
    private static IEnumerable<global::Quaratia.Geometry.Vector2D> GetDiamondPoints(object bounds, double inset = 0) {
        // A zero inset returns the shared VMxf list.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            return VMxf;
        }

        double _insetX = inset / ((NA5v.GA5f)bounds).Width;
        double _insetY = inset / ((NA5v.GA5f)bounds).Height;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // Only the upper-left edge from (0, 0.5) to (0.5, 0) is shifted; its x on the horizontal
        // center line and its y on the vertical center line become the left and top vertices, and
        // mirroring supplies right and bottom in VMxf's order.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0, 0.5), new global::Quaratia.Geometry.Vector2D(0.5, 0)), _insetX, _insetY, out _lineStart, out _lineEnd, true);

        double _sideX = CA2X.YA2W.HApH(_lineStart, _lineEnd, 0.5);
        double _topY = CA2X.YA2W.mAp9(_lineStart, _lineEnd, 0.5);

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_sideX, 0.5));
        _result.Add(new global::Quaratia.Geometry.Vector2D(0.5, _topY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _sideX, 0.5));
        _result.Add(new global::Quaratia.Geometry.Vector2D(0.5, 1 - _topY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.eMxd
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> eMxd(object bounds, double ratio, double inset = 0) {
        // The top corners sit _cornerX in from each side, from EApG and the caller's ratio of 0.3,
        // while the bottom corners are the square's own.
        double _cornerX = CA2X.YA2W.EApG(((NA5v.GA5f)bounds).mFcV(), ratio);

        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            List<global::Quaratia.Geometry.Vector2D> _outline = new List<global::Quaratia.Geometry.Vector2D>();

            _outline.Add(new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1 - _cornerX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, 1));

            return _outline;
        }

        double _insetY = inset / ((NA5v.GA5f)bounds).Height;
        double _bottomY = 1 - _insetY;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // The left slanted edge from (0, 1) to (_cornerX, 0) is shifted, with its x fraction
        // computed inline, and read at the inset top and bottom lines; the right edge mirrors it
        // across x 0.5, and the points keep the zero-inset order.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0.0, 1), new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0)), inset / ((NA5v.GA5f)bounds).Width, _insetY, out _lineStart, out _lineEnd, true);

        double _topX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _insetY);
        double _bottomX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _bottomY);

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_topX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _topX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _bottomX, _bottomY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_bottomX, _bottomY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.jMxm
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> jMxm(object bounds, double ratio, double inset = 0) {
        double _cornerX = CA2X.YA2W.EApG(((NA5v.GA5f)bounds).mFcV(), ratio);

        // Zero inset: six corners, with the side points at mid-height.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            List<global::Quaratia.Geometry.Vector2D> _outline = new List<global::Quaratia.Geometry.Vector2D>();

            _outline.Add(new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1 - _cornerX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, 0.5));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1 - _cornerX, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(_cornerX, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, 0.5));

            return _outline;
        }

        double _insetY = inset / ((NA5v.GA5f)bounds).Height;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // The upper-left edge from (0, 0.5) to (_cornerX, 0) is shifted and read at the inset top
        // line and at y 0.5; since the hexagon is symmetric about both center lines, that one edge
        // yields all six vertices.
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0.0, 0.5), new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0)), inset / ((NA5v.GA5f)bounds).Width, _insetY, out _lineStart, out _lineEnd, true);

        double _topX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _insetY);
        double _middleX = CA2X.YA2W.HApH(_lineStart, _lineEnd, 0.5);

        double _farTopX = 1 - _topX;
        double _bottomY = 1 - _insetY;

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_topX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_farTopX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _middleX, 0.5));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_farTopX, _bottomY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_topX, _bottomY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_middleX, 0.5));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.kMxh
    //------------------------------------------------------------------------------
    internal static IEnumerable<global::Quaratia.Geometry.Vector2D> kMxh(object bounds, double ratio, double inset = 0) {
        double _cornerX = CA2X.YA2W.EApG(((NA5v.GA5f)bounds).mFcV(), ratio);

        // Zero inset: the top edge starts _cornerX from the left and the bottom edge ends _cornerX
        // from the right.
        if (global::Utilities.Numerics.NumericExtensions.IsZero(inset, 0.00001)) {
            List<global::Quaratia.Geometry.Vector2D> _outline = new List<global::Quaratia.Geometry.Vector2D>();

            _outline.Add(new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1, 0.0));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(1 - _cornerX, 1));
            _outline.Add(new global::Quaratia.Geometry.Vector2D(0.0, 1));

            return _outline;
        }

        double _insetY = inset / ((NA5v.GA5f)bounds).Height;
        double _bottomY = 1 - _insetY;

        global::Quaratia.Geometry.Vector2D _lineStart;
        global::Quaratia.Geometry.Vector2D _lineEnd;

        // The left slanted edge from (0, 1) to (_cornerX, 0) is shifted and read at the inset top
        // and bottom lines. The right edge is the left one turned half a turn about the center,
        // (x, y) to (1 - x, 1 - y), so the inset bottom left corner (_bottomX, _bottomY) becomes
        // the top right corner (1 - _bottomX, _insetY).
        CA2X.YA2W.PAps(new hAJm.XAJd(new global::Quaratia.Geometry.Vector2D(0.0, 1), new global::Quaratia.Geometry.Vector2D(_cornerX, 0.0)), inset / ((NA5v.GA5f)bounds).Width, _insetY, out _lineStart, out _lineEnd, true);

        double _topX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _insetY);
        double _bottomX = CA2X.YA2W.HApH(_lineStart, _lineEnd, _bottomY);

        List<global::Quaratia.Geometry.Vector2D> _result = new List<global::Quaratia.Geometry.Vector2D>();

        _result.Add(new global::Quaratia.Geometry.Vector2D(_topX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _bottomX, _insetY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(1 - _topX, _bottomY));
        _result.Add(new global::Quaratia.Geometry.Vector2D(_bottomX, _bottomY));

        return _result;
    }

    //------------------------------------------------------------------------------
    // UMxs.sHN7
    //------------------------------------------------------------------------------
    internal static bool sHN7() {
        // True while sharedInstance holds no instance.
        return sharedInstance == null;
    }

    //------------------------------------------------------------------------------
    // UMxs.UHND
    //------------------------------------------------------------------------------
    internal static UMxs UHND() {
        // Returns sharedInstance as it stands, which may be null; sHN7 tells callers which case
        // applies.
        return sharedInstance;
    }

}

}
