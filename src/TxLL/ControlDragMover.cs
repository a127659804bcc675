/*
 * Moves this element as the user drags its Target. A press on the target records the grab point
 * inside it and the pointer's screen position. While the button stays down, later moves place the
 * element so the grab point follows the pointer, and releasing clears the pressed flag.
 */
namespace TxLL
{
	public class ControlDragMover : VxLC.SxLT
	{
		private GnV.JnP target;

		private bool isMouseDown;

		private global::Geometry.Vector2D lastMousePosition;

		private global::Geometry.Vector2D mouseDownOffset;

		public GnV.JnP Target
		{
			get
			{
				return target;
			}
			set
			{
				// Detach from the previous target first, so a replaced control no longer starts
				// drags; a null value just clears it.
				if (target != null)
				{
					target.MouseDown -= new System.EventHandler<QvZ.Sv4>(OnTargetMouseDown);
				}
				target = value;
				if (target == null)
				{
					return;
				}
				target.MouseDown += new System.EventHandler<QvZ.Sv4>(OnTargetMouseDown);
			}
		}

		private void OnMouseUp(object sender, Gxyp.MouseEventWrapper e)
		{
			isMouseDown = false;
		}

		private void OnMouseMove(object sender, Gxyp.MouseEventWrapper e)
		{
			if (!isMouseDown)
			{
				return;
			}
			global::Geometry.Vector2D position = mxjo.VxjY.HBsW(System.Windows.Forms.Control.MousePosition);
			if (exQj.dxQC.xmrq(position, lastMousePosition) <= 1.0)
			{
				return;
			}
			ContainerInfo.osx6(false);
			lastMousePosition = position;
			// If the target was pressed at (10,5) and the pointer is now at (200,100), AxLocation
			// becomes (190,95).
			AxLocation = position - mouseDownOffset;
		}

		private void OnTargetMouseDown(object sender, QvZ.Sv4 e)
		{
			isMouseDown = true;
			mouseDownOffset = e.Location;
			lastMousePosition = mxjo.VxjY.HBsW(System.Windows.Forms.Control.MousePosition);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (target != null)
				{
					target.MouseDown -= new System.EventHandler<QvZ.Sv4>(OnTargetMouseDown);
				}
				iBBg.iBAN(new YxyU.oxyX(OnMouseMove));
				iBBg.tBAU(new YxyU.oxyX(OnMouseUp));
			}
			base.Dispose(disposing);
		}
	}
}
