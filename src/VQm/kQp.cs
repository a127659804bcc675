/*
 * Abstract base for fixed-size handles, which reach their editor through aOGo() and keep a flag
 * exposed by nOGQ and VOGL.
 */
using Quaratia.Platform.Drawing;
using y0d;
using qrxm;
namespace VQm
{
	public abstract partial class kQp:k03
	{


		protected override Quaratia.Platform.ScalingMode qFj3()
		{
			return  Quaratia.Platform.ScalingMode.FixedSize |  Quaratia.Platform.ScalingMode.FixedCenter;
		}
		 public jrVc.SrVL bOGf;
		internal NU7.LU5 tOGT;
		protected bool FOGZ;
		public bool nOGQ()
		{
			return flag;
		}

		public void VOGL(bool a)
		{
			flag = a;
		}

		 private bool flag;
		protected mQM.WQs aOGo()
		{
			// The cast throws if nOFO() returns anything other than a WQs.
			return ((mQM.WQs) nOFO());
		}

		public override int qFjB()
		{
			return  1;
		}

		public override bool bFjK()
		{
			return  false;
		}

		 internal static  bool VPc()
		{
			return current == null;
		}
		 internal static  kQp MPG()
		{
			return current;
		}
		 private static  kQp current;
	}

}
