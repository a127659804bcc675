/*
 * Event data holding a path and an integer change type, both fixed at construction, plus a
 * DidChange flag handlers may set; ToString joins text and flag with a space.
 */
using Quaratia.Canvas;

namespace Quaratia.Events
{
    public class SettingChangedEventArgs : System.EventArgs
    {
        private readonly string _text;
        private readonly int _changeType;
        private bool _didChange;

        public SettingChangedEventArgs(string path, int changeType)
        {
            _text = path;
            _changeType = changeType;
        }

        public string Text { get { return _text; } }
        public bool DidChange { get { return _didChange; } set { _didChange = value; } }
        public int ChangeType { get { return _changeType; } }

        public override string ToString()
        {
            return Text + " " + DidChange;
        }
    }
}
