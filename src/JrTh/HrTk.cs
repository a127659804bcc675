/*
 * Moves this control by dragging a handle: a mouse-down on the handle starts the drag and records
 * where it was grabbed, mouse moves reposition the control, and mouse-up ends it.
 */
namespace JrTh
{
	using System;
	using System.Windows.Forms;
	using Qw3;
	using nrpa;
	using lrpo;
	using drv9;
	using irxv;

	public class HrTk : qrTA.XrTg
	{
		private kwG dragHandle;

		private bool isDragging;

		private srxh lastMousePosition;

		private srxh grabOffset;

		public kwG hInP()
		{
			return this.dragHandle;
		}

		/// <summary>
		/// Moves the MouseDown subscription from the previous handle to the new one; value must not
		/// be null, since it is subscribed unconditionally.
		/// </summary>
		public void PInW(kwG value)
		{
			if (this.dragHandle != null)
			{
				this.dragHandle.MouseDown -= new EventHandler<K7T.C7v>(this.OnHandleMouseDown);
			}
			this.dragHandle = value;
			this.dragHandle.MouseDown += new EventHandler<K7T.C7v>(this.OnHandleMouseDown);
		}

		private void OnMouseUp(object sender, JrpZ e)
		{
			this.isDragging = false;
		}

		private void OnMouseMove(object sender, JrpZ e)
		{
			if (this.isDragging)
			{
				srxh srxh = YrvR.ToAxPoint(Control.MousePosition);
				if (lrVk.hrVA.snXx(srxh, this.lastMousePosition) > 1.0)
				{
					ContainerInfo.PYRL(false);
					this.lastMousePosition = srxh;
					// Subtracting the grab offset keeps the grabbed point under the cursor, e.g.
					// cursor (300,200) with offset (10,5) gives location (290,195).
					srxh = srxh - this.grabOffset;
					base.AxLocation = srxh;
				}
			}
		}

		private void OnHandleMouseDown(object sender, K7T.C7v e)
		{
			this.isDragging = true;
			this.grabOffset = e.Location;
			this.lastMousePosition = YrvR.ToAxPoint(Control.MousePosition);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.dragHandle != null)
				{
					this.dragHandle.MouseDown -= new EventHandler<K7T.C7v>(this.OnHandleMouseDown);
				}
				// Detaches the move and up handlers through dIn9.
				dIn9.cINt(new Qrp8(this.OnMouseMove));
				dIn9.sI0j(new Qrp8(this.OnMouseUp));
			}
			base.Dispose(disposing);
		}
	}
}
