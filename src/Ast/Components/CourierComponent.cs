/*
 * Abstract base class that stores a name fixed at construction and exposes it through a read-only
 * property.
 */
using Quaratia.Export;

namespace Ast.Components
{
    public abstract class CourierComponent
    {
        private readonly string _name;

        protected CourierComponent(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
