/*
 * Defines the string data type, which prints as "string" and is not numeric.
 */
namespace lxbV
{
    using Fxb0;
    using fxbD;
    using gxbB;

    public class StringDataType : DataType
    {
        internal StringDataType() {
        }

        protected override bool Numeric => false;
 
        public override string ToString() {
            return "string";
        }
    }
}
