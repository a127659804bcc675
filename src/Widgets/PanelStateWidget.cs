/*
 * Diagram widget that tracks panel states through three members: a sequence of panel state ids, a
 * map from GUID to package, and a list of child objects. PanelStates exposes only the packages
 * held in the map.
 */
using System;
using System.Collections.Generic;
using ObjectModel;
using PackageModel;
using PanelModel;
using DiagramObjects;

namespace Widgets
{
    public class PanelStateWidget : DiagramObject, IPanelStateWidget, IDiagramObject
    {
        #region Metadata
        private readonly IEnumerable<Guid> panelStateIds;
        public IEnumerable<Guid> PanelStateIds
        {
            get { return panelStateIds; }
        }
        #endregion
        #region Child interactive widget methods
        private readonly Dictionary<Guid, IPackage> panelStates;
        #endregion
        #region All children
        private readonly List<IDiagramObject> children;
        #endregion

        #region Interactive widget methods
        public IEnumerable<IPackage> PanelStates
        {
            // Returns the dictionary's live Values view rather than a copy, so later changes to
            // the map show up in it, in the dictionary's own enumeration order.
            get { return panelStates.Values; }
        }
        #endregion

        public IEnumerable<IDiagramObject> SubObjects
        {
            set
            {
            }
        }
    }
}
