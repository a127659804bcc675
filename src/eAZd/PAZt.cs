/*
 * Gathers static helpers for a 2D drawing layer, in three groups: scoped graphics-state changes,
 * geometry and coordinate maths, and routines that draw small UI glyphs and tile images. The scope
 * helpers take a Save() snapshot (or, in SAZn, the current zFgn value), apply an offset, opacity,
 * clip or filter, and return a dVSP built around a callback that hands the snapshot back to XFg0
 * or uFge. Most drawing routines take the graphics object as a plain object and cast it to PAk1,
 * so a wrong argument fails with InvalidCastException at that cast. The only shared state is the
 * public static WASa rectangle; every other member works only on its arguments.
 */
using System;
using System.Collections.Generic;
using AAfl;
using AAl4;
using BAW8;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Direction = Quaratia.Platform.Direction;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using EAkj;
using eVaz;
using FA45;
using FAyf;
using KABK;
using AxShape;
using NA5v;
using OOzw;
using pA5n = global::Geometry.Rect;
using Utilities.Numerics;
using VABn;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YVS5;
using yAZN;

namespace eAZd
{
    public static class PAZt
    {
		/// <summary>
		/// Rectangle starting at (-1000, -1000) and 65000 units wide and high, so it spans -1000 to
		/// 64000 on both axes. It is a writable static field, so assigning it changes the value
		/// every caller sees.
		/// </summary>
		public static pA5n WASa = new pA5n(-1000, -1000, 65000, 65000);
		/// <summary>
		/// Both properties return the fixed value 17 on every read.
		/// </summary>
		public static int WASS => 17;
		public static int FASK => 17;
		/// <summary>
		/// Saves the graphics state, then applies up to three optional changes in a fixed order:
		/// offset b through jFgP, opacity c through SetOpacity, then d through gFgR. Each optional
		/// argument has a sentinel that skips its step: the default vector for b and NaN for the
		/// doubles. The returned object carries a callback that passes the saved state to XFg0.
		/// Typical use is `using (g.iAZm(offset, 0.5)) { ... }`.
		/// </summary>
		public static IDisposable iAZm(
			this object a,
			dAPE b = default(dAPE),
			double c = System.Double.NaN,
			double d = System.Double.NaN)
		{
			var gfx = (PAk1) a;
			var state = gfx.Save();

			// A zero vector equals default(dAPE), so an explicit (0,0) offset is skipped, which
			// leaves the result unchanged anyway.
			if (b != default(dAPE))
			{
				gfx.jFgP(b);
			}

			// NaN means "leave as is", so NaN itself can never be passed through as an opacity.
			if (!c.IsNaN())
			{
				gfx.SetOpacity(c);
			}

			if (!d.IsNaN())
			{
				gfx.gFgR(d);
			}

			return new dVSP(() => gfx.XFg0(state), null);
		}

        /// <summary>
        /// Same save/callback pattern as iAZm. hFgC is always called right after Save, and the
        /// optional offset is applied after hFgC.
        /// </summary>
        public static IDisposable MAZh(this object a, dAPE b = default(dAPE))
        {
            var gfx = (PAk1) a;
            var state = gfx.Save();
            gfx.hFgC();

            if (b != default(dAPE))
            {
                gfx.jFgP(b);
            }

            return new dVSP( () => gfx.XFg0(state), null );
        }

        /// <summary>
        /// Saves state, hands rectangle b and combine mode c to YFNV, then applies the optional
        /// offset. YFNV runs before jFgP, so b is interpreted in the coordinate state that existed
        /// before the offset.
        /// </summary>
        public static IDisposable bAZo( this object a, pA5n b, CombineMode c = CombineMode.Intersect, dAPE d = default(dAPE) )
        {
            var gfx = (PAk1) a;
            var state = gfx.Save();

            gfx.YFNV( b, c );

            if ( d != default(dAPE) )
            {
                gfx.jFgP( d );
            }

            return new dVSP( () => gfx.XFg0( state ), null );
        }
        
        /// <summary>
        /// Returns null when b's iOsM() is false. A C# using statement accepts a null resource, so
        /// callers can still write `using (g.eAZQ(x))`. Otherwise it delegates to bAZo with b's
        /// wO9U rectangle, Intersect mode and no offset.
        /// </summary>
        public static IDisposable eAZQ( this object a, object b )
        {
            if ( !( (YOFg) b ).iOsM() ) 
            {
                return null;
            }
            
            return bAZo( a, ( (YOFg) b ).wO9U(), CombineMode.Intersect, default(dAPE) );
        }

        /// <summary>
        /// ShapePath counterpart of bAZo. Same order: Save, YFNV with the path, then the optional
        /// offset.
        /// </summary>
        public static IDisposable wAZf( this object a, object b, CombineMode c = CombineMode.Intersect, dAPE d = default(dAPE) )
        {
            var gfx = (PAk1) a;
            var state = gfx.Save();

            gfx.YFNV( (ShapePath) b, c );

            if ( d != default(dAPE) )
            {
                gfx.jFgP( d );
            }

            return new dVSP( () => gfx.XFg0( state ), null );
        }

		/// <summary>
		/// Does not call Save. It only records the value returned by zFgn, installs b with uFge,
		/// and the callback reinstalls the recorded value. Other state changed inside the scope is
		/// not covered.
		/// </summary>
		public static IDisposable SAZn(this object a, object b)
		{
			var gfx = (PAk1)a;
			var oldFilter = gfx.zFgn();
			gfx.uFge((mAZg)b);
			return new dVSP(() => gfx.uFge(oldFilter), null);
		}

        /// <summary>
        /// Returns the intersection points between a line that passes through the centre at angle b and the edge of a rectangle.
        /// </summary>
        public static void CAZe(object a, double b, out dAPE c, out dAPE d)
		{
			// e is the shape's mFcV rectangle. The % operator keeps the sign of its left operand,
			// so -90 % 360 is -90. The correction below moves f into [0, 360), turning -90 into
			// 270.
			var e = ((GA5f)a).mFcV();
			var f = b % 360;

			if (f < 0)
			{
				f += 360;
			}

			dAPE g = e.Center;
			dAPE i, j;

			// Exact multiples of 90 are handled directly. In the general branch, tan(k) would be
			// infinite or zero at these angles, which would make the slope-intercept intersection
			// degenerate.
			if (f == 0)
			{
				// No Rotation
				i = new dAPE(e.Left, g.Y);
				j = new dAPE(e.Right, g.Y);
			}
			else if (f == 90)
			{
				// Up
				i = new dAPE(g.X, e.Top);
				j = new dAPE(g.X, e.Bottom);
			}
			else if (f == 180)
			{
				// Left
				i = new dAPE(e.Right, g.Y);
				j = new dAPE(e.Left, g.Y);
			}
			else if (f == 270)
			{
				// Down
				i = new dAPE(g.X, e.Bottom);
				j = new dAPE(g.X, e.Top);
			}
			else
			{
				// General case. n and o describe the line through the centre at angle k. w and s
				// are both equal to -cot(k), the perpendicular slope; r and t anchor those
				// perpendiculars at corners l and m. i and j are where the two perpendiculars meet
				// the centre line, that is, the feet of the perpendiculars from l and m. The
				// quadrant tests pick which pair of corners serves as l and m.
				var k = f * Math.PI / 180;

				dAPE l = e.rFN8(), m = e.WFNp();

				if (f > 270)
				{
					l = e.SFN2();
					m = e.lFNJ();
				}
				else if (f > 180)
				{
					l = e.WFNp();
					m = e.rFN8();
				}
				else if (f > 90)
				{
					l = e.lFNJ();
					m = e.SFN2();
				}

				double n = Math.Tan(k);
				double o = GetIntercept(g.X, g.Y, n, 0);
				double w = Math.Tan(k - Math.PI / 2);
				double r = GetIntercept(l.X, l.Y, w, 0);
				double s = Math.Tan(Math.PI / 2 + k);
				double t = GetIntercept(m.X, m.Y, s, 0);

				i = IntersectLines(n, o, w, r);
				j = IntersectLines(n, o, s, t);
			}

			// Points are computed on the unrotated rectangle. A rotation of 0.00001 or less counts
			// as none; otherwise both points go through the matrix that dAPE.CreateRotation builds
			// from PFcc, DFcU and jFcO.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(((GA5f)a).Rotation, 0.00001))
			{
				c = i;
				d = j;
			}
			else
			{
				var v = dAPE.CreateRotation(((GA5f)a).PFcc(), ((GA5f)a).DFcU(), ((GA5f)a).jFcO());
				c = v * i;
				d = v * j;
			}
		}

