using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utils;
using WidgetPath = global::CF6.oFZ;

// Out half of IxEvaluator: members moved here from IxEvaluator.12.cs because they wait on build A's
// lost engine steps: ReloadRepeater runs its rows inside l1VL() (a scope of build A's) and calls the
// setup step T1g2 (both written since in IxEvaluator.25.cs);
// EvalDelayed, ResetCyclicTrap and FireEvent reload repeaters through it.
namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		private void FireEvent(IxAction action)
		{
			foreach (ValueTypes.ValuePair<Repeater, WidgetPath> item in a1gK(null, null))
			{
				EvalDelayed(action, item.Second, item.First);
			}
		}

		/// <summary>
		/// Build A's EvalDelayed on C's paths. Inside a repeater item the work is only flagged
		/// (t1Vk). A path this action already ran for is taken off the dirty list and reloaded now;
		/// any other path is queued on the dirty list n1IM, which ResetCyclicTrap works off after
		/// the case group. Paths compare by reference here, as in A.
		/// </summary>
		private void EvalDelayed(IxAction action, WidgetPath path, Repeater rp)
		{
			if (ItemId != -1)
			{
				t1Vk = true;
				return;
			}
			if (z1VJ.ContainsKey(action) && z1VJ[action].Any((WidgetPath p) => p == path))
			{
				n1IM.RemoveAll((WidgetPath p) => p == path);
				ReloadRepeater(path, rp);
				return;
			}
			if (!n1IM.Any((WidgetPath p) => p == path))
			{
				n1IM.Add(path);
			}
		}

		private void ResetCyclicTrap(int id)
		{
			if (!P1V2.ContainsKey(id))
			{
				return;
			}
			// Takes a snapshot with ToList before any trap is removed or reloaded.
			foreach (WidgetPath item in P1V2[id].Where(j1Vo).ToList())
			{
				n1IM.Remove(item);
				ReloadRepeater(item, (Repeater)GetWidgetAtPath(item));
			}
		}

		private void ReloadRepeater(WidgetPath trap, Repeater repeater)
		{
			if (repeater == null || !a1V4)
			{
				return;
			}
			using (SaveDirtyState())
			{
				using (l1VL())
				{
					foreach (var diagramObject in repeater.DiagramObjects)
					{
						diagramObject.UpdateOverrides(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.HardReset, i1V5, false, true));
					}
					repeater.ClearEvalCacheAllKeys();
					// Reference contexts are entered in path order and disposed from the stack in
					// reverse, so the innermost one closes first.
					Stack<IDisposable> stack = new Stack<IDisposable>();
					var topDiagram = TopDiagram;
					foreach (Guid item in trap.F0Ja())
					{
						ReferenceDiagramObject referenceDiagramObject = topDiagram.T0wv<ReferenceDiagramObject>(true, true, false).First((ReferenceDiagramObject r) => r.EmsJ() == item);
						stack.Push(u1Vw(referenceDiagramObject));
					}
					foreach (int current in n1VH(repeater))
					{
						using (u1Vw(repeater, current))
						{
							// Each visible row runs the loading events and then the loaded events,
							// with Finish after each so the first batch completes before the
							// second starts.
							PropagateStates(repeater.BaseDiagram.DiagramObjects, false, false, false);
							T1g2(repeater.BaseDiagram.DiagramObjects, false);
							E1gX(repeater.BaseDiagram, repeater.IxMap.s0qV(IxEventType.OnBeforeItemLoad, default(Guid), default(Guid))?.GetCaseEvents().ToList(), repeater, current, i1V5, false, true, true, null, true, true);
							Finish();
							E1gX(repeater.BaseDiagram, repeater.IxMap.s0qV(IxEventType.OnItemLoad, default(Guid), default(Guid))?.GetCaseEvents().ToList(), repeater, current, i1V5, false, true, true, null, true, true);
							Finish();
						}
					}
					while (stack.Any())
					{
						stack.Pop().Dispose();
					}
				}
			}
		}
	}
}
