/*
 * Holds a Guid that xnqY can replace, while the ordering and equality inherited from WryE go
 * through wFVy, which returns initialValue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using dryh;
using Yry4;

namespace Kryp
{
    public class iryM : WryE
    {
        private readonly Guid initialValue;
        private Guid currentValue;
        public Guid Value
        {
            get { return currentValue; }
            private set { currentValue = value; }
        }
        public override IComparable wFVy() { return initialValue; }
        
        
        /// <summary>
        /// Changing Value leaves comparison and hashing unchanged, because both read initialValue.
        /// </summary>
        public void xnqY(Guid id)
        {
            this.Value = id;
        }
    }
}
