/*
 * Defines an rxbt subclass that prints as "boolean".
 */
namespace rxbz
{
    using Fxb0;

    public class BooleanTypeKind : rxbt
    {
        internal BooleanTypeKind() {
        }
		
        public override string ToString() {
            return "boolean";
        }
    }
}
