/*
 * Shows a diagram's widgets in a searchable tree inside a popup and reports the user's pick
 * through two weak events: one on selection and one on choosing, by activating an item or pressing
 * Enter. The tree control holds the diagram, filter, search binding and the four Allow flags. This
 * class forwards those settings to the tree and re-applies the filter to its "this" and "target"
 * widgets. Four container kinds (references, dynamic panels, repeaters, layers) are reported only
 * when their Allow flag is set. Their children are still walked either way.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using B148;
using BIpd;
using eI6b;
using eVaz;
using iygO;
using kcJS;
using lIy9;
using Size2D = global::Geometry.Size2D;
using QgU9;
using S18i;
using SIDp;
using YAA2;
using ygJt;
using YUp2;

namespace QuaratiaRP.ViewModel
{
  public class WidgetTreePopup : JUpJ
  {
    private xID2 diagram;
    private Predicate<NAAJ> filter;
    private JgJw search;
    private mcJZ tree;
    private FI6j thisWidget;
    private NAAJ targetWidget;
    private readonly WeakEvent<tgUs> selected =
      new WeakEvent<tgUs>();
    private readonly WeakEvent<tgUs> chosen =
      new WeakEvent<tgUs>();

    public JgJw Search
    {
      get => search;
      // Detaches the old search from the tree, resets the tree search to match every node, then
      // binds the new search to the tree.
      set
      {
        if (Search == value)
          return;
        if (search != null)
          search.DgJl(null);
        search = value;
        tree.Search(node => true, "", false);
        search.DgJl(tree);
      }
    }

    public override void Dispose()
    {
      // The base class is disposed first. The search is then disposed only when its xOsn check
      // returns false.
      base.Dispose();
      if (Search == null)
        return;
      if (Search.xOsn())
        return;
      Search.Dispose();
    }

    private void Initialize(qsM.MsA client)
    {
      NUzB(false);
      tree = new mcJZ();
      // The tree is 290 by 244 inside a 290 by 320 popup, which leaves 76 units of height.
      tree.Size = new Size2D(290.0, 244.0);
      tree.wKr(true);
      tree.Client = client;
      tree.FKN(OnTreeSelectionChanged);
      tree.nKM(OnTreeItemActivated);
      Size = new Size2D(290.0, 320.0);
      Content = tree;
    }

    public void Refresh()
    {
      tree.Hc2r(Diagram);
      tree.aLXb();
    }

    public xID2 Diagram
    {
      get => diagram;
      set
      {
        // Pushes both values derived from the diagram into the tree before calling aLXb.
        diagram = value;
        tree.Ac2V(value.FORD());
        tree.DiagramObjects = value.OICb();
        tree.aLXb();
      }
    }

    public Predicate<NAAJ> Filter
    {
      get => filter;
      set
      {
        // The field is stored before UpdateThis and UpdateTarget run, because ApplyFilter reads
        // Filter through the property.
        filter = value;
        tree.mc2Z(value);
        UpdateThis();
        UpdateTarget();
        tree.aLXb();
      }
    }

    public AygU SelectedItem
    {
      set
      {
        var node = tree.FindNode(value);
        tree.Cu9(node);
      }
    }

    public yIpt ThisWidget
    {
      set
      {
        // Values that are not FI6j are ignored and the previous widget is kept.
        var widget = value as FI6j;
        if (widget is null)
          return;
        thisWidget = widget;
        UpdateThis();
      }
    }

    public NAAJ TargetWidget
    {
      set
      {
        // As with ThisWidget, a value that is not FI6j leaves the stored target unchanged.
        var widget = value as FI6j;
        if (widget == null)
          return;
        targetWidget = widget;
        UpdateTarget();
      }
    }

    private void UpdateThis()
    {
      tree.This = ApplyFilter(thisWidget);
    }

    private void UpdateTarget()
    {
      tree.Target = ApplyFilter(targetWidget);
    }

    /// <summary>
    /// Returns the widget only when it is non-null and passes the filter, otherwise null. Filter is
    /// invoked without a null check, so it needs to be set before a non-null widget arrives here.
    /// </summary>
    private NAAJ ApplyFilter(NAAJ widget)
    {
      if (widget != null && Filter.Invoke(widget))
        return widget;
      return null;
    }

    public AygU GetFirstItem()
    {
      return GetItems().WV7Y();
    }

    public IEnumerable<AygU> GetItems()
    {
      return CollectItems(tree.Children.qVkl<Jc8D.kc87>());
    }

    /// <summary>
    /// Container nodes of the four kinds are yielded only when allowed, but their children are
    /// always searched. For example, a layer holding two widgets with AllowLayers false yields just
    /// those two widgets. Other nodes are yielded without looking at their children.
    /// </summary>
    private IEnumerable<AygU> CollectItems(IEnumerable<Jc8D.kc87> nodes)
    {
      foreach (var node in nodes)
      {
        if (node.DiagramObject is ReferenceDiagramObject)
        {
          if (AllowReferences)
            yield return node.OcJ9();
          foreach (var item in CollectItems(node.cC0().qVkl<Jc8D.kc87>()))
            yield return item;
        }
        else if (node.DiagramObject is DynamicPanel)
        {
          if (AllowDynamicPanels)
            yield return node.OcJ9();
          foreach (var item in CollectItems(node.cC0().qVkl<Jc8D.kc87>()))
            yield return item;
        }
        else if (node.DiagramObject is Repeater)
        {
          if (AllowRepeaters)
            yield return node.OcJ9();
          foreach (var item in CollectItems(node.cC0().qVkl<Jc8D.kc87>()))
            yield return item;
        }
        else if (node.DiagramObject is Layer)
        {
          if (AllowLayers)
            yield return node.OcJ9();
          foreach (var item in CollectItems(node.cC0().qVkl<Jc8D.kc87>()))
            yield return item;
        }
        else
        {
          yield return node.OcJ9();
        }
      }
    }

    public void OnSearchChanged(object sender, EventArgs e)
    {
      // Re-runs the tree search with the predicate that the current search produces.
      tree.Search(Search.GgJe(null), "", false);
    }

    public event EventHandler<tgUs> WidgetSelected
    {
      add => selected.Add(value, true);
      remove => selected.Remove(value);
    }

    private void OnTreeSelectionChanged(object sender, EventArgs e)
    {
      // Selections that are not kc87 nodes, or that are container kinds whose Allow flag is off,
      // raise nothing. This matches the rules in CollectItems.
      var node = tree.Sus() as Jc8D.kc87;
      if (node == null)
        return;
      if (node.DiagramObject is ReferenceDiagramObject && !AllowReferences)
        return;
      if (node.DiagramObject is DynamicPanel && !AllowDynamicPanels)
        return;
      if (node.DiagramObject is Repeater && !AllowRepeaters)
        return;
      if (node.DiagramObject is Layer && !AllowLayers)
        return;
      selected.Raise(this, new tgUs(node.OcJ9()));
    }

    private void OnTreeItemActivated(object sender, r144 e)
    {
      ChooseSelected();
    }

    public event EventHandler<tgUs> WidgetChosen
    {
      add => chosen.Add(value, true);
      remove => chosen.Remove(value);
    }

    /// <summary>
    /// Applies the same checks as OnTreeSelectionChanged but raises the chosen event instead.
    /// </summary>
    private void ChooseSelected()
    {
      var node = tree.Sus() as Jc8D.kc87;
      if (node == null)
        return;
      if (node.DiagramObject is ReferenceDiagramObject && !AllowReferences)
        return;
      if (node.DiagramObject is DynamicPanel && !AllowDynamicPanels)
        return;
      if (node.DiagramObject is Repeater && !AllowRepeaters)
        return;
      if (node.DiagramObject is Layer && !AllowLayers)
        return;
      chosen.Raise(this, new tgUs(node.OcJ9()));
    }

    /// <summary>
    /// The four Allow flags live on the tree, so reading one returns what the tree reports.
    /// </summary>
    public bool AllowReferences
    {
      get => tree.fc2b();
      set => tree.Xc2i(value);
    }

    public bool AllowDynamicPanels
    {
      get => tree.Qc2Y();
      set => tree.ac23(value);
    }

    public bool AllowRepeaters
    {
      get => tree.Oc2E();
      set => tree.nc2w(value);
    }

    public bool AllowLayers
    {
      get => tree.wc2d();
      set => tree.Sc2m(value);
    }

    private IEnumerable<FI6j> GetSelectableWidgets(IEnumerable<FI6j> widgets)
    {
      return ExpandWidgets(widgets).CVkx(IsSelectable);
    }

    /// <summary>
    /// Each widget comes first, followed by all cells of a table or the full nested item list of a
    /// menu.
    /// </summary>
    private IEnumerable<FI6j> ExpandWidgets(IEnumerable<FI6j> widgets)
    {
      foreach (var widget in widgets)
      {
        yield return widget;
        if (widget is Table table)
        {
          foreach (var cell in table.AllTableCells)
            yield return cell;
        }
        if (widget is MenuObject menu)
        {
          foreach (var item in GetMenuItems(menu))
            yield return item;
        }
      }
    }

    private IEnumerable<FI6j> GetMenuItems(MenuObject menu)
    {
      // Walks depth first, so each cell is directly followed by every cell of its submenu, at any
      // depth.
      foreach (var cell in menu.ContainedTable.AllTableCells)
      {
        yield return cell;
        var subMenu = menu.WyR8(cell);
        if (subMenu != null)
        {
          foreach (var item in GetMenuItems(subMenu))
            yield return item;
        }
      }
    }

    protected internal override void OL0r(p18b a)
    {
      // Enter is handled only when the tree's FuT result is not empty. The event is then marked
      // through J18n(true). The base handler runs in every case.
      if (a.Q18m() == Quaratia.Constants.AxKeys.Enter && !tree.FuT().IsEmpty())
      {
        ChooseSelected();
        a.J18n(true);
      }

      base.OL0r(a);
    }

    private bool IsSelectable(FI6j widget)
    {
      return Filter.Invoke(widget);
    }
  }
}
