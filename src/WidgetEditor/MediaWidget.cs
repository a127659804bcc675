/*
 * A property panel that builds a column of editor sections for the selected diagram objects and
 * keeps them in step with the diagram's style. ConfigureControls must run first: it creates the
 * filter header, the resize constraints editor and the other sections, and later members read
 * these through their properties. Assigning DiagramObjects expands the selection, recomputes a set
 * of kind flags and calls Update, all while _updating is true. ConstraintsChanged writes editor
 * values into Controller.Style, and LoadConstraints copies them back. _updating makes
 * ConstraintsChanged skip its write-back while the panel is filling its own editors.
 */
using System;
using System.Collections.Generic;

using Quaratia;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Widgets;
using Quaratia.Widgets.Layout;
using Quaratia.Widgets.Primitives;
using Quaratia.Localization;
using AxControl = global::Qw3.kwG;
using Icons = global::t7O.c77;
using Seq = global::Wgh.zgc;

namespace WidgetEditor
{
public partial class MediaWidget : BaseVisualWidget
  {
    /// <summary>
    /// Holds every control passed to SetupControl except the filter header's main control, so
    /// SetControlsVisible never hides that header.
    /// </summary>
    private readonly List<AxControl> _controls;
    private SectionHeader _filterHeader;
    private AxControl _cornerRadiusEditor;
    private AxControl _cornerVisibilityEditor;
    private AxControl _slotControl1;
    private AxControl _slotControl2;
    private AxControl _slotControl3;
    private ConstraintsEditor _resizeConstraintsEditor;
    private Section _resizeSection;
    /// <summary>
    /// These flags are recomputed on each DiagramObjects assignment and are all forced to false
    /// when the expanded selection is empty.
    /// </summary>
    private bool _anyOfKindC;
    /// <summary>
    /// True while the panel is pushing values into its own editors; ConstraintsChanged returns
    /// early while it is set.
    /// </summary>
    protected bool _updating;
    private List<DiagramObject> _diagramObjects;
    private bool _anyOfKindA;
    private AlignedContainer _alignedContainer;
    private IconToggle _toggle1;
    private IconToggle _toggle2;
    private IconToggle _toggle3;
    private IconToggle _toggle4;
    private bool _noneOfKindB;
    private AxControl _control5;
    private PanelSection _panelSection1;
    private ValueEditor _valueEditor1;
    private ValueEditor _valueEditor2;
    private IconToggle _toggle5;
    private ChoiceEditor _choiceEditor1;
    private bool _noneOfKindD;
    private AxControl _control6;
    private ValueEditor _valueEditor3;
    private bool _noneOfKindG;
    private AxControl _control7;
    private IconToggle _toggle6;
    private IconToggle _toggle7;
    private bool _allTreeNodes;
    private AxControl _control8;
    private IconToggle _toggle8;
    private IconToggle _treeRootToggle;
    private bool _allMenuItems;
    private AxControl _control9;
    private IconToggle _toggle9;
    private bool _noneOfKindF;
    private AxControl _control10;
    private PanelSection _panelSection2;
    private ValueEditor _valueEditor4;
    private ChoiceEditor _choiceEditor2;
    private IconToggle _toggle10;
    private PanelSection _panelSection3;
    private MediaWidget.StateEditor _stateEditor;
    private bool _noneOfKindE;
    private AxControl _control11;
    private MediaWidget.ScreenshotEditor _screenshotEditor;
    private ChoiceEditor _choiceEditor3;
    private IconToggle _toggle11;
    private NumberEditor _numberEditor1;
    private NumberEditor _numberEditor2;
    private NumberEditor _numberEditor3;
    private NumberEditor _numberEditor4;
    private StyleEditor _styleEditor;
    private IconToggle _toggle12;
    private RangeEditor _rangeEditor1;
    private RangeEditor _rangeEditor2;
    private SelectorEditor _selectorEditor;
    private PanelSection _panelSection4;

    /// <summary>
    /// Does nothing while Client.IsSwitching() is true, and otherwise reruns Update on the current
    /// selection. _updating is set to false afterwards whatever it was before the call.
    /// </summary>
    private void VisibilityUpdate(object sender, EventArgs args)
    {
      if (Client.IsSwitching()) return;
      _updating = true;
      Update(DiagramObjects);
      _updating = false;
    }

    /// <summary>
    /// The sections are added in this order inside one update block. The first call must stay first
    /// because SetupControl compares against FilterHeader, which CreateImageSection assigns. The
    /// first eleven sections skip RegisterControl and the last six are registered.
    /// </summary>
    protected override void ConfigureControls()
    {
      using var updateBlock = BeginUpdate(true);
      SetupControl(CreateImageSection(), false);
      SetupControl(CreateResizeSection(), false);
      SetupControl(CreateSection3(), false);
      SetupControl(CreateSection4(), false);
      SetupControl(CreateSection5(), false);
      SetupControl(CreateSection6(), false);
      SetupControl(CreateSection7(), false);
      SetupControl(CreateSection8(), false);
      SetupControl(CreateSection9(), false);
      SetupControl(CreateSection10(), false);
      SetupControl(CreateSection11(), false);
      SetupControl(CreateSection12(), true);
      SetupControl(CreateSection13(false), true);
      SetupControl(CreateSection14(), true);
      SetupControl(CreateSection15(), true);
      SetupControl(CreateSection16(), true);
      SetupControl(CreateSection17(), true);
    }

