/*
 * Defines an FCall subclass that only forwards its three constructor forms to FCall and reports
 * its own type name; FCall's fixup checks for this type and skips adding the item.text argument to
 * it.
 */
namespace Quaratia.DocumentModel.Expressions
{
    public class DummyFCall : FCall
    {
        public DummyFCall(Scopes scope, System.Guid repeaterScope)
                : base(scope, repeaterScope)
        {
        }

        public DummyFCall(Scopes scope)
                : base(scope)
        {
        }

        public DummyFCall(Scopes scope, string functionName, params Expr[] args)
                : base(scope, functionName, args)
        {
        }

        public override string TypeName
        {
            get { return Quaratia.DocumentModel.Resources.Strings.DummyFCall; }
        }
    }
}
