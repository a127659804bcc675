/*
 * Extension methods and shared lookup tables for the Quaratia.Platform enums: exact and bit-mask
 * predicates, conversions from one enum to another, display and key strings, and geometry helpers
 * for directions, positions and diagram units. The static constructor fills every table once, and
 * later calls depend on the order of those tables: Rotate reads ClockwisePositions, RotateSide
 * reads SidePositions, AngleFrom reads DirectionOrder, DisplayName reads ShapeNames, ShapeMode
 * reads ShapeModeShapes and ApplyLineStyle reads LineDashPatterns. Predicates come in two kinds,
 * and a combined flag value passes only the second kind: exact equality tests, and tests that
 * check whether all bits of a flag are set. Display strings pass through AIVB.sIVi.UIVh, while
 * keys return the raw lLQ0.ELQe.ULf1 value. Each parse method compares against the same values its
 * string method returns, so the pairs for DiagramUnits and DocumentDataType round-trip.
 */
namespace Quaratia.Platform {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    public static partial class PlatformEnumExtensions {
        /// <summary>
        /// Eight positions in clockwise order starting at TopLeft, with corners and sides
        /// alternating, so one index step is 45 degrees. Rotate adds a step count to an index in
        /// this list and wraps it by the list count, so reordering or adding entries changes every
        /// rotation result.
        /// </summary>
        private static readonly System.Collections.Generic.List<Quaratia.Platform.Position> ClockwisePositions;
        
        /// <summary>
        /// The four sides in clockwise order starting at Top. RotateSide wraps indexes with a fixed
        /// modulus of 4, so this list must hold exactly four entries. readonly fixes only the field
        /// reference; callers can still change the list's contents, and RotateSide would see those
        /// changes.
        /// </summary>
        public static readonly System.Collections.Generic.List<Quaratia.Platform.Position> SidePositions;
        
        /// <summary>
        /// Maps each of the four single directions to the side of the same name. Direction.None and
        /// combined values have no key, so indexing the dictionary with them throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<Quaratia.Platform.Direction, Quaratia.Platform.Position> DirectionPositions;
        
        /// <summary>
        /// Each entry is a quarter turn clockwise from the one before. AngleFrom multiplies the
        /// difference of two indexes in this list by 90, so this order alone defines the angle
        /// between two directions.
        /// </summary>
        public static readonly System.Collections.Generic.List<Quaratia.Platform.Direction> DirectionOrder;
        
        /// <summary>
        /// The 34 shapes added in the static constructor, kept in insertion order from Rectangle to
        /// VerticalLine; several named shapes, such as Paragraph and Vector, are not in it.
        /// </summary>
        public static readonly System.Collections.Generic.List<Quaratia.Platform.Shape> CommonShapes;
        
        /// <summary>
        /// Holds the shape-to-name pairs built in the static constructor; DisplayName reads the
        /// shape side. Only shapes added there have an entry.
        /// </summary>
        public static readonly global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> ShapeNames;
        
        /// <summary>
        /// The eight shapes for which ShapeMode returns true; ShapeMode scans the array with
        /// Enumerable.Contains, so its size sets the cost of each call.
        /// </summary>
        private static readonly Quaratia.Platform.Shape[] ShapeModeShapes;
        
        /// <summary>
        /// The four connector types, in the same order as the IsRoundedTurn, IsSharpTurn, Line and
        /// IsSimpleCurve tests further down.
        /// </summary>
        public static readonly System.Collections.Generic.List<Quaratia.Platform.ConnectorType> ConnectorTypes;
        
        /// <summary>
        /// Each value is one of two types: an AxDashStyle for styles with a predefined pattern, or
        /// a double[] of lengths for custom patterns. ApplyLineStyle branches on which type it
        /// finds and casts any non-AxDashStyle value to double[], so a new entry of a third type
        /// would make that cast throw.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<Quaratia.Platform.LineStyle, object> LineDashPatterns;
        
