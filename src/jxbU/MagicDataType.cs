/*
 * Defines the magic data type, which prints as "magic" and keeps Numeric true, so its results are
 * Int or Float.
 */
namespace jxbU
{
    using Fxb0;
    using fxbD;
    using wxbf;

    public class MagicDataType : DataType
    {
        internal MagicDataType() {
        }
		
        public override string ToString() {
            return "magic";
        }
    }
}
