namespace Quaratia.DocumentAPI.Widgets
{
    /// <summary>
    /// Shape of a vector widget as the document API shows it. Callers cast Quaratia.Platform.Shape
    /// to it, so each name keeps the value it has there.
    /// </summary>
    public enum RPShapeType
    {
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
        Paragraph = 100, H1, H2, H3, H4, H5, H6,
        BeveledRectangle = 202,
        Diamond, File, Bracket, Semicircle,
        Triangle, Trapezoid,
        Hexagon = 210, Parallelogram, Actor, Database,
        StackedRect, StackedFile = 216,
        Vector = 300
    }
}
