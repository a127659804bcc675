/*
 * Models a four-cornered region in one of two forms: a shape object in xAu4 when XAu5 is true, or
 * four raw corner points otherwise, with a matrix kept alongside. MAu0 pushes the region through
 * an SVG transform, keeping the shape form where it can and falling back to corners. The
 * bounds-and-transform constructor applies that up the Parent chain. jAuW tests two regions for
 * overlap, and qAuX and pAuZ turn either form back into a shape or a bounding rectangle.
 */
using System;
using NA5v;
using pA5n = global::Geometry.Rect;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace UAun
{
	public class dAuv
	{
		/// <summary>
		/// Gives a corner-form region with four default slots, which MAu0 then fills through the
		/// corner setters.
		/// </summary>
		private dAuv() : this(new dAPE[4])
		{
		}

		/// <summary>
		/// Returns a new region and leaves this one unchanged. Shape form tries matrix, rotate and
		/// scale transforms in turn, then a general point mapping; corner form maps every corner.
		/// </summary>
		internal dAuv MAu0(SvgImport.Transforms.SvgTransform transformation)
		{
			if (this.XAu5)
			{
				nMAe.lMAn matrixTransform = transformation as nMAe.lMAn;
				if (matrixTransform != null)
				{
					return new dAuv(this.xAu4.HLRc(matrixTransform.cMAW));
				}
				cMAK.eMAu rotateTransform = transformation as cMAK.eMAu;
				if (rotateTransform != null)
				{
					// The rotation turns the centre, so the bounds shift by how far the centre
					// moved, and the angle is added to the existing rotation.
					pA5n movedBounds = this.xAu4.mFcV() + (rotateTransform.Matrix * this.xAu4.Center - this.xAu4.Center);
					double rotation = this.xAu4.Rotation + rotateTransform.NMAl;
					return new dAuv(FA45.EA4P.JA8x(movedBounds, rotation));
				}
				CMAZ.SMAX scaleTransform = transformation as CMAZ.SMAX;
				// Scale is handled here only when YFcA holds; otherwise it falls through to the
				// point mapping below.
				if (scaleTransform != null && this.xAu4.YFcA())
				{
					dAPE center = this.xAu4.Center;
					dAPE scaledCenter = new dAPE(center.X * scaleTransform.EMAS.Width, center.Y * scaleTransform.EMAS.Height);
					bool unrotated = global::Utilities.Numerics.NumericExtensions.Is0Degrees(this.xAu4.Rotation);
					global::Geometry.Size2D size;
					// At 0 or 180 degrees width scales by the x factor; at any other angle the
					// factors swap, e.g. a 10 by 4 shape at 90 degrees under scale (2, 3) becomes
					// 30 by 8.
					if (unrotated || global::Utilities.Numerics.NumericExtensions.Is180Degrees(this.xAu4.Rotation))
					{
						size = new global::Geometry.Size2D(this.xAu4.Width * scaleTransform.EMAS.Width, this.xAu4.Height * scaleTransform.EMAS.Height);
					}
					else
					{
						size = new global::Geometry.Size2D(this.xAu4.Width * scaleTransform.EMAS.Height, this.xAu4.Height * scaleTransform.EMAS.Width);
					}
					pA5n bounds = new pA5n(scaledCenter - size.ToPoint() * 0.5, size);
					if (!unrotated)
					{
						return new dAuv(new FA45.EA4P(bounds, this.xAu4.jFcO(), this.xAu4.DFcU()));
					}
					return new dAuv(bounds);
				}
				// General case: map the first, second and fourth corners, then test whether the
				// two edges leaving the first corner stay perpendicular (dot product near zero),
				// non-zero and with a positive ^ product.
				dAPE first = transformation.TransformPoint(this.xAu4.rFN8());
				dAPE second = transformation.TransformPoint(this.xAu4.lFNJ());
				dAPE fourth = transformation.TransformPoint(this.xAu4.SFN2());
				dAPE across = second - first;
				dAPE down = fourth - first;
				if (global::Utilities.Numerics.NumericExtensions.IsZero(across * down, 1E-05) && across != dAPE.Zero && down != dAPE.Zero && (across ^ down) > 0.0)
				{
					// A result that is still rectangular is rebuilt as a shape from the midpoint
					// of the second and fourth corners, the midpoint of the fourth and first
					// corners, and half the down edge's length.
					return new dAuv(FA45.EA4P.QA8r(eAZd.PAZt.jAS1(second, fourth, 0.5), eAZd.PAZt.jAS1(fourth, first, 0.5), down.Length() * 0.5));
				}
				// Otherwise the region becomes a free quadrilateral. The transform's matrix is
				// multiplied on the left, so it acts after the ones already held.
				dAuv quad = new dAuv();
				quad.XAu5 = false;
				quad.SetFirstCorner(first);
				quad.SetSecondCorner(second);
				quad.SAuD(transformation.TransformPoint(this.xAu4.WFNp()));
				quad.XAu6(fourth);
				quad.transform = transformation.Matrix * this.transform;
				return quad;
			}
			dAuv result = new dAuv(eVaz.mVap.eVCO<dAPE>(eVaz.mVap.Select<dAPE, dAPE>(this.corners, new LVaf.gVah<dAPE, dAPE>(transformation.TransformPoint))));
			result.transform = transformation.Matrix * this.transform;
			return result;
		}

		/// <summary>
		/// Shape pairs at zero rotation compare bounding rectangles. Otherwise the other region's
		/// corners go through bVKh of this matrix and are tested against the unit rectangle,
		/// corners first, then edges with cA5p. A matrix for which FVKQ(NaN) holds gives false.
		/// </summary>
		public bool jAuW(dAuv other)
		{
			if (this.XAu5 && other.XAu5 && global::Utilities.Numerics.NumericExtensions.Is0Degrees(this.xAu4.Rotation) && global::Utilities.Numerics.NumericExtensions.Is0Degrees(other.xAu4.Rotation))
			{
				pA5n bounds = this.xAu4.mFcV();
				return bounds.HFcI(other.xAu4.mFcV());
			}
			if (this.transform.FVKQ(double.NaN))
			{
				return false;
			}
			if (other.transform.FVKQ(double.NaN))
			{
				return false;
			}
			global::Geometry.Matrix toLocal = this.transform.bVKh();
			pA5n unitRect = pA5n.Unit;
			dAPE first = toLocal * other.FirstCorner();
			if (unitRect.Contains(first))
			{
				return true;
			}
			dAPE second = toLocal * other.SecondCorner();
			if (unitRect.Contains(second))
			{
				return true;
			}
			dAPE third = toLocal * other.XAu7();
			if (unitRect.Contains(third))
			{
				return true;
			}
			dAPE fourth = toLocal * other.OAuR();
			if (unitRect.Contains(fourth))
			{
				return true;
			}
			if (unitRect.cA5p(first, second))
			{
				return true;
			}
			if (unitRect.cA5p(second, third))
			{
				return true;
			}
			if (unitRect.cA5p(third, fourth))
			{
				return true;
			}
			return unitRect.cA5p(fourth, first);
		}

		/// <summary>
		/// Corner form builds a shape through xA8c from the midpoints of the first–fourth and
		/// second–third edges, with a width equal to the absolute ^ product of the two edges
		/// leaving the first corner.
		/// </summary>
		public GA5f qAuX()
		{
			if (this.XAu5)
			{
				return this.xAu4;
			}
			dAPE leftMid = (this.FirstCorner() + this.OAuR()) * 0.5;
			dAPE rightMid = (this.SecondCorner() + this.XAu7()) * 0.5;
			double width = Math.Abs((this.OAuR() - this.FirstCorner()) ^ (this.SecondCorner() - this.FirstCorner()));
			return FA45.EA4P.xA8c(leftMid, rightMid, width, 1.0, 0.0, 0.0, false);
		}

		internal pA5n pAuZ()
		{
			if (this.XAu5)
			{
				return this.xAu4.BoundingRect;
			}
			return eAZd.PAZt.lAZC(this.corners);
		}

		public void Print()
		{
		}

		/// <summary>
		/// The corner array is allocated even in shape form so that a later CopyFrom from a
		/// corner-form region has slots to write into.
		/// </summary>
		internal dAuv(GA5f shape)
		{
			this.corners = new dAPE[4];
			this.xAu4 = shape;
			this.transform = shape.VFcL();
			this.XAu5 = true;
		}

		/// <summary>
		/// Keeps the caller's array itself, so both share storage; the matrix is not set.
		/// </summary>
		internal dAuv(dAPE[] points)
		{
			this.corners = points;
			this.XAu5 = false;
		}

		/// <summary>
		/// Applies the transform and then each Parent in turn, so the innermost acts first; each
		/// step overwrites this region in place.
		/// </summary>
		internal dAuv(pA5n bounds, SvgImport.Transforms.SvgTransform transformation) : this(bounds)
		{
			while (transformation != null)
			{
				dAuv transformed = this.MAu0(transformation);
				this.CopyFrom(transformed);
				transformation = transformation.Parent;
			}
		}

		/// <summary>
		/// Copies in place because corners is readonly; in corner form only the points are copied
		/// and the matrix is kept.
		/// </summary>
		private void CopyFrom(dAuv source)
		{
			this.XAu5 = source.XAu5;
			if (this.XAu5)
			{
				this.xAu4 = source.xAu4;
				this.transform = source.transform;
			}
			else
			{
				for (int i = 0; i < source.corners.Length; i++)
				{
					this.corners[i] = source.corners[i];
				}
			}
		}

		/// <summary>
		/// Getters read the shape in shape form; setters write only the array. Slots 0 to 3 hold
		/// the first, second, third and fourth corners.
		/// </summary>
		private dAPE FirstCorner()
		{
			if (!this.XAu5)
			{
				return this.corners[0];
			}
			return this.xAu4.rFN8();
		}

		private void SetFirstCorner(dAPE point)
		{
			this.corners[0] = point;
		}

		public dAPE OAuR()
		{
			if (!this.XAu5)
			{
				return this.corners[3];
			}
			return this.xAu4.SFN2();
		}

		private void SetSecondCorner(dAPE point)
		{
			this.corners[1] = point;
		}

		private dAPE SecondCorner()
		{
			if (!this.XAu5)
			{
				return this.corners[1];
			}
			return this.xAu4.lFNJ();
		}

		public void XAu6(dAPE point)
		{
			this.corners[3] = point;
		}

		public dAPE XAu7()
		{
			if (!this.XAu5)
			{
				return this.corners[2];
			}
			return this.xAu4.WFNp();
		}

		public void SAuD(dAPE point)
		{
			this.corners[2] = point;
		}

		public bool XAu5;

		public GA5f xAu4;

		private global::Geometry.Matrix transform;

		private readonly dAPE[] corners;
	}
}
