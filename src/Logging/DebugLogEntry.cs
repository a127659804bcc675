namespace Logging
{
    /// <summary>
    /// One timing record: the event kind, elapsed milliseconds, an optional message and how many
    /// entries were logged while it ran.
    /// </summary>
    public class DebugLogEntry
    {
        Quaratia.Platform.Win32.Direct2d.DxEvent _event;
        double _duration;
        string _message;
        int _childCount;

        public Quaratia.Platform.Win32.Direct2d.DxEvent Event
        {
            get { return _event; }
            set { _event = value; }
        }

        public double GetDuration()
        {
            return _duration;
        }

        public void SetDuration(double value)
        {
            _duration = value;
        }

        public string GetMessage()
        {
            return _message;
        }

        public void SetMessage(string value)
        {
            _message = value;
        }

        /// <summary>
        /// Counts entries added to the shared list between start and finish, including those begun
        /// in nested scopes.
        /// </summary>
        public int GetChildCount()
        {
            return _childCount;
        }

        public void SetChildCount(int value)
        {
            _childCount = value;
        }
    }
}
