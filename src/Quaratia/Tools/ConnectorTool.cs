/*
 * Lets the user draw a new connector by pressing, dragging and releasing the left mouse button in
 * an editor view, with a dashed preview while dragging. Mouse down resets the tool's state and
 * records a snapped start point, mouse move builds preview points from the start and the current
 * or hovered connection point, Draw paints them, and mouse up adds a connector to the active
 * container and selects it. The start, end and hover objects and their point names are public
 * properties shared with a connection target tracker overlay, which is attached on Activate and
 * detached on Deactivate. _isDragging gates both building and drawing the preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.Tools
{
    public class ConnectorTool : EditorTool
    {
        /// <summary>
        /// Shared by every instance; created once in the static constructor and exposed through the
        /// static cursor properties.
        /// </summary>
        private static readonly ToolCursor _primaryCursor;
        private static readonly ToolCursor _secondaryCursor;

        /// <summary>
        /// Overlay created with this tool and the editor; its origin is added to every connector
        /// point location this tool computes.
        /// </summary>
        private readonly ConnectionTargetTracker _targetTracker;
        private bool _isDragging;
        /// <summary>
        /// Preview path points in model coordinates; null until the first move of a drag and again
        /// after ResetState.
        /// </summary>
        private List<PointD> _previewPoints;
        private PointD _startPoint;
        private PointD _currentPoint;
        private PointD _endPoint;

        static ConnectorTool()
        {
            _primaryCursor = new ToolCursor("");
            _secondaryCursor = new ToolCursor("");
        }

        internal ConnectorTool(EditorView editor) : base(editor)
        {
            _targetTracker = new ConnectionTargetTracker(editor, this);
        }

        public static ToolCursor PrimaryCursor
        {
            get { return _primaryCursor; }
        }

        public static ToolCursor SecondaryCursor
        {
            get { return _secondaryCursor; }
        }

        public override ToolCursor Cursor
        {
            get { return PrimaryCursor; }
        }

        public override bool TracksHover
        {
            get { return true; }
        }

        public Connector EditedConnector { get; set; }

        public Guid EditedPointName { get; set; }

        public ConnectableWidget StartObject { get; set; }

        public Guid StartPointName { get; set; }

        public ConnectableWidget EndObject { get; set; }

        public Guid EndPointName { get; set; }

        public ConnectableWidget HoverObject { get; set; }

        public Guid HoverPointName { get; set; }

        public override void Activate(EditorView editor)
        {
            // The tracker is pointed at the editor and reset before it is added as an overlay and
            // shown; Deactivate undoes these steps in reverse order.
            _targetTracker.Editor = editor;
            _targetTracker.Reset();
            editor.AddOverlay(_targetTracker);
            _targetTracker.Show();
        }

        public override void Deactivate(EditorView editor, EditorTool nextTool)
        {
            _targetTracker.Hide();
            _targetTracker.Clear();
            _targetTracker.Editor = null;
            editor.RemoveOverlay(_targetTracker);
        }

        public override bool OnEscape(EditorView editor)
        {
            // With nothing selected, Escape leaves the tool; otherwise the base handling applies.
            if (editor.SelectionCount() == 0)
            {
                ExitTool();
                return true;
            }
            return base.OnEscape(editor);
        }

        public override bool HandlesButton(AxMouseButtons button, bool shift = false, bool control = false, bool alt = false)
        {
            // Delegates to the select tool of the tool set, so this tool accepts the same mouse
            // buttons as that tool.
            return GetToolSet().SelectTool.HandlesButton(button, shift, control, false);
        }

        /// <summary>
        /// Starts a drag from a given model point without a mouse press; the start object and its
        /// point name are kept, and only the end is cleared.
        /// </summary>
        public void BeginAt(PointD start)
        {
            _startPoint = start;
            _isDragging = true;
            EndPointName = Guid.Empty;
            EndObject = null;
        }

        public override bool OnMouseDown(EditorView editor, MouseInput e, ViewContext view)
        {
            if (!editor.CanEdit())
                return false;
            if (e.GetButton() != AxMouseButtons.Left)
                return false;

            // Clears all targets and any earlier preview before the new start point is taken, so
            // nothing from a previous drag carries over.
            ResetState();
            // Converted to model coordinates and then snapped, the same way as the move and
            // release points, so all three stay comparable.
            _startPoint = Geometry.ToModel(e.Location, view);
            if (editor.IsSnapEnabled())
                _startPoint = _startPoint + editor.GetSnapOffset(_startPoint, view);

            if (EditedConnector == null)
                _isDragging = true;

            HoverObject = null;
            HoverPointName = Guid.Empty;
            EndPointName = Guid.Empty;
            EndObject = null;
            return true;
        }

        private PointD GetConnectorPointLocation(ConnectableWidget widget, Guid pointName)
        {
            // Looks up the point by its Guid name, turns its unit-relative location into absolute
            // coordinates on the widget, then adds the tracker's origin.
            ConnectorPoint connectorPoint = widget.ConnectorPoints[pointName];
            return widget.ToAbsolute(connectorPoint.UnitRelativeLocation) + _targetTracker.GetOrigin();
        }

        public override bool OnMouseMove(EditorView editor, MouseInput e, ViewContext view)
        {
            if (!editor.CanEdit())
                return false;

            _currentPoint = Geometry.ToModel(e.Location, view);
            if (editor.IsSnapEnabled())
                _currentPoint = _currentPoint + editor.GetSnapOffset(_currentPoint, view);

            // Without a drag in progress, only the base class's hover handling runs.
            if (!_isDragging)
                return base.OnMouseMove(editor, e, view);

            PointD from = _startPoint;
            Position fromDirection = Position.None;
            // When a start object is set, the route begins at its connector point and leaves in
            // that point's direction; otherwise it begins at the pressed point with no direction.
            if (StartObject != null)
            {
                ConnectorPoint startConnectorPoint = StartObject.ConnectorPoints[StartPointName];
                from = GetConnectorPointLocation(StartObject, StartPointName);
                fromDirection = startConnectorPoint.Direction(StartObject.SizingRect);
            }

            PointD to = _currentPoint;
            Position toDirection = Position.None;
            // The hovered point becomes the target unless it is the exact point the connector
            // starts from; another point on the same widget still counts.
            if (HoverObject != null && (HoverObject != StartObject || HoverPointName != StartPointName))
            {
                ConnectorPoint hoverConnectorPoint = HoverObject.ConnectorPoints[HoverPointName];
                to = GetConnectorPointLocation(HoverObject, HoverPointName);
                toDirection = hoverConnectorPoint.Direction(HoverObject.SizingRect);
            }

            ConnectorGrid.Query query = new ConnectorGrid.Query();
            query.PointFrom = from;
            query.DirFrom = fromDirection;
            query.PointTo = to;
            query.DirTo = toDirection;
            query.ConnId = Guid.Empty;
            query.ObjFrom = StartObject;
            query.ObjTo = HoverObject;

            // Straight lines and curves both keep just the two end points here, and curves get
            // their shape in Draw. All other types are routed around the obstacles of the editor's
            // routing grid.
            if (ConnectorTypes.Line(ConnectorDefaults.ConnectorType))
            {
                _previewPoints = new List<PointD> { from, to };
            }
            else if (ConnectorTypes.IsCurve(ConnectorDefaults.ConnectorType))
            {
                _previewPoints = new List<PointD> { from, to };
            }
            else
            {
                RoutingGrid grid = editor.GetRoutingGrid();
                _previewPoints = ConnectorGrid.GetConnectorPoints(grid, query, grid.GetObstacles()).ToList();
            }

            // Requests a redraw so that Draw shows the new preview.
            editor.Invalidate();
            return base.OnMouseMove(editor, e, view);
        }

        public override bool OnMouseUp(EditorView editor, MouseInput e, ViewContext view)
        {
            if (!editor.CanEdit())
                return false;

            _endPoint = Geometry.ToModel(e.Location, view);
            if (editor.IsSnapEnabled())
                _endPoint = _endPoint + editor.GetSnapOffset(_endPoint, view);

            // A connector is made only for a drag longer than 10 model units that does not start
            // and end on the same point of the same object. For example, a start at (0,0) and a
            // release at (6,8) are exactly 10 apart, so nothing is created.
            if (_isDragging && Geometry.Distance(_startPoint, _endPoint) > 10d
                && (EndObject == null || StartObject == null || EndObject != StartObject || StartPointName != EndPointName))
            {
                Connector connector = new Connector(editor.Diagram.GetActiveContainer());
                connector.StartConnectorName = StartPointName;
                connector.StartObj = StartObject;
                connector.EndObj = EndObject;
                connector.EndConnectorName = EndPointName;
                // The release point is stored as the end point even when an end object is set.
                connector.EndPoint = _endPoint;

                // With a named start point, the connector's own StartPoint is kept after StartObj
                // and StartConnectorName are assigned; otherwise the pressed model point is used.
                // The chosen point also becomes the start pivot.
                PointD start = StartPointName != Guid.Empty ? connector.StartPoint : _startPoint;
                connector.StartPoint = start;
                connector.StartPivot = start;

                // Curved connectors need a middle point before they are added.
                if (ConnectorTypes.IsCurve(connector.ConnType))
                    connector.InitiateMiddlePoint();

                editor.AddWidget(connector);
                // Clears the targets before selecting, so the next drag starts fresh.
                ResetState();
                editor.Select(connector, false, true);
            }

            // Runs whether or not a connector was made, so the drag ends in every case.
            _isDragging = false;
            return true;
        }

        private void ResetState()
        {
            EditedConnector = null;
            EditedPointName = Guid.Empty;
            StartPointName = Guid.Empty;
            StartObject = null;
            EndPointName = Guid.Empty;
            EndObject = null;
            HoverPointName = Guid.Empty;
            HoverObject = null;
            _isDragging = false;
            _previewPoints = null;
        }

        public override void Draw(EditorView editor, ViewContext view)
        {
            // Nothing is drawn outside a drag or before the first mouse move has built preview
            // points.
            if (!_isDragging)
                return;
            if (_previewPoints == null)
                return;

            StyleSheet styleSheet = editor.Diagram.GetDocument().StyleSheet;
            StyleChain styles = styleSheet.GetStyleChain(styleSheet.FindStyle("", true));
            // The default connector style is placed at the head of the style chain before the
            // border color is read from it.
            styles.Insert(0, ConnectorDefaults.ConnectorStyle);
            ArgbColor color = styles.BorderFill.Color;
            // An alpha of 180 makes the dashed preview partly transparent.
            color.A = 180;

            StrokePen pen = new StrokePen(color, 1d);
            pen.SetDashStyle(AxDashStyle.Dash);

            if (ConnectorTypes.Line(ConnectorDefaults.ConnectorType))
            {
                view.DrawLine(pen, _previewPoints[0], _previewPoints[1]);
                return;
            }

            if (ConnectorTypes.IsCurve(ConnectorDefaults.ConnectorType))
            {
                // The curve's middle point is derived from both end points and the start and hover
                // objects, then turned into the two cubic Bezier handles between the end points.
                PointD middle = Connector.AutoreflowSimpleCurveMiddlePoint(_previewPoints[0], _previewPoints[1], StartObject, HoverObject);
                Connector.GetCubicBezierHandlesFromMiddleControlPoint(_previewPoints[0], _previewPoints[1], middle, out PointD firstHandle, out PointD secondHandle);

                Length? cornerRadius = null;
                PathShape path = new PathShape(cornerRadius, BoxModel.BorderBox);
                path.SetStrokeWidth(new Length(1d));
                path.BoxModel = BoxModel.Pre7;
                path.AddBezier(new PointD[] { _previewPoints[0], firstHandle, secondHandle, _previewPoints[1] }, true);
                view.DrawPath(pen, path);
                return;
            }

            // Routed points pass through PathShape.NormalizePoints, and the result replaces the
            // stored list, so later draws reuse it.
            _previewPoints = PathShape.NormalizePoints(_previewPoints.ToArray(), 1d).ToList();
            view.DrawPolyline(pen, _previewPoints.Select(point => point).ToArray());
        }
    }
}
