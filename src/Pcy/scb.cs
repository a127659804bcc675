using System;

namespace Pcy
{
	/// <summary>
	/// Undo changing the adaptive view set of a page (build B's VLs.ULP).
	/// </summary>
	public class scb : global::MelsaVanLib.Edits.CommandEditBase
	{
		private readonly dFt.oFv diagram;

		private readonly Guid oldAdaptiveViewSetId;

		private readonly Guid newAdaptiveViewSetId;

		public scb(dFt.oFv diagram, Guid adaptiveViewSetId)
			: base(true)
		{
			this.diagram = diagram;
			// The old set is read when the edit is built, so build it before the page's set
			// changes or rollback restores the new value.
			oldAdaptiveViewSetId = diagram.AdaptiveViewSetId;
			newAdaptiveViewSetId = adaptiveViewSetId;
		}

		public override void Commit()
		{
			diagram.SetAdaptiveViewSetId(newAdaptiveViewSetId);
			base.Commit();
		}

		public override void RollBack()
		{
			diagram.SetAdaptiveViewSetId(oldAdaptiveViewSetId);
			base.RollBack();
		}
	}
}