        /// <summary>
        /// Y-intercept of the line with slope c through (a, b), measured at x = d. With d = 0,
        /// point (2, 5) and slope 3 give 5 - 3*2 = -1.
        /// </summary>
        private static double GetIntercept( double a, double b, double c, double d )
        {
            return ( b - c * ( a - d ) );
        }
        
        /// <summary>
        /// Intersects y = a·x + b with y = c·x + d. For y = 2x + 1 and y = -x + 4: k = (4 - 1) / (2
        /// + 1) = 1 and l = 3, giving (1, 3). Equal slopes divide by zero, which with doubles
        /// yields an infinity or NaN instead of throwing.
        /// </summary>
        private static dAPE IntersectLines( double a, double b, double c, double d )
        {
            double k;
            double l;

            k = ( d - b ) / ( a - c );
            l = a * k + b;
            return new dAPE( k, l );
        }

		/// <summary>
		/// True when b lies fully inside a. Edges are inclusive, so a rectangle contains itself.
		/// </summary>
		public static bool bAZX(this pA5n a, pA5n b)
		{
            return
	            b.Left >= a.Left &&
				b.Right <= a.Right &&
				b.Top >= a.Top &&
				b.Bottom <= a.Bottom;
		}
        
        public static bool NAZZ(this IEnumerable<pA5n> a, dAPE b)
        {
	        return a.CVkx(p => p.Contains(b)).yV7Q();
        }

		/// <summary>
		/// Centres rect's size inside outsideRect and discards rect's own location.
		/// </summary>
		public static pA5n Center(this pA5n rect, pA5n outsideRect)
		{
            return rect.Size.Center(outsideRect);
		}

		public static pA5n Center(this global::Geometry.Size2D size, pA5n rect)
		{
			// Places the size so the leftover space is split evenly. A 20×10 size in (0, 0, 100,
			// 50) lands at (40, 20). A size larger than rect gets a location offset to the left of
			// and above rect.
			return new pA5n(new dAPE(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2), size);
		}

		/// <summary>
		/// Intersects the infinite lines through a–b and c–d. l is the parameter along a→b, so the
		/// result is not limited to either segment. Example: a=(0,0), b=(2,0), c=(1,-1), d=(1,1)
		/// gives l = -2 / -4 = 0.5, so the result is (1, 0).
		/// </summary>
		public static dAPE YAZS(dAPE a, dAPE b, dAPE c, dAPE d)
		{
			var e = b.X - a.X;
			var j = b.Y - a.Y;
			var k = d.X - c.X;
			var i = d.Y - c.Y;
			double l;

			try
			{
				l = ((a.X - c.X) * i + (c.Y - a.Y) * k) / (j * k - e * i);
			}
			catch
			{
				return dAPE.NaN;
			}

			return new dAPE(a.X + e * l, a.Y + j * l);
		}

		/// <summary>
		/// Tests four edges of a as candidate separating lines. Each call passes an edge of a plus
		/// another corner of a as the reference for a's inside. It returns true as soon as one edge
		/// has every corner of b strictly on the far side, meaning that edge separates the two
		/// quads. Only a's edges are tried.
		/// </summary>
		public static bool NAZu(this object a, object b)
		{
			if (IsSeparatingEdge(((GA5f)a).rFN8(), ((GA5f)a).SFN2(), ((GA5f)a).lFNJ(), b))
			{
				return true;
			}
			
			if (IsSeparatingEdge(((GA5f)a).rFN8(), ((GA5f)a).lFNJ(), ((GA5f)a).SFN2(), b))
			{
				return true;
			}

			if (IsSeparatingEdge(((GA5f)a).lFNJ(), ((GA5f)a).WFNp(), ((GA5f)a).rFN8(), b))
			{
				return true;
			}

			return IsSeparatingEdge(((GA5f)a).SFN2(), ((GA5f)a).WFNp(), ((GA5f)a).rFN8(), b);
		}

		/// <summary>
		/// A zero-length edge can never separate. When the reference corner c lies on the edge's
		/// line, all four corners of d must give the same side value from SideOfLine (they may all
		/// be 0) for the edge to separate. Otherwise d counts as separated only if none of its
		/// corners lies on the line or on c's side.
		/// </summary>
		private static bool IsSeparatingEdge(dAPE a, dAPE b, dAPE c, object d)
		{
			if (a == b)
			{
				return false;
			}

			var e = SideOfLine(a, b, c);

			if (e == 0)
			{
				var f = SideOfLine(a, b, ((GA5f)d).rFN8());
				if (f != SideOfLine(a, b, ((GA5f)d).lFNJ()))
				{
					return false;
				}

				if (f != SideOfLine(a, b, ((GA5f)d).SFN2()))
				{
					return false;
				}

				return f == SideOfLine(a, b, ((GA5f)d).WFNp());
			}

			if (IsOnSideOrLine(e, a, b, ((GA5f)d).rFN8()))
			{
				return false;
			}

			if (IsOnSideOrLine(e, a, b, ((GA5f)d).lFNJ()))
			{
				return false;
			}

			if (IsOnSideOrLine(e, a, b, ((GA5f)d).SFN2()))
			{
				return false;
			}

			return !IsOnSideOrLine(e, a, b, ((GA5f)d).WFNp());
		}

		private static bool IsOnSideOrLine(double a, dAPE b, dAPE c, dAPE d)
		{
			var e = SideOfLine(b, c, d);
			return e == 0 || e == a;
		}

		/// <summary>
		/// Returns -1, 0 or 1: the sign of the dot product of c - b with the normal (-d.Y, d.X) of
		/// the edge vector d = a - b. For a=(1,0), b=(0,0), c=(0,5): normal (0,1), dot 5, result 1.
		/// The zero test is exact, with no tolerance.
		/// </summary>
		private static double SideOfLine(dAPE a, dAPE b, dAPE c)
		{
			var d = a - b;

			dAPE e, f;

			f = e = new dAPE(-d.Y, d.X);

			return Math.Sign(f.X * (c.X - b.X) + f.Y * (c.Y - b.Y));
		}
		
		/// <summary>
		/// Union of two rectangles. A side that equals Empty or satisfies xA4n is ignored and the
		/// other side is returned. When c is true, IsEmpty(false) also makes a side ignored.
		/// Example: (0,0,10,10) with (5,5,10,10) gives (0,0,15,15).
		/// </summary>
		public static pA5n zAZk(this pA5n a, pA5n b, bool c = true)
		{
			if (a == pA5n.Empty || a.xA4n())
			{
				return b;
			}

			if (c && a.IsEmpty(false))
			{
				return b;
			}

			if (b == pA5n.Empty || b.xA4n())
			{
				return a;
			}

			if (c && b.IsEmpty(false))
			{
				return a;
			}

			double f,
			       e;
			f = Math.Min(a.Left, b.Left);
			e = Math.Min(a.Top,  b.Top);
			return new pA5n(f, e, Math.Max(a.Right, b.Right) - f, Math.Max(a.Bottom, b.Bottom) - e);
		}

