/*
 * Static extension helpers turn platform enum values into yes/no tests, display strings, geometry
 * and rendering settings. Most members compare against one enum value or test a flag mask. Some
 * use exact equality and others use bit tests, so a combined value can pass one kind and fail the
 * other. The rest convert lengths between units, rotate or mirror positions and directions, choose
 * arrow and dash settings, pick button brushes, and map shapes to display names. The static
 * constructor builds the lookup tables once, and Bqla, Rotate, fqRv, NqRS, aqi7 and ShapeMode read
 * them, so a table's order and contents are part of those methods' results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;

namespace l50
{
	public static partial class i5Q
	{
		/// <summary>
		/// Holds Left, Up, Right, Down in that order. Bqla counts each index step as 90 degrees, so
		/// reordering this list changes every angle it returns.
		/// </summary>
		public static readonly List<Quaratia.Platform.Direction> rq3k;

		/// <summary>
		/// Each value is either an AxDashStyle, which NqRS applies directly, or a double array,
		/// which NqRS casts and applies as a custom pattern. The keys are the eight line styles
		/// added in the static constructor.
		/// </summary>
		public static readonly Dictionary<Quaratia.Platform.LineStyle, object> Wq3A;

		/// <summary>
		/// Holds eight positions in clockwise order starting at TopLeft, each 45 degrees from the
		/// next. Rotate steps along this list, so the order sets the direction of rotation.
		/// </summary>
		private static readonly List<Quaratia.Platform.Position> positionRing;

		/// <summary>
		/// Holds Top, Right, Bottom, Left. fqRv indexes this list modulo 4.
		/// </summary>
		private static readonly List<Quaratia.Platform.Position> sidePositions;

		/// <summary>
		/// Maps each of the four single directions to the side position of the same name. None and
		/// combined directions have no entry.
		/// </summary>
		public static readonly Dictionary<Quaratia.Platform.Direction, Quaratia.Platform.Position> Oq3x;

		/// <summary>
		/// An ordered list of 34 shapes, filled in the static constructor.
		/// </summary>
		public static readonly List<Quaratia.Platform.Shape> Rq39;

		/// <summary>
		/// Two-way map between shapes and display names. aqi7 reads it from shape to name.
		/// </summary>
		public static readonly TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> Kq3m;

		/// <summary>
		/// The eight shapes that ShapeMode looks up with a linear Contains.
		/// </summary>
		private static readonly Quaratia.Platform.Shape[] modeShapes;

		/// <summary>
		/// The four connector types, in the order RoundedTurn, SharpTurn, Line, SimpleCurve.
		/// </summary>
		public static readonly List<Quaratia.Platform.ConnectorType> sq3Q;

		/// <summary>
		/// True for every arrow style except None, the exact opposite of the None extension below.
		/// </summary>
		public static bool mqlE(this Quaratia.Platform.ArrowStyle style)
		{
			return style != Quaratia.Platform.ArrowStyle.None;
		}

		public static bool None(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.None;
		}

		public static bool bqle(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.ReverseCrow;
		}

		public static bool Jql1(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.FilledTriangle;
		}

		public static bool iqlu(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.SkinnyTriangle;
		}

		public static bool Diamond(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.Diamond;
		}

		public static bool Eqll(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.CrossBar;
		}

		/// <summary>
		/// Gives a length derived from size for a few arrow styles and 0 for all others.
		/// ReverseCrow subtracts 2, clamps to [0, max] and rounds up to an even number: size 7
		/// becomes 5, then 6. Styles whose underlying value is 3, 4 or 5 skip the subtraction: size
		/// 7 gives 8. A size above max is cut to max before rounding.
		/// </summary>
		public static double PqlR(this Quaratia.Platform.ArrowStyle style, double size, double max = 1000.0)
		{
			if (style == Quaratia.Platform.ArrowStyle.ReverseCrow)
			{
				return global::MathUtilities.MathExtensions.CeilingToMultiple(global::MathUtilities.MathExtensions.Clamp(size - 2.0, 0.0, max), 2.0);
			}
			// Subtracting 3 and casting to uint turns values below 3 into very large numbers. This
			// single comparison therefore rejects everything outside 3 to 5.
			if ((uint)((int)style - 3) > 2u)
			{
				return 0.0;
			}
			return global::MathUtilities.MathExtensions.CeilingToMultiple(global::MathUtilities.MathExtensions.Clamp(size, 0.0, max), 2.0);
		}

		/// <summary>
		/// Collapses several styles, chosen by underlying value, into fewer results. Values 14, 16,
		/// 23 and 25 become CrossBar, 22 and 24 become Crow, and 9, 11 and 13 map to the named
		/// styles. Any other style comes back unchanged.
		/// </summary>
		public static Quaratia.Platform.ArrowStyle Tqli(this Quaratia.Platform.ArrowStyle style)
		{
			switch ((int)style)
			{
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
		/// A second mapping that differs from Tqli. Value 25 joins 9 as ReverseCrow, 23 goes with
		/// 22 to HollowCircle, and only 14 and 24 give CrossBar. Unlisted styles become None
		/// instead of passing through. For example, value 23 gives CrossBar from Tqli but
		/// HollowCircle here.
		/// </summary>
		public static Quaratia.Platform.ArrowStyle Eql3(this Quaratia.Platform.ArrowStyle style)
		{
			switch ((int)style)
			{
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
		/// True for the four large triangle and diamond styles and for SkinnyTriangle; false for
		/// every other style.
		/// </summary>
		public static bool GqlF(this Quaratia.Platform.ArrowStyle style)
		{
			return style == Quaratia.Platform.ArrowStyle.LargeHollowTriangle
				|| style == Quaratia.Platform.ArrowStyle.LargeFilledTriangle
				|| style == Quaratia.Platform.ArrowStyle.LargeHollowDiamond
				|| style == Quaratia.Platform.ArrowStyle.LargeFilledDiamond
				|| style == Quaratia.Platform.ArrowStyle.SkinnyTriangle;
		}

		public static bool zqlS(this Quaratia.Platform.BoxModel model)
		{
			return model == Quaratia.Platform.BoxModel.Pre7;
		}

		public static bool Cql5(this Quaratia.Platform.BoxModel model)
		{
			return model == Quaratia.Platform.BoxModel.BorderBox;
		}

		public static bool tqly(this Quaratia.Platform.BoxModel model)
		{
			return model == Quaratia.Platform.BoxModel.Outside;
		}

		/// <summary>
		/// Fetches each browser's string by key through fraD.xraI.qESJ and passes it through
		/// DfF.nf1.i2JE. A value outside the seven cases falls out of the switch.
		/// </summary>
		public static string pqlJ(this Quaratia.Platform.Browser browser)
		{
			switch (browser)
			{
				case Quaratia.Platform.Browser.Default:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367326));
				case Quaratia.Platform.Browser.None:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367360));
				case Quaratia.Platform.Browser.InternetExplorer:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367386));
				case Quaratia.Platform.Browser.Firefox:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367424));
				case Quaratia.Platform.Browser.Safari:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367442));
				case Quaratia.Platform.Browser.Chrome:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367458));
				case Quaratia.Platform.Browser.Edge:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367474));
			}
			// The unmatched browser value is formatted into the exception message. aqRb shares
			// this message key.
			throw new Exception(string.Format(fraD.xraI.qESJ(367486), browser));
		}

		public static bool Selected(this ButtonState state)
		{
			return state == ButtonState.Selected;
		}

		public static bool Unselected(this ButtonState state)
		{
			return state == ButtonState.Unselected;
		}

		/// <summary>
		/// Compares against ButtonState.Undetermined.
		/// </summary>
		public static bool Indeterminate(this ButtonState state)
		{
			return state == ButtonState.Undetermined;
		}

		public static bool Qql4(this ConnectorType type)
		{
			return type == ConnectorType.RoundedTurn;
		}

		public static bool gqld(this ConnectorType type)
		{
			return type == ConnectorType.SharpTurn;
		}

		/// <summary>
		/// True for the enum's zero value or for SharpTurn.
		/// </summary>
		public static bool bqlk(this ConnectorType type)
		{
			if ((int)type == 0)
			{
				return true;
			}
			return type == Quaratia.Platform.ConnectorType.SharpTurn;
		}

		public static bool Line(this ConnectorType type)
		{
			return type == Quaratia.Platform.ConnectorType.Line;
		}

		public static bool OqlA(this ConnectorType type)
		{
			return type == ConnectorType.SimpleCurve;
		}

		public static bool Regular(this ControlSize size)
		{
			return size == ControlSize.Regular;
		}

		public static bool uql6(this ControlSize size)
		{
			return size == ControlSize.Small;
		}

		public static bool Jqls(this ControlSize size)
		{
			return size == ControlSize.Mini;
		}

		public static bool Jqlx(this ControlSize size)
		{
			return size == ControlSize.RegularTall;
		}

		public static bool lql9(this ControlSize size)
		{
			return size == ControlSize.RegularDoubleTall;
		}

		/// <summary>
		/// Each dialog-result test is an exact comparison, so a value matches only its own test.
		/// </summary>
		public static bool None(this AxDialogResult result)
		{
			return result == AxDialogResult.None;
		}

		public static bool OK(this AxDialogResult result)
		{
			return result == AxDialogResult.OK;
		}

		public static bool Cancel(this AxDialogResult result)
		{
			return result == AxDialogResult.Cancel;
		}

		public static bool Pqlm(this AxDialogResult result)
		{
			return result == AxDialogResult.Abort;
		}

		public static bool uqlU(this AxDialogResult result)
		{
			return result == AxDialogResult.Retry;
		}

		public static bool Ignore(this AxDialogResult result)
		{
			return result == AxDialogResult.Ignore;
		}

		public static bool Yes(this AxDialogResult result)
		{
			return result == AxDialogResult.Yes;
		}

		public static bool No(this AxDialogResult result)
		{
			return result == AxDialogResult.No;
		}

		/// <summary>
		/// Picks one of three strings: one for underlying value 0, one for Centimeters, and a third
		/// for any other unit. TqlL compares against the first two keys, so those two strings read
		/// back as units there.
		/// </summary>
		public static string BqlQ(this DiagramUnits units)
		{
			if ((int)units == 0)
			{
				return fraD.xraI.qESJ(367534);
			}
			if (units == DiagramUnits.Centimeters)
			{
				return fraD.xraI.qESJ(367550);
			}
			return fraD.xraI.qESJ(367576);
		}

		/// <summary>
		/// Reverses BqlQ by casting the value to string and comparing it with the same two keys.
		/// Any other string, including BqlQ's third one, yields Pixels. A non-string argument
		/// throws InvalidCastException at the cast.
		/// </summary>
		public static DiagramUnits TqlL(object value)
		{
			if ((string)value == fraD.xraI.qESJ(367534))
			{
				return DiagramUnits.Inches;
			}
			if ((string)value == fraD.xraI.qESJ(367550))
			{
				return DiagramUnits.Centimeters;
			}
			return DiagramUnits.Pixels;
		}

		/// <summary>
		/// Converts a length through inches: first from the source unit to inches, then from inches
		/// to the target. Pixels use B7o.O78.Information.dFA6() as pixels per inch, and centimeters
		/// use 2.54 per inch. Example: 5.08 cm is 5.08 / 2.54 = 2 inches, which is 2 × dFA6()
		/// pixels.
		/// </summary>
		public static double Eqlh(this DiagramUnits from, DiagramUnits to, double value)
		{
			// Equal units return the value unchanged and never call dFA6, even for units the
			// switches below do not list.
			if (to == from)
			{
				return value;
			}
			// An unlisted source unit leaves this at 0, so any listed target then gets 0.
			double inches = 0.0;
			switch (from)
			{
				case DiagramUnits.Inches:
					inches = value;
					break;
				case DiagramUnits.Pixels:
					inches = value / B7o.O78.Information.dFA6();
					break;
				case DiagramUnits.Centimeters:
					inches = value / 2.54;
					break;
			}
			switch (to)
			{
				case DiagramUnits.Inches:
					return inches;
				case DiagramUnits.Pixels:
					return inches * B7o.O78.Information.dFA6();
				case DiagramUnits.Centimeters:
					return inches * 2.54;
			}
			// Reached only when the target unit is not one of the three listed.
			throw new Exception(fraD.xraI.qESJ(367592));
		}

		/// <summary>
		/// Builds a new rectangle from a location converted by pqlK and a size converted by Fqlf,
		/// both given the same pair of units.
		/// </summary>
		public static DrxM.prxs Gqlo(this DiagramUnits from, DiagramUnits to, DrxM.prxs rect)
		{
			return new DrxM.prxs(from.pqlK(to, rect.Location), from.Fqlf(to, rect.Size));
		}

		/// <summary>
		/// Converts X and Y independently through Eqlh, with the units in the order written here,
		/// and returns a new point. Fqlf does the same for width and height.
		/// </summary>
		public static irxv.srxh pqlK(this DiagramUnits from, DiagramUnits to, irxv.srxh point)
		{
			return new irxv.srxh(to.Eqlh(from, point.X), to.Eqlh(from, point.Y));
		}

		public static xrnm.wrnp Fqlf(this DiagramUnits from, DiagramUnits to, xrnm.wrnp size)
		{
			return new xrnm.wrnp(to.Eqlh(from, size.Width), to.Eqlh(from, size.Height));
		}

		/// <summary>
		/// Chooses among three strings the same way BqlQ does (value 0, Centimeters, everything
		/// else), but from different keys.
		/// </summary>
		public static string JqlT(this DiagramUnits units)
		{
			if ((int)units == 0)
			{
				return fraD.xraI.qESJ(158568);
			}
			if (units == DiagramUnits.Centimeters)
			{
				return fraD.xraI.qESJ(367668);
			}
			return fraD.xraI.qESJ(100310);
		}

		public static bool Wireframe(this DiagramType type)
		{
			return type == DiagramType.Wireframe;
		}

		public static bool Flow(this DiagramType type)
		{
			return type == DiagramType.Flow;
		}

		public static bool None(this Quaratia.Platform.Direction direction)
		{
			return direction == Quaratia.Platform.Direction.None;
		}

		public static bool Left(this Quaratia.Platform.Direction direction)
		{
			return direction == Quaratia.Platform.Direction.Left;
		}

		/// <summary>
		/// NqlZ, TqlP, lqlW and kqlw use HasFlag, while Left, Up, Right and Down need the exact
		/// value. A combined direction therefore passes the flag test for each of its parts but
		/// none of the exact tests.
		/// </summary>
		public static bool NqlZ(this Quaratia.Platform.Direction direction)
		{
			return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Left);
		}

		public static bool Up(this Quaratia.Platform.Direction direction)
		{
			return direction == Quaratia.Platform.Direction.Up;
		}

		public static bool TqlP(this Quaratia.Platform.Direction direction)
		{
			return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Up);
		}

		public static bool Right(this Quaratia.Platform.Direction direction)
		{
			return direction == Quaratia.Platform.Direction.Right;
		}

		public static bool lqlW(this Quaratia.Platform.Direction direction)
		{
			return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Right);
		}

		public static bool Down(this Quaratia.Platform.Direction direction)
		{
			return direction == Quaratia.Platform.Direction.Down;
		}

		public static bool kqlw(this Quaratia.Platform.Direction direction)
		{
			return ((Enum)direction).HasFlag(Quaratia.Platform.Direction.Down);
		}

		/// <summary>
		/// Exact comparisons only, so a direction combining Left and Up is neither horizontal nor
		/// vertical here.
		/// </summary>
		public static bool Horizontal(this Quaratia.Platform.Direction direction)
		{
			if (direction == Quaratia.Platform.Direction.Left)
			{
				return true;
			}
			return direction == Quaratia.Platform.Direction.Right;
		}

		public static bool Vertical(this Quaratia.Platform.Direction direction)
		{
			if (direction == Quaratia.Platform.Direction.Up)
			{
				return true;
			}
			return direction == Quaratia.Platform.Direction.Down;
		}

		/// <summary>
		/// Returns the opposite single direction. None and any combined direction give None.
		/// </summary>
		public static Quaratia.Platform.Direction KqlM(this Quaratia.Platform.Direction direction)
		{
			switch (direction)
			{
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
		/// Converts the index difference in rq3k into degrees at 90 per step. From Up (index 1) to
		/// Left (index 0) gives 90; Left to Up gives -90 before NormalizeDegrees. None and combined
		/// directions are missing from rq3k, so IndexOf gives -1 for them and that -1 enters the
		/// arithmetic.
		/// </summary>
		public static double Bqla(this Quaratia.Platform.Direction from, Quaratia.Platform.Direction to)
		{
			return global::MathUtilities.MathExtensions.NormalizeDegrees((rq3k.IndexOf(from) - rq3k.IndexOf(to)) * 90.0);
		}

		/// <summary>
		/// Moves a point along one axis. Up subtracts from Y and Down adds to it: (10, 10) moved 5
		/// Up becomes (10, 5). A negative distance moves the opposite way. None or a combined
		/// direction returns the point as given.
		/// </summary>
		public static irxv.srxh HqlH(this irxv.srxh point, double distance, Quaratia.Platform.Direction direction)
		{
			switch (direction)
			{
				case Quaratia.Platform.Direction.Left:
					return new irxv.srxh(point.X - distance, point.Y);
				case Quaratia.Platform.Direction.Up:
					return new irxv.srxh(point.X, point.Y - distance);
				case Quaratia.Platform.Direction.Right:
					return new irxv.srxh(point.X + distance, point.Y);
				case Quaratia.Platform.Direction.Down:
					return new irxv.srxh(point.X, point.Y + distance);
				default:
					return point;
			}
		}

		/// <summary>
		/// One string per single direction; None and combined directions share the default key.
		/// </summary>
		public static string jqlV(this Quaratia.Platform.Direction direction)
		{
			switch (direction)
			{
				case Quaratia.Platform.Direction.Left:
					return fraD.xraI.qESJ(62696);
				case Quaratia.Platform.Direction.Up:
					return fraD.xraI.qESJ(63284);
				case Quaratia.Platform.Direction.Right:
					return fraD.xraI.qESJ(62666);
				case Quaratia.Platform.Direction.Down:
					return fraD.xraI.qESJ(63302);
				default:
					return fraD.xraI.qESJ(32156);
			}
		}

		/// <summary>
		/// Uses the same keys as hqlp but passes each string through DfF.nf1.i2JE. An unlisted data
		/// type throws.
		/// </summary>
		public static string TqlD(this DocumentDataType dataType)
		{
			switch (dataType)
			{
				case Quaratia.Platform.DocumentDataType.Text:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(79806));
				case Quaratia.Platform.DocumentDataType.Number:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(80116));
				case Quaratia.Platform.DocumentDataType.Date:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(80144));
				case Quaratia.Platform.DocumentDataType.SelectList:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(109592));
				case Quaratia.Platform.DocumentDataType.Hyperlink:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367676));
				case Quaratia.Platform.DocumentDataType.Workflow:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367698));
			}
			throw new Exception(fraD.xraI.qESJ(367718));
		}

		/// <summary>
		/// Returns the raw key strings without the i2JE step. iqlv compares against exactly these
		/// strings, so a value written with hqlp reads back through iqlv.
		/// </summary>
		public static string hqlp(this DocumentDataType dataType)
		{
			switch (dataType)
			{
				case Quaratia.Platform.DocumentDataType.Text:
					return fraD.xraI.qESJ(79806);
				case Quaratia.Platform.DocumentDataType.Number:
					return fraD.xraI.qESJ(80116);
				case Quaratia.Platform.DocumentDataType.Date:
					return fraD.xraI.qESJ(80144);
				case Quaratia.Platform.DocumentDataType.SelectList:
					return fraD.xraI.qESJ(109592);
				case Quaratia.Platform.DocumentDataType.Hyperlink:
					return fraD.xraI.qESJ(367676);
				case Quaratia.Platform.DocumentDataType.Workflow:
					return fraD.xraI.qESJ(367698);
			}
			throw new Exception(fraD.xraI.qESJ(367718));
		}

		/// <summary>
		/// The cast throws InvalidCastException for a non-string argument. The six keys are tried
		/// in order, and no match throws with the same message key the two writers use.
		/// </summary>
		public static Quaratia.Platform.DocumentDataType iqlv(object value)
		{
			string text = (string)value;
			if (text == fraD.xraI.qESJ(79806))
			{
				return Quaratia.Platform.DocumentDataType.Text;
			}
			if (text == fraD.xraI.qESJ(80116))
			{
				return Quaratia.Platform.DocumentDataType.Number;
			}
			if (text == fraD.xraI.qESJ(80144))
			{
				return Quaratia.Platform.DocumentDataType.Date;
			}
			if (text == fraD.xraI.qESJ(109592))
			{
				return Quaratia.Platform.DocumentDataType.SelectList;
			}
			if (text == fraD.xraI.qESJ(367676))
			{
				return Quaratia.Platform.DocumentDataType.Hyperlink;
			}
			if (text == fraD.xraI.qESJ(367698))
			{
				return Quaratia.Platform.DocumentDataType.Workflow;
			}
			throw new Exception(fraD.xraI.qESJ(367718));
		}

		/// <summary>
		/// All needs the exact combined value. Copy, Link, Move and UqlX are true whenever their
		/// bit is set, whatever else is set.
		/// </summary>
		public static bool All(this AxDragDropEffects effect)
		{
			return effect == AxDragDropEffects.All;
		}

		public static bool Copy(this AxDragDropEffects effect)
		{
			return (effect & AxDragDropEffects.Copy) == AxDragDropEffects.Copy;
		}

		public static bool Link(this AxDragDropEffects effect)
		{
			return (effect & AxDragDropEffects.Link) == AxDragDropEffects.Link;
		}

		public static bool Move(this AxDragDropEffects effect)
		{
			return (effect & AxDragDropEffects.Move) == AxDragDropEffects.Move;
		}

		public static bool None(this AxDragDropEffects effect)
		{
			return effect == AxDragDropEffects.None;
		}

		public static bool UqlX(this AxDragDropEffects effect)
		{
			return (effect & AxDragDropEffects.Scroll) == AxDragDropEffects.Scroll;
		}

		public static bool None(this AxFontStyle style)
		{
			return style == AxFontStyle.None;
		}

		public static bool Normal(this AxFontStyle style)
		{
			return style == AxFontStyle.Normal;
		}

		/// <summary>
		/// Italic and Oblique are bit tests; None and Normal need the exact value.
		/// </summary>
		public static bool Italic(this AxFontStyle style)
		{
			return (style & AxFontStyle.Italic) == AxFontStyle.Italic;
		}

		public static bool Oblique(this AxFontStyle style)
		{
			return (style & AxFontStyle.Oblique) == AxFontStyle.Oblique;
		}

		/// <summary>
		/// True when either slant bit is present.
		/// </summary>
		public static bool pqlB(this AxFontStyle style)
		{
			if (Italic(style))
			{
				return true;
			}
			return style.Oblique();
		}

		/// <summary>
		/// Passes the slant result to CiA.yig.q2QE, which produces the BoolOverride.
		/// </summary>
		public static BoolOverride kqlb(this AxFontStyle style)
		{
			return CiA.yig.q2QE(style.pqlB());
		}

		/// <summary>
		/// Scores how far apart two font styles are, lower meaning closer. Same value, or both
		/// Normal, gives 0. Exactly one Normal gives 100000: Normal against Italic scores 100000.
		/// Two different non-Normal styles give 1000: Italic against Oblique scores 1000.
		/// </summary>
		public static int JqlN(this AxFontStyle style, AxFontStyle other)
		{
			if (style.Normal())
			{
				return other.Normal() ? 0 : 100000;
			}
			if (other.Normal())
			{
				return 100000;
			}
			if (style == other)
			{
				return 0;
			}
			return 1000;
		}

		/// <summary>
		/// Checks Normal first, then Italic, then Oblique. A value with both slant bits returns the
		/// Italic string. A value matching none of the three gets the last key.
		/// </summary>
		public static string tql0(this AxFontStyle style)
		{
			if (style.Normal())
			{
				return fraD.xraI.qESJ(285044);
			}
			if (style.Italic())
			{
				return fraD.xraI.qESJ(45700);
			}
			if (style.Oblique())
			{
				return fraD.xraI.qESJ(367766);
			}
			return fraD.xraI.qESJ(271030);
		}

		public static bool Normal(this AxFormWindowState state)
		{
			return state == AxFormWindowState.Normal;
		}

		public static bool GqlC(this AxFormWindowState state)
		{
			return state == AxFormWindowState.Minimized;
		}

		public static bool Fql8(this AxFormWindowState state)
		{
			return state == AxFormWindowState.Maximized;
		}

		public static bool sqlt(this AxFormWindowState state)
		{
			return state == AxFormWindowState.FullScreen;
		}

		/// <summary>
		/// Each image-format test is one exact comparison.
		/// </summary>
		public static bool Bqlz(this AxImageFormat format)
		{
			return format == AxImageFormat.Unsupported;
		}

		public static bool Unknown(this AxImageFormat format)
		{
			return format == AxImageFormat.Unknown;
		}

		public static bool RqRr(this AxImageFormat format)
		{
			return format == AxImageFormat.Bmp;
		}

		public static bool jqRj(this AxImageFormat format)
		{
			return format == AxImageFormat.Emf;
		}

		public static bool bqR7(this AxImageFormat format)
		{
			return format == AxImageFormat.Exif;
		}

		public static bool jqRG(this AxImageFormat format)
		{
			return format == AxImageFormat.Gif;
		}

		public static bool Icon(this AxImageFormat format)
		{
			return format == AxImageFormat.Icon;
		}

		public static bool iqRO(this AxImageFormat format)
		{
			return format == AxImageFormat.Jpg;
		}

		public static bool BqR2(this AxImageFormat format)
		{
			return format == AxImageFormat.MemoryBmp;
		}

		public static bool BqRg(this AxImageFormat format)
		{
			return format == AxImageFormat.Png;
		}

		public static bool fqRq(this AxImageFormat format)
		{
			return format == AxImageFormat.Tiff;
		}

		public static bool wqRY(this AxImageFormat format)
		{
			return format == AxImageFormat.Wmf;
		}

		/// <summary>
		/// True for Stretch, StretchContain and StretchCover.
		/// </summary>
		public static bool qqRn(this ImageRepeat repeat)
		{
			if (repeat == ImageRepeat.StretchContain || repeat == ImageRepeat.StretchCover)
			{
				return true;
			}
			return repeat == ImageRepeat.Stretch;
		}

		public static bool Fill(this LayoutAlignment alignment)
		{
			return alignment == LayoutAlignment.Fill;
		}

		public static bool nqRc(this LayoutAlignment alignment)
		{
			return alignment == LayoutAlignment.Fit;
		}

		public static bool lqRI(this LayoutAlignment alignment)
		{
			return alignment == LayoutAlignment.FitCenter;
		}

		public static bool Near(this LayoutAlignment alignment)
		{
			return alignment == LayoutAlignment.Near;
		}

		public static bool Center(this LayoutAlignment alignment)
		{
			return alignment == LayoutAlignment.Center;
		}

		public static bool Far(this LayoutAlignment alignment)
		{
			return alignment == LayoutAlignment.Far;
		}

		/// <summary>
		/// True for Fit, Center, FitCenter and Far. Near, Fill and any other value give false.
		/// </summary>
		public static bool LqRE(this LayoutAlignment alignment)
		{
			if (alignment.nqRc() || alignment.Center() || alignment.lqRI())
			{
				return true;
			}
			return alignment.Far();
		}

		/// <summary>
		/// Returns -1 for Superscript, 1 for Subscript and 0 for Normal. Any other baseline throws
		/// ArgumentOutOfRangeException carrying a message key.
		/// </summary>
		public static float rqRe(this Quaratia.Platform.Baseline baseline)
		{
			switch (baseline)
			{
				case Quaratia.Platform.Baseline.Normal:
					return 0f;
				case Quaratia.Platform.Baseline.Superscript:
					return -1f;
				case Quaratia.Platform.Baseline.Subscript:
					return 1f;
			}
			throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(367784));
		}

		public static bool None(this LicenseExpirationState state)
		{
			return (state & LicenseExpirationState.None) == 0;
		}

		/// <summary>
		/// Each of these license tests is true when its bit is set, alongside any others.
		/// </summary>
		public static bool DqR1(this LicenseExpirationState state)
		{
			return (state & LicenseExpirationState.Valid) == LicenseExpirationState.Valid;
		}

		public static bool YqRu(this LicenseExpirationState state)
		{
			return (state & LicenseExpirationState.IncorrectLicensee) == LicenseExpirationState.IncorrectLicensee;
		}

		public static bool xqRl(this LicenseExpirationState state)
		{
			return (state & LicenseExpirationState.Expired) == LicenseExpirationState.Expired;
		}

		public static bool lqRR(this LicenseExpirationState state)
		{
			return (state & LicenseExpirationState.Blocked) == LicenseExpirationState.Blocked;
		}

		public static bool EqRi(this LicenseStatusMessage state)
		{
			return (state & LicenseStatusMessage.Expired) == LicenseStatusMessage.Expired;
		}

		public static bool oqR3(this LicenseStatusMessage state)
		{
			return (state & LicenseStatusMessage.NeedsServerRefresh) == LicenseStatusMessage.NeedsServerRefresh;
		}

		/// <summary>
		/// None needs the exact value, unlike the bit tests around it.
		/// </summary>
		public static bool None(this LicenseStatusMessage state)
		{
			return state == LicenseStatusMessage.None;
		}

		public static bool VqRF(this LicenseStatusMessage state)
		{
			return (state & LicenseStatusMessage.Removed) == LicenseStatusMessage.Removed;
		}

		public static bool Beta(this LicenseStatusMessage state)
		{
			return (state & LicenseStatusMessage.Beta) == LicenseStatusMessage.Beta;
		}

		public static bool Warning(this LicenseStatusMessage state)
		{
			return (state & LicenseStatusMessage.Warning) == LicenseStatusMessage.Warning;
		}

		/// <summary>
		/// The target must be a Rendering.Stroke, or the casts throw. None and Solid leave the target as
		/// it is.
		/// </summary>
		public static void NqRS(this object target, Quaratia.Platform.LineStyle lineStyle)
		{
			if (lineStyle == Quaratia.Platform.LineStyle.None || lineStyle == Quaratia.Platform.LineStyle.Solid)
			{
				return;
			}
			((Rendering.Stroke)target).ynHR(Quaratia.Platform.AxDashCap.Round);
			// A line style missing from Wq3A throws KeyNotFoundException here, after the cap has
			// already been set to Round.
			object dash = Wq3A[lineStyle];
			// An AxDashStyle entry is applied directly. An array entry first switches the style to
			// Custom, then hands over the pattern: MediumDash passes {9, 4}.
			if (dash is AxDashStyle)
			{
				((Rendering.Stroke)target).jnH1((AxDashStyle)dash);
				return;
			}
			((Rendering.Stroke)target).jnH1(Quaratia.Platform.AxDashStyle.Custom);
			((Rendering.Stroke)target).hnHF((double[])dash);
		}

		/// <summary>
		/// Maps an expression object to a comparison by its runtime type. The checks run in order
		/// and the first type that matches wins. Any other object, including null (which fails
		/// every is test), yields Null.
		/// </summary>
		public static LogicalComparison zqR5(this object expression)
		{
			if (expression is FrM3.srMG)
			{
				return LogicalComparison.Equals;
			}
			if (expression is erMf.RrMd)
			{
				return LogicalComparison.NotEquals;
			}
			if (expression is wrMi.drMX)
			{
				return LogicalComparison.LessThan;
			}
			if (expression is FrMR.PrMY)
			{
				return LogicalComparison.LessThanEqualTo;
			}
			if (expression is frMI.ArM9)
			{
				return LogicalComparison.GreaterThan;
			}
			if (expression is CrMt.prMD)
			{
				return LogicalComparison.GreaterThanEqualTo;
			}
			if (expression is LrMc.erML)
			{
				return LogicalComparison.And;
			}
			if (expression is KrMF.jrM1)
			{
				return LogicalComparison.Or;
			}
			return LogicalComparison.Null;
		}

		/// <summary>
		/// Each mouse-button test is an exact comparison, so a value with two buttons pressed
		/// matches none of them.
		/// </summary>
		public static bool None(this AxMouseButtons button)
		{
			return button == AxMouseButtons.None;
		}

		public static bool Left(this AxMouseButtons button)
		{
			return button == AxMouseButtons.Left;
		}

		public static bool Middle(this AxMouseButtons button)
		{
			return button == AxMouseButtons.Middle;
		}

		public static bool Right(this AxMouseButtons button)
		{
			return button == AxMouseButtons.Right;
		}

		public static bool jqRy(this AxMouseButtons button)
		{
			return button == AxMouseButtons.XButton1;
		}

		public static bool WqRJ(this AxMouseButtons button)
		{
			return button == AxMouseButtons.XButton2;
		}

		/// <summary>
		/// Goes through YqR4, so any value containing every Horizontal bit counts, not only
		/// Horizontal itself. Vertical and All behave the same way.
		/// </summary>
		public static bool Horizontal(this MovementFreedom freedom)
		{
			return freedom.YqR4(MovementFreedom.Horizontal);
		}

		public static bool Vertical(this MovementFreedom freedom)
		{
			return freedom.YqR4(MovementFreedom.Vertical);
		}

		public static bool All(this MovementFreedom freedom)
		{
			return freedom.YqR4(MovementFreedom.All);
		}

		public static bool None(this MovementFreedom freedom)
		{
			return freedom == MovementFreedom.None;
		}

		/// <summary>
		/// True when every bit of flags is also set in freedom. An empty mask passes for any value.
		/// </summary>
		public static bool YqR4(this MovementFreedom freedom, MovementFreedom flags)
		{
			return (freedom & flags) == flags;
		}

		/// <summary>
		/// Decides whether freedom allows a movement. A movement with the Horizontal bits fails
		/// unless freedom has all Semi bits. A movement without the Vertical bits then passes.
		/// Otherwise freedom must have all SemiVertical bits.
		/// </summary>
		public static bool xqRd(this MovementFreedom freedom, MovementFreedom movement)
		{
			if (movement.Horizontal() && !freedom.YqR4(MovementFreedom.Semi))
			{
				return false;
			}
			if (!movement.Vertical())
			{
				return true;
			}
			return freedom.YqR4(MovementFreedom.SemiVertical);
		}

		/// <summary>
		/// Swaps Horizontal and Vertical when the angle falls in the 45–135 or 225–315 band tested
		/// by IsBetween, and keeps them otherwise. For example, 100 turns Horizontal into Vertical,
		/// while 180 leaves it. The angle is not normalized here, so 450 lies in neither band. All
		/// and None come back as given.
		/// </summary>
		public static MovementFreedom Rotated(this MovementFreedom movementFreedom, double angle)
		{
			if (movementFreedom.All() || movementFreedom.None())
			{
				return movementFreedom;
			}
			bool nearQuarter = global::MathUtilities.MathExtensions.IsBetween(angle, 45.0, 135.0, true);
			bool nearThreeQuarters = global::MathUtilities.MathExtensions.IsBetween(angle, 225.0, 315.0, true);
			if (movementFreedom == MovementFreedom.Horizontal)
			{
				return (nearQuarter | nearThreeQuarters) ? MovementFreedom.Vertical : movementFreedom;
			}
			if (movementFreedom == MovementFreedom.Vertical)
			{
				return (nearQuarter | nearThreeQuarters) ? MovementFreedom.Horizontal : movementFreedom;
			}
			// Any value other than All, None, Horizontal or Vertical ends here.
			throw new ArgumentOutOfRangeException();
		}

		public static bool Horizontal(this Orientation orientation)
		{
			return orientation == Quaratia.Platform.Orientation.Horizontal;
		}

		public static bool Vertical(this Orientation orientation)
		{
			return orientation == Quaratia.Platform.Orientation.Vertical;
		}

		/// <summary>
		/// The underlying value 0 gives Vertical; every other value gives Horizontal.
		/// </summary>
		public static Orientation XqRk(this Orientation orientation)
		{
			if ((int)orientation == 0)
			{
				return Orientation.Vertical;
			}
			return Orientation.Horizontal;
		}

		public static bool iqRA(this OS os)
		{
			return os == OS.PC;
		}

		public static bool YqR6(this OS os)
		{
			return os == OS.Mac;
		}

		/// <summary>
		/// Names paper sizes keyed by underlying values 1–3 and 257–260, then Custom. Any other
		/// size returns an empty string instead of throwing.
		/// </summary>
		public static string lqRs(this PaperSize size)
		{
			switch ((int)size)
			{
				case 1:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(171342));
				case 2:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(171358));
				case 3:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367804));
				case 257:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(171372));
				case 258:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367822));
				case 259:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367830));
				case 260:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367838));
			}
			if (size == PaperSize.Custom)
			{
				return DfF.nf1.i2JE(fraD.xraI.qESJ(178384));
			}
			return "";
		}

		/// <summary>
		/// Uses the same keys as lqRs. Values 1–3 are on one scale (8.5 by 11 for value 1) and
		/// 257–260 on a much larger one (210 by 297 for 257); dqRx tells the two groups apart.
		/// Custom and unknown sizes return the static sizes qcIW and ncIT.
		/// </summary>
		public static xrnm.wrnp Size(this PaperSize size)
		{
			switch ((int)size)
			{
				case 1:
					return new xrnm.wrnp(8.5, 11.0);
				case 2:
					return new xrnm.wrnp(8.5, 14.0);
				case 3:
					return new xrnm.wrnp(11.0, 17.0);
				case 257:
					return new xrnm.wrnp(210.0, 297.0);
				case 258:
					return new xrnm.wrnp(297.0, 420.0);
				case 259:
					return new xrnm.wrnp(176.0, 250.0);
				case 260:
					return new xrnm.wrnp(250.0, 353.0);
			}
			if (size == PaperSize.Custom)
			{
				return xrnm.wrnp.qcIW;
			}
			return xrnm.wrnp.ncIT;
		}

		/// <summary>
		/// The same uint trick as PqlR: true only for underlying values 257 to 260.
		/// </summary>
		public static bool dqRx(this PaperSize size)
		{
			return (uint)((int)size - 257) <= 3u;
		}

		public static bool None(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.None;
		}

		/// <summary>
		/// wqR9, VqRU, YqRL and JqRo test one side bit with HasFlag, so a value carrying Top and
		/// Left passes two of them. Left, Top, Right and Bottom need the exact value.
		/// </summary>
		public static bool wqR9(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.Left);
		}

		public static bool Left(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.Left;
		}

		public static bool kqRm(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.TopLeft;
		}

		public static bool VqRU(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.Top);
		}

		public static bool Top(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.Top;
		}

		public static bool xqRQ(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.TopRight;
		}

		public static bool YqRL(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.Right);
		}

		public static bool Right(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.Right;
		}

		public static bool CqRh(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.BottomRight;
		}

		public static bool JqRo(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.Bottom);
		}

		public static bool Bottom(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.Bottom;
		}

		public static bool NqRK(this Quaratia.Platform.Position position)
		{
			return position == Quaratia.Platform.Position.BottomLeft;
		}

		public static bool hqRf(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.FillHorizontal);
		}

		public static bool fqRT(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.FillVertical);
		}

		/// <summary>
		/// True when either fill bit is set.
		/// </summary>
		public static bool SqRZ(this Quaratia.Platform.Position position)
		{
			if (position.hqRf())
			{
				return true;
			}
			return position.fqRT();
		}

		public static bool tqRP(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.CenterHorizontal);
		}

		public static bool pqRW(this Quaratia.Platform.Position position)
		{
			return ((Enum)position).HasFlag(Quaratia.Platform.Position.CenterVertical);
		}

		/// <summary>
		/// True when either center bit is set.
		/// </summary>
		public static bool vqRw(this Quaratia.Platform.Position position)
		{
			if (position.tqRP())
			{
				return true;
			}
			return position.pqRW();
		}

		/// <summary>
		/// Mirrors a position by swapping opposite side bits: a value with Top and Left bits
		/// becomes Bottom with Right. Only the four side bits carry over, so fill and center bits
		/// are dropped. A value with no side bit becomes None, and one with both Left and Right
		/// keeps both.
		/// </summary>
		public static Quaratia.Platform.Position PqRM(this Quaratia.Platform.Position position)
		{
			Quaratia.Platform.Position mirrored = Quaratia.Platform.Position.None;
			if (position.wqR9())
			{
				mirrored |= Quaratia.Platform.Position.Right;
			}
			if (position.VqRU())
			{
				mirrored |= Quaratia.Platform.Position.Bottom;
			}
			if (position.YqRL())
			{
				mirrored |= Quaratia.Platform.Position.Left;
			}
			if (position.JqRo())
			{
				mirrored |= Quaratia.Platform.Position.Top;
			}
			return mirrored;
		}

		/// <summary>
		/// True when other is exactly the PqRM mirror of position.
		/// </summary>
		public static bool KqRa(this Quaratia.Platform.Position position, Quaratia.Platform.Position other)
		{
			return other == position.PqRM();
		}

		/// <summary>
		/// OqRH, AqRV, CqRD and pqRp each just forward to one of the four side-bit tests.
		/// </summary>
		public static bool OqRH(this Quaratia.Platform.Position position)
		{
			return position.wqR9();
		}

		public static bool AqRV(this Quaratia.Platform.Position position)
		{
			return position.VqRU();
		}

		public static bool CqRD(this Quaratia.Platform.Position position)
		{
			return position.YqRL();
		}

		public static bool pqRp(this Quaratia.Platform.Position position)
		{
			return position.JqRo();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static Quaratia.Platform.Position hq33()
		{
			return Quaratia.Platform.Position.Left;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static Quaratia.Platform.Position pq3S()
		{
			return Quaratia.Platform.Position.Top;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static Quaratia.Platform.Position Lq3y()
		{
			return Quaratia.Platform.Position.Bottom;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static Quaratia.Platform.Position Rq34()
		{
			return Quaratia.Platform.Position.Right;
		}

		/// <summary>
		/// Rotates a position around positionRing in 45-degree steps, rounding to the nearest step.
		/// Top at 100 degrees: 100 + 22.5 = 122.5, truncated to 122, divided by 45 gives 2 steps,
		/// so the index goes 1 → 3, which is Right.
		/// </summary>
		public static Quaratia.Platform.Position Rotate(this Quaratia.Platform.Position position, double degrees)
		{
			degrees = global::MathUtilities.MathExtensions.NormalizeDegrees(degrees);
			// Adding 22.5 before the integer division rounds to the nearest multiple of 45 instead
			// of always rounding down.
			int steps = (int)(degrees + 22.5) / 45;
			// A position missing from the ring has IndexOf -1. With 0 steps the index stays -1 and
			// the list indexer throws ArgumentOutOfRangeException.
			return positionRing[(positionRing.IndexOf(position) + steps) % positionRing.Count];
		}

		/// <summary>
		/// Steps clockwise through Top, Right, Bottom, Left by offset, and the modulo wraps the
		/// end: Left (3) with offset 1 gives 4 % 4 = 0, which is Top. When index + offset is
		/// negative, the remainder is negative and the lookup throws ArgumentOutOfRangeException.
		/// That happens with a negative offset, or with offset 0 for a position not in the list.
		/// </summary>
		public static Quaratia.Platform.Position fqRv(this Quaratia.Platform.Position position, int offset)
		{
			int index = sidePositions.IndexOf(position);
			return sidePositions[(index + offset) % 4];
		}

		/// <summary>
		/// A left or right bit adds Horizontal and a top or bottom bit adds Vertical, so a value
		/// carrying a side bit on each axis gets both.
		/// </summary>
		public static Quaratia.Platform.MovementFreedom aqRX(this Quaratia.Platform.Position position)
		{
			Quaratia.Platform.MovementFreedom movementFreedom = Quaratia.Platform.MovementFreedom.None;
			if (position.wqR9() || position.YqRL())
			{
				movementFreedom |= Quaratia.Platform.MovementFreedom.Horizontal;
			}
			if (position.VqRU() || position.JqRo())
			{
				movementFreedom |= Quaratia.Platform.MovementFreedom.Vertical;
			}
			return movementFreedom;
		}

		/// <summary>
		/// Exact comparisons only: single sides give Horizontal or Vertical, and corners or any
		/// other combination give Both.
		/// </summary>
		public static Orientation SqRB(this Quaratia.Platform.Position position)
		{
			if (position == Quaratia.Platform.Position.None)
			{
				return Orientation.None;
			}
			if (position == Quaratia.Platform.Position.Left || position == Quaratia.Platform.Position.Right)
			{
				return Orientation.Horizontal;
			}
			if (position == Quaratia.Platform.Position.Top || position == Quaratia.Platform.Position.Bottom)
			{
				return Orientation.Vertical;
			}
			return Orientation.Both;
		}

		/// <summary>
		/// Left and Right share one cursor, Top and Bottom another. Each diagonal pair (TopLeft
		/// with BottomRight, TopRight with BottomLeft) shares one as well. Any other position gets
		/// Default.
		/// </summary>
		public static srkn.frkx Cursor(this Quaratia.Platform.Position position)
		{
			switch (position)
			{
				case Quaratia.Platform.Position.Left:
				case Quaratia.Platform.Position.Right:
					return srkn.frkx.jc93();
				case Quaratia.Platform.Position.Top:
				case Quaratia.Platform.Position.Bottom:
					return srkn.frkx.hc9u();
				case Quaratia.Platform.Position.TopLeft:
				case Quaratia.Platform.Position.BottomRight:
					return srkn.frkx.Pc9e();
				case Quaratia.Platform.Position.TopRight:
				case Quaratia.Platform.Position.BottomLeft:
					return srkn.frkx.Mc9R();
				default:
					return srkn.frkx.Default;
			}
		}

		/// <summary>
		/// Any option besides the three listed throws, using the same message key as pqlJ.
		/// </summary>
		public static string aqRb(this PrototypeViewOptions options)
		{
			switch (options)
			{
				case PrototypeViewOptions.Default:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(51206));
				case PrototypeViewOptions.PagesOpen:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367846));
				case PrototypeViewOptions.PlayerMinimized:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367880));
			}
			throw new Exception(string.Format(fraD.xraI.qESJ(367486), options));
		}

		public static bool QqRN(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.Scalable) == 0;
		}

		/// <summary>
		/// These scaling tests are each true when every bit of the named mode is set.
		/// </summary>
		public static bool fqR0(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.FixedSize) == Quaratia.Platform.ScalingMode.FixedSize;
		}

		public static bool VqRC(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.FixedCenter) == Quaratia.Platform.ScalingMode.FixedCenter;
		}

		public static bool PqR8(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.FixedLowerRight) == Quaratia.Platform.ScalingMode.FixedLowerRight;
		}

		public static bool NqRt(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.FixedUpperLeft) == Quaratia.Platform.ScalingMode.FixedUpperLeft;
		}

		public static bool tqRz(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.FixedLowerLeft) == Quaratia.Platform.ScalingMode.FixedLowerLeft;
		}

		public static bool Sqir(this Quaratia.Platform.ScalingMode mode)
		{
			return (mode & Quaratia.Platform.ScalingMode.FixedOverallPosition) == Quaratia.Platform.ScalingMode.FixedOverallPosition;
		}

		/// <summary>
		/// Picks an anchor position, checked in priority order: Center, then BottomRight, then
		/// BottomLeft, with TopLeft as the fallback. A mode carrying both the center and
		/// lower-right bits yields Center.
		/// </summary>
		public static Quaratia.Platform.Position pqij(this Quaratia.Platform.ScalingMode mode)
		{
			if (mode.VqRC())
			{
				return Quaratia.Platform.Position.Center;
			}
			if (mode.PqR8())
			{
				return Quaratia.Platform.Position.BottomRight;
			}
			if (mode.tqRz())
			{
				return Quaratia.Platform.Position.BottomLeft;
			}
			return Quaratia.Platform.Position.TopLeft;
		}

		/// <summary>
		/// Returns the name registered for the shape in Kq3m by the static constructor.
		/// </summary>
		public static string aqi7(this Quaratia.Platform.Shape shape)
		{
			return Kq3m[shape];
		}

		/// <summary>
		/// Each of the shape tests that follow compares against a single Shape value.
		/// </summary>
		public static bool Rectangle(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Rectangle;
		}

		public static bool Top(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Top;
		}

		public static bool Bottom(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Bottom;
		}

		public static bool Left(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Left;
		}

		public static bool Right(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Right;
		}

		public static bool WqiG(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TabLeft;
		}

		public static bool iqiO(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TabRight;
		}

		public static bool nqi2(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TabBottomLeft;
		}

		public static bool Qqig(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TabBottomRight;
		}

		public static bool Placeholder(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Placeholder;
		}

		public static bool oqiq(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TriangleUp;
		}

		public static bool cqiY(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TriangleRight;
		}

		public static bool Vqin(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TriangleDown;
		}

		public static bool dqic(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.TriangleLeft;
		}

		public static bool Ellipse(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Ellipse;
		}

		public static bool aqiI(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.ArrowButtonRight;
		}

		public static bool kqiE(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.ArrowButtonLeft;
		}

		public static bool Drop(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Drop;
		}

		public static bool gqie(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.SquareBracket;
		}

		public static bool fqi1(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.CurlyBracket;
		}

		public static bool yqiu(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.DropUpsideDown;
		}

		public static bool Star(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Star;
		}

		public static bool Heart(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Heart;
		}

		public static bool Plus(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Plus;
		}

		public static bool Tqil(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.ArrowRight;
		}

		public static bool cqiR(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.ArrowLeft;
		}

		public static bool Wqii(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.SpeechBubbleRight;
		}

		public static bool yqi3(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.SpeechBubbleLeft;
		}

		public static bool TqiF(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.HorizontalLine;
		}

		public static bool yqiS(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.VerticalLine;
		}

		public static bool Aqi5(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.ArrowDouble;
		}

		public static bool mqiy(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Pie;
		}

		public static bool RqiJ(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.RightTriangle;
		}

		public static bool Lqi4(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.BeveledRectangle;
		}

		public static bool Diamond(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Diamond;
		}

		public static bool File(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.File;
		}

		public static bool Bracket(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Bracket;
		}

		public static bool Semicircle(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Semicircle;
		}

		public static bool Triangle(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Triangle;
		}

		public static bool Trapezoid(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Trapezoid;
		}

		public static bool Hexagon(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Hexagon;
		}

		public static bool Parallelogram(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Parallelogram;
		}

		public static bool Actor(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Actor;
		}

		public static bool Database(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Database;
		}

		public static bool Lqid(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.StackedRect;
		}

		public static bool kqik(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.StackedFile;
		}

		public static bool oqiA(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Vector;
		}

		/// <summary>
		/// True only for the eight shapes in modeShapes.
		/// </summary>
		public static bool ShapeMode(this Quaratia.Platform.Shape shape)
		{
			return modeShapes.Contains(shape);
		}

		/// <summary>
		/// True for the zero value and for underlying values 100 through 106. Values below 100 go
		/// negative and, cast to uint, become very large, so they fail the &lt;= 6 test.
		/// </summary>
		public static bool aqi6(this Quaratia.Platform.Shape shape)
		{
			if ((int)shape == 0)
			{
				return true;
			}
			return (uint)((int)shape - 100) <= 6u;
		}

		/// <summary>
		/// After aqi6, values up to 5 pass only in the range 2 to 5, so 1 fails. Values 16 and 17
		/// pass. Beyond those, only SpeechBubbleRight and StackedRect pass. For example, 3 passes
		/// at the second check, 16 at the third, and 18 fails unless it is one of the two named
		/// shapes.
		/// </summary>
		public static bool wqis(this Quaratia.Platform.Shape shape)
		{
			if (shape.aqi6())
			{
				return true;
			}
			if ((int)shape <= 5)
			{
				return (uint)((int)shape - 2) <= 3u;
			}
			if ((uint)((int)shape - 16) <= 1u)
			{
				return true;
			}
			return shape == Quaratia.Platform.Shape.SpeechBubbleRight || shape == Quaratia.Platform.Shape.StackedRect;
		}

		/// <summary>
		/// After aqi6, values above 2 pass only for SpeechBubbleRight or StackedRect. Values 2 and
		/// below pass for 0 or Top.
		/// </summary>
		public static bool Rqix(this Quaratia.Platform.Shape shape)
		{
			if (shape.aqi6())
			{
				return true;
			}
			if ((int)shape > 2)
			{
				return shape == Quaratia.Platform.Shape.SpeechBubbleRight || shape == Quaratia.Platform.Shape.StackedRect;
			}
			return (int)shape == 0 || shape == Quaratia.Platform.Shape.Top;
		}

		public static bool xqi9(this Quaratia.Platform.Shape shape)
		{
			if (shape == Quaratia.Platform.Shape.Left)
			{
				return true;
			}
			return shape == Quaratia.Platform.Shape.ArrowButtonRight;
		}

		public static bool tqim(this Quaratia.Platform.Shape shape)
		{
			if (shape == Quaratia.Platform.Shape.Right)
			{
				return true;
			}
			return shape == Quaratia.Platform.Shape.ArrowButtonLeft;
		}

		public static bool sqiU(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.Bottom;
		}

		/// <summary>
		/// True only for underlying values 19 and 20.
		/// </summary>
		public static bool RqiQ(this Quaratia.Platform.Shape shape)
		{
			return (uint)((int)shape - 19) <= 1u;
		}

		/// <summary>
		/// True for underlying values 25 to 27 and 31 to 32.
		/// </summary>
		public static bool PqiL(this Quaratia.Platform.Shape shape)
		{
			if ((uint)((int)shape - 25) <= 2u)
			{
				return true;
			}
			return (uint)((int)shape - 31) <= 1u;
		}

		public static bool Tqih(this Quaratia.Platform.Shape shape)
		{
			return shape == Quaratia.Platform.Shape.DropUpsideDown
				|| shape == Quaratia.Platform.Shape.Drop
				|| shape == Quaratia.Platform.Shape.Pie
				|| shape == Quaratia.Platform.Shape.SpeechBubbleRight;
		}

		public static bool Uqio(this Quaratia.Platform.Shape shape)
		{
			if (shape == Quaratia.Platform.Shape.VerticalLine)
			{
				return true;
			}
			return shape == Quaratia.Platform.Shape.HorizontalLine;
		}

		/// <summary>
		/// True for the listed side, tab, bracket, file and database shapes, and for StackedRect
		/// through the default branch.
		/// </summary>
		public static bool EqiK(this Quaratia.Platform.Shape shape)
		{
			switch (shape)
			{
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
					return shape == Quaratia.Platform.Shape.StackedRect;
			}
		}

		/// <summary>
		/// Maps a picker index to a shape and flags the two alternate variants. Index 1 is
		/// Rectangle and index 15 is StackedRect, each with isAlternate true; indexes 0 and 14 give
		/// the same shapes with it false.
		/// </summary>
		public static Quaratia.Platform.Shape kqif(this int index, out bool isAlternate)
		{
			isAlternate = false;
			switch (index)
			{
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
					// Indexes above 16, and negative ones, become shape value 200 + index: 17
					// gives 217 and -1 gives 199.
					return (Quaratia.Platform.Shape)(200 + index);
			}
		}

		/// <summary>
		/// True for TeamLib and TeamRp only.
		/// </summary>
		public static bool hqiT(this Quaratia.Platform.ShortcutFileType fileType)
		{
			if (fileType == Quaratia.Platform.ShortcutFileType.TeamLib)
			{
				return true;
			}
			return fileType == Quaratia.Platform.ShortcutFileType.TeamRp;
		}

		public static bool Near(this AxStringAlignment alignment)
		{
			return alignment == AxStringAlignment.Near;
		}

		public static bool Center(this AxStringAlignment alignment)
		{
			return alignment == AxStringAlignment.Center;
		}

		public static bool Far(this AxStringAlignment alignment)
		{
			return alignment == AxStringAlignment.Far;
		}

		public static bool None(this AxStringAlignment alignment)
		{
			return alignment == AxStringAlignment.None;
		}

		public static bool AqiZ(this ToolBoxContext context)
		{
			return context == ToolBoxContext.InterfaceControl;
		}

		public static bool RqiP(this ToolBoxContext context)
		{
			return context == ToolBoxContext.WorkspaceControl;
		}

		public static bool XqiW(this ToolBoxContext context)
		{
			return context == ToolBoxContext.WorkspaceDrilldown;
		}

		public static bool mqiw(this ToolBoxContext context)
		{
			return context == ToolBoxContext.ObjectDrilldown;
		}

		public static bool xqiM(this ToolBoxContext context)
		{
			return context == ToolBoxContext.AppToolbar;
		}

		/// <summary>
		/// True for every context except InterfaceControl, unlisted values included.
		/// </summary>
		public static bool Iqia(this ToolBoxContext context)
		{
			return !context.AqiZ();
		}

		public static bool cqiH(this ToolBoxLayoutState state)
		{
			return state == ToolBoxLayoutState.DockedExpanded;
		}

		public static bool oqiV(this ToolBoxLayoutState state)
		{
			return state == ToolBoxLayoutState.FloatingWindow;
		}

		public static bool eqiD(this ToolBoxLayoutState state)
		{
			return state == ToolBoxLayoutState.DockedCollapsed;
		}

		public static bool Vqip(this ToolBoxLayoutState state)
		{
			return state == ToolBoxLayoutState.Closed;
		}

		public static bool oqiv(this ToolBoxLayoutState state)
		{
			return state == ToolBoxLayoutState.DockedHidden;
		}

		public static bool nqiX(this RpEdition edition)
		{
			return edition == RpEdition.Pro;
		}

		public static bool Team(this RpEdition edition)
		{
			return edition == RpEdition.Team;
		}

		public static bool Enterprise(this RpEdition edition)
		{
			return edition == RpEdition.Enterprise;
		}

		/// <summary>
		/// True only when edition's underlying value is strictly greater, so two equal editions
		/// give false.
		/// </summary>
		public static bool vqiB(this RpEdition edition, RpEdition other)
		{
			return (int)edition > (int)other;
		}

		/// <summary>
		/// An unlisted edition throws ArgumentOutOfRangeException carrying the value. CqiN below
		/// returns an empty string instead.
		/// </summary>
		public static string Kqib(this RpEdition edition)
		{
			switch (edition)
			{
				case RpEdition.Pro:
					return fraD.xraI.qESJ(367926);
				case RpEdition.Team:
					return fraD.xraI.qESJ(367936);
				case RpEdition.Enterprise:
					return fraD.xraI.qESJ(367948);
				default:
					throw new ArgumentOutOfRangeException(fraD.xraI.qESJ(367958), edition, null);
			}
		}

		public static string CqiN(this RpEdition edition)
		{
			switch (edition)
			{
				case RpEdition.Pro:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(367976));
				case RpEdition.Team:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(368002));
				case RpEdition.Enterprise:
					return DfF.nf1.i2JE(fraD.xraI.qESJ(368030));
				default:
					return "";
			}
		}

		/// <summary>
		/// Any shared bit counts, so a flag made of several bits is true on a partial overlap. A
		/// zero flag never matches.
		/// </summary>
		private static bool HasState(ControlState state, ControlState flag)
		{
			return ((int)state & (int)flag) > 0;
		}

		public static bool VqiC(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.MouseOver);
		}

		public static bool Fqi8(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.Selected);
		}

		public static bool Gqit(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.Disabled);
		}

		public static bool aqiz(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.Error);
		}

		public static bool Bq3r(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.Captured);
		}

		public static bool Mq3j(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.Focused);
		}

		public static bool zq37(this ControlState state)
		{
			return HasState(state, Quaratia.Platform.ControlState.Defaulted);
		}

		/// <summary>
		/// Picks one of three brushes, with Disabled taking priority over MouseOver, and wraps it
		/// in FrKM.ErKs. A state that is both disabled and hovered still gets the disabled brush.
		/// </summary>
		public static PrKP.xrK4 rq3G(this Quaratia.Platform.ButtonRenderState state, XrKJ.WrKo normal, XrKJ.WrKo hover, XrKJ.WrKo disabled)
		{
			XrKJ.WrKo brush;
			if (state.Disabled())
			{
				brush = disabled;
			}
			else if (state.MouseOver())
			{
				brush = hover;
			}
			else
			{
				brush = normal;
			}
			return new FrKM.ErKs(brush);
		}

		/// <summary>
		/// Same as rq3G, except Focused also selects the hover brush unless the state is disabled.
		/// </summary>
		public static PrKP.xrK4 cq3O(this Quaratia.Platform.ButtonRenderState state, XrKJ.WrKo normal, XrKJ.WrKo hover, XrKJ.WrKo disabled)
		{
			XrKJ.WrKo brush;
			if (state.Disabled())
			{
				brush = disabled;
			}
			else if (state.MouseOver() || state.Focused())
			{
				brush = hover;
			}
			else
			{
				brush = normal;
			}
			return new FrKM.ErKs(brush);
		}

		/// <summary>
		/// Each of these render-state tests is true when every bit of the named state is set.
		/// </summary>
		public static bool Disabled(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.Disabled) == Quaratia.Platform.ButtonRenderState.Disabled;
		}

		public static bool Normal(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.Normal) == Quaratia.Platform.ButtonRenderState.Normal;
		}

		public static bool MouseOver(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.MouseOver) == Quaratia.Platform.ButtonRenderState.MouseOver;
		}

		public static bool Dq32(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.Capture) == Quaratia.Platform.ButtonRenderState.Capture;
		}

		public static bool Default(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.Default) == Quaratia.Platform.ButtonRenderState.Default;
		}

		public static bool Selected(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.Selected) == Quaratia.Platform.ButtonRenderState.Selected;
		}

		public static bool Focused(this Quaratia.Platform.ButtonRenderState state)
		{
			return (state & Quaratia.Platform.ButtonRenderState.Focused) == Quaratia.Platform.ButtonRenderState.Focused;
		}

		/// <summary>
		/// Starts from ControlState.Normal and ORs in one ControlState flag for each
		/// ButtonRenderState flag present. Capture maps to Captured and Default to Defaulted.
		/// ButtonRenderState.Normal has no counterpart and adds nothing.
		/// </summary>
		public static Quaratia.Platform.ControlState gq3g(this Quaratia.Platform.ButtonRenderState state)
		{
			Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
			if (state.Disabled())
			{
				controlState |= Quaratia.Platform.ControlState.Disabled;
			}
			if (state.MouseOver())
			{
				controlState |= Quaratia.Platform.ControlState.MouseOver;
			}
			if (state.Dq32())
			{
				controlState |= Quaratia.Platform.ControlState.Captured;
			}
			if (state.Default())
			{
				controlState |= Quaratia.Platform.ControlState.Defaulted;
			}
			if (state.Selected())
			{
				controlState |= Quaratia.Platform.ControlState.Selected;
			}
			if (state.Focused())
			{
				controlState |= Quaratia.Platform.ControlState.Focused;
			}
			return controlState;
		}

		public static bool Text(this Quaratia.Platform.AnnotationFieldFilter filter)
		{
			return (filter & Quaratia.Platform.AnnotationFieldFilter.Text) == Quaratia.Platform.AnnotationFieldFilter.Text;
		}

		public static bool Ix(this Quaratia.Platform.AnnotationFieldFilter filter)
		{
			return (filter & Quaratia.Platform.AnnotationFieldFilter.Ix) == Quaratia.Platform.AnnotationFieldFilter.Ix;
		}

		/// <summary>
		/// Both needs the exact value, while Text and Ix are bit tests.
		/// </summary>
		public static bool Both(this Quaratia.Platform.AnnotationFieldFilter filter)
		{
			return filter == Quaratia.Platform.AnnotationFieldFilter.Both;
		}

		public static bool Focused(this Quaratia.Platform.SpecialWidgets specialWidgets)
		{
			return (specialWidgets & Quaratia.Platform.SpecialWidgets.Focused) == Quaratia.Platform.SpecialWidgets.Focused;
		}

		public static bool Page(this Quaratia.Platform.SpecialWidgets specialWidgets)
		{
			return (specialWidgets & Quaratia.Platform.SpecialWidgets.Page) == Quaratia.Platform.SpecialWidgets.Page;
		}

		public static bool Jq3q(this Quaratia.Platform.SpecialWidgets specialWidgets)
		{
			return (specialWidgets & Quaratia.Platform.SpecialWidgets.ParentFrame) == Quaratia.Platform.SpecialWidgets.ParentFrame;
		}

		public static bool uq3Y(this Quaratia.Platform.SpecialWidgets specialWidgets)
		{
			return (specialWidgets & Quaratia.Platform.SpecialWidgets.ThisItem) == Quaratia.Platform.SpecialWidgets.ThisItem;
		}

		public static bool WidgetsBelow(this Quaratia.Platform.SpecialWidgets specialWidgets)
		{
			return (specialWidgets & Quaratia.Platform.SpecialWidgets.WidgetsBelow) == Quaratia.Platform.SpecialWidgets.WidgetsBelow;
		}

		public static bool WidgetsRight(this Quaratia.Platform.SpecialWidgets specialWidgets)
		{
			return (specialWidgets & Quaratia.Platform.SpecialWidgets.WidgetsRight) == Quaratia.Platform.SpecialWidgets.WidgetsRight;
		}

		/// <summary>
		/// Each of these container tests is true when its bit is set, whatever else is set.
		/// </summary>
		public static bool Uq3n(this Quaratia.Platform.Containers containers)
		{
			return (containers & Quaratia.Platform.Containers.Invalid) == Quaratia.Platform.Containers.Invalid;
		}

		public static bool yq3c(this Quaratia.Platform.Containers containers)
		{
			return (containers & Quaratia.Platform.Containers.Master) == Quaratia.Platform.Containers.Master;
		}

		public static bool Lq3I(this Quaratia.Platform.Containers containers)
		{
			return (containers & Quaratia.Platform.Containers.DynamicPanel) == Quaratia.Platform.Containers.DynamicPanel;
		}

		public static bool Repeater(this Quaratia.Platform.Containers containers)
		{
			return (containers & Quaratia.Platform.Containers.Repeater) == Quaratia.Platform.Containers.Repeater;
		}

		public static bool eq3E(this Quaratia.Platform.Containers containers)
		{
			return (containers & Quaratia.Platform.Containers.Layer) == Quaratia.Platform.Containers.Layer;
		}

		/// <summary>
		/// Sets the Master bit, or clears it by masking with NotMaster.
		/// </summary>
		public static Quaratia.Platform.Containers Yq3e(this Quaratia.Platform.Containers containers, bool value)
		{
			if (!value)
			{
				return containers & Quaratia.Platform.Containers.NotMaster;
			}
			return containers | Quaratia.Platform.Containers.Master;
		}

		/// <summary>
		/// Sets DynamicPanel, or clears it by keeping only Master, Repeater and Layer. Clearing
		/// therefore also drops any other bits, Invalid included.
		/// </summary>
		public static Quaratia.Platform.Containers yq31(this Quaratia.Platform.Containers containers, bool value)
		{
			if (!value)
			{
				return containers & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.Repeater | Quaratia.Platform.Containers.Layer);
			}
			return containers | Quaratia.Platform.Containers.DynamicPanel;
		}

		/// <summary>
		/// Sets the Repeater bit, or clears it by masking with NotRepeater.
		/// </summary>
		public static Quaratia.Platform.Containers Mq3u(this Quaratia.Platform.Containers containers, bool value)
		{
			if (!value)
			{
				return containers & Quaratia.Platform.Containers.NotRepeater;
			}
			return containers | Quaratia.Platform.Containers.Repeater;
		}

		/// <summary>
		/// Sets Layer, or clears it by keeping only Master, DynamicPanel and Repeater. As with
		/// yq31, clearing drops every other bit.
		/// </summary>
		public static Quaratia.Platform.Containers Aq3l(this Quaratia.Platform.Containers containers, bool value)
		{
			if (!value)
			{
				return containers & (Quaratia.Platform.Containers.Master | Quaratia.Platform.Containers.DynamicPanel | Quaratia.Platform.Containers.Repeater);
			}
			return containers | Quaratia.Platform.Containers.Layer;
		}

		public static bool iq3R(this Quaratia.Platform.TreeNodeFit fit)
		{
			return fit == TreeNodeFit.Scroll;
		}

		public static bool Wrap(this Quaratia.Platform.TreeNodeFit fit)
		{
			return fit == TreeNodeFit.Wrap;
		}

		public static bool sq3i(this Quaratia.Platform.TreeNodeFit fit)
		{
			return fit == TreeNodeFit.Trim;
		}

		/// <summary>
		/// Builds every lookup table once, before any member of the class is used.
		/// Lraj.eraw.uYtZJ6() is called before the first table is built.
		/// </summary>
		static i5Q()
		{
			Lraj.eraw.uYtZJ6();
			List<Quaratia.Platform.Direction> rq3k2 = new List<Quaratia.Platform.Direction>();
			rq3k2.Add(Quaratia.Platform.Direction.Left);
			rq3k2.Add(Quaratia.Platform.Direction.Up);
			rq3k2.Add(Quaratia.Platform.Direction.Right);
			rq3k2.Add(Quaratia.Platform.Direction.Down);
			rq3k = rq3k2;
			// Solid, ShortDash and Dot map to built-in AxDashStyle values. The other five get
			// arrays that NqRS applies as a Custom pattern.
			Dictionary<Quaratia.Platform.LineStyle, object> dictionary = new Dictionary<Quaratia.Platform.LineStyle, object>();
			dictionary.Add(Quaratia.Platform.LineStyle.Solid, Quaratia.Platform.AxDashStyle.Solid);
			dictionary.Add(Quaratia.Platform.LineStyle.LongDash, new double[2] { 17.0, 8.0 });
			dictionary.Add(Quaratia.Platform.LineStyle.MediumDash, new double[2] { 9.0, 4.0 });
			dictionary.Add(Quaratia.Platform.LineStyle.ShortDash, Quaratia.Platform.AxDashStyle.Dash);
			dictionary.Add(Quaratia.Platform.LineStyle.DashDot, new double[4] { 9.0, 4.0, 2.0, 4.0 });
			dictionary.Add(Quaratia.Platform.LineStyle.DashDotDot, new double[6] { 9.0, 4.0, 2.0, 4.0, 2.0, 4.0 });
			dictionary.Add(Quaratia.Platform.LineStyle.LongDashShortDash, new double[4] { 17.0, 4.0, 5.0, 4.0 });
			dictionary.Add(Quaratia.Platform.LineStyle.Dot, Quaratia.Platform.AxDashStyle.Dot);
			Wq3A = dictionary;
			// Clockwise from TopLeft. Each index step means 45 degrees to Rotate.
			List<Quaratia.Platform.Position> list = new List<Quaratia.Platform.Position>();
			list.Add(Quaratia.Platform.Position.TopLeft);
			list.Add(Quaratia.Platform.Position.Top);
			list.Add(Quaratia.Platform.Position.TopRight);
			list.Add(Quaratia.Platform.Position.Right);
			list.Add(Quaratia.Platform.Position.BottomRight);
			list.Add(Quaratia.Platform.Position.Bottom);
			list.Add(Quaratia.Platform.Position.BottomLeft);
			list.Add(Quaratia.Platform.Position.Left);
			positionRing = list;
			// Clockwise sides starting at Top, indexed modulo 4 by fqRv.
			List<Quaratia.Platform.Position> list2 = new List<Quaratia.Platform.Position>();
			list2.Add(Quaratia.Platform.Position.Top);
			list2.Add(Quaratia.Platform.Position.Right);
			list2.Add(Quaratia.Platform.Position.Bottom);
			list2.Add(Quaratia.Platform.Position.Left);
			sidePositions = list2;
			// Left and Right map to same-named positions, while Up maps to Top and Down to Bottom.
			Dictionary<Quaratia.Platform.Direction, Quaratia.Platform.Position> dictionary2 = new Dictionary<Quaratia.Platform.Direction, Quaratia.Platform.Position>();
			dictionary2.Add(Quaratia.Platform.Direction.Up, Quaratia.Platform.Position.Top);
			dictionary2.Add(Quaratia.Platform.Direction.Down, Quaratia.Platform.Position.Bottom);
			dictionary2.Add(Quaratia.Platform.Direction.Left, Quaratia.Platform.Position.Left);
			dictionary2.Add(Quaratia.Platform.Direction.Right, Quaratia.Platform.Position.Right);
			Oq3x = dictionary2;
			List<Quaratia.Platform.Shape> list3 = new List<Quaratia.Platform.Shape>();
			list3.Add(Quaratia.Platform.Shape.Rectangle);
			list3.Add(Quaratia.Platform.Shape.Placeholder);
			list3.Add(Quaratia.Platform.Shape.Ellipse);
			list3.Add(Quaratia.Platform.Shape.Pie);
			list3.Add(Quaratia.Platform.Shape.Top);
			list3.Add(Quaratia.Platform.Shape.Left);
			list3.Add(Quaratia.Platform.Shape.TabLeft);
			list3.Add(Quaratia.Platform.Shape.Triangle);
			list3.Add(Quaratia.Platform.Shape.RightTriangle);
			list3.Add(Quaratia.Platform.Shape.DropUpsideDown);
			list3.Add(Quaratia.Platform.Shape.Star);
			list3.Add(Quaratia.Platform.Shape.Heart);
			list3.Add(Quaratia.Platform.Shape.Plus);
			list3.Add(Quaratia.Platform.Shape.ArrowRight);
			list3.Add(Quaratia.Platform.Shape.ArrowLeft);
			list3.Add(Quaratia.Platform.Shape.ArrowDouble);
			list3.Add(Quaratia.Platform.Shape.ArrowButtonRight);
			list3.Add(Quaratia.Platform.Shape.ArrowButtonLeft);
			list3.Add(Quaratia.Platform.Shape.CurlyBracket);
			list3.Add(Quaratia.Platform.Shape.SpeechBubbleRight);
			list3.Add(Quaratia.Platform.Shape.StackedRect);
			list3.Add(Quaratia.Platform.Shape.BeveledRectangle);
			list3.Add(Quaratia.Platform.Shape.Diamond);
			list3.Add(Quaratia.Platform.Shape.File);
			list3.Add(Quaratia.Platform.Shape.StackedFile);
			list3.Add(Quaratia.Platform.Shape.Bracket);
			list3.Add(Quaratia.Platform.Shape.Semicircle);
			list3.Add(Quaratia.Platform.Shape.Trapezoid);
			list3.Add(Quaratia.Platform.Shape.Hexagon);
			list3.Add(Quaratia.Platform.Shape.Parallelogram);
			list3.Add(Quaratia.Platform.Shape.Actor);
			list3.Add(Quaratia.Platform.Shape.Database);
			list3.Add(Quaratia.Platform.Shape.HorizontalLine);
			list3.Add(Quaratia.Platform.Shape.VerticalLine);
			Rq39 = list3;
			// Each shape's display name is a qESJ key passed through DfF.nf1.i2JE, and aqi7 reads
			// these names back.
			TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> ods = new TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string>();
			ods.Add(Quaratia.Platform.Shape.Paragraph, DfF.nf1.i2JE(fraD.xraI.qESJ(239574)));
			ods.Add(Quaratia.Platform.Shape.H1, DfF.nf1.i2JE(fraD.xraI.qESJ(156262)));
			ods.Add(Quaratia.Platform.Shape.H2, DfF.nf1.i2JE(fraD.xraI.qESJ(156284)));
			ods.Add(Quaratia.Platform.Shape.H3, DfF.nf1.i2JE(fraD.xraI.qESJ(156306)));
			ods.Add(Quaratia.Platform.Shape.H4, DfF.nf1.i2JE(fraD.xraI.qESJ(156328)));
			ods.Add(Quaratia.Platform.Shape.H5, DfF.nf1.i2JE(fraD.xraI.qESJ(157070)));
			ods.Add(Quaratia.Platform.Shape.H6, DfF.nf1.i2JE(fraD.xraI.qESJ(368070)));
			ods.Add(Quaratia.Platform.Shape.Rectangle, DfF.nf1.i2JE(fraD.xraI.qESJ(238408)));
			ods.Add(Quaratia.Platform.Shape.Top, DfF.nf1.i2JE(fraD.xraI.qESJ(368092)));
			ods.Add(Quaratia.Platform.Shape.Bottom, DfF.nf1.i2JE(fraD.xraI.qESJ(368110)));
			ods.Add(Quaratia.Platform.Shape.Left, DfF.nf1.i2JE(fraD.xraI.qESJ(368134)));
			ods.Add(Quaratia.Platform.Shape.Right, DfF.nf1.i2JE(fraD.xraI.qESJ(368154)));
			ods.Add(Quaratia.Platform.Shape.TabLeft, DfF.nf1.i2JE(fraD.xraI.qESJ(368176)));
			ods.Add(Quaratia.Platform.Shape.TabRight, DfF.nf1.i2JE(fraD.xraI.qESJ(368202)));
			ods.Add(Quaratia.Platform.Shape.TabBottomLeft, DfF.nf1.i2JE(fraD.xraI.qESJ(368224)));
			ods.Add(Quaratia.Platform.Shape.TabBottomRight, DfF.nf1.i2JE(fraD.xraI.qESJ(368258)));
			ods.Add(Quaratia.Platform.Shape.Placeholder, DfF.nf1.i2JE(fraD.xraI.qESJ(240778)));
			ods.Add(Quaratia.Platform.Shape.TriangleUp, DfF.nf1.i2JE(fraD.xraI.qESJ(368294)));
			ods.Add(Quaratia.Platform.Shape.TriangleRight, DfF.nf1.i2JE(fraD.xraI.qESJ(368320)));
			ods.Add(Quaratia.Platform.Shape.TriangleDown, DfF.nf1.i2JE(fraD.xraI.qESJ(368352)));
			ods.Add(Quaratia.Platform.Shape.TriangleLeft, DfF.nf1.i2JE(fraD.xraI.qESJ(368382)));
			ods.Add(Quaratia.Platform.Shape.ArrowButtonRight, DfF.nf1.i2JE(fraD.xraI.qESJ(368412)));
			ods.Add(Quaratia.Platform.Shape.ArrowButtonLeft, DfF.nf1.i2JE(fraD.xraI.qESJ(368452)));
			ods.Add(Quaratia.Platform.Shape.Ellipse, DfF.nf1.i2JE(fraD.xraI.qESJ(238700)));
			ods.Add(Quaratia.Platform.Shape.Drop, DfF.nf1.i2JE(fraD.xraI.qESJ(368490)));
			ods.Add(Quaratia.Platform.Shape.DropUpsideDown, DfF.nf1.i2JE(fraD.xraI.qESJ(368512)));
			ods.Add(Quaratia.Platform.Shape.SquareBracket, DfF.nf1.i2JE(fraD.xraI.qESJ(368524)));
			ods.Add(Quaratia.Platform.Shape.CurlyBracket, DfF.nf1.i2JE(fraD.xraI.qESJ(368556)));
			ods.Add(Quaratia.Platform.Shape.Star, DfF.nf1.i2JE(fraD.xraI.qESJ(368586)));
			ods.Add(Quaratia.Platform.Shape.Heart, DfF.nf1.i2JE(fraD.xraI.qESJ(368598)));
			ods.Add(Quaratia.Platform.Shape.Plus, DfF.nf1.i2JE(fraD.xraI.qESJ(368612)));
			ods.Add(Quaratia.Platform.Shape.ArrowRight, DfF.nf1.i2JE(fraD.xraI.qESJ(368624)));
			ods.Add(Quaratia.Platform.Shape.ArrowLeft, DfF.nf1.i2JE(fraD.xraI.qESJ(368650)));
			ods.Add(Quaratia.Platform.Shape.ArrowDouble, DfF.nf1.i2JE(fraD.xraI.qESJ(368674)));
			ods.Add(Quaratia.Platform.Shape.SpeechBubbleRight, DfF.nf1.i2JE(fraD.xraI.qESJ(368702)));
			ods.Add(Quaratia.Platform.Shape.HorizontalLine, DfF.nf1.i2JE(fraD.xraI.qESJ(130848)));
			ods.Add(Quaratia.Platform.Shape.VerticalLine, DfF.nf1.i2JE(fraD.xraI.qESJ(241640)));
			ods.Add(Quaratia.Platform.Shape.StackedRect, DfF.nf1.i2JE(fraD.xraI.qESJ(238430)));
			ods.Add(Quaratia.Platform.Shape.BeveledRectangle, DfF.nf1.i2JE(fraD.xraI.qESJ(238540)));
			ods.Add(Quaratia.Platform.Shape.Diamond, DfF.nf1.i2JE(fraD.xraI.qESJ(238578)));
			ods.Add(Quaratia.Platform.Shape.File, DfF.nf1.i2JE(fraD.xraI.qESJ(238596)));
			ods.Add(Quaratia.Platform.Shape.StackedFile, DfF.nf1.i2JE(fraD.xraI.qESJ(238608)));
			ods.Add(Quaratia.Platform.Shape.Bracket, DfF.nf1.i2JE(fraD.xraI.qESJ(238636)));
			ods.Add(Quaratia.Platform.Shape.Semicircle, DfF.nf1.i2JE(fraD.xraI.qESJ(238654)));
			ods.Add(Quaratia.Platform.Shape.Triangle, DfF.nf1.i2JE(fraD.xraI.qESJ(172872)));
			ods.Add(Quaratia.Platform.Shape.RightTriangle, DfF.nf1.i2JE(fraD.xraI.qESJ(368732)));
			ods.Add(Quaratia.Platform.Shape.Trapezoid, DfF.nf1.i2JE(fraD.xraI.qESJ(238678)));
			ods.Add(Quaratia.Platform.Shape.Hexagon, DfF.nf1.i2JE(fraD.xraI.qESJ(238718)));
			ods.Add(Quaratia.Platform.Shape.Parallelogram, DfF.nf1.i2JE(fraD.xraI.qESJ(238736)));
			ods.Add(Quaratia.Platform.Shape.Actor, DfF.nf1.i2JE(fraD.xraI.qESJ(238766)));
			ods.Add(Quaratia.Platform.Shape.Database, DfF.nf1.i2JE(fraD.xraI.qESJ(238780)));
			ods.Add(Quaratia.Platform.Shape.Pie, DfF.nf1.i2JE(fraD.xraI.qESJ(368764)));
			ods.Add(Quaratia.Platform.Shape.Vector, DfF.nf1.i2JE(fraD.xraI.qESJ(84730)));
			Kq3m = ods;
			// The set read by ShapeMode. Ellipse and Rectangle are in it alongside the line,
			// arrow, vector and paragraph shapes.
			modeShapes = new Quaratia.Platform.Shape[8]
			{
				Quaratia.Platform.Shape.Vector,
				Quaratia.Platform.Shape.Paragraph,
				Quaratia.Platform.Shape.HorizontalLine,
				Quaratia.Platform.Shape.VerticalLine,
				Quaratia.Platform.Shape.ArrowLeft,
				Quaratia.Platform.Shape.ArrowRight,
				Quaratia.Platform.Shape.Ellipse,
				Quaratia.Platform.Shape.Rectangle
			};
			// Same order as the ConnectorType tests near the top of the class.
			List<Quaratia.Platform.ConnectorType> list4 = new List<Quaratia.Platform.ConnectorType>();
			list4.Add(Quaratia.Platform.ConnectorType.RoundedTurn);
			list4.Add(Quaratia.Platform.ConnectorType.SharpTurn);
			list4.Add(Quaratia.Platform.ConnectorType.Line);
			list4.Add(Quaratia.Platform.ConnectorType.SimpleCurve);
			sq3Q = list4;
		}

		/// <summary>
		/// True while Qicr is still null.
		/// </summary>
		internal static bool kicL()
		{
			return Qicr == null;
		}
	}
}
