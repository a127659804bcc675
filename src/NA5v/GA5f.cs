namespace NA5v
{
    /// <summary>
    /// A rectangle that may be turned about a pivot: build A's shape box. Geometry.Rect is the
    /// unrotated case and FA45.EA4P the rotated one; the members follow what those two declare.
    /// The corners are named by the unit frame of the box: the origin, the ends of the x- and
    /// y-vectors and the corner opposite the origin (top-left, top-right, bottom-left and
    /// bottom-right for an unrotated box).
    /// </summary>
    public interface GA5f
    {
        /// <summary>The corner, edge midpoint or center named by the position.</summary>
        global::Quaratia.Geometry.Vector2D this[Quaratia.Platform.Position position] { get; }

        /// <summary>The location of the unrotated rectangle.</summary>
        global::Quaratia.Geometry.Vector2D Location { get; }

        /// <summary>The size of the unrotated rectangle.</summary>
        global::Geometry.Size2D Size { get; }

        /// <summary>The width of the unrotated rectangle.</summary>
        double Width { get; }

        /// <summary>The height of the unrotated rectangle.</summary>
        double Height { get; }

        /// <summary>The center.</summary>
        global::Quaratia.Geometry.Vector2D Center { get; }

        /// <summary>The rotation in degrees.</summary>
        double Rotation { get; }

        /// <summary>The axis-aligned rectangle that holds the turned box.</summary>
        global::Geometry.Rect BoundingRect { get; }

        /// <summary>The origin corner.</summary>
        global::Quaratia.Geometry.Vector2D rFN8();

        /// <summary>The end of the unit x-vector.</summary>
        global::Quaratia.Geometry.Vector2D lFNJ();

        /// <summary>The end of the unit y-vector.</summary>
        global::Quaratia.Geometry.Vector2D SFN2();

        /// <summary>The corner opposite the origin.</summary>
        global::Quaratia.Geometry.Vector2D WFNp();

        /// <summary>The midpoint between the origin and the end of the x-vector.</summary>
        global::Quaratia.Geometry.Vector2D AFcx();

        /// <summary>The midpoint between the end of the y-vector and the opposite corner.</summary>
        global::Quaratia.Geometry.Vector2D wFcg();

        /// <summary>The midpoint between the origin and the end of the y-vector.</summary>
        global::Quaratia.Geometry.Vector2D NFNz();

        /// <summary>The midpoint between the end of the x-vector and the opposite corner.</summary>
        global::Quaratia.Geometry.Vector2D aFcr();

        /// <summary>The pivot of the rotation.</summary>
        global::Quaratia.Geometry.Vector2D PFcc();

        /// <summary>The sine of the rotation.</summary>
        double DFcU();

        /// <summary>The cosine of the rotation.</summary>
        double jFcO();

        /// <summary>The unrotated rectangle.</summary>
        global::Geometry.Rect mFcV();

        /// <summary>Whether the axis-aligned rectangle and the box overlap.</summary>
        bool HFcI(global::Geometry.Rect a);

        /// <summary>Whether the point lies inside the box.</summary>
        bool Contains(global::Quaratia.Geometry.Vector2D a);

        /// <summary>The box grown by the size, keeping the point at the position in place.</summary>
        GA5f RFcy(global::Geometry.Size2D a, Quaratia.Platform.Position b);

        /// <summary>The box moved by the offset.</summary>
        GA5f HLRc(global::Quaratia.Geometry.Vector2D b);

        /// <summary>The box moved so that its location is the origin.</summary>
        GA5f tFcs();

        /// <summary>The box shrunk by the amount on every side.</summary>
        GA5f oFc9(double a);

        /// <summary>A point of the box's space in unit coordinates of the box.</summary>
        global::Quaratia.Geometry.Vector2D tFc1(global::Quaratia.Geometry.Vector2D a);

        /// <summary>The matrix that takes points into unit coordinates of the box.</summary>
        global::Geometry.Matrix xFcq();

        /// <summary>The matrix that takes unit coordinates onto the box.</summary>
        global::Geometry.Matrix VFcL();

        /// <summary>Whether the rotation is a whole number of quarter turns.</summary>
        bool YFcA();

        /// <summary>
        /// The unrotated rectangle from a, an offset from the origin, to b, an offset from the
        /// opposite corner, both in units of the edge vectors.
        /// </summary>
        global::Geometry.Rect VFcF(global::Quaratia.Geometry.Vector2D a, global::Quaratia.Geometry.Vector2D b);

        /// <summary>The box turned by a further angle, in degrees.</summary>
        FA45.EA4P KFcM(double a = 0);
    }
}
