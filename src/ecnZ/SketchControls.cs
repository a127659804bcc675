/*
 * Sketch controls that build vector shapes for rectangles, ellipses, stars, horizontal lines and
 * paragraphs. RectangleShape stores a shape kind and maps it to one of five static descriptors,
 * and Create picks the subclass that handles that kind. Shapes are built from a rectangle in nLkA,
 * or from a single point in HLkM, which only the paragraph control supports. HorizontalLine
 * rebuilds its line from dce3 to a tracked end point on each oLkF pass. ParagraphSketchControl
 * keeps a text block width and uses it to derive the value it passes to pyJD.
 */
#region Namespace Imports

using System;
#endregion

namespace ecnZ
{
	public partial class RectangleShape : vceH.ice9
	{
		private static readonly BMwZ.mMwX rectangleDescriptor;
		private static readonly BMwZ.mMwX ellipseDescriptor;
		private static readonly BMwZ.mMwX horizontalLineDescriptor;
		private static readonly BMwZ.mMwX paragraphDescriptor;
		private static readonly BMwZ.mMwX starDescriptor;

		private readonly Quaratia.Platform.Shape shape;

		public static BMwZ.mMwX RectangleDescriptor
		{
			get { return rectangleDescriptor; }
		}

		public static BMwZ.mMwX EllipseDescriptor
		{
			get { return ellipseDescriptor; }
		}

		public static BMwZ.mMwX HorizontalLineDescriptor
		{
			get { return horizontalLineDescriptor; }
		}

		public static BMwZ.mMwX ParagraphDescriptor
		{
			get { return paragraphDescriptor; }
		}

