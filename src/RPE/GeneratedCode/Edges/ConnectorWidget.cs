/*
 * Wraps a document-model Connector and reports its ends and path points. Widgets and points are
 * looked up again from the Connector at each call.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RPE.GeneratedCode.Edges
{
    public class ConnectorWidget : EgS.ogZ
    {
        internal ConnectorWidget(Quaratia.DocumentModel.Objects.Connector connector):base(connector)
        {

        }

        /// <summary>
        /// Finds the widget for the connector's start object by passing its bORZ result to
        /// Tgz().Nz. Returns null when the connector has no start object.
        /// </summary>
        public EgS.ogZ GetStartWidget()
        {
            var conn = this.f1D<Quaratia.DocumentModel.Objects.Connector>();
            if (conn.StartObj != null)
            {
                return Tgz().Nz(conn.StartObj.bORZ());
            }
            return null;
        }

        /// <summary>
        /// Converts the connector's StartPoint through aUq at each call.
        /// </summary>
        public bUM.aUA GetStartPoint()
        {
            return bUM.aUA.aUq(this.f1D<Quaratia.DocumentModel.Objects.Connector>().StartPoint);
        }

        /// <summary>
        /// Returns None no matter what the connector holds; GetEndConnectionPoint does the same.
        /// </summary>
        public Quaratia.Document.Widgets.RPShapeConnectionPoint GetStartConnectionPoint()
        {
            return Quaratia.Document.Widgets.RPShapeConnectionPoint.None;
        }

        /// <summary>
        /// Mirrors GetStartWidget for the end object and returns null when there is none.
        /// </summary>
        public EgS.ogZ GetEndWidget()
        {
            var conn = this.f1D<Quaratia.DocumentModel.Objects.Connector>();
            if (conn.EndObj != null)
            {
                return Tgz().Nz(conn.EndObj.bORZ());
            }
            return null;
        }

        public bUM.aUA GetEndPoint()
        {
            return bUM.aUA.aUq(this.f1D<Quaratia.DocumentModel.Objects.Connector>().EndPoint);
        }
        public Quaratia.Document.Widgets.RPShapeConnectionPoint GetEndConnectionPoint()
        {
            return Quaratia.Document.Widgets.RPShapeConnectionPoint.None;
        }

        /// <summary>
        /// Yields the points lazily, so the connector's xyax list is read again each time the
        /// sequence is enumerated.
        /// </summary>
        public IEnumerable<bUM.aUA> GetPoints()
        {
            var conn = this.f1D<Quaratia.DocumentModel.Objects.Connector>();
            foreach (var point in conn.xyax())
            {
                yield return bUM.aUA.aUq(point);
            }
        }
    }
}
