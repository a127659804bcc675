/*
 * Defines an rxbt subclass that prints as "magic".
 */
namespace gxbw
{
    using Fxb0;

    public class MagicTypeKind : rxbt
    {
        internal MagicTypeKind() {
        }

        public override string ToString() {
            return "magic";
        }
		
    }
}
