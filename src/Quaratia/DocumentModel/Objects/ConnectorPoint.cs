/*
 * Holds one connector attachment point as a location relative to its object's unit box.
 * HighlightPosition finds which side of the box the point belongs to and turns that side by the
 * page rotation in quarter turns. MakeUniform is used when connector points are edited: it snaps
 * every edge point in a keyed set back to the middle of a side, chosen by its key.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Objects
{
    public class ConnectorPoint
    {
        public static readonly Guid North;
        public static readonly Guid West;
        public static readonly Guid East;
        public static readonly Guid South;

        public ConnectorPoint(UnitPoint unitRelativeLocation)
        {
            UnitRelativeLocation = unitRelativeLocation;
		}

		/// <summary>
		/// Converts the relative ConnectorPoints to the 4 cardinal directions.
		/// </summary>
		public Position HighlightPosition(YJv.oJ2 page)
		{
			var location = UnitRelativeLocation;
			Position startDirection;
			// The two diagonals split the unit square into four triangles: X > Y is the
			// upper-right half and 1 - X > Y is the upper-left half. For (0.5, 0) that gives
			// North; for (0.8, 0.3) the test 0.2 > 0.3 fails, so the result is East.
			if (location.X > location.Y)
				startDirection = 1 - location.X > location.Y ? Position.North : Position.East;
			else
				startDirection = 1 - location.X > location.Y ? Position.West : Position.South;

			var cardinalDirections = new List<Position> { startDirection };
			if (!cardinalDirections.Any())
				return Position.All;

			int numberQuadrants;
			if (XAMath.IsRotation0(page.Rotation))
				numberQuadrants = 0;
			else if (XAMath.IsRotation90(page.Rotation))
				numberQuadrants = 1;
			else if (XAMath.IsRotation180(page.Rotation))
				numberQuadrants = 2;
			else if (XAMath.IsRotation270(page.Rotation))
				numberQuadrants = 3;
			else
			{
				// A rotation that is not a whole quarter turn becomes a quadrant count. For -45:
				// -45 % 360 is -45, floor(-0.5) is -1, and the loop raises it to 3. For 135 the
				// count is 1.
				var rotation = page.Rotation % 360;
				numberQuadrants = (int)Math.Floor(rotation / 90);
				while (numberQuadrants < 0)
					numberQuadrants += 4;
				// Between quarter turns the point faces two sides, so the start direction is
				// joined by its RotatedTo(1) neighbour before both are turned.
				cardinalDirections.AddRange(cardinalDirections.Select(x => x.RotatedTo(1)).ToList());
			}

			// Each collected direction is turned by the quadrant count and OR-ed into one flag
			// value, starting from None.
			return cardinalDirections
				.Aggregate(Position.None, (current, cardinalDirection) => (current | cardinalDirection.RotatedTo(numberQuadrants)));
		}

        private UnitPoint unitRelativeLocation;
        public UnitPoint UnitRelativeLocation
        {
            get { return unitRelativeLocation; }
            set{
                unitRelativeLocation = value;
            }
        }

        /// <summary>
        /// ConnectorPoints are rotated with the ConnectorMaster.
        /// In order to predict where they'll be when rotating, it's useful to make them uniform.
        /// </summary>
        public static void MakeUniform(Dictionary<Guid, ConnectorPoint> connectorPoints)
        {
            // Only points on the unit box edge move; interior points keep their location. Any key
            // other than North, West or East falls to the last branch and goes to the bottom
            // middle.
            foreach(var index in connectorPoints.Keys.Where(index => connectorPoints[index].UnitRelativeLocation.IsOnEdge())){
                if (index.Equals(North)) {
                    connectorPoints[index].UnitRelativeLocation = new UnitPoint(.5, 0);
                } else if (index.Equals(West)) {
                    connectorPoints[index].UnitRelativeLocation = new UnitPoint(0, .5);
                } else if (index.Equals(East)) {
                    connectorPoints[index].UnitRelativeLocation = new UnitPoint(1, .5);
                } else {
                    connectorPoints[index].UnitRelativeLocation = new UnitPoint(.5, 1);
                }
            }
        }

    }
}
