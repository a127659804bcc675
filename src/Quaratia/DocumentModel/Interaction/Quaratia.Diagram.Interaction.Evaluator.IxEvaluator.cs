/*
 * Runs interaction cases against a diagram and then refreshes the visual style state of the
 * diagram's objects. E1gX is the entry point: on the outermost call, when the state stack is
 * empty, it sets up the shared fields (top diagram, root path, variables, adaptive view). It then
 * pushes an IxState snapshot and runs the cases through H1gZ inside optional path and repeater
 * scopes. H1gZ evaluates the cases in if-groups, and for top-level evaluation C1gu first records
 * which object paths each action and each group targets. Helpers such as k1ga, m1g7 and v1g5
 * change the current-object fields and return disposables that hold the previous values.
 */
namespace Quaratia.DocumentModel.Interaction
{
  public partial class IxEvaluator
  {
    /// <summary>
    /// Diagram of the current E1gX call; it is overwritten on every call, including nested ones,
    /// while TopDiagram is set only on the outermost call.
    /// </summary>
    private SIDp.xID2 C1VQ;

    public SIDp.xID2 TopDiagram
    {
      get
      {
        return v1Vf;
      }
      private set
      {
        v1Vf = value;
      }
    }

    private RIkh.WIkm Data
    {
      get
      {
        return i1V0.Data;
      }
    }

    private SIDp.xID2 v1Vf;

    /// <summary>
    /// Set on the outermost call to the repeater's own diagram when a repeater is given, otherwise
    /// to the evaluated diagram.
    /// </summary>
    private SIDp.xID2 k1Vv;

    private COnD.eOn7 j1Vn;

    private System.Collections.Generic.Dictionary<string, NOWU.GOW1> f1Ve;

    private Quaratia.DocumentModel.Objects.Repeater i1V0;

    /// <summary>
    /// Item id passed to E1gX; ItemId reports it only while a repeater is set.
    /// </summary>
    private int O1VW;

    /// <summary>
    /// An empty stack marks the outermost E1gX call, which is the only call that reinitialises the
    /// shared state below.
    /// </summary>
    private readonly System.Collections.Generic.Stack<IxEvaluator.IxState> s1VX;

    private iygO.AygU i1VZ;

    private SOWk.CacheableImageSource H1VS;

    private c17M.P17A a1Vu;

    private eI6b.FI6j A1VK;

    private iygO.AygU W1Vl;

    /// <summary>
    /// Error flag for the condition being evaluated: H1gZ clears it before each condition, and
    /// Error() and K1gl set it.
    /// </summary>
    private bool W1Va;

    /// <summary>
    /// Set by Error() and cleared only at the start of an outermost E1gX call, so it stays true if
    /// any condition in the whole run reported an error.
    /// </summary>
    public bool t1Vk;

    private YVS5.dVSP f1V7;

    private eI6b.FI6j W1VD;

    private iygO.AygU B1VC;

    private eI6b.FI6j h1VR;

    private iygO.AygU G1V6;

