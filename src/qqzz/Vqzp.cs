namespace qqzz
{
    /// <summary>
    /// A one-operand operator (readable twin: Quaratia.StringFunctionsParser.UnaryOp): not, minus and
    /// plus, one shared instance each; unary plus prints like addition, minus like subtraction.
    /// </summary>
    public class Vqzp
    {
        public static readonly Vqzp MLxr = new Vqzp(328238);
        public static readonly Vqzp aLxg = new Vqzp(18804);
        public static readonly Vqzp OLxN = new Vqzp(80964);

        private readonly int symbol;

        private Vqzp(int symbol)
        {
            this.symbol = symbol;
        }

        public override string ToString()
        {
            return lLQ0.ELQe.ULf1(symbol);
        }
    }
}
