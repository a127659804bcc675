/*
 * Abstract base for inline items that hold text, a parent link and a read-only flag. Derived
 * classes supply length, equality, cloning, combining and run enumeration. The base supplies the
 * parent lookup, Paragraph read through that parent, and a Text setter that refuses changes once
 * CCiX has locked the item. The explicit Q9t members forward to the public Inlines list and to
 * cCYH.
 */
namespace C9f
{
    public abstract class z9O : x9B.IExpressionSource, N90.Q9t, System.ICloneable
    {
        /// <summary>
        /// Set through NvuF. The base Paragraph getter dereferences it, so an item with no parent
        /// cannot report a paragraph.
        /// </summary>
        private n9w.N9n parent;
        private string text;
        private bool isReadOnly;

        public abstract void uCQU(txxe.IMaster p0);

        public abstract bool Equals(z9O p0, bool p1 = false);

        [System.Runtime.CompilerServices.SpecialName]
        public abstract System.Collections.Generic.IEnumerable<x2q.j27> cCYH();

        public abstract System.Collections.Generic.List<z9O> Inlines
        {
            get;
            protected set;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public abstract x2q.j27 eCYb();

        [System.Runtime.CompilerServices.SpecialName]
        public abstract x2q.j27 jCiC();

        public abstract int Length { get; }

        public abstract bool IsEmpty();

        public abstract void CCiV(int p0);

        public abstract void OCi7(int p0);

        public abstract object Clone();

        internal abstract z9O GCiw(bool p0);

        public abstract bool Combine(N90.Q9t inline);

        public abstract void nCiB(System.Text.StringBuilder p0);

        [System.Runtime.CompilerServices.SpecialName]
        public n9w.N9n FvuH()
        {
            return this.parent;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void NvuF(n9w.N9n a)
        {
            this.parent = a;
        }

        public virtual T2Q.M2A Paragraph
        {
            get
            {
                return this.FvuH().Paragraph;
            }
        }

        public virtual string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // After CCiX has run, every assignment throws. Nothing in this class clears the
                // flag again, because SetReadOnly is private and is called only with true.
                if (this.qvu2())
                    throw new System.Exception(wxDc.FxDB.bJku(366184));
                this.text = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected bool qvu2()
        {
            return this.isReadOnly;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetReadOnly(bool a)
        {
            this.isReadOnly = a;
        }

        System.Collections.Generic.IEnumerable<N90.Q9t> N90.Q9t.Inlines
        {
            get
            {
                // The cast succeeds because List<z9O> is an IEnumerable<z9O>, z9O implements Q9t,
                // and IEnumerable<T> is covariant.
                return (System.Collections.Generic.IEnumerable<N90.Q9t>)this.Inlines;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        System.Collections.Generic.IEnumerable<a9v.l92> N90.Q9t.cCYH()
        {
            return this.cCYH();
        }

        public virtual void CCiX()
        {
            this.SetReadOnly(true);
        }
    }
}
