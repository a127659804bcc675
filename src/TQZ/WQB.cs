/*
 * An 11-by-11 handle whose bounds centre on the point aOGo() maps from the value in bOGf. Dragging
 * maps the pointer back to a value, stores it, rebuilds the bounds and notifies aOGo(). Presses
 * and moves report the handle through aOGo().AOGG.
 */
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Events;
using DrxM;
using irxv;
using lrbk;
using lrVk;
using mQM;
using MathUtilities;
using qrxm;
using VQm;
namespace TQZ
{
	public sealed partial class WQB:kQp
	{
		
		public WQB(WQs a, jrVc.SrVL b):base(a,b)
		{
			LOSZ(new prxs(Location,BOG0));
		}

		 public int iOGC;
		
		public static readonly xrnm.wrnp BOG0;

		static WQB()
		{
			// Handle size; Location subtracts half of it (5.5, 5.5) so the bounds centre on the
			// mapped point.
			WQB.BOG0 = new xrnm.wrnp(11.0, 11.0);
		}
		
		public override void EFjY(double a, double b, srxh c, FrbA d)
		{
			double value=aOGo().TO7N(c);
			// A NaN mapping leaves the stored value and bounds unchanged.
			if(MathExtensions.IsNaN(value))
			{
				return;
			}
			bOGf.qnNw(value);
			LOSZ(new prxs(Location,BOG0));
			gF8K();
			aOGo().OO7v();
			aOGo().tO7m();
			EFjY(a, b, c);
		}

		public void TOGb()
		{
			LOSZ(new prxs(Location,BOG0));
			gF8K();
		}
		 internal static  WQB cPE;
		
		public srxh Location
		{
			get
			{
				return aOGo().eO7b(bOGf.gnNW())-BOG0/2d;
			}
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
			aOGo().AOGG(this,true);
			return true;
		}

		public override void Render(FrbA a)
		{
			// Drawn highlighted only when iOGC equals aOGo().EOGR().
			hrVA.snXa(a, oOSw(a), false, aOGo().EOGR()==iOGC);
		}

		public override void Moved(double dx, double dy)
		{
			aOGo().vO7h();
			aOGo().AOGG(this,true);
			base.Moved(dx, dy);
		}

		internal static bool mPm()
		{
			return cPE == null;
		}
		internal static WQB VPl()
		{
			return cPE;
		}
	}

}
