namespace Quaratia.DocumentModel.Interaction
{
  public partial class IxEvaluator
  {
    private RIkh.WIkm Data
    {
      get
      {
        return i1V0.Data;
      }
    }

    private pJE.tJh k1Vv;

    private COnD.eOn7 j1Vn;

    private System.Collections.Generic.Dictionary<string, NOWU.GOW1> f1Ve;

    private SOWk.CacheableImageSource H1VS;

    private c17M.P17A a1Vu;

    private YJv.oJ2 A1VK;

    private CF6.oFZ W1Vl;

    private YVS5.dVSP f1V7;

    private YJv.oJ2 W1VD;

    private CF6.oFZ B1VC;

    private YJv.oJ2 h1VR;

    private CF6.oFZ G1V6;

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
          k1Vv = ((oyUQ.gyUo)(object)repeater.Vmsi()).Diagram;
        }
        else
        {
          k1Vv = C1VQ;
        }

        uODH.DOD9 document = C1VQ.rFrX();
        j1Vn = document.dOCi();
        if (topLevel)
        {
          // Only a top-level run resets the document to its default adaptive view; repeater item
          // runs keep the current view.
          L1Ir = document.DefaultAdaptiveView;
          document.fOCB(L1Ir);
          if (updateFragment)
          {
            diagram.PageFragment.Update(cOf5.oOfP.Normal(L1Ir, false, false, true, true));
          }
        }

        System.Collections.Generic.IEnumerable<NOWU.GOW1> variables = document.GlobalVariableSet.mOWe();
        // The key selector delegate is created once and cached in a static field for later calls.
        LVaf.gVah<NOWU.GOW1, string> keySelector = IxEvaluator.awu.klb;
        if (keySelector == null)
        {
          keySelector = new LVaf.gVah<NOWU.GOW1, string>(IxEvaluator.awu.kla.kmd);
          IxEvaluator.awu.klb = keySelector;
        }

        f1Ve = eVaz.mVap.aVR0<NOWU.GOW1, string>(variables, keySelector);
        f1V7 = uqp8.kqp4.pqpJ(document.GlobalVariableSet);
        i1VZ = new CF6.oFZ(C1VQ.Vmsi(), null, null, default(System.Guid));
        h1gJ(diagram.DiagramObjects, false, false, false);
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
        System.IDisposable repeaterScope = i1V0 != null ? x1VM() : null;
        using (repeaterScope)
        {
          H1gZ(eVaz.mVap.QVDO<IxCase>(cases), repeater);
        }

        A1g6(null);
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
          // group that matched, so indexes passed to c1Vs count matched groups, not all groups.
          if (ixCase.IsNewIfGroup)
          {
            if (matched)
            {
              c1Vs(groupIndex);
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
            if (ixCase.Condition == null || bool.TryParse(y1NS(ixCase.Condition), out result) && result && !W1Va)
            {
              matched = true;
              f1gp(ixCase);
            }
          }
        }

