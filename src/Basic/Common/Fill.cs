/*
 * Abstract base for fills: each subclass says whether it is transparent and defines equality in
 * IsSameAs, which IsDifferentFrom simply negates.
 */
using System;

namespace Basic.Common
{
    public abstract class Fill : wORE.RORG
    {
        public abstract bool IsTransparent
        {
            get;
        }

        public abstract bool IsSameAs(Fill p0);

        protected Fill(cOam.GOad a)
            : base(a)
        {
        }

        protected Fill(cOam.GOad a, Guid b)
            : base(a, b)
        {
        }

        public bool IsDifferentFrom(Fill a)
        {
            return !IsSameAs(a);
        }
    }
}
