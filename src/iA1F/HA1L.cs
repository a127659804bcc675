/*
 * Closes kAyo over gOzE itself, adding only constructors that forward to the base.
 */
namespace iA1F
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using FAyf;
    using Quaratia.Styling;
    using OOzw;

    public class HA1L : kAyo<gOzE>
    {
        public HA1L(params gOzE[] styles)
            : base(styles)
        {
        }

        public HA1L(System.Collections.Generic.IEnumerable<gOzE> styles)
            : base(styles)
        {
        }

        /// <summary>
        /// Create returns a new HA1L holding no styles.
        /// </summary>
        public override StyleStack<gOzE> Create() => new HA1L(System.Array.Empty<gOzE>());
    }
}
