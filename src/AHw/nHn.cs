using System.Runtime.CompilerServices;
#pragma warning disable
namespace AHw
{
	public class nHn : Eff.wfO
	{
		private readonly nfA.afH binding;

		protected override void UCMD(C20.a2t args)
		{
			// The binding is applied before the base handler runs, so the base sees the bound
			// state.
			if (IsEffectivelyActive())
			{
				ApplyBinding();
			}
			base.UCMD(args);
		}

		private void ApplyBinding()
		{
			if (A7h().Isx0())
			{
				Register(A7h());
			}
		}

		/// <summary>
		/// Reapplies the binding on this event as well, then defers to the base behaviour.
		/// </summary>
		protected override void MCMt(QvZ.Sv4 args)
		{
			ApplyBinding();
			base.MCMt(args);
		}

		[SpecialName]
		public nfA.afH A7h()
		{
			return binding;
		}
	}
}
