namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// FCall variant whose only difference is its display name; OnLoadComplete never appends the item.text
    /// string argument to it.
    /// </summary>
    public class DummyFCall : FCall
    {
        public DummyFCall(gzw.qzn scope, System.Guid repeaterScope)
                : base(scope, repeaterScope)
        {
        }

        public DummyFCall(gzw.qzn scope)
                : base(scope)
        {
        }

        public DummyFCall(gzw.qzn scope, string functionName, params Expr[] args)
                : base(scope, functionName, args)
        {
        }

        public override string TypeName
        {
            get { return Quaratia.DocumentModel.Resources.Strings.DummyFCall; }
        }
    }
}
