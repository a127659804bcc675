/*
 * Defines the date data type, which prints as "date" and is not numeric.
 */
namespace QxbN
{
    using Fxb0;
    using fxbD;
    using uxb9;
	
    public class DateDataType : DataType
    {
        internal DateDataType() {
        }

        /// <summary>
        /// Because this is false, the inherited GetResultType returns Type.Boolean for any
        /// operands.
        /// </summary>
        protected override bool Numeric => false;
		
        public override string ToString() {
            return "date";
        }
    }
}
