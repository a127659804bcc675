/*
 * Draws a single Shape kind that is fixed at construction. Fyqe picks mSa for paragraphs, iSG for
 * horizontal lines and tSH for every other kind. jCUh builds the in-progress VectorShape and hCUd
 * builds the finished one at the dragged bounds, while wCUH offers no preview at a point. jCUE
 * maps the shape kind to one of five static descriptors created in the static constructor. OCUb
 * adjusts drag offsets, and the virtual members dCUy and QCUx switch the snapping and clipping
 * behaviour.
 */
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using bxT8;
using fS8;
using gxqi;
using Ix7j;
using MST;
using OSb;
using PM6;
using vxqL = global::Geometry.Vector2D;
using YJv;
using ySu;

namespace XSA
{
	public partial class tSH : zSq
	{
		/// <summary>
		/// Any kind not matched by these checks falls back to OSi.xSy.PyxB().
		/// </summary>
		[SpecialName]
		public override bxT8.rxTa jCUE()
		{
			Shape shapeType = EyqA();
			if (shapeType == Shape.HorizontalLine)
			{
				return tSH.HorizontalLineDescriptor;
			}
			if (shapeType == Shape.Ellipse)
			{
				return tSH.EllipseDescriptor;
			}
			if (shapeType == Shape.Star)
			{
				return tSH.StarDescriptor;
			}
			if (shapeType == Shape.Paragraph)
			{
				return tSH.ParagraphDescriptor;
			}
			if (shapeType == default(Shape))
			{
				return tSH.DefaultDescriptor;
			}
			return OSi.xSy.PyxB();
		}
		[SpecialName]
		public Shape EyqA()
		{
			return this.shape;
		}
		[SpecialName]
		protected virtual bool dCUy()
		{
			return false;
		}
		public bool xyqf()
		{
			return this.EyqA() == Shape.Rectangle;
		}
		public bool ayq5()
		{
			return this.EyqA() == Shape.Ellipse;
		}
		public virtual bool QCUx()
		{
			return false;
		}
		[SpecialName]
		protected VectorShape vyqL()
		{
			return base.ey4G as VectorShape;
		}
		/// <summary>
		/// The preview gets an override fill, and its stroke is forced visible unless QCUx returns
		/// true.
		/// </summary>
		protected override oJ2 jCUh()
		{
			VectorShape vectorShape = new VectorShape(editor.Diagram.Vmsi(), this.EyqA(), "", VectorLegacyType.None, true);
			vectorShape.SetOverrideFill(hxuX.Dxup.VWuF());
			if (!this.QCUx())
			{
				vectorShape.ForceStrokeVisible(nxAg.NxAU.zmHW());
			}
			return vectorShape;
		}
		/// <summary>
		/// owner is cast to RMZ, so a non-null object of any other type throws
		/// InvalidCastException.
		/// </summary>
		public static tSH Fyqe(object owner, Shape shape)
		{
			if (shape == Shape.Paragraph)
			{
				return new mSa((RMZ)owner);
			}
			if (shape == Shape.HorizontalLine)
			{
				return new iSG((RMZ)owner);
			}
			return new tSH((RMZ)owner, shape);
		}
		protected override oJ2 hCUd(RMZ owner, Qxqy bounds)
		{
			VectorShape vectorShape = new VectorShape(owner.Diagram.Vmsi(), this.EyqA(), "", VectorLegacyType.None, true);
			vectorShape.j0hZ(bounds, true);
			vectorShape.ClearOverrideRender();
			vectorShape.GetAndClearInvalidArea();
			return vectorShape;
		}
		protected override oJ2 wCUH(RMZ owner, vxqL location)
		{
			return null;
		}
		/// <summary>
		/// When dCUy is true, the offset goes through VSR.syO7. Otherwise, when VSR.dyRE() holds,
		/// both axes take the larger signed delta measured from sy41. Deltas of 40 and 25 in
		/// positive directions give sy41 + (40, 40), while a negative X direction makes x equal -40
		/// and gives sy41 + (-25, 25).
		/// </summary>
		protected override void OCUb(ref vxqL offset, bool positiveX, double deltaX, bool positiveY, double deltaY)
		{
			if (this.dCUy())
			{
				VSR.syO7(ref offset, sy41, false);
				return;
			}
			if (!VSR.dyRE())
			{
				return;
			}
			double x = positiveX ? deltaX : -deltaX;
			double y = positiveY ? deltaY : -deltaY;
			double size = System.Math.Max(x, y);
			offset = sy41 + new vxqL(positiveX ? size : -size, positiveY ? size : -size);
		}
		/// <summary>
		/// The clip is replaced by the shape's rectangle only when QCUx returns true.
		/// </summary>
		protected override void xCUO(jx7C clip)
		{
			if (this.QCUx())
			{
				clip.UCx7(base.ey4G.Rect, CombineMode.Replace);
			}
		}
		/// <summary>A drawing tool for one shape kind; the shape, not a mode name, picks what it draws.</summary>
		public tSH(RMZ area, Shape shape) : base(area, "")
		{
			this.shape = shape;
		}
		/// <summary>
		/// oWct5B runs before any of the descriptors is created.
		/// </summary>
		static tSH()
		{
			VxDz.txDm.oWct5B();
			tSH.DefaultDescriptor = new rxTa(wxDc.FxDB.bJku(195702));
			tSH.EllipseDescriptor = new rxTa(wxDc.FxDB.bJku(195730));
			tSH.HorizontalLineDescriptor = new rxTa(wxDc.FxDB.bJku(195758));
			tSH.ParagraphDescriptor = new rxTa(wxDc.FxDB.bJku(195786));
			tSH.StarDescriptor = new rxTa(wxDc.FxDB.bJku(195814));
		}
		internal static bool fHK()
		{
			return tSH.instance == null;
		}
		internal static tSH nHM()
		{
			return tSH.instance;
		}
		private readonly Shape shape;
		private static tSH instance;
		[SpecialName]
		public static rxTa lyqc()
		{
			return DefaultDescriptor;
		}
		[SpecialName]
		public static rxTa EyqS()
		{
			return EllipseDescriptor;
		}
		[SpecialName]
		public static rxTa ayqU()
		{
			return HorizontalLineDescriptor;
		}
		[SpecialName]
		public static rxTa Hyq6()
		{
			return ParagraphDescriptor;
		}
		[SpecialName]
		public static rxTa Hyqp()
		{
			return StarDescriptor;
		}
		private static readonly rxTa DefaultDescriptor;
		private static readonly rxTa EllipseDescriptor;
		private static readonly rxTa HorizontalLineDescriptor;
		private static readonly rxTa ParagraphDescriptor;
		private static readonly rxTa StarDescriptor;
	}
}
