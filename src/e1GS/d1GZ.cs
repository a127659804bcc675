/*
 * Records one edit to an E1GY so it can be applied and reverted: the constructor snapshots the
 * target's current values beside the requested ones, Commit writes the new set, and vLCy writes
 * the snapshot back.
 */
using F1G3;
using R1w1;
using SOWk;
using dLvA;

namespace e1GS
{
	public class d1GZ : D1wy
	{
		/// <summary>
		/// Old values are captured here, so any change made to the target between construction and
		/// vLCy is overwritten on revert.
		/// </summary>
		public d1GZ(E1GY target, bool custom, CacheableImageSource firstValue, CacheableImageSource secondValue, string text) : base(true)
		{
			DLvO.MTTr();
			this.target = target;
			this.oldCustom = target.Custom;
			this.oldFirstValue = target.d1Gw();
			this.oldSecondValue = target.p1Gm();
			this.oldText = target.s1GW;
			this.newCustom = custom;
			this.newFirstValue = firstValue;
			this.newSecondValue = secondValue;
			this.newText = text;
		}

		public override void Commit()
		{
			this.GetTarget().N1Gf(true);
			this.GetTarget().Custom = this.newCustom;
			this.GetTarget().N1Gt(this.newFirstValue);
			this.GetTarget().z1Gh(this.newSecondValue);
			this.GetTarget().s1GW = this.newText;
			base.Commit();
		}

		public override void vLCy()
		{
			// Reverting also sets the changed flag to true; its earlier value is never captured,
			// so it is not restored.
			this.GetTarget().N1Gf(true);
			this.GetTarget().Custom = this.oldCustom;
			this.GetTarget().N1Gt(this.oldFirstValue);
			this.GetTarget().z1Gh(this.oldSecondValue);
			this.GetTarget().s1GW = this.oldText;
			base.vLCy();
		}

		private E1GY GetTarget()
		{
			return this.target;
		}

		private readonly E1GY target;

		private readonly bool oldCustom;

		private readonly CacheableImageSource oldFirstValue;

		private readonly CacheableImageSource oldSecondValue;

		private readonly string oldText;

		private readonly bool newCustom;

		private readonly CacheableImageSource newFirstValue;

		private readonly CacheableImageSource newSecondValue;

		private readonly string newText;
	}
}
