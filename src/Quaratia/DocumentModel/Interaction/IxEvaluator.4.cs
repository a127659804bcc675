using System.Collections.Generic;
using DiagramObjectPath = global::CF6.oFZ;

// Readable half of IxEvaluator. The data set, fire-event and adaptive view handlers that stood here
// moved to IxEvaluator.23.cs (they wait on the evaluator's repeater data set steps the tree lacks).
namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		private void ApplyIxCaseActions(IEnumerable<IxCase> cases, DiagramObjectPath path)
		{
			YJv.oJ2 dataSetContainer;
			// The "this widget" path uses this element, the "target widget" path the target; only
			// plain widget paths resolve their own widget.
			if (!path.f0Jl())
			{
				if (!path.M0JE())
				{
					dataSetContainer = path.j0JW(null);
				}
				else
				{
					dataSetContainer = this.h1VR;
				}
			}
			else
			{
				dataSetContainer = this.W1VD;
			}
			YJv.oJ2 dataSetContainer2 = dataSetContainer;
			using (this.PushPath(path, null))
			{
				this.H1gZ(cases, dataSetContainer2);
			}
		}
	}
}
