/*
 * Abstract base for an inline element that keeps its text, a reference to its hierarchy and a flag
 * that locks the text once qL4L is called. Derived classes supply length, emptiness, equality,
 * cloning, combining and text output. Paragraph reads through the stored hierarchy, so R1aS must
 * run first.
 */
using e1af;
using m_5C;
using M1kH;
using T1an;
using U1an;
using Y1ko;
using Z1am;
using Z4bX;
using System;
using System.Collections.Generic;
using System.Text;
using z1af;
using z1am;
using p1a0;
using D1aR;
using d5XT;
using l_YP;

namespace J1aX
{
    public abstract class q1aW : J1ad, e1ae, ICloneable
    {
        /// <summary>
        /// Reads through Hierarchy, which is unset until R1aS assigns it.
        /// </summary>
        virtual public V1k9 Paragraph => Hierarchy.Paragraph;

        #region Hierarchy

        private D1aC Hierarchy;

        public D1aC C1aZ()
            => Hierarchy;

        internal void R1aS(D1aC a)
        {
            Hierarchy = a;
        }

        #endregion

        private string Text_;
        virtual public string Text { get => Text_;
            // Once the ByRef flag is set, any assignment throws, so the text can change only
            // before qL4L runs.
            set => Text_ = u1aK() ? throw new Exception() : value; }

        #region ByRef

        private bool ByRef;
        protected bool u1aK() => ByRef;
        private void L1al(bool a) => ByRef = a;

        #endregion

        #region Interface Crap

        IEnumerable<e1ae> e1ae.Inlines => Inlines;

        IEnumerable<D1av> e1ae.YL5R() => YL5R();

        #endregion

        public virtual void qL4L()
        {
            // This class never clears the flag, so the lock is permanent.
            L1al(true);
        }

        #region Abstract Members

        public abstract void mLea(global::Contracts.ITypefaceSource p0);

        public abstract bool Equals(q1aW p0, bool p1 = false);

        public abstract IEnumerable<g1kh> YL5R();

        public abstract List<q1aW> Inlines { get; protected set; }

        public abstract g1kh oL56();

        public abstract g1kh QL4O();


        public abstract int Length { get; }

        public abstract bool IsEmpty();

        public abstract void GL4A(int p0);


        public abstract void TL4M(int p0);

        public abstract object Clone();

        internal abstract q1aW mL4q(bool p0);
        public abstract bool Combine(e1ae inline);

        public abstract void NL4F(StringBuilder p0);
        #endregion
    }
}
