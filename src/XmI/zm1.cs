using System;

namespace XmI
{
    /// <summary>
    /// A global variable of the document: a name, a default value and a unique id (build A:
    /// NOWU.GOW1). A placeholder stands for a variable known only by its id.
    /// </summary>
    public class zm1 : pxsC.gxsT, VxbZ.vxb4
    {
        private bool placeholder;
        private Guid uniqueId;
        private readonly global::Overrides.OverridableValue<string> value = new global::Overrides.OverridableValue<string>("", true);

        /// <summary>A new variable with a fresh unique id.</summary>
        public zm1(gzw.qzn owner, string name, string value = "") : base(owner)
        {
            uniqueId = Guid.NewGuid();
            Name = name;
            OsjR(value);
        }

        /// <summary>
        /// A placeholder for a variable known only by its id: its unique id is that id and its
        /// name the id's text (build A's NOWU.GOW1.tOWO).
        /// </summary>
        public static zm1 Resolve(object owner, Guid id)
        {
            zm1 variable = new zm1((gzw.qzn)owner, id.ToString());
            variable.placeholder = true;
            variable.uniqueId = id;
            return variable;
        }

        public string Name { get; set; }

        /// <summary>Whether this stands for a variable known only by its id.</summary>
        public bool esjB() => placeholder;

        public Guid RCFt() => uniqueId;

        /// <summary>Never in error (A: zLCj).</summary>
        public bool HasError() => false;

        /// <summary>The variable's default value.</summary>
        public string asjO() => value.Value;

        public void OsjR(string value)
        {
            this.value.Value = value;
        }

        /// <summary>Applies an override step to the value, so repeater items can each hold their own (A: NOWA).</summary>
        public void OnFullReevaluated(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest echo)
        {
            value.fTWE(echo, null);
        }

        // The stored type name is a hidden string whose build C id is not known (A: ULf1(308300));
        // the class name stands in until it is found.
        public override string TypeName => nameof(zm1);
    }
}
