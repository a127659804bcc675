namespace rVaK
{
    /// <summary>
    /// An action with no arguments and no result, as the services run it on the user interface
    /// thread (B12G.C123.O127().gLpN). Build C's twin is Lg5.Ogg.
    /// </summary>
    public delegate void dVau();
}
