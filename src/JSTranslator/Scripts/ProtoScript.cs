/*
 * Named script component that keeps the script context given at construction and exposes it
 * read-only. The environment chain's Attach takes one of these to build each new environment on
 * top of the current head.
 */
using System.Text;
using Quaratia.Parsing.Ast;

namespace JSTranslator.Scripts
{
    public class ProtoScript : Ast.Components.CourierComponent
    {
        private readonly ScriptContext _scriptContext;

        public ProtoScript(string name, ScriptContext scriptContext) : base(name)
        {
            _scriptContext = scriptContext;
        }

        public ScriptContext ScriptContext
        {
            get { return _scriptContext; }
        }

        public StringBuilder Serialize(Environments.ProtoTranslationEnvironment env)
        {
            return null;
        }
    }
}
