/*
 * Snapshots and restores a connector's routing so that edits to it can be undone. ConnEdit wraps
 * one Connector, and GetState records it as a ConnState. That state's Apply writes every recorded
 * field back onto the target. The type-changing constructor alters the connector as soon as the
 * edit is built, and BeforeCommit detaches its intersections before the base commit logic runs.
 * The static yylB filters connectors against a bounding box that is padded by 10 units on every
 * side.
 */
using System;
using System.Collections.Generic;
using MelsaVanLib.Edits;
using Quaratia.Platform;
using Vector = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class ConnEdit : ObjectEditBase
    {
        /// <summary>
        /// Reads from OriginalState, so it gives the start point as recorded in the snapshot, not
        /// the connector's current value.
        /// </summary>
        public Vector StartPoint
        {
            get { return ((ConnState)OriginalState).fromPoint; }
        }
        public Vector EndPoint
        {
            get { return ((ConnState)OriginalState).toPoint; }
        }

        public partial class ConnState : TargetState<Connector>
        {
            /// <summary>
            /// Each field is set once in the constructor from the matching Connector property and
            /// is written back by Apply.
            /// </summary>
            readonly ConnectorType connType;
            readonly List<ConnectorSegment> segments;
            internal readonly Vector fromPoint;
            internal readonly Vector toPoint;
            readonly Vector middlePoint;
            readonly YJv.oJ2 fromObj;
            readonly YJv.oJ2 toObj;
            readonly Guid fromConnectorName, toConnectorName;
            readonly Vector startPivot, endPivot;
            readonly bool autoReflowInEditor;

            /// <summary>Records the connector's routing as it is now; the segment list is copied.</summary>
            public ConnState(Connector conn)
                : base(conn)
            {
                connType = conn.ConnType;
                segments = new List<ConnectorSegment>(conn.Segments);
                autoReflowInEditor = conn.AutoReflowInEditor;
                fromPoint = conn.StartPoint;
                toPoint = conn.EndPoint;
                middlePoint = conn.MiddlePoint;
                fromObj = conn.StartObj;
                toObj = conn.EndObj;
                fromConnectorName = conn.StartConnectorName;
                toConnectorName = conn.EndConnectorName;
                startPivot = conn.StartPivot;
                endPivot = conn.EndPivot;
            }

            /// <summary>
            /// Restores the fields in a fixed order: type and segments first, then points, then end
            /// objects, connector names and pivots.
            /// </summary>
            public override void Apply()
            {
                // InvalidateArea() runs before any field is restored; the type-changing constructor calls it
                // in the same place, ahead of its first assignment.
                Target.InvalidateArea();
                Target.ConnType = connType;
                Target.Segments = segments;
                Target.AutoReflowInEditor = autoReflowInEditor;
                Target.StartPoint = fromPoint;
                Target.EndPoint = toPoint;
                Target.MiddlePoint = middlePoint;
                Target.StartObj = fromObj;
                Target.EndObj = toObj;
                Target.StartConnectorName = fromConnectorName;
                Target.EndConnectorName = toConnectorName;
                Target.StartPivot = startPivot;
                Target.EndPivot = endPivot;
                if (Target.CheckValidity())
                {
                    // Only when CheckValidity() holds is the connector passed, with true, to Connector.BatchInitializeSegments
                    // after the other fields are restored; the fields are assigned before the
                    // test.
                    Connector.BatchInitializeSegments(Wgh.zgc.WTqS(Target), true);
                }
            }
        }

        readonly Connector connector;
        /// <summary>
        /// Used only by GetObjectsToSelect. When it is false, that method yields nothing.
        /// </summary>
        readonly bool invalidateRenderCache;

        public ConnEdit(Connector conn, bool doInvalidateRenderCache = true)
            : base(conn)
        {
            connector = conn;
            invalidateRenderCache = doInvalidateRenderCache;
        }

        /// <summary>
        /// Chains to the first constructor, so invalidateRenderCache is true here. The connector is
        /// changed right away, not when the edit is later applied.
        /// </summary>
        public ConnEdit(Connector conn, ConnectorType ct)
            :this(conn)
        {
            connector.InvalidateArea();
            connector.ConnType = ct;
            // Changing the routing type calls DetachFromOthers() on Intersections, then InitializeSegments().
            connector.Intersections.DetachFromOthers();
            connector.InitializeSegments();
        }

        public override bool BeforeCommit()
        {
            // DetachFromOthers() is called on Intersections before the base BeforeCommit().
            connector.Intersections.DetachFromOthers();
            return base.BeforeCommit();
        }

        /// <summary>
        /// A non-Connector argument fails the cast with an InvalidCastException.
        /// </summary>
        public override OcY.acF GetState(pxsC.gxsT obj)
        {
            return new ConnState((Connector)obj);
        }

        /// <summary>
        /// Yields either TargetObject alone or no objects at all, depending only on
        /// invalidateRenderCache.
        /// </summary>
        public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool enumerateReflowed = false)
        {
            if (invalidateRenderCache)
            {
                yield return TargetObject;
            }
        }

        /// <summary>
        /// b is cast to YJv.oJ2, so any other type throws. Each connector in a is tested by
        /// comparing its BoundingRect through RWMn against b's bounding rect grown by 10.
        /// </summary>
        public static IEnumerable<Connector> yylB(IEnumerable<Connector> a, object b)
        {
            var paddedRect = Inflate(((YJv.oJ2)b).BoundingRect, 10);
            return Wgh.zgc.bTuF(a, p => p.BoundingRect.RWMn(paddedRect));
        }

        /// <summary>
        /// Grows the rectangle by n on every side, keeping it centred. For example, (0, 0, 4, 4)
        /// with n = 10 becomes (-10, -10, 24, 24).
        /// </summary>
        static gxqi.Qxqy Inflate(gxqi.Qxqy rect, double n)
        {
            return new gxqi.Qxqy(rect.X - n, rect.Y - n, rect.Width + 2 * n, rect.Height + 2 * n);
        }
    }
}
