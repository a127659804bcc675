/*
 * Records each element's geometry just before a group of elements is moved, so later code can read
 * where things were. The constructor takes one pass over the elements and fills five lookup
 * tables: rectangle, sizing bounding box and rotation for every element, plus start and end points
 * for connectors. Getters read these tables, and the relative variants subtract the parent's
 * recorded position. Connectors get their own edit state type; every other element gets the
 * general one.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Doc;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Objects.ConnEdit;
using Quaratia.DocumentModel.Types;
using Quaratia.DocumentModel.Widgets;
using Rect = global::Geometry.Rect;

namespace Quaratia.DocumentModel.Edit
{
	public class ObjectsMoveEdit : ObjectsEdit
	{
		private readonly Dictionary<Element, Rect> _oldBounding;
		private readonly Dictionary<Element, Rect> _oldRect;
		private readonly Dictionary<Element, double> _oldRotation;
		private readonly Dictionary<Connector, PointF> _oldStartPoint;
		private readonly Dictionary<Connector, PointF> _oldEndPoint;

		public ObjectsMoveEdit(IEnumerable<Element> objs)
			: base(objs, false)
		{
			_oldRect = new Dictionary<Element, Rect>();
			_oldBounding = new Dictionary<Element, Rect>();
			_oldRotation = new Dictionary<Element, double>();
			_oldStartPoint = new Dictionary<Connector, PointF>();
			_oldEndPoint = new Dictionary<Connector, PointF>();
			// Each element gets one entry per table; a repeated element simply overwrites its own
			// entries.
			foreach (var obj in objs.Safe())
			{
				// Only connector ends not attached to an object are stored, so those are the only
				// ends whose points are recorded.
				if (obj is Connector)
				{
					var conn = (Connector) obj;
					if (conn.StartObj == null)
						_oldStartPoint[conn] = conn.StartPoint;
					if (conn.EndObj == null)
						_oldEndPoint[conn] = conn.EndPoint;
				}
				_oldRect[obj] = obj.Rect;
				_oldBounding[obj] = obj.SizingRect.BoundingRect;
				_oldRotation[obj] = obj.Rotation;
			}
		}

		public override IEnumerable<GObject> EditedOuterObjects =>
			EditedObjects.Select(obj => obj.GObject).UniqueObjects();

		public override EditState GetState(Element obj)
		{
			var conn = obj as Connector;
			if (conn != null)
				return new ConnState(conn);
			return new ElementState(obj);
		}

		public Rect GetRect(Element obj) => _oldRect[obj];

		public Rect GetBounding(Element obj) => _oldBounding[obj];

		public Rect GetRelativeRect(Element obj)
		{
			// The parent must be in the recorded set, or the lookup throws; for example a parent
			// at (10,10) and a child at (15,20) give (5,10) with the child's size.
			var oldRect = GetRect(obj.Parent);
			var rect = GetRect(obj);
			return new Rect(rect.Location - oldRect.Location, rect.Size);
		}

		public Rect GetRelativeBounding(Element obj)
		{
			var oldRect = GetBounding(obj.Parent);
			var rect = GetBounding(obj);
			return new Rect(rect.Location - oldRect.Location, rect.Size);
		}

		public double GetRotation(Element obj) => _oldRotation[obj];

		/// <summary>
		/// This throws for a connector whose start was attached to an object when the edit was
		/// built.
		/// </summary>
		public PointF GetStartPoint(Connector obj) => _oldStartPoint[obj];

		public PointF GetEndPoint(Connector obj) => _oldEndPoint[obj];
	}
}
