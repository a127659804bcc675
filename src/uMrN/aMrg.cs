/*
 * Clears the path-segment lists, then calls lApV with whether the shape is a vertical line and
 * whether it has a border.
 */
using System.Collections.Generic;

namespace uMrN
{
	internal class aMrg : CA2X.YA2W
	{
		public aMrg()
		{
			dLvA.DLvO.MTTr();
		}

		public override void KFcY()
		{
			YAzB = new List<AAfl.ShapePath.PathSegment>();
			yAz3 = new List<List<AAfl.ShapePath.PathSegment>>();
			aAzE = new List<List<iA8Z.nA8X>>();
			bool isVertical = Type == Quaratia.Platform.Shape.VerticalLine;
			bool hasBorder;
			// A border counts only when HMd9 returns true and BorderWidth is nonzero within 1E-05,
			// so a width of 0.000001 gives false.
			if (AAzZ.HMd9())
			{
				hasBorder = !global::Utilities.Numerics.NumericExtensions.IsZero(BorderWidth, 1E-05);
			}
			else
			{
				hasBorder = false;
			}
			lApV(isVertical, hasBorder);
		}
	}
}