		/// <summary>
		/// An empty sequence gives pA5n.Empty. Otherwise the fold starts from the first item's
		/// BoundingRect and combines the items from qVCM(1) through zAZk with c = true, so the
		/// empty-side rules of zAZk apply at every step.
		/// </summary>
		public static pA5n VAZ7(this IEnumerable<GA5f> a)
		{
			a = mVap.QVDO(a);
			if (!((object) a).IsEmpty())
			{
				return a.qVCM(1)
				        .NVCd(
					        mVap.First(a)
					         .BoundingRect,
					        (current, otherRect) => current.zAZk(otherRect.BoundingRect, true)
				        );
			}

			return pA5n.Empty;
		}

		/// <summary>
		/// Same fold as VAZ7, but over the rectangles themselves, and the caller's b is forwarded
		/// as zAZk's c.
		/// </summary>
		public static pA5n BAZD(this IEnumerable<pA5n> a, bool b = true)
		{
			a = mVap.QVDO(a);
			if (!((object) a).IsEmpty())
			{
				return a.qVCM(1)
				        .NVCd(mVap.First(a), (current, otherRect) => current.zAZk(otherRect, b));
			}

			return pA5n.Empty;
		}

		/// <summary>
		/// f and h become the left and top, and g and i the right and bottom, so the width is g - f
		/// and the height is i - h.
		/// </summary>
		public static pA5n lAZC(this IEnumerable<dAPE> a)
		{
			a = a.lVD1();

			var f = a.NVCk(p => p.X);
			var g = a.IVC2(p => p.X);
			var h = a.NVCk(p => p.Y);
			var i = a.IVC2(p => p.Y);

			return new pA5n(f, h, g-f, i-h);
		}

		/// <summary>
		/// The fold is seeded with pA5n.Maximum, and each step narrows it with Intersection.
		/// </summary>
		public static pA5n Intersection(this IEnumerable<pA5n> rects)
		{
			return rects.NVCd(pA5n.Maximum, (current, next) => current.Intersection(next));
		}
        
		/// <summary>
		/// Returns true at the first rectangle whose HFcI(b) is true, and false for an empty
		/// sequence.
		/// </summary>
		public static bool kAZR(this IEnumerable<pA5n> a, pA5n b)
        {
	        foreach (var i in a)
	        {
		        if (i.HFcI(b))
		        {
			        return true;
		        }
	        }

	        return false;
		}

        /// <summary>
        /// Each of the four sides is b when its Position test is true and 0 otherwise, passed to
        /// BoundingBox in the order M163, A16E, w16t, K16m.
        /// </summary>
        public static BoundingBox WAZ6( this Position a, double b )
        {
            double c;
            double d;
            double e;
            double f;
            
            c = ( a.M163() ) ? b : 0.0;
            d = ( a.A16E() )  ? b : 0.0;
            e = ( a.w16t() )  ? b : 0.0;
            f = ( a.K16m() )  ? b : 0.0;
            return new BoundingBox( c, d, e, f );

        }

		/// <summary>
		/// The comparison is strict. (0,0) and (3,4) have Manhattan distance 7, so c = 7 gives
		/// false.
		/// </summary>
		public static bool cAZP(this dAPE a, dAPE b, double c)
		{
			var d = a - b;

			return d.ManhattanLength() < c;
		}
		
		public static bool eAZ5(this dAPE a, dAPE b)
		{
			return a.ManhattanLength() < b.ManhattanLength();
		}

		/// <summary>
		/// Bilinear interpolation over the shape's corners. b moves along rFN8→lFNJ and along
		/// SFN2→WFNp, then c blends between those two points. b = c = 0.5 gives the point halfway
		/// between the two edge midpoints.
		/// </summary>
		public static dAPE JAZ4(this object a, double b, double c)
		{
			var e = ((GA5f)a).rFN8().jAS1(((GA5f)a).lFNJ(), b);
			var d = ((GA5f)a).SFN2().jAS1(((GA5f)a).WFNp(), b);
			return e.jAS1(d, c);
		}

		/// <summary>
		/// Uses the point's X and Y as the two interpolation fractions for JAZ4.
		/// </summary>
		public static dAPE HAZ8(this object a, dAPE b)
		{
			return a.JAZ4(b.X, b.Y);
		}

		public static pA5n KAZJ(this object a, pA5n b, AxCoordinateSpace c, AxCoordinateSpace d)
		{
			return b.dAZ2(c, d, a);
		}
        
		/// <summary>
		/// Only the top-left and bottom-right corners are mapped. nFg4 receives the spaces as (c,
		/// b) and rewrites the array entries, which are then read back. RectTo rebuilds a rectangle
		/// from the two mapped corners.
		/// </summary>
		public static pA5n dAZ2(this pA5n a, AxCoordinateSpace b, AxCoordinateSpace c, object d)
		{
			var e = new[]
			        {
				        a.Location,
				        new dAPE(a.Right, a.Bottom)
			        };

			((PAk1) d).nFg4(c, b, e);
			// Under a rotating transform the other two corners are not mapped, so the result spans
			// only the two mapped points.
			return e[0].RectTo(e[1]);
		}

		public static pA5n cAZp(this pA5n a, object b)
		{
			return a.dAZ2(AxCoordinateSpace.Page, AxCoordinateSpace.World, b);
		}

		public static pA5n WAZz(this pA5n a, object b)
		{
			return a.dAZ2(AxCoordinateSpace.World, AxCoordinateSpace.Page, b);
		}

		/// <summary>
		/// Maps to page space with WAZz, then applies lA5l(0) to the result.
		/// </summary>
		public static pA5n JASx(this pA5n a, object b)
		{
			var rect = a.WAZz(b);
			return rect.lA5l(0);
		}

		private static global::Geometry.Size2D TransformSize(
			this         global::Geometry.Size2D     a,
			AxCoordinateSpace b,
			AxCoordinateSpace c,
			object        d
		)
		{
			// Maps both the origin and the size-as-point, then subtracts the two, so translation
			// cancels out. With an offset of (10,10) and scale 2, size (3,4) maps to (10,10) and
			// (16,18), giving (6,8).
			var e = new[]
			        {
				        dAPE.Zero,
				        a.ToPoint()
			        };

			((PAk1) d).nFg4(c, b, e);
			return (e[1] - e[0]).ToSize();
		}

		public static global::Geometry.Size2D EASg( this global::Geometry.Size2D a, object b )
		{
			return a.TransformSize(AxCoordinateSpace.Page, AxCoordinateSpace.World, b);
		}

		public static global::Geometry.Size2D GASN(this global::Geometry.Size2D a, object b)
		{
			return a.TransformSize(AxCoordinateSpace.World, AxCoordinateSpace.Page, b);
		}

        /// <summary>
        /// One-element array because nFg4 works on arrays in place; the mapped point is read back
        /// from e[0].
        /// </summary>
        private static dAPE TransformPoint( this dAPE a, AxCoordinateSpace b, AxCoordinateSpace c, object d )
        {
            dAPE[] e;

            e = new dAPE[] {a};
            ((PAk1) d).nFg4(c, b, e);
            return e[0];
        }

		public static dAPE cASV( this dAPE a, object b )
		{
			return a.TransformPoint(AxCoordinateSpace.Page, AxCoordinateSpace.World, b);
		}
		
		public static dAPE RASI(this dAPE a, object b)
		{
			return a.TransformPoint(AxCoordinateSpace.World, AxCoordinateSpace.Page, b);
		}

		public static double CASy(this dAPE a, dAPE b)
		{
			var c = a - b;
			return c.Length();
		}

		/// <summary>
		/// Linear interpolation: c = 0 returns a, c = 1 returns b, and values outside 0..1
		/// extrapolate. (0,0) to (10,20) at 0.25 gives (2.5, 5).
		/// </summary>
		public static dAPE jAS1( this dAPE a, dAPE b, double c = 0.5 )
		{
			return new dAPE( a.X + ( b.X - a.X )*c, a.Y + ( b.Y - a.Y )*c );
		}

