/*
 * Describes one gradient stop with a location point, a numeric offset and a colour, each a plain
 * settable property.
 */
namespace Quaratia.Axvg.Graphics {
    public class GradientStop {
        private Point location = default;
        private double offset = default;
        private Color color = default;

        public Point Location {
            get => location;
            set { location = value; }
        }

        /// <summary>
        /// The offset is stored as given, and nothing here limits it to any range.
        /// </summary>
        public double Offset {
            get => offset;
            set { offset = value; }
        }

        public Color Color {
            get => color;
            set { color = value; }
        }
    }
}
