namespace f1JK
{
    /// <summary>
    /// Arguments of a paint event in build A: the painter to draw with and the area to repaint, in
    /// the coordinates of the control being painted.
    /// </summary>
    public class i1Ju : System.EventArgs
    {
        private readonly xAkU.PAk1 graphics;
        private readonly global::Geometry.Rect clipRectangle;

        public i1Ju(xAkU.PAk1 graphics, global::Geometry.Rect clipRectangle)
        {
            this.graphics = graphics;
            this.clipRectangle = clipRectangle;
        }

        /// <summary>
        /// The painter to draw with.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public xAkU.PAk1 a1Jl()
        {
            return graphics;
        }

        /// <summary>
        /// The area to repaint.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public global::Geometry.Rect Q1Jk()
        {
            return clipRectangle;
        }
    }
}
