/*
 * Works out which diagram object paths each interaction action, and each if-group, ends up
 * targeting, and keeps a current "this" object with its path. C1gu walks the cases in order and
 * records, for each path, the last action that targets it and that action's group index. It then
 * inverts that record into z1VJ (action to paths) and P1V2 (group index to paths). a1gK supplies
 * repeater paths for one action type. k1ga swaps the current object and returns a disposable built
 * on a callback to put the old one back.
 */
namespace Quaratia.DocumentModel.Interaction
{
  public partial class IxEvaluator
  {
    private UJo.BJY Data
    {
      get
      {
        return i1V0.Data;
      }
    }

    private pJE.tJh k1Vv;

    private Jm8.Pma j1Vn;

    private System.Collections.Generic.Dictionary<string, XmI.zm1> f1Ve;

    private BmV.ImageAsset H1VS;

    private Y2a.I2u a1Vu;

    private YJv.oJ2 A1VK;

    private CF6.oFZ W1Vl;

    private YVS5.dVSP f1V7;

    private YJv.oJ2 W1VD;

    private CF6.oFZ B1VC;

    private YJv.oJ2 h1VR;

    private CF6.oFZ G1V6;

    public static System.Collections.Generic.IEnumerable<CF6.oFZ> B1gS(object action)
    {
      // Only actions whose type name is in a1Vp are read as path actions; any other action yields
      // an empty sequence.
      if (!eVaz.mVap.IVRU<string>(a1Vp, ((wORE.RORG)action).TypeName))
      {
        return new CF6.oFZ[0];
      }

      return ((IxDiagramObjectPathsAction)action).ActualDiagramObjectPaths;
    }

    private void C1gu(System.Collections.Generic.IEnumerable<IxCase> cases)
    {
      // The maps are rebuilt only while i1V0 is null.
      if (i1V0 != null)
      {
        return;
      }

      // Later writes overwrite earlier ones, so each path keeps the last action in case order. For
      // example, if case 1's action A and case 2's action B both target P, P maps to B.
      System.Collections.Generic.Dictionary<CF6.oFZ, ValueTypes.ValuePair<IxAction, int>> targets = new System.Collections.Generic.Dictionary<CF6.oFZ, ValueTypes.ValuePair<IxAction, int>>((System.Collections.Generic.IEqualityComparer<CF6.oFZ>)CF6.oFZ.s0Jq());
      int groupIndex = 0;
      bool first = true;
      foreach (IxCase ixCase in cases)
      {
        // The first case never increments, so groups count from 0. For example, cases flagged new,
        // not new, new get indices 0, 0, 1.
        if (ixCase.IsNewIfGroup && !first)
        {
          ++groupIndex;
        }

        first = false;
        // The repeater list is collected again from the top diagram for every case.
        System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>> repeaters = a1gK(null, null);
        // The filter delegate is created once and cached. TakeWhile stops at the first action the
        // filter rejects, so later actions in that case are ignored.
        System.Func<IxAction, bool> filter = IxEvaluator.awu.klc;
        if (filter == null)
        {
          filter = new System.Func<IxAction, bool>(IxEvaluator.awu.kla.kme);
          IxEvaluator.awu.klc = filter;
        }

        foreach (IxAction action in System.Linq.Enumerable.TakeWhile(ixCase.IxActions(), filter))
        {
          // Actions of this type target every repeater found instead of their own paths.
          if (action.TypeName == lLQ0.ELQe.ULf1(59156))
          {
            foreach (ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ> repeaterEntry in repeaters)
            {
              targets[repeaterEntry.Second] = new ValueTypes.ValuePair<IxAction, int>(action, groupIndex);
            }

            continue;
          }

          foreach (CF6.oFZ path in B1gS(action))
          {
            targets[path] = new ValueTypes.ValuePair<IxAction, int>(action, groupIndex);
          }
        }
      }

      // Both maps are cleared before refilling. A path lands in exactly one action list and one
      // group list.
      z1VJ.Clear();
      P1V2.Clear();
      foreach (System.Collections.Generic.KeyValuePair<CF6.oFZ, ValueTypes.ValuePair<IxAction, int>> entry in targets)
      {
        CF6.oFZ path = entry.Key;
        ValueTypes.ValuePair<IxAction, int> target = entry.Value;
        if (!z1VJ.ContainsKey(target.First))
        {
          z1VJ[target.First] = new System.Collections.Generic.List<CF6.oFZ>();
        }

        z1VJ[target.First].Add(path);
        if (!P1V2.ContainsKey(target.Second))
        {
          P1V2[target.Second] = new System.Collections.Generic.List<CF6.oFZ>();
        }

        P1V2[target.Second].Add(path);
      }
    }

