/*
 * Renames variables in a string: source names are mapped case-insensitively to C# names, nodes
 * whose names are mapped are collected with their Location, and Update splices the C# names in.
 */
using System;
using System.Collections.Generic;
using Quaratia.StringFunctionsParser.Tree;

namespace Quaratia.StringFunctionsParser
{
    public class VariablesMgr
    {
        private readonly Dictionary<string, string> jsNameToCsNameMappings;
        private readonly List<Node> found;

        public VariablesMgr()
        {
            jsNameToCsNameMappings = new Dictionary<string, string>();
            found = new List<Node>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the lowercased name is already mapped.
        /// </summary>
        public void AddNameJsToCs(string jsName, string csName) { jsNameToCsNameMappings.Add(jsName.ToLower(), csName); }

        public void Add(Node node)
        {
            if (!jsNameToCsNameMappings.ContainsKey(node.Name.ToLower()))
                return;
            found.Add(node);
        }

        public void Clear() { found.Clear(); }

        public string Update(string str)
        {
            // Replacing from the highest Location down keeps earlier offsets valid. For example,
            // in "a+b" with a to x1 and b to y, b at 2 gives "a+y", then a at 0 gives "x1+y".
            found.Sort(
                delegate(Node a, Node b)
                {
                    return b.Location - a.Location;
                }
                );

            foreach (var node in found)
                str = str.Substring(0, node.Location) +
                      jsNameToCsNameMappings[node.Name.ToLower()] +
                      str.Substring(node.Location + node.Name.Length);

            return str;
        }
    }
}