    /// <summary>
    /// When pushOnly is true, the state is pushed and nothing runs. Otherwise the cases run and the
    /// style states of the current diagram are refreshed afterwards.
    /// </summary>
    public void E1gX(SIDp.xID2 diagram, System.Collections.Generic.IEnumerable<IxCase> cases, Quaratia.DocumentModel.Objects.Repeater repeater = null, int itemId = 0, int position = -1, bool pushOnly = false, bool skipPathScope = false, bool updateFragment = true, Quaratia.DocumentModel.Objects.Screenshot screenshot = null, bool initialStep = true, bool persistFlag = true)
    {
      // A null repeater means top-level evaluation; only then are the adaptive view and page
      // fragment updated.
      bool topLevel = repeater == null;
      C1VQ = diagram;
      i1V0 = repeater;
      O1VW = itemId;
      SIDp.xID2 current = C1VQ;
      if (eVaz.mVap.IsEmpty((object)s1VX))
      {
        i1V5 = position;
        e1VP = screenshot;
        t1Vk = false;
        TopDiagram = current;
        if (repeater != null)
        {
          k1Vv = ((oyUQ.gyUo)(object)repeater.FORD()).Diagram;
        }
        else
        {
          k1Vv = C1VQ;
        }

        uODH.DOD9 document = C1VQ.rFrX();
        j1Vn = document.dOCi();
        if (topLevel)
        {
          L1Ir = document.DefaultAdaptiveView;
          document.fOCB(L1Ir);
          if (updateFragment)
          {
            diagram.PageFragment.Update(cOf5.oOfP.Normal(L1Ir, false, false, true, true));
          }
        }

        System.Collections.Generic.IEnumerable<NOWU.GOW1> variables = document.GlobalVariableSet.mOWe();
        // The key-selector delegate is cached in a static field the first time it is needed and
        // reused on later calls.
        LVaf.gVah<NOWU.GOW1, string> keySelector = IxEvaluator.awu.klb;
        if (keySelector == null)
        {
          keySelector = new LVaf.gVah<NOWU.GOW1, string>(IxEvaluator.awu.kla.kmd);
          IxEvaluator.awu.klb = keySelector;
        }

        f1Ve = eVaz.mVap.aVR0<NOWU.GOW1, string>(variables, keySelector);
        f1V7 = uqp8.kqp4.pqpJ(document.GlobalVariableSet);
        // Root path of the diagram with no extra segments; k1ga and m1g7 copy it to build
        // per-object paths.
        i1VZ = new iygO.AygU(C1VQ.FORD(), null, null, default(System.Guid));
        h1gJ(diagram.DiagramObjects, false, false, false);
        if (initialStep)
        {
          T1g2(null, false);
        }

        a1V4 = persistFlag;
      }

      // The snapshot holds the current diagram, repeater, item id and the target maps, so a nested
      // call's fields are recorded on the stack.
      s1VX.Push(new IxEvaluator.IxState(C1VQ, i1V0, O1VW, z1VJ, P1V2, n1IM));
      if (pushOnly)
      {
        return;
      }

      // A null disposable is allowed in a using statement, so skipping the scope just leaves this
      // variable null.
      System.IDisposable pathScope = skipPathScope ? null : iygO.AygU.LygH(current);
      using (pathScope)
      {
        System.IDisposable repeaterScope = i1V0 != null ? x1VM() : null;
        using (repeaterScope)
        {
          H1gZ(eVaz.mVap.QVDO<IxCase>(cases), repeater);
        }

        // Runs after the repeater scope has closed but still inside the path scope, and refreshes
        // the styles of C1VQ.
        A1g6(null);
      }
    }

    /// <summary>
    /// Returns -1 when no repeater is set, even if a nonzero item id was passed.
    /// </summary>
    public int ItemId
    {
      get
      {
        if (i1V0 == null)
        {
          return -1;
        }

        return O1VW;
      }
    }

    /// <summary>
    /// The first case with a true condition in each if-group runs, and later cases in that group
    /// are skipped. Example: A(new group, false), B(true), C(new group, true), D(true): B runs; at
    /// C, c1Vs(0) is called; C runs and D is skipped; after the loop, c1Vs(1) is called. groupIndex
    /// advances only after a group that matched.
    /// </summary>
    public void H1gZ(System.Collections.Generic.IEnumerable<IxCase> cases, eI6b.FI6j thisObject)
    {
      // The cases are materialised once because both C1gu and the loop below enumerate them.
      System.Collections.Generic.List<IxCase> caseList = eVaz.mVap.lVD1<IxCase>(cases);
      C1gu(caseList);
      bool matched = false;
      int groupIndex = 0;
      using (k1ga(thisObject))
      {
        foreach (IxCase ixCase in caseList)
        {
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
            W1Va = false;
            bool result;
            // A null condition always matches. Otherwise the evaluated text must parse as a
            // boolean, be true, and set no error flag; the empty string returned by Error() fails
            // to parse.
            if (ixCase.Condition == null || bool.TryParse(y1NS(ixCase.Condition), out result) && result && !W1Va)
            {
              matched = true;
              f1gp(ixCase);
            }
          }
        }

        if (matched)
        {
          c1Vs(groupIndex);
        }
      }
    }

    /// <summary>
    /// Returns the action's resolved paths only when its type name is listed in a1Vp; every other
    /// action yields an empty array.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<iygO.AygU> B1gS(object action)
    {
      if (!eVaz.mVap.IVRU<string>(a1Vp, ((wORE.RORG)action).TypeName))
      {
        return new iygO.AygU[0];
      }

      return ((IxDiagramObjectPathsAction)action).ActualDiagramObjectPaths;
    }

