/*
 * Records an edit that swaps a diagram's adaptive view set. The old set is read from the diagram
 * when the edit is built. Commit passes the new set to agRt, and RollBack passes the old set back.
 */
using CL3;
using E92;
using olb;

namespace FLp
{
	/// <summary>
	/// Undo switching between responsive states.
	/// </summary>
	public class rLM : EditBase
	{
		private readonly f9C diagram;
		private readonly ElV oldAdaptiveViewSet;
		private readonly ElV newAdaptiveViewSet;

		private ElV OldAdaptiveViewSet
		{
			get { return oldAdaptiveViewSet; }
		}

		private ElV NewAdaptiveViewSet
		{
			get { return newAdaptiveViewSet; }
		}

		public rLM(f9C diagram, ElV adaptiveViewSet)
			: base(true)
		{
			this.diagram = diagram;
			// Read here, so the edit must be built before the diagram's set is changed.
			oldAdaptiveViewSet = diagram.AdaptiveViewSet;
			newAdaptiveViewSet = adaptiveViewSet;
		}

		public override void Commit()
		{
			diagram.agRt(NewAdaptiveViewSet);
			base.Commit();
		}

		public override void RollBack()
		{
			diagram.agRt(OldAdaptiveViewSet);
			base.RollBack();
		}
	}
}
