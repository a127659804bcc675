/*
 * Builds shape outlines as an ordered list of PathSegment objects (lines, Béziers, arcs,
 * transforms and close markers), kept in one list that the Add methods append to. Each static
 * Create method makes a path with a stroke thickness and box model, calls one Add method and then
 * Close. Most box-based Add methods first pass the box through AlignBox, which offsets and resizes
 * it according to size parity, stroke thickness, rotation and box model, and then emit segments
 * between points of the aligned box. Thickness.Left is read as the stroke width and
 * Thickness.Bottom as a switch, so Thickness should be set before segments are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArrowStyle = Quaratia.Platform.ArrowStyle;
using BoxModel = Quaratia.Platform.BoxModel;
using GeometryHelper = eAZd.PAZt;
using IBox = NA5v.GA5f;
using MathEx = global::Utilities.Numerics.NumericExtensions;
using Matrix = VAvR.IAvC;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;
using Position = Quaratia.Platform.Position;
using RectD = global::Geometry.Rect;
using RotatedBox = FA45.EA4P;
using SizeD = global::Geometry.Size2D;
using StrokeThickness = BAW8.BoundingBox;
using TurnDirection = Quaratia.Platform.Drawing.TurnDirection;

namespace AAfl
{
	public partial class ShapePath
	{
		/// <summary>
		/// Uniform thickness of 1.0, used by the Create methods when no thickness is passed.
		/// </summary>
		public static readonly StrokeThickness DefaultThickness = new StrokeThickness(1.0);

		private BoxModel boxModel;

		/// <summary>
		/// Never null: the constructor creates it, and the Segments setter copies the given
		/// sequence into a new list.
		/// </summary>
		private List<PathSegment> segments;

		/// <summary>
		/// Left is read as the stroke width when aligning; a Bottom of zero changes AlignBox growth
		/// and makes AddRoundedOutline skip its last edge.
		/// </summary>
		public StrokeThickness Thickness { get; set; }

		public BoxModel BoxModel
		{
			get
			{
				return boxModel;
			}
			set
			{
				boxModel = value;
			}
		}

		public IEnumerable<PathSegment> Segments
		{
			get
			{
				return segments;
			}
			set
			{
				segments = new List<PathSegment>(value);
			}
		}

		public ShapePath(StrokeThickness? thickness = null, BoxModel model = BoxModel.BorderBox)
		{
			segments = new List<PathSegment>();
			// Without a thickness, Thickness keeps its default until it is set later through the
			// property or XAvW, as FromSegments and FromCurves do.
			if (thickness.HasValue)
			{
				Thickness = thickness.Value;
			}
			BoxModel = model;
		}

		public static ShapePath CreateRoundedRectangle(object box, StrokeThickness? thickness = null, BoxModel model = BoxModel.BorderBox, double radius = 0.0)
		{
			// Always rounds all four corners. The box is cast to IBox, so an object of any other
			// type throws InvalidCastException.
			ShapePath path = new ShapePath(thickness ?? DefaultThickness, model);
			path.AddRoundedRectangle((IBox)box, radius, Position.All);
			path.Close();
			return path;
		}

		public static ShapePath CreateRectangle(object box, double strokeWidth, BoxModel model = BoxModel.BorderBox)
		{
			ShapePath path = new ShapePath(strokeWidth, model);
			path.AddRectangle((IBox)box);
			path.Close();
			return path;
		}

		public static ShapePath CreateRoundedCornersRectangle(object box, double radius, StrokeThickness? thickness = null, BoxModel model = BoxModel.BorderBox, Position corners = Position.All)
		{
			ShapePath path = new ShapePath(thickness ?? DefaultThickness, model);
			path.AddRoundedRectangle((IBox)box, radius, corners);
			path.Close();
			return path;
		}

		public static ShapePath CreateTriangle(object box, double rotation = 0.0, StrokeThickness? thickness = null)
		{
			ShapePath path = new ShapePath(thickness ?? DefaultThickness, BoxModel.BorderBox);
			path.AddTriangle((IBox)box, rotation, TurnDirection.None);
			path.Close();
			return path;
		}

		public static ShapePath CreateDiamond(object box, double strokeWidth, BoxModel model = BoxModel.BorderBox)
		{
			ShapePath path = new ShapePath(strokeWidth, model);
			path.AddDiamond((IBox)box);
			path.Close();
			return path;
		}

		public static ShapePath CreateEllipse(object box, double strokeWidth, BoxModel model = BoxModel.BorderBox)
		{
			ShapePath path = new ShapePath(strokeWidth, model);
			path.AddEllipse((IBox)box);
			path.Close();
			return path;
		}

		public static ShapePath CreatePolygon(params PointD[] points)
		{
			ShapePath path = new ShapePath(points);
			path.Close();
			return path;
		}

		public static List<ShapePath> CreateContainerPaths(object container, object content)
		{
			ShapePath contentPath = new ShapePath((IBox)content);
			contentPath.Close();
			ShapePath containerPath = new ShapePath((IBox)container);
			containerPath.Close();
			return new List<ShapePath>
			{
				containerPath,
				contentPath
			};
		}

		/// <summary>
		/// Returns a cubic Bézier that approximates the circular arc from start to end about the
		/// center, with both points taken relative to the center; cross is their 2D cross product.
		/// </summary>
		public static PointD[] GetArcControlPoints(PointD start, PointD end, double centerX, double centerY, bool positiveSweep)
		{
			double startX = start.X - centerX;
			double startY = start.Y - centerY;
			double endX = end.X - centerX;
			double endY = end.Y - centerY;
			double cross = startX * endY - startY * endX;
			// When start and end are distinct but collinear with the center, as for a half circle,
			// the general factor would divide by zero. Each control point is then offset by its
			// radius turned 90 degrees and scaled by 0.56, and positiveSweep, read only here,
			// picks the side.
			if (MathEx.IsZero(cross, 1E-05) && start != end)
			{
				PointD startTangent = new PointD(startY * 0.56, -startX * 0.56);
				PointD endTangent = new PointD(-endY * 0.56, endX * 0.56);
				PointD startControl = positiveSweep ? start + startTangent : start - startTangent;
				PointD endControl = positiveSweep ? end + endTangent : end - endTangent;
				return new PointD[] { start, startControl, endControl, end };
			}
			// Example for the general case: center (0,0), start (1,0) and end (0,1) give cross 1,
			// dot 1 and factor 4/3*(sqrt 2 - 1) ≈ 0.5523, so the controls are (1, 0.5523) and
			// (0.5523, 1).
			double startSquared = startX * startX + startY * startY;
			double dot = startSquared + startX * endX + startY * endY;
			double factor = 4.0 / 3.0 * (Math.Sqrt(2.0 * startSquared * dot) - dot) / cross;
			return new PointD[]
			{
				start,
				new PointD(start.X - factor * startY, start.Y + factor * startX),
				new PointD(end.X + factor * endY, end.Y - factor * endX),
				end
			};
		}

		public void AddArc(double x, double y, double width, double height, double startAngle, double sweepAngle)
		{
			segments.Add(new ArcSegment(x, y, width, height, startAngle, sweepAngle));
		}

		public void AddCurve(oAJZ.dAJX curve)
		{
			// Whatever cFNd returns is appended as one segment, without alignment.
			segments.Add(curve.cFNd());
		}

		public void AddEllipse(double x, double y, double width, double height)
		{
			AddEllipse(new RectD(x, y, width, height));
		}

		public void AddEllipse(IBox box)
		{
			// Each call adds one quarter as a Bézier from one of wFcg, NFNz, AFcx and aFcr to the
			// next, ending back at wFcg. Its inner controls are taken by jAS1 at 0.56 toward a
			// shared point (SFN2, rFN8, lFNJ or WFNp).
			RotatedBox aligned = AlignBox(box, out _, true, TurnDirection.None);
			AddBezierSegment(segments, new PointD[] { aligned.wFcg(), GeometryHelper.jAS1(aligned.wFcg(), aligned.SFN2(), 0.56), GeometryHelper.jAS1(aligned.NFNz(), aligned.SFN2(), 0.56), aligned.NFNz() }, true);
			AddBezierSegment(segments, new PointD[] { aligned.NFNz(), GeometryHelper.jAS1(aligned.NFNz(), aligned.rFN8(), 0.56), GeometryHelper.jAS1(aligned.AFcx(), aligned.rFN8(), 0.56), aligned.AFcx() }, true);
			AddBezierSegment(segments, new PointD[] { aligned.AFcx(), GeometryHelper.jAS1(aligned.AFcx(), aligned.lFNJ(), 0.56), GeometryHelper.jAS1(aligned.aFcr(), aligned.lFNJ(), 0.56), aligned.aFcr() }, true);
			AddBezierSegment(segments, new PointD[] { aligned.aFcr(), GeometryHelper.jAS1(aligned.aFcr(), aligned.WFNp(), 0.56), GeometryHelper.jAS1(aligned.wFcg(), aligned.WFNp(), 0.56), aligned.wFcg() }, true);
		}

		public void AddLine(double x1, double y1, double x2, double y2)
		{
			AddLine(new PointD(x1, y1), new PointD(x2, y2));
		}

		public void AddLine(PointD from, PointD to)
		{
			AlignLine(from, to, Thickness.Left, out PointD start, out PointD end);
			segments.Add(new LineSegment(start, end));
		}

		/// <summary>
		/// For an odd borderWidth both ends move half a unit, down for horizontal lines and right
		/// for vertical ones, so the stroke covers whole pixels; even widths keep the points as
		/// given. Example: width 1 turns (0,5)→(10,5) into (0,5.5)→(10,5.5).
		/// </summary>
		public static void AlignLine(PointD from, PointD to, double borderWidth, out PointD start, out PointD end)
		{
			if (!MathEx.IsOdd(borderWidth))
			{
				start = from;
				end = to;
				return;
			}
			double offset = 0.5;
			if (from.YEquals(to))
			{
				start = new PointD(from.X, from.Y + offset);
				end = new PointD(to.X, from.Y + offset);
			}
			else if (from.XEquals(to))
			{
				start = new PointD(from.X + offset, from.Y);
				end = new PointD(to.X + offset, to.Y);
			}
			else
			{
				start = from + offset;
				end = to + offset;
			}
		}

		public void AddPolyline(PointD[] points)
		{
			// An empty array or a single point adds nothing; n points give n-1 separate lines and
			// no closing segment.
			if (!points.Any())
			{
				return;
			}
			List<PointD> aligned = GetAlignedPoints(points, Thickness.Left).ToList();
			PointD previous = aligned[0];
			foreach (PointD point in aligned.Skip(1))
			{
				segments.Add(new LineSegment(previous, point));
				previous = point;
			}
		}

		public static IEnumerable<PointD> GetAlignedPoints(object points, double borderWidth)
		{
			// The argument must be a PointD array, or the cast throws InvalidCastException.
			return EnumerateAlignedPoints((PointD[])points, borderWidth);
		}

		public void AddOrthogonalLines(PointD[] points, double borderWidth = 0.0)
		{
			// The extension comes from Thickness.Left and is half a unit when it is odd.
			// borderWidth is only tested with Is180Degrees, and when that holds every vertical
			// extension goes downward.
			double offset = MathEx.IsZero(Thickness.Left % 2.0, 1E-05) ? 0.0 : 0.5;
			bool alwaysDown = MathEx.Is180Degrees(borderWidth);
			for (int i = 1; i < points.Length; i++)
			{
				PointD from = points[i - 1];
				PointD to = points[i];
				// Every segment except the last has its end extended so it overlaps the next one
				// at the corner. Example: with Thickness 1 and points (0,0),(10,0),(10,10), the
				// first segment becomes (0,0)→(10.5,0), which AddLine shifts to
				// (0,0.5)→(10.5,0.5). The last segment, (10,0)→(10,10), is shifted to x 10.5, so
				// both meet there.
				if (i != points.Length - 1)
				{
					if (from.YEquals(to))
					{
						to = to + new PointD(offset, 0.0);
					}
					else if (from.XEquals(to))
					{
						if (to.Y > from.Y || alwaysDown)
						{
							to = to + new PointD(0.0, offset);
						}
						else
						{
							to = to - new PointD(0.0, offset);
						}
					}
				}
				AddLine(from, to);
			}
		}

		private void AddLineSegment(List<PathSegment> target, PointD from, PointD to)
		{
			target.Add(new LineSegment(from, to));
		}

		private void AddLineSegments(List<PathSegment> target, params PointD[] points)
		{
			for (int i = 1; i < points.Length; i++)
			{
				AddLineSegment(target, points[i - 1], points[i]);
			}
		}

		public void Close()
		{
			segments.Add(new CloseSegment());
		}

		public void Complete()
		{
		}

		/// <summary>
		/// Sets the stroke thickness the following segments are aligned with; paths built with a
		/// null thickness get theirs this way.
		/// </summary>
		public void XAvW(StrokeThickness thickness)
		{
			Thickness = thickness;
		}

		/// <summary>
		/// The segments added so far, in order (the box edges come out top, right, bottom, left).
		/// </summary>
		public IEnumerable<PathSegment> tAvu()
		{
			return segments;
		}

		public void AddTransform(Matrix matrix)
		{
			segments.Add(new TransformSegment(matrix));
		}

		public void AddBezier(PointD[] controlPoints, bool endsRun = true)
		{
			AddBezierSegment(segments, controlPoints, endsRun);
		}

		private void AddBezierSegment(List<PathSegment> target, PointD[] controlPoints, bool endsRun = true)
		{
			BezierSegment segment = new BezierSegment
			{
				ControlPoints = controlPoints,
				EndsRun = endsRun
			};
			target.Add(segment);
		}

		private RotatedBox AlignBox(IBox box, out RotatedBox logicalBox, bool standardizeFill = true, TurnDirection sweep = TurnDirection.None)
		{
			RotatedBox source = box as RotatedBox ?? new RotatedBox((RectD)box, 0.0);
			double thickness = Thickness.Left;
			double rotation = source.Rotation % 360.0;
			// A side is odd when its remainder by 2 is not near zero. The A flags also need
			// Is90Degrees and the B flags Is270Degrees. A negative thickness counts as even.
			bool oddHeight = !MathEx.IsZero(source.Height % 2.0, 1E-05);
			bool oddHeightA = oddHeight && MathEx.Is90Degrees(rotation);
			bool oddHeightB = oddHeight && MathEx.Is270Degrees(rotation);
			bool oddWidth = !MathEx.IsZero(source.Width % 2.0, 1E-05);
			bool oddWidthA = oddWidth && MathEx.Is90Degrees(rotation);
			bool oddWidthB = oddWidth && MathEx.Is270Degrees(rotation);
			bool evenStroke = MathEx.IsZero(thickness % 2.0, 1E-05) || thickness < 0.0;

			double alignedOffset;
			// The first matching case wins. Example: height 11 at 90 degrees, width 10 and
			// thickness 1 skip every case that needs oddWidth or evenStroke and get 1.0 from
			// oddHeightA. An unrotated box with an odd stroke reaches !evenStroke and gets 0.5.
			if (oddHeightA && oddWidth && evenStroke)
			{
				alignedOffset = 0.0;
			}
			else if (oddHeightA && oddWidth)
			{
				alignedOffset = 0.5;
			}
			else if (oddHeightB && oddWidth && evenStroke)
			{
				alignedOffset = 0.0;
			}
			else if (oddHeightB && oddWidth)
			{
				alignedOffset = 0.5;
			}
			else if (oddHeightA && evenStroke)
			{
				alignedOffset = 0.5;
			}
			else if (oddHeightA)
			{
				alignedOffset = 1.0;
			}
			else if (oddHeightB && evenStroke)
			{
				alignedOffset = -0.5;
			}
			else if (oddHeightB)
			{
				alignedOffset = 0.0;
			}
			else if (oddWidthA && evenStroke)
			{
				alignedOffset = -0.5;
			}
			else if (oddWidthA)
			{
				alignedOffset = 0.0;
			}
			else if (oddWidthB && evenStroke)
			{
				alignedOffset = 0.5;
			}
			else if (oddWidthB)
			{
				alignedOffset = 1.0;
			}
			else if (!evenStroke)
			{
				alignedOffset = 0.5;
			}
			else
			{
				alignedOffset = 0.0;
			}

			SizeD alignedGrowth = evenStroke ? new SizeD(1.0, 1.0) : SizeD.Zero;
			double clockwiseShift = 0.0;
			// With a positive stroke and a zero Bottom, the offset also extends the height, or the
			// width when a sweep is set. A clockwise sweep also moves the box left by the same
			// amount.
			if (thickness > 0.0 && Thickness.Bottom == 0.0)
			{
				alignedGrowth = alignedGrowth + (sweep == TurnDirection.None ? new SizeD(0.0, alignedOffset) : new SizeD(alignedOffset, 0.0));
				if (sweep == TurnDirection.Clockwise)
				{
					clockwiseShift = -alignedOffset;
				}
			}

			// From 180 degrees on, one unit is subtracted from the location. verticalShift is -1
			// above 45 and below 180, 0 from 180 to 225, and +1 above 225, so rotation 90 gives
			// halfTurn 0 and a shift of -1.
			int halfTurn = rotation >= 180.0 ? 1 : 0;
			int verticalShift;
			if (rotation > 225.0)
			{
				verticalShift = 1;
			}
			else if (rotation >= 180.0)
			{
				verticalShift = 0;
			}
			else if (rotation > 45.0)
			{
				verticalShift = -1;
			}
			else
			{
				verticalShift = 0;
			}
			PointD alignedLocation = source.Location + alignedOffset - (double)halfTurn;
			alignedLocation = new PointD(alignedLocation.X + clockwiseShift, alignedLocation.Y + verticalShift);

			// The logical box has its own offset, which does not depend on stroke parity, and it
			// always starts one unit larger in each direction.
			double logicalOffset;
			if (oddWidth && (oddHeightA || oddHeightB))
			{
				logicalOffset = 0.0;
			}
			else if (oddHeightA)
			{
				logicalOffset = 0.5;
			}
			else if (oddHeightB)
			{
				logicalOffset = -0.5;
			}
			else if (oddWidthA)
			{
				logicalOffset = -0.5;
			}
			else if (oddWidthB)
			{
				logicalOffset = 0.5;
			}
			else
			{
				logicalOffset = 0.0;
			}

			SizeD logicalGrowth = new SizeD(1.0, 1.0);
			PointD logicalLocation = source.Location + logicalOffset - (double)halfTurn;
			logicalLocation = new PointD(logicalLocation.X, logicalLocation.Y + verticalShift);
			// Applies only when y1RF accepts the box model. Example with positive width: thickness
			// 3 gives inset 1, which moves the aligned box by (1,1) and shrinks it by 3. Thickness
			// 1 gives inset 0 and shrink 1; thickness 4 gives inset 2 and shrink 5.
			if (global::Quaratia.Platform.PlatformEnumExtensions.y1RF(BoxModel))
			{
				if (thickness <= 0.0)
				{
					logicalGrowth = SizeD.Zero;
				}
				// A negative width flips the horizontal sign of each adjustment below, and
				// mirrored removes one more unit from X.
				int direction = box.Size.Width < 0.0 ? -1 : 1;
				int mirrored = direction >= 0 ? 0 : 1;
				double inset = MathEx.Ceiling((thickness - 1.0) / 2.0);
				alignedLocation = alignedLocation + new PointD(inset * direction - mirrored, inset);
				double shrink = thickness != 1.0 ? 2.0 * inset + 1.0 : 1.0;
				alignedGrowth = alignedGrowth - new SizeD(shrink * direction, shrink);
				if (standardizeFill && thickness > 0.0)
				{
					logicalLocation = logicalLocation - new PointD(direction + (evenStroke ? mirrored : 0), 1.0);
					logicalGrowth = logicalGrowth + new SizeD(2 * direction - (evenStroke ? 0 : 2 * mirrored), 2.0);
				}
				// The logical box is inset by the stroke on every side and loses one more unit in
				// size: its location moves by thickness and its size shrinks by 2*thickness+1.
				if (thickness > 0.0)
				{
					logicalLocation = logicalLocation + new PointD(thickness * direction, thickness);
					logicalGrowth = logicalGrowth - new SizeD((2.0 * thickness + 1.0) * direction, 2.0 * thickness + 1.0);
				}
				// With a zero Bottom, the aligned box regains half the stroke (floored) and the
				// logical box regains thickness-1, along the height, or along the width when a
				// sweep is set. A clockwise sweep moves both boxes left by those amounts.
				if (thickness > 0.0 && Thickness.Bottom == 0.0)
				{
					double half = MathEx.Floor(thickness / 2.0);
					alignedGrowth = alignedGrowth + (sweep != TurnDirection.None ? new SizeD(half, 0.0) : new SizeD(0.0, half));
					logicalGrowth = logicalGrowth + (sweep == TurnDirection.None ? new SizeD(0.0, thickness - 1.0) : new SizeD(thickness - 1.0, 0.0));
					if (sweep == TurnDirection.Clockwise)
					{
						alignedLocation = alignedLocation - new PointD(half, 0.0);
						logicalLocation = logicalLocation - new PointD(thickness - 1.0, 0.0);
					}
				}
			}
			RotatedBox alignedBox = new RotatedBox(new RectD(alignedLocation, source.Size + alignedGrowth), source.PFcc(), source.Rotation);
			logicalBox = new RotatedBox(new RectD(logicalLocation, source.Size + logicalGrowth), source.PFcc(), source.Rotation);
			return alignedBox;
		}

		public void AddRectangle(IBox box)
		{
			RotatedBox aligned = AlignBox(box, out _, false, TurnDirection.None);
			AddLineSegments(segments, aligned.rFN8(), aligned.lFNJ(), aligned.WFNp(), aligned.SFN2(), aligned.rFN8());
		}

		public void AddTriangle(IBox box, double rotation = 0.0, TurnDirection sweep = TurnDirection.None)
		{
			// A non-zero rotation is applied through KFcM before alignment. sweep only reorders
			// the corners used below; AlignBox gets no sweep.
			if (!MathEx.IsZero(rotation, 1E-05))
			{
				box = box.KFcM(rotation);
			}
			RotatedBox aligned = AlignBox(box, out _, true, TurnDirection.None);
			AddTriangleLines(segments, aligned, sweep);
		}

		private void AddTriangleLines(List<PathSegment> target, IBox box, TurnDirection sweep = TurnDirection.None)
		{
			GetCorners(box, sweep, out PointD first, out PointD second, out PointD third, out PointD fourth);
			// Only two lines are added, fourth to apex and apex to third; CreateTriangle closes
			// the figure after them.
			PointD apex = GeometryHelper.jAS1(first, second, 0.5);
			AddLineSegments(target, fourth, apex, third);
		}

		private static void GetCorners(object box, TurnDirection sweep, out PointD first, out PointD second, out PointD third, out PointD fourth)
		{
			// Every sweep uses the cyclic order rFN8, lFNJ, WFNp, SFN2, started one place later
			// for Clockwise and one place earlier for CounterClockwise.
			IBox shape = (IBox)box;
			if (sweep == TurnDirection.Clockwise)
			{
				first = shape.lFNJ();
				second = shape.WFNp();
				third = shape.SFN2();
				fourth = shape.rFN8();
			}
			else if (sweep == TurnDirection.CounterClockwise)
			{
				first = shape.SFN2();
				second = shape.rFN8();
				third = shape.lFNJ();
				fourth = shape.WFNp();
			}
			else
			{
				first = shape.rFN8();
				second = shape.lFNJ();
				third = shape.WFNp();
				fourth = shape.SFN2();
			}
		}

		private static double SnapRadii(object box, double width, ref double height)
		{
			// Rounds the points that lie at fractions width and height from rFN8 to whole units,
			// corrected by rFN8's fractional part. It returns the new fractions as absolute
			// values, width by return and height by ref. Rotations matching neither Is180Degrees
			// nor Is90Degrees return width unchanged.
			RotatedBox rect = (RotatedBox)box;
			PointD origin;
			PointD point;
			if (MathEx.Is180Degrees(rect.Rotation))
			{
				origin = rect.rFN8();
				double fractionX = origin.X - MathEx.Floor(origin.X);
				double fractionY = origin.Y - MathEx.Floor(origin.Y);
				// In this branch Is0Degrees rounds up and any other angle rounds down. In the
				// Is90Degrees branch Is270Degrees rounds down and any other angle rounds up, with
				// width measured along Y and height along X.
				if (MathEx.Is0Degrees(rect.Rotation))
				{
					point = GeometryHelper.jAS1(rect.rFN8(), rect.lFNJ(), width);
					width = (MathEx.Ceiling(point.X) - fractionX - rect.rFN8().X) / rect.Width;
					point = GeometryHelper.jAS1(rect.rFN8(), rect.WFNp(), height);
					height = (MathEx.Ceiling(point.Y) - fractionY - rect.rFN8().Y) / rect.Height;
				}
				else
				{
					point = GeometryHelper.jAS1(rect.rFN8(), rect.lFNJ(), width);
					width = (MathEx.Floor(point.X) + fractionX - rect.rFN8().X) / rect.Width;
					point = GeometryHelper.jAS1(rect.rFN8(), rect.WFNp(), height);
					height = (MathEx.Floor(point.Y) + fractionY - rect.rFN8().Y) / rect.Height;
				}
			}
			else if (MathEx.Is90Degrees(rect.Rotation))
			{
				origin = rect.rFN8();
				double fractionY = Math.Abs(origin.Y - MathEx.Floor(origin.Y));
				double fractionX = Math.Abs(origin.X - MathEx.Floor(origin.X));
				if (MathEx.Is270Degrees(rect.Rotation))
				{
					point = GeometryHelper.jAS1(rect.rFN8(), rect.lFNJ(), width);
					width = (MathEx.Floor(point.Y) + fractionY - rect.rFN8().Y) / rect.Width;
					point = GeometryHelper.jAS1(rect.rFN8(), rect.WFNp(), height);
					height = (MathEx.Floor(point.X) - fractionX - rect.rFN8().X) / rect.Height;
				}
				else
				{
					point = GeometryHelper.jAS1(rect.rFN8(), rect.lFNJ(), width);
					width = (MathEx.Ceiling(point.Y) - fractionY - rect.rFN8().Y) / rect.Width;
					point = GeometryHelper.jAS1(rect.rFN8(), rect.WFNp(), height);
					height = (MathEx.Ceiling(point.X) + fractionX - rect.rFN8().X) / rect.Height;
				}
			}
			else
			{
				return width;
			}
			width = Math.Abs(width);
			height = Math.Abs(height);
			return width;
		}

		public RotatedBox AddCutCornerRectangle(IBox box, double cutSize)
		{
			RotatedBox aligned = AlignBox(box, out _, true, TurnDirection.None);
			AddCutCornerLines(segments, aligned, cutSize);
			return aligned;
		}

		private void AddCutCornerLines(List<PathSegment> target, RotatedBox box, double cutSize)
		{
			// The cut becomes a fraction of each side: cutSize 4 on a 20 by 10 box gives 0.2 and
			// 0.4. lFNJ is replaced by two points taken from it toward rFN8 and toward WFNp, so
			// only that corner is cut.
			double ratioX = cutSize / box.Width;
			double ratioY = cutSize / box.Height;
			AddLineSegments(target, box.rFN8(), GeometryHelper.jAS1(box.lFNJ(), box.rFN8(), ratioX), GeometryHelper.jAS1(box.lFNJ(), box.WFNp(), ratioY), box.WFNp(), box.SFN2(), box.rFN8());
		}

		public RotatedBox AddRoundedRectangle(IBox box, double radius, Position corners = Position.All)
		{
			RotatedBox aligned = AlignBox(box, out _, false, TurnDirection.None);
			double clamped = ClampRadius(radius, aligned, 0.5, 0.5);
			double adjusted = AdjustRadius(radius);
			// With all corners, the radius is clamped to half the shorter side (10 on a 12 by 30
			// box gives 6). With a subset, WAZ6 gets the AdjustRadius result, which is not clamped
			// here.
			StrokeThickness radii = corners != Position.All ? GeometryHelper.WAZ6(corners, adjusted) : new StrokeThickness(clamped);
			AddRoundedOutline(segments, aligned, radii, TurnDirection.None);
			return aligned;
		}

		private double ClampRadius(double radius, RotatedBox box, double heightRatio = 0.5, double widthRatio = 0.5)
		{
			return Math.Min(radius, Math.Min(Math.Abs(box.Height) * heightRatio, Math.Abs(box.Width) * widthRatio));
		}

		/// <summary>
		/// A zero radius stays zero and the result is never negative. When u1RL accepts the box
		/// model the radius grows by 2.25 minus half the stroke, floored at 0 (stroke 1 and radius
		/// 10 give 11.75); otherwise it shrinks by the stroke (10 gives 9).
		/// </summary>
		private double AdjustRadius(double radius)
		{
			if (radius == 0.0)
			{
				return 0.0;
			}
			double adjustment;
			if (global::Quaratia.Platform.PlatformEnumExtensions.u1RL(BoxModel))
			{
				adjustment = Math.Max(2.25 - Thickness.Left / 2.0, 0.0);
			}
			else
			{
				adjustment = -Thickness.Left;
			}
			return Math.Max(radius + adjustment, 0.0);
		}

		private static TurnDirection GetTurnDirection(double rotation)
		{
			// Only angles near 90 and 270 after NormalizeAngle give a turn; 0, 180 and all other
			// angles give None.
			rotation = MathEx.NormalizeAngle(rotation);
			if (MathEx.IsNear(rotation, 90.0, 1E-05))
			{
				return TurnDirection.Clockwise;
			}
			if (MathEx.IsNear(rotation, 270.0, 1E-05))
			{
				return TurnDirection.CounterClockwise;
			}
			return TurnDirection.None;
		}

		public void AddTopRoundedRectangle(IBox box, double radius, double rotation = 0.0)
		{
			TurnDirection sweep = GetTurnDirection(rotation);
			// Quarter turns are handled by the sweep, which reorders corners and swaps sides;
			// other non-zero rotations go to KFcM. The radius may then reach the full height but
			// only half the width.
			if (!MathEx.IsZero(rotation, 1E-05) && sweep == TurnDirection.None)
			{
				box = box.KFcM(rotation);
			}
			RotatedBox aligned = AlignBox(box, out _, true, sweep);
			radius = ClampRadius(radius, aligned, 1.0, 0.5);
			AddRoundedOutline(segments, aligned, new StrokeThickness(radius, radius, 0.0, 0.0), sweep);
		}

		private void AddCorner(List<PathSegment> target, PointD corner, PointD towardStart, PointD towardEnd, double startRatio, double endRatio)
		{
			// A zero, NaN or infinite start ratio adds no curve, so the neighbouring edges meet at
			// the corner point; endRatio is not checked.
			if (MathEx.IsZero(startRatio, 1E-05) || MathEx.IsNaNOrInfinity(startRatio))
			{
				return;
			}
			// The inner controls sit at 0.445 of each ratio from the corner, through jAS1.
			AddBezierSegment(target, new PointD[]
			{
				GeometryHelper.jAS1(corner, towardStart, startRatio),
				GeometryHelper.jAS1(corner, towardStart, startRatio * 0.445),
				GeometryHelper.jAS1(corner, towardEnd, endRatio * 0.445),
				GeometryHelper.jAS1(corner, towardEnd, endRatio)
			}, true);
		}

		private void AddEdge(List<PathSegment> target, PointD from, PointD to, double startRatio, double endRatio)
		{
			// NaN or infinite ratios, as from a zero-length side, become 0, so the edge reaches
			// the corner point.
			startRatio = MathEx.IsNaNOrInfinity(startRatio) ? 0.0 : startRatio;
			endRatio = MathEx.IsNaNOrInfinity(endRatio) ? 0.0 : endRatio;
			AddLineSegment(target, GeometryHelper.jAS1(from, to, startRatio), GeometryHelper.jAS1(to, from, endRatio));
		}

		private void AddRoundedOutline(List<PathSegment> target, RotatedBox box, StrokeThickness radii, TurnDirection sweep)
		{
			// A quarter-turn sweep swaps width and height to match the reordered corners.
			double width = box.Width;
			double height = box.Height;
			if (sweep != TurnDirection.None)
			{
				width = box.Height;
				height = box.Width;
			}
			GetCorners(box, sweep, out PointD first, out PointD second, out PointD third, out PointD fourth);
			// The radii become fractions of a side for jAS1: radius 5 on a 20 by 10 box gives 0.25
			// along the width and 0.5 along the height.
			double leftX = radii.Left / width;
			double leftY = radii.Left / height;
			double topX = radii.Top / width;
			double topY = radii.Top / height;
			double rightX = radii.Right / width;
			double rightY = radii.Right / height;
			double bottomX = radii.Bottom / width;
			double bottomY = radii.Bottom / height;
			AddCorner(target, fourth, third, first, bottomX, bottomY);
			AddEdge(target, fourth, first, bottomY, leftY);
			AddCorner(target, first, fourth, second, leftY, leftX);
			AddEdge(target, first, second, leftX, topX);
			AddCorner(target, second, first, third, topX, topY);
			AddEdge(target, second, third, topY, rightY);
			AddCorner(target, third, second, fourth, rightY, rightX);
			// The edge from third back to fourth is drawn only when Thickness.Bottom is positive.
			if (Thickness.Bottom > 0.0)
			{
				AddEdge(target, third, fourth, rightX, bottomX);
			}
		}

		public void AddCurvePath(IBox box, List<zAia.PathAdjuster> points, double rotation)
		{
			// This box does not go through AlignBox; a RectD is only wrapped with rotation 0.
			RotatedBox rotatedBox = box as RotatedBox ?? new RotatedBox((RectD)box, 0.0);
			AddBezierPath(segments, rotatedBox, points);
		}

		public void AddTransformedSegments(IBox box, List<PathSegment> source)
		{
			RotatedBox aligned = AlignBox(box, out _, true, TurnDirection.None);
			double rotation = aligned.Rotation * (Math.PI / 180.0);
			// The matrix applies HAv6 at rFN8, Rotate, a Scale of Y by height over width, the
			// opposite Rotate, and HAv6 at the negated point. Only the elliptical arcs carry this
			// matrix.
			Matrix matrix = new Matrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
			PointD origin = aligned.rFN8();
			matrix.HAv6(origin.X, origin.Y);
			matrix.Rotate(aligned.Rotation);
			matrix.Scale(1.0, aligned.Height / aligned.Width);
			matrix.Rotate(-aligned.Rotation);
			origin = aligned.rFN8();
			matrix.HAv6(-origin.X, -origin.Y);
			TransformSegment transform = new TransformSegment(matrix);
			// Arc, Line and TrueArc segments are mapped into the box with HAZ8, and every other
			// kind is dropped. Lines go through AddLine, so they are aligned again.
			foreach (PathSegment segment in source)
			{
				switch (segment.PathType)
				{
				case PathDataType.Arc:
				{
					ArcSegment arc = (ArcSegment)segment;
					PointD location = GeometryHelper.HAZ8(aligned, new PointD(arc.X, arc.Y));
					AddArc(location.X, location.Y, arc.Width * aligned.Width, arc.Height * aligned.Height, arc.StartAngle, arc.SweepAngle);
					break;
				}
				case PathDataType.Line:
				{
					LineSegment line = (LineSegment)segment;
					AddLine(GeometryHelper.HAZ8(aligned, line.Start), GeometryHelper.HAZ8(aligned, line.End));
					break;
				}
				case PathDataType.TrueArc:
				{
					EllipticalArcSegment arc = (EllipticalArcSegment)segment;
					PointD start = GeometryHelper.HAZ8(aligned, new PointD(arc.StartX, arc.StartY));
					PointD end = GeometryHelper.HAZ8(aligned, new PointD(arc.EndX, arc.EndY));
					// The center's Y is pre-scaled by width over height, the inverse of the
					// matrix's Y scale, and both angles gain the box rotation in radians.
					PointD center = GeometryHelper.HAZ8(aligned, new PointD(arc.CenterX, arc.CenterY * aligned.Width / aligned.Height));
					EllipticalArcSegment transformed = new EllipticalArcSegment(start.X, start.Y, end.X, end.Y, arc.Width * aligned.Width, arc.Height * aligned.Height, arc.IsCounterClockwise, arc.Rotation);
					transformed.Transform = transform;
					transformed.StartAngle = arc.StartAngle + rotation;
					transformed.EndAngle = arc.EndAngle + rotation;
					transformed.CenterX = center.X;
					transformed.CenterY = center.Y;
					segments.Add(transformed);
					break;
				}
				}
			}
		}

		public void CopySegments(List<PathSegment> source)
		{
			foreach (PathSegment segment in source)
			{
				// Arcs are rebuilt through AddArc, TrueArc, Bezier and Line segments are appended
				// unchanged, and any other kind is skipped.
				if (segment.PathType == PathDataType.Arc)
				{
					ArcSegment arc = (ArcSegment)segment;
					AddArc(arc.X, arc.Y, arc.Width, arc.Height, arc.StartAngle, arc.SweepAngle);
				}
				else if (segment.PathType == PathDataType.TrueArc || segment.PathType == PathDataType.Bezier || segment.PathType == PathDataType.Line)
				{
					segments.Add(segment);
				}
			}
		}

		public void AddSegments(List<PathSegment> source, bool close)
		{
			foreach (PathSegment segment in source)
			{
				segments.Add(segment);
			}
			if (close)
			{
				Close();
			}
		}

		public static ShapePath FromSegments(double thickness, bool close, List<PathSegment> source)
		{
			ShapePath path = new ShapePath(null, BoxModel.BorderBox);
			path.Thickness = new StrokeThickness(thickness);
			path.AddSegments(source, close);
			return path;
		}

		public static List<ShapePath> FromCurves(IEnumerable<List<CAed.aAet>> figures, double thickness, BoxModel model)
		{
			List<ShapePath> paths = new List<ShapePath>();
			foreach (List<CAed.aAet> figure in figures)
			{
				ShapePath path = new ShapePath(null, BoxModel.BorderBox);
				path.Thickness = new StrokeThickness(thickness);
				path.BoxModel = model;
				// A null last entry marks a closed figure: the nulls are dropped and a close is
				// appended. Otherwise every curve is converted and the figure stays open. Last
				// throws on an empty figure.
				if (figure.Last() == null)
				{
					path.AddSegments(figure.Where(curve => curve != null).Select(curve => curve.cFNd()).ToList(), true);
				}
				else
				{
					path.AddSegments(figure.Select(curve => curve.cFNd()).ToList(), false);
				}
				paths.Add(path);
			}
			return paths;
		}

		private void AddBezierPath(List<PathSegment> target, RotatedBox box, List<zAia.PathAdjuster> points)
		{
			// points must be non-empty for First to succeed.
			zAia.PathAdjuster.MoveFirstWithHigherExisting(points);
			zAia.PathAdjuster current = points.First();
			bool closed = true;
			double offset = global::Quaratia.Platform.PlatformEnumExtensions.u1RL(BoxModel) ? 1.0 : 0.0;
			// The loop runs one step past the end so the last point links back to points[0]. Pairs
			// for which HasConnectionInSegmentsExceptIgnoring is true add nothing.
			for (int i = 1; i <= points.Count; i++)
			{
				zAia.PathAdjuster next = i >= points.Count ? points[0] : points[i];
				if (!zAia.PathAdjuster.HasConnectionInSegmentsExceptIgnoring(current, next))
				{
					PointD start = GeometryHelper.HAZ8(box, current.Start) + offset;
					PointD end = GeometryHelper.HAZ8(box, next.Start) + offset;
					// NaN control points fall back to the segment's end points, which gives a
					// straight Bézier.
					PointD startControl = current.ConnectorStart.IsNaN ? start : GeometryHelper.HAZ8(box, current.ConnectorStart) + offset;
					PointD endControl = next.End.IsNaN ? end : GeometryHelper.HAZ8(box, next.End) + offset;
					// With HigherSegmentExists the pair becomes a Bézier inside an open run.
					// Otherwise the figure is broken: Close is skipped, and the last segment in
					// the list ends its run, which requires that segment to be a BezierSegment.
					if (current.HigherSegmentExists)
					{
						AddBezierSegment(target, new PointD[] { start, startControl, endControl, end }, false);
					}
					else
					{
						closed = false;
						if (target.Any())
						{
							((BezierSegment)target.Last()).EndsRun = true;
						}
					}
				}
				current = next;
			}
			if (target.Any())
			{
				((BezierSegment)target.Last()).EndsRun = true;
			}
			if (closed)
			{
				Close();
			}
		}

		/// <summary>
		/// Snaps value to a whole unit measured from origin. Fractions below 0.1 round down and
		/// fractions above 0.9 round up. In between, preferCeiling rounds up unless floor has
		/// reached the floor of limit, where it rounds down, and false does the reverse. Example
		/// with origin 0: value 5.5 with limit 10 gives 6, and value 5.5 with limit 5.2 gives 5.
		/// </summary>
		public static double RoundToPixel(double value, double limit, double origin, bool preferCeiling = true)
		{
			double offset = value - origin;
			double floor = MathEx.Floor(offset);
			double fraction = offset - floor;
			if (fraction < 0.1)
			{
				return floor + origin;
			}
			if (fraction > 0.9)
			{
				return floor + origin + 1.0;
			}
			double limitFloor = MathEx.Floor(limit - origin);
			bool atOrAboveLimit = floor > limitFloor || MathEx.IsNear(floor, limitFloor, 1E-05);
			if ((atOrAboveLimit ^ preferCeiling) && !MathEx.IsNear(offset, floor, 1E-05))
			{
				return floor + origin + 1.0;
			}
			return floor + origin;
		}

		public void AddDiamond(IBox box)
		{
			RotatedBox aligned = AlignBox(box, out _, true, TurnDirection.None);
			AddDiamondLines(segments, aligned);
		}

		private void AddDiamondLines(List<PathSegment> target, RotatedBox box)
		{
			// No line returns to AFcx here; CreateDiamond appends a close afterwards.
			AddLineSegments(target, box.AFcx(), box.aFcr(), box.wFcg(), box.NFNz());
		}

		public void AddArrowIcon(IBox box, ArrowStyle style)
		{
			RotatedBox aligned = AlignBox(box, out _, true, TurnDirection.None);
			AddArrowLines(segments, aligned, style);
		}

		private void AddArrowLines(List<PathSegment> target, RotatedBox box, ArrowStyle style)
		{
			switch (style)
			{
			// Both JAZ4 arguments are n/box.Width, the second one included. A 12-wide Arrow uses
			// (1/12,11/12), (6/12,6/12) and (11/12,11/12), which gives two lines meeting at the
			// middle point.
			case ArrowStyle.Arrow:
			case ArrowStyle.Triangle:
				AddLineSegments(target, GeometryHelper.JAZ4(box, 1.0 / box.Width, 11.0 / box.Width), GeometryHelper.JAZ4(box, 6.0 / box.Width, 6.0 / box.Width), GeometryHelper.JAZ4(box, 11.0 / box.Width, 11.0 / box.Width));
				return;
			case ArrowStyle.Stealth:
				AddLineSegments(target, GeometryHelper.JAZ4(box, 6.0 / box.Width, 6.0 / box.Width), GeometryHelper.JAZ4(box, 2.0 / box.Width, 11.0 / box.Width), GeometryHelper.JAZ4(box, 6.0 / box.Width, 9.0 / box.Width), GeometryHelper.JAZ4(box, 10.0 / box.Width, 11.0 / box.Width));
				return;
			case ArrowStyle.Diamond:
				AddLineSegments(target, GeometryHelper.JAZ4(box, 6.0 / box.Width, 6.0 / box.Width), GeometryHelper.JAZ4(box, 3.0 / box.Width, 9.0 / box.Width), GeometryHelper.JAZ4(box, 6.0 / box.Width, 12.0 / box.Width), GeometryHelper.JAZ4(box, 9.0 / box.Width, 9.0 / box.Width));
				return;
			case ArrowStyle.Bar:
			{
				PointD start = GeometryHelper.JAZ4(box, 1.0 / box.Width, 12.0 / box.Width);
				PointD end = GeometryHelper.JAZ4(box, 11.0 / box.Width, 12.0 / box.Width);
				// With an odd stroke, a vertical or horizontal bar gains half a unit at each end;
				// a slanted bar is left as computed.
				if (MathEx.IsOdd(Thickness.Left))
				{
					if (start.XEquals(end))
					{
						start = start + new PointD(0.0, -0.5);
						end = end + new PointD(0.0, 0.5);
					}
					else if (start.YEquals(end))
					{
						start = start + new PointD(-0.5, 0.0);
						end = end + new PointD(0.5, 0.0);
					}
				}
				AddLineSegments(target, start, end);
				return;
			}
			default:
				return;
			}
		}
	}
}