		/// <summary>
		/// Point-in-triangle test for a against triangle b, c, d. The point is inside unless the
		/// three orientation signs include both a negative and a positive value, so points on an
		/// edge or vertex count as inside.
		/// </summary>
		public static bool UASU( this dAPE a, dAPE b, dAPE c, dAPE d )
		{
			double e = Orientation( a, b, c ), f = Orientation( a, c, d ), g = Orientation( a, d, b );
			bool h = e < 0 || f < 0 || g < 0, i = e > 0 || f > 0 || g > 0;
			return !( h && i );
		}
		/// <summary>
		/// Sign of the cross product of (a - c) and (b - c): -1, 0 or 1 depending on which way the
		/// turn goes.
		/// </summary>
		private static double Orientation( dAPE a, dAPE b, dAPE c )
		{
			return Math.Sign( ( a.X - c.X )*( b.Y - c.Y ) - ( b.X - c.X )*( a.Y - c.Y ) );
		}

		/// <summary>
		/// f is one page unit converted to world space and rounded away from zero, so each line is
		/// roughly one screen unit thick at any zoom. The mid-grey pen h draws the line just below
		/// the top plus the left and right sides; the darker g draws the top edge and the lighter i
		/// draws the bottom edge.
		/// </summary>
		public static void tASA(object a, pA5n b)
		{
			b = b.lA5l(0);
			var f = EASg(global::Geometry.Size2D.One, a).Round(0, MidpointRounding.AwayFromZero);
			var g = new AxShape.AxLinePen(KABK.fABu.iABR(120, 120, 120), f.Width);
			var h = new AxShape.AxLinePen(KABK.fABu.iABR(190, 190, 190), f.Width);
			var i = new AxShape.AxLinePen(KABK.fABu.iABR(220, 220, 220), f.Width);
			((PAk1) a).GFgX(h, b.X, b.Y + f.Height, b.Right, b.Y + f.Height);
			((PAk1) a).GFgX(h, b.X, b.Y + f.Height, b.X, b.Bottom);
			((PAk1) a).GFgX(h, b.Right - f.Width, b.Y + f.Height, b.Right - f.Width, b.Bottom);
			((PAk1) a).GFgX(g, b.X, b.Y, b.Right, b.Y);
			((PAk1) a).GFgX(i, b.X, b.Bottom - f.Height, b.Right, b.Bottom - f.Height);
		}

		/// <summary>
		/// Fits a size into [c, b] while keeping its aspect ratio. An empty input gives c×c. d and
		/// e are floors (4, 2 or 1, chosen from the original dimensions) that stop a thin side from
		/// collapsing when the other side is scaled up. Example with 1000×50: shrinking to width
		/// 256 gives height 12.8. Growing the height is capped at width 256, so the height stays
		/// 12.8 (above floor 4), and Ceiling returns 256×13.
		/// </summary>
		public static global::Geometry.Size2D YASM(
			global::Geometry.Size2D a,
			double  b = 256,
			double  c = 16
		)
		{
			int d, e;

			if ( a.IsEmpty() )
			{
				return new global::Geometry.Size2D(c, c);
			}

			if (a.Width >= 10d)
			{
				d = 4;
			}
			else if (a.Width >= 2d)
			{
				d = 2;
			}
			else
			{
				d = 1;
			}

			if (a.Height >= 10d)
			{
				e = 4;
			}
			else if (a.Height >= 2d)
			{
				e = 2;
			}
			else
			{
				e = 1;
			}

			// Width is capped before height, and both caps run before the minimum checks, so the
			// upper bound b takes priority over c.
			if (a.Width > b)
			{
				a.Height = a.Height * (b / a.Width);
				a.Width  = b;
			}

			if (a.Height > b)
			{
				a.Width  = a.Width * (b / a.Height);
				a.Height = b;
			}

			if (a.Width < c)
			{
				double f = global::Utilities.Numerics.NumericExtensions.Min(a.Height * c / a.Width, b);
				a.Width  = global::Utilities.Numerics.NumericExtensions.Max(a.Width * f / a.Height, d);
				a.Height = f;
			}

			if (a.Height < c)
			{
				double g = global::Utilities.Numerics.NumericExtensions.Min(a.Width * c / a.Height, b);
				a.Height = global::Utilities.Numerics.NumericExtensions.Max(a.Height * g / a.Width, e);
				a.Width  = g;
			}

			return a.Ceiling();
		}

		/// <summary>
		/// When c is false, the work is handed to HFN7. When the size already matches, a itself is
		/// returned rather than a new image. Otherwise a new image of size b is created, a is drawn
		/// into the YASL rectangle through the temporary graphics f, and f is disposed. If j1p9 is
		/// true, e is passed to NUy5 and disposed once that call returns.
		/// </summary>
		public static xAkT kASq(
			this         object       a,
			global::Geometry.Size2D     b,
			bool            c
		)
		{
            pA5n d;
            PAk1 f;

            if ( !c )
            {
	            return B12G.C123.D1px().HFN7( (xAkT) a, b, true );
            }

            if ( ( (xAkT) a ).Size == b )
            {
	            return (xAkT) a;
            }
			
			d = YASL(a, b);
			var e = B12G.C123.D1px().QFND(b, LineHeightOptions.Default, out f, false, true);
			f.bFg8((xAkT) a, d);
			f.Dispose();

			if ( !B12G.C123.j1p9() )
			{
				return e;
			}

			using ( e )
			{
				return VUyP.qUy6.NUy5(e);
			}
		}

		/// <summary>
		/// Fits image a into size b without enlarging it. If either ratio exceeds 1, the larger
		/// ratio scales both sides and the result is centred. A 200×100 image in 100×100 gives
		/// ratios 2 and 1, a 100×50 size, and rectangle (0, 25, 100, 50). A null image returns the
		/// whole target rectangle.
		/// </summary>
		public static pA5n YASL(object a, global::Geometry.Size2D b)
		{
			if (a == null)
			{
				return b.ToRect();
			}

			var c = b.Width;
			var d = b.Height;
			var e = ((xAkT) a).Width;
			var f = ((xAkT) a).Height;
			var g = e / c;
			var h = f / d;
			var rect = new pA5n(0, 0, e, f);
			var rect2 = new pA5n(0, 0, c, d);

			if (g > 1 || h > 1)
			{
				return g > h ? new global::Geometry.Size2D(c, f / g).Center(rect2) : new global::Geometry.Size2D(e / h, d).Center(rect2);
			}

			return rect.Center(rect2);
		}

		/// <summary>
		/// Fills b with a light grey brush. Unless c is true, it also outlines b with a 230-grey
		/// pen, using a rounded rectangle with radius 0.
		/// </summary>
		public static void LASF(
			object a,
			pA5n b,
			bool flipVert,
			bool c = false
		)
		{
			((PAk1) a).aFg7((uABq.BrushBase) new oABs.ColorBrush( KABK.fABu.iABR( 240, 240, 240) ), b);

			if (!c)
			{
				((PAk1) a).nFgu(new AxShape.AxLinePen(KABK.fABu.iABR( 230, 230, 230), 1), AAfl.ShapePath.CreateRoundedRectangle(b, default(System.Nullable<BAW8.BoundingBox>), Quaratia.Platform.BoxModel.BorderBox, 0));
			}
		}
		
		/// <summary>
		/// Turns b into a bar with a radius of 10. When c is true, the bar is 10 high, a third of
		/// the original width, and inset by (3, 5); otherwise it is 10 wide, a third of the
		/// original height, and inset by (5, 3). It is filled grey and then stroked with the jAt1
		/// colour.
		/// </summary>
		public static void jASs( object a, pA5n b, bool c )
		{
			if ( c )
			{
				b.Y += 5;
				b.X += 3;
				b.Width /= 3;
				b.Height = 10;
			}
			else
			{
				b.Y += 3;
				b.X += 5;
				b.Height /= 3;
				b.Width = 10;
			}

			var d = AAfl.ShapePath.CreateRoundedCornersRectangle( b, 10, default(System.Nullable<BAW8.BoundingBox>), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All );
			((PAk1) a).QFgk( new oABs.ColorBrush( KABK.fABu.iABR( 150, 150, 150 ) ), d );
			((PAk1) a).nFgu( new AxShape.AxLinePen( KABK.fABu.jAt1() ), d );
		}
		
