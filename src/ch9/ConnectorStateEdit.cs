using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace ch9
{
    /// <summary>
    /// Edit that keeps connector states alongside the states of the other edited objects
    /// </summary>
    public class ConnectorStateEdit : eh0.dht
    {
        /// <summary>
        /// Creates a new edit for the specified objects and connectors
        /// </summary>
        public ConnectorStateEdit(IEnumerable<YJv.oJ2> objects, Jr9.brh<Connector> connectors)
            : base(objects, false, null)
        {
            // The connectors are set after the base constructor so their states are kept with
            // those of the other objects.
            Lvy2 = connectors;
        }

        /// <summary>
        /// Gets the state of the GUI editors for the specified object
        /// </summary>
        /// <returns>The state</returns>
        public override OcY.acF GetState(YJv.oJ2 obj)
        {
            // Connectors get their own state so their endpoints are restored; all other objects
            // use the base state.
            Connector connector = obj as Connector;
            if (connector == null)
            {
                return base.GetState(obj);
            }
            return new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(connector);
        }
    }
}
