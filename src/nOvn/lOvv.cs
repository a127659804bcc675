/*
 * Immutable rule that pairs a name with a size and a comparison condition. It is displayed as its
 * name followed by its formatted width and height.
 */
namespace nOvn {
    public class lOvv {
        private readonly string name;

        private readonly global::Geometry.Size2D size;

        private readonly Quaratia.Platform.LogicalComparison condition;

        /// <summary>
        /// Height defaults to 0 and condition to LessThanEqualTo, so new lOvv(n, 320) stores a size
        /// of 320 by 0 with LessThanEqualTo.
        /// </summary>
        public lOvv(string name, double width, double height = 0, Quaratia.Platform.LogicalComparison condition = Quaratia.Platform.LogicalComparison.LessThanEqualTo) {
            this.name = name;
            this.size = new global::Geometry.Size2D(width, height);
            this.condition = condition;
        }

        public string Name {
            get {
                return this.name;
            }
        }

        public global::Geometry.Size2D Size {
            get {
                return this.size;
            }
        }

        public Quaratia.Platform.LogicalComparison Condition {
            get {
                return this.condition;
            }
        }

        /// <summary>
        /// Each dimension is formatted by eOn7.gOn8. Width 320 and height 0 give the name, then ",
        /// (", gOn8(320), "x", gOn8(0) and ")". Condition does not appear in the text.
        /// </summary>
        public override string ToString() {
            return string.Concat(new string[]
            {
                this.Name,
                ", (",
                COnD.eOn7.gOn8(this.Size.Width),
                "x",
                COnD.eOn7.gOn8(this.Size.Height),
                ")"
            });
        }
    }
}
