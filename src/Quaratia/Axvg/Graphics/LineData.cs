/*
 * A path segment that adds only an end point, named To, to its type.
 */
namespace Quaratia.Axvg.Graphics {
    public class LineData : PathData {
        private Point to = default;

        public Point To {
            get => to;
            set { to = value; }
        }
    }
}
