namespace Fxb0
{
    /// <summary>
    /// Base for the type kind descriptors (boolean, magic, empty); like the data type descriptors,
    /// each subclass must supply its own display name.
    /// </summary>
    public abstract class rxbt
    {
        public static readonly rxbz.BooleanTypeKind YBpz = new rxbz.BooleanTypeKind();
        public static readonly gxbw.MagicTypeKind YBXw = new gxbw.MagicTypeKind();
        public static readonly wxbf.EmptyTypeKind HBXt = new wxbf.EmptyTypeKind();

        public abstract override string ToString();

        protected rxbt() {
        }
    }
}
