/*
 * Defines the empty data type, whose result type for any pair of operands is Type.Unknown.
 */
namespace Uxbp
{
	using Quaratia.StringFunctionsParser;
    using fxbD;
    using YxyQ;
	
    public class EmptyDataType : DataType
    {
        internal EmptyDataType() {
        }

        /// <summary>
        /// Replaces the base rule outright, so the operands and Numeric are never consulted.
        /// </summary>
        public override Type GetResultType(Token left, Token right) {
            return Type.Unknown;
        }
		
        public override string ToString() {
            return "empty\'";
        }
    }
}
