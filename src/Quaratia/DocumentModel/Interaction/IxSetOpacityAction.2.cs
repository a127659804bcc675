using System.Collections.Generic;

namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// The member of the set-opacity action that waits on a lost piece: the action base's
	/// same-layer target filter (IxAction.SameLayerAsActionFilter).
	/// </summary>
	public partial class IxSetOpacityAction
	{
		protected override IEnumerable<string> Filter { get { return IxAction.SameLayerAsActionFilter; } }
	}
}
