namespace zUR5
{
    /// <summary>
    /// A timer that raises its tick handlers every interval (in milliseconds). It runs once and
    /// stops unless it is set to repeat; the services make one with B12G.C123.O127().JLpI. Build
    /// C's twin is LO1.jO5.
    /// </summary>
    public interface xURP : System.IDisposable
    {
        /// <summary>
        /// Sets the interval in milliseconds.
        /// </summary>
        void bFxM(int value);

        /// <summary>
        /// Adds a tick handler.
        /// </summary>
        void sFxq(System.EventHandler value);

        /// <summary>
        /// Removes a tick handler.
        /// </summary>
        void JFxL(System.EventHandler value);

        /// <summary>
        /// Sets whether the timer keeps running after a tick.
        /// </summary>
        void BFxs(bool value);

        void Start();

        void Stop();
    }
}
