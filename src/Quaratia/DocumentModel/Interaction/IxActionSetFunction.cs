/*
 * Edits an action expression whose sub-expressions are calls to one set function, and exposes each
 * call as an action info. Each call's first argument is either a global-variable literal or a
 * diagram-object path literal, and ForVariable picks which kind the methods work with. Info ids
 * are not stored: BaseTargetId(i) comes from a call's position among the variable calls or among
 * the path calls. So ids shift whenever a call is added or removed, and id lookups must run before
 * the action changes. Most mutating methods append, replace or remove calls on Action and then
 * raise OnActionChanged.
 */
using Quaratia.DocumentModel.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Localization;
using DiagramObjectPath = global::CF6.oFZ;
using ModelObject = global::pxsC.gxsT;


namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxActionSetFunction : IxExprAction
    {
        /// <summary>
        /// Function name given to every call built here; it also decides ForVariable.
        /// </summary>
        private string _setFunction;


        /// <summary>
        /// One action can hold several calls, so it can yield several infos.
        /// </summary>
        public override bool CanHaveMultipleInfos { get { return true; } }

        public bool ForVariable
        {
            get
            {
                // 59776 is the set-variable function name, as build C's editor choice compares it.
                return SetFunction == wxDc.FxDB.bJku(59776);
            }
        }


        /// <summary>
        /// Appends a placeholder DummyFCall and returns an info for the new call's position. For
        /// variables the argument is a literal with a fresh random id; otherwise it is a path
        /// literal from DiagramObjectPath.e0Bz. Example: with two calls present, count is 2 and the
        /// info id is BaseTargetId(2). That matches the position-based lookups only while every
        /// earlier call is of the same kind.
        /// </summary>
        public override ModelObject AddActionInfoWithDummyPath()
        {
            // Taken before the add, so it equals the index the new call will occupy.
            var count = Action.SubExpressionCount;
            var call  = new DummyFCall(Vmsi(), SetFunction, Array.Empty<Expr>());
            if (ForVariable)
                call.AddArg(GlobalVariableLiteral.CreateById(Vmsi(), Guid.NewGuid()));
            else
            {
                var path = new DiagramObjectPathLiteral(Vmsi(), DiagramObjectPath.e0Bz(Vmsi()));
                call.AddArg(path);
            }
            Action.AddSubExpression(call);
            return new DummyActionInfo(Vmsi(), BaseTargetId(count));
        }

        /// <summary>
        /// Maps the id to its variable or path by position, removes the first call carrying it,
        /// then lets the base drop the info. The lookup runs first because removing the call
        /// renumbers the remaining ids.
        /// </summary>
        public override void DeleteActionInfo(Guid widgetID, bool clearFirst = false)
        {
            Expr expr;
            if (ForVariable)
            {
                var widget = GetVarFromInfoId(widgetID);
                expr = GetExpr(widget);
            }
            else
            {
                var path    = GetPathFromInfoId(widgetID);
                expr = GetExpr(path);
            }
            Action.RemoveExpresssion(expr);
            base.DeleteActionInfo(widgetID, clearFirst);
        }

        public IxActionSetFunction(gzw.qzn data, string setFunction) : base(data)
        {
            SetFunction = setFunction;
        }
        /// <summary>
        /// This constructor doesn't assign SetFunction, so ForVariable is false until it is set.
        /// </summary>
        public IxActionSetFunction(gzw.qzn data, Guid sessionId) : base(data, sessionId) { }

        public override string TypeName => "SetFunctionInteractionDef";

        public string SetFunction
        {
            get { return _setFunction; }
            private set { _setFunction = value; }
        }

        public override string DisplayName => IxConstants.Localize(SetFunction);


        private object _literalValue;
        public object DefaultLiteralValue
        {
            get { return _literalValue; }
            set { _literalValue = value; }
        }


        /// <summary>
        /// For variable actions the count covers only calls with a variable literal; for path
        /// actions every sub-expression yields an info, numbered BaseTargetId(0) to
        /// BaseTargetId(count-1).
        /// </summary>
        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            var count = Action.SubExpressionCount;
            if (ForVariable)
                count = AllUsableVariables().Count();
            for (int i = 0; i < count; i++)
            {
                var id = BaseTargetId(i);
                yield return new DummyActionInfo(Vmsi(), id);
            }
        }
        /// <summary>
        /// Returns the variable at the id's position. For example, with calls [var A, path P, var
        /// B], BaseTargetId(1) gives B because the path call is skipped. Returns null when no
        /// position matches.
        /// </summary>
        public XmI.zm1 GetVarFromInfoId(Guid id)
        {
            var variables = AllUsableVariables().ToList();
            for (int i = 0; i < variables.Count; i++)
            {
                if (id == BaseTargetId(i))
                    return variables[i];
            }
            return null;
        }
        /// <summary>
        /// Inverse of GetVarFromInfoId, matching with == rather than the id-based SameObject used
        /// by ContainsVariable; returns Guid.Empty when the variable is absent.
        /// </summary>
        public Guid GetIdFromVariable(XmI.zm1 variable)
        {
            var variables = AllUsableVariables().ToList();
            for (int i = 0; i < variables.Count; i++)
            {
                if (variables[i] == variable)
                    return BaseTargetId(i);
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Same positional scheme over the path calls; a null sequence from AllUsablePaths is
        /// treated as empty.
        /// </summary>
        public override DiagramObjectPath GetPathFromInfoId(Guid id)
        {
            var paths = AllUsablePaths()?.ToList() ?? new List<DiagramObjectPath>();
            for (int i = 0; i < paths.Count; i++)
            {
                if (id == BaseTargetId(i))
                    return paths[i];
            }
            return null;
        }

        /// <summary>
        /// Inverse of GetPathFromInfoId, comparing with the s0Jq comparer; returns Guid.Empty when
        /// no path matches.
        /// </summary>
        public override Guid GetInfoIdFromPath(DiagramObjectPath path)
        {
            var functions = AllUsablePaths()?.ToList() ?? new List<DiagramObjectPath>();
            for (int i = 0; i < functions.Count; i++)
            {
                if (DiagramObjectPath.s0Jq().Equals(functions[i], path))
                    return BaseTargetId(i);
            }
            return Guid.Empty;
        }

        public IEnumerable<XmI.zm1> AllUsableVariables()
        {
            for (int i = 0; i < Action.SubExpressionCount; i++)
            {
                // The cast requires every sub-expression to be an FCall. Calls whose first
                // argument is not a variable literal are skipped, so positions here count variable
                // calls only.
                var call = (FCall)Action.SubExpressions.ElementAt(i);
                var literal = call.GetArg(0) as GlobalVariableLiteral;
                if (literal == null)
                    continue;

                // When the literal holds no resolved variable, a placeholder for its id stands in,
                // made in the literal's own document.
                var variable = (XmI.zm1)literal.LiteralValue;
                if (variable == null)
                    yield return XmI.zm1.Resolve(literal.Vmsi(), literal.VariableId);
                else
                    yield return variable;
            }
        }

        /// <summary>The paths of the calls whose first argument is a path literal, in call order.</summary>
        public IEnumerable<DiagramObjectPath> AllUsablePaths()
        {
            return Action.SubExpressions.OfType<FCall>().Select(call => call.GetArg(0)).OfType<DiagramObjectPathLiteral>()
                .Select(literal => (DiagramObjectPath)literal.LiteralValue);
        }

        /// <summary>The first call whose path literal names the same path, or null.</summary>
        public Expr GetExpr(DiagramObjectPath path)
        {
            return Action.SubExpressions.OfType<FCall>().FirstOrDefault(call =>
                call.GetArg(0) is DiagramObjectPathLiteral literal && DiagramObjectPath.s0Jq().Equals((DiagramObjectPath)literal.LiteralValue, path));
        }

        /// <summary>
        /// The first call whose variable literal holds the variable's id, either as stored or
        /// through its resolved value; null when none does.
        /// </summary>
        public Expr GetExpr(XmI.zm1 variable)
        {
            return Action.SubExpressions.OfType<FCall>().FirstOrDefault(call =>
                call.GetArg(0) is GlobalVariableLiteral literal && (literal.VariableId == variable.RCFt()
                    || literal.LiteralValue is XmI.zm1 value && value.RCFt() == variable.RCFt()));
        }

        public bool ContainsVariable(XmI.zm1 variable)
        {
            // Matching is by id, so a different instance of the same variable still counts as
            // present and AddVariable skips it.
            return AllUsableVariables().Any(t => t.SameObject(variable));
        }

        /// <summary>
        /// Compares with q0Jy rather than the s0Jq comparer used by GetInfoIdFromPath and GetExpr.
        /// </summary>
        public override bool ContainsPath(DiagramObjectPath path)
        {
            var paths = AllUsablePaths()?.ToList();
            if (paths.Any())
                return paths.Any(t => t.q0Jy(path));
            return false;
        }

        /// <summary>
        /// A null subExpr always appends newExpr. A DiagramObjectPath finds its call by path, and
        /// anything else is looked up as a variable. When no call matches, newExpr is appended
        /// instead of replacing one.
        /// </summary>
        public void ReplaceSubExpression(object subExpr, Expr newExpr)
        {
            var path = subExpr as DiagramObjectPath;
            var variable = subExpr as XmI.zm1;
            Expr existingExpr;
            if (subExpr == null)
                existingExpr = null;
            else if (path != null)
                existingExpr = GetExpr(path);
            else
                existingExpr = GetExpr(variable);

            if (existingExpr != null)
                Action.ReplaceExpresssion(existingExpr, newExpr);
            else
                Action.AddSubExpression(newExpr);
            OnActionChanged();
        }
        /// <summary>
        /// Resolves composedActionID to a variable by position, then to that variable's call. A
        /// placeholder call is replaced by value, and no call means value is appended. A real call
        /// gets its first argument swapped for the new variable and is returned. A null variable
        /// removes the call. Only the in-place case returns non-null.
        /// </summary>
        public Expr NewFCallValue(
            Guid composedActionID, 
            XmI.zm1 variable, 
            FCall value)
        {
            Expr result = null;
            var existing = GetVarFromInfoId(composedActionID);
            // With no variable at that position, expr stays null and the new call is appended
            // below.
            var expr = existing == null ? null : GetExpr(existing);

            // A placeholder made by AddActionInfoWithDummyPath is swapped out whole for the new call.
            if (expr is DummyFCall)
                Action.ReplaceExpresssion(expr, value);
            else
            {
                var call = expr as FCall;
                if (call == null)
                    Action.AddSubExpression(value);
                else if (variable != null)
                {
                    call.SetArg(0, new GlobalVariableLiteral(Vmsi(), variable));
                    result = call;
                }
                else
                    Action.RemoveExpresssion(expr);
            }
            OnActionChanged();
            return result;
        }

        public void AddVariable(XmI.zm1 variable)
        {
            // Each variable appears at most once; a duplicate add leaves the action untouched and
            // raises no change.
            if (ContainsVariable(variable))
                return;

            var literal = new GlobalVariableLiteral(Vmsi(), variable);
            // The new call carries this action's SetFunction, so its argument kind matches
            // ForVariable.
            var call = new FCall(Vmsi()) { FunctionName = SetFunction };
            call.AddArg(literal);
            Action.AddSubExpression(call);
            OnActionChanged();
        }

        /// <summary>
        /// Mirrors AddVariable for paths: a path already present by ContainsPath leaves the action
        /// unchanged and raises no change.
        /// </summary>
        public void AddPath(DiagramObjectPath path)
        {
            if (ContainsPath(path))
                return;

            var literal = new DiagramObjectPathLiteral(Vmsi(), path);
            var call = new FCall(Vmsi()) { FunctionName = SetFunction };
            call.AddArg(literal);
            Action.AddSubExpression(call);
            OnActionChanged();
        }

    }
}
