namespace xAkA
{
    /// <summary>
    /// A snapshot of a painter's state (transform, clip and layers) that the painter's Save gives
    /// out and its restore call (XFg0) takes back. Each painter keeps what it needs behind
    /// NativeObject (a state block, an operation list, a recorded id), so the snapshot adds no
    /// members of its own. Build C's twin is Qx74.Nx7L.
    /// </summary>
    public interface tAkO : ttR.INativeWrapper
    {
    }
}
