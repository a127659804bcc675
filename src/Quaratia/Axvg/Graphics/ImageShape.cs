/*
 * A shape holding image content as a string, a boolean named IsHash about that string, and an
 * array of corner values, all stored without checks.
 */
namespace Quaratia.Axvg.Graphics {
    public class ImageShape : Shape {
        private string data = default;
        private bool isHash = default;
        private double[] corners = default;

        public string Data {
            get => data;
            set { data = value; }
        }

        public bool IsHash {
            get => isHash;
            set { isHash = value; }
        }

        public double[] Corners {
            get => corners;
            set { corners = value; }
        }
    }
}
