/*
 * Carries one diagram object and one location together as event data; both are set once in the
 * constructor and only read afterwards.
 */
using System;
namespace mS1
{
	public class DiagramObjectEventArgs : EventArgs
	{
		private readonly YJv.oJ2 _diagramObject;
		private readonly global::Geometry.Vector2D _location;
		/// <summary>
		/// The diagram object is stored without a null check.
		/// </summary>
		public DiagramObjectEventArgs(YJv.oJ2 diagramObject, global::Geometry.Vector2D location)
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
		public global::Geometry.Vector2D Location
		{
			get
			{
				return _location;
			}
		}
	}
}
