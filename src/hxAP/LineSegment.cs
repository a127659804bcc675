/*
 * Measures where a query point lies relative to a fixed segment from Start to End: which side it
 * is on, its distance to the segment and to the infinite line, and its projection onto the line.
 * Setting Point stores the point's offset from Start and resets cached values to NaN. Side and the
 * private Compute then fill those values lazily on first read, so repeated reads for the same
 * Point reuse the results. All arithmetic is done in Start-relative coordinates.
 */
using Shared.Numerics;
using VxDz;
using vxqL = global::Geometry.Vector2D;
namespace hxAP {
    public class LineSegment {
        private vxqL point = vxqL.NaN;
        
        private readonly vxqL start;
        
        private readonly vxqL end;
        
        public vxqL Point {
            get {
                return this.point;
            }
            set {
                // Setting a point for which Equals holds keeps all cached results.
                if (value.Equals(this.point)) {
                    return;
                }
                
                this.point = value;

                // Every later computation relies on this offset being measured from Start.
                this.offset = this.point - this.Start;

                this.projectionParameter = double.NaN;

                this.segmentDistance = double.NaN;

                this.dotProduct = double.NaN;

                this.crossProduct = double.NaN;
            }
        }
        
        public vxqL Start {
            get {
                return this.start;
            }
        }
        public vxqL End {
            get {
                return this.end;
            }
        }
        /// <summary>
        /// Returns 1 or -1 by the sign of direction ^ offset, and 0 when that value is within 1E-05
        /// of zero, so points very close to the line count as on it.
        /// </summary>
        public int Side {
            get {
                if (double.IsNaN(this.crossProduct)) {
                    this.crossProduct = this.direction ^ this.offset;
                    if (NumberExtensions.IsZero(this.crossProduct, 1E-05)) {
                        this.side = 0;
                    }
                    else {
                        this.side = this.crossProduct > 0.0 ? 1 : -1;
                    }
                }
                return this.side;
            }
        }
        /// <summary>
        /// A NaN projectionParameter marks the cached results as stale and triggers a recompute.
        /// </summary>
        private void Compute() {
            if (!double.IsNaN(this.projectionParameter)) {
                return;
            }
            this.dotProduct = this.direction * this.offset;
            vxqL closest;
            // When Start and End nearly coincide, the projection and the closest point both become
            // Start, and both distances equal the distance to Start. projectionParameter stays NaN
            // in this case, so this branch runs again on every call.
            if (NumberExtensions.IsZero(this.direction.ManhattanLength(), 1E-05)) {
                closest = vxqL.Zero;
                this.projection = closest;
            }
            else {
                // t is the position along the segment, 0 at Start and 1 at End. For example, t =
                // 1.5 picks End as closest, t = -0.2 picks Start, and t = 0.4 keeps the
                // projection.
                this.projectionParameter = this.dotProduct / this.direction.LengthSquared();
                this.projection = this.direction * this.projectionParameter;
                if (this.projectionParameter > 1) {
                    closest = this.direction;
                }
                else if (this.projectionParameter < 0) {
                    closest = vxqL.Zero;
                }
                else {
                    closest = this.projection;
                }
            }
            // Line distance uses the unclamped projection and segment distance uses the clamped
            // point, so the two differ only when t lies outside 0..1.
            this.lineDistance = (this.offset - this.projection).Length();
            this.segmentDistance = (this.offset - closest).Length();
        }
        public double DistanceToSegment {
            get {
                this.Compute();

                return this.segmentDistance;
            }
        }
        public double DistanceToLine {
            get {
                this.Compute();

                return this.lineDistance;
            }
        }
        public vxqL GetProjectedPoint() {
            this.Compute();
            
            // The projection is Start-relative, so Start is added back.
            return this.Start + this.projection;
        }
        public double GetProjectionParameter() {
            this.Compute();
            
            return this.projectionParameter;
        }
        public LineSegment(vxqL start, vxqL end) {
            txDm.oWct5B();

            this.start = start;

            this.end = end;

            // Direction never changes after construction because Start and End are readonly.
            this.direction = this.End - this.Start;

            this.projectionParameter = double.NaN;

            this.segmentDistance = double.NaN;

            this.lineDistance = double.NaN;

            this.dotProduct = double.NaN;

            this.crossProduct = double.NaN;
        }
        private double dotProduct;
        
        private vxqL direction;
        
        private vxqL offset;
        private double crossProduct;

        private int side;
        private double projectionParameter;

        private double segmentDistance;

        private double lineDistance;
        
        private vxqL projection;
    }
}
