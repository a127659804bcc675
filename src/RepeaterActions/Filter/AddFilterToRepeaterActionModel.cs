/*
 * Presents a repeater's add-filter action settings as plain properties, each of which forwards to
 * the matching getter or setter on Def and passes EndEdit along. ConvertConditionToFilter turns
 * the stored Condition expression into filter text and a variable scope. It reads the column name
 * and condition, picks a text shape based on the expression's kind, and hands the finished text to
 * SetFilter. The private helpers build the pieces of that text. Conditions of a shape the method
 * does not recognise leave the filter unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ActionModels;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Common;
using Scoping;
using Quaratia.Utils;

namespace RepeaterActions.Filter
{
    public class AddFilterToRepeaterActionModel : ActionModelBase<IxAddFilterToRepeaterAction>
    {
        /// <summary>
        /// The cast throws InvalidCastException when DiagramObject is not a Repeater, so every
        /// member that reaches the repeater needs one.
        /// </summary>
        public Quaratia.DocumentModel.Objects.Repeater Repeater
        {
            get
            {
                return (Quaratia.DocumentModel.Objects.Repeater)this.DiagramObject;
            }

        }

        
        /// <summary>
        /// Yields the base diagram's columns as id and name pairs, which a caller can use to fill
        /// ColumnId and ColumnName.
        /// </summary>
        public IEnumerable<Pair<Guid, string>> GetColumns()
        {
            return this.Repeater.BaseDiagram.Columns;
        }

        public Guid ColumnId
        {
            get
            {
                return this.Def.GetColumnId(this.EndEdit);
            }
            set
            {
                this.Def.SetColumnId(this.EndEdit, value);
            }
        }

        public string ColumnName
        {
            get
            {
                return this.Def.GetColumnName(this.EndEdit);
            }
            set
            {
                this.Def.SetColumnName(this.EndEdit, value);
            }
        }

        public bool RemoveOtherFilters
        {
            get
            {
                return this.Def.GetRemoveOtherFilters(this.EndEdit);
            }
            set
            {
                this.Def.SetRemoveOtherFilters(this.EndEdit, value);
            }
        }

        public string Label
        {
            get
            {
                return this.Def.GetLabel(this.EndEdit);
            }
        }

        
        public string GetFilterText()
        {
            return this.Def.GetFilterText(this.EndEdit);
        }

        
        public VariableScope GetFilterScope()
        {
            // Only the scope of the stored filter is returned; the text comes from GetFilterText.
            return this.Def.GetFilter(this.EndEdit).Scope;
        }

        
        public void SetFilter(string filterText, VariableScope scope)
        {
            this.Def.SetFilter(this.EndEdit, filterText, scope);
        }

        public bool UseCondition
        {
            get
            {
                return this.Def.GetUseCondition(this.EndEdit);
            }
            set
            {
                this.Def.SetUseCondition(this.EndEdit, value);
            }
        }

        public Quaratia.DocumentModel.Expressions.Expr Condition
        {
            get
            {
                return this.Def.GetCondition(this.EndEdit);
            }
            set
            {
                this.Def.SetCondition(this.EndEdit, value);
            }
        }

        public Quaratia.DocumentModel.Interaction.FilterComboType FilterComboType
        {
            get
            {
                return this.Def.GetFilterComboType(this.EndEdit);
            }
            set
            {
                this.Def.SetFilterComboType(this.EndEdit, value);
            }
        }

        /// <summary>
        /// The whole conversion is done by Def on the EndEdit state; this only exposes it inside
        /// the assembly.
        /// </summary>
        internal void ConvertToConditionIfSimpleExpression()
        {
            this.Def.ConvertToConditionIfSimpleExpression(this.EndEdit);
        }

        internal void ConvertConditionToFilter()
        {
            // The left side is a table prefix plus the column name, quoted with quote set to true,
            // so it only gains the table suffix.
            var lhs = AddSingleQuotesIfNeeded(StringTable.Get(92638) + this.ColumnName, true);

            // Case one is a binary comparison. Its operator becomes platform text, and its right
            // side, once any lowercase wrapper is removed, must be a string literal or a function
            // call.
            var op = this.Condition as Quaratia.DocumentModel.Expressions.BinaryExpr;
            if (op != null)
            {
                var opString = IxConstants.PlatformCompareOperatorFromLogicalComparison(op.Operation);
                var rhs = ExprFunctions.WithoutToLowerCaseWrapper(op.RightExpr);

                var lit = rhs as Quaratia.DocumentModel.Expressions.StringLiteral;
                if (lit != null)
                {
                    this.Global3(lhs, opString, lit);
                    return;
                }

                var func = rhs as Quaratia.DocumentModel.Expressions.FCall;
                if (func != null)
                {
                    this.Global4(lhs, opString, func);
                }
                // A right side of any other kind returns without touching the filter.
                return;
            }

            var fCall = this.Condition as Quaratia.DocumentModel.Expressions.FCall;
            if (fCall == null)
            {
                return;
            }

            var n = fCall.FunctionName;
            // Case two is a call to one of two named functions, whose second argument (index 1) is
            // the compared value. Which name matched decides which relation text is placed at the
            // end.
            if (n == StringTable.Get(88906) || n == StringTable.Get(88870))
            {
                // With fewer than two arguments there is no compared value, so nothing changes.
                if (fCall.ArgCount < 2)
                {
                    return;
                }

                string relFunc = StringTable.Get(88870) == fCall.FunctionName ? StringTable.Get(83162) : StringTable.Get(83170);
                var arg = ExprFunctions.WithoutToLowerCaseWrapper(fCall.GetArg(1));

                var literal = arg as Quaratia.DocumentModel.Expressions.StringLiteral;
                if (literal != null)
                {
                    // The literal's own scope is copied when present so the filter does not share
                    // it; otherwise the scope is null.
                    this.SetFilter($"{StringTable.Get(1982)}{lhs}{StringTable.Get(92652)}{RawLiteralToXpathValue(literal)}{StringTable.Get(92674)}{relFunc}{StringTable.Get(92682)}", literal.Scope != null ? literal.Scope.Copy() : null);
                    return;
                }

                var func = arg as Quaratia.DocumentModel.Expressions.FCall;
                if (func != null)
                {
                    this.SetFilter($"{StringTable.Get(1982)}{lhs}{StringTable.Get(92652)}{FuncExprToString(func)}{StringTable.Get(92674)}{relFunc}{StringTable.Get(92682)}", FuncExprToScope(func));
                }
                return;
            }

            // Case three is a call to one of two other functions whose second argument must be an
            // array. Matching the 88752 name picks the alternative value and joiner text.
            if (n == StringTable.Get(88724) || n == StringTable.Get(88752))
            {
                if (fCall.ArgCount <= 1)
                {
                    return;
                }

                var operation = fCall.GetArg(1) as Quaratia.DocumentModel.Expressions.ArrayExpr;
                if (operation == null)
                {
                    return;
                }

                bool isExcluded = fCall.FunctionName == StringTable.Get(88752);
                string value = isExcluded ? StringTable.Get(83170) : StringTable.Get(83162);
                string joiner = isExcluded ? StringTable.Get(79840) : StringTable.Get(83206);
                // Items that are not string literals, after unwrapping, come through as null
                // entries rather than being dropped.
                var list = (from arg in operation.Items
                            select (ExprFunctions.WithoutToLowerCaseWrapper(arg) as Quaratia.DocumentModel.Expressions.StringLiteral)?.RawValue).Materialize();
                this.Global(lhs, value, joiner, list);
            }
        }

        /// <summary>
        /// Casts to FCall, so any other argument throws, and returns only the uppercased function
        /// name; the arguments are ignored.
        /// </summary>
        private static string ExprToString(object expr)
        {
            var func = (Quaratia.DocumentModel.Expressions.FCall)expr;
            var n = func.FunctionName;




            return n.ToUpper();
        }

        private static string FuncExprToString(object expr)
        {
            return AddSingleQuotesIfNeeded(ExprToString(expr), true);
        }

        /// <summary>
        /// Builds a one-variable scope that binds the uppercased function name to a copy of the
        /// call. This matches the name FuncExprToString writes into the filter text.
        /// </summary>
        private static VariableScope FuncExprToScope(object expr)
        {
            var scope = new VariableScope();
            scope.Add(new ScopeVariable(ExprToString(expr), ((ModelCore.ModelObject)expr).Copy() as Quaratia.DocumentModel.Expressions.Expr));
            return scope;
        }

        /// <summary>
        /// With quote true the text only gains the 92702 suffix. With quote false, text that parses
        /// as an int is wrapped in 92696 on both sides and then suffixed, while anything else, such
        /// as "abc", is returned unchanged. For example, "42" ends up wrapped and suffixed.
        /// </summary>
        private static string AddSingleQuotesIfNeeded(object raw, bool quote)
        {
            bool notNumber = !quote && !int.TryParse(raw as string, out _);
            if (!quote && !notNumber)
            {
                raw = StringTable.Get(92696) + raw as string + StringTable.Get(92696);
            }
            if (notNumber)
            {
                return raw as string;
            }
            return raw as string + StringTable.Get(92702);
        }

        private static string RawLiteralToXpathValue(object raw)
        {
            // The cast throws for anything but a StringLiteral.
            string text = ((Quaratia.DocumentModel.Expressions.StringLiteral)raw).RawValue;

            // If the trimmed text matches the table pattern, only capture group 1 is kept and
            // quoted with quote true. Otherwise the untrimmed raw text goes through with quote
            // false.
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(text.Trim(), StringTable.Get(92734));
            if (match.Success)
            {
                text = match.Groups[1].Value;
            }
            return AddSingleQuotesIfNeeded(text, match.Success);
        }

        private void Global3(string v, string v2, Quaratia.DocumentModel.Expressions.StringLiteral str)
        {
            // Writes the column, the operator and the literal's value separated by 3272, between
            // 1982 and 1990, keeping a copy of the literal's scope.
            this.SetFilter($"{StringTable.Get(1982)}{v}{StringTable.Get(3272)}{v2}{StringTable.Get(3272)}{RawLiteralToXpathValue(str)}{StringTable.Get(1990)}", str.Scope != null ? str.Scope.Copy() : null);
        }

        private void Global4(string v, string v2, Quaratia.DocumentModel.Expressions.FCall fn)
        {
            // Same layout as Global3, but the value is the call's uppercased name, backed by a
            // scope that binds that name to the call.
            this.SetFilter($"{StringTable.Get(1982)}{v}{StringTable.Get(3272)}{v2}{StringTable.Get(3272)}{FuncExprToString(fn)}{StringTable.Get(1990)}", FuncExprToScope(fn));
        }

        /// <summary>
        /// Parameters are used as named: v is the column text, v2 the value text, and lhs is the
        /// joiner placed between items.
        /// </summary>
        private void Global(string v, string v2, string lhs, IEnumerable<string> opticals)
        {
            // An empty list leaves the existing filter as it is.
            if (!opticals.HasItems())
            {
                return;
            }
            var builder = new StringBuilder(StringTable.Get(1982));
            // Every item is quoted with quote false, so a null item stays null and is appended as
            // empty text.
            foreach (var opt in opticals.Select(x => AddSingleQuotesIfNeeded(x, false)))
            {
                builder.Append($"{v}{StringTable.Get(3272)}{v2}{StringTable.Get(3272)}{opt}{StringTable.Get(3272)}{lhs}{StringTable.Get(3272)}");
            }
            // Each item is followed by separator, joiner and separator, so cutting that length
            // once removes only the last trailer. For items a and b this leaves "a-part separator
            // joiner separator b-part".
            builder.Length -= $"{StringTable.Get(3272)}{lhs}{StringTable.Get(3272)}".Length;
            // The joined text is placed into the 92762 format with no scope, because list items
            // are literals only.
            this.SetFilter(string.Format(StringTable.Get(92762), builder), null);
        }
    }
}
