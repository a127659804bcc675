/*
 * Event data holding a node array and a graph container; the array is never null, as the
 * constructor throws ArgumentNullException for it, while the container may be null.
 */
using System;

namespace Quaratia.Events
{
    public class SelectedNodesChangeRequestedEventArgs : EventArgs
    {
        private readonly AxGraphModel.AxGraphNode[] _selecteds;
        private readonly Quaratia.Canvas.AxGraphContainer _graphContainer;

        public SelectedNodesChangeRequestedEventArgs(AxGraphModel.AxGraphNode[] nodes, Quaratia.Canvas.AxGraphContainer graphContainer)
        {
            if (null == nodes)
                throw new ArgumentNullException("nodes");
            _selecteds = nodes;
            _graphContainer = graphContainer;
        }

        public AxGraphModel.AxGraphNode[] Selecteds { get { return _selecteds; } }
        public Quaratia.Canvas.AxGraphContainer GraphContainer { get { return _graphContainer; } }
    }
}
