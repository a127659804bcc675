namespace Quaratia.StringFunctionsParser
{
    /// <summary>
    /// Base of the parser's operators (BinaryOp and UnaryOp). Each operator prints as its symbol,
    /// so every kind must give its own ToString (build B: krMQ.MrMm).
    /// </summary>
    public abstract class Operator
    {
        protected Operator() {}

        public abstract override string ToString();
    }
}
