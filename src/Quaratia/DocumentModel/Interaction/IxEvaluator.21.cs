// Out half of IxEvaluator: members moved here from IxEvaluator.17.cs because they wait on pieces the
// tree does not hold: build A's binary/unary expression steps wait on its expression evaluator M1Np
// (an eLxi.mLxb in a wqp6.OqpR scope, lost); Finish and E1gX use build C's document (uCEn, with its
// forced adaptive view Im0p/sm0X; its variables YsjD are XmI.zm1) but the fields they fill (j1Vn,
// L1Ir: COnD.eOn7; f1Ve, awu.klb: NOWU.GOW1; f1V7 from uqp8.kqp4.pqpJ over wqp6.OqpR) are still build A's types in
// Quaratia.Diagram.Interaction.Evaluator.IxEvaluator.cs and IxEvaluator.13.cs, and E1gX calls the lost
// setup step T1g2.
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
            System.Func<double, double, string> operation = IxEvaluator.awu.klh;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmj);
                IxEvaluator.awu.klh = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(18804))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.kli;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmk);
                IxEvaluator.awu.kli = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(80970))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.klj;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kml);
                IxEvaluator.awu.klj = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(28644))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.klk;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmm);
                IxEvaluator.awu.klk = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(18342))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.kll;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmn);
                IxEvaluator.awu.kll = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82634))
        {
            System.Func<object, object, string> operation = IxEvaluator.awu.klm;
            if (operation == null)
            {
                operation = new System.Func<object, object, string>(IxEvaluator.awu.kla.kmo);
                IxEvaluator.awu.klm = operation;
            }

            // These two operators compare any value type, so they go through ApplyComparison
            // rather than the number path.
            return ApplyComparison(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82642))
        {
            System.Func<object, object, string> operation = IxEvaluator.awu.kln;
            if (operation == null)
            {
                operation = new System.Func<object, object, string>(IxEvaluator.awu.kla.kmp);
                IxEvaluator.awu.kln = operation;
            }

            return ApplyComparison(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82650))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.klo;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmq);
                IxEvaluator.awu.klo = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82656))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.klp;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmr);
                IxEvaluator.awu.klp = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82664))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.klq;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kms);
                IxEvaluator.awu.klq = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82670))
        {
            System.Func<double, double, string> operation = IxEvaluator.awu.klr;
            if (operation == null)
            {
                operation = new System.Func<double, double, string>(IxEvaluator.awu.kla.kmt);
                IxEvaluator.awu.klr = operation;
            }

            return ApplyNumberOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(79312))
        {
            System.Func<bool, bool, string> operation = IxEvaluator.awu.kls;
            if (operation == null)
            {
                operation = new System.Func<bool, bool, string>(IxEvaluator.awu.kla.kmu);
                IxEvaluator.awu.kls = operation;
            }

            return ApplyBooleanOperation(left, right, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(82678))
        {
            System.Func<bool, bool, string> operation = IxEvaluator.awu.klt;
            if (operation == null)
            {
                operation = new System.Func<bool, bool, string>(IxEvaluator.awu.kla.kmv);
                IxEvaluator.awu.klt = operation;
            }

            return ApplyBooleanOperation(left, right, context, operation);
        }

        // An operator name not listed here yields the error result rather than throwing.
        return Error();
    }

    private string ApplyNumberOperation(eLxi.mLxb a, eLxi.mLxb b, wqp6.OqpR c, System.Func<double, double, string> d)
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

    private string ApplyBooleanOperation(eLxi.mLxb a, eLxi.mLxb b, wqp6.OqpR c, System.Func<bool, bool, string> d)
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

    private string ApplyComparison(eLxi.mLxb a, eLxi.mLxb b, wqp6.OqpR c, System.Func<object, object, string> d)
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
            System.Func<double, string> operation = IxEvaluator.awu.klu;
            if (operation == null)
            {
                operation = new System.Func<double, string>(IxEvaluator.awu.kla.kmw);
                IxEvaluator.awu.klu = operation;
            }

            return ApplyUnaryNumberOperation(operand, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(18804))
        {
            System.Func<double, string> operation = IxEvaluator.awu.klv;
            if (operation == null)
            {
                operation = new System.Func<double, string>(IxEvaluator.awu.kla.kmx);
                IxEvaluator.awu.klv = operation;
            }

            return ApplyUnaryNumberOperation(operand, context, operation);
        }

        if (name == lLQ0.ELQe.ULf1(328238))
        {
            System.Func<bool, string> operation = IxEvaluator.awu.klw;
            if (operation == null)
            {
                operation = new System.Func<bool, string>(IxEvaluator.awu.kla.kmy);
                IxEvaluator.awu.klw = operation;
            }

            return ApplyUnaryBooleanOperation(operand, context, operation);
        }

        return Error();
    }

    private string ApplyUnaryNumberOperation(eLxi.mLxb a, wqp6.OqpR b, System.Func<double, string> c)
    {
        double d;
        if (!double.TryParse(M1Np(a, b), out d))
        {
            return Error();
        }

        return c(d);
    }

    private string ApplyUnaryBooleanOperation(eLxi.mLxb a, wqp6.OqpR b, System.Func<bool, string> c)
    {
        bool d;
        if (!bool.TryParse(M1Np(a, b), out d))
        {
            return Error();
        }

        return c(d);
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
            TopDiagram.uCEn().sm0X(j1Vn);
            TopDiagram = null;
            k1Vv = null;
            i1V5 = -1;
        }

        RestoreState();
    }

    public void E1gX(pJE.tJh diagram, System.Collections.Generic.IEnumerable<IxCase> cases, Quaratia.DocumentModel.Objects.Repeater repeater = null, int itemId = 0, int position = -1, bool pushOnly = false, bool skipPathScope = false, bool updateFragment = true, Quaratia.DocumentModel.Objects.Screenshot screenshot = null, bool initialStep = true, bool persistFlag = true)
    {
      bool topLevel = repeater == null;
      C1VQ = diagram;
      i1V0 = repeater;
      O1VW = itemId;
      pJE.tJh current = C1VQ;
      // Per-evaluation setup runs only when no state is stacked, so nested calls reuse the
      // globals, variables and root path of the outermost call.
      if (eVaz.mVap.IsEmpty((object)s1VX))
      {
        i1V5 = position;
        e1VP = screenshot;
        t1Vk = false;
        TopDiagram = current;
        if (repeater != null)
        {
          k1Vv = ((yFn.SFf)(object)repeater.Vmsi()).Diagram;
        }
        else
        {
          k1Vv = C1VQ;
        }

        wxsG.ixs8 document = C1VQ.uCEn();
        j1Vn = document.Im0p();
        if (topLevel)
        {
          // Only a top-level run resets the document to its default adaptive view; repeater item
          // runs keep the current view.
          L1Ir = document.DefaultAdaptiveView;
          document.sm0X(L1Ir);
          if (updateFragment)
          {
            diagram.PageFragment.Diagram.Update(Qwt.awv.Normal(L1Ir, false, false, true, true));
          }
        }

        System.Collections.Generic.IEnumerable<XmI.zm1> variables = document.GlobalVariableSet.YsjD();
        // The key selector delegate is created once and cached in a static field for later calls.
        System.Func<XmI.zm1, string> keySelector = IxEvaluator.awu.klb;
        if (keySelector == null)
        {
          keySelector = new System.Func<XmI.zm1, string>(IxEvaluator.awu.kla.kmd);
          IxEvaluator.awu.klb = keySelector;
        }

        f1Ve = System.Linq.Enumerable.ToDictionary(variables, keySelector);
        f1V7 = uqp8.kqp4.pqpJ(new IxEvaluator.GlobalVariableTable(f1Ve));
        i1VZ = new CF6.oFZ(C1VQ.Vmsi(), null, null, default(System.Guid));
        PropagateStates(diagram.DiagramObjects, false, false, false);
        if (initialStep)
        {
          T1g2(null, false);
        }

        a1V4 = persistFlag;
      }

      // State is pushed even when pushOnly is set, so a caller can establish the context without
      // running any case.
      s1VX.Push(new IxEvaluator.IxState(C1VQ, i1V0, O1VW, z1VJ, P1V2, n1IM));
      if (pushOnly)
      {
        return;
      }

      // Scopes are disposed in reverse order: the repeater scope ends before appearance is
      // refreshed, and the path scope ends after it.
      System.IDisposable pathScope = skipPathScope ? null : CF6.oFZ.f0J0(current);
      using (pathScope)
      {
        System.IDisposable repeaterScope = i1V0 != null ? SaveDirtyState() : null;
        using (repeaterScope)
        {
          H1gZ(eVaz.mVap.QVDO<IxCase>(cases), repeater);
        }

        A1g6(null);
      }
    }
}
