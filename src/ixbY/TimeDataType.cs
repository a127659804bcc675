/*
 * Defines the time data type, which prints as "time" and is not numeric.
 */
namespace ixbY
{
    using Fxb0;
    using fxbD;
    using lxbV;
	
    public class TimeDataType : DataType
    {
        internal TimeDataType() {
        }
		
        protected override bool Numeric => false;

        public override string ToString() {
            return "time";
        }
    }
}
