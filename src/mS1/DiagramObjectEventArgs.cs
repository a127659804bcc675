using Quaratia.Models.Diagram;
using Quaratia.PmtGraph;
using System;
namespace mS1
{
	/// <summary>
	/// Event data naming a diagram object and a location, both fixed at construction.
	/// </summary>
	public class DiagramObjectEventArgs : EventArgs
	{
		private readonly YJv.oJ2 _diagramObject;
		private readonly PmtPoint _location;
		public DiagramObjectEventArgs(YJv.oJ2 diagramObject, PmtPoint location)
		{
			_diagramObject = diagramObject;
			_location = location;
		}
		public YJv.oJ2 DiagramObject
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