    protected override bool CanCollapse => true;

    protected override bool CanScroll => true;

    /// <summary>
    /// AddControl runs for every control, while RegisterControl runs only when register is true.
    /// The comparison with FilterHeader.MainControl needs FilterHeader to be set already, or it
    /// would dereference null.
    /// </summary>
    private void SetupControl(AxControl control, bool register = true)
    {
      if (register)
      {
        RegisterControl(control);
      }
      AddControl(control, true);
      if (ReferenceEquals(control, FilterHeader.MainControl)) return;
      _controls.Add(control);
    }

    /// <summary>
    /// Sets Visible on each tracked control and then refreshes the layout. When showing, if the
    /// header's left control is no longer CornerRadiusEditor, both corner editors are added to the
    /// header again.
    /// </summary>
    public void SetControlsVisible(bool visible)
    {
      using var updateBlock = BeginUpdate(true);
      foreach (AxControl control in _controls)
      {
        control.Visible = visible;
      }
      RefreshLayout();
      if (!ReferenceEquals(FilterHeader.GetLeftControl(), CornerRadiusEditor) && visible)
      {
        FilterHeader.AddLeft(CornerRadiusEditor);
        FilterHeader.AddRight(CornerVisibilityEditor);
      }
    }

    public SectionHeader FilterHeader
    {
      get => _filterHeader;
      private set => _filterHeader = value;
    }

    public AxControl CornerRadiusEditor
    {
      get => _cornerRadiusEditor;
      private set => _cornerRadiusEditor = value;
    }

    public AxControl CornerVisibilityEditor
    {
      get => _cornerVisibilityEditor;
      private set => _cornerVisibilityEditor = value;
    }

    public AxControl SlotControl1
    {
      get => _slotControl1;
      set => _slotControl1 = value;
    }

    public AxControl SlotControl2
    {
      get => _slotControl2;
      set => _slotControl2 = value;
    }

    public AxControl SlotControl3
    {
      get => _slotControl3;
      set => _slotControl3 = value;
    }

    /// <summary>
    /// Builds the section header with an image-filter icon button and a compact visibility toggle
    /// that shows Icons.hide normally and Icons.show when checked. The corner radius editor,
    /// limited to 0 to 10000, goes on the left and the corner visibility selector goes on the
    /// right. Both are kept in properties so SetControlsVisible can add them again later.
    /// </summary>
    private AxControl CreateImageSection()
    {
      FilterHeader = new SectionHeader(Client, false, CreateIconButton(Icons.color_adjust, PName.IMAGE_FILTER, ControlSize.Regular, ControlContext.Panel, Localizer.Translate(StringTable.Get(61658)), "", false));
      IconToggle toggle = CreateIconToggle(PName.IMAGE_FILTER_VISIBLE, Icons.hide, true, false, default(Vector), Localizer.Translate(StringTable.Get(36200)));
      toggle.SetCheckedIcon(Icons.show);
      toggle.SetMargin(new Thickness(0, 5, 12, 5));
      toggle.SetCompact(true);
      FilterHeader.Toggle = toggle;
      NumberEditor cornerRadius = CreateNumberEditor(0L, 10000L, 29, PName.CORNER_RADIUS, null, ControlSize.Regular, false, null);
      FilterHeader.AddLeft(cornerRadius);
      CornerRadiusEditor = cornerRadius;
      SelectorEditor cornerVisibility = CreateSelector(PName.CORNER_VISIBILITY, "");
      FilterHeader.AddRight(cornerVisibility);
      CornerVisibilityEditor = cornerVisibility;
      return FilterHeader.MainControl;
    }

    /// <summary>
    /// Copies the client's capabilities into the constraints editor before the base call, which
    /// needs CreateResizeSection to have run already.
    /// </summary>
    protected override void OnClientAttached()
    {
      ResizeConstraintsEditor.Capabilities = Client.Capabilities;
      base.OnClientAttached();
    }

    public ConstraintsEditor ResizeConstraintsEditor
    {
      get => _resizeConstraintsEditor;
      private set => _resizeConstraintsEditor = value;
    }

    /// <summary>
    /// Wraps a 69-pixel-high ConstraintsEditor in a top-aligned, stretching container inside a
    /// section with an upper-cased translated title. A callout is anchored to the section's header
    /// label, offset to the right by the label's width plus 3.
    /// </summary>
    private AxControl CreateResizeSection()
    {
      ConstraintsEditor editor = new ConstraintsEditor();
      editor.Height = 69;
      editor.SetMargin(new Thickness(0, 0, 15, 10));
      ResizeConstraintsEditor = editor;
      ResizeConstraintsEditor.AddChangedHandler(new EventHandler(ConstraintsChanged));
      Section section = new Section(Localizer.Translate(StringTable.Get(61686)).ToUpper(), StringTable.Get(61730), false, false, -1, false);
      AlignedContainer container = new AlignedContainer(LayoutAlignment.Stretch, LayoutAlignment.Top, default(Thickness));
      container.Content = ResizeConstraintsEditor;
      section.SetContent(container);
      _resizeSection = section;
      new Callout(_resizeSection.HeaderLabel, Callout.CalloutId.ResizeConstraints, new Vector(_resizeSection.HeaderLabel.Width + 3, -1), new Vector(-Callout.ArrowOffset, -20), CalloutHost.Current());
      return _resizeSection;
    }

