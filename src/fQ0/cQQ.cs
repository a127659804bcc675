/*
 * Handle for one gradient point of type nOGp. Its position lives in EOGB, and Center maps it
 * through tOGT. When a drag begins, the editor's point handles record their current positions.
 * Each drag step shifts the pointer by the editor's LO7H offset and moves the handle there. Moved
 * ends the drag.
 */
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Events;
using irxv;
using lrbk;
using lrVk;
using DrxM;
using XrKJ;
using Rendering;
using MathUtilities;
using qrxm;
namespace fQ0
{
	using VQm;
	using mQM;

	public sealed class cQQ:kQp
	{

		public cQQ(WQs a, GradientPointType b, jrVc.SrVL c):base(a,c)
		{
			nOGp = b;
		}

		internal void cOGW(srxh a)
		{
			tOGT=aOGo().tOGk.qFWI();
			// Stored as given, with no conversion through tOGT.
			EOGB=a;
			LOSZ(new prxs(Center-FOGD/2d,FOGD));
		}

		 public readonly GradientPointType nOGp;
		
		public static readonly xrnm.wrnp FOGD = new xrnm.wrnp(13d, 13d);
		
		 private bool dragging;
		internal srxh fOGX;
		
		public srxh EOGB;
		
		public override void EFjY(double a, double b, srxh c, FrbA d)
		{
			// Only the first step of a drag notifies KO7M and records origins; Moved clears the
			// flag, so the next drag records them again.
			if(!dragging)
			{
				aOGo().KO7M(gF8P(),nOGp,d);
				dragging=true;
				CaptureDragOrigins();
			}
			// Offset comes from the pointer's displacement from this handle's recorded origin
			// fOGX.
			xrnm.wrnp offset=aOGo().LO7H(d,c-fOGX);
			COGa(new srxh(c.X+offset.Width,c.Y+offset.Height));
			aOGo().HO7Z(nOGp);
			aOGo().YO79();
			base.EFjY(a+offset.Width, b+offset.Height, c, d);
		}

		private void CaptureDragOrigins()
		{
			aOGo().RO7T(GradientPointType.Center).CaptureDragOrigin();
			aOGo().RO7T(GradientPointType.Axis1).CaptureDragOrigin();
			if(aOGo().wOGn())
			{
				// Axis2's origin is recorded only while wOGn() is true.
				aOGo().RO7T(GradientPointType.Axis2).CaptureDragOrigin();
			}
		}

		private void CaptureDragOrigin()
		{
			fOGX=gF8P();
		}

		public void COGa(srxh a)
		{
			// COGa stores the point multiplied by tOGT.D2c8(), and Center reads it back multiplied
			// by tOGT.
			EOGB=tOGT.D2c8()*a;
			LOSZ(new prxs(Center-FOGD/2d,FOGD));
			gF8K();
		}

		public override void Moved(double dx, double dy)
		{
			aOGo().gO7w(this);
			dragging=false;
			base.Moved(dx, dy);
		}

		
		public override bool qFjv(srxh a)
		{
			return MouseDown();
		}

		public override bool BFjr(srxh a)
		{
			return MouseDown();
		}

		private bool MouseDown()
		{
			if(!Visible)
			{
				return false;
			}
			// Axis2 handles pass false to AOGG, all other types pass true.
			aOGo().AOGG(this, nOGp != GradientPointType.Axis2);
			return true;
		}

		public srxh Center
		{
			get
			{
				return tOGT*EOGB;
			}
		}

		public bool Selected
		{
			get
			{
				return aOGo().YOGx == nOGp;
			}
		}

		public override void Render(FrbA a)
		{
			hrVA.snXa(a, oOSw(a), false, Selected);
			if(dragging)
			{
				aOGo().pO7V(a);
			}
		}

		internal static  bool BPd()
		{
			return current == null;
		}
		internal static  cQQ HPP()
		{
			return current;
		}
		 private static  cQQ current;
	}

}
