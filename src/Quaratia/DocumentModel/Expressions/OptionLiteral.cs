/*
 * An expression that wraps one Bxsc.sxsB option and reports its text through lmmb. TextValue reads
 * that text live, and LastText keeps the copy taken during the variable-name rewrite. Unlike the
 * other literals, it derives from Expr directly.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Quaratia.DocumentModel.Expressions
{
    public class OptionLiteral : Expr
    {
        private Bxsc.sxsB _option;

        private string _lastText;

        public OptionLiteral(gzw.qzn parent, Guid obgId)
            : base(parent, obgId)
        {
        }

        public OptionLiteral(gzw.qzn parent, Bxsc.sxsB option)
            : base(parent)
        {
            _option = option;
        }

        public Bxsc.sxsB Option
        {
            get { return _option; }
            set { _option = value; }
        }

        public string LastText
        {
            get { return _lastText; }
            set { _lastText = value; }
        }

        public override string TypeName
        {
            get { return "option literal"; }
        }

        public string TextValue
        {
            get { return Option.lmmb(); }
        }

        protected override void RewriteVariableNamesInternal()
        {
            base.RewriteVariableNamesInternal();

            // Runs after the base rewrite; Option must already be set, and the constructor that
            // takes only a Guid does not set it.
            LastText = Option.lmmb();
        }
    }
}
