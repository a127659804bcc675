/*
 * Builds the outline of a box-like shape whose corners may be rounded, as path segments for its
 * fill, its borders and, for the placeholder type, a cross of two diagonals. Init reads border and
 * corner visibility and calls pAzR, which decides the corner radius and which corners are rounded,
 * storing them in fields. TFc3 then uses those fields to turn BuildSegments output into fill and
 * border paths. The fields must therefore be set by pAzR before TFc3 runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform; using static AAfl.ShapePath; using nA8X = iA8Z.nA8X; using cAJU = global::PathGeometry.PathSegment; using XAJd = hAJm.XAJd; using dAPE = global::Quaratia.Geometry.Vector2D; using oAJZ; using CA2X; using SVST; using gAg0; using pA5n = global::Geometry.Rect; using NMgO; using NA5v;

namespace JAzC
{
	public class TAzD : YA2W
	{
		/// <summary>
		/// Corners of the box moved inward by cornerRadius on each side; they are the arc centres
		/// and arc end coordinates used by BuildSegments.
		/// </summary>
		private double innerTop, innerBottom, innerLeft, innerRight, cornerRadius;

		private static readonly List<bool> noCorners;
		/// <summary>
		/// Four flags in the order top-left, top-right, bottom-right, bottom-left, each saying
		/// whether that corner is drawn as an arc.
		/// </summary>
		private List<bool> fillCorners, borderCorners;
		/// <summary>
		/// Visibility of the top, right, bottom and left sides, in that order.
		/// </summary>
		private bool[] sideVisible;

		public static readonly List<dAPE> xMxc;

		protected override void Init(kVS9<QAge> trait, Shape type, pA5n enclosingSize, double strParentAngle,
			BoxModel boxModel, double contentAngle, bool isForMap, IMgU resourceProvider)
		{
			base.Init(trait, type, enclosingSize, strParentAngle, boxModel, contentAngle, isForMap, resourceProvider);

			// A null trait falls back to dAzS.
			var safeQAge = (trait ?? dAzS).Value;

			var borders = safeQAge.BorderVisibility;
			var corners = safeQAge.CornerVisibility;

			pAzR(enclosingSize, borders, corners);
		}

		internal void pAzR(pA5n a, Position b, Position c)
		{
			// Cap and capsule types ignore the requested visibility and use the same fixed set of
			// sides for both borders and corners.
			switch (Type)
			{
				case Shape.LeftCap:
					c = b = Position.Top | Position.Bottom | Position.Left;
					break;
				case Shape.RightCap:
					c = b = Position.Top | Position.Right | Position.Bottom;
					break;
				case Shape.BottomCap:
					c = b = Position.Right | Position.Bottom | Position.Left;
					break;
				case Shape.TopCap:
					c = b = Position.Top | Position.Right | Position.Left;
					break;
				case Shape.Capsule:
					c = b = Position.All;
					break;
			}

			// Stores b before sideVisible is built from BorderVisibility.
			QAzu.BorderVisibility = b;

			sideVisible = new[]
			{
				global::Quaratia.Platform.PlatformEnumExtensions.A16E(BorderVisibility),
				global::Quaratia.Platform.PlatformEnumExtensions.w16t(BorderVisibility),
				global::Quaratia.Platform.PlatformEnumExtensions.K16m(BorderVisibility),
				global::Quaratia.Platform.PlatformEnumExtensions.M163(BorderVisibility),
			};

			// The radius from PAz9 is checked against the border inset iAzm and the fill inset
			// EAzh that TFc3 later passes to BuildBorderPaths and BuildOutline.
			var radiusCoversBorder = PAz9() >= iAzm;
			var radiusCoversFill = PAz9() >= EAzh;

			if (global::Utilities.Numerics.NumericExtensions.IsZero(PAz9(), 1e-05))
			{
				fillCorners = noCorners;
			}
			else
			{
				// Corner i lies between side i-1 and side i. It is rounded only if it is
				// requested, its two sides are equally visible, and the radius reaches the fill
				// inset or the side before it is hidden.
				fillCorners = new List<bool>
				{
					global::Quaratia.Platform.PlatformEnumExtensions.s16X(c) && sideVisible[3] == sideVisible[0] && (radiusCoversFill || !sideVisible[3]),
					global::Quaratia.Platform.PlatformEnumExtensions.q16Z(c) && sideVisible[0] == sideVisible[1] && (radiusCoversFill || !sideVisible[0]),
					global::Quaratia.Platform.PlatformEnumExtensions.m16S(c) && sideVisible[1] == sideVisible[2] && (radiusCoversFill || !sideVisible[1]),
					global::Quaratia.Platform.PlatformEnumExtensions.r16u(c) && sideVisible[2] == sideVisible[3] && (radiusCoversFill || !sideVisible[2]),
				};
			}

			if (radiusCoversBorder && !global::Utilities.Numerics.NumericExtensions.IsZero(PAz9(), 1e-05))
			{
				// A border arc needs both adjacent sides visible.
				borderCorners = new List<bool>
				{
					global::Quaratia.Platform.PlatformEnumExtensions.s16X(c) && sideVisible[3] && sideVisible[0],
					global::Quaratia.Platform.PlatformEnumExtensions.q16Z(c) && sideVisible[0] && sideVisible[1],
					global::Quaratia.Platform.PlatformEnumExtensions.m16S(c) && sideVisible[1] && sideVisible[2],
					global::Quaratia.Platform.PlatformEnumExtensions.r16u(c) && sideVisible[2] && sideVisible[3],
				};
			}
			else
			{
				borderCorners = noCorners;
			}

			// If two corners on one short edge are both rounded, the radius may take at most half
			// of that extent. For example, a 40×20 box with radius 15 and rounded corners 0 and 3
			// gives maxHeight 10 and maxWidth 40, so cornerRadius becomes 10.
			var halveHeight = (fillCorners[0] && fillCorners[3]) || (fillCorners[1] && fillCorners[2]);
			var halveWidth = (fillCorners[0] && fillCorners[1]) || (fillCorners[3] && fillCorners[2]);

			var maxHeight = halveHeight ? a.Height / 2.0 : a.Height;
			var maxWidth = halveWidth ? a.Width / 2.0 : a.Width;

			cornerRadius = Math.Min(PAz9(), Math.Min(maxHeight, maxWidth));
			innerTop = a.Top + cornerRadius;
			innerBottom = a.Bottom - cornerRadius;
			innerLeft = a.Left + cornerRadius;
			innerRight = a.Right - cornerRadius;
		}

		/// <summary>
		/// Builds the fill outline, then the border paths. When every side is visible the border
		/// paths go into yAz3. Otherwise they are moved into IAzw and aAzE and yAz3 are emptied.
		/// </summary>
		public override void TFc3()
		{
			if (XAzv)
			{
				dApg(BuildOutline(EAzh, false));
			}

			aAzE.AddRange(BuildBorderPaths(iAzm));

			if (BorderVisibility == Position.All)
			{
				yAz3.AddRange(jA2R(aAzE, BorderWidth));
				if (aFcB())
				{
					// The second outline is built in reverse and each segment is mapped through
					// cFNd.
					yAz3.Add(BuildOutline(eAzo, true).Select(segment => segment.cFNd()).ToList());
				}
			}
			else
			{
				IAzw.AddRange(aAzE);
				wAzG = jA2R(aAzE, BorderWidth);
				aAzE.Clear();
				yAz3.Clear();
			}

			if (Type != Shape.Placeholder)
			{
				return;
			}

			// A placeholder gets two diagonals through wAzQ. They are pulled in from each end by
			// the fraction that jAz4 gives.
			object bounds = yAzV();
			var inset = global::Quaratia.Platform.PlatformEnumExtensions.y1RF(sAzW) ? BorderWidth * 0.5 : 0.0;
			var near = jAz4(bounds, inset);
			var far = 1.0 - near;

			var topLeft = wAzQ * new dAPE(near, near);
			var topRight = wAzQ * new dAPE(far, near);
			var bottomLeft = wAzQ * new dAPE(near, far);
			var bottomRight = wAzQ * new dAPE(far, far);

			IAzw = new List<List<nA8X>>
			{
				new List<nA8X> { new XAJd(topLeft, bottomRight) },
				new List<nA8X> { new XAJd(topRight, bottomLeft) },
			};
			wAzG = jA2R(IAzw, BorderWidth);
		}

		/// <summary>
		/// Splits the segment sequence at each null, so every run of visible sides becomes its own
		/// path.
		/// </summary>
		private IEnumerable<List<nA8X>> BuildBorderPaths(double inset)
		{
			var segments = BuildSegments(inset, borderCorners, false);

			var current = new List<nA8X>();
			var paths = new List<List<nA8X>> { current };

			foreach (var segment in segments)
			{
				if (segment is null)
				{
					if (current.Any())
					{
						current = new List<nA8X>();
						paths.Add(current);
					}
				}
				else
				{
					current.Add(segment);
				}
			}

			var last = paths.Last();
			if (!last.Any())
			{
				paths.Remove(last);
			}

			// A path ending on the left side and one starting at the top-left are the same stroke,
			// so the last run is placed before the first.
			if (paths.Count > 1 && sideVisible[0] && sideVisible[3])
			{
				var tail = paths.Last();
				paths.Remove(tail);
				tail.AddRange(paths[0]);
				paths[0] = tail;
			}

			return paths;
		}

		private List<nA8X> BuildOutline(double inset, bool reverse)
		{
			// Works on a copy of fillCorners. Because hidden sides are included, the sequence
			// contains no nulls.
			var corners = new List<bool>(fillCorners);

			var segments = BuildSegments(inset, corners, true).ToList();
			var ordered = reverse ? cAJU.ReverseAll<nA8X>(segments) : segments;

			return ordered.Where(segment => !segment.yFNE(0.01)).ToList();
		}

		/// <summary>
		/// Yields, for each corner q, its arc if rounded and then side q as a line, or null when
		/// side q is hidden and includeHiddenSides is false. Only visible sides are moved inward by
		/// the inset.
		/// </summary>
		private IEnumerable<nA8X> BuildSegments(double inset, IList<bool> corners, bool includeHiddenSides)
		{
			var arcs = new dAJX[4];
			var points = new[] { dAPE.NaN, dAPE.NaN, dAPE.NaN, dAPE.NaN };

			var topInset = !sideVisible[0] ? 0.0 : inset;
			var rightInset = !sideVisible[1] ? 0.0 : inset;
			var bottomInset = !sideVisible[2] ? 0.0 : inset;
			var leftInset = !sideVisible[3] ? 0.0 : inset;

			var left = yAzV().Left + leftInset;
			var top = yAzV().Top + topInset;
			var right = yAzV().Right - rightInset;
			var bottom = yAzV().Bottom - bottomInset;

			if (corners[0])
			{
				arcs[0] = new dAJX(new dAPE(left, innerTop), new dAPE(innerLeft, top), new dAPE(innerLeft, innerTop), cornerRadius - topInset, false);
			}
			else
			{
				points[0] = new dAPE(left, top);
			}

			if (corners[1])
			{
				arcs[1] = new dAJX(new dAPE(innerRight, top), new dAPE(right, innerTop), new dAPE(innerRight, innerTop), cornerRadius - topInset, false);
			}
			else
			{
				points[1] = new dAPE(right, top);
			}

			if (corners[2])
			{
				arcs[2] = new dAJX(new dAPE(right, innerBottom), new dAPE(innerRight, bottom), new dAPE(innerRight, innerBottom), cornerRadius - bottomInset, false);
			}
			else
			{
				points[2] = new dAPE(right, bottom);
			}

			if (corners[3])
			{
				arcs[3] = new dAJX(new dAPE(innerLeft, bottom), new dAPE(left, innerBottom), new dAPE(innerLeft, innerBottom), cornerRadius - bottomInset, false);
			}
			else
			{
				points[3] = new dAPE(left, bottom);
			}

			// previous starts at 3 so that corner 0 closes the left side. The end of side q is set
			// while visiting corner q+1.
			var previous = 3;
			var segments = new List<cAJU>();
			var starts = new[] { dAPE.NaN, dAPE.NaN, dAPE.NaN, dAPE.NaN };
			var ends = new[] { dAPE.NaN, dAPE.NaN, dAPE.NaN, dAPE.NaN };

			for (var q = 0; q < 4; q++)
			{
				if (corners[q])
				{
					starts[q] = arcs[q].SAJr;
					ends[previous] = arcs[q].mAJg;
				}
				else
				{
					starts[q] = ends[previous] = points[q];
				}

				previous = q;
			}

			for (var q = 0; q < 4; q++)
			{
				if (corners[q])
				{
					segments.Add(arcs[q]);
				}

				segments.Add(sideVisible[q] || includeHiddenSides ? new XAJd(starts[q], ends[q]) : null);
			}

			return segments;
		}

		/// <summary>
		/// The result is b times longer divided by the diagonal, divided by shorter. For a 30×40
		/// box with b 2, ratio is 0.75, factor is 0.8, and the result is 1.6/30, about 0.053.
		/// </summary>
		internal static double jAz4(object a, double b)
		{
			double shorter, longer;

			if (((GA5f)a).Width < ((GA5f)a).Height)
			{
				shorter = ((GA5f)a).Width;
				longer = ((GA5f)a).Height;
			}
			else
			{
				shorter = ((GA5f)a).Height;
				longer = ((GA5f)a).Width;
			}

			var ratio = shorter / longer;
			var factor = 1.0 / Math.Sqrt(ratio * ratio + 1.0);

			return b * factor / shorter;
		}
	}
}
