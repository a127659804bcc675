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

        /// <summary>
        /// Whether the row was expanded as a new entry (GC4Z(true, true), kept by the selection
        /// model as the id's value): Escape then removes it (tC49) instead of closing it.
        /// </summary>
        public bool chmy()
        {
            return RC6d().zhmz(GetId());
        }

        /// <summary>
        /// Whether the list's selection model marks the row (WTr.mTI.Jhm6); the inline editor
        /// panel then draws its accent border.
        /// </summary>
        public bool Ohmm()
        {
            return RC6d().jhmX(GetId());
        }

        /// <summary>
        /// Closes the row's inline editor (its OK button, or Escape on a row that is not new).
        /// </summary>
        public void LhmM()
        {
            GC4Z(false);
        }
    }
}
