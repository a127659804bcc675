/*
 * Turns legacy type names into new document objects, and turns widget type keys into sets of
 * editable style and layout capabilities. DeserializeInternal reads the type name, id and file
 * version from the reader and picks a constructor by type name. Each object is built from the
 * shared context and the legacy id. Only a few branches set one extra property after construction.
 * GetCapabilities uses many of the same type-name strings to say which capability flags apply to
 * each widget kind. The two methods share no state and may be called in any order.
 */
using System;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;

namespace Quaratia.Platform.Serialization
{
  /// <summary>
  /// Holds no instance fields, so one instance can serve any number of calls; the only shared data
  /// is the four constant flag sets below.
  /// </summary>
  public class WidgetSerializer : AbstractSerializer
  {
    /// <summary>
    /// Flag set shared by the "Shape", "Line", "HLine" and "FlowShape" keys and by the ten
    /// table-looked-up keys at the end of GetCapabilities. Any change here reaches all of them at
    /// once.
    /// </summary>
    private const Capabilities ShapeCapabilities =
      Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName |
      Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth |
      Capabilities.FixedHeight | Capabilities.AllStates | Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity |
      Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow |
      Capabilities.TextShadow | Capabilities.CornerVisibility | Capabilities.AllBackImage | Capabilities.CharacterSpacing |
      Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;

    /// <summary>
    /// Text-only flag set used for "InlineLink" and two looked-up keys. It has no Pin, FixedWidth,
    /// FixedHeight or Visible flags, so those keys get no size or visibility settings.
    /// </summary>
    private const Capabilities ListTextCapabilities =
      Capabilities.FontFamily | Capabilities.FontSize | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline |
      Capabilities.ListInfo | Capabilities.FontFill | Capabilities.StyleName | Capabilities.MouseOver | Capabilities.MouseDown |
      Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.Strikethrough;

    /// <summary>
    /// Flag set shared by "TextBox", "ComboBox" and "ListBox". The "TextArea" branch builds this
    /// same set plus Hint and Strikethrough.
    /// </summary>
    private const Capabilities TextFieldCapabilities =
      Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern |
      Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight |
      Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible |
      Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility |
      Capabilities.CharacterSpacing | Capabilities.LetterCase;

    /// <summary>
    /// Smallest non-empty set: pinning, fixed size and visibility only. "InlineFrame",
    /// "DynamicPanel" and "Layer" use it, and "Tab" builds it plus AllFill and AllBorders.
    /// </summary>
    private const Capabilities FrameCapabilities =
      Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.Visible;

