using Quaratia.DocumentModel.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Localization;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    // The members of IxActionSetFunction that wait on lost pieces: FCall's function-name
    // constants and argument lists (SetError, TryParse*, BinaryAnd, Equal, GetArgList,
    // IsSelectable, GetContainers: hidden strings whose build C ids are not known), ContainerFlags,
    // ArgString and the path display helpers (SelectablePaths, IxExprAction.ToWidgetPath).
    public partial class IxActionSetFunction
    {
        private string[] _cachedFilter;
        private string _cachedEmptyExprDescription;

        public bool ForError
        {
            get
            {
                return SetFunction == FCall.SetError;
            }
        }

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

        public override (string, string, string) GetDisplayInfo(Guid id)
        {
            Expr expr;
            string name;
            if (ForVariable)
            {
                var variable = GetVarFromInfoId(id);
                // Missing or unresolved targets fall back to the base display info rather than
                // showing a partial row.
                if (variable == null || variable.esjB())
                    return base.GetDisplayInfo(id);
                expr = GetExpr(variable);
                name = variable.Name;
            }
            else
            {
                var path = GetPathFromInfoId(id);
                if (path == null || path.IsBroken())
                    return base.GetDisplayInfo(id);
                expr = GetExpr(path);
                name = path.C0Jv();
            }

            var call = expr as FCall;
            if (!global::MelsaVan.StringExtensions.HasText(name))
                return DefaultDisplayInfo;

            // Argument 0 is the target itself, so the shown value is argument 1; a call with only
            // the target shows an empty value.
            var argText = call != null && call.ArgCount > 1
                ? call.ArgToString(1, false, false)
                : "";
            var text = string.Concat("", name, "", Localizer.Instance.Translate(""), " = ", argText);
            // Returns the row text, an empty second part, and the full expression text.
            return (text, "", ExprFunctions.ToDisplayString(expr, false, false, true));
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
