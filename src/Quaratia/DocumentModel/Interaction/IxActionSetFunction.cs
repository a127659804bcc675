using Quaratia.DocumentModel.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Localization;
using DiagramObjectPath = global::CF6.oFZ;
using ModelObject = global::pxsC.gxsT;


namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Applies the single function named by SetFunction to each target; each target is one FCall
    /// sub-expression whose first argument is a variable literal or a path literal.
    /// </summary>
    public class IxActionSetFunction : IxExprAction
    {
        private string[] _cachedFilter;
        private string _cachedEmptyExprDescription;
        private string _setFunction;


        public override bool CanHaveMultipleInfos { get { return true; } }

        public bool ForVariable
        {
            get
            {
                return SetFunction == FCall.SetVariable;
            }
        }

        public bool ForError
        {
            get
            {
                return SetFunction == FCall.SetError;
            }
        }

        public override ModelObject GetRoot()
        {
            // Read the count before adding, so the new call's id matches its index, e.g. with 2
            // existing calls the new one is index 2.
            var count = Action.SubExpressionCount;
            var call  = new DummyFCall(GetDocument(), SetFunction, Array.Empty<Expr>());
            // A placeholder call gets a fresh variable id or a default path, so the row exists
            // before the user picks a real target.
            if (ForVariable)
                call.AddArg(GlobalVariableLiteral.FromVariableId(GetDocument(), Guid.NewGuid()));
            else
            {
                var path = new DiagramObjectPathLiteral(GetDocument(), DiagramObjectPath.CreateDefault(GetDocument()));
                call.AddArg(path);
            }
            Action.AddSubExpression(call);
            return new DummyActionInfo(GetDocument(), GetIdFromIndex(count));
        }

        public override void SetLevelOnWidgetData(Guid widgetID, bool clearFirst = false)
        {
            Expr expr;
            if (ForVariable)
            {
                var widget = GetVariableFromID(widgetID);
                expr = GetExprForVariable(widget);
            }
            else
            {
                var path    = GetPathFromId(widgetID);
                expr = GetExprForPath(path);
            }
            // The expression is removed before the base call runs, so the base works on the list
            // without this target.
            Action.RemoveSubExpression(expr);
            base.SetLevelOnWidgetData(widgetID, clearFirst);
        }

        public IxActionSetFunction(gzw.qzn data, string setFunction) : base(data)
        {
            SetFunction = setFunction;
        }
        public IxActionSetFunction(gzw.qzn data, Guid sessionId) : base(data, sessionId) { }

        public override string TypeName => "SetFunctionInteractionDef";

        public string SetFunction
        {
            get { return _setFunction; }
            private set { _setFunction = value; }
        }

        public override string DisplayName => IxConstants.Localize(SetFunction);

        public override string EmptyExprDescription
        {
            get
            {
                // Filter and EmptyExprDescription are filled together on first use of either;
                // SetFunction only changes through its private setter, so the cache stays valid.
                if (_cachedEmptyExprDescription == null)
                    UpdateVariableFilter();
                return _cachedEmptyExprDescription;
            }
        }
        protected override IEnumerable<string> Filter
        {
            get
            {
                if (_cachedFilter == null)
                    UpdateVariableFilter();
                return _cachedFilter;
            }
        }

        private object _literalValue;
        public object DefaultLiteralValue
        {
            get { return _literalValue; }
            set { _literalValue = value; }
        }

        public override string EditorText => Localizer.Instance.Translate(FCall.SetVariable) + " = " + ArgString(false);

        private void UpdateVariableFilter()
        {
            _cachedFilter = FCall.GetArgList(SetFunction);
            var functionName = SetFunction;
            // Functions not listed here leave the description null, so every read of
            // EmptyExprDescription recomputes the filter and still returns null.
            switch (functionName)
            {
                case FCall.BinaryAnd:
                    _cachedEmptyExprDescription = Localizer.Instance.Translate("0x00000000");
                    break;
                case FCall.TryParseBoolean:
                case FCall.TryParseColor:
                case FCall.TryParseByte:
                    _cachedEmptyExprDescription = Localizer.Instance.Translate("0");
                    break;
                case FCall.SetError:
                    _cachedEmptyExprDescription = Localizer.Instance.Translate("");
                    break;
                case FCall.Equal:
                    _cachedEmptyExprDescription = Localizer.Instance.Translate("true");
                    break;
                case FCall.SetVariable:
                    _cachedEmptyExprDescription = Localizer.Instance.Translate("");
                    break;
            }
        }

        public override IEnumerable<ActionInfo> SubexpressionInfo()
        {
            var count = Action.SubExpressionCount;
            // For variables, only calls whose first argument is a variable literal are counted, so
            // ids line up with AllUsableVariables rather than with every sub-expression.
            if (ForVariable)
                count = AllUsableVariables().Count();
            for (int i = 0; i < count; i++)
            {
                var id = GetIdFromIndex(i);
                yield return new DummyActionInfo(GetDocument(), id);
            }
        }
        /// <summary>
        /// Ids are derived from list positions, so removing or reordering a sub-expression shifts
        /// the id of every later target.
        /// </summary>
        public GlobalVariable GetVariableFromID(Guid id)
        {
            var variables = AllUsableVariables().ToList();
            for (int i = 0; i < variables.Count; i++)
            {
                if (id == GetIdFromIndex(i))
                    return variables[i];
            }
            return null;
        }
        public Guid GetIdFromVariable(GlobalVariable variable)
        {
            var variables = AllUsableVariables().ToList();
            for (int i = 0; i < variables.Count; i++)
            {
                if (variables[i] == variable)
                    return GetIdFromIndex(i);
            }
            return Guid.Empty;
        }

        public override DiagramObjectPath GetPathFromId(Guid id)
        {
            // A null path list is treated as empty, so an unknown id returns null instead of
            // throwing.
            var paths = AllUsablePaths()?.ToList() ?? new List<DiagramObjectPath>();
            for (int i = 0; i < paths.Count; i++)
            {
                if (id == GetIdFromIndex(i))
                    return paths[i];
            }
            return null;
        }

        public override Guid GetIdFromPath(DiagramObjectPath path)
        {
            var functions = AllUsablePaths()?.ToList() ?? new List<DiagramObjectPath>();
            for (int i = 0; i < functions.Count; i++)
            {
                if (PathComparer.AreSame(functions[i], path))
                    return GetIdFromIndex(i);
            }
            return Guid.Empty;
        }

        public IEnumerable<GlobalVariable> AllUsableVariables()
        {
            for (int i = 0; i < Action.SubExpressionCount; i++)
            {
                // The cast assumes every sub-expression is an FCall; any other expression type
                // throws here.
                var call = (FCall)Action.SubExpressions.ElementAt(i);
                var literal = call.GetArg(0) as GlobalVariableLiteral;
                if (literal == null)
                    continue;

                // When the literal holds no resolved variable, it is looked up by id in the
                // literal's own document.
                var variable = (GlobalVariable)literal.LiteralValue;
                if (variable == null)
                    yield return GlobalVariable.Resolve(literal.GetDocument(), literal.VariableId);
                else
                    yield return variable;
            }
        }

        public bool ContainsVariable(GlobalVariable variable)
        {
            // Matching uses BaseEquals, so a different instance of the same variable still counts
            // as present and AddVariable skips it.
            return AllUsableVariables().Any(t => t.BaseEquals(variable));
        }

        public override bool ContainsPath(DiagramObjectPath path)
        {
            var paths = AllUsablePaths()?.ToList();
            // The result of AllUsablePaths is not defaulted here as it is elsewhere, so this
            // relies on it not being null.
            if (paths.Any())
                return paths.Any(t => t.IsSamePath(path));
            return false;
        }

        public override (string, string, string) GetDisplayInfo(Guid id)
        {
            Expr expr;
            string name;
            if (ForVariable)
            {
                var variable = GetVariableFromID(id);
                // Missing or unresolved targets fall back to the base display info rather than
                // showing a partial row.
                if (variable == null || variable.IsUnresolved())
                    return base.GetDisplayInfo(id);
                expr = GetExprForVariable(variable);
                name = variable.Name;
            }
            else
            {
                var path = GetPathFromId(id);
                if (path == null || path.IsInvalid())
                    return base.GetDisplayInfo(id);
                expr = GetExprForPath(path);
                name = path.GetDisplayName();
            }

            var call = expr as FCall;
            if (!StringExtensions.HasText(name))
                return DefaultDisplayInfo;

            // Argument 0 is the target itself, so the shown value is argument 1; a call with only
            // the target shows an empty value.
            var argText = call != null && call.ArgCount > 1
                ? call.ArgToString(1, false, false)
                : "";
            var text = string.Concat("", name, "", Localizer.Instance.Translate(""), " = ", argText);
            // Returns the row text, an empty second part, and the full expression text.
            return (text, "", ExprFunctions.ToDisplayText(expr, false, false, true));
        }

        public void SetSubExpressionFromGeneratedExpr(object subExpr, Expr newExpr)
        {
            var path = subExpr as DiagramObjectPath;
            var variable = subExpr as GlobalVariable;
            Expr existingExpr;
            // With no subject the new expression is always appended; with a subject it replaces
            // that target's expression if one exists.
            if (subExpr == null)
                existingExpr = null;
            else if (path != null)
                existingExpr = GetExprForPath(path);
            else
                existingExpr = GetExprForVariable(variable);

            if (existingExpr != null)
                Action.ReplaceSubExpression(existingExpr, newExpr);
            else
                Action.AddSubExpression(newExpr);
            Touch();
        }
        public Expr NewFCallValue(
            Guid composedActionID, 
            GlobalVariable variable, 
            FCall value)
        {
            Expr result = null;
            var existing = GetVariableFromID(composedActionID);
            var expr = existing == null ? null : GetExprForVariable(existing);

            // A placeholder made by GetRoot is swapped out whole for the new call.
            if (expr is DummyFCall)
                Action.ReplaceSubExpression(expr, value);
            else
            {
                var call = expr as FCall;
                if (call == null)
                    Action.AddSubExpression(value);
                else if (variable != null)
                {
                    call.SetArg(0, new GlobalVariableLiteral(GetDocument(), variable));
                    result = call;
                }
                else
                    Action.RemoveSubExpression(expr);
            }
            Touch();
            // Result is non-null only when an existing call was retargeted in place.
            return result;
        }

        public void AddVariable(GlobalVariable variable)
        {
            // Each variable appears at most once; a duplicate add leaves the action untouched and
            // does not call Touch.
            if (ContainsVariable(variable))
                return;

            var literal = new GlobalVariableLiteral(GetDocument(), variable);
            var call = new FCall(GetDocument()) { FunctionName = SetFunction };
            call.AddArg(literal);
            Action.AddSubExpression(call);
            Touch();
        }

        public override void AddPath(DiagramObjectPath path)
        {
            // Paths are deduplicated with IsSamePath, which may differ from PathComparer.AreSame
            // used for id lookup.
            if (ContainsPath(path))
                return;

            var literal = new DiagramObjectPathLiteral(GetDocument(), path);
            var call = new FCall(GetDocument()) { FunctionName = SetFunction };
            call.AddArg(literal);
            Action.AddSubExpression(call);
            Touch();
        }

        public override IEnumerable<DiagramObjectPath> SelectablePaths()
        {
            // Falls back to the base selection only when AllUsablePaths returns null.
            return AllUsablePaths()?.Select(IxExprAction.ToWidgetPath) ?? base.SelectablePaths();
        }

        public override Quaratia.Platform.Containers SpecialSelectable =>
            ContainerFlags.Combine(
                ContainerFlags.Add(Quaratia.Platform.Containers.None, FCall.IsSelectable(SetFunction)),
                FCall.GetContainers(SetFunction));

        private readonly static string[] SpecialWidgetFunctions =
            {FCall.TryParseBoolean, FCall.TryParseColor, FCall.TryParseByte };

        public override Quaratia.Platform.SpecialWidgets SpecialWidgets
        {
            get
            {
                // Only the three TryParse functions ask for the focused widget.
                if (SpecialWidgetFunctions.Contains(SetFunction))
                    return Quaratia.Platform.SpecialWidgets.Focused;
                return Quaratia.Platform.SpecialWidgets.None;
            }
        }
    }
}
