/*
 * Abstract base over IcuF.lcuL that keeps the given model, sets fixed configuration calls in its
 * constructor, and snapshots a matrix from the host into Session, reporting fixed-size,
 * fixed-center scaling.
 */
using Quaratia.Platform;

namespace XcGo
{
	public abstract class mcGh : IcuF.lcuL
	{
		public AAl4.DAl5 Model;
		internal global::Geometry.Matrix Session;
		protected bool flag;
		private bool active;

		protected mcGh(Nc3b.vc3j host, AAl4.DAl5 model) : base(host)
		{
			Model = model;
			Gclj(true);
			dLkf(MovementFreedom.All);
			LclB(4096);
			// Reads Host, which depends on the base constructor having already run.
			Session = Host.ncGY.VFcL();
		}

		public override int tLaQ()
		{
			return 1;
		}

		public override bool wLaf()
		{
			return false;
		}

		protected override ScalingMode gLav()
		{
			return ScalingMode.FixedSize | ScalingMode.FixedCenter;
		}

		public bool IsActive
		{
			get
			{
				return active;
			}
			set
			{
				active = value;
			}
		}

		protected Nc3b.vc3j Host
		{
			get
			{
				// The explicit cast throws InvalidCastException if ycus() returns a non-null
				// object of another type.
				return (Nc3b.vc3j)ycus();
			}
		}
	}
}
