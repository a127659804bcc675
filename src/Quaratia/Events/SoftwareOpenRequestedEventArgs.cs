/*
 * Event data holding a path and an OpenPdf flag that handlers may set; ToString shows both, for
 * example "a.txt False".
 */
using Quaratia.Canvas;

namespace Quaratia.Events
{
    public class SoftwareOpenRequestedEventArgs : System.EventArgs
    {
        private readonly string _text;
        private bool _openPdf;

        public SoftwareOpenRequestedEventArgs(string path)
        {
            _text = path;
        }

        public string Text { get { return _text; } }
        public bool OpenPdf { get { return _openPdf; } set { _openPdf = value; } }

        public override string ToString()
        {
            return Text + " " + OpenPdf;
        }
    }
}
