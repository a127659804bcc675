/*
 * Holds one path as an array of segment data, an open or closed flag, and decorations for its
 * start and end. A new path starts open, with a null data array.
 */
namespace Quaratia.Axvg.Graphics {
    public class Path {
        private LineEnding startDecoration = default;
        private LineEnding endDecoration = default;
        private bool closed = default;
        private PathData[] data = default;

        public LineEnding StartDecoration {
            get => startDecoration;
            set { startDecoration = value; }
        }

        public LineEnding EndDecoration {
            get => endDecoration;
            set { endDecoration = value; }
        }

        /// <summary>
        /// Closed is only stored, and nothing here adds a closing segment to Data.
        /// </summary>
        public bool Closed {
            get => closed;
            set { closed = value; }
        }

        public PathData[] Data {
            get => data;
            set { data = value; }
        }
    }
}