		/// <summary>
		/// When d is true, a background is drawn first: a gradient with a hard step at 0.5, running
		/// at 0° for a horizontal c and 90° otherwise, then outlined. A 9×5 triangle is always
		/// drawn centred in b, oriented by c.H1RW(Direction.Up).
		/// </summary>
		public static void eAS9(
			object    a,
			pA5n    b,
			Quaratia.Platform.Direction c,
			bool      d = false
		)
		{
			if (d)
			{
				var e = new VABn.hABv((GA5f) b,
				        c.Horizontal() ? 0d : 90d,
				        new AAl4.DAl5[] {
				                new AAl4.DAl5(0, KABK.fABu.iABR(250, 250, 250)),
				                new AAl4.DAl5(0.5, KABK.fABu.iABR(250, 250, 250)),
				                new AAl4.DAl5(0.5, KABK.fABu.iABR(235, 235, 235)),
				                new AAl4.DAl5(1, KABK.fABu.iABR(230, 230, 230))
				        }
				);

				((PAk1) a).QFgk(e, ShapePath.CreateRoundedRectangle(b, new System.Nullable<BAW8.BoundingBox>(BAW8.BoundingBox.Zero), Quaratia.Platform.BoxModel.BorderBox, 0));
				((PAk1) a).nFgu(new AxShape.AxLinePen(KABK.fABu.iABR( 230, 230, 230) ), AAfl.ShapePath.CreateRoundedRectangle(b, default(System.Nullable<BAW8.BoundingBox>), Quaratia.Platform.BoxModel.BorderBox, 0));
			}

			((PAk1) a).QFgk( new oABs.ColorBrush( KABK.fABu.iABR(120, 120, 120) ), AAfl.ShapePath.CreateTriangle( new global::Geometry.Size2D(9, 5).Center( b ), c.H1RW( Direction.Up ), new System.Nullable<BAW8.BoundingBox>(BAW8.BoundingBox.Zero)));
		}
        
		/// <summary>
		/// Rebuilds b so its UA8i rectangle is shifted to share BoundingRect's centre, converts
		/// that rectangle to page space, and adds c to the rotation. e picks the outline: an
		/// ellipse (shape 3) when true, a triangle (shape 4) otherwise.
		/// </summary>
		public static void MASH(
			object    a,
			object    b,
			double c,
			double d,
			bool      e = false
		)
		{
			FA45.EA4P f = (FA45.EA4P) b;
			f = new FA45.EA4P(f.UA8i() + (f.BoundingRect.Center - f.UA8i().Center), f.Rotation);
			b = new FA45.EA4P( JASx(f.UA8i(), a), f.Rotation + c );

			fAS3( a, b, gUig.yUir.zUBD().bUNl().pABp(), gUig.yUir.zUBD().qUNQ(), e ? 3 : 4 );
		}

		/// <summary>
		/// Returns early for ArrowStyle.None or a direction with none set. The arrow is laid out in
		/// a 12×12 box centred on c and rotated by e.H1RW(Direction.Down) plus g. It is stroked
		/// with a mitred pen of width f made from brush b.
		/// </summary>
		public static void IAST(
			object                   a,
			object                   b,
			dAPE                c,
			ArrowStyle           d,
			Direction            e,
			double                   f,
			double                   g = 0
		)
		{
			ShapePath h;
			AxShape.AxLinePen m;

			if (d == ArrowStyle.None)
			{
				return;
			}

			if ( e.None() )
			{
				return;
			}

            h = new ShapePath( new System.Nullable<BoundingBox>( new BoundingBox( f ) ), Quaratia.Platform.BoxModel.Pre7 );
			var i = new pA5n(-6, -6, 12, 12) + c;
			h.AddArrowIcon( new FA45.EA4P( i, e.H1RW( Direction.Down ) + g ), d );

			var l = new AxShape.AxLinePen( (uABq.BrushBase) b );
			l.Width = f;
			l.yAnn( Quaratia.Platform.Drawing.LineJoin.Miter );
			m = l;

			// Only the triangle and diamond styles form closed areas. They are closed and filled
			// with the same brush before the stroke; all other styles are only stroked.
			if ( d == ArrowStyle.SkinnyTriangle || d == ArrowStyle.FilledTriangle || d == ArrowStyle.Diamond )
			{
				h.Close();
				( (PAk1) a ).QFgk( (uABq.BrushBase) b, h );
			}

			( (PAk1) a ).nFgu( m, h );
		}

		/// <summary>
		/// When d is true, a four-stop vertical gradient fill and the qL4B border colour are used;
		/// otherwise a flat 240-grey fill and PrimaryBackgroundColor. b must be a ShapePath.
		/// </summary>
		public static void FASj(
			object        a,
			object        b,
			pA5n    c,
			bool          d
		)
		{
			uABq.BrushBase e;
			List<DAl5> f;

			if (d)
			{
				f = new List<DAl5>();
				f.Add(new DAl5(0, KABK.fABu.jAt1()));
				f.Add(new DAl5(0.2, KABK.fABu.iABR(245, 245, 245)));
				f.Add(new DAl5(0.9, KABK.fABu.iABR(240, 240, 240)));
				f.Add(new DAl5(1, KABK.fABu.iABR(210, 210, 210)));
			}
			else
			{
				f = new List<DAl5>();
				f.Add(new DAl5(0, KABK.fABu.iABR(240, 240, 240)));
				f.Add(new DAl5(1, KABK.fABu.iABR(240, 240, 240)));
			}
			
			e = new VABn.hABv((GA5f) c, 90, f.ToArray());
			((PAk1) a).QFgk(e, (ShapePath) b);
			((PAk1) a).nFgu(new AxShape.AxLinePen(d ? gUig.yUir.zUBD().qL4B() : gUig.yUir.zUBD().PrimaryBackgroundColor), (ShapePath) b);
		}

		/// <summary>
		/// Rectangle (shape 1) variant. e switches the border colour from qUNQ to GUNC.
		/// </summary>
		public static void sASb(
			object    a,
			pA5n    b,
			bool      c,
			bool      d = false,
			bool   e = false
		)
		{
				fAS3(a, b, GetFill(c, d, 1), e ? OUrW.oUr0.GUNC() : gUig.yUir.zUBD().qUNQ(), 1);
		}
		
		/// <summary>
		/// Diamond (shape 2) variant, using fill index 2.
		/// </summary>
		public static void hASi(
			object    a,
			pA5n    b,
			bool      c,
			bool      d = false
		)
		{
			fAS3(
				a,
				b,
				GetFill(c, d, 2),
				gUig.yUir.zUBD().qUNQ(),
				2
			);
		}

		/// <summary>
		/// Ellipse (shape 3) variant, using fill index 3.
		/// </summary>
		public static void vASB( object a, pA5n b, bool c, bool d = false )
		{
			fAS3( a,
			      b,
			      GetFill( c, d, 3 ),
			      gUig.yUir.zUBD().qUNQ(),
			      3
			);
		}
		
		/// <summary>
		/// flipHorizontal wins whenever it is set. flipVertical matters only when it is not. a
		/// distinguishes OUcn from lUc0 only when flipVertical is true and flipHorizontal is false.
		/// </summary>
		private static uABq.BrushBase GetFill(bool flipHorizontal, bool flipVertical, int a)
		{
			KABK.fABu b;

			if (flipHorizontal)
			{
				b = gUig.yUir.zUBD().zUcf();
			}
			else if (!flipVertical)
			{
				b = gUig.yUir.zUBD().mUco();
			}
			else if (a == 1)
			{
				b = gUig.yUir.zUBD().OUcn();
			}
			else
			{
				b = gUig.yUir.zUBD().lUc0();
			}

			return b.pABp();
		}

