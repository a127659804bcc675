/*
 * Extension helpers that pair global variable references with an expression and keep lists of
 * these identifiers in sync, matching entries with ContainsIgnoreScope. They also turn identifiers
 * whose variable now has another name into renames. These renames are either applied in place and
 * returned as a name map, or collected into a token replacer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Expressions
{
    public static class TextVariableFunctions
    {
        public static IEnumerable<VarIdentifier> VarIdentifiers(this IEnumerable<GlobalVariableReference> varIdentifierCandidates, object expr)
        {
            // The expression is cast to Expr, so any other object throws when the sequence is
            // enumerated.
            return varIdentifierCandidates.Select(var => new VarIdentifier((Expr)expr, var));
        }

        private static bool Contains(this IEnumerable<VarIdentifier> varIdentifiers, object other)
        {
            return varIdentifiers.Any(ident => ident.ContainsIgnoreScope((VarIdentifier)other));
        }

        private static IEnumerable<VarIdentifier> NotIn(this IEnumerable<VarIdentifier> list, IEnumerable<VarIdentifier> other)
        {
            return list.Where(item => !other.Contains(item));
        }

        public static void UpdateVariables(this List<VarIdentifier> oldList, List<VarIdentifier> newList)
        {
            // ToList takes a copy of the entries to remove, so removing them does not change the
            // sequence being enumerated. For old {a, b} and new {b, c}, a is removed and then c is
            // added, leaving {b, c}.
            foreach (var item in oldList.NotIn(newList).ToList())
                oldList.Remove(item);


            oldList.AddRange(newList.NotIn(oldList));
        }

        public static NameDic RewriteVariableNamesAndGetConversion(this IEnumerable<VarIdentifier> sortedVarUses)
        {
            NameDic conversionDic = new NameDic();
            foreach (var item in sortedVarUses)
            {
                string overridenVarName = item.OverridenVarName;
                // The name comparison is case-sensitive, so a change only in case still counts as
                // a rename.
                if (overridenVarName != null && item.Name != overridenVarName)
                {
                    conversionDic.Add(item.Name, overridenVarName);
                    // After the old name is recorded, the identifier takes the name of its
                    // variable: an fJ1.EJ5's Name, otherwise the Name of the XmI.zm1 variable.
                    item.Name = (item.Variable is fJ1.EJ5 column) ? column.Name : ((XmI.zm1) item.Variable).Name;
                }
            }
            return conversionDic;
        }

        /// <summary>
        /// The renames to apply to a text's tokens: each name as written whose variable now goes by
        /// another name (OverridenVarName) maps to that name. A name is added once, matched without
        /// regard to case as the replacer does, and identifiers whose variable is gone are skipped.
        /// </summary>
        public static Uxyx.TokenReplacer GetScopedVariableNames(IEnumerable<VarIdentifier> varUses)
        {
            Uxyx.TokenReplacer replacer = new Uxyx.TokenReplacer();
            HashSet<string> added = new HashSet<string>();
            foreach (var item in varUses)
            {
                string overridenVarName = item.OverridenVarName;
                if (overridenVarName != null && item.Name != overridenVarName && added.Add(item.Name.ToLower()))
                {
                    replacer.AddReplacement(item.Name, overridenVarName);
                }
            }
            return replacer;
        }
    }
}
