/*
 * A popup control that wraps a searchable tree list of diagram targets and reports which one is
 * chosen. The list is built in BuildList, which is the only place `list` is assigned, so every
 * other member that touches `list` needs BuildList to have run first. The context supplies the
 * list's data, and the filter predicate decides whether the stored "this" and "target" items are
 * shown. Four flags kept on the list decide whether reference objects, dynamic panels, repeaters
 * and layers may be collected, selected or activated. Selection and activation are reported
 * through weak events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;

namespace tAC
{
  public class YAO : kWb.uWV
  {
    private mRL.NRt context;
    private Predicate<Nrec.ereL> filter;
    private QTG.zTq search;
    private OZk.tZA list;
    private FRF.sR1 thisItem;
    private Nrec.ereL targetItem;
    private readonly WeakEvents.WeakEvent<tA7.fA5> selectionChangedHandlers;
    private readonly WeakEvents.WeakEvent<tA7.fA5> itemActivatedHandlers;

    #region Properties
    public QTG.zTq Search
    {
      get { return search; }

      // On a change, the old search is detached by passing null, and the list is reset with a
      // match-all predicate and empty text before the new search is attached to it.
      set
      {
        if (Search != value)
        {
          if (search != null)
            search.u7WK(null);

          search = value;

          list.Search((jVJ.OVo item) => true, "", false);
          search.u7WK(list);
        }
      }
    }

    #endregion

    public override void Dispose()
    {
      base.Dispose();

      // The search is disposed only when its CYQ4 returns false.
      if (Search != null && !Search.CYQ4())
      {
        Search.Dispose();
      }
    }

    /// <summary>
    /// The list is 290 by 244 and the control is 290 by 320, which leaves 76 units of height beyond
    /// the list.
    /// </summary>
    private void BuildList(iej.eew client)
    {
      YY3C(false);

      OZk.tZA resultList = new OZk.tZA();
      resultList.Size = new xrnm.wrnp(290d, 244d);
      resultList.MZB(true);
      resultList.Client = client;

      list = resultList;

      list.NZN(OnListSelectionChanged);
      list.QPG(OnListItemActivated);
      Size = new xrnm.wrnp(290d, 320d);
      Content = list;
    }

    /// <summary>
    /// Passes the stored context back to the list, then calls dFdO, which the context and filter
    /// setters also call last.
    /// </summary>
    public void Njt9()
    {
      list.OOx1(XjtV());
      list.dFdO();
    }

    #region SearchBoxClient Properties

    [SpecialName]
    public mRL.NRt XjtV()
    {
      return context;
    }

    [SpecialName]
    public void qjtD(mRL.NRt value)
    {
      context = value;
      list.DOxi(value.TngZ());
      list.DiagramObjects = value.u2tX();
      list.dFdO();
    }

    [SpecialName]
    public Predicate<Nrec.ereL> tjtv()
    {
      return filter;
    }

    [SpecialName]
    public void rjtX(Predicate<Nrec.ereL> value)
    {
      filter = value;
      list.KOxb(value);
      ApplyThis();
      ApplyTarget();
      list.dFdO();
    }

    [SpecialName]
    public void qjtb(J9E.k9T value)
    {
      AZb.TargetNode listItem = list.SOxE(value);
      list.jZY(listItem);
    }

    [SpecialName]
    public void hjt0(gR7.TR5 value)
    {
      FRF.sR1 item = value as FRF.sR1;

      if (item == null)
      {
        return;
      }

      thisItem = item;
      ApplyThis();
    }

    [SpecialName]
    public void ejt8(Nrec.ereL value)
    {
      FRF.sR1 item = value as FRF.sR1;

      if (item == null)
      {
        return;
      }

      targetItem = item;
      ApplyTarget();
    }

    #endregion

    private void ApplyThis()
    {
      list.This = FilterItem(thisItem);
    }

    private void ApplyTarget()
    {
      list.Target = FilterItem(targetItem);
    }

    /// <summary>
    /// Returns null for a null item or one the filter rejects. For example, a thisItem that fails
    /// the filter makes list.This null. The predicate is invoked without a null check, so the
    /// filter must be set before a non-null item is applied.
    /// </summary>
    private Nrec.ereL FilterItem(Nrec.ereL item)
    {
      if (item == null || !tjtv().Invoke(item))
      {
        return null;
      }

      return item;
    }

    public J9E.k9T gjtL()
    {
      return FHt.jHD.Q2eO<J9E.k9T>(hjth());
    }

    public IEnumerable<J9E.k9T> hjth()
    {
      return CollectItems(FHt.jHD.j2EX<AZb.TargetNode>(list.Children));
    }

    /// <summary>
    /// Recurses over the tree. Ordinary objects are yielded without descending into them. The four
    /// special kinds are yielded only when their flag is on, but their children are always visited,
    /// so a Layer with TjzY false is skipped while a plain child of it is still yielded. The flags
    /// are read lazily, at the time of enumeration.
    /// </summary>
    private IEnumerable<J9E.k9T> CollectItems(IEnumerable<AZb.TargetNode> children)
    {
      foreach (AZb.TargetNode child in children)
      {
        var diagramObject = child.DiagramObject;
        bool include;

        if (diagramObject is ReferenceDiagramObject)
        {
          include = Ijtz();
        }
        else if (diagramObject is DynamicPanel)
        {
          include = tjz7();
        }
        else if (diagramObject is Repeater)
        {
          include = Ejz2();
        }
        else if (diagramObject is Layer)
        {
          include = TjzY();
        }
        else
        {
          yield return child.GetTargetInfo();
          continue;
        }

        if (include)
        {
          yield return child.GetTargetInfo();
        }

        foreach (J9E.k9T descendant in CollectItems(FHt.jHD.j2EX<AZb.TargetNode>(child.GetChildren())))
        {
          yield return descendant;
        }
      }
    }

    /// <summary>
    /// Reruns the list search with the predicate that Search.M7Wx(null) returns and empty text.
    /// </summary>
    public void ajtK(object sender, EventArgs e)
    {
      list.Search(Search.M7Wx(null), "", false);
    }

    [SpecialName]
    public void cjzI(EventHandler<tA7.fA5> handler)
    {
      selectionChangedHandlers.Add(handler, true);
    }

    [SpecialName]
    public void SjzE(EventHandler<tA7.fA5> handler)
    {
      selectionChangedHandlers.Remove(handler);
    }

    /// <summary>
    /// Applies the same gating as CollectItems: a selected node whose kind has its flag off raises
    /// nothing.
    /// </summary>
    private void OnListSelectionChanged(object sender, EventArgs e)
    {
      AZb.TargetNode selected = list.fZq() as AZb.TargetNode;

      if (selected == null)
      {
        return;
      }

      if (selected.DiagramObject is ReferenceDiagramObject && !Ijtz())
      {
        return;
      }

      if (selected.DiagramObject is DynamicPanel && !tjz7())
      {
        return;
      }

      if (selected.DiagramObject is Repeater && !Ejz2())
      {
        return;
      }

      if (selected.DiagramObject is Layer && !TjzY())
      {
        return;
      }

      selectionChangedHandlers.Raise(this, new tA7.fA5(selected.GetTargetInfo()));
    }

    private void OnListItemActivated(object sender, B5z.g5l e)
    {
      ActivateSelectedItem();
    }

    [SpecialName]
    public void cjz1(EventHandler<tA7.fA5> handler)
    {
      itemActivatedHandlers.Add(handler, true);
    }

    [SpecialName]
    public void Vjzu(EventHandler<tA7.fA5> handler)
    {
      itemActivatedHandlers.Remove(handler);
    }

    /// <summary>
    /// Shared by list activation and the Enter key in YFvo, with the same per-kind checks as
    /// selection.
    /// </summary>
    private void ActivateSelectedItem()
    {
      AZb.TargetNode selected = list.fZq() as AZb.TargetNode;

      if (selected == null)
      {
        return;
      }

      if (selected.DiagramObject is ReferenceDiagramObject && !Ijtz())
      {
        return;
      }

      if (selected.DiagramObject is DynamicPanel && !tjz7())
      {
        return;
      }

      if (selected.DiagramObject is Repeater && !Ejz2())
      {
        return;
      }

      if (selected.DiagramObject is Layer && !TjzY())
      {
        return;
      }

      itemActivatedHandlers.Raise(this, new tA7.fA5(selected.GetTargetInfo()));
    }

    [SpecialName]
    public bool Ijtz()
    {
      return list.UOxU();
    }

    [SpecialName]
    public void ujzr(bool value)
    {
      list.VOxQ(value);
    }

    [SpecialName]
    public bool tjz7()
    {
      return list.WOxh();
    }

    [SpecialName]
    public void NjzG(bool value)
    {
      list.XOxo(value);
    }

    [SpecialName]
    public bool Ejz2()
    {
      return list.dOxf();
    }

    [SpecialName]
    public void njzg(bool value)
    {
      list.pOxT(value);
    }

    [SpecialName]
    public bool TjzY()
    {
      return list.DOxP();
    }

    [SpecialName]
    public void Kjzn(bool value)
    {
      list.HOxW(value);
    }

    private IEnumerable<FRF.sR1> GetFilteredItems(IEnumerable<FRF.sR1> items)
    {
      // Expands the items first and then keeps those the filter accepts; the filter must be set
      // beforehand.
      return FHt.jHD.G2Em<FRF.sR1>(ExpandItems(items), new kHp.VHP<FRF.sR1, bool>(MatchesFilter));
    }

    private IEnumerable<FRF.sR1> ExpandItems(IEnumerable<FRF.sR1> items)
    {
      // Each item comes first, then its cells if it is a Table, then its menu entries if it is a
      // MenuObject.
      foreach (FRF.sR1 item in items)
      {
        yield return item;

        Table table = item as Table;

        if (table != null)
        {
          foreach (TableCell cell in table.AllTableCells)
          {
            yield return cell;
          }
        }

        MenuObject menu = item as MenuObject;

        if (menu != null)
        {
          foreach (FRF.sR1 menuItem in ExpandMenu(menu))
          {
            yield return menuItem;
          }
        }
      }
    }

    /// <summary>
    /// Depth-first: each cell is followed by all of its submenu's entries before the next cell.
    /// </summary>
    private IEnumerable<FRF.sR1> ExpandMenu(MenuObject menu)
    {
      foreach (TableCell cell in menu.ContainedTable.AllTableCells)
      {
        yield return cell;

        MenuObject subMenu = menu.GetSubMenuObject(cell);

        if (subMenu != null)
        {
          foreach (FRF.sR1 subMenuItem in ExpandMenu(subMenu))
          {
            yield return subMenuItem;
          }
        }
      }
    }

    protected internal override void YFvo(P7V.y7K a)
    {
      // Enter is handled only when bZc yields something; base.YFvo still runs afterwards in every
      // case.
      if (a.sqFb() == Quaratia.Constants.AxKeys.Enter && !FHt.jHD.IsEmpty(list.bZc()))
      {
        ActivateSelectedItem();
        a.CqFz(true);
      }

      base.YFvo(a);
    }

    private bool MatchesFilter(FRF.sR1 item)
    {
      return tjtv().Invoke(item);
    }
  }
}
