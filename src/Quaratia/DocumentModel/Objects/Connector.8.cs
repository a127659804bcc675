/*
 * Turns the connector's segments into padded rectangles, one band per horizontal or vertical
 * segment, and yields bounds for the arrow heads at the first and last segment. Both methods are
 * lazy iterators over the shared segments list, so their results reflect that list when they are
 * enumerated.
 */
using Quaratia.Platform;
using System.Windows.Forms;
using System.Collections.Generic;
using Quaratia.Document;
using System.Linq;
using Wintellect.PowerCollections;
using System;
using Newtonsoft.Json;
using RectangleD = gxqi.Qxqy;


namespace Quaratia.DocumentModel.Objects
{
	public partial class Connector : RichTextObject
	{
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		private struct Group
		{
			public List<ConnectorSegment> segments;
		}

        #region Public methods

        /// <summary>
        /// generates a properly padded rect for both segment and endpoint.  
        /// </summary>
        public IEnumerable<RectangleD> GetSegmentRectangles(double padding)
		{
			// One-based, so the first segment has index 1 and the last has an index equal to the
			// count.
			int index = 1;
			var lastIndex = segments.Count;

			foreach (ConnectorSegment segment in segments)
			{
				if (G2e.a2K.Horizontal(segment.Orientation))
				{
					var x = Math.Min(segment.FromPoint.X, segment.ToPoint.X);

					var startsAtLeft = index == 1 && segment.ToPoint.X > segment.FromPoint.X;
					var endsAtLeft = index == lastIndex && segment.ToPoint.X <= segment.FromPoint.X;

					// End segments get no padding beyond the connector's own start or end point.
					// For example, with padding 5, a middle segment from x 10 to 40 spans 5 to 45,
					// while a first segment running rightward from 10 to 40 spans 10 to 45.
					if (!startsAtLeft && !endsAtLeft)
					{
						x -= padding;
					}

					var y = segment.FromPoint.Y - padding;

					var width = Math.Abs(segment.FromPoint.X - segment.ToPoint.X) + ((index == 1 || index == lastIndex) ? padding : 2 * padding);
					var height = padding * 2;

					yield return new RectangleD(x, y, width, height);
				}
				else if (G2e.a2K.Vertical(segment.Orientation))
				{
					var x = segment.FromPoint.X - padding;
					var y = Math.Min(segment.FromPoint.Y, segment.ToPoint.Y);

					var startsAtTop = index == 1 && segment.ToPoint.Y > segment.FromPoint.Y;
					var endsAtTop = index == lastIndex && segment.ToPoint.Y <= segment.FromPoint.Y;

					if (!startsAtTop && !endsAtTop)
					{
						y -= padding;
					}

					var width = padding * 2;
					var height = Math.Abs(segment.FromPoint.Y - segment.ToPoint.Y) + ((index == 1 || index == lastIndex) ? padding : 2 * padding);

					yield return new RectangleD(x, y, width, height);
				}

				// Also counted for segments that are neither horizontal nor vertical, even though
				// those yield no rectangle.
				++index;
			}
		}

		/// <summary>
        /// bounds of the arrow heads drawn at the first and last segment
        /// </summary>
		public IEnumerable<RectangleD> GetSegmentEndpoints()
		{
			// First and Last throw on an empty list once enumeration reaches them.
			var first = segments.First();
			var startArrow = LineEnds.fWDR;

			if (startArrow != ArrowStyle.None)
			{
				yield return TxAj.LxAC.wmDJ(first.FromPoint, first.ToPoint, startArrow, BorderWidth);
			}

			var last = segments.Last();
			var endArrow = LineEnds.fWDx;

			if (endArrow != ArrowStyle.None)
			{
				// The points are passed in the opposite order to the first segment's call.
				yield return TxAj.LxAC.wmDJ(last.ToPoint, last.FromPoint, endArrow, BorderWidth);
			}
		}

        #endregion
	}
}
