/*
 * Defines the boolean data type, which prints as "boolean" and keeps the base Numeric value of
 * true.
 */
namespace RxbI
{
    using Fxb0;
    using fxbD;
    using gxbw;

    public class BooleanDataType : DataType
    {
        internal BooleanDataType() {
        }

        public override string ToString() {
            return "boolean";
        }
    }
}
