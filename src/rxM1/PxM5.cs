namespace rxM1
{
    /// <summary>
    /// A typed window message that the message handler base (IxiF.RxiJ) names (build C). No
    /// handler reads its data yet, and the window does not dispatch it.
    /// </summary>
    public struct PxM5
    {
    }
}
