using System;
using System.Collections.Generic;
using System.Drawing;
using Quaratia.Data;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Reinforced.Typings.Attributes;
using static Quaratia.Platform.BoxModel;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    using RectD = gxqi.Qxqy;
    using SizeD = global::Quaratia.SizeD;
    public partial class Connector : RichTextObject
    {
        #region Fields

        private ConnectorType directConnType;

        private PointD directEndPoint;

        private Guid directStartConnName;

        private Guid directEndConnName;

        private bool directAutoReflowInEditor;

        private bool moving;

        private bool geometryDirty;

        private sPO.LPv<Connector, object> directInvalidatedConnectors;

        private YJv.oJ2 directStartObj;

        private YJv.oJ2 directEndObj;

        private ConnectorOverriddenMiddlePointD directOverriddenMiddlePointD;

        private bool isUpdating;

        private bool anchorsDetached;

        private RichTextPanel richTextPanel;

        public bool IsMarked;

        private List<ConnectorSegment> segments;

        private string cachedText;

        private Orientation startOrientation;

        private Orientation endOrientation;

        private PointD startOffset;

        private PointD endOffset;

        private readonly ConnectorIntersections connectorIntersections;

        private bool eyaD;

        private PointD Uyap;

        private PointD Qyaz;

        /// <summary>Reflow may run; Move lowers it for a batch that blocks reflow.</summary>
        private bool DyaS = true;

        /// <summary>Set while the old label area is invalidated (Ayl0).</summary>
        private bool jyaC;

        /// <summary>A note on how the segments were last built, sent along with the connector's points.</summary>
        private string Cya8;

        /// <summary>
        /// The upper limit of the middle point's projected fraction along the line; at or below it,
        /// and at or above 0.1, a manual middle point is kept.
        /// </summary>
        private const double AutoReflowInEditor_thresholdPercent = 0.9;

        #endregion

        #region Properties

        public override bool SnapToThis => false;

        public override MovementFreedom SizingFreedoms => MovementFreedom.None;

        public ConnectorType ConnType
        {
            get => directConnType;
            set
            {
                if (directConnType != value)
                {
                    directConnType = value;
                    // The chosen type also becomes the default for newly drawn connectors.
                    DvI.Yv1.ConnectorType = directConnType;
                    InvalidateArea();
                }
            }
        }

        public bool IsOrthogonal => directConnType.IsTurn();

        /// <summary>
        /// Set while the segments wait to be rebuilt; the document load rebuilds every connector
        /// that has it in one batch (BatchInitializeSegments) and then clears it.
        /// </summary>
        public bool MustInitializeSegments { get; set; }

        /// <summary>
        /// Only a connector that does not already reflow by itself in the editor is taken by a
        /// reflow command (build B's twin filters on !AutoReflowInEditor).
        /// </summary>
        public bool Reflowable => !AutoReflowInEditor;

        /// <summary>
        /// A simple curve: the reflow command places its middle point one connector at a time
        /// (ReflowFromBalsamiqControl) instead of routing it with the others (build B's twin tests
        /// the type for SimpleCurve in the same place).
        /// </summary>
        public bool IsFromBalsamiqControl => G2e.a2K.hvRc(ConnType);

        public bool Moving
        {
            get => moving;
            protected set => moving = value;
        }

        #endregion

        #region Constructors

        public Connector(gzw.qzn owners, Guid objId)
            : base(owners, objId)
        {
            VxDz.txDm.oWct5B();
            directEndPoint = PointD.Zero;
            directAutoReflowInEditor = true;
            geometryDirty = true;
            directInvalidatedConnectors = new sPO.LPv<Connector, object>();
            // The middle point starts unset and not overridden, so the first reflow places it by
            // default.
            directOverriddenMiddlePointD = new ConnectorOverriddenMiddlePointD(PointD.NaN, false);
            segments = new List<ConnectorSegment>();
            Initialized = false;

            InitializeCaption();

            connectorIntersections = new ConnectorIntersections(this);
        }

        #endregion

        public void Initialize(Connector sourceConnector, RectD pageRelativeBounds, PointD pageRelativeLocation, MovementFreedom freedoms, RectD containerBounds, Position containerPosition)
        {
            // Orthogonal segments are rebuilt from the source connector. Each segment end is
            // adapted as a 1x1 rectangle and rounded to whole units, and the segment keeps its
            // original direction.
            if (IsOrthogonal)
            {
                var adaptedSegments = new List<ConnectorSegment>();
                foreach (var seg in sourceConnector.Segments)
                {
                    var fromPoint = seg.FromPoint;
                    var toPoint = seg.ToPoint;
                    var unitSize = new SizeD(1d, 1d);

                    var adapted = IxEvaluator.ScaleRect(pageRelativeBounds, new RectD(fromPoint, unitSize), pageRelativeLocation, containerPosition, freedoms, out _, false);
                    var fromBounds = adapted.vWM2(0);

                    adapted = IxEvaluator.ScaleRect(pageRelativeBounds, new RectD(toPoint, unitSize), pageRelativeLocation, containerPosition, freedoms, out _, false);
                    var toBounds = adapted.vWM2(0);

                    adaptedSegments.Add(new ConnectorSegment(Vmsi(), fromBounds.Location, toBounds.Location));
                }

                Segments = adaptedSegments;
            }

            // The middle point is computed while the start and end points still hold their old
            // values.
            if (G2e.a2K.hvRc(ConnType))
            {
                if (AutoReflowInEditor)
                {
                    InitiateMiddlePoint();
                }
                else
                {
                    // Keeps a manual middle point at the same fractional position inside the new
                    // bounds. An axis with almost no extent falls back to the centre (0.5) to
                    // avoid dividing by a near-zero length.
                    var direction = EndPoint - StartPoint;
                    var middleOffset = MiddlePoint - StartPoint;
                    var xf = global::MathUtilities.MathExtensions.IsZero(direction.X, 1e-05) ? 0.5 : middleOffset.X / direction.X;
                    var yf = global::MathUtilities.MathExtensions.IsZero(direction.Y, 1e-05) ? 0.5 : middleOffset.Y / direction.Y;
                    MiddlePoint = containerBounds.Location + new PointD(containerBounds.Width * xf, containerBounds.Height * yf);
                }
            }

            // The end point is set before the start point. Setting the start point moves the
            // location and calls UpdateAnchors, so it comes last.
            EndPoint = containerBounds.QChL();
            StartPoint = containerBounds.Location;
        }

        /// <summary>
        /// Resizing with the selection: the points are scaled into the new bounds, as Initialize does.
        /// </summary>
        public void ConnectorOnResize(Connector sourceConnector, RectD pageRelativeBounds, PointD pageRelativeLocation, MovementFreedom freedoms, RectD containerBounds, Position containerPosition)
        {
            Initialize(sourceConnector, pageRelativeBounds, pageRelativeLocation, freedoms, containerBounds, containerPosition);
        }

        /// <summary>
        /// Scaling with the selection: the points are scaled into the new bounds, as Initialize does.
        /// </summary>
        public void ScalePoints(Connector sourceConnector, RectD pageRelativeBounds, PointD pageRelativeLocation, MovementFreedom freedoms, RectD containerBounds, Position containerPosition)
        {
            Initialize(sourceConnector, pageRelativeBounds, pageRelativeLocation, freedoms, containerBounds, containerPosition);
        }

        /// <summary>
        /// Runs before the points are scaled: the crossings with other connectors belong to the
        /// old route and are taken off, as before any other change of the route.
        /// </summary>
        public void PrepareResize()
        {
            Intersections.DetachFromOthers();
        }

        /// <inheritdoc cref="PrepareResize"/>
        public void ClearRoute()
        {
            PrepareResize();
        }

        /// <summary>The diagram that holds the connector (M0TD); the reflow grid is built on it.</summary>
        public pJE.tJh GetContainingDesign()
        {
            return M0TD();
        }

        /// <summary>
        /// Asks for a redraw of the given rectangles, as D0ht does; with none, the request goes out
        /// with an empty list.
        /// </summary>
        public void vgrD(params DrxM.prxs[] rects)
        {
            D0ht(Array.ConvertAll(rects, r => new RectD(r.X, r.Y, r.Width, r.Height)));
        }

        #region Overrides

        /// <inheritdoc />
        protected override bool AllowAdaptive => false;

        /// <inheritdoc />
        protected override bool AllowAdaptiveLocation => false;

        public override void Dispose()
        {
            base.Dispose();
            EndObj = null;
            StartObj = null;
        }

        /// <inheritdoc />
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            Rylf();
            InvalidateArea();
            geometryDirty = true;
        }

        #endregion

        #region AutoReflow

        /// <summary>
        /// Gets or sets whether the middle point is placed automatically.
        /// </summary>
        public bool AutoReflowInEditor
        {
            get => directAutoReflowInEditor;
            set
            {
                if (AutoReflowInEditor != value)
                {
                    directAutoReflowInEditor = value;
                    InvalidateArea();
                }
            }
        }

        public void MoveToStartPoint()
        {
            q0h3(StartPoint, false, true);
        }

        public void InitiateMiddlePoint()
        {
            if (AutoReflowInEditor)
            {
                MiddlePoint = cylQ(StartPoint, EndPoint, StartObj, EndObj);
                return;
            }

            // When auto reflow is off, a manually placed middle point is kept unless it was never
            // set.
            var middlePoint = MiddlePoint;
            if (middlePoint.HasNaN())
            {
                MiddlePoint = cylQ(StartPoint, EndPoint, StartObj, EndObj);
                return;
            }

            var direction = EndPoint - StartPoint;
            // Projects the middle point onto the start-to-end line as a fraction of its length.
            // Example: start (0,0), end (100,0), middle (50,30) gives 0.5. A zero-length connector
            // divides by zero here.
            var val = (MiddlePoint - StartPoint) * direction / direction.LengthSquared();
            // A middle point projecting outside 0.1 to 0.9 of the line turns automatic placement
            // back on. The point is still stored as overridden on the next line either way.
            if (val < 0.1 || val > AutoReflowInEditor_thresholdPercent)
            {
                AutoReflowInEditor = true;
            }

            SetOverriddenMiddlePoint(MiddlePoint);
        }

        /// <summary>
        /// The reflow command's pass for simple curves (IsFromBalsamiqControl): the middle point is
        /// placed again, as build B's twin does for the same connectors.
        /// </summary>
        public void ReflowFromBalsamiqControl()
        {
            InitiateMiddlePoint();
        }

        #endregion

        #region Start

        public PointD StartPoint
        {
            get
            {
                // When the anchors are detached, the start is the connector's own location, even
                // if a shape is attached.
                if (anchorsDetached)
                {
                    return Location;
                }

                // A missing shape, an empty anchor id, or an anchor the shape no longer has all
                // fall back to the connector's own location.
                if (StartObj == null || directStartConnName == Guid.Empty)
                {
                    return Location;
                }

                var point = StartObj.GetConnectorPoint(directStartConnName);
                if (point == null)
                {
                    return Location;
                }

                // The anchor is resolved from the shape's unit-relative position and rounded away
                // from zero. That way the start follows the shape as it moves or resizes.
                var result = StartObj.ToAbsolute(point.UnitRelativeLocation);
                return result.Round(0, MidpointRounding.AwayFromZero);
            }
            set
            {
                // The start point is stored as the connector's location rather than in a separate
                // field.
                q0h3(value, false, true);
                UpdateAnchors();
                geometryDirty = true;
            }
        }

        public sPO.LPv<Connector, object> InvalidatedConnectors
        {
            get => directInvalidatedConnectors;
            set => directInvalidatedConnectors = value;
        }

        public bool HasValidStartConnectorPoint
        {
            get
            {
                if (StartObj == null)
                {
                    return false;
                }

                if (directStartConnName == Guid.Empty)
                {
                    return false;
                }

                if (StartObj.GetConnectorPoint(directStartConnName) == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        ///     Gets or sets the starting object.
        /// </summary>
        public YJv.oJ2 StartObj
        {
            get => directStartObj;
            set
            {
                // Handlers come off the old shape before the field is replaced, so that shape no
                // longer notifies this connector.
                if (directStartObj != null)
                {
                    DetachHandlers(directStartObj);
                }

                directStartObj = value;

                if (directStartObj != null)
                {
                    // The connector is moved to its new start anchor before handlers are attached,
                    // so the first notifications already see the new location.
                    MoveToStartPoint();
                    AttachHandlers(directStartObj);
                }
            }
        }

        /// <summary>
        ///     Add event handlers to the passed-in <see cref="YJv.oJ2" /> for efficiently dealing with
        ///     connected object resize.
        /// </summary>
        /// <param name="object">The <see cref="YJv.oJ2" /></param>
        private void AttachHandlers(YJv.oJ2 @object)
        {
            @object.DataChanged += kylW;
            @object.Resized += kylW;
            @object.ConnectorPointsChanged += kylW;
            @object.VisibleChanged += kylW;
        }

        private void DetachHandlers(YJv.oJ2 @object)
        {
            @object.DataChanged -= kylW;
            @object.Resized -= kylW;
            @object.ConnectorPointsChanged -= kylW;
            @object.VisibleChanged -= kylW;
        }

        public Guid StartConnectorName
        {
            get => directStartConnName;
            set
            {
                directStartConnName = value;
                // Changing the start anchor moves the connector to the newly resolved start point
                // at once.
                MoveToStartPoint();
            }
        }

        #endregion

        #region End

        /// <summary>
        ///     Gets or sets the end point.
        /// </summary>
        public PointD EndPoint
        {
            get
            {
                if (anchorsDetached)
                {
                    return directEndPoint;
                }

                // When there is no usable end anchor, the stored end point is used; it was rounded
                // when it was set.
                if (EndObj == null || directEndConnName == Guid.Empty)
                {
                    return directEndPoint;
                }

                var point = EndObj.GetConnectorPoint(directEndConnName);
                if (point == null)
                {
                    return directEndPoint;
                }

                var result = EndObj.ToAbsolute(point.UnitRelativeLocation);
                return result.Round(0, MidpointRounding.AwayFromZero);
            }
            set
            {
                // The value is compared after rounding, so a change below half a unit does not
                // recompute segments or invalidate. The geometry is still marked dirty afterwards.
                if (directEndPoint != value.Round(0, MidpointRounding.AwayFromZero))
                {
                    directEndPoint = value.Round(0, MidpointRounding.AwayFromZero);
                    Rylf();
                    InvalidateArea();
                }

                geometryDirty = true;
            }
        }

        public bool HasValidEndConnectorPoint
        {
            get
            {
                if (EndObj == null)
                {
                    return false;
                }

                if (directEndConnName == Guid.Empty)
                {
                    return false;
                }

                if (EndObj.GetConnectorPoint(directEndConnName) != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        ///     Gets or sets the ending object.
        /// </summary>
        public YJv.oJ2 EndObj
        {
            get => directEndObj;
            set
            {
                if (directEndObj != null)
                {
                    DetachHandlers(directEndObj);
                }

                directEndObj = value;

                // Unlike StartObj, assigning the end shape does not move anything. EndPoint is
                // resolved from the shape each time it is read.
                if (directEndObj != null)
                {
                    AttachHandlers(directEndObj);
                }
            }
        }

        public Guid EndConnectorName
        {
            get => directEndConnName;
            // Setting the end anchor id does not move or invalidate the connector, unlike
            // StartConnectorName.
            set => directEndConnName = value;
        }

        #endregion

        #region Middle

        /// <summary>
        ///     Gets or sets the middle point of the connector.
        /// </summary>
        public PointD MiddlePoint
        {
            get => directOverriddenMiddlePointD.Point;

            set
            {
                // An unset point clears the override without computing control points or bounds.
                if (value.HasNaN())
                {
                    directOverriddenMiddlePointD = new ConnectorOverriddenMiddlePointD(value, false);
                }
                else
                {
                    SetOverriddenMiddlePoint(value);
                }

                geometryDirty = true;
            }
        }

        private void SetOverriddenMiddlePoint(PointD middlePoint)
        {
            // The old bounds are invalidated before the control points change, and the bounds are
            // updated after the new override is stored.
            u0hF(true, true);
            GetControlPoints(StartPoint, EndPoint, middlePoint, out var firstControlPoint, out var secondControlPoint);
            directOverriddenMiddlePointD = new ConnectorOverriddenMiddlePointD(middlePoint, firstControlPoint, secondControlPoint, true);
            UpdateRect();
        }

        public static void GetControlPoints(PointD startPoint, PointD endPoint, PointD middlePoint, out PointD firstControlPoint, out PointD secondControlPoint)
        {
            // The quadratic control point Q is chosen so the curve passes through middlePoint at t
            // = 0.5: B(0.5) = (start + 2Q + end) / 4, so Q = (4M - start - end) / 2. Example:
            // start (0,0), end (100,0), middle (50,20) gives Q = (50,40).
            var quadraticControlPoint = (middlePoint * 4d - startPoint - endPoint) * 0.5;

            // Degree elevation turns the quadratic into the two cubic control points used for
            // drawing; the curve's shape stays the same.
            LxAn.xxAf.mmnM(startPoint, quadraticControlPoint, endPoint, out firstControlPoint, out secondControlPoint);
        }

        /// <summary>The connector tool's preview curve: the same handles as GetControlPoints.</summary>
        public static void GetCubicBezierHandlesFromMiddleControlPoint(PointD startPoint, PointD endPoint, PointD middlePoint, out PointD firstHandle, out PointD secondHandle)
        {
            GetControlPoints(startPoint, endPoint, middlePoint, out firstHandle, out secondHandle);
        }

        #endregion
    }
}