		/// <summary>
		/// Draws inside a MAZh scope: shape kind e (1 rectangle, 2 diamond, 3 ellipse, 4 triangle)
		/// is filled with brush c, then stroked with a 1-wide pen of colour d.
		/// </summary>
		public static void fAS3(
			object   a,
			object   b,
			object   c,
			KABK.fABu d,
			int      e
		)
		{
			using  (((PAk1) a).MAZh())
			{
				ShapePath f;

				switch ( e ) {
					case 1:
						f = ShapePath.CreateRectangle(b, 1, Quaratia.Platform.BoxModel.BorderBox);
						break;
					case 2:
						f = ShapePath.CreateDiamond(b, 1, Quaratia.Platform.BoxModel.BorderBox);
						break;
					case 3:
						f = ShapePath.CreateEllipse(b, 1, Quaratia.Platform.BoxModel.BorderBox);
						break;
					case 4:
						f = ShapePath.CreateTriangle(b, 1, default(System.Nullable<BoundingBox>));
						break;
					// Any other shape kind throws, with a message built from ULf1 and e.
					default:
						throw new Exception(string.Format( lLQ0.ELQe.ULf1( 428600 ), e));
				}

				((PAk1) a).QFgk((uABq.BrushBase) c, f);
				((PAk1) a).nFgu(new AxShape.AxLinePen(d, 1), f);
			}
		}

        /// <summary>
        /// Reads the alignment pair and repeat mode from b's properties and forwards them to lASw.
        /// </summary>
        public static pA5n WASG<tA>( pA5n a, kAyo<tA> b, global::Geometry.Size2D c )
            where tA : gOzE
        {
            global::Alignment.AlignmentPair e;
            Quaratia.Platform.ImageRepeat f;

            e = b.wAy7().Value;
            f = b.EAyC().Value;
            return a.lASw( c, e.Horizontal, e.Vertical, f );
        }

