namespace pVaY
{
    /// <summary>
    /// A test on one value: true when the value passes, as build A's filters and searches take it.
    /// </summary>
    public delegate bool jVai<in T>(T value);
}
