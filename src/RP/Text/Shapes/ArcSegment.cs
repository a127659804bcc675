/*
 * Represents an elliptical arc path segment given by radii, rotation, large-arc and sweep flags
 * and an end point, with its start supplied by the caller. ToCurves maps the ellipse onto a unit
 * circle, picks the circle centre from the flags, takes MAJ8's arcs when needed and maps the
 * results back. FindCenters returns two candidate centres in untransformed coordinates.
 */
namespace RP.Text.Shapes
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class ArcSegment : PathSegment
	{
		private global::Geometry.Size2D radius;
		private global::Quaratia.Geometry.Vector2D end;
		private readonly bool isLargeArc;
		private readonly bool isSweep;
		private readonly double rotation;

		public ArcSegment(global::Geometry.Size2D radiusVector, bool largeArc, bool sweep, global::Quaratia.Geometry.Vector2D endPoint, double rotationOrAngle)
		{
			// Negative radii are stored as absolute values, so their signs do not affect the arc.
			radius = radiusVector.Abs();
			isLargeArc = largeArc;
			isSweep = sweep;
			end = endPoint.Fix();
			rotation = global::Utilities.Numerics.NumericExtensions.SnapToZero(rotationOrAngle);
		}

		public override global::Quaratia.Geometry.Vector2D ReflectedControlPoint() { return end; }

		public void FindCenters(global::Quaratia.Geometry.Vector2D ellipseStart, out global::Quaratia.Geometry.Vector2D firstCenter, out global::Quaratia.Geometry.Vector2D secondCenter)
		{
			if (radius.Width == 0)
			{
				throw new Exception("The arc radius width is zero.");
			}
			if (radius.Height == 0)
			{
				throw new Exception("The arc radius height is zero.");
			}

			var ellipseStart1 = ellipseStart;
			var ellipseEnd1 = end;
			if (ellipseStart1 == ellipseEnd1)
			{
				throw new Exception("The arc start and end points coincide.");
			}
			var deltaVector = ellipseEnd1 - ellipseStart1;
			var deletaLength = deltaVector.Length();

			var vector1 = new global::Quaratia.Geometry.Vector2D(radius.Width, radius.Height);
			// Rejects end points farther apart than twice the length of (rx, ry). For start (0,0),
			// end (2,0) and radius (1,1): the chord of 2 is within 2√2, the midpoint is (1,0),
			// both scales are 0, and both centres are (1,0).
			if (deletaLength > 2 * vector1.Length())
			{
				throw new Exception("The arc radius is too small for its end points.");
			}
			var internalVector = (ellipseStart1 + ellipseEnd1) / 2;
			var kScale = Math.Sqrt(radius.Width * radius.Width - deletaLength / 2 * (deletaLength / 2));
			var lScale = Math.Sqrt(radius.Height * radius.Height - deletaLength / 2 * (deletaLength / 2));

			firstCenter = new global::Quaratia.Geometry.Vector2D(internalVector.X - lScale * deltaVector.Y / deletaLength, internalVector.Y + kScale * deltaVector.X / deletaLength);
			secondCenter = new global::Quaratia.Geometry.Vector2D(internalVector.X + lScale * deltaVector.Y / deletaLength, internalVector.Y - kScale * deltaVector.X / deletaLength);
		}

		public IEnumerable<CAed.aAet> ToCurves(ref global::Quaratia.Geometry.Vector2D startPoint)
		{
			global::Geometry.Matrix matrix;
			// A near-zero rotation uses a plain axis scale. Either way the matrix divides by the
			// radii, so the ellipse becomes a unit circle.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(rotation, 1e-05))
			{
				matrix = new global::Geometry.Matrix();
				matrix.lVKv(1.0 / radius.Width);
				matrix.XVKK(1.0 / radius.Height);
			}
			else
			{
				var angleInRadians = global::Utilities.Numerics.NumericExtensions.ToRadians(rotation);
				var showAngle = Math.Sin(angleInRadians);
				var cosAngle = Math.Cos(angleInRadians);
				var i = new global::Quaratia.Geometry.Vector2D(cosAngle, showAngle);
				var j = new global::Quaratia.Geometry.Vector2D(-showAngle, cosAngle);
				matrix = global::Quaratia.Geometry.Vector2D.CreateAxisScale(i, j, 1.0 / radius.Width, 1.0 / radius.Height);
			}
			var startPt1 = matrix * startPoint;
			var endPt1 = matrix * end;
			var center = (startPt1 + endPt1) * 0.5;
			var diff = endPt1 - startPt1;
			var dist = diff.LengthSquared();
			// hyp is negative when the transformed chord is longer than the unit diameter (dist >
			// 4). For start (0,0) and end (3,0), dist is 9 and hyp is about -0.139, so the radius
			// is widened to 1.5 and the centre is the midpoint (1.5,0).
			var hyp = (1 - dist / 4.0) / dist;
			oAJZ.dAJX trueArc;
			if (hyp < 0)
			{
				trueArc = new oAJZ.dAJX(startPt1, endPt1, center, Math.Sqrt(dist) * 0.5, !isSweep);
			}
			else
			{
				// The XOR of the two flags chooses which side of the chord the centre lies on.
				var ccenter = center + diff.Perpendicular(isSweep ^ isLargeArc) * Math.Sqrt(hyp);
				trueArc = new oAJZ.dAJX(startPt1, endPt1, ccenter, 1, !isSweep);
			}
			List<oAJZ.dAJX> allNeededArcs;
			// The single arc is replaced by the list from MAJ8 when the arc is large, or when the
			// offsets from XA2x to the two ends have a negative product.
			if (isLargeArc || (startPt1 - trueArc.XA2x) * (endPt1 - trueArc.XA2x) < 0)
			{
				allNeededArcs = trueArc.MAJ8().ToList();
			}
			else
			{
				allNeededArcs = new List<oAJZ.dAJX>() { trueArc };
			}
			//use inverted matrix to transform back
			var inverted = matrix.bVKh();
			// Advances the caller's current point to the arc end. The returned query is evaluated
			// lazily, when the result is enumerated.
			startPoint = end;
			return from a in allNeededArcs
			       let arc = a.jA8C()
			       select new CAed.aAet(inverted * arc.mAJg, inverted * arc.WA0E, inverted * arc.yA0G, inverted * arc.SAJr, arc.YAJV);
		}

		public override string Serialize()
		{
			var largeArc = isLargeArc ? 1 : 0;
			var clockwise = isSweep ? 1 : 0;
			return string.Format("una {0} {1} {2} {3} {4} {5} {6}", radius.Width, radius.Height, rotation, largeArc, clockwise, end.X, end.Y);
		}
	}
}
