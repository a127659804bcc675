/*
 * One translation scope: name-keyed Hashtables for plain and member variables, the script being
 * translated, and a link to the enclosing scope that member-variable lookups can follow.
 */
using System.Collections;
using Quaratia.Parsing.Ast;

namespace JSTranslator.Environments
{
    public class ProtoTranslationEnvironment
    {
        private readonly ProtoTranslationEnvironment _parent;
        private readonly Hashtable variableTable;
        private readonly Hashtable memberVariableTable;
        private readonly Scripts.ProtoScript _script;

        public ProtoTranslationEnvironment(ProtoTranslationEnvironment protoTranslationEnvironment, Scripts.ProtoScript script)
        {
            variableTable = new Hashtable();
            memberVariableTable = new Hashtable();
            _parent = protoTranslationEnvironment;
            _script = script;
        }

        public Scripts.ProtoScript Script
        {
            get { return _script; }
        }

        /// <summary>
        /// Assigning through the indexer replaces any value already stored under the key instead of
        /// throwing.
        /// </summary>
        public void AddVariable(string key, object value)
        {
            variableTable[key] = value;
        }

        /// <summary>
        /// Searches only this scope; a missing key yields null.
        /// </summary>
        public object GetVariable(string key)
        {
            return variableTable[key];
        }

        public void AddMemberVariable(string key, object value)
        {
            memberVariableTable[key] = value;
        }

        public object GetMemberVariable(string key)
        {
            return memberVariableTable[key];
        }

        /// <summary>
        /// offset counts scopes outward: 0 checks this table, 1 the parent, 2 the grandparent, and
        /// so on; the result is null if the key is absent there or the chain ends first.
        /// </summary>
        public object GetMemberVariable(string key, int offset)
        {
            if (offset == 0)
            {
                if (!memberVariableTable.ContainsKey(key))
                {
                    return null;
                }
                return GetMemberVariable(key);
            }

            if (_parent == null)
            {
                return null;
            }

            return _parent.GetMemberVariable(key, offset - 1);
        }

        /// <summary>
        /// Searches member-variable tables only, nearest scope first, so a closer definition
        /// shadows an outer one; plain variable tables are never consulted.
        /// </summary>
        public object GetVariableOrMemberVariable(string key)
        {
            if (memberVariableTable.ContainsKey(key))
            {
                return GetMemberVariable(key);
            }

            if (_parent == null)
            {
                return null;
            }

            return _parent.GetVariableOrMemberVariable(key);
        }
    }
}
