/*
 * Builds a filterable list control from a filter text box, a separator and a scroll view holding
 * an item list, added as three children to a grid with three tracks in one direction and one in
 * the other. Each text change in the filter box goes through HandleTextChanged, which stores the
 * text in FilterText, passes it to the inner list and raises FilterTextChanged with the new text
 * length. When HandlesNavigationKeys is set, OnKeyStroke turns Enter, Escape and the paging and
 * arrow keys into calls on the inner list before the base handler runs. OnPaint fills behind the
 * filter box when gs8e is true, and outlines the scroll view when DrawBorder is set.
 */
using System;
using System.Collections.Generic;

using global::MelsaVan.Models.Grid;
using GnV;
using N0R;
using global::Events;
using S2p;
using HOe;
using MelsaVan.Models.Grid;
using SxQx = global::Quaratia.RectD;
using g0M;
using wxDc;
using VxDz;
using ugr;
using rvy;
using Ix7j;
using zxA9 = global::Strokes.StrokePen;
using gxqi;
using rxAc;
using nxAg;
using norratra;
using vxqL = global::Geometry.Vector2D;
using Cvq;

namespace Quaratia
{
  public class ObjectListbox<TItem> : GridTrackSizeList where TItem : JnP
  {
    private readonly ObjectListboxScrollView<TItem> scrollView;

    public readonly W06 FilterBox;
    /// <summary>
    /// Stays null until the first subscriber is added, so both the remove accessor and the raise
    /// site check it for null.
    /// </summary>
    private global::Events.WeakEvent<ValueEventArgs<int>> filterTextChangedHandlers;
    private string filterText;
    /// <summary>
    /// Re-entry flag: while it is true, HandleTextChanged returns at once.
    /// </summary>
    private bool updatingFilter;
    private bool drawBorder;
    public bool HandlesNavigationKeys;

    public OOS<TItem> InnerList
    {
      get { return scrollView.ItemList; }
    }

    public IEnumerable<TItem> Items
    {
      get { return scrollView.ItemList.Items; }
    }

    public override string rC29()
    {
      return FxDB.bJku(31478);
    }

