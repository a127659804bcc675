namespace vxyM
{
    using System.Runtime.CompilerServices;
    using YxyQ;

    /// <summary>
    /// Unary operator token; it takes its type from its operand (the twin of the readable
    /// Quaratia.StringFunctionsParser.Tree.UnaryOpExpression).
    /// </summary>
    public class oxyi : Token
    {
        private readonly Fxb0.rxbt op;
        private readonly Token operand;

        public oxyi(string name, string value, Fxb0.rxbt op, Token operand) : base(name, operand.Type, value)
        {
            this.op = op;
            this.operand = operand;
        }

        [SpecialName]
        public Fxb0.rxbt zBAB()
        {
            return op;
        }

        [SpecialName]
        public Token WBAu()
        {
            return operand;
        }
    }
}
