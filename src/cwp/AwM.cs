/*
 * Exposes gwm<kwG> through two constructors that forward the column, gutter and column-gap
 * settings and the controls, given either as a params array or as an optional sequence.
 */
using Quaratia.Platform;
using DfF;
using NrVy;
using System.Collections.Generic;
using Qw3;
using yw0;

namespace cwp
{
    public class AwM : gwm<kwG>
    {
        public AwM(bool useColumns = true, double gutter = 0, bool columnGaps = true, params kwG[] controls) : base(useColumns, gutter, columnGaps, controls)
        {
        }

        public AwM(bool useColumns = true, double gutter = 0, bool columnGaps = true, IEnumerable<kwG> controls = null) : base(useColumns, gutter, columnGaps, controls)
        {
        }
    }
}
