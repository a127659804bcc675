/*
 * Models a rectangle turned by Rotation degrees about a pivot point, keeping the unrotated rect
 * together with its four turned corners and the sine and cosine of the turn. Construction and
 * every change of size or angle recompute the corners, using exact offsets for quarter turns and a
 * rotation matrix about the pivot otherwise, while Offset shifts corners, rect and pivot together.
 * The indexer, edge points, hit tests and bounding box read the stored corners, but Location,
 * Size, Width and Height read the unrotated rect. Two cached matrices built from the corner edges
 * map between world space and the shape's unit frame, which QWyL, LChv and TWTh use to measure and
 * merge shapes.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using exQj;
using gxqi;
using hxAP;
using nxqb;
using pUt = global::Geometry.AffineTransform;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using wxDc;
using YgM;
using Shared.Numerics;
using CE = exQj.dxQC;

namespace SxqS
{
	public partial class SxqM : IPointQuad
	{
		/// <summary>
		/// Shared instance marked empty; the static constructor is the only place that sets isEmpty
		/// to true.
		/// </summary>
		public static readonly SxqM HWTO;

		/// <summary>
		/// Compared by PWyj but not copied by the copy constructor, so copies start with false.
		/// </summary>
		private bool isEmpty;

		/// <summary>
		/// The four corners below are derived state, recomputed from rect, pivot and rotation and
		/// not part of equality.
		/// </summary>
		private vxqL topLeft;

		private vxqL topRight;

		private vxqL bottomLeft;

		private vxqL bottomRight;

		private vxqL pivot;

		/// <summary>
		/// Sine and cosine of Rotation, set exactly to 0, 1 or -1 for quarter turns.
		/// </summary>
		private double sine;

		private double cosine;

		/// <summary>
		/// The unrotated rectangle; the corners are this rect turned about pivot.
		/// </summary>
		private Qxqy rect;

		private double rotation;

		/// <summary>
		/// Key for cachedInverse: aChg rebuilds the inverse when the rect or rotation no longer
		/// match these.
		/// </summary>
		private Qxqy cachedRect;

		private double cachedRotation;

		private pUt cachedInverse;

		/// <summary>
		/// Frame returned by RChr; reset to pUt.Undefined whenever the corners are recomputed so
		/// RChr rebuilds it.
		/// </summary>
		private pUt transform = pUt.Undefined;

		public static SxqM SWTM()
		{
			return new SxqM(Qxqy.rWyH, 0.0);
		}

		/// <summary>
		/// Combined flags pick a corner, single flags an edge point built from that edge's two
		/// corners; any other combination yields vxqL.NaN.
		/// </summary>
		public vxqL this[Position position]
		{
			get
			{
				switch (position)
				{
				case Position.Left:
					return eChK();
				case Position.Top:
					return hCho();
				case Position.Right:
					return yChj();
				case Position.Bottom:
					return kChp();
				case Position.Top | Position.Left:
					return wChI();
				case Position.Top | Position.Right:
					return dCh9();
				case Position.Bottom | Position.Left:
					return LChf();
				case Position.Bottom | Position.Right:
					return QChL();
				case Position.Center:
					return Center;
				default:
					return vxqL.NaN;
				}
			}
		}

		public bool XWy5()
		{
			return isEmpty;
		}

		public vxqL wChI()
		{
			return topLeft;
		}

		private void SetTopLeft(vxqL value)
		{
			topLeft = value;
		}

		public vxqL dCh9()
		{
			return topRight;
		}

		private void SetTopRight(vxqL value)
		{
			topRight = value;
		}

		public vxqL LChf()
		{
			return bottomLeft;
		}

		private void SetBottomLeft(vxqL value)
		{
			bottomLeft = value;
		}

		public vxqL QChL()
		{
			return bottomRight;
		}

		private void SetBottomRight(vxqL value)
		{
			bottomRight = value;
		}

		public vxqL hCho()
		{
			return CE.hmr4(wChI(), dCh9(), 0.5);
		}

		public vxqL kChp()
		{
			return CE.hmr4(LChf(), QChL(), 0.5);
		}

		public vxqL eChK()
		{
			return CE.hmr4(wChI(), LChf(), 0.5);
		}

		public vxqL yChj()
		{
			return CE.hmr4(dCh9(), QChL(), 0.5);
		}

		public vxqL pChV()
		{
			return pivot;
		}

		private void SetPivot(vxqL value)
		{
			pivot = value;
		}

		/// <summary>
		/// These four read the unrotated rect, so on a turned shape Location need not equal any
		/// corner.
		/// </summary>
		public vxqL Location => pWTJ().Location;

		public UxuM Size => pWTJ().Size;

		public double Width => pWTJ().Width;

		public double Height => pWTJ().Height;

		public vxqL Center => CE.hmr4(wChI(), QChL(), 0.5);

		public double kChT()
		{
			return sine;
		}

		private void SetSine(double value)
		{
			sine = value;
		}

		public double aChq()
		{
			return cosine;
		}

		private void SetCosine(double value)
		{
			cosine = value;
		}

		public Qxqy pWTJ()
		{
			return rect;
		}

		private void SetRect(Qxqy value)
		{
			rect = value;
		}

		public Qxqy RCh7()
		{
			return pWTJ();
		}

		public double Rotation
		{
			get
			{
				return rotation;
			}
			private set
			{
				rotation = value;
			}
		}

		/// <summary>
		/// Quarter turns avoid Sin and Cos so the corners stay exact; other angles rotate each rect
		/// corner about the pivot.
		/// </summary>
		private void UpdateCorners()
		{
			if (NumberExtensions.IsAngle0(Rotation))
			{
				ApplyRotation0();
			}
			else if (NumberExtensions.IsAngle90(Rotation))
			{
				ApplyRotation90();
			}
			else if (NumberExtensions.IsAngle180(Rotation))
			{
				ApplyRotation180();
			}
			else if (NumberExtensions.IsAngle270(Rotation))
			{
				ApplyRotation270();
			}
			else
			{
				vxqL pivotPoint = pChV();
				double radians = NumberExtensions.ToRadians(Rotation);
				SetSine(System.Math.Sin(radians));
				SetCosine(System.Math.Cos(radians));
				pUt matrix = vxqL.CreateRotation(pivotPoint, kChT(), aChq());
				SetTopLeft(matrix * pWTJ().wChI());
				SetTopRight(matrix * pWTJ().dCh9());
				SetBottomLeft(matrix * pWTJ().LChf());
				SetBottomRight(matrix * pWTJ().QChL());
			}
			transform = pUt.Undefined;
		}

		private void ApplyRotation0()
		{
			SetTopLeft(pWTJ().wChI());
			SetTopRight(pWTJ().dCh9());
			SetBottomLeft(pWTJ().LChf());
			SetBottomRight(pWTJ().QChL());
			SetSine(0.0);
			SetCosine(1.0);
		}

		private void ApplyRotation90()
		{
			SetSine(1.0);
			SetCosine(0.0);
			double halfWidth = Width / 2.0;
			double halfHeight = Height / 2.0;
			// The rect is first turned about its own centre, then offset moves that centre to
			// where turning it about the pivot puts it. With rect (0,0,4,2) and pivot at its
			// centre (2,1), offset is zero and top-left becomes (3,-1).
			vxqL toCenter = pWTJ().Center - pChV();
			vxqL offset = toCenter.Perpendicular(true) - toCenter;
			double x = pWTJ().Center.X;
			double y = pWTJ().Center.Y;
			SetTopLeft(new vxqL(x + halfHeight, y - halfWidth) + offset);
			SetTopRight(new vxqL(x + halfHeight, y + halfWidth) + offset);
			SetBottomLeft(new vxqL(x - halfHeight, y - halfWidth) + offset);
			SetBottomRight(new vxqL(x - halfHeight, y + halfWidth) + offset);
		}

		private void ApplyRotation180()
		{
			SetSine(0.0);
			SetCosine(-1.0);
			vxqL pivotPoint = pChV();
			vxqL center = pWTJ().Center;
			// Turning by 180 swaps diagonal corners about the rect centre and shifts them by twice
			// the pivot-to-centre vector; with rect (0,0,4,2) and pivot (0,0), offset is (-4,-2)
			// and top-left becomes (4,2)+(-4,-2) = (0,0).
			vxqL offset = (pivotPoint - center) * 2.0;
			SetTopLeft(pWTJ().QChL() + offset);
			SetTopRight(pWTJ().LChf() + offset);
			SetBottomLeft(pWTJ().dCh9() + offset);
			SetBottomRight(pWTJ().wChI() + offset);
		}

		private void ApplyRotation270()
		{
			SetSine(-1.0);
			SetCosine(0.0);
			double halfWidth = Width / 2.0;
			double halfHeight = Height / 2.0;
			vxqL toCenter = pWTJ().Center - pChV();
			// Mirror of ApplyRotation90, using the other perpendicular and the opposite corner
			// signs.
			vxqL offset = toCenter.Perpendicular(false) - toCenter;
			double x = pWTJ().Center.X;
			double y = pWTJ().Center.Y;
			SetTopLeft(new vxqL(x - halfHeight, y + halfWidth) + offset);
			SetTopRight(new vxqL(x - halfHeight, y - halfWidth) + offset);
			SetBottomLeft(new vxqL(x + halfHeight, y + halfWidth) + offset);
			SetBottomRight(new vxqL(x + halfHeight, y - halfWidth) + offset);
		}

		public SxqM(Qxqy rect, vxqL pivotPoint, double rotation = 0.0)
		{
			Initialize(rect, pivotPoint, rotation);
		}

		/// <summary>
		/// Derives the angle from a cosine and sine pair; the pivot is used as given, with no NaN
		/// fallback.
		/// </summary>
		public SxqM(Qxqy rect, double cosine, double sine, vxqL pivotPoint)
		{
			SetRect(rect);
			SetPivot(pivotPoint);
			// A component within 1E-05 of zero picks a quarter turn from the sign of the other, so
			// (0, 0.5) gives 90 and (-2, 0) gives 180.
			if (NumberExtensions.IsZero(cosine, 1E-05))
			{
				if (sine > 0.0)
				{
					ApplyRotation90();
					Rotation = 90.0;
				}
				else
				{
					ApplyRotation270();
					Rotation = 270.0;
				}
				return;
			}
			if (NumberExtensions.IsZero(sine, 1E-05))
			{
				if (cosine > 0.0)
				{
					ApplyRotation0();
					Rotation = 0.0;
				}
				else
				{
					ApplyRotation180();
					Rotation = 180.0;
				}
				return;
			}
			// A nearly zero vector falls back to no rotation; otherwise the pair is normalized, so
			// (3,4) becomes (0.6,0.8) and Rotation is atan2 of those, about 53.13.
			double lengthSquared = cosine * cosine + sine * sine;
			if (NumberExtensions.IsZero(lengthSquared, 1E-05))
			{
				cosine = 1.0;
				sine = 0.0;
			}
			else if (!NumberExtensions.IsOne(lengthSquared, 1E-05))
			{
				double length = System.Math.Sqrt(lengthSquared);
				cosine /= length;
				sine /= length;
			}
			SetSine(sine);
			SetCosine(cosine);
			Rotation = NumberExtensions.ToDegrees(System.Math.Atan2(sine, cosine));
			pUt matrix = vxqL.CreateRotation(pivotPoint, kChT(), aChq());
			SetTopLeft(matrix * pWTJ().wChI());
			SetTopRight(matrix * pWTJ().dCh9());
			SetBottomLeft(matrix * pWTJ().LChf());
			SetBottomRight(matrix * pWTJ().QChL());
		}

		/// <summary>
		/// Copies geometry only; the cached matrices start unset and isEmpty stays false.
		/// </summary>
		private SxqM(SxqM copy)
		{
			SetRect(copy.pWTJ());
			Rotation = copy.Rotation;
			SetPivot(copy.pChV());
			SetSine(copy.kChT());
			SetCosine(copy.aChq());
			SetTopLeft(copy.wChI());
			SetTopRight(copy.dCh9());
			SetBottomLeft(copy.LChf());
			SetBottomRight(copy.QChL());
		}

		public static IPointQuad YWyU(Qxqy rect, double rotation)
		{
			IPointQuad result;
			// A rotation close to zero returns a plain rect converted to IPointQuad rather than a
			// rotated shape.
			if (NumberExtensions.IsZero(rotation, 1E-05))
			{
				result = (IPointQuad)rect;
			}
			else
			{
				result = new SxqM(rect, rotation);
			}
			return result;
		}

		public static SxqM wWyY(vxqL center, vxqL target, double halfHeight)
		{
			// The rect is centred on center, twice the center-to-target distance wide and twice
			// halfHeight tall; center (5,5) and target (2,1) give length 5 and a rect from x 0 to
			// 10.
			vxqL direction = center - target;
			double length = direction.Length();
			return new SxqM(new Qxqy(center.X - length, center.Y - halfHeight, length * 2.0, halfHeight * 2.0), direction.X, direction.Y);
		}

		private void Initialize(Qxqy value, vxqL pivotPoint, double angle)
		{
			SetRect(value);
			Rotation = angle;
			// A pivot flagged by IsNaN falls back to the rect's centre.
			SetPivot(pivotPoint.IsNaN() ? value.Center : pivotPoint);
			UpdateCorners();
		}

		public bool Contains(vxqL point)
		{
			// With a non-zero rotation the point is passed through CE.CmrH with the pivot and the
			// negated angle, then tested against the unrotated rect.
			vxqL local = (!NumberExtensions.IsZero(Rotation, 1E-05)) ? CE.CmrH(point, pChV(), -Rotation) : point;
			return pWTJ().Contains(local);
		}

		public bool MChw(Qxqy other)
		{
			if (NumberExtensions.IsZero(Rotation, 1E-05))
			{
				return pWTJ().MChw(other);
			}
			return !CE.am6n(this, other) && !CE.am6n(other, this);
		}

		public bool fWyr(IEnumerable<Qxqy> rects)
		{
			return zgc.WTqi<Qxqy>(rects, new igb<Qxqy, bool>((Qxqy item) => MChw(item)));
		}

		public IPointQuad gChX(UxuM delta, Position anchor)
		{
			return JWyX(delta, anchor);
		}

		/// <summary>
		/// Builds a strip along the segment from start to end. For start (0,0), end (10,0), size 20
		/// and vertical false: length 10, middle (5,0), thickness 20/10 = 2, so the rect is
		/// (0,-1,10,2).
		/// </summary>
		public static SxqM MWyp(vxqL start, vxqL end, double size, int flip, double startOffset = 0.0, double endOffset = 0.0, bool vertical = false)
		{
			vxqL direction = end - start;
			double lengthSquared = direction.LengthSquared();
			Qxqy rect;
			// For near-coincident endpoints the rect is placed at start with UxuM.Zero as its
			// size.
			if (NumberExtensions.IsZero(lengthSquared, 1E-05))
			{
				rect = new Qxqy(start, UxuM.Zero);
			}
			else
			{
				vxqL middle = (start + end) * 0.5;
				double length = System.Math.Sqrt(lengthSquared);
				if (vertical)
				{
					// The sum of the two offsets shifts the rect sideways along the segment's
					// perpendicular.
					vxqL offset = direction.Perpendicular(direction.X < 0.0) * ((startOffset + endOffset) / (lengthSquared * 2.0));
					vxqL corner = new vxqL(middle.X - size / (length * 2.0), middle.Y - length / 2.0);
					rect = new Qxqy(corner + offset, size / length, length);
				}
				else
				{
					vxqL offset = direction.Perpendicular(direction.Y < 0.0) * ((startOffset + endOffset) / (lengthSquared * 2.0));
					vxqL corner = new vxqL(middle.X - length / 2.0, middle.Y - size / (length * 2.0));
					rect = new Qxqy(corner + offset, length, size / length);
				}
			}
			// flip 1 and 2 pass false and true to lWMF; any other value leaves the rect unchanged.
			if (flip == 1)
			{
				rect = rect.lWMF(false);
			}
			else if (flip == 2)
			{
				rect = rect.lWMF(true);
			}
			if (vertical)
			{
				return new SxqM(rect, direction.Y, -direction.X);
			}
			return new SxqM(rect, direction.X, direction.Y);
		}

		/// <summary>
		/// Resizes while keeping the anchor point fixed in world space: the pivot keeps its offset
		/// from Center, corners are recomputed, then the result is moved so result[anchor] lands on
		/// this[anchor].
		/// </summary>
		public SxqM JWyX(UxuM delta, Position anchor, UxuM adjustment = default(UxuM))
		{
			Qxqy resized = (pWTJ() + delta).xWM9(adjustment);
			SxqM result = new SxqM(this);
			result.SetRect(resized);
			result.SetPivot(resized.Center + pChV() - Center);
			result.UpdateCorners();
			result.Offset(this[anchor] - result[anchor]);
			return result;
		}

		/// <summary>
		/// Translation only: angle, sine and cosine stay. It is only called here on fresh copies,
		/// whose transform is still unset.
		/// </summary>
		private void Offset(vxqL delta)
		{
			SetTopLeft(wChI() + delta);
			SetTopRight(dCh9() + delta);
			SetBottomLeft(LChf() + delta);
			SetBottomRight(QChL() + delta);
			SetRect(pWTJ() + delta);
			SetPivot(pChV() + delta);
		}

		public static SxqM operator +(SxqM shape, vxqL delta)
		{
			SxqM result = new SxqM(shape);
			result.Offset(delta);
			return result;
		}

		public IPointQuad Translate(vxqL delta)
		{
			return this + delta;
		}

		/// <summary>
		/// Moves the shape so the unrotated rect's Location is at the origin.
		/// </summary>
		public IPointQuad eChA()
		{
			return Translate(-Location);
		}

		public Qxqy BoundingRect
		{
			get
			{
				if (NumberExtensions.IsZero(Rotation, 1E-05))
				{
					return pWTJ();
				}
				// For a turned shape the box encloses all four corners: left and top come from
				// qT4q over the corner coordinates, the extents from lT4i minus those.
				double[] xs = new double[4]
				{
					wChI().X,
					dCh9().X,
					LChf().X,
					QChL().X
				};
				double[] ys = new double[4]
				{
					wChI().Y,
					dCh9().Y,
					LChf().Y,
					QChL().Y
				};
				double left = zgc.qT4q(xs);
				double top = zgc.qT4q(ys);
				return new Qxqy(left, top, zgc.lT4i(xs) - left, zgc.lT4i(ys) - top);
			}
		}

		public static bool operator ==(SxqM left, SxqM right)
		{
			if ((object)left != null)
			{
				return left.PWyj(right);
			}
			return (object)right == null;
		}

		public static bool operator !=(SxqM left, SxqM right)
		{
			return !(left == right);
		}

		public override bool Equals(object obj)
		{
			return PWyj(obj as SxqM);
		}

		/// <summary>
		/// Rotation is compared within 1E-05; corners are not compared because they follow from the
		/// compared fields.
		/// </summary>
		protected bool PWyj(SxqM other)
		{
			if ((object)other == null)
			{
				return false;
			}
			if (isEmpty != other.isEmpty)
			{
				return false;
			}
			if (pChV() != other.pChV())
			{
				return false;
			}
			if (pWTJ() != other.pWTJ())
			{
				return false;
			}
			if (!NumberExtensions.IsNear(Rotation, other.Rotation, 1E-05))
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			double angle = Rotation;
			return pWTJ().GetHashCode() * 397 ^ angle.GetHashCode();
		}

		/// <summary>
		/// Joins rect, rotation and pivot with the separator string from FxDB.bJku.
		/// </summary>
		public override string ToString()
		{
			return string.Concat(new string[5]
			{
				pWTJ().ToString(),
				FxDB.bJku(14028),
				Rotation.ToString(),
				FxDB.bJku(14028),
				pChV().ToString()
			});
		}

		/// <summary>
		/// Mirrors by starting the rect at its right edge with negated width, so (2,0,4,3) becomes
		/// (6,0,-4,3); the pivot is reset to Center.
		/// </summary>
		public void FlipHorizontal()
		{
			Initialize(new Qxqy(pWTJ().Right, pWTJ().Top, 0.0 - Width, Height), Center, Rotation);
		}

		/// <summary>
		/// Adds to Rotation without wrapping it and resets the pivot to Center.
		/// </summary>
		public void Rotate(double angle)
		{
			Initialize(pWTJ(), Center, Rotation + angle);
		}

		/// <summary>
		/// Mutates and returns this; a near-zero angle changes nothing.
		/// </summary>
		public SxqM gChW(double angle = 0.0)
		{
			if (!NumberExtensions.IsZero(angle, 1E-05))
			{
				Rotate(angle);
			}
			return this;
		}

		/// <summary>
		/// Both arguments must be IPointQuad or the casts throw. The corner differences are
		/// expressed in the first shape's edge frame, so 0.5 in X means half its top-edge length.
		/// </summary>
		public static void QWyL(object first, object second, out vxqL topLeftOffset, out vxqL bottomRightOffset)
		{
			vxqL bottomRightDelta = ((IPointQuad)second).QChL() - ((IPointQuad)first).QChL();
			vxqL topLeftDelta = ((IPointQuad)second).wChI() - ((IPointQuad)first).wChI();
			topLeftOffset = ((IPointQuad)first).PChB(topLeftDelta);
			bottomRightOffset = ((IPointQuad)first).PChB(bottomRightDelta);
		}

		/// <summary>
		/// Uses the inverse edge basis without translation, so it converts a difference vector: for
		/// an unturned 4 by 2 rect, (2,1) maps to (0.5,0.5).
		/// </summary>
		public vxqL PChB(vxqL point)
		{
			return aChg() * point;
		}

		public static vxqL RWyz(vxqL point, vxqL axisX, vxqL axisY, vxqL origin)
		{
			pUt basis = default(pUt);
			basis.SetM11(axisX.X);
			basis.SetM12(axisY.X);
			basis.SetM21(axisX.Y);
			basis.SetM22(axisY.Y);
			// A zero axis cannot be inverted, so the point is projected onto the other axis and
			// the missing coordinate is set to 0.5.
			if (axisX == vxqL.Zero)
			{
				LineSegment line = new LineSegment(origin, origin + axisY);
				line.Point = point;
				return new vxqL(0.5, line.GetProjectionParameter());
			}
			if (axisY == vxqL.Zero)
			{
				LineSegment line2 = new LineSegment(origin, origin + axisX);
				line2.Point = point;
				return new vxqL(line2.GetProjectionParameter(), 0.5);
			}
			return basis.Invert() * (point - origin);
		}

		/// <summary>
		/// The inverse of the edge basis is cached. It is rebuilt when the rect or rotation changes
		/// or when the cached value reports HasInvalidComponent.
		/// </summary>
		public pUt aChg()
		{
			if (!(pWTJ() == cachedRect) || !NumberExtensions.IsNear(Rotation, cachedRotation, 1E-05) || cachedInverse.HasInvalidComponent())
			{
				cachedRect = pWTJ();
				cachedRotation = Rotation;
				cachedInverse = BuildBasis().Invert();
			}
			return cachedInverse;
		}

		/// <summary>
		/// Holds the top-edge vector in M11/M21 and the left-edge vector in M12/M22, with no
		/// offset.
		/// </summary>
		private pUt BuildBasis()
		{
			vxqL horizontal = dCh9() - wChI();
			vxqL vertical = LChf() - wChI();
			pUt result = default(pUt);
			result.SetM11(horizontal.X);
			result.SetM12(vertical.X);
			result.SetM21(horizontal.Y);
			result.SetM22(vertical.Y);
			return result;
		}

		/// <summary>
		/// Same edge basis plus the top-left corner as offset, mapping the unit frame onto the
		/// shape.
		/// </summary>
		public pUt RChr()
		{
			if (transform.HasInvalidComponent())
			{
				transform = BuildBasis();
				transform.SetOffsetX(wChI().X);
				transform.SetOffsetY(wChI().Y);
			}
			return transform;
		}

		/// <summary>
		/// Rebuilds through the cosine and sine constructor so the turn and pivot carry over to the
		/// changed rect.
		/// </summary>
		public IPointQuad Plus(double delta)
		{
			return new SxqM(RCh7() + delta, aChq(), kChT(), pChV());
		}

		public IPointQuad qChQ(double delta)
		{
			return new SxqM(RCh7() - delta, aChq(), kChT(), pChV());
		}

		public static bool KWTt(double angle)
		{
			if (NumberExtensions.IsAngle0(angle) || NumberExtensions.IsAngle180(angle) || NumberExtensions.IsAngle270(angle) || NumberExtensions.IsAngle90(angle))
			{
				return true;
			}
			return false;
		}

		public bool UCh0()
		{
			return KWTt(Rotation);
		}

		/// <summary>
		/// from moves the top-left and to moves the bottom-right by fractions of the edges; for an
		/// unturned (0,0,4,2), from (-0.5,0) moves the first point to (-2,0). Both points are then
		/// turned back about their midpoint to give an unrotated rect.
		/// </summary>
		public Qxqy LChv(vxqL from, vxqL to)
		{
			vxqL horizontal = dCh9() - wChI();
			vxqL vertical = LChf() - wChI();
			vxqL first = wChI() + horizontal * from.X + vertical * from.Y;
			vxqL second = QChL() + horizontal * to.X + vertical * to.Y;
			pUt matrix = vxqL.CreateRotation((first + second) * 0.5, 0.0 - kChT(), aChq());
			vxqL p = matrix * first;
			vxqL p2 = matrix * second;
			return new Qxqy(p, p2.X - p.X, p2.Y - p.Y);
		}

		public static Qxqy TWTh(Qxqy first, Qxqy second, double rotation)
		{
			SxqM firstShape = new SxqM(first, rotation);
			SxqM secondShape = new SxqM(second, rotation);
			QWyL(firstShape, secondShape, out vxqL topLeftOffset, out vxqL bottomRightOffset);
			// Unit-frame union of both shapes: the first spans 0 to 1, the second starts at
			// topLeftOffset and ends at 1 plus bottomRightOffset. With both offsets (0.5,0), left
			// is 0 and right is max(0,-0.5,0.5) = 0.5, half a width past the first shape's right
			// edge.
			double left = System.Math.Min(System.Math.Min(0.0, topLeftOffset.X), 1.0 + bottomRightOffset.X);
			double right = System.Math.Max(System.Math.Max(0.0, topLeftOffset.X - 1.0), bottomRightOffset.X);
			double top = System.Math.Min(System.Math.Min(0.0, topLeftOffset.Y), 1.0 + bottomRightOffset.Y);
			double bottom = System.Math.Max(System.Math.Max(0.0, topLeftOffset.Y - 1.0), bottomRightOffset.Y);
			return firstShape.LChv(new vxqL(left, top), new vxqL(right, bottom));
		}

		// The one IPointQuad member that has no name of its own here.
		vxqL IPointQuad.GetBottomHalf() => Center;

		/// <summary>
		/// rWyH with rotation 0, flagged empty; SWTM builds the same shape without the flag.
		/// </summary>
		static SxqM()
		{
			HWTO = new SxqM(Qxqy.rWyH, 0.0)
			{
				isEmpty = true
			};
		}
	}
}
