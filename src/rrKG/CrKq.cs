using irxv;

namespace rrKG
{
    /// <summary>
    /// A segment from start to end that measures one query Point against it; the results are
    /// computed lazily and kept until Point changes.
    /// </summary>
    public class CrKq
    {
        private readonly srxh start;
        private readonly srxh direction;
        private srxh point = srxh.TcjZ;
        private srxh offset;
        private srxh projection;
        private double parameter = double.NaN;
        private double lineDistance, segmentDistance;

        public CrKq(srxh start, srxh end)
        {
            this.start = start;
            direction = end - start;
        }

        public srxh Point
        {
            get { return point; }
            set
            {
                if (value.Equals(point)) return;
                point = value;
                offset = point - start;
                parameter = double.NaN;
            }
        }

        /// <summary>
        /// A zero-length segment (Manhattan length within 1E-05, as build A's Segment and build
        /// C's LineSegment test it) projects to the start; parameter stays NaN then, so it is
        /// recomputed on every call.
        /// </summary>
        private void Compute()
        {
            if (!double.IsNaN(parameter)) return;
            srxh closest;
            if (global::MathUtilities.MathExtensions.IsClose(direction.Kcj3(), 0d, 1E-05))
            {
                closest = srxh.BcjK;
                projection = closest;
            }
            else
            {
                // Parameters outside 0 to 1 are clamped to the nearer end for the segment
                // distance only; the line distance uses the unclamped projection.
                parameter = direction * offset / direction.Vcji();
                projection = direction * parameter;
                closest = parameter > 1 ? direction : parameter < 0 ? srxh.BcjK : projection;
            }
            lineDistance = (offset - projection).VcjF();
            segmentDistance = (offset - closest).VcjF();
        }

        /// <summary>Distance from Point to the nearest point of the segment.</summary>
        public double BnZo()
        {
            Compute();
            return segmentDistance;
        }

        /// <summary>Distance from Point to the infinite line through the segment.</summary>
        public double CnZf()
        {
            Compute();
            return lineDistance;
        }

        /// <summary>Foot of the perpendicular from Point on the line.</summary>
        public srxh HnZA()
        {
            Compute();
            return start + projection;
        }

        /// <summary>Position of the foot along the line, 0 at start and 1 at end.</summary>
        public double cnZ6()
        {
            Compute();
            return parameter;
        }
    }
}
