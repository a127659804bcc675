/*
 * Represents one interactive style state (such as mouse over, selected or error) of a set of
 * widgets as a tree node, paired with a nested row control that draws the state's label and icon
 * and, while expanded, hosts a style editor. The node builds or refreshes its ConsolatedIxStyle
 * row lazily in BLZk and reports its height from that row or from a 26-unit default. Expansion is
 * kept in the pane's store, keyed by the node's Guid. When the row is relaid out, SLKt creates a
 * wgPq editor for the node's state and widgets and hooks its events; collapsing or disposing
 * passes null to SetStyleEditor, which unhooks and disposes the old editor. Static helpers turn a
 * style's overridden properties into one joined text description.
 */
namespace RgiN {
using System;
using System.Collections.Generic;
using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

public partial class IxStyleCollectionNode : cgTJ.vgT4<IgNh.InteractiveBrushTextBox>
{
  /// <summary>
  /// Fixed at construction; it selects the label, the editor's state and the style lookup.
  /// </summary>
  public readonly IxStyleState State;

  /// <summary>
  /// Serves as the key under which the pane's store (fgj5 and OgjP) records whether this node is
  /// expanded.
  /// </summary>
  private readonly Guid _id;

  private List<eI6b.FI6j> _widgets;

  /// <summary>
  /// Filled by the static constructor with exactly seven states; the instance constructor indexes
  /// it, so any other state throws KeyNotFoundException.
  /// </summary>
  public static readonly Dictionary<IxStyleState, string> LabelsByState;

  public override Guid XLZw()
  {
    return this._id;
  }

  public hgii.tgib TreeControl()
  {
    return (hgii.tgib)this.yLZt();
  }

  public IgNh.InteractiveBrushTextBox Pane()
  {
    return (IgNh.InteractiveBrushTextBox)this.nCS();
  }

  public override DgjC.FgjD vLKy()
  {
    return this.Pane().vLKy();
  }

  public override bool zLXd()
  {
    // Expanded means the pane's store holds an entry for this node's id.
    return this.vLKy().fgj5(this.XLZw());
  }

  private ConsolatedIxStyle StyleItem()
  {
    return (ConsolatedIxStyle)this.Pgjx();
  }

  /// <summary>
  /// Used when the node is collapsed and has no live row, and also by the row's lLKi.
  /// </summary>
  protected double DefaultHeight()
  {
    return 26.0;
  }

  public List<eI6b.FI6j> Widgets
  {
    get
    {
      return this._widgets;
    }
    set
    {
      this._widgets = value;
    }
  }

  public override int Indent
  {
    get
    {
      return 1;
    }
  }

  public IxStyleCollectionNode(IxStyleState state, IEnumerable<eI6b.FI6j> widgets, Guid id)
  {
    dLvA.DLvO.MTTr();
    this._id = id;
    this.State = state;
    // Throws for any state missing from LabelsByState.
    this.Text = IxStyleCollectionNode.LabelsByState[state];
    // Stores the List that lVD1 returns for the given sequence.
    this.Widgets = eVaz.mVap.lVD1<eI6b.FI6j>(widgets);
  }

  public override l7E.i7G BLZk()
  {
    // A row is created when there is none or when xOsn() reports the current one; otherwise the
    // existing row is only laid out again through QLZI.
    if (this.Pgjx() == null || this.Pgjx().xOsn())
      this.Vgjr(new ConsolatedIxStyle(this));
    else
      this.Pgjx().QLZI();
    return this.Pgjx();
  }

  public ValueTuple<List<eI6b.FI6j>, IxStyleState> GetWidgetsAndState()
  {
    return new ValueTuple<List<eI6b.FI6j>, IxStyleState>(this.Widgets, this.State);
  }

  public override double KLZ7()
  {
    // A live row gives its measured height. A collapsed node without one reports 26. An expanded
    // node without one builds its row first and then reads that row's height.
    if (this.Pgjx() != null && !this.Pgjx().xOsn())
      return this.Pgjx().Height;
    if (!this.zLXd())
      return this.DefaultHeight();
    this.BLZk();
    return this.Pgjx().Height;
  }

