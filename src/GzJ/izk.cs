using System;
using System.Collections.Generic;

namespace GzJ
{
    /// <summary>
    /// The packages loaded for one context: the main package and its sub-packages by package id.
    /// </summary>
    public class izk
    {
        private gzw.qzn main;

        private readonly Dictionary<Guid, gzw.qzn> subPackages = new Dictionary<Guid, gzw.qzn>();

        /// <summary>The main package; null until one is stored.</summary>
        public gzw.qzn Pmt1()
        {
            return main;
        }

        public void AmtK(gzw.qzn value)
        {
            main = value;
        }

        /// <summary>The sub-packages, keyed by package id; callers add to it directly.</summary>
        public Dictionary<Guid, gzw.qzn> tmtG()
        {
            return subPackages;
        }
    }
}