    /// <summary>Initializes a new instance of the ObjectListbox class.</summary>
    public ObjectListbox(ObjectListboxScrollView<TItem> lb, bool addPaddingBorder = true)
    {
      txDm.oWct5B();

      // Three track sizes (Fit, a fixed 1, OneProportion), listed in the same order as the three
      // controls passed to AddControls below.
      nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fixed(1d, double.MinValue), GridTrackSize.OneProportion });
      Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });

      scrollView = lb;
      scrollView.ItemList.SsJJ(true);

      W06 host = new W06(true, false);
      host.hs7F(Quaratia.Platform.BorderStyle.None);
      host.nvLH(Quaratia.Platform.ControlSize.RegularTall);
      FilterBox = host;

      // The last margin component is 0 while the other three are 1; with addPaddingBorder false
      // the margin is left as it is.
      if (addPaddingBorder)
      {
        FilterBox.Margin = new SxQx(1d, 1d, 1d, 0d);
      }

      r0i separator = new r0i(false);
      separator.Xsw0(FxDB.bJku(88494));

      AddControls(new JnP[] { FilterBox, separator, scrollView });

      // Subscribed after the controls are added, so every later text change flows into
      // HandleTextChanged.
      FilterBox.qvzJ(new EventHandler(HandleTextChanged));

      DrawBorder = true;
    }

    /// <summary>Builds the listbox on a new scroll view of that name.</summary>
    public ObjectListbox(string name, bool addPaddingBorder = true) : this(new ObjectListboxScrollView<TItem>(name), addPaddingBorder)
    {
    }

    public SxQx Padding
    {
      get { return InnerList.csBi(); }
      set { InnerList.NsBg(value); }
    }

    public event EventHandler<ValueEventArgs<int>> FilterTextChanged
    {
      add
      {
        if (filterTextChangedHandlers == null)
        {
          filterTextChangedHandlers = new global::Events.WeakEvent<ValueEventArgs<int>>();
        }

        filterTextChangedHandlers.Add(value, true);
      }
      remove
      {
        global::Events.WeakEvent<ValueEventArgs<int>> dtr = filterTextChangedHandlers;

        // Removing a handler before any has been added does nothing.
        if (dtr == null) { return; }

        dtr.Remove(value);
      }
    }

    public string FilterText
    {
      get { return filterText; }
      set { filterText = value; }
    }

    private void HandleTextChanged(object sender, EventArgs e)
    {
      // Skips the update when FvzP is null, or when a text change arrives while an earlier one is
      // still being handled.
      if (FilterBox.FvzP == null || updatingFilter)
      {
        return;
      }

      // updatingFilter is false at this point, because the check above would otherwise have
      // returned.
      using (Disposables.DisposableAction.Guard(new Callback<bool>(SetUpdatingFilter), updatingFilter))
      {
        // The event carries the text length, not the text, so typing "ab" raises it with 2.
        int newLength = FilterBox.Text.Length;

        FilterText = FilterBox.Text;

        InnerList.LsW7(FilterText, true);

        // Copied to a local before the null check, then raised with this control as sender.
        global::Events.WeakEvent<ValueEventArgs<int>> dtr = filterTextChangedHandlers;
        if (dtr != null)
        {
          dtr.Raise(this, new ValueEventArgs<int>(newLength));
        }
      }
    }

    private void SetUpdatingFilter(bool value)
    {
      updatingFilter = value;
    }

    public bool DrawBorder
    {
      get { return drawBorder; }
      set { drawBorder = value; }
    }

    public override void OnPaint(pvb n)
    {
      base.OnPaint(n);

      jx7C graphics = n.uvkq();

      // This fill is drawn whether or not DrawBorder is set.
      if (FilterBox.gs8e())
      {
        NxAU theme = HtN.avcn().gCiH();
        graphics.JCyH(theme.lm7n(1d), FilterBox.Bounds);
      }

      if (!DrawBorder)
      {
        return;
      }

      zxA9 pen = new zxA9(HtN.avcn().PopupBorderColor, HtN.Current.MvN7());

      Qxqy bounds = scrollView.Bounds;

      // The outline is a path of four points taken from the scroll view's bounds, not from this
      // control's bounds.
      PathData outline = new PathData(new vxqL[] { bounds.wChI(), bounds.LChf(), bounds.QChL(), bounds.dCh9() });

      graphics.tCyd(pen, outline);
    }

    public Quaratia.Platform.ControlSize FilterBoxSize
    {
      get { return FilterBox.IvL9(); }
      set { FilterBox.nvLH(value); }
    }

    internal protected override void OnKeyStroke(gv7 args)
    {
      if (HandlesNavigationKeys)
      {
        // Set before the switch and cleared after it, for every key including those the switch
        // ignores.
        InnerList.xsuO = true;

        Quaratia.Constants.AxKeys key = args.ivPu();

        switch (key)
        {
          case Quaratia.Constants.AxKeys.Enter:
            args.RvPa(InnerList.TsWn());
            break;

          case Quaratia.Constants.AxKeys.Escape:
            // Escape is marked handled only when gs8e is true; otherwise it is left unhandled.
            if (FilterBox.gs8e())
            {
              FilterBox.Text = "";
              FilterBox.Blur();
              InnerList.WsWI();
              args.RvPa(true);
            }
            break;

          case Quaratia.Constants.AxKeys.PageUp:
            InnerList.FsBq();
            args.RvPa(true);
            break;

          case Quaratia.Constants.AxKeys.PageDown:
            InnerList.SsB4();
            args.RvPa(true);
            break;

          case Quaratia.Constants.AxKeys.End:
            InnerList.ysBR();
            args.RvPa(true);
            break;

          case Quaratia.Constants.AxKeys.Home:
            InnerList.TsBO();
            args.RvPa(true);
            break;

          case Quaratia.Constants.AxKeys.Up:
            InnerList.rsBB();
            args.RvPa(true);
            break;

          case Quaratia.Constants.AxKeys.Down:
            InnerList.wsBJ();
            args.RvPa(true);
            break;
        }

        InnerList.xsuO = false;
      }

      // Always reached, whether or not a key was marked handled above.
      base.OnKeyStroke(args);
    }
  }
}
