/*
 * Describes an image-backed grid shape style: an image hash, a cell grid, border and corner
 * settings and a size, with value equality over all of them. Equals tests every shape field
 * (doubles within 1E-05), then compares the cell grids through CAed.aAet.XA0T, then runs the base
 * image check. GetHashCode mixes in only a subset of those fields, so styles that are equal always
 * hash alike. The copy constructor shares the source's Cells list rather than building a new one.
 */
using System.Collections.Generic;

namespace OMyv
{
    public class ImageGridStyle : fMyE.ImageStyle
    {
        /// <summary>
        /// The getter is private, so only this class reads the grid; outside code can only replace
        /// it.
        /// </summary>
        public List<List<CAed.aAet>> Cells { private get; set; }

        private string imageKey;

        public double BorderWidth;

        public double SketchFactor;

        public double CornerRadius;

        public Quaratia.Platform.Position BorderVisibility;

        public Quaratia.Platform.Position CornerVisibility;

        public global::Geometry.Size2D Size;

        /// <summary>Sets the hash of the shape's image, read back by GetImageKey.</summary>
        public void pMgJ(string hash)
        {
            imageKey = hash;
        }

        /// <summary>The image hash set through pMgJ; null when the shape has no image.</summary>
        public string GetImageKey()
        {
            return imageKey;
        }

        protected bool IsSameAs(ImageGridStyle other)
        {
            // The shape settings count too, since the style keys the rendered fill (yMIZ.JMIX).
            if (other.imageKey != imageKey || other.BorderVisibility != BorderVisibility || other.CornerVisibility != CornerVisibility || !other.Size.Equals(Size)
                || !global::Utilities.Numerics.NumericExtensions.IsNear(other.BorderWidth, BorderWidth, 1E-05)
                || !global::Utilities.Numerics.NumericExtensions.IsNear(other.SketchFactor, SketchFactor, 1E-05)
                || !global::Utilities.Numerics.NumericExtensions.IsNear(other.CornerRadius, CornerRadius, 1E-05))
            {
                return false;
            }
            // When both grids are null this check is skipped, and the styles can still be equal.
            if (other.Cells != null || Cells != null)
            {
                if (!CAed.aAet.XA0T(other.Cells, Cells))
                {
                    return false;
                }
            }
            return IsSameImageAs(other);
        }

        public override bool Equals(object obj)
        {
            ImageGridStyle other = obj as ImageGridStyle;
            // The as cast yields null for any other type, so such objects are never equal to this
            // style.
            return other != null && IsSameAs(other);
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 397 ^ (imageKey == null ? 0 : imageKey.GetHashCode());
            // This is null when Cells is null; a null int? hashes as 0, and the lifted comparison
            // below is then false, so the row block is skipped.
            int? rowCount = Cells?.Count;
            hash = hash * 397 ^ rowCount.GetHashCode();
            if (rowCount > 0)
            {
                List<CAed.aAet> firstRow = Cells[0];
                int cellCount = firstRow.Count;
                hash = hash * 397 ^ cellCount.GetHashCode();
                // Index 1 is read, so a row needs at least two cells; with a single cell only the
                // count is mixed in.
                if (cellCount > 1)
                {
                    CAed.aAet cell = firstRow[1];
                    hash = hash * 397 ^ cell.WA0E.GetHashCode();
                    hash = hash * 397 ^ cell.mAJg.GetHashCode();
                    hash = hash * 397 ^ cell.yA0G.GetHashCode();
                    hash = hash * 397 ^ cell.SAJr.GetHashCode();
                }
            }
            return hash;
        }

        internal ImageGridStyle(ImageGridStyle other) : base(other)
        {
            dLvA.DLvO.MTTr();
            // This assigns the same list instance, so edits to the grid through either style show
            // in both.
            Cells = other.Cells;
            imageKey = other.imageKey;
            BorderWidth = other.BorderWidth;
            SketchFactor = other.SketchFactor;
            CornerRadius = other.CornerRadius;
            BorderVisibility = other.BorderVisibility;
            CornerVisibility = other.CornerVisibility;
            Size = other.Size;
        }

        internal ImageGridStyle()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
