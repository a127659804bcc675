using Type = Quaratia.StringFunctionsParser.Type;

namespace eqzj
{
    /// <summary>
    /// A two-operand operator (readable twin: Quaratia.StringFunctionsParser.BinaryOp). Each operator
    /// is one shared instance; the evaluator matches them by their ToString text.
    /// </summary>
    public class NqzT
    {
        public static readonly NqzT yqzb = new NqzT(80964, null);
        public static readonly NqzT yqzi = new NqzT(18804, true);
        public static readonly NqzT AqzB = new NqzT(80970, true);
        public static readonly NqzT RqzY = new NqzT(28644, true);
        public static readonly NqzT Mqz3 = new NqzT(18342, true);
        public static readonly NqzT JqzG = new NqzT(82634, false);
        public static readonly NqzT nqzE = new NqzT(82642, false);
        public static readonly NqzT Cqzw = new NqzT(82650, false);
        public static readonly NqzT kqzt = new NqzT(82656, false);
        public static readonly NqzT Aqzd = new NqzT(82664, false);
        public static readonly NqzT Tqzm = new NqzT(82670, false);
        public static readonly NqzT Tqzh = new NqzT(79312, false);
        public static readonly NqzT lqzo = new NqzT(82678, false);

        private readonly int symbol;

        /// <summary>
        /// True for numeric operators, false for comparisons and logic, null for addition, which may
        /// also join strings so its type is settled later.
        /// </summary>
        private readonly bool? numeric;

        private NqzT(int symbol, bool? numeric)
        {
            this.symbol = symbol;
            this.numeric = numeric;
        }

        /// <summary>
        /// Numeric operators give Float when either side is Float and Int otherwise; the others give
        /// Boolean, addition Unknown.
        /// </summary>
        public Type ResultType(eLxi.mLxb a, eLxi.mLxb b)
        {
            if (numeric == null)
            {
                return Type.Unknown;
            }
            if (numeric == false)
            {
                return Type.Boolean;
            }
            return a.Type == Type.Float || b.Type == Type.Float ? Type.Float : Type.Int;
        }

        public override string ToString()
        {
            return lLQ0.ELQe.ULf1(symbol);
        }
    }
}
