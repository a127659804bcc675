using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using PM6;
using vxqL = global::Geometry.Vector2D;

namespace nSg
{
	public partial class PSU
	{
		public override bool kCUC(RMZ editor, QvZ.Sv4 args, Ix7j.jx7C graphics)
		{
			if (!editor.IsEditable())
			{
				return false;
			}
			vxqL endPoint = ToModel(editor, args, graphics);
			// Releases within 10 model units of the start are clicks and add nothing; a connector
			// never starts and ends on the same connection point of the same object.
			if (isDragging && (endPoint - startPoint).Length() > 10.0
				&& (endObject == null || startObject == null || endObject != startObject || startPointName != endPointName))
			{
				Connector connector = new Connector(editor.Diagram.Vmsi(), Guid.NewGuid());
				connector.StartConnectorName = startPointName;
				connector.StartObj = startObject;
				connector.EndObj = endObject;
				connector.EndConnectorName = endPointName;
				connector.EndPoint = endPoint;
				// With a start connection point the start comes from the new connector; without
				// one it is the pressed point.
				vxqL start = startPointName != Guid.Empty ? connector.StartPoint : startPoint;
				connector.StartPoint = start;
				connector.StartPivot = start;
				if (connector.ConnType.IsSimpleCurve())
				{
					connector.InitiateMiddlePoint();
				}
				editor.qMYv(connector);
				// State is cleared before the connector is selected, so nothing from this drag is
				// still held by the tool then.
				ResetState();
				editor.SelectOnlyObject(connector, false, true);
			}
			// Every release ends the drag, whether or not a connector was added.
			isDragging = false;
			return true;
		}
	}
}
