namespace mLrZ
{
    /// <summary>
    /// A one-operand operation (readable twin: Quaratia.StringFunctionsParser.Tree.UnaryOpExpression);
    /// it keeps its operand's type.
    /// </summary>
    public class LLrX : eLxi.mLxb
    {
        private readonly qqzz.Vqzp op;
        private readonly eLxi.mLxb operand;

        public LLrX(string name, string value, qqzz.Vqzp op, eLxi.mLxb operand) : base(name, operand.Type, value)
        {
            this.op = op;
            this.operand = operand;
        }

        public qqzz.Vqzp XLrS()
        {
            return op;
        }

        public eLxi.mLxb PLrK()
        {
            return operand;
        }

        public override string ToString()
        {
            return op.ToString() + operand;
        }
    }
}
