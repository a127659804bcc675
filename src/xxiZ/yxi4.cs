namespace xxiZ
{
    /// <summary>
    /// The default message handler given to a drawing window when it is created (build C). It
    /// handles nothing, so every message reaches the window's own handling.
    /// </summary>
    public class yxi4 : IxiF.RxiJ
    {
    }
}
