/*
 * Keeps the evaluator's per-path state on a stack and lets callers mark events and ids as raised
 * for a path. PushPath pushes a new state for a path, with fresh action, index and path
 * collections. It returns a disposable whose callback pops that state and puts back the previous
 * paths. RestoreState loads the new top of the stack into the fields, or resets them when the
 * stack is empty. TrapEvent and TrapId add an entry to a per-path list and return a disposable
 * whose callback removes that entry; IsEventRaised and IsIdRaised query those lists.
 */
namespace Quaratia.DocumentModel.Interaction;

public partial class IxEvaluator
{
    private void RestoreState()
    {
        // With nothing on the stack, such as after the last pushed state is popped, the fields go
        // back to their start values instead of keeping the popped state's.
        if (eVaz.mVap.IsEmpty(s1VX))
        {
            e1cm();
            return;
        }

        ApplyState(s1VX.Peek());
    }

    /// <summary>
    /// The fields SetState loads, put back to what a new evaluator starts with: no case diagram,
    /// no repeater, and empty pending action, index and path collections.
    /// </summary>
    private void e1cm()
    {
        C1VQ = null;
        i1V0 = null;
        O1VW = 0;
        z1VJ = new System.Collections.Generic.Dictionary<IxAction, System.Collections.Generic.List<CF6.oFZ>>();
        P1V2 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CF6.oFZ>>();
        n1IM = new System.Collections.Generic.List<CF6.oFZ>();
    }

    private void ApplyState(IxEvaluator.IxState state)
    {
        SetState(state, state.Repeater, state.Index);
    }

    private void SetState(IxEvaluator.IxState state, Quaratia.DocumentModel.Objects.Repeater repeater, int repeaterIndex)
    {
        C1VQ = state.Case;
        i1V0 = repeater;
        O1VW = repeaterIndex;
        z1VJ = state.ActionPaths;
        P1V2 = state.IndexPaths;
        n1IM = state.Paths;
    }

    private bool IsEventRaised(CF6.oFZ path, Quaratia.Constants.IxEventType eventType)
    {
        // A path with no list has never been trapped, so it reads as not raised.
        if (!y1Ic.ContainsKey(path))
        {
            return false;
        }

        return y1Ic[path].Contains(eventType);
    }

    private bool IsIdRaised(CF6.oFZ path, System.Guid id)
    {
        if (!J1IV.ContainsKey(path))
        {
            return false;
        }

        return J1IV[path].Contains(id);
    }

    private System.IDisposable TrapEvent(CF6.oFZ path, Quaratia.Constants.IxEventType eventType)
    {
        IxEvaluator.aya closure = new IxEvaluator.aya();
        closure.e = eventType;
        if (!y1Ic.ContainsKey(path))
        {
            y1Ic[path] = new System.Collections.Generic.List<Quaratia.Constants.IxEventType>();
        }

        closure.events = y1Ic[path];
        // Each trap adds its own entry, and List.Remove in kpr drops only one. So when the same
        // event is trapped twice for a path, it stays raised until both disposables run.
        closure.events.Add(closure.e);
        return new YVS5.dVSP(new rVaK.dVau(closure.kpr), null);
    }

    private System.IDisposable TrapId(CF6.oFZ path, System.Guid id)
    {
        IxEvaluator.ayb closure = new IxEvaluator.ayb();
        closure.raisedId = id;
        if (!J1IV.ContainsKey(path))
        {
            J1IV[path] = new System.Collections.Generic.List<System.Guid>();
        }

        closure.raisedIds = J1IV[path];
        closure.raisedIds.Add(closure.raisedId);
        return new YVS5.dVSP(new rVaK.dVau(closure.kps), null);
    }

    private System.IDisposable PushPath(CF6.oFZ path, System.Action trap = null)
    {
        IxEvaluator.ayc closure = new IxEvaluator.ayc();
        closure.trap = trap;
        closure.kpt = this;
        path = (CF6.oFZ)path.Copy();
        // When the new path has as many H0JO entries as the current one and no action paths are
        // pending, no state is pushed. The returned disposable then only runs trap.
        if (path.H0JO().Count == i1VZ.H0JO().Count
            && eVaz.mVap.IsEmpty(z1VJ.Keys)
            && eVaz.mVap.owv(n1IM))
        {
            return new YVS5.dVSP(new rVaK.dVau(closure.kpu), null);
        }

        closure.oldActivePath = f1II;
        // Only the outermost push fills in the active path; nested pushes keep it, and kpv puts
        // back whatever was saved here.
        if (f1II == null)
        {
            f1II = i1VZ;
        }

        pJE.tJh diagram;
        // A path with no F0Ja entries uses TopDiagram. Otherwise the path minus its last context
        // is resolved from TopDiagram to a reference object, and the diagram of its referred
        // master is used.
        if (path.F0Ja().Count == 0)
        {
            diagram = TopDiagram;
        }
        else
        {
            diagram = ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)RemoveLastContext(path, true).j0JW(TopDiagram))
                .ReferredMaster.Diagram;
        }

        closure.oldPath = i1VZ;
        i1VZ = path;
        z1VJ = new System.Collections.Generic.Dictionary<IxAction, System.Collections.Generic.List<CF6.oFZ>>();
        P1V2 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CF6.oFZ>>();
        n1IM = new System.Collections.Generic.List<CF6.oFZ>();
        // The new state keeps the current repeater and index but starts with the empty collections
        // just made.
        s1VX.Push(new IxEvaluator.IxState(diagram, i1V0, O1VW, z1VJ, P1V2, n1IM));
        closure.diagramTrap = CF6.oFZ.f0J0(diagram);
        // Loads the state just pushed back into the fields from the top of the stack.
        RestoreState();
        return new YVS5.dVSP(new rVaK.dVau(closure.kpv), null);
    }

    private sealed class aya
    {
        public Quaratia.Constants.IxEventType e;
        public System.Collections.Generic.List<Quaratia.Constants.IxEventType> events;

        internal void kpr()
        {
            events.Remove(e);
        }
    }

    private sealed class ayb
    {
        public System.Guid raisedId;
        public System.Collections.Generic.List<System.Guid> raisedIds;

        internal void kps()
        {
            raisedIds.Remove(raisedId);
        }
    }

    /// <summary>
    /// The undo of PushPath: kpu only runs the caller's trap; kpv also pops the pushed state and
    /// puts back the paths and the diagram that were current before it.
    /// </summary>
    private sealed class ayc
    {
        public System.Action trap;
        public IxEvaluator kpt;
        public CF6.oFZ oldActivePath;
        public CF6.oFZ oldPath;
        public System.IDisposable diagramTrap;

        internal void kpu()
        {
            if (trap != null)
            {
                trap();
            }
        }

        internal void kpv()
        {
            // Popping before RestoreState makes it load the state below, or reset the fields when
            // none remains. The caller's trap runs last, after everything is restored.
            kpt.s1VX.Pop();
            kpt.i1VZ = oldPath;
            kpt.f1II = oldActivePath;
            if (diagramTrap != null)
            {
                diagramTrap.Dispose();
            }

            kpt.RestoreState();
            kpu();
        }
    }
}
