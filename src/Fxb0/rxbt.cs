namespace Fxb0
{
    /// <summary>
    /// Base for the type kind descriptors (boolean, magic, empty); like the data type descriptors,
    /// each subclass must supply its own display name.
    /// </summary>
    public abstract class rxbt
    {
        public abstract override string ToString();

        protected rxbt() {
        }
    }
}
