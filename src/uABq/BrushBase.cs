namespace uABq;

using System;
using KABK;

public abstract class BrushBase : IDisposable
{
    public abstract fABu Color { get; }

    /// <summary>
    /// Returns the same instance when alpha is within 1e-05 of what yVun tests against, avoiding a
    /// new brush.
    /// </summary>
    public BrushBase WithAlpha(double alpha)
    {
        //recreating brush takes some precious ms,
        //if there is not relevant difference we don't want it
        if (global::Utilities.Numerics.NumericExtensions.IsOne(alpha, 1e-05))
        {
            return this;
        }

        return CreateWithAlpha(alpha);
    }

    protected abstract BrushBase CreateWithAlpha(double alpha);

    /// <summary>
    /// Holds no resources, so there is nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
