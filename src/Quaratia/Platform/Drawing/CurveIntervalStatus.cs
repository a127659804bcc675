namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// State of an interval of a curve while shapes are split and merged: not yet classified
    /// (WhatIsThis), kept (Materialize), inside a strip, or on an outside loop. Materialize is
    /// 0: build B's prbC.zrbO tests default(CurveIntervalStatus) where builds A and C's twins
    /// (nACI.XACV, Lx7f.ArcFiller) test Materialize; new intervals set WhatIsThis explicitly.
    /// </summary>
    public enum CurveIntervalStatus
    {
        Materialize,
        WhatIsThis,
        InsideStrip,
        OutsideLoop
    }
}
