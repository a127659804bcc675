/*
 * Edits an add-filter-to-repeater action. Most members forward to ntp7() for the target VylF(),
 * and ConvertConditionToFilter rewrites the stored condition expression as filter text. A
 * BinaryExpr condition becomes a column, operator and value string. An Equal or EqualCaseSensitive
 * call becomes a column:value string with an optional _case suffix. A Contains or
 * ContainsCaseSensitive call over an array becomes an @SCR: string built by ShowFiltersInRepeater.
 * A successful conversion stores its text and scope through SetFilterValue.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using oP8;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using lFX;
using YG1;
using Wgh;
using NFW;
using pxsC;

namespace zT0
{
    public class calteVex : kGg<IxAddFilterToRepeaterAction>
    {
        /// <summary>
        /// Throws InvalidCastException when DiagramObject is not a Repeater.
        /// </summary>
        public Repeater Repeater { get { return (Repeater)DiagramObject; } }
        public IEnumerable<ValueTypes.ValuePair<Guid,string>> Columns { get { return Repeater.BaseDiagram.Columns; } }

        public Guid ColumnId
        {
            get { return ntp7().GetColumnId(VylF()); }
            set { ntp7().SetColumnId(VylF(), value); }
        }

        public string ColumnName
        {
            get { return ntp7().GetColumnName(VylF()); }
            set { ntp7().SetColumnName(VylF(), value); }
        }

        public bool RemoveOtherFilters
        {
            get { return ntp7().GetRemoveOtherFilters(VylF()); }
            set { ntp7().SetRemoveOtherFilters(VylF(), value); }
        }

        public string Label
        {
            get { return ntp7().GetLabel(VylF()); }
        }

        public string GetFilterValue()
        {
            return ntp7().GetFilterText(VylF());
        }

        /// <summary>
        /// Reads the Scope of the filter that SetFilterValue stored together with its text.
        /// </summary>
        public aFp GetFilterScope()
        {
            return ntp7().GetFilter(VylF()).Scope;
        }

        public void SetFilterValue(string val, aFp scope)
        {
            ntp7().SetFilter(VylF(), val, scope);
        }

        public bool UseCondition
        {
            get { return ntp7().GetUseCondition(VylF()); }
            set { ntp7().SetUseCondition(VylF(), value); }
        }

        public Expr Condition
        {
            get { return ntp7().GetCondition(VylF()); }
            set { ntp7().SetCondition(VylF(), value); }
        }

        public FilterComboType FilterComboType
        {
            get { return ntp7().GetFilterComboType(VylF()); }
            set { ntp7().SetFilterComboType(VylF(), value); }
        }

        internal void ConvertToConditionIfSimpleExpression()
        {
            ntp7().ConvertToConditionIfSimpleExpression(VylF());
        }

        internal void ConvertConditionToFilter()
        {
            // With isString true, GetColAccessor returns its input unchanged, so a ColumnName of
            // "Price" gives "colPrice".
            string colName = GetColAccessor("col" + ColumnName, true);
            Expr rightExpr;

            BinaryExpr condition = Condition as BinaryExpr;
            if (condition != null)
            {
                string operation = IxConstants.PlatformCompareOperatorFromLogicalComparison(condition.Operation);

                // The ToLowerCase wrapper is removed so that a literal or call inside it is still
                // recognised by the type checks below.
                rightExpr = ExprFunctions.WithoutToLowerCaseWrapper(condition.RightExpr);

                #region Convert string literal to repeater filter
                StringLiteral value_stringLiteral = rightExpr as StringLiteral;
                if (value_stringLiteral != null)
                {
                    ConvertToRepeaterFilter(colName, operation, value_stringLiteral);
                    return;
                }
                #endregion

                #region Convert function call to repeater filter
                FCall value_ProjectionFromSourceDataSet = rightExpr as FCall;
                if (value_ProjectionFromSourceDataSet != null)
                {
                    ConvertToRepeaterFilter(colName, operation, value_ProjectionFromSourceDataSet);
                }
                #endregion
                // A binary condition whose right side is neither a string literal nor a call
                // leaves the filter unchanged, and the function-call cases below are never tried
                // for it.
                return;
            }

            FCall fCallCondition = Condition as FCall;
            if (fCallCondition == null)
                return;

            string functionName = fCallCondition.FunctionName;

            #region equal case
            if (functionName == "EqualCaseSensitive" || functionName == "Equal")
            {
                if (fCallCondition.ArgCount < 2)
                    return;

                // Plain Equal adds no suffix, while EqualCaseSensitive appends "_case" after the
                // closing quote.
                string caseSuffix = "Equal" == fCallCondition.FunctionName ? "" : "_case";
                rightExpr = ExprFunctions.WithoutToLowerCaseWrapper(fCallCondition.GetArg(1));

                StringLiteral valueLiteral = rightExpr as StringLiteral;
                if (valueLiteral != null)
                {
                    // For colName "colA" and raw value "abc" this stores _colA:"abc". The integer
                    // text "10" is wrapped in quotes by FormatCaseSensitvie, giving _colA:""10"".
                    string t = "_" + colName + ":\"" + FormatCaseSensitvie(valueLiteral) + "\"" + caseSuffix + "";
                    SetFilterValue(t, valueLiteral.Scope?.Copy());
                    return;
                }

                FCall func = rightExpr as FCall;
                if (func != null)
                {
                    // A call on the right side is written as its upper-cased function name, and
                    // the scope holds a copy of the call.
                    SetFilterValue("_" + colName + ":\"" + GetLeftHandSideColumnName(func) + "\"" + caseSuffix + "", GetFilterScope(func));
                }
                return;
            }
            #endregion

            #region contains (list) case
            if (functionName == "Contains" || functionName == "ContainsCaseSensitive")
            {
                // Requires a second argument, and it must be an ArrayExpr, or nothing is stored.
                if (fCallCondition.ArgCount <= 1)
                    return;

                ArrayExpr stringArray = fCallCondition.GetArg(1) as ArrayExpr;
                if (stringArray == null)
                    return;

                bool isCaseSensitive = fCallCondition.FunctionName == "ContainsCaseSensitive";

                // Items that are not string literals after unwrapping map to null.
                IEnumerable<string> rawValues = zgc.Select<Expr, string>(stringArray.Items, item =>
                {
                    StringLiteral strObject = ExprFunctions.WithoutToLowerCaseWrapper(item) as StringLiteral;
                    if (strObject == null)
                        return null;

                    return strObject.RawValue;
                });

                // The operation is "eq" in both cases; only the "_case" addition differs.
                ShowFiltersInRepeater(colName, isCaseSensitive ? "_case" : "", isCaseSensitive ? "eq" : "eq", zgc.ATuf<string>(rawValues));
            }
            #endregion
        }

        private static string GetBareExpression(object fCondition)
        {
            // Throws InvalidCastException unless the argument is an FCall.
            return ((FCall)fCondition).FunctionName.ToUpper();
        }

        private static string GetLeftHandSideColumnName(object funcCondition)
        {
            return GetColAccessor(GetBareExpression(funcCondition), true);
        }

        private static aFp GetFilterScope(object funcCondition)
        {
            aFp result = new aFp();
            // Pairs the upper-cased function name with a copy of the call expression.
            result.P04A(new LFD(GetBareExpression(funcCondition), ((gxsT)funcCondition).Copy() as Expr));

            return result;
        }

        /// <summary>
        /// With isString true the symbol comes back unchanged. Otherwise text that is not an
        /// integer is returned as is, and integer text is quoted, so "5" becomes "\"5\"".
        /// </summary>
        private static string GetColAccessor(object o, bool isString)
        {
            string symbol = (string)o;

            bool isText = false;
            if (!isString)
            {
                int i;
                isText = !int.TryParse(symbol, out i);
            }

            if (isText)
                return symbol;

            if (!isString)
                symbol = "\"" + symbol + "\"";

            return symbol + "";
        }

        private static string FormatCaseSensitvie(object valueObj)
        {
            string value = ((StringLiteral)valueObj).RawValue;
            // The match is not anchored, so a ToString(*...*) pattern anywhere in the trimmed
            // value takes the captured *...* group verbatim.
            Match m = System.Text.RegularExpressions.Regex.Match (value.Trim(), @"ToString\((\*.*\*)\)");
            bool caseSensitive = m.Success;

            return GetColAccessor(caseSensitive ? m.Groups[1].Value : value, caseSensitive);
        }

        private void ConvertToRepeaterFilter(string colName, string operation, StringLiteral value_stringLiteral)
        {
            // For colName "colA" and raw value "abc" the stored text is "_colA_", then the
            // operation, then "_abc\"".
            SetFilterValue("_" + colName + "_" + operation + "_" + FormatCaseSensitvie(value_stringLiteral) + "\"", value_stringLiteral.Scope?.Copy());
        }

        private void ConvertToRepeaterFilter(string colName, string operation, FCall value_ProjectionFromSourceDataSet)
        {
            SetFilterValue("_" + colName + "_" + operation + "_" + GetLeftHandSideColumnName(value_ProjectionFromSourceDataSet) + "\"", GetFilterScope(value_ProjectionFromSourceDataSet));
        }

        private void ShowFiltersInRepeater(string colName, string addition, string operation, IEnumerable<string> items)
        {
            if (!zgc.PTqx<string>(items))
            {
                return;
            }

            StringBuilder sb = new StringBuilder("_");

            foreach (string v in zgc.Select<string, string>(items, item => GetColAccessor(item, false)))
            {
                // Each item adds colName, addition, value and operation joined by underscores.
                sb.Append(colName + "_" + addition + "_" + v + "_" + operation + "_");
            }
            // Drops the trailing operation separator. With colName "colA", no addition and items
            // "x" and "7", the result is _colA__x_eq_colA__"7", stored as @SCR:"..." with no
            // scope.
            sb.Length -= ("_" + operation + "_").Length;
            SetFilterValue(String.Format("@SCR:\"{0}\"", sb), null);
        }
    }
}
