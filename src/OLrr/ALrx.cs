namespace OLrr
{
    /// <summary>
    /// A parenthesized node (readable twin: Quaratia.StringFunctionsParser.Tree.Parenthesis).
    /// </summary>
    public class ALrx : eLxi.mLxb
    {
        private readonly eLxi.mLxb inner;

        public ALrx(eLxi.mLxb inner) : base(inner.Name, inner.Type, inner.Value)
        {
            this.inner = inner;
        }

        public eLxi.mLxb pLrg()
        {
            return inner;
        }

        public override string ToString()
        {
            return "(" + inner + ")";
        }
    }
}
