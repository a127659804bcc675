// Out half of IxEvaluator: members moved here from IxEvaluator.9.cs, IxEvaluator.3.cs and
// Quaratia.Diagram.Interaction.Evaluator.IxEvaluator.cs because they wait on pieces the tree does
// not hold (joined since: m1g7 -> IxEvaluator.12.cs, SetWidgetEnabled -> IxEvaluator.18.cs, y1NS -> Evaluate, x1VM -> SaveDirtyState, p1Nx/FindDiagramObject -> GetWidgetAtPath, ResolveFullPath ->
// ExtendTrap, h1gJ -> PropagateStates, c1Vs -> ResetCyclicTrap, f1gp -> EvaluateCase). The members that
// still wait on the expression evaluator M1Np, the setup step T1g2 and the fields' build C types
// (Finish, E1gX, the binary/unary expression steps) moved on to IxEvaluator.21.cs.
namespace Quaratia.DocumentModel.Interaction;

public partial class IxEvaluator
{
    public void i1cb()
    {
        // Finish is called only when the shown check on the state stack passes, so repeated calls
        // do not pop more than this check allows.
        if (eVaz.mVap.yV7Q<IxEvaluator.IxState>(s1VX))
        {
            Finish();
        }
    }

		private void EvaluateEnableDisable(IxEnableDisableWidgetsAction action)
		{
			foreach (CF6.oFZ path in action.DiagramObjectPaths)
			{
				Quaratia.DocumentModel.Objects.DiagramObject diagramObject = GetWidgetAtPath(path);
				// A missing object is flagged and skipped so the remaining targets are still
				// processed.
				if (diagramObject == null)
				{
					t1Vk = true;
					continue;
				}

				CF6.oFZ fullPath = ExtendTrap(action.GetActualPath(path));
				// Stays true for any action type not listed below.
				bool enabled = true;
				switch (action.y1gm(path))
				{
					case EnableActionType.Enable:
						enabled = true;
						break;
					case EnableActionType.Disable:
						enabled = false;
						break;
					case EnableActionType.Toggle:
						// Toggle passes the current Disabled value as the new enabled state, so a
						// disabled widget becomes enabled and an enabled one becomes disabled.
						enabled = diagramObject.Disabled;
						break;
				}
				SetWidgetEnabled(fullPath, diagramObject, enabled);
			}
		}

    private void RaiseEvent(YJv.oJ2 args, CF6.oFZ path, Quaratia.Constants.IxEventType eventType)
    {
        IFe.lFK source = args.IxMap;
        IxEvent ixEvent = source.s0qV(eventType, default(System.Guid), default(System.Guid));
        // An element with no handler for this event type raises nothing and marks nothing as
        // raised.
        if (ixEvent == null)
        {
            return;
        }

        // An event already being handled on this path is not raised again, which stops an event
        // from setting itself off through its own actions.
        if (IsEventRaised(path, eventType))
        {
            return;
        }

        System.IDisposable eventTrap = TrapEvent(path, eventType);
        // The event trap is handed to the pushed path so it is released when that path is
        // disposed, not separately here; the event stays marked as raised for the whole handler
        // run.
        System.IDisposable pathTrap = PushPath(path, new System.Action(eventTrap.Dispose));
        try
        {
            H1gZ(ixEvent.GetCaseEvents(), args);
        }
        finally
        {
            if (pathTrap != null)
            {
                pathTrap.Dispose();
            }
        }
    }

    public void H1gZ(System.Collections.Generic.IEnumerable<IxCase> cases, YJv.oJ2 thisObject)
    {
      System.Collections.Generic.List<IxCase> caseList = eVaz.mVap.lVD1<IxCase>(cases);
      C1gu(caseList);
      bool matched = false;
      int groupIndex = 0;
      using (k1ga(thisObject))
      {
        foreach (IxCase ixCase in caseList)
        {
          // Cases form if/else-if groups: within a group only the first matching case runs, and a
          // case marked IsNewIfGroup starts a new group. The group index advances only after a
          // group that matched, so indexes passed to ResetCyclicTrap count matched groups, not all groups.
          if (ixCase.IsNewIfGroup)
          {
            if (matched)
            {
              ResetCyclicTrap(groupIndex);
              ++groupIndex;
            }

            matched = false;
          }

          if (!matched)
          {
            // Reset before each condition so an error from an earlier case does not veto this one.
            W1Va = false;
            bool result;
            // A case with no condition always matches. Otherwise the condition text must parse as
            // true and no error may have been flagged while evaluating it, so a condition that
            // errors out never matches even if it yields "true".
            if (ixCase.Condition == null || bool.TryParse(Evaluate(ixCase.Condition), out result) && result && !W1Va)
            {
              matched = true;
              EvaluateCase(ixCase);
            }
          }
        }

        // The last group has no following IsNewIfGroup case to close it, so it is closed here when
        // it matched.
        if (matched)
        {
          ResetCyclicTrap(groupIndex);
        }
      }
    }

    private System.IDisposable N1gk()
    {
      return m1g7(A1VK, W1Vl);
    }
}