    /// <summary>
    /// Recurses from the top diagram with a root path by default. Reference objects extend the path
    /// and descend into their diagram, and dynamic panels descend into each panel diagram on the
    /// same path. Repeaters yield a path with their widget id, and their contents are not searched.
    /// </summary>
    private System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>> a1gK(CF6.oFZ parentPath = null, pJE.tJh diagram = null)
    {
      if (diagram == null)
      {
        diagram = TopDiagram;
      }

      if (parentPath == null)
      {
        parentPath = new CF6.oFZ(diagram.Vmsi(), null, null, default(System.Guid));
      }

      System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>> result = new System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>>();
      foreach (YJv.oJ2 diagramObject in diagram.DiagramObjects)
      {
        Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference = diagramObject as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
        Quaratia.DocumentModel.Objects.DynamicPanel panel = diagramObject as Quaratia.DocumentModel.Objects.DynamicPanel;
        Quaratia.DocumentModel.Objects.Repeater repeater = diagramObject as Quaratia.DocumentModel.Objects.Repeater;
        if (reference != null)
        {
          // The path is copied so that extending it does not alter the path its siblings use.
          CF6.oFZ referencePath = (CF6.oFZ)parentPath.Copy();
          referencePath.F0Ja().Add(reference.EmsJ());
          referencePath.H0JO().Add(reference.EmsJ());
          result.AddRange(a1gK(referencePath, reference.Diagram));
          continue;
        }

        if (panel != null)
        {
          foreach (yYd.cYx panelDiagram in panel.PanelDiagrams)
          {
            result.AddRange(a1gK(parentPath, panelDiagram));
          }

          continue;
        }

        if (repeater != null)
        {
          CF6.oFZ repeaterPath = (CF6.oFZ)parentPath.Copy();
          repeaterPath.SetWidgetId(repeater.EmsJ());
          result.Add(new ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>(repeater, repeaterPath));
        }
      }

      return result;
    }

    private bool K1gl(bool value)
    {
      // W1Va is sticky: once any false value passes through, it stays true. The value is returned
      // unchanged, so a condition can be wrapped inline.
      W1Va = W1Va | !value;
      return value;
    }

    private System.IDisposable k1ga(YJv.oJ2 thisObject)
    {
      // The previous object and path are captured before being replaced. Nested calls need their
      // disposables released in reverse order.
      IxEvaluator.awv restore = new IxEvaluator.awv();
      restore.knf = this;
      restore.oldThis = W1VD;
      restore.oldPath = B1VC;
      W1VD = thisObject;
      if (W1VD == null)
      {
        B1VC = null;
      }
      else
      {
        // The new path copies i1VZ with the object's widget id; a null object clears the path.
        B1VC = (CF6.oFZ)i1VZ.Copy();
        B1VC.SetWidgetId(W1VD.EmsJ());
      }

      return new YVS5.dVSP(new rVaK.dVau(restore.Restore), null);
    }

    private Jm8.Pma L1Ir;

    private CF6.oFZ f1II;

    private System.Nullable<global::Geometry.Vector2D> R1Iy;

    private Quaratia.DocumentModel.Objects.Screenshot e1VP;

    public bool z1V8;
  }
}
