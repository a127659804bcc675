namespace Lg5
{
    /// <summary>
    /// An action without arguments, as build C's callers pass to scopes, queues and writers.
    /// </summary>
    public delegate void Ogg();
}
