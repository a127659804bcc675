using System;
using System.Linq;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The half that needs what the tree lacks: the legacy filter parser (ExpressionParser and its
    /// ParsedExpression kinds OperatorLiteral, ItemColumnExpression, StringLiteralExpression,
    /// VariableExpression), ComparisonUtil and ValuePair, whose build C twins are not known.
    /// </summary>
    public partial class AddFilterToRepeaterInfo
    {
        /// <summary>
        /// Migrates legacy filters to conditional filters.
        /// </summary>
        public void MigrateFilters(UJo.BJY repeaterScope, UJo.BJY repeater)
        {
            // Each early return below leaves the legacy filter unchanged and UseCondition false,
            // so a filter that cannot be converted stays usable as before.
            if (UseCondition) return;

            if (repeater == null) return;

            // Only the first parsed expression is considered; anything after it is ignored.
            var filterValues = ExpressionParser.ParseExpressions(Filter.RawValue, Filter.Scope).ToList();
            if (filterValues.Count == 0) return;

            var comparison = filterValues.First() as OperatorLiteral;
            if (comparison == null) return;

            var filterOperator = ComparisonUtil.GetLogicalComparison(comparison.GetOperator());
            // Operators with no logical comparison equivalent cannot become a condition.
            if (Quaratia.Platform.LogicalComparison.Null == filterOperator) return;

            var itemColumn = GetVariable<ItemColumnExpression>(comparison);
            if (itemColumn == null) return;

            // The column is matched by exact, case-sensitive name; if no column matches, the
            // default pair has an empty id and migration stops.
            var columns = from c in repeater.Columns select new ValuePair<Guid, string>(c.GetId(), c.Name);
            var columnValue = columns.FirstOrDefault(pair => pair.GetSecond().Equals(itemColumn.GetColumnName()));
            if (Guid.Empty == columnValue.First)
                return;

            ColumnName = columnValue.GetSecond();
            ColumnId = columnValue.First;

            var literal = GetVariable<StringLiteralExpression>(comparison);
            var variable = GetVariable<VariableExpression>(comparison);
            // A string literal operand is used as it is; otherwise a variable operand is read
            // through its ".Text" property. If neither exists, the value is just ".Text".
            string value = literal?.Value ?? variable?.Value + ".Text";

            var scope = Filter.Scope;

            // The column side is always compared as text, whichever side it held in the legacy
            // expression.
            Condition = new BinaryExpr(Vmsi())
            {
                Operation = filterOperator,
                LeftExpr = new StringLiteral(Vmsi(), "item." + ColumnName + ".Text", null, repeaterScope, repeater),
                RightExpr = new StringLiteral(Vmsi(), value, scope, repeaterScope, repeater)
            };

            // Set last, so a partial migration never switches the label or filter over to the
            // condition.
            UseCondition = true;
        }

        private static T GetVariable<T>(object value) where T : ParsedExpression
        {
            // Callers pass only the OperatorLiteral found by MigrateFilters; any other type would
            // throw here.
            var comparison = (OperatorLiteral)value;

            // The left operand is checked first, so if both operands match T, the left one wins.
            var variable = comparison.GetLeftOperand() as T;
            if (variable != null)
                return variable;

            variable = comparison.GetRightOperand() as T;
            if (variable != null)
                return variable;

            return default(T);
        }
    }
}
