using System;
using System.Collections.Generic;
using Quaratia.App.Core;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    public partial class ConnEdit : ConnectorEdit
    {
        public Vector StartPoint
        {
            get { return ((ConnState)N1tf).fromPoint; }
        }
        public Vector EndPoint
        {
            get { return ((ConnState)N1tf).toPoint; }
        }

        public partial class ConnState : AxObjectEditState<Connector>, IDocObjectMemento, X1tj.t1tT
        {
            readonly ConnectorType connType;
            readonly List<ConnectorSegment> segments;
            internal readonly Vector fromPoint;
            internal readonly Vector toPoint;
            readonly Vector middlePoint;
            readonly AxObject fromObj;
            readonly AxObject toObj;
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

            public override void Apply()
            {
                // OIPr() runs before any field is restored; the type-changing constructor calls it
                // in the same place, ahead of its first assignment.
                p1tt.OIPr();
                p1tt.ConnType = connType;
                p1tt.Segments = segments;
                p1tt.AutoReflowInEditor = autoReflowInEditor;
                p1tt.StartPoint = fromPoint;
                p1tt.EndPoint = toPoint;
                p1tt.MiddlePoint = middlePoint;
                p1tt.StartObj = fromObj;
                p1tt.EndObj = toObj;
                p1tt.StartConnectorName = fromConnectorName;
                p1tt.EndConnectorName = toConnectorName;
                p1tt.StartPivot = startPivot;
                p1tt.EndPivot = endPivot;
                if (p1tt.YylR())
                {
                    // Only when YylR() holds is the connector passed, with true, to Connector.JyaT
                    // after the other fields are restored; the fields are assigned before the
                    // test.
                    Connector.JyaT(eVaz.mVap.nVDP(p1tt), true);
                }
            }

            public IDocObjectMemento QL5w()
            {
                // A new ConnState built from p1tt, so later edits to the connector do not change
                // it.
                var memento = new ConnState(p1tt);
                return memento;
            }
        }

        readonly Connector connector;
        readonly bool invalidateRenderCache;

        public ConnEdit(Connector conn, bool doInvalidateRenderCache = true)
            : base(conn)
        {
            connector = conn;
            invalidateRenderCache = doInvalidateRenderCache;
        }

        public ConnEdit(Connector conn, ConnectorType ct)
            :this(conn)
        {
            connector.OIPr();
            connector.ConnType = ct;
            // Changing the routing type calls HykC() on Intersections, then gyaH().
            connector.Intersections.HykC();
            connector.gyaH();
        }

        public override bool CL6z()
        {
            // HykC() is called on Intersections before the base CL6z().
            connector.Intersections.HykC();
            return base.CL6z();
        }

        public override X1tj.t1tT WLkz(IDocObject obj)
        {
            return new ConnState((Connector)obj);
        }

        /// <summary>
        /// With invalidateRenderCache false this yields nothing, so no object is reported for
        /// re-rendering.
        /// </summary>
        public override IEnumerable<AxObject> ELC1(bool enumerateReflowed = false)
        {
            if (invalidateRenderCache)
            {
                yield return B1t0;
            }
        }

        public static IEnumerable<Connector> yylB(IEnumerable<Connector> a, object b)
        {
            // Widens the target's bounds by 10 on each side, so connectors that only come close to
            // the object are matched as well as ones that overlap it.
            var paddedRect = Inflate(((AxObject)b).BoundingRect, 10);
            return a.v5nD(p => p.BoundingRect.gA5P(paddedRect));
        }

        static global::Geometry.Rect Inflate(global::Geometry.Rect rect, double n)
        {
            // Example: (5, 5, 20, 10) inflated by 10 becomes (-5, -5, 40, 30), since width and
            // height grow by twice the padding.
            return new global::Geometry.Rect(rect.X - n, rect.Y - n, rect.Width + 2 * n, rect.Height + 2 * n);
        }
    }
}