  public override void NLKH(bool expanded, bool flag = false)
  {
    // Does nothing when the requested state is already the current one, so repeated calls add no
    // layout work.
    if (expanded == this.zLXd())
      return;
    if (expanded)
      this.Pane().ggNW(true);
    this.Pane().vLKy().OgjP(this.XLZw(), expanded, flag);
    // The store is updated first, so the row's SLKt reads the new state through zLXd and either
    // builds or drops the editor to match.
    if (this.Pgjx() != null && !this.Pgjx().xOsn())
    {
      this.Pgjx().SLKt();
      this.Pgjx().Focus();
      this.Pgjx().Host.PerformLayout();
    }
    // Asks the owner to refresh (YZD with false) whatever the row state, because the node's height
    // has changed.
    this.nCS().YZD(false);
  }

  public override void YLKb()
  {
    // Builds the edit info from the pane for this node's widgets and the node itself, then applies
    // it through the TriggerIxStyleEdit command with true.
    R1w1.D1wy info = this.Pane().lgNu(this.Widgets, new IxStyleCollectionNode[] { this });
    ((StyleEditCommands.StyleEditCommand)this.nCS().Client.qLnu().TriggerIxStyleEdit.Info).Apply(info, true);
  }

  public void Collapse()
  {
    // Unlike NLKH, this writes false to the store directly, with no no-op check, no owner refresh
    // and no row relayout; a live row only has its editor detached and disposed.
    this.Pane().vLKy().OgjP(this.XLZw(), false, false);
    if (this.Pgjx() != null && !this.Pgjx().xOsn())
      ((ConsolatedIxStyle)this.Pgjx()).SetStyleEditor(null);
  }

  public UO8i.zO8b GetStyle()
  {
    // An open editor takes priority; null is returned when its qg2Y().tNNz() is true.
    if (this.StyleItem() != null && !this.StyleItem().xOsn() && this.StyleItem().StyleEditor() != null)
    {
      if (this.StyleItem().StyleEditor().qg2Y().tNNz())
        return null;
      return this.StyleItem().StyleEditor().Style.tO8G(lLQ0.ELQe.ULf1(92022));
    }
    List<eI6b.FI6j> widgets = this.Widgets;
    // With no widgets of its own, the node falls back to the editor's current selection.
    if (widgets == null)
      widgets = eVaz.mVap.lVD1<eI6b.FI6j>(this.nCS().Client.Editor.Selection);
    // Returns null when this state overrides normal for the widgets, so no separate style is
    // reported.
    if (eIpl.DiagramObjectExtensions.StyleStateOverridesNormal(widgets, this.State))
      return null;
    return jg2L.Gg2q.yg2B(widgets, this.State);
  }

  public override void ELZm()
  {
    // Does nothing when the owner's nLad() is false or there is no live row.
    if (!this.nCS().nLad() || this.StyleItem() == null || this.StyleItem().xOsn())
      return;
    // When the row reports vgjv() and has an editor, the editor's sgP0 handles the call; otherwise
    // Xg2z runs with the document editor, the state and the widgets.
    if (this.StyleItem().vgjv() && this.StyleItem().StyleEditor() != null)
    {
      this.StyleItem().StyleEditor().sgP0.POLP();
      return;
    }
    Gg2p.Eg22.Xg2z(this.nCS().Client.Editor, this.State, this.Widgets);
  }

