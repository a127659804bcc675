/*
 * Represents a function-call expression as a function name plus an ordered, editable list of
 * argument expressions. Every constructor creates the list, and callers read and change it by
 * position through GetArg, AddArg, SetArg and ClearArgs.
 */
using System.Linq;

namespace Quaratia.DocumentModel.Expressions
{
    public partial class FCall : Expr
    {
        private System.Collections.Generic.List<Expr> args;
        #region Properties
        private string functionName;
        public string FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }
        public System.Collections.Generic.IEnumerable<Expr> Args
        {
            get { return args; }
            // The setter copies the given sequence into a new list, so later changes to the
            // caller's collection are not seen here.
            set { args = new System.Collections.Generic.List<Expr>(value); }
        }
        public int ArgCount
        {
            get { return args.Count; }
        }
        #endregion
        public FCall(gzw.qzn scope, System.Guid repeaterScope)
                : base(scope, repeaterScope)
        {
            args = new System.Collections.Generic.List<Expr>();
        }

        public FCall(gzw.qzn scope)
                : base(scope)
        {
            args = new System.Collections.Generic.List<Expr>();
        }

        public FCall(gzw.qzn scope, string functionName, params Expr[] args)
                : base(scope)
        {
            this.args = new System.Collections.Generic.List<Expr>();
            this.FunctionName = functionName;
            this.args.AddRange(args);
        }

        public Expr GetArg(int index)
        {
            return args[index];
        }

        public int AddArg(Expr arg)
        {
            args.Add(arg);
            // Returns the position of the new argument, so with two arguments already present it
            // returns 2.
            return args.Count - 1;
        }

        public void SetArg(int index, Expr argExpr)
        {
            // The index must already exist (0 to ArgCount-1); this replaces an argument and cannot
            // append one.
            args[index] = argExpr;
        }

        public void ClearArgs()
        {
            args.Clear();
        }

        public bool HasTypeName(string typeName)
        {
            // Compares against FunctionName with ordinal, case-sensitive string equality.
            return FunctionName == typeName;
        }

        public override string TypeName
        {
            get { return Quaratia.DocumentModel.Resources.Strings.FCall; }
        }

        public override bool ContainsChildInteractionMap()
        {
            // Null arguments are skipped, and a call with no arguments yields false.
            return Args.Any(arg => arg != null && arg.ContainsChildInteractionMap());
        }
    }
}
