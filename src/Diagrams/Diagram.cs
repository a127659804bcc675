/*
 * Diagram whose source id is read from a loader during construction and cannot change afterwards.
 * It holds a replaceable sequence of diagram objects that starts as the shared empty array.
 */
using System;
using System.Collections.Generic;
using ObjectModel;
using DiagramModel;
using Loading;
using DiagramObjects;

namespace Diagrams
{
    public class Diagram : DiagramBase
    {
        private readonly Guid sourceId;
        private IEnumerable<IDiagramObject> diagramObjects = DiagramObject.EmptyObjects;

        public Guid SourceId
        {
            get { return sourceId; }
        }

        public Diagram(ILoader loader)
        {
            // Consumes one GUID from the loader during construction and stores it in a readonly
            // field, so SourceId stays fixed for the object's lifetime.
            sourceId = loader.ReadGuid();
        }

        public IEnumerable<IDiagramObject> DiagramObjects
        {
            get
            {
                return diagramObjects;
            }
            set
            {
                diagramObjects = value;
            }
        }
    }
}
