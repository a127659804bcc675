namespace H17
{
    /// <summary>
    /// Build A's base of the API wrappers: it holds one stored object (wORE.RORG) and hands it out
    /// typed through f1D. Build B holds the same class as qrw.urW.
    /// </summary>
    public class i1k
    {
        private readonly wORE.RORG model;

        internal i1k(wORE.RORG model)
        {
            this.model = model;
        }

        /// <summary>
        /// Returns null when the wrapped object is not of type T, rather than throwing.
        /// </summary>
        public T f1D<T>() where T : class
        {
            return model as T;
        }

        public override int GetHashCode()
        {
            return model.GetHashCode();
        }

        /// <summary>
        /// Two wrappers are equal when their objects compare equal through zORd, regardless of
        /// wrapper type.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as i1k;
            if (other != null)
            {
                return model.zORd(other.model);
            }
            return false;
        }
    }
}
