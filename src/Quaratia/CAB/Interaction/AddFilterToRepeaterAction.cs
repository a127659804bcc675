/*
 * Exposes the settings of an add-filter-to-repeater interaction, reading and writing each one
 * through Accessor on Model, and turns the filter Condition into an event binding.
 * CalculateCondition looks at the shape of the condition and builds a key string from the column
 * name, the comparison and the compared value. It passes that key and a scope to SetScope, which
 * stores both through Accessor.SetEventBinding. The key pieces are normalised by
 * WrapIfNotAlphaNumeric and the two First overloads. A condition of any other shape leaves the
 * stored binding untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Utils;

namespace Quaratia.CAB.Interaction
{
    public class AddFilterToRepeaterAction : CabObject<IxAddFilterToRepeaterAction>
    {
        /// <summary>
        /// Casts DiagramObject, so reading this or Columns throws InvalidCastException when the
        /// action is attached to anything other than a Repeater.
        /// </summary>
        public Repeater Repeater => (Repeater)DiagramObject;

        public IEnumerable<Pair<Guid, string>> Columns => Repeater.BaseDiagram.Columns;

        public Guid ColumnId
        {
            get
            {
                return Accessor.GetColumnId(Model);
            }
            set
            {
                Accessor.SetColumnId(Model, value);
            }
        }

        public string ColumnName
        {
            get
            {
                return Accessor.GetColumnName(Model);
            }
            set
            {
                Accessor.SetColumnName(Model, value);
            }
        }

        public bool RemoveOtherFilters
        {
            get
            {
                return Accessor.GetRemoveOtherFilters(Model);
            }
            set
            {
                Accessor.SetRemoveOtherFilters(Model, value);
            }
        }

        public string Label => Accessor.GetLabel(Model);

        public string FilterID => Accessor.GetFilterId(Model);

        /// <summary>
        /// Reads back only the scope part of the binding last stored by SetScope; the key is not
        /// exposed here.
        /// </summary>
        public Scope Scope
        {
            get
            {
                return Accessor.GetEventBinding(Model).Scope;
            }
        }

        public void SetScope(string key, Scope scope)
        {
            Accessor.SetEventBinding(Model, key, scope);
        }

        public bool UseCondition
        {
            get
            {
                return Accessor.GetUseCondition(Model);
            }
            set
            {
                Accessor.SetUseCondition(Model, value);
            }
        }

        public Expr Condition
        {
            get
            {
                return Accessor.GetCondition(Model);
            }
            set
            {
                Accessor.SetCondition(Model, value);
            }
        }

        public FilterComboType FilterComboType
        {
            get
            {
                return Accessor.GetFilterComboType(Model);
            }
            set
            {
                Accessor.SetFilterComboType(Model, value);
            }
        }

        /// <summary>
        /// Accessor produces the id itself, so no value is passed in.
        /// </summary>
        internal void SetFilterId()
        {
            Accessor.SetFilterId(Model);
        }

        /// <summary>
        /// Builds the event binding for the current Condition. With ColumnName "Price" the column
        /// part is "OnColumnPrice_", because WrapIfNotAlphaNumeric with true always appends an
        /// underscore.
        /// </summary>
        internal void CalculateCondition()
        {
            string column = WrapIfNotAlphaNumeric("OnColumn" + ColumnName, true);

            // For a comparison such as Price = "red", the operator is mapped to the platform's
            // compare text and only the reduced right-hand side is bound; a right side that
            // reduces to neither a literal nor a call leaves the binding unchanged.
            BinaryExpr bexpr = this.Condition as BinaryExpr;
            if (bexpr != null)
            {
                string comparesBy = IxConstants.PlatformCompareOperatorFromLogicalComparison(bexpr.Operation);
                Expr right = ExprFunctions.Reduce(bexpr.RightExpr);

                StringLiteral compareText = right as StringLiteral;
                if (compareText != null)
                {
                    // General text
                    SetPlainTextCondition(column, comparesBy, compareText);
                    return;
                }

                FCall fcall = right as FCall;
                if (fcall != null)
                {
                    SetFunctionResult(column, comparesBy, fcall);
                }
                return;
            }

            FCall call = Condition as FCall;
            if (call == null)
                return;

            string functionName = call.FunctionName;
            // Function names are matched exactly, so only upper-case spellings take these
            // branches.
            if (functionName == "GETVARVALUE" || functionName == "GETVALUE")
            {
                if (call.ArgCount < 2)
                    return;

                // The second argument, at index 1, is the compared value; a literal or a call both
                // produce the same key shape, with "-OnCondition-" in place of an operator.
                string comparesWith = call.FunctionName == "GETVALUE" ? "ByValue" : "ByVar";
                Expr rightArg = ExprFunctions.Reduce(call.GetArg(1));

                StringLiteral compareText = rightArg as StringLiteral;
                if (compareText != null)
                {
                    SetScope(string.Concat(new string[]
                    {
                        "op",
                        column,
                        "-OnCondition-",
                        First(compareText),
                        "-",
                        comparesWith,
                        "-Optionalvalue"
                    }), compareText.Scope?.Copy());
                    return;
                }

                FCall argCall = rightArg as FCall;
                if (argCall != null)
                {
                    SetScope(string.Concat(new string[]
                    {
                        "op",
                        column,
                        "-OnCondition-",
                        First((object)argCall),
                        "-",
                        comparesWith,
                        "-Optionalvalue"
                    }), AddressOf(argCall));
                }
                return;
            }

            if (functionName == "GETSELECTEDOPTIONS" || functionName == "GETVAR")
            {
                if (call.ArgCount <= 1)
                    return;

                // The second argument must itself be an array literal and is not reduced first, so
                // anything else ends here without a binding.
                ArrayExpr rightValues = call.GetArg(1) as ArrayExpr;
                if (rightValues == null)
                    return;

                bool isVarFunction = call.FunctionName == "GETVAR";
                string comparesWith = isVarFunction ? "ByVar" : "ByValue";
                string rightValue = isVarFunction ? "Options" : "SelectedOptions";

                // Items that don't reduce to a string literal become null, and
                // WrapIfNotAlphaNumeric returns null as it is, so such an item adds an empty value
                // segment to the key.
                SetParamResult(column, comparesWith, rightValue, rightValues.Items.Select(arg =>
                {
                    var compareText2 = ExprFunctions.Reduce(arg) as StringLiteral;
                    if (compareText2 == null)
                        return null;
                    return compareText2.RawValue;
                }).ToList());
            }
        }

        /// <summary>
        /// Throws InvalidCastException for anything that is not an FCall; every caller here passes
        /// a call.
        /// </summary>
        private static string FunctionNameOf(object expr)
        {
            return ((FCall)expr).FunctionName.ToUpper();
        }

        private static string First(object expr)
        {
            return WrapIfNotAlphaNumeric(FunctionNameOf(expr), true);
        }

        /// <summary>
        /// Builds a scope with one entry, named by the upper-cased function name and holding a copy
        /// of the call.
        /// </summary>
        private static Scope AddressOf(object expr)
        {
            Scope scope = new Scope();
            scope.Add(new ScopeEntry(FunctionNameOf(expr), ((Expr)expr).Copy() as Expr));
            return scope;
        }

        /// <summary>
        /// With suffixToo true, the text always gets a trailing underscore. With it false, text
        /// that int.TryParse accepts is quoted and suffixed, so "42" becomes "'42'_", while any
        /// other text, including null, comes back unchanged, so "red" stays "red".
        /// </summary>
        private static string WrapIfNotAlphaNumeric(object text, bool suffixToo)
        {
            int result;
            bool flag = !suffixToo && !int.TryParse((string)text, out result);
            if (!suffixToo && !flag)
            {
                text = "'" + (string)text + "'";
            }
            if (flag)
            {
                return (string)text;
            }
            return (string)text + "_";
        }

        /// <summary>
        /// A value written as [[Qty]] after trimming is unwrapped to "Qty_"; any other raw value,
        /// left untrimmed, goes through the numeric quoting rule.
        /// </summary>
        private static string First(StringLiteral a)
        {
            string text = a.RawValue;
            Match match = Regex.Match(text.Trim(), "^\\[\\[(.*)\\]\\]$");
            bool flag = match.Success;
            if (flag)
            {
                text = match.Groups[1].Value;
            }
            return WrapIfNotAlphaNumeric(text, flag);
        }

        private void SetPlainTextCondition(string columnId, string comparesBy, StringLiteral a)
        {
            SetScope(string.Concat(new string[]
            {
                "op", 
                columnId, 
                "-",
                comparesBy, 
                "-",
                First(a),
                "-Optionalvalue"
            }), a.Scope?.Copy());
        }

        private void SetFunctionResult(string columnId, string comparesBy, FCall fCall)
        {
            SetScope(string.Concat(new string[]
            {
                "op", 
                columnId, 
                "-",
                comparesBy, 
                "-",
                First((object)fCall), 
                "-Optionalvalue"
            }), AddressOf(fCall));
        }

        /// <summary>
        /// Emits one segment per option and joins them by cutting the trailing "-" + withValue +
        /// "-" off the last one. For example, column "OnColumnSize_", "ByValue", options S and M,
        /// and withValue "SelectedOptions" give
        /// "opOnColumnSize_-ByValue-S-SelectedOptions-OnColumnSize_-ByValue-M-Optionalvalue", bound
        /// with a null scope.
        /// </summary>
        private void SetParamResult(string columnId, string comparesWith, string withValue, IEnumerable<string> options)
        {
            // An empty list stores nothing; this check also keeps the length cut below from
            // running past the two-character "op" prefix, which would throw.
            if (!options.Any<string>())
            {
                return;
            }

            StringBuilder stringBuilder = new StringBuilder("op");
            foreach (string text in options.Select(c => WrapIfNotAlphaNumeric(c, false)))
            {
                stringBuilder.Append(columnId + "-" + comparesWith + "-" + text + "-" + withValue + "-");
            }

            stringBuilder.Length -= ("-" + withValue + "-").Length;
            SetScope(string.Format("{0}-Optionalvalue", stringBuilder), null);
        }
    }
}
