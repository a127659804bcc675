namespace ETU
{
    /// <summary>
    /// A row of an element list that can be expanded into an inline editor panel (aT1.wTg): the
    /// row keeps the panel it built, and says from the list's selection model (WTr.mTI) whether it
    /// is expanded.
    /// </summary>
    public abstract class jTp<TElement> : gT3.VTP<TElement> where TElement : fQd.wQx
    {
        private aT1.wTg<TElement> view;

        /// <summary>
        /// The inline editor panel of the row, or null before CreateView has built one.
        /// </summary>
        public aT1.wTg<TElement> ohm0()
        {
            return view;
        }

        protected void Rhmv(aT1.wTg<TElement> value)
        {
            view = value;
        }

        public abstract WTr.mTI RC6d();

        public abstract bool mCRX();

        public abstract void GC4Z(bool selected, bool extend = false);

        public abstract void tC49();
    }
}