    /// <summary>
    /// Writes the horizontal pin, the vertical pin, the width mode and the height mode, in that
    /// order, from the editor into Controller.Style.
    /// </summary>
    private void ConstraintsChanged(object sender, EventArgs args)
    {
      if (_updating) return;
      Controller.Style.SetHorizontalPin(ResizeConstraintsEditor.HorizontalPin());
      Controller.Style.SetVerticalPin(ResizeConstraintsEditor.VerticalPin());
      Controller.Style.SetWidthMode(ResizeConstraintsEditor.WidthMode());
      Controller.Style.SetHeightMode(ResizeConstraintsEditor.HeightMode());
    }

    /// <summary>
    /// Does the reverse of ConstraintsChanged: the editor is reset and then filled with the four
    /// values read from Controller.Style.
    /// </summary>
    private void LoadConstraints()
    {
      ResizeConstraintsEditor.Reset();
      ResizeConstraintsEditor.SetHorizontalPin(Controller.Style.HorizontalPin());
      ResizeConstraintsEditor.SetVerticalPin(Controller.Style.VerticalPin());
      ResizeConstraintsEditor.SetWidthMode(Controller.Style.WidthMode());
      ResizeConstraintsEditor.SetHeightMode(Controller.Style.HeightMode());
    }

    protected DiagramController Controller => Client.Controller;

    protected DiagramEditorControl DiagramEditor => Client.Editor;

    /// <summary>
    /// Assigning this property passes the raw list to FilterHeader and then stores an expanded
    /// copy. The getter therefore returns that copy and not the value that was assigned.
    /// </summary>
    public List<DiagramObject> DiagramObjects
    {
      get => _diagramObjects;
      set
      {
        _updating = true;
        FilterHeader.DiagramObjects = value;
        // DiagramObjectFilter.Expand(value, true) is passed through Seq.ITqD, and only the result
        // is stored and given to SelectionTracker.
        List<DiagramObject> objects = Seq.ITqD(DiagramObjectFilter.Expand(value, true));
        _diagramObjects = objects;
        SelectionTracker.Notify(Client, objects);
        // With zero objects, even the negated flags are false. For example, _noneOfKindB stays
        // false here even though no object is of kind B.
        if (objects.Count == 0)
        {
          _anyOfKindA = false;
          _noneOfKindB = false;
          _noneOfKindD = false;
          _noneOfKindE = false;
          _noneOfKindF = false;
          _noneOfKindG = false;
          _allTreeNodes = false;
          _allMenuItems = false;
          _anyOfKindC = false;
        }
        else
        {
          _anyOfKindA = Seq.WTqi(objects, IsKindA);
          _noneOfKindB = !Seq.WTqi(objects, IsKindB);
          // Unlike the other flags, this one is computed on the assigned list before expansion.
          _anyOfKindC = Seq.WTqi(value, IsKindC);
          _noneOfKindD = !Seq.WTqi(objects, IsKindD);
          _noneOfKindE = !Seq.WTqi(objects, IsKindE);
          _noneOfKindF = !Seq.WTqi(objects, IsKindF);
          _noneOfKindG = !Seq.WTqi(objects, IsKindG);
          _allTreeNodes = !Seq.WTqi(objects, IsNotTreeNode);
          // Casting the first object to TreeNodeObject needs a non-empty list, which this else
          // branch guarantees. The root toggle is hidden when that first node is the tree root.
          if (_allTreeNodes)
          {
            _treeRootToggle.Visible = !((TreeNodeObject)Seq.First(objects)).IsTreeRoot;
          }
          _allMenuItems = !Seq.WTqi(objects, IsNotMenuItem);
          // _allMenuItems is also set to true when Seq.WTqi finds nothing for IsNotMenuChild and
          // the first object's R0Tc() returns a MenuObject.
          if (!Seq.WTqi(objects, IsNotMenuChild) && Seq.First(objects).R0Tc() is MenuObject)
          {
            _allMenuItems = true;
          }
        }
        // Update runs while _updating is still true, so any change events it raises in the
        // constraints editor are not written back to the style.
        Update(DiagramObjects);
        _updating = false;
      }
    }

    /// <summary>
    /// Reads the first object of DiagramObjects rather than the argument. The `as` cast passes null
    /// to SetScreenshot when that object is not a Screenshot.
    /// </summary>
    private void UpdateScreenshot(IEnumerable<DiagramObject> objects)
    {
      if (!_noneOfKindB && _noneOfKindE)
      {
        _screenshotEditor.SetScreenshot(Seq.First(DiagramObjects) as Screenshot);
      }
    }
  }
}
