/*
 * Extends the base fill with gradient data: a gradient kind, a start point, an end point and an
 * array of colour stops. Each property stores its value unchanged, with no checks.
 */
namespace Quaratia.Axvg.Graphics {
    public class GradientFill : Fill {
        private GradientType gradientType = default;
        private Point from = default;
        private Point to = default;
        private GradientStop[] stops = default;

        public GradientType GradientType {
            get => gradientType;
            set { gradientType = value; }
        }

        public Point From {
            get => from;
            set { from = value; }
        }

        public Point To {
            get => to;
            set { to = value; }
        }

        /// <summary>
        /// The array is kept by reference, so changes to its elements after assignment show through
        /// here. It stays null until set.
        /// </summary>
        public GradientStop[] Stops {
            get => stops;
            set { stops = value; }
        }
    }
}
