/*
 * Holds a shape's location, size and adaptive-view flag, and can be built as a copy of another
 * instance.
 */
using Lraj;

namespace xDv
{
	public class MDh
	{
		public irxv.srxh Location { get; set; }

		public xrnm.wrnp Size { get; set; }

		public bool IgnoreOnAdapativeView { get; set; }

		public MDh()
		{
			eraw.uYtZJ6();
		}

		public MDh(MDh originalShape)
		{
			eraw.uYtZJ6();
			Location = originalShape.Location;
			Size = originalShape.Size;
			IgnoreOnAdapativeView = originalShape.IgnoreOnAdapativeView;
		}
	}
}