		public static BMwZ.mMwX StarDescriptor
		{
			get { return starDescriptor; }
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override BMwZ.mMwX kLky() 
		{
			// ShapeType is read once and compared against each kind in turn; any kind other than
			// the five listed falls back to vcX9.pcXs.OcX3().
			Quaratia.Platform.Shape type = ShapeType;

			if (type == Quaratia.Platform.Shape.Rectangle) return RectangleDescriptor;
			else if (type == Quaratia.Platform.Shape.Ellipse) return EllipseDescriptor;
			else if (type == Quaratia.Platform.Shape.HorizontalLine) return HorizontalLineDescriptor;
			else if (type == Quaratia.Platform.Shape.Paragraph) return ParagraphDescriptor;
			else if (type == Quaratia.Platform.Shape.Star) return StarDescriptor;
			else return vcX9.pcXs.OcX3();
		}

		public Quaratia.Platform.Shape ShapeType
		{ 
			get { return shape; }
		}

		protected virtual bool IsLine
		{
			get { return false; }
		}

		public bool IsRectangle()
		{
			return ShapeType == Quaratia.Platform.Shape.Rectangle;
		}

		public bool IsEllipse()
		{
			return ShapeType == Quaratia.Platform.Shape.Ellipse;
		}

		public virtual bool IsParagraph()
		{
			return false;
		}

		/// <summary>
		/// The as cast yields null when icew is not a VectorShape.
		/// </summary>
		protected Quaratia.DocumentModel.Objects.VectorShape Vector
		{
			get { return icew as Quaratia.DocumentModel.Objects.VectorShape; }
		}
	
		protected override eI6b.FI6j wLkO()
		{
			// The shape uses the current kind and an empty string, and always gets an override
			// fill; only non-paragraph shapes also get zypo applied.
			Quaratia.DocumentModel.Objects.VectorShape result = new Quaratia.DocumentModel.Objects.VectorShape(jcKb.Diagram.FORD(), ShapeType, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
			result.SetOverrideFill(global::QuaratiaRP.QMc4.iMcJ());

			if (!IsParagraph())
				result.zypo(KABK.fABu.qAwj());

			return result;
		}

		/// <summary>
		/// The context is cast to Lc1K.Mc1u, so an argument of any other type throws
		/// InvalidCastException; Rectangle, Ellipse, Star and any other kind fall through to the
		/// base class.
		/// </summary>
		public static RectangleShape Create(object context, Quaratia.Platform.Shape shape)
		{
			if (shape == Quaratia.Platform.Shape.HorizontalLine)
				return new Qcev.HorizontalLine((Lc1K.Mc1u)context);
			else if (shape == Quaratia.Platform.Shape.Paragraph)
				return new nceo.ParagraphSketchControl((Lc1K.Mc1u)context);
			else
				return new RectangleShape((Lc1K.Mc1u)context, shape);
		}

		#region Overrides

		protected override eI6b.FI6j nLkA(Lc1K.Mc1u d, global::Geometry.Rect b)
		{
			Quaratia.DocumentModel.Objects.VectorShape sr = new Quaratia.DocumentModel.Objects.VectorShape(d.Diagram.FORD(), ShapeType, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
			sr.xI6J(b, true);
			sr.aypQ();
			sr.LLRE();
			return sr;
		}

		/// <summary>
		/// No shape is created from a point here; only ParagraphSketchControl overrides this.
		/// </summary>
		protected override eI6b.FI6j HLkM(Lc1K.Mc1u d, global::Quaratia.Geometry.Vector2D p)
		{
			return null;
		}

		protected override void KLkq(ref global::Quaratia.Geometry.Vector2D point, bool positiveX, double width, bool positiveY, double height)
		{
			// Lines hand the constraint to kc0k relative to dce3 and skip the square snapping
			// below.
			if (IsLine)
			{
				sc0H.Yc09.kc0k(ref point, dce3, false);
				return;
			}

			// When DcWX returns false, the point is left unchanged.
			if (!sc0H.Yc09.DcWX())
				return;

			double l;
			if (!positiveX)
				l = -width;
			else
				l = width;

			double m;
			if (!positiveY)
				m = -height;
			else
				m = height;

			// Example: positiveX true with width 30 and positiveY false with height 50 give l = 30
			// and m = -50, so max = 30 and the point becomes dce3 + (30, -30).
			double max = Math.Max(l, m);

			point = dce3 + new global::Quaratia.Geometry.Vector2D(positiveX ? max : -max, positiveY ? max : -max);
		}

		protected override void vLkL(xAkU.PAk1 a)
		{
			// Only paragraph controls pass icew.Rect to a.YFNV, using the Replace combine mode.
			if (!IsParagraph()) return;

			a.YFNV(icew.Rect, Quaratia.Platform.Drawing.CombineMode.Replace);
		}

		#endregion // Overrides
	}
}

namespace nceo
{
	public class ParagraphSketchControl : ecnZ.RectangleShape
	{
		/// <summary>
		/// Set to 10000 in nLkA and from the text block size in jLkT; oLkF divides by it, and it is
		/// 0 until one of those runs.
		/// </summary>
		double maxTextblockWidth;

		public ParagraphSketchControl(Lc1K.Mc1u d)
			: base(d, Quaratia.Platform.Shape.Paragraph)
		{
		}

		public override bool IsParagraph()
		{
			return true;
		}

		protected override eI6b.FI6j nLkA(Lc1K.Mc1u d, global::Geometry.Rect b)
		{
			Quaratia.DocumentModel.Objects.VectorShape sr = new Quaratia.DocumentModel.Objects.VectorShape(d.Diagram.FORD(),  Quaratia.Platform.Shape.Paragraph, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
			sr.xI6J(b, true);
			sr.AttributedString = sr.QyJK();
			maxTextblockWidth = 10000;
			sr.AutoFitHeight = true;
			sr.LLRE();
			return sr;
		}

		protected override eI6b.FI6j HLkM(Lc1K.Mc1u d, global::Quaratia.Geometry.Vector2D p)
		{
			Quaratia.DocumentModel.Objects.VectorShape sr = new Quaratia.DocumentModel.Objects.VectorShape(d.Diagram.FORD(),  Quaratia.Platform.Shape.Paragraph, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
			// A point-created paragraph gets CyJa(300) before BI6D places it at p.
			sr.CyJa(300);
			sr.BI6D(p, true, true);
			sr.LLRE();
			return sr;
		}

		protected override void jLkT()
		{
			maxTextblockWidth = Vector.wyJR().Size.rMci();
			icew.wI8D().VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
		}

		protected override void oLkF(Lc1K.Mc1u d, xAkU.PAk1 a)
		{
			base.oLkF(d, a);
			global::Geometry.Size2D size = icew.Size;
			// Example: an area of 25000 with a width of 10000 gives 2.5, which rounds up to 3.
			int pVal = (int)Math.Ceiling(size.Area / maxTextblockWidth);
			Vector.pyJD(pVal);
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override bool sLkj()
		{
			return true;
		}
	}
}

namespace Qcev
{
	public class HorizontalLine : ecnZ.RectangleShape
	{
		public HorizontalLine(Lc1K.Mc1u d)
			: base(d, Quaratia.Platform.Shape.HorizontalLine)
		{
		}

		protected override bool IsLine
		{
			get { return true; }
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected override scu3.hcuY iLk9()
		{
			return jcKb.tcsX().wceX;
		}

		protected override void oLkF(Lc1K.Mc1u d, xAkU.PAk1 a)
		{
			// rceb updates XceG by reference first, so UpdateLine and YVBC both see the new end
			// point.
			rceb(d, a, ref XceG);
			UpdateLine(Vector, XceG);
			jcKb.tcsX().wceX.YVBC(XceG);
		}

		private void UpdateLine(Quaratia.DocumentModel.Objects.VectorShape target, global::Quaratia.Geometry.Vector2D end)
		{
			// The line runs from dce3 to end; its mFcV result and its rotation are applied to the
			// target, and the overlay from iLk9 gets the bounding rectangle and is made visible.
			FA45.EA4P line = target.pyzr(dce3, end);
			target.xI6J(line.mFcV(), true);
			target.hI6p(line.Rotation, line.Rotation);
			iLk9().rcuG(line.BoundingRect);

			if (!iLk9().Visible)
				iLk9().Visible = true;
		}

		protected override eI6b.FI6j nLkA(Lc1K.Mc1u d, global::Geometry.Rect b)
		{
			Quaratia.DocumentModel.Objects.VectorShape sr = new Quaratia.DocumentModel.Objects.VectorShape(d.Diagram.FORD(), Quaratia.Platform.Shape.HorizontalLine, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
			// The rectangle b is not used; the line is built from dce3 to SceE.
			UpdateLine(sr, SceE);
			sr.zypo(KABK.fABu.qAwj());
			sr.LLRE();
			return sr;
		}

		protected override void jLkT()
		{
			// Hands the start point dce3 to the same overlay whose end oLkF updates.
			jcKb.tcsX().wceX.oVB7(dce3);
		}
	}
}
