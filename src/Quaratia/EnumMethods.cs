/*
 * Adds extension methods, static lookup tables and a few converters for the application's enums,
 * so callers can write calls like style.IsSet() or units.GetValue(...) instead of inline
 * comparisons. Most members are one-line tests of one of two kinds: an exact equality, or a
 * bitwise check that every bit of a member is present. The two kinds answer differently for
 * combined values, so pick the one that matches how the enum is used. The rest map values to other
 * values, to display or stored strings, or to drawing objects such as brushes, cursors and pen
 * dash settings, and convert measurements between inches, centimetres and pixels. The static
 * tables (direction and position orders, dash patterns, shape lists and names) are filled when the
 * class is first used and are read by the methods here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Util;
using Quaratia.Localization;
using Shared.Numerics;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxPoint = global::Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxBrush = global::PrKP.xrK4;
using AxCursor = global::srkn.frkx;
using AxPen = global::Strokes.StrokePen;
using AxSolidBrush = global::FrKM.ErKs;
using Infos = global::AppRuntime.AppHost;

namespace Quaratia {
    /// <summary>
    /// Extension methods for working with enums.
    /// </summary>
    public static class EnumMethods {

        #region Direction

        /// <summary>
        /// Holds Left, Up, Right, Down with each entry a quarter turn from the next.
        /// GetAngleDegrees uses the list index as a count of quarter turns, so reordering the list
        /// changes every angle it returns. Direction.None is absent, so IndexOf gives -1 for it.
        /// </summary>
        public static readonly List<Direction> Directions = new List<Direction>() {
            Direction.Left, Direction.Up, Direction.Right, Direction.Down
        };

        /// <summary>
        /// IsSet and None are exact complements. Every style other than ArrowStyle.None counts as
        /// set, the compound and Double styles included.
        /// </summary>
        public static bool IsSet(this ArrowStyle a) => a != ArrowStyle.None;

        public static bool None(this ArrowStyle style) => style == ArrowStyle.None;

        /// <summary>
        /// These style tests use exact equality, so a compound style such as DoubleReverseCrow or
        /// TBarReverseCrow does not count as ReverseCrow. GetLargeVersion and Flip give the parts
        /// of such a style when the parts matter.
        /// </summary>
        public static bool IsReverseCrow(this ArrowStyle a) => a == ArrowStyle.ReverseCrow;

        public static bool IsFilledTriangle(this ArrowStyle a) => a == ArrowStyle.FilledTriangle;

        public static bool IsSkinnyTriangle(this ArrowStyle a) => a == ArrowStyle.SkinnyTriangle;

        public static bool Diamond(this ArrowStyle style) => style == ArrowStyle.Diamond;

        public static bool IsCrossBar(this ArrowStyle a) => a == ArrowStyle.CrossBar;

        /// <summary>
        /// Computes a minimum length from the line width. The width is clamped to 0..miterLimit
        /// before doubling, so a very wide line is capped: lineWidth 12 with miterLimit 10 gives
        /// 20.
        /// </summary>
        public static double GetMinLengthToRender(this ArrowStyle a, double lineWidth, double miterLimit = 1000) {
            switch (a) {
                case ArrowStyle.ReverseCrow:
                    // For ReverseCrow the width first loses 2. With lineWidth 5 that is 3, which
                    // stays 3 after the clamp, giving 6. With lineWidth 1 it is -1, which clamps
                    // to 0, giving 0.
                    return (lineWidth - 2).Clamp(0, miterLimit) * 2;
                case ArrowStyle.CrossBar:
                case ArrowStyle.SkinnyTriangle:
                case ArrowStyle.Crow:
                    // Any of these three styles doubles the clamped width, so lineWidth 3 gives 6.
                    return lineWidth.Clamp(0, miterLimit) * 2;
                default:
                    // Every other style, None included, needs no minimum and returns 0.
                    return 0;
            }
        }

        /// <summary>
        /// Reduces a Double or compound arrow style to one base style. The Double styles become
        /// their single form; TBar, DoubleCrossBar, CrossBarHollowCircle and TBarReverseCrow become
        /// CrossBar; the two Crow compounds become Crow. No result is itself a case here, so
        /// calling this twice gives the same answer as calling it once.
        /// </summary>
        public static ArrowStyle GetLargeVersion(this ArrowStyle a) {
            switch (a) {
                case ArrowStyle.DoubleReverseCrow:
                    return ArrowStyle.ReverseCrow;
                case ArrowStyle.DoubleFilledTriangle:
                    return ArrowStyle.FilledTriangle;
                case ArrowStyle.DoubleHollowTriangle:
                    return ArrowStyle.HollowTriangle;
                case ArrowStyle.DoubleCrossBar:
                case ArrowStyle.TBar:
                case ArrowStyle.CrossBarHollowCircle:
                case ArrowStyle.TBarReverseCrow:
                    return ArrowStyle.CrossBar;
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrowCrossBar:
                    return ArrowStyle.Crow;
                default:
                    return a;
            }
        }

        /// <summary>
        /// Gives the other part of a paired style, the part GetLargeVersion drops. CrowCrossBar
        /// yields Crow there and CrossBar here, and TBarReverseCrow yields CrossBar there and
        /// ReverseCrow here. The Double styles give the same single style from both methods.
        /// </summary>
        public static ArrowStyle Flip(this ArrowStyle a) {
            switch (a) {
                case ArrowStyle.DoubleReverseCrow:
                    return ArrowStyle.ReverseCrow;
                case ArrowStyle.DoubleFilledTriangle:
                    return ArrowStyle.FilledTriangle;
                case ArrowStyle.DoubleHollowTriangle:
                    return ArrowStyle.HollowTriangle;
                case ArrowStyle.DoubleCrossBar:
                    return ArrowStyle.CrossBar;
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrossBarHollowCircle:
                    return ArrowStyle.HollowCircle;
                case ArrowStyle.CrowCrossBar:
                    return ArrowStyle.CrossBar;
                case ArrowStyle.TBarReverseCrow:
                    return ArrowStyle.ReverseCrow;
                default:
                    // Every style with no second part returns None: TBar, every single style and
                    // None itself. IsSet on the result therefore separates paired styles from the
                    // rest.
                    return ArrowStyle.None;
            }
        }

        /// <summary>
        /// True for the large filled and hollow diamonds and triangles and for SkinnyTriangle.
        /// Every other style returns false, including the plain FilledTriangle and HollowTriangle.
        /// </summary>
        public static bool IsRoundJoin(this ArrowStyle a) {
            switch (a) {
                case ArrowStyle.LargeFilledDiamond:
                case ArrowStyle.LargeFilledTriangle:
                case ArrowStyle.LargeHollowDiamond:
                case ArrowStyle.LargeHollowTriangle:
                case ArrowStyle.SkinnyTriangle:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsPre7(this BoxModel a) {
            return a == BoxModel.Pre7;
        }

        public static bool IsBorderBox(this BoxModel a) {
            return a == BoxModel.BorderBox;
        }

        public static bool IsBoxModelOutside(this BoxModel a) {
            return a == BoxModel.Outside;
        }

        #endregion

        #region Browser

        #region Event Handling

        /// <summary>
        /// Maps each Browser value to a display name passed through Localizer.Translate. Default is
        /// shown as the translated word "Any", which is a different label from None.
        /// </summary>
        public static string GetReadableName(this Browser a) {
            switch (a) {
                case Browser.Default: return Localizer.Translate("Any");
                case Browser.None: return Localizer.Translate("None");
                case Browser.InternetExplorer: return Localizer.Translate("Internet Explorer");
                case Browser.Firefox: return Localizer.Translate("Firefox");
                case Browser.Safari: return Localizer.Translate("Safari");
                case Browser.Chrome: return Localizer.Translate("Chrome");
                case Browser.Edge: return Localizer.Translate("Edge");
                // A value outside the seven listed members throws, with the value in the message,
                // rather than returning an empty label.
                default: throw new Exception(string.Format("Unknown {0}", a));
            }
        }

        #endregion

        #endregion

        #region Button State

        #region states

        /// <summary>
        /// These are exact comparisons on ButtonState. Indeterminate matches the member named
        /// Undetermined.
        /// </summary>
        public static bool Selected(this ButtonState state) {
            return state == ButtonState.Selected;
        }

        public static bool Unselected(this ButtonState state) {
            return state == ButtonState.Unselected;
        }

        public static bool Indeterminate(this ButtonState state) {
            return state == ButtonState.Undetermined;
        }

        #endregion

        #endregion

        #region Connector Type

        #region type

        /// <summary>
        /// RoundedTurn, SharpTurn and SimpleCurve each have an exact test here. Line is tested by
        /// both IsLine and Line below, and the two answer differently.
        /// </summary>
        public static bool IsRoundedTurn(this ConnectorType a) {
            return a == ConnectorType.RoundedTurn;
        }

        public static bool IsSharpTurn(this ConnectorType a) {
            return a == ConnectorType.SharpTurn;
        }

        /// <summary>
        /// Answers true for ConnectorType.Line and also, through the default branch, for SharpTurn.
        /// RoundedTurn, SimpleCurve and any other type give false.
        /// </summary>
        public static bool IsLine(this ConnectorType a) {
            switch (a) {
                case ConnectorType.Line:
                    return true;
                default:
                    return a == ConnectorType.SharpTurn;
            }
        }

        /// <summary>
        /// Unlike IsLine above, this matches only ConnectorType.Line, so SharpTurn gives false
        /// here.
        /// </summary>
        public static bool Line(this ConnectorType type) {
            return type == ConnectorType.Line;
        }

        public static bool IsSimpleCurve(this ConnectorType a) {
            return a == ConnectorType.SimpleCurve;
        }

        #endregion

        #region type lists

        /// <summary>
        /// Lists the four connector types in the order RoundedTurn, SharpTurn, Line, SimpleCurve.
        /// The readonly modifier fixes only the reference; the entries can still be changed through
        /// the list.
        /// </summary>
        public static readonly List<ConnectorType> LineTypes = new List<ConnectorType> {
            ConnectorType.RoundedTurn, ConnectorType.SharpTurn, ConnectorType.Line, ConnectorType.SimpleCurve
        };

        #endregion
        #endregion

        #region Control Size

        /// <summary>
        /// These are exact comparisons, so Regular() is false for RegularTall and
        /// RegularDoubleTall, which each have their own test.
        /// </summary>
        public static bool Regular(this ControlSize size) {
            return size == ControlSize.Regular;
        }

        public static bool IsSmall(this ControlSize a) {
            return a == ControlSize.Small;
        }

        public static bool IsMini(this ControlSize a) {
            return a == ControlSize.Mini;
        }

        public static bool IsRegularTall(this ControlSize a) {
            return a == ControlSize.RegularTall;
        }

        public static bool IsRegularDoubleTall(this ControlSize a) {
            return a == ControlSize.RegularDoubleTall;
        }

        #endregion

        #region DialogResult

        /// <summary>
        /// Each dialog-result test compares with a single AxDialogResult member, so at most one of
        /// them is true for a given value.
        /// </summary>
        public static bool None(this AxDialogResult result) {
            return result == AxDialogResult.None;
        }

        public static bool OK(this AxDialogResult result) {
            return result == AxDialogResult.OK;
        }

        public static bool Cancel(this AxDialogResult result) {
            return result == AxDialogResult.Cancel;
        }

        public static bool IsAbort(this AxDialogResult a) {
            return a == AxDialogResult.Abort;
        }

        public static bool IsRetry(this AxDialogResult a) {
            return a == AxDialogResult.Retry;
        }

        public static bool Ignore(this AxDialogResult result) {
            return result == AxDialogResult.Ignore;
        }

        public static bool Yes(this AxDialogResult result) {
            return result == AxDialogResult.Yes;
        }

        public static bool No(this AxDialogResult result) {
            return result == AxDialogResult.No;
        }

        #endregion

        #region Diagram Units

        /// <summary>
        /// Returns fixed English unit names that are not passed through Localizer, because
        /// ParseDiagramUnitsString reads these same three strings back. Any value outside the three
        /// members falls back to "Pixels", matching the parser's default.
        /// </summary>
        public static string ToReadableString(this DiagramUnits a) {
            switch (a) {
                case DiagramUnits.Inches: return "Inches";
                case DiagramUnits.Centimeters: return "Centimeters";
                case DiagramUnits.Pixels: return "Pixels";
                default: return "Pixels";
            }
        }

        /// <summary>
        /// Reads the argument with "as string", so a non-string object, null, an unknown word or a
        /// different letter case all reach the default and give Pixels. The method never throws.
        /// Only the exact strings written by ToReadableString map to Inches or Centimeters.
        /// </summary>
        public static DiagramUnits ParseDiagramUnitsString(object a) {
            switch (a as string) {
                case "Inches":
                    return DiagramUnits.Inches;
                case "Centimeters":
                    return DiagramUnits.Centimeters;
                case "Pixels":
                    return DiagramUnits.Pixels;
                default:
                    return DiagramUnits.Pixels;
            }
        }

        /// <summary>
        /// Converts value from unit a to unit b by way of inches. It first turns the value into
        /// inches, dividing centimetres by 2.54 and pixels by Infos.Options.uCnM(). It then
        /// multiplies by the same factor for the target unit. For example, 5.08 Centimeters to
        /// Inches gives 5.08 / 2.54 = 2, and 2 Inches to Centimeters gives 5.08.
        /// </summary>
        public static double GetValue(this DiagramUnits a, DiagramUnits b, double value) {
            double inches;
            // This check comes first, so a same-unit call returns the value untouched, with no
            // options lookup and no rounding from a divide and multiply.
            if (b == a)
                return value;
            switch (a) {
                case DiagramUnits.Inches:
                    inches = value;
                    break;
                case DiagramUnits.Pixels:
                    // uCnM() is called on each conversion, not cached, so the factor used is
                    // whatever the options return at that moment.
                    inches = value / Infos.Options.uCnM();
                    break;
                case DiagramUnits.Centimeters:
                    inches = value / 2.54;
                    break;
                default:
                    // A source unit outside the three members is treated as zero inches, so the
                    // result is 0 whatever the value.
                    inches = 0;
                    break;
            }
            switch (b) {
                case DiagramUnits.Inches:
                    return inches;
                case DiagramUnits.Pixels:
                    return inches * Infos.Options.uCnM();
                case DiagramUnits.Centimeters:
                    return inches * 2.54;
                default:
                    // An unknown target unit throws instead. The source side above quietly becomes
                    // zero, so the two sides behave differently.
                    throw new Exception("Missing UoM");
            }
        }

        public static AxRect GetValue(this DiagramUnits a, DiagramUnits b, AxRect value) {
            return new AxRect(
                a.GetValue(b, value.Location),
                a.GetValue(b, value.Size));
        }

        public static AxPoint GetValue(this DiagramUnits a, DiagramUnits b, AxPoint value) {
            return new AxPoint(
                b.GetValue(a, value.X),
                b.GetValue(a, value.Y));
        }

        public static AxSize GetValue(this DiagramUnits a, DiagramUnits b, AxSize value) {
            return new AxSize(
                b.GetValue(a, value.Width),
                b.GetValue(a, value.Height));
        }

        /// <summary>
        /// Short unit labels. Unknown values fall back to "px", as ToReadableString falls back to
        /// "Pixels".
        /// </summary>
        public static string ToUnitsAbbr(this DiagramUnits a) {
            switch (a) {
                case DiagramUnits.Centimeters:
                    return "cm";
                case DiagramUnits.Inches:
                    return "in";
                case DiagramUnits.Pixels:
                    return "px";
                default:
                    return "px";
            }
        }

        #endregion

        #region DiagramType

        /// <summary>
        /// These are exact comparisons against the two diagram types. Any other type gives false
        /// from both.
        /// </summary>
        public static bool Wireframe(this DiagramType type) {
            return type == DiagramType.Wireframe;
        }

        public static bool Flow(this DiagramType type) {
            return type == DiagramType.Flow;
        }

        #endregion

        #region Direction

        public static bool None(this Direction direction) {
            return direction == Direction.None;
        }

        public static bool Left(this Direction direction) {
            return direction == Direction.Left;
        }

        /// <summary>
        /// HasLeft and the other Has tests use Enum.HasFlag, which boxes the value and is true when
        /// every bit of the member is set. A combined direction can therefore pass several of them,
        /// while Left(), Up(), Right() and Down() need an exact match.
        /// </summary>
        public static bool HasLeft(this Direction a) {
            return ((Enum)a).HasFlag(Direction.Left);
        }

        public static bool Up(this Direction direction) {
            return direction == Direction.Up;
        }

        public static bool HasUp(this Direction a) {
            return ((Enum)a).HasFlag(Direction.Up);
        }

        public static bool Right(this Direction direction) {
            return direction == Direction.Right;
        }

        public static bool HasRight(this Direction a) {
            return ((Enum)a).HasFlag(Direction.Right);
        }

        public static bool Down(this Direction direction) {
            return direction == Direction.Down;
        }

        public static bool HasDown(this Direction a) {
            return ((Enum)a).HasFlag(Direction.Down);
        }

        /// <summary>
        /// Horizontal and Vertical are exact tests, so None is neither. A value holding both a
        /// horizontal and a vertical bit is also neither.
        /// </summary>
        public static bool Horizontal(this Direction direction) {
            return direction == Direction.Left || direction == Direction.Right;
        }

        public static bool Vertical(this Direction direction) {
            return direction == Direction.Up || direction == Direction.Down;
        }

        /// <summary>
        /// Swaps Left with Right and Up with Down. None and any value that is not one of the four
        /// single directions give Direction.None, so a combined value does not survive a double
        /// call.
        /// </summary>
        public static Direction Opposite(this Direction a) {
            switch (a) {
                case Direction.Right:
                    return Direction.Left;
                case Direction.Left:
                    return Direction.Right;
                case Direction.Down:
                    return Direction.Up;
                case Direction.Up:
                    return Direction.Down;
                default:
                    return Direction.None;
            }
        }

        /// <summary>
        /// Counts the quarter turns between a and b from their indexes in Directions, multiplies by
        /// 90, and hands the result to NumberExtensions.NormalizeAngle. With a = Right (index 2)
        /// and b = Left (index 0) the raw angle is 180. With a = Left and b = Down it is (0 - 3) *
        /// 90 = -270 before normalising. None is not in the list and gets index -1, so None against
        /// Left still yields a number, (-1 - 0) * 90 = -90, rather than an error.
        /// </summary>
        public static double GetAngleDegrees(this Direction a, Direction b) {
            return NumberExtensions.NormalizeAngle((EnumMethods.Directions.IndexOf(a) - EnumMethods.Directions.IndexOf(b)) * 90.0);
        }

        /// <summary>
        /// Moves the point by value toward axis. Left and Up subtract from X or Y and Right and
        /// Down add, so Up lowers Y. For example, (10, 10) with value 3 and Down gives (10, 13). A
        /// negative value moves the other way, and None or any other axis returns the point
        /// unchanged.
        /// </summary>
        public static AxPoint Deflate(this AxPoint a, double value, Direction axis) {
            switch (axis) {
                case Direction.Left:
                    return new AxPoint(a.X - value, a.Y);
                case Direction.Up:
                    return new AxPoint(a.X, a.Y - value);
                case Direction.Right:
                    return new AxPoint(a.X + value, a.Y);
                case Direction.Down:
                    return new AxPoint(a.X, a.Y + value);
                default:
                    return a;
            }
        }

        /// <summary>
        /// Returns English names for the four single directions. None and combined values give an
        /// empty string, not an exception.
        /// </summary>
        public static string ToDirectionString(this Direction a) {
            switch (a) {
                case Direction.Left:
                    return "Left";
                case Direction.Up:
                    return "Up";
                case Direction.Right:
                    return "Right";
                case Direction.Down:
                    return "Down";
                default:
                    return "";
            }
        }

        #endregion

        #region DocumentDataType

        /// <summary>
        /// Each label goes through Localizer.Translate, while ToXmlString returns the same words
        /// untranslated. Text that has to be read back by FromXmlString must come from ToXmlString,
        /// not from here. Unknown values throw.
        /// </summary>
        public static string ToReadableString(this DocumentDataType a) {
            switch (a) {
                case DocumentDataType.Text: return Localizer.Translate("Text");
                case DocumentDataType.Number: return Localizer.Translate("Number");
                case DocumentDataType.Date: return Localizer.Translate("Date");
                case DocumentDataType.SelectList: return Localizer.Translate("SelectList");
                case DocumentDataType.Hyperlink: return Localizer.Translate("Hyperlink");
                case DocumentDataType.Workflow: return Localizer.Translate("Workflow");
                default: throw new Exception("Unknown DocumentDataType");
            }
        }

        /// <summary>
        /// Returns fixed tokens that are the exact inverse of FromXmlString. Renaming a token here
        /// means FromXmlString must accept the new spelling, or round trips break.
        /// </summary>
        public static string ToXmlString(this DocumentDataType a) {
            switch (a) {
                case DocumentDataType.Text: return "Text";
                case DocumentDataType.Number: return "Number";
                case DocumentDataType.Date: return "Date";
                case DocumentDataType.SelectList: return "SelectList";
                case DocumentDataType.Hyperlink: return "Hyperlink";
                case DocumentDataType.Workflow: return "Workflow";
                default: throw new Exception("Unknown DocumentDataType");
            }
        }

        /// <summary>
        /// Reads the argument with "as string", so null, a non-string object, a different letter
        /// case or an unknown token all reach the default and throw. Unlike
        /// ParseDiagramUnitsString, there is no fallback value.
        /// </summary>
        public static DocumentDataType FromXmlString(object a) {
            switch (a as string) {
                case "Text":
                    return DocumentDataType.Text;
                case "Number":
                    return DocumentDataType.Number;
                case "Date":
                    return DocumentDataType.Date;
                case "SelectList":
                    return DocumentDataType.SelectList;
                case "Hyperlink":
                    return DocumentDataType.Hyperlink;
                case "Workflow":
                    return DocumentDataType.Workflow;
                default:
                    throw new Exception("Unknown DocumentDataType");
            }
        }

        #endregion

        #region DragDropEffects

        /// <summary>
        /// All and None need an exact match. Copy, Link, Move and HasScroll only check that their
        /// own bits are set, so a value combining Copy and Move passes both of those tests but
        /// fails All unless it equals All exactly.
        /// </summary>
        public static bool All(this AxDragDropEffects effect) {
            return effect == AxDragDropEffects.All;
        }

        public static bool Copy(this AxDragDropEffects effect) {
            return (effect & AxDragDropEffects.Copy) == AxDragDropEffects.Copy;
        }

        public static bool Link(this AxDragDropEffects effect) {
            return (effect & AxDragDropEffects.Link) == AxDragDropEffects.Link;
        }

        public static bool Move(this AxDragDropEffects effect) {
            return (effect & AxDragDropEffects.Move) == AxDragDropEffects.Move;
        }

        public static bool None(this AxDragDropEffects effect) {
            return effect == AxDragDropEffects.None;
        }

        public static bool HasScroll(this AxDragDropEffects a) {
            return (a & AxDragDropEffects.Scroll) == AxDragDropEffects.Scroll;
        }

        #endregion

        #region FontStyle

        /// <summary>
        /// None and Normal are separate exact tests. Italic and Oblique check their own bits, so a
        /// style that combines one of them with other bits still passes.
        /// </summary>
        public static bool None(this AxFontStyle style) {
            return style == AxFontStyle.None;
        }

        public static bool Normal(this AxFontStyle style) {
            return style == AxFontStyle.Normal;
        }

        public static bool Italic(this AxFontStyle style) {
            return (style & AxFontStyle.Italic) == AxFontStyle.Italic;
        }

        public static bool Oblique(this AxFontStyle style) {
            return (style & AxFontStyle.Oblique) == AxFontStyle.Oblique;
        }

        /// <summary>
        /// True when either slant bit is set. GetBoolOverride below passes this result through
        /// ToBoolOverride.
        /// </summary>
        public static bool HasItalicOrOblique(this AxFontStyle a) {
            return a.Italic() || a.Oblique();
        }

        public static BoolOverride GetBoolOverride(this AxFontStyle a) {
            return a.HasItalicOrOblique().ToBoolOverride();
        }

        /// <summary>
        /// Returns 0 when both styles are Normal, or when both are the same non-normal style. It
        /// returns 1000 for two different non-normal styles and 100000 when exactly one side is
        /// Normal. The score is symmetric: Normal against Italic gives 100000 in either order, and
        /// Italic against Oblique gives 1000, so a Normal/slanted mismatch weighs a hundred times
        /// more than a mismatch between two slants.
        /// </summary>
        public static int CompareFontStyleBaseLine(this AxFontStyle a, AxFontStyle b) {
            if (a.Normal()) return b.Normal() ? 0 : 100000;
            if (b.Normal()) return 100000;
            if (a == b) return 0;

            return 1000;
        }

        /// <summary>
        /// Normal is checked first, then Italic, then Oblique, so a style holding both slant bits
        /// reports "italic". A style matching none of the three, such as None, gives an empty
        /// string.
        /// </summary>
        public static string ToPopUpString(this AxFontStyle a) {
            if (a.Normal()) return "normal";
            if (a.Italic()) return "italic";
            if (a.Oblique()) return "normal";
            return "";
        }

        #endregion

        #region FormWindowState

        /// <summary>
        /// These are exact comparisons, so each window state passes exactly one of the four tests
        /// and any other value passes none.
        /// </summary>
        public static bool Normal(this AxFormWindowState state) {
            return state == AxFormWindowState.Normal;
        }

        public static bool Minimized(this AxFormWindowState a) {
            return a == AxFormWindowState.Minimized;
        }

        public static bool Maximized(this AxFormWindowState a) {
            return a == AxFormWindowState.Maximized;
        }

        public static bool FullScreen(this AxFormWindowState a) {
            return a == AxFormWindowState.FullScreen;
        }

        #endregion

        #region ImageFormat

        /// <summary>
        /// Unsupported and Unknown are distinct members with separate tests. Every format test here
        /// is an exact comparison, so a value passes at most one of them.
        /// </summary>
        public static bool Unsupported(this AxImageFormat a) {
            return a == AxImageFormat.Unsupported;
        }

        public static bool Unknown(this AxImageFormat format) {
            return format == AxImageFormat.Unknown;
        }

        public static bool Bmp(this AxImageFormat a) {
            return a == AxImageFormat.Bmp;
        }

        public static bool Emf(this AxImageFormat a) {
            return a == AxImageFormat.Emf;
        }

        public static bool Exif(this AxImageFormat a) {
            return a == AxImageFormat.Exif;
        }

        public static bool Gif(this AxImageFormat a) {
            return a == AxImageFormat.Gif;
        }

        public static bool Icon(this AxImageFormat format) {
            return format == AxImageFormat.Icon;
        }

        public static bool Jpg(this AxImageFormat a) {
            return a == AxImageFormat.Jpg;
        }

        public static bool MemoryBmp(this AxImageFormat a) {
            return a == AxImageFormat.MemoryBmp;
        }

        public static bool Png(this AxImageFormat a) {
            return a == AxImageFormat.Png;
        }

        public static bool Tiff(this AxImageFormat a) {
            return a == AxImageFormat.Tiff;
        }

        public static bool Wmf(this AxImageFormat a) {
            return a == AxImageFormat.Wmf;
        }

        #endregion

        #region ImageWidget.ImageRepeat

        /// <summary>
        /// True for Stretch and its Contain and Cover variants, and false for every other repeat
        /// mode.
        /// </summary>
        public static bool IsStretch(this ImageRepeat a) {
            switch (a) {
                case ImageRepeat.Stretch:
                case ImageRepeat.StretchContain:
                case ImageRepeat.StretchCover:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Fill, Fit, FitCenter, Near, Center and Far each have an exact test. HorFit below groups
        /// several of them.
        /// </summary>
        public static bool Fill(this LayoutAlignment alignment) {
            return alignment == LayoutAlignment.Fill;
        }

        public static bool IsFit(this LayoutAlignment a) {
            return a == LayoutAlignment.Fit;
        }

        public static bool IsFitCenter(this LayoutAlignment a) {
            return a == LayoutAlignment.FitCenter;
        }

        public static bool Near(this LayoutAlignment alignment) {
            return alignment == LayoutAlignment.Near;
        }

        public static bool Center(this LayoutAlignment alignment) {
            return alignment == LayoutAlignment.Center;
        }

        public static bool Far(this LayoutAlignment alignment) {
            return alignment == LayoutAlignment.Far;
        }

        /// <summary>
        /// True for Center, Far, Fit and FitCenter. Fill, Near and any other alignment give false.
        /// </summary>
        public static bool HorFit(this LayoutAlignment a) {
            switch (a) {
                case LayoutAlignment.Center:
                case LayoutAlignment.Far:
                    return true;
                default:
                    return a == LayoutAlignment.Fit || a == LayoutAlignment.FitCenter;
            }
        }

        #endregion

        #region Baseline

        /// <summary>
        /// Returns 0 for Normal, -1 for Superscript and 1 for Subscript. Any offset multiplied by
        /// it is cancelled for normal text, and superscript and subscript get opposite signs. Any
        /// other value throws ArgumentOutOfRangeException naming parameter a.
        /// </summary>
        public static float GetFontSuperscriptMultiplier(this Baseline a) {
            switch (a) {
                case Baseline.Normal:
                    return 0;
                case Baseline.Superscript:
                    return -1;
                case Baseline.Subscript:
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException("a");
            }
        }
        #endregion

        #region LicenseExpirationState

        public static bool None(this LicenseExpirationState state) {
            return (state & LicenseExpirationState.None) == 0;
        }

        /// <summary>
        /// Each test is true when all bits of its member are present. A state built from several
        /// flags can therefore pass more than one of them, for example Valid together with Expired.
        /// </summary>
        public static bool Valid(this LicenseExpirationState a) {
            return (a & LicenseExpirationState.Valid) == LicenseExpirationState.Valid;
        }

        public static bool IncorrectLicensee(this LicenseExpirationState a) {
            return (a & LicenseExpirationState.IncorrectLicensee) ==
                   LicenseExpirationState.IncorrectLicensee;
        }

        public static bool Expired(this LicenseExpirationState a) {
            return (a & LicenseExpirationState.Expired) == LicenseExpirationState.Expired;
        }

        public static bool Blocked(this LicenseExpirationState a) {
            return (a & LicenseExpirationState.Blocked) == LicenseExpirationState.Blocked;
        }

        #endregion

        #region LicenseStatusMessage

        /// <summary>
        /// These are flag tests, except None, which needs an exact match. Expired,
        /// NeedsServerRefresh, Removed, Beta and Warning can all be true together for a combined
        /// message.
        /// </summary>
        public static bool Expired(this LicenseStatusMessage a) {
            return (a & LicenseStatusMessage.Expired) == LicenseStatusMessage.Expired;
        }

        public static bool NeedsServerRefresh(this LicenseStatusMessage a) {
            return (a & LicenseStatusMessage.NeedsServerRefresh) ==
                   LicenseStatusMessage.NeedsServerRefresh;
        }

        public static bool None(this LicenseStatusMessage state) {
            return state == LicenseStatusMessage.None;
        }

        public static bool Removed(this LicenseStatusMessage a) {
            return (a & LicenseStatusMessage.Removed) == LicenseStatusMessage.Removed;
        }

        public static bool Beta(this LicenseStatusMessage state) {
            return (state & LicenseStatusMessage.Beta) == LicenseStatusMessage.Beta;
        }

        public static bool Warning(this LicenseStatusMessage state) {
            return (state & LicenseStatusMessage.Warning) == LicenseStatusMessage.Warning;
        }

        #endregion

        #region LineStyle

        // This list defines how the LineStyles are defined as dash patterns
        // for the stroke pen.
        // If doubles array, then will use that array as the dash pattern
        public static readonly Dictionary<LineStyle, object> LineStylePatterns
                    = new Dictionary<LineStyle, object>();

        /// <summary>
        /// Fills LineStylePatterns when the type is first used. C# runs the field initializers
        /// before this body, so the Add calls find an empty dictionary. Solid, ShortDash and Dot
        /// map to built-in AxDashStyle values and the other styles to double arrays. LineStyle.None
        /// has no entry.
        /// </summary>
        static EnumMethods() {
            {
                LineStylePatterns.Add(LineStyle.Solid, AxDashStyle.Solid);
                LineStylePatterns.Add(LineStyle.LongDash, new[] { 17.0, 8.0 });
                LineStylePatterns.Add(LineStyle.MediumDash, new[] { 9.0, 4.0 });
                LineStylePatterns.Add(LineStyle.ShortDash, AxDashStyle.Dash);
                LineStylePatterns.Add(LineStyle.DashDot, new[] { 9.0, 4.0, 2.0, 4.0 });
                LineStylePatterns.Add(LineStyle.DashDotDot, new[] { 9.0, 4.0, 2.0, 4.0, 2.0, 4.0 });
                LineStylePatterns.Add(LineStyle.LongDashShortDash, new[] { 17.0, 4.0, 5.0, 4.0 });
                LineStylePatterns.Add(LineStyle.Dot, AxDashStyle.Dot);
            }
        }

        /// <summary>
        /// Applies a line style to a pen passed as object and cast to AxPen, so any other object
        /// type throws InvalidCastException once a dashed style is asked for. None and Solid return
        /// before touching the pen, leaving its dash settings as they were. This method therefore
        /// never switches a dashed pen back to solid.
        /// </summary>
        public static void Apply(this object a, LineStyle b) {
            if (b == LineStyle.None)
                return;
            if (b == LineStyle.Solid)
                return;
            ((AxPen)a).DashCap = AxDashCap.Round;
            // A style without an entry in LineStylePatterns throws KeyNotFoundException here.
            // Every style that gets past the None and Solid checks needs an entry.
            object pattern = LineStylePatterns[b];
            // Built-in entries set DashStyle directly. Array entries switch the pen to Custom
            // first and then assign the array as DashPattern.
            if (pattern is AxDashStyle)
                ((AxPen)a).DashStyle = (AxDashStyle)pattern;
            else {
                ((AxPen)a).DashStyle = AxDashStyle.Custom;
                ((AxPen)a).DashPattern = (double[])pattern;
            }
        }

        #endregion

        #region LogicalComparison

        /// <summary>
        /// Maps a parsed operator object to its LogicalComparison by runtime type, testing each
        /// StringFunctionsParser type in turn; the first match wins. Null, or an object of any
        /// other type, falls through to LogicalComparison.Null.
        /// </summary>
        public static LogicalComparison ToLogicalComparison(this object a) {
            if (a is StringFunctionsParser.Equals) return LogicalComparison.Equals;
            if (a is StringFunctionsParser.NotEquals) return LogicalComparison.NotEquals;
            if (a is StringFunctionsParser.Less) return LogicalComparison.LessThan;
            if (a is StringFunctionsParser.LessOrEqual) return LogicalComparison.LessThanEqualTo;
            if (a is StringFunctionsParser.Greater) return LogicalComparison.GreaterThan;
            if (a is StringFunctionsParser.GreaterOrEqual) return LogicalComparison.GreaterThanEqualTo;
            if (a is StringFunctionsParser.And) return LogicalComparison.And;
            if (a is StringFunctionsParser.Or) return LogicalComparison.Or;
            return LogicalComparison.Null;
        }

        #endregion

        #region Mouse Button

        /// <summary>
        /// These are exact comparisons, so a value made of more than one button matches none of
        /// these tests.
        /// </summary>
        public static bool None(this AxMouseButtons button) {
            return button == AxMouseButtons.None;
        }

        public static bool Left(this AxMouseButtons button) {
            return button == AxMouseButtons.Left;
        }

        public static bool Middle(this AxMouseButtons button) {
            return button == AxMouseButtons.Middle;
        }

        public static bool Right(this AxMouseButtons button) {
            return button == AxMouseButtons.Right;
        }

        public static bool IsXButton1(this AxMouseButtons a) {
            return a == AxMouseButtons.XButton1;
        }

        public static bool IsXButton2(this AxMouseButtons a) {
            return a == AxMouseButtons.XButton2;
        }

        #endregion

        #region MovementFreedom

        /// <summary>
        /// Horizontal, Vertical and All check through HasMovementFreedom that the requested bits
        /// are all present. None alone is an exact comparison.
        /// </summary>
        public static bool Horizontal(this MovementFreedom freedom) {
            return HasMovementFreedom(freedom, MovementFreedom.Horizontal);
        }

        public static bool Vertical(this MovementFreedom freedom) {
            return HasMovementFreedom(freedom, MovementFreedom.Vertical);
        }

        public static bool All(this MovementFreedom freedom) {
            return HasMovementFreedom(freedom, MovementFreedom.All);
        }

        public static bool None(this MovementFreedom freedom) {
            return freedom == MovementFreedom.None;
        }

        /// <summary>
        /// True when every bit of b is also set in a. Extra bits in a are ignored, so a wider
        /// freedom still passes a narrower test.
        /// </summary>
        public static bool HasMovementFreedom(this MovementFreedom a, MovementFreedom b) {
            return (a & b) == b;
        }

        /// <summary>
        /// Is semivertical
        /// </summary>
        public static bool Semivertical(this MovementFreedom a, MovementFreedom b) {
            // When b asks for horizontal movement, a must carry the Semi bits, or the answer is
            // false at once.
            if (b.Horizontal() && !a.HasMovementFreedom(MovementFreedom.Semi))
                return false;
            // A vertical request is then decided only by the SemiVertical bits, so a b holding
            // both directions must pass both checks.
            if (b.Vertical())
                return a.HasMovementFreedom(MovementFreedom.SemiVertical);
            // A b with neither direction needs nothing and gives true.
            return true;
        }

        /// <summary>
        /// Returns the freedom after a rotation by angle degrees. None, and any value that passes
        /// All(), come back unchanged. The angle is not normalised here: Horizontal at 90 becomes
        /// Vertical, but at 450 or -90 it stays Horizontal, so callers pass an angle already in
        /// 0..360.
        /// </summary>
        public static MovementFreedom Rotated(this MovementFreedom movementFreedom, double angle) {
            if (movementFreedom.None())
                return movementFreedom;
            if (movementFreedom.All())
                return movementFreedom;

            if (movementFreedom == MovementFreedom.Horizontal) {
                // Both ranges lead to the same swap, because a quarter or three-quarter turn both
                // exchange the two axes. An angle near 0 or 180 keeps the axis.
                var v = angle.IsBetween(45, 135, true);
                var h = angle.IsBetween(225, 315, true);
                if (!(v || h))
                    return movementFreedom;
                return MovementFreedom.Vertical;
            }
            if (movementFreedom == MovementFreedom.Vertical) {
                var v = angle.IsBetween(45, 135, true);
                var h = angle.IsBetween(225, 315, true);
                if (!(v || h))
                    return movementFreedom;
                return MovementFreedom.Horizontal;
            }
            // Any other value, such as Horizontal combined with extra bits that do not make up
            // All, throws ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException();
        }

        #endregion

        #region Orientation


        public static bool Horizontal(this Orientation orientation) {
            return orientation == Orientation.Horizontal;
        }

        public static bool Vertical(this Orientation orientation) {
            return orientation == Orientation.Vertical;
        }

        /// <summary>
        /// Horizontal gives Vertical, and every other value, including Vertical, None and Both,
        /// gives Horizontal.
        /// </summary>
        public static Orientation Perpendicular(this Orientation a) {
            if (a == Orientation.Horizontal)
                return Orientation.Vertical;
            return Orientation.Horizontal;
        }

        #endregion

        #region Platform OS

        /// <summary>
        /// True only for OS.PC. IsMac tests OS.Mac, and any other value fails both.
        /// </summary>
        public static bool Is(this OS a) {
            return a == OS.PC;
        }

        public static bool IsMac(this OS a) {
            return a == OS.Mac;
        }

        #endregion

        #region Paper Size

        /// <summary>
        /// Returns a translated display name for each paper size. B5 and B4 carry an ISO suffix in
        /// their label, and an unknown value gives an empty string instead of throwing.
        /// </summary>
        public static string ToReadableString(this PaperSize a) {
            switch (a) {
                case PaperSize.Letter:
                    return Localizer.Translate("Letter");
                case PaperSize.Legal:
                    return Localizer.Translate("Legal");
                case PaperSize.Tabloid:
                    return Localizer.Translate("Tabloid");
                case PaperSize.A4:
                    return Localizer.Translate("A4");
                case PaperSize.A3:
                    return Localizer.Translate("A3");
                case PaperSize.B5:
                    return Localizer.Translate("B5 ISO");
                case PaperSize.B4:
                    return Localizer.Translate("B4 ISO");
                case PaperSize.Custom:
                    return Localizer.Translate("Custom");
                default:
                    return "";
            }
        }

        /// <summary>
        /// US sizes are in inches and ISO sizes in millimetres, so callers must know which unit
        /// applies. Custom gives Empty and an unknown value gives Unset.
        /// </summary>
        public static AxSize Size(this PaperSize size) {
            switch (size) {
                case PaperSize.Letter:
                    return new AxSize(8.5, 11);
                case PaperSize.Legal:
                    return new AxSize(8.5, 14);
                case PaperSize.Tabloid:
                    return new AxSize(11, 17);
                case PaperSize.A4:
                    // Width comes before height, as in the inch sizes above, so every fixed entry
                    // in this switch is portrait.
                    return new AxSize(210, 297);
                case PaperSize.A3:
                    return new AxSize(297, 420);
                case PaperSize.B5:
                    return new AxSize(176, 250);
                case PaperSize.B4:
                    return new AxSize(250, 353);
                case PaperSize.Custom:
                    // Custom has no fixed size, so it gets an empty size rather than Unset.
                    return AxSize.Empty;
                default:
                    return AxSize.Unset;
            }
        }

        /// <summary>
        /// True only for A4, A3, B5 and B4, the sizes Size gives in millimetres. Letter, Legal and
        /// Tabloid return false even though Size also gives them fixed dimensions, and so does
        /// Custom.
        /// </summary>
        public static bool IsPredefined(this PaperSize a) {
            switch (a) {
                case PaperSize.A4:
                case PaperSize.A3:
                case PaperSize.B5:
                case PaperSize.B4:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Position

        /// <summary>
        /// Maps each single direction to the matching side. Direction.None and combined directions
        /// have no key, so the indexer throws KeyNotFoundException for them, while TryGetValue
        /// reports false.
        /// </summary>
        public static readonly Dictionary<Direction, Position> DirectionPositions = new Dictionary<Direction, Position> {
            {Direction.Up, Position.Top},
            {Direction.Down, Position.Bottom},
            {Direction.Left, Position.Left},
            {Direction.Right, Position.Right}
        };

        public static bool None(this Position position) {
            return position == Position.None;
        }

        /// <summary>
        /// HasLeft and the other Has tests use Enum.HasFlag and pass any position whose bits
        /// include those of the side. Left(), Top(), Right() and Bottom() need an exact match.
        /// </summary>
        public static bool HasLeft(this Position a) {
            return ((Enum)a).HasFlag(Position.Left);
        }

        public static bool Left(this Position position) {
            return position == Position.Left;
        }

        /// <summary>
        /// The four corner tests compare for equality with one corner member each.
        /// </summary>
        public static bool IsTopLeft(this Position a) {
            return a == Position.TopLeft;
        }

        public static bool HasTop(this Position a) {
            return ((Enum)a).HasFlag(Position.Top);
        }

        public static bool Top(this Position position) {
            return position == Position.Top;
        }

        public static bool IsTopRight(this Position a) {
            return a == Position.TopRight;
        }

        public static bool HasRight(this Position a) {
            return ((Enum)a).HasFlag(Position.Right);
        }

        public static bool Right(this Position position) {
            return position == Position.Right;
        }

        public static bool IsBottomRight(this Position a) {
            return a == Position.BottomRight;
        }

        public static bool HasBottom(this Position a) {
            return ((Enum)a).HasFlag(Position.Bottom);
        }

        public static bool Bottom(this Position position) {
            return position == Position.Bottom;
        }

        public static bool IsBottomLeft(this Position a) {
            return a == Position.BottomLeft;
        }

        public static bool HasFillHorizontal(this Position a) {
            return ((Enum)a).HasFlag(Position.FillHorizontal);
        }

        public static bool HasFillVertical(this Position a) {
            return ((Enum)a).HasFlag(Position.FillVertical);
        }

        /// <summary>
        /// True when the position carries the FillHorizontal or FillVertical bits, whatever side
        /// bits it also has.
        /// </summary>
        public static bool IsModifiedPosition(this Position a) {
            if (a.HasFillHorizontal()) return true;
            if (a.HasFillVertical()) return true;
            return false;
        }

        public static bool HasCenterHorizontal(this Position a) {
            return ((Enum)a).HasFlag(Position.CenterHorizontal);
        }

        public static bool HasCenterVertical(this Position a) {
            return ((Enum)a).HasFlag(Position.CenterVertical);
        }

        /// <summary>
        /// True when either centre flag is present, checked through HasFlag like the side tests.
        /// </summary>
        public static bool IsCenterPosition(this Position a) {
            if (a.HasCenterHorizontal()) return true;
            if (a.HasCenterVertical()) return true;
            return false;
        }

        /// <summary>
        /// Builds the mirror of a position one side at a time, starting from Position.None. Each
        /// side found in a ORs in the opposite side, so a position with both Left and Top bits
        /// gives Right | Bottom. Only these four tests add to the result.
        /// </summary>
        public static Position GetWithOld(this Position a) {
            Position ret = Position.None;
            if (a.HasLeft()) ret = ret | Position.Right;
            if (a.HasTop()) ret = ret | Position.Bottom;
            if (a.HasRight()) ret = ret | Position.Left;
            if (a.HasBottom()) ret = ret | Position.Top;

            return ret;
        }

        /// <summary>
        /// True when b equals exactly the mirror that GetWithOld computes for a. A side flag
        /// present in b but not produced by the mirror makes it false.
        /// </summary>
        public static bool IsAlignedWithOld(this Position a, Position b) {
            return b == a.GetWithOld();
        }

        /// <summary>
        /// IsLeftBased, IsTopBased, IsRightBased and IsBottomBased are aliases of the matching Has
        /// tests and give the same answers.
        /// </summary>
        public static bool IsLeftBased(this Position a) {
            return a.HasLeft();
        }

        public static bool IsTopBased(this Position a) {
            return a.HasTop();
        }

        public static bool IsRightBased(this Position a) {
            return a.HasRight();
        }

        public static bool IsBottomBased(this Position a) {
            return a.HasBottom();
        }

        /// <summary>
        /// Side tests for edges and alignments: true when the position includes that side, so a
        /// corner such as BottomRight is both IsBottom and IsRight.
        /// </summary>
        public static bool IsLeft(this Position a) {
            return a.HasLeft();
        }

        public static bool IsRight(this Position a) {
            return a.HasRight();
        }

        public static bool IsBottom(this Position a) {
            return a.HasBottom();
        }

        /// <summary>
        /// The lower side is the bottom one (y grows downwards).
        /// </summary>
        public static bool IsLower(this Position a) {
            return a.HasBottom();
        }

        /// <summary>
        /// Centred across the width: the CenterHorizontal flag is set.
        /// </summary>
        public static bool IsCentreH(this Position a) {
            return a.HasCenterHorizontal();
        }

        /// <summary>
        /// Centred along the height: the CenterVertical flag is set.
        /// </summary>
        public static bool IsCentreV(this Position a) {
            return a.HasCenterVertical();
        }

        /// <summary>
        /// IsCentreX and IsCentreY give the same answers as IsCentreH and IsCentreV above.
        /// </summary>
        public static bool IsCentreX(this Position a) {
            return a.HasCenterHorizontal();
        }

        public static bool IsCentreY(this Position a) {
            return a.HasCenterVertical();
        }

        public static Position LeftPosition => Position.Left;

        public static Position TopPosition => Position.Top;

        public static Position BottomPosition => Position.Bottom;

        public static Position RightPosition => Position.Right;

        /// <summary>
        /// Holds the eight edge and corner positions clockwise from TopLeft, each 45 degrees from
        /// the next. Rotate indexes into this list, so its order decides every rotation result.
        /// </summary>
        static readonly List<Position> clockwisePositions = new List<Position>() {
            Position.TopLeft, Position.Top, Position.TopRight, Position.Right,
            Position.BottomRight, Position.Bottom, Position.BottomLeft, Position.Left
        };

        /// <summary>
        /// Holds the four sides clockwise from Top, a quarter turn apart. RotatedTo steps through
        /// this list.
        /// </summary>
        static readonly List<Position> clockwisePositionsSimple = new List<Position> {
            Position.Top, Position.Right, Position.Bottom, Position.Left
        };
        /// <summary>
        /// Turns a position clockwise by whole 45-degree steps, rounding the angle to the nearest
        /// step.
        /// </summary>
        public static Position Rotate(this Position position, double degrees) {
            degrees = NumberExtensions.NormalizeAngle(degrees);
            // The cast truncates degrees + 22.5 before the integer division by 45, which rounds to
            // the nearest step. For example, 100 degrees gives 122 / 45 = 2 steps, so Top (index
            // 1) becomes Right (index 3), while 20 degrees gives 42 / 45 = 0 steps.
            var r = (int)(degrees + 22.5) / 45;
            // The modulo wraps past Left back to TopLeft. A position missing from the list, such
            // as None, has index -1, so it lands on entry r - 1 and throws when r is 0.
            return clockwisePositions[(clockwisePositions.IndexOf(position) + r) % (clockwisePositions.Count)];
        }

        /// <summary>
        /// calculates new position after rotating current by jumps of 90 degree
        /// </summary>
        public static Position RotatedTo(this Position a, int n) {
            var iA = clockwisePositionsSimple.IndexOf(a);
            // n counts clockwise quarter turns: Left (index 3) with n = 2 gives (3 + 2) % 4 = 1,
            // which is Right. In C# the % operator keeps a negative sum negative, so an n that
            // takes the sum below zero makes the indexer throw. A corner or None, which has index
            // -1, throws when n is 0.
            return clockwisePositionsSimple[(iA + n) % 4];
        }

        /// <summary>
        /// Left or Right bits give Horizontal freedom and Top or Bottom bits give Vertical freedom.
        /// A position with both kinds of bits can move both ways, and one with neither, such as
        /// None, gets MovementFreedom.None.
        /// </summary>
        public static MovementFreedom GetMoveFreedom(this Position a) {
            var ret = MovementFreedom.None;
            if (a.HasLeft() || a.HasRight()) {
                ret = ret | MovementFreedom.Horizontal;
            }
            if (a.HasTop() || a.HasBottom()) {
                ret = ret | MovementFreedom.Vertical;
            }
            return ret;
        }

        /// <summary>
        /// Matches exactly: None gives Orientation.None, Left and Right give Horizontal, and Top
        /// and Bottom give Vertical. Every other value, corners and combined flags included, gives
        /// Both.
        /// </summary>
        public static Orientation DirectionOrPointOrientation(this Position a) {
            switch (a) {
                case Position.None:
                    return Orientation.None;
                case Position.Left:
                case Position.Right:
                    return Orientation.Horizontal;
                case Position.Top:
                case Position.Bottom:
                    return Orientation.Vertical;
                default:
                    return Orientation.Both;
            }
        }

        /// <summary>
        /// Picks a cursor for an edge or corner. Left and Right share one, Top and Bottom another,
        /// TopLeft with BottomRight a third, and TopRight with BottomLeft a fourth. Anything else,
        /// None and centre values included, gets AxCursor.Default.
        /// </summary>
        public static AxCursor Cursor(this Position position) {
            switch (position) {
                case Position.Left:
                case Position.Right:
                    return AxCursor.jc93();
                case Position.Top:
                case Position.Bottom:
                    return AxCursor.hc9u();
                case Position.TopLeft:
                case Position.BottomRight:
                    return AxCursor.Pc9e();
                case Position.TopRight:
                case Position.BottomLeft:
                    return AxCursor.Mc9R();
                default:
                    return AxCursor.Default;
            }
        }
        #endregion

        #region PrototypeHost.ViewOptions

        /// <summary>
        /// Returns translated names for the three view options. Any other value throws with the
        /// value in the message.
        /// </summary>
        public static string ToReadableString(this PrototypeViewOptions a) {
            switch (a) {
                case PrototypeViewOptions.Default:
                    return Localizer.Translate("Default");
                case PrototypeViewOptions.PagesOpen:
                    return Localizer.Translate("Pages Open");
                case PrototypeViewOptions.PlayerMinimized:
                    return Localizer.Translate("Player Minimized");
                default:
                    throw new Exception(string.Format("Unknown {0}", a));
            }
        }

        #endregion

        #region ScalingMode

        public static bool Scalable(this ScalingMode a) {
            return (a & ScalingMode.Scalable) == 0;
        }

        /// <summary>
        /// Each of these is true when all bits of its member are present in the mode, so one mode
        /// can pass more than one of them.
        /// </summary>
        public static bool FixedSize(this ScalingMode a) {
            return (a & ScalingMode.FixedSize) == ScalingMode.FixedSize;
        }

        public static bool IsFixedCenter(this ScalingMode a) {
            return (a & ScalingMode.FixedCenter) == ScalingMode.FixedCenter;
        }

        public static bool IsFixedLowerRight(this ScalingMode a) {
            return (a & ScalingMode.FixedLowerRight) == ScalingMode.FixedLowerRight;
        }

        public static bool IsFixedUpperLeft(this ScalingMode a) {
            return (a & ScalingMode.FixedUpperLeft) == ScalingMode.FixedUpperLeft;
        }

        public static bool IsFixedLowerLeft(this ScalingMode a) {
            return (a & ScalingMode.FixedLowerLeft) == ScalingMode.FixedLowerLeft;
        }

        public static bool IsFixedOverallPosition(this ScalingMode a) {
            return (a & ScalingMode.FixedOverallPosition) == ScalingMode.FixedOverallPosition;
        }

        /// <summary>
        /// Picks one anchor by priority: FixedCenter wins over FixedLowerRight, which wins over
        /// FixedLowerLeft. Anything else gives TopLeft, including FixedUpperLeft and a mode with no
        /// fixed flag, since FixedUpperLeft is never tested here.
        /// </summary>
        public static Position GetBroswerFixedPosition(this ScalingMode a) {
            if (a.IsFixedCenter()) return Position.Center;
            if (a.IsFixedLowerRight()) return Position.BottomRight;
            if (a.IsFixedLowerLeft()) return Position.BottomLeft;
            return Position.TopLeft;
        }
        #endregion

        #region Shape

        /// <summary>
        /// Lists the eight shapes for which ShapeMode answers true. The array is searched linearly
        /// on each call.
        /// </summary>
        static readonly Quaratia.Platform.Shape[] legacyShapes = new[] {
            Quaratia.Platform.Shape.Vector,
            Quaratia.Platform.Shape.Paragraph,
            Quaratia.Platform.Shape.HorizontalLine, Quaratia.Platform.Shape.VerticalLine,
            Quaratia.Platform.Shape.ArrowLeft, Quaratia.Platform.Shape.ArrowRight,
            Quaratia.Platform.Shape.Ellipse, Quaratia.Platform.Shape.Rectangle
        };

        /// <summary>
        /// Public ordered list of shapes; callers that walk it get the shapes in this order.
        /// Several shapes that have names in ShapeNameDictionary are not in it, among them the
        /// headings, Paragraph and Vector.
        /// </summary>
        public static readonly List<Quaratia.Platform.Shape> ShapeOrder = new List<Quaratia.Platform.Shape> {
            Quaratia.Platform.Shape.Rectangle,
            Quaratia.Platform.Shape.Placeholder,
            Quaratia.Platform.Shape.Ellipse,
            Quaratia.Platform.Shape.Pie,
            Quaratia.Platform.Shape.Top,
            Quaratia.Platform.Shape.Left,
            Quaratia.Platform.Shape.TabLeft,
            Quaratia.Platform.Shape.Triangle,
            Quaratia.Platform.Shape.RightTriangle,
            Quaratia.Platform.Shape.DropUpsideDown,
            Quaratia.Platform.Shape.Star,
            Quaratia.Platform.Shape.Heart,
            Quaratia.Platform.Shape.Plus,
            Quaratia.Platform.Shape.ArrowRight,
            Quaratia.Platform.Shape.ArrowLeft,
            Quaratia.Platform.Shape.ArrowDouble,
            Quaratia.Platform.Shape.ArrowButtonRight,
            Quaratia.Platform.Shape.ArrowButtonLeft,
            Quaratia.Platform.Shape.CurlyBracket,
            Quaratia.Platform.Shape.SpeechBubbleRight,
            Quaratia.Platform.Shape.StackedRect,
            Quaratia.Platform.Shape.BeveledRectangle,
            Quaratia.Platform.Shape.Diamond,
            Quaratia.Platform.Shape.File,
            Quaratia.Platform.Shape.StackedFile,
            Quaratia.Platform.Shape.Bracket,
            Quaratia.Platform.Shape.Semicircle,
            Quaratia.Platform.Shape.Trapezoid,
            Quaratia.Platform.Shape.Hexagon,
            Quaratia.Platform.Shape.Parallelogram,
            Quaratia.Platform.Shape.Actor,
            Quaratia.Platform.Shape.Database,
            Quaratia.Platform.Shape.HorizontalLine,
            Quaratia.Platform.Shape.VerticalLine
        };

        /// <summary>
        /// Pairs each shape with a display name from Localizer.Translate. The initializer runs
        /// once, while the static fields are set up, so each stored name is the string Translate
        /// returned at that moment, and later calls to Translate do not change it.
        /// </summary>
        public static readonly TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> ShapeNameDictionary = new TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> {
                {Quaratia.Platform.Shape.Paragraph, Localizer.Translate("Text")},
                {Quaratia.Platform.Shape.H1, Localizer.Translate("Heading 1 - Title")},
                {Quaratia.Platform.Shape.H2, Localizer.Translate("Heading 2 - Subtitle")},
                {Quaratia.Platform.Shape.H3, Localizer.Translate("Heading 3 - Section Title")},
                {Quaratia.Platform.Shape.H4, Localizer.Translate("Heading 4 - Notes/Emphasis")},
                {Quaratia.Platform.Shape.H5, Localizer.Translate("Heading 5 - List Caption")},
                {Quaratia.Platform.Shape.H6, Localizer.Translate("Heading 6")},

                {Quaratia.Platform.Shape.Rectangle, Localizer.Translate("Rectangle")},
                {Quaratia.Platform.Shape.Top, Localizer.Translate("Top Rectangle")},
                {Quaratia.Platform.Shape.Bottom, Localizer.Translate("Bottom Rectangle")},
                {Quaratia.Platform.Shape.Left, Localizer.Translate("Left Rectangle")},
                {Quaratia.Platform.Shape.Right, Localizer.Translate("Right Rectangle")},

                {Quaratia.Platform.Shape.TabLeft, Localizer.Translate("Tab Left")},
                {Quaratia.Platform.Shape.TabRight, Localizer.Translate("Tab Right")},
                {Quaratia.Platform.Shape.TabBottomLeft, Localizer.Translate("TabBottom Left")},
                {Quaratia.Platform.Shape.TabBottomRight, Localizer.Translate("TabBottom Right")},

                {Quaratia.Platform.Shape.Placeholder, Localizer.Translate("Image Placeholder")},
                {Quaratia.Platform.Shape.TriangleUp, Localizer.Translate("Triangle Up")},
                {Quaratia.Platform.Shape.TriangleRight, Localizer.Translate("Triangle Right")},
                {Quaratia.Platform.Shape.TriangleDown, Localizer.Translate("Triangle Down")},
                {Quaratia.Platform.Shape.TriangleLeft, Localizer.Translate("Triangle Left")},
                {Quaratia.Platform.Shape.ArrowButtonRight, Localizer.Translate("List Expand Arrow")},
                {Quaratia.Platform.Shape.ArrowButtonLeft, Localizer.Translate("List Collapse Arrow")},
                {Quaratia.Platform.Shape.Ellipse, Localizer.Translate("Ellipse")},
                {Quaratia.Platform.Shape.Drop, Localizer.Translate("Drop")},
                {Quaratia.Platform.Shape.DropUpsideDown, Localizer.Translate("Drop Upside Down")},
                {Quaratia.Platform.Shape.SquareBracket, Localizer.Translate("Square Bracket")},
                {Quaratia.Platform.Shape.CurlyBracket, Localizer.Translate("Curly Bracket")},
                {Quaratia.Platform.Shape.Star, Localizer.Translate("Star")},
                {Quaratia.Platform.Shape.Heart, Localizer.Translate("Heart")},
                {Quaratia.Platform.Shape.Plus, Localizer.Translate("Plus")},
                {Quaratia.Platform.Shape.ArrowRight, Localizer.Translate("Arrow Right")},
                {Quaratia.Platform.Shape.ArrowLeft, Localizer.Translate("Arrow Left")},
                {Quaratia.Platform.Shape.ArrowDouble, Localizer.Translate("Double Arrow")},
                {Quaratia.Platform.Shape.SpeechBubbleRight, Localizer.Translate("Speech Bubble Right")},
                {Quaratia.Platform.Shape.HorizontalLine, Localizer.Translate("Horizontal Line")},
                {Quaratia.Platform.Shape.VerticalLine, Localizer.Translate("Vertical Line")},
                {Quaratia.Platform.Shape.StackedRect, Localizer.Translate("Stacked Rect")},
                {Quaratia.Platform.Shape.BeveledRectangle, Localizer.Translate("Beveled Rectangle")},
                {Quaratia.Platform.Shape.Diamond, Localizer.Translate("Diamond")},
                {Quaratia.Platform.Shape.File, Localizer.Translate("File")},
                {Quaratia.Platform.Shape.StackedFile, Localizer.Translate("Stacked File")},
                {Quaratia.Platform.Shape.Bracket, Localizer.Translate("Bracket")},
                {Quaratia.Platform.Shape.Semicircle, Localizer.Translate("Semicircle")},
                {Quaratia.Platform.Shape.Triangle, Localizer.Translate("Triangle")},
                {Quaratia.Platform.Shape.RightTriangle, Localizer.Translate("Right Triangle")},
                {Quaratia.Platform.Shape.Trapezoid, Localizer.Translate("Trapezoid")},
                {Quaratia.Platform.Shape.Hexagon, Localizer.Translate("Hexagon")},
                {Quaratia.Platform.Shape.Parallelogram, Localizer.Translate("Parallelogram")},
                {Quaratia.Platform.Shape.Actor, Localizer.Translate("Actor")},
                {Quaratia.Platform.Shape.Database, Localizer.Translate("Database")},
                {Quaratia.Platform.Shape.Pie, Localizer.Translate("Pie")},
                {Quaratia.Platform.Shape.Vector, Localizer.Translate("Vector")}
            };

        /// <summary>
        /// Looks the shape up in ShapeNameDictionary. Shapes without an entry, such as
        /// SpeechBubbleLeft or the values ToShape builds from 200 upwards, get no fallback name
        /// here.
        /// </summary>
        public static string GetName(this Quaratia.Platform.Shape a) {
            return ShapeNameDictionary[a];
        }

        /// <summary>
        /// Each shape test below compares with exactly one Shape member, so related shapes such as
        /// Triangle and TriangleUp, or Drop and DropUpsideDown, are told apart.
        /// </summary>
        public static bool Rectangle(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Rectangle;
        }

        public static bool Top(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Top;
        }

        public static bool Bottom(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Bottom;
        }

        public static bool Left(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Left;
        }

        public static bool Right(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Right;
        }

        public static bool IsTabLeft(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TabLeft;
        }

        public static bool IsTabRight(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TabRight;
        }

        public static bool IsTabBottomLeft(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TabBottomLeft;
        }

        public static bool IsTabBottomRight(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TabBottomRight;
        }

        public static bool Placeholder(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Placeholder;
        }

        public static bool IsTriangleUp(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TriangleUp;
        }

        public static bool IsTriangleRight(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TriangleRight;
        }

        public static bool IsTriangleDown(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TriangleDown;
        }

        public static bool IsTriangleLeft(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.TriangleLeft;
        }

        public static bool Ellipse(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Ellipse;
        }

        public static bool IsArrowButtonRight(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.ArrowButtonRight;
        }

        public static bool IsArrowButtonLeft(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.ArrowButtonLeft;
        }

        public static bool Drop(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Drop;
        }

        public static bool IsSquareBracket(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.SquareBracket;
        }

        public static bool IsCurlyBracket(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.CurlyBracket;
        }

        public static bool IsDropUpsideDown(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.DropUpsideDown;
        }

        public static bool Star(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Star;
        }

        public static bool Heart(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Heart;
        }

        public static bool Plus(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Plus;
        }

        public static bool IsArrowRight(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.ArrowRight;
        }

        public static bool IsArrowLeft(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.ArrowLeft;
        }

        public static bool IsSpeechBubbleRight(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.SpeechBubbleRight;
        }

        public static bool IsSpeechBubbleLeft(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.SpeechBubbleLeft;
        }

        public static bool IsHorizontalLine(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.HorizontalLine;
        }

        public static bool IsVerticalLine(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.VerticalLine;
        }

        public static bool IsArrowDouble(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.ArrowDouble;
        }

        public static bool IsPie(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.Pie;
        }

        public static bool IsRightTriangle(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.RightTriangle;
        }

        public static bool IsBeveledRectangle(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.BeveledRectangle;
        }

        public static bool Diamond(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Diamond;
        }

        public static bool File(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.File;
        }

        public static bool Bracket(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Bracket;
        }

        public static bool Semicircle(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Semicircle;
        }

        public static bool Triangle(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Triangle;
        }

        public static bool Trapezoid(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Trapezoid;
        }

        public static bool Hexagon(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Hexagon;
        }

        public static bool Parallelogram(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Parallelogram;
        }

        public static bool Actor(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Actor;
        }

        public static bool Database(this Quaratia.Platform.Shape shape) {
            return shape == Quaratia.Platform.Shape.Database;
        }

        public static bool IsStackedRect(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.StackedRect;
        }

        public static bool IsStackedFile(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.StackedFile;
        }

        public static bool IsVector(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.Vector;
        }

        /// <summary>
        /// True only for the shapes listed in legacyShapes.
        /// </summary>
        public static bool ShapeMode(this Quaratia.Platform.Shape shape) {
            return legacyShapes.Contains(shape);
        }

        /// <summary>
        /// Rectangle, Paragraph and the six heading shapes count as predefined. SupportsText and
        /// SupportsHyperlinks accept all of these before checking their own lists.
        /// </summary>
        public static bool IsPredefined(this Quaratia.Platform.Shape a) {
            switch (a) {
                case Quaratia.Platform.Shape.Rectangle:
                case Quaratia.Platform.Shape.Paragraph:
                case Quaratia.Platform.Shape.H1:
                case Quaratia.Platform.Shape.H2:
                case Quaratia.Platform.Shape.H3:
                case Quaratia.Platform.Shape.H4:
                case Quaratia.Platform.Shape.H5:
                case Quaratia.Platform.Shape.H6:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Besides the predefined shapes, only the eight listed here take text. Shapes such as Top,
        /// Star or Diamond return false.
        /// </summary>
        public static bool SupportsText(this Quaratia.Platform.Shape a) {
            if (a.IsPredefined())
                return true;
            switch (a) {
                case Quaratia.Platform.Shape.Bottom:
                case Quaratia.Platform.Shape.Left:
                case Quaratia.Platform.Shape.Right:
                case Quaratia.Platform.Shape.TabLeft:
                case Quaratia.Platform.Shape.Ellipse:
                case Quaratia.Platform.Shape.Drop:
                case Quaratia.Platform.Shape.SpeechBubbleRight:
                case Quaratia.Platform.Shape.StackedRect:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Besides the predefined shapes, only Top, SpeechBubbleRight and StackedRect accept
        /// hyperlinks. The two lists differ, so Top takes hyperlinks but not text, and Ellipse
        /// takes text but not hyperlinks.
        /// </summary>
        public static bool SupportsHyperlinks(this Quaratia.Platform.Shape a) {
            if (a.IsPredefined())
                return true;
            switch (a) {
                case Quaratia.Platform.Shape.Top:
                case Quaratia.Platform.Shape.SpeechBubbleRight:
                case Quaratia.Platform.Shape.StackedRect:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pairs the Left shape with the expand arrow, while IsRightOrCollapseArrow below pairs the
        /// Right shape with the collapse arrow.
        /// </summary>
        public static bool IsLeftOrExpandArrow(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.Left || a == Quaratia.Platform.Shape.ArrowButtonRight;
        }

        public static bool IsRightOrCollapseArrow(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.Right || a == Quaratia.Platform.Shape.ArrowButtonLeft;
        }

        /// <summary>
        /// This is the Shape overload. Position has its own IsBottom, and overload resolution picks
        /// this one only when the receiver is a Shape.
        /// </summary>
        public static bool IsBottom(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.Bottom;
        }

        public static bool IsSquareOrCurlyBracket(this Quaratia.Platform.Shape a) {
            switch (a) {
                case Quaratia.Platform.Shape.SquareBracket:
                case Quaratia.Platform.Shape.CurlyBracket:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for ArrowLeft, ArrowDouble, SpeechBubbleRight, BeveledRectangle and Diamond.
        /// ArrowRight and every other shape give false.
        /// </summary>
        public static bool IsAngularShape(this Quaratia.Platform.Shape a) {
            switch (a) {
                case Quaratia.Platform.Shape.ArrowLeft:
                case Quaratia.Platform.Shape.ArrowDouble:
                case Quaratia.Platform.Shape.SpeechBubbleRight:
                case Quaratia.Platform.Shape.BeveledRectangle:
                case Quaratia.Platform.Shape.Diamond:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for DropUpsideDown, Drop, Pie and SpeechBubbleRight, tested one after another.
        /// </summary>
        public static bool IsDropOrPieShape(this Quaratia.Platform.Shape a) {
            if (a == Quaratia.Platform.Shape.DropUpsideDown) return true;
            if (a == Quaratia.Platform.Shape.Drop) return true;
            if (a == Quaratia.Platform.Shape.Pie) return true;
            return a == Quaratia.Platform.Shape.SpeechBubbleRight;
        }

        /// <summary>
        /// True only for the two straight-line shapes. ConnectorType has its own IsLine with a
        /// different set of values.
        /// </summary>
        public static bool IsLine(this Quaratia.Platform.Shape a) {
            return a == Quaratia.Platform.Shape.VerticalLine || a == Quaratia.Platform.Shape.HorizontalLine;
        }

        /// <summary>
        /// True for the fourteen listed shapes and for StackedRect through the default branch.
        /// Rectangle itself is not counted here.
        /// </summary>
        public static bool IsBoxShape(this Quaratia.Platform.Shape a) {
            switch (a) {
                case Quaratia.Platform.Shape.Top:
                case Quaratia.Platform.Shape.Bottom:
                case Quaratia.Platform.Shape.Left:
                case Quaratia.Platform.Shape.Right:
                case Quaratia.Platform.Shape.TabLeft:
                case Quaratia.Platform.Shape.TabRight:
                case Quaratia.Platform.Shape.TabBottomLeft:
                case Quaratia.Platform.Shape.TabBottomRight:
                case Quaratia.Platform.Shape.Placeholder:
                case Quaratia.Platform.Shape.CurlyBracket:
                case Quaratia.Platform.Shape.Bracket:
                case Quaratia.Platform.Shape.File:
                case Quaratia.Platform.Shape.StackedFile:
                case Quaratia.Platform.Shape.Database:
                    return true;
                default:
                    return a == Quaratia.Platform.Shape.StackedRect;
            }
        }

        /// <summary>
        /// Decodes a numeric shape code. Codes 0 to 16 map to fixed shapes, and codes 1 and 15
        /// reuse Rectangle and StackedRect with isAlternate set. Any other code is shifted by 200
        /// and cast without validation, so 20 gives the Shape value 220 and -3 gives 197, whether
        /// or not a member has that value.
        /// </summary>
        public static Quaratia.Platform.Shape ToShape(this int a, out bool isAlternate) {
            // Cleared first so that every return path, the shifted default included, leaves the
            // out value set.
            isAlternate = false;
            switch (a) {
                case 0:
                    return Quaratia.Platform.Shape.Rectangle;
                case 1:
                    isAlternate = true;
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
                    isAlternate = true;
                    return Quaratia.Platform.Shape.StackedRect;
                case 16:
                    return Quaratia.Platform.Shape.StackedFile;
                default:
                    return (Quaratia.Platform.Shape)(200 + a);
            }
        }

        #endregion

        #region ShortcutHost.*

        /// <summary>
        /// True for the TeamRp and TeamLib file types only.
        /// </summary>
        public static bool Rp(this ShortcutFileType a) {
            if (a == ShortcutFileType.TeamRp) return true;
            if (a == ShortcutFileType.TeamLib) return true;
            return false;
        }

        #endregion
        #region StringAlignment

        /// <summary>
        /// These are exact comparisons against single AxStringAlignment members, so None is a value
        /// of its own, not the absence of the others.
        /// </summary>
        public static bool Near(this AxStringAlignment alignment) {
            return alignment == AxStringAlignment.Near;
        }

        public static bool Center(this AxStringAlignment alignment) {
            return alignment == AxStringAlignment.Center;
        }

        public static bool Far(this AxStringAlignment alignment) {
            return alignment == AxStringAlignment.Far;
        }

        public static bool None(this AxStringAlignment alignment) {
            return alignment == AxStringAlignment.None;
        }

        #endregion
        #region ToolBox

        /// <summary>
        /// Each context test compares for equality with one ToolBoxContext member.
        /// </summary>
        public static bool IsInterfaceControl(this ToolBoxContext a) {
            return a == ToolBoxContext.InterfaceControl;
        }

        public static bool IsWorkspaceControl(this ToolBoxContext a) {
            return a == ToolBoxContext.WorkspaceControl;
        }

        public static bool IsWorkspaceDrilldown(this ToolBoxContext a) {
            return a == ToolBoxContext.WorkspaceDrilldown;
        }

        public static bool IsObjectDrilldown(this ToolBoxContext a) {
            return a == ToolBoxContext.ObjectDrilldown;
        }

        public static bool IsAppToolbar(this ToolBoxContext a) {
            return a == ToolBoxContext.AppToolbar;
        }

        /// <summary>
        /// Every context except InterfaceControl counts, including AppToolbar and both drilldown
        /// contexts.
        /// </summary>
        public static bool IsFormContainer(this ToolBoxContext a) {
            return !a.IsInterfaceControl();
        }

        /// <summary>
        /// Each layout test compares for equality with one ToolBoxLayoutState member.
        /// </summary>
        public static bool IsDockedExpanded(this ToolBoxLayoutState a) {
            return a == ToolBoxLayoutState.DockedExpanded;
        }

        public static bool IsFloatingWindow(this ToolBoxLayoutState a) {
            return a == ToolBoxLayoutState.FloatingWindow;
        }

        public static bool IsDockedCollapsed(this ToolBoxLayoutState a) {
            return a == ToolBoxLayoutState.DockedCollapsed;
        }

        public static bool IsClosed(this ToolBoxLayoutState a) {
            return a == ToolBoxLayoutState.Closed;
        }

        public static bool IsDockedHidden(this ToolBoxLayoutState a) {
            return a == ToolBoxLayoutState.DockedHidden;
        }

        #endregion

        #region ToolbarContainer

        public static bool Pro(this RpEdition a) {
            return a == RpEdition.Pro;
        }

        public static bool Team(this RpEdition edition) {
            return edition == RpEdition.Team;
        }

        public static bool Enterprise(this RpEdition edition) {
            return edition == RpEdition.Enterprise;
        }

        /// <summary>
        /// Compares the underlying numeric values of the two editions and is true only when a is
        /// strictly greater. The answer follows the numbers the enum assigns, and equal editions
        /// give false.
        /// </summary>
        public static bool Upgraded(this RpEdition a, RpEdition b) {
            return a > b;
        }

        /// <summary>
        /// Returns fixed, untranslated edition names. An unknown edition throws
        /// ArgumentOutOfRangeException carrying the value.
        /// </summary>
        public static string ToReadableString(this RpEdition a) {
            switch (a) {
                case RpEdition.Pro: return "Quaratia RP Pro";
                case RpEdition.Team: return "Quaratia RP Team";
                case RpEdition.Enterprise: return "Quaratia RP Enterprise";
                default: throw new ArgumentOutOfRangeException("a", a, null);
            }
        }

        /// <summary>
        /// Returns the translated form of the same names, but an unknown edition gives an empty
        /// string instead of throwing.
        /// </summary>
        public static string GetOrPrefix(this RpEdition a) {
            string ret = "";
            switch (a) {
                case RpEdition.Pro:
                    ret = Localizer.Translate("Quaratia RP Pro");
                    break;
                case RpEdition.Team:
                    ret = Localizer.Translate("Quaratia RP Team");
                    break;
                case RpEdition.Enterprise:
                    ret = Localizer.Translate("Quaratia RP Enterprise");
                    break;
            }
            return ret;
        }


        #endregion

        #region TreeViewContainer

        /// <summary>
        /// True when a and b share at least one bit, unlike the ButtonRenderState tests below,
        /// which need every bit of the member. It is private, and only the ControlState tests in
        /// this class call it.
        /// </summary>
        static bool MatchesFlags(this ControlState a, ControlState b) {
            return (a & b) > 0;
        }

        /// <summary>
        /// Each ControlState test asks MatchesFlags about a single member, so one state can report
        /// several conditions at once.
        /// </summary>
        public static bool HasMouseOver(this ControlState a) {
            return a.MatchesFlags(ControlState.MouseOver);
        }

        public static bool IsSelected(this ControlState a) {
            return a.MatchesFlags(ControlState.Selected);
        }

        public static bool IsDisabled(this ControlState a) {
            return a.MatchesFlags(ControlState.Disabled);
        }

        public static bool HasError(this ControlState a) {
            return a.MatchesFlags(ControlState.Error);
        }

        public static bool IsCaptured(this ControlState a) {
            return a.MatchesFlags(ControlState.Captured);
        }

        public static bool IsFocused(this ControlState a) {
            return a.MatchesFlags(ControlState.Focused);
        }

        public static bool IsDefaulted(this ControlState a) {
            return a.MatchesFlags(ControlState.Defaulted);
        }

        /// <summary>
        /// Chooses one colour by priority and wraps it in a new AxSolidBrush. A disabled state uses
        /// the font colour, a hovered one the border colour, and anything else the background. A
        /// state both disabled and hovered gets the font colour, and each call returns a new brush
        /// object.
        /// </summary>
        public static AxBrush GetButtonState(this ButtonRenderState a, AxColor background, AxColor border, AxColor font) {
            AxColor color;
            if (a.Disabled())
                color = font;
            else if (a.MouseOver())
                color = border;
            else
                color = background;
            return new AxSolidBrush(color);
        }

        /// <summary>
        /// Uses the same priority as GetButtonState with one extra step: a focused state that is
        /// neither disabled nor hovered also gets the border colour.
        /// </summary>
        public static AxBrush GetBorderState(this ButtonRenderState a, AxColor background, AxColor border, AxColor font) {
            AxColor color;
            if (a.Disabled())
                color = font;
            else if (a.MouseOver())
                color = border;
            else if (a.Focused())
                color = border;
            else
                color = background;
            return new AxSolidBrush(color);
        }

        /// <summary>
        /// These render-state tests require every bit of the member. GetButtonState, GetBorderState
        /// and GetControlState build on them.
        /// </summary>
        public static bool Disabled(this ButtonRenderState state) {
            return (state & ButtonRenderState.Disabled) == ButtonRenderState.Disabled;
        }

        public static bool Normal(this ButtonRenderState state) {
            return (state & ButtonRenderState.Normal) == ButtonRenderState.Normal;
        }

        public static bool MouseOver(this ButtonRenderState state) {
            return (state & ButtonRenderState.MouseOver) == ButtonRenderState.MouseOver;
        }

        public static bool IsCaptured(this ButtonRenderState a) {
            return (a & ButtonRenderState.Capture) == ButtonRenderState.Capture;
        }

        public static bool Default(this ButtonRenderState state) {
            return (state & ButtonRenderState.Default) == ButtonRenderState.Default;
        }

        public static bool Selected(this ButtonRenderState state) {
            return (state & ButtonRenderState.Selected) == ButtonRenderState.Selected;
        }

        public static bool Focused(this ButtonRenderState state) {
            return (state & ButtonRenderState.Focused) == ButtonRenderState.Focused;
        }

        /// <summary>
        /// Translates render flags into ControlState, starting from ControlState.Normal and ORing
        /// in one flag per passing test. Default becomes Defaulted and Capture becomes Captured;
        /// the other flags keep their names. ButtonRenderState.Normal, and any bits without a test
        /// here, add nothing.
        /// </summary>
        public static ControlState GetControlState(this ButtonRenderState a) {
            var ret = ControlState.Normal;
            if (a.Disabled())
                ret |= ControlState.Disabled;
            if (a.Default())
                ret |= ControlState.Defaulted;
            if (a.Selected())
                ret |= ControlState.Selected;
            if (a.IsCaptured())
                ret |= ControlState.Captured;
            if (a.MouseOver())
                ret |= ControlState.MouseOver;
            if (a.Focused())
                ret |= ControlState.Focused;
            return ret;
        }

        #endregion

        #region UpdateContainers
        /// <summary>
        /// Text and Ix are flag tests, while Both needs an exact match. A filter equal to Both
        /// therefore passes Text and Ix whenever Both contains their bits.
        /// </summary>
        public static bool Text(this AnnotationFieldFilter filter) {
            return (filter & AnnotationFieldFilter.Text) == AnnotationFieldFilter.Text;
        }

        public static bool Ix(this AnnotationFieldFilter filter) {
            return (filter & AnnotationFieldFilter.Ix) == AnnotationFieldFilter.Ix;
        }

        public static bool Both(this AnnotationFieldFilter filter) {
            return filter == AnnotationFieldFilter.Both;
        }

        #endregion

        #region Update Manager

        /// <summary>
        /// Each of these is true when all bits of its member are set. HasParentFrame is written
        /// with an early return but tests the same way.
        /// </summary>
        public static bool Focused(this SpecialWidgets specialWidgets) {
            return (specialWidgets & SpecialWidgets.Focused) == SpecialWidgets.Focused;
        }

        public static bool Page(this SpecialWidgets specialWidgets) {
            return (specialWidgets & SpecialWidgets.Page) == SpecialWidgets.Page;
        }

        public static bool HasParentFrame(this SpecialWidgets specialWidgets) {
            if ((specialWidgets & SpecialWidgets.ParentFrame) != SpecialWidgets.ParentFrame)
                return false;
            return true;
        }

        public static bool IncludesThisItem(this SpecialWidgets specialWidgets) {
            return (specialWidgets & SpecialWidgets.ThisItem) == SpecialWidgets.ThisItem;
        }

        public static bool WidgetsBelow(this SpecialWidgets specialWidgets) {
            return (specialWidgets & SpecialWidgets.WidgetsBelow) == SpecialWidgets.WidgetsBelow;
        }

        public static bool WidgetsRight(this SpecialWidgets specialWidgets) {
            return (specialWidgets & SpecialWidgets.WidgetsRight) == SpecialWidgets.WidgetsRight;
        }

        #endregion

        #region UsageContainers
        public static bool IsNone(this Quaratia.Platform.Containers a) {
            return (a & Quaratia.Platform.Containers.Invalid) == Quaratia.Platform.Containers.Invalid;
        }

        /// <summary>
        /// These are flag tests on a set of containers. One value can hold several containers at
        /// once and pass several tests.
        /// </summary>
        public static bool IsMaster(this Quaratia.Platform.Containers a) {
            return (a & Quaratia.Platform.Containers.Master) == Quaratia.Platform.Containers.Master;
        }

        public static bool IsDynamicPanel(this Quaratia.Platform.Containers a) {
            return (a & Quaratia.Platform.Containers.DynamicPanel) == Quaratia.Platform.Containers.DynamicPanel;
        }

        public static bool Repeater(this Quaratia.Platform.Containers containers) {
            return (containers & Quaratia.Platform.Containers.Repeater) == Quaratia.Platform.Containers.Repeater;
        }

        public static bool IsLayer(this Quaratia.Platform.Containers a) {
            return (a & Quaratia.Platform.Containers.Layer) == Quaratia.Platform.Containers.Layer;
        }

        /// <summary>
        /// Returns a new value and leaves a unchanged. Passing true ORs the Master bit in; passing
        /// false masks the value with NotMaster.
        /// </summary>
        public static Quaratia.Platform.Containers HasMaster(this Quaratia.Platform.Containers a, bool value) {
            if (!value) return a & Quaratia.Platform.Containers.NotMaster;
            return a | Quaratia.Platform.Containers.Master;
        }

        /// <summary>
        /// Clearing keeps only the Master, Repeater and Layer bits, so any other bit in a is
        /// dropped along with DynamicPanel. Setting ORs DynamicPanel in.
        /// </summary>
        public static Quaratia.Platform.Containers HasDynamicPanel(this Quaratia.Platform.Containers a, bool value) {
            if (!value) return a & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.Repeater | Quaratia.Platform.Containers.Layer);
            return a | Quaratia.Platform.Containers.DynamicPanel;
        }

        /// <summary>
        /// Follows the same pattern as HasMaster, clearing with the NotRepeater mask and setting by
        /// ORing Repeater in.
        /// </summary>
        public static Quaratia.Platform.Containers HasRepeater(this Quaratia.Platform.Containers a, bool value) {
            if (!value) return a & Quaratia.Platform.Containers.NotRepeater;
            return a | Quaratia.Platform.Containers.Repeater;
        }

        /// <summary>
        /// Clearing keeps only the Master, DynamicPanel and Repeater bits, so Layer and any other
        /// bit are dropped. Setting ORs Layer in.
        /// </summary>
        public static Quaratia.Platform.Containers HasLayer(this Quaratia.Platform.Containers a, bool value) {
            if (!value) return a & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.DynamicPanel | Quaratia.Platform.Containers.Repeater);
            return a | Quaratia.Platform.Containers.Layer;
        }
        #endregion

        #region WidgetTreeContainer
        /// <summary>
        /// These are exact tests for the Scroll, Wrap and Trim fit modes, so any other value fails
        /// all three.
        /// </summary>
        public static bool IsScroll(this TreeNodeFit a) {
            return a == TreeNodeFit.Scroll;
        }

        public static bool Wrap(this TreeNodeFit fit) {
            return fit == TreeNodeFit.Wrap;
        }

        public static bool IsTrim(this TreeNodeFit a) {
            return a == TreeNodeFit.Trim;
        }

        #endregion
    }
}
