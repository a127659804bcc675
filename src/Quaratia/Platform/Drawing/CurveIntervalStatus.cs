namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// State of an interval of a curve while shapes are split and merged: not yet classified
    /// (WhatIsThis), kept (Materialize), inside a strip, or on an outside loop.
    /// </summary>
    public enum CurveIntervalStatus
    {
        WhatIsThis,
        Materialize,
        InsideStrip,
        OutsideLoop
    }
}
