using System;
using System.Collections.Generic;
using System.Linq;

namespace dml
{
    /// <summary>
    /// The document's global variables, in the order the user keeps them (build A: QOW3.iOWY).
    /// </summary>
    public class smr : pxsC.gxsT, HxbR.mxb6
    {
        /// <summary>
        /// Names of built-in values: looking one up gives a fresh variable that is never added.
        /// Build A also reserves names it hides, whose build C ids are not known, so they are left out.
        /// </summary>
        private static readonly List<string> BuiltInNames = new List<string>
        {
            "$VariableValue", "$QueryStringValue", "$DateTime", "$SystemVariable", "$DynamicPanelState",
            "$FocusedWidgetPath", "$WidgetRowData", "$WidgetColData", "$ItemRowData", "$ItemColData",
            "$RepeaterData", "$RepeaterRowIndex", "$RepeaterDataSetName", "$RepeaterItemIndex",
            "$RepeaterColumns", "$RepeaterRows",
        };

        private List<XmI.zm1> variables = new List<XmI.zm1>();
        private int disableDepth;

        public smr(gzw.qzn owner) : base(owner)
        {
        }

        /// <summary>The type name that Dop.z090 matches when it loads the document's variables.</summary>
        public override string TypeName => wxDc.FxDB.bJku(297194);

        public IEnumerable<XmI.zm1> YsjD() => variables;

        public void jsj7(IEnumerable<XmI.zm1> items)
        {
            variables = items.ToList();
        }

        /// <summary>
        /// Passes an override step to every variable (A: iOWY.GOWG). A Disable lowers the depth
        /// (never below zero); steps reach the variables only at depth zero, a Reset at any depth;
        /// an Override or Enable raises the depth after it was passed on.
        /// </summary>
        public void OnFullReevaluated(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest echo)
        {
            if (echo.Disable)
                disableDepth = Math.Max(disableDepth - 1, 0);
            if (disableDepth == 0 || echo.Reset)
            {
                foreach (XmI.zm1 variable in variables)
                    variable.OnFullReevaluated(echo);
            }
            if (echo.Override || echo.Enable)
                disableDepth++;
        }

        public IEnumerable<string> Psj8() => variables.Select(variable => variable.Name).ToArray();

        /// <summary>Two nulls are equal; otherwise equality needs the same name and the same value.</summary>
        public static bool lsj3(XmI.zm1 first, XmI.zm1 second)
        {
            if (first == null || second == null)
                return first == second;
            return first.Name == second.Name && first.asjO() == second.asjO();
        }

        public VxbZ.vxb4 GetVarByName(string name) => hsj1(name);

        /// <summary>
        /// The variable of that name (matched case-sensitively); else, unless existingOnly, a fresh
        /// unattached variable for a built-in name (matched ignoring case); else null.
        /// </summary>
        public XmI.zm1 hsj1(string name, bool existingOnly = false)
        {
            XmI.zm1 match = variables.FirstOrDefault(variable => variable.Name.Equals(name, StringComparison.Ordinal));
            if (match != null)
                return match;
            if (!existingOnly && BuiltInNames.Any(builtIn => builtIn.Equals(name, StringComparison.OrdinalIgnoreCase)))
                return new XmI.zm1(null, name, "");
            return null;
        }

        public XmI.zm1 SsjK(Guid id) => variables.FirstOrDefault(variable => variable.RCFt().Equals(id));

        /// <summary>
        /// Adds a variable unless the name is found; a built-in name gives an unattached variable
        /// that is not added.
        /// </summary>
        public XmI.zm1 AsjQ(string name, string value = "")
        {
            XmI.zm1 variable = hsj1(name);
            if (variable == null)
            {
                variable = new XmI.zm1(Vmsi(), name, value);
                variables.Add(variable);
            }
            return variable;
        }

        public void isjG(XmI.zm1 variable)
        {
            variables.Remove(variable);
        }

        /// <summary>Moves the variable by offset places; a zero offset or a move past either end does nothing.</summary>
        public void FsjE(XmI.zm1 variable, int offset)
        {
            int index = variables.IndexOf(variable);
            if (offset == 0 || index + offset < 0 || index + offset >= variables.Count)
                return;
            variables.Remove(variable);
            variables.Insert(index + offset, variable);
        }

        /// <summary>The names that have no variable here.</summary>
        public IEnumerable<string> rsjI(IEnumerable<string> names) => names.Where(name => hsj1(name) == null);

        /// <summary>
        /// Adds each name with its value in source and sets that value; source must hold every name.
        /// </summary>
        public void Msjl(IEnumerable<string> names, smr source)
        {
            foreach (string name in names)
            {
                XmI.zm1 original = source.hsj1(name);
                AsjQ(name, original.asjO()).OsjR(original.asjO());
            }
        }
    }
}
