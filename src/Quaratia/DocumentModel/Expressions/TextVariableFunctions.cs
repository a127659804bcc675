using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Expressions
{
    public static class TextVariableFunctions
    {
        public static IEnumerable<VarIdentifier> VarIdentifiers(this IEnumerable<GlobalVariables.GlobalVariable> varIdentifierCandidates, object expr)
        {
            return varIdentifierCandidates.Select(var => new VarIdentifier((Expr)expr, var));
        }

        /// <summary>
        /// Matching ignores scope, so identifiers differing only in scope count as the same use.
        /// </summary>
        private static bool Contains(this IEnumerable<VarIdentifier> varIdentifiers, object other)
        {
            return varIdentifiers.Any(ident => ident.ContainsIgnoreScope((VarIdentifier)other));
        }

        private static IEnumerable<VarIdentifier> NotIn(this IEnumerable<VarIdentifier> list, IEnumerable<VarIdentifier> other)
        {
            return list.Where(item => !other.Contains(item));
        }

        /// <summary>
        /// Syncs in place: drops entries absent from newList, then appends new ones, keeping
        /// surviving entries' order and instances.
        /// </summary>
        public static void UpdateVariables(this List<VarIdentifier> oldList, List<VarIdentifier> newList)
        {
            // ToList materialises the removals first, since removing while enumerating the lazy
            // query would throw.
            foreach (var item in oldList.NotIn(newList).ToList())
                oldList.Remove(item);


            oldList.AddRange(newList.NotIn(oldList));
        }

        /// <summary>
        /// Input should be sorted; entries are processed in order and each rename is recorded as
        /// old name to overriding name.
        /// </summary>
        public static NameDic RewriteVariableNamesAndGetConversion(this IEnumerable<VarIdentifier> sortedVarUses)
        {
            NameDic conversionDic = new NameDic();
            foreach (var item in sortedVarUses)
            {
                string overridenVarName = item.OverridenVarName;
                if (overridenVarName != null && item.Name != overridenVarName)
                {
                    conversionDic.Add(item.Name, overridenVarName);
                    // Name is reset to the variable's own name after recording, so a second pass
                    // finds nothing to convert.
                    item.Name = item.Variable.Name;
                }
            }
            return conversionDic;
        }
    }
}
