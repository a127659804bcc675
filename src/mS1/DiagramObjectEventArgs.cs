/*
 * Event data that pairs a diagram object with a location. Both are fixed at construction and
 * exposed read-only, and neither is checked for null.
 */
using Quaratia.Models.Diagram;
using Quaratia.PmtGraph;
using System;
namespace mS1
{
	public class DiagramObjectEventArgs : EventArgs
	{
		private readonly IDiagramObject _diagramObject;
		private readonly PmtPoint _location;
		public DiagramObjectEventArgs(IDiagramObject diagramObject, PmtPoint location)
		{
			_diagramObject = diagramObject;
			_location = location;
		}
		public IDiagramObject DiagramObject
		{
			get
			{
				return _diagramObject;
			}
		}
		public PmtPoint Location
		{
			get
			{
				return _location;
			}
		}
	}
}
