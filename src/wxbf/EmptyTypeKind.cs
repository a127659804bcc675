/*
 * Defines an rxbt subclass that prints as "empty'".
 */
namespace wxbf
{
    using fxbD;
    using Fxb0;
	
    public class EmptyTypeKind : rxbt
    {
        internal EmptyTypeKind() {
        }
		
        public override string ToString() {
            return "empty\'";
        }
    }
}
