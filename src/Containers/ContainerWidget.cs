/*
 * Diagram object that can hold child diagram objects and exposes them read-only through
 * SubObjects. It inherits its identity, naming and styling from DiagramObject.
 */
using System.Collections.Generic;
using ObjectModel;
using ContainerModel;
using Loading;
using DiagramObjects;

namespace Containers
{
    public class ContainerWidget : DiagramObject, IContainerWidget, IDiagramObject
    {
        public ContainerWidget(ILoader loader)
        {
        }

        private IEnumerable<IDiagramObject> subObjects;
        public IEnumerable<IDiagramObject> SubObjects
        {
            get { return subObjects; }
            private set { subObjects = value; }
        }
    }
}
