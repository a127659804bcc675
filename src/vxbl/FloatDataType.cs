/*
 * Defines the float data type, which prints as "float" and stays numeric.
 */
namespace vxbl
{
    using Fxb0;
    using fxbD;
    using rxbz;

    public class FloatDataType : DataType
    {
        internal FloatDataType() {
        }

        /// <summary>
        /// Choosing this data type alone does not give a Float result, because GetResultType looks
        /// only at the operand tokens' declared types.
        /// </summary>
        public override string ToString() {
            return "float";
        }
    }
}