    /// <summary>
    /// Returns a new object whose concrete class is chosen only by the reader's type name. Only the
    /// "InlineLink" case also depends on the file version. Every constructor gets the same context
    /// and legacy id, so reading the object's own content happens outside this method.
    /// </summary>
    public AxObject DeserializeInternal( ILegacyObjectReader reader, IDeserializationContext context )
    {
      // All three reader values are read before the switch, even though fileVersion is used by the
      // "InlineLink" case alone.
      var objectTypeString = reader.GetTypeName();
      var legacyId = reader.GetId();
      var fileVersion = reader.GetFileVersion();
			// Case labels must be compile-time constants and the compiler rejects duplicates. So
			// every named constant below must differ from every literal label and from every other
			// constant. A null type name matches no case and reaches the default.
			switch (objectTypeString)
			{
				case "Button": return new Button(context, legacyId);
				case "Checkbox": return new Checkbox(context, legacyId);
				case "ComboBox": return new ComboBox(context, legacyId);
				// Two type names map to one class: "RichText" and "Element" both give a
				// LegacyRichTextPanel with no extra setup.
				case "RichText":
				case "Element":
					return new LegacyRichTextPanel(context, legacyId);
				case "HotspotRect": return new ImageMapRegion(context, legacyId);
				case "Image": return new ImageBox(context, legacyId);
				case "InlineFrame": return new InlineFrame(context, legacyId);
				// Newer files give a real InlineLink. For older files the same name gives a
				// rich-text panel with LegacyHyperlink set. For example, a file whose version is
				// below FileVersions.InlineLinks takes the second path.
				case "InlineLink":
					if (fileVersion >= FileVersions.InlineLinks)
						return new InlineLink(context, legacyId);
					var hyperlinkPanel = new LegacyRichTextPanel(context, legacyId);
					hyperlinkPanel.LegacyHyperlink = true;
					return hyperlinkPanel;
				case "Layer": return new Layer(context, legacyId);
				// "Line", "HLine" and "FlowShape" all give a VectorShape that differs only in
				// LegacyType. A plain "Shape" leaves LegacyType at whatever the constructor sets.
				case "Line":
				  var vecShape = new VectorShape(context, legacyId);
				  vecShape.LegacyType = VectorLegacyType.VerticalLine;
				  return vecShape;
				case "HLine":
					var hVecShape = new VectorShape(context, legacyId);
					hVecShape.LegacyType = VectorLegacyType.HorizontalLine;
					return hVecShape;
				case "FlowShape":
					var flowVecShape = new VectorShape(context, legacyId);
					flowVecShape.LegacyType = VectorLegacyType.FlowShape;
					return flowVecShape;
				case "ListBox": return new ListBox(context, legacyId);
				case "RadioButton": return new RadioButton(context, legacyId);
				// "RootLayer" gives the same Layer class as "Layer", with nothing set to tell them
				// apart.
				case "RootLayer": return new Layer(context, legacyId);
				case "Screenshot": return new Screenshot(context, legacyId);
				case "Shape": return new VectorShape(context, legacyId);
				case "References": return new ReferenceDiagramObject(context, legacyId);
				case "Table": return new Table(context, legacyId);
				case "TableCell": return new TableCell(context, legacyId);
				case "TextArea": return new TextArea(context, legacyId);
				case "TextBox": return new TextBox(context, legacyId);
				case "TreeNode":
					return new TreeNodeObject(context, legacyId);
				// "Segment" and "ConnectorSegment" both give a ConnectorSegment, so either name
				// loads the same way.
				case "Segment": return new ConnectorSegment(context, legacyId);
				case "Connector": return new Connector(context, legacyId);
				// adaptive widgets
				case "DynamicPanel": return new DynamicPanel(context, legacyId);
				case "Repeater": return new Repeater(context, legacyId);

				case "ConnectorSegment":
					return new ConnectorSegment(context, legacyId);
				// A "Tab" element becomes a MenuObject.
				case "Tab":
					return new MenuObject(context, legacyId);

        // Events and cases are built here like widgets, from the same context and id.
        case "Event":
          return new IxEvent( context, legacyId );
        case "Case":
          return new IxCase( context, legacyId );

        #region Link Actions

        // All five "Wrap…" window actions build IxLinkWindowAction. "WrapCurrentAction" uses the
        // two-argument constructor, and the others pass a LinkType. For example, "WrapPopupAction"
        // passes LinkType.Popup.
        case "WrapCurrentAction":
          return new IxLinkWindowAction( context, legacyId );
        case "WrapCurrentWindowAction":
          return new IxLinkWindowAction( context, legacyId, LinkType.Current );
        case "WrapNewAction":
          return new IxLinkWindowAction( context, legacyId, LinkType.New );
        case "WrapPopupAction":
          return new IxLinkWindowAction( context, legacyId, LinkType.Popup );
        case "WrapParentAction":
          return new IxLinkWindowAction( context, legacyId, LinkType.Parent );
        case "PopupPanel":
          return new IxPopup( context, legacyId );
        case "CloseCurrentWindowAction":
          return new IxCloseCurrentAction( context, legacyId );
        // Frame link actions follow the same pattern: the plain name uses the two-argument
        // constructor, and the "Frame" and "Parent" names pass LinkType.Frame and
        // LinkType.ParentFrame.
        case "WrapFrameAction":
          return new IxLinkFrameAction( context, legacyId );
        case "WrapFrameFrameAction":
          return new IxLinkFrameAction( context, legacyId, LinkType.Frame );
        case "WrapFrameParentAction":
          return new IxLinkFrameAction( context, legacyId, LinkType.ParentFrame );
        case "Target":
          return new IxTarget( context, legacyId );
        case "SetPanelStateAction":
          return new IxSetPanelStateAction( context, legacyId );
        case "SetPanelStateInfo":
          return new SetPanelStateInfo( context, legacyId );

        #endregion

        #region Box widget Actions

        // All four fade variants build IxFadeWidgetAction. Show, Hide and Toggle then set
        // DefaultFadeAction, and the plain fade action keeps the constructor's value. The braces
        // give each branch its own scope, which lets each one declare its own local named act.
        case FadeWidgetActionsType.FadeWidgetAction:
          return new IxFadeWidgetAction( context, legacyId );
        case FadeWidgetActionsType.ShowWidgetAction:
          {
            var act = new IxFadeWidgetAction( context, legacyId );
            act.DefaultFadeAction = FadeActionType.Show;
            return act;
          }
        case FadeWidgetActionsType.HideWidgetAction:
          {
            var act = new IxFadeWidgetAction( context, legacyId );
            act.DefaultFadeAction = FadeActionType.Hide;
            return act;
          }
        case FadeWidgetActionsType.ToggleVisibilityWidgetAction:
          {
            var act = new IxFadeWidgetAction( context, legacyId );
            act.DefaultFadeAction = FadeActionType.Toggle;
            return act;
          }
        // Info objects such as FadeWidgetInfo are built by type name like the actions they sit
        // beside.
        case FadeWidgetActionsType.FadeInfo:
          return new FadeWidgetInfo( context, legacyId );
        case RotateMoveWidgetActionsType.MoveWidgetAction:
          return new IxMoveWidgetAction( context, legacyId );
        case RotateMoveWidgetActionsType.RotateWidgetAction:
          return new IxRotateWidgetAction( context, legacyId );
        case RotateMoveWidgetActionsType.MovementInfo:
          return new MoveWidgetInfo( context, legacyId );
        case RotateMoveWidgetActionsType.RotationInfo:
          return new RotateWidgetInfo( context, legacyId );
        // The order action takes an optional bool. Forward passes true, Back passes false, and the
        // plain action uses the two-argument constructor.
        case SetPanelOrderActionsType.SetPanelOrderAction:
          return new IxSetPanelOrderAction( context, legacyId );
        case SetPanelOrderActionsType.SetPanelForwardAction:
          return new IxSetPanelOrderAction( context, legacyId, true );
        case SetPanelOrderActionsType.SetPanelBackAction:
          return new IxSetPanelOrderAction( context, legacyId, false );
        case SetPanelOrderActionsType.SetPanelOrderInfo:
          return new SetPanelOrderInfo( context, legacyId );
        // Size and opacity actions each have an action type and a separate info type. Both are
        // created here with the same arguments.
        case SetSizeActionsType.SetSizeAction:
          return new IxSetWidgetSizeAction( context, legacyId );
        case SetSizeActionsType.SetSizeInfo:
          return new SetWidgetSizeInfo( context, legacyId );

        #endregion

        #region Generic widget actions

        case OpacityWidgetActionsType.SetOpacityAction:
          return new IxSetOpacityAction( context, legacyId );
        case OpacityWidgetActionsType.SetOpacityInfo:
          return new SetOpacityInfo( context, legacyId );
        // These five constants each map to the class written in their branch. The mapping goes by
        // constant, so a rename must keep each constant-to-class pair as shown.
        case OtherWidgetActionsType.SetFunctionAction:
          return new IxExprAction( context, legacyId );
        case OtherWidgetActionsType.OtherCodeAction:
          return new IxActionSetFunction( context, legacyId );
        case OtherWidgetActionsType.ScriptAction:
          return new IxSetImageAction( context, legacyId );
        case OtherWidgetActionsType.ImageStates:
          return new SetImageStatesInfo( context, legacyId );
        case OtherWidgetActionsType.StateChoices:
          return new SetImageStateInfo( context, legacyId );
        case OtherWidgetActionsType.ScrollToWidgetAction:
          return new IxScrollToWidgetAction( context, legacyId );

        #endregion

        // Switching adaptive views has a single action type and no info type here.
        case AdaptiveWidgetActionsType.SetAdaptiveViewAction:
          return new IxSetAdaptiveViewAction( context, legacyId );

        #region Widget Interactions
        // Enable and disable follow the optional-argument pattern: the plain action uses the
        // two-argument constructor, and the others pass EnableActionType.Enable or
        // EnableActionType.Disable.
        case DisableActionsType.EnableDisableAction:
          return new IxEnableDisableWidgetsAction( context, legacyId );
        case DisableActionsType.EnableAction:
          return new IxEnableDisableWidgetsAction( context, legacyId, EnableActionType.Enable );
        case DisableActionsType.DisableAction:
          return new IxEnableDisableWidgetsAction( context, legacyId, EnableActionType.Disable );
        case DisableActionsType.EnableDisableInfo:
          return new EnableDisableWidgetsInfo( context, legacyId );
        case SelectionActionsType.SetFocus:
          return new IxSetFocusOnWidgetAction( context, legacyId );

        #endregion

        // Tree expand and collapse use one class. The plain action uses the two-argument
        // constructor, Expand passes true and Collapse passes false.
        case Xml.Obj.Trees.ExpandCollapseTreeNodeAction:
          return new IxExpandCollapseTreeAction( context, legacyId );
        case Xml.Obj.Trees.ExpandTreeNodeType:
          return new IxExpandCollapseTreeAction( context, legacyId, true );
        case Xml.Obj.Trees.CollapseTreeNodeType:
          return new IxExpandCollapseTreeAction( context, legacyId, false );
        case Xml.Obj.Trees.ExpandCollapseTreeNodeInfo:
          return new ExpandCollapseTreeInfo( context, legacyId );
        #region Dataset actions

        // Each dataset operation pairs an action class with an info class. Both are built from the
        // same context and id, with nothing else set.
        case DataSetActions.Xml.ModifyDataSetEditItemsAction:
          return new IxModifyDataSetEditItemsAction( context, legacyId );
        case DataSetActions.Xml.ModifyDataSetEditItemsInfo:
          return new ModifyEditItemsInfo( context, legacyId );
      case DataSetActions.Xml.AddDataSetItemsAction:
          return new IxAddItemsToDataSetAction( context, legacyId );
      case DataSetActions.Xml.AddDataSetItemsInfo:
          return new AddItemsToDataSetInfo( context, legacyId );
      case DataSetActions.Xml.RemoveDataSetItemsAction:
          return new IxDeleteItemsFromDataSetAction( context, legacyId );
      case DataSetActions.Xml.RemoveDataSetItemsInfo:
          return new DeleteItemsFromDataSetInfo( context, legacyId );
      case DataSetActions.Xml.UpdateDataSetItemsAction:
          return new IxUpdateItemsInDataSetAction( context, legacyId );
      case DataSetActions.Xml.UpdateDataSetItemsInfo:
          return new UpdateItemsInDataSetInfo( context, legacyId );
        #endregion
        #region repeater actions
        case RepeaterActions.Xml.SetRepeaterToDataSetAction:
          return new IxSetRepeaterToDataSetAction( context, legacyId );
        case RepeaterActions.Xml.SetRepeaterToDataSetInfo:
          // Some info types are nested inside their action class, so the constructor is reached
          // through the outer class name.
          return new IxSetRepeaterToDataSetAction.SetRepeaterToDataSetInfo( context, legacyId );
        case RepeaterActions.Xml.AddFilterToRepeaterAction:
          return new IxAddFilterToRepeaterAction( context, legacyId );
        case RepeaterActions.Xml.AddFilterToRepeaterInfo:
          return new AddFilterToRepeaterInfo( context, legacyId );
        case RepeaterActions.Xml.RemoveFilterFromRepeaterAction:
          return new IxRemoveFilterFromRepeaterAction( context, legacyId );
        // The remove-filter info constant is named RemoveFilterToRepeaterInfo, and it builds the
        // RemoveFilterFromRepeaterInfo type nested in IxRemoveFilterFromRepeaterAction.
        case RepeaterActions.Xml.RemoveFilterToRepeaterInfo:
          return new IxRemoveFilterFromRepeaterAction.RemoveFilterFromRepeaterInfo( context, legacyId );
        case RepeaterActions.Xml.AddSortToRepeaterAction:
          return new IxAddSortToRepeaterAction( context, legacyId );
        case RepeaterActions.Xml.AddSortToRepeaterInfo:
          return new AddSortToRepeaterInfo( context, legacyId );
        case RepeaterActions.Xml.RemoveSortFromRepeaterAction:
          return new IxRemoveSortFromRepeaterAction( context, legacyId );
        case RepeaterActions.Xml.RemoveSortFromRepeaterInfo:
          return new IxRemoveSortFromRepeaterAction.RemoveSortFromRepeaterInfo( context, legacyId );
        case RepeaterActions.Xml.SetRepeaterToPageAction:
          return new IxSetRepeaterToPageAction( context, legacyId );
        case RepeaterActions.Xml.SetRepeaterToPageInfo:
          return new SetRepeaterToPageInfo( context, legacyId );
        case RepeaterActions.Xml.SetItemsPerRepeaterPageAction:
          return new IxSetItemsPerRepeaterPageAction( context, legacyId );
        case RepeaterActions.Xml.SetItemsPerRepeaterPageInfo:
          return new SetItemsPerRepeaterPageInfo( context, legacyId );
        // The refresh action has no matching info type among these cases.
        case RepeaterActions.Xml.RefreshRepeaterAction:
          return new IxRefreshRepeaterAction( context, legacyId );
        #endregion
        // Wait and other actions come from GeneralActions constants.
        case GeneralActions.Xml.WaitAction:
          return new IxWaitAction( context, legacyId );
        case GeneralActions.Xml.OtherAction:
          return new IxOtherAction( context, legacyId );

        // Firing events uses three types: the action, its info, and a raised-event info.
        case EventActionsTypes.Xml.FireEventsAction:
          return new IxFireEventsAction( context, legacyId );
        case EventActionsTypes.Xml.FireEventsActionInfo:
          return new FireEventsActionInfo( context, legacyId );
        case EventActionsTypes.Xml.RaisedEventInfo:
          return new IxRaisedEventInfo( context, legacyId );

      // Variable loading and value-changed conditions use constants from Constants.
      case Constants.IxVariableActions.Xml.LoadVariablesAction:
        return new IxOnLoadVariableAction(context, legacyId);

      case Constants.IxConditions.Xml.VariablesLoadedCondition:
        return new IxOnLoadVariableCondition( context, legacyId );

      case Constants.IxConditions.Xml.OnValueChangedCondition:
        return new IxOnChangeValueCondition( context, legacyId );

        // From here on, expression nodes are created by expression type name, so the same switch
        // rebuilds whole expression trees one node at a time.
        case Constants.ExpressionXmlType.BinExp:
          return new BinaryExpr( context, legacyId );
        case Constants.ExpressionXmlType.Block:
          return new Block( context, legacyId );
        case Constants.ExpressionXmlType.FuncCall:
          return new FCall( context, legacyId );
        case Constants.ExpressionXmlType.DummyExp:
          return new DummyFCall( context, legacyId );
        case Constants.ExpressionXmlType.StrLit:
          return new StringLiteral( context, legacyId );
        case Constants.ExpressionXmlType.DirLit:
          return new BoundaryDirectionLiteral( context, legacyId );
        case Constants.ExpressionXmlType.BoolLit:
          return new BooleanLiteral( context, legacyId );
        case Constants.ExpressionXmlType.DPathLit:
          return new DiagramObjectPathLiteral( context, legacyId );
        case Constants.ExpressionXmlType.DPanelLit:
          return new DynamicPanelDiagramLiteral( context, legacyId );
        case Constants.ExpressionXmlType.GlobalVarLit:
          return new GlobalVariableLiteral( context, legacyId );
        case Constants.ExpressionXmlType.HtmlLit:
          return new RichTextLiteral( context, legacyId );
        case Constants.ExpressionXmlType.JsonLit:
          return new JsonLiteral( context, legacyId );
        case Constants.ExpressionXmlType.KeyPressLit:
          return new KeyPressLiteral( context, legacyId );
        case Constants.ExpressionXmlType.AdaptViewLit:
          return new AdaptiveViewLiteral( context, legacyId );
        case Constants.ExpressionXmlType.OptLit:
          return new OptionLiteral( context, legacyId );
        case Constants.ExpressionXmlType.ArrayExpr:
          return new ArrayExpr( context, legacyId );
        // "VarId" and "VarLit" both give VarIdentifier, so either name loads as a variable
        // identifier.
        case Constants.ExpressionXmlType.VarId:
          return new VarIdentifier( context, legacyId );
        case Constants.ExpressionXmlType.VarLit:
          return new VarIdentifier( context, legacyId );
        case Constants.ExpressionXmlType.NullExpr:
          return new NullLiteral( context, legacyId );

				// Any name not listed, including a null name, throws InvalidOperationException. C#
				// string concatenation turns a null name into an empty string in the message.
				default: throw new InvalidOperationException("Unknown xml element name: " + objectTypeString);
			}
    }

