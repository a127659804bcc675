/*
 * Identifies a cached sketch rendering by shape name, size, border, corners, visibility, sketch
 * factor and fill, for use as a dictionary key. Equality compares doubles within 1E-05 and
 * everything else exactly; the copy constructor duplicates all eight values.
 */
namespace Shapes.Sketch {
    public class SketchCacheKey {
        public string ShapeName { get; set; }

        public global::Quaratia.SizeD Size { private get; set; }

        public double BorderWidth { internal get; set; }

        public double CornerRadius { internal get; set; }

        /// <summary>
        /// Both visibility settings default to All, so an unset key matches one built with All.
        /// </summary>
        public Quaratia.Platform.Position CornerVisibility { internal get; set; } = Quaratia.Platform.Position.All;

        public Quaratia.Platform.Position BorderVisibility { internal get; set; } = Quaratia.Platform.Position.All;

        public double SketchFactor { internal get; set; }

        public bool Filled { private get; set; }

        protected bool IsEqual(SketchCacheKey other) {
            if (other == null) {
                return false;
            }
            // String == compares ShapeName by value.
            return other.ShapeName == ShapeName
                && other.Size == Size
                && global::Shared.Numerics.NumberExtensions.IsNear(other.BorderWidth, BorderWidth, 1E-05)
                && global::Shared.Numerics.NumberExtensions.IsNear(other.CornerRadius, CornerRadius, 1E-05)
                && other.CornerVisibility == CornerVisibility
                && other.BorderVisibility == BorderVisibility
                && global::Shared.Numerics.NumberExtensions.IsNear(other.SketchFactor, SketchFactor, 1E-05)
                && other.Filled == Filled;
        }

        public override bool Equals(object a) {
            return IsEqual(a as SketchCacheKey);
        }

        public override int GetHashCode() {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in checked
            // builds.
            unchecked {
                // ShapeName must be set before hashing, since its GetHashCode is called directly.
                int hash = ShapeName.GetHashCode();
                hash = (hash * 397) ^ Size.GetHashCode();
                hash = (hash * 397) ^ BorderWidth.GetHashCode();
                hash = (hash * 397) ^ CornerRadius.GetHashCode();
                hash = (hash * 397) ^ CornerVisibility.GetHashCode();
                hash = (hash * 397) ^ BorderVisibility.GetHashCode();
                hash = (hash * 397) ^ SketchFactor.GetHashCode();
                hash = (hash * 397) ^ Filled.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Reads a's restricted getters, which is allowed because the code is inside the same
        /// class.
        /// </summary>
        internal SketchCacheKey(SketchCacheKey a) {
            ShapeName = a.ShapeName;
            Size = a.Size;
            BorderWidth = a.BorderWidth;
            CornerRadius = a.CornerRadius;
            CornerVisibility = a.CornerVisibility;
            BorderVisibility = a.BorderVisibility;
            SketchFactor = a.SketchFactor;
            Filled = a.Filled;
        }

        /// <summary>
        /// Leaves every double at 0 and Filled false, with both visibility settings at All.
        /// </summary>
        internal SketchCacheKey() {
        }
    }
}