        /// <summary>
        /// Turns the two alignments into Position flags. Near and Far set one edge each; Center and
        /// Fill both set both edges plus the centre flag. Fit and FitCenter throw.
        /// </summary>
        public static pA5n lASw( this pA5n a, global::Geometry.Size2D b, Quaratia.Platform.LayoutAlignment c, Quaratia.Platform.LayoutAlignment d, Quaratia.Platform.ImageRepeat e )
        {
            Quaratia.Platform.Position g;

            g = Quaratia.Platform.Position.None;
			switch (c)
			{
				case Quaratia.Platform.LayoutAlignment.Near:
				{
					g |= Quaratia.Platform.Position.Left;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Center:
				{
					g |= Quaratia.Platform.Position.Left | Quaratia.Platform.Position.Right | Quaratia.Platform.Position.CenterHorizontal;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Far:
				{
					g |= Quaratia.Platform.Position.Right;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Fill:
				{
					g |= Quaratia.Platform.Position.Left | Quaratia.Platform.Position.Right | Quaratia.Platform.Position.CenterHorizontal;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Fit:
				case Quaratia.Platform.LayoutAlignment.FitCenter:
				{
					throw new ArgumentOutOfRangeException();
				}
			}

			switch (d)
			{
				case Quaratia.Platform.LayoutAlignment.Near:
				{
					g |= Quaratia.Platform.Position.Top;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Center:
				{
					g |= Quaratia.Platform.Position.Top | Quaratia.Platform.Position.Bottom | Quaratia.Platform.Position.CenterVertical;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Far:
				{
					g |= Quaratia.Platform.Position.Bottom;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Fill:
				{
					g |= Quaratia.Platform.Position.Top | Quaratia.Platform.Position.Bottom | Quaratia.Platform.Position.CenterVertical;
					break;
				}
				case Quaratia.Platform.LayoutAlignment.Fit:
				case Quaratia.Platform.LayoutAlignment.FitCenter:
				{
					throw new ArgumentOutOfRangeException();
				}
			}

			// StretchCover delegates to TargetAspectMovement and Stretch returns a unchanged.
			// Every other mode gets a rectangle from SourceAspectMovement and shifts it by a's
			// location.
			if ( e == Quaratia.Platform.ImageRepeat.StretchCover )
			{
				return b.TargetAspectMovement( a, g );
			}

			if ( e == Quaratia.Platform.ImageRepeat.Stretch )
			{
				return a;
			}

			return b.SourceAspectMovement( a.Size, g ) + a.Location;
        }

        /// <summary>
        /// Returns null when the source is empty. The canvas size on each axis is the largest
        /// multiple of the tile size not above 300, but at least one tile: a 64-wide tile gives
        /// 256, a 400-wide tile gives 400. RepeatX keeps one tile of height and RepeatY one tile of
        /// width. The tiles are drawn, optionally through zMcS, and NUy5 is applied to the canvas
        /// before the using block disposes it.
        /// </summary>
        public static EAkj.xAkT gASt<tA>( kAyo<tA> a, object b, bool c )
            where tA : gOzE
        {
            SOWk.CacheableImageSource d;
            EAkj.xAkT e;
            int f;
            int g;
            pA5n h;
            xAkU.PAk1 i;
            EAkj.xAkT j;
            

            d = a.rAya().Value;
            if ( d.IsEmpty() )
            {
                return null;
            }

            e = d.GetRenderedImage();
            f = e.Width;
            g = e.Height;

            h = new pA5n( 0, 0, System.Math.Max( global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple( 300, f ), f ), System.Math.Max( global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple( 300, g ), g ) );
            if ( a.EAyC().Value == Quaratia.Platform.ImageRepeat.RepeatX )
            {
                h.Height = g;
            }

            if ( a.EAyC().Value == Quaratia.Platform.ImageRepeat.RepeatY )
            {
                h.Width = f;
            }

            using ( j = B12G.C123.D1px().QFND(h.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out i, false, true))
            {
                VASm( ( !c ) ? i : VMcZ.XMcX.zMcS( i, b, true ), e, h, a.EAyC().Value );
                i.Dispose();
                return VUyP.qUy6.NUy5( j );
            }
        }

        /// <summary>
        /// Tiles image b from c's top-left corner. None draws once. Repeat fills column by column,
        /// resetting Y after each column. RepeatX draws one row and RepeatY one column. The last
        /// tile on each axis may overhang c's right or bottom edge.
        /// </summary>
        public static void VASm( object a, object b, pA5n c, Quaratia.Platform.ImageRepeat d )
        {
            int e;
            dAPE f;
            int h;

            e = ( (EAkj.xAkT) b ).Width;
            h = ( (EAkj.xAkT) b ).Height;
            f = c.Location;
            if ( d == Quaratia.Platform.ImageRepeat.None )
            {
                ( (PAk1) a ).bFg8( (EAkj.xAkT) b, f );
                return;
            }
            
            if ( d == Quaratia.Platform.ImageRepeat.Repeat )
            {
                while ( f.X < c.Right )
                {
                    while ( f.Y < c.Bottom )
                    {
                        ( (PAk1) a ).bFg8( (EAkj.xAkT) b, f );
                        f.Y += h;
                    }

                    f.Y =  c.Y;
                    f.X += e;
                }
                
                return;
            }
            
            if ( d == Quaratia.Platform.ImageRepeat.RepeatX )
            {
                while ( f.X < c.Right )
                {
                    ( (PAk1) a ).bFg8( (EAkj.xAkT) b, f );
                    f.X += e;
                }
                
                return;
            }

            if ( d == Quaratia.Platform.ImageRepeat.RepeatY )
            {
                while ( f.Y < c.Bottom )
                {
                    ( (PAk1) a ).bFg8( (EAkj.xAkT) b, f );
                    f.Y += h;
                }
            }
        }

		/// <summary>
		/// Places image b inside c. XAZE, when present, replaces the image size only when computing
		/// the offset, while drawing still uses the natural size truncated to int. The offsets h
		/// and i are relative to 0 rather than to c's location. Center takes half the slack, cast
		/// to int, and Far takes all of it: width 100 with a 30-wide image gives h = 35. Negative
		/// offsets are clamped to 0.
		/// </summary>
		public static void OASh(
			object         a,
			object         b,
			pA5n    c,
			pA5n    d,
			pAZ3.PAZY e
		)
		{
			global::Geometry.Size2D f;
			double g;
			int h;
			int i;
			double j;
			double k;
			global::Geometry.Size2D l;
			Quaratia.Platform.LayoutAlignment m;
			double n;
			double p;
			
			f = ( (EAkj.xAkT) b ).Size;
			p = f.Width;
			g = f.Height;
			j = p;
			k = g;

			if ( e.XAZE.HasValue )
			{
				l = e.XAZE.Value;
				j = l.Width;
				k = l.Height;
			}

			m = e.qAZG.Horizontal;
			
			if (m == Quaratia.Platform.LayoutAlignment.Center )
			{
				h = (int) ( ( c.Width  - j ) / 2 );
			}
			else if ( m == Quaratia.Platform.LayoutAlignment.Far )
			{
				h = (int) ( c.Width - j );
			}
			else
			{
				h = 0;
			}

			m = e.qAZG.Vertical;
			
			if ( m == Quaratia.Platform.LayoutAlignment.Center )
			{
				i = (int) ( ( c.Height - k ) / 2 );
			}
			else if ( m == Quaratia.Platform.LayoutAlignment.Far )
			{
				i = (int) ( c.Height - k );
			}
			else
			{
				i = 0;
			}

			if ( h < 0 )
			{
				h = 0;
			}

			if ( i < 0 )
			{
				i = 0;
			}

			( (PAk1) a ).bFg8( (EAkj.xAkT) b, (double) h, (double) i, (double) (int) p, (double) (int) g );
			
			// After the first tile, Repeat draws the tile's column and then extra columns stepping
			// left and right until they leave d. RepeatX steps only horizontally and RepeatY only
			// vertically.
			switch ( e.UAZw )
			{
				case Quaratia.Platform.ImageRepeat.Repeat:
				{
					DrawTileColumn(b, p, g, h, i, a, d);

					n = h - p;
					while ( n + p > d.X )
					{
						( (PAk1) a ).bFg8((EAkj.xAkT) b, n, (double) i, p, g);
						DrawTileColumn(b, p, g, n, i, a, d);
						n -= p;
					}

					n = h + p;
					while ( n < d.Right )
					{
						( (PAk1) a ).bFg8((EAkj.xAkT) b, n, (double) i, p, g);
						DrawTileColumn(b, p, g, n, i, a, d);
						n += p;
					}

					break;
				}
				case Quaratia.Platform.ImageRepeat.RepeatX:
				{
					n = h - p;
					while ( n + p > d.X )
					{
						( (PAk1) a ).bFg8((EAkj.xAkT) b, n, (double) i, p, g);
						n -= p;
					}

					n = h + p;
					while ( n < d.Right )
					{
						( (PAk1) a ).bFg8((EAkj.xAkT) b, n, (double) i, p, g);
						n += p;
					}

					break;
				}
				case Quaratia.Platform.ImageRepeat.RepeatY:
				{
					DrawTileColumn(b, p, g, h, i, a, d);
					break;
				}
			}
		}
		
		/// <summary>
		/// Draws the tiles above and below the one at y = e, which the caller has already drawn.
		/// Upward tiles continue while their bottom edge is below g's top; downward tiles continue
		/// while their top edge is above g's bottom.
		/// </summary>
		private static void DrawTileColumn(object a, double b, double c, double d, double e, object f, pA5n g)
		{
			var i = e - c;
			while (i + c > g.Y)
			{
				( (PAk1) f ).bFg8( (EAkj.xAkT) a, d, i, b, c );
				i -= c;
			}

			i = e + c;
			while (i < g.Bottom)
			{
				( (PAk1) f ).bFg8( (EAkj.xAkT) a, d, i, b, c );
				i += c;
			}
		}

		/// <summary>
		/// Returns the origin for a tiled background and sets e to the position snapped to the tile
		/// grid. Tile size is the image size times d. When G16g() is true, both results are zero.
		/// </summary>
		public static dAPE MASQ<tA>( kAyo<tA> a, pA5n b, bool c, double d, out dAPE e )
            where tA : gOzE
        {
	        e = default(dAPE);
            var f = a.EAyC().Value;

            if ( f.G16g() )
            {
                return dAPE.Zero;
            }


            var g = a.rAya().Value.GetRenderedImage().Size;
            var h = g.Width*d;
            var i = g.Height*d;
            var j = b.Location;

            if ( f == Quaratia.Platform.ImageRepeat.RepeatX || f == Quaratia.Platform.ImageRepeat.Repeat )
            {
                e.X = global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple( j.X, h );
            }

            if ( f == Quaratia.Platform.ImageRepeat.RepeatY || f == Quaratia.Platform.ImageRepeat.Repeat )
            {
                e.Y = global::Utilities.Numerics.NumericExtensions.RoundDownToMultiple( j.Y, i );
            }

            var k = dAPE.Zero;

            switch ( a.wAy7().Value.Horizontal )
            {
                case Quaratia.Platform.LayoutAlignment.Near:
                    k.X = b.X;
                    break;
                case Quaratia.Platform.LayoutAlignment.Center:
                    k.X = ( b.Width - h ) / 2 + b.X;
                    break;
                case Quaratia.Platform.LayoutAlignment.Far:
                    k.X = b.Width - h + b.X;
                    break;
            }

            switch ( a.wAy7().Value.Vertical )
            {
                case Quaratia.Platform.LayoutAlignment.Near:
                    k.Y = b.Y;
                    break;
                case Quaratia.Platform.LayoutAlignment.Center:
                    k.Y = ( b.Height - i ) / 2 + b.Y;
                    break;
                case Quaratia.Platform.LayoutAlignment.Far:
                    k.Y = b.Height - i + b.Y;
                    break;
            }

            // Only Y is clamped to 0; X may stay negative.
            if ( k.Y < 0 )
            {
                k.Y = 0;
            }

            // Moves the aligned origin back by whole tiles. With b.X = 0, width 100, a 30-wide
            // tile and Center, k.X = 35, n = ceil(35/30) = 2, and k.X = -25, so the tile grid
            // still passes through 35. When c is true, b.X % h is subtracted first, which changes
            // the number of tiles stepped.
            if ( f == Quaratia.Platform.ImageRepeat.RepeatX || f == Quaratia.Platform.ImageRepeat.Repeat )
            {
                var l = k.X;
                var m = l;
                if ( c )
                {
                    m = l - b.X%h;
                }


                var n = Math.Ceiling( m/h );
                k.X = l - n*h;
            }

            if ( f == Quaratia.Platform.ImageRepeat.RepeatY || f == Quaratia.Platform.ImageRepeat.Repeat )
            {
                var l = k.Y;
                var m = l;
                if ( c )
                {
                    m = l - b.Y%i;
                }


                var n = Math.Ceiling( m/i );
                k.Y = l - n*i;
            }

            return k;
        }

        /// <summary>
        /// Rotates a around b using sine c and cosine d. Both branches apply the same formula; only
        /// sine ≈ 0 together with cosine ≈ 1 (tolerance 0.00001) returns a unchanged. a=(1,0),
        /// b=(0,0), c=1, d=0 gives (0,1).
        /// </summary>
        public static dAPE zASv( this dAPE a, dAPE b, double c, double d )
        {
            dAPE e;
            double f;
            double g;

            if ( !c.IsZero( 0.00001 ) )
            {
                e = new dAPE( a.X - b.X, a.Y - b.Y );
                f = e.X*d - e.Y*c;
                g = e.X*c + e.Y*d;
                return new dAPE( b.X + f, b.Y + g );
            }


            if ( !d.IsOne( 0.00001 ) )
            {
                e = new dAPE( a.X - b.X, a.Y - b.Y );
                f = e.X*d - e.Y*c;
                g = e.X*c + e.Y*d;
                return new dAPE( b.X + f, b.Y + g );
            }


            return a;
        }

        public static dAPE Rotate( this dAPE pt, double angle )
        {
	        return pt.FASn(dAPE.Zero, angle);
        }

		/// <summary>
		/// Angle c is in degrees and is converted to radians. A zero angle returns a without any
		/// trigonometry.
		/// </summary>
		public static dAPE FASn( this dAPE a, dAPE b, double c )
        {
	        if ( c.IsZero( 0.00001 ) )
	        {
		        return a;
	        }


	        var e = global::Utilities.Numerics.NumericExtensions.ToRadians( c );
	        var f = Math.Sin( e );
	        var g = Math.Cos( e );
	        return a.zASv( b, f, g );

        }

        /// <summary>
        /// Strokes the rectangle of shape a on graphics b with pen c. The path's box is set from
        /// the pen width through XAvW.
        /// </summary>
        public static void EASe( this object a, object b, object c )
        {
            ShapePath d;
            System.Nullable<BoundingBox> e;

            e = default(System.Nullable<BoundingBox>);
	        d = new ShapePath( e, Quaratia.Platform.BoxModel.BorderBox );
            d.XAvW( new BoundingBox( ( (AxShape.AxLinePen) c ).Width ) );
            d.AddRectangle( (GA5f) a );
	        d.Close();
            ( (PAk1) b ).nFgu( (AxShape.AxLinePen) c, d );
        }

        /// <summary>
        /// Fills the rectangle of shape a on graphics b with brush c, using d for the path's box
        /// through XAvW.
        /// </summary>
        public static void SAS0( this object a, object b, object c, double d )
        {
            ShapePath e;
            System.Nullable<BoundingBox> f;

            f = default(System.Nullable<BoundingBox>);
            e = new ShapePath( f, Quaratia.Platform.BoxModel.BorderBox );
            e.XAvW( new BoundingBox( d ) );
            e.AddRectangle((GA5f) a);
            ( (PAk1) b ).QFgk( (uABq.BrushBase) c, e );
        }

        /// <summary>
        /// Concatenates each rectangle's ToString followed by a newline, starting from an empty
        /// string.
        /// </summary>
        public static string DASW( this IEnumerable<pA5n> a )
        {
            return a.NVCd( "", ( current, r ) => current + r.ToString() + "\n" );
        }

        /// <summary>
        /// Draws shape b's outline in page space on graphics a. Its rectangle goes World→Page, then
        /// WA5K(false), then l is subtracted (0.5 when e.y1RF() is true). When f is set and b is
        /// rotated, the corners come from an EASZ-snapped rotated shape. The path visits the
        /// corners in perimeter order and returns to the first.
        /// </summary>
        public static void LASX
        (
	        object    a,
	        object    b,
	        double    c,
	        KABK.fABu d,
	        Quaratia.Platform.BoxModel e,
	        bool      f = false
        )
        {
            NA5v.GA5f h;
            pA5n i, k;
            double l;
            dAPE m;
            AAfl.ShapePath o;
            AxShape.AxLinePen p;
            System.IDisposable q;

            l = e.y1RF() ? 0.5 : 0;
            k = WAZz( ( (NA5v.GA5f) b ).mFcV(), a );
            i = k.WA5K( false ) - l;
            h = (NA5v.GA5f) i;

            if ( f && !global::Utilities.Numerics.NumericExtensions.IsZero( ( (NA5v.GA5f) b ).Rotation, 0.00001 ) )
            {
                h = EASZ( 0, e, new FA45.EA4P( i, ( (NA5v.GA5f) b ).jFcO(), ( (NA5v.GA5f) b ).DFcU() ), Quaratia.Platform.Shape.Rectangle );
            }

            m = default(dAPE);
            q = MAZh( a, m );

            using ( q )
            {
                p = new AxShape.AxLinePen( d, c );
                o = new AAfl.ShapePath( new[]
                                   {
                                           h.rFN8(),
                                           h.lFNJ(),
                                           h.WFNp(),
                                           h.SFN2(),
                                           h.rFN8()
                                   } );
                o.Close();
                ( (PAk1) a ).nFgu( p, o );
            }
        }

        /// <summary>
        /// Builds a shape from c with its rectangle adjusted for pixel alignment. The default box
        /// model keeps the rectangle. Vertical and horizontal lines gain 1 in height or width.
        /// Otherwise an even a grows the size by 1, an odd a shifts the location by 0.5, and
        /// anything else keeps it.
        /// </summary>
        public static NA5v.GA5f EASZ( double a, Quaratia.Platform.BoxModel b, object c, Quaratia.Platform.Shape d )
        {
	        pA5n e;

            if ( b == default(Quaratia.Platform.BoxModel) )
            {
                e = ( (NA5v.GA5f) c ).mFcV();
            }
            else if ( d == Quaratia.Platform.Shape.VerticalLine )
            {
	            e = ( (NA5v.GA5f) c ).mFcV();
	            e = new pA5n( e.Location, ( (NA5v.GA5f) c ).Size + new global::Geometry.Size2D( 0, 1 ) );
            }
            else if ( d == Quaratia.Platform.Shape.HorizontalLine )
            {
                e = ( (NA5v.GA5f) c ).mFcV();
                e = new pA5n( e.Location, ( (NA5v.GA5f) c ).Size + new global::Geometry.Size2D( 1, 0 ) );
            }
            else if ( global::Utilities.Numerics.NumericExtensions.IsEven(a) )
            {
	            e = new pA5n( ( (NA5v.GA5f) c ).Location, ((GA5f)c).Size + 1d );
            }
            else if ( global::Utilities.Numerics.NumericExtensions.IsOdd(a) )
            {
	            e = new pA5n( ( (NA5v.GA5f) c ).Location + 0.5, ((GA5f)c).Size );
            }
            else
            {
	            e = new pA5n( ( (NA5v.GA5f) c ).Location, ((GA5f)c).Size );
            }

            bool f;
            bool g;
            bool h;
            bool i;
            bool j;
            bool k;
            bool l;
            bool n;

            f = global::Utilities.Numerics.NumericExtensions.Is90Degrees( ( (NA5v.GA5f) c ).Rotation );
            g = global::Utilities.Numerics.NumericExtensions.Is270Degrees( ( (NA5v.GA5f) c ).Rotation );
            h = f || g;
            i = global::Utilities.Numerics.NumericExtensions.IsEven( ( (NA5v.GA5f) c ).Width );
            j = global::Utilities.Numerics.NumericExtensions.IsOdd( ( (NA5v.GA5f) c ).Width );
            k = global::Utilities.Numerics.NumericExtensions.IsEven( ( (NA5v.GA5f) c ).Height );
            l = global::Utilities.Numerics.NumericExtensions.IsOdd( ( (NA5v.GA5f) c ).Height );
            // n is true when width and height differ in parity. After a quarter turn about the
            // centre, the new left edge is x + (w - h)/2, which falls on a half unit when w - h is
            // odd.
            n = ( i && l ) || ( j && k );
            dAPE m;

            m = dAPE.Zero;
            // For 90° or 270° rotations, the half-unit correction applies when n is true; for J1Po
            // shapes it applies when Pre7 XOR n. Each component is -0.5 for an even side and +0.5
            // for an odd one. A 10×5 rectangle therefore shifts by (-0.5, 0.5).
            if ( h )
            {
                if ( d.J1Po() )
                {
                    if ( ( b == Quaratia.Platform.BoxModel.Pre7 ) ^ n )
                    {
                        m = new dAPE( ( i ? -0.5 : 0.5 ), ( k ? -0.5 : 0.5 ) );
                    }
                }
                else if ( n )
                {
                    m = new dAPE( ( i ? -0.5 : 0.5 ), ( k ? -0.5 : 0.5 ) );
                }
            }

            return new FA45.EA4P( e + m, ( (NA5v.GA5f) c ).jFcO(), ( (NA5v.GA5f) c ).DFcU() );

        }
     
    }
}
