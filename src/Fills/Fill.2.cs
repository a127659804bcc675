/*
 * Base for fills that report a color and make opacity-adjusted copies; each subclass supplies
 * both.
 */
using System;

using MathUtilities;

using XrKJ;

namespace Fills
{
    public abstract class Fill : IDisposable
    {
        protected Fill()
        {
        }

        public Fill WithOpacity(double opacity)
        {
            // An opacity that IsOne accepts keeps this instance.
            if (MathExtensions.IsOne(opacity, 1E-05))
            {
                return this;
            }
            return CreateWithOpacity(opacity);
        }

        public void Dispose()
        {
        }

        public abstract WrKo Color { get; }

        protected abstract Fill CreateWithOpacity(double opacity);
    }
}
