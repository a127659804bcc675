/*
 * A vector shape defined by arrays of end points, control points and line endings. The three
 * arrays are set separately, and nothing here keeps their lengths in step.
 */
namespace Quaratia.Axvg.Graphics {
    public class LineShape : VectorShape {
        private Point[] endPoints = default;
        private Point[] controlPoints = default;
        private LineEnding[] endings = default;

        public Point[] EndPoints {
            get => endPoints;
            set { endPoints = value; }
        }

        public Point[] ControlPoints {
            get => controlPoints;
            set { controlPoints = value; }
        }

        public LineEnding[] Endings {
            get => endings;
            set { endings = value; }
        }
    }
}
