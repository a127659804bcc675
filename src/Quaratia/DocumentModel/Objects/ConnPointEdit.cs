using System;
using System.Collections.Generic;
using MelsaVanLib.Edits;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Edits ConnectorPoints to maintain uniformity
    /// </summary>
    public class ConnPointEdit : Lhv.Hh2
    {
        /// <summary>
        /// The connectors attached at the edited points (null for none) have their states saved
        /// with the object's.
        /// </summary>
        public ConnPointEdit(YJv.oJ2 obj, IEnumerable<Connector> connectors) : base(new[] { obj })
        {
            if (connectors != null)
                yvy8(connectors);
        }

        /// <summary>
        /// Each state captures the object's connection points at creation so that applying it later
        /// normalizes that captured set.
        /// </summary>
        public override OcY.acF GetState(YJv.oJ2 diagramObject) => new ConnPointState(diagramObject);

        public class ConnPointState : ObjectState
        {
            readonly Dictionary<Guid, ConnectorPoint> ConnectorPoints;

            public ConnPointState(YJv.oJ2 diagramObject) : base(diagramObject)
            {
                // The points are captured when the state is built, not when it is applied.
                ConnectorPoints = Wgh.zgc.HT4V(diagramObject.ConnectorPoints, false);
            }

            public override void Apply()
            {
                // Snaps every point lying on an edge to that edge's midpoint.
                ConnectorPoint.MakeUniform(ConnectorPoints);
            }
        }
    }
}
