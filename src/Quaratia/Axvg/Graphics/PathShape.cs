/*
 * A vector shape built from an array of paths, which is stored by reference without copying.
 */
namespace Quaratia.Axvg.Graphics {
    public class PathShape : VectorShape {
        private Path[] paths = default;

        public Path[] Paths {
            get => paths;
            set { paths = value; }
        }
    }
}
