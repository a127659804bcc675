namespace PrKP
{
    /// <summary>
    /// Build B's brush: a solid colour (FrKM.ErKs) or a gradient. jnUh gives the brush with its
    /// colours' saturation changed by an amount; an amount of one (as the colour's own XrKJ.WrKo.hnQI
    /// checks it) gives the brush itself.
    /// </summary>
    public abstract class xrK4
    {
        /// <summary>The brush's colour; for a gradient, its first stop's colour.</summary>
        public abstract XrKJ.WrKo Color { get; }

        /// <summary>Whether the brush paints nothing; only a solid brush can be, so gradients say no.</summary>
        public virtual bool IsTransparent => false;

        public xrK4 jnUh(double amount)
        {
            if (global::MathUtilities.MathExtensions.IsOne(amount, 1E-05))
            {
                return this;
            }
            return mF56(amount);
        }

        /// <summary>A new brush of the same kind with each colour adjusted by saturation.</summary>
        protected abstract xrK4 mF56(double saturation);
    }
}