  static IxStyleCollectionNode()
  {
    dLvA.DLvO.MTTr();
    // Only these seven states get a label.
    Dictionary<IxStyleState, string> dictionary = new Dictionary<IxStyleState, string>();
    dictionary.Add(IxStyleState.MouseOver, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83182)));
    dictionary.Add(IxStyleState.MouseDown, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83216)));
    dictionary.Add(IxStyleState.Selected, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83250)));
    dictionary.Add(IxStyleState.Disabled, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83282)));
    dictionary.Add(IxStyleState.Focused, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83314)));
    dictionary.Add(IxStyleState.Hint, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83344)));
    dictionary.Add(IxStyleState.Error, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83368)));
    IxStyleCollectionNode.LabelsByState = dictionary;
  }

  public partial class ConsolatedIxStyle : Qgj1.ggjI<IgNh.InteractiveBrushTextBox>
  {
    private readonly nUd5.yUdP _editLabel;

    private readonly f8u.j8S _expandGlyph;

    /// <summary>
    /// Owned by the row: it is replaced only through SetStyleEditor, which disposes the previous
    /// one.
    /// </summary>
    private QgPL.wgPq _styleEditor;

    /// <summary>
    /// Holds text for three states only: Disabled, Hint and Selected.
    /// </summary>
    private readonly Dictionary<IxStyleState, string> _descriptionsByState;

    /// <summary>
    /// Editor height seen last, so OnStyleEditorResized reacts only to a real change in height.
    /// </summary>
    private double _lastEditorHeight;

    private IxStyleCollectionNode Node()
    {
      return (IxStyleCollectionNode)this.h7t();
    }

    private IxStyleState NodeState()
    {
      return this.Node().State;
    }

    private IEnumerable<eI6b.FI6j> Widgets
    {
      get
      {
        return this.Node().Widgets;
      }
    }

    /// <summary>
    /// Sets the label from LabelsByState and adds a 14 by 13 icon at (13, 4) painted by
    /// OnIconPaint. The hidden edit label and the 20 by 10 glyph both send mouse-down to
    /// OnEditMouseDown. The constructor ends with the first layout in QLZI.
    /// </summary>
    public ConsolatedIxStyle(fD0.rDe node) : base(node)
    {
      dLvA.DLvO.MTTr();
      Dictionary<IxStyleState, string> dictionary = new Dictionary<IxStyleState, string>();
      dictionary.Add(IxStyleState.Disabled, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211492)));
      dictionary.Add(IxStyleState.Hint, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211534)));
      dictionary.Add(IxStyleState.Selected, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211568)));
      this._descriptionsByState = dictionary;
      this.EgjA(IxStyleCollectionNode.LabelsByState[this.NodeState()]);
      XOFN.YOFg icon = new XOFN.YOFg();
      icon.Size = new global::Geometry.Size2D(14d, 13d);
      icon.BO9L(new global::Geometry.Size2D(14d, 13d));
      this.dgju = icon;
      this.dgju.OOH6(new EventHandler<f1JK.i1Ju>(this.OnIconPaint));
      this.dgju.MouseDown += new EventHandler<q1JU.P1J1>(this.CgjM);
      this.dgju.Location = new global::Quaratia.Geometry.Vector2D(13d, 4d);
      this.vOFS(this.dgju, true);
      nUd5.yUdP editLabel = new nUd5.yUdP(lLQ0.ELQe.ULf1(157116), B12G.C123.v128().TUYB().GAo7(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      editLabel.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far;
      editLabel.Visible = false;
      this._editLabel = editLabel;
      this._editLabel.MouseDown += new EventHandler<q1JU.P1J1>(this.OnEditMouseDown);
      f8u.j8S expandGlyph = new f8u.j8S();
      expandGlyph.Size = new global::Geometry.Size2D(20d, 10d);
      expandGlyph.BO9L(new global::Geometry.Size2D(20d, 10d));
      expandGlyph.Visible = false;
      this._expandGlyph = expandGlyph;
      this._expandGlyph.MouseDown += new EventHandler<q1JU.P1J1>(this.OnEditMouseDown);
      this.WOFX(new XOFN.YOFg[]
      {
        this._editLabel,
        this._expandGlyph
      });
      this.ugjs();
      this.pgjk.Visible = false;
      this.QLZI();
    }

    private void OnIconPaint(object sender, f1JK.i1Ju e)
    {
      e.a1Jl().bFg8(pU1q.HU1M.ix_style, new global::Quaratia.Geometry.Vector2D(0d, 0d));
    }

    private void OnEditMouseDown(object sender, q1JU.P1J1 e)
    {
      // Ignored when the owner's nLad() is false or the node is already expanded; otherwise it
      // expands the node and marks the event with b1Jm(true).
      if (!this.c7X().nLad() || this.zLXd())
        return;
      this.Node().NLKH(true, false);
      e.b1Jm(true);
    }

    public QgPL.wgPq StyleEditor()
    {
      return this._styleEditor;
    }

    public void SetStyleEditor(QgPL.wgPq value)
    {
      // Handlers are detached from the old editor before it is disposed. A null value therefore
      // tears down the editor, and a non-null one is hooked up at once.
      if (this._styleEditor != null)
      {
        this.DetachStyleEditor();
        this._styleEditor.Dispose();
      }
      this._styleEditor = value;
      if (this._styleEditor != null)
        this.AttachStyleEditor();
    }

    protected override double lLKi()
    {
      return this.Node().DefaultHeight();
    }

    public override void SLKt()
    {
      // Reads the expansion state fresh, so the same call serves both expanding and collapsing.
      if (this.zLXd())
      {
        this.SetStyleEditor(new QgPL.wgPq(this.TgjY().Editor, this.NodeState(), this.Widgets));
        // Records the starting height so that the first resize event with an unchanged height
        // triggers no refresh.
        this._lastEditorHeight = this.StyleEditor().Height;
        this.ggj9(this.StyleEditor(), this.egjw(), 0d);
        // Syncs the editor with the node's Current now; OnCurrentChanged repeats this on later
        // changes.
        this.StyleEditor().kg2v(this.h7t().Current);
      }
      else
      {
        this.SetStyleEditor(null);
        this.ggj9(null, false, 0d);
        this._lastEditorHeight = 0d;
      }
    }

    public override void Dispose()
    {
      // Releases the editor and unhooks both OnEditMouseDown handlers before the base dispose.
      this.SetStyleEditor(null);
      this._editLabel.MouseDown -= new EventHandler<q1JU.P1J1>(this.OnEditMouseDown);
      this._expandGlyph.MouseDown -= new EventHandler<q1JU.P1J1>(this.OnEditMouseDown);
      base.Dispose();
    }

    public override void XLZg(global::Quaratia.Geometry.Vector2D location)
    {
      this.D7w(location);
    }

    protected override void XLKE(xAkU.PAk1 a, AxShape.AxLinePen b, pVaY.jVai<YgbA.ugbU<IgNh.InteractiveBrushTextBox>> isSelected)
    {
      // A selected row draws with all flags true; otherwise the fourth flag comes from tLKX() on
      // fgbK().
      if (isSelected.Invoke(this.fgbK()))
      {
        this.CgbZ(a, b, this.GO90(), true, true, true, true);
        return;
      }
      this.CgbZ(a, b, this.GO90(), false, this.fgbK().tLKX(), true, true);
    }

    public sealed override void QLZI()
    {
      // Width follows the owner but never drops below 0; an owner width of -10 gives 0.
      this.Width = global::Utilities.Numerics.NumericExtensions.Max(this.Node().nCS().Width, 0d);
      this.Xgjd().X = 35d;
      this.Xgjd().Y = 5d;
      // The label area sits at (35, 5) and is at least 50 wide; a width of 30 becomes 50.
      this.Xgjd().Width = global::Utilities.Numerics.NumericExtensions.Max(this.Xgjd().Width, 50d);
      this.Xgjd().Height = this.Xgjd().AUmj().Height;
      this.DgjU();
      // YgjF runs before the height is read from ggjb, so that when vgjv() is true that step can
      // count toward the height.
      if (this.vgjv())
        this.YgjF();
      this.Height = this.ggjb();
      this.yVO6();
      base.QLZI();
    }

    public UO8i.zO8b GetStyle()
    {
      // Mirrors the node's GetStyle, but here the widgets or selection are passed through lVD1
      // after the fallback is chosen.
      if (this.StyleEditor() != null)
      {
        if (this.StyleEditor().qg2Y().tNNz())
          return null;
        return this.StyleEditor().Style.tO8G(lLQ0.ELQe.ULf1(92022));
      }
      IEnumerable<eI6b.FI6j> source = this.Widgets;
      if (source == null)
        source = this.TgjY().Editor.Selection;
      List<eI6b.FI6j> widgets = eVaz.mVap.lVD1<eI6b.FI6j>(source);
      if (eIpl.DiagramObjectExtensions.StyleStateOverridesNormal(widgets, this.NodeState()))
        return null;
      return jg2L.Gg2q.yg2B(widgets, this.NodeState());
    }

    public void AttachStyleEditor()
    {
      // Must stay paired with DetachStyleEditor, which removes these same three handlers whenever
      // SetStyleEditor replaces the editor.
      this.StyleEditor().fgPv(new EventHandler<V15o.N15m<bool>>(this.OnStyleEditorChanged));
      this.StyleEditor().QOHh(new EventHandler<m12L.X12q>(this.OnStyleEditorResized));
      this.h7t().nCS().FKN(new EventHandler(this.OnCurrentChanged));
    }

    private void OnCurrentChanged(object sender, EventArgs e)
    {
      // Skipped when collapsed or when no editor is present.
      if (this.zLXd() && this.StyleEditor() != null)
        this.StyleEditor().kg2v(this.h7t().Current);
    }

    public void DetachStyleEditor()
    {
      this.StyleEditor().GgPn(new EventHandler<V15o.N15m<bool>>(this.OnStyleEditorChanged));
      this.h7t().nCS().XKc(new EventHandler(this.OnCurrentChanged));
      this.StyleEditor().jOHo(new EventHandler<m12L.X12q>(this.OnStyleEditorResized));
    }

    private void OnStyleEditorChanged(object sender, V15o.N15m<bool> e)
    {
      this.yVO6();
    }

    private void OnStyleEditorResized(object sender, EventArgs e)
    {
      // With a stored 120 and a new height of 120 nothing happens; at 150 the value is stored and
      // the owner is refreshed.
      if (this._lastEditorHeight != this.StyleEditor().Height)
      {
        this._lastEditorHeight = this.StyleEditor().Height;
        this.h7t().nCS().YZD(false);
      }
    }

    protected override void KLXI(EventArgs e)
    {
      // KLXI removes and NLXy adds the TgjO handler on the host's FocusedControlChanged, each only
      // when a host is present.
      if (this.Host != null)
        this.Host.FocusedControlChanged -= new EventHandler(this.TgjO);
      base.KLXI(e);
    }

    protected override void NLXy(EventArgs e)
    {
      if (this.Host != null)
        this.Host.FocusedControlChanged += new EventHandler(this.TgjO);
      base.NLXy(e);
    }

    private static string DescribeStyle(object style, object context)
    {
      // Returns an empty string when BO5H reports the style.
      if (VOPp.oOP2.BO5H(style))
        return "";
      string text = "";
      bool typefaceAdded = false;
      // Overridden font weight, stretch and style combine into a single typeface entry. A style
      // with overridden weight, style and color yields the typeface text once and then the color,
      // each followed by the same separator.
      foreach (tA1v.lA1f prop in ((CO4U.gO41)style).Props)
      {
        if (prop.Overridden && (prop.Name == Quaratia.Constants.PName.FONT_WEIGHT || prop.Name == Quaratia.Constants.PName.FONT_STRETCH || prop.Name == Quaratia.Constants.PName.FONT_STYLE))
        {
          if (!typefaceAdded)
          {
            text = string.Concat(text, B12G.C123.Information.bLJZ(((UO8i.zO8b)style).Typeface), lLQ0.ELQe.ULf1(3272));
            typefaceAdded = true;
          }
          continue;
        }
        string description = ConsolatedIxStyle.DescribeProperty(prop, context);
        if (!string.IsNullOrEmpty(description))
          text = string.Concat(text, description, lLQ0.ELQe.ULf1(3272));
      }
      // When no property produced text, a fixed fallback string is returned instead of an empty
      // one.
      if (string.IsNullOrEmpty(text))
        return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211674));
      return text;
    }

    internal static string DescribeProperty(object property, object context)
    {
      tA1v.lA1f prop = (tA1v.lA1f)property;
      // Properties that are not overridden give null, which DescribeStyle skips.
      if (!prop.Overridden)
        return null;
      Quaratia.DataModel.Properties.DataProperty<bool> boolProp = property as Quaratia.DataModel.Properties.DataProperty<bool>;
      if (boolProp != null)
      {
        // Bool properties give their lowercased name when true; otherwise that name goes into the
        // CIVm format string.
        if (boolProp.Value)
          return prop.Name.ToString().ToLower();
        return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(211706), new object[] { prop.Name.ToString().ToLower() });
      }
      Quaratia.DataModel.Properties.BoolProperty flagProp = property as Quaratia.DataModel.Properties.BoolProperty;
      if (flagProp != null)
      {
        if (flagProp.GetIsTrue())
          return prop.Name.ToString().ToLower();
        return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(211706), new object[] { prop.Name.ToString().ToLower() });
      }
      Quaratia.DataModel.Properties.DataProperty<gAlY.qAlB> colorProp = property as Quaratia.DataModel.Properties.DataProperty<gAlY.qAlB>;
      if (colorProp != null)
      {
        KABK.fABu color = colorProp.Value.Color;
        return color.cAYU();
      }
      Quaratia.DataModel.Properties.DataProperty<double> numberProp = property as Quaratia.DataModel.Properties.DataProperty<double>;
      if (numberProp != null)
      {
        // Names matched by jIHM are rounded to two places and scaled by 100, so 0.75 becomes 75.
        // Other plain numbers are only rounded, so 3.14159 becomes 3.14.
        if (nI9b.oI9j.jIHM(prop.Name))
          return EVXj.StringExtensions.ToInvariantString(global::Utilities.Numerics.NumericExtensions.Round(numberProp.Value, 2, MidpointRounding.AwayFromZero) * 100d);
        // Names matched by vI9Q are formatted by bUi9 using the context's DocumentBaseDpi, which
        // requires that context to be an MsA.
        if (nI9b.oI9j.vI9Q(prop.Name))
          return gUig.yUir.bUi9(numberProp, ((qsM.MsA)context).DocumentBaseDpi);
        return EVXj.StringExtensions.ToInvariantString(global::Utilities.Numerics.NumericExtensions.Round(numberProp.Value, 2, MidpointRounding.AwayFromZero));
      }
      Quaratia.DataModel.Properties.DataProperty<Guid> guidProp = property as Quaratia.DataModel.Properties.DataProperty<Guid>;
      // Handled only when the name equals the default PName: the Guid is looked up in the
      // stylesheet, giving the found style's name or a fixed fallback.
      if (guidProp != null && prop.Name == default(Quaratia.Constants.PName))
      {
        UO8i.zO8b referenced = ((qsM.MsA)context).hLn7().StyleSheet.GAO5(guidProp.Value, true);
        if (referenced != null)
          return referenced.Name;
        return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211724));
      }
      Quaratia.DataModel.Properties.DataProperty<Dast.Effects.Shadow> shadowProp = property as Quaratia.DataModel.Properties.DataProperty<Dast.Effects.Shadow>;
      if (shadowProp != null)
      {
        string label;
        // The label is chosen by the shadow's property name, then joined with the separator and
        // the text that KA2A gives for the value.
        if (prop.Name == Quaratia.Constants.PName.OUTER_SHADOW)
          label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211822));
        else if (prop.Name == Quaratia.Constants.PName.TEXT_SHADOW)
          label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211796));
        else
          label = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211768));
        return string.Concat(label, lLQ0.ELQe.ULf1(3272), shadowProp.Value.KA2A());
      }
      if (property is Quaratia.DataModel.Properties.DataProperty<SOWk.CacheableImageSource>)
        return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84232));
      // Any other type falls back to the text of QFgN().
      return prop.QFgN().ToString();
    }
  }
}
}
