/*
 * Builds a compound editor that pairs an operation list with one value editor per kind of
 * operation, and converts between that choice and an expression tree. The constructor creates
 * every editor control up front, and HideEditors hides them all, so that SetValue or
 * OnOperationSelected can show only the editor that matches the current ReadValueOperation. Each
 * editor handler writes Value and raises ValueChanged; SuspendValueChanged can hold these events
 * back and replay one when released. SetExpression reads an expression into an operation and value
 * through SetValue, and GetExpression rebuilds an expression from Operation and Value. Variable
 * and adaptive-view index maps are rebuilt from EditorContext and refilled on document and
 * view-change events.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Interaction;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;

namespace Quaratia.Windows.Widgets.StyleEditor
{
  public class WidgetStyleComboBox : VnM.jni
  {
    /// <summary>
    /// Backing field for AllowToggle. When true, booleanCombo offers a third entry, and
    /// GetExpression emits a StringLiteral for BooleanLiteral instead of parsing a bool.
    /// </summary>
    private bool allowToggle;
    /// <summary>
    /// Copied from the Options setter. OnOptionSelected, OnOperationSelected and UpdateOptions
    /// index into it by combo position, so its order must match the item texts given to
    /// optionCombo.
    /// </summary>
    private List<Bxsc.sxsB> options;
    /// <summary>
    /// Literals listed in panelDiagramCombo. OnPanelDiagramSelected matches them back by ToString
    /// text, and SetValue matches them by panel path and diagram Guid.
    /// </summary>
    private List<DynamicPanelDiagramLiteral> panelDiagrams = new List<DynamicPanelDiagramLiteral>();
    private readonly Qf6.QfZ operationCombo;
    private readonly Gnl.Unr pickButton;
    private readonly P0y.H0b widgetPathBox;
    private readonly global::MelsaVan.Models.Grid.GridTrackSizeList widgetPanel;
    private readonly Qf6.QfZ variableCombo;
    private readonly Qf6.QfZ optionCombo;
    private readonly Qf6.QfZ panelDiagramCombo;
    private readonly Qf6.QfZ booleanCombo;
    private readonly Sns.mfz valueButtons;
    private readonly Eff.wfO firstValueButton;
    private readonly Eff.wfO secondValueButton;
    private readonly Eff.wfO thirdValueButton;
    /// <summary>
    /// Pairs each of the three value buttons with the stored string written to Value when that
    /// button is chosen. SetValue uses the reverse lookup to pick a button from a string.
    /// </summary>
    private readonly Dictionary<Eff.wfO, string> buttonValues;
    /// <summary>
    /// Set only in SetExpression, for a string literal read in an ErrorState context with
    /// AllowToggle. Together with Vertical it routes BooleanLiteral to the three value buttons
    /// instead of booleanCombo. Nothing in this class sets it back to false.
    /// </summary>
    private bool booleanAsText;
    private readonly Qf6.QfZ adaptiveViewCombo;
    private readonly P0y.H0b textBox;
    private readonly V0H.TextLabel keyPressBox;
    private readonly global::MelsaVan.Models.Grid.GridTrackSizeList textPanel;
    private readonly Eff.wfO editTextButton;
    private readonly Eff.wfO richTextButton;
    private readonly VnM.jni contentPanel;
    private readonly VnM.jni operationPanel;
    private readonly V0H.TextLabel valueLabel;
    private readonly V0H.TextLabel operationLabel;
    private yFn.SFf editorContext;
    private List<ReadValueOperation> operations = new List<ReadValueOperation>();
    /// <summary>
    /// FillVariables rebuilds this map and variableIdByIndex together, so each global variable's
    /// Guid and its combo position map both ways.
    /// </summary>
    private readonly sPO.LPv<Guid, int> variableIndexById = new sPO.LPv<Guid, int>();
    private readonly sPO.LPv<int, Guid> variableIdByIndex = new sPO.LPv<int, Guid>();
    /// <summary>
    /// Index 0 always maps to the base view id. Indices from 1 follow the order of AdaptiveViews.
    /// SetValue uses GetKeyFromValue for the reverse lookup from an id to a combo index.
    /// </summary>
    private readonly global::TwoWayCollections.TwoWayDictionary<int, Guid> adaptiveViewIdByIndex = new global::TwoWayCollections.TwoWayDictionary<int, Guid>();
    /// <summary>
    /// Handler lists behind the two public events; both events add handlers through Add with true.
    /// </summary>
    private readonly rVz.qVm variableAddedHandlers = new rVz.qVm();
    private readonly rVz.qVm valueChangedHandlers = new rVz.qVm();
    /// <summary>
    /// While this is true, OnValueChanged only sets valueChangedPending. Any number of held calls
    /// turn into a single ValueChanged when suspension is lifted.
    /// </summary>
    private bool suspendValueChanged;
    private bool valueChangedPending;
    private WidgetStyleComboBox.DataSource dataProvider;
    private UJo.BJY data;
    private Gxd9.MxdE targetObject;
    private EGw.qGn widgetPicker;
    /// <summary>
    /// Together with currentValue this forms the editor state. Only SetValue and
    /// OnOperationSelected change it.
    /// </summary>
    private ReadValueOperation operation;
    /// <summary>
    /// The type of this value depends on Operation: a Guid for variables, a path for widget
    /// operations, a string for text and boolean choices, an option, a key pair, a rich-text value,
    /// a panel-diagram literal or an adaptive view.
    /// </summary>
    private object currentValue;
    private hdw.Xdn client;
    private lFX.aFp scope;

    /// <summary>
    /// Raised only after the add-variable dialog path in OnVariableSelected.
    /// </summary>
    public event EventHandler VariableAdded
    {
      add { this.variableAddedHandlers.Add(value, true); }
      remove { this.variableAddedHandlers.Remove(value); }
    }

    public event EventHandler ValueChanged
    {
      add { this.valueChangedHandlers.Add(value, true); }
      remove { this.valueChangedHandlers.Remove(value); }
    }

    protected void OnVariableAdded(EventArgs a)
    {
      this.variableAddedHandlers.Raise((object) this, a);
    }

    /// <summary>
    /// Assigning the current value again does nothing.
    /// </summary>
    public bool SuspendValueChanged
    {
      get
      {
        return this.suspendValueChanged;
      }
      // Raising happens only on a change to false with a pending event. For example, three
      // SetValue calls made while suspended give exactly one ValueChanged when this becomes false,
      // and the pending flag is then cleared.
      set
      {
        if (this.suspendValueChanged == value)
          return;
        this.suspendValueChanged = value;
        if (this.suspendValueChanged || !this.valueChangedPending)
          return;
        this.OnValueChanged(EventArgs.Empty);
        this.valueChangedPending = false;
      }
    }

    /// <summary>
    /// Hands DisposableAction.Guard the setter callback and the current flag. The scope lasts until
    /// the returned object is disposed, as in the using block in OnOperationSelected.
    /// </summary>
    public IDisposable SuspendValueChangedScope()
    {
      return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetSuspendValueChanged), this.SuspendValueChanged);
    }

    /// <summary>
    /// The argument is ignored; handlers always receive EventArgs.Empty.
    /// </summary>
    protected void OnValueChanged(EventArgs a)
    {
      if (this.SuspendValueChanged)
      {
        this.valueChangedPending = true;
        return;
      }
      this.valueChangedHandlers.Raise((object) this, EventArgs.Empty);
    }

    public WidgetStyleComboBox.DataSource DataProvider
    {
      get { return this.dataProvider; }
      set { this.dataProvider = value; }
    }

    public UJo.BJY Data
    {
      // An explicitly assigned data field wins. Only when that field is null is the DataProvider
      // delegate called, on every get, and null is returned if neither is set.
      get
      {
        UJo.BJY result = this.data;
        if (result != null)
          return result;
        WidgetStyleComboBox.DataSource provider = this.DataProvider;
        if (provider != null)
          return provider();
        return (UJo.BJY) null;
      }
      set
      {
        this.data = value;
      }
    }

    /// <summary>
    /// Null when no WidgetPicker is assigned; otherwise the result of the picker's OhwH.
    /// </summary>
    public uJ0.ILifeCycleItem PickerOwner
    {
      get
      {
        EGw.qGn picker = this.WidgetPicker;
        if (picker == null)
          return (uJ0.ILifeCycleItem) null;
        return picker.OhwH();
      }
    }

    /// <summary>
    /// An as-cast, so this is null whenever the owner is not an oJ2.
    /// </summary>
    public YJv.oJ2 PickerOwnerRepeater
    {
      get { return this.PickerOwner as YJv.oJ2; }
    }

    public Gxd9.MxdE TargetObject
    {
      get { return this.targetObject; }
      set { this.targetObject = value; }
    }

    public YJv.oJ2 TargetRepeater
    {
      get { return this.TargetObject as YJv.oJ2; }
    }

    /// <summary>
    /// vertical chooses the stacked layout. Only when showLabels is also true do the operation
    /// combo and the value editors each sit in a labelled panel. In every other case all controls
    /// are added directly to this container.
    /// </summary>
    public WidgetStyleComboBox(bool vertical = false, bool showLabels = true)
      : base(true, 0.0, true, (IEnumerable<GnV.JnP>) null)
    {
      // Operation starts as None before any child control exists.
      this.Operation = ReadValueOperation.None;
      this.Vertical = vertical;
      this.zsCZ(this.Vertical ? 14 : 18);

      this.operationCombo = new Qf6.QfZ();
      this.operationCombo.Cs1s(true);
      this.operationCombo.MinimumWidth = 150.0;
      this.operationCombo.zskA(false);
      this.operationCombo.ys3i(true);
      this.operationCombo.qs3b(50);
      this.operationCombo.Bs1I(new EventHandler<tvx.evs>(this.OnOperationSelected));

      this.widgetPathBox = new P0y.H0b();
      this.widgetPathBox.MinimumWidth = 121.0;
      this.widgetPathBox.BvjI(false);
      this.widgetPathBox.osDP(new EventHandler<C20.a2t>(this.OnPickWidget));

      this.pickButton = new Gnl.Unr();
      this.pickButton.MinimumWidth = 20.0;
      this.pickButton.osDP(new EventHandler<C20.a2t>(this.OnPickWidget));
      this.pickButton.KeyPress += new EventHandler<rvy.pvb>(this.OnPaintPickButton);

      // operationLabel, operationPanel, valueLabel and contentPanel are created only in this
      // branch. Elsewhere they are null-checked, for example in OperationHidden and the caption
      // setters.
      if (this.Vertical && showLabels)
      {
        this.operationLabel = JbL.sbj.GMGm(hVv.VV2.DT1g(wxDc.FxDB.bJku(90210)), true);
        this.operationPanel = JbL.sbj.gMGs(this.operationLabel, this.operationCombo, true);
        this.AddControl(this.operationPanel, true);
        this.valueLabel = JbL.sbj.GMGm(hVv.VV2.DT1g(wxDc.FxDB.bJku(90226)), true);
        this.contentPanel = JbL.sbj.gMGs(this.valueLabel, (Qf6.QfZ) null, true);
      }

      this.booleanCombo = new Qf6.QfZ();
      this.booleanCombo.zskA(false);
      this.booleanCombo.ys3i(true);
      this.booleanCombo.Bs1I(new EventHandler<tvx.evs>(this.OnBooleanSelected));

      this.buttonValues = new Dictionary<Eff.wfO, string>();
      this.firstValueButton = JbL.sbj.XMG3(hVv.VV2.DT1g(wxDc.FxDB.bJku(90240)));
      this.firstValueButton.Margin = new global::Quaratia.RectD(0.0, 6.0, 0.0, 9.0);
      // The first button's stored string is the same one OnOperationSelected writes as the
      // BooleanLiteral default, so selecting this button matches that initial Value.
      this.buttonValues.Add(this.firstValueButton, wxDc.FxDB.bJku(1678));
      this.secondValueButton = JbL.sbj.XMG3(hVv.VV2.DT1g(wxDc.FxDB.bJku(90274)));
      this.secondValueButton.Margin = new global::Quaratia.RectD(0.0, 6.0, 0.0, 9.0);
      this.buttonValues.Add(this.secondValueButton, wxDc.FxDB.bJku(62178));
      this.thirdValueButton = JbL.sbj.XMG3(hVv.VV2.DT1g(wxDc.FxDB.bJku(90314)));
      this.thirdValueButton.Margin = new global::Quaratia.RectD(0.0, 6.0, 0.0, 6.0);
      this.buttonValues.Add(this.thirdValueButton, wxDc.FxDB.bJku(1690));
      this.valueButtons = JbL.sbj.WMGK(new Eff.wfO[3]
      {
        this.firstValueButton,
        this.secondValueButton,
        this.thirdValueButton
      });
      this.valueButtons.Dsla(new EventHandler(this.OnValueButtonSelected));
      // Must run after booleanCombo exists, because the setter fills its items (two entries when
      // false).
      this.AllowToggle = false;

      this.optionCombo = new Qf6.QfZ();
      this.optionCombo.zskA(false);
      this.optionCombo.MinimumWidth = 141.0;
      this.optionCombo.VskV(141.0);
      this.optionCombo.ys3i(true);
      this.optionCombo.Cs1s(true);
      this.optionCombo.Ns1g(new EventHandler(this.OnOptionSelected));

      this.panelDiagramCombo = new Qf6.QfZ();
      this.panelDiagramCombo.zskA(false);
      this.panelDiagramCombo.MinimumWidth = 141.0;
      this.panelDiagramCombo.ys3i(true);
      this.panelDiagramCombo.Cs1s(true);
      this.panelDiagramCombo.Bs1I(new EventHandler<tvx.evs>(this.OnPanelDiagramSelected));

      this.richTextButton = new Eff.wfO();
      this.richTextButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(90330));
      this.richTextButton.Qs8T(true);
      this.richTextButton.osDP(new EventHandler<C20.a2t>(this.OnEditRichText));

      this.variableCombo = new Qf6.QfZ();
      this.variableCombo.zskA(false);
      this.variableCombo.MinimumWidth = 141.0;
      this.variableCombo.ys3i(true);
      this.variableCombo.Cs1s(true);
      this.variableCombo.Ssk5(this.Vertical ? -1 : 0);
      this.variableCombo.Ns1g(new EventHandler(this.OnVariableSelected));

      this.adaptiveViewCombo = new Qf6.QfZ();
      this.adaptiveViewCombo.zskA(false);
      this.adaptiveViewCombo.MinimumWidth = 141.0;
      this.adaptiveViewCombo.ys3i(true);
      this.adaptiveViewCombo.Cs1s(true);
      this.adaptiveViewCombo.Ssk5(0);
      this.adaptiveViewCombo.Ns1g(new EventHandler(this.OnAdaptiveViewSelected));

      Kfp.bfW functionButton = new Kfp.bfW();
      functionButton.Width = 22.0;
      functionButton.MinimumWidth = 22.0;
      functionButton.Margin = new global::Quaratia.RectD(2.0, 0.0, 0.0, 0.0);
      // Kept as editTextButton. Its width of 22 is used in the next step to size the text box.
      this.editTextButton = functionButton;
      this.editTextButton.osDP(new EventHandler<C20.a2t>(this.OnEditText));

      this.textBox = new P0y.H0b();
      // 141 minus the button width of 22 gives 119, so the text box plus button line up with the
      // 141 width of the other editors.
      this.textBox.MinimumWidth = 141.0 - this.editTextButton.Width;
      this.textBox.hClx(this.Vertical);
      this.textBox.tvjr(yV0.hVt.xT1H);
      this.textBox.qvzJ(new EventHandler(this.OnTextBoxChanged));

      // Shows the captured key combination. The key handlers below write Value from the keys
      // pressed while this label has focus.
      this.keyPressBox = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
      this.keyPressBox.MinimumWidth = 141.0;
      this.keyPressBox.hs7F(BorderStyle.FixedSingle);
      this.keyPressBox.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(90358));
      this.keyPressBox.osDP(new EventHandler<C20.a2t>(this.OnKeyPressBoxClicked));
      this.keyPressBox.KeyStroke += new EventHandler<Cvq.gv7>(this.OnKeyPressBoxKeyDown);
      this.keyPressBox.KeyRelease += new EventHandler<Cvq.gv7>(this.OnKeyPressBoxKeyUp);
      this.keyPressBox.GotFocus += new EventHandler(this.OnKeyPressBoxEntered);
      this.keyPressBox.LostFocus += new EventHandler(this.OnKeyPressBoxLeft);

      this.textPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
      // One track whose size depends on the layout, then two tracks, OneProportion and Fit,
      // matching the two controls added below.
      this.textPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1]
      {
        this.Vertical ? global::MelsaVan.Models.Grid.GridTrackSize.Fit : global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
      });
      this.textPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[2]
      {
        global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
        global::MelsaVan.Models.Grid.GridTrackSize.Fit
      });
      this.textPanel.AddControls(new GnV.JnP[2] { (GnV.JnP) this.textBox, (GnV.JnP) this.editTextButton });

      // Same grid arrangement as textPanel, holding the path box and the pick button.
      this.widgetPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
      this.widgetPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1]
      {
        this.Vertical ? global::MelsaVan.Models.Grid.GridTrackSize.Fit : global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
      });
      this.widgetPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[2]
      {
        global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
        global::MelsaVan.Models.Grid.GridTrackSize.Fit
      });
      this.widgetPanel.AddControls(new GnV.JnP[2] { (GnV.JnP) this.widgetPathBox, (GnV.JnP) this.pickButton });

      // All editors start hidden, so before any SetValue only the operation choice is visible.
      this.HideEditors();
      // In the labelled layout operationCombo already sits inside operationPanel, so contentPanel
      // takes the ten editors. Otherwise eleven controls, operationCombo first, go straight into
      // this container, and OnResize sizes these controls relative to operationCombo.
      if (this.contentPanel != null)
      {
        this.contentPanel.AddControls(new GnV.JnP[10]
        {
          (GnV.JnP) this.widgetPanel,
          (GnV.JnP) this.keyPressBox,
          (GnV.JnP) this.textPanel,
          (GnV.JnP) this.optionCombo,
          (GnV.JnP) this.panelDiagramCombo,
          (GnV.JnP) this.booleanCombo,
          (GnV.JnP) this.valueButtons,
          (GnV.JnP) this.richTextButton,
          (GnV.JnP) this.variableCombo,
          (GnV.JnP) this.adaptiveViewCombo
        });
        this.AddControl(this.contentPanel, true);
        return;
      }
      this.AddControls(new GnV.JnP[11]
      {
        (GnV.JnP) this.operationCombo,
        (GnV.JnP) this.widgetPanel,
        (GnV.JnP) this.keyPressBox,
        (GnV.JnP) this.textPanel,
        (GnV.JnP) this.optionCombo,
        (GnV.JnP) this.panelDiagramCombo,
        (GnV.JnP) this.booleanCombo,
        (GnV.JnP) this.valueButtons,
        (GnV.JnP) this.richTextButton,
        (GnV.JnP) this.variableCombo,
        (GnV.JnP) this.adaptiveViewCombo
      });
    }

    /// <summary>
    /// Write-only. It hides the whole labelled operation panel when one exists, otherwise only the
    /// combo.
    /// </summary>
    public bool OperationHidden
    {
      set
      {
        bool visible = !value;
        if (this.operationPanel != null)
          this.operationPanel.Visible = visible;
        else
          this.operationCombo.Visible = visible;
      }
    }

    private void OnPaintPickButton(object sender, rvy.pvb e)
    {
      // Draws into a 10 by 10 square at offset 5,5 using the graphics object supplied by the
      // event.
      Ix7j.jx7C graphics = e.uvkq();
      norratra.HtN.Current.avcH(graphics, new gxqi.Qxqy(5.0, 5.0, 10.0, 10.0), false);
    }

    public EGw.qGn WidgetPicker
    {
      get { return this.widgetPicker; }
      set { this.widgetPicker = value; }
    }

    /// <summary>
    /// The setter copies the sequence and refills the combo. The list order defines the combo
    /// indices that OnOperationSelected and OnPickWidget read back.
    /// </summary>
    public IEnumerable<ReadValueOperation> Operations
    {
      get
      {
        return (IEnumerable<ReadValueOperation>) this.operations;
      }
      set
      {
        this.operations = new List<ReadValueOperation>(value);
        this.FillOperations();
      }
    }

    public ReadValueOperation Operation
    {
      get { return this.operation; }
      private set { this.operation = value; }
    }

    public object Value
    {
      get { return this.currentValue; }
      private set { this.currentValue = value; }
    }

    /// <summary>
    /// The same two document handlers are given to l09e and V092 on the outgoing client and to o095
    /// and X09V on the incoming one. Assigning null leaves only the first step.
    /// </summary>
    public hdw.Xdn Client
    {
      get
      {
        return this.client;
      }
      set
      {
        if (this.client != null)
        {
          this.Client.PCAU().l09e(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentClosing));
          this.Client.PCAU().V092(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentOpened));
        }
        this.client = value;
        if (this.client == null)
          return;
        this.Client.PCAU().o095(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentClosing));
        this.Client.PCAU().X09V(new EventHandler<S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentOpened));
      }
    }

    /// <summary>
    /// Paired with OnDocumentOpened. They pass the same OnAdaptiveViewsChanged handler to hmvk and
    /// XmvP on the client's rCA5 object, skipping when that object is null.
    /// </summary>
    private void OnDocumentClosing(object sender, EventArgs e)
    {
      if (this.Client.rCA5() == null)
        return;
      this.Client.rCA5().hmvk(new EventHandler<u2I.d25<int>>(this.OnAdaptiveViewsChanged));
    }

    private void OnDocumentOpened(object sender, EventArgs e)
    {
      if (this.Client.rCA5() == null)
        return;
      this.Client.rCA5().XmvP(new EventHandler<u2I.d25<int>>(this.OnAdaptiveViewsChanged));
    }

    private void OnAdaptiveViewsChanged(object sender, EventArgs e)
    {
      this.FillAdaptiveViews();
    }

    /// <summary>
    /// Both fill methods read EditorContext, so this setter is where the variable and adaptive-view
    /// combos first receive their items.
    /// </summary>
    public yFn.SFf EditorContext
    {
      get
      {
        return this.editorContext;
      }
      set
      {
        this.editorContext = value;
        this.FillAdaptiveViews();
        this.FillVariables();
      }
    }

    /// <summary>
    /// Only the horizontal layout is resized here. Each control other than operationCombo and
    /// pickButton gets the width left after operationCombo and two asCl() gaps. For example, with
    /// Width 500, combo 150, asCl() 4 and button 20, these controls get 342. The path box then gets
    /// 342 − 24 = 318, and pickButton is placed 4 past the path box's right edge.
    /// </summary>
    protected override void OnResize(Uvp.DvW a)
    {
      base.OnResize(a);
      if (this.Vertical)
        return;
      foreach (GnV.JnP control in this.rs7e())
      {
        if (control != this.operationCombo && control != this.pickButton)
        {
          control.Width = this.Width - this.operationCombo.Width - 2.0 * this.asCl();
          if (control == this.widgetPathBox)
          {
            control.Width = control.Width - (this.asCl() + this.pickButton.Width);
            this.pickButton.X = this.widgetPathBox.Right + this.asCl();
          }
        }
      }
    }

    public IEnumerable<Bxsc.sxsB> Options
    {
      get
      {
        return (IEnumerable<Bxsc.sxsB>) this.options;
      }
      // The same OnOptionSelected handler is given to ns1P before the items are replaced and to
      // Ns1g afterwards; the constructor also uses Ns1g to register it. Item texts come from each
      // option's lmmb in list order.
      set
      {
        this.options = new List<Bxsc.sxsB>(value);
        this.optionCombo.ns1P(new EventHandler(this.OnOptionSelected));
        this.optionCombo.Ms3A(Wgh.zgc.Select<Bxsc.sxsB, string>((IEnumerable<Bxsc.sxsB>) this.options, (Bxsc.sxsB option) => option.lmmb()));
        this.optionCombo.Ns1g(new EventHandler(this.OnOptionSelected));
      }
    }

    public IEnumerable<DynamicPanelDiagramLiteral> PanelDiagrams
    {
      get
      {
        return (IEnumerable<DynamicPanelDiagramLiteral>) this.panelDiagrams;
      }
      // Item texts are each literal's ToString, which OnPanelDiagramSelected later compares
      // against the selected text.
      set
      {
        this.panelDiagrams = new List<DynamicPanelDiagramLiteral>(value);
        this.panelDiagramCombo.Ms3A(Wgh.zgc.Select<DynamicPanelDiagramLiteral, string>((IEnumerable<DynamicPanelDiagramLiteral>) this.panelDiagrams, (DynamicPanelDiagramLiteral diagram) => diagram.ToString()));
      }
    }

    /// <summary>
    /// Indices follow YsjD order starting at 0. One localized extra entry is appended after the
    /// variables without a map entry, so its index equals the variable count. For example, with
    /// variables A and B, 0 maps to A, 1 maps to B, and 2 is the extra entry. OnVariableSelected
    /// sends an unmapped index to its dialog branch unless that index equals tskf().
    /// </summary>
    private void FillVariables()
    {
      this.variableIndexById.Clear();
      this.variableIdByIndex.Clear();
      List<string> names = new List<string>();
      int index = 0;
      foreach (XmI.zm1 variable in this.EditorContext.uCEn().GlobalVariableSet.YsjD())
      {
        names.Add(variable.Name);
        this.variableIndexById[variable.RCFt()] = index;
        this.variableIdByIndex[index] = variable.RCFt();
        index = index + 1;
      }
      names.Add(hVv.VV2.DT1g(wxDc.FxDB.bJku(90464)));
      // The handler is passed to ns1P before refilling and to Ns1g after, the same pattern used
      // for the option and adaptive-view combos.
      this.variableCombo.ns1P(new EventHandler(this.OnVariableSelected));
      this.variableCombo.Ms3A(names);
      this.variableCombo.Ns1g(new EventHandler(this.OnVariableSelected));
    }

    /// <summary>
    /// After refilling, the selection returns to the Guid held in Value if that variable still
    /// exists; otherwise tskf() is passed to Fsku.
    /// </summary>
    public void RefreshVariables()
    {
      this.FillVariables();
      this.variableCombo.Fsku(this.Value is Guid && this.variableIndexById.ContainsKey((Guid) this.Value) ? this.variableIndexById[(Guid) this.Value] : this.variableCombo.tskf());
    }

    /// <summary>
    /// Index 0 always maps to BaseId. With a view set, index 0 shows the default view's display
    /// name and each listed view takes indices from 1. For example, views X and Y give 0 for base,
    /// 1 for X and 2 for Y. Without a view set, only the default view name is listed.
    /// </summary>
    private void FillAdaptiveViews()
    {
      this.adaptiveViewIdByIndex.Clear();
      List<string> names = new List<string>();
      this.adaptiveViewIdByIndex[0] = Jm8.Pma.BaseId;
      gmu.Cmq viewSet = RFO.SF0.AdaptiveViewSet(this.EditorContext);
      if (viewSet != null)
      {
        names.Add(viewSet.DefaultAdaptiveView.DisplayName());
        int index = 1;
        foreach (Jm8.Pma view in RFO.SF0.AdaptiveViews(this.EditorContext))
        {
          names.Add(view.Name);
          this.adaptiveViewIdByIndex[index++] = view.Id;
        }
      }
      else
        names.Add(Jm8.Pma.DefaultViewName);
      this.adaptiveViewCombo.ns1P(new EventHandler(this.OnAdaptiveViewSelected));
      this.adaptiveViewCombo.Ms3A(names);
      this.adaptiveViewCombo.Ns1g(new EventHandler(this.OnAdaptiveViewSelected));
    }

    /// <summary>
    /// Item texts come from GetOperationName. The selection is restored only when the current
    /// Operation is in the list; otherwise it stays as the combo leaves it.
    /// </summary>
    private void FillOperations()
    {
      this.operationCombo.Ms3A(Wgh.zgc.Select<ReadValueOperation, string>((IEnumerable<ReadValueOperation>) this.operations, new YgM.igb<ReadValueOperation, string>(this.GetOperationName)));
      int index = this.operations.IndexOf(this.Operation);
      if (index < 0)
        return;
      this.operationCombo.Fsku(index);
    }

    /// <summary>
    /// Does nothing when TextLiteral is not offered. Otherwise the combo item at that index is cast
    /// to a TextLabel and given a new localized text, followed by csP4(false).
    /// </summary>
    public void RenameTextLiteralOperation()
    {
      int index = this.operations.IndexOf(ReadValueOperation.TextLiteral);
      if (index < 0)
        return;
      ((V0H.TextLabel) Wgh.zgc.uT4I<GnV.JnP>(this.operationCombo.Items, index)).Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(80906));
      this.operationCombo.csP4(false);
    }

    /// <summary>
    /// Hides every value editor but never operationCombo. The path box and pick button are hidden
    /// through widgetPanel.
    /// </summary>
    private void HideEditors()
    {
      this.variableCombo.Visible = false;
      this.keyPressBox.Visible = false;
      this.textPanel.Visible = false;
      this.optionCombo.Visible = false;
      this.booleanCombo.Visible = false;
      this.valueButtons.Visible = false;
      this.richTextButton.Visible = false;
      this.panelDiagramCombo.Visible = false;
      this.widgetPanel.Visible = false;
      this.adaptiveViewCombo.Visible = false;
    }

    /// <summary>
    /// For TextLiteral only the text box is written; an I2u argument contributes its Text. For
    /// RichTextLiteral the object becomes Value as is. ValueChanged is raised for every operation,
    /// including the ones that change nothing.
    /// </summary>
    public void SetText(object text)
    {
      ReadValueOperation current = this.Operation;
      if (current == ReadValueOperation.TextLiteral)
        this.textBox.Text = text is string ? (string) text : ((Y2a.I2u) text).Text;
      else if (current == ReadValueOperation.RichTextLiteral)
        this.Value = text;
      this.OnValueChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Hides all editors and passes the operation's list index to operationCombo. It then shows and
    /// fills the one editor for valueOperation, and only at the end records Operation and raises
    /// ValueChanged. While the switch runs, Operation still holds the previous choice. An operation
    /// missing from the list gives -1 to Fsku.
    /// </summary>
    public void SetValue(ReadValueOperation valueOperation, object value)
    {
      this.HideEditors();
      this.operationCombo.Fsku(this.operations.IndexOf(valueOperation));
      switch (valueOperation)
      {
        case ReadValueOperation.None:
          this.Value = (object) null;
          break;
        case ReadValueOperation.ValueOfVariable:
        case ReadValueOperation.LengthOfVariable:
          this.variableCombo.Visible = true;
          // A non-Guid or Guid.Empty value falls back to index 0. Otherwise the variable's Name is
          // looked up through GlobalVariableSet and selected by text.
          if (value is Guid && (Guid) value != Guid.Empty)
            this.variableCombo.SskE(this.EditorContext.uCEn().GlobalVariableSet.SsjK((Guid) value).Name);
          else
            this.variableCombo.Fsku(0);
          break;
        case ReadValueOperation.WidgetText:
        case ReadValueOperation.SelectedOption:
        case ReadValueOperation.CheckState:
        case ReadValueOperation.ErrorState:
        case ReadValueOperation.LengthOfObject:
        case ReadValueOperation.PanelState:
        case ReadValueOperation.WidgetVisibility:
        case ReadValueOperation.Widget:
        case ReadValueOperation.CheckDisabled:
          this.widgetPanel.Visible = true;
          // A null path is replaced by GetDefaultPath, and so is a path whose q0JQ() is true when
          // the picker's hhwC rejects it for this operation; either case needs WidgetPicker to be
          // set. If the default is also null, the box is cleared and Value becomes null.
          CF6.oFZ path = (CF6.oFZ) value;
          if (path == null || path.q0JQ() && !this.WidgetPicker.hhwC(valueOperation, path))
            path = this.GetDefaultPath(valueOperation);
          if (path != null)
          {
            this.SetWidgetPath(path);
          }
          else
          {
            this.widgetPathBox.Text = "";
            this.Value = (object) null;
          }
          break;
        case ReadValueOperation.BooleanLiteral:
          // The three-button route needs booleanAsText, Vertical and a string value. The button is
          // found by its stored string through the reverse lookup in buttonValues.
          if (this.booleanAsText && this.Vertical && value is string)
          {
            this.valueButtons.nsIS(Wgh.zgc.KT46<Eff.wfO, string>(this.buttonValues, (string) value));
            this.Value = value;
            this.valueButtons.Visible = true;
            break;
          }
          // With AllowToggle a string is localized and selected by text. Otherwise only a bool
          // false selects the false entry, so null or any non-bool shows true. Value is then read
          // back from the shown item and unlocalized, so it always holds the unlocalized text of
          // what is displayed.
          if (this.AllowToggle && value is string)
            this.booleanCombo.SskE(IxConstants.Localize((string) value));
          else
            this.booleanCombo.SskE(value is bool && !(bool) value ? IxConstants.LOCAL_FALSE_VALUE : IxConstants.LOCAL_TRUE_VALUE);
          this.Value = (object) IxConstants.Unlocalize(this.booleanCombo.bskG());
          this.booleanCombo.Visible = true;
          break;
        case ReadValueOperation.OptionLiteral:
          this.optionCombo.Visible = true;
          Bxsc.sxsB option = value as Bxsc.sxsB;
          // An option that is not in options is swapped for the first option when PTqx(options)
          // holds. With no option at all, an empty item list gets empty text and otherwise index 0
          // is selected.
          if (option != null && !this.options.Contains(option) && Wgh.zgc.PTqx<Bxsc.sxsB>(this.options))
            option = this.options[0];
          if (option != null)
            this.optionCombo.SskE(option.lmmb());
          else if (Wgh.zgc.IsEmpty((object) this.optionCombo.ls3X()))
            this.optionCombo.SskE("");
          else
            this.optionCombo.Fsku(0);
          break;
        case ReadValueOperation.TextLiteral:
          this.textPanel.Visible = true;
          // A null value shows as an empty text box.
          this.textBox.Text = (string) value ?? "";
          break;
        case ReadValueOperation.RichTextLiteral:
          this.richTextButton.Visible = true;
          // A null value becomes a fresh empty rich text built by gv4y with empty text.
          this.Value = value ?? (object) Y2a.I2u.gv4y("", null);
          break;
        case ReadValueOperation.PanelDiagramLiteral:
          this.panelDiagramCombo.Visible = true;
          // The value is a pair of panel path and diagram Guid. The path is resolved with
          // j0JW(null) to a DynamicPanel whose GetPanelDiagram finds the diagram; any failure
          // leaves diagram null.
          yYd.cYx diagram = null;
          if (value != null)
          {
            ValueTypes.ValuePair<CF6.oFZ, Guid> panelAndDiagram = (ValueTypes.ValuePair<CF6.oFZ, Guid>) value;
            Quaratia.DocumentModel.Objects.DynamicPanel panel = panelAndDiagram.First.j0JW(null) as Quaratia.DocumentModel.Objects.DynamicPanel;
            if (panel != null)
              diagram = panel.GetPanelDiagram(panelAndDiagram.Second);
          }
          if (diagram != null)
          {
            // Selects the first literal whose path is equivalent and whose Guid is equal.
            foreach (DynamicPanelDiagramLiteral literal in this.panelDiagrams)
            {
              ValueTypes.ValuePair<CF6.oFZ, Guid> literalValue = (ValueTypes.ValuePair<CF6.oFZ, Guid>) literal.LiteralValue;
              ValueTypes.ValuePair<CF6.oFZ, Guid> wanted = (ValueTypes.ValuePair<CF6.oFZ, Guid>) value;
              if (iF4.SelectionStateExtensions.IsEquivalentTo(literalValue.First, wanted.First) && literalValue.Second == wanted.Second)
              {
                this.panelDiagramCombo.SskE(literal.ToString());
                this.Value = (object) literal;
                break;
              }
            }
          }
          else if (!Wgh.zgc.IsEmpty((object) this.panelDiagramCombo.ls3X()))
            this.panelDiagramCombo.Fsku(0);
          else
            this.panelDiagramCombo.Fsku(-1);
          break;
        case ReadValueOperation.DragCursor:
          // There is no editor for this operation. A non-null empty string keeps GetExpression
          // from returning null, since it returns null for any null Value except AdaptiveViewList.
          this.Value = (object) "";
          break;
        // Unlike the other widget operations, this one does not fall back to a default path. A
        // null value simply clears the box.
        case ReadValueOperation.WidgetRectangle:
          this.widgetPanel.Visible = true;
          if (value != null)
          {
            this.SetWidgetPath((CF6.oFZ) value);
          }
          else
          {
            this.widgetPathBox.Text = "";
            this.Value = (object) null;
          }
          break;
        case ReadValueOperation.FocusedWidgetText:
          this.Value = (object) "";
          break;
        case ReadValueOperation.KeyPressCombo:
          this.keyPressBox.Visible = true;
          this.Value = value;
          // Only the key part of the pair is formatted; the stored character is not shown.
          this.keyPressBox.Text = value == null ? "" : WidgetStyleComboBox.FormatKeys(((ValueTypes.ValuePair<AxKeys, char>) value).First);
          break;
        case ReadValueOperation.AdaptiveViewList:
          this.adaptiveViewCombo.Visible = true;
          this.Value = value;
          // A null or non-Guid value selects the combo index of BaseId.
          Guid? viewId = value as Guid?;
          this.adaptiveViewCombo.Fsku(this.adaptiveViewIdByIndex.GetKeyFromValue(viewId ?? Jm8.Pma.BaseId));
          break;
      }
      this.Operation = valueOperation;
      this.OnValueChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Builds the same display text as OnKeyPressBoxKeyDown, but from a stored key value. Modifier
    /// labels come in a fixed order, joined by a separator after the first. For example, if eTDt
    /// and aTbz hold and the remaining key is a letter, the result is the prefix, the first label,
    /// separator, the third label, separator, then the key's description.
    /// </summary>
    private static string FormatKeys(AxKeys keys)
    {
      string text = "";
      if (DNa.wNu.eTDt(keys) || DNa.wNu.iTDu(keys))
        text = text + wxDc.FxDB.bJku(90488);
      if (DNa.wNu.HTDM(keys))
        text = text + (Wgh.zgc.IsEmpty((object) text) ? "" : wxDc.FxDB.bJku(81880)) + wxDc.FxDB.bJku(90500);
      if (DNa.wNu.aTbz(keys))
        text = text + (Wgh.zgc.IsEmpty((object) text) ? "" : wxDc.FxDB.bJku(81880)) + wxDc.FxDB.bJku(90510);
      AxKeys key = DNa.wNu.pTDa(keys);
      // Pure modifier keys and None are skipped so a modifier is not listed twice.
      if (key != AxKeys.LeftCtrl && key != AxKeys.RightCtrl && key != AxKeys.LeftAlt && key != AxKeys.RightAlt && key != AxKeys.LeftShift && key != AxKeys.RightShift && key != AxKeys.System && key != AxKeys.None)
        text = text + (Wgh.zgc.IsEmpty((object) text) ? "" : wxDc.FxDB.bJku(81880)) + global::MelsaVan.StringExtensions.Description((Enum) key);
      return wxDc.FxDB.bJku(90524) + text;
    }

    /// <summary>
    /// Value becomes a pair of ivPu() and '\0'. The character from NvPO() is filled in only when
    /// evPk() is a key other than a modifier or None. RvPa(true) is called on the event before
    /// ValueChanged is raised.
    /// </summary>
    private void OnKeyPressBoxKeyDown(object sender, Cvq.gv7 e)
    {
      string text = "";
      ValueTypes.ValuePair<AxKeys, char> keys = new ValueTypes.ValuePair<AxKeys, char>(e.ivPu(), '\0');
      if (e.LvPG() || DNa.wNu.iTDu(e.SvPg()))
        text = string.Concat(text, wxDc.FxDB.bJku(90488));
      if (e.zvP1())
        text = string.Concat(text, Wgh.zgc.IsEmpty((object) text) ? "" : wxDc.FxDB.bJku(81880), wxDc.FxDB.bJku(90500));
      if (e.svPl())
        text = string.Concat(text, Wgh.zgc.IsEmpty((object) text) ? "" : wxDc.FxDB.bJku(81880), wxDc.FxDB.bJku(90510));
      AxKeys key = e.evPk();
      if (key != AxKeys.LeftCtrl && key != AxKeys.RightCtrl && key != AxKeys.LeftAlt && key != AxKeys.RightAlt && key != AxKeys.LeftShift && key != AxKeys.RightShift && key != AxKeys.System && key != AxKeys.None)
      {
        text = string.Concat(text, Wgh.zgc.IsEmpty((object) text) ? "" : wxDc.FxDB.bJku(81880), e.lvPB());
        keys.Second = e.NvPO();
      }
      this.Value = (object) keys;
      this.keyPressBox.Text = string.Concat(wxDc.FxDB.bJku(90524), text);
      e.RvPa(true);
      this.OnValueChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Re-runs the key-down handling only when the released-key event carries a modifier that the
    /// stored keys did not have.
    /// </summary>
    private void OnKeyPressBoxKeyUp(object sender, Cvq.gv7 e)
    {
      AxKeys previous = AxKeys.None;
      if (this.Value is ValueTypes.ValuePair<AxKeys, char>)
        previous = ((ValueTypes.ValuePair<AxKeys, char>) this.Value).First;
      if (!this.HasNewModifier(previous, e.ivPu()))
        return;
      this.OnKeyPressBoxKeyDown(sender, e);
    }

    private void OnKeyPressBoxClicked(object sender, C20.a2t e)
    {
      this.keyPressBox.Focus();
    }

    /// <summary>
    /// Entering and leaving focus pass two different resource strings to tCsB on the box.
    /// </summary>
    private void OnKeyPressBoxEntered(object sender, EventArgs e)
    {
      this.keyPressBox.tCsB(wxDc.FxDB.bJku(31478));
    }

    private void OnKeyPressBoxLeft(object sender, EventArgs e)
    {
      this.keyPressBox.tCsB(wxDc.FxDB.bJku(31036));
    }

    /// <summary>
    /// Only newly present modifiers count; losing one never returns true. For example, stored keys
    /// with HTDM only and current keys with HTDM and aTbz return true. Stored keys with all
    /// modifiers and current keys with none return false.
    /// </summary>
    private bool HasNewModifier(AxKeys previous, AxKeys current)
    {
      if (!DNa.wNu.eTDt(previous) && !DNa.wNu.iTDu(previous) && (DNa.wNu.eTDt(current) || DNa.wNu.iTDu(current)))
        return true;
      if (!DNa.wNu.HTDM(previous) && DNa.wNu.HTDM(current))
        return true;
      if (DNa.wNu.aTbz(previous))
        return false;
      return DNa.wNu.aTbz(current);
    }

    /// <summary>
    /// Needs WidgetPicker to be set; the picker's Ihw8 decides the default for each operation.
    /// </summary>
    private CF6.oFZ GetDefaultPath(ReadValueOperation valueOperation)
    {
      return this.WidgetPicker.Ihw8(valueOperation);
    }

    /// <summary>
    /// The shown text is one of two localized labels when q0JQ() or M0JE() holds, otherwise C0Jv().
    /// Value receives path.Copy(path.Vmsi()) rather than path itself. ValueChanged is raised here,
    /// and callers such as SetValue raise it again afterwards.
    /// </summary>
    private void SetWidgetPath(CF6.oFZ path)
    {
      if (path != null)
      {
        this.widgetPathBox.Text = path.q0JQ() ? hVv.VV2.DT1g(wxDc.FxDB.bJku(80800)) : (path.M0JE() ? hVv.VV2.DT1g(wxDc.FxDB.bJku(80812)) : path.C0Jv());
        this.Value = (object) path.Copy(path.Vmsi());
      }
      else
      {
        this.widgetPathBox.Text = "";
        this.Value = (object) null;
      }
      this.OnValueChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Does nothing in the unlabelled layout. The text is upper-cased with the current culture, and
    /// null stays null.
    /// </summary>
    private void SetValueCaption(string caption)
    {
      if (this.valueLabel == null)
        return;
      this.valueLabel.Text = caption == null ? (string) null : caption.ToUpper();
    }

    private void SetOperationCaption(string caption)
    {
      if (this.operationLabel == null)
        return;
      this.operationLabel.Text = caption == null ? (string) null : caption.ToUpper();
    }

    /// <summary>
    /// The suspend scope wraps all steps, so the many Value writes below end in one ValueChanged. A
    /// negative combo index means None, and reselecting the current operation returns early. The
    /// old Value is kept in previousValue so text can carry over between the plain and rich text
    /// operations.
    /// </summary>
    private void OnOperationSelected(object sender, EventArgs e)
    {
      using (this.SuspendValueChangedScope())
      {
        ReadValueOperation selected = ReadValueOperation.None;
        if (this.operationCombo.sskJ() >= 0)
          selected = this.operations[this.operationCombo.sskJ()];
        if (selected == this.Operation)
          return;
        this.Operation = selected;
        object previousValue = this.Value;
        this.Value = (object) null;
        if (this.valueLabel != null)
          this.valueLabel.Visible = true;
        this.SetOperationCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90210)));
        switch (selected)
        {
          case ReadValueOperation.None:
            // Only the text panel is reset for None; the other editors keep their visibility.
            this.textBox.Text = "";
            this.textBox.BvjI(false);
            this.editTextButton.SetActive(false);
            this.textPanel.Visible = false;
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90226)));
            break;
          case ReadValueOperation.ValueOfVariable:
          case ReadValueOperation.LengthOfVariable:
            this.HideEditors();
            this.variableCombo.Visible = true;
            this.variableCombo.Fsku(0);
            // Picks the Guid mapped at index 0, the first listed variable.
            this.Value = (object) this.variableIdByIndex[0];
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90532)));
            break;
          case ReadValueOperation.WidgetText:
          case ReadValueOperation.SelectedOption:
          case ReadValueOperation.CheckState:
          case ReadValueOperation.ErrorState:
          case ReadValueOperation.LengthOfObject:
          case ReadValueOperation.PanelState:
          case ReadValueOperation.WidgetVisibility:
          case ReadValueOperation.WidgetRectangle:
          case ReadValueOperation.Widget:
          case ReadValueOperation.CheckDisabled:
            this.HideEditors();
            this.widgetPanel.Visible = true;
            // The operation at the selected index is the one just stored, and its default path
            // becomes the widget path.
            this.SetWidgetPath(this.GetDefaultPath(this.operations[this.operationCombo.sskJ()]));
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(80562)));
            break;
          case ReadValueOperation.BooleanLiteral:
            this.HideEditors();
            // The same stored string that the first value button carries, so both the button and
            // combo routes start from one value.
            this.Value = (object) wxDc.FxDB.bJku(1678);
            if (this.booleanAsText && this.Vertical)
            {
              this.valueButtons.nsIS(this.firstValueButton);
              this.valueButtons.Visible = true;
            }
            else
            {
              this.booleanCombo.Fsku(0);
              this.booleanCombo.Visible = true;
            }
            this.SetOperationCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90552)));
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90562)));
            break;
          case ReadValueOperation.OptionLiteral:
            this.HideEditors();
            // With items present, the first option becomes Value. Otherwise Value becomes an empty
            // string, which GetExpression turns into a StringLiteral.
            if (!Wgh.zgc.IsEmpty((object) this.optionCombo.ls3X()))
            {
              this.optionCombo.Fsku(0);
              this.Value = (object) this.options[0];
            }
            else
            {
              this.optionCombo.SskE("");
              this.Value = (object) "";
            }
            this.optionCombo.Visible = true;
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90570)));
            break;
          case ReadValueOperation.TextLiteral:
            this.HideEditors();
            this.textPanel.Visible = true;
            this.textBox.BvjI(true);
            this.editTextButton.SetActive(true);
            // Only a previous I2u contributes text, so switching from rich text keeps its plain
            // text.
            string text = previousValue is Y2a.I2u ? ((Y2a.I2u) previousValue).Text : "";
            this.Value = (object) text;
            this.textBox.Text = text;
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90226)));
            break;
          case ReadValueOperation.RichTextLiteral:
            this.HideEditors();
            // Only a previous string carries over. If the target TextRectObject has exactly that
            // text, its attributed string is reused through qv4h; otherwise new rich text is
            // built, using the object's r00O value when a target exists.
            string plainText = previousValue as string ?? "";
            Quaratia.DocumentModel.Objects.TextRectObject textObject = this.TargetObject as Quaratia.DocumentModel.Objects.TextRectObject;
            if (textObject != null && textObject.Text == plainText)
              this.Value = (object) textObject.AttributedString.qv4h();
            else
              this.Value = (object) Y2a.I2u.gv4y(plainText, textObject == null ? null : textObject.r00O());
            this.richTextButton.Visible = true;
            this.SetValueCaption(hVv.VV2.DT1g(wxDc.FxDB.bJku(90226)));
            break;
          // These operations take no input, so the value label is hidden. The empty string keeps
          // GetExpression from returning null.
          case ReadValueOperation.DragCursor:
          case ReadValueOperation.FocusedWidgetText:
          case ReadValueOperation.KeyPressed:
            this.HideEditors();
            this.Value = (object) "";
            if (this.valueLabel != null)
              this.valueLabel.Visible = false;
            break;
          case ReadValueOperation.AdaptiveView:
            this.HideEditors();
            this.Value = (object) "";
            break;
        }
        this.OnValueChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// When OptionLiteral is active, the editor is hidden while the options are replaced and then
    /// reselected. It takes the position of Value in the new list, else the previous index if still
    /// in range, else 0. For example, previous index 4 in a new list of 3 without Value gives 0. An
    /// empty item list gets empty text.
    /// </summary>
    internal void UpdateOptions(List<Bxsc.sxsB> newOptions)
    {
      if (this.Operation == ReadValueOperation.OptionLiteral)
      {
        int selectedIndex = this.optionCombo.sskJ();
        this.Options = (IEnumerable<Bxsc.sxsB>) newOptions;
        this.optionCombo.Visible = false;
        if (!Wgh.zgc.IsEmpty((object) this.optionCombo.ls3X()))
        {
          int index = Wgh.zgc.GT4Z<object>((IEnumerable<object>) newOptions, this.Value);
          this.optionCombo.Fsku(index >= 0 ? index : (selectedIndex < newOptions.Count && selectedIndex >= 0 ? selectedIndex : 0));
        }
        else
          this.optionCombo.SskE("");
        this.optionCombo.Visible = true;
        return;
      }
      this.Options = (IEnumerable<Bxsc.sxsB>) newOptions;
    }

    /// <summary>
    /// A mapped index stores its variable Guid, and the tskf() index stores Guid.Empty. Any other
    /// index, such as the appended entry, opens the variable dialog instead.
    /// </summary>
    private void OnVariableSelected(object sender, EventArgs e)
    {
      int index = this.variableCombo.sskJ();
      if (this.variableIdByIndex.ContainsKey(index))
      {
        this.Value = (object) this.variableIdByIndex[index];
        this.OnValueChanged(EventArgs.Empty);
        return;
      }
      if (index == this.variableCombo.tskf())
      {
        this.Value = (object) Guid.Empty;
        this.OnValueChanged(EventArgs.Empty);
        return;
      }
      // The prior Guid is kept to reselect it if the dialog's fhlI() index is not mapped after the
      // refill. This branch raises VariableAdded rather than ValueChanged directly.
      Guid previousId = (Guid) this.Value;
      this.variableCombo.BsPj();
      ojl.Mjr dialog = new ojl.Mjr(this.Client, this.Client.rCA5().GlobalVariableSet);
      dialog.Khp2();
      this.FillVariables();
      int newIndex = dialog.fhlI();
      this.variableCombo.Fsku(this.variableIdByIndex.ContainsKey(newIndex) ? newIndex : this.variableIndexById[previousId]);
      this.OnVariableAdded(EventArgs.Empty);
    }

    /// <summary>
    /// Value becomes the listed view whose Id equals the mapped Guid, found by dTqq over
    /// AdaptiveViews. The tskf() index stores null, and any other unmapped index is ignored.
    /// </summary>
    private void OnAdaptiveViewSelected(object sender, EventArgs e)
    {
      int index = this.adaptiveViewCombo.sskJ();
      if (this.adaptiveViewIdByIndex.ContainsKey(index))
      {
        Guid viewId = this.adaptiveViewIdByIndex[index];
        this.Value = (object) Wgh.zgc.dTqq<Jm8.Pma>(RFO.SF0.AdaptiveViews(this.EditorContext), new HgT.ag8<Jm8.Pma>((Jm8.Pma view) => view.Id == viewId));
        this.OnValueChanged(EventArgs.Empty);
      }
      else
      {
        if (index != this.adaptiveViewCombo.tskf())
          return;
        this.Value = (object) null;
        this.OnValueChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// The offset places the picker below the path box: height plus one, truncated, so a height of
    /// 21.6 gives 22. The handler is registered through Yhwp before Uhwo starts picking with the
    /// selected operation and the current path.
    /// </summary>
    private void OnPickWidget(object sender, EventArgs e)
    {
      global::Geometry.Vector2D offset = new global::Geometry.Vector2D(0.0, (int) (this.widgetPathBox.Height + 1.0));
      this.WidgetPicker.fhwZ();
      this.WidgetPicker.Yhwp(new EventHandler<PGv.RG2>(this.OnWidgetPicked));
      this.WidgetPicker.Qhw6(this.widgetPathBox);
      ReadValueOperation selected = this.operations[this.operationCombo.sskJ()];
      CF6.oFZ path = this.Value as CF6.oFZ;
      this.WidgetPicker.Uhwo(selected, offset, path);
    }

    /// <summary>
    /// Applies the picked path, then passes the handler to HhwX, the counterpart of the Yhwp call
    /// made for each pick.
    /// </summary>
    private void OnWidgetPicked(object sender, PGv.RG2 e)
    {
      this.SetWidgetPath(e.Path);
      this.WidgetPicker.HhwX(new EventHandler<PGv.RG2>(this.OnWidgetPicked));
    }

    private void OnTextBoxChanged(object sender, EventArgs e)
    {
      this.Value = (object) this.textBox.Text;
      this.OnValueChanged(EventArgs.Empty);
    }

    public lFX.aFp Scope
    {
      get { return this.scope; }
      set { this.scope = value; }
    }

    /// <summary>
    /// Repeater data handed to the string and rich-text literals built in GetExpression; null when
    /// the picker owner is not an oJ2.
    /// </summary>
    public UJo.BJY PickerOwnerRepeaterData
    {
      get
      {
        if (this.PickerOwnerRepeater != null)
          return this.PickerOwnerRepeater.Data;
        return (UJo.BJY) null;
      }
    }

    /// <summary>
    /// Same as above for TargetObject; null unless it is an oJ2.
    /// </summary>
    public UJo.BJY TargetRepeaterScope
    {
      get
      {
        if (this.TargetRepeater != null)
          return this.TargetRepeater.Data;
        return (UJo.BJY) null;
      }
    }

    /// <summary>
    /// These focus helpers act only when the target control is visible, so they do nothing while
    /// another editor is shown.
    /// </summary>
    public void FocusText()
    {
      if (this.textBox == null || !this.textBox.Visible)
        return;
      this.textBox.Focus();
    }

    public void FocusAndSelectText()
    {
      if (this.textBox == null || !this.textBox.Visible)
        return;
      this.textBox.Focus();
      this.textBox.SelectAll();
    }

    public void ActivateWidgetPath()
    {
      if (this.widgetPathBox == null || !this.widgetPathBox.Visible)
        return;
      this.widgetPathBox.PerformClick();
    }

    public void FocusOptions()
    {
      if (this.optionCombo == null || !this.optionCombo.Visible)
        return;
      this.optionCombo.Focus();
    }

    public bool AllowToggle
    {
      get
      {
        return this.allowToggle;
      }
      // True always comes first, so Fsku(0) in OnOperationSelected picks the true entry; the
      // toggle entry is listed only when the flag is set.
      set
      {
        this.allowToggle = value;
        this.booleanCombo.Ms3A(this.AllowToggle ? new string[3]
        {
          IxConstants.LOCAL_TRUE_VALUE,
          IxConstants.LOCAL_FALSE_VALUE,
          IxConstants.LOCAL_TOGGLE_VALUE
        } : new string[2]
        {
          IxConstants.LOCAL_TRUE_VALUE,
          IxConstants.LOCAL_FALSE_VALUE
        });
      }
    }

    /// <summary>
    /// On OK the editor's scope and text are taken, and the text box update carries the new text
    /// into the editor. Whpf runs after the dialog whatever its result.
    /// </summary>
    private void OnEditText(object sender, C20.a2t e)
    {
      h49.O4E dialog = new h49.O4E();
      dialog.ShXH(this);
      dialog.Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(90586));
      w8h.B8c editor = new w8h.B8c(dialog, this.Client, ((yFn.SFf) this.EditorContext.qCEh()).Diagram, this.Scope, this.Value, this.PickerOwner, this.TargetObject);
      editor.KtnH((VJc.ProjectDocument) this.EditorContext.uCEn());
      dialog.OwnsContent = false;
      if (dialog.ShowDialog() == AxDialogResult.OK)
      {
        this.Scope = editor.wtn5();
        this.textBox.Text = editor.TtnV();
        this.OnValueChanged(EventArgs.Empty);
      }
      editor.Whpf();
    }

    /// <summary>
    /// Stores the unlocalized form, so Value never depends on the display language.
    /// </summary>
    private void OnBooleanSelected(object sender, EventArgs e)
    {
      this.Value = (object) IxConstants.Unlocalize(this.booleanCombo.bskG());
      this.OnValueChanged(EventArgs.Empty);
    }

    private void OnValueButtonSelected(object sender, EventArgs e)
    {
      // qsIN() returns the chosen button, which is used as the key for its stored string.
      this.Value = (object) this.buttonValues[this.valueButtons.qsIN()];
      this.OnValueChanged(EventArgs.Empty);
    }

    private void OnOptionSelected(object sender, EventArgs e)
    {
      // Math.Max turns a -1 no-selection index into 0, so the first option is read.
      this.Value = (object) this.options[Math.Max(this.optionCombo.sskJ(), 0)];
      this.OnValueChanged(EventArgs.Empty);
    }

    private void OnPanelDiagramSelected(object sender, EventArgs e)
    {
      // Matches by display text. Every matching literal is assigned in turn and raises
      // ValueChanged.
      foreach (DynamicPanelDiagramLiteral diagram in this.panelDiagrams)
      {
        if (diagram.ToString().Equals(this.panelDiagramCombo.bskG()))
        {
          this.Value = (object) diagram;
          this.OnValueChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Value must hold an I2u here, as SetValue and OnOperationSelected ensure for RichTextLiteral.
    /// On OK both Scope and Value come from the editor.
    /// </summary>
    private void OnEditRichText(object sender, C20.a2t e)
    {
      h49.O4E dialog = new h49.O4E();
      B4B.FontControl editor = new B4B.FontControl(dialog, this.Client, this.WidgetPicker.Mhwe(), this.Scope, this.PickerOwner, this.TargetObject);
      editor.ghpk((Y2a.I2u) this.Value);
      editor.ghpi((VJc.ProjectDocument) this.EditorContext.uCEn());
      dialog.OwnsContent = false;
      if (dialog.ShowDialog() == AxDialogResult.OK)
      {
        this.Scope = editor.Mhp1();
        this.Value = editor.ChpP();
        this.OnValueChanged(EventArgs.Empty);
      }
      editor.Whpf();
    }

    /// <summary>
    /// Returns null for a null Value, except for AdaptiveViewList, which yields a literal with no
    /// view. The function name constants here are matched in SetExpression, so a new call operation
    /// must be added to both.
    /// </summary>
    public Expr GetExpression()
    {
      if (this.Value == null && this.Operation != ReadValueOperation.AdaptiveViewList)
        return (Expr) null;
      gzw.qzn context = (gzw.qzn) this.EditorContext;
      switch (this.Operation)
      {
        case ReadValueOperation.ValueOfVariable:
        case ReadValueOperation.LengthOfVariable:
          // Guid.Empty, stored when no variable is chosen, yields no expression.
          Guid variableId = (Guid) this.Value;
          if (variableId == Guid.Empty)
            return (Expr) null;
          FCall variableCall = new FCall(context);
          if (this.Operation == ReadValueOperation.ValueOfVariable)
            variableCall.FunctionName = wxDc.FxDB.bJku(1884);
          else if (this.Operation == ReadValueOperation.LengthOfVariable)
            variableCall.FunctionName = wxDc.FxDB.bJku(1932);
          GlobalVariableLiteral variableLiteral = new GlobalVariableLiteral(context);
          variableLiteral.LiteralValue = (object) variableId;
          variableCall.AddArg((Expr) variableLiteral);
          return (Expr) variableCall;
        case ReadValueOperation.WidgetText:
          FCall widgetTextCall = new FCall(context);
          widgetTextCall.FunctionName = wxDc.FxDB.bJku(1810);
          widgetTextCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) widgetTextCall;
        case ReadValueOperation.SelectedOption:
          FCall selectedOptionCall = new FCall(context);
          selectedOptionCall.FunctionName = wxDc.FxDB.bJku(1772);
          selectedOptionCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) selectedOptionCall;
        case ReadValueOperation.CheckState:
          FCall checkStateCall = new FCall(context);
          checkStateCall.FunctionName = wxDc.FxDB.bJku(1706);
          checkStateCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) checkStateCall;
        case ReadValueOperation.ErrorState:
          FCall errorStateCall = new FCall(context);
          errorStateCall.FunctionName = wxDc.FxDB.bJku(89324);
          errorStateCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) errorStateCall;
        case ReadValueOperation.BooleanLiteral:
          // With AllowToggle the stored text is kept as a string. Otherwise bool.Parse needs that
          // text to be a true or false string.
          if (this.AllowToggle)
            return (Expr) new StringLiteral(context, (string) this.Value, (lFX.aFp) null, (UJo.BJY) null, (UJo.BJY) null);
          return (Expr) new BooleanLiteral(context, bool.Parse((string) this.Value));
        case ReadValueOperation.OptionLiteral:
          // A string Value comes from an empty option list and becomes a plain StringLiteral
          // carrying scope and repeater data.
          string optionText = this.Value as string;
          if (optionText != null)
            return (Expr) new StringLiteral(context, optionText, this.Scope, this.PickerOwnerRepeaterData, this.TargetRepeaterScope);
          return (Expr) new OptionLiteral(context, (Bxsc.sxsB) this.Value);
        case ReadValueOperation.TextLiteral:
          return (Expr) new StringLiteral(context, (string) this.Value, this.Scope, this.PickerOwnerRepeaterData, this.TargetRepeaterScope);
        case ReadValueOperation.RichTextLiteral:
          RichTextLiteral richTextLiteral = new RichTextLiteral(context, this.Scope, this.PickerOwnerRepeaterData, this.TargetRepeaterScope);
          richTextLiteral.LiteralValue = this.Value;
          return (Expr) richTextLiteral;
        case ReadValueOperation.LengthOfObject:
          FCall lengthCall = new FCall(context);
          lengthCall.FunctionName = wxDc.FxDB.bJku(1840);
          lengthCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) lengthCall;
        case ReadValueOperation.PanelState:
          FCall panelStateCall = new FCall(context);
          panelStateCall.FunctionName = wxDc.FxDB.bJku(88530);
          panelStateCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) panelStateCall;
        case ReadValueOperation.WidgetVisibility:
          FCall visibilityCall = new FCall(context);
          visibilityCall.FunctionName = wxDc.FxDB.bJku(89398);
          visibilityCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) visibilityCall;
        case ReadValueOperation.PanelDiagramLiteral:
          // Builds a new literal from the stored literal's path and diagram Guid.
          ValueTypes.ValuePair<CF6.oFZ, Guid> panelAndDiagram = (ValueTypes.ValuePair<CF6.oFZ, Guid>) ((DynamicPanelDiagramLiteral) this.Value).LiteralValue;
          return (Expr) new DynamicPanelDiagramLiteral(context, panelAndDiagram.First, panelAndDiagram.Second);
        case ReadValueOperation.DragCursor:
          FCall dragCursorCall = new FCall(context);
          dragCursorCall.FunctionName = wxDc.FxDB.bJku(89440);
          return (Expr) dragCursorCall;
        case ReadValueOperation.WidgetRectangle:
          FCall rectangleCall = new FCall(context);
          rectangleCall.FunctionName = wxDc.FxDB.bJku(88560);
          rectangleCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) rectangleCall;
        case ReadValueOperation.FocusedWidgetText:
          FCall focusedTextCall = new FCall(context);
          focusedTextCall.FunctionName = wxDc.FxDB.bJku(89354);
          return (Expr) focusedTextCall;
        case ReadValueOperation.KeyPressed:
          FCall keyPressedCall = new FCall(context);
          keyPressedCall.FunctionName = wxDc.FxDB.bJku(89482);
          return (Expr) keyPressedCall;
        case ReadValueOperation.KeyPressCombo:
          // A missing pair gives an empty key literal, and a zero character gives a literal with
          // only the keys.
          if (!(this.Value is ValueTypes.ValuePair<AxKeys, char>))
            return (Expr) new KeyPressLiteral(context, '\0', AxKeys.None);
          ValueTypes.ValuePair<AxKeys, char> keys = (ValueTypes.ValuePair<AxKeys, char>) this.Value;
          if (keys.Second == '\0')
            return (Expr) new KeyPressLiteral(context, '\0', keys.First);
          return (Expr) new KeyPressLiteral(context, keys.Second, keys.First);
        case ReadValueOperation.Widget:
          FCall widgetCall = new FCall(context);
          widgetCall.FunctionName = wxDc.FxDB.bJku(90608);
          widgetCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) widgetCall;
        case ReadValueOperation.AdaptiveView:
          FCall adaptiveViewCall = new FCall(context);
          adaptiveViewCall.FunctionName = wxDc.FxDB.bJku(89512);
          return (Expr) adaptiveViewCall;
        case ReadValueOperation.AdaptiveViewList:
          // The as-cast makes any non-view Value, such as a Guid from SetValue, produce a literal
          // with no view.
          return (Expr) new AdaptiveViewLiteral(context, this.Value as Jm8.Pma);
        case ReadValueOperation.CheckDisabled:
          FCall disabledCall = new FCall(context);
          disabledCall.FunctionName = wxDc.FxDB.bJku(1736);
          disabledCall.AddArg((Expr) new DiagramObjectPathLiteral(context, (CF6.oFZ) this.Value));
          return (Expr) disabledCall;
        default:
          return (Expr) null;
      }
    }

    /// <summary>
    /// Strips the lower-case wrapper first. A function call maps its name to an operation, and
    /// unknown names become None. The first argument is read as a path, or a global variable
    /// converted to its Guid. Other literal types each map to one operation through SetValue.
    /// </summary>
    public void SetExpression(Expr expression, ReadValueOperation contextOperation, YJv.oJ2 repeater = null)
    {
      expression = ExprFunctions.WithoutToLowerCaseWrapper(expression);
      FCall call = expression as FCall;
      if (call != null)
      {
        ReadValueOperation callOperation = ReadValueOperation.None;
        string functionName = call.FunctionName;
        if (functionName == wxDc.FxDB.bJku(1810))
          callOperation = ReadValueOperation.WidgetText;
        else if (functionName == wxDc.FxDB.bJku(1772))
          callOperation = ReadValueOperation.SelectedOption;
        else if (functionName == wxDc.FxDB.bJku(1706))
          callOperation = ReadValueOperation.CheckState;
        else if (functionName == wxDc.FxDB.bJku(89324))
          callOperation = ReadValueOperation.ErrorState;
        else if (functionName == wxDc.FxDB.bJku(1840))
          callOperation = ReadValueOperation.LengthOfObject;
        else if (functionName == wxDc.FxDB.bJku(88530))
          callOperation = ReadValueOperation.PanelState;
        else if (functionName == wxDc.FxDB.bJku(89398))
          callOperation = ReadValueOperation.WidgetVisibility;
        else if (functionName == wxDc.FxDB.bJku(89440))
          callOperation = ReadValueOperation.DragCursor;
        else if (functionName == wxDc.FxDB.bJku(88560))
          callOperation = ReadValueOperation.WidgetRectangle;
        else if (functionName == wxDc.FxDB.bJku(89354))
          callOperation = ReadValueOperation.FocusedWidgetText;
        else if (functionName == wxDc.FxDB.bJku(89482))
          callOperation = ReadValueOperation.KeyPressed;
        else if (functionName == wxDc.FxDB.bJku(90608))
          callOperation = ReadValueOperation.Widget;
        else if (functionName == wxDc.FxDB.bJku(89512))
          callOperation = ReadValueOperation.AdaptiveView;
        else if (functionName == wxDc.FxDB.bJku(1736))
          callOperation = ReadValueOperation.CheckDisabled;
        else if (functionName == wxDc.FxDB.bJku(1884))
          callOperation = ReadValueOperation.ValueOfVariable;
        else if (functionName == wxDc.FxDB.bJku(1932))
          callOperation = ReadValueOperation.LengthOfVariable;
        object argumentValue = null;
        if (call.ArgCount > 0)
        {
          Expr argument = call.GetArg(0);
          DiagramObjectPathLiteral pathLiteral = argument as DiagramObjectPathLiteral;
          if (pathLiteral != null)
          {
            argumentValue = pathLiteral.LiteralValue;
          }
          else
          {
            GlobalVariableLiteral variableLiteral = argument as GlobalVariableLiteral;
            if (variableLiteral != null)
            {
              XmI.zm1 variable = variableLiteral.LiteralValue as XmI.zm1;
              if (variable != null)
                argumentValue = (object) variable.RCFt();
            }
          }
        }
        // A variable literal that does not hold a zm1 gives a null argument, which SetValue treats
        // as index 0.
        this.SetValue(callOperation, argumentValue);
        return;
      }
      BooleanLiteral booleanLiteral = expression as BooleanLiteral;
      if (booleanLiteral != null)
      {
        this.SetValue(ReadValueOperation.BooleanLiteral, booleanLiteral.LiteralValue);
        return;
      }
      StringLiteral stringLiteral = expression as StringLiteral;
      if (stringLiteral != null)
      {
        object literalValue = stringLiteral.LiteralValue;
        ReadValueOperation literalOperation = ReadValueOperation.TextLiteral;
        // A string literal is text unless the context is ErrorState or CheckState with
        // AllowToggle. Only the ErrorState case also sets booleanAsText, enabling the three-button
        // editor.
        if (contextOperation == ReadValueOperation.ErrorState && this.AllowToggle)
        {
          literalOperation = ReadValueOperation.BooleanLiteral;
          this.booleanAsText = true;
        }
        else if (contextOperation == ReadValueOperation.CheckState && this.AllowToggle)
          literalOperation = ReadValueOperation.BooleanLiteral;
        this.SetValue(literalOperation, literalValue);
        // Scope is copied after SetValue, so it is not set until SetValue has raised its
        // ValueChanged.
        this.Scope = expression.Scope;
        return;
      }
      RichTextLiteral richTextLiteral = expression as RichTextLiteral;
      if (richTextLiteral != null)
      {
        this.SetValue(ReadValueOperation.RichTextLiteral, richTextLiteral.LiteralValue);
        this.Scope = expression.Scope;
        return;
      }
      DynamicPanelDiagramLiteral panelDiagramLiteral = expression as DynamicPanelDiagramLiteral;
      if (panelDiagramLiteral != null)
      {
        this.SetValue(ReadValueOperation.PanelDiagramLiteral, panelDiagramLiteral.LiteralValue);
        return;
      }
      KeyPressLiteral keyPressLiteral = expression as KeyPressLiteral;
      if (keyPressLiteral != null)
      {
        this.SetValue(ReadValueOperation.KeyPressCombo, (object) keyPressLiteral.GetPair());
        return;
      }
      AdaptiveViewLiteral adaptiveViewLiteral = expression as AdaptiveViewLiteral;
      if (adaptiveViewLiteral != null)
      {
        this.SetValue(ReadValueOperation.AdaptiveViewList, (object) adaptiveViewLiteral.ViewId);
        return;
      }
      // Anything else is ignored. An option missing from the list is matched by the same lmmb
      // text, falling back to RTqu of Options. With no options list at all, the option's text is
      // shown as a TextLiteral.
      OptionLiteral optionLiteral = expression as OptionLiteral;
      if (optionLiteral == null)
        return;
      Bxsc.sxsB option = optionLiteral.Option;
      string optionText = option.lmmb();
      if (this.options != null)
      {
        if (!this.options.Contains(option))
          option = Wgh.zgc.dTqq<Bxsc.sxsB>(this.Options, new HgT.ag8<Bxsc.sxsB>((Bxsc.sxsB currOption) => currOption.lmmb() == optionText)) ?? Wgh.zgc.RTqu<Bxsc.sxsB>(this.Options);
      }
      else
        option = (Bxsc.sxsB) null;
      if (option != null)
        this.SetValue(ReadValueOperation.OptionLiteral, (object) option);
      else
        this.SetValue(ReadValueOperation.TextLiteral, (object) optionText);
    }

    /// <summary>
    /// Method-group target for the callback passed to DisposableAction.Guard.
    /// </summary>
    private void SetSuspendValueChanged(bool suspend)
    {
      this.SuspendValueChanged = suspend;
    }

    /// <summary>
    /// Whether EditorContext is an xFg.gFU is passed along, so naming can differ by context type.
    /// </summary>
    private string GetOperationName(ReadValueOperation valueOperation)
    {
      return XTx.YTs.lhMw(valueOperation, this.EditorContext is xFg.gFU);
    }

    /// <summary>
    /// Signature of the fallback that Data calls when no data is assigned.
    /// </summary>
    public delegate UJo.BJY DataSource();
  }
}
