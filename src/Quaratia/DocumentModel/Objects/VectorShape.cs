/*
 * VectorShape adds vector geometry to a text rectangle object: it declares the interaction events
 * and capabilities it supports, and it either generates its control points or stores them as rings
 * of points. SetLocSizeAndControlPoints turns absolute point rings into a bounding rectangle plus
 * points given as fractions of that rectangle. It goes through CalculateRectAndPercentagePoints,
 * which takes a rotated or an unrotated path; both paths end in EnsureMinimumSize and
 * UpdatePointExtents. The four point-extent fields are shared with CalculateSizingFlags, which
 * sets IsHorizontalLine and IsVerticalLine, and SizingFreedoms reads those flags.
 * InternalDisplaceSizingRectangle is a static helper that shifts or grows a rectangle based on
 * border width, box model and rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        /// <summary>
        /// Static and shared by every instance; SupportedIxEventTypes hands out this array itself.
        /// It lists 25 event types.
        /// </summary>
        private static readonly IxEventType[] ixEventTypes = new IxEventType[]
        {
            IxEventType.OnClick,
            IxEventType.OnDoubleClick,
            IxEventType.OnContextMenu,
            IxEventType.OnMouseDown,
            IxEventType.OnMouseUp,
            IxEventType.OnMouseMove,
            IxEventType.OnMouseOver,
            IxEventType.OnMouseOut,
            IxEventType.OnMouseHover,
            IxEventType.OnLongClick,
            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,
            IxEventType.OnMove,
            IxEventType.OnRotate,
            IxEventType.OnResize,
            IxEventType.OnShow,
            IxEventType.OnHide,
            IxEventType.OnFocus,
            IxEventType.OnLostFocus,
            IxEventType.OnSelectedChange,
            IxEventType.OnSelect,
            IxEventType.OnUnselect,
            IxEventType.OnErrorSet,
            IxEventType.OnErrorRemoved,
            IxEventType.OnLoad
        };
        /// <summary>
        /// The primary interaction subset; each of its three entries also appears in ixEventTypes.
        /// </summary>
        private static readonly IxEventType[] primaryEventTypes = new IxEventType[] { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut };
        private readonly kxuF.SxuJ vectorData = new kxuF.SxuJ();
        /// <summary>
        /// Written by UpdatePointExtents and CalculateSizingFlags. SizingFreedoms reads it to limit
        /// sizing to one axis.
        /// </summary>
        public bool IsHorizontalLine;
        public bool IsVerticalLine;
        private nxqb.IPointQuad cachedInternalSizingRect;
        /// <summary>
        /// Each inner list is one ring. After CalculateRectAndPercentagePoints the coordinates are
        /// fractions of the sizing rectangle, not absolute positions. SetVectorPoints replaces the
        /// whole list.
        /// </summary>
        private List<List<CxA6.lxAZ>> vectorPoints = new List<List<CxA6.lxAZ>>();
        // NaN until the extents are first measured (see CalculateSizingFlags).
        private double pointsLeft = double.NaN;
        /// <summary>
        /// Only pointsRight is tested for NaN. The four fields are always written together, either
        /// as fractions of the fit rectangle by UpdatePointExtents or from the stored points by
        /// CalculateSizingFlags.
        /// </summary>
        private double pointsRight = double.NaN;
        private double pointsTop = double.NaN;
        private double pointsBottom = double.NaN;
        private readonly DvI.Yv1.RememberedStyle rememberedStyle;
        public static readonly ValueTypes.ValuePair<CxA6.lxAZ, int> PointIndex;
        private readonly pIyO.SimpleWeakEvent pointsEditedHandlers = new pIyO.SimpleWeakEvent();
        private global::Geometry.Size2D lastSize;
        private double lastScale;
        private GxQJ.NxQk styleState;
        private double lastRotation;
        private global::Strokes.StrokePen renderState;
        /// <summary>The last result of GenerateCompoundForStyle, and whether its line ends count.</summary>
        private bool x1xs;
        private bool o1x9;
        private bool pendingLayout;
        private bool pendingPoints;
        private bool pendingStyle;
        public static global::Geometry.Size2D DefaultOffset;
        public static global::Geometry.Size2D DefaultScale;
        public List<SxqS.SxqM> AllCompoundRectangles;
        private List<List<LxAn.xxAf>> cachedPolyLines;
        private Bxqr.AxqI cachedPath;
        private List<global::Geometry.Vector2D> cachedOutlinePoints;
        private List<global::Geometry.Vector2D> cachedHandlePoints;
        public VectorLegacyType LegacyType;
        private readonly gxqi.Qxqy originalBounds;
        private Guid pointsId;
        private readonly pIyO.SimpleWeakEvent shapeChangedHandlers = new pIyO.SimpleWeakEvent();
        private Shape shape;
        public qxu8.vxua SmartInfo;

        #region Properties

        public override IEnumerable<IxEventType> SupportedIxEventTypes => ixEventTypes;

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => primaryEventTypes;

        public override bool AllowConnectorPoints()
        {
            return true;
        }

        public override MovementFreedom SizingFreedoms
        {
            get
            {
                // A line shape, or a shape flagged as a line, replaces the base freedom with a
                // single axis. The horizontal test runs first, so a shape flagged both ways (a
                // single point) gets Horizontal.
                var base_prop = base.SizingFreedoms;
                if (global::Quaratia.Platform.PlatformEnumExtensions.O1PF(Shape) || IsHorizontalLine)
                    base_prop = MovementFreedom.Horizontal;
                else if (global::Quaratia.Platform.PlatformEnumExtensions.a1Ps(Shape) || IsVerticalLine)
                    base_prop = MovementFreedom.Vertical;

                // Auto-fit adds the Semi flags with OR on top of whatever the line test chose, so
                // a horizontal line with AutoFitHeight gets Horizontal and SemiVertical together.
                if (AutoFitWidth)
                    base_prop |= MovementFreedom.Semi;
                if (AutoFitHeight)
                    base_prop |= MovementFreedom.SemiVertical;
                return base_prop;
            }
        }

        /// <summary>
        /// CalculateRectAndPercentagePoints sets this to null on the rotated path once it has
        /// recomputed the points.
        /// </summary>
        private nxqb.IPointQuad _CachedInternalSizingRect { get => cachedInternalSizingRect; set => cachedInternalSizingRect = value; }

        public override Capabilities Capabilities {
            get {
                // Every shape starts from this base set. The switch below only adjusts it for the
                // listed shapes; any other shape keeps the set unchanged.
                var capabilities = Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign |
                    Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders |
                    Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.AllStates |
                    Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity | Capabilities.CornerRadius |
                    Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.TextShadow |
                    Capabilities.CornerVisibility | Capabilities.AllBackImage | Capabilities.CharacterSpacing |
                    Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
                switch (Shape)
                {
                    case Shape.Rectangle:
                        capabilities |= Capabilities.BorderVisibility;
                        break;
                    case Shape.Placeholder:
                        // Placeholders lose corner radius and corner visibility but gain nothing.
                        capabilities = Quaratia.Platform.Controls.CapabilitiesHelper.Remove(capabilities, Capabilities.CornerRadius | Capabilities.CornerVisibility);
                        break;
                    case Shape.HorizontalLine:
                    case Shape.VerticalLine:
                    case Shape.Vector:
                        capabilities = Quaratia.Platform.Controls.CapabilitiesHelper.Remove(capabilities, Capabilities.CornerRadius | Capabilities.CornerVisibility);
                        // Line ends are offered for shapes where d1PB is false, and for the others
                        // only when CustomHasOpenCurves holds.
                        if (!G2e.a2K.Svac(Shape) || CustomHasOpenCurves())
                            capabilities |= Capabilities.LineEnds;
                        break;
                }
                // MI6Z receives the finished set after every per-shape adjustment and just before
                // it is returned.
                MI6Z(capabilities);
                return capabilities;
            }
        }

        public override bool AllowCornerRadius
        {
            get
            {
                // Both conditions must hold: the base class must allow corner radius, and i1P3
                // must accept the current Shape.
                if (!base.AllowCornerRadius)
                    return false;
                return global::Quaratia.Platform.PlatformEnumExtensions.i1P3(Shape);
            }
        }

        public List<List<CxA6.lxAZ>> MultipleControlPoints(double increaseBorderSizeTemporaryBy = 0.0)
        {
            // When Svac is false for the shape, each call regenerates the points from the current
            // sizing rectangle. This replaces the stored points and clears the caches. The extra
            // border width only changes these generated points. In the other case the stored list
            // comes back untouched. Either way the caller gets the field's own list, so changing
            // it changes the shape.
            if (!G2e.a2K.Svac(Shape))
                SetVectorPoints(GenerateVectorPoints(null, increaseBorderSizeTemporaryBy));
            return vectorPoints;
        }

        public static bool SameControlPoints<T>(List<List<T>> v1, List<List<T>> v2)
        {
            // Compares by structure: ring count first, then each ring's length, then the elements
            // in order using object.Equals. For example, [[a,b]] against [[a],[b]] fails on ring
            // length. A null outer or inner list throws.
            if (v1.Count != v2.Count)
                return false;
            for (var i = 0; i < v1.Count; i++)
            {
                if (v1[i].Count != v2[i].Count)
                    return false;
                for (var j = 0; j < v1[i].Count; j++)
                {
                    if (!Equals(v1[i][j], v2[i][j]))
                        return false;
                }
            }
            return true;
        }

        private List<List<CxA6.lxAZ>> GenerateVectorPoints(nxqb.IPointQuad sizingRect = null, double increaseBorderSizeTemporaryBy = 0.0)
        {
            var rect = sizingRect ?? SizingRect;
            // Caps the corner radius at the shorter side. For a radius of 20 on a 30×10 rectangle,
            // minL is 10.
            var minL = Math.Min(CornerRadius, Math.Min(rect.Height, rect.Width));
            return jxqo.yxqY.TWsT(rect, Shape,
                minL, BorderWidth + increaseBorderSizeTemporaryBy,
                BoxModel, SmartInfo, BorderVisibility, CornerVisibility);
        }

        protected override void PropChangedInternal(uv8.Tvu<PName> properties, bool add_to_history = true)
        {
            // A change to border width or base style calls wypY for the current Shape. This
            // happens before the remembered style update and before the base handling runs.
            if (properties.FvP9(PName.BORDER_WIDTH)
                || properties.FvP9(PName.BASE_STYLE))
            {
                wypY(Shape, true, false, true);
            }
            DvI.Yv1.Iv1s(r00O(), rememberedStyle);
            base.PropChangedInternal(properties, add_to_history);
        }

        private DvI.Yv1.RememberedStyle RememberedStyleForVectorType(Shape type)
        {
            // Only Rectangle, Paragraph and Vector have their own remembered style. Every other
            // shape, including lines and Placeholder, maps to Misc.
            switch (type)
            {
                case Shape.Rectangle:
                    return DvI.Yv1.RememberedStyle.Rect;
                case Shape.Paragraph:
                    return DvI.Yv1.RememberedStyle.Text;
                case Shape.Vector:
                    return DvI.Yv1.RememberedStyle.Vector;
                default:
                    return DvI.Yv1.RememberedStyle.Misc;
            }
        }
        #endregion
        #region Serialization support

        public void SetVectorPoints(IEnumerable<List<CxA6.lxAZ>> points)
        {
            // The handle, outline and polyline caches are set to null together with the point
            // swap, so nothing derived from the old points is kept. ToList builds a new outer
            // list, but the ring lists inside it are the caller's own instances.
            cachedHandlePoints = null;
            cachedOutlinePoints = null;
            vectorPoints = points.ToList();
            cachedPolyLines = null;
        }

        /// <summary>
        /// Sets the loc/size/vector points from a set of vector points.
        /// </summary>
        /// <param name="corners"></param>
        /// <param name="clampToBoundingBox"></param>
        public void SetLocSizeAndControlPoints(List<List<CxA6.lxAZ>> corners, bool clampToBoundingBox = false)
        {
            // The rectangle and the fractional points are computed first, from the same corners.
            // Location is applied next, then size, both passing clampToBoundingBox, and only then
            // are the points stored.
            var rect = CalculateRectAndPercentagePoints(corners, false, out var points);

            q0h3((rect.X, rect.Y), clampToBoundingBox, true);
            G0hG((rect.Width, rect.Height), clampToBoundingBox, true);

            SetVectorPoints(points);
        }

        public event EventHandler PointsEdited
        {
            // Handlers go into a SimpleWeakEvent rather than a plain delegate field.
            add => pointsEditedHandlers.Add(value, true);
            remove => pointsEditedHandlers.Remove(value);
        }

        public void RaisePointsEdited()
        {
            // Calls the handlers with this shape as sender and EventArgs.Empty; no points are
            // passed along.
            pointsEditedHandlers.Raise(this, EventArgs.Empty);
        }

        private global::Geometry.Vector2D GlobalPointToRectPercentageCoords(global::Geometry.Vector2D p, gxqi.Qxqy localRect)
        {
            var width = localRect.Width;
            // A side within 1e-5 of zero maps to 0.5, the centre, instead of dividing by zero.
            // Example: left 100 and width 50 put x = 125 at (125 − 100) / 50 = 0.5.
            var localX = global::Utilities.Numerics.NumericExtensions.IsZero(width, 1e-05)
                ? 0.5
                : (p.X - localRect.Left) / width;
            var height = localRect.Height;
            var localY = global::Utilities.Numerics.NumericExtensions.IsZero(height, 1e-05)
                ? 0.5
                : (p.Y - localRect.Top) / height;
            return new global::Geometry.Vector2D(localX, localY);
        }

        /// <summary>
        /// Returns the rect for the points, and the percentage corners
        /// </summary>
        /// <param name="corners"></param>
        /// <param name="suppressUpdates"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        internal gxqi.Qxqy CalculateRectAndPercentagePoints(List<List<CxA6.lxAZ>> corners, bool suppressUpdates,
            out List<List<CxA6.lxAZ>> points)
        {
            nxqb.IPointQuad r = SizingRect;
            // With no rotation, the simpler axis-aligned path gives the result.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(r.Rotation, 1e-05)) return CalculateUnrotatedRectAndPercentagePoints(corners, suppressUpdates, out points);
            // The shape turns about its centre, which is the rotation pivot.
            var pivot = new global::Geometry.Vector2D(r.Center.X, r.Center.Y);
            // At least 1, so a zero border still gives the rectangle a minimum side of 1 in
            // EnsureMinimumSize.
            var lineWidth = Math.Max(BorderWidth, 1);
            // Built from the negated kChT() value and aChq() of the sizing rectangle, so applying
            // it undoes the shape's rotation about the pivot.
            var aroundCenterInverseMatrix = global::Geometry.Vector2D.CreateRotation(pivot, -r.kChT(), r.aChq());

            //remove the rotation from the set of points and take the rect containing them
            var unrotatedPolyLines = qxug.jxuU.SWqf(corners
                .Select(ring => ring.Select(p => p.PmDp(v => aroundCenterInverseMatrix * v)).ToList())
                .ToList());
            // Measured in the unrotated frame, so this rectangle's sides line up with the shape's
            // own axes rather than the page.
            var containingRect = exQj.dxQC.sm6X(
                unrotatedPolyLines.SelectMany(poly => poly.Select(segment => segment.VCxa())),
                false);

            //rotate the corners of the containing rect back around the center by the 
            //rotation in this shape
            var rotateAround = global::Geometry.Vector2D.CreateRotation(pivot, r.kChT(), r.aChq());
            var rotatedBackTopLeft = rotateAround * containingRect.wChI();
            var rotatedBackBottomRight = rotateAround * containingRect.QChL();

            // The midpoint of the two rotated-back corners. Example: (0,0) and (10,4) give the
            // centre (5,2).
            var centerPoint = (rotatedBackTopLeft + rotatedBackBottomRight) / 2.0;

            //move the unrotated corner into position
            var translatedAroundCenterTopLeft = exQj.dxQC.umr9(rotatedBackTopLeft, centerPoint, -r.kChT(), r.aChq());

            // The containing rectangle's size is reused unchanged; only its corner is moved into
            // place.
            var unnormalizedUnrotatedRect =
                new gxqi.Qxqy(translatedAroundCenterTopLeft, containingRect.Size);

            var normalized = unnormalizedUnrotatedRect.lWMF(false);
            var minimumSized = EnsureMinimumSize(normalized, lineWidth);
            // When suppressUpdates is true, the fractions are measured against the normalized
            // rectangle. The method still returns minimumSized and still updates the extents.
            var fitRect = suppressUpdates ? normalized : minimumSized;

            // The fit rectangle's corners are rotated about its own centre. The two edge vectors
            // below are its rotated width and height directions.
            var rotateAroundFitRect = global::Geometry.Vector2D.CreateRotation(fitRect.Center, r.kChT(), r.aChq());
            var rotatedYetAgainTopLeft = rotateAroundFitRect * fitRect.wChI();
            var rotatedTopRight = rotateAroundFitRect * fitRect.dCh9();
            var rotatedBottomRight = rotateAroundFitRect * fitRect.QChL();
            var quoteUnquoteHorizontal = rotatedTopRight - rotatedYetAgainTopLeft;
            var quoteUnquoteVertical = rotatedBottomRight - rotatedTopRight;

            // Gets one output ring per input ring, in the same order and with the same length.
            points = new List<List<CxA6.lxAZ>>();

            foreach (var ring in corners)
            {
                var vectorPointsForRing = ring.Select(p => p.PmDp(v =>
                {
                    // Projects the offset onto each rotated edge and divides by that edge's
                    // squared length, giving a 0..1 fraction along it. Example: edge (10,0),
                    // offset (5,3) gives 50/100 = 0.5. The handles are mapped the same way as
                    // the point.
                    var offset = v - rotatedYetAgainTopLeft;
                    var horizontalLengthSquared = quoteUnquoteHorizontal.X * quoteUnquoteHorizontal.X + quoteUnquoteHorizontal.Y * quoteUnquoteHorizontal.Y;
                    var verticalLengthSquared = quoteUnquoteVertical.X * quoteUnquoteVertical.X + quoteUnquoteVertical.Y * quoteUnquoteVertical.Y;
                    var localX = global::Utilities.Numerics.NumericExtensions.IsZero(horizontalLengthSquared, 1e-05)
                        ? 0.5
                        : (offset.X * quoteUnquoteHorizontal.X + offset.Y * quoteUnquoteHorizontal.Y) / horizontalLengthSquared;
                    var localY = global::Utilities.Numerics.NumericExtensions.IsZero(verticalLengthSquared, 1e-05)
                        ? 0.5
                        : (offset.X * quoteUnquoteVertical.X + offset.Y * quoteUnquoteVertical.Y) / verticalLengthSquared;
                    return new global::Geometry.Vector2D(localX, localY);
                })).ToList();

                points.Add(vectorPointsForRing);
            }

            _CachedInternalSizingRect = null;

            // The extents compare the unnormalized unrotated rectangle with the minimum-sized fit
            // rectangle.
            UpdatePointExtents(unnormalizedUnrotatedRect, minimumSized);
            return minimumSized;
        }

        private gxqi.Qxqy CalculateUnrotatedRectAndPercentagePoints(List<List<CxA6.lxAZ>> corners, bool suppressUpdates,
            out List<List<CxA6.lxAZ>> points)
        {
            var lineWidth = Math.Max(BorderWidth, 1.0);
            var polyLines = qxug.jxuU.SWqf(corners);
            gxqi.Qxqy pointsRect, boundsRect;
            // With points but no polylines, a zero-size rectangle sits at the first point, and
            // EnsureMinimumSize then grows it. Example: a point at (10,10) with border 3 becomes x
            // = floor(10 − 1.5) = 8, giving the rectangle (8,8,3,3).
            if (!polyLines.Any() && corners.Any() && corners.First().Any())
            {
                pointsRect = new gxqi.Qxqy(corners[0][0].Mm7B, global::Quaratia.SizeD.Zero);
                boundsRect = pointsRect;
            }
            else
            {
                boundsRect = exQj.dxQC.sm6X(
                    polyLines.SelectMany(poly => poly.Select(segment => segment.VCxa())),
                    false);
                // boundsRect stays unnormalized for the extents; only pointsRect is normalized for
                // fitting.
                pointsRect = boundsRect.lWMF(false);
            }
            var minimumSized = EnsureMinimumSize(pointsRect, lineWidth);
            var scaledPointSizingRect = suppressUpdates ? pointsRect : minimumSized;
            // Every point is turned into a fraction of the chosen rectangle, ring by ring, keeping
            // the original ring structure.
            points = corners
                .Select(ring => ring
                    .Select(p => p.PmDp(v => GlobalPointToRectPercentageCoords(v, scaledPointSizingRect)))
                    .ToList())
                .ToList();
            UpdatePointExtents(boundsRect, minimumSized);
            return minimumSized;
        }

        private void UpdatePointExtents(gxqi.Qxqy pointsRect, gxqi.Qxqy fitRect)
        {
            // Both callers pass a rectangle that has been through EnsureMinimumSize with a minimum
            // of at least 1, so width and height here are never zero.
            var width = fitRect.Right - fitRect.Left;
            var height = fitRect.Bottom - fitRect.Top;
            pointsLeft = (pointsRect.Left - fitRect.Left) / width;
            pointsRight = (pointsRect.Right - fitRect.Left) / width;
            pointsTop = (pointsRect.Top - fitRect.Top) / height;
            pointsBottom = (pointsRect.Bottom - fitRect.Top) / height;
            // A span under 0.9 units counts as a line. Example: a point from (10,10) fitted into
            // (8,8,3,3) gives left = right = 2/3, a span of 0, so both flags are set.
            IsVerticalLine = (pointsRight - pointsLeft) * fitRect.Width <= 0.9;
            IsHorizontalLine = (pointsBottom - pointsTop) * fitRect.Height <= 0.9;
        }

        internal void CalculateSizingFlags(bool recalculateExtents = false)
        {
            // Does nothing when there are no points or when X0sU is set, and leaves the flags as
            // they were.
            if (!vectorPoints.Any() || X0sU)
                return;
            // Reads the shape field. Non-vector shapes get their flags from their kind alone and
            // never touch the extents.
            if (shape != Shape.Vector)
            {
                IsVerticalLine = shape == Shape.VerticalLine;
                IsHorizontalLine = shape == Shape.HorizontalLine;
                return;
            }
            if (global::Utilities.Numerics.NumericExtensions.IsNaN(pointsRight) | recalculateExtents)
            {
                // Measures the bounds of the stored fractional points. It runs when the extents
                // are still NaN or when the caller asks for a recount.
                var bounds = exQj.dxQC.sm6X(vectorPoints
                    .Select(ring => qxug.jxuU.IWq5(ring))
                    .Select(poly => exQj.dxQC.sm6X(poly.Select(segment => segment.VCxa()), false)), false);
                pointsLeft = bounds.Left;
                pointsRight = bounds.Right;
                pointsTop = bounds.Top;
                pointsBottom = bounds.Bottom;
            }
            var size = Size;
            // Fractional spans are scaled by the current Size. Example: a span of 0.01 on a width
            // of 50 is 0.5 units, at most 0.9, so the shape counts as a vertical line.
            IsVerticalLine = (pointsRight - pointsLeft) * size.Width <= 0.9;
            IsHorizontalLine = (pointsBottom - pointsTop) * size.Height <= 0.9;
        }

        /// <summary>
        /// Re-reads the shape after its style changed while keeping location and size: generated
        /// shapes rebuild their points from the new style, then the line flags are recomputed.
        /// </summary>
        public void InitializeNoDimension(bool recalculateExtents)
        {
            // Only shapes where Svac is false are regenerated; stored points are kept as they are.
            if (!G2e.a2K.Svac(Shape))
                SetVectorPoints(GenerateVectorPoints());
            CalculateSizingFlags(recalculateExtents);
        }

        private static gxqi.Qxqy EnsureMinimumSize(gxqi.Qxqy rect, double minimumSize)
        {
            var x = rect.X;
            var width = rect.Width;
            var y = rect.Y;
            var height = rect.Height;
            // Each axis is handled separately. A short side grows to the minimum around its centre
            // and the new edge is floored; a side already at the minimum keeps its position.
            // Example: x 10, width 0, minimum 3 gives x = floor(8.5) = 8.
            if (width < minimumSize)
            {
                x = Math.Floor(x + (width - minimumSize) / 2.0);
                width = minimumSize;
            }
            if (height < minimumSize)
            {
                y = Math.Floor(y + (height - minimumSize) / 2.0);
                height = minimumSize;
            }
            return new gxqi.Qxqy(x, y, width, height);
        }

        /// <summary>
        /// Adjusts a rectangle for crisp stroking. Line shapes gain one pixel on their long axis,
        /// and at right-angle rotations with mixed odd and even sizes the rectangle moves by half a
        /// pixel. (Build A's eAZd.PAZt.EASZ.)
        /// </summary>
        public static nxqb.IPointQuad InternalDisplaceSizingRectangle(double borderWidth, BoxModel boxModel, nxqb.IPointQuad rect, Quaratia.Platform.Shape shape)
        {
            gxqi.Qxqy displaced;
            // The branches are tested in order: default box model, then vertical line, then
            // horizontal line, then even border, then odd border. So a line shape never reaches
            // the border-width cases. A border that is neither even nor odd keeps the rectangle as
            // it is.
            if (boxModel == default(BoxModel))
                displaced = rect.RCh7();
            else if (shape == Quaratia.Platform.Shape.VerticalLine)
                displaced = new gxqi.Qxqy(rect.RCh7().Location, rect.Size + new global::Quaratia.SizeD(0, 1));
            else if (shape == Quaratia.Platform.Shape.HorizontalLine)
                displaced = new gxqi.Qxqy(rect.RCh7().Location, rect.Size + new global::Quaratia.SizeD(1, 0));
            else if (global::Utilities.Numerics.NumericExtensions.IsEven(borderWidth))
                displaced = new gxqi.Qxqy(rect.Location, rect.Size + 1d);
            else if (global::Utilities.Numerics.NumericExtensions.IsOdd(borderWidth))
                displaced = new gxqi.Qxqy(rect.Location + 0.5, rect.Size);
            else
                displaced = new gxqi.Qxqy(rect.Location, rect.Size);

            bool sideways = global::Utilities.Numerics.NumericExtensions.Is90Degrees(rect.Rotation) || global::Utilities.Numerics.NumericExtensions.Is270Degrees(rect.Rotation);
            bool evenWidth = global::Utilities.Numerics.NumericExtensions.IsEven(rect.Width);
            bool oddWidth = global::Utilities.Numerics.NumericExtensions.IsOdd(rect.Width);
            bool evenHeight = global::Utilities.Numerics.NumericExtensions.IsEven(rect.Height);
            bool oddHeight = global::Utilities.Numerics.NumericExtensions.IsOdd(rect.Height);
            // mixed is true when width and height differ in the even/odd classification, so one
            // side needs half-pixel alignment and the other does not.
            bool mixed = (evenWidth && oddHeight) || (oddWidth && evenHeight);
            var offset = global::Geometry.Vector2D.Zero;
            if (sideways)
            {
                // At 90° or 270°, line shapes are shifted when exactly one of Pre7 and mixed
                // holds. Other shapes are shifted only when mixed. Example: a non-Pre7 line sized
                // 10×5 gets (−0.5, 0.5).
                if (global::Quaratia.Platform.PlatformEnumExtensions.IsLine(shape))
                {
                    if ((boxModel == BoxModel.Pre7) ^ mixed)
                        offset = new global::Geometry.Vector2D(evenWidth ? -0.5 : 0.5, evenHeight ? -0.5 : 0.5);
                }
                else if (mixed)
                {
                    offset = new global::Geometry.Vector2D(evenWidth ? -0.5 : 0.5, evenHeight ? -0.5 : 0.5);
                }
            }
            // The offset is added on top of whichever displacement branch ran. The new quad
            // carries over the source rectangle's aChq() and kChT() values.
            return new SxqS.SxqM(displaced + offset, rect.aChq(), rect.kChT());
        }

        #endregion
    }
}