    /// <summary>
    /// Only for top-level evaluation. It maps every targeted path to the action and group index
    /// that target it; a later action on the same path overwrites an earlier one. It then inverts
    /// that map into z1VJ (action to paths) and P1V2 (group index to paths).
    /// </summary>
    private void C1gu(System.Collections.Generic.IEnumerable<IxCase> cases)
    {
      if (i1V0 != null)
      {
        return;
      }

      System.Collections.Generic.Dictionary<iygO.AygU, MV8j.aV89<IxAction, int>> targets = new System.Collections.Generic.Dictionary<iygO.AygU, MV8j.aV89<IxAction, int>>((System.Collections.Generic.IEqualityComparer<iygO.AygU>)iygO.AygU.xygG());
      int groupIndex = 0;
      bool first = true;
      foreach (IxCase ixCase in cases)
      {
        // Each new if-group after the first case increments the index, so the first group is 0
        // even if its first case is flagged as a new group.
        if (ixCase.IsNewIfGroup && !first)
        {
          ++groupIndex;
        }

        first = false;
        System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, iygO.AygU>> repeaters = a1gK(null, null);
        LVaf.gVah<IxAction, bool> filter = IxEvaluator.awu.klc;
        if (filter == null)
        {
          filter = new LVaf.gVah<IxAction, bool>(IxEvaluator.awu.kla.kme);
          IxEvaluator.awu.klc = filter;
        }

        foreach (IxAction action in eVaz.mVap.hVCH<IxAction>(ixCase.V1gA(), filter))
        {
          // Actions of this type target every repeater found under the top diagram instead of the
          // paths that B1gS returns.
          if (action.TypeName == lLQ0.ELQe.ULf1(59156))
          {
            foreach (MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, iygO.AygU> repeaterEntry in repeaters)
            {
              targets[repeaterEntry.BV8v()] = new MV8j.aV89<IxAction, int>(action, groupIndex);
            }

            continue;
          }

          foreach (iygO.AygU path in B1gS(action))
          {
            targets[path] = new MV8j.aV89<IxAction, int>(action, groupIndex);
          }
        }
      }

      z1VJ.Clear();
      P1V2.Clear();
      foreach (System.Collections.Generic.KeyValuePair<iygO.AygU, MV8j.aV89<IxAction, int>> entry in targets)
      {
        iygO.AygU path = entry.Key;
        MV8j.aV89<IxAction, int> target = entry.Value;
        if (!z1VJ.ContainsKey(target.First))
        {
          z1VJ[target.First] = new System.Collections.Generic.List<iygO.AygU>();
        }

        z1VJ[target.First].Add(path);
        if (!P1V2.ContainsKey(target.BV8v()))
        {
          P1V2[target.BV8v()] = new System.Collections.Generic.List<iygO.AygU>();
        }

        P1V2[target.BV8v()].Add(path);
      }
    }

    /// <summary>
    /// Walks the diagram recursively. A reference object adds its id to both path lists and
    /// recurses into the referenced diagram. A dynamic panel recurses into each of its panel
    /// diagrams with the same path. A repeater is recorded with its id appended, and its contents
    /// are not searched. Other objects are ignored.
    /// </summary>
    private System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, iygO.AygU>> a1gK(iygO.AygU parentPath = null, SIDp.xID2 diagram = null)
    {
      if (diagram == null)
      {
        diagram = TopDiagram;
      }

      if (parentPath == null)
      {
        parentPath = new iygO.AygU(diagram.FORD(), null, null, default(System.Guid));
      }

      System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, iygO.AygU>> result = new System.Collections.Generic.List<MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, iygO.AygU>>();
      foreach (eI6b.FI6j diagramObject in diagram.DiagramObjects)
      {
        Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference = diagramObject as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
        Quaratia.DocumentModel.Objects.DynamicPanel panel = diagramObject as Quaratia.DocumentModel.Objects.DynamicPanel;
        Quaratia.DocumentModel.Objects.Repeater repeater = diagramObject as Quaratia.DocumentModel.Objects.Repeater;
        if (reference != null)
        {
          // The parent path is copied so that sibling references do not add segments to a shared
          // path.
          iygO.AygU referencePath = (iygO.AygU)parentPath.Copy();
          referencePath.Lygm().Add(reference.bORZ());
          referencePath.Oygw().Add(reference.bORZ());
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
          iygO.AygU repeaterPath = (iygO.AygU)parentPath.Copy();
          repeaterPath.Wygn(repeater.bORZ());
          result.Add(new MV8j.aV89<Quaratia.DocumentModel.Objects.Repeater, iygO.AygU>(repeater, repeaterPath));
        }
      }

      return result;
    }

    /// <summary>
    /// Marks both error flags and returns an empty string, which makes the condition that contains
    /// it fail.
    /// </summary>
    private string Error()
    {
      W1Va = true;
      t1Vk = true;
      return "";
    }