    /// <summary>
    /// Maps a widget type key to the style and layout capabilities that key supports. Literal keys
    /// are checked first, then keys fetched from StringTable, and any key matching neither throws.
    /// Flags are combined with bitwise OR, so a branch's result is the union of the flags it lists.
    /// </summary>
    public Capabilities GetCapabilities( string key )
    {
      // The switch has no default, so unmatched keys fall through to the StringTable checks below.
      // A null key matches no literal case.
      switch ( key )
      {
        // Image is close to ShapeCapabilities but not equal. It drops AllFill, InnerShadow and
        // AllBackImage, and adds Image and ImageFilter.
        case "Image":
          return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName |
            Capabilities.LinePattern | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight |
            Capabilities.AllStates | Capabilities.Image | Capabilities.Links | Capabilities.Rotation | Capabilities.Opacity |
            Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.TextShadow |
            Capabilities.CornerVisibility | Capabilities.ImageFilter | Capabilities.CharacterSpacing | Capabilities.TextBaseline |
            Capabilities.LetterCase | Capabilities.Strikethrough;
        // "InlineLink" here shares text-only flags with two looked-up keys.
        case "InlineLink":
          return ListTextCapabilities;
        // The vector shape keys that DeserializeInternal tells apart by LegacyType all share one
        // set here.
        case "Shape":
        case "Line":
        case "HLine":
        case "FlowShape":
          return ShapeCapabilities;
        // Button has TextFieldCapabilities minus AllStates, CornerVisibility, CharacterSpacing and
        // LetterCase.
        case "Button":
          return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern |
            Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight |
            Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow |
            Capabilities.InnerShadow | Capabilities.BorderVisibility;
        // Three form fields share one set, so a flag added to TextFieldCapabilities reaches all
        // three.
        case "TextBox":
        case "ComboBox":
        case "ListBox":
          return TextFieldCapabilities;
        // TextArea is the only branch that returns Hint.
        case "TextArea":
          return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern |
            Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight |
            Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Hint | Capabilities.Visible |
            Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility | Capabilities.CornerVisibility |
            Capabilities.CharacterSpacing | Capabilities.LetterCase | Capabilities.Strikethrough;
        // Checkbox and RadioButton differ from ShapeCapabilities. They lack FixedHeight, Links,
        // Rotation and CornerVisibility, and add ButtonSize.
        case "Checkbox":
        case "RadioButton":
          return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName |
            Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth |
            Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible |
            Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.TextShadow | Capabilities.AllBackImage |
            Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.ButtonSize |
            Capabilities.Strikethrough;
        // Tree nodes get StatesNoDisabled rather than AllStates, and have no Pin, size or Visible
        // flags.
        case "TreeNode":
          return Capabilities.FontBasics | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill |
            Capabilities.AllBorders | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow;
        // These keys return Capabilities.None. This is a normal result, not an error, unlike the
        // throw for unknown keys.
        case "HotspotRect":
        case "Screenshot":
        case "Repeater":
          return Capabilities.None;
        // Containers get only FrameCapabilities.
        case "InlineFrame":
        case "DynamicPanel":
        case "Layer":
          return FrameCapabilities;
        // "References" is the only key given MasterView.
        case "References":
          return Capabilities.Pin | Capabilities.Visible | Capabilities.MasterView;
        // Table uses BorderFill, BorderWidth and BorderFillWithAlpha instead of AllBorders, plus
        // PaddingAll. TableCell below has the same set minus Pin, FixedWidth, FixedHeight and
        // Visible.
        case "Table":
          return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.BorderFill |
            Capabilities.BorderWidth | Capabilities.StyleName | Capabilities.AllFill | Capabilities.BorderFillWithAlpha |
            Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.PaddingAll |
            Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.Visible | Capabilities.TextShadow |
            Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
        case "TableCell":
          return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.BorderFill |
            Capabilities.BorderWidth | Capabilities.StyleName | Capabilities.AllFill | Capabilities.BorderFillWithAlpha |
            Capabilities.PaddingAll | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow |
            Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
        // "Tab" gets FrameCapabilities plus fill and borders, with no font flags.
        case "Tab":
          return Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth |
            Capabilities.FixedHeight | Capabilities.Visible;
        // Connector is the only key with LineEnds. It has no Pin or fixed-size flags.
        case "Connector":
          return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.BorderFill | Capabilities.BorderWidth |
            Capabilities.StyleName | Capabilities.LinePattern | Capabilities.LineEnds | Capabilities.BorderFillWithAlpha |
            Capabilities.PaddingAll | Capabilities.Visible;
      }

      // Reached only when no literal case matched. The StringTable lookups run on each such call,
      // and a match returns ShapeCapabilities. A key equal to a literal case never gets here,
      // because the switch returns first.
      if ( key == StringTable.Get( 300170 ) || key == StringTable.Get( 294676 ) || key == StringTable.Get( 294744 ) ||
           key == StringTable.Get( 208646 ) || key == StringTable.Get( 301908 ) || key == StringTable.Get( 301956 ) ||
           key == StringTable.Get( 302004 ) || key == StringTable.Get( 302052 ) || key == StringTable.Get( 302100 ) ||
           key == StringTable.Get( 302148 ) )
        return ShapeCapabilities;

      // Two more looked-up keys get the text-only set.
      if ( key == StringTable.Get( 301748 ) || key == StringTable.Get( 301828 ) )
        return ListTextCapabilities;

      // Keys matching nothing throw a general Exception whose message is a StringTable text
      // followed by the key.
      throw new Exception( StringTable.Get( 302196 ) + key );
    }
  }
}
