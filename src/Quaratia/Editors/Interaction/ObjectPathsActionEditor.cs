/*
 * Builds an editor panel that lists objects in a searchable checkbox tree and keeps a target
 * action's object paths in step with the checked nodes. InitializeComponent stacks a title label,
 * a search box and a scrolled tree in a single-column grid and wires the search and check-change
 * handlers. Checking a node passes its OcJ9() value to VLPk on the action, and unchecking passes
 * it to zL5V. Either call happens only when the action is an IxDiagramObjectPathsAction.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Jc8D;
using System;
using System.Collections.Generic;
using iygO;
using eI6b;
using qIpQ;
using SZF.TZL;
using BAW8;
using WUWq;
using nUd5;
using YUp2;
using V15o;
using ggTZ;
using iU02;
using XOFN;
using fgJB;
using fD0;
using kcJS;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using AIVB;
using YAA2;
using lLQ0;
using LVaf;
using vUEa;

namespace Quaratia.Editors.Interaction
{
  public class ObjectPathsActionEditor : oUEl
  {
    protected GridDefinition layout;
    protected yUdP titleLabel;
    private FgJi searchBox;
    public mcJZ Tree;
    public readonly IxAction TargetAction;
    protected bool singleSelection;
    private readonly TypeFilter typeFilter;
    private readonly NodeFactory nodeFactory;

    /// <summary>
    /// CreateNode invokes this with the object, its parent node and this editor.
    /// </summary>
    public delegate rDe NodeFactory(NAAJ obj, rDe parentNode, ObjectPathsActionEditor editor);

    public delegate bool TypeFilter(string type);

    private void InitializeComponent()
    {
      GridDefinition panel = new GridDefinition();
      panel.iUWR(new iU02.GridSize[1] { iU02.GridSize.PUWI });
      panel.bUWD(new iU02.GridSize[4] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
      panel.KO99(new BoundingBox(5.0, 5.0, 5.0, 5.0));
      panel.pUWp(5.0);
      this.layout = panel;

      yUdP label = new yUdP("", (string) null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      label.Text = sIVi.UIVh(ELQe.ULf1(184378));
      label.UO9S(true);
      this.titleLabel = label;

      FgJi search = new FgJi((string) null, true, false, true, ControlSize.Small, true);
      search.ygJ7(new gVah<rDe, string>(mcJZ.FcJu));
      this.searchBox = search;
      searchBox.sgJP(new EventHandler<N15m<bool>>(this.OnSearchChanged));

      JUpJ scroller = new JUpJ();
      scroller.NUzB(false);

      Tree = new mcJZ();
      Tree.VKU(new EventHandler<BVxn>(this.OnNodeCheckedChanged));
      scroller.Content = Tree;

      layout.WOFX(new YOFg[3] { titleLabel, searchBox, scroller });
      this.Content = layout;
    }

    protected virtual Quaratia.Platform.Containers TargetContainers => Quaratia.Platform.Containers.None;

    private void OnRefresh(object a, EventArgs b)
    {
      // Exits early while Tree is null or has no Host.
      if (Tree?.Host == null)
        return;
      using (IEnumerator<rDe> enumerator = Tree.pSk().GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          // Only kgTX items get IgTu(); other nodes are skipped.
          if ((object) enumerator.Current is kgTX item)
            item.IgTu();
        }
      }
      Tree.YZD(false);
    }

    private FI6j GetSelectedWidget()
    {
      // Yields null whenever AygU.myg2() returns a value. Otherwise the object from GyV4() must be
      // an FI6j whose ActualTypeName passes typeFilter.
      if (AygU.myg2() != null)
        return (FI6j) null;
      FI6j b = (object) this.TargetAction.IxMap.GyV4() as FI6j;
      if (b == null)
        return (FI6j) null;
      return this.typeFilter(b.ActualTypeName) ? b : (FI6j) null;
    }

    protected virtual IEnumerable<AygU> GetPaths() => ((IxDiagramObjectPathsAction) this.TargetAction).DiagramObjectPaths;

    protected virtual void RemovePaths(IEnumerable<AygU> a)
    {
      using (IEnumerator<AygU> enumerator = a.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          AygU current = enumerator.Current;
          ((IxDiagramObjectPathsAction) this.TargetAction).zL5V(current);
        }
      }
    }

    /// <summary>
    /// DynamicInvoke late-binds the call, so a factory exception surfaces wrapped in
    /// TargetInvocationException.
    /// </summary>
    private rDe CreateNode(NAAJ a, rDe b) => (rDe) this.nodeFactory.DynamicInvoke((object) a, (object) b, (object) this);

    private bool IsPathsAction() => this.TargetAction is IxDiagramObjectPathsAction;

    private bool IsSupported(NAAJ a) => this.typeFilter(WidgetTreeExtensions.GetTypeName(a));

    private void OnSearchChanged(object a, EventArgs b)
    {
      Tree.Search(searchBox.GgJe((rDe) null), "", false);
    }

    protected void OnNodeCheckedChanged(object a, BVxn b)
    {
      kc87 node = (kc87) (object) b.MVxe();
      if (l1RN.Selected(node.kCH()))
      {
        if (this.singleSelection)
        {
          // In single-selection mode every other node is set to Unselected before the checked
          // node's path is passed on.
          using (IEnumerator<rDe> enumerator = Tree.num().GetEnumerator())
          {
            while (enumerator.MoveNext())
            {
              rDe other = enumerator.Current;
              if ((object) other != (object) node)
                other.YCT(ButtonState.Unselected);
            }
          }
        }
        IxDiagramObjectPathsAction action = (object) TargetAction as IxDiagramObjectPathsAction;
        // Non-path actions ignore check changes.
        if (action == null)
          return;
        action.VLPk(node.OcJ9());
        return;
      }
      IxDiagramObjectPathsAction pathsAction = (object) TargetAction as IxDiagramObjectPathsAction;
      if (pathsAction == null)
        return;
      // This is the same zL5V call that RemovePaths makes for each path.
      pathsAction.zL5V(node.OcJ9());
    }
  }
}
