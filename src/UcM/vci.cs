namespace UcM
{
	/// <summary>
	/// Undo giving an object its own adaptive view set (build B's FLp.rLM).
	/// </summary>
	public class vci : global::MelsaVanLib.Edits.CommandEditBase
	{
		private readonly yFn.SFf target;

		private readonly gmu.Cmq oldAdaptiveViewSet;

		private readonly gmu.Cmq newAdaptiveViewSet;

		public vci(yFn.SFf target, gmu.Cmq adaptiveViewSet)
			: base(true)
		{
			this.target = target;
			// Captured at construction; building this after the switch would make rollback a
			// no-op.
			oldAdaptiveViewSet = target.AdaptiveViewSet;
			newAdaptiveViewSet = adaptiveViewSet;
		}

		public override void Commit()
		{
			target.i0aW(newAdaptiveViewSet);
			base.Commit();
		}

		public override void RollBack()
		{
			target.i0aW(oldAdaptiveViewSet);
			base.RollBack();
		}
	}
}
