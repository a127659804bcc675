/*
 * Provides the interactive handles that a shape editor shows for reshaping vector paths and for
 * editing connectors. Resize moves a path point while dragging: it snaps to the shape's own path
 * when near it, and otherwise uses the snapper created on the first drag. ControlPoint owns one
 * connector's handles: two endpoint handles, a center handle and a growing pool of segment handles
 * that it refreshes whenever the connector reports a point change. Every connector handle derives
 * from TransparentBase, which ties it to the owning ControlPoint and its Connector. After any
 * handle refreshes, the ControlPoint updates its whole set, so all handles stay in sync.
 */
using Theme = global::Quaratia.RP.Core.Theme;
namespace lMo 
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using global::MelsaVanLib.Edits;
    using bxT8;
    using cSr;
    using UxuM = global::Quaratia.SizeD;
    using EY8;
    using exQj;
    using fM3;
    using G2e;
    using gxqi;
    using Ix7j;
    using jSk;
    using norratra;
    using mMF;
    using OSi;
    using S2p;
    using tMk;
    using vxqL = global::Geometry.Vector2D;
    using YJv;

    public partial class ShapeEditor : Editor
    {  
        public partial class Resize : IWidget
        {
            public override void Drag(double dx, double dy, Point position, IRenderEngine context)
            {
                if (IsFirstDrag())
                {
                    // The snapper is created only on the first drag of a gesture and reused for
                    // every later move. Moved clears it, so the next gesture builds a fresh one
                    // against the current shape and document.
                    DragContext.Snapper = new ShapeSnapper(Shape(), DragContext.Document());
                }
                // Subtracting the grab offset turns the cursor position into the point's own
                // position, so the point does not jump to the cursor when the grab was off-center.
                position = position - GrabOffset();

                VectorShape vectorShape = Shape() as VectorShape;
                double offsetX = 0;
                double offsetY = 0;
                bool onPath = false;
                Point target = Point.Undefined;
                if (vectorShape != null)
                {
                    // ClosestPath returns a point relative to the shape, or Undefined when nothing
                    // is found. Adding Location converts it to the same coordinates as position.
                    target = vectorShape.ClosestPath(position, Editor.GetRotationMatrix());
                    if (!target.IsUndefined())
                    {
                        target = target + vectorShape.Location;
                        // Path snapping takes precedence and applies only within 5 units. For
                        // example, position (100,100) and a path point at (103,101) give offsets
                        // of 3 and 1. In this branch dx and dy are not added.
                        if (DrawingUtil.IsNear(position, target, 5))
                        {
                            offsetX = target.X - position.X;
                            offsetY = target.Y - position.Y;
                            onPath = true;
                        }
                    }
                }

                if (!onPath)
                {
                    // If the point is not near the path, the snapper's correction is applied
                    // instead. The drag deltas are added to it, and the target is the position
                    // shifted by that correction.
                    UnitSize snap = DragContext.Snapper.SnapOffset(position, Shape().Location, context, false);
                    offsetX = snap.Width + dx;
                    offsetY = snap.Height + dy;
                    target = position + snap;
                }

                Shape().MovePathPoint(DragContext.Document(), target, Id);
                // MovePathPoint runs before MakeConsistent, so the edit is brought back to a
                // consistent state after every single move, not just at the end of the gesture.
                Edit.MakeConsistent();
                base.Drag(offsetX, offsetY, position);
            }

            public override void Moved(double dx, double dy)
            {
                Refresh(true);
                DragContext.Snapper = null;
                base.Moved(dx, dy);
            }

            public void ModifyPath(Direction direction, bool large)
            {
                // DirectionVectors maps a direction to a unit step. A large nudge scales it to 10,
                // so Direction with large=true moves all points by ten times the step.
                Point delta = Point.DirectionVectors[direction];
                if (large)
                {
                    delta = delta * 10;
                }
                // The point move is wrapped in a change batch so it is recorded as one change. The
                // finally block closes the batch even if MovePoints throws; when BeginChange
                // returns null there is nothing to close.
                IDisposable batch = BeginChange(true);
                try
                {
                    Shape().MovePoints(DragContext.Document(), delta);
                }
                finally
                {
                    if ((object)batch == null)
                    {
                    }
                    else
                    {
                        batch.Dispose();
                    }
                }
            }

            public void AdjustMirroring()
            {
                IDisposable batch = BeginChange(true);
                try
                {
                    Shape().FlipVectorShapePath(DragContext.Document());
                }
                finally
                {
                    if ((object)batch == null)
                    {
                    }
                    else
                    {
                        batch.Dispose();
                    }
                }
                // The reflow runs only after the batch has been disposed, so it sits outside the
                // recorded change.
                Shape().ReflowPath(false, null);
            }

            public override void Render(IRenderEngine graphics)
            {
                Rectangle rect = TransformRelative(graphics);

                // The IDisposable returned by KeepID is disposed in the finally block, so it is
                // released even if drawing throws.
                IDisposable t = DrawingUtil.KeepID(graphics, default(Point)); try
                {
                    // In connector-point editing mode the standard widget is drawn. Otherwise a
                    // custom handle is drawn inside the rectangle.
                    if (EditorModes.EditConnectorPoints(Host()))
                    {
                        DrawingUtil.RenderWidget(graphics, rect, false, Selected);
                    }
                    else
                    {
                        // The accent outline uses the rectangle reduced by 4 and is drawn only
                        // when vy6Z is set. The two handle lines use a further reduction of 2 and
                        // are drawn along its top and bottom edges.
                        Rectangle render = rect - 4;
                        if (vy6Z)
                        {
                            graphics.DrawLockedSize(Theme.Current().AccentPen().WithWidth(2), render + UnitSize.One);
                        }
                        render = render - 2;
                        graphics.DrawLine(Theme.Current().HandlePen().WithWidth(1), render.LeftTop(), render.RightTop());
                        graphics.DrawLine(Theme.Current().HandlePen().WithWidth(1), render.LeftBottom(), render.RightBottom());
                    }
                }
                finally { if (t != null) { t.Dispose(); } }
            }
        }

        /// <summary>
        /// Manages the handles for one connector. Children() holds every handle, while the private
        /// children list tracks only the segment handles so they can be matched to the connector's
        /// segments by index.
        /// </summary>
        public class ControlPoint : PointManipulator
        {
            internal readonly Connector Target;
            readonly List<TransparentSegment> children = new List<TransparentSegment>();

            public ControlPoint(Connector connector, ShapeEditor editor)
               : base(connector, editor)
            {
                Target = connector;
                // There are two TransparentStart handles: true selects the start point and false
                // the end point. Each reads its position from the Connector.
                Children().Add(new TransparentStart(this, true));
                Children().Add(new TransparentStart(this, false));
                Children().Add(new TransparentCenter(this));
                // Subscribing here keeps the handles following the connector when its points
                // change from elsewhere. Clear removes the subscription, so Clear must run when
                // the ControlPoint is discarded.
                Target.AddPointChanged(PointChaneHandler);
                Update();
            }

            public void UpdateSegmentList()
            {
                Update();
            }

            void PointChaneHandler(object sender, EventArgs<object> e)
            {
                Update();
            }

            /// <summary>
            /// A segment handle is added to both lists so that it is rendered as a child and also
            /// reused by index in UpdateLayout.
            /// </summary>
            void AddSegment(TransparentSegment segment)
            {
                Children().Add(segment);
                children.Add(segment);
            }

            public override void Clear()
            {
                base.Clear();
                Target.RemovePointChanged(PointChaneHandler);
            }

            public override void UpdateLayout()
            {
                // When segments are hidden, every pooled segment handle is made invisible. No
                // handles are removed, so they can be reused later.
                if (AreSegmentsHidden())
                {
                    foreach (TransparentSegment transparentSegment in this.children)
                    {
                        transparentSegment.Visible = false;
                    }
                    return;
                }

                List<TransparentSegment> handles = children.ToList();
                List<ConnectorSegment> segments = Target.Segments.ToList();
                // The pool only grows. With 3 handles and 5 segments, 2 new handles are created.
                // With 5 handles and 2 segments, handles 2 to 4 get a null segment from
                // ElementAtOrDefault, and CanShow then hides them.
                int num = Math.Max(handles.Count, segments.Count);

                for (int k = 0; k < num; k++)
                {
                    TransparentSegment segment = handles.ElementAtOrDefault(k);
                    if (segment == null)
                    {
                        segment = new TransparentSegment(this);
                        AddSegment(segment);
                    }
                    segment.Update(segments.ElementAtOrDefault(k));
                }
            }
        }

        /// <summary>
        /// Common base for connector handles. Each one starts out invisible and selectable, and
        /// edits its owner's Connector through a ConnEdit session.
        /// </summary>
        public abstract class TransparentBase : SymbolPart
        {
            protected readonly ControlPoint _cp;
            readonly Connector _cr;

            public Connector Connector
            {
                get
                {
                    return _cr;
                }
            }

            protected TransparentBase(ControlPoint owner) : base(owner)
            {
                _cp = owner;
                _cr = _cp.Target;
                SetSelectable(true);

                Visible = false;
            }

            public Quaratia.DocumentModel.Objects.ConnEdit Edit
            {
                get
                {
                    // Edit gives the connector state captured when the edit session started, not
                    // the live Connector. It throws an InvalidCastException if the session's
                    // Original is not a ConnEdit.
                    return (Quaratia.DocumentModel.Objects.ConnEdit)EditSession().Original;
                }
            }

            public override ObjectEdit CreateEdit()
            {
                return new ConnEdit(Connector, true);
            }

            internal override void Refresh(bool full = true)
            {
                base.Refresh(full);
                // Refreshing any single handle also updates the owning ControlPoint, so sibling
                // handles are re-laid out as well.
                _cp.Update();
            }
        }

        public class TransparentStart : TransparentBase
        {
            readonly bool _isStart;
            ConnectorGrid _grid;

            public TransparentStart(ControlPoint owner, bool isStart)
                : base(owner)
            {
                SetMovementFreedom(MovementFreedom.All);
                _isStart = isStart;
                SetCursor(EditorCursors.Move());
            }

            Point HandlePoint
            {
                get
                {
                    if (_isStart)
                    {
                        return Connector.StartPoint;
                    }
                    return Connector.EndPoint;
                }
            }

            public override bool CanDrag
            {
                get
                {
                    return true;
                }
            }

            protected override ScalingMode Scaling
            {
                get
                {
                    return ScalingMode.FixedSize | ScalingMode.FixedCenter;
                }
            }

            public override int Priority
            {
                get
                {
                    // Endpoint handles report priority 3, above the 2 of segment handles.
                    return 3;
                }
            }

            protected override void UpdateLayout()
            {
                // The handle is a size-8 square centered on the start or end point, whichever
                // _isStart selects.
                SetBounds(SquareAround(HandlePoint, 8));
            }

            public override void Drag(double dx, double dy, Point position)
            {
                if (IsFirstDrag() && Connector.IsOrthogonal)
                {
                    // For orthogonal connectors, a routing grid is built once from the route at
                    // the start of the drag. It is reused on each move and cleared in Moved.
                    _grid = new ConnectorGrid(Connector.GetRoute(), default(Point));
                }

                // The new point is the edit session's original start or end point, offset by dx
                // and dy.
                Point point = _isStart ? Edit.StartPoint : Edit.EndPoint;
                point.X = point.X + dx;
                point.Y = point.Y + dy;
                // Obstacles are cleared before the connector is rerouted below.
                Connector.SetObstacles(Array.Empty<Rectangle>());

                DiagramObject container;
                Guid anchorGuid;
                // This looks for a connector point within 16 units of the new point. An empty
                // anchorGuid means none was found, and container is then not used.
                Editor.CurrentPage().DiagramObjects.FindConnectorPoint(point, 16, out container, out anchorGuid);

                if (_isStart)
                {
                    if (anchorGuid != Guid.Empty)
                    {
                        // When an anchor is found, the end snaps to the anchor's absolute location
                        // and records the object and anchor id. Otherwise the end is detached and
                        // follows the raw point.
                        Connector.StartPoint = container.ToAbsolute(container.ConnectorPoints[anchorGuid].UnitRelativeLocation);
                        Connector.StartObj = container;
                        Connector.StartConnectorName = anchorGuid;
                    }
                    else
                    {
                        Connector.StartObj = null;
                        Connector.StartPoint = point;
                    }
                }
                else
                {
                    if (anchorGuid != Guid.Empty)
                    {
                        Connector.EndPoint = container.ToAbsolute(container.ConnectorPoints[anchorGuid].UnitRelativeLocation);
                        Connector.EndObj = container;
                        Connector.EndConnectorName = anchorGuid;
                    }
                    else
                    {
                        Connector.EndObj = null;
                        Connector.EndPoint = point;
                    }
                }

                if (Connector.IsOrthogonal)
                {
                    // An orthogonal connector first tries to keep its current route. It falls back
                    // to a single reflow on the grid made at drag start only when that attempt
                    // fails.
                    if (!Connector.TryWithoutReflow(false))
                    {
                        Connector.SingleReflow(_grid);
                    }
                }
                else if (Connector.ConnType == ConnectorType.SimpleCurve)
                {
                    // A simple curve has its middle point recomputed from the moved end. Other
                    // connector types get no extra adjustment.
                    Connector.InitiateMiddlePoint();
                }

                base.Drag(dx, dy, position);
            }

            public override void Moved(double dx, double dy)
            {
                Refresh(true);
                _grid = null;
                base.Moved(dx, dy);
            }

            public override void Render(IRenderEngine graphics)
            {
                Rectangle rect = TransformRelative(graphics);
                bool connected;
                // A locked connector always draws its endpoint as connected. Otherwise the drawing
                // shows whether this particular end has a valid connector point.
                if (Connector.IsLocked)
                {
                    connected = true;
                }
                else if (_isStart)
                {
                    connected = Connector.HasValidStartConnectorPoint;
                }
                else
                {
                    connected = Connector.HasValidEndConnectorPoint;
                }
                DrawingUtil.RenderEndpoint(graphics, rect, connected, false, false);
            }
        }

        public partial class TransparentSegment : TransparentBase
        {
            ConnectorSegment _segment;
            Point _grabPoint;

            public ConnectorSegment Segment
            {
                get
                {
                    return _segment;
                }
                private set
                {
                    _segment = value;
                }
            }

            public override bool CanShow
            {
                get
                {
                    // A segment handle is shown only when all of these hold: the base allows it, a
                    // segment is assigned, the connector is orthogonal, the segment is longer than
                    // 10 units, and the handle is not collapsed.
                    if (!base.CanShow)
                    {
                        return false;
                    }
                    if (Segment == null)
                    {
                        return false;
                    }
                    if (!Connector.IsOrthogonal)
                    {
                        return false;
                    }
                    if (!(Segment.Length > 10))
                    {
                        return false;
                    }
                    return !IsCollapsed();
                }
            }

            public void Update(ConnectorSegment segment)
            {
                // Assigning the segment, which may be null, and then calling Update re-lays out
                // the handle. ControlPoint.UpdateLayout calls this once per pooled handle.
                Segment = segment;
                Update();
            }

            protected override void UpdateLayout()
            {
                if (Segment != null)
                {
                    // The handle is a size-6 square at the segment's midpoint. For example, a
                    // segment from (0,0) to (40,0) centers it at (20,0). A null segment leaves the
                    // previous bounds unchanged.
                    SetBounds(SquareAround(DrawingUtil.Interpolate(Segment.FromPoint, Segment.ToPoint, 0.5), 6));
                }
            }

            public override int Priority
            {
                get
                {
                    return 2;
                }
            }

            public override bool CanDrag
            {
                get
                {
                    return true;
                }
            }

            protected override ScalingMode Scaling
            {
                get
                {
                    return ScalingMode.FixedSize | ScalingMode.FixedCenter;
                }
            }

            public override bool PrepareCursor()
            {
                if (Segment != null)
                {
                    // A horizontal segment gets the vertical-resize cursor and a vertical segment
                    // the horizontal-resize one. Any other orientation keeps the current cursor.
                    if (Orientations.Horizontal(Segment.Orientation))
                    {
                        SetCursor(ImageTable.VerticalResize());
                    }
                    else if (Orientations.Vertical(Segment.Orientation))
                    {
                        SetCursor(ImageTable.HorizontalResize());
                    }
                }
                return base.PrepareCursor();
            }
        }
    }

}
