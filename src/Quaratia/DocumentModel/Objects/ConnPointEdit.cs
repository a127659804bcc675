/*
 * Captures a diagram object's connector points as a state and, when applied, moves the ones on the
 * shape's edge onto side midpoints through ConnectorPoint.MakeUniform.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Edits ConnectorPoints to maintain uniformity
    /// </summary>
    public class ConnPointEdit : MasterEdit
    {
        public override StateLog StateLog(DiagramObject diagramObject) => new ConnPointState(diagramObject);

        public class ConnPointState : MasterState<DiagramObject>
        {
            readonly Dictionary<Guid, ConnectorPoint> ConnectorPoints;

            public ConnPointState(DiagramObject diagramObject) : base(diagramObject)
            {
                // The dictionary is built once here, so Apply works on the points present when
                // this state was created.
                ConnectorPoints = diagramObject.ConnectorPoints.ToDictionary(false);
            }

            public override void Apply()
            {
                ConnectorPoint.MakeUniform(ConnectorPoints);
            }
        }
    }
}
