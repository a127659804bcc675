/*
 * Represents one variable named in an expression's text, stored by id along with the name as
 * written. The variable is looked up by id in the global variable set, then, if not found, in the
 * owning expression's repeater scope. A target-override flag adds a "%%" prefix to the name and to
 * the resolved name that Reference compares. On load, from version CTbn on, an id that resolves to
 * nothing is replaced by the id of the variable found under Name.
 */
namespace Quaratia.DocumentModel.Expressions
{
    using System;

    public class VarIdentifier : pxsC.gxsT
    {
        /// <summary>
        /// Owning expression; Variable and VariableFromName read its RepeaterScope, so it must be
        /// set before either is read.
        /// </summary>
        private Expr expr;
        private Guid guid;
        private string name;
        private bool targetOverride;

        public VarIdentifier(gzw.qzn start, Guid id) : base(start, id)
        {
        }

        /// <summary>
        /// An identifier of expr for a variable its text names (TextVariableFunctions.VarIdentifiers):
        /// it belongs to expr's package and keeps the variable's id and the name as written.
        /// </summary>
        public VarIdentifier(Expr expr, GlobalVariableReference reference) : base(expr.Vmsi())
        {
            this.Expr = expr;
            this.Id = reference.Id;
            this.Name = reference.Name;
        }

        public Expr Expr
        {
            get => this.expr;
            set
            {
                this.expr = value;
            }
        }

        public Guid Id
        {
            get => 
                this.guid;
            private set
            {
                this.guid = value;
            }
        }

        public string Name
        {
            get => 
                this.name;
            set
            {
                // The prefix is decided when Name is assigned, so TargetOverride must already be
                // true for it to be added here.
                this.name = this.TargetOverride ? ("%%" + value) : value;
            }
        }

        public bool TargetOverride
        {
            get => 
                this.targetOverride;
            set
            {
                this.targetOverride = value;
                // Turning the flag on sends Name back through its setter; turning it off leaves
                // any prefix already in Name.
                if (this.targetOverride)
                {
                    this.Name = Prefix(this.Name);
                }
            }
        }

        private static string Prefix(object s) => 
            "%%" + (string) s;

        /// <summary>
        /// Ids must be equal and the resolved names (OverridenVarName) must agree, so a
        /// target-override copy and a plain one of the same variable stay distinct; when neither id
        /// resolves, both names are null and they match.
        /// </summary>
        public bool Reference(VarIdentifier other)
        {
            if (this.Id == other.Id)
            {
                return (this.OverridenVarName == other.OverridenVarName);
            }
            return false;
        }

        /// <summary>
        /// Matches on the id alone, so identifiers of one variable found through different scopes
        /// (a target-override copy and a plain one) count as one use (TextVariableFunctions.Contains).
        /// </summary>
        public bool ContainsIgnoreScope(VarIdentifier other)
        {
            return (this.Id == other.Id);
        }

        public string OverridenVarName
        {
            get
            {
                // An EJ5 variable gives nCFe(), prefixed with "%%" under TargetOverride; any other
                // non-null variable is cast to XmI.zm1 and gives its Name unprefixed; no variable
                // gives null.
                fJ1.EJ5 variableReference = this.Variable as fJ1.EJ5;
                if (variableReference == null)
                {
                    if (this.Variable != null)
                    {
                        return ((XmI.zm1) this.Variable).Name;
                    }
                    return null;
                }
                return (this.TargetOverride ? ("%%" + variableReference.nCFe()) : variableReference.nCFe());
            }
        }

        public VxbZ.vxb4 Variable
        {
            get
            {
                // Global variables win over repeater-scope ones with the same id; with no repeater
                // scope only the global set is searched.
                VxbZ.vxb4 variable = this.uCEn().GlobalVariableSet.SsjK(this.Id);
                if ((variable == null) && (this.Expr.RepeaterScope != null))
                {
                    variable = this.Expr.RepeaterScope.nTjd(this.Id);
                }
                return variable;
            }
        }

        private VxbZ.vxb4 VariableFromName
        {
            get
            {
                // Same search order as Variable, keyed by Name instead of id, with false passed to
                // hsj1.
                VxbZ.vxb4 variable = this.uCEn().GlobalVariableSet.hsj1(this.Name, false);
                if ((variable == null) && (this.Expr.RepeaterScope != null))
                {
                    variable = this.Expr.RepeaterScope.hTjH(this.Name);
                }
                return variable;
            }
        }

        public override string TypeName =>
            "variable";

        /// <summary>
        /// Takes the id and name from a GlobalVariableLiteral or an XmI.zm1; any other node type
        /// throws with a message built from its TypeName.
        /// </summary>
        private void AssignFields(pxsC.gxsT node)
        {
            GlobalVariableLiteral literal = node as GlobalVariableLiteral;
            if (literal != null)
            {
                this.Id = literal.VariableId;
                this.Name = literal.LiteralTextValue;
                return;
            }
            XmI.zm1 variable = node as XmI.zm1;
            if (variable == null)
            {
                throw new Exception(string.Format(Strings.VarIdentifier_UnknownGlobalVarNodeType, node.TypeName, node));
            }
            this.Id = variable.RCFt();
            this.Name = variable.Name;
        }

        /// <summary>
        /// Span in the raw text that RichTextLiteral.GetRichTextValueNoSideAffect replaces with the
        /// variable's bracketed name.
        /// </summary>
        public int LegacyStartPosition { get; private set; }

        public int LegacyLength { get; private set; }

        protected override void OnLoadComplete()
        {
            // Runs before base.OnLoadComplete, and only when the version is at least CTbn and the
            // stored id resolves to nothing; if the name finds nothing either, the id is kept.
            if ((this.LmsG() >= iNq.lN7.CTbn) && (this.Variable == null))
            {
                VxbZ.vxb4 variable = this.VariableFromName;
                if (variable != null)
                {
                    // The id comes from RCFt() of EJ5 or of XmI.zm1, whichever type the found
                    // variable is.
                    this.Id = (variable is fJ1.EJ5 column) ? column.RCFt() : ((XmI.zm1) variable).RCFt();
                }
            }
            base.OnLoadComplete();
        }
    }
}