        /// <summary>
        /// Runs once, before the class is first used, and builds every table in a local before
        /// assigning it to its field. Dictionary.Add throws ArgumentException on a repeated key, so
        /// adding the same LineStyle or Direction twice makes the type initializer fail; after
        /// that, every use of the class throws TypeInitializationException.
        /// </summary>
        static PlatformEnumExtensions() {
            // Starts at Left and goes clockwise: Up is one step after Left (90 in AngleFrom),
            // Right two steps (180) and Down three (270).
            System.Collections.Generic.List<Quaratia.Platform.Direction> direction = new System.Collections.Generic.List<Quaratia.Platform.Direction>();
            direction.Add(Quaratia.Platform.Direction.Left);
            direction.Add(Quaratia.Platform.Direction.Up);
            direction.Add(Quaratia.Platform.Direction.Right);
            direction.Add(Quaratia.Platform.Direction.Down);
            DirectionOrder = direction;
            // Solid, ShortDash and Dot map to predefined AxDashStyle values; the other five styles
            // map to arrays of lengths.
            System.Collections.Generic.Dictionary<Quaratia.Platform.LineStyle, object> lineStyle = new System.Collections.Generic.Dictionary<Quaratia.Platform.LineStyle, object>();
            lineStyle.Add(Quaratia.Platform.LineStyle.Solid, Quaratia.Platform.AxDashStyle.Solid);
            // LongDash and LongDashShortDash both open with a 17. LongDash follows it with 8,
            // while LongDashShortDash puts gaps of 4 around a 5.
            lineStyle.Add(Quaratia.Platform.LineStyle.LongDash, new double[] {
                        17,
                        8});
            // MediumDash is the pair 9, 4. DashDot and DashDotDot start with the same pair and add
            // one or two 2, 4 pairs.
            lineStyle.Add(Quaratia.Platform.LineStyle.MediumDash, new double[] {
                        9,
                        4});
            lineStyle.Add(Quaratia.Platform.LineStyle.ShortDash, Quaratia.Platform.AxDashStyle.Dash);
            lineStyle.Add(Quaratia.Platform.LineStyle.DashDot, new double[] {
                        9,
                        4,
                        2,
                        4});
            lineStyle.Add(Quaratia.Platform.LineStyle.DashDotDot, new double[] {
                        9,
                        4,
                        2,
                        4,
                        2,
                        4});
            lineStyle.Add(Quaratia.Platform.LineStyle.LongDashShortDash, new double[] {
                        17,
                        4,
                        5,
                        4});
            lineStyle.Add(Quaratia.Platform.LineStyle.Dot, Quaratia.Platform.AxDashStyle.Dot);
            LineDashPatterns = lineStyle;
            // Corners sit at the even indexes 0, 2, 4 and 6, and sides at the odd ones, so
            // rotating by an even number of steps keeps a corner a corner and a side a side.
            System.Collections.Generic.List<Quaratia.Platform.Position> position = new System.Collections.Generic.List<Quaratia.Platform.Position>();
            position.Add(Quaratia.Platform.Position.TopLeft);
            position.Add(Quaratia.Platform.Position.Top);
            position.Add(Quaratia.Platform.Position.TopRight);
            position.Add(Quaratia.Platform.Position.Right);
            position.Add(Quaratia.Platform.Position.BottomRight);
            position.Add(Quaratia.Platform.Position.Bottom);
            position.Add(Quaratia.Platform.Position.BottomLeft);
            position.Add(Quaratia.Platform.Position.Left);
            ClockwisePositions = position;
            // Top is index 0, Right 1, Bottom 2 and Left 3, so one step in RotateSide turns Top
            // into Right and Left back into Top.
            System.Collections.Generic.List<Quaratia.Platform.Position> sidePosition = new System.Collections.Generic.List<Quaratia.Platform.Position>();
            sidePosition.Add(Quaratia.Platform.Position.Top);
            sidePosition.Add(Quaratia.Platform.Position.Right);
            sidePosition.Add(Quaratia.Platform.Position.Bottom);
            sidePosition.Add(Quaratia.Platform.Position.Left);
            SidePositions = sidePosition;
            // Up pairs with Top and Down with Bottom; Left and Right keep their names.
            System.Collections.Generic.Dictionary<Quaratia.Platform.Direction, Quaratia.Platform.Position> direction_Position = new System.Collections.Generic.Dictionary<Quaratia.Platform.Direction, Quaratia.Platform.Position>();
            direction_Position.Add(Quaratia.Platform.Direction.Up, Quaratia.Platform.Position.Top);
            direction_Position.Add(Quaratia.Platform.Direction.Down, Quaratia.Platform.Position.Bottom);
            direction_Position.Add(Quaratia.Platform.Direction.Left, Quaratia.Platform.Position.Left);
            direction_Position.Add(Quaratia.Platform.Direction.Right, Quaratia.Platform.Position.Right);
            DirectionPositions = direction_Position;
            // List keeps insertion order, so Rectangle is always first and VerticalLine last in
            // CommonShapes.
            System.Collections.Generic.List<Quaratia.Platform.Shape> shape = new System.Collections.Generic.List<Quaratia.Platform.Shape>();
            shape.Add(Quaratia.Platform.Shape.Rectangle);
            shape.Add(Quaratia.Platform.Shape.Placeholder);
            shape.Add(Quaratia.Platform.Shape.Ellipse);
            shape.Add(Quaratia.Platform.Shape.Pie);
            shape.Add(Quaratia.Platform.Shape.Top);
            shape.Add(Quaratia.Platform.Shape.Left);
            shape.Add(Quaratia.Platform.Shape.TabLeft);
            shape.Add(Quaratia.Platform.Shape.Triangle);
            shape.Add(Quaratia.Platform.Shape.RightTriangle);
            shape.Add(Quaratia.Platform.Shape.DropUpsideDown);
            shape.Add(Quaratia.Platform.Shape.Star);
            shape.Add(Quaratia.Platform.Shape.Heart);
            shape.Add(Quaratia.Platform.Shape.Plus);
            shape.Add(Quaratia.Platform.Shape.ArrowRight);
            shape.Add(Quaratia.Platform.Shape.ArrowLeft);
            shape.Add(Quaratia.Platform.Shape.ArrowDouble);
            shape.Add(Quaratia.Platform.Shape.ArrowButtonRight);
            shape.Add(Quaratia.Platform.Shape.ArrowButtonLeft);
            shape.Add(Quaratia.Platform.Shape.CurlyBracket);
            shape.Add(Quaratia.Platform.Shape.SpeechBubbleRight);
            shape.Add(Quaratia.Platform.Shape.StackedRect);
            shape.Add(Quaratia.Platform.Shape.BeveledRectangle);
            shape.Add(Quaratia.Platform.Shape.Diamond);
            shape.Add(Quaratia.Platform.Shape.File);
            shape.Add(Quaratia.Platform.Shape.StackedFile);
            shape.Add(Quaratia.Platform.Shape.Bracket);
            shape.Add(Quaratia.Platform.Shape.Semicircle);
            shape.Add(Quaratia.Platform.Shape.Trapezoid);
            shape.Add(Quaratia.Platform.Shape.Hexagon);
            shape.Add(Quaratia.Platform.Shape.Parallelogram);
            shape.Add(Quaratia.Platform.Shape.Actor);
            shape.Add(Quaratia.Platform.Shape.Database);
            shape.Add(Quaratia.Platform.Shape.HorizontalLine);
            shape.Add(Quaratia.Platform.Shape.VerticalLine);
            CommonShapes = shape;
            // Every name is AIVB.sIVi.UIVh applied to an lLQ0.ELQe.ULf1 value, the same wrapping
            // the display-string methods below use. Paragraph, H1 to H6, Vector and several tab,
            // triangle and bracket shapes have names here but are not in CommonShapes.
            global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> shapeNames = new global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string>();
            shapeNames.Add(Quaratia.Platform.Shape.Paragraph, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(246074)));
            shapeNames.Add(Quaratia.Platform.Shape.H1, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154654)));
            shapeNames.Add(Quaratia.Platform.Shape.H2, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154676)));
            shapeNames.Add(Quaratia.Platform.Shape.H3, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154698)));
            shapeNames.Add(Quaratia.Platform.Shape.H4, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154720)));
            shapeNames.Add(Quaratia.Platform.Shape.H5, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155462)));
            shapeNames.Add(Quaratia.Platform.Shape.H6, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376356)));
            shapeNames.Add(Quaratia.Platform.Shape.Rectangle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(244908)));
            shapeNames.Add(Quaratia.Platform.Shape.Top, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376378)));
            shapeNames.Add(Quaratia.Platform.Shape.Bottom, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376396)));
            shapeNames.Add(Quaratia.Platform.Shape.Left, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376420)));
            shapeNames.Add(Quaratia.Platform.Shape.Right, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376440)));
            shapeNames.Add(Quaratia.Platform.Shape.TabLeft, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376462)));
            shapeNames.Add(Quaratia.Platform.Shape.TabRight, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376488)));
            shapeNames.Add(Quaratia.Platform.Shape.TabBottomLeft, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376510)));
            shapeNames.Add(Quaratia.Platform.Shape.TabBottomRight, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376544)));
            shapeNames.Add(Quaratia.Platform.Shape.Placeholder, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(247278)));
            shapeNames.Add(Quaratia.Platform.Shape.TriangleUp, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376580)));
            shapeNames.Add(Quaratia.Platform.Shape.TriangleRight, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376606)));
            shapeNames.Add(Quaratia.Platform.Shape.TriangleDown, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376638)));
            shapeNames.Add(Quaratia.Platform.Shape.TriangleLeft, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376668)));
            shapeNames.Add(Quaratia.Platform.Shape.ArrowButtonRight, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376698)));
            shapeNames.Add(Quaratia.Platform.Shape.ArrowButtonLeft, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376738)));
            shapeNames.Add(Quaratia.Platform.Shape.Ellipse, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245200)));
            shapeNames.Add(Quaratia.Platform.Shape.Drop, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376776)));
            shapeNames.Add(Quaratia.Platform.Shape.DropUpsideDown, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376798)));
            shapeNames.Add(Quaratia.Platform.Shape.SquareBracket, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376810)));
            shapeNames.Add(Quaratia.Platform.Shape.CurlyBracket, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376842)));
            shapeNames.Add(Quaratia.Platform.Shape.Star, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376872)));
            shapeNames.Add(Quaratia.Platform.Shape.Heart, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376884)));
            shapeNames.Add(Quaratia.Platform.Shape.Plus, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376898)));
            shapeNames.Add(Quaratia.Platform.Shape.ArrowRight, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376910)));
            shapeNames.Add(Quaratia.Platform.Shape.ArrowLeft, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376936)));
            shapeNames.Add(Quaratia.Platform.Shape.ArrowDouble, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376960)));
            shapeNames.Add(Quaratia.Platform.Shape.SpeechBubbleRight, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376988)));
            shapeNames.Add(Quaratia.Platform.Shape.HorizontalLine, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(129962)));
            shapeNames.Add(Quaratia.Platform.Shape.VerticalLine, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(248140)));
            shapeNames.Add(Quaratia.Platform.Shape.StackedRect, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(244930)));
            shapeNames.Add(Quaratia.Platform.Shape.BeveledRectangle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245040)));
            shapeNames.Add(Quaratia.Platform.Shape.Diamond, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245078)));
            shapeNames.Add(Quaratia.Platform.Shape.File, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245096)));
            shapeNames.Add(Quaratia.Platform.Shape.StackedFile, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245108)));
            shapeNames.Add(Quaratia.Platform.Shape.Bracket, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245136)));
            shapeNames.Add(Quaratia.Platform.Shape.Semicircle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245154)));
            shapeNames.Add(Quaratia.Platform.Shape.Triangle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(177330)));
            shapeNames.Add(Quaratia.Platform.Shape.RightTriangle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(377018)));
            shapeNames.Add(Quaratia.Platform.Shape.Trapezoid, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245178)));
            shapeNames.Add(Quaratia.Platform.Shape.Hexagon, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245218)));
            shapeNames.Add(Quaratia.Platform.Shape.Parallelogram, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245236)));
            shapeNames.Add(Quaratia.Platform.Shape.Actor, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245266)));
            shapeNames.Add(Quaratia.Platform.Shape.Database, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(245280)));
            shapeNames.Add(Quaratia.Platform.Shape.Pie, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(377050)));
            shapeNames.Add(Quaratia.Platform.Shape.Vector, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84202)));
            ShapeNames = shapeNames;
            // Vector and Paragraph are the only entries here that are not also in CommonShapes.
            ShapeModeShapes = new Quaratia.Platform.Shape[] {
                    Quaratia.Platform.Shape.Vector,
                    Quaratia.Platform.Shape.Paragraph,
                    Quaratia.Platform.Shape.HorizontalLine,
                    Quaratia.Platform.Shape.VerticalLine,
                    Quaratia.Platform.Shape.ArrowLeft,
                    Quaratia.Platform.Shape.ArrowRight,
                    Quaratia.Platform.Shape.Ellipse,
                    Quaratia.Platform.Shape.Rectangle};
            // Order matches the ConnectorType tests further down.
            System.Collections.Generic.List<Quaratia.Platform.ConnectorType> connectorType = new System.Collections.Generic.List<Quaratia.Platform.ConnectorType>();
            connectorType.Add(Quaratia.Platform.ConnectorType.RoundedTurn);
            connectorType.Add(Quaratia.Platform.ConnectorType.SharpTurn);
            connectorType.Add(Quaratia.Platform.ConnectorType.Line);
            connectorType.Add(Quaratia.Platform.ConnectorType.SimpleCurve);
            ConnectorTypes = connectorType;
        }
        
        /// <summary>
        /// HasArrow and the None test below are exact complements: every style either equals
        /// ArrowStyle.None or has an arrow.
        /// </summary>
        public static bool HasArrow(this Quaratia.Platform.ArrowStyle style) {
            return ((style != Quaratia.Platform.ArrowStyle.None) == true);
        }
        
        public static bool None(this Quaratia.Platform.ArrowStyle style) {
            return ((style == Quaratia.Platform.ArrowStyle.None) == true);
        }
        
        /// <summary>
        /// This and the other single-style ArrowStyle tests compare for exact equality. None of the
        /// ArrowStyle methods combine styles as bit flags.
        /// </summary>
        public static bool IsReverseCrow(this Quaratia.Platform.ArrowStyle style) {
            return ((style == Quaratia.Platform.ArrowStyle.ReverseCrow) 
                        == true);
        }
        
        public static bool IsFilledTriangle(this Quaratia.Platform.ArrowStyle style) {
            return ((style == Quaratia.Platform.ArrowStyle.FilledTriangle) 
                        == true);
        }
        
        public static bool IsSkinnyTriangle(this Quaratia.Platform.ArrowStyle style) {
            return ((style == Quaratia.Platform.ArrowStyle.SkinnyTriangle) 
                        == true);
        }
        
        public static bool Diamond(this Quaratia.Platform.ArrowStyle style) {
            return ((style == Quaratia.Platform.ArrowStyle.Diamond) 
                        == true);
        }
        
        public static bool IsCrossBar(this Quaratia.Platform.ArrowStyle style) {
            return ((style == Quaratia.Platform.ArrowStyle.CrossBar) 
                        == true);
        }
        
        /// <summary>
        /// The result depends only on the style and the width. For ReverseCrow the width less 2 is
        /// clamped to 0..maximum and passed to RoundUpToMultiple with 2; a width of 5 gives 3
        /// before rounding, and a width of 1 gives -1, which clamps to 0. The default maximum of
        /// 1000 caps very wide lines.
        /// </summary>
        public static double ArrowInset(this Quaratia.Platform.ArrowStyle style, double lineWidth, double maximum = 1000) {
            if ((style == Quaratia.Platform.ArrowStyle.ReverseCrow)) {
                return global::Utilities.Numerics.NumericExtensions.RoundUpToMultiple(global::Utilities.Numerics.NumericExtensions.Clamp((lineWidth - 2), 0, maximum), 2);
            }
            // The unsigned subtraction is a range test that is true only for integer values 3, 4
            // and 5: a value below 3 wraps to a huge unsigned number, so 2 gives 0xFFFFFFFF and
            // fails. These styles use the full lineWidth instead of lineWidth less 2.
            if (((uint)(((int)(style)) - 3)) <= 2u) {
                return global::Utilities.Numerics.NumericExtensions.RoundUpToMultiple(global::Utilities.Numerics.NumericExtensions.Clamp(lineWidth, 0, maximum), 2);
            }
            // Every style not matched above, None included, gets an inset of 0.
            return 0;
        }
        
        /// <summary>
        /// Collapses the styles whose integer values are 9, 11, 13, 14, 16 and 22 to 25 onto a
        /// simpler style. Any other value comes back unchanged; for example, value 16 becomes
        /// CrossBar and value 10 is returned as it was.
        /// </summary>
        public static Quaratia.Platform.ArrowStyle ToSimpleArrowStyle(this Quaratia.Platform.ArrowStyle style) {
            switch ((int)(style)) {
                case 9:
                    return Quaratia.Platform.ArrowStyle.ReverseCrow;
                case 11:
                    return Quaratia.Platform.ArrowStyle.FilledTriangle;
                case 13:
                    return Quaratia.Platform.ArrowStyle.HollowTriangle;
                case 14:
                case 16:
                case 23:
                case 25:
                    return Quaratia.Platform.ArrowStyle.CrossBar;
                case 22:
                case 24:
                    return Quaratia.Platform.ArrowStyle.Crow;
                default:
                    return style;
            }
        }
        
        /// <summary>
        /// Uses a different table and a None default, unlike ToSimpleArrowStyle. Here 25 gives
        /// ReverseCrow rather than CrossBar, 24 gives CrossBar rather than Crow, and 22 and 23 give
        /// HollowCircle. Value 16 is not listed, so it becomes None here but CrossBar there.
        /// </summary>
        public static Quaratia.Platform.ArrowStyle ToBasicArrowStyle(this Quaratia.Platform.ArrowStyle style) {
            switch ((int)(style)) {
                case 9:
                case 25:
                    return Quaratia.Platform.ArrowStyle.ReverseCrow;
                case 11:
                    return Quaratia.Platform.ArrowStyle.FilledTriangle;
                case 13:
                    return Quaratia.Platform.ArrowStyle.HollowTriangle;
                case 14:
                case 24:
                    return Quaratia.Platform.ArrowStyle.CrossBar;
                case 22:
                case 23:
                    return Quaratia.Platform.ArrowStyle.HollowCircle;
                default:
                    return Quaratia.Platform.ArrowStyle.None;
            }
        }
        
        /// <summary>
        /// True for the four Large styles and also for SkinnyTriangle; each check is exact
        /// equality, checked one after another.
        /// </summary>
        public static bool IsLargeArrow(this Quaratia.Platform.ArrowStyle style) {
            if (((style == Quaratia.Platform.ArrowStyle.LargeHollowDiamond) 
                        == true)) {
                return true;
            }
            if (((style == Quaratia.Platform.ArrowStyle.LargeFilledDiamond) 
                        == true)) {
                return true;
            }
            if (((style == Quaratia.Platform.ArrowStyle.LargeHollowTriangle) 
                        == true)) {
                return true;
            }
            if (((style == Quaratia.Platform.ArrowStyle.LargeFilledTriangle) 
                        == true)) {
                return true;
            }
            return (style == Quaratia.Platform.ArrowStyle.SkinnyTriangle);
        }
        
        /// <summary>
        /// The BoxModel tests compare for exact equality, one member each.
        /// </summary>
        public static bool IsPre7(this Quaratia.Platform.BoxModel model) {
            return ((model == Quaratia.Platform.BoxModel.Pre7) 
                        == true);
        }
        
        public static bool IsBorderBox(this Quaratia.Platform.BoxModel model) {
            return ((model == Quaratia.Platform.BoxModel.BorderBox) 
                        == true);
        }
        
        public static bool IsOutside(this Quaratia.Platform.BoxModel model) {
            return ((model == Quaratia.Platform.BoxModel.Outside) 
                        == true);
        }
        
        /// <summary>
        /// Each listed browser maps to a UIVh-wrapped string. An unlisted value throws
        /// System.Exception, so a new Browser member needs a case here before it can be displayed.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.Browser browser) {
            switch (browser) {
                case Quaratia.Platform.Browser.Default:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375612));
                case Quaratia.Platform.Browser.None:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375646));
                case Quaratia.Platform.Browser.InternetExplorer:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375672));
                case Quaratia.Platform.Browser.Firefox:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375710));
                case Quaratia.Platform.Browser.Safari:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375728));
                case Quaratia.Platform.Browser.Chrome:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375744));
                case Quaratia.Platform.Browser.Edge:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375760));
                default:
                    // string.Format inserts the enum's ToString text: the member name, or the bare
                    // number for a value with no member.
                    throw new System.Exception(string.Format(lLQ0.ELQe.ULf1(375772), browser));
            }
        }
        
        /// <summary>
        /// The ButtonState tests compare for exact equality; Indeterminate checks the member named
        /// Undetermined.
        /// </summary>
        public static bool Selected(this Quaratia.Platform.ButtonState state) {
            return ((state == Quaratia.Platform.ButtonState.Selected) 
                        == true);
        }
        
        public static bool Unselected(this Quaratia.Platform.ButtonState state) {
            return ((state == Quaratia.Platform.ButtonState.Unselected) 
                        == true);
        }
        
        public static bool Indeterminate(this Quaratia.Platform.ButtonState state) {
            return ((state == Quaratia.Platform.ButtonState.Undetermined) 
                        == true);
        }
        
        /// <summary>
        /// The ConnectorType tests compare for exact equality, one member each.
        /// </summary>
        public static bool IsRoundedTurn(this Quaratia.Platform.ConnectorType type) {
            return ((type == Quaratia.Platform.ConnectorType.RoundedTurn) 
                        == true);
        }
        
        public static bool IsSharpTurn(this Quaratia.Platform.ConnectorType type) {
            return ((type == Quaratia.Platform.ConnectorType.SharpTurn) == true);
        }
        
        /// <summary>
        /// Groups the two turn-based connector types: RoundedTurn and SharpTurn both return true
        /// from the case labels.
        /// </summary>
        public static bool IsTurn(this Quaratia.Platform.ConnectorType type) {
            switch (type) {
                case Quaratia.Platform.ConnectorType.RoundedTurn:
                case Quaratia.Platform.ConnectorType.SharpTurn:
                    return true;
                default:
                    return (type == Quaratia.Platform.ConnectorType.RoundedTurn);
            }
        }
        
        /// <summary>
        /// The Line test is exact equality, with no check for other connector types.
        /// </summary>
        public static bool Line(this Quaratia.Platform.ConnectorType type) {
            return ((type == Quaratia.Platform.ConnectorType.Line) == true);
        }
        
        public static bool IsSimpleCurve(this Quaratia.Platform.ConnectorType type) {
            return ((type == Quaratia.Platform.ConnectorType.SimpleCurve) 
                        == true);
        }
        
        /// <summary>
        /// The ControlSize tests compare for exact equality, so Regular() is false for RegularTall
        /// and RegularDoubleTall, which are separate values.
        /// </summary>
        public static bool Regular(this Quaratia.Platform.ControlSize size) {
            return ((size == Quaratia.Platform.ControlSize.Regular) 
                        == true);
        }
        
        public static bool IsSmall(this Quaratia.Platform.ControlSize size) {
            return ((size == Quaratia.Platform.ControlSize.Small) == true);
        }
        
        public static bool IsMini(this Quaratia.Platform.ControlSize size) {
            return ((size == Quaratia.Platform.ControlSize.Mini) == true);
        }
        
        public static bool IsRegularTall(this Quaratia.Platform.ControlSize size) {
            return ((size == Quaratia.Platform.ControlSize.RegularTall) 
                        == true);
        }
        
        public static bool IsRegularDoubleTall(this Quaratia.Platform.ControlSize size) {
            return ((size == Quaratia.Platform.ControlSize.RegularDoubleTall) 
                        == true);
        }
        
        /// <summary>
        /// The AxDialogResult tests compare for exact equality, one result each.
        /// </summary>
        public static bool None(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.None) 
                        == true);
        }
        
        public static bool OK(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.OK) == true);
        }
        
        public static bool Cancel(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.Cancel) 
                        == true);
        }
        
        public static bool IsAbort(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.Abort) 
                        == true);
        }
        
        public static bool IsRetry(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.Retry) 
                        == true);
        }
        
        public static bool Ignore(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.Ignore) 
                        == true);
        }
        
        public static bool Yes(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.Yes) 
                        == true);
        }
        
        public static bool No(this Quaratia.Platform.AxDialogResult result) {
            return ((result == Quaratia.Platform.AxDialogResult.No) 
                        == true);
        }
        
        /// <summary>
        /// Returns the raw ULf1 string without the UIVh wrapping used elsewhere, so the result is
        /// exactly what ParseDiagramUnits compares against. Pixels and any other value share the
        /// default string.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.DiagramUnits units) {
            switch (units) {
                case Quaratia.Platform.DiagramUnits.Inches:
                    return lLQ0.ELQe.ULf1(375820);
                case Quaratia.Platform.DiagramUnits.Centimeters:
                    return lLQ0.ELQe.ULf1(375836);
                default:
                    return lLQ0.ELQe.ULf1(375862);
            }
        }
        
        /// <summary>
        /// Inverse of the DiagramUnits ToDisplayString: it matches the two strings that method
        /// returns and maps every other string to Pixels. The cast throws InvalidCastException for
        /// a non-string object. A null value casts to a null string, matches neither value, and
        /// gives Pixels.
        /// </summary>
        public static Quaratia.Platform.DiagramUnits ParseDiagramUnits(object value) {
            if (((string)(value) == lLQ0.ELQe.ULf1(375820))) {
                return Quaratia.Platform.DiagramUnits.Inches;
            }
            if (((string)(value) == lLQ0.ELQe.ULf1(375836))) {
                return Quaratia.Platform.DiagramUnits.Centimeters;
            }
            return Quaratia.Platform.DiagramUnits.Pixels;
        }
        
        /// <summary>
        /// Converts through inches: the first switch turns the value into inches and the second
        /// turns inches into the target unit. For example, 5.08 Centimeters becomes 5.08 / 2.54 = 2
        /// inches, then 2 times the factor from B12G.C123.Information.aLJE() in Pixels. Equal units
        /// return the value before either switch, so even an unlisted unit converts to itself.
        /// </summary>
        public static double ConvertTo(this Quaratia.Platform.DiagramUnits from, Quaratia.Platform.DiagramUnits to, double value) {
            double result = default(double);
            if ((to == from)) {
                return value;
            }
            switch (from) {
                case Quaratia.Platform.DiagramUnits.Inches:
                    result = value;
                    break;
                case Quaratia.Platform.DiagramUnits.Pixels:
                    result = (value / B12G.C123.Information.aLJE());
                    break;
                case Quaratia.Platform.DiagramUnits.Centimeters:
                    result = (value / 2.54);
                    break;
                default:
                    // An unlisted source unit yields 0 inches, so the result is 0 in every target
                    // unit.
                    result = 0;
                    break;
            }
            switch (to) {
                case Quaratia.Platform.DiagramUnits.Inches:
                    return result;
                case Quaratia.Platform.DiagramUnits.Pixels:
                    return (result * B12G.C123.Information.aLJE());
                case Quaratia.Platform.DiagramUnits.Centimeters:
                    return (result * 2.54);
                default:
                    // An unlisted target throws even when the source unit is known, unless it
                    // equals the source unit.
                    throw new System.Exception(lLQ0.ELQe.ULf1(375878));
            }
        }
        
        /// <summary>
        /// The argument order is the reverse of ConvertTo: the extended value is the target and the
        /// second argument the source. All four fields use the same factor, so the rectangle is
        /// scaled about the origin and not shifted; for example, X 2.54 and Width 5.08 in
        /// Centimeters become X 1 and Width 2 in Inches.
        /// </summary>
        public static gxqi.Qxqy ConvertFrom(this Quaratia.Platform.DiagramUnits target, Quaratia.Platform.DiagramUnits source, gxqi.Qxqy rectangle) {
            return new gxqi.Qxqy(source.ConvertTo(target, rectangle.X), source.ConvertTo(target, rectangle.Y), source.ConvertTo(target, rectangle.Width), source.ConvertTo(target, rectangle.Height));
        }
        
        /// <summary>
        /// Converts X and Y separately, with the same target-then-source argument order.
        /// </summary>
        public static global::Geometry.Vector2D ConvertFrom(this Quaratia.Platform.DiagramUnits target, Quaratia.Platform.DiagramUnits source, global::Geometry.Vector2D point) {
            return new global::Geometry.Vector2D(source.ConvertTo(target, point.X), source.ConvertTo(target, point.Y));
        }
        
        /// <summary>
        /// Converts Width and Height separately, with the same argument order as the rectangle
        /// overload.
        /// </summary>
        public static global::Geometry.Size2D ConvertFrom(this Quaratia.Platform.DiagramUnits target, Quaratia.Platform.DiagramUnits source, global::Geometry.Size2D size) {
            return new global::Geometry.Size2D(source.ConvertTo(target, size.Width), source.ConvertTo(target, size.Height));
        }
        
        /// <summary>
        /// Short unit labels as raw ULf1 strings; Pixels and any unlisted unit share the default
        /// label.
        /// </summary>
        public static string Abbreviation(this Quaratia.Platform.DiagramUnits units) {
            switch (units) {
                case Quaratia.Platform.DiagramUnits.Inches:
                    return lLQ0.ELQe.ULf1(156946);
                case Quaratia.Platform.DiagramUnits.Centimeters:
                    return lLQ0.ELQe.ULf1(375954);
                default:
                    return lLQ0.ELQe.ULf1(99744);
            }
        }
        
        /// <summary>
        /// The DiagramType tests compare for exact equality.
        /// </summary>
        public static bool Wireframe(this Quaratia.Platform.DiagramType type) {
            return ((type == Quaratia.Platform.DiagramType.Wireframe) == true);
        }
        
        public static bool Flow(this Quaratia.Platform.DiagramType type) {
            return ((type == Quaratia.Platform.DiagramType.Flow) == true);
        }
        
        /// <summary>
        /// Within Direction, the plain-named tests compare exactly, while the Has forms use
        /// Enum.HasFlag, which is true when every bit of the argument is set. A value that carries
        /// the Left bit along with other bits passes HasLeft but fails Left().
        /// </summary>
        public static bool None(this Quaratia.Platform.Direction direction) {
            return ((direction == Quaratia.Platform.Direction.None) == true);
        }
        
        public static bool Left(this Quaratia.Platform.Direction direction) {
            return ((direction == Quaratia.Platform.Direction.Left) == true);
        }
        
        public static bool HasLeft(this Quaratia.Platform.Direction direction) {
            return direction.HasFlag(Quaratia.Platform.Direction.Left);
        }
        
        public static bool Up(this Quaratia.Platform.Direction direction) {
            return ((direction == Quaratia.Platform.Direction.Up) == true);
        }
        
        public static bool HasUp(this Quaratia.Platform.Direction direction) {
            return direction.HasFlag(Quaratia.Platform.Direction.Up);
        }
        
        public static bool Right(this Quaratia.Platform.Direction direction) {
            return ((direction == Quaratia.Platform.Direction.Right) == true);
        }
        
        public static bool HasRight(this Quaratia.Platform.Direction direction) {
            return direction.HasFlag(Quaratia.Platform.Direction.Right);
        }
        
        public static bool Down(this Quaratia.Platform.Direction direction) {
            return ((direction == Quaratia.Platform.Direction.Down) == true);
        }
        
        public static bool HasDown(this Quaratia.Platform.Direction direction) {
            return direction.HasFlag(Quaratia.Platform.Direction.Down);
        }
        
        /// <summary>
        /// True only for exactly Left or Right. A value combining Left with another bit fails,
        /// because both checks are exact.
        /// </summary>
        public static bool Horizontal(this Quaratia.Platform.Direction direction) {
            if (((direction == Quaratia.Platform.Direction.Left) == true)) {
                return true;
            }
            return (direction == Quaratia.Platform.Direction.Right);
        }
        
        /// <summary>
        /// True only for exactly Up or Down; combined values fail as in Horizontal.
        /// </summary>
        public static bool Vertical(this Quaratia.Platform.Direction direction) {
            if (((direction == Quaratia.Platform.Direction.Up) == true)) {
                return true;
            }
            return (direction == Quaratia.Platform.Direction.Down);
        }
        
        /// <summary>
        /// Swaps each single direction with its opposite. None and combined values give None.
        /// </summary>
        public static Quaratia.Platform.Direction Opposite(this Quaratia.Platform.Direction direction) {
            switch (direction) {
                case Quaratia.Platform.Direction.Left:
                    return Quaratia.Platform.Direction.Right;
                case Quaratia.Platform.Direction.Up:
                    return Quaratia.Platform.Direction.Down;
                case Quaratia.Platform.Direction.Right:
                    return Quaratia.Platform.Direction.Left;
                case Quaratia.Platform.Direction.Down:
                    return Quaratia.Platform.Direction.Up;
                default:
                    return Quaratia.Platform.Direction.None;
            }
        }
        
        /// <summary>
        /// Subtracts the two indexes in DirectionOrder and multiplies by 90 before passing the
        /// result to NormalizeAngle. For example, Down (index 3) from Left (0) gives 270, and Left
        /// from Down gives -270 before normalizing. A direction not in the list, such as None, has
        /// index -1, so it counts as one step before Left.
        /// </summary>
        public static double AngleFrom(this Quaratia.Platform.Direction direction, Quaratia.Platform.Direction reference) {
            return global::Utilities.Numerics.NumericExtensions.NormalizeAngle(((DirectionOrder.IndexOf(direction) 
                            - DirectionOrder.IndexOf(reference)) 
                            * 90));
        }
        
        /// <summary>
        /// Down adds to Y and Up subtracts, so Y grows downward in this coordinate space. For
        /// example, (10, 10) moved 5 Up becomes (10, 5). None and combined directions return the
        /// point unchanged, and a negative distance moves the point the other way.
        /// </summary>
        public static global::Geometry.Vector2D Offset(this global::Geometry.Vector2D point, double distance, Quaratia.Platform.Direction direction) {
            switch (direction) {
                case Quaratia.Platform.Direction.Right:
                    return new global::Geometry.Vector2D((point.X + distance), point.Y);
                case Quaratia.Platform.Direction.Left:
                    return new global::Geometry.Vector2D((point.X - distance), point.Y);
                case Quaratia.Platform.Direction.Down:
                    return new global::Geometry.Vector2D(point.X, (point.Y + distance));
                case Quaratia.Platform.Direction.Up:
                    return new global::Geometry.Vector2D(point.X, (point.Y - distance));
                default:
                    return point;
            }
        }
        
        /// <summary>
        /// Directions display as raw ULf1 strings. None and combined values share the default
        /// string and do not throw.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.Direction direction) {
            switch (direction) {
                case Quaratia.Platform.Direction.Left:
                    return lLQ0.ELQe.ULf1(62102);
                case Quaratia.Platform.Direction.Up:
                    return lLQ0.ELQe.ULf1(62690);
                case Quaratia.Platform.Direction.Right:
                    return lLQ0.ELQe.ULf1(62072);
                case Quaratia.Platform.Direction.Down:
                    return lLQ0.ELQe.ULf1(62708);
                default:
                    return lLQ0.ELQe.ULf1(31276);
            }
        }
        
        /// <summary>
        /// Uses the same ULf1 arguments as ToKey and adds the UIVh wrapping, so the display text
        /// and the key come from the same source. An unlisted type throws.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.DocumentDataType type) {
            switch (type) {
                case Quaratia.Platform.DocumentDataType.Text:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79278));
                case Quaratia.Platform.DocumentDataType.Number:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79588));
                case Quaratia.Platform.DocumentDataType.Date:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79616));
                case Quaratia.Platform.DocumentDataType.SelectList:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109050));
                case Quaratia.Platform.DocumentDataType.Hyperlink:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375962));
                case Quaratia.Platform.DocumentDataType.Workflow:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(375984));
                default:
                    throw new System.Exception(lLQ0.ELQe.ULf1(376004));
            }
        }
        
        /// <summary>
        /// Returns the strings ParseDocumentDataType compares against, so ToKey followed by parsing
        /// gives back the original value for all six types.
        /// </summary>
        public static string ToKey(this Quaratia.Platform.DocumentDataType type) {
            switch (type) {
                case Quaratia.Platform.DocumentDataType.Text:
                    return lLQ0.ELQe.ULf1(79278);
                case Quaratia.Platform.DocumentDataType.Number:
                    return lLQ0.ELQe.ULf1(79588);
                case Quaratia.Platform.DocumentDataType.Date:
                    return lLQ0.ELQe.ULf1(79616);
                case Quaratia.Platform.DocumentDataType.SelectList:
                    return lLQ0.ELQe.ULf1(109050);
                case Quaratia.Platform.DocumentDataType.Hyperlink:
                    return lLQ0.ELQe.ULf1(375962);
                case Quaratia.Platform.DocumentDataType.Workflow:
                    return lLQ0.ELQe.ULf1(375984);
                default:
                    throw new System.Exception(lLQ0.ELQe.ULf1(376004));
            }
        }
        
        /// <summary>
        /// Checks the six keys in order, and the first match wins. An unmatched string or null
        /// throws the same exception as ToKey, while a non-string object throws
        /// InvalidCastException at the cast.
        /// </summary>
        public static Quaratia.Platform.DocumentDataType ParseDocumentDataType(object value) {
            if (((string)(value) == lLQ0.ELQe.ULf1(79278))) {
                return Quaratia.Platform.DocumentDataType.Text;
            }
            if (((string)(value) == lLQ0.ELQe.ULf1(79588))) {
                return Quaratia.Platform.DocumentDataType.Number;
            }
            if (((string)(value) == lLQ0.ELQe.ULf1(79616))) {
                return Quaratia.Platform.DocumentDataType.Date;
            }
            if (((string)(value) == lLQ0.ELQe.ULf1(109050))) {
                return Quaratia.Platform.DocumentDataType.SelectList;
            }
            if (((string)(value) == lLQ0.ELQe.ULf1(375962))) {
                return Quaratia.Platform.DocumentDataType.Hyperlink;
            }
            if (((string)(value) == lLQ0.ELQe.ULf1(375984))) {
                return Quaratia.Platform.DocumentDataType.Workflow;
            }
            throw new System.Exception(lLQ0.ELQe.ULf1(376004));
        }
        
        /// <summary>
        /// All() is exact equality, while Copy, Link, Move and HasScroll are bit-mask tests. A
        /// value with both Copy and Move set passes Copy() and Move(), but passes All() only if it
        /// equals All exactly.
        /// </summary>
        public static bool All(this Quaratia.Platform.AxDragDropEffects effect) {
            return ((effect == Quaratia.Platform.AxDragDropEffects.All) 
                        == true);
        }
        
        public static bool Copy(this Quaratia.Platform.AxDragDropEffects effect) {
            return ((effect & Quaratia.Platform.AxDragDropEffects.Copy) 
                        == Quaratia.Platform.AxDragDropEffects.Copy);
        }
        
        public static bool Link(this Quaratia.Platform.AxDragDropEffects effect) {
            return ((effect & Quaratia.Platform.AxDragDropEffects.Link) 
                        == Quaratia.Platform.AxDragDropEffects.Link);
        }
        
        public static bool Move(this Quaratia.Platform.AxDragDropEffects effect) {
            return ((effect & Quaratia.Platform.AxDragDropEffects.Move) 
                        == Quaratia.Platform.AxDragDropEffects.Move);
        }
        
        /// <summary>
        /// None is exact equality, so any set bit makes it false.
        /// </summary>
        public static bool None(this Quaratia.Platform.AxDragDropEffects effect) {
            return ((effect == Quaratia.Platform.AxDragDropEffects.None) 
                        == true);
        }
        
        public static bool HasScroll(this Quaratia.Platform.AxDragDropEffects effect) {
            return ((effect & Quaratia.Platform.AxDragDropEffects.Scroll) 
                        == Quaratia.Platform.AxDragDropEffects.Scroll);
        }
        
        /// <summary>
        /// None and Normal compare exactly, while Italic and Oblique test bits, so Normal() is
        /// false for a value that adds any other bit to Normal.
        /// </summary>
        public static bool None(this Quaratia.Platform.AxFontStyle style) {
            return ((style == Quaratia.Platform.AxFontStyle.None) 
                        == true);
        }
        
        public static bool Normal(this Quaratia.Platform.AxFontStyle style) {
            return ((style == Quaratia.Platform.AxFontStyle.Normal) 
                        == true);
        }
        
        public static bool Italic(this Quaratia.Platform.AxFontStyle style) {
            return ((style & Quaratia.Platform.AxFontStyle.Italic) 
                        == Quaratia.Platform.AxFontStyle.Italic);
        }
        
        public static bool Oblique(this Quaratia.Platform.AxFontStyle style) {
            return ((style & Quaratia.Platform.AxFontStyle.Oblique) 
                        == Quaratia.Platform.AxFontStyle.Oblique);
        }
        
        /// <summary>
        /// True when either slant bit is present, checking Italic first and then Oblique.
        /// </summary>
        public static bool IsSlanted(this Quaratia.Platform.AxFontStyle style) {
            if (style.Italic()) {
                return true;
            }
            return style.Oblique();
        }
        
        /// <summary>
        /// Passes the result of IsSlanted to nI9b.oI9j.VIHq and returns the BoolOverride it
        /// produces.
        /// </summary>
        public static Quaratia.Constants.BoolOverride ToSlantedOverride(this Quaratia.Platform.AxFontStyle style) {
            return nI9b.oI9j.VIHq(style.IsSlanted());
        }
        
        /// <summary>
        /// Scores how well an available style matches a requested one, on three levels: 0 for an
        /// exact match, 1000 for two different non-normal styles, and 100000 when exactly one of
        /// them is Normal. For example, Italic requested against Oblique scores 1000, and Normal
        /// against Italic scores 100000. Two Normal styles score 0 at the first check.
        /// </summary>
        public static int MatchCost(this Quaratia.Platform.AxFontStyle requested, Quaratia.Platform.AxFontStyle available) {
            if (requested.Normal()) {
                if (available.Normal()) {
                    return 0;
                }
                return 100000;
            }
            if (available.Normal()) {
                return 100000;
            }
            if ((requested == available)) {
                return 0;
            }
            return 1000;
        }
        
        /// <summary>
        /// Checks Normal, then Italic, then Oblique. A value with both slant bits reports Italic,
        /// and None or any other value falls through to the last string.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.AxFontStyle style) {
            if (style.Normal()) {
                return lLQ0.ELQe.ULf1(291236);
            }
            if (style.Italic()) {
                return lLQ0.ELQe.ULf1(44816);
            }
            if (style.Oblique()) {
                return lLQ0.ELQe.ULf1(376052);
            }
            return lLQ0.ELQe.ULf1(277840);
        }
        
        /// <summary>
        /// The AxFormWindowState tests compare for exact equality.
        /// </summary>
        public static bool Normal(this Quaratia.Platform.AxFormWindowState state) {
            return ((state == Quaratia.Platform.AxFormWindowState.Normal) 
                        == true);
        }
        
        public static bool IsMinimized(this Quaratia.Platform.AxFormWindowState state) {
            return ((state == Quaratia.Platform.AxFormWindowState.Minimized) 
                        == true);
        }
        
        public static bool IsMaximized(this Quaratia.Platform.AxFormWindowState state) {
            return ((state == Quaratia.Platform.AxFormWindowState.Maximized) 
                        == true);
        }
        
        public static bool IsFullScreen(this Quaratia.Platform.AxFormWindowState state) {
            return ((state == Quaratia.Platform.AxFormWindowState.FullScreen) 
                        == true);
        }
        
        /// <summary>
        /// The AxImageFormat tests compare for exact equality; MemoryBmp is a separate value, so
        /// IsBmp is false for it.
        /// </summary>
        public static bool IsUnsupported(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Unsupported) 
                        == true);
        }
        
        public static bool Unknown(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Unknown) 
                        == true);
        }
        
        public static bool IsBmp(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Bmp) 
                        == true);
        }
        
        public static bool IsEmf(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Emf) 
                        == true);
        }
        
        public static bool IsExif(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Exif) 
                        == true);
        }
        
        public static bool IsGif(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Gif) 
                        == true);
        }
        
        public static bool Icon(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Icon) 
                        == true);
        }
        
        public static bool IsJpg(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Jpg) 
                        == true);
        }
        
        public static bool IsMemoryBmp(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.MemoryBmp) 
                        == true);
        }
        
        public static bool IsPng(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Png) 
                        == true);
        }
        
        public static bool IsTiff(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Tiff) 
                        == true);
        }
        
        public static bool IsWmf(this Quaratia.Platform.AxImageFormat format) {
            return ((format == Quaratia.Platform.AxImageFormat.Wmf) 
                        == true);
        }
        
        /// <summary>
        /// True only for Stretch, StretchContain and StretchCover; every other repeat mode returns
        /// false.
        /// </summary>
        public static bool IsStretched(this Quaratia.Platform.ImageRepeat repeat) {
            switch (repeat) {
                case Quaratia.Platform.ImageRepeat.Stretch:
                    return true;
                case Quaratia.Platform.ImageRepeat.StretchContain:
                    return true;
            }
            return (repeat == Quaratia.Platform.ImageRepeat.StretchCover);
        }
        
        /// <summary>
        /// The LayoutAlignment tests compare for exact equality, one member each.
        /// </summary>
        public static bool Fill(this Quaratia.Platform.LayoutAlignment alignment) {
            return ((alignment == Quaratia.Platform.LayoutAlignment.Fill) 
                        == true);
        }
        
        public static bool IsFit(this Quaratia.Platform.LayoutAlignment alignment) {
            return ((alignment == Quaratia.Platform.LayoutAlignment.Fit) 
                        == true);
        }
        
        public static bool IsFitCenter(this Quaratia.Platform.LayoutAlignment alignment) {
            return ((alignment == Quaratia.Platform.LayoutAlignment.FitCenter) 
                        == true);
        }
        
        public static bool Near(this Quaratia.Platform.LayoutAlignment alignment) {
            return ((alignment == Quaratia.Platform.LayoutAlignment.Near) 
                        == true);
        }
        
        public static bool Center(this Quaratia.Platform.LayoutAlignment alignment) {
            return ((alignment == Quaratia.Platform.LayoutAlignment.Center) 
                        == true);
        }
        
        public static bool Far(this Quaratia.Platform.LayoutAlignment alignment) {
            return ((alignment == Quaratia.Platform.LayoutAlignment.Far) 
                        == true);
        }
        
        /// <summary>
        /// True for Fit, Center, FitCenter and Far; Near and Fill return false, as does any value
        /// not matched by the four exact tests.
        /// </summary>
        public static bool IsOffsetAlignment(this Quaratia.Platform.LayoutAlignment alignment) {
            if (alignment.IsFit()) {
                return true;
            }
            if (alignment.Center()) {
                return true;
            }
            if (alignment.IsFitCenter()) {
                return true;
            }
            return alignment.Far();
        }
        
        /// <summary>
        /// Returns a sign instead of a distance: 0 for Normal, -1 for Superscript and +1 for
        /// Subscript. Any other value throws ArgumentOutOfRangeException, whose parameter name
        /// comes from ULf1.
        /// </summary>
        public static float ScriptOffset(this Quaratia.Platform.Baseline baseline) {
            switch (baseline) {
                case Quaratia.Platform.Baseline.Normal:
                    return 0;
                case Quaratia.Platform.Baseline.Superscript:
                    return -1;
                case Quaratia.Platform.Baseline.Subscript:
                    return 1;
                default:
                    throw new System.ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(376070));
            }
        }
        
        public static bool None(this Quaratia.Platform.LicenseExpirationState state) {
            return ((state & Quaratia.Platform.LicenseExpirationState.None) == 0);
        }
        
        /// <summary>
        /// The LicenseExpirationState tests check bits, so a state can carry more than one
        /// condition and each test sees only its own bits.
        /// </summary>
        public static bool IsValid(this Quaratia.Platform.LicenseExpirationState state) {
            return ((state & Quaratia.Platform.LicenseExpirationState.Valid) 
                        == Quaratia.Platform.LicenseExpirationState.Valid);
        }
        
        public static bool IsIncorrectLicensee(this Quaratia.Platform.LicenseExpirationState state) {
            return ((state & Quaratia.Platform.LicenseExpirationState.IncorrectLicensee) 
                        == Quaratia.Platform.LicenseExpirationState.IncorrectLicensee);
        }
        
        public static bool IsExpired(this Quaratia.Platform.LicenseExpirationState state) {
            return ((state & Quaratia.Platform.LicenseExpirationState.Expired) 
                        == Quaratia.Platform.LicenseExpirationState.Expired);
        }
        
        public static bool IsBlocked(this Quaratia.Platform.LicenseExpirationState state) {
            return ((state & Quaratia.Platform.LicenseExpirationState.Blocked) 
                        == Quaratia.Platform.LicenseExpirationState.Blocked);
        }
        
        /// <summary>
        /// The LicenseStatusMessage tests check bits, except None, which compares exactly; a
        /// message with both Expired and Warning set passes both tests but fails None().
        /// </summary>
        public static bool IsExpired(this Quaratia.Platform.LicenseStatusMessage state) {
            return ((state & Quaratia.Platform.LicenseStatusMessage.Expired) 
                        == Quaratia.Platform.LicenseStatusMessage.Expired);
        }
        
        public static bool NeedsServerRefresh(this Quaratia.Platform.LicenseStatusMessage state) {
            return ((state & Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh) 
                        == Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh);
        }
        
        public static bool None(this Quaratia.Platform.LicenseStatusMessage state) {
            return ((state == Quaratia.Platform.LicenseStatusMessage.None) 
                        == true);
        }
        
        public static bool IsRemoved(this Quaratia.Platform.LicenseStatusMessage state) {
            return ((state & Quaratia.Platform.LicenseStatusMessage.Removed) 
                        == Quaratia.Platform.LicenseStatusMessage.Removed);
        }
        
        public static bool Beta(this Quaratia.Platform.LicenseStatusMessage state) {
            return ((state & Quaratia.Platform.LicenseStatusMessage.Beta) 
                        == Quaratia.Platform.LicenseStatusMessage.Beta);
        }
        
        public static bool Warning(this Quaratia.Platform.LicenseStatusMessage state) {
            return ((state & Quaratia.Platform.LicenseStatusMessage.Warning) 
                        == Quaratia.Platform.LicenseStatusMessage.Warning);
        }
        
        /// <summary>
        /// None and Solid return before the cap is changed, so solid pens keep their existing cap.
        /// The pen argument must be a AxShape.AxLinePen, or the cast below throws InvalidCastException.
        /// </summary>
        public static void ApplyLineStyle(this object pen, Quaratia.Platform.LineStyle lineStyle) {
            if ((lineStyle == Quaratia.Platform.LineStyle.None)) {
                return;
            }
            if ((lineStyle == Quaratia.Platform.LineStyle.Solid)) {
                return;
            }
            ((AxShape.AxLinePen)(pen)).pAnm(Quaratia.Platform.AxDashCap.Round);
            // Dictionary's indexer throws KeyNotFoundException for a style with no entry, so every
            // LineStyle except None and Solid must have a key in LineDashPatterns.
            object dash = LineDashPatterns[lineStyle];
            // A predefined style goes to the pen unchanged. An array pattern first sets the style
            // to Custom and then passes the same array object that is stored in LineDashPatterns.
            if (dash is Quaratia.Platform.AxDashStyle) {
                ((AxShape.AxLinePen)(pen)).qAnw(((Quaratia.Platform.AxDashStyle)(dash)));
            }
            else {
                ((AxShape.AxLinePen)(pen)).qAnw(Quaratia.Platform.AxDashStyle.Custom);
                ((AxShape.AxLinePen)(pen)).iAnQ(((double[])(dash)));
            }
        }
        
        /// <summary>
        /// Chooses the comparison from the runtime type of clause; the first matching check wins.
        /// Because is also matches derived types, a type deriving from one checked earlier stops
        /// the chain there. A null clause or any other type gives LogicalComparison.Null.
        /// </summary>
        public static Quaratia.Platform.LogicalComparison ToLogicalComparison(this object clause) {
            if ((clause is HqzK.Oqzu)) {
                return Quaratia.Platform.LogicalComparison.Equals;
            }
            if ((clause is Oqza.Qqzl)) {
                return Quaratia.Platform.LogicalComparison.NotEquals;
            }
            if ((clause is Qqz7.fqzk)) {
                return Quaratia.Platform.LogicalComparison.LessThan;
            }
            if ((clause is HqzC.BqzD)) {
                return Quaratia.Platform.LogicalComparison.LessThanEqualTo;
            }
            if ((clause is Fqz6.lqzR)) {
                return Quaratia.Platform.LogicalComparison.GreaterThan;
            }
            if ((clause is oqz5.KqzP)) {
                return Quaratia.Platform.LogicalComparison.GreaterThanEqualTo;
            }
            if ((clause is iqz8.fqz4)) {
                return Quaratia.Platform.LogicalComparison.And;
            }
            if ((clause is Uqz2.MqzJ)) {
                return Quaratia.Platform.LogicalComparison.Or;
            }
            return Quaratia.Platform.LogicalComparison.Null;
        }
        
        /// <summary>
        /// The AxMouseButtons tests compare for exact equality, so a value with two buttons pressed
        /// fails each single-button test.
        /// </summary>
        public static bool None(this Quaratia.Platform.AxMouseButtons button) {
            return ((button == Quaratia.Platform.AxMouseButtons.None) 
                        == true);
        }
        
        public static bool Left(this Quaratia.Platform.AxMouseButtons button) {
            return ((button == Quaratia.Platform.AxMouseButtons.Left) 
                        == true);
        }
        
        public static bool Middle(this Quaratia.Platform.AxMouseButtons button) {
            return ((button == Quaratia.Platform.AxMouseButtons.Middle) 
                        == true);
        }
        
        public static bool Right(this Quaratia.Platform.AxMouseButtons button) {
            return ((button == Quaratia.Platform.AxMouseButtons.Right) 
                        == true);
        }
        
        public static bool IsXButton1(this Quaratia.Platform.AxMouseButtons button) {
            return ((button == Quaratia.Platform.AxMouseButtons.XButton1) 
                        == true);
        }
        
        /// <summary>
        /// XButton2 is matched exactly, like the other button tests, and is separate from XButton1.
        /// </summary>
        public static bool IsXButton2(this Quaratia.Platform.AxMouseButtons button) {
            return ((button == Quaratia.Platform.AxMouseButtons.XButton2) 
                        == true);
        }
        
        /// <summary>
        /// Horizontal, Vertical and All all go through Allows, so each needs every bit of its flag.
        /// All() is true only when every bit of MovementFreedom.All is present.
        /// </summary>
        public static bool Horizontal(this Quaratia.Platform.MovementFreedom freedom) {
            return freedom.Allows(Quaratia.Platform.MovementFreedom.Horizontal);
        }
        
        public static bool Vertical(this Quaratia.Platform.MovementFreedom freedom) {
            return freedom.Allows(Quaratia.Platform.MovementFreedom.Vertical);
        }
        
        public static bool All(this Quaratia.Platform.MovementFreedom freedom) {
            return freedom.Allows(Quaratia.Platform.MovementFreedom.All);
        }
        
        /// <summary>
        /// Unlike the three tests above, None compares exactly instead of going through Allows.
        /// </summary>
        public static bool None(this Quaratia.Platform.MovementFreedom freedom) {
            return ((freedom == Quaratia.Platform.MovementFreedom.None) 
                        == true);
        }
        
        /// <summary>
        /// Requires all bits of flag: (freedom &amp; flag) == flag. With a multi-bit flag such as
        /// All, one missing bit makes it false.
        /// </summary>
        public static bool Allows(this Quaratia.Platform.MovementFreedom freedom, Quaratia.Platform.MovementFreedom flag) {
            return ((freedom & flag) == flag);
        }
        
        /// <summary>
        /// Movement with horizontal bits requires freedom to include Semi. Movement with vertical
        /// bits then returns whether freedom includes SemiVertical. Movement with neither returns
        /// true. For example, movement All passes only when freedom has both Semi and SemiVertical.
        /// </summary>
        public static bool AllowsMovement(this Quaratia.Platform.MovementFreedom freedom, Quaratia.Platform.MovementFreedom movement) {
            if (movement.Horizontal()) {
                if (!freedom.Allows(Quaratia.Platform.MovementFreedom.Semi)) {
                    return false;
                }
            }
            if (movement.Vertical()) {
                return freedom.Allows(Quaratia.Platform.MovementFreedom.SemiVertical);
            }
            return true;
        }
        
        public static Quaratia.Platform.MovementFreedom Rotated(this Quaratia.Platform.MovementFreedom movementFreedom, double angle) {
            // The angle is not normalized here, so 450 falls in neither range even though it
            // points the same way as 90. Both ranges lead to the same axis swap below.
            var isAngleHorizontal = global::Utilities.Numerics.NumericExtensions.IsBetween(angle, 45, 135, true); var isAngleVertical = global::Utilities.Numerics.NumericExtensions.IsBetween(angle, 225, 315, true);
            switch (movementFreedom) {
                // A quarter turn either way swaps the axis: Horizontal rotated by 90 becomes
                // Vertical, while rotated by 180 or 0 it stays Horizontal.
                case Quaratia.Platform.MovementFreedom.Horizontal:
                    if ((isAngleVertical || isAngleHorizontal)) {
                        return Quaratia.Platform.MovementFreedom.Vertical;
                    }
                    return movementFreedom;
                case Quaratia.Platform.MovementFreedom.Vertical:
                    if ((isAngleVertical || isAngleHorizontal)) {
                        return Quaratia.Platform.MovementFreedom.Horizontal;
                    }
                    return movementFreedom;
                // None and All are symmetric under rotation, so the angle does not affect them.
                case Quaratia.Platform.MovementFreedom.None:
                case Quaratia.Platform.MovementFreedom.All:
                    return movementFreedom;
                default:
                    // Any other value, such as a combination that includes the Semi bits, throws
                    // ArgumentOutOfRangeException.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// The Orientation tests compare for exact equality; None and Both fail both of them.
        /// </summary>
        public static bool Horizontal(this Quaratia.Platform.Orientation orientation) {
            return ((orientation == Quaratia.Platform.Orientation.Horizontal) 
                        == true);
        }
        
        public static bool Vertical(this Quaratia.Platform.Orientation orientation) {
            return ((orientation == Quaratia.Platform.Orientation.Vertical) 
                        == true);
        }
        
        /// <summary>
        /// Only Horizontal maps to Vertical; every other value, None and Both included, maps to
        /// Horizontal.
        /// </summary>
        public static Quaratia.Platform.Orientation Perpendicular(this Quaratia.Platform.Orientation orientation) {
            if ((orientation == Quaratia.Platform.Orientation.Horizontal)) {
                return Quaratia.Platform.Orientation.Vertical;
            }
            return Quaratia.Platform.Orientation.Horizontal;
        }
        
        /// <summary>
        /// The OS tests compare for exact equality.
        /// </summary>
        public static bool IsPC(this Quaratia.Platform.OS os) {
            return ((os == Quaratia.Platform.OS.PC) == true);
        }
        
        public static bool IsMac(this Quaratia.Platform.OS os) {
            return ((os == Quaratia.Platform.OS.Mac) == true);
        }
        
        /// <summary>
        /// Unlike Browser, an unlisted paper size returns an empty string instead of throwing.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.PaperSize size) {
            switch (size) {
                case Quaratia.Platform.PaperSize.Letter:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175812));
                case Quaratia.Platform.PaperSize.Legal:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175828));
                case Quaratia.Platform.PaperSize.Tabloid:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376090));
                case Quaratia.Platform.PaperSize.A4:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(175842));
                case Quaratia.Platform.PaperSize.A3:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376108));
                case Quaratia.Platform.PaperSize.B5Iso:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376116));
                case Quaratia.Platform.PaperSize.B4Iso:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376124));
                case Quaratia.Platform.PaperSize.Custom:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182842));
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// Letter, Legal and Tabloid are in inches (8.5 by 11 and so on), while A4, A3, B5Iso and
        /// B4Iso are in millimetres (A4 is 210 by 297). The Size2D carries no unit, so the caller
        /// must pair it with IsMetric. Custom returns Size2D.Unset, and any other value returns
        /// Size2D.Zero.
        /// </summary>
        public static global::Geometry.Size2D Size(this Quaratia.Platform.PaperSize size) {
            switch (size) {
                case Quaratia.Platform.PaperSize.Letter:
                    return new global::Geometry.Size2D(8.5, 11);
                case Quaratia.Platform.PaperSize.Legal:
                    return new global::Geometry.Size2D(8.5, 14);
                case Quaratia.Platform.PaperSize.Tabloid:
                    return new global::Geometry.Size2D(11, 17);
                case Quaratia.Platform.PaperSize.A4:
                    return new global::Geometry.Size2D(210, 297);
                case Quaratia.Platform.PaperSize.A3:
                    return new global::Geometry.Size2D(297, 420);
                case Quaratia.Platform.PaperSize.B5Iso:
                    return new global::Geometry.Size2D(176, 250);
                case Quaratia.Platform.PaperSize.B4Iso:
                    return new global::Geometry.Size2D(250, 353);
                default:
                    if ((size == Quaratia.Platform.PaperSize.Custom)) {
                        return global::Geometry.Size2D.Unset;
                    }
                    return global::Geometry.Size2D.Zero;
            }
        }
        
        public static bool IsMetric(this Quaratia.Platform.PaperSize size) {
            // Range test on the underlying integer: true only for 257 to 260 inclusive. For
            // example, 258 gives 1, which passes; 261 gives 4, which fails; and 256 wraps to
            // 0xFFFFFFFF, which fails.
            if (((uint)(((int)(size)) - 257)) <= 3u) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// The plain-named Position tests compare exactly, while the Has forms use Enum.HasFlag. A
        /// corner value passes HasTop and HasLeft but fails both Top() and Left().
        /// </summary>
        public static bool None(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.None) == true);
        }
        
        public static bool HasLeft(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.Left);
        }
        
        public static bool Left(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.Left) == true);
        }
        
        public static bool IsTopLeft(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.TopLeft) == true);
        }
        
        public static bool HasTop(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.Top);
        }
        
        public static bool Top(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.Top) == true);
        }
        
        public static bool IsTopRight(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.TopRight) == true);
        }
        
        public static bool HasRight(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.Right);
        }
        
        public static bool Right(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.Right) == true);
        }
        
        public static bool IsBottomRight(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.BottomRight) == true);
        }
        
        public static bool HasBottom(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.Bottom);
        }
        
        public static bool Bottom(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.Bottom) 
                        == true);
        }
        
        public static bool IsBottomLeft(this Quaratia.Platform.Position position) {
            return ((position == Quaratia.Platform.Position.BottomLeft) == true);
        }
        
        /// <summary>
        /// Tests the fill and center bits, which the side and corner tests ignore.
        /// </summary>
        public static bool HasFillHorizontal(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.FillHorizontal);
        }
        
        public static bool HasFillVertical(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.FillVertical);
        }
        
        /// <summary>
        /// True when either fill axis is set; HasCenter below does the same for the center bits.
        /// </summary>
        public static bool HasFill(this Quaratia.Platform.Position position) {
            if (position.HasFillHorizontal()) {
                return true;
            }
            return position.HasFillVertical();
        }
        
        public static bool HasCenterHorizontal(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.CenterHorizontal);
        }
        
        public static bool HasCenterVertical(this Quaratia.Platform.Position position) {
            return position.HasFlag(Quaratia.Platform.Position.CenterVertical);
        }
        
        public static bool HasCenter(this Quaratia.Platform.Position position) {
            if (position.HasCenterHorizontal()) {
                return true;
            }
            return position.HasCenterVertical();
        }
        
        /// <summary>
        /// Builds the result bit by bit, so TopLeft gives BottomRight and Top gives Bottom. Fill
        /// and center bits are dropped, None gives None, and a value with both Left and Right set
        /// keeps both.
        /// </summary>
        public static Quaratia.Platform.Position Opposite(this Quaratia.Platform.Position position) {
            var result = Quaratia.Platform.Position.None; if (position.HasLeft()) {
                result = (result | Quaratia.Platform.Position.Right);
            }
            if (position.HasTop()) {
                result = (result | Quaratia.Platform.Position.Bottom);
            }
            if (position.HasRight()) {
                result = (result | Quaratia.Platform.Position.Left);
            }
            if (position.HasBottom()) {
                result = (result | Quaratia.Platform.Position.Top);
            }
            return result;
        }
        
        /// <summary>
        /// Exact comparison with Opposite: Left against Right is true, but Left against TopRight is
        /// false, and so is any other value that carries extra fill or center bits.
        /// </summary>
        public static bool IsOppositeOf(this Quaratia.Platform.Position position, Quaratia.Platform.Position other) {
            return ((other == position.Opposite()) == true);
        }
        
        /// <summary>
        /// IsOnLeft, IsOnTop, IsOnRight and IsOnBottom delegate to the Has forms, so corners count
        /// as on both of their sides.
        /// </summary>
        public static bool IsOnLeft(this Quaratia.Platform.Position position) {
            return position.HasLeft();
        }
        
        public static bool IsOnTop(this Quaratia.Platform.Position position) {
            return position.HasTop();
        }
        
        public static bool IsOnRight(this Quaratia.Platform.Position position) {
            return position.HasRight();
        }
        
        public static bool IsOnBottom(this Quaratia.Platform.Position position) {
            return position.HasBottom();
        }
        
        /// <summary>
        /// LeftPosition, TopPosition, BottomPosition and RightPosition are constant properties that
        /// each return the side of the same name.
        /// </summary>
        public static Quaratia.Platform.Position LeftPosition {
            get {
                return Quaratia.Platform.Position.Left;
            }
        }
        
        public static Quaratia.Platform.Position TopPosition {
            get {
                return Quaratia.Platform.Position.Top;
            }
        }
        
        public static Quaratia.Platform.Position BottomPosition {
            get {
                return Quaratia.Platform.Position.Bottom;
            }
        }
        
        public static Quaratia.Platform.Position RightPosition {
            get {
                return Quaratia.Platform.Position.Right;
            }
        }
        
        public static Quaratia.Platform.Position Rotate(this Quaratia.Platform.Position position, double degrees) {
            // The angle is normalized first, so the step count computed next covers one full turn.
            degrees = global::Utilities.Numerics.NumericExtensions.NormalizeAngle(degrees);
            // Rounds the angle to the nearest multiple of 45 degrees and converts it to steps. For
            // a normalized angle of 100, 122.5 / 45 truncates to 2, so TopLeft (index 0) becomes
            // TopRight and Right (index 3) becomes Bottom. For 350, 372.5 gives 8 steps, which
            // wraps back to the starting position.
            var rotationOffset = (((int)((degrees + 22.5))) / 45);
            // position must be one of the eight entries: None or a fill or center value has index
            // -1, and with 0 steps that index stays -1, so the list indexer throws
            // ArgumentOutOfRangeException.
            return ClockwisePositions[((ClockwisePositions.IndexOf(position) 
                                + rotationOffset) 
                            % ClockwisePositions.Count)];
        }
        
        /// <summary>
        /// Steps are quarter turns clockwise; for example, Left (index 3) with 2 steps gives 5 % 4
        /// = 1, which is Right. The sum of index and steps must not be negative, because C# % keeps
        /// the sign, so Top with -1 step, or any non-side position, gives a negative index and
        /// throws.
        /// </summary>
        public static Quaratia.Platform.Position RotateSide(this Quaratia.Platform.Position position, int steps) {
            var i = SidePositions.IndexOf(position);
            return SidePositions[((i + steps) 
                            % 4)];
        }
        
        /// <summary>
        /// Left or Right adds the Horizontal bit and Top or Bottom adds the Vertical bit, so a
        /// corner gets both and None gets neither.
        /// </summary>
        public static Quaratia.Platform.MovementFreedom ToMovementFreedom(this Quaratia.Platform.Position position) {
            var freedom = Quaratia.Platform.MovementFreedom.None; if ((position.HasLeft() || position.HasRight())) {
                freedom = (freedom | Quaratia.Platform.MovementFreedom.Horizontal);
            }
            if ((position.HasTop() || position.HasBottom())) {
                freedom = (freedom | Quaratia.Platform.MovementFreedom.Vertical);
            }
            return freedom;
        }
        
        /// <summary>
        /// Sides map to the axis they sit on and None maps to None. Corners and any fill or center
        /// value fall through to Both.
        /// </summary>
        public static Quaratia.Platform.Orientation ToOrientation(this Quaratia.Platform.Position position) {
            if ((position == Quaratia.Platform.Position.Left)) {
                return Quaratia.Platform.Orientation.Horizontal;
            }
            if ((position == Quaratia.Platform.Position.Right)) {
                return Quaratia.Platform.Orientation.Horizontal;
            }
            if ((position == Quaratia.Platform.Position.Top)) {
                return Quaratia.Platform.Orientation.Vertical;
            }
            if ((position == Quaratia.Platform.Position.Bottom)) {
                return Quaratia.Platform.Orientation.Vertical;
            }
            if ((position == Quaratia.Platform.Position.None)) {
                return Quaratia.Platform.Orientation.None;
            }
            return Quaratia.Platform.Orientation.Both;
        }
        
        /// <summary>
        /// Opposite positions share a cursor value: Left with Right, Top with Bottom, TopLeft with
        /// BottomRight, and TopRight with BottomLeft. Any other position gets BMwZ.mMwX.Default.
        /// </summary>
        public static BMwZ.mMwX Cursor(this Quaratia.Platform.Position position) {
            switch (position) {
                case Quaratia.Platform.Position.Left:
                case Quaratia.Platform.Position.Right:
                    return BMwZ.mMwX.CMwp();
                case Quaratia.Platform.Position.Top:
                case Quaratia.Platform.Position.Bottom:
                    return BMwZ.mMwX.TMw4();
                case Quaratia.Platform.Position.TopLeft:
                case Quaratia.Platform.Position.BottomRight:
                    return BMwZ.mMwX.bMwP();
                case Quaratia.Platform.Position.TopRight:
                case Quaratia.Platform.Position.BottomLeft:
                    return BMwZ.mMwX.fMwJ();
                default:
                    return BMwZ.mMwX.Default;
            }
        }
        
        /// <summary>
        /// Without vertical freedom, the mask -523 (which is ~522) clears the bits with values 2, 8
        /// and 512. Without horizontal freedom, -262 (which is ~261) clears the bits 1, 4 and 256.
        /// For example, a value of 3 constrained to a freedom that lacks vertical movement becomes
        /// 3 &amp; ~522 = 1. Freedom None clears all six bits.
        /// </summary>
        public static Quaratia.Platform.Position ConstrainTo(this Quaratia.Platform.Position position, Quaratia.Platform.MovementFreedom freedom) {
            if (!freedom.Vertical()) {
                position = (position & ((Quaratia.Platform.Position)(-523)));
            }
            if (!freedom.Horizontal()) {
                position = (position & ((Quaratia.Platform.Position)(-262)));
            }
            return position;
        }
        
        /// <summary>
        /// Works like Browser.ToDisplayString, including the same format string for the exception
        /// thrown on an unlisted value.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.PrototypeViewOptions options) {
            switch (options) {
                case Quaratia.Platform.PrototypeViewOptions.Default:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49932));
                case Quaratia.Platform.PrototypeViewOptions.PagesOpen:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376132));
                case Quaratia.Platform.PrototypeViewOptions.PlayerMinimized:
                    return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376166));
                default:
                    throw new System.Exception(string.Format(lLQ0.ELQe.ULf1(375772), options));
            }
        }
        
        public static bool IsScalable(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.Scalable) 
                        == 0);
        }
        
        /// <summary>
        /// The ScalingMode tests below check that every bit of each flag is set, so one mode can
        /// carry several fixed parts at once.
        /// </summary>
        public static bool IsFixedSize(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedSize) 
                        == Quaratia.Platform.ScalingMode.FixedSize);
        }
        
        public static bool IsFixedHeight(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedHeight) 
                        == Quaratia.Platform.ScalingMode.FixedHeight);
        }
        
        public static bool IsFixedCenter(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedCenter) 
                        == Quaratia.Platform.ScalingMode.FixedCenter);
        }
        
        public static bool IsFixedLowerRight(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedLowerRight) 
                        == Quaratia.Platform.ScalingMode.FixedLowerRight);
        }
        
        public static bool IsFixedUpperLeft(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedUpperLeft) 
                        == Quaratia.Platform.ScalingMode.FixedUpperLeft);
        }
        
        public static bool IsFixedLowerLeft(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedLowerLeft) 
                        == Quaratia.Platform.ScalingMode.FixedLowerLeft);
        }
        
        public static bool IsFixedOverallPosition(this Quaratia.Platform.ScalingMode mode) {
            return ((mode & Quaratia.Platform.ScalingMode.FixedOverallPosition) 
                        == Quaratia.Platform.ScalingMode.FixedOverallPosition);
        }
        
        /// <summary>
        /// Checks flags by priority: FixedCenter wins over FixedLowerRight, which wins over
        /// FixedLowerLeft. Everything else, FixedUpperLeft and no flags included, gives TopLeft.
        /// </summary>
        public static Quaratia.Platform.Position AnchorPosition(this Quaratia.Platform.ScalingMode mode) {
            if (mode.IsFixedCenter()) {
                return Quaratia.Platform.Position.Center;
            }
            if (mode.IsFixedLowerRight()) {
                return Quaratia.Platform.Position.BottomRight;
            }
            if (mode.IsFixedLowerLeft()) {
                return Quaratia.Platform.Position.BottomLeft;
            }
            return Quaratia.Platform.Position.TopLeft;
        }
        
        /// <summary>
        /// Reads the shape-to-name side of ShapeNames. Shapes not added in the static constructor,
        /// such as SpeechBubbleLeft or None, have no entry, and the result then depends on how
        /// TwoWayDictionary handles a missing key.
        /// </summary>
        public static string DisplayName(this Quaratia.Platform.Shape shape) {
            return ShapeNames[shape];
        }
        
        /// <summary>
        /// The single-shape tests compare for exact equality. None of the Shape methods treat Shape
        /// as bit flags; grouping tests such as IsBoxLike use explicit lists and integer ranges
        /// instead.
        /// </summary>
        public static bool Rectangle(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Rectangle) 
                        == true);
        }
        
        public static bool Top(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Top) == true);
        }
        
        public static bool Bottom(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Bottom) == true);
        }
        
        public static bool Left(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Left) == true);
        }
        
        public static bool Right(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Right) == true);
        }
        
        public static bool IsTabLeft(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TabLeft) == true);
        }
        
        public static bool IsTabRight(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TabRight) == true);
        }
        
        public static bool IsTabBottomLeft(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TabBottomLeft) == true);
        }
        
        public static bool IsTabBottomRight(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TabBottomRight) 
                        == true);
        }
        
        public static bool Placeholder(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Placeholder) 
                        == true);
        }
        
        public static bool IsTriangleUp(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TriangleUp) == true);
        }
        
        public static bool IsTriangleRight(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TriangleRight) == true);
        }
        
        public static bool IsTriangleDown(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TriangleDown) == true);
        }
        
        public static bool IsTriangleLeft(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.TriangleLeft) == true);
        }
        
        public static bool Ellipse(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Ellipse) == true);
        }
        
        public static bool IsArrowButtonRight(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.ArrowButtonRight) 
                        == true);
        }
        
        public static bool IsArrowButtonLeft(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.ArrowButtonLeft) 
                        == true);
        }
        
        /// <summary>
        /// Drop and DropUpsideDown are separate values, each with its own exact test.
        /// </summary>
        public static bool Drop(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Drop) == true);
        }
        
        public static bool IsSquareBracket(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.SquareBracket) == true);
        }
        
        public static bool IsCurlyBracket(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.CurlyBracket) 
                        == true);
        }
        
        public static bool IsDropUpsideDown(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.DropUpsideDown) 
                        == true);
        }
        
        public static bool Star(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Star) == true);
        }
        
        public static bool Heart(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Heart) == true);
        }
        
        public static bool Plus(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Plus) == true);
        }
        
        public static bool IsArrowRight(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.ArrowRight) == true);
        }
        
        public static bool IsArrowLeft(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.ArrowLeft) == true);
        }
        
        public static bool IsSpeechBubbleRight(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.SpeechBubbleRight) 
                        == true);
        }
        
        /// <summary>
        /// SpeechBubbleLeft has a test here but no entry in ShapeNames or CommonShapes.
        /// </summary>
        public static bool IsSpeechBubbleLeft(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.SpeechBubbleLeft) 
                        == true);
        }
        
        public static bool IsHorizontalLine(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.HorizontalLine) 
                        == true);
        }
        
        public static bool IsVerticalLine(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.VerticalLine) 
                        == true);
        }
        
        public static bool IsArrowDouble(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.ArrowDouble) == true);
        }
        
        public static bool IsPie(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Pie) == true);
        }
        
        public static bool IsRightTriangle(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.RightTriangle) 
                        == true);
        }
        
        public static bool IsBeveledRectangle(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.BeveledRectangle) 
                        == true);
        }
        
        public static bool Diamond(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Diamond) == true);
        }
        
        public static bool File(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.File) == true);
        }
        
        public static bool Bracket(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Bracket) == true);
        }
        
        public static bool Semicircle(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Semicircle) 
                        == true);
        }
        
        public static bool Triangle(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Triangle) == true);
        }
        
        public static bool Trapezoid(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Trapezoid) == true);
        }
        
        public static bool Hexagon(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Hexagon) == true);
        }
        
        public static bool Parallelogram(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Parallelogram) 
                        == true);
        }
        
        public static bool Actor(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Actor) == true);
        }
        
        public static bool Database(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Database) == true);
        }
        
        public static bool IsStackedRect(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.StackedRect) == true);
        }
        
        public static bool IsStackedFile(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.StackedFile) == true);
        }
        
        public static bool IsVector(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Vector) == true);
        }
        
        /// <summary>
        /// Membership in the eight-entry ShapeModeShapes array, checked with a linear scan.
        /// </summary>
        public static bool ShapeMode(this Quaratia.Platform.Shape shape) {
            return ShapeModeShapes.Contains(shape);
        }
        
        /// <summary>
        /// True for None and for integer values 100 through 106; the unsigned subtraction wraps
        /// anything below 100 to a huge number. For example, 103 gives 3, which passes, and 107
        /// gives 7, which fails.
        /// </summary>
        public static bool IsTextShape(this Quaratia.Platform.Shape shape) {
            if ((shape == Quaratia.Platform.Shape.None)) {
                return true;
            }
            if (((uint)(((int)(shape)) - 100)) <= 6u) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Checks in order: text shapes (which include None), StackedRect, integer values 2 to 5,
        /// integer values 16 and 17, and SpeechBubbleRight. Any one match returns true.
        /// </summary>
        public static bool IsBoxLike(this Quaratia.Platform.Shape shape) {
            if (shape.IsTextShape()) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.StackedRect)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.None)) {
                return true;
            }
            if (((uint)(((int)(shape)) - 2)) <= 3u) {
                return true;
            }
            if (((uint)(((int)(shape)) - 16)) <= 1u) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.SpeechBubbleRight);
        }
        
        /// <summary>
        /// A narrower set than IsBoxLike: text shapes, Top, StackedRect and SpeechBubbleRight; the
        /// integer ranges are not checked.
        /// </summary>
        public static bool IsPlainBox(this Quaratia.Platform.Shape shape) {
            if (shape.IsTextShape()) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Top)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.None)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.StackedRect)) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.SpeechBubbleRight);
        }
        
        /// <summary>
        /// The left-sided set is Left and ArrowButtonRight, and IsRightSided mirrors it with Right
        /// and ArrowButtonLeft.
        /// </summary>
        public static bool IsLeftSided(this Quaratia.Platform.Shape shape) {
            if ((shape == Quaratia.Platform.Shape.Left)) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.ArrowButtonRight);
        }
        
        public static bool IsRightSided(this Quaratia.Platform.Shape shape) {
            if ((shape == Quaratia.Platform.Shape.ArrowButtonLeft)) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.Right);
        }
        
        /// <summary>
        /// The bottom-sided set has only one member, Bottom.
        /// </summary>
        public static bool IsBottomSided(this Quaratia.Platform.Shape shape) {
            return ((shape == Quaratia.Platform.Shape.Bottom) == true);
        }
        
        /// <summary>
        /// True only for integer values 19 and 20.
        /// </summary>
        public static bool IsShapeGroupA(this Quaratia.Platform.Shape shape) {
            if (((uint)(((int)(shape)) - 19)) <= 1u) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// True for integer values 25 to 27 or 31 to 32; the two unsigned range checks each reject
        /// anything below their lower bound by wrap-around.
        /// </summary>
        public static bool IsShapeGroupB(this Quaratia.Platform.Shape shape) {
            if (((uint)(((int)(shape)) - 25)) <= 2u) {
                return true;
            }
            if (((uint)(((int)(shape)) - 31)) <= 1u) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Drop, Pie, DropUpsideDown and SpeechBubbleRight.
        /// </summary>
        public static bool IsRoundedPointShape(this Quaratia.Platform.Shape shape) {
            if ((shape == Quaratia.Platform.Shape.Drop)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Pie)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.DropUpsideDown)) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.SpeechBubbleRight);
        }
        
        /// <summary>
        /// Only the two straight-line shapes; the arrow shapes are not included.
        /// </summary>
        public static bool IsLine(this Quaratia.Platform.Shape shape) {
            if ((shape == Quaratia.Platform.Shape.HorizontalLine)) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.VerticalLine);
        }
        
        /// <summary>
        /// Fifteen shapes, checked one by one; Rectangle itself is not among them, so
        /// IsRectangleBased is false for a plain Rectangle.
        /// </summary>
        public static bool IsRectangleBased(this Quaratia.Platform.Shape shape) {
            if ((shape == Quaratia.Platform.Shape.Placeholder)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.TabLeft)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.TabRight)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.TabBottomLeft)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.TabBottomRight)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Top)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Bottom)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Left)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Right)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.StackedRect)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.File)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.StackedFile)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.Bracket)) {
                return true;
            }
            if ((shape == Quaratia.Platform.Shape.CurlyBracket)) {
                return true;
            }
            return (shape == Quaratia.Platform.Shape.Database);
        }
        
        /// <summary>
        /// Maps the codes 0 to 16 to shapes. rounded is set to false first, so every path assigns
        /// it, and only codes 1 and 15 set it to true (rounded Rectangle and rounded StackedRect).
        /// </summary>
        public static Quaratia.Platform.Shape ToShape(this int code, out bool rounded) {
            rounded = false;
            switch (code) {
                case 0:
                    return Quaratia.Platform.Shape.Rectangle;
                case 1:
                    rounded = true;
                    return Quaratia.Platform.Shape.Rectangle;
                case 2:
                    return Quaratia.Platform.Shape.BeveledRectangle;
                case 3:
                    return Quaratia.Platform.Shape.Diamond;
                case 4:
                    return Quaratia.Platform.Shape.File;
                case 5:
                    return Quaratia.Platform.Shape.Bracket;
                case 6:
                    return Quaratia.Platform.Shape.Semicircle;
                case 7:
                    return Quaratia.Platform.Shape.Triangle;
                case 8:
                    return Quaratia.Platform.Shape.Trapezoid;
                case 9:
                    return Quaratia.Platform.Shape.Ellipse;
                case 10:
                    return Quaratia.Platform.Shape.Hexagon;
                case 11:
                    return Quaratia.Platform.Shape.Parallelogram;
                case 12:
                    return Quaratia.Platform.Shape.Actor;
                case 13:
                    return Quaratia.Platform.Shape.Database;
                case 14:
                    return Quaratia.Platform.Shape.StackedRect;
                case 15:
                    rounded = true;
                    return Quaratia.Platform.Shape.StackedRect;
                case 16:
                    return Quaratia.Platform.Shape.StackedFile;
                default:
                    // Any other code is shifted into the range starting at 200 without validation:
                    // 17 gives (Shape)217 and -5 gives (Shape)195.
                    return ((Quaratia.Platform.Shape)((200 + code)));
            }
        }
        
        /// <summary>
        /// Either of the two team shortcut types; every other type returns false.
        /// </summary>
        public static bool IsTeamFile(this Quaratia.Platform.ShortcutFileType type) {
            if ((type == Quaratia.Platform.ShortcutFileType.TeamLib)) {
                return true;
            }
            return (type == Quaratia.Platform.ShortcutFileType.TeamRp);
        }
        
        /// <summary>
        /// The AxStringAlignment tests compare for exact equality, one member each.
        /// </summary>
        public static bool Near(this Quaratia.Platform.AxStringAlignment alignment) {
            return ((alignment == Quaratia.Platform.AxStringAlignment.Near) 
                        == true);
        }
        
        public static bool Center(this Quaratia.Platform.AxStringAlignment alignment) {
            return ((alignment == Quaratia.Platform.AxStringAlignment.Center) 
                        == true);
        }
        
        public static bool Far(this Quaratia.Platform.AxStringAlignment alignment) {
            return ((alignment == Quaratia.Platform.AxStringAlignment.Far) 
                        == true);
        }
        
        public static bool None(this Quaratia.Platform.AxStringAlignment alignment) {
            return ((alignment == Quaratia.Platform.AxStringAlignment.None) 
                        == true);
        }
        
        /// <summary>
        /// The ToolBoxContext tests compare for exact equality, one context each.
        /// </summary>
        public static bool IsInterfaceControl(this Quaratia.Platform.ToolBoxContext context) {
            return ((context == Quaratia.Platform.ToolBoxContext.InterfaceControl) 
                        == true);
        }
        
        public static bool IsWorkspaceControl(this Quaratia.Platform.ToolBoxContext context) {
            return ((context == Quaratia.Platform.ToolBoxContext.WorkspaceControl) 
                        == true);
        }
        
        public static bool IsWorkspaceDrilldown(this Quaratia.Platform.ToolBoxContext context) {
            return ((context == Quaratia.Platform.ToolBoxContext.WorkspaceDrilldown) 
                        == true);
        }
        
        public static bool IsObjectDrilldown(this Quaratia.Platform.ToolBoxContext context) {
            return ((context == Quaratia.Platform.ToolBoxContext.ObjectDrilldown) 
                        == true);
        }
        
        public static bool IsAppToolbar(this Quaratia.Platform.ToolBoxContext context) {
            return ((context == Quaratia.Platform.ToolBoxContext.AppToolbar) 
                        == true);
        }
        
        /// <summary>
        /// The negation of IsInterfaceControl, true for every other context.
        /// </summary>
        public static bool IsNotInterfaceControl(this Quaratia.Platform.ToolBoxContext context) {
            return (context.IsInterfaceControl() != true);
        }
        
        /// <summary>
        /// The ToolBoxLayoutState tests compare for exact equality; DockedHidden, DockedCollapsed
        /// and DockedExpanded are distinct states.
        /// </summary>
        public static bool IsDockedExpanded(this Quaratia.Platform.ToolBoxLayoutState state) {
            return ((state == Quaratia.Platform.ToolBoxLayoutState.DockedExpanded) 
                        == true);
        }
        
        public static bool IsFloatingWindow(this Quaratia.Platform.ToolBoxLayoutState state) {
            return ((state == Quaratia.Platform.ToolBoxLayoutState.FloatingWindow) 
                        == true);
        }
        
        public static bool IsDockedCollapsed(this Quaratia.Platform.ToolBoxLayoutState state) {
            return ((state == Quaratia.Platform.ToolBoxLayoutState.DockedCollapsed) 
                        == true);
        }
        
        public static bool IsClosed(this Quaratia.Platform.ToolBoxLayoutState state) {
            return ((state == Quaratia.Platform.ToolBoxLayoutState.Closed) 
                        == true);
        }
        
        public static bool IsDockedHidden(this Quaratia.Platform.ToolBoxLayoutState state) {
            return ((state == Quaratia.Platform.ToolBoxLayoutState.DockedHidden) 
                        == true);
        }
        
        /// <summary>
        /// The RpEdition tests compare for exact equality.
        /// </summary>
        public static bool IsPro(this Quaratia.Platform.RpEdition edition) {
            return ((edition == Quaratia.Platform.RpEdition.Pro) == true);
        }
        
        public static bool Team(this Quaratia.Platform.RpEdition edition) {
            return ((edition == Quaratia.Platform.RpEdition.Team) 
                        == true);
        }
        
        public static bool Enterprise(this Quaratia.Platform.RpEdition edition) {
            return ((edition == Quaratia.Platform.RpEdition.Enterprise) 
                        == true);
        }
        
        /// <summary>
        /// Compares the underlying integers, so the ranking follows the values declared in
        /// RpEdition, not the order of the cases in ToKey.
        /// </summary>
        public static bool IsHigherThan(this Quaratia.Platform.RpEdition edition, Quaratia.Platform.RpEdition other) {
            return (((int)(edition)) 
                        > ((int)(other)));
        }
        
        /// <summary>
        /// Returns raw ULf1 keys. An unlisted edition throws ArgumentOutOfRangeException with a
        /// parameter name from ULf1 and the edition as the actual value.
        /// </summary>
        public static string ToKey(this Quaratia.Platform.RpEdition edition) {
            switch (edition) {
                case Quaratia.Platform.RpEdition.Pro:
                    return lLQ0.ELQe.ULf1(376212);
                case Quaratia.Platform.RpEdition.Team:
                    return lLQ0.ELQe.ULf1(376222);
                case Quaratia.Platform.RpEdition.Enterprise:
                    return lLQ0.ELQe.ULf1(376234);
            }
            throw new System.ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(376244), edition, null);
        }
        
        /// <summary>
        /// An unlisted edition returns the empty string it started with, while ToKey throws for the
        /// same input.
        /// </summary>
        public static string ToDisplayString(this Quaratia.Platform.RpEdition edition) {
            string suffix = "";
            switch (edition) {
                case Quaratia.Platform.RpEdition.Pro:
                    suffix = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376262));
                    break;
                case Quaratia.Platform.RpEdition.Team:
                    suffix = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376288));
                    break;
                case Quaratia.Platform.RpEdition.Enterprise:
                    suffix = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(376316));
                    break;
            }
            return suffix;
        }
        
        /// <summary>
        /// True when state and flag share any bit, which differs from the mask-equals-flag tests
        /// elsewhere when flag has several bits. A flag of zero never matches.
        /// </summary>
        private static bool HasState(Quaratia.Platform.ControlState state, Quaratia.Platform.ControlState flag) {
            return ((((int)(state)) & ((int)(flag))) 
                        > 0);
        }
        
        /// <summary>
        /// IsMouseOver and the other ControlState tests all go through HasState, so each passes
        /// when any bit of its flag is set.
        /// </summary>
        public static bool IsMouseOver(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.MouseOver);
        }
        
        public static bool IsSelected(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.Selected);
        }
        
        public static bool IsDisabled(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.Disabled);
        }
        
        public static bool IsError(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.Error);
        }
        
        public static bool IsCaptured(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.Captured);
        }
        
        public static bool IsFocused(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.Focused);
        }
        
        public static bool IsDefaulted(this Quaratia.Platform.ControlState state) {
            return HasState(state, Quaratia.Platform.ControlState.Defaulted);
        }
        
        /// <summary>
        /// Disabled takes priority over MouseOver, so a state with both set gets disabledColor.
        /// Focus, capture and selection have no effect on the fill. A new ColorBrush is created on
        /// each call.
        /// </summary>
        public static uABq.BrushBase ToFillBrush(this Quaratia.Platform.ButtonRenderState state, KABK.fABu normalColor, KABK.fABu mouseOverColor, KABK.fABu disabledColor) {
            KABK.fABu selectedColor; if (state.Disabled()) {
                selectedColor = disabledColor;
            }
            else {
                if (state.MouseOver()) {
                    selectedColor = mouseOverColor;
                }
                else {
                    selectedColor = normalColor;
                }
            }
            return new oABs.ColorBrush(selectedColor);
        }
        
        /// <summary>
        /// Disabled takes priority; otherwise mouse-over or focus gives highlightColor, so a
        /// focused button keeps its highlight after the pointer leaves. A new ColorBrush is created
        /// on each call.
        /// </summary>
        public static uABq.BrushBase ToBorderBrush(this Quaratia.Platform.ButtonRenderState state, KABK.fABu normalColor, KABK.fABu highlightColor, KABK.fABu disabledColor) {
            KABK.fABu selectedColor; if (state.Disabled()) {
                selectedColor = disabledColor;
            }
            else {
                if (state.MouseOver()) {
                    selectedColor = highlightColor;
                }
                else {
                    if (state.Focused()) {
                        selectedColor = highlightColor;
                    }
                    else {
                        selectedColor = normalColor;
                    }
                }
            }
            return new oABs.ColorBrush(selectedColor);
        }
        
        /// <summary>
        /// The ButtonRenderState tests check that every bit of each flag is set, so a state carries
        /// any mix of them.
        /// </summary>
        public static bool Disabled(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.Disabled) 
                        == Quaratia.Platform.ButtonRenderState.Disabled);
        }
        
        public static bool Normal(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.Normal) 
                        == Quaratia.Platform.ButtonRenderState.Normal);
        }
        
        public static bool MouseOver(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.MouseOver) 
                        == Quaratia.Platform.ButtonRenderState.MouseOver);
        }
        
        public static bool Captured(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.Capture) 
                        == Quaratia.Platform.ButtonRenderState.Capture);
        }
        
        public static bool Default(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.Default) 
                        == Quaratia.Platform.ButtonRenderState.Default);
        }
        
        public static bool Selected(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.Selected) 
                        == Quaratia.Platform.ButtonRenderState.Selected);
        }
        
        public static bool Focused(this Quaratia.Platform.ButtonRenderState state) {
            return ((state & Quaratia.Platform.ButtonRenderState.Focused) 
                        == Quaratia.Platform.ButtonRenderState.Focused);
        }
        
        /// <summary>
        /// Starts from ControlState.Normal and adds one ControlState bit for each render flag
        /// present. Capture maps to Captured and Default to Defaulted. The Normal render flag has
        /// no counterpart beyond the starting value.
        /// </summary>
        public static Quaratia.Platform.ControlState ToControlState(this Quaratia.Platform.ButtonRenderState state) {
            var flags = Quaratia.Platform.ControlState.Normal; if (state.Captured()) {
                flags = (flags | Quaratia.Platform.ControlState.Captured);
            }
            if (state.Default()) {
                flags = (flags | Quaratia.Platform.ControlState.Defaulted);
            }
            if (state.Focused()) {
                flags = (flags | Quaratia.Platform.ControlState.Focused);
            }
            if (state.Selected()) {
                flags = (flags | Quaratia.Platform.ControlState.Selected);
            }
            if (state.Disabled()) {
                flags = (flags | Quaratia.Platform.ControlState.Disabled);
            }
            if (state.MouseOver()) {
                flags = (flags | Quaratia.Platform.ControlState.MouseOver);
            }
            return flags;
        }
        
        /// <summary>
        /// Text and Ix are bit tests, while Both compares exactly; a filter with both bits passes
        /// all three only if it equals Both.
        /// </summary>
        public static bool Text(this Quaratia.Platform.AnnotationFieldFilter filter) {
            return ((filter & Quaratia.Platform.AnnotationFieldFilter.Text) 
                        == Quaratia.Platform.AnnotationFieldFilter.Text);
        }
        
        public static bool Ix(this Quaratia.Platform.AnnotationFieldFilter filter) {
            return ((filter & Quaratia.Platform.AnnotationFieldFilter.Ix) 
                        == Quaratia.Platform.AnnotationFieldFilter.Ix);
        }
        
        public static bool Both(this Quaratia.Platform.AnnotationFieldFilter filter) {
            return ((filter == Quaratia.Platform.AnnotationFieldFilter.Both) 
                        == true);
        }
        
        /// <summary>
        /// The SpecialWidgets tests check that every bit of each flag is set, so a value can name
        /// several widget groups at once.
        /// </summary>
        public static bool Focused(this Quaratia.Platform.SpecialWidgets specialWidgets) {
            return ((specialWidgets & Quaratia.Platform.SpecialWidgets.Focused) 
                        == Quaratia.Platform.SpecialWidgets.Focused);
        }
        
        public static bool Page(this Quaratia.Platform.SpecialWidgets specialWidgets) {
            return ((specialWidgets & Quaratia.Platform.SpecialWidgets.Page) 
                        == Quaratia.Platform.SpecialWidgets.Page);
        }
        
        public static bool IsParentFrame(this Quaratia.Platform.SpecialWidgets specialWidgets) {
            return ((specialWidgets & Quaratia.Platform.SpecialWidgets.ParentFrame) 
                        == Quaratia.Platform.SpecialWidgets.ParentFrame);
        }
        
        public static bool IsThisItem(this Quaratia.Platform.SpecialWidgets specialWidgets) {
            return ((specialWidgets & Quaratia.Platform.SpecialWidgets.ThisItem) 
                        == Quaratia.Platform.SpecialWidgets.ThisItem);
        }
        
        public static bool WidgetsBelow(this Quaratia.Platform.SpecialWidgets specialWidgets) {
            return ((specialWidgets & Quaratia.Platform.SpecialWidgets.WidgetsBelow) 
                        == Quaratia.Platform.SpecialWidgets.WidgetsBelow);
        }
        
        public static bool WidgetsRight(this Quaratia.Platform.SpecialWidgets specialWidgets) {
            return ((specialWidgets & Quaratia.Platform.SpecialWidgets.WidgetsRight) 
                        == Quaratia.Platform.SpecialWidgets.WidgetsRight);
        }
        
        /// <summary>
        /// The Containers tests check that every bit of each flag is set, so an item can be in a
        /// master, a dynamic panel, a repeater and a layer at the same time.
        /// </summary>
        public static bool IsInvalid(this Quaratia.Platform.Containers containers) {
            return ((containers & Quaratia.Platform.Containers.Invalid) 
                        == Quaratia.Platform.Containers.Invalid);
        }
        
        public static bool InMaster(this Quaratia.Platform.Containers containers) {
            return ((containers & Quaratia.Platform.Containers.Master) 
                        == Quaratia.Platform.Containers.Master);
        }
        
        public static bool InDynamicPanel(this Quaratia.Platform.Containers containers) {
            return ((containers & Quaratia.Platform.Containers.DynamicPanel) 
                        == Quaratia.Platform.Containers.DynamicPanel);
        }
        
        public static bool Repeater(this Quaratia.Platform.Containers containers) {
            return ((containers & Quaratia.Platform.Containers.Repeater) 
                        == Quaratia.Platform.Containers.Repeater);
        }
        
        public static bool InLayer(this Quaratia.Platform.Containers containers) {
            return ((containers & Quaratia.Platform.Containers.Layer) 
                        == Quaratia.Platform.Containers.Layer);
        }
        
        /// <summary>
        /// Clearing uses the NotMaster mask, so the bits that survive depend on that mask's value;
        /// setting adds the Master bit.
        /// </summary>
        public static Quaratia.Platform.Containers WithMaster(this Quaratia.Platform.Containers containers, bool inMaster) {
            if (!inMaster) {
                return (containers & Quaratia.Platform.Containers.NotMaster);
            }
            return (containers | Quaratia.Platform.Containers.Master);
        }
        
        /// <summary>
        /// Clearing keeps only the Master, Repeater and Layer bits, so every other bit is dropped
        /// along with DynamicPanel, not only DynamicPanel itself.
        /// </summary>
        public static Quaratia.Platform.Containers WithDynamicPanel(this Quaratia.Platform.Containers containers, bool inDynamicPanel) {
            if (!inDynamicPanel) {
                return (containers & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.Repeater | Quaratia.Platform.Containers.Layer));
            }
            return (containers | Quaratia.Platform.Containers.DynamicPanel);
        }
        
        /// <summary>
        /// Clears with the NotRepeater mask, like WithMaster does with NotMaster, and sets by
        /// adding the Repeater bit.
        /// </summary>
        public static Quaratia.Platform.Containers WithRepeater(this Quaratia.Platform.Containers containers, bool inRepeater) {
            if (!inRepeater) {
                return (containers & Quaratia.Platform.Containers.NotRepeater);
            }
            return (containers | Quaratia.Platform.Containers.Repeater);
        }
        
        /// <summary>
        /// Clearing keeps only the Master, DynamicPanel and Repeater bits, dropping every other bit
        /// along with Layer.
        /// </summary>
        public static Quaratia.Platform.Containers WithLayer(this Quaratia.Platform.Containers containers, bool inLayer) {
            if (!inLayer) {
                return (containers & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.DynamicPanel | Quaratia.Platform.Containers.Repeater));
            }
            return (containers | Quaratia.Platform.Containers.Layer);
        }
        
        /// <summary>
        /// The TreeNodeFit tests compare for exact equality, one member each.
        /// </summary>
        public static bool IsScroll(this Quaratia.Platform.TreeNodeFit fit) {
            return ((fit == Quaratia.Platform.TreeNodeFit.Scroll) == true);
        }
        
        public static bool Wrap(this Quaratia.Platform.TreeNodeFit fit) {
            return ((fit == Quaratia.Platform.TreeNodeFit.Wrap) == true);
        }
        
        public static bool IsTrim(this Quaratia.Platform.TreeNodeFit fit) {
            return ((fit == Quaratia.Platform.TreeNodeFit.Trim) == true);
        }
    }
}
