/*
 * Models a rectangle rotated about a pivot: it keeps the unrotated rectangle, the pivot, the
 * rotation in degrees with its sine and cosine, and caches the four rotated corners (origin,
 * x-corner, y-corner, opposite). Edge midpoints, the center and the bounding box are all derived
 * from those corners. Constructors and Reset set the rectangle and pivot first and then compute
 * the corners, using dedicated routines at 0, 90, 180 and 270 degrees and a rotation matrix for
 * any other angle. Grown, shifted or rotated copies are made by recomputing the corners and then
 * moving the rectangle, corners and pivot by one shared vector. Two lazily rebuilt matrices, both
 * built from the corner edges, feed the unit-coordinate helpers that EA81, VFcF and XA8M use to
 * widen one rotated rectangle until it covers another.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace FA45 {
	public partial class EA4P : NA5v.GA5f {
		public static readonly EA4P gA8G;

		/// <summary>
		/// Read through LA44 and compared in cA8y, so two transforms with equal geometry but
		/// different values here are not equal.
		/// </summary>
		private bool flag;

		#region Constructors

		/// Creates an unrotated transform of the default rectangle.
		public static EA4P dA8q() => new EA4P(global::Geometry.Rect.Empty, 0d);

		#endregion

		#region Corners and Edges

		/// <summary>
		/// The rotated image of the unrotated rectangle's rFN8 corner. These four corner fields
		/// must be refreshed whenever the rectangle, pivot or rotation changes, because every
		/// derived point reads them rather than recomputing.
		/// </summary>
		private global::Quaratia.Geometry.Vector2D originPoint;
		private global::Quaratia.Geometry.Vector2D xPoint;
		private global::Quaratia.Geometry.Vector2D yPoint;
		private global::Quaratia.Geometry.Vector2D oppositePoint;
		private global::Quaratia.Geometry.Vector2D pivotPoint;

		/// Gets the corner, edge midpoint or center named by the position.
		public global::Quaratia.Geometry.Vector2D this[Quaratia.Platform.Position position] {
			get {
				switch (position) {
					case Quaratia.Platform.Position.Left: return NFNz();
					case Quaratia.Platform.Position.Top: return AFcx();
					case Quaratia.Platform.Position.TopLeft: return rFN8();
					case Quaratia.Platform.Position.Right: return aFcr();
					case Quaratia.Platform.Position.TopRight: return lFNJ();
					case Quaratia.Platform.Position.Bottom: return wFcg();
					case Quaratia.Platform.Position.BottomLeft: return SFN2();
					case Quaratia.Platform.Position.BottomRight: return WFNp();
					case Quaratia.Platform.Position.Center: return Center;
					// Any position not listed yields NaN instead of throwing, so callers must
					// check the result.
					default: return global::Quaratia.Geometry.Vector2D.NaN;
				}
			}
		}

		public bool LA44() => flag;

		/// Gets the origin.
		public global::Quaratia.Geometry.Vector2D rFN8() {
			return originPoint;
		}
		private void SetOrigin(global::Quaratia.Geometry.Vector2D a) {
			originPoint = a;
		}

		/// Gets the destination of the unit x-vector.
		public global::Quaratia.Geometry.Vector2D lFNJ() {
			return xPoint;
		}
		private void SetXCorner(global::Quaratia.Geometry.Vector2D a) {
			xPoint = a;
		}

		/// Gets the destination of the unit y-vector.
		public global::Quaratia.Geometry.Vector2D SFN2() {
			return yPoint;
		}
		private void SetYCorner(global::Quaratia.Geometry.Vector2D a) {
			yPoint = a;
		}

		/// Gets the opposite point.
		public global::Quaratia.Geometry.Vector2D WFNp() {
			return oppositePoint;
		}
		private void SetOppositeCorner(global::Quaratia.Geometry.Vector2D a) {
			oppositePoint = a;
		}

		/// Gets the midpoint between the origin and the destination of the x-vector.
		public global::Quaratia.Geometry.Vector2D AFcx() {
			// The four edge midpoints and Center interpolate halfway between cached corners, so
			// they follow the rotation with no further trigonometry.
			return eAZd.PAZt.jAS1(rFN8(), lFNJ(), 0.5);
		}

		/// Gets the midpoint between the destination of the y-vector and the opposite point.
		public global::Quaratia.Geometry.Vector2D wFcg() {
			return eAZd.PAZt.jAS1(SFN2(), WFNp(), 0.5);
		}

		/// Gets the midpoint between the origin and the destination of the y-vector.
		public global::Quaratia.Geometry.Vector2D NFNz() {
			return eAZd.PAZt.jAS1(rFN8(), SFN2(), 0.5);
		}

		/// Gets the midpoint between the destination of the x-vector and the opposite point.
		public global::Quaratia.Geometry.Vector2D aFcr() {
			return eAZd.PAZt.jAS1(lFNJ(), WFNp(), 0.5);
		}

		/// Gets the pivot of the rotation.
		public global::Quaratia.Geometry.Vector2D PFcc() => pivotPoint;
		private void SetPivot(global::Quaratia.Geometry.Vector2D a) {
			pivotPoint = a;
		}
		#endregion

		#region bounding rect

		/// Gets the location of the unrotated rectangle.
		public global::Quaratia.Geometry.Vector2D Location {
			get {
				// Location, Size, Width and Height come from the unrotated rectangle, so a
				// rotation leaves them unchanged while the corners move.
				return UA8i().Location;
			}
		}

		/// Gets the size of the unrotated rectangle.
		public global::Geometry.Size2D Size {
			get {
				return UA8i().Size;
			}
		}

		/// Gets the width of the unrotated rectangle.
		public double Width {
			get {
				return UA8i().Width;
			}
		}

		/// Gets the height of the unrotated rectangle.
		public double Height {
			get {
				return UA8i().Height;
			}
		}

		/// Gets the center.
		public global::Quaratia.Geometry.Vector2D Center {
			get {
				// This is the midpoint of the rotated diagonal, so it equals the unrotated
				// rectangle's center only when the pivot is that center.
				return eAZd.PAZt.jAS1(rFN8(), WFNp(), 0.5);
			}
		}

		#endregion

		#region Rotation

		/// <summary>
		/// Sine and cosine of the current Rotation. Every corner routine sets them, and they are
		/// reused to build rotation matrices and to make the derived copies in Plus and oFc9.
		/// </summary>
		private double sine;
		private double cosine;

		/// Gets the sine of the input rotation.
		public double DFcU() {
			return sine;
		}

		private void SetSine(double a) {
			sine = a;
		}

		/// Gets the cosine of the input rotation.
		public double jFcO() {
			return cosine;
		}

		private void SetCosine(double a) {
			cosine = a;
		}

		#endregion

		#region bounding rect

		/// <summary>
		/// The rectangle before rotation. The corner routines, the bounding-rect properties and the
		/// cache key in xFcq all read it.
		/// </summary>
		private global::Geometry.Rect unrotatedRect;

		/// Gets the unrotated rectangle.
		public global::Geometry.Rect UA8i() {
			return unrotatedRect;
		}
		private void SetRect(global::Geometry.Rect a) {
			unrotatedRect = a;
		}

		/// Gets the unrotated rectangle.
		public global::Geometry.Rect mFcV() => UA8i();

		#endregion

		#region Utilities

		/// Gets the rotation in degrees.
		public double Rotation { get; private set; }

		private void UpdateCorners() {
			// The four exact-angle routines avoid rounding from Sin and Cos. At 90 degrees, for
			// example, Math.Cos gives a tiny nonzero value instead of 0.
			if (global::Utilities.Numerics.NumericExtensions.Is0Degrees(Rotation)) {
				SetCornersUnrotated();
			} else if (global::Utilities.Numerics.NumericExtensions.Is90Degrees(Rotation)) {
				SetCornersQuarterTurn();
			} else if (global::Utilities.Numerics.NumericExtensions.Is180Degrees(Rotation)) {
				SetCornersHalfTurn();
			} else if (global::Utilities.Numerics.NumericExtensions.Is270Degrees(Rotation)) {
				SetCornersThreeQuarterTurn();
			} else {
				global::Quaratia.Geometry.Vector2D w;
				double o;
				global::Geometry.Rect r;
				global::Geometry.Matrix m;

				w = PFcc();
				o = global::Utilities.Numerics.NumericExtensions.ToRadians(Rotation);
				SetSine(Math.Sin(o));
				SetCosine(Math.Cos(o));

				// Any other angle rotates each unrotated corner about the pivot with one matrix
				// built from the freshly stored sine and cosine.
				m = global::Quaratia.Geometry.Vector2D.CreateRotation(w, DFcU(), jFcO());
				r = UA8i();
				SetOrigin(m * r.rFN8());
				SetXCorner(m * r.lFNJ());
				SetYCorner(m * r.SFN2());
				SetOppositeCorner(m * r.WFNp());
			}

			// The cached matrix from VFcL depends on the corners, so it is reset after every
			// corner update. VFcL rebuilds it only while JVKE reports true for the stored value.
			matrix = global::Geometry.Matrix.qVKz;
		}

		private void SetCornersUnrotated() {
			global::Geometry.Rect ba;
			SetSine(0);
			SetCosine(1);
			SetOrigin((ba = UA8i()).rFN8());
			SetXCorner(ba.lFNJ());
			SetYCorner(ba.SFN2());
			SetOppositeCorner(ba.WFNp());
		}

		private void SetCornersQuarterTurn() {
			double halfWidth, halfHeight;
			global::Quaratia.Geometry.Vector2D offset, c;
			double px, py;
			global::Geometry.Rect r;

			SetSine(1);
			SetCosine(0);
			halfWidth = Width / 2;
			halfHeight = Height / 2;
			r = UA8i();
			// c is the center's offset from the pivot. Turning it a quarter turn and subtracting
			// the original gives how far the center moves, so the corners can be laid out around
			// the center and then shifted. With the pivot at the center, c and the offset are
			// zero.
			c = r.Center - PFcc();
			offset = c.Perpendicular(true) - c;
			px = r.Center.X;
			py = r.Center.Y;
			// Width and height swap roles. For a rectangle at (0,0) of size 4x2 (center (2,1))
			// with the pivot at its center, the origin lands at (3,-1), the x-corner at (3,3), the
			// y-corner at (1,-1) and the opposite corner at (1,3).
			SetOrigin(new global::Quaratia.Geometry.Vector2D(px + halfHeight, py - halfWidth) + offset);
			SetXCorner(new global::Quaratia.Geometry.Vector2D(px + halfHeight, py + halfWidth) + offset);
			SetYCorner(new global::Quaratia.Geometry.Vector2D(px - halfHeight, py - halfWidth) + offset);
			SetOppositeCorner(new global::Quaratia.Geometry.Vector2D(px - halfHeight, py + halfWidth) + offset);
		}

		private void SetCornersHalfTurn() {
			SetSine(0);
			SetCosine(-1);
			global::Geometry.Rect ba = UA8i();
			// A half turn about the pivot maps each point p to 2*pivot - p. Taking the diagonally
			// opposite corner and adding 2*(pivot - center) gives the same result without a
			// matrix.
			global::Quaratia.Geometry.Vector2D translation = (PFcc() - ba.Center) * 2;

			// Each corner takes its diagonal partner, so the origin field still holds the image of
			// the original origin corner.
			SetOrigin(ba.WFNp() + translation);
			SetXCorner(ba.SFN2() + translation);
			SetYCorner(ba.lFNJ() + translation);
			SetOppositeCorner(ba.rFN8() + translation);
		}

		private void SetCornersThreeQuarterTurn() {
			global::Quaratia.Geometry.Vector2D offset, c;
			double px, py;
			double halfWidth, halfHeight;
			global::Geometry.Rect r;

			SetSine(-1);
			SetCosine(0);
			halfWidth = Width / 2;
			halfHeight = Height / 2;
			r = UA8i();
			c = r.Center - PFcc();
			// Mirrors SetCornersQuarterTurn with the other perpendicular direction and the
			// opposite corner layout, giving the three-quarter turn.
			offset = c.Perpendicular(false) - c;
			px = r.Center.X;
			py = r.Center.Y;
			SetOrigin(new global::Quaratia.Geometry.Vector2D(px - halfHeight, py + halfWidth) + offset);
			SetXCorner(new global::Quaratia.Geometry.Vector2D(px - halfHeight, py - halfWidth) + offset);
			SetYCorner(new global::Quaratia.Geometry.Vector2D(px + halfHeight, py + halfWidth) + offset);
			SetOppositeCorner(new global::Quaratia.Geometry.Vector2D(px + halfHeight, py - halfWidth) + offset);
		}

		#endregion

		#region Constructors

		/// Constructs a transform that rotates the rectangle about its center by the rotation in degrees.
		public EA4P(global::Geometry.Rect rect, double rotation)
			: this(rect, Math.Cos(global::Utilities.Numerics.NumericExtensions.ToRadians(rotation)), Math.Sin(global::Utilities.Numerics.NumericExtensions.ToRadians(rotation))) {
		}

		/// Constructs a transform that rotates the rectangle about its center by the angle given by its cosine and sine.
		public EA4P(global::Geometry.Rect rect, double cos, double sin)
			: this(rect, cos, sin, rect.Center) {
		}

		/// Constructs a transform that rotates the rectangle about the pivot by the angle given by its cosine and sine.
		public EA4P(global::Geometry.Rect rect, double cos, double sin, global::Quaratia.Geometry.Vector2D pivot) {
			dLvA.DLvO.MTTr();

			// Resets the cached VFcL matrix so it is rebuilt from the new corners on its first
			// use.
			matrix = global::Geometry.Matrix.qVKz;

			// The rectangle and pivot must be stored before the corner routines run, because those
			// routines read UA8i, Width, Height and PFcc.
			SetRect(rect);
			SetPivot(pivot);
			// A cosine within 1e-05 of zero is taken as exactly 90 or 270 degrees. When both
			// cosine and sine are near zero this branch runs first and picks 270, because sin is
			// not positive.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(cos, 1e-05)) {
				if (sin > 0) {
					SetCornersQuarterTurn();
					Rotation = 90;
					return;
				}
				SetCornersThreeQuarterTurn();
				Rotation = 270;
				return;
			}
			if (global::Utilities.Numerics.NumericExtensions.IsZero(sin, 1e-05)) {
					if(cos>0) {
						SetCornersUnrotated();
						Rotation = 0;
						return;
					}
					SetCornersHalfTurn();
					Rotation = 180;
					return;
			}

			// For other angles the pair need not be unit length. For cos=3, sin=4: d=25, m=5,
			// giving 0.6 and 0.8 and a Rotation of atan2(0.8, 0.6) ≈ 53.13 degrees. A pair whose
			// squared length is near zero falls back to no rotation.
			double d = cos * cos + sin * sin;
			if (global::Utilities.Numerics.NumericExtensions.IsZero(d, 1e-05)) {
				cos = 1;
				sin = 0;
			} else if (!global::Utilities.Numerics.NumericExtensions.IsOne(d, 1e-05)) {
				double m = Math.Sqrt(d);
				cos /= m;
				sin /= m;
            }

			SetSine(sin);
			SetCosine(cos);
			Rotation = (global::Utilities.Numerics.NumericExtensions.ToDegrees(Math.Atan2(sin, cos)));

			global::Geometry.Matrix zup;
			zup = global::Quaratia.Geometry.Vector2D.CreateRotation(pivot, DFcU(), jFcO());

			SetOrigin(zup * UA8i().rFN8());
			SetXCorner(zup * UA8i().lFNJ());
			SetYCorner(zup * UA8i().SFN2());
			SetOppositeCorner(zup * UA8i().WFNp());
		}

		/// Copies another transform.
		private EA4P(EA4P a) {
			// Copies the rectangle, pivot, rotation, sine, cosine and corners as stored, with no
			// recomputation. The inverse-matrix cache fields are left at their defaults.
			dLvA.DLvO.MTTr();
			matrix = global::Geometry.Matrix.qVKz;
			SetRect(a.UA8i());
			Rotation = a.Rotation;
			SetPivot(a.PFcc());
			SetSine(a.DFcU());
			SetCosine(a.jFcO());
			SetOrigin(a.rFN8());
			SetXCorner(a.lFNJ());
			SetYCorner(a.SFN2());
			SetOppositeCorner(a.WFNp());
		}

		/// Returns the rectangle itself when the rotation is zero, otherwise a transform of it with that rotation.
		public static NA5v.GA5f JA8x(global::Geometry.Rect box, double rotation) {
			// The rectangle is returned as is, not wrapped, when the rotation is within 1e-05 of
			// zero.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(rotation, 1e-05))
				return box;
			return new EA4P(box, rotation);
		}

		#endregion Constructors
		/// Returns a transform of the rectangle around point @code[a] that is oriented along the difference of @code[a] and @code[b].
		public static EA4P QA8r(global::Quaratia.Geometry.Vector2D a, global::Quaratia.Geometry.Vector2D b, double c) {
			global::Quaratia.Geometry.Vector2D t;
			// The rectangle is centered on a, twice |a-b| wide and 2c high, and turned by the
			// direction of a-b. For a=(0,0), b=(-3,-4): t=(3,4), offset 5, rect (-5,-c,10,2c),
			// about 53.13 degrees. If a equals b, t is zero and the constructor picks 270 degrees.
			t = a - b;
			double offset;
			offset = t.Length();
			EA4P ret;
			ret = new EA4P(new global::Geometry.Rect(
				a.X - offset, a.Y - c, offset * 2, c * 2), t.X, t.Y);
			return ret;
		}

		#region Set Bounding Box

		private void Reset(global::Geometry.Rect rect, global::Quaratia.Geometry.Vector2D pivot, double rotation) {
			SetRect(rect);
			Rotation = rotation;
			// A NaN pivot means the rectangle's own center is used.
			if (pivot.IsNaN) {
				SetPivot(rect.Center);
			} else {
				SetPivot(pivot);
			}

			UpdateCorners();
		}

		#endregion

		#region Containment

		/// Returns whether the point @code[p] is contained within the unrotated bounding box.
		public bool Contains(global::Quaratia.Geometry.Vector2D a) {
			global::Geometry.Rect r;
			r = UA8i();
			global::Quaratia.Geometry.Vector2D point;
			if (global::Utilities.Numerics.NumericExtensions.IsZero(Rotation, 1e-05)) {
				return r.Contains(a);
			}
			// The point is mapped with the pivot and the negated rotation before being tested
			// against the unrotated rectangle, so the rotated corners are never used.
			point = eAZd.PAZt.FASn(a, PFcc(), -Rotation);
			return r.Contains(point);
		}

		/// Returns whether the rectilinear bounding box passed is a subset of the domain rectangle.
		public bool HFcI(global::Geometry.Rect a) {
			// When the rotation is near zero, the unrotated rectangle's own HFcI decides.
			// Otherwise two NAZu checks are made, first with this transform and then with the
			// rectangle as the first argument.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(Rotation, 1e-05)) {
				return UA8i().HFcI(a);
			}
			if (eAZd.PAZt.NAZu(this, a)) {
				return false;
			}
			return !eAZd.PAZt.NAZu(a, this);
		}

		/// Returns whether every rectilinear bounding box passed is a subset of the domain rectangle.
		public bool mA8N(IEnumerable<global::Geometry.Rect> a) => eVaz.mVap.AV7e<global::Geometry.Rect>(a, HFcI);

		#endregion

		#region Rig

		
		public NA5v.GA5f RFcy(global::Geometry.Size2D a, Quaratia.Platform.Position b) => QA8V(a, b, default);

		
		public static EA4P xA8c(
			global::Quaratia.Geometry.Vector2D start, global::Quaratia.Geometry.Vector2D end,
			double thickness, int mode, double startExtension = 0d, double endExtension = 0d,
			bool vertical = false)
		{
			global::Quaratia.Geometry.Vector2D difference;
			// With extensions at 0 and not vertical, start (0,0), end (4,0) and thickness 8 give
			// length 4, middle (2,0), corner (0,-1) because 8/(4*2)=1, and rect (0,-1,4,2). The
			// cos 4, sin 0 pair then leaves it unrotated.
			difference = end - start;
			double lengthSquared;
			lengthSquared = difference.LengthSquared();
			global::Geometry.Rect movedbounding;
			// A near-zero segment yields an empty rectangle at start, and the later constructor
			// call sees cos and sin both zero.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(lengthSquared, 1e-05)) {
				movedbounding = new global::Geometry.Rect(start, global::Geometry.Size2D.Zero);
			} else {
				global::Quaratia.Geometry.Vector2D middle;
				middle = (start + end) * 0.5;
				double length;
				length = Math.Sqrt(lengthSquared);
				if (vertical) {
					global::Quaratia.Geometry.Vector2D shift;
					shift = difference.Perpendicular(difference.X < 0) * ((startExtension + endExtension) / (lengthSquared * 2));
					global::Quaratia.Geometry.Vector2D corner;
					// The vertical variant puts the long side along y. The same points give corner
					// (1,-2) and a 2x4 rectangle, and passing (dy, -dx) = (0,-4) selects the
					// 270-degree layout.
					corner = new global::Quaratia.Geometry.Vector2D(middle.X - thickness / (length * 2), middle.Y - length / 2);
					movedbounding = new global::Geometry.Rect(corner + shift, thickness / length, length);
				} else {
					global::Quaratia.Geometry.Vector2D shift;
					shift = difference.Perpendicular(difference.Y < 0) * ((startExtension + endExtension) / (lengthSquared * 2));
					global::Quaratia.Geometry.Vector2D corner;
					corner = new global::Quaratia.Geometry.Vector2D(middle.X - length / 2, middle.Y - thickness / (length * 2));
					movedbounding = new global::Geometry.Rect(corner + shift, length, thickness / length);
				}
			}
			// Modes 1 and 2 pass false or true to WA5K. Any other mode keeps the rectangle
			// unchanged.
			if (mode == 1) {
				movedbounding = movedbounding.WA5K(false);
			} else if (mode == 2) {
				movedbounding = movedbounding.WA5K(true);
			}
			if (vertical)
				return new EA4P(movedbounding, difference.Y,
					-difference.X);
			return new EA4P(movedbounding, difference.X,
				difference.Y);
		}

		/// Returns a copy whose rectangle is grown by @code[a] and clamped by @code[c], keeping the point at position @code[b] in place.
		public EA4P QA8V(global::Geometry.Size2D a, Quaratia.Platform.Position b, global::Geometry.Size2D c = default) {
			EA4P transform;

			transform = new EA4P(this);
			// The grown and clamped rectangle gets a pivot with the same offset from its center as
			// this transform's pivot has from its own center. This keeps the rotation about the
			// equivalent point.
			global::Geometry.Rect r = UA8i() + a;
			global::Geometry.Rect r1 = r.rA5S(c);
			transform.SetRect(r1);
			transform.SetPivot(r1.Center + PFcc() - Center);

			transform.UpdateCorners();
			// After the corners are recomputed, the copy is shifted so the point at position b
			// matches this transform's point there. With b=TopLeft, for example, the origin corner
			// stays fixed.
			transform.Translate(this[b] - transform[b]);
			return transform;
		}

		private void Translate(global::Quaratia.Geometry.Vector2D a) {
			// The rectangle, the four corners and the pivot all move by the same vector, so the
			// corners stay consistent with rectangle, pivot and rotation without recomputation.
			SetRect(UA8i() + a);
			SetOrigin(rFN8() + a);
			SetXCorner(lFNJ() + a);
			SetOppositeCorner(WFNp() + a);
			SetYCorner(SFN2() + a);
			SetPivot(PFcc() + a);
		}

		
		public static EA4P op_Addition(object a, global::Quaratia.Geometry.Vector2D b) {
			// a must be an EA4P. The cast throws for any other type, and this transform itself is
			// never changed.
			EA4P copy = new EA4P((EA4P)a);
			copy.Translate(b);
			return copy;
		}

		public NA5v.GA5f HLRc(global::Quaratia.Geometry.Vector2D b) => op_Addition(this, b);

		/// <summary>
		/// Translates a copy by the negated Location of the unrotated rectangle.
		/// </summary>
		public NA5v.GA5f tFcs() => HLRc(-Location);

		
		public global::Geometry.Rect BoundingRect {
			get {
				double[] resultX, resultY;
				double minY, minX;
				// Otherwise the box spans the extremes that gVCS and rVCP return over the four
				// rotated corners' x and y coordinates.
				if (global::Utilities.Numerics.NumericExtensions.IsOne(Rotation, 1e-05)) {
					return UA8i();
				}
				resultX = new double[] {
					rFN8().X,
					lFNJ().X,
					SFN2().X,
					WFNp().X
				};
				resultY = new double[] {
					rFN8().Y,
					lFNJ().Y,
					SFN2().Y,
					WFNp().Y
				};
				minX = eVaz.mVap.gVCS(resultX);
				minY = eVaz.mVap.gVCS(resultY);
				return new global::Geometry.Rect(
						minX,
						minY,
						eVaz.mVap.rVCP(resultX) - minX,
						eVaz.mVap.rVCP(resultY) - minY);
			}
		}

		
		/// <summary>
		/// A null left side is equal only to null. Otherwise both sides are cast to EA4P, and cA8y
		/// returns false for a null right side.
		/// </summary>
		public static bool op_Equality(object a, object b) => a == null ? b == null : ((EA4P)a).cA8y((EA4P)b);

		
		public static bool op_Inequality(object a, object b) => !op_Equality(a, b);

		/// <summary>
		/// Uses as, so any object that is not an EA4P compares unequal instead of throwing.
		/// </summary>
		public override bool Equals(object a) => cA8y(a as EA4P);

		protected bool cA8y(EA4P a)
		{
			if ((object)a == null)
				return false;
			if (flag != a.flag)
				return false;
			// The pivot and rectangle must match exactly, but Rotation only within 1e-05. The
			// corners are derived from these values, so they are not compared.
			if (PFcc() != a.PFcc())
				return false;
			if (!global::Utilities.Numerics.NumericExtensions.IsNear(Rotation, a.Rotation, 1e-05))
				return false;
			return UA8i() == a.UA8i();
		}

		public override int GetHashCode() {
			return UA8i().GetHashCode() * 397 ^ Rotation.GetHashCode();
		}

		/// <summary>
		/// Joins rectangle, rotation and pivot, separated by a string from lLQ0.ELQe.ULf1.
		/// </summary>
		public override string ToString() => UA8i().ToString() + lLQ0.ELQe.ULf1(13082) + Rotation + lLQ0.ELQe.ULf1(13082) + PFcc() ;

		public void FlipHorizontal() {
			// Mirrors by starting the rectangle at its right edge with a negative width. The pivot
			// is reset to the current center and the rotation is kept.
			Reset(new global::Geometry.Rect(UA8i().Right, UA8i().Top, -Width, Height), Center, Rotation
				);
		}

		/// <summary>
		/// Adds to the stored degrees and re-pivots about the current rotated center, discarding
		/// any earlier pivot.
		/// </summary>
		public void Rotate(double angle) => Reset(UA8i(), Center, Rotation + angle);

		/// <summary>
		/// Mutates this instance and returns it, rotating only when a is not within 1e-05 of zero.
		/// </summary>
		public EA4P KFcM(double a = 0) {
			if (!global::Utilities.Numerics.NumericExtensions.IsZero(a, 1e-05))
				Rotate(a);
			return this;
		}

		public static void EA81(object a, object b, out global::Quaratia.Geometry.Vector2D t, out global::Quaratia.Geometry.Vector2D s) {
			global::Quaratia.Geometry.Vector2D offset;
			// t and s are how far b's origin and opposite corners lie from a's, mapped through a's
			// tFc1 (its xFcq matrix) into a's edge coordinates.
			offset = ((NA5v.GA5f)b).rFN8() - ((NA5v.GA5f)a).rFN8();

			global::Quaratia.Geometry.Vector2D point;
			point = ((NA5v.GA5f)b).WFNp() - ((NA5v.GA5f)a).WFNp();

			t = ((NA5v.GA5f)a).tFc1(offset);
			s = ((NA5v.GA5f)a).tFc1(point);
		}

		#region Matrix
		public global::Quaratia.Geometry.Vector2D tFc1(global::Quaratia.Geometry.Vector2D a) => xFcq() * a;

		public static global::Quaratia.Geometry.Vector2D uA8U(
			global::Quaratia.Geometry.Vector2D point,
			global::Quaratia.Geometry.Vector2D basisX0,
			global::Quaratia.Geometry.Vector2D basisY0,
			global::Quaratia.Geometry.Vector2D origin) {
			// A zero x edge leaves only the y edge, so the result is the segment parameter along
			// it, with 0.5 for x. The next branch handles a zero y edge the same way with the axes
			// swapped.
			if (basisX0 == global::Quaratia.Geometry.Vector2D.Zero) {
				global::Geometry.Lines.Segment segment = new global::Geometry.Lines.Segment(origin, origin + basisY0);
				segment.Point = point;
				return new global::Quaratia.Geometry.Vector2D(0.5, segment.GetParameter());
			}
			if (basisY0 == global::Quaratia.Geometry.Vector2D.Zero) {
				global::Geometry.Lines.Segment segment = new global::Geometry.Lines.Segment(origin, origin + basisX0);
				segment.Point = point;
				return new global::Quaratia.Geometry.Vector2D(segment.GetParameter(), 0.5);
			}
			global::Geometry.Matrix basis;
			basis = default(global::Geometry.Matrix);
			// Columns are the two edge vectors, in the same entry order CreateBasisMatrix uses.
			basis.lVKv(basisX0.X);
			basis.jVKZ(basisX0.Y);
			basis.OVK0(basisY0.X);
			basis.XVKK(basisY0.Y);
			return basis.bVKh() * (point - origin);
		}

		private global::Geometry.Rect inverseRect;
		private double inverseRotation;
		private global::Geometry.Matrix inverseMatrix;

		
		public global::Geometry.Matrix xFcq() {
			// Rebuilt when the rectangle changes, when the rotation differs by more than 1e-05, or
			// when JVKE reports true for the cached value. The pivot is not part of the key.
			if (UA8i() != inverseRect || !global::Utilities.Numerics.NumericExtensions.IsNear(Rotation, inverseRotation, 1e-05) || inverseMatrix.JVKE()) {
				inverseRect = UA8i();
				inverseRotation = Rotation;
				inverseMatrix = CreateBasisMatrix().bVKh();
			}
			return inverseMatrix;
		}

		private global::Geometry.Matrix CreateBasisMatrix() {
			global::Quaratia.Geometry.Vector2D x, y;
			// The edge vectors from the origin corner to the x-corner and y-corner form the matrix
			// columns, so the unit square maps onto the rotated rectangle.
			x = lFNJ() - rFN8();
			y = SFN2() - rFN8();
			global::Geometry.Matrix order3;
			order3 = default(global::Geometry.Matrix);
			order3.lVKv(x.X);
			order3.OVK0(y.X);
			order3.jVKZ(x.Y);
			order3.XVKK(y.Y);
			return order3;
		}

		private global::Geometry.Matrix matrix;

		
		public global::Geometry.Matrix VFcL() {
			if (matrix.JVKE()) {
				matrix = CreateBasisMatrix();
				// Adds the origin corner as the translation on top of the edge basis.
				matrix.vVKk(rFN8().X);
				matrix.HVKC(rFN8().Y);
			}
			return matrix;
		}

		#endregion

		
		/// <summary>
		/// Plus and oFc9 build a new transform from the adjusted rectangle with the same cosine,
		/// sine and pivot. The pivot is not recentred on the new rectangle.
		/// </summary>
		public NA5v.GA5f Plus(double delta) => new EA4P(mFcV() + delta, jFcO(), DFcU(), PFcc());

		
		public NA5v.GA5f oFc9(double a) => new EA4P(mFcV() - a, jFcO(), DFcU(), PFcc());

		
		public static bool yA8A(double a) => global::Utilities.Numerics.NumericExtensions.Is90Degrees(a) || global::Utilities.Numerics.NumericExtensions.Is180Degrees(a) || global::Utilities.Numerics.NumericExtensions.Is0Degrees(a) || global::Utilities.Numerics.NumericExtensions.Is270Degrees(a);

		
		public bool YFcA() => yA8A(Rotation);
		
		/// <summary>
		/// a offsets the start from the origin corner, and b offsets the end from the opposite
		/// corner, both in edge units. Both ends are then turned back by the negated sine about
		/// their midpoint, so the returned rectangle is axis-aligned. With a and b zero and the
		/// pivot at the center, this gives back the unrotated rectangle.
		/// </summary>
		public global::Geometry.Rect VFcF(global::Quaratia.Geometry.Vector2D a, global::Quaratia.Geometry.Vector2D b) {
			global::Quaratia.Geometry.Vector2D x0x, floor, ceiling;
			x0x = lFNJ() - rFN8();
			global::Quaratia.Geometry.Vector2D y0y;
			y0y = SFN2() - rFN8();
			floor = rFN8() + x0x * a.X + y0y * a.Y;
			ceiling = WFNp() + x0x * b.X + y0y * b.Y;

			global::Geometry.Matrix ceiltex;
			ceiltex = global::Quaratia.Geometry.Vector2D.CreateRotation((floor + ceiling) * 0.5, -DFcU(), jFcO());
			global::Quaratia.Geometry.Vector2D ceilpt;
			ceilpt = ceiltex * floor;
			global::Quaratia.Geometry.Vector2D cpfiber;
			cpfiber = ceiltex * ceiling;

			return new global::Geometry.Rect(
				ceilpt, cpfiber.X - ceilpt.X, cpfiber.Y - ceilpt.Y);
		}

		public static global::Geometry.Rect XA8M(
			global::Geometry.Rect sketch,
			global::Geometry.Rect bounds,
			double rotation
			) {
			EA4P sketchTransform, boundsTransform;
			// Both rectangles are rotated by the same angle, each about its own center.
			sketchTransform = new EA4P(sketch, rotation);
			boundsTransform = new EA4P(bounds, rotation);
			global::Quaratia.Geometry.Vector2D t, s;
			EA81(sketchTransform, boundsTransform, out t, out s);
			double e, f;
			// e and f never exceed 0, and ex and fy never fall below 0, so VFcF can only push the
			// sketch's start back and its end forward. If bounds equals sketch, t and s are zero
			// and all four are zero, returning the sketch.
			e = Math.Min(Math.Min(0, t.X), 1 + s.X);
			double ex = Math.Max(Math.Max(0, t.X - 1), s.X);
			f = Math.Min(Math.Min(0, t.Y), 1 + s.Y);
			double fy = Math.Max(Math.Max(0, t.Y - 1), s.Y);
			return sketchTransform.VFcF(new global::Quaratia.Geometry.Vector2D(e, f), new global::Quaratia.Geometry.Vector2D(ex, fy));
		}
		#endregion
	} // class EA4P

} // namespace FA45
