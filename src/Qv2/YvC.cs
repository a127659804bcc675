/*
 * Builds a panel of checkboxes, each bound to a state object from stateModel, and keeps the two in
 * step. InitializeLayout lays out a header row, five columns of titled checkbox groups and a
 * footer, and records each checkbox with its state in checkBoxStates. A checkbox click toggles its
 * Selected value, and the selection-change handler writes that value back to the state and then
 * calls stateModel.m9g. Reset goes the other way: it copies each state's MoI value onto its
 * checkbox while suppressUpdates is set, then calls m9g once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;

namespace Qv2
{
  public class YvC : GridDefinitions.GridDefinition
  {
    /// <summary>
    /// Supplies the state lists shown as groups, the initial value of the footer option, and m9g,
    /// which runs after state changes.
    /// </summary>
    private readonly lNa.sNZ stateModel;
    private readonly nWe.TWr flyout;
    /// <summary>
    /// Maps each checkbox to its state in both directions: forward when a checkbox changes,
    /// backward via GetKeyFromValue when a state is pushed onto its checkbox during reset.
    /// </summary>
    private readonly TwoWayCollections.TwoWayDictionary<ContextMenuItems.CheckBoxMenuItem, YKY.YKi> checkBoxStates;
    /// <summary>
    /// While true, checkbox changes still update their states but skip the m9g call, so a bulk
    /// reset triggers m9g only once.
    /// </summary>
    private bool suppressUpdates;

    void InitializeLayout()
    {
      xFEv(fraD.xraI.qESJ(31478));
      qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
      CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
      eCr.MCy titleLabel = new eCr.MCy(fraD.xraI.qESJ(115866), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      sWC.MWO resetLink = new sWC.MWO(fraD.xraI.qESJ(115954), ControlSize.Regular, false, true, ControlContext.Panel)
      {
        Link = true
      };
      resetLink.eYmH(new EventHandler<P57.H55>(OnResetClicked));

      GridDefinitions.GridDefinition headerPanel = new GridDefinitions.GridDefinition();
      headerPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
      headerPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
      headerPanel.PYL2(new NrVy.prKz(25d, 28d, 25d, 0d));
      headerPanel.LYU6(new Qw3.kwG[] { titleLabel, resetLink });

      GridDefinitions.GridDefinition columnsPanel = new GridDefinitions.GridDefinition();
      columnsPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
      columnsPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star });
      columnsPanel.PYL2(new NrVy.prKz(25d, 20d, 25d, 0d));
      columnsPanel.tYj7(30d);

      // columnWidth is shared by reference across all five columns, so after the loop it holds the
      // widest checkbox of the whole panel, not just of one column.
      List<cwp.AwM> columns = new List<cwp.AwM>();
      double columnWidth = 0d;
      columns.Add(CreateColumn(ref columnWidth,
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(115990)), new gK2.RKC[] { stateModel.q9F() }),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116002)), stateModel.P9y()),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116014)), stateModel.m98().UoS())));
      columns.Add(CreateColumn(ref columnWidth,
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116030)), stateModel.L96()),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116044)), stateModel.v99()),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116062)), stateModel.F9N())));
      columns.Add(CreateColumn(ref columnWidth,
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(63400)), stateModel.v9Q().Union<YKY.YKi>(stateModel.t9o()).Union<YKY.YKi>(stateModel.N9T())),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116082)), stateModel.t9W().Union<YKY.YKi>(stateModel.d9a()))));
      columns.Add(CreateColumn(ref columnWidth,
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116106)), stateModel.n9D()),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116124)), stateModel.O9X()),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116152)), stateModel.c9d())));
      columns.Add(CreateColumn(ref columnWidth,
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116164)), stateModel.tmx.Take<YKY.YKi>(stateModel.tmx.Count - 1)),
        new ValueTuple<string, IEnumerable<YKY.YKi>>(DfF.nf1.i2JE(fraD.xraI.qESJ(116182)), new YKY.YKi[] { stateModel.tmx.Last<YKY.YKi>() })));
      // Widens every checkbox to the common maximum; with widths 80, 120 and 95, all three become
      // 120 so the columns line up.
      foreach (ContextMenuItems.CheckBoxMenuItem key in checkBoxStates.Keys)
      {
        key.Width = columnWidth;
      }
      columnsPanel.AddControlRange(columns);

      cwp.AwM footer = new cwp.AwM(false, 20d, true, (IEnumerable<Qw3.kwG>) null);
      // Starts from stateModel.I9u, and OnOptionSelectedChanged writes later changes back.
      LOj.XOw optionCheckBox = new LOj.XOw(DfF.nf1.i2JE(fraD.xraI.qESJ(116200)), ControlSize.Regular, true, stateModel.I9u(), false, true);
      optionCheckBox.eqvX(new EventHandler(OnOptionSelectedChanged));
      sWC.MWO closeButton = new sWC.MWO(fraD.xraI.qESJ(116250), ControlSize.Regular, false, true, ControlContext.Panel);
      closeButton.uYkm(true);
      closeButton.eYmH(new EventHandler<P57.H55>(OnCloseClicked));
      footer.LYU6(new Qw3.kwG[] { optionCheckBox, closeButton });

      sO9.UIBase footerHost = new sO9.UIBase(LayoutAlignment.Right, LayoutAlignment.Bottom, default(NrVy.prKz));
      footerHost.Content = footer;
      footerHost.PYL2(new NrVy.prKz(0d, 5d, 25d, 15d));
      LYU6(new Qw3.kwG[] { headerPanel, columnsPanel, footerHost });
    }

    /// <summary>
    /// Adds one group per (title, states) tuple, in order, and passes the running width maximum
    /// through to each group.
    /// </summary>
    cwp.AwM CreateColumn(ref double a, params ValueTuple<string, IEnumerable<YKY.YKi>>[] infos)
    {
      cwp.AwM column = new cwp.AwM(true, 20d, true, (IEnumerable<Qw3.kwG>) null);
      int index = 0;
      while (index < infos.Length)
      {
        ValueTuple<string, IEnumerable<YKY.YKi>> valueTuple = infos[index];
        column.lYUx(CreateGroup(valueTuple.Item1, valueTuple.Item2, ref a), true);
        ++index;
      }
      return column;
    }

    /// <summary>
    /// Puts a header label on top, then one checkbox per state, with c raised to the widest
    /// checkbox seen so far.
    /// </summary>
    cwp.AwM CreateGroup(string a, IEnumerable<YKY.YKi> b, ref double c)
    {
      cwp.AwM group = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>) null);
      group.lYUx(CreateHeader(a), true);
      irxv.srxh location = new irxv.srxh(0d, 0d);
      foreach (YKY.YKi current in b)
      {
        ContextMenuItems.CheckBoxMenuItem key = new ContextMenuItems.CheckBoxMenuItem(current.Oh8(), current.uoG(), B7o.O78.cq50().EqHg(), SelectedType.CheckBox, null);
        key.Location = location;
        // Add registers the pair that the selection handler and the reset path later look up.
        checkBoxStates.Add(key, current);
        key.eYmH(new EventHandler<P57.H55>(OnCheckBoxClicked));
        key.SelectedChanged += new EventHandler(OnCheckBoxSelectedChanged);
        key.Height = key.Height;
        c = Math.Max(c, key.Width);
        sO9.UIBase host = new sO9.UIBase(LayoutAlignment.Left, LayoutAlignment.Bottom, default(NrVy.prKz));
        host.Content = key;
        group.lYUx(host, true);
        // The y offset grows by each checkbox's height; with heights of 20, the items are placed
        // at 0, 20 and 40.
        location.Y = location.Y + key.Height;
      }
      return group;
    }

    static eCr.MCy CreateHeader(object text)
    {
      // text must be a string or null, since the cast throws on any other type.
      eCr.MCy label = new eCr.MCy((string) text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      label.PYL2(new NrVy.prKz(5d, 0d, 0d, 5d));
      label.Font = B7o.O78.cq50().EqHg().UnWP();
      return label;
    }

    void OnOptionSelectedChanged(object a, EventArgs b)
    {
      stateModel.P9l(((LOj.XOw) a).Selected);
    }

    void OnCheckBoxSelectedChanged(object a, EventArgs b)
    {
      ContextMenuItems.CheckBoxMenuItem dVf = (ContextMenuItems.CheckBoxMenuItem) a;
      // The state is updated before the suppress check, so it always follows the checkbox, even
      // during a reset.
      checkBoxStates[dVf].ahM(dVf.Selected, false);
      if (suppressUpdates)
        return;
      stateModel.m9g();
    }

    void OnCheckBoxClicked(object a, P57.H55 b)
    {
      ContextMenuItems.CheckBoxMenuItem dVf = (ContextMenuItems.CheckBoxMenuItem) a;
      // The toggle goes through the Selected setter, so the state update happens in the
      // SelectedChanged handler, not here.
      dVf.Selected = !dVf.Selected;
    }

    void OnCloseClicked(object sender, P57.H55 e)
    {
      flyout.Hide();
    }

    void OnResetClicked(object a, P57.H55 b)
    {
      // This scope drives suppressUpdates through SetSuppressUpdates, so the per-checkbox handlers
      // skip m9g while the loop runs.
      using (Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetSuppressUpdates), false))
      {
        foreach (List<YKY.YKi> states in stateModel.C9i())
        {
          foreach (YKY.YKi current in states)
          {
            // WKI items stand for groups; their child states are synced one by one instead of the
            // group itself.
            qKD.WKI group = current as qKD.WKI;
            if (group != null)
              group.UoS().ForEach(new Action<YKY.YKi>(SyncChildCheckBox));
            else
              SyncCheckBox(current);
          }
        }
        // Called once, after all checkboxes have been synced.
        stateModel.m9g();
      }
    }

    void SyncCheckBox(YKY.YKi a)
    {
      // Pushes the model value onto the bound checkbox, which fires OnCheckBoxSelectedChanged and
      // writes the same value back to the state.
      checkBoxStates.GetKeyFromValue(a).Selected = a.MoI;
    }

    public void Show(irxv.srxh location)
    {
      // The flyout is passed to iFRW at the given location only when jYlD returns true.
      if (flyout.jYlD())
        B7o.O78.jq5V().iFRW(flyout, location, null);
    }

    void SetSuppressUpdates(bool a) => suppressUpdates = a;

    void SyncChildCheckBox(YKY.YKi a) => SyncCheckBox(a);
  }
}
