/*
 * Defines the any data type, which prints as "any" and is not numeric.
 */
namespace uxb9
{
    using Fxb0;
    using fxbD;
    using wxbf;
	
    public class AnyDataType : DataType
    {
        internal AnyDataType() {
        }
		
        protected override bool Numeric => false;

        public override string ToString() {
            return "any";
        }
    }
}
