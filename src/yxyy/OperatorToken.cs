/*
 * Token for a binary operator that keeps its data type and two operands. The full constructor
 * derives the token's type from the data type's result rule, while the short one leaves all three
 * null.
 */
namespace yxyy
{
    using System.Runtime.CompilerServices;
    using YxyQ;
	using Quaratia.StringFunctionsParser;
    using fxbD;

    public class OperatorToken : Token
    {
        private readonly DataType dataType;
        private readonly Token left;
        private readonly Token right;

        public OperatorToken(string name, Type type, string value) : base(name, type, value)
        { }

        /// <summary>
        /// GetResultType runs before this body, so dataType must be non-null, and the operands must
        /// be non-null when it is numeric.
        /// </summary>
        public OperatorToken(string name, string value, DataType dataType, Token left, Token right) : base(name, dataType.GetResultType(left, right), value)
        {
            this.dataType = dataType;
            this.left = left;
            this.right = right;
        }

        [SpecialName]
        public DataType GetDataType() {
            return dataType;
        }

        [SpecialName]
        public Token GetLeft() {
            return left;
        }

        [SpecialName]
        public Token GetRight() {
            return right;
        }

    }
}
