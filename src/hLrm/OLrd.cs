namespace hLrm
{
    /// <summary>
    /// A two-operand operation (readable twin: Quaratia.StringFunctionsParser.Tree.BinaryOpExpression);
    /// its type is the operator's result type for the operands.
    /// </summary>
    public class OLrd : eLxi.mLxb
    {
        private readonly eqzj.NqzT op;
        private readonly eLxi.mLxb left;
        private readonly eLxi.mLxb right;

        public OLrd(string name, string value, eqzj.NqzT op, eLxi.mLxb left, eLxi.mLxb right) : base(name, op.ResultType(left, right), value)
        {
            this.op = op;
            this.left = left;
            this.right = right;
        }

        public eqzj.NqzT JLrh()
        {
            return op;
        }

        public eLxi.mLxb HLrQ()
        {
            return left;
        }

        public eLxi.mLxb DLrv()
        {
            return right;
        }

        public override string ToString()
        {
            return left + " " + op + " " + right;
        }
    }
}
