/*
 * Measures one query point against a fixed segment: which side it lies on, its distance to the
 * segment and to the full line, and its projection. Results are cached per query point and
 * recomputed only after Point changes.
 */
namespace Geometry.Lines
{
    using dAPE = global::Quaratia.Geometry.Vector2D;

    public class Segment
    {
        private dAPE point;
        private readonly dAPE startPoint;
        private readonly dAPE endPoint;
        private dAPE projection;
        private double parameter, distanceToSegment, distanceToLine;
        private dAPE direction, relativePoint;
        private double dotProduct, crossProduct;
        private int side;

        public dAPE Point
        {
            get { return point; }
            set
            {
                // Setting the same point keeps cached results; a new point resets the NaN markers
                // that GetSide and Calculate test, and distanceToLine is always rewritten together
                // with parameter.
                if (value.Equals(point)) return;

                parameter = distanceToSegment = dotProduct = crossProduct = double.NaN;

                point = value;
                // All calculations work relative to the start, so the start acts as origin and the
                // end as direction.
                relativePoint = point - GetStart();
            }
        }

        public dAPE GetStart()
        {
            return startPoint;
        }

        public dAPE GetEnd()
        {
            return endPoint;
        }

        public int GetSide()
        {
            if (!double.IsNaN(crossProduct)) return side;

            // side is 1 or -1 by the sign of direction ^ relativePoint, and 0 when its magnitude
            // is within 1e-05.
            crossProduct = direction ^ relativePoint;

            if (global::Utilities.Numerics.NumericExtensions.IsZero(crossProduct, 1e-05)) side = 0;
            else side = crossProduct > 0 ? 1 : -1;

            return side;
        }


        /// <summary>
        /// parameter is the projection's position along the segment, 0 at the start and 1 at the
        /// end. Example: start (0,0), end (2,0), point (3,1) gives parameter 1.5, projection (3,0),
        /// nearest point the end (2,0), distance 1 to the line and about 1.414 to the segment.
        /// </summary>
        private void Calculate()
        {
            if (!double.IsNaN(parameter)) return;

            dAPE nearest;

            dotProduct = direction * relativePoint;

            // When the ends coincide within 1e-05 there is no direction, so projection and nearest
            // point both fall back to the start.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(direction.ManhattanLength(), 1e-05))
            {
                parameter = dotProduct / direction.LengthSquared();
                projection = direction * parameter;

                if (parameter > 1) nearest = direction;
                else if (parameter < 0) nearest = dAPE.Zero;
                else nearest = projection;
            }
            else
            {
                nearest = dAPE.Zero;
                projection = nearest;
            }

            // Вычисление смещения от текущей точки до точки пересечения
            distanceToLine = (relativePoint - projection).Length();

            // Вычисление расстояния от текущей точки до ближайшей точки отрезка
            distanceToSegment = (relativePoint - nearest).Length();
        }



        public double GetDistanceToSegment()
        {
            Calculate();

            return distanceToSegment;
        }

        public double GetDistanceToLine()
        {
            Calculate();

            return distanceToLine;
        }

        public dAPE GetProjection()
        {
            Calculate();

            // projection is stored relative to the start, so the start is added back to give an
            // absolute point.
            return GetStart() + projection;
        }

        public double GetParameter()
        {
            Calculate();

            return parameter;
        }



        /// <summary>
        /// Every cache starts as NaN so the first query computes; direction is fixed here because
        /// both end points are readonly.
        /// </summary>
        public Segment(dAPE start, dAPE end)
        {
            point = dAPE.NaN;
            startPoint = start;
            endPoint = end;


            parameter = double.NaN;
            distanceToSegment = double.NaN;
            distanceToLine = double.NaN;
            dotProduct = double.NaN;
            crossProduct = double.NaN;

            direction = GetEnd() - GetStart();
        }

    }
}
