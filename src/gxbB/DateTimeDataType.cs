/*
 * Defines the datetime data type, which prints as "datetime" and is not numeric.
 */
namespace gxbB
{
    using Fxb0;
    using fxbD;

    public class DateTimeDataType : DataType
    {
        internal DateTimeDataType() {
        }
		
        protected override bool Numeric => false;

        public override string ToString() {
            return "datetime";
        }
    }
}