        // The last group has no following IsNewIfGroup case to close it, so it is closed here when
        // it matched.
        if (matched)
        {
          c1Vs(groupIndex);
        }
      }
    }

    /// <summary>
    /// Only actions whose type name is in a1Vp carry explicit object paths; any other action yields
    /// an empty sequence.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<CF6.oFZ> B1gS(object action)
    {
      if (!eVaz.mVap.IVRU<string>(a1Vp, ((wORE.RORG)action).TypeName))
      {
        return new CF6.oFZ[0];
      }

      return ((IxDiagramObjectPathsAction)action).ActualDiagramObjectPaths;
    }

    /// <summary>
    /// Builds the target maps only for a top-level run; inside a repeater the maps pushed with the
    /// outer state are kept. Each path keeps only the last action and group that target it, because
    /// later cases overwrite earlier entries in the dictionary.
    /// </summary>
    private void C1gu(System.Collections.Generic.IEnumerable<IxCase> cases)
    {
      if (i1V0 != null)
      {
        return;
      }

      System.Collections.Generic.Dictionary<CF6.oFZ, MV8j.aV89<IxAction, int>> targets = new System.Collections.Generic.Dictionary<CF6.oFZ, MV8j.aV89<IxAction, int>>((System.Collections.Generic.IEqualityComparer<CF6.oFZ>)CF6.oFZ.s0Jq());
      int groupIndex = 0;
      bool first = true;
      foreach (IxCase ixCase in cases)
      {
        // Group numbering starts at 0, so the first case never advances it even when flagged as a
        // new group. For example, flags true, false, true give groups 0, 0, 1.
        if (ixCase.IsNewIfGroup && !first)
        {
          ++groupIndex;
        }

        first = false;
        System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>> repeaters = a1gK(null, null);
        LVaf.gVah<IxAction, bool> filter = IxEvaluator.awu.klc;
        if (filter == null)
        {
          filter = new LVaf.gVah<IxAction, bool>(IxEvaluator.awu.kla.kme);
          IxEvaluator.awu.klc = filter;
        }

        foreach (IxAction action in eVaz.mVap.hVCH<IxAction>(ixCase.V1gA(), filter))
        {
          // This action type targets every repeater on the top diagram rather than its own listed
          // paths.
          if (action.TypeName == lLQ0.ELQe.ULf1(59156))
          {
            foreach (MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ> repeaterEntry in repeaters)
            {
              targets[repeaterEntry.BV8v()] = new MV8j.aV89<IxAction, int>(action, groupIndex);
            }

            continue;
          }

          foreach (CF6.oFZ path in B1gS(action))
          {
            targets[path] = new MV8j.aV89<IxAction, int>(action, groupIndex);
          }
        }
      }

      // Rebuilt from scratch so targets from a previous evaluation do not linger. z1VJ maps each
      // action to its paths and P1V2 maps each group index to its paths.
      z1VJ.Clear();
      P1V2.Clear();
      foreach (System.Collections.Generic.KeyValuePair<CF6.oFZ, MV8j.aV89<IxAction, int>> entry in targets)
      {
        CF6.oFZ path = entry.Key;
        MV8j.aV89<IxAction, int> target = entry.Value;
        if (!z1VJ.ContainsKey(target.First))
        {
          z1VJ[target.First] = new System.Collections.Generic.List<CF6.oFZ>();
        }

        z1VJ[target.First].Add(path);
        if (!P1V2.ContainsKey(target.BV8v()))
        {
          P1V2[target.BV8v()] = new System.Collections.Generic.List<CF6.oFZ>();
        }

        P1V2[target.BV8v()].Add(path);
      }
    }

    /// <summary>
    /// Collects every repeater reachable from the diagram with its path. Reference objects add a
    /// path level and recurse into the referenced diagram; dynamic panel states are searched with
    /// the same parent path, so panels add no path level.
    /// </summary>
    private System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>> a1gK(CF6.oFZ parentPath = null, pJE.tJh diagram = null)
    {
      if (diagram == null)
      {
        diagram = TopDiagram;
      }

      if (parentPath == null)
      {
        parentPath = new CF6.oFZ(diagram.Vmsi(), null, null, default(System.Guid));
      }

      System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>> result = new System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>>();
      foreach (YJv.oJ2 diagramObject in diagram.DiagramObjects)
      {
        Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference = diagramObject as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
        Quaratia.DocumentModel.Objects.DynamicPanel panel = diagramObject as Quaratia.DocumentModel.Objects.DynamicPanel;
        Quaratia.DocumentModel.Objects.Repeater repeater = diagramObject as Quaratia.DocumentModel.Objects.Repeater;
        if (reference != null)
        {
          CF6.oFZ referencePath = (CF6.oFZ)parentPath.Copy();
          referencePath.F0Ja().Add(reference.EmsJ());
          referencePath.H0JO().Add(reference.EmsJ());
          result.AddRange(a1gK(referencePath, reference.Diagram));
          continue;
        }

        if (panel != null)
        {
          foreach (SyMy.ByMI panelDiagram in panel.PanelDiagrams)
          {
            result.AddRange(a1gK(parentPath, panelDiagram));
          }

          continue;
        }

        if (repeater != null)
        {
          CF6.oFZ repeaterPath = (CF6.oFZ)parentPath.Copy();
          repeaterPath.SetWidgetId(repeater.EmsJ());
          result.Add(new MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, CF6.oFZ>(repeater, repeaterPath));
        }
      }

      return result;
    }

    /// <summary>
    /// Flags the condition as failed when the value is false, and keeps any earlier failure.
    /// </summary>
    private bool K1gl(bool value)
    {
      W1Va = W1Va | !value;
      return value;
    }

    /// <summary>
    /// Sets the object that "this" refers to for the duration of the scope; disposing restores the
    /// previous object and path.
    /// </summary>
    private System.IDisposable k1ga(YJv.oJ2 thisObject)
    {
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
        B1VC = (CF6.oFZ)i1VZ.Copy();
        B1VC.SetWidgetId(W1VD.EmsJ());
      }

      return new YVS5.dVSP(new rVaK.dVau(restore.kng), null);
    }

    private System.IDisposable N1gk()
    {
      return m1g7(A1VK, W1Vl);
    }

    /// <summary>
    /// When not already inside a repeater and the path's two segment lists differ in length, the
    /// target lies inside a repeater. The shared leading segments are copied and the first
    /// differing segment names the repeater, which becomes the current repeater for the scope.
    /// </summary>
    private System.IDisposable m1g7(YJv.oJ2 target, CF6.oFZ path = null)
    {
      IxEvaluator.aww restore = new IxEvaluator.aww();
      restore.knh = this;
      restore.oldRepeater = i1V0;
      restore.oldTarget = h1VR;
      restore.oldPath = G1V6;
      if (i1V0 == null && path != null && path.F0Ja().Count != path.H0JO().Count)
      {
        CF6.oFZ repeaterPath = new CF6.oFZ(path.Vmsi(), null, null, default(System.Guid));
        for (int index = 0; index < path.H0JO().Count; ++index)
        {
          // Running past the end of the shorter list also counts as the point where the lists
          // differ.
          if (index == path.F0Ja().Count || path.F0Ja()[index] != path.H0JO()[index])
          {
            repeaterPath.SetWidgetId(path.H0JO()[index]);
            break;
          }

          repeaterPath.F0Ja().Add(path.H0JO()[index]);
          repeaterPath.H0JO().Add(path.H0JO()[index]);
        }

        i1V0 = (Quaratia.DocumentModel.Objects.Repeater)p1Nx(repeaterPath);
      }

      h1VR = target;
      G1V6 = (CF6.oFZ)i1VZ.Copy();
      G1V6.SetWidgetId(h1VR.EmsJ());
      return new YVS5.dVSP(new rVaK.dVau(restore.kni), null);
    }

    private COnD.eOn7 L1Ir;

    private CF6.oFZ f1II;

    private System.Nullable<global::Quaratia.Geometry.Vector2D> R1Iy;

    private Quaratia.DocumentModel.Objects.Screenshot e1VP;

    public bool z1V8;
  }
}
