namespace Quaratia.DocumentModel.Interaction;

public partial class IxEvaluator
{
    private string EvaluateBinaryOperation(eqzj.NqzT op, eLxi.mLxb left, eLxi.mLxb right, wqp6.OqpR context)
    {
        // Operators are matched by the enum value's name, so renaming an enum member changes which
        // branch is taken and may fall through to Error.
        string name = op.ToString();
        if (name == lLQ0.ELQe.ULf1(80964))
        {
            // Each delegate is created once and cached in a static field; a null field means it
            // has not been built yet.
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klh;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmj);
                IxEvaluator.awu.klh = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(18804))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.kli;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmk);
                IxEvaluator.awu.kli = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(80970))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klj;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kml);
                IxEvaluator.awu.klj = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(28644))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klk;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmm);
                IxEvaluator.awu.klk = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(18342))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.kll;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmn);
                IxEvaluator.awu.kll = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82634))
        {
            QVaW.VVav<object, object, string> operation = IxEvaluator.awu.klm;
            if (operation == null)
            {
                operation = new QVaW.VVav<object, object, string>(IxEvaluator.awu.kla.kmo);
                IxEvaluator.awu.klm = operation;
            }

            // These two operators compare any value type, so they go through ApplyComparison
            // rather than the number path.
            return ApplyComparison(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82642))
        {
            QVaW.VVav<object, object, string> operation = IxEvaluator.awu.kln;
            if (operation == null)
            {
                operation = new QVaW.VVav<object, object, string>(IxEvaluator.awu.kla.kmp);
                IxEvaluator.awu.kln = operation;
            }

            return ApplyComparison(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82650))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klo;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmq);
                IxEvaluator.awu.klo = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82656))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klp;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmr);
                IxEvaluator.awu.klp = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82664))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klq;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kms);
                IxEvaluator.awu.klq = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82670))
        {
            QVaW.VVav<double, double, string> operation = IxEvaluator.awu.klr;
            if (operation == null)
            {
                operation = new QVaW.VVav<double, double, string>(IxEvaluator.awu.kla.kmt);
                IxEvaluator.awu.klr = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(79312))
        {
            QVaW.VVav<bool, bool, string> operation = IxEvaluator.awu.kls;
            if (operation == null)
            {
                operation = new QVaW.VVav<bool, bool, string>(IxEvaluator.awu.kla.kmu);
                IxEvaluator.awu.kls = operation;
            }

            return ApplyBooleanOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82678))
        {
            QVaW.VVav<bool, bool, string> operation = IxEvaluator.awu.klt;
            if (operation == null)
            {
                operation = new QVaW.VVav<bool, bool, string>(IxEvaluator.awu.kla.kmv);
                IxEvaluator.awu.klt = operation;
            }

            return ApplyBooleanOperation(left, right, context, operation);
        }

        // An operator name not listed here yields the error result rather than throwing.
        return Error();
    }

    private string ApplyNumberOperation(eLxi.mLxb a, eLxi.mLxb b, wqp6.OqpR c, QVaW.VVav<double, double, string> d)
    {
        double e;
        double f;
        // Both operands must parse as numbers; if either fails the whole result is the error
        // value, for example "3" and "abc" give Error.
        if (!double.TryParse(M1Np(a, c), out e) || !double.TryParse(M1Np(b, c), out f))
        {
            return Error();
        }

        return d(e, f);
    }

    private string ApplyBooleanOperation(eLxi.mLxb a, eLxi.mLxb b, wqp6.OqpR c, QVaW.VVav<bool, bool, string> d)
    {
        bool e;
        bool f;
        // bool.TryParse accepts only true and false text, ignoring case and surrounding spaces, so
        // values such as 1 or yes give the error result.
        if (!bool.TryParse(M1Np(a, c), out e) || !bool.TryParse(M1Np(b, c), out f))
        {
            return Error();
        }

        return d(e, f);
    }

    private string ApplyComparison(eLxi.mLxb a, eLxi.mLxb b, wqp6.OqpR c, QVaW.VVav<object, object, string> d)
    {
        string e = M1Np(a, c);
        string f = M1Np(b, c);
        // Comparison runs only while W1Va is false; otherwise it gives the error result.
        if (!W1Va)
        {
            double g;
            double i;
            // Operands are tried as numbers first, then as booleans, and compared as strings when
            // neither fits for both; "2" and "2.0" compare as numbers, "true" and "1" as strings.
            if (!double.TryParse(e, out g) || !double.TryParse(f, out i))
            {
                bool j;
                bool k;
                if (!bool.TryParse(e, out j) || !bool.TryParse(f, out k))
                {
                    return d(e, f);
                }

                return d(j as object, k as object);
            }

            return d(g as object, i as object);
        }

        return Error();
    }

    private string EvaluateUnaryOperation(qqzz.Vqzp op, eLxi.mLxb operand, wqp6.OqpR context)
    {
        string name = op.ToString();
        if (name == lLQ0.ELQe.ULf1(80964))
        {
            LVaf.gVah<double, string> operation = IxEvaluator.awu.klu;
            if (operation == null)
            {
                operation = new LVaf.gVah<double, string>(IxEvaluator.awu.kla.kmw);
                IxEvaluator.awu.klu = operation;
            }

            return ApplyUnaryNumberOperation(operand, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(18804))
        {
            LVaf.gVah<double, string> operation = IxEvaluator.awu.klv;
            if (operation == null)
            {
                operation = new LVaf.gVah<double, string>(IxEvaluator.awu.kla.kmx);
                IxEvaluator.awu.klv = operation;
            }

            return ApplyUnaryNumberOperation(operand, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(328238))
        {
            LVaf.gVah<bool, string> operation = IxEvaluator.awu.klw;
            if (operation == null)
            {
                operation = new LVaf.gVah<bool, string>(IxEvaluator.awu.kla.kmy);
                IxEvaluator.awu.klw = operation;
            }

            return ApplyUnaryBooleanOperation(operand, context, operation);
        }

        return Error();
    }

    private string ApplyUnaryNumberOperation(eLxi.mLxb a, wqp6.OqpR b, LVaf.gVah<double, string> c)
    {
        double d;
        if (!double.TryParse(M1Np(a, b), out d))
        {
            return Error();
        }

        return c(d);
    }

    private string ApplyUnaryBooleanOperation(eLxi.mLxb a, wqp6.OqpR b, LVaf.gVah<bool, string> c)
    {
        bool d;
        if (!bool.TryParse(M1Np(a, b), out d))
        {
            return Error();
        }

        return c(d);
    }

    public void i1cb()
    {
        // Finish is called only when the shown check on the state stack passes, so repeated calls
        // do not pop more than this check allows.
        if (eVaz.mVap.yV7Q<IxEvaluator.IxState>(s1VX))
        {
            Finish();
        }
    }

    public void Finish()
    {
        // Finish pops one context; only when the stack becomes empty is the top diagram detached
        // and the run-wide fields reset, with -1 as the index value after reset.
        s1VX.Pop();
        if (eVaz.mVap.IsEmpty(s1VX))
        {
            YVS5.dVSP trap = f1V7;
            if (trap != null)
            {
                trap.Dispose();
            }

            i1VZ = null;
            // TopDiagram is used here before it is set to null, so this order must stay.
            TopDiagram.rFrX().fOCB(j1Vn);
            TopDiagram = null;
            k1Vv = null;
            i1V5 = -1;
        }

        RestoreState();
    }

    private void RestoreState()
    {
        // With no context left, e1cm runs instead of applying a state, since Peek on an empty
        // stack would throw.
        if (eVaz.mVap.IsEmpty(s1VX))
        {
            e1cm();
            return;
        }

        ApplyState(s1VX.Peek());
    }

    private void ApplyState(IxEvaluator.IxState state)
    {
        SetState(state, state.Repeater, state.Index);
    }

    /// <summary>
    /// The repeater and its index are passed separately from the state, so a caller can apply a
    /// state with a different repeater position.
    /// </summary>
    private void SetState(IxEvaluator.IxState state, Quaratia.DocumentModel.Objects.Repeater repeater, int repeaterIndex)
    {
        C1VQ = state.Case;
        i1V0 = repeater;
        O1VW = repeaterIndex;
        z1VJ = state.ActionPaths;
        P1V2 = state.IndexPaths;
        n1IM = state.Paths;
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
            H1gZ(ixEvent.K1IY(), args);
        }
        finally
        {
            if (pathTrap != null)
            {
                pathTrap.Dispose();
            }
        }
    }

    private bool IsEventRaised(CF6.oFZ path, Quaratia.Constants.IxEventType eventType)
    {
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
        // A list is created per path on first use; the same list is kept in the closure so the
        // returned disposable acts on that list even if the dictionary changes later.
        if (!y1Ic.ContainsKey(path))
        {
            y1Ic[path] = new System.Collections.Generic.List<Quaratia.Constants.IxEventType>();
        }

        closure.events = y1Ic[path];
        // Adding before the handler runs is what makes IsEventRaised true during nested raises on
        // the same path.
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
        // The path is copied before it is stored as the active path, so later changes to the
        // caller's path cannot alter the pushed context.
        path = (CF6.oFZ)path.Copy();
        // When the copied path is as long as the current one and there are no pending actions or
        // paths, no new context is pushed and only the returned disposable's callback runs.
        if (path.H0JO().Count == i1VZ.H0JO().Count
            && eVaz.mVap.IsEmpty(z1VJ.Keys)
            && eVaz.mVap.owv(n1IM))
        {
            return new YVS5.dVSP(new rVaK.dVau(closure.kpu), null);
        }

        closure.oldActivePath = f1II;
        // The first nested push records the outermost path as the active path; later pushes keep
        // it and only remember the previous value in the closure.
        if (f1II == null)
        {
            f1II = i1VZ;
        }

        pJE.tJh diagram;
        // An empty path segment list means the top diagram; otherwise the path must resolve to a
        // reference diagram object, and its referred master's diagram becomes the context.
        if (path.F0Ja().Count == 0)
        {
            diagram = TopDiagram;
        }
        else
        {
            diagram = ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)R1Vm(path, true).j0JW(TopDiagram))
                .ReferredMaster.Diagram;
        }

        closure.oldPath = i1VZ;
        i1VZ = path;
        // Each pushed context starts with fresh action, index and path collections, so nested
        // interactions do not share pending work with their parent.
        z1VJ = new System.Collections.Generic.Dictionary<IxAction, System.Collections.Generic.List<CF6.oFZ>>();
        P1V2 = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CF6.oFZ>>();
        n1IM = new System.Collections.Generic.List<CF6.oFZ>();
        // The new state is pushed before RestoreState so the evaluator fields are loaded from this
        // new top entry.
        s1VX.Push(new IxEvaluator.IxState(diagram, i1V0, O1VW, z1VJ, P1V2, n1IM));
        closure.diagramTrap = CF6.oFZ.f0J0(diagram);
        RestoreState();
        return new YVS5.dVSP(new rVaK.dVau(closure.kpv), null);
    }
}
