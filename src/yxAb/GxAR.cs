/*
 * Abstract style base with a colour; xm7O returns this instance for factors within 1e-05 of one,
 * otherwise the subclass's bCy2 result.
 */
using nxAg;
using System;
using Shared.Numerics;

namespace yxAb
{
    /// <summary>
    /// Style base type.
    /// </summary>
    public abstract class GxAR : IDisposable
    {
        #region Properties


        /// <summary>
        /// Color base.
        /// </summary>
        /// <value>The color base.</value>
        public abstract NxAU Color { get; }

        #endregion

        #region Methods

        public GxAR xm7O(double factor)
        {
            if (NumberExtensions.IsOne(factor, 1e-05))
            {
                return this;
            }
            return bCy2(factor);
        }
        protected abstract GxAR bCy2(double factor);


        /// <summary>
        /// Empty body: disposing a style releases nothing.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
