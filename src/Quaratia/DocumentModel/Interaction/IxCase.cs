using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;

using Quaratia.Platform;
using Quaratia.Constants;
using Quaratia.Localization;
using DiagramObjectPath = global::CF6.oFZ;
using Theme = global::Quaratia.RP.Core.Theme;
using WidgetModelObject = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxCase : WidgetModelObject
    {
        private Expr _condition;
        private string _description;
        private bool _bIsNewIfGroup;
        private IxOnChangeValueCondition _ixOnChangeValueCondition;
        private IxOnLoadVariableCondition _ixOnLoadVariableCondition;
        public static readonly String s_OnLoadVariableConditionName = Localizer.GetString(WidgetModelStrings.OnLoadVariableCondition);
        public static readonly String s_onChangeValueConditionName = Localizer.GetString(WidgetModelStrings.OnChangeValueCondition);

        private IFe.lFK _ixMap;

        private readonly global::pIyO.SimpleWeakEvent _caseChangedHandlers = new global::pIyO.SimpleWeakEvent();

        public static List<uint> DefaultDisplayColors = new List<uint>()
        {
            0xFFAB68FF,
            0xFFE953AE,
            0xFFFF705B,
            0xFFF9CC40,
            0xFF9AC3EF,
            0xFF6A7C9B,
            0xFF6BDBF6,
            0xFF4BB944,
            0xFFFF90B3
        };
        private nxAg.NxAU _myColor;


        public IxCase(gzw.qzn p) : base(p) { }

        public IxCase(gzw.qzn p, Guid g) : base(p, g) { }

        /* Public properties */
        public IFe.lFK IxMap
        {
            get { return _ixMap; }
            set
            {
                _ixMap = value;
            }
        }

        public override string TypeName { get { return WidgetModelStrings.IxCase; } }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnCaseConditionChanged(EventArgs.Empty);
                }
            }
        }

        public string GetDefaultDescription(bool bUseExpressionDefault)
        {
            if (Condition != null)
            {
                if (bUseExpressionDefault)
                {
                    return Localizer.Format("CaseCondition", ExprFunctions.GetExprDescription(Condition, false, false, true));
                }
                else
                {
                    return ExprFunctions.GetExprDescription(Condition, false, false, true);
                }
            }
            else if (bUseExpressionDefault)
            {
                // With no condition, the expression-default form yields nothing instead of the
                // placeholder text.
                return "";
            }
            else
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionFirst);
            }
        }

        private string DefaultDescription_Parenthetical_GrayOut()
        {
            if (IxMap == null)
            {
                return "";
            }
            else if (!IxMap.P0q2(IxMap.H01Y(this)))
            {
                return "";
            }
            else if (IsNewIfGroup)
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionDefault);
            }
            else if (IxMap.isLastElseInIfSequence(this))
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionDefault);
            }
            else
            {
                return Localizer.GetString(WidgetModelStrings.EmptyCaseDescriptionElse);
            }
        }


        public Paragraph GetText(bool bUseExpressionDefault = true)
        {
            // The coloured lead text is only produced for cases inside an if/else grouping; when
            // it is empty no paragraph is built and callers get null.
            string descr = DefaultDescription_Parenthetical_GrayOut();
            string condition = GetDefaultDescription(false);

            if (!string.IsNullOrEmpty(descr))
            {
                Text text = new Text(descr + " ", null)
                {
                    Typeface = UserPreferences.Instance.GetCommentTypeface().GetTypeface(),
                    Color = MyColor,
                    Size = UserPreferences.Instance.GetCommentSize()
                };

                return Paragraph.Create(new Text[] { text,
                                              new Text(condition, null)
                                              {
                                                  Typeface = UserPreferences.Instance.GetCommentTypeface().GetTypeface(),
                                                  Color = !bUseExpressionDefault
                                                  ? Theme.Current.DisabledTextColor
                                                  : Theme.Current.IxTreeNodeTextColor,
                                                  Size = UserPreferences.Instance.GetCommentSize()
                                              }});
            }

            return null;
        }

        public bool IsEmpty
        {
            get
            {
                // A case counts as empty only when it has neither a description nor a condition.
                if (!String.IsNullOrEmpty(Description)) return false;

                if (Condition != null) return false;

                return true;
            }
        }

        public bool IsNewIfGroup
        {
            get
            {
                return _bIsNewIfGroup;
            }
            set
            {
                if (_bIsNewIfGroup != value)
                {
                    _bIsNewIfGroup = value;

                    OnCaseConditionChanged(EventArgs.Empty);
                }
            }
        }


        public Expr Condition
        {
            get { return _condition; }
            set
            {
                if (_condition != value)
                {
                    _condition = value;
                    OnCaseConditionChanged(EventArgs.Empty);
                }
            }
        }


        /* Events that IxCase notifies */
        #region IxCase events as publisher

        public event EventHandler CaseChanged
        {
            add
            {
                _caseChangedHandlers.Add(value, true);
            }
            remove
            {
                _caseChangedHandlers.Remove(value);
            }
        }

        private void OnCaseConditionChanged(EventArgs e)
        {
            _caseChangedHandlers.Raise(this, e);
        }

        #endregion

        public IxEvent ParentEvent()
        {
            return IxMap.i0qp(this);
        }

        public IEnumerable<IxAction> IxActions()
        {
            return IxMap.u0qn(this);
        }

        public string ToString(bool bUseExprDefault, bool bDevDescription = false)
        {
            return Localizer.Format("Case", ExprFunctions.GetExprDescription(_condition, bDevDescription, bUseExprDefault, false));
        }

        public void Update()
        {
            // References inside the condition are refreshed only when the map belongs to a
            // WlpDocument; otherwise this is a no-op.
            WlpDocument document = IxMap.Document as WlpDocument;
            if (document != null)
            {
                if (Condition != null)
                {
                    var refs = ExprFunctions.FindAllExprs(Condition);
                    foreach (var reference in refs)
                        reference.Update(document.Data);
                }
            }
        }

        public static nxAg.NxAU DefaultDisplayColor
        {
            get { return norratra.HtN.avcn().MediumUiColor; }
        }

        public nxAg.NxAU MyColor
        {
            get
            {
                if (HasColor())
                {
                    return _myColor;
                }

                // The colour is picked lazily and cached, so the first read needs IxMap and a
                // parent event; afterwards HasColor short-circuits.
                List<IxCase> cases = ParentEvent().GetCaseEvents().ToList();
                // Only siblings that already hold a colour count, and this case is excluded, so
                // its own cached value cannot block itself; the query is lazy and re-evaluated on
                // every loop test.
                IEnumerable<nxAg.NxAU> existingColors = cases.Where(IsOtherColoredCase).Select(eachCase => eachCase.MyColor);
                int c = cases.IndexOf(this);

                // Start from the palette slot matching the case's position: with nine colours, the
                // tenth case (index 9) wraps back to slot 0.
                _myColor = nxAg.NxAU.vm72(IxCase.DefaultDisplayColors[c % IxCase.DefaultDisplayColors.Count]);

                // make sure the new color is different from the existing colors
                int attempt = 0;
                // The empty (all-zero) colour also means "no colour yet" to HasColor, so it must never be kept;
                // the loop retries until the colour is non-empty and unused by any sibling.
                while (_myColor == default(nxAg.NxAU) || existingColors.Contains(_myColor))
                {
                    // Rotate through darken, lighten, hue shift and a fully random colour so
                    // repeated collisions keep moving away from the palette value.
                    switch (attempt % 4)
                    {
                        case 0: _myColor = _myColor.Darken(Theme.Random.NextDouble())[0]; break;
                        case 1: _myColor = _myColor.Lighten(Theme.Random.NextDouble())[1]; break;
                        case 2: _myColor = _myColor.ShiftHue(); break;
                        case 3: _myColor = Theme.GetRandomColor(60); break;
                    }
                    attempt++;
                }

                return _myColor;
            }
            set
            {
                _myColor = value;
            }
        }

        public bool HasColor()
        {
            return _myColor != default(nxAg.NxAU);
        }

        private bool IsOtherColoredCase(IxCase eachCase)
        {
            return eachCase != this && eachCase.HasColor();
        }

        protected override void OnVersionUpdate()
        {
            base.OnVersionUpdate();

            // Older files compared list selections against plain strings; each such comparison is
            // rewritten to point at the matching option object, and any comparison whose list or
            // option cannot be found is left as it was.
            if (Version < DocumentVersions.OptionLiteralConditions)
            {
                List<Expr> exprs = ExprFunctions.FindAllExprs(Condition);
                if (exprs != null)
                {
                    foreach (BinaryExpr binaryExpr in exprs.OfType<BinaryExpr>())
                    {
                        FCall functionCall = binaryExpr.LeftExpr as FCall;
                        StringLiteral stringLiteral = binaryExpr.RightExpr as StringLiteral;
                        if (functionCall == null || functionCall.FunctionName != BuiltinFunctionNames.Selection)
                            continue;
                        if (stringLiteral == null)
                            continue;

                        // The first argument of the selection call is assumed to be an object-path
                        // literal; the cast throws otherwise.
                        DiagramObjectPathLiteral pathLiteral = (DiagramObjectPathLiteral)functionCall.GetArgument(0);
                        ListObject lb = ((DiagramObjectPath)pathLiteral.LiteralValue).FindObject(null) as ListObject;
                        if (lb == null)
                            continue;

                        string text = stringLiteral.LiteralTextValue;
                        var currOption = lb.Options.FirstOrDefault(option => option.Text == text);
                        if (currOption == null)
                            continue;

                        binaryExpr.RightExpr = new OptionLiteral(Page, currOption);
                    }
                }
            }

            // Fire-events actions are split into separate actions and reinserted at the original
            // position, keeping their order after the removed node.
            if (Version >= DocumentVersions.OptionLiteralConditions && Version < DocumentVersions.SplitFireEventsActions)
            {
                IxNode caseNode = IxMap.FindNode(this);
                // ToList snapshots the actions because the loop removes and inserts nodes in the
                // same map.
                foreach (IxFireEventsAction fireEventsAction in IxActions().OfType<IxFireEventsAction>().ToList())
                {
                    List<IxFireEventsAction> splitActions = IxFireEventsAction.SplitActions(fireEventsAction).ToList();
                    // An action that splits into just itself is left in place.
                    if (splitActions.Count == 1 && splitActions[0] == fireEventsAction)
                        continue;

                    IxNode actionNode = IxMap.FindNode(fireEventsAction);
                    int index = caseNode.IndexOf(actionNode);
                    IxMap.RemoveNode(actionNode);
                    foreach (IxFireEventsAction splitAction in splitActions)
                        IxMap.InsertAction(null, caseNode, index++, splitAction);
                }
            }

            // The legacy on-load and on-change conditions are converted to expressions only for
            // files older than ConditionExpressions.
            if (Version >= DocumentVersions.ConditionExpressions)
                return;
            if (_ixOnLoadVariableCondition == null && _ixOnChangeValueCondition == null)
                return;

            DiagramPage page = (DiagramPage)Page;

            if (_ixOnLoadVariableCondition != null)
            {
                string variableName = Localizer.GetString("OnLoadVariable");
                GlobalVariable variable = page.Project.GlobalVariableSet.Find(variableName, false);
                // The on-load variable is created with an empty value if the project does not
                // already have it.
                if (variable == null)
                    variable = page.Project.GlobalVariableSet.Add(variableName, "");

                FCall leftSide = new FCall(Page, BuiltinFunctionNames.InputValue, new Expr[] { new GlobalVariableLiteral(Page, variable) });
                StringLiteral value = new StringLiteral(Page, _ixOnLoadVariableCondition.StringValue, null, null, null);

                // The field is set directly so no CaseChanged event fires during loading.
                _condition = new BinaryExpr(Page, LogicalComparison.Equals, leftSide, value);
            }

            if (_ixOnChangeValueCondition != null)
            {
                DiagramObjectPath widgetPath = null;
                // Finds the combo box, then the list box, whose selection-change cases contain
                // this case's Guid; if none is found, the condition stays unchanged.
                foreach (var comboBox in page.Diagram.GetDescendants<ComboBox>(true, false, true))
                {
                    if (widgetPath == null)
                    {
                        foreach (var ixCase in comboBox.IxMap.GetIxCases(Quaratia.Constants.IxEventType.OnSelectionChange))
                            if (ixCase.EmsJ().Equals(this.EmsJ()))
                            {
                                widgetPath = new DiagramObjectPath(Page, null, null, comboBox.Guid);
                                break;
                            }
                    }
                }
                if (widgetPath == null)
                    foreach (var listBox in page.Diagram.GetDescendants<ListBox>(true, false, true))
                    {
                        if (widgetPath == null)
                        {
                            foreach (var ixCase in listBox.IxMap.GetIxCases(Quaratia.Constants.IxEventType.OnSelectionChange))
                                if (ixCase.EmsJ().Equals(this.EmsJ()))
                                {
                                    widgetPath = new DiagramObjectPath(Page, null, null, listBox.Guid);
                                    break;
                                }
                        }
                    }

                if (widgetPath != null)
                {
                    var selection = new FCall(Page, BuiltinFunctionNames.Selection,
                          new Expr[] { new DiagramObjectPathLiteral(Page, widgetPath) });

                    var value = new StringLiteral(Page, _ixOnChangeValueCondition.StringValue, null, null, null);

                    _condition = new BinaryExpr(Page, LogicalComparison.Equals, selection, value);
                }
            }
        }

    }
}
