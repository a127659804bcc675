namespace LO1
{
    /// <summary>
    /// A timer that raises its tick handlers every interval (in milliseconds). It runs once and
    /// stops unless it is set to repeat; MxLZ.FormsTimer is the Windows Forms implementation.
    /// </summary>
    public interface jO5 : System.IDisposable
    {
        /// <summary>
        /// The interval in milliseconds.
        /// </summary>
        int JCGV();

        void hCG7(int value);

        /// <summary>
        /// Adds a tick handler.
        /// </summary>
        void KCGw(System.EventHandler value);

        /// <summary>
        /// Removes a tick handler.
        /// </summary>
        void rCGX(System.EventHandler value);

        /// <summary>
        /// Sets whether the timer keeps running after a tick.
        /// </summary>
        void MCGT(bool value);

        void Start();

        void Stop();
    }
}
