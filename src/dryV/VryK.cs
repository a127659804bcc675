/*
 * Event arguments that carry one read-only xzO value, set at construction.
 */
using System;
using MzC;

namespace dryV
{
    public class VryK : EventArgs
    {
        private readonly xzO info;
        public xzO Info { get { return this.info; } }
        public VryK(xzO info)
        {
            this.info = info;
        }
    }
}
