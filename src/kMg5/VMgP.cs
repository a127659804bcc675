namespace kMg5
{
    /// <summary>
    /// Base of the shape effect keys (image fill, render style): the image key, size, border
    /// width, corner radius, visibilities and sketch factor of a shape. Build A's twin of B's
    /// grnE.trnT. Two keys count as the same when they are of the same kind and these match.
    /// </summary>
    public abstract class VMgP
    {
        private string imageKey;

        public global::Geometry.Size2D Size;

        public double BorderWidth;

        public double CornerRadius;

        public Quaratia.Platform.Position CornerVisibility = Quaratia.Platform.Position.All;

        public Quaratia.Platform.Position BorderVisibility = Quaratia.Platform.Position.All;

        public double SketchFactor;

        public string GetImageKey()
        {
            return imageKey;
        }

        public void pMgJ(string a)
        {
            imageKey = a;
        }

        /// <summary>
        /// Doubles compare within 1E-05, but GetHashCode hashes the exact values.
        /// </summary>
        protected bool YMg4(VMgP other)
        {
            return other != null && other.GetType() == GetType() && other.imageKey == imageKey && other.Size == Size
                && global::Utilities.Numerics.NumericExtensions.IsNear(other.BorderWidth, BorderWidth, 1E-05)
                && global::Utilities.Numerics.NumericExtensions.IsNear(other.CornerRadius, CornerRadius, 1E-05)
                && other.CornerVisibility == CornerVisibility && other.BorderVisibility == BorderVisibility
                && global::Utilities.Numerics.NumericExtensions.IsNear(other.SketchFactor, SketchFactor, 1E-05);
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            hash = hash * 397 ^ (imageKey != null ? imageKey.GetHashCode() : 0);
            hash = hash * 397 ^ Size.GetHashCode();
            hash = hash * 397 ^ BorderWidth.GetHashCode();
            hash = hash * 397 ^ CornerRadius.GetHashCode();
            hash = hash * 397 ^ CornerVisibility.GetHashCode();
            hash = hash * 397 ^ BorderVisibility.GetHashCode();
            return hash * 397 ^ SketchFactor.GetHashCode();
        }

        protected VMgP()
        {
        }

        /// <summary>
        /// Copies every field that equality compares, so the copy equals the source.
        /// </summary>
        protected VMgP(VMgP other)
        {
            imageKey = other.imageKey;
            Size = other.Size;
            BorderWidth = other.BorderWidth;
            CornerRadius = other.CornerRadius;
            CornerVisibility = other.CornerVisibility;
            BorderVisibility = other.BorderVisibility;
            SketchFactor = other.SketchFactor;
        }
    }
}
