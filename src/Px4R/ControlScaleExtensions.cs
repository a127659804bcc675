/*
 * Extension helpers that cast any object to IPanelRenderer to get a DPI scale and to add parent
 * offsets up the parent chain.
 */
using vxqL = global::Geometry.Vector2D;
using gxqi;
using rxLf;

namespace Px4R
{
	public static class ControlScaleExtensions
	{
		public static float Scale(this object control)
		{
			if (control == null)
			{
				return 1f;
			}
			// A null control gives 1; otherwise, e.g. 144 DPI gives 1.5. A non-IPanelRenderer
			// object throws InvalidCastException.
			return ((IPanelRenderer)control).GetDpi() / 96f;
		}

		public static vxqL AbsoluteLocation(this object control)
		{
			IPanelRenderer element = (IPanelRenderer)control;
			Qxqy rect = element.Rect;
			vxqL result = rect.Location;
			// Recursion adds each ancestor's own rect location up to the topmost parent.
			if (element.GetParent() != null)
			{
				result += AbsoluteLocation(element.GetParent());
			}
			return result;
		}

		public static Qxqy AbsoluteRect(this object control)
		{
			IPanelRenderer element = (IPanelRenderer)control;
			Qxqy result = element.Rect;
			if (element.GetParent() != null)
			{
				// Shifts the control's own rect by its parent's summed location.
				result += AbsoluteLocation(element.GetParent());
			}
			return result;
		}
	}
}
