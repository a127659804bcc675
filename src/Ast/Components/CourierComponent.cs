/*
 * Abstract base for components that exposes a name only through a read-only Name property.
 */
using Quaratia.Export;
using Quaratia.Parsing.Ast;

namespace Ast.Components
{
    public abstract class CourierComponent
    {
        private readonly string _name;

        public string Name
        {
            get { return _name; }
        }
    }
}
