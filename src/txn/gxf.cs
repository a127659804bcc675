namespace txn
{
    /// <summary>
    /// Build C's base of the API wrappers (build A's H17.i1k): it holds one model object and hands it
    /// out typed through q0F.
    /// </summary>
    public class gxf
    {
        private readonly object model;

        internal gxf(object model)
        {
            this.model = model;
        }

        /// <summary>
        /// Returns null when the wrapped object is not of type T, rather than throwing.
        /// </summary>
        public T q0F<T>() where T : class
        {
            return model as T;
        }

        public override int GetHashCode()
        {
            return model.GetHashCode();
        }

        /// <summary>
        /// Two wrappers are equal when their objects are equal, regardless of wrapper type.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as gxf;
            if (other != null)
            {
                return model.Equals(other.model);
            }
            return false;
        }
    }
}
