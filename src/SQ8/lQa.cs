/*
 * Draws an editor's gradient guide: a line from the center point to the first axis point and, when
 * wOGn() is true, an ellipse built from TOG6. Press overrides record the value the editor's TO7N
 * gives for the press point; EFjN and kFjI pass that recorded value back through hO7C.
 */
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Events;
using irxv;
using lrbk;
using qrxm;
using y0d;
using Quaratia.Platform;
namespace SQ8
{
	using mQM;

	public class lQa:k03
	{

		protected override ScalingMode qFj3()
		{
			return  ScalingMode.Scalable;
		}
		 private readonly WQs editor;
		
		public override int qFjB()
		{
			return  1;
		}

		public override bool bFjK()
		{
			return  true;
		}

		public override srkn.frkx RFjd()
		{
			return M0m.A0p.COR4();
		}

		public lQa(WQs a):base(a)
		{
			COSD(false);
			editor=a;
			vOSX(1280);
		}

		public void WOG8()
		{
			srxh first;
			srxh second;
			editor.GO7B(out first, out second);
			// Midpoint of the two points, e.g. (0,0) and (10,4) give (5,2).
			srxh middle=(first+second)*0.5;
			nOST(Irxp.JcGY(middle, second, 20d));
		}

		/// <summary>
		/// Stays 0 until a press override runs.
		/// </summary>
		private double pressedValue;
		
		private void StorePressedValue(srxh a)
		{
			pressedValue=editor.TO7N(a);
		}

		public override bool oFjm(srxh a)
		{
			StorePressedValue(a);
			return base.oFjm(a);
		}

		public override bool qFjv(srxh a)
		{
			StorePressedValue(a);
			return base.oFjm(a);
		}

		public override bool BFjr(srxh a)
		{
			StorePressedValue(a);
			return base.BFjr(a);
		}

		public override bool EFjN()
		{
			editor.hO7C(pressedValue);
			return base.EFjN();
		}

		public override bool kFjI()
		{
			editor.hO7C(pressedValue);
			return base.kFjI();
		}

		public override void Render(FrbA a)
		{
			// Both gradient points are mapped with lrVk.hrVA.mnXs for the render target before
			// drawing.
			irxv.srxh b = lrVk.hrVA.mnXs(editor.HO7f(Quaratia.Platform.Drawing.GradientPointType.Center), a);
			irxv.srxh c = lrVk.hrVA.mnXs(editor.HO7f(Quaratia.Platform.Drawing.GradientPointType.Axis1), a);
			  qrxm.Irxp d = null;
			if(!editor.wOGn())
			{
			} else d = new qrxm.Irxp(lrVk.hrVA.VnXy(editor.TOG6.pFWB(), a), editor.TOG6.dFWr(), editor.TOG6.nFWv());
			using(lrVk.hrVA.vnvN(a, default(irxv.srxh)))
			{
				Rendering.Stroke f = new Rendering.Stroke(XrKJ.WrKo.Black, 4d);
				Rendering.Stroke g = new Rendering.Stroke(XrKJ.WrKo.WnfR(), 2d);
				// The 4-wide black stroke goes first so the 2-wide stroke lies on top and leaves a
				// dark outline.
				a.dF52(f, c, b);
				a.dF52(g, c, b);
				// Same test that decided whether d was built.
				if(editor.wOGn())
				{
					ShapeGeometry.ShapePath k = ShapeGeometry.ShapePath.Ellipse(d, 2d, Quaratia.Platform.BoxModel.BorderBox);
					a.yF5q(f, k);
					a.yF5q(g, k);
				}
			}
		}

		internal static bool kPL()
		{
			return current == null;
		}
		internal static lQa RPT()
		{
			return current;
		}
		 private static lQa current;
	}

}
