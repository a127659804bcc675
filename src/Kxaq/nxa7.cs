namespace Kxaq
{
    /// <summary>
    /// A transform step of an imported SVG shape (build C), chained to its parent; the twin of build
    /// A's <c>SvgImport.Transforms.SvgTransform</c>.
    /// </summary>
    public abstract partial class nxa7
    {
        /// <summary>This step's own matrix.</summary>
        public global::Geometry.AffineTransform TWa8;

        /// <summary>The parent step, applied after this one.</summary>
        internal nxa7 nWad;

        private global::Geometry.AffineTransform combinedMatrix;

        private bool combined;

        /// <summary>
        /// The raw string representation of the matrix.
        /// </summary>
        protected abstract string lChS();

        public abstract nxa7 Clone();

        protected nxa7(nxa7 parent = null)
        {
            nWad = parent;
        }

        /// <summary>Writes a point as two attributes of element (build B's Transform.AssignCoordinates).</summary>
        internal static void hWaC(object element, global::Geometry.Vector2D point, object xName, object yName)
        {
            Nxuv.vxu2.JWRy(element, xName, point.X);
            Nxuv.vxu2.JWRy(element, yName, point.Y);
        }

        public override string ToString()
        {
            string text = lChS();
            if (nWad != null)
            {
                text = nWad.ToString() + wxDc.FxDB.bJku(3272) + text;
            }
            return text;
        }

        /// <summary>
        /// The product of this step's matrix and its parents' (the root is applied last to a point).
        /// It is computed once, so later changes to the matrix or the parent are not reflected in it.
        /// </summary>
        public global::Geometry.AffineTransform QWa7()
        {
            if (combined)
            {
                return combinedMatrix;
            }
            combinedMatrix = global::Geometry.AffineTransform.Identity();
            for (nxa7 step = this; step != null; step = step.nWad)
            {
                combinedMatrix = step.TWa8 * combinedMatrix;
            }
            combined = true;
            return combinedMatrix;
        }

        /// <summary>
        /// Applies only this step's own matrix; parents are ignored.
        /// </summary>
        public virtual global::Geometry.Vector2D XCh5(global::Geometry.Vector2D point)
        {
            return TWa8 * point;
        }

        /// <summary>
        /// Appends the parent after the deepest existing ancestor rather than replacing the current
        /// parent; a null parent does nothing.
        /// </summary>
        public void CWal(nxa7 parent)
        {
            if (parent == null)
            {
                return;
            }
            nxa7 last = this;
            while (last.nWad != null)
            {
                last = last.nWad;
            }
            last.nWad = parent;
        }

        /// <summary>
        /// A clone of the parent chain, so the clone shares no transform objects with this one; null
        /// without a parent.
        /// </summary>
        public nxa7 IWaZ()
        {
            nxa7 parent = nWad;
            if (parent != null)
            {
                return parent.Clone();
            }
            return null;
        }
    }
}
