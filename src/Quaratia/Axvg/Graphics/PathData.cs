/*
 * Base for path segments, holding only the segment kind as a settable property.
 */
namespace Quaratia.Axvg.Graphics {
    public class PathData {
        private PathDataType type = default;

        public PathDataType Type {
            get => type;
            set { type = value; }
        }
    }
}
