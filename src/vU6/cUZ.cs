using System;
using System.Collections.Generic;

namespace vU6
{
    /// <summary>
    /// Build C's collected package load errors (build A's PackageAggregates.PackageAggregateException).
    /// </summary>
    public class cUZ : AggregateException
    {
        public cUZ(IEnumerable<TUb.EUR> e) : base(e)
        {
        }

        /// <summary>
        /// The names of the failed packages, one per package id.
        /// </summary>
        public IEnumerable<string> NTs1()
        {
            var packageErrors = Wgh.zgc.ATu5<TUb.EUR>(InnerExceptions);
            var byPackage = Wgh.zgc.TTqj<TUb.EUR, Guid>(packageErrors, p => p.PackageId);
            return Wgh.zgc.Select<TUb.EUR, string>(byPackage, e => e.jTsQ());
        }
    }
}
