/*
 * Keeps global variables in insertion order, allows duplicates, and supports enumeration, name
 * listing, case-insensitive lookup and copying. Copy builds a new list from GlobalVariable.Copy of
 * each entry, so the copies get new ids and copied expressions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VariableLists
{
    public class GlobalVariableList : HxbR.mxb6, IEnumerable<GlobalVariables.GlobalVariable>
    {
        readonly List<GlobalVariables.GlobalVariable> variables;

        public GlobalVariableList()
        {
            variables = new List<GlobalVariables.GlobalVariable>();
        }

        public void Add(GlobalVariables.GlobalVariable gv)
        {
            variables.Add(gv);
        }
        public void Clear()
        {
            variables.Clear();
        }

        public VxbZ.vxb4 GetVarByName(string name) {
            name = name.ToLower();
            // Both sides are lowercased with the current culture, so "Speed" finds "SPEED"; the
            // earliest match wins and no match gives null.
            return variables.FirstOrDefault(gv => gv.Name.ToLower().Equals(name));
        }

        public IEnumerator<GlobalVariables.GlobalVariable> GetEnumerator()
        {
            return variables.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<string> GetNames()
        {
            // The query is deferred, so it reflects later Add or Clear calls.
            return variables.Select(gv => gv.Name);
        }

        public GlobalVariableList Copy() {
            GlobalVariableList o = new GlobalVariableList();
            foreach (GlobalVariables.GlobalVariable gv in this) {
                o.Add(gv.Copy());
            }
            return o;
        }
    }
}
