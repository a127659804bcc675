/*
 * Reference component whose text is passed to the base class and becomes its read-only name;
 * serialization takes a translation environment and a builder.
 */
using System.Text;
using Quaratia.Export;
using Quaratia.Parsing.Ast;

namespace Ast.References
{
    public class ProtoSimpleReference : Components.CourierComponent
    {
        public ProtoSimpleReference(string text) : base(text)
        {
        }

        public StringBuilder Serialize(JSTranslator.Environments.ProtoTranslationEnvironment env, StringBuilder builder)
        {
            return null;
        }
    }
}
