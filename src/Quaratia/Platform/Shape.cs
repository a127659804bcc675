namespace Quaratia.Platform
{
    public enum Shape
    {
        /// <summary>
        /// Value 1 is unused; Top starts at 2 and the following names count up from there.
        /// </summary>
        Rectangle = 0,
        
        Top = 2, Bottom, Left, Right,
        TabLeft, TabRight, TabBottomLeft, TabBottomRight,
        Placeholder,
        TriangleUp, TriangleRight, TriangleDown, TriangleLeft,
        Ellipse,
        ArrowButtonRight, ArrowButtonLeft,
        Drop, SquareBracket, CurlyBracket, DropUpsideDown,
        Star, Heart, Plus, ArrowRight, ArrowLeft,
        SpeechBubbleRight, SpeechBubbleLeft, HorizontalLine,
        VerticalLine, ArrowDouble, Pie, RightTriangle,

        /// <summary>
        /// Text shapes start at 100; H1 to H6 are 101 to 106.
        /// </summary>
        Paragraph = 100, H1, H2, H3, H4, H5, H6,
        
		/// <summary>
		/// Starts at 202; Diamond through Trapezoid are 203 to 208.
		/// </summary>
		BeveledRectangle = 202,
		Diamond, File, Bracket, Semicircle,  
		Triangle, Trapezoid, 
		/// <summary>
		/// Build A's shape geometry (DMx9.UMxs) draws these two; their values are a guess at the free 209 and 215.
		/// </summary>
		Octagon = 209, Cross = 215,
		/// <summary>
		/// Hexagon jumps to 210; Parallelogram, Actor, Database and StackedRect are 211 to 214.
		/// </summary>
		Hexagon = 210, Parallelogram, Actor, Database,
		/// <summary>
		/// StackedFile is set to 216, after Cross at 215.
		/// </summary>
		StackedRect, StackedFile = 216,
		/// <summary>
		/// Rectangles whose visible sides and corners are fixed by the shape (RoundedTop shows all
		/// but the bottom, RoundedAll all four). Their values are a guess at the free 217 to 221.
		/// </summary>
		RoundedTop = 217, RoundedBottom, RoundedLeft, RoundedRight, RoundedAll,
		
        /// <summary>
        /// Vector sits alone at 300.
        /// </summary>
        Vector = 300,

        /// <summary>
        /// The icon shapes, which take the icon style type (VectorShape.GetStyleTypeName), except
        /// the group and frame inside the range. Build C draws no icon, so no shape has these
        /// values; they are a guess at a free range after Vector.
        /// </summary>
        FirstIconShape = 400, IconGroup, IconFrame,
        LastIconShape = 499
    }
}
