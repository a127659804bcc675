/*
 * Abstract base for fills that derive from pryg; each subclass must report whether it is
 * transparent and define equality, and DiffersFrom simply negates IsSameAs.
 */
using System;
using MryA;
using SzW;

namespace Fills
{
    public abstract class FillBase : pryg
    {
        #region Constructors

        protected FillBase(rz2 parent) : base(parent){}

        protected FillBase(rz2 parent, Guid guid) : base(parent, guid){}

        #endregion

        public abstract bool IsTransparent { get; }
        public bool DiffersFrom(FillBase other) => !IsSameAs(other);

        public abstract bool IsSameAs(FillBase other);
    }
}