    /// <summary>
    /// Passes the value through unchanged while recording false as an error; for example,
    /// K1gl(false) sets W1Va and returns false.
    /// </summary>
    private bool K1gl(bool value)
    {
      W1Va = W1Va | !value;
      return value;
    }

    /// <summary>
    /// Sets the current "this" object and its path (the root path plus the object's id). The
    /// previous values are kept in the closure object given to the returned disposable.
    /// </summary>
    private System.IDisposable k1ga(eI6b.FI6j thisObject)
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
        // The path is a copy, so appending the object's id leaves i1VZ unchanged.
        B1VC = (iygO.AygU)i1VZ.Copy();
        B1VC.Wygn(W1VD.bORZ());
      }

      return new YVS5.dVSP(new rVaK.dVau(restore.kng), null);
    }

    private System.IDisposable N1gk()
    {
      return m1g7(A1VK, W1Vl);
    }

    /// <summary>
    /// Sets the current target and its path, and it may also set the repeater. The target must not
    /// be null, because its id is appended to the path.
    /// </summary>
    private System.IDisposable m1g7(eI6b.FI6j target, iygO.AygU path = null)
    {
      IxEvaluator.aww restore = new IxEvaluator.aww();
      restore.knh = this;
      restore.oldRepeater = i1V0;
      restore.oldTarget = h1VR;
      restore.oldPath = G1V6;
      // With no current repeater and path lists of different lengths, it rebuilds the repeater's
      // path. It copies the shared prefix and appends the first segment that differs. Example:
      // Oygw [r, p] and Lygm [r] keep r and then append p at index 1.
      if (i1V0 == null && path != null && path.Lygm().Count != path.Oygw().Count)
      {
        iygO.AygU repeaterPath = new iygO.AygU(path.FORD(), null, null, default(System.Guid));
        for (int index = 0; index < path.Oygw().Count; ++index)
        {
          if (index == path.Lygm().Count || path.Lygm()[index] != path.Oygw()[index])
          {
            repeaterPath.Wygn(path.Oygw()[index]);
            break;
          }

          repeaterPath.Lygm().Add(path.Oygw()[index]);
          repeaterPath.Oygw().Add(path.Oygw()[index]);
        }

        i1V0 = (Quaratia.DocumentModel.Objects.Repeater)p1Nx(repeaterPath);
      }

      h1VR = target;
      G1V6 = (iygO.AygU)i1VZ.Copy();
      G1V6.Wygn(h1VR.bORZ());
      return new YVS5.dVSP(new rVaK.dVau(restore.kni), null);
    }

    /// <summary>
    /// Sets every object of the diagram (C1VQ by default) to Normal, ignoring its disabled, error,
    /// selection and hover state.
    /// </summary>
    public void R1gD(SIDp.xID2 diagram = null)
    {
      if (diagram == null)
      {
        diagram = C1VQ;
      }

      foreach (eI6b.FI6j diagramObject in k1gC(diagram))
      {
        diagramObject.jLR8(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, true, false);
      }
    }

    /// <summary>
    /// Flattens the diagram's descendants and expands each one through C1gR.
    /// </summary>
    private System.Collections.Generic.IEnumerable<eI6b.FI6j> k1gC(SIDp.xID2 diagram)
    {
      return eVaz.mVap.mVkR<eI6b.FI6j, eI6b.FI6j>(eIpl.DiagramObjectExtensions.Descendants(diagram.DiagramObjects, false, true, false, true, false, false, null), new LVaf.gVah<eI6b.FI6j, System.Collections.Generic.IEnumerable<eI6b.FI6j>>(C1gR), false);
    }

    [System.Runtime.CompilerServices.IteratorStateMachine(typeof(IxEvaluator.awx))]
    private System.Collections.Generic.IEnumerable<eI6b.FI6j> C1gR(eI6b.FI6j diagramObject)
    {
      IxEvaluator.awx iterator = new IxEvaluator.awx(-2);
      iterator.knn = this;
      iterator.knm = diagramObject;
      return iterator;
    }

    public void A1g6(SIDp.xID2 diagram = null)
    {
      if (diagram == null)
      {
        diagram = C1VQ;
      }

      foreach (eI6b.FI6j diagramObject in k1gC(diagram))
      {
        u1gP(diagramObject);
      }
    }

    /// <summary>
    /// Disabled returns early, so it hides error, selection and hover; Hint can still combine with
    /// it. Example: an enabled, empty, selected text object under a pressed mouse gets
    /// Normal|Hint|Selected|MouseOver|MouseDown.
    /// </summary>
    private void u1gP(eI6b.FI6j diagramObject)
    {
      Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal;
      Quaratia.DocumentModel.Objects.PlainTextObject textObject = diagramObject as Quaratia.DocumentModel.Objects.PlainTextObject;
      if (textObject != null && string.IsNullOrEmpty(textObject.Text))
      {
        state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint;
      }

      if (diagramObject.Disabled)
      {
        state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled;
        diagramObject.jLR8(state, true, false);
        return;
      }

      if (diagramObject.Error)
      {
        state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error;
      }

      if (diagramObject.Selected)
      {
        state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected;
      }

      if (v1g4(diagramObject))
      {
        state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver;
        if (K1Ix)
        {
          state |= Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown;
        }
      }

      diagramObject.jLR8(state, true, false);
    }

    /// <summary>
    /// Refreshes the diagram's styles immediately and returns a disposable that holds the same
    /// diagram.
    /// </summary>
    public System.IDisposable v1g5(SIDp.xID2 diagram)
    {
      IxEvaluator.awy restore = new IxEvaluator.awy();
      restore.knt = this;
      restore.diagram = diagram;
      A1g6(restore.diagram);
      return new YVS5.dVSP(new rVaK.dVau(restore.knu), null);
    }

    /// <summary>
    /// The object counts as hovered only when the hover path is in the same scope as the root path
    /// and ends at this object's id.
    /// </summary>
    private bool v1g4(eI6b.FI6j diagramObject)
    {
      if (K1g8())
      {
        return diagramObject.bORZ() == r1Vz.lygv();
      }

      return false;
    }

    /// <summary>
    /// Compares the Lygm segment lists of the hover path and the root path in order; a missing
    /// hover path or a different length means no match.
    /// </summary>
    private bool K1g8()
    {
      if (r1Vz == null)
      {
        return false;
      }

      if (i1VZ.Lygm().Count != r1Vz.Lygm().Count)
      {
        return false;
      }

      for (int index = 0; index < i1VZ.Lygm().Count; index++)
      {
        if (i1VZ.Lygm()[index] != r1Vz.Lygm()[index])
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Filled by C1gu: each action mapped to the object paths it targets.
    /// </summary>
    private System.Collections.Generic.Dictionary<IxAction, System.Collections.Generic.List<iygO.AygU>> z1VJ;

    /// <summary>
    /// Filled by C1gu: each if-group index mapped to the paths targeted by its actions.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<iygO.AygU>> P1V2;

    /// <summary>
    /// Type names of actions whose targets B1gS reads from ActualDiagramObjectPaths.
    /// </summary>
    public static readonly string[] a1Vp;

    /// <summary>
    /// Hover path read by K1g8 and v1g4.
    /// </summary>
    private iygO.AygU r1Vz;

    /// <summary>
    /// While set, a hovered object also gets MouseDown.
    /// </summary>
    private bool K1Ix;

    private COnD.eOn7 L1Ir;

    private static readonly string[] k1Ig;

    private static readonly string[] f1IN;

    private readonly System.Collections.Generic.Dictionary<iygO.AygU, System.Collections.Generic.List<Quaratia.Constants.IxEventType>> y1Ic;

    private readonly System.Collections.Generic.Dictionary<iygO.AygU, System.Collections.Generic.List<System.Guid>> J1IV;

    private iygO.AygU f1II;

    private System.Nullable<global::Quaratia.Geometry.Vector2D> R1Iy;

    private readonly System.Collections.Generic.Dictionary<iygO.AygU, System.Collections.Generic.List<IxEvaluator.Sort>> I1I1;

    private readonly System.Collections.Generic.Dictionary<iygO.AygU, System.Collections.Generic.List<IxEvaluator.Filter>> r1IU;

    private readonly System.Collections.Generic.Dictionary<iygO.AygU, System.Collections.Generic.List<int>> z1IO;

    private bool z1IA;

    /// <summary>
    /// Saved into each IxState pushed by E1gX.
    /// </summary>
    private System.Collections.Generic.List<iygO.AygU> n1IM;

    /// <summary>
    /// Set only on the outermost E1gX call, together with i1V5.
    /// </summary>
    private Quaratia.DocumentModel.Objects.Screenshot e1VP;

    private int i1V5;

    /// <summary>
    /// Set from persistFlag only on the outermost E1gX call.
    /// </summary>
    private bool a1V4;

    public bool z1V8;
  }
}
